/*
 * Network login runs on a worker thread behind a marquee progress dialog, with the static bridge
 * casting the thread argument back to DlManApp.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using dlman;




public partial class DlManApp
{
	private void networkLogin()
	{
		progress_thread = new Thread(new ParameterizedThreadStart(networkLoginThreadBridge));
		ProgressView progress_view = new ProgressView(this, 1);
		this.progress_view = progress_view;
		progress_view.setMarquee();
		progress_view.ShowDialog();
		this.progress_view = null;
	}
	
	static private void networkLoginThreadBridge(Object obj)
	{
		DlManApp self = (DlManApp)obj;
		self.networkLoginThread();
	}

    unsafe private void networkLoginThread()
    {
        NetworkLoginWorkerData* data = (NetworkLoginWorkerData*)this.progress_data;
        // Up to three attempts, 100 ms apart; result_p holds the last attempt's outcome, and
        // progressFinished is called whether or not login succeeded.
        for (int i = 0; i < 3; i++)
        {
            bool result = DlManModel_PerformLogin(&(app_model->model), data->user_id, data->password, (DlManStatus*)data);
            data->result_p = result;
            if (result == true)
            {
                break;
            }
            Thread.Sleep(100);
        }

		// 終了
		progress_view.progressFinished();
    }
}
