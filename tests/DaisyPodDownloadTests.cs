using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Win32;
using Xunit;

/// <summary>
/// Titles from the book server (the stand-in in stubs/) into the data folder.
/// </summary>
public class DaisyPodDownloadTests
{
    static BookServerFixture Server()
    {
        var server = new BookServerFixture();
        File.WriteAllText(Path.Combine(server.Folder, "books.json"),
                          "[{\"id\":201,\"name\":\"新しい社会 五\",\"kyouka\":\"社会\",\"ruby\":\"ルビあり\"}]");
        string book = Path.Combine(server.Folder, "201");
        Directory.CreateDirectory(book);
        File.WriteAllText(Path.Combine(book, "ncc.html"), "<html />");
        ZipFile.CreateFromDirectory(book, Path.Combine(server.Folder, "201.zip"));
        DlManApp.writeSetting(Registry.CurrentUser, "EndpointUrl", $"http://127.0.0.1:{server.Port}/");
        return server;
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public unsafe void DownloadUnzipsTheTitleForTheCurrentUser(bool keep_zip_file)
    {
        using (var folder = new DataFolder())
        using (Server())
        {
            DlManApp.writeSetting(Registry.CurrentUser, "KeepZipFile", keep_zip_file ? 1 : 0);
            using (var app = new DlManApp())
            {
                DlManStatus status;
                Assert.True(app.downloadZipAndUnzip(0, &status));
                Assert.Equal(0, status.code);
            }
            Assert.True(File.Exists(Path.Combine(folder.Dir, "titles", "201", "ncc.html")));
            XElement title = XDocument.Load(folder.DataFile).Root.Elements("title").Single(t => (int)t.Attribute("id") == 201);
            Assert.Equal(new[] { "新しい社会 五", "社会", "ルビあり", "1" }, new[] { "name", "kyouka", "ruby", "user" }.Select(name => (string)title.Attribute(name)));
            Assert.Equal(keep_zip_file, File.Exists(Path.Combine(folder.Dir, "201.zip")));
        }
    }

    [Fact]
    public unsafe void DownloadFailsPastTheListAndWithTheServerStopped()
    {
        using (var folder = new DataFolder())
        {
            DlManStatus status;
            using (Server())
            using (var app = new DlManApp())
            {
                Assert.False(app.downloadZipAndUnzip(1, &status));
                Assert.Equal(DlManApp.DLMAN_ERROR_NO_BOOK, status.code);
            }
            using (var app = new DlManApp())
            {
                Assert.False(app.downloadZipAndUnzip(0, &status));
                Assert.Equal(DlManApp.DLMAN_ERROR_NETWORK, status.code);
            }
            Assert.Equal(DataFolder.Data, File.ReadAllText(folder.DataFile));
        }
    }
}
