/*
 * Holds the native app model and drives the app's dialogs: data reset, the junior entry flow,
 * settings, user change and bookshelf editing. Background work follows one pattern. A method
 * stores a new Thread with a static bridge in progress_thread, stores a ProgressView in
 * progress_view and shows it modally. startProgressThread starts that thread with this instance as
 * its argument; the bridge casts it back, and the worker reports through progress_view and ends
 * with progressFinished. progress_view is cleared once the dialog returns, and two flags are
 * exposed for callers to read after dialogs close.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using dlman;



public partial class DlManApp : IDisposable
{
    /// <summary>
    /// Native model created in the constructor by DlManAppModel_New; model calls below pass this
    /// pointer, and changeUser and checkJrEnvironment pass the address of its embedded model field.
    /// </summary>
    unsafe private DlManAppModel* app_model;
    /// <summary>
    /// Set when a settings change needs a restart; read through forceAppClose.
    /// </summary>
    private bool force_app_close_p;
    private bool recreate_main_view_p;

	/// <summary>
	/// Worker prepared by an operation method that runs only once startProgressThread is called; a
	/// Thread can be started only once, so each operation creates a fresh one.
	/// </summary>
	private Thread progress_thread;
	/// <summary>
	/// Non-null only while a progress dialog is shown modally; worker threads report through it.
	/// </summary>
	private ProgressView progress_view;
	/// <summary>
	/// Record shared with worker threads for input and result; the login and book list workers
	/// write result_p into it.
	/// </summary>
	private unsafe ProgressWorkerData* progress_data;
	private MainView main_view;

	unsafe public DlManApp()
    {
        app_model = DlManAppModel_New();

        force_app_close_p = false;
        recreate_main_view_p = false;

        progress_thread = null;
        progress_data = null;

        main_view = null;
    }
    
    private void IDisposable_Dispose()
    {
        DlManAppModel_Delete();
    }

    unsafe public DlManAppModel* getAppModel()
    {
        return app_model;
    }

    public bool forceAppClose()
    {
        return force_app_close_p;
    }

    public bool recreateMainViewP()
    {
        return recreate_main_view_p;
    }

    public void setRecreateMainViewP()
    {
        recreate_main_view_p = true;
    }


    unsafe public void reset()
    {
        DialogResult dr = MessageBox.Show("初期化を行うと全ての利用者情報とダウンロード済みの\nデイジー教科書のデータが削除されます。\n初期化を行ってもよろしいですか？\n\n" + "なお、再生プレイヤーを起動している場合には、[OK]\nボタンを押す前に全ての再生プレイヤーソフトウェア\nを終了してください。", "警告", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
        // Cancel changes nothing; after OK the local data and files are wiped, a notice is shown
        // and exit(0) is called.
        if (dr == DialogResult.OK)
        {
            DlManAppModel_ResetLocalDataAndFiles(app_model);

            MessageBox.Show("初期化が完了しました。\nOKボタンを押すとデイジーポッドが終了しますので、\nデイジーポッドを再度起動してください。", "初期化完了", MessageBoxButtons.OK, MessageBoxIcon.Information);
            exit(0);
        }
    }

    /// <summary>
    /// Same wipe with no confirmation, no notice and no exit call.
    /// </summary>
    unsafe public void resetWithoutGui()
    {
        DlManAppModel_ResetLocalDataAndFiles(app_model);
    }

    /// <summary>
    /// Returns false only when the environment check fails; cancelling the selection dialog still
    /// returns true, and the bookshelf view opens only after OK with the chosen index and real
    /// flag.
    /// </summary>
    public bool runJr()
    {
        bool ret = true;

        if (!checkJrEnvironment())
        {
            MessageBox.Show("きどうできません。\nデイジーポッドによるせっていがひつようです。", "デイジーポッド 4 ジュニア", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            ret = false;
        }
        else
        {
            Jr.JrSelectionView jsv = new Jr.JrSelectionView(this);
            DialogResult dr = jsv.ShowDialog();
            if (dr == DialogResult.OK)
            {
                int book_index = jsv.selectedBookshelfIndex();
                bool play_real_p = jsv.selectedRealP();
                Jr.JrBookshelfView jbv = new Jr.JrBookshelfView(this, book_index, play_real_p);
                jbv.ShowDialog();
            }
        }
    	return ret;
    }

    public void setDbPath(string path)
    {
        string file_name = Path.GetFileName(path);
        // Acts only when the file exists and its name is exactly data.dp4, compared
        // case-sensitively; otherwise the call is silently ignored. Example: a path to data.dp4
        // inside folder store sets the data store folder to store.
        if (File.Exists(path) && string.Equals(file_name, "data.dp4"))
        {
            // データファイルが存在しているので
            var dir = Path.GetDirectoryName(path);            
            unsafe
            {
                DlManAppModel_SetDataStoreFolder(app_model, dir);
            }
        }
    }

    unsafe public bool downloadZipAndUnzip(int index, DlManStatus *status)
    {
        return DlManAppModel_DownloadZipAndUnzip(app_model, index, status);
    }

    unsafe public bool removeTitles(int num, int *index)
    {
        // Removes titles in array order and stops at the first failure with false; titles removed
        // before it stay removed. With num of zero or less it returns true without reading index.
        // Example: indices 4 then 2 remove title 4, then title 2.
        for (int i = 0; i < num; i++)
        {
            int j = index[i];
            if (DlManAppModel_RemoveTitle(app_model, j) == false)
            {
                return false;
            }
        }
        return true;
    }

    public void showSettingView()
    {
        dlman.PreferenceView preferednce_view = new PreferenceView(this);
        preferednce_view.ShowDialog();
        // The flag is set before Application.Exit so forceAppClose already reports true once the
        // message loop ends.
        if (preferednce_view.needRebootP())
        {
			MessageBox.Show("データの保存先を変更しました。\nOKボタンを押すとデイジーポッドが終了しますので、\nデイジーポッドを再度起動してください。終了します。", "デイジーポッド 4", MessageBoxButtons.OK, MessageBoxIcon.Information);
            force_app_close_p = true;
            Application.Exit();
        }
    }

    public void showCopyrightView()
    {
        CopyrightView copyright_view = new CopyrightView();
        copyright_view.ShowDialog();
    }

    public bool showChangeUserView()
    {
        bool ret;
        dlman.ChangeUserView changeuser_view = new ChangeUserView(this);
        // Returns true only when the user list loaded and the dialog reports a changed user; a
        // list failure shows a database error and returns false.
        if (changeuser_view.updateUserList() == true)
        {
            changeuser_view.ShowDialog();
            ret = changeuser_view.userChangedP();
        }
        else
        {
            MessageBox.Show("ユーザ一覧の取得に失敗しました。\nデータベースのエラーです。", "デイジーポッド 4", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            ret = false;
        }
        return ret;
    }
    
    unsafe public void changeUser(int local_user_id)
    {
        // Works on the model embedded inside the native app model, reached by its address.
        DlManModel_ChangeLocalUser(&(app_model->model),local_user_id);
    }

    /// <summary>
    /// プログレスバースレッドを開始します。
    /// </summary>
    public void startProgressThread()
    {
        // Does nothing when no worker was prepared or it was cleared; passing this lets the static
        // bridge cast the argument back to this instance.
        if (progress_thread != null)
        {
            progress_thread.Start(this);
        }
    }

    /// <summary>
    /// プログレスバースレッドを無効にします。
    /// </summary>
    public void clearProgressThread()
    {
        // After this, startProgressThread does nothing until another worker is stored.
        progress_thread = null;
    }

    /// <summary>
    /// プログレスバーのテストスレッドをセットします
    /// </summary>
    public void setTestProgressThread()
    {
        // Prepares the test worker without showing any dialog; it only runs through
        // startProgressThread.
        progress_thread = new Thread(new ParameterizedThreadStart(testProgressThreadBridge));
    }

    /// <summary>
    /// プログレスバーをテストで起動する
    /// </summary>
    public void testProgress()
    {
        // The worker reads progress_view, so the field is assigned before the modal dialog opens
        // and cleared after it closes.
        progress_thread = new Thread(new ParameterizedThreadStart(testProgressThreadBridge));
        ProgressView progress_view = new ProgressView(this, 100);
        this.progress_view = progress_view;
        progress_view.ShowDialog();
        this.progress_view = null;
    }

    public void showNewBookshelfView()
    {
        // Passes -1 instead of an existing bookshelf index and sets the create-bookshelf caption.
        dlman.StudentBookshelfSettingView new_book_setting_view = new dlman.StudentBookshelfSettingView(this, -1);
        new_book_setting_view.Text = "本だな作成";
        new_book_setting_view.ShowDialog();
    }

    public void showBookshelfSettingView(int bookshelf_index, bool real_p)
    {
        // Non-real bookshelves use the student settings view, real ones the general bookshelf
        // settings view, both given the same index.
        if (!real_p)
        {
            dlman.StudentBookshelfSettingView sbs_view = new dlman.StudentBookshelfSettingView(this, bookshelf_index);
            sbs_view.ShowDialog();
        }
        else
        {
            dlman.BookshelfSettingView bs_view = new dlman.BookshelfSettingView(this, bookshelf_index);
            bs_view.ShowDialog();
        }
    }

    public void updateMainViewBookshelfTabs()
    {
        // Set before Close so recreateMainViewP already reports true when the close is handled.
        this.recreate_main_view_p = true;
        main_view.Close();
    }

    public string getJrKyoukaName(string kyouka_name)
    {
        // jap and kana are parallel arrays: the name at position i maps to the reading at the same
        // position, so both must keep the same order and length. Matching is exact, and an unknown
        // name comes back unchanged. Example: 算数 at index 1 returns さんすう.
        string[] jap = {
            "国語", "算数", "理科", "社会", "生活", "図工", "家庭科",
            "道徳", "数学", "理科１分野（旧）", "理科２分野（旧）", "地理",
            "歴史", "公民", "英語", "保健体育", "国語☆",
            "音楽", "社会（旧）", "地理（旧）", "歴史（旧）", "サンプル"
        };

        string[] kana =  {
            "こくご", "さんすう", "りか", "しゃかい", "せいかつ",
            "ずこう", "かていか", "どうとく", "すうがく", "りか１ぶんや（きゅう）",
            "りか２ぶんや（きゅう）", "ちり", "れきし", "こうみん", "えいご",
            "ほけんたいいく", "こくご☆", "おんがく",
            "しゃかい（きゅう）", "ちり（きゅう）",
            "れきし（きゅう）", "サンプル"
        };

        for (var i = 0; i < jap.Length; i++)
        {
            if (jap[i].Equals(kyouka_name))
            {
                return kana[i];
            }
        }
        return kyouka_name;
    }

    public string getJrRubyName(string ruby_name)
    {
        int i;

        // Same parallel-array lookup as getJrKyoukaName: 総ルビ at index 1 returns ぜんぶ, and any other
        // text is returned as given.
        string[] jap =
		{
			"ルビあり", "総ルビ", "ルビなし"
		};

        string[] kana =
		{
			"あり", "ぜんぶ", "なし"
		};

        for (i = 0; i < jap.Length; i++)
        {
            if (jap[i].Equals(ruby_name))
            {
                return kana[i];
            }
        }
        return ruby_name;
    }

    /// <summary>
    /// Runs on the worker thread: steps 0 to 99 with a 100 ms pause each, about ten seconds in all,
    /// then reports completion.
    /// </summary>
    static private void testProgressThreadBridge(Object obj)
    {
        DlManApp self = (DlManApp)obj;
        for (int i = 0; i < 100; i++)
        {
            self.progress_view.setProgressStep(i);
            Thread.Sleep(100);
        }
        self.progress_view.progressFinished();
    }

    /// <summary>
    /// Instance form of the same 100-step loop.
    /// </summary>
    void testProgressThreadMethod()
    {
        for (int i = 0; i < 100; i++)
        {
            this.progress_view.setProgressStep(i);
            Thread.Sleep(100);
        }
        this.progress_view.progressFinished();
    }
}
