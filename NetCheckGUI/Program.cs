using System;
using System.Windows.Forms;

namespace NetCheckGUI {
  static class Program {
    /// <summary>
    /// NetCheckGUI.exe エンドポイントURL [プロキシ ホスト プロキシ ポート | ie]
    /// </summary>
    [STAThread]
    static void Main(string[] args) {
      NetCheckModel model;
      int port;
      if (args.Length == 1) {
        model = new NetCheckModel(NetCheckModel.ProxyType.DirectConnect, null, 0, args[0]);
      } else if (args.Length == 2 && args[1] == "ie") {
        model = new NetCheckModel(NetCheckModel.ProxyType.IeProxy, null, 0, args[0]);
      } else if (args.Length == 3 && int.TryParse(args[2], out port)) {
        model = new NetCheckModel(NetCheckModel.ProxyType.ManualProxy, args[1], port, args[0]);
      } else {
        MessageBox.Show("使い方: NetCheckGUI.exe エンドポイントURL [プロキシ ホスト プロキシ ポート | ie]", "ネットワークチェック");
        return;
      }

      Application.EnableVisualStyles();
      Application.Run(new NetCheckForm(model));
    }
  }
}
