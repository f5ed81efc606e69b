using System;
using System.Collections.Generic;
using System.Net;

namespace NetCheck
{
    /// <summary>
    /// 検証に使うプロキシサーバの設定
    /// </summary>
    public class WinProxy
    {
        // システムのプロキシ設定（使用しない場合は null）
        private IWebProxy systemProxy;

        // 指定されたプロキシ（指定されていない場合は null）
        private ProxySet manualProxy;

        /// <summary>
        /// システムのプロキシ設定を使う、または直接接続する
        /// </summary>
        /// <param name="useSystem">true: システムのプロキシ設定を使う false: 直接接続</param>
        public WinProxy(bool useSystem)
        {
            if (useSystem)
            {
                systemProxy = WebRequest.GetSystemWebProxy();
            }
        }

        /// <summary>
        /// 指定したプロキシサーバを使う
        /// </summary>
        /// <param name="url">プロキシサーバのホスト名またはIPアドレス</param>
        /// <param name="port">プロキシサーバのポート番号</param>
        public WinProxy(string url, int port)
        {
            manualProxy = new ProxySet { url = url, port = port };
        }

        /// <summary>
        /// 指定したURLへの接続に使うプロキシサーバを取り出す
        /// </summary>
        /// <param name="url">接続先のURL</param>
        /// <param name="useProxy">プロキシサーバを使う場合は true</param>
        /// <returns>試行するプロキシサーバの一覧</returns>
        public List<ProxySet> GetProxy(string url, out bool useProxy)
        {
            var proxies = new List<ProxySet>();
            if (manualProxy != null)
            {
                proxies.Add(manualProxy);
            }
            else if (systemProxy != null)
            {
                var target = new Uri(url);
                if (!systemProxy.IsBypassed(target))
                {
                    var proxyUri = systemProxy.GetProxy(target);
                    proxies.Add(new ProxySet { url = proxyUri.Host, port = proxyUri.Port });
                }
            }
            useProxy = proxies.Count > 0;
            return proxies;
        }
    }
}
