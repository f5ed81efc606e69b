/*
 * Runs a sequence of network checks for a GUI and collects their results as NetCheckError entries
 * in one shared list, which the GUI reads afterwards through GetDisplayMessage. The constructor
 * turns the proxy choice into a WinProxy and builds a multicast delegate of check steps: interface
 * and HTTP checks when a proxy is used, and interface, gateway, DNS and HTTP checks for a direct
 * connection. Execute is called with a BackgroundWorker and runs the steps in that order. Each
 * step reports progress with its own index and adds its findings through AddMessage. The HTTP and
 * HTTPS tests pick direct or proxy connections from the same WinProxy, log one pass/fail line per
 * attempt through ResultPrint, and turn errors into advice when another attempt to the same host
 * succeeded.
 */
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.ComponentModel;
using System.Linq;

namespace NetCheckGUI {
  /// <summary>
  /// Holds state for a single diagnostic run: the proxy choice, the ordered check steps and the
  /// message list they fill. The constructor must finish before Execute or GetProgressCount,
  /// because both read the delegate built there.
  /// </summary>
  public class NetCheckModel {
    /// <summary>
    /// Timeout passed to every HttpTest call. TestLogic also passes it to Thread.Sleep, which
    /// counts it in milliseconds, so it waits 3 seconds there.
    /// </summary>
    private const int TcpipTimeOut = 3000;

    // Proxyの設定タイプの定義
    public enum ProxyType {
      /// <summary>
      /// プロキシーを直接接続にします
      /// </summary>
      DirectConnect = 0,
      /// <summary>
      /// プロキシーを自動設定にします
      /// </summary>
      IeProxy,
      /// <summary>
      /// プロキシーのIP、Portを指定した静的な値を利用する場合に利用
      /// </summary>
      ManualProxy
    }

    // Proxyの設定
    private ProxyType _proxyType;
    /// <summary>
    /// Created once in the constructor from the proxy type. GetProxy is queried on it for listing
    /// and for every HTTP or HTTPS attempt while a proxy is in use.
    /// </summary>
    private NetCheck.WinProxy winProxy;

    // プログレスバーの更新デリゲートの保持領域
    private MyDelegate _executeProgress;
    /// <summary>
    /// Number of check steps, saved so the GUI can size its progress range: 2 with a proxy and 4
    /// without one.
    /// </summary>
    private int _countOfExecuteProgress;

    // 表示用メッセージのリスト
    private List<NetCheck.NetCheckError> DisplayMessage;

    /// <summary>
    /// 表示用メッセージの取得
    /// </summary>
    /// <returns></returns>
    public List<NetCheck.NetCheckError> GetDisplayMessage() {
      // Returns the live list, not a copy, so later AddMessage calls and level changes on its
      // entries show up in what the caller holds.
      return DisplayMessage;
    }

    /// <summary>
    /// 表示用メッセージの追加
    /// </summary>
    /// <param name="error"></param>
    private void AddMessage(NetCheck.NetCheckError error) {
      // Drops null results (a null error means a successful connection) and skips an entry that
      // List.Contains, using Equals, already finds. The HTTP tests depend on this, because they
      // pass the same error object more than once.
      if (error != null && !DisplayMessage.Contains(error)) {
        DisplayMessage.Add(error);
      }
    }

