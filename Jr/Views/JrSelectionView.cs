using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Jr
{
    /// <summary>こどもが本だなを選びます。</summary>
    public class JrSelectionView : Form
    {
        private int selected_index = -1;
        private bool selected_real_p = true;
        private FlowLayoutPanel button_panel;

        unsafe public JrSelectionView(DlManApp app)
        {
            Text = "デイジーポッド 4 ジュニア";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(480, 420);
            Font = new Font(Font.FontFamily, 14f);

            Label message_label = new Label { Text = "ほんだなを えらんでね。", Dock = DockStyle.Top, Height = 48, TextAlign = ContentAlignment.MiddleCenter };
            button_panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true, Padding = new Padding(20, 0, 20, 0) };
            addButtons(DlManApp.DlManAppModel_GetBookshelves(app.getAppModel(), true), true);
            addButtons(DlManApp.DlManAppModel_GetBookshelves(app.getAppModel(), false), false);
            Controls.Add(button_panel);
            Controls.Add(message_label);
        }

        private void addButtons(List<XElement> bookshelves, bool real_p)
        {
            if (bookshelves == null)
            {
                return;
            }
            for (int i = 0; i < bookshelves.Count; i++)
            {
                int index = i;
                Button button = new Button { Text = (string)bookshelves[i].Attribute("name"), Size = new Size(420, 60), Margin = new Padding(0, 4, 0, 4) };
                button.Click += (sender, e) =>
                {
                    selected_index = index;
                    selected_real_p = real_p;
                    DialogResult = DialogResult.OK;
                };
                button_panel.Controls.Add(button);
            }
        }

        /// <summary>選んだ本だなの番号 (利用者の本だな、生徒用の本だなそれぞれの中での番号)</summary>
        public int selectedBookshelfIndex()
        {
            return selected_index;
        }

        public bool selectedRealP()
        {
            return selected_real_p;
        }
    }
}
