using System.Collections.Generic;
using System.Net.NetworkInformation;

namespace NetCheck
{
    /// <summary>
    /// ゲートウェイの取得
    /// </summary>
    public static class GetGateway
    {
        /// <summary>
        /// 各ネットワークインターフェースに設定されたゲートウェイのアドレスを取り出す
        /// </summary>
        /// <returns>ゲートウェイのアドレスの一覧</returns>
        public static List<string> GetGatewayAddress()
        {
            var addresses = new List<string>();
            foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                foreach (GatewayIPAddressInformation gateway in networkInterface.GetIPProperties().GatewayAddresses)
                {
                    addresses.Add(gateway.Address.ToString());
                }
            }
            return addresses;
        }
    }
}