    /// <summary>
    /// Full endpoint URI; its scheme decides between the HTTP and HTTPS test in
    /// testConnectSbCalsaro.
    /// </summary>
    private string _sbCalsaroEndpoint;
    /// <summary>
    /// Host part of the endpoint, cached here for the DNS check. Constructing the Uri throws for a
    /// null or malformed endpoint, so a bad value fails in the constructor rather than during a
    /// check.
    /// </summary>
    private string _sbCalsaroEndpointHost;

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="proxy_type"></param>
    /// <param name="proxy_url"></param>
    /// <param name="proxy_port"></param>
    public NetCheckModel(ProxyType proxy_type, string proxy_url, int proxy_port, string sbCalsaroEndpoint) {
      _sbCalsaroEndpoint = sbCalsaroEndpoint;
      var url = new System.Uri(_sbCalsaroEndpoint);
      _sbCalsaroEndpointHost = url.Host;
      

      // 表示用メッセージの保存領域を初期化
      DisplayMessage = new List<NetCheck.NetCheckError>();

      _proxyType = proxy_type;

      // An enum value outside the three cases leaves winProxy null.
      switch (proxy_type) {
        case ProxyType.IeProxy:
          winProxy = new NetCheck.WinProxy(true);
          break;
        case ProxyType.ManualProxy:
          winProxy = new NetCheck.WinProxy(proxy_url, proxy_port);
          break;
        case ProxyType.DirectConnect:
          winProxy = new NetCheck.WinProxy(false);
          break;
      }

      //Proxyの使用状況に応じてデリゲートを登録
      if (IsUseProxy()) {
        // Order matters: Execute runs the steps in invocation-list order, and each step's index
        // becomes its progress value. With a proxy, the gateway and DNS checks are not registered.
        _executeProgress = InterfaceCheck;
        _executeProgress += HttpAccessReport;
      } else {

        // Direct connection runs four steps, with progress values 0 through 3: interface, gateway,
        // DNS, then HTTP.
        _executeProgress = InterfaceCheck;
        _executeProgress += GateWayReport;
        _executeProgress += DnsReport;
        _executeProgress += HttpAccessReport;
      }

      // Read after all += operations so the count matches what Execute iterates.
      _countOfExecuteProgress = _executeProgress.GetInvocationList().Length;
    }

    /// <summary>
    /// 現在の設定情報を表記する
    /// </summary>
    /// <returns></returns>
    public string GetNetCheckProptyString() {

      System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();

      switch (_proxyType) {
        case ProxyType.DirectConnect:
          stringBuilder.Append("ネットワーク設定: 直接接続\r\n");
          break;
        case ProxyType.IeProxy:
          stringBuilder.Append("ネットワーク設定: システムの設定\r\n");
          break;
        case ProxyType.ManualProxy:
          stringBuilder.Append("ネットワーク設定: プロキシー設定\r\n");
          break;
      }
      // Proxy addresses are listed only for a manual proxy. For the system-setting mode, only the
      // mode line is written.
      if (IsUseProxy() && (_proxyType == ProxyType.ManualProxy)) {
        bool systemProxySetting;
        // A fixed dummy URL is enough to read the configured proxy list; the out flag is not used
        // here.
        var proxySetting =  winProxy.GetProxy("http://dummy", out systemProxySetting);
        foreach (var proxy in proxySetting) {
          stringBuilder.Append(string.Format("  プロキシー IP: {0}\r\n", proxy.url));
          stringBuilder.Append(string.Format("  プロキシー ポート: {0}\r\n", proxy.port));
        }
      }

      return stringBuilder.ToString();
    }

    /// <summary>
    /// プロキシーを使用するかどうか
    /// </summary>
    /// <returns>true プロキシーを使用する false プロキシー直接</returns>
    private bool IsUseProxy() {
      // Both IeProxy and ManualProxy count as using a proxy; only DirectConnect does not.
      return _proxyType != ProxyType.DirectConnect;
    }

    /// <summary>
    /// Tests the configured endpoint host and returns true on success. s1Error ends up null on
    /// success, or holds the failing attempt's error, because the callee passes it on to
    /// ResultPrint's out parameter.
    /// </summary>
    private bool testConnectSbCalsaro(out NetCheck.NetCheckError s1Error,out string hostUrl) {
      hostUrl = _sbCalsaroEndpoint;
      var url = new System.Uri(_sbCalsaroEndpoint);
      s1Error = new NetCheck.NetCheckError();
      if (url.Scheme == "https") {
        return HttpsHostAccessReport(url.Host, ref s1Error);
      }
      return HttpHostAccessReport(url.Host, ref s1Error);
    }

