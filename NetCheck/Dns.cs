using System.Net.Sockets;

namespace NetCheck
{
    /// <summary>
    /// DNSによる名前解決の確認
    /// </summary>
    public static class Dns
    {
        /// <summary>
        /// 指定したホスト名のアドレスをDNSに問い合わせる
        /// </summary>
        /// <param name="host">ホスト名</param>
        /// <returns>アドレスが取り出せた場合は true</returns>
        public static bool DnsCheck(string host)
        {
            try
            {
                return System.Net.Dns.GetHostAddresses(host).Length > 0;
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
