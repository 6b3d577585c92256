using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ObroVik.NativeMethods
{
	/// <summary>
	/// Window functions of the system: walking, focus, drawing and messages.
	/// </summary>
	public static class WinAPI
	{
		/// <summary>
		/// What RedrawWindow redraws.
		/// </summary>
		[Flags]
		public enum RedrawWindowFlags : uint
		{
			Invalidate = 0x0001,
			Erase = 0x0004,
			AllChildren = 0x0080,
			Frame = 0x0400
		}

		/// <summary>
		/// A window message registered by name, so every window that registers the same name gets
		/// the same number. Converts to int to compare with Message.Msg.
		/// </summary>
		public class CustomAPIMessage
		{
			private readonly uint message;

			public CustomAPIMessage(string name)
			{
				message = RegisterWindowMessage(name);
			}

			/// <summary>
			/// Puts the message in the queue of the window's thread and returns at once.
			/// </summary>
			public bool PostMessage(IntPtr hWnd, IntPtr wParam, IntPtr lParam)
			{
				return WinAPI.PostMessage(hWnd, message, wParam, lParam);
			}

			public static explicit operator int(CustomAPIMessage customMessage)
			{
				return (int)customMessage.message;
			}
		}

		[DllImport("user32.dll")]
		private static extern uint RegisterWindowMessage(string lpString);

		[DllImport("user32.dll")]
		private static extern bool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll")]
		public static extern IntPtr GetWindow(IntPtr hWnd, uint uCmd);

		[DllImport("user32.dll")]
		public static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

		[DllImport("user32.dll")]
		private static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

		[DllImport("user32.dll")]
		private static extern int GetWindowTextLength(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern IntPtr GetActiveWindow();

		[DllImport("user32.dll")]
		public static extern IntPtr SetFocus(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern bool IsWindowVisible(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern bool EnableWindow(IntPtr hWnd, bool bEnable);

		/// <summary>
		/// Stops drawing in the window until it is called again with IntPtr.Zero.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern bool LockWindowUpdate(IntPtr hWndLock);

		[DllImport("user32.dll")]
		public static extern bool RedrawWindow(IntPtr hWnd, IntPtr lprcUpdate, IntPtr hrgnUpdate, RedrawWindowFlags flags);

		/// <summary>
		/// The class name of the window, empty when there is none.
		/// </summary>
		public static string GetWindowClassName(IntPtr hWnd)
		{
			StringBuilder className = new StringBuilder(256);
			GetClassName(hWnd, className, className.Capacity);
			return className.ToString();
		}

		/// <summary>
		/// The title of the window, empty when it has none.
		/// </summary>
		public static string GetWindowCaption(IntPtr hWnd)
		{
			StringBuilder caption = new StringBuilder(GetWindowTextLength(hWnd) + 1);
			GetWindowText(hWnd, caption, caption.Capacity);
			return caption.ToString();
		}
	}
}