    /// <summary>
    /// アプリのHTTPアクセステスト
    /// </summary>
    /// <returns></returns>
    private void HttpAccessReport(BackgroundWorker bgWorker, int progress) {
      // Throws if the worker was not created with progress reporting turned on, like the
      // ReportProgress calls in every step.
      bgWorker.ReportProgress(progress, "ウェブアクセス検証中");

      System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();

      bool s1Result = true;
      NetCheck.NetCheckError s1Error;

      //yahoo.co.jp へのアクセステスト
      NetCheck.NetCheckError yahooError1 = new NetCheck.NetCheckError();

      // A fixed external host is tested first as a reference for general web access. yahooError1
      // is replaced by ResultPrint's out value, which is null on success.
      bool yahooResult = HttpHostAccessReport("kids.yahoo.co.jp", ref yahooError1);
      AddMessage(yahooError1);

      // キャンセルされていたら、ここで終了
      if (bgWorker.CancellationPending) {
        // Leaves before the endpoint test when cancellation is pending. Execute then sees the same
        // flag and marks the run cancelled.
        return;
      }

      // s1結果とyahoo結果を精査
      string hostUrl;
      s1Result = testConnectSbCalsaro(out s1Error, out hostUrl);
      // Reference host reachable but endpoint not: the problem is probably local filtering, so the
      // endpoint error plus a combined hint (MessageNo 3) are added. The method then returns
      // without the reference-host follow-up.
      if (yahooResult && !s1Result) {
        // 両者の問題点を同時にメッセージする（ともに接続エラーのメッセージ）
        AddMessage(s1Error);
        AddMessage(new NetCheck.NetCheckError() {
          DignosticMessage = "ウェブアクセスでkids.yahoo.co.jpに接続できますが、" + hostUrl + "に接続できません。\r\n" +
          "フィルターソフトなどがブロックしている可能性があります。",
          DignosticMessage2 = "WEBフィルターをお使いでしたら" + hostUrl + "がアクセスできるように設定してください。",
          MessageNo = 3,
          ErrorLevel = NetCheck.ErrorLevelType.エラー,
          Priority = NetCheck.PriorityType.類推可能,
          ResolvMessage = "WEBフィルターをお使いでしたら" + hostUrl + "がアクセスできるように設定してください。",
          UserMessage = "ウェブアクセスでkids.yahoo.co.jpに接続できますが、" + hostUrl + "に接続できません。\r\n" +
          "フィルターソフトなどがブロックしている可能性があります。"
        });
        return;
      }

      // それ以外のケースは通常処理
      AddMessage(s1Error);

      // yahooが接続エラーならメッセージを追加する
      if (!yahooResult) {
        // The error object was already added during the test, so raising its level and priority
        // here also changes the entry the GUI shows.
        yahooError1.ErrorLevel = NetCheck.ErrorLevelType.エラー;
        yahooError1.Priority = NetCheck.PriorityType.可能性大;
        // Rewords DignosticMessage2 with the host name according to the TCP failure kind before
        // the object is offered to the list again.
        SetTcpIpErrorMessage(ref yahooError1, "kids.yahoo.co.jp");
        AddMessage(yahooError1);
      }
    }

    /// <summary>
    /// Tcpipエラーによってメッセージを変更する
    /// </summary>
    /// <param name="netCheckError"></param>
    private static void SetTcpIpErrorMessage(ref NetCheck.NetCheckError netCheckError, string hostname) {
      // Changes only DignosticMessage2. Categories not listed keep the text the test produced.
      switch (netCheckError.TcpErrorCategory) {
        default:
          return;
        case NetCheck.TCPErrorCategory.ConnectError:
        case NetCheck.TCPErrorCategory.GetRemoteIpaddressError:
        case NetCheck.TCPErrorCategory.NoDataErrorError:
        case NetCheck.TCPErrorCategory.SocketErrorError:
          // These four categories keep the original detail text and put "<host>のアクセスで" in front of
          // it.
          netCheckError.DignosticMessage2 = string.Format("{0}のアクセスで{1}", hostname, netCheckError.DignosticMessage2);
          break;
        // These categories replace the detail text with a fixed sentence, and only some of them
        // include the host name.
        case NetCheck.TCPErrorCategory.TimeOutError:
          netCheckError.DignosticMessage2 = string.Format("{0}への接続中にタイムアウトが発生しました。", hostname);
          break;
        case NetCheck.TCPErrorCategory.DomainNameError:
          netCheckError.DignosticMessage2 = string.Format("{0}のDNS参照が出来ませんでした。", hostname);
          break;
        case NetCheck.TCPErrorCategory.IpaddressFormatError:
          netCheckError.DignosticMessage2 = string.Format("{0}のIPアドレス指定に問題があります。", hostname);
          break;
        case NetCheck.TCPErrorCategory.ReceiveError:
          netCheckError.DignosticMessage2 = "TCPIPの受信中にエラーが発生しました。";
          break;
        case NetCheck.TCPErrorCategory.SendError:
          netCheckError.DignosticMessage2 = "TCPIPの送信中にエラーが発生しました。";
          break;

      }
    }

