using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Win32;
using Xunit;

/// <summary>
/// The data folder and settings jobs of DlManApp: titles, reset, the data file, where settings are read.
/// </summary>
public class DaisyPodDataTests
{
    static int[] TitleIds(DataFolder folder, string element = "title")
    {
        return XDocument.Load(folder.DataFile).Root.Descendants(element).Select(e => (int)e.Attribute("id")).ToArray();
    }

    [Fact]
    public unsafe void RemoveTitlesDeletesFolderEntryAndBookshelfPlace()
    {
        using (var folder = new DataFolder())
        using (var app = new DlManApp())
        {
            int* ids = stackalloc int[] { 101, 102 };
            Assert.True(app.removeTitles(2, ids));
            Assert.Equal(new[] { 103, 900, 103 }, TitleIds(folder));
            Assert.False(Directory.Exists(Path.Combine(folder.Dir, "titles", "101")));
            Assert.True(Directory.Exists(Path.Combine(folder.Dir, "titles", "103")));

            int* unknown = stackalloc int[] { 555 };
            Assert.False(app.removeTitles(1, unknown));
        }
    }

    [Fact]
    public void ResetKeepsOnlyTheSampleTitle()
    {
        using (var folder = new DataFolder())
        using (var app = new DlManApp())
        {
            app.resetWithoutGui();
            XElement root = XDocument.Load(folder.DataFile).Root;
            Assert.Empty(root.Elements("user"));
            Assert.Empty(root.Elements("bookshelf"));
            Assert.Equal(new[] { 900 }, TitleIds(folder));
            Assert.Equal(new[] { "900" }, Directory.GetDirectories(Path.Combine(folder.Dir, "titles")).Select(Path.GetFileName));
        }
    }

    [Fact]
    public void ResetWarningCancelledChangesNothing()
    {
        using (var folder = new DataFolder())
        using (var app = new DlManApp())
        using (new Dialogs(Dialogs.Message("初期化を行うと", DialogResult.Cancel)))
        {
            app.reset();
            Assert.Equal(DataFolder.Data, File.ReadAllText(folder.DataFile));
        }
    }

    [Fact]
    public unsafe void SetDbPathTakesOnlyAnExistingDataFile()
    {
        using (var folder = new DataFolder())
        using (var other = new DataFolder(false))
        using (var app = new DlManApp())
        {
            File.WriteAllText(Path.Combine(other.Dir, "other.dp4"), DataFolder.Data);
            app.setDbPath(Path.Combine(other.Dir, "other.dp4"));
            app.setDbPath(Path.Combine(folder.Dir, "missing", "data.dp4"));
            Assert.Null(DlManApp.readSetting(Registry.CurrentUser, "DataDir"));

            app.setDbPath(folder.DataFile);
            Assert.Equal(folder.Dir, DlManApp.readSetting(Registry.CurrentUser, "DataDir"));
            Assert.Equal(folder.Dir, DlManApp.DlManAppModel_GetDataStoreFolder(app.getAppModel()));
        }
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(0, false)]
    public unsafe void UseHklmChoosesWhereDataDirIsRead(int use_hklm, bool machine_p)
    {
        using (var user_folder = new DataFolder())
        {
            DlManApp.writeSetting(Registry.LocalMachine, "useHKLM", use_hklm);
            DlManApp.writeSetting(Registry.LocalMachine, "DataDir", "/srv/daisypod4");
            using (var app = new DlManApp())
            {
                Assert.Equal(machine_p ? "/srv/daisypod4" : user_folder.Dir, DlManApp.DlManAppModel_GetDataStoreFolder(app.getAppModel()));
            }
        }
    }

    [Fact]
    public void UnreferencedTitleFoldersAreRemoved()
    {
        using (var folder = new DataFolder())
        using (var app = new DlManApp())
        {
            Directory.CreateDirectory(Path.Combine(folder.Dir, "titles", "555"));
            typeof(DlManApp).GetMethod("removeUnreferencedDownloadedBookInstances", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(app, null);
            Assert.Equal(new[] { "101", "102", "103", "900" }, Directory.GetDirectories(Path.Combine(folder.Dir, "titles")).Select(Path.GetFileName).OrderBy(n => n));
        }
    }

    [Fact]
    public void UnreadableDataFileFailsTheUserList()
    {
        using (var folder = new DataFolder(data: "<dp4><user"))
        using (var app = new DlManApp())
        using (new Dialogs(Dialogs.Message("ユーザ一覧の取得に失敗しました。")))
        {
            Assert.False(app.showChangeUserView());
        }
    }
}
