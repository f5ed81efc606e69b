using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Win32;
using dlman;

public struct DlManModel
{
    public int local_user_id;
}

public struct DlManAppModel
{
    public DlManModel model;
}

/// <summary>
/// 処理結果 (0: 成功)
/// </summary>
public struct DlManStatus
{
    public int code;
}

internal struct ProgressWorkerData
{
    public DlManStatus status;
    public bool result_p;
}

internal unsafe struct NetworkLoginWorkerData
{
    public DlManStatus status;
    public bool result_p;
    public fixed char user_id[64];
    public fixed char password[64];
}

public partial class DlManApp
{
    internal const int DLMAN_SUCCESS = 0;
    internal const int DLMAN_ERROR_NETWORK = 1;
    internal const int DLMAN_ERROR_NO_BOOK = 2;
    internal const int DLMAN_ERROR_FILE = 3;
    internal const int DLMAN_ERROR_LOGIN = 4;

    internal const string REGISTRY_KEY = "SOFTWARE\\CALSARO\\DaisyPod4";

    // このアプリのモデル（プロセスに一つ）
    static unsafe DlManAppModel* app_model_instance;
    static string data_store_folder;
    static bool db_and_dir_path_p;
    static string endpoint_url;
    static bool keep_zip_file_p;
    static List<Dictionary<string, object>> online_book_list;

    [DllImport("msvcrt", EntryPoint = "exit", CallingConvention = CallingConvention.Cdecl)]
    static extern void exit(int code);

    /// <summary>
    /// メインウィンドウを表示します。本だなの変更で作り直しが必要なときは再表示します。
    /// </summary>
    public bool runMain()
    {
        if (!runCheckDataFolder())
        {
            return false;
        }
        do
        {
            recreate_main_view_p = false;
            main_view = new MainView(this);
            Application.Run(main_view);
        }
        while (recreate_main_view_p && !force_app_close_p);
        main_view = null;
        return true;
    }

    // 設定

    internal static object readSetting(RegistryKey root_key, string name)
    {
        using (RegistryKey key = root_key.OpenSubKey(REGISTRY_KEY))
        {
            return key == null ? null : key.GetValue(name);
        }
    }

    internal static void writeSetting(RegistryKey root_key, string name, object value)
    {
        using (RegistryKey key = root_key.CreateSubKey(REGISTRY_KEY))
        {
            key.SetValue(name, value);
        }
    }

    /// <summary>
    /// 管理者が共有設定をしていれば HKLM、そうでなければ HKCU
    /// </summary>
    internal static RegistryKey settingsRootKey()
    {
        return Convert.ToInt32(readSetting(Registry.LocalMachine, "useHKLM") ?? 0) == 1 ? Registry.LocalMachine : Registry.CurrentUser;
    }

    unsafe internal static DlManAppModel* DlManAppModel_New()
    {
        DlManAppModel* self = (DlManAppModel*)Marshal.AllocHGlobal(sizeof(DlManAppModel));
        self->model.local_user_id = 0;

        RegistryKey root_key = settingsRootKey();
        string data_dir = readSetting(root_key, "DataDir") as string;
        db_and_dir_path_p = !string.IsNullOrEmpty(data_dir);
        data_store_folder = db_and_dir_path_p ? data_dir : Environment.GetEnvironmentVariable("SystemDrive") + Path.DirectorySeparatorChar + "DaisyPod4";
        endpoint_url = readSetting(root_key, "EndpointUrl") as string ?? "";
        keep_zip_file_p = Convert.ToInt32(readSetting(root_key, "KeepZipFile") ?? 0) != 0;
        online_book_list = null;

        DlManAppModel_UpdateModelByStoreFolder(self);
        app_model_instance = self;
        return self;
    }

    unsafe internal static void DlManAppModel_Delete()
    {
        if (app_model_instance != null)
        {
            Marshal.FreeHGlobal((IntPtr)app_model_instance);
            app_model_instance = null;
        }
    }

    /// <summary>
    /// 設定を読み出した場所に保存します
    /// </summary>
    unsafe internal static void DlManAppModel_SaveSettings(DlManAppModel* self)
    {
        RegistryKey root_key = settingsRootKey();
        writeSetting(root_key, "DataDir", data_store_folder);
        writeSetting(root_key, "EndpointUrl", endpoint_url);
        writeSetting(root_key, "KeepZipFile", keep_zip_file_p ? 1 : 0);
    }

