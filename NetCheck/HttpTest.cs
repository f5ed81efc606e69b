/*
 * Runs HTTP and HTTPS reachability checks against a host, directly or through a proxy, and turns
 * every kind of failure into a NetCheckError, returning null when the check passes. ConnectTest
 * first checks the target address. A literal IP is parsed and a name is resolved through DNS. It
 * then opens a TCP socket with a bounded connect wait and sends a GET request. It reads bytes
 * until it has the first header line, and the status code from that line decides the result
 * through getHeaderStatusError. ConnectTestHttps runs the same address checks and then leaves the
 * HTTPS request to HttpWebRequest, mapping any WebException into a warning. Socket-level
 * exceptions from either path go to GetSocketErrorMsg. A local tcpErrorCategory records which
 * stage a failure happened in.
 */
using System;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Net.NetworkInformation;
using System.Net.Security;

namespace NetCheck
{
    /// <summary>
    /// Stateless helper class. All of its members are static, and the only shared value is the
    /// separator constant used to find the end of the status line.
    /// </summary>
    public static class HttpTest
    {
        /// <summary>
        /// ウェブヘッダーからステータスコードを取り出す
        /// </summary>
        /// <param name="headerLine">ウェブヘッダーの1行</param>
        /// <returns>取り出したステータスコード</returns>
        private static int GetHeaderCode(string headerLine)
        {
            // 初期化
            int code = 0;

            // ステータスコードを取り出します  
            if (headerLine.StartsWith("HTTP/1."))
            {
                // "HTTP/1.1 " is nine characters long, so the three-digit code always starts at
                // index 9. For example, "HTTP/1.1 404 Not Found" gives "404". A matching line
                // shorter than twelve characters makes Substring throw
                // ArgumentOutOfRangeException, and ConnectTest's catch turns that into a generic
                // internal error.
                string strCode = headerLine.Substring(9, 3);
                // A non-numeric code such as "HTTP/1.0 abc" fails TryParse. The result is then
                // forced back to 0.
                if (int.TryParse(strCode, out code) == false)
                {
                    code = 0;
                }
            }

            // Returns 0 when the line is not an HTTP/1.x status line or the code is not numeric.
            // getHeaderStatusError then treats 0 as an unknown status, because 0 / 100 is 0 and no
            // case matches 0.
            return code;
        }


        /// <summary>
        /// ソケットのエラーコードからユーザーが理解しやすいエラーメッセージを作成する
        /// </summary>
        /// <param name="exp">ソケット例外</param>
        /// <returns>ユーザーが理解しやすいエラーメッセージ</returns>
        private static NetCheckError GetSocketErrorMsg(SocketException exp, TCPErrorCategory tcpErrorCategory)
        {
            // A null exception stands for failures with no socket error code, such as argument,
            // disposal or non-socket IO errors. They all get the same generic internal-error
            // report.
            if (exp == null)
            {
                return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "内部エラー", "", PriorityType.Tcp, ErrorLevelType.Normal, exp,tcpErrorCategory);
            }

