using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NetCheckGUI {
  /// <summary>
  /// ネットワークチェックの進捗と結果を表示する画面
  /// </summary>
  public class NetCheckForm : Form {
    private NetCheckModel _model;
    private ProgressBar _progressBar;
    private Label _stepLabel;
    private TextBox _resultTextBox;
    private BackgroundWorker _bgWorker;

    public NetCheckForm(NetCheckModel model) {
      _model = model;

      Text = "ネットワークチェック";
      ClientSize = new Size(640, 480);

      _progressBar = new ProgressBar() { Dock = DockStyle.Top, Maximum = _model.GetProgressCount() };
      _stepLabel = new Label() { Dock = DockStyle.Top, Text = "ネットワークを検証しています" };
      _resultTextBox = new TextBox() { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false };
      Controls.Add(_resultTextBox);
      Controls.Add(_stepLabel);
      Controls.Add(_progressBar);

      _bgWorker = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
      _bgWorker.DoWork += (sender, e) => _model.Execute(_bgWorker, e);
      _bgWorker.ProgressChanged += (sender, e) => {
        _progressBar.Value = e.ProgressPercentage;
        _stepLabel.Text = (string)e.UserState;
      };
      _bgWorker.RunWorkerCompleted += BgWorkerCompleted;
    }

    protected override void OnShown(EventArgs e) {
      base.OnShown(e);
      _bgWorker.RunWorkerAsync();
    }

    protected override void OnFormClosing(FormClosingEventArgs e) {
      // 検証中に閉じられたら検証を中止する
      if (_bgWorker.IsBusy) {
        _bgWorker.CancelAsync();
      }
      base.OnFormClosing(e);
    }

    private void BgWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
      if (IsDisposed || e.Cancelled) {
        return;
      }
      if (e.Error != null) {
        _stepLabel.Text = "検証中にエラーが発生しました: " + e.Error.Message;
        return;
      }
      _progressBar.Value = _progressBar.Maximum;
      _stepLabel.Text = "検証が終了しました";

      System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(_model.GetNetCheckProptyString());
      foreach (var message in _model.GetDisplayMessage()) {
        stringBuilder.Append("\r\n[" + LevelName(message.ErrorLevel) + "] " + message.UserMessage + "\r\n");
        AppendLine(stringBuilder, "解決方法: ", message.ResolvMessage);
        AppendLine(stringBuilder, "診断: ", message.DignosticMessage);
        AppendLine(stringBuilder, "診断2: ", message.DignosticMessage2);
      }
      _resultTextBox.Text = stringBuilder.ToString();
    }

    private static void AppendLine(System.Text.StringBuilder stringBuilder, string title, string text) {
      if (!string.IsNullOrEmpty(text)) {
        stringBuilder.Append(title + text.TrimEnd() + "\r\n");
      }
    }

    private static string LevelName(NetCheck.ErrorLevelType errorLevel) {
      switch (errorLevel) {
        case NetCheck.ErrorLevelType.エラー:
          return "エラー";
        case NetCheck.ErrorLevelType.アドバイス:
          return "アドバイス";
        default:
          return "チェック内容";
      }
    }
  }
}
