using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace dlman
{
    /// <summary>利用者の本だなの教科書を削除します。</summary>
    public class BookshelfSettingView : Form
    {
        private DlManApp app;
        private CheckedListBox title_list;
        private List<int> title_ids = new List<int>();

        unsafe public BookshelfSettingView(DlManApp app, int index)
        {
            this.app = app;

            Text = "本だな設定";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 300);

            Label message_label = new Label { Text = "削除する教科書にチェックを付けてください。", Location = new Point(12, 12), AutoSize = true };
            title_list = new CheckedListBox { CheckOnClick = true, Location = new Point(12, 36), Size = new Size(396, 218) };
            Button ok_button = new Button { Text = "OK", Location = new Point(252, 264) };
            ok_button.Click += okButtonClicked;
            Button cancel_button = new Button { Text = "キャンセル", DialogResult = DialogResult.Cancel, Location = new Point(333, 264) };
            Controls.AddRange(new Control[] { message_label, title_list, ok_button, cancel_button });
            AcceptButton = ok_button;
            CancelButton = cancel_button;

            foreach (XElement title in DlManApp.DlManAppModel_GetBookshelfTitles(app.getAppModel(), index, true))
            {
                title_ids.Add((int)title.Attribute("id"));
                title_list.Items.Add((string)title.Attribute("name") + "　" + (string)title.Attribute("kyouka") + "　" + (string)title.Attribute("ruby"));
            }
        }

        unsafe private void okButtonClicked(object sender, EventArgs e)
        {
            int[] ids = title_list.CheckedIndices.Cast<int>().Select(i => title_ids[i]).ToArray();
            fixed (int* ids_p = ids)
            {
                if (!app.removeTitles(ids.Length, ids_p))
                {
                    MessageBox.Show("教科書の削除に失敗しました。", "デイジーポッド 4", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
            DialogResult = DialogResult.OK;
        }
    }
}
