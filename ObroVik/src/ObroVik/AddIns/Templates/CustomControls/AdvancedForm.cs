using System.Windows.Forms;

namespace ObroVik.AddIns.Templates.CustomControls
{
	/// <summary>
	/// A dialog with heavy content, told before a DPI change as well, so it can hide that content
	/// while it rescales and show it again in OnDPIChanged.
	/// </summary>
	public class AdvancedForm : CommonFormOutlook
	{
		/// <summary>
		/// Called before DPI takes the new value and before OnDPIChanged.
		/// </summary>
		protected virtual void OnBeforeDPIChanged()
		{
		}

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == WM_DPICHANGED && (m.WParam.ToInt32() & 0xFFFF) != this.DPI)
				OnBeforeDPIChanged();
			base.WndProc(ref m);
		}
	}
}
