using System;
using System.Windows.Forms;

/// <summary>
/// デイジーポッド 4 管理者用設定
/// </summary>
internal static class AdminProgram
{
    [STAThread]
    internal static int Main(string[] args)
    {
        Module1.InitializeLibrary();
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        new DlManApp().runAdmin();
        Module1.FinalizeLibrary();
        return 0;
    }
}
