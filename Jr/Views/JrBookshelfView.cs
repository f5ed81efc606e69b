using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Jr
{
    /// <summary>本だなの教科書を一覧し、ダブルクリックで再生します。</summary>
    public class JrBookshelfView : Form
    {
        private DlManApp app;
        private ListView title_list;

        unsafe public JrBookshelfView(DlManApp app, int index, bool real_p)
        {
            this.app = app;

            Text = "デイジーポッド 4 ジュニア";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(640, 420);
            Font = new Font(Font.FontFamily, 14f);

            Label message_label = new Label { Text = "よみたい ほんを ダブルクリックしてね。", Dock = DockStyle.Top, Height = 48, TextAlign = ContentAlignment.MiddleCenter };
            title_list = new ListView { View = View.Details, FullRowSelect = true, MultiSelect = false, Dock = DockStyle.Fill };
            title_list.Columns.Add("なまえ", 340);
            title_list.Columns.Add("きょうか", 160);
            title_list.Columns.Add("ルビ", 100);
            foreach (XElement title in DlManApp.DlManAppModel_GetBookshelfTitles(app.getAppModel(), index, real_p))
            {
                string[] texts = { (string)title.Attribute("name"), app.getJrKyoukaName((string)title.Attribute("kyouka")), app.getJrRubyName((string)title.Attribute("ruby")) };
                title_list.Items.Add(new ListViewItem(texts) { Tag = (string)title.Attribute("id") });
            }
            title_list.DoubleClick += titleDoubleClicked;
            Controls.Add(title_list);
            Controls.Add(message_label);
        }

        unsafe private void titleDoubleClicked(object sender, EventArgs e)
        {
            if (title_list.SelectedItems.Count == 0)
            {
                return;
            }
            string amis_path = DlManApp.DlManAppModel_GetAmisPath(app.getAppModel());
            string ncc_path = Path.GetFullPath(Path.Combine(DlManApp.DlManAppModel_GetDataStoreFolder(app.getAppModel()), "titles", (string)title_list.SelectedItems[0].Tag, "ncc.html"));
            try
            {
                Process.Start(new ProcessStartInfo(amis_path, "\"" + ncc_path + "\"") { UseShellExecute = false })?.Dispose();
            }
            catch (Exception)
            {
                MessageBox.Show("ほんをひらけません。\nせんせいにきいてください。", "デイジーポッド 4 ジュニア", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
    }
}
