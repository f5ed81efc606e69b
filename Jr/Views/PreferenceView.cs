using System;
using System.Drawing;
using System.Windows.Forms;

namespace dlman
{
    /// <summary>データフォルダとデイジー再生プレイヤーを設定します。</summary>
    public class PreferenceView : Form
    {
        private DlManApp app;
        private string first_data_folder;
        private TextBox data_folder_text;
        private TextBox amis_path_text;

        unsafe public PreferenceView(DlManApp app)
        {
            this.app = app;
            first_data_folder = DlManApp.DlManAppModel_GetDataStoreFolder(app.getAppModel());

            Text = "設定";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(440, 170);

            Label data_folder_label = new Label { Text = "データフォルダ", Location = new Point(12, 12), AutoSize = true };
            data_folder_text = new TextBox { Text = first_data_folder, ReadOnly = true, TabStop = false, Location = new Point(12, 34), Size = new Size(335, 22) };
            Button data_folder_button = new Button { Text = "参照", Location = new Point(353, 33) };
            data_folder_button.Click += selectDataFile;

            Label amis_path_label = new Label { Text = "デイジー再生プレイヤー", Location = new Point(12, 70), AutoSize = true };
            amis_path_text = new TextBox { Text = DlManApp.DlManAppModel_GetAmisPath(app.getAppModel()), Location = new Point(12, 92), Size = new Size(335, 22) };
            Button amis_path_button = new Button { Text = "参照", Location = new Point(353, 91) };
            amis_path_button.Click += selectAmisPath;

            Button ok_button = new Button { Text = "OK", Location = new Point(272, 134) };
            ok_button.Click += okButtonClicked;
            Button cancel_button = new Button { Text = "キャンセル", DialogResult = DialogResult.Cancel, Location = new Point(353, 134) };

            Controls.AddRange(new Control[] { data_folder_label, data_folder_text, data_folder_button, amis_path_label, amis_path_text, amis_path_button, ok_button, cancel_button });
            AcceptButton = ok_button;
            CancelButton = cancel_button;
        }

        private string pickFile(string filter)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = filter })
            {
                return dialog.ShowDialog(this) == DialogResult.OK ? dialog.FileName : null;
            }
        }

        unsafe private void selectDataFile(object sender, EventArgs e)
        {
            string file = pickFile("データファイル (data.dp4)|data.dp4");
            if (file != null)
            {
                app.setDbPath(file);
                data_folder_text.Text = DlManApp.DlManAppModel_GetDataStoreFolder(app.getAppModel());
            }
        }

        private void selectAmisPath(object sender, EventArgs e)
        {
            amis_path_text.Text = pickFile("プログラム (*.exe)|*.exe|すべてのファイル (*.*)|*.*") ?? amis_path_text.Text;
        }

        unsafe private void okButtonClicked(object sender, EventArgs e)
        {
            DlManApp.DlManAppModel_SetAmisPath(app.getAppModel(), amis_path_text.Text);
            DialogResult = DialogResult.OK;
        }

        /// <summary>データフォルダが変わったので再起動が必要か</summary>
        unsafe public bool needRebootP()
        {
            return !string.Equals(first_data_folder, DlManApp.DlManAppModel_GetDataStoreFolder(app.getAppModel()));
        }
    }
}
