using System;
using System.Windows.Forms;

namespace ObroVik.AddIns.Common
{
	/// <summary>
	/// A window known only by its handle, for use as the owner of a dialog.
	/// </summary>
	public class Win32WindowAdapter : IWin32Window
	{
		public Win32WindowAdapter(IntPtr handle)
		{
			Handle = handle;
		}

		public IntPtr Handle { get; private set; }
	}
}
