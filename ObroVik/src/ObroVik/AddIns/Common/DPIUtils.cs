using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace ObroVik.AddIns.Common
{
	/// <summary>
	/// The screen DPI and sizes scaled to it. Sizes are given for 96 DPI (100%).
	/// </summary>
	public static class DPIUtils
	{
		private static float dpi;

		/// <summary>
		/// The system DPI, read from the screen once.
		/// </summary>
		public static float DPI
		{
			get
			{
				if (dpi == 0f)
				{
					using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
					{
						dpi = graphics.DpiX;
					}
				}
				return dpi;
			}
		}

		/// <summary>
		/// A size given for 96 DPI, scaled to the given DPI and rounded. For example, 24 at 144 DPI
		/// gives 36.
		/// </summary>
		public static int GetDPISize(int size, int dpi)
		{
			return (int)Math.Round(size * dpi / 96f);
		}

		/// <summary>
		/// A size given for 96 DPI, scaled to the system DPI.
		/// </summary>
		public static int GetSizeFromDpiInt(int size)
		{
			return (int)Math.Round(size * DPI / 96f);
		}

		/// <summary>
		/// Scales a control laid out for the system DPI to the DPI it reports through its own DPI
		/// property (controls without one are at the system DPI, and nothing changes). With
		/// withSelf the control's own size is scaled too; otherwise only its children are, for a
		/// control whose size comes from docking.
		/// </summary>
		public static void RelocateDPIManually(Control control, bool withSelf)
		{
			PropertyInfo property = control.GetType().GetProperty("DPI", BindingFlags.Instance | BindingFlags.Public);
			float factor = property != null && property.PropertyType == typeof(int) ? (int)property.GetValue(control, null) / DPI : 1f;
			if (factor == 1f)
				return;
			SizeF scale = new SizeF(factor, factor);
			if (withSelf)
				control.Scale(scale);
			else
				foreach (Control child in control.Controls)
					child.Scale(scale);
		}
	}
}
