using System.Windows.Forms;

using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.Templates
{
	/// <summary>
	/// Base of the add-in's dialogs. A form starts at the system DPI, which its Dpi auto-scaling
	/// is laid out for; when the window moves to a screen with another DPI, DPI and DPIFactor take
	/// the new value and OnDPIChanged lets the form rescale itself.
	/// </summary>
	public class CommonFormOutlook : Form
	{
		/// <summary>
		/// WM_DPICHANGED carries the new DPI in the low word of wParam.
		/// </summary>
		protected const int WM_DPICHANGED = 0x02E0;

		private int dpi = (int)DPIUtils.DPI;

		public int DPI
		{
			get { return this.dpi; }
		}

		/// <summary>
		/// The DPI relative to the 96 DPI the forms are designed at.
		/// </summary>
		public float DPIFactor
		{
			get { return this.dpi / 96f; }
		}

		/// <summary>
		/// Called after DPI and DPIFactor took the new value.
		/// </summary>
		protected virtual void OnDPIChanged(int dpi, float dpiFactor)
		{
		}

		/// <summary>
		/// Passes the DPI on to the form's controls (see the ResetDPI extension).
		/// </summary>
		public void ResetDPI(int dpi, float dpiFactor, bool recursive)
		{
			ObroVik.Extensions.Extensions.ResetDPI(this, dpi, dpiFactor, recursive);
		}

		/// <summary>
		/// Shows the form as a modal dialog, owned by the given window, or by the active window
		/// when there is none.
		/// </summary>
		public DialogResult ShowDialogEx(IWin32Window owner = null)
		{
			return owner == null ? this.ShowDialog() : this.ShowDialog(owner);
		}

		/// <summary>
		/// F1 asks for the form's help (HelpRequested), as the system's help message does.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.F1)
			{
				OnHelpRequested(new HelpEventArgs(Control.MousePosition));
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == WM_DPICHANGED && (m.WParam.ToInt32() & 0xFFFF) != this.dpi)
			{
				this.dpi = m.WParam.ToInt32() & 0xFFFF;
				OnDPIChanged(this.dpi, this.DPIFactor);
			}
			base.WndProc(ref m);
		}
	}
}
