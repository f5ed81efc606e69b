using System.Drawing;
using System.Windows.Forms;

namespace dlman
{
    /// <summary>製品名とバージョンを表示します。</summary>
    public class CopyrightView : Form
    {
        public CopyrightView()
        {
            Text = "著作権";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 120);

            Label name_label = new Label { Text = "デイジーポッド 4", Location = new Point(12, 14), Size = new Size(276, 22) };
            Label version_label = new Label { Text = "バージョン " + typeof(CopyrightView).Assembly.GetName().Version, Location = new Point(12, 42), Size = new Size(276, 22) };
            Button ok_button = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(213, 82) };
            Controls.AddRange(new Control[] { name_label, version_label, ok_button });
            AcceptButton = ok_button;
            CancelButton = ok_button;
        }
    }
}
