using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ObroVik.AddIns.Common
{
	/// <summary>
	/// The system clipboard functions. Data is read and written only between OpenClipboard and
	/// CloseClipboard; the data handles are global memory (Win32MemoryAPI).
	/// </summary>
	public static class Win32ClipboardAPI
	{
		[DllImport("user32.dll")]
		public static extern bool OpenClipboard(IntPtr hWndNewOwner);

		[DllImport("user32.dll")]
		public static extern bool CloseClipboard();

		[DllImport("user32.dll")]
		public static extern bool EmptyClipboard();

		[DllImport("user32.dll")]
		public static extern uint EnumClipboardFormats(uint format);

		[DllImport("user32.dll")]
		public static extern IntPtr GetClipboardData(uint uFormat);

		/// <summary>
		/// Once accepted, the memory belongs to the clipboard and must not be freed.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern IntPtr SetClipboardData(uint uFormat, IntPtr hMem);

		[DllImport("user32.dll")]
		public static extern uint RegisterClipboardFormat(string lpszFormat);

		[DllImport("user32.dll")]
		public static extern int GetClipboardFormatName(uint format, [Out] StringBuilder lpszFormatName, int cchMaxCount);

		[DllImport("user32.dll")]
		public static extern IntPtr GetOpenClipboardWindow();

		[DllImport("user32.dll")]
		public static extern IntPtr GetClipboardOwner();

		[DllImport("user32.dll")]
		public static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);
	}
}
