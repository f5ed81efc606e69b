using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Win32;
using Xunit;

/// <summary>
/// The programs' jobs as a user runs them: the Jr launcher, the main window and its dialogs, the admin tool.
/// </summary>
public class DaisyPodViewTests
{
    static string[] ButtonTexts(Form form)
    {
        return Dialogs.All<Button>(form).Select(button => button.Text).ToArray();
    }

    static void Menu(Form form, string text)
    {
        Dialogs.All<MenuStrip>(form).Single().Items.Cast<ToolStripItem>().Single(item => item.Text == text).PerformClick();
    }

    static XElement Root(DataFolder folder)
    {
        return XDocument.Load(folder.DataFile).Root;
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void JrDoesNotStartWithoutDataFolderOrSampleTitle(bool data_dir_setting)
    {
        using (var folder = new DataFolder(data_dir_setting))
        {
            Directory.Delete(Path.Combine(folder.Dir, "titles", "900"), true);
            using (var app = new DlManApp())
            using (new Dialogs(Dialogs.Message("きどうできません。")))
            {
                Assert.False(app.runJr());
            }
        }
    }

    [Fact]
    public void JrListsBookshelvesAndPlaysTheChosenTitle()
    {
        using (var folder = new DataFolder())
        {
            string log = Path.Combine(folder.Dir, "player.log");
            Environment.SetEnvironmentVariable("DAISY_PLAYER_LOG", log);
            DlManApp.writeSetting(Registry.CurrentUser, "AmisPath", Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "stubs", "daisy-player.sh")));
            using (var app = new DlManApp())
            using (new Dialogs(
                form =>
                {
                    Assert.Equal(new[] { "やまだ たろう", "すずき はなこ", "なかよし" }, ButtonTexts(form));
                    Dialogs.Click(form, "なかよし");
                },
                form =>
                {
                    ListView list = Dialogs.All<ListView>(form).Single();
                    Assert.Equal(new[] { "新しい国語 五 こくご あり", "新しい理科 五 りか なし" },
                                 list.Items.Cast<ListViewItem>().Select(item => string.Join(" ", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(sub => sub.Text))));
                    list.Items[1].Selected = true;
                    typeof(Control).GetMethod("OnDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(list, new object[] { EventArgs.Empty });
                    for (int i = 0; i < 100 && !File.Exists(log); i++)
                    {
                        Thread.Sleep(50);
                    }
                    form.Close();
                }))
            {
                Assert.True(app.runJr());
            }
            Assert.Equal(Path.Combine(folder.Dir, "titles", "103", "ncc.html"), File.ReadAllText(log).Trim());
        }
    }

    [Fact]
    public void MainWindowAsksForAnExistingDataFolderUntilOneHoldsData()
    {
        using (var folder = new DataFolder(false))
        using (var empty = new DataFolder(false))
        {
            File.Delete(empty.DataFile);
            Environment.SetEnvironmentVariable("SystemDrive", empty.Dir);
            Action<Form> existing_folder = form =>
            {
                Dialogs.Find<RadioButton>(form, radio => radio.Text.StartsWith("既存")).Checked = true;
                Dialogs.Click(form, "OK");
            };
            using (var app = new DlManApp())
            using (new Dialogs(
                existing_folder, Dialogs.Pick(empty.Dir), Dialogs.Message("ERROR 010"),
                existing_folder, Dialogs.Pick(folder.Dir),
                form =>
                {
                    Assert.Equal(new[] { "やまだ たろう", "すずき はなこ", "なかよし" }, Dialogs.All<TabControl>(form).Single().TabPages.Cast<TabPage>().Select(page => page.Text));
                    form.Close();
                }))
            {
                Assert.True(app.runMain());
            }
            Assert.Equal(folder.Dir, DlManApp.readSetting(Registry.CurrentUser, "DataDir"));
        }
    }

    [Fact]
    public void MainWindowCancelledAtInitializationEnds()
    {
        using (new DataFolder(false))
        using (var app = new DlManApp())
        using (new Dialogs(form => Dialogs.Click(form, "キャンセル")))
        {
            Environment.SetEnvironmentVariable("SystemDrive", Path.GetTempPath());
            Assert.False(app.runMain());
        }
    }