    /// <summary>
    /// 指定したホスト名にhttpでアクセスしてみる
    /// プロキシーがある場合はプロキシーの情報も記載する
    /// </summary>
    /// <param name="hostName"></param>
    /// <param name="netCheckError"></param>
    /// <returns>接続結果</returns>
    private bool HttpHostAccessReport(string hostName, ref NetCheck.NetCheckError netCheckError) {
      // result becomes true as soon as any attempt succeeds. Each failure is kept in errorResults
      // so it can be downgraded afterwards.
      bool result = false;
      bool useSystemProxy = false;
      List<NetCheck.ProxySet> trialUrlList = null;
      if (IsUseProxy()) {
        // With a proxy configured, the out flag from GetProxy decides the path. If it comes back
        // false, the test still connects directly, and trialUrlList is not used.
        trialUrlList = winProxy.GetProxy("http://" + hostName, out useSystemProxy);
      }
      NetCheck.NetCheckError httpError;

      List<NetCheck.NetCheckError> errorResults = new List<NetCheck.NetCheckError>();


      if (useSystemProxy) {
        // プロキシーが複数ある場合、その割った数で試行する
        foreach (var proxy in trialUrlList) {
          // Each proxy in the list gets its own attempt. netCheckError is overwritten on every
          // pass, so the caller receives the result of the last proxy tried.
          httpError = NetCheck.HttpTest.ConnectTest(hostName, proxy.url, proxy.port, TcpipTimeOut);
          // ResultPrint adds the pass/fail line and, on failure, the error itself, so the
          // AddMessage call after it adds nothing new.
          ResultPrint(httpError, "http:", hostName, out netCheckError);
          if (httpError == null) {
            result = true;
          } else {
            errorResults.Add(httpError);
          }
          AddMessage(httpError);
        }
      } else {
        // プロキシーがない場合
        httpError = NetCheck.HttpTest.ConnectTest(hostName, null, 0, TcpipTimeOut);
        ResultPrint(httpError, "http:", hostName, out netCheckError);
        if (httpError == null) {
          result = true;
        } else {
          errorResults.Add(httpError);
        }
        AddMessage(httpError);

      }
      // Once one route worked, the failed routes are shown as advice instead of errors. Example:
      // proxy A fails and proxy B succeeds, so A's error goes from エラー to アドバイス; the object is the
      // same one stored in DisplayMessage.
      if (result) {
        foreach (var error in errorResults) {
          if (error.ErrorLevel == NetCheck.ErrorLevelType.エラー) {
            error.ErrorLevel = NetCheck.ErrorLevelType.アドバイス;
          }
        }

      }

      return result;
    }