    unsafe internal static string DlManAppModel_GetAmisPath(DlManAppModel* self)
    {
        return readSetting(Registry.CurrentUser, "AmisPath") as string ?? "";
    }

    unsafe internal static void DlManAppModel_SetAmisPath(DlManAppModel* self, string path)
    {
        writeSetting(Registry.CurrentUser, "AmisPath", path);
    }

    // データフォルダ

    unsafe internal static string DlManAppModel_GetDataStoreFolder(DlManAppModel* self)
    {
        return data_store_folder;
    }

    static string dataFilePath()
    {
        return Path.Combine(data_store_folder, "data.dp4");
    }

    static string titleFolderPath(int dtb_id)
    {
        return Path.Combine(data_store_folder, "titles", dtb_id.ToString());
    }

    unsafe internal static void DlManAppModel_SetDataStoreFolder(DlManAppModel* self, string dir)
    {
        data_store_folder = dir;
        db_and_dir_path_p = true;
        writeSetting(Registry.CurrentUser, "DataDir", dir);
    }

    unsafe internal static bool DlManAppModel_HasDbAndDirPath(DlManAppModel* self)
    {
        return db_and_dir_path_p;
    }

    unsafe internal static bool DlManAppModel_HasDataStoreFolderPath(DlManAppModel* self)
    {
        return File.Exists(dataFilePath());
    }

    unsafe internal static bool DlManModel_DoesDataFileSetExist(DlManModel* self)
    {
        return File.Exists(dataFilePath()) && Directory.Exists(Path.Combine(data_store_folder, "titles"));
    }

    unsafe internal static bool DlManAppModel_HasSampleBookData(DlManAppModel* self)
    {
        XDocument doc = DlManAppModel_LoadData(self);
        return doc != null && doc.Root.Elements("title").Any(title => (string)title.Attribute("kyouka") == "サンプル"
                                                                     && Directory.Exists(titleFolderPath((int)title.Attribute("id"))));
    }

    /// <summary>
    /// data.dp4 を読み込みます。無ければ空のデータ、読めなければ null
    /// </summary>
    unsafe internal static XDocument DlManAppModel_LoadData(DlManAppModel* self)
    {
        if (!File.Exists(dataFilePath()))
        {
            return new XDocument(new XElement("dp4", new XAttribute("current_user", 0)));
        }
        try
        {
            XDocument doc = XDocument.Load(dataFilePath());
            return doc.Root.Name == "dp4" ? doc : null;
        }
        catch (Exception)
        {
            return null;
        }
    }

    unsafe internal static void DlManAppModel_SaveData(DlManAppModel* self, XDocument doc)
    {
        Directory.CreateDirectory(data_store_folder);
        doc.Save(dataFilePath());
    }

    unsafe internal static void DlManAppModel_UpdateModelByStoreFolder(DlManAppModel* self)
    {
        XDocument doc = DlManAppModel_LoadData(self);
        self->model.local_user_id = doc == null ? 0 : (int?)doc.Root.Attribute("current_user") ?? 0;
    }

    unsafe internal static void DlManModel_ChangeLocalUser(DlManModel* self, int local_user_id)
    {
        DlManAppModel* app_model = (DlManAppModel*)self;
        XDocument doc = DlManAppModel_LoadData(app_model);
        if (doc != null)
        {
            self->local_user_id = local_user_id;
            doc.Root.SetAttributeValue("current_user", local_user_id);
            DlManAppModel_SaveData(app_model, doc);
        }
    }

    /// <summary>
    /// 本だなの一覧（real_p: 利用者の本だな、そうでなければ生徒用の本だな）
    /// </summary>
    unsafe internal static List<XElement> DlManAppModel_GetBookshelves(DlManAppModel* self, bool real_p)
    {
        XDocument doc = DlManAppModel_LoadData(self);
        return doc == null ? null : doc.Root.Elements(real_p ? "user" : "bookshelf").ToList();
    }

    unsafe internal static List<XElement> DlManAppModel_GetTitles(DlManAppModel* self)
    {
        XDocument doc = DlManAppModel_LoadData(self);
        return doc == null ? new List<XElement>() : doc.Root.Elements("title").ToList();
    }

