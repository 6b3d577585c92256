using System.Windows.Forms;

namespace ObroVik.AddIns.AdxControls
{
	/// <summary>
	/// Helpers shared by the library's controls.
	/// </summary>
	public static class Utils
	{
		private static readonly Tooltip tooltip = new Tooltip();

		/// <summary>
		/// Gives the control a tooltip: the caption, with the hint on the lines below it when
		/// there is one.
		/// </summary>
		public static void SetTooltip(Control control, string caption, string hint)
		{
			tooltip.SetToolTip(control, string.IsNullOrEmpty(hint) ? caption : caption + "\n" + hint);
		}
	}
}