            // Every result from this switch uses PriorityType.Tcp and ErrorLevelType.Normal and
            // carries the original exception. Most codes share the generic user text "internal
            // error" and differ only in their diagnostic message. Only a few codes get user
            // guidance of their own: address family, timeout, refusal, DNS-related codes, host
            // down and host unreachable.
            switch (exp.SocketErrorCode)
            {
                case SocketError.SocketError:               // 特定されない Socket エラーが発生しました
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "SocketError: 特定されない System.Net.Sockets.Socket エラーが発生しました。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.SystemNotReady:            // ネットワーク システムが使用できません
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "SystemNotReady:ネットワークシステムが使用できません。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.VersionNotSupported:       // このバージョンの Winsock.dll はサポートされていません
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "VersionNotSupported:このバージョンの Winsock.dll はサポートされていません。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.NotInitialized:            // WSAStartup が呼び出されていないか、エラーが発生しています
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "NotInitialized:WSAStartupが呼び出されていないか、エラーが発生しています。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.OperationAborted:          // System.Net.Sockets.Socketが閉じられたため、送受信が中止されました。
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "OperationAborted: System.Net.Sockets.Socket が閉じられたため、送受信が中止されました。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.IOPending:                 // IOPending中に送受信が行われました。
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "IOPending: IOPending中に送受信が行われました。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.Interrupted:               // ブロック操作は WSACancelBlockingCallの呼び出しによって中断されました。
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "Interrupted: ブロック操作は WSACancelBlockingCallの呼び出しによって中断されました。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.AccessDenied:              // アクセスは拒否されました。アクセス許可で禁じられた方法でソケットにアクセスしようとしました。
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "AccessDenied: アクセスは拒否されました。アクセス許可で禁じられた方法でソケットにアクセスしようとしました。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.Fault:                     // 無効なポインタ アドレスを検出しました
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "Fault: 無効なポインタ アドレスを検出しました。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.InvalidArgument:           // ソケット関連のAPIに不正な引数があります。
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "InvalidArgument:ソケット関連のAPIに不正な引数があります。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.TooManyOpenSockets:        // ソケットが多すぎます
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "TooManyOpenSockets:ソケットが多すぎます。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.WouldBlock:                // リソースが一時的に利用できなくなっています
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "WouldBlock:リソースが一時的に利用できなくなっています。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.InProgress:                // ブロッキング操作を実行中です
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "InProgress:ブロッキング操作を実行中です。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.AlreadyInProgress:         // ほかの非ブロックソケット操作が行われています
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "AlreadyInProgress:ほかの非ブロックソケット操作が行われています。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.NotSocket:                 // 非ソケットハンドルに対してソケット操作を試みました
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "NotSocket:非ソケットハンドルに対してソケット操作を試みました。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.DestinationAddressRequired:// 送信先のアドレスが必要です
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "DestinationAddressRequired:送信先のアドレスが必要です。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.MessageSize:               // データグラムが長すぎます
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "MessageSize:データグラムが長すぎます。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.ProtocolType:              // このソケットのプロトコルの種類は正しくありません
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "ProtocolType:このソケットのプロトコルの種類は正しくありません。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.ProtocolOption:            // 不正プロトコルのオプションが指定されました
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "ProtocolOption:不正プロトコルのオプションが指定されました。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.ProtocolNotSupported:      // プロトコルはサポートされていません
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "ProtocolNotSupported:要求されたプロトコルはシステムで構成されていないか、プロトコルの実装が存在していません。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.SocketNotSupported:        // ソケット タイプはアドレス ファミリでサポートされていません
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "SocketNotSupported:このアドレス ファミリでは、指定したソケット タイプはサポートされていません。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.OperationNotSupported:     //操作がソケット上でサポートされていません
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "OperationNotSupported:操作がソケット上でサポートされていません。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.ProtocolFamilyNotSupported:// プロトコル ファミリが実装されていないか、構成されていません
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "ProtocolFamilyNotSupported:プロトコル ファミリが実装されていないか、または構成されていません。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.AddressFamilyNotSupported: // 指定されたファミリのアドレスが指定したプロトコルによってサポートされていません
                    // This is one of the few cases that fills the fourth message field with the
                    // same hint as the resolution text, which suggests the system may lack IPv4
                    // settings.
                    return new NetCheckError("不明エラー", "システムにIPv4の設定がされていない可能性があります。", "AddressFamilyNotSupported:プロトコル ファミリが実装されていないか、または構成されていません。", "システムにIPv4の設定がされていない可能性があります。", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.AddressAlreadyInUse:       // アドレスは既に使用されています
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "AddressAlreadyInUse:ポートがすでに使用されています。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.AddressNotAvailable:       // 要求されたアドレスは、このコンテキストでは無効です
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "AddressNotAvailable:不正なアドレスにbindしたか不正なアドレスに接続しました。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.NetworkDown:               // ネットワークがダウンしています
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "NetworkDown:ネットワークがダウンしています。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.NetworkUnreachable:        // このネットワークからリモート ホストにアクセスできません
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "NetworkUnreachable:接続先へのルートが設定されていません。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.NetworkReset:              // 自動リセットによってネットワークから切断されました。
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "NetworkReset:ネットワークがリセットされたため切断されました。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.ConnectionAborted:         // 通信が切断されました。
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "ConnectionAborted:通信が切断されました。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.ConnectionReset:           // リモート ホストからリセットされました
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "ConnectionReset:通信相手から切断されました。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);
 
                case SocketError.NoBufferSpaceAvailable:    // システムのバッファ領域が不足しています
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "NoBufferSpaceAvailable:システムのバッファ領域が不足しています。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.IsConnected:               // ソケットが既に接続されています
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "IsConnected:既に接続済みのソケットに対して、接続要求が行われました。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.NotConnected:              // ソケットが接続されていません
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "NotConnected:ソケットが接続されていません。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.Shutdown:                  // このソケットはすでにシャットダウンされています
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "Shutdown:このソケットはすでにシャットダウンされています。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.Disconnecting:             // 受信中に相手先から切断されました。
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "Disconnecting:受信中に相手先から切断されました。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.TimedOut:                  // 要求はタイムアウトしました
                    // A timeout gets its own user message that points to an abnormal network
                    // connection, rather than the generic internal-error text.
                    return new NetCheckError("不明エラー", "ネットワークの接続がタイムアウトになりました。ネットワーク接続に異常がある可能性があります。", "TimedOut:接続がタイムアウトになりました。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.ConnectionRefused:         // 拒否されました
                    // A refused connection is reported as a firewall or destination problem,
                    // because the remote side actively rejected the attempt.
                    return new NetCheckError("不明エラー", "接続を行う際に相手から拒否されました。Firewallの問題か接続先に問題があります。", "ConnectionRefused:接続が相手先から拒否されました。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.TypeNotFound:              // 指定されたクラスが見つかりません
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "TypeNotFound:指定されたクラスが見つかりませんでした。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.HostNotFound:              // ホストが見つかりません
                    // HostNotFound, TryAgain and NoData all point the user at DNS or host
                    // settings. Only the title and diagnostic text differ between them.
                    return new NetCheckError("ホストが見つかりません。", "ネットワークのDNS設定がおかしいか、間違ったホスト設定がされている可能性があります。", "HostNotFound:ホスト名が解消できません。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.TryAgain:                  // ホストが見つかりません、後でもう一度やり直してください
                    return new NetCheckError("ネームサーバが反応しません。", "ネットワークのDNS設定がおかしいか、間違ったホスト設定がされている可能性があります。", "TryAgain:ホストが見つかりません。権限を持つサーバからの応答がありません。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.NoRecovery:                // これは回復不可能なエラーです
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "NoRecovery:回復不可能なエラーが発生しました。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.NoData:                    // 要求された種類のデータ レコードがありません
                    return new NetCheckError("DNSエラー", "ネットワークのDNS設定がおかしいか、間違ったホスト設定がされている可能性があります。", "NoData:要求された名前は有効ですが、要求された種類のデータ レコードがありません。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.HostDown:                  // ホストが停止しています
                    return new NetCheckError("不明エラー", "Firewallの問題か接続先に問題があります。", "HostDown:相手先のホストが停止しています。", "Firewallの問題か接続先に問題があります。", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.HostUnreachable:          // ホストは到達できません
                    // An unreachable host is blamed on local network card or connection setup,
                    // since no route to the peer exists.
                    return new NetCheckError("相手先に到達するルートがありません。", "ネットワークカードの設定がされていないかネットワーク接続がされていません。", "HostUnreachable:相手先に到達するためのルートがありません。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

                case SocketError.ProcessLimit:              // プロセスが多すぎます
                    return new NetCheckError("不明エラー", "ネットワークの内部エラーが発生しました。", "ProcessLimit:プロセスが多すぎます。", "", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);
            }
            // Reached for any SocketErrorCode not listed above, for example Success. It is
            // reported as a problem in the checking program itself rather than in the network.
            return new NetCheckError("不明エラー", "検証プログラムに問題が発生しました。", @"プログラムロジックエラー","", PriorityType.Tcp, ErrorLevelType.Normal, exp, tcpErrorCategory);

        }

        /// <summary>
        /// The carriage-return byte that ends an HTTP status line. getHeaderLine cuts the response
        /// at its first occurrence, and the read loop in ConnectTest uses that to decide when it
        /// can stop reading.
        /// </summary>
        const byte separator = 13;

        /// <summary>
        /// ウェブヘッダーの１行目を取り出す
        /// </summary>
        /// <param name="array">バイナリデータ</param>
        /// <returns>取り出したバイナリデータ</returns>
        private static byte[] getHeaderLine(byte[] array)
        {
            // Finds the first CR anywhere in the buffered bytes. Bytes before it, from offset 0 up
            // to pos, form the status line, and the CR itself is excluded.
            int pos = Array.IndexOf<byte>(array, separator);
            // pos may be 0 when the data begins with CR. In that case an empty array is returned,
            // which is still non-null, so callers treat it as "line found" and GetHeaderCode
            // yields 0.
            if (0 <= pos)
            {
                byte[] respons = new byte[pos];
                Array.Copy(array, respons, pos);
                return respons;
            }
            else
            {
                // Null means no CR has arrived yet. ConnectTest uses this to keep reading, or to
                // report error 54 once the stream has ended.
                return null;
            }
        }

        /// <summary>
        /// ウェブヘッダーからエラーメッセージを作成する
        /// </summary>
        /// <param name="ret_code">ステータスコード</param>
        /// <param name="use_proxy">プロキシを使用している場合は、true</param>
        /// <returns>エラーがない場合は null</returns>
        private static NetCheckError getHeaderStatusError(int ret_code, bool use_proxy,TCPErrorCategory tcpErrorCategory=TCPErrorCategory.NotTcpip)
        {
            // The same status code is blamed on the proxy or on the web server, depending on
            // whether the request went through a proxy. All three messages below carry that
            // prefix.
            string serverType = use_proxy ? "プロキシ" : "ウェブ";

            string userMsg = serverType + "サーバが想定していないステータスを返しました。";
            string resolvMsg = serverType + "サーバに問題がある可能性があります。";
            string debugMsg = serverType + "サーバの異常が考えられます。";

            // Integer division takes the status class. For example, 204 / 100 gives 2 and 302 /
            // 100 gives 3, and both return null below as a successful check before the switch is
            // consulted.
            var resultType = ret_code / 100;
            // Any 2xx or 3xx code counts as reachable, including redirects. Only codes outside
            // these classes continue to the switch.
            if (resultType == 2 || resultType == 3 )  
            {
                return null;
            }


            // Each listed 4xx and 5xx code gets a diagnostic naming that code. A code not listed,
            // such as 0 from an unparseable line or 451, falls through to the generic message
            // after the switch.
            switch (ret_code)
            {
                case 200: // (OK)
                    return null;
               
                case 201: // (Created)
                    return new NetCheckError(userMsg, resolvMsg, "201 (Created)のステータスコードを受信しました。", @"通常PUT要求に対して返されるステータスです。" + debugMsg, PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 202: // (Accepted)
                    return new NetCheckError(userMsg, resolvMsg, "202 (Accepted)のステータスコードを受信しました。", @"通常PUT要求に対して返されるステータスです。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 203: // (Non-Authoritative Information) 

                    return null;

                case 204: // (No Content) 
                    return new NetCheckError(userMsg, resolvMsg,   "204 (No Content)のステータスコードを受信しました。コンテンツの内容がありません。","", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 205: // (Reset Content)
                    return new NetCheckError(userMsg, resolvMsg, "", "205 (Reset Content)のステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 206: // (Partial Content)
                    return new NetCheckError(userMsg, resolvMsg, "", "206 (Partial Content)のステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 207: // (Multi-Status)
                    return new NetCheckError(userMsg, resolvMsg, "", "207 (Multi-Status)のステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 226: // (IM Used) 
                    return new NetCheckError(userMsg, resolvMsg, "", "226 (IM Used)のステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);


                case 300: // (Multiple Choices)
                    return new NetCheckError(userMsg, resolvMsg, "", "300 (Multiple Choices)のステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 301: // (Moved Permanently)
                    return new NetCheckError(userMsg, resolvMsg, "", "301 (Moved Permanently)のステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 302: // (Found)
                    return new NetCheckError(userMsg, resolvMsg, "", "302 (Found)のステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 303: // (See Other)
                    return new NetCheckError(userMsg, resolvMsg, "", "303 (See Other)のステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);
                case 304: // (Not Modified)
                    return new NetCheckError(userMsg, resolvMsg, "", "304 (Not Modified)のステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 305: // (Use Proxy)
                    return new NetCheckError(userMsg, resolvMsg, "", "305 (Use Proxy)のステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 306: // (Unused)　＊Not.Defined
                    return new NetCheckError(userMsg, resolvMsg, "", "306 (Unused)のステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 307: // (Temporary Redirect)
                    return new NetCheckError(userMsg, resolvMsg, "", "307 (Temporary Redirect)のステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);




                case 400: // (Bad Request)
                    return new NetCheckError(userMsg, resolvMsg, "", "400 (Bad Reques)のステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 401: // (Unauthorized)
                    return new NetCheckError(userMsg, resolvMsg, "", "401 Unauthorizedのステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 402: // (Payment Required)
                    return new NetCheckError(userMsg, resolvMsg, "", "402 (Payment Required)のステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 403: // (Forbidden)
                    return new NetCheckError(userMsg, resolvMsg, "", "403 (Forbidden)のステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 404: // (Not Found)
                    return new NetCheckError(userMsg, resolvMsg, "", "404 (Not Found)のステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 405: // (Method Not Allowed)
                    return new NetCheckError(userMsg, resolvMsg, "", "405 (Method Not Allowed)のステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 406: // (Not Acceptable)
                    return new NetCheckError(userMsg, resolvMsg, "", "406 (Not Acceptable)のステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 407: // (Proxy Authentication Required)
                    return new NetCheckError(userMsg, resolvMsg, "", "407 (Proxy Authentication Required)のステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 408: // (Request Timeout)
                    return new NetCheckError(userMsg, resolvMsg, "", "408 (Request Timeout)のステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 409: // (Conflict)
                    return new NetCheckError(userMsg, resolvMsg, "", "409 Conflictのステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 410: // (Gone)
                    return new NetCheckError(userMsg, resolvMsg, "", "410 Goneのステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 411: // (Length Required)
                    return new NetCheckError(userMsg, resolvMsg, "", "411 Length Requiredのステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 412: // (Precondition Failed)
                    return new NetCheckError(userMsg, resolvMsg, "", "412 Precondition Failedのステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 413: // (Request Entity Too Large)
                    return new NetCheckError(userMsg, resolvMsg, "", "413 Request Entity Too Largeのステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 414: // (Request-URI Too Long)
                    return new NetCheckError(userMsg, resolvMsg, "", "411 Length Requiredのステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 415: // (Unsupported Media Type)
                    return new NetCheckError(userMsg, resolvMsg, "", "415 Unsupported Media Typeのステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 416: // (Requested Range Not Satisfiable)
                    return new NetCheckError(userMsg, resolvMsg, "", "416 Requested Range Not Satisfiableのステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 417: // (Expectation Failed)
                    return new NetCheckError(userMsg, resolvMsg, "", "417 Expectation Failedのステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 418: // (I'm a teapot) 
                    return new NetCheckError(userMsg, resolvMsg, "", "418 I'm a teapotのステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 422: // (Unprocessable Entity)
                    return new NetCheckError(userMsg, resolvMsg, "", "422 Unprocessable Entityのステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 423: // (Locked)
                    return new NetCheckError(userMsg, resolvMsg, "", "423 Lockedのステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 424: // (Failed Dependency)
                    return new NetCheckError(userMsg, resolvMsg, "", "424 Failed Dependencyのステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);


                case 426: // Upgrade Required
                    return new NetCheckError(userMsg, resolvMsg, "", "426 Upgrade Requiredのステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);


                case 500: // (Internal Server Error)
                    return new NetCheckError(userMsg, resolvMsg, "", "500 Internal Server Errorのステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 501: // (Not Implemented)
                    return new NetCheckError(userMsg, resolvMsg, "", "501 Not Implementedのステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 502: // (Bad Gateway)
                    return new NetCheckError(userMsg, resolvMsg, "", "502 Bad Gatewayのステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 503: // (Service Unavailable)
                    return new NetCheckError(userMsg, resolvMsg, "", "503 Service Unavailableのステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 504: // (Gateway Timeout)
                    return new NetCheckError(userMsg, resolvMsg, "", "504 Gateway Timeoutのステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 505: // (HTTP Version Not Supported)
                    return new NetCheckError(userMsg, resolvMsg, "", "505 HTTP Version Not Supportedのステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 506: // (Variant Also Negotiates)
                    return new NetCheckError(userMsg, resolvMsg, "", "506 Variant Also Negotiatesのステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 507: // (Insufficient Storage)
                    return new NetCheckError(userMsg, resolvMsg, "", "507 Insufficient Storageのステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 509: // (Bandwidth Limit Exceeded) 
                    return new NetCheckError(userMsg, resolvMsg, "", "509 Bandwidth Limit Exceededのステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);

                case 510: // (Not Extended)
                    return new NetCheckError(userMsg, resolvMsg, "", "510 Not Extendedのステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);
            }


            // Fallback for unlisted codes. The numeric code is interpolated into the diagnostic,
            // so a status of 0 reads "0のステータスコードを受信しました。".
            return new NetCheckError(userMsg, resolvMsg, "", $"{ret_code}のステータスコードを受信しました。", PriorityType.Tcp, ErrorLevelType.Normal, null, tcpErrorCategory);
        }


        /// <summary>
        /// Has the shape of a RemoteCertificateValidationCallback for SslStream or
        /// ServicePointManager: sender, certificate, chain and policy errors.
        /// </summary>
        private static bool RemoteCertificateValidationCallback(
     Object sender,
     X509Certificate certificate,
     X509Chain chain,
     SslPolicyErrors sslPolicyErrors)
        {
            // Accepts a certificate only when .NET reports no policy errors at all. A name
            // mismatch, an untrusted chain or a missing certificate each reject the connection.
            return sslPolicyErrors == SslPolicyErrors.None;

        }

        /// <summary>
        /// Performs the actual HTTPS request. Any failure surfaces as an exception, and
        /// ConnectTestHttps catches and classifies it. It returns nothing because success only
        /// means GetResponse returned.
        /// </summary>
        private static void ConnectTestHttpsProxy(string targetHost, string proxyServer, int proxyPort, int timeout)
        {

            // The request always targets the root path of the target host over https, even when a
            // proxy is used. The proxy, if any, is configured on the request object rather than in
            // the URL.
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create("https://" + targetHost + "/");

            // A port of 0 means no explicit proxy is set. The request then keeps HttpWebRequest's
            // default proxy settings, even if a proxy host name was passed.
            if (proxyPort != 0)
            {
                var proxy = new WebProxy(proxyServer, proxyPort);
                // With this false, even local addresses are sent through the proxy, so the test
                // always exercises the configured proxy.
                proxy.BypassProxyOnLocal = false;
                req.Proxy = proxy;
            }
            req.Method = "GET";
            // -1 leaves HttpWebRequest's default timeout in place. Any other value is taken as
            // milliseconds.
            if (timeout != -1) req.Timeout = timeout;
            // GetResponse throws WebException for connection, TLS and name failures, and also for
            // error status codes (ProtocolError). Returning normally therefore means a success or
            // redirect response came back.
            HttpWebResponse response = (HttpWebResponse)req.GetResponse();
            // Closing the response releases the underlying connection. Nothing from the body is
            // read.
            response.Close();
        }


        /// <summary>
        /// https接続テスト
        /// </summary>
        /// <param name="targetHost">テスト対象ホスト名</param>
        /// <param name="timeout">接続開始からのタイムアウト時間（ms単位）。-1で既存の設定 </param>
        public static NetCheckError ConnectTestHttps(string targetHost, string proxyServer, int proxyPort,int timeout=-1)
        {
            // Unlike ConnectTest, this method never advances the category. Every failure routed
            // through GetSocketErrorMsg is reported as ConnectError.
            TCPErrorCategory tcpErrorCategory=TCPErrorCategory.ConnectError;
            // An empty string counts as "no proxy", the same as null.
            bool useProxy=!string.IsNullOrEmpty(proxyServer);
            try
            {
                string targetaddress;
                // When a proxy is used, the address check below validates the proxy host rather
                // than the target.
                targetaddress = useProxy ? proxyServer : targetHost;

                System.Net.IPAddress targetipaddrss;
                if (targetaddress.Length > 1 && char.IsDigit(targetaddress[0]))
                {
                    if (IPAddress.TryParse(targetaddress, out targetipaddrss) == false)
                    {
                        // Error 51 marks a malformed IP address, with priority Ip and level Error.
                        // The wording names the proxy when one is in use.
                        return new NetCheckError
                                {
                                    UserMessage = (useProxy ? "プロキシ サーバ" : targetHost) + "のIPアドレスが正しくありません。",
                                    ResolvMessage = "プロキシ サーバの設定を確認してください。",
                                    DignosticMessage = "IPアドレスに問題があります " + targetaddress + "は正しくないIPアドレスです。",
                                    DignosticMessage2 = "",
                                    Priority = PriorityType.Ip,
                                    ErrorLevel = ErrorLevelType.Error,
                                    MessageNo = 51,
                                    SocketException = null ,
                                    TcpErrorCategory = TCPErrorCategory.IpAddressError
                                };
                    }
                }
                else
                {
                    // Names, and single-character strings, are resolved through DNS. The lookup
                    // serves as a pre-check that can stop the test with error 52 or 53 before any
                    // HTTPS request is made.
                    targetipaddrss = null;
                    try
                    {
                        var entory = System.Net.Dns.GetHostEntry(targetaddress);
                        // A lookup that succeeds but returns no addresses is reported as error 52
                        // rather than as an exception.
                        if (entory.AddressList.Length == 0)
                        {
                            return new NetCheckError
                                {
                                    UserMessage = (!string.IsNullOrEmpty(proxyServer) ? "プロキシ サーバ" : targetHost) + "の名前解消に失敗しました。",
                                    ResolvMessage = "以下の設定を確認してください。\r\n　・IPアドレスの設定\r\n　・DNSサーバの設定" + (proxyServer != null ? "\r\n　・プロキシ サーバの設定" : "\r\n　・パーソナルファイアーウォール"),
                                    DignosticMessage = "DNSサーバの異常を検出しました。" + targetaddress + "のアドレスが取り出せません。",
                                    DignosticMessage2 = "",
                                    Priority = PriorityType.Tcp,
                                    ErrorLevel = ErrorLevelType.Error,
                                    MessageNo = 52,
                                    SocketException = null ,
                                    TcpErrorCategory = TCPErrorCategory.DnsError
                                };
                        }
                        // Only the first resolved address is kept. It may be IPv4 or IPv6,
                        // depending on the order DNS returned.
                        targetipaddrss = entory.AddressList[0];
                    }
                    catch (SocketException ex)
                    {
                        // A DNS failure that throws, such as an unknown host or an unreachable
                        // server, becomes error 53. The SocketException is attached for
                        // diagnostics.
                        return new NetCheckError
                            {
                                UserMessage = (!string.IsNullOrEmpty(proxyServer) ? "プロキシーサーバ" : targetHost) + "のDNSの検証でエラーが見つかりました。",
                                ResolvMessage = "以下の設定を確認してください。\r\n　・IPアドレスの設定\r\n　・DNSサーバの設定" + (proxyServer != null ? "\r\n　・プロキシーサーバの設定" : "\r\n　・パーソナルファイアーウォール"),
                                DignosticMessage = "DNSサーバの検証でエラーが見つかりました。" + targetaddress + "のアドレスが取り出せません。",
                                DignosticMessage2 = "",
                                Priority = PriorityType.Tcp,
                                ErrorLevel = ErrorLevelType.Error,
                                MessageNo = 53,
                                SocketException = ex ,
                                TcpErrorCategory = TCPErrorCategory.DnsError
                            };
                    }
                }

                // Only reached after the address check passes. The HTTPS request itself resolves
                // the host name again through HttpWebRequest.
                ConnectTestHttpsProxy(targetHost, proxyServer, proxyPort, timeout);
                // Null is the success value. Every failure path returns a NetCheckError.
                return null;//エラーなし
            }
            catch (WebException e)
            {
                // The diagnostic text starts with the exception message and adds one explanatory
                // line chosen by the WebException status.
                StringBuilder bld = new StringBuilder();

                bld.Append("エラー:" + e.Message + "\r\n");
                switch (e.Status)
                {
                    // ProtocolError means the server or proxy answered with an error status.
                    // e.Response then holds that response, and its code and description are added
                    // to the diagnostic.
                    case WebExceptionStatus.ProtocolError:
                        HttpWebResponse resp = ((HttpWebResponse)(e.Response));
                        // Also echoes the numeric and named status to the console, for example
                        // "407 - ProxyAuthenticationRequired".
                        Console.WriteLine((int)resp.StatusCode + " - " + resp.StatusCode);
                        bld.Append("プロトコルエラー: " + (int)resp.StatusCode + " - " + resp.StatusCode + " - " + resp.StatusDescription + "\r\n");
                        // The error response is closed so its connection is released before the
                        // method returns.
                        resp.Close();
                        break;


                    case WebExceptionStatus.ConnectFailure:
                        bld.Append("TCPレベルで接続に失敗しました。\r\n");
                        break;
                    case WebExceptionStatus.ConnectionClosed:
                        bld.Append("TCPレベルで接続が切れました。\r\n");
                        break;
                    case WebExceptionStatus.NameResolutionFailure:
                        bld.Append("DNS名前解消ができませんでした。\r\n");
                        break;
                    case WebExceptionStatus.ProxyNameResolutionFailure:
                        bld.Append("プロキシサーバーのDNS名前解消ができませんでした。\r\n");
                        break;
                    case WebExceptionStatus.ReceiveFailure:
                        bld.Append("TCPの受信中にエラーが発生しました。\r\n");
                        break;
                    case WebExceptionStatus.SecureChannelFailure:
                        bld.Append("SSL を使用して接続を確立中にエラーが発生しました。\r\n");
                        break;
                    case WebExceptionStatus.Timeout:
                        bld.Append("タイムアウトが発生しました。\r\n");
                        break;
                    case WebExceptionStatus.TrustFailure:
                        bld.Append("サーバー証明書を検証できませんでした。\r\n");
                        break;
                    default:
                        // Any status without a dedicated message, such as
                        // ProxyNameResolutionFailure variants not listed or RequestCanceled, is
                        // recorded by its enum name.
                        bld.Append("コード:" + e.Status.ToString() + "\r\n");
                        break;
                }
                var debugMsg = bld.ToString();
                // The resolution hint points to proxy settings when a proxy was given, and
                // otherwise to the firewall.
                var resolv = !string.IsNullOrEmpty(proxyServer) ? "プロキシ サーバの設定を確認してください。" : "Firewallの設定を確認してください。";
                // All WebException failures share error number 100 with warning level and priority
                // Ip. They differ only in the diagnostic text built above.
                return new NetCheckError
                    {
                    UserMessage = "接続ができませんでした",
                    ResolvMessage = resolv,
                    DignosticMessage = debugMsg,
                    DignosticMessage2 = "",
                    Priority = PriorityType.Ip,
                    ErrorLevel = ErrorLevelType.Warwarning,
                    MessageNo = 100,
                    SocketException = null ,
                    TcpErrorCategory = TCPErrorCategory.ConnectError
                    };

            }
            catch (SocketException exp)
            {
                // A SocketException that reaches this point outside the DNS pre-check is mapped by
                // its error code.
                return GetSocketErrorMsg(exp, tcpErrorCategory);
            }
            catch (IOException)
            {
                // IOException and the argument and disposal exceptions have no socket error code
                // to map, so they all get the generic internal-error report.
                return GetSocketErrorMsg(null, tcpErrorCategory);
            }
            catch (ArgumentNullException)
            {
                return GetSocketErrorMsg(null, tcpErrorCategory);
            }
            catch (ArgumentOutOfRangeException)
            {
                return GetSocketErrorMsg(null, tcpErrorCategory);
            }
            catch (ObjectDisposedException)
            {
                return GetSocketErrorMsg(null, tcpErrorCategory);
            }
        }


        /// <summary>
        /// 接続テスト
        /// </summary>
        /// <param name="target_host">テスト対象ホスト名</param>
        /// <param name="proxy_server">プロキシサーバ。使用しない場合は null または空文字</param>
        /// <param name="proxy_port">プロキシサーバのポート番号</param>
        /// <param name="timeout">タイムアウト時間（ms単位）。-1で既存の設定 </param>
        public static NetCheckError ConnectTest(string target_host, string proxy_server, int proxy_port, int timeout = -1)
        {
            // This value is overwritten as the exchange progresses. Whatever value it holds when
            // an exception is thrown tells GetSocketErrorMsg which stage failed.
            TCPErrorCategory tcpErrorCategory= TCPErrorCategory.ConnectError;
            try
            {
                bool useProxy;



                // プロキシサーバを使用するかどうかをチェックする
                useProxy = !string.IsNullOrEmpty(proxy_server);

                int targetport;
                string targetaddress;
                // Without a proxy, the test connects straight to port 80 of the target. With a
                // proxy, it connects to the given proxy port and lets the proxy reach the target.
                targetport = useProxy ? proxy_port : 80;
                targetaddress = useProxy ? proxy_server : target_host;

                System.Net.IPAddress targetipaddrss;
                // Same address rule as ConnectTestHttps. A string of two or more characters that
                // starts with a digit must parse as an IP address, or the method returns error 51
                // without connecting.
                if (targetaddress.Length > 1 && char.IsDigit(targetaddress[0]))
                {
                    // On success, TryParse fills targetipaddrss directly, and that address is used
                    // for the socket below.
                    if (IPAddress.TryParse(targetaddress, out targetipaddrss) == false)
                    {
                        return new NetCheckError
                                {
                                UserMessage = (useProxy ? "プロキシ サーバ" : target_host) + "のIPアドレスが正しくありません。",
                                ResolvMessage = "プロキシ サーバの設定を確認してください。",
                                DignosticMessage = "IPアドレスに問題があります " + targetaddress + "は正しくないIPアドレスです。",
                                DignosticMessage2 = "",
                                Priority = PriorityType.Ip,
                                ErrorLevel = ErrorLevelType.Warwarning,
                                MessageNo = 51,
                                SocketException = null ,
                                TcpErrorCategory = TCPErrorCategory.IpAddressError
                                };
                    }
                }
                else
                {
                    // Cleared before the lookup so the variable is definitely assigned on every
                    // path. A successful lookup always replaces it before the socket is created.
                    targetipaddrss = null;
                    try
                    {
                        // A blocking DNS lookup. It is not bounded by the timeout parameter.
                        var entory = System.Net.Dns.GetHostEntry(targetaddress);
                        if (entory.AddressList.Length == 0)
                        {
                            return new NetCheckError
                                    {
                                    UserMessage = (!string.IsNullOrEmpty(proxy_server) ? "プロキシ サーバ" : target_host) + "の名前解消に失敗しました。",
                                    ResolvMessage = "以下の設定を確認してください。\r\n　・IPアドレスの設定\r\n　・DNSサーバの設定" + (proxy_server != null ? "\r\n　・プロキシ サーバの設定" : "\r\n　・パーソナルファイアーウォール"),
                                    DignosticMessage = "DNSサーバの異常を検出しました。" + targetaddress + "のアドレスが取り出せません。",
                                    DignosticMessage2 = "",
                                    Priority = PriorityType.Tcp,
                                    ErrorLevel = ErrorLevelType.Warwarning,
                                    MessageNo = 52,
                                    SocketException = null ,
                                    TcpErrorCategory = TCPErrorCategory.DnsError
                                    };
                        }
                        // The first resolved address also fixes the socket's address family below,
                        // so an IPv6 result produces an IPv6 socket.
                        targetipaddrss = entory.AddressList[0];
                    }
                    catch (SocketException ex)
                    {
                        // A lookup that throws is reported as error 53 with the SocketException
                        // attached, rather than going through GetSocketErrorMsg.
                        return new NetCheckError
                                {
                                UserMessage = (!string.IsNullOrEmpty(proxy_server) ? "プロキシーサーバ" : target_host) + "のDNSの検証でエラーが見つかりました。",
                                ResolvMessage = "以下の設定を確認してください。\r\n　・IPアドレスの設定\r\n　・DNSサーバの設定" + (proxy_server != null ? "\r\n　・プロキシーサーバの設定" : "\r\n　・パーソナルファイアーウォール"),
                                DignosticMessage = "DNSサーバの検証でエラーが見つかりました。" + targetaddress + "のアドレスが取り出せません。",
                                DignosticMessage2 = "",
                                Priority = PriorityType.Tcp,
                                ErrorLevel = ErrorLevelType.Error,
                                MessageNo = 53,
                                SocketException = ex ,
                                TcpErrorCategory = TCPErrorCategory.DnsError
                                };
                    }
                }


                // The socket's address family follows the chosen address. The using block disposes
                // the socket on every return, including when a pending connect is abandoned after
                // a timeout.
                using (Socket sb = new Socket(targetipaddrss.AddressFamily, SocketType.Stream, ProtocolType.Tcp))
                {
                    // タイムアウト時間を設定する 
                    sb.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, timeout);
                    // These options bound each blocking Read and Write on the stream below. They
                    // do not affect the connect wait, which is bounded separately.
                    sb.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, timeout);

                    // The connect is started asynchronously, so the wait below can give up after
                    // the timeout instead of blocking for the operating system's full connect
                    // timeout.
                    IAsyncResult result = sb.BeginConnect(targetipaddrss, targetport, null, null);

                    // Waits at most timeout milliseconds for the connect attempt to finish. With
                    // the default of -1, WaitOne waits indefinitely.
                    bool success = result.AsyncWaitHandle.WaitOne(timeout, true);
                    if (success == false)
                    {
                        // A timeout is reported as a plain connection failure (error 50) rather
                        // than through GetSocketErrorMsg.
                        return CreateHttpConnectNetCheckError(target_host, proxy_server, targetaddress + "への接続に失敗しました。");
                    }
 
                    // The handle can be signalled because the attempt failed, not only because it
                    // succeeded. A still-unconnected socket therefore means the attempt completed
                    // without a connection.
                    if (sb.Connected == false)
                    {
                        // EndConnect collects the outcome of the attempt. A refusal is swallowed
                        // here because it is reported just below. Any other socket error escapes
                        // to the outer catch and is mapped by its error code.
                        try { sb.EndConnect(result); } catch (SocketException exp) when (exp.SocketErrorCode == SocketError.ConnectionRefused) { }
                        // Refusals are reported with the same error number 50 as timeouts. Only
                        // the diagnostic text tells them apart.
                        return CreateHttpConnectNetCheckError(target_host, proxy_server, targetaddress + "への接続が拒否されました。");
                    }

                    // 接続OK
                    using (NetworkStream ns = new NetworkStream(sb))
                    {
                        // Marks the request-building stage. Because it is immediately replaced
                        // before the write, a failure while writing is classified as ReciveError.
                        tcpErrorCategory = TCPErrorCategory.RequestError;
                        Encoding enc = Encoding.UTF8;
                        byte[] sendBytes = enc.GetBytes("GET http://" + target_host + " HTTP/1.1\r\nHOST: " + target_host + "\r\n\r\n");

                        tcpErrorCategory = TCPErrorCategory.ReciveError;
                        ns.Write(sendBytes, 0, sendBytes.Length);

                        // Received bytes are accumulated here, because the status line may be
                        // split across several reads.
                        using (var ms = new MemoryStream())
                        {
                            // Reads in 256-byte chunks. A status line usually arrives within the
                            // first chunk.
                            byte[] resBytes = new byte[256];
                            while (true)
                            {
                                // Blocks until data arrives, the peer closes, or the receive
                                // timeout set above expires. An expiry surfaces as an IOException
                                // wrapping a SocketException.
                                int resSize = ns.Read(resBytes, 0, resBytes.Length);
                                // A zero-length read means the peer closed the connection.
                                // Whatever was buffered is then examined for a status line.
                                if (resSize == 0)
                                {
                                    break;
                                }
                                ms.Write(resBytes, 0, resSize);

                                // Stops once nothing more is waiting in the socket buffer and a CR
                                // has been seen, so the method does not wait for the whole body.
                                // Each check copies the buffer with ToArray.
                                if (!ns.DataAvailable && getHeaderLine(ms.ToArray()) != null)
                                {
                                    break;
                                }
                            }

                            // Any exception from here on is reported as an application-level
                            // failure, and the same category is passed to getHeaderStatusError.
                            tcpErrorCategory = TCPErrorCategory.ApplicationError;
                            // Takes the bytes before the first CR. For a reply starting "HTTP/1.1
                            // 200 OK\r\n", this is "HTTP/1.1 200 OK".
                            var header_line = getHeaderLine(ms.ToArray());
                            if (header_line != null)
                            {
                                string header_line_str = enc.GetString(header_line);
                                // A status line that is not HTTP/1.x, or has no numeric code,
                                // gives 0. getHeaderStatusError then reports it as an unknown
                                // status.
                                int ret_code = GetHeaderCode(header_line_str);
                                // Null, meaning success, for any 2xx or 3xx code. Otherwise an
                                // error describes the web or proxy server's status.
                                return getHeaderStatusError(ret_code, !string.IsNullOrEmpty(proxy_server), tcpErrorCategory);
                            }
                            else
                            {
                                // The connection succeeded but no CR-terminated line ever arrived
                                // before the peer closed. This is reported as error 54 and names
                                // the proxy and port when one was used.
                                return new NetCheckError
                                        {
                                        UserMessage = !string.IsNullOrEmpty(proxy_server) ? "プロキシーサーバ (" + proxy_server + ":" + proxy_port.ToString() + ")でエラーが発生しました" : target_host + "の接続エラーが見つかりました。",
                                        ResolvMessage = "以下の設定を確認してください。\r\n　・IPアドレスの設定\r\n　・DNSサーバの設定" + (proxy_server != null ? "\r\n　・プロキシーサーバの設定" : "\r\n　・パーソナルファイアーウォール"),
                                        DignosticMessage = "接続検証でエラーが見つかりました。" + targetaddress + "への接続が失敗しました。",
                                        DignosticMessage2 = "",
                                        Priority = PriorityType.Tcp,
                                        ErrorLevel = ErrorLevelType.Error,
                                        MessageNo = 54,
                                        SocketException = null,
                                        TcpErrorCategory = TCPErrorCategory.ConnectError
                                        };
                            }
                        }
                    }
                }
            }
            catch (SocketException exp)
            {
                // The category recorded so far tells GetSocketErrorMsg whether the socket failed
                // while connecting, sending or receiving.
                return GetSocketErrorMsg(exp, tcpErrorCategory);
            }
            catch (IOException exp)
            {
                // NetworkStream wraps socket failures in IOException. The inner SocketException is
                // unwrapped so its error code can be mapped. If the inner exception is not a
                // SocketException, this passes null and yields the generic internal error.
                return GetSocketErrorMsg(exp.InnerException as SocketException, tcpErrorCategory);
            }
            catch (ArgumentNullException)
            {
                // Argument and disposal exceptions carry no socket error code, so they get the
                // generic internal-error report with the current stage category.
                return GetSocketErrorMsg(null, tcpErrorCategory);
            }
            catch (ArgumentOutOfRangeException)
            {
                return GetSocketErrorMsg(null, tcpErrorCategory);
            }
            catch (ObjectDisposedException)
            {
                return GetSocketErrorMsg(null, tcpErrorCategory);
            }
        }
        /// <summary>
        /// NetCheckErrorを作成
        /// </summary>
        /// <param name="targetHost">テスト対象ホスト名</param>
        /// <param name="proxyServer">プロキシサーバ</param>
        /// <param name="dignosticMessage">診断メッセージ</param>
        /// <returns>接続失敗を表すエラー</returns>
        static NetCheckError CreateHttpConnectNetCheckError(string targetHost, string proxyServer,string dignosticMessage)
        {
            // The shared result for a TCP connect that timed out or was refused: error 50, level
            // Error, category ConnectError, with no exception attached. Only the diagnostic text
            // comes from the caller.
            return new NetCheckError
                    {
                    UserMessage = (!string.IsNullOrEmpty(proxyServer) ? "プロキシーサーバ" : targetHost) + "への接続に失敗しました。",
                    ResolvMessage = "以下の設定を確認してください。\r\n　・IPアドレスの設定\r\n　・DNSサーバの設定" + (proxyServer != null ? "\r\n　・プロキシーサーバの設定" : "\r\n　・パーソナルファイアーウォール"),
                    DignosticMessage = dignosticMessage,
                    DignosticMessage2 = "",
                    Priority = PriorityType.Tcp,
                    ErrorLevel = ErrorLevelType.Error,
                    MessageNo = 50,
                    SocketException = null,
                    TcpErrorCategory = TCPErrorCategory.ConnectError

                    };
        }
    }
}