    unsafe internal static List<XElement> DlManAppModel_GetBookshelfTitles(DlManAppModel* self, int bookshelf_index, bool real_p)
    {
        XDocument doc = DlManAppModel_LoadData(self);
        if (doc == null)
        {
            return new List<XElement>();
        }
        if (real_p)
        {
            string user_id = (string)doc.Root.Elements("user").ElementAt(bookshelf_index).Attribute("id");
            return doc.Root.Elements("title").Where(title => (string)title.Attribute("user") == user_id).ToList();
        }
        var ids = doc.Root.Elements("bookshelf").ElementAt(bookshelf_index).Elements("title").Select(title => (string)title.Attribute("id")).ToList();
        return doc.Root.Elements("title").Where(title => ids.Contains((string)title.Attribute("id"))).ToList();
    }

    /// <summary>
    /// 生徒用の本だなを保存します (bookshelf_index -1 で新規作成)
    /// </summary>
    unsafe internal static bool DlManAppModel_SetStudentBookshelf(DlManAppModel* self, int bookshelf_index, string name, IEnumerable<int> dtb_ids)
    {
        XDocument doc = DlManAppModel_LoadData(self);
        if (doc == null)
        {
            return false;
        }
        XElement bookshelf;
        if (bookshelf_index < 0)
        {
            bookshelf = new XElement("bookshelf");
            doc.Root.Add(bookshelf);
        }
        else
        {
            bookshelf = doc.Root.Elements("bookshelf").ElementAt(bookshelf_index);
        }
        bookshelf.RemoveAll();
        bookshelf.SetAttributeValue("name", name);
        foreach (int dtb_id in dtb_ids)
        {
            bookshelf.Add(new XElement("title", new XAttribute("id", dtb_id)));
        }
        DlManAppModel_SaveData(self, doc);
        return true;
    }

    unsafe internal static void DlManAppModel_ResetLocalDataAndFiles(DlManAppModel* self)
    {
        XDocument doc = DlManAppModel_LoadData(self);
        if (doc == null)
        {
            return;
        }
        doc.Root.Elements("user").Remove();
        doc.Root.Elements("bookshelf").Remove();
        foreach (XElement title in doc.Root.Elements("title").Where(title => (string)title.Attribute("kyouka") != "サンプル").ToList())
        {
            deleteDirectory(titleFolderPath((int)title.Attribute("id")));
            title.Remove();
        }
        doc.Root.SetAttributeValue("current_user", 0);
        self->model.local_user_id = 0;
        DlManAppModel_SaveData(self, doc);
    }

    unsafe internal static bool DlManAppModel_RemoveTitle(DlManAppModel* self, int dtb_id)
    {
        XDocument doc = DlManAppModel_LoadData(self);
        if (doc == null)
        {
            return false;
        }
        var entries = doc.Root.Descendants("title").Where(title => (int)title.Attribute("id") == dtb_id).ToList();
        if (entries.Count == 0)
        {
            return false;
        }
        entries.Remove();
        deleteDirectory(titleFolderPath(dtb_id));
        DlManAppModel_SaveData(self, doc);
        return true;
    }

    static void deleteDirectory(string dir)
    {
        if (Directory.Exists(dir))
        {
            Directory.Delete(dir, true);
        }
    }

    /// <summary>
    /// data.dp4 が参照していないダウンロード済みの教科書フォルダを削除します
    /// </summary>
    unsafe private void removeUnreferencedDownloadedBookInstances()
    {
        string titles_dir = Path.Combine(data_store_folder, "titles");
        XDocument doc = DlManAppModel_LoadData(app_model);
        if (doc == null || !Directory.Exists(titles_dir))
        {
            return;
        }
        var ids = doc.Root.Elements("title").Select(title => (string)title.Attribute("id")).ToList();
        foreach (string dir in Directory.GetDirectories(titles_dir))
        {
            if (!ids.Contains(Path.GetFileName(dir)))
            {
                Directory.Delete(dir, true);
            }
        }
    }

    // 教科書サーバ

