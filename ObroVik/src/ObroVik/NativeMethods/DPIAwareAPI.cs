using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ObroVik.NativeMethods
{
	/// <summary>
	/// Showing a dialog under a chosen DPI awareness of the thread.
	/// </summary>
	public static class DPIAwareAPI
	{
		/// <summary>
		/// The system's DPI awareness contexts (their values are the system's pseudo handles).
		/// </summary>
		public enum DPIAwarenessContext
		{
			System = -2
		}

		[DllImport("user32.dll")]
		private static extern IntPtr SetThreadDpiAwarenessContext(IntPtr dpiContext);

		/// <summary>
		/// Shows the common dialog under the thread's own awareness.
		/// </summary>
		public static DialogResult ShowDialogEx(this CommonDialog dialog)
		{
			return dialog.ShowDialog();
		}

		/// <summary>
		/// Shows the common dialog with the thread switched to the given awareness, so the system
		/// scales the dialog, and switches the thread back when it closes.
		/// </summary>
		public static DialogResult ShowDialogEx(this CommonDialog dialog, DPIAwarenessContext context)
		{
			IntPtr previous = SetThreadDpiAwarenessContext(new IntPtr((int)context));
			try
			{
				return dialog.ShowDialog();
			}
			finally
			{
				if (previous != IntPtr.Zero)
					SetThreadDpiAwarenessContext(previous);
			}
		}
	}
}