    [Fact]
    public void BookshelfCreateAndSettingsAreSaved()
    {
        using (var folder = new DataFolder())
        using (var app = new DlManApp())
        using (new Dialogs(
            form => Menu(form, "本だな作成"),
            form =>
            {
                Dialogs.Click(form, "OK");
                Dialogs.All<TextBox>(form).Single().Text = "ひまわり";
                Dialogs.All<CheckedListBox>(form).Single().SetItemChecked(1, true);
                Dialogs.Click(form, "OK");
            },
            Dialogs.Message("本だなの名前を入力してください。"),
            form =>
            {
                Dialogs.All<TabControl>(form).Single().SelectedIndex = 0;
                Menu(form, "本だな設定");
            },
            form =>
            {
                Dialogs.All<CheckedListBox>(form).Single().SetItemChecked(0, true);
                Dialogs.Click(form, "OK");
            },
            form =>
            {
                Assert.Equal(new[] { "やまだ たろう", "すずき はなこ", "なかよし", "ひまわり" }, Dialogs.All<TabControl>(form).Single().TabPages.Cast<TabPage>().Select(page => page.Text));
                Dialogs.All<TabControl>(form).Single().SelectedIndex = 2;
                Menu(form, "本だな設定");
            },
            form =>
            {
                Assert.Equal("なかよし", Dialogs.All<TextBox>(form).Single().Text);
                Dialogs.All<TextBox>(form).Single().Text = "なかよし２";
                Dialogs.Click(form, "OK");
            },
            form => form.Close()))
        {
            Assert.True(app.runMain());
            XElement root = Root(folder);
            Assert.Equal(new[] { "なかよし２", "ひまわり" }, root.Elements("bookshelf").Select(shelf => (string)shelf.Attribute("name")));
            Assert.Equal(new[] { 103, 102 }, root.Elements("bookshelf").SelectMany(shelf => shelf.Elements("title")).Select(title => (int)title.Attribute("id")));
            Assert.False(Directory.Exists(Path.Combine(folder.Dir, "titles", "101")));
        }
    }

    [Fact]
    public unsafe void ChangeUserMakesTheChoiceCurrent()
    {
        using (var folder = new DataFolder())
        using (var app = new DlManApp())
        using (new Dialogs(
            form => Menu(form, "利用者の切り替え"),
            form =>
            {
                Dialogs.All<ListBox>(form).Single().SelectedIndex = 1;
                Dialogs.Click(form, "OK");
            },
            form => form.Close()))
        {
            Assert.True(app.runMain());
            Assert.Equal(2, app.getAppModel()->model.local_user_id);
            Assert.Equal("2", (string)Root(folder).Attribute("current_user"));
        }
    }

    [Fact]
    public unsafe void SettingsChangeTheDataFolderAndPlayerThenEnd()
    {
        using (var folder = new DataFolder())
        using (var other = new DataFolder(false))
        {
            DlManApp.writeSetting(Registry.CurrentUser, "DataDir", folder.Dir);
            using (var app = new DlManApp())
            using (new Dialogs(
                form => Menu(form, "設定"),
                form =>
                {
                    Dialogs.All<TextBox>(form).Last().Text = "/usr/local/bin/amis";
                    Dialogs.Click(form, "参照");
                    Dialogs.Click(form, "OK");
                },
                Dialogs.Pick(other.DataFile),
                Dialogs.Message("データの保存先を変更しました。")))
            {
                Assert.True(app.runMain());
                Assert.True(app.forceAppClose());
            }
            Assert.Equal(other.Dir, DlManApp.readSetting(Registry.CurrentUser, "DataDir"));
            Assert.Equal("/usr/local/bin/amis", DlManApp.readSetting(Registry.CurrentUser, "AmisPath"));
        }
    }

    [Fact]
    public void CopyrightShowsTheProductAndCloses()
    {
        using (var app = new DlManApp())
        using (new Dialogs(form =>
        {
            Assert.Contains(Dialogs.All<Label>(form), label => label.Text == "デイジーポッド 4");
            Dialogs.Click(form, "OK");
        }))
        {
            app.showCopyrightView();
        }
    }

    [Fact]
    public void TestProgressCountsToTheEndAndCloses()
    {
        using (var app = new DlManApp())
        {
            app.testProgress();
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), form => form.Visible);
        }
    }

    [Fact]
    public void AdminNeedsTheInstallFolder()
    {
        using (new DataFolder())
        using (var app = new DlManApp())
        using (new Dialogs(Dialogs.Message("ERROR 001")))
        {
            app.runAdmin();
        }
    }

    [Fact]
    public void AdminRetryFailsUnderMonoThenSharingIsRemoved()
    {
        using (new DataFolder())
        {
            DlManApp.writeSetting(Registry.LocalMachine, "InstDir", "/opt/daisypod4");
            DlManApp.writeSetting(Registry.LocalMachine, "useHKLM", 1);
            using (var app = new DlManApp())
            using (new Dialogs(
                form => Dialogs.Click(form, "リトライ"),
                form => Dialogs.Click(form, "共有解除"),
                Dialogs.Message("共有の設定を解除しました。")))
            {
                app.runAdmin();
            }
            Assert.Equal(0, DlManApp.readSetting(Registry.LocalMachine, "useHKLM"));
        }
    }

    [Fact]
    public void AdminOkSavesTheSettingsWhereTheyAreRead()
    {
        using (var folder = new DataFolder())
        {
            DlManApp.writeSetting(Registry.LocalMachine, "InstDir", "/opt/daisypod4");
            using (var app = new DlManApp())
            using (new Dialogs(form => Dialogs.Click(form, "OK")))
            {
                app.runAdmin();
            }
            Assert.Equal(0, DlManApp.readSetting(Registry.CurrentUser, "KeepZipFile"));
            Assert.Equal(folder.Dir, DlManApp.readSetting(Registry.CurrentUser, "DataDir"));
        }
    }
}
