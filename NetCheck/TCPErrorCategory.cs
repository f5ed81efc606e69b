namespace NetCheck
{
    /// <summary>
    /// TCPエラーの分類
    /// </summary>
    public enum TCPErrorCategory
    {
        /// <summary>TCPのエラーではない</summary>
        NotTcpip,
        /// <summary>接続エラー</summary>
        ConnectError,
        /// <summary>IPアドレスの書式エラー</summary>
        IpAddressError,
        IpaddressFormatError = IpAddressError,
        /// <summary>DNS（ドメイン名）エラー</summary>
        DnsError,
        DomainNameError = DnsError,
        /// <summary>送信エラー</summary>
        RequestError,
        SendError = RequestError,
        /// <summary>受信エラー</summary>
        ReciveError,
        ReceiveError = ReciveError,
        /// <summary>タイムアウト</summary>
        TimeOutError,
        /// <summary>相手先IPアドレスの取得エラー</summary>
        GetRemoteIpaddressError,
        /// <summary>データなしエラー</summary>
        NoDataErrorError,
        /// <summary>ソケットエラー</summary>
        SocketErrorError,
        /// <summary>アプリケーション（HTTP）のエラー</summary>
        ApplicationError
    }
}
