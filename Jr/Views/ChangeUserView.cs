using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;

namespace dlman
{
    /// <summary>利用者を切り替えます。</summary>
    public class ChangeUserView : Form
    {
        private DlManApp app;
        private ListBox user_list;
        private List<int> user_ids = new List<int>();
        private bool user_changed_p = false;

        public ChangeUserView(DlManApp app)
        {
            this.app = app;

            Text = "利用者の切り替え";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 250);

            Label message_label = new Label { Text = "利用者を選んでください。", Location = new Point(12, 10), AutoSize = true };
            user_list = new ListBox { Location = new Point(12, 34), Size = new Size(276, 170) };
            Button ok_button = new Button { Text = "OK", Location = new Point(132, 214) };
            ok_button.Click += okButtonClicked;
            Button cancel_button = new Button { Text = "キャンセル", DialogResult = DialogResult.Cancel, Location = new Point(213, 214) };
            Controls.AddRange(new Control[] { message_label, user_list, ok_button, cancel_button });
            AcceptButton = ok_button;
            CancelButton = cancel_button;
        }

        /// <summary>data.dp4 の利用者を一覧に入れます。読めなければ false</summary>
        unsafe public bool updateUserList()
        {
            List<XElement> users = DlManApp.DlManAppModel_GetBookshelves(app.getAppModel(), true);
            if (users == null)
            {
                return false;
            }
            int current_user_id = app.getAppModel()->model.local_user_id;
            user_list.Items.Clear();
            user_ids.Clear();
            foreach (XElement user in users)
            {
                int user_id = (int)user.Attribute("id");
                user_ids.Add(user_id);
                user_list.Items.Add((string)user.Attribute("name"));
                if (user_id == current_user_id)
                {
                    user_list.SelectedIndex = user_list.Items.Count - 1;
                }
            }
            return true;
        }

        unsafe private void okButtonClicked(object sender, EventArgs e)
        {
            int index = user_list.SelectedIndex;
            if (index >= 0 && user_ids[index] != app.getAppModel()->model.local_user_id)
            {
                app.changeUser(user_ids[index]);
                user_changed_p = true;
            }
            DialogResult = DialogResult.OK;
        }

        public bool userChangedP()
        {
            return user_changed_p;
        }
    }
}