    /// <summary>
    /// Adds a summary line for one connection attempt: MessageNo 4 on success, or MessageNo 5
    /// followed by the error itself on failure. It returns the same outcome and passes the error,
    /// or null, back to the caller.
    /// </summary>
    private bool ResultPrint(NetCheck.NetCheckError connectResult, string connectTypeString, string hostName, out NetCheck.NetCheckError netCheckError, NetCheck.ProxySet proxySet = null) {
      // No shown caller passes proxySet, so the proxy part of the line stays empty.
      string proxyName = proxySet == null ? "" : string.Format("使用Proxy: {0}:{1}", proxySet.url, proxySet.port);
      // A null result means success. The format puts the type before the host, for example "
      // http:接続: <host>  - 正常".
      if (connectResult == null) {
        AddMessage(new NetCheck.NetCheckError() {
          DignosticMessage = string.Format("  {2}接続: {0} {3} - {1}\r\n", hostName, "正常", connectTypeString, proxyName),
          DignosticMessage2 = "",
          MessageNo = 4,
          ErrorLevel = NetCheck.ErrorLevelType.チェック内容,
          Priority = NetCheck.PriorityType.正常,
          ResolvMessage = "",
          UserMessage = ""
        });

        netCheckError = null;
        return true;

      }

      // The failure line is added before the detailed error so the two appear next to each other
      // in the list.
      AddMessage(new NetCheck.NetCheckError() {
        DignosticMessage = string.Format("  {2}接続: {0} {3} - {1}\r\n", hostName, "失敗", connectTypeString, proxyName),
        DignosticMessage2 = "",
        MessageNo = 5,
        ErrorLevel = NetCheck.ErrorLevelType.チェック内容,
        Priority = NetCheck.PriorityType.正常,
        ResolvMessage = "",
        UserMessage = ""
      });
      AddMessage(connectResult);

      netCheckError = connectResult;
      return false;
    }
    /// <summary>
    /// 指定したホスト名にHttpsでアクセスしてみる
    /// プロキシーがある場合はプロキシーの情報も記載する
    /// ハードコードされている部分が多いので疎結合にしたい
    /// プロキシーは次のパターンに対応する
    /// 1. プロキシー直接
    /// 2. httpsのキープロキシー指定
    /// 3. httpsのWinHTTPプロキシー
    /// </summary>
    /// <param name="hostName"></param>
    /// <param name="netCheckError"></param>
    /// <returns>接続結果</returns>
    private bool HttpsHostAccessReport(string hostName, ref NetCheck.NetCheckError netCheckError) {
      // Same flow as HttpHostAccessReport: same proxy choice, last-attempt out value and downgrade
      // rule, but the proxy lookup uses an https URL and ConnectTestHttps is called.
      bool result = false;
      bool useSystemProxy = false;
      List<NetCheck.ProxySet> trialUrlList = null;
      if (IsUseProxy()) {
        trialUrlList = winProxy.GetProxy("https://" + hostName, out useSystemProxy);
      }
      NetCheck.NetCheckError httpError;
      List<NetCheck.NetCheckError> errorResults = new List<NetCheck.NetCheckError>();


      // Proxy attempts happen only when GetProxy reports a proxy for the https URL. Otherwise one
      // direct HTTPS attempt is made.
      if (useSystemProxy) {
        // プロキシーが複数ある場合、その割った数で試行する
        foreach (var proxy in trialUrlList) {
          httpError = NetCheck.HttpTest.ConnectTestHttps(hostName, proxy.url, proxy.port, TcpipTimeOut);
          ResultPrint(httpError, "https:", hostName, out netCheckError);
          if (httpError == null) {
            result = true;
          } else {
            errorResults.Add(httpError);
          }
          AddMessage(httpError);
        }
      } else {
        // プロキシーがない場合
        httpError = NetCheck.HttpTest.ConnectTestHttps(hostName, null, 0, TcpipTimeOut);
        ResultPrint(httpError, "https:", hostName, out netCheckError);
        if (httpError == null) {
          result = true;
        } else {
          errorResults.Add(httpError);
        }
        AddMessage(httpError);
      }
      // Downgrades the failed HTTPS routes to advice when any route succeeded, as the HTTP version
      // does.
      if (result) {
        foreach (var error in errorResults) {
          if (error.ErrorLevel == NetCheck.ErrorLevelType.エラー) {
            error.ErrorLevel = NetCheck.ErrorLevelType.アドバイス;
          }
        }
      }

      return result;
    }

    /// <summary>
    /// 各テスト機能実行部
    /// プログレスバーの修正、テスト内容の追加等で変更する場合は初期化部分も修正してください
    /// </summary>
    /// <param name="bgWorker"></param>
    /// <param name="e"></param>
    public void Execute(BackgroundWorker bgWorker, DoWorkEventArgs e) {

      // Runs on the BackgroundWorker's thread. The running index is passed to each step as its
      // progress value, so step n reports n out of GetProgressCount steps.
      int counter = 0;
      foreach (MyDelegate d in _executeProgress.GetInvocationList()) {
        // デリゲートを実行します bgworkerの関係上delegateから書き替えた
        d(bgWorker, counter++);
        // Cancellation is checked only between steps; a running step stops early only where it
        // checks the flag itself. e.Result is false when cancelled and true when every step ran.
        if (bgWorker.CancellationPending) {
          e.Cancel = true;
          e.Result = false;
          return;
        }
      }
      e.Result = true;
    }

