/*
 * Thread entry point that casts its argument back to DlManApp and runs the download-and-unzip
 * worker.
 */
using System;
using System.Windows.Forms;
using dlman;




public partial class DlManApp
{
    unsafe static private void downloadZipAndUnzipThreadBridge(Object obj)
    {
        DlManApp self = (DlManApp)obj;
        self.downloadZipAndUnzipThread();
    }
}
