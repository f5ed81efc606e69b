using System.Net.NetworkInformation;

namespace NetCheck
{
    /// <summary>
    /// ネットワークインターフェースの情報
    /// </summary>
    public class NetInterface
    {
        /// <summary>
        /// このコンピュータのネットワークインターフェースを取り出す
        /// </summary>
        /// <returns>ネットワークインターフェースの一覧</returns>
        public NetworkInterface[] GetNetWorkInterface()
        {
            return NetworkInterface.GetAllNetworkInterfaces();
        }
    }
}
