using System.Net.NetworkInformation;

namespace NetCheck
{
    /// <summary>
    /// pingによる到達確認
    /// </summary>
    public static class PingTest
    {
        private const int Timeout = 3000;

        /// <summary>
        /// 指定したホストにpingを送る
        /// </summary>
        /// <param name="host">ホスト名またはIPアドレス</param>
        /// <returns>応答があった場合は true</returns>
        public static bool Ping(string host)
        {
            try
            {
                using (var ping = new Ping())
                {
                    return ping.Send(host, Timeout).Status == IPStatus.Success;
                }
            }
            catch (PingException)
            {
                return false;
            }
        }
    }
}
