using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.AddIns.Templates.CustomControls
{
	/// <summary>
	/// A splitter drawn as a thin line across its middle, inside its left and right padding.
	/// </summary>
	public class CustomSplitter : Splitter
	{
		public CustomSplitter()
		{
			this.SetStyle(ControlStyles.ResizeRedraw, true);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int y = this.Height / 2;
			e.Graphics.DrawLine(SystemPens.ControlDark, this.Padding.Left, y, this.Width - this.Padding.Right - 1, y);
		}
	}
}
