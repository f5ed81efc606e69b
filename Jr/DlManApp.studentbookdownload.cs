/*
 * Refreshes the online book list on a worker thread, with up to three tries 100 ms apart and
 * result_p holding the last result.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using dlman;

public partial class DlManApp
{
	static private void getOnlineBookListThreadBridge(Object obj)
    {
		DlManApp self = (DlManApp)obj;
		self.getOnlineBookListThread();
	}

	unsafe private void getOnlineBookListThread()
    {
		const int N = 3;
        ProgressWorkerData* data = this.progress_data;

		for (int i = 0; i < N; i ++)
        {
            bool result = DlManModel_UpdateOnlineBookList(&(app_model->model), (DlManStatus*)data);
			data->result_p = result;
			if (result == true) {
				break;
			}
			Thread.Sleep(100);
		}
		
		// Runs whether or not the refresh succeeded, before the dialog is told the work has
		// finished.
		removeUnreferencedDownloadedBookInstances();	
		progress_view.progressFinished();
	}
}
