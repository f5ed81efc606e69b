namespace NetCheck
{
    /// <summary>
    /// プロキシサーバの設定
    /// </summary>
    public class ProxySet
    {
        /// <summary>プロキシサーバのホスト名またはIPアドレス</summary>
        public string url;

        /// <summary>プロキシサーバのポート番号</summary>
        public int port;
    }
}
