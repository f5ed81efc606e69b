using System;
using System.Runtime.InteropServices;
using FileACL;

public partial class DlManApp : IDisposable
{
    private unsafe DlManAppModel *app_model;
    private bool force_app_close_p;
    private bool recreate_main_view_p;
    private System.Threading.Thread progress_thread;
    private dlman.ProgressView progress_view;
    private unsafe ProgressWorkerData *progress_data;
    private dlman.MainView main_view;

    public unsafe DlManApp()
    {
        app_model = CCC.dlmgr_create();
        force_app_close_p = false;
        recreate_main_view_p = false;
        progress_thread = null;
        progress_data = null;
        main_view = null;
    }

    unsafe void releaseModel()
    {
        CCC.dlmgr_destroy();
    }


    public unsafe DlManAppModel *getAppModel()
    {
        return this.app_model;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool forceAppClose()
    {
        return this.force_app_close_p;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool recreateMainViewP()
    {
        return recreate_main_view_p;
    }

    public void setRecreateMainViewP()
    {
        recreate_main_view_p = true;
    }

    public unsafe void reset()
    {
        if (System.Windows.Forms.MessageBox.Show("初期化を行うと全ての利用者情報とダウンロード済みの\nデイジー教科書のデータが削除されます。\n初期化を行ってもよろしいですか？\n\nなお、再生プレイヤーを起動している場合には、[OK]\nボタンを押す前に全ての再生プレイヤーソフトウェア\nを終了してください。",
                                                 "警告", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation)
            == System.Windows.Forms.DialogResult.OK)
        {
            CCC.dlmgr_clear_users(this.app_model);
            string mint_dir_path = CCC.conv_cstr_to_csharp_str(&(this.app_model->mint_dir_path));
            new FileACL.FileACL().SetPermissionEveryoneFullControlRecursive(mint_dir_path, false);
            System.Windows.Forms.MessageBox.Show("初期化が完了しました。\nOKボタンを押すとデイジーポッド４管理者用設定が終了しますので、\nデイジーポッド４管理者用設定を再度起動してください。",
                                                 "初期化完了", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            Environment.Exit(0);
        }
    }

    public unsafe void resetWithoutGui()
    {
        CCC.dlmgr_clear_users(this.app_model);
        string mint_dir_path = CCC.conv_cstr_to_csharp_str(&(this.app_model->mint_dir_path));
        new FileACL.FileACL().SetPermissionEveryoneFullControlRecursive(mint_dir_path, false);
    }

    public unsafe void setDbPath(string path)
    {
        string file_name = System.IO.Path.GetFileName(path);
        if (System.IO.File.Exists(path) && string.Equals(file_name, "data.dp4"))
        {
            string dir = System.IO.Path.GetDirectoryName(path);
            CCC.dlmgr_set_dir(app_model, dir);
        }
    }    

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool downloadZipAndUnzip(int index, DlManStatus *status)
    {
        return CCC.dlmgr_global_download(this.app_model, index, status);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool removeTitles(int num, int *index)
    {
        for (int i = 0; i < num; i++)
        {
            int dtb_id = index[i];
            if (!CCC.dlmgr_remove_book(this.app_model, dtb_id))
                return false;
        }
        return true;
    }

    public void showSettingView()
    {
        dlman.PreferenceView view = new dlman.PreferenceView(this);
        view.ShowDialog();
        if (view.needRebootP())
        {
            System.Windows.Forms.MessageBox.Show("データの保存先を変更しました。\nOKボタンを押すとデイジーポッド４管理者用設定が\n終了しますので、デイジーポッド４管理者設定を\n再度起動してください。\n終了します。",
                                                 "デイジーポッド 4 管理者用設定",
                                                 System.Windows.Forms.MessageBoxButtons.OK,
                                                 System.Windows.Forms.MessageBoxIcon.Information);
            force_app_close_p = true;
            System.Windows.Forms.Application.Exit();
        }
    }

    public void showCopyrightView()
    {
        dlman.CopyrightView view = new dlman.CopyrightView();
        view.ShowDialog();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool showChangeUserView()
    {
        dlman.ChangeUserView view = new dlman.ChangeUserView(this);
        if (view.updateUserList())
        {
            view.ShowDialog();
            return view.userChangedP();
        }
        else
        {
            System.Windows.Forms.MessageBox.Show("ユーザ一覧の取得に失敗しました。\nデータベースのエラーです。", 
                                                 "デイジーポッド 4 管理者用設定",
                                                 System.Windows.Forms.MessageBoxButtons.OK,
                                                 System.Windows.Forms.MessageBoxIcon.Error);
            return false;
        }
    }

    public unsafe void changeUser(int local_user_id)
    {
        CCC.dlmgr_select_local_user((DlManModel *)(((byte *)app_model) + (1 * sizeof(int))), local_user_id);
    }

    public void startProgressThread()
    {
        if (progress_thread != null)
            progress_thread.Start(this);
    }

    public void clearProgressThread()
    {
        progress_thread = null;
    }

    public void setTestProgressThread()
    {
        progress_thread = new System.Threading.Thread(DlManApp.testProgressThreadBridge);
    }

    public void testProgress()
    {
        progress_thread = new System.Threading.Thread(DlManApp.testProgressThreadBridge);
        progress_view = new dlman.ProgressView(this, 100);
        progress_view.ShowDialog();
        progress_view = null;
    }

    public void showNewBookshelfView()
    {
        dlman.StudentBookshelfSettingView view = new dlman.StudentBookshelfSettingView(this, -1);
        view.Text = "本だな作成";
        view.ShowDialog();
    }

    public void showBookshelfSettingView(int bookshelf_index, [MarshalAs(UnmanagedType.U1)] bool real_p)
    {
        if (!real_p)
        {
            dlman.StudentBookshelfSettingView view = new dlman.StudentBookshelfSettingView(this, bookshelf_index);
            view.ShowDialog();
        }
        else
        {
            dlman.BookshelfSettingView view = new dlman.BookshelfSettingView(this, bookshelf_index);
            view.ShowDialog();
        }
    }

    public void updateMainViewBookshelfTabs()
    {
        recreate_main_view_p = true;
        main_view.Close();
    }

    static void testProgressThreadBridge(object obj)
    {
        DlManApp this_p = (DlManApp)obj;
        int i = 0;
        while (i < 100)
        {
            this_p.progress_view.setProgressStep(i);
            System.Threading.Thread.Sleep(100);
            i++;
        }
        this_p.progress_view.progressFinished();
    }

    void testProgressThreadMethod()
    {
        for (int i = 0; i < 100; i++)
        {
            progress_view.setProgressStep(i);
            System.Threading.Thread.Sleep(100);
        }

        progress_view.progressFinished();
    }

    void networkLogin()
    {
        progress_thread = new System.Threading.Thread(networkLoginThreadBridge);
        progress_view = new dlman.ProgressView(this, 1);
        progress_view.setMarquee();
        progress_view.ShowDialog();
        progress_view = null;
    }

    static void networkLoginThreadBridge(object obj)
    {
        DlManApp this_p = (DlManApp)obj;
        this_p.networkLoginThread();
    }

    unsafe void networkLoginThread()
    {
        NetworkLoginWorkerData *wd = (NetworkLoginWorkerData *)progress_data;
        int i = 0;
        while (i < 3)
        {
            byte result = (byte)(CCC.dlmgr_global_login((DlManModel *)((byte *)this.app_model + 4),
                                 CCC.conv_cstr_to_csharp_str(&(wd->login_id)),
                                 CCC.conv_cstr_to_csharp_str(&(wd->password)), (DlManStatus *)wd)
                ? 1 : 0);
            *((byte *)wd + 4) = result;

            if (result == 1)
                break;

            System.Threading.Thread.Sleep(100);
            i++;
        }

        progress_view.progressFinished();
    }

    static void getOnlineBookListThreadBridge(object obj)
    {
        DlManApp this_p = (DlManApp)obj;
        this_p.getOnlineBookListThread();
    }

    unsafe void getOnlineBookListThread()
    {
        int i = 0;
        while (i < 3)
        {
            byte result = (byte)
                (CCC.dlmgr_get_online_book_list((DlManModel *)((byte *)this.app_model + 4), 
                                                (DlManStatus *)progress_data) ? 1 : 0);
            *((byte *)progress_data + 4) = result;
            if (result == 1)
                break;

            System.Threading.Thread.Sleep(100);
            i++;
        }

        removeUnreferencedDownloadedBookInstances();
        progress_view.progressFinished();
    }

    static void downloadZipAndUnzipThreadBridge(object obj)
    {
        DlManApp this_p = (DlManApp)obj;
        this_p.downloadZipAndUnzipThread();
    }


    static void importSbddThreadBridge(object obj)
    {
        DlManApp this_p = (DlManApp)obj;
        this_p.importSbddThread();
    }

    void importSbdd()
    {
        progress_thread = new System.Threading.Thread(importSbddThreadBridge);
        progress_view = new dlman.ProgressView(this, 1);
        progress_view.setupForPortableDataImport();
        progress_view.ShowDialog();
        progress_view = null;
    }

    static void importPortableDataTitleThreadBridge(object obj)
    {
        DlManApp this_p = (DlManApp)obj;
        this_p.importPortableDataTitleThread();
    }

    static void exportPortableDataThreadBridge(object obj)
    {
        DlManApp this_p = (DlManApp)obj;
        this_p.exportPortableDataThread();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    unsafe bool runCheckDataFolder()
    {
        if (!CCC.dlmgr_app_ok_to_start(app_model))
        {
            dlman.SelectInitializationView init = new dlman.SelectInitializationView();
            if (init.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                return false;
            while (true)
            {
                if (!init.newFolderSelectedP()) // 既存ファイル
                {
                    System.Windows.Forms.FolderBrowserDialog fd = new System.Windows.Forms.FolderBrowserDialog();
                    fd.ShowNewFolderButton = false;
                    if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        string save_dir = fd.SelectedPath;
                        CCC.dlmgr_set_dir(app_model, save_dir);
                        if (CCC.dlmgr_app_ok_to_start(app_model))
                        {
                            CCC.dlmgr_post_init_data_folder(app_model);
                            break;
                        }
                        System.Windows.Forms.MessageBox.Show(string.Format("ERROR 010\nデータフォルダ{0}は\n既存のデータフォルダではありません。\n", save_dir), 
                                                             "デイジーポッド 4 管理者用設定",
                                                             System.Windows.Forms.MessageBoxButtons.OK,
                                                             System.Windows.Forms.MessageBoxIcon.Error);
                    }
                    init = new dlman.SelectInitializationView();
                    if (init.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                        return false;
                }
                else
                {
                    return true;
                }
            }
        }
        return true;
    }

    public unsafe void runAdmin()
    {
        if (!CCC.dlmgr_app_initialized_p(app_model))
        {
            System.Windows.Forms.MessageBox.Show("ERROR 001\nインストールが不完全なため起動できません。",
                                                 "デイジーポッド 4 管理者用設定",
                                                 System.Windows.Forms.MessageBoxButtons.OK,
                                                 System.Windows.Forms.MessageBoxIcon.Error);
            return;
        }

        bool retry_p = false;
        while (true)
        {
            dlman.AdminSetupView view = new dlman.AdminSetupView();
            System.Windows.Forms.Application.Run(view);
            int retval = view.getPushedButton();

            switch (retval)
            {
                case 2: // 共有解除
                    retry_p = !CCC.dlmgr_global_lart_share_all(this.app_model);
                    System.Windows.Forms.MessageBox.Show("共有の設定を解除しました。",
                                                         "デイジーポッド 4 管理者用設定",
                                                         System.Windows.Forms.MessageBoxButtons.OK,
                                                         System.Windows.Forms.MessageBoxIcon.Information);
                    break;
                case 1: // リトライ
                    retry_p = !startAdminSetting();
                    break;
                case 0: // OK
                    CCC.dlmgr_app_finish_started(app_model);
                    retry_p = false;
                    break;
                default:
                    break;
            }
            if (!retry_p)
                break;
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    unsafe bool removeAdminSetting()
    {
        return CCC.dlmgr_global_lart_share_all(this.app_model);
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            CCC.dlmgr_destroy();
        }
    }

    public void Dispose()
    {
        this.Dispose(true);
        GC.SuppressFinalize(this);
    }
}
