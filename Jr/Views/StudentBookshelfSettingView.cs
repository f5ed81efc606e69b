using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace dlman
{
    /// <summary>生徒用の本だなの名前と教科書を設定します (index -1 で新規作成)。</summary>
    public class StudentBookshelfSettingView : Form
    {
        private DlManApp app;
        private int index;
        private TextBox name_text;
        private CheckedListBox title_list;
        private List<int> title_ids = new List<int>();

        unsafe public StudentBookshelfSettingView(DlManApp app, int index)
        {
            this.app = app;
            this.index = index;

            Text = "本だな設定";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 340);

            Label name_label = new Label { Text = "本だなの名前", Location = new Point(12, 12), AutoSize = true };
            name_text = new TextBox { Location = new Point(12, 34), Size = new Size(396, 22) };
            Label title_label = new Label { Text = "本だなに入れる教科書", Location = new Point(12, 68), AutoSize = true };
            title_list = new CheckedListBox { CheckOnClick = true, Location = new Point(12, 90), Size = new Size(396, 204) };
            Button ok_button = new Button { Text = "OK", Location = new Point(252, 304) };
            ok_button.Click += okButtonClicked;
            Button cancel_button = new Button { Text = "キャンセル", DialogResult = DialogResult.Cancel, Location = new Point(333, 304) };
            Controls.AddRange(new Control[] { name_label, name_text, title_label, title_list, ok_button, cancel_button });
            AcceptButton = ok_button;
            CancelButton = cancel_button;

            DlManAppModel* model = app.getAppModel();
            List<string> checked_ids = new List<string>();
            if (index >= 0)
            {
                name_text.Text = (string)DlManApp.DlManAppModel_GetBookshelves(model, false)[index].Attribute("name");
                checked_ids = DlManApp.DlManAppModel_GetBookshelfTitles(model, index, false).Select(title => (string)title.Attribute("id")).ToList();
            }
            foreach (XElement title in DlManApp.DlManAppModel_GetTitles(model))
            {
                title_ids.Add((int)title.Attribute("id"));
                title_list.Items.Add((string)title.Attribute("name") + "　" + (string)title.Attribute("kyouka") + "　" + (string)title.Attribute("ruby"), checked_ids.Contains((string)title.Attribute("id")));
            }
        }

        unsafe private void okButtonClicked(object sender, EventArgs e)
        {
            string name = name_text.Text.Trim();
            if (name.Length == 0)
            {
                MessageBox.Show("本だなの名前を入力してください。", "デイジーポッド 4", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            List<int> dtb_ids = title_list.CheckedIndices.Cast<int>().Select(i => title_ids[i]).ToList();
            if (!DlManApp.DlManAppModel_SetStudentBookshelf(app.getAppModel(), index, name, dtb_ids))
            {
                MessageBox.Show("本だなの保存に失敗しました。\nデータベースのエラーです。", "デイジーポッド 4", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                DialogResult = DialogResult.Cancel;
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