    /// <summary>
    /// Adds one report entry listing every interface (MessageNo 6), then warnings based on how many
    /// interfaces are up and whether one of them is wireless.
    /// </summary>
    private void InterfaceCheck(BackgroundWorker bgWorker, int progress) {
      bgWorker.ReportProgress(progress, "ネットワークインターフェース検証中");

      NetCheck.NetInterface netInterface = new NetCheck.NetInterface();

      int netWorkCardCount = 0;
      int enableNetWorkCardCount = 0;
      bool hasWireLessNetWork = false;

      List<string> interfaceNames = new List<string>();

      System.Text.StringBuilder interfaceReport = new System.Text.StringBuilder();
      foreach (NetworkInterface intarfaceCard in netInterface.GetNetWorkInterface()) {
        netWorkCardCount++;
        interfaceNames.Add(intarfaceCard.Name);
        // Only a wireless interface that is up sets the flag, so a Wi-Fi adapter that is down does
        // not count toward the dual-connection warning.
        if (intarfaceCard.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 && intarfaceCard.OperationalStatus == OperationalStatus.Up) {
          hasWireLessNetWork = true;
        }
        // アクティブに稼働しているインターフェースを計測
        if (intarfaceCard.OperationalStatus == OperationalStatus.Up) {
          enableNetWorkCardCount++;
        }
        // ネットワークインターフェースのレポートを作成
        InterfaceReport(interfaceReport, intarfaceCard);
      }
      AddMessage(new NetCheck.NetCheckError() {
        // ネットワークインターフェースの情報を流す
        DignosticMessage = "ネットワークインターフェース情報",
        DignosticMessage2 = interfaceReport.ToString(),
        MessageNo = 6,
        Priority = NetCheck.PriorityType.正常,
        ErrorLevel = NetCheck.ErrorLevelType.チェック内容,
        ResolvMessage = "",
        UserMessage = ""
      });

      // An error is raised when no interface is up, even if interfaces exist but are all down.
      if (enableNetWorkCardCount == 0) {
        // インターフェースが一枚もない場合
        AddMessage(new NetCheck.NetCheckError() {
          DignosticMessage = "接続されたネットワークカードありません。",
          DignosticMessage2 = "",
          MessageNo = 7,
          Priority = NetCheck.PriorityType.擬似体験,
          ErrorLevel = NetCheck.ErrorLevelType.エラー,
          ResolvMessage = "ネットワーク機器との接続（ケーブルのコネクタやWi-Fiルーターの状態）を確認してください。",
          UserMessage = "接続されたネットワークカードが見つかりません。",
        });
      }


      // Warns only when more than one interface is up and one of them is wireless. Example: Wi-Fi
      // and Ethernet both up gives a count of 2 and the flag set, so MessageNo 9 is added; two
      // wired adapters up add nothing.
      if (enableNetWorkCardCount > 1) {
        // アクティブなインターフェースが複数存在する場合（エラーとしない場合があるので、ワイヤレスLANがアクティブで有線LANも作動している場合のみ警告）
        if (hasWireLessNetWork) {
          AddMessage(new NetCheck.NetCheckError() {
            DignosticMessage = "",
            DignosticMessage2 = "",
            MessageNo = 9,
            Priority = NetCheck.PriorityType.擬似体験,
            ErrorLevel = NetCheck.ErrorLevelType.アドバイス,
            ResolvMessage = "どちらかの接続方法に限定してください。\r\nワイヤレスで接続する場合は、知らないWiFiに接続をしないように注意してください。",
            UserMessage = "ワイヤレスネットワークとLANケーブルが同時に使用されています。"
          });
        }
      }
    }

