using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;

namespace dlman
{
    /// <summary>本だなごとのタブで教科書を一覧するメインウィンドウ</summary>
    public class MainView : Form
    {
        private DlManApp app;
        private TabControl bookshelf_tabs;
        private int real_count;

        unsafe public MainView(DlManApp app)
        {
            this.app = app;

            Text = "デイジーポッド 4";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(640, 420);

            bookshelf_tabs = new TabControl { Dock = DockStyle.Fill };
            List<XElement> real_bookshelves = DlManApp.DlManAppModel_GetBookshelves(app.getAppModel(), true) ?? new List<XElement>();
            List<XElement> student_bookshelves = DlManApp.DlManAppModel_GetBookshelves(app.getAppModel(), false) ?? new List<XElement>();
            real_count = real_bookshelves.Count;
            for (int i = 0; i < real_bookshelves.Count; i++)
            {
                addBookshelfTab((string)real_bookshelves[i].Attribute("name"), i, true);
            }
            for (int i = 0; i < student_bookshelves.Count; i++)
            {
                addBookshelfTab((string)student_bookshelves[i].Attribute("name"), i, false);
            }

            MenuStrip menu = new MenuStrip();
            menu.Items.Add("設定", null, (sender, e) => app.showSettingView());
            menu.Items.Add("利用者の切り替え", null, (sender, e) =>
            {
                if (app.showChangeUserView())
                {
                    app.updateMainViewBookshelfTabs();
                }
            });
            menu.Items.Add("本だな作成", null, (sender, e) =>
            {
                app.showNewBookshelfView();
                app.updateMainViewBookshelfTabs();
            });
            menu.Items.Add("本だな設定", null, bookshelfSettingClicked);
            menu.Items.Add("初期化", null, (sender, e) => app.reset());
            menu.Items.Add("著作権", null, (sender, e) => app.showCopyrightView());

            Controls.Add(bookshelf_tabs);
            Controls.Add(menu);
            MainMenuStrip = menu;
        }

        unsafe private void addBookshelfTab(string name, int index, bool real_p)
        {
            ListView title_list = new ListView { View = View.Details, FullRowSelect = true, Dock = DockStyle.Fill };
            title_list.Columns.Add("名前", 360);
            title_list.Columns.Add("教科", 120);
            title_list.Columns.Add("ルビ", 100);
            foreach (XElement title in DlManApp.DlManAppModel_GetBookshelfTitles(app.getAppModel(), index, real_p))
            {
                title_list.Items.Add(new ListViewItem(new[] { (string)title.Attribute("name"), (string)title.Attribute("kyouka"), (string)title.Attribute("ruby") }));
            }
            TabPage page = new TabPage(name);
            page.Controls.Add(title_list);
            bookshelf_tabs.TabPages.Add(page);
        }

        private void bookshelfSettingClicked(object sender, EventArgs e)
        {
            int tab_index = bookshelf_tabs.SelectedIndex;
            if (tab_index < 0)
            {
                MessageBox.Show("本だながありません。", "デイジーポッド 4", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            bool real_p = tab_index < real_count;
            app.showBookshelfSettingView(real_p ? tab_index : tab_index - real_count, real_p);
            app.updateMainViewBookshelfTabs();
        }
    }
}
