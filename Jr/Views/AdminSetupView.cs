using System.Drawing;
using System.Windows.Forms;

namespace dlman
{
    /// <summary>管理者用設定の操作を選びます。</summary>
    public class AdminSetupView : Form
    {
        private int pushed_button = -1;

        public AdminSetupView()
        {
            Text = "デイジーポッド 4 管理者用設定";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(380, 140);

            Label message_label = new Label
            {
                Text = "OK：設定を保存して終了します。\nリトライ：データフォルダの共有を再設定します。\n共有解除：共有の設定を解除します。",
                Location = new Point(12, 12),
                Size = new Size(356, 70)
            };
            Controls.Add(message_label);
            addButton("OK", 0, 131);
            addButton("リトライ", 1, 212);
            addButton("共有解除", 2, 293);
        }

        private void addButton(string text, int number, int x)
        {
            Button button = new Button { Text = text, Location = new Point(x, 102) };
            button.Click += (sender, e) =>
            {
                pushed_button = number;
                Close();
            };
            Controls.Add(button);
        }

        /// <summary>押されたボタン (OK: 0, リトライ: 1, 共有解除: 2, ボタンを押さずに閉じた: -1)</summary>
        public int getPushedButton()
        {
            return pushed_button;
        }
    }
}