    /// <summary>
    /// Appends a text block for one adapter: name, link state, description, type, speed, MAC, then
    /// IPv4 addresses, DNS, DHCP and gateway addresses.
    /// </summary>
    private static void InterfaceReport(System.Text.StringBuilder reportStringBuilder, NetworkInterface interfaceCard) {
      var properties = interfaceCard.GetIPProperties().GetIPv4Properties();
      var isIdHcpEnable = properties.IsDhcpEnabled;
      // Speed comes in bits per second and is divided down to whole millions. Example:
      // 1,000,000,000 becomes 1000, and a non-positive speed (unknown) is shown as 0.
      var speed = interfaceCard.Speed > 0 ? (int)(interfaceCard.Speed / 1000000) : 0;
      // インターフェースについてのレポート
      reportStringBuilder.Append(
          "\r\n" +
          string.Format("  接続名: {0}\r\n", interfaceCard.Name) +
          string.Format("    接続状態: {0}\r\n", (interfaceCard.OperationalStatus == OperationalStatus.Up) ? "リンクアップ" : "リンクダウン") +
          string.Format("    説明: {0}\r\n", interfaceCard.Description) +
          string.Format("    種類: {0}\r\n", interfaceCard.NetworkInterfaceType) +
          string.Format("    速度: {0} MB/S\r\n", speed) +
          string.Format("    MAC(物理)アドレス: {0}\r\n", interfaceCard.GetPhysicalAddress())
      );

      //IPアドレスの通知
      IPInterfaceProperties adapterProperties = interfaceCard.GetIPProperties();

      if (adapterProperties != null) {
        // IPアドレス

        foreach (var ip in adapterProperties.UnicastAddresses) {
          // Only IPv4 unicast addresses are listed, each with its mask; IPv6 addresses are
          // skipped.
          if (ip.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork) {
            reportStringBuilder.Append(
              "    IPv4ネットワークアドレス:" +
              string.Format(" {0} / {1}\r\n", ip.Address, ip.IPv4Mask)
            );
          }
        }
        foreach (var dns in adapterProperties.DnsAddresses) {
          reportStringBuilder.Append(
            string.Format("    DNSサーバ: {0}\r\n", dns.ToString())
          );
        }

        foreach (var dhcp in adapterProperties.DhcpServerAddresses) {
          reportStringBuilder.Append(
            string.Format("    DHCPサーバ: {0}\r\n", dhcp.ToString())
          );
        }

        foreach (var gateway in adapterProperties.GatewayAddresses) {
          reportStringBuilder.Append(
            string.Format("    ゲートウェイ: {0}\r\n", gateway.Address)
          );
        }
      }

    }

    /// <summary>
    /// Pings each gateway, adds one summary entry (MessageNo 10) with a line per gateway, and then
    /// adds error entries for failures or for having no gateway at all.
    /// </summary>
    private void GateWayReport(BackgroundWorker bgWorker, int progress) {
      bgWorker.ReportProgress(progress, "ゲートウェイの検証中");

      int gwErrorCount = 0;
      int gwCount = 0;

      System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
      foreach (string gateway in NetCheck.GetGateway.GetGatewayAddress()) {
        // Each gateway is pinged in turn, so the step takes longer with more gateways.
        var result = NetCheck.PingTest.Ping(gateway);
        stringBuilder.Append(string.Format("  ゲートウェイ: {0} - {1}\r\n", gateway, (result) ? "成功" : "失敗"));

        if (!result) {
          // PINGに失敗した場合
          gwErrorCount++;
        }
        gwCount++;
      }

      AddMessage(new NetCheck.NetCheckError() {
        DignosticMessage = "ゲートウェイ検証",
        DignosticMessage2 = (stringBuilder.ToString()),
        MessageNo = 10,
        Priority = NetCheck.PriorityType.正常,
        ErrorLevel = NetCheck.ErrorLevelType.チェック内容,
        ResolvMessage = "",
        UserMessage = ""
      });

      // 良くある場合のパターンを返す
      if (gwErrorCount != 0) {
        // Added once however many gateways failed. Example: 2 gateways with 1 failure give one
        // MessageNo 11 entry.
        AddMessage(new NetCheck.NetCheckError() {
          DignosticMessage = "ゲートウェイが動作していません。",
          DignosticMessage2 = "",
          MessageNo = 11,
          Priority = NetCheck.PriorityType.可能性小,
          ErrorLevel = NetCheck.ErrorLevelType.エラー,
          ResolvMessage = "以下の箇所を確認してください。" + "\r\n"
             + "　・ゲートウェイの設定" + "\r\n"
             + "　・IPの設定" + "\r\n"
             + "　・パーソナルファイアウォール",
          UserMessage = "ゲートウェイへのpingができませんでした。"
        });
      }
      // With no gateways, the failure count stays 0, so only this "no gateway" entry is raised and
      // MessageNo 11 is not.
      if (gwCount == 0) {
        AddMessage(new NetCheck.NetCheckError() {
          DignosticMessage = "ゲートウェイが存在しません。",
          DignosticMessage2 = "",
          MessageNo = 12,
          Priority = NetCheck.PriorityType.可能性小,
          ErrorLevel = NetCheck.ErrorLevelType.エラー,
          ResolvMessage = "ゲートウェイが設定されていません。",
          UserMessage = "ネットワークカードのゲートウェイの設定を確認してください。"
        });
      }

    }

