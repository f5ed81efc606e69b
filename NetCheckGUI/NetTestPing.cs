using System.ComponentModel;

namespace NetCheckGUI {
  /// <summary>
  /// ゲートウェイへのping検証
  /// </summary>
  public class NetTestPing {
    /// <summary>
    /// 各ゲートウェイにpingを送り、結果をメッセージとして追加する
    /// </summary>
    /// <param name="addMessage">メッセージの追加先</param>
    /// <param name="bgWorker"></param>
    public NetTestPing(DelegateAddMessage addMessage, BackgroundWorker bgWorker) {
      System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
      foreach (string gateway in NetCheck.GetGateway.GetGatewayAddress()) {
        // キャンセルされていたら、ここで終了
        if (bgWorker.CancellationPending) {
          break;
        }
        var result = NetCheck.PingTest.Ping(gateway);
        stringBuilder.Append(string.Format("  ping {0}: {1}\r\n", gateway, (result) ? "成功" : "失敗"));
      }

      addMessage(new NetCheck.NetCheckError() {
        DignosticMessage = "ping検証",
        DignosticMessage2 = stringBuilder.ToString(),
        MessageNo = 13,
        Priority = NetCheck.PriorityType.正常,
        ErrorLevel = NetCheck.ErrorLevelType.チェック内容,
        ResolvMessage = "",
        UserMessage = ""
      });
    }
  }
}