    unsafe internal static bool DlManModel_UpdateOnlineBookList(DlManModel* self, DlManStatus* status)
    {
        try
        {
            using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
            {
                online_book_list = new JavaScriptSerializer().Deserialize<List<Dictionary<string, object>>>(client.DownloadString(endpoint_url + "books"));
            }
            status->code = DLMAN_SUCCESS;
            return true;
        }
        catch (Exception)
        {
            status->code = DLMAN_ERROR_NETWORK;
            return false;
        }
    }

    unsafe internal static bool DlManAppModel_DownloadZipAndUnzip(DlManAppModel* self, int index, DlManStatus* status)
    {
        if (online_book_list == null && !DlManModel_UpdateOnlineBookList(&(self->model), status))
        {
            return false;
        }
        if (index < 0 || index >= online_book_list.Count)
        {
            status->code = DLMAN_ERROR_NO_BOOK;
            return false;
        }
        XDocument doc = DlManAppModel_LoadData(self);
        if (doc == null)
        {
            status->code = DLMAN_ERROR_FILE;
            return false;
        }
        Dictionary<string, object> book = online_book_list[index];
        int dtb_id = Convert.ToInt32(book["id"]);
        string zip_path = Path.Combine(data_store_folder, dtb_id + ".zip");
        string title_dir = titleFolderPath(dtb_id);
        try
        {
            Directory.CreateDirectory(data_store_folder);
            using (WebClient client = new WebClient())
            {
                client.DownloadFile(endpoint_url + "books/" + dtb_id + ".zip", zip_path);
            }
            deleteDirectory(title_dir);
            ZipFile.ExtractToDirectory(zip_path, title_dir);
        }
        catch (WebException)
        {
            status->code = DLMAN_ERROR_NETWORK;
            return false;
        }
        catch (Exception)
        {
            status->code = DLMAN_ERROR_FILE;
            return false;
        }
        finally
        {
            if (!keep_zip_file_p && File.Exists(zip_path))
            {
                File.Delete(zip_path);
            }
        }
        doc.Root.Elements("title").Where(title => (int)title.Attribute("id") == dtb_id).Remove();
        doc.Root.Add(new XElement("title", new XAttribute("id", dtb_id), new XAttribute("name", book["name"]),
                                  new XAttribute("kyouka", book["kyouka"]), new XAttribute("ruby", book["ruby"]),
                                  new XAttribute("user", self->model.local_user_id)));
        DlManAppModel_SaveData(self, doc);
        status->code = DLMAN_SUCCESS;
        return true;
    }

    unsafe internal static bool DlManModel_PerformLogin(DlManModel* self, char* user_id, char* password, DlManStatus* status)
    {
        Dictionary<string, object> user;
        try
        {
            using (WebClient client = new WebClient())
            {
                var values = new System.Collections.Specialized.NameValueCollection { { "user_id", new string(user_id) }, { "password", new string(password) } };
                string text = Encoding.UTF8.GetString(client.UploadValues(endpoint_url + "login", values));
                user = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(text);
            }
        }
        catch (WebException e)
        {
            HttpWebResponse response = e.Response as HttpWebResponse;
            status->code = (response != null && response.StatusCode == HttpStatusCode.Unauthorized) ? DLMAN_ERROR_LOGIN : DLMAN_ERROR_NETWORK;
            return false;
        }
        DlManAppModel* app_model = (DlManAppModel*)self;
        XDocument doc = DlManAppModel_LoadData(app_model);
        if (doc == null)
        {
            status->code = DLMAN_ERROR_FILE;
            return false;
        }
        int local_user_id = Convert.ToInt32(user["id"]);
        doc.Root.Elements("user").Where(u => (int)u.Attribute("id") == local_user_id).Remove();
        doc.Root.Add(new XElement("user", new XAttribute("id", local_user_id), new XAttribute("name", user["name"])));
        doc.Root.SetAttributeValue("current_user", local_user_id);
        self->local_user_id = local_user_id;
        DlManAppModel_SaveData(app_model, doc);
        status->code = DLMAN_SUCCESS;
        return true;
    }

    // 持ち出しデータ (.sbdd)

    static string portableDataPath()
    {
        string export_dir = readSetting(Registry.CurrentUser, "ExportDir") as string ?? "";
        return Path.Combine(export_dir, "DaisyPod4.sbdd");
    }

