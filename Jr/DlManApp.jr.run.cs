/*
 * Junior-edition startup steps: making sure a data store folder is set, checking that database and
 * folder paths, sample books, the store folder and the data file set are present, and showing the
 * bookshelf selection and bookshelf views.
 */
using System.Windows.Forms;
using dlman;
using Jr;



public partial class DlManApp
{
	// Jr
    unsafe private bool runCheckDataFolder()
    {
        // Returns true at once when a store folder is already set. Otherwise it loops until the
        // selection dialog is cancelled, which returns false. Choosing a new folder returns true.
        // Choosing an existing folder returns true only if the model then reports a store path. A
        // rejected path shows ERROR 010, and a cancelled browse dialog just shows the selection
        // again.
        bool ret = true;
        if (!DlManAppModel_HasDataStoreFolderPath(app_model))
        {
			ret = false;
			dlman.SelectInitializationView selection_view = new SelectInitializationView();
			DialogResult result = selection_view.ShowDialog();
			while (result != DialogResult.Cancel)
			{
				if (selection_view.newFolderSelectedP())
				{
					// 新しいデータストアを作成する
					// デフォルトの場所にストアを作成
					ret = true;
					break;
				}

				// 存在しているデータストアを選択する
				FolderBrowserDialog browseDialog = new FolderBrowserDialog();
				browseDialog.ShowNewFolderButton = false;
				if (browseDialog.ShowDialog() == DialogResult.OK)
				{							
					string dir = browseDialog.SelectedPath;
					
					DlManAppModel_SetDataStoreFolder(app_model, dir);
					
					if (DlManAppModel_HasDataStoreFolderPath(app_model))
					{
						DlManAppModel_UpdateModelByStoreFolder(app_model);
						ret = true;
						break;
					}

					// エラーダイアログを表示し、再度データストアを選択してもらう
					string message = string.Format(
						"ERROR 010\n" +
						"データフォルダ{0}は\n" +
						"既存のデータフォルダではありません。\n", dir);
					MessageBox.Show(message, "デイジーポッド 4", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
				selection_view = new SelectInitializationView();
				result = selection_view.ShowDialog();
			}
		}

    	return ret;
	}

    unsafe private bool checkJrEnvironment()
    {
    	bool ret = false;
    	
        // Checked in order and stopped at the first failure, so the data file set is looked up
        // only when paths and sample data are present.
        if (DlManAppModel_HasDbAndDirPath(app_model)
                && DlManAppModel_HasSampleBookData(app_model)
                && DlManAppModel_HasDataStoreFolderPath(app_model)
                && DlManModel_DoesDataFileSetExist(&(app_model->model)))
        {
        	ret = true;
        }
    	return ret;
    }

    /// <summary>
    /// Writes -1 before the dialog, so a cancel leaves -1 and leaves real_p untouched; on OK both
    /// receive the dialog's choices.
    /// </summary>
    unsafe private bool showJrSelectBookshelfView(int *bookshelf_index, bool *real_p)
    {
    	*bookshelf_index = -1;
		JrSelectionView jsv = new JrSelectionView(this);
        DialogResult dr = jsv.ShowDialog();
        if (dr == DialogResult.OK)
        {
    		*bookshelf_index = jsv.selectedBookshelfIndex();
    		*real_p = jsv.selectedRealP();
    		return true;
        }
		return false;
    }

    private void showJrBookshelfView(int bookshelf_index, bool real_p)
    {
        JrBookshelfView jbv = new JrBookshelfView(this, bookshelf_index, real_p);
        DialogResult dr = jbv.ShowDialog();
    }
}
