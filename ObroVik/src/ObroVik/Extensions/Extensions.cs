using System.Reflection;
using System.Windows.Forms;

namespace ObroVik.Extensions
{
	/// <summary>
	/// DPI helpers for forms and controls.
	/// </summary>
	public static class Extensions
	{
		/// <summary>
		/// Passes a new DPI to the child controls that have public DPI (int) and DPIFactor (float)
		/// properties, and with recursive to their children as well. DPIFactor is set first, so a
		/// DPI setter that rescales already sees the new factor.
		/// </summary>
		public static void ResetDPI(this Control control, int dpi, float dpiFactor, bool recursive)
		{
			foreach (Control child in control.Controls)
			{
				setProperty(child, "DPIFactor", dpiFactor);
				setProperty(child, "DPI", dpi);
				if (recursive)
					child.ResetDPI(dpi, dpiFactor, true);
			}
		}

		private static void setProperty(object target, string name, object value)
		{
			PropertyInfo property = target.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
			if (property != null && property.CanWrite && property.PropertyType == value.GetType())
				property.SetValue(target, value, null);
		}
	}
}
