using System;
using System.Windows.Forms;

/// <summary>
/// デイジーポッド 4 (メインウィンドウ)
/// </summary>
internal static class DaisyPod4Program
{
    [STAThread]
    internal static int Main(string[] args)
    {
        Module1.InitializeLibrary();
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        new DlManApp().runMain();
        Module1.FinalizeLibrary();
        return 0;
    }
}
