using System.Drawing;
using System.Windows.Forms;

namespace dlman
{
    /// <summary>データフォルダを新しく作成するか、既存のものを選択するかを選びます。</summary>
    public class SelectInitializationView : Form
    {
        private RadioButton new_folder_radio;

        public SelectInitializationView()
        {
            Text = "デイジーポッド 4";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 150);

            Label message_label = new Label { Text = "データフォルダが設定されていません。\nどちらかを選んでください。", Location = new Point(12, 10), Size = new Size(336, 36) };
            new_folder_radio = new RadioButton { Text = "新しいデータフォルダを作成する", Checked = true, Location = new Point(24, 52), Size = new Size(324, 22) };
            RadioButton existing_folder_radio = new RadioButton { Text = "既存のデータフォルダを選択する", Location = new Point(24, 78), Size = new Size(324, 22) };
            Button ok_button = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(192, 114) };
            Button cancel_button = new Button { Text = "キャンセル", DialogResult = DialogResult.Cancel, Location = new Point(273, 114) };
            Controls.AddRange(new Control[] { message_label, new_folder_radio, existing_folder_radio, ok_button, cancel_button });
            AcceptButton = ok_button;
            CancelButton = cancel_button;
        }

        public bool newFolderSelectedP()
        {
            return new_folder_radio.Checked;
        }
    }
}
