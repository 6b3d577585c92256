using System;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.Common
{
	/// <summary>
	/// Global memory, the kind the clipboard and data objects exchange. A handle gives its bytes
	/// only between GlobalLock and GlobalUnlock.
	/// </summary>
	public static class Win32MemoryAPI
	{
		[DllImport("kernel32.dll")]
		public static extern IntPtr GlobalAlloc(uint uFlags, UIntPtr dwBytes);

		[DllImport("kernel32.dll")]
		public static extern System.IntPtr GlobalLock(System.IntPtr hMem);

		[DllImport("kernel32.dll")]
		public static extern bool GlobalUnlock(IntPtr hMem);

		[DllImport("kernel32.dll")]
		public static extern UIntPtr GlobalSize(IntPtr hMem);

		[DllImport("kernel32.dll")]
		public static extern System.IntPtr GlobalFree(System.IntPtr hMem);

		[DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory")]
		public static extern void CopyMemory(IntPtr dest, IntPtr src, uint count);
	}
}
