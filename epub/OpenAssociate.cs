/*
 * Opens a file with its associated program, returning the started Process.
 */
using System.Diagnostics;

namespace epub
{
	public class OpenAssociate
	{
		public static Process openFile(string file_path)
		{
			return Process.Start(file_path);
		}
	}
}
