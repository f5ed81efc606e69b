/*
 * Opens a file in a packaged Windows app through the COM Application Activation Manager, and
 * checks the running Windows version. The private COM class and interface declare the native
 * activation methods; openFile creates the COM object and calls only ActivateApplication, passing
 * the file path as the argument string.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace epub
{
	public class ExecuteOpenEdge
    {
        /// <summary>
        /// OpenFileAtEdge
        /// </summary>
        public static uint openFile(string file_path)
        {
            // Stays 0 when activation throws a COMException, so callers can read 0 as "no process
            // started".
            uint pid_result = 0;
            try {
                ApplicationActivationManager aam = new ApplicationActivationManager();
                aam.ActivateApplication("Microsoft.MicrosoftEdge_8wekyb3d8bbwe!MicrosoftEdge", file_path, ACTIVATEOPTIONS.AO_NONE, out pid_result);
            } catch (COMException ) {
                
            }
            return pid_result;
        }

		public static bool isEpubSupportEdge()
		{
			// epub文件支持Edge阅读：windows10操作系统：“API版本 >= 14971”
			string path = Path.Combine(Environment.SystemDirectory, "kernel32.dll");
			// Reads the version resource of kernel32.dll in the system directory; for example,
			// major 10 with build 15063 returns true, while build 14393 returns false.
			FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(path);
			return fvi.ProductMajorPart == 10 && fvi.FileBuildPart>=14971;
		}
		/// <summary>
		/// Bit flags that can be combined with OR; openFile passes only AO_NONE.
		/// </summary>
		enum ACTIVATEOPTIONS : uint
		{
			AO_NONE = 0,
			AO_DESIGNMODE = 0x1,
			AO_NOERRORUI = 0x2,
			AO_NOSPLASHSCREEN = 0x4,
		}

		/// <summary>
		/// Creating this class with new instantiates the COM object by this CLSID; its extern
		/// methods are routed to the interface below.
		/// </summary>
		[ComImport, Guid("45BA127D-10A8-46EA-8AB7-56EA9078943C")]//Application Activation Manager
		private class ApplicationActivationManager : IApplicationActivationManager
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			public extern IntPtr ActivateApplication(
				[In] String appUserModelId,
				[In] String arguments,
				[In] ACTIVATEOPTIONS options,
				out uint processId);

			[MethodImpl(MethodImplOptions.InternalCall)]
			public extern IntPtr ActivateForFile(
				[In] String appUserModelId,
				[In] IntPtr /*IShellItemArray* */ itemArray,
				[In] String verb,
				out uint processId);

			[MethodImpl(MethodImplOptions.InternalCall)]
			public extern IntPtr ActivateForProtocol(
				[In] String appUserModelId,
				[In] IntPtr /* IShellItemArray* */itemArray,
				out uint processId);
		}

		/// <summary>
		/// IUnknown-based, so calls bind by method order: the three methods must stay in this
		/// order.
		/// </summary>
		[ComImport]
		[Guid("2e941141-7f97-4756-ba1d-9decde894a3d")]
		[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		private interface IApplicationActivationManager
		{
			IntPtr ActivateApplication(
					[In] String appUserModelId,
					[In] String arguments,
					[In] ACTIVATEOPTIONS options,
					out uint processId);

			IntPtr ActivateForFile(
				[In] String appUserModelId,
				[In] IntPtr /*IShellItemArray* */ itemArray,
				[In] String verb,
				out uint processId);

			IntPtr ActivateForProtocol(
				[In] String appUserModelId,
				[In] IntPtr /* IShellItemArray* */itemArray,
				out uint processId);
		}
	}
}