    /// <summary>
    /// DNSレポーターの実行（s1とその他）
    /// </summary>
    /// <param name="bgWorker"></param>
    /// <param name="progress"></param>
    private void DnsReport(BackgroundWorker bgWorker, int progress) {

      // Looks up the endpoint host and two fixed public host names, one by one. A summary
      // (MessageNo 1) and a single error entry (MessageNo 2) for any failures are added after the
      // loop.
      bgWorker.ReportProgress(progress, "DNSの検証中");

      // サービスのエンドポイント、その他DNSから取っている可能性があるWEBページのチェック
      var urlList = new string[] { _sbCalsaroEndpointHost, "www.google.com", "www.portal.example" };
      // 全体の出力用テストバッファ領域
      System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();

      int dnsTestCount = 0;
      int dnsErrorCount = 0;

      foreach (string url in urlList) {

        // キャンセルされていたら、ここで終了
        if (bgWorker.CancellationPending) {
          // Cancellation is checked before each lookup. Returning here skips the summary, so a
          // cancelled run adds no DNS entries.
          return;
        }
        var result = NetCheck.Dns.DnsCheck(url);
        stringBuilder.Append(string.Format("  DNS問い合わせ\"{0}\": {1}\r\n", url, (result) ? "成功" : "失敗"));
        if (!result) {
          dnsErrorCount++;
        }
        dnsTestCount++;
      }

      // The summary lists every host that was tried with 成功 or 失敗, in the order of urlList.
      AddMessage(new NetCheck.NetCheckError() {
        DignosticMessage = "DNSの検証",
        DignosticMessage2 = (stringBuilder.ToString()),
        MessageNo = 1,
        Priority = NetCheck.PriorityType.正常,
        ErrorLevel = NetCheck.ErrorLevelType.チェック内容,
        ResolvMessage = "",
        UserMessage = ""
      });

      // 良くある場合のパターンを返す
      if (dnsErrorCount != 0) {
        // One error entry covers any number of failed lookups, whether one or all three.
        AddMessage(new NetCheck.NetCheckError() {
          DignosticMessage = "",
          DignosticMessage2 = "",
          MessageNo = 2,
          Priority = NetCheck.PriorityType.可能性小,
          ErrorLevel = NetCheck.ErrorLevelType.エラー,
          ResolvMessage = "以下の箇所を確認してください。" + "\r\n"
             + "　・DNSアドレス" + "\r\n"
             + "　・DNSサーバ" + "\r\n"
             + "　・IPアドレス" + "\r\n"
             + "　・パーソナルファイアーウオール",
          UserMessage = "DNSから必要な情報を取得できませんでした。"
        });
      }
    }

    /// <summary>
    /// Reports progress for a ping step and hands AddMessage to NetTestPing through
    /// DelegateAddMessage, so that class's results can go into the same list.
    /// </summary>
    private void PingReport(BackgroundWorker bgWorker, int progress) {
      bgWorker.ReportProgress(progress, "ping検証中");

      //ping検証が長いのでコードを分離
      var pingChecker = new NetTestPing(new DelegateAddMessage(AddMessage), bgWorker);
    }

    /// <summary>
    /// テスト用ロジック
    /// </summary>
    /// <param name="bgWorker"></param>
    /// <param name="progress"></param>
    [System.Diagnostics.Conditional("NOUSE")]
    private void TestLogic(BackgroundWorker bgWorker, int progress) {
      // Declared with Conditional("NOUSE"), so calls to it are compiled only when that symbol is
      // defined.
      bgWorker.ReportProgress(progress, "テストロジック");
      System.Threading.Thread.Sleep(TcpipTimeOut);
    }


    /// <summary>
    /// プログレスバーの進捗を再取得
    /// </summary>
    /// <returns></returns>
    internal int GetProgressCount() {
      // Fixed by the constructor, so it can be read before Execute to set up the progress bar.
      return _countOfExecuteProgress;
    }
  }

  /// <summary>
  /// 自動Ping機の送信するデリゲート
  /// </summary>
  /// <param name="error"></param>
  public delegate void DelegateAddMessage(NetCheck.NetCheckError error);
}
