/*
 * Thread entry points for portable data import and export, each casting its argument back to
 * DlManApp, plus importSbdd, which prepares the import worker and keeps a progress view set up for
 * portable data import open until it closes.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using dlman;



public partial class DlManApp
{
	static private void importSbddThreadBridge(Object obj)
    {
		DlManApp impl = (DlManApp)obj;
		impl.importSbddThread();
	}


	private void importSbdd()
    {
		this.progress_thread = new Thread(new ParameterizedThreadStart(importSbddThreadBridge));
		this.progress_view = new ProgressView(this, 1);
		progress_view.setupForPortableDataImport();
		progress_view.ShowDialog();
		this.progress_view = null;
	}
	
	static private void importPortableDataTitleThreadBridge(Object obj)
	{
		DlManApp self = (DlManApp)obj;
		self.importPortableDataTitleThread();
	}
	
	static private void exportPortableDataThreadBridge(Object obj)
	{
		DlManApp self = (DlManApp)obj;
		self.exportPortableDataThread();
	}
}
