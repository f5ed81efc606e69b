/*
 * Runs the administrator setup flow: after checking that the native app model is initialized, it
 * shows a setup dialog in a loop and, by the pressed button, removes all shares, retries setup, or
 * finishes start-up, stopping once an action succeeds.
 */
using System;
using System.Runtime.InteropServices;
using FileACL;

public partial class DlManApp : IDisposable
{
    unsafe void releaseModel()
    {
        DlManAppModel_Delete();
    }


    public unsafe void runAdmin()
    {
        // Without an initialized model nothing below can run, so the user sees an error and setup
        // stops.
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
            // Blocks until the dialog closes, so the pressed button can be read next.
            System.Windows.Forms.Application.Run(view);
            int retval = view.getPushedButton();

            switch (retval)
            {
                case 2: // 共有解除
                    // A failed unshare reopens the dialog; success shows a notice and ends the
                    // loop.
                    retry_p = !CCC.dlmgr_global_unshare_all(this.app_model);
                    if (!retry_p)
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
                // Other values keep retry_p from the previous pass.
                default:
                    break;
            }
            if (!retry_p)
                break;
        }
    }

    /// <summary>
    /// Marshals the result as a one-byte bool across interop.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe bool removeAdminSetting()
    {
        return CCC.dlmgr_global_unshare_all(this.app_model);
    }
}
