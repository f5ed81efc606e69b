using System.Net.Sockets;

namespace NetCheck
{
    /// <summary>
    /// ネットワーク検証の結果メッセージ
    /// </summary>
    public class NetCheckError
    {
        /// <summary>利用者向けのメッセージ</summary>
        public string UserMessage { get; set; }

        /// <summary>解決方法</summary>
        public string ResolvMessage { get; set; }

        /// <summary>診断メッセージ</summary>
        public string DignosticMessage { get; set; }

        /// <summary>診断メッセージ２</summary>
        public string DignosticMessage2 { get; set; }

        /// <summary>優先度</summary>
        public PriorityType Priority { get; set; }

        /// <summary>エラーレベル</summary>
        public ErrorLevelType ErrorLevel { get; set; }

        /// <summary>メッセージ番号</summary>
        public int MessageNo { get; set; }

        /// <summary>原因となったソケット例外</summary>
        public SocketException SocketException { get; set; }

        /// <summary>TCPエラーの分類</summary>
        public TCPErrorCategory TcpErrorCategory { get; set; }

        public NetCheckError()
        {
        }

        public NetCheckError(string user, string resolv, string dignostic, string dignostic2, PriorityType priority, ErrorLevelType errorLevel, SocketException socketException, TCPErrorCategory tcpErrorCategory)
        {
            UserMessage = user;
            ResolvMessage = resolv;
            DignosticMessage = dignostic;
            DignosticMessage2 = dignostic2;
            Priority = priority;
            ErrorLevel = errorLevel;
            SocketException = socketException;
            TcpErrorCategory = tcpErrorCategory;
        }
    }
}
