using System;
using System.Drawing;
using System.Windows.Forms;

namespace dlman
{
    /// <summary>処理の進み具合を表示します。作業スレッドから呼ばれるメソッドは UI スレッドで実行します。</summary>
    public class ProgressView : Form
    {
        private Label message_label;
        private ProgressBar progress_bar;

        public ProgressView(DlManApp app, int max)
        {
            Text = "デイジーポッド 4";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(380, 90);

            message_label = new Label { Text = "しばらくお待ちください。", Location = new Point(12, 14), AutoSize = true };
            progress_bar = new ProgressBar { Maximum = max, Location = new Point(12, 44), Size = new Size(356, 24) };
            Controls.Add(message_label);
            Controls.Add(progress_bar);

            Shown += (sender, e) => app.startProgressThread();
        }

        private void runOnUiThread(Action action)
        {
            if (InvokeRequired)
            {
                BeginInvoke(action);
            }
            else if (!IsDisposed)
            {
                action();
            }
        }

        public void setProgressStep(int step)
        {
            runOnUiThread(() => progress_bar.Value = Math.Max(progress_bar.Minimum, Math.Min(step, progress_bar.Maximum)));
        }

        public void progressFinished()
        {
            runOnUiThread(() => Close());
        }

        public void setMarquee()
        {
            runOnUiThread(() => progress_bar.Style = ProgressBarStyle.Marquee);
        }

        public void setupForPortableDataImport()
        {
            runOnUiThread(() => message_label.Text = "持ち出しデータを読み込んでいます。しばらくお待ちください。");
        }
    }
}