    unsafe internal static bool DlManAppModel_ExportPortableData(DlManAppModel* self, DlManStatus* status)
    {
        try
        {
            File.Delete(portableDataPath());
            using (ZipArchive archive = ZipFile.Open(portableDataPath(), ZipArchiveMode.Create))
            {
                foreach (string path in Directory.GetFiles(data_store_folder, "*", SearchOption.AllDirectories))
                {
                    string name = path.Substring(data_store_folder.Length).TrimStart(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '/');
                    if (name == "data.dp4" || name.StartsWith("titles/"))
                    {
                        archive.CreateEntryFromFile(path, name);
                    }
                }
            }
            status->code = DLMAN_SUCCESS;
            return true;
        }
        catch (Exception)
        {
            status->code = DLMAN_ERROR_FILE;
            return false;
        }
    }

    unsafe internal static bool DlManAppModel_ImportPortableData(DlManAppModel* self, bool titles_only, DlManStatus* status)
    {
        try
        {
            using (ZipArchive archive = ZipFile.OpenRead(portableDataPath()))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    if (entry.Name.Length > 0 && (!titles_only || entry.FullName.StartsWith("titles/")))
                    {
                        string path = Path.GetFullPath(Path.Combine(data_store_folder, entry.FullName));
                        if (!path.StartsWith(Path.GetFullPath(data_store_folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar))
                        {
                            throw new IOException(entry.FullName);
                        }
                        Directory.CreateDirectory(Path.GetDirectoryName(path));
                        entry.ExtractToFile(path, true);
                    }
                }
            }
            status->code = DLMAN_SUCCESS;
            return true;
        }
        catch (Exception)
        {
            status->code = DLMAN_ERROR_FILE;
            return false;
        }
    }

    unsafe private void downloadZipAndUnzipThread()
    {
        ProgressWorkerData* data = this.progress_data;
        bool result = DlManModel_UpdateOnlineBookList(&(app_model->model), (DlManStatus*)data);
        for (int i = 0; result && i < online_book_list.Count; i++)
        {
            result = downloadZipAndUnzip(i, (DlManStatus*)data);
        }
        data->result_p = result;
        progress_view.progressFinished();
    }

    unsafe private void exportPortableDataThread()
    {
        ProgressWorkerData* data = this.progress_data;
        data->result_p = DlManAppModel_ExportPortableData(app_model, (DlManStatus*)data);
        progress_view.progressFinished();
    }

    unsafe private void importSbddThread()
    {
        ProgressWorkerData* data = this.progress_data;
        data->result_p = DlManAppModel_ImportPortableData(app_model, false, (DlManStatus*)data);
        progress_view.progressFinished();
    }

    unsafe private void importPortableDataTitleThread()
    {
        ProgressWorkerData* data = this.progress_data;
        data->result_p = DlManAppModel_ImportPortableData(app_model, true, (DlManStatus*)data);
        progress_view.progressFinished();
    }

    // 管理者用設定

    /// <summary>
    /// データフォルダを全ての利用者で共有します
    /// </summary>
    private bool startAdminSetting()
    {
        try
        {
            new FileACL.FileACL().SetPermissionEveryoneFullControlRecursive(data_store_folder, false);
            writeSetting(Registry.LocalMachine, "useHKLM", 1);
            writeSetting(Registry.LocalMachine, "DataDir", data_store_folder);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }
}

/// <summary>
/// 管理者用設定の呼び出し
/// </summary>
internal static unsafe class CCC
{
    /// <summary>
    /// インストール済みか (HKLM の InstDir)
    /// </summary>
    internal static bool dlmgr_app_initialized_p(DlManAppModel* app_model)
    {
        return !string.IsNullOrEmpty(DlManApp.readSetting(Registry.LocalMachine, "InstDir") as string);
    }

    /// <summary>
    /// 共有を解除します
    /// </summary>
    internal static bool dlmgr_global_unshare_all(DlManAppModel* app_model)
    {
        try
        {
            DlManApp.writeSetting(Registry.LocalMachine, "useHKLM", 0);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    internal static void dlmgr_app_finish_started(DlManAppModel* app_model)
    {
        DlManApp.DlManAppModel_SaveSettings(app_model);
    }
}
