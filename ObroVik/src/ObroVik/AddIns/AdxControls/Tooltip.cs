using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.OL;
using ObroVik.AddIns.Styles;

namespace ObroVik.AddIns.AdxControls
{
	/// <summary>
	/// A tooltip drawn in the host's font, scaled for its DPI.
	/// </summary>
	public class Tooltip : ToolTip
	{
		private const TextFormatFlags textFlags = TextFormatFlags.Left | TextFormatFlags.NoPrefix;
		private int dpi = -1;
		private string shownText;

		public Tooltip()
		{
			OwnerDraw = true;
			Popup += onPopup;
			Draw += onDraw;
		}

		/// <summary>
		/// The DPI the tooltip draws for; until set, the system DPI.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int DPI
		{
			get { return dpi == -1 ? Convert.ToInt32(DPIUtils.DPI) : dpi; }
			set { dpi = value; }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public float DPIFactor { get; set; } = 1f;

		private Font font
		{
			get { return CachedFonts.GetFont(adxSkinOL.DefaultFont, DPI); }
		}

		/// <summary>
		/// Shows the text at the point, given in the window's client coordinates.
		/// </summary>
		public new void Show(string text, IWin32Window window, Point point)
		{
			shownText = text;
			base.Show(text, window, point);
		}

		public new void Hide(IWin32Window window)
		{
			shownText = null;
			base.Hide(window);
		}

		private void onPopup(object sender, PopupEventArgs e)
		{
			string text = shownText ?? GetToolTip(e.AssociatedControl);
			Size size = TextRenderer.MeasureText(text, font, Size.Empty, textFlags);
			int padding = DPIUtils.GetDPISize(4, DPI);
			e.ToolTipSize = new Size(size.Width + 2 * padding, size.Height + 2 * padding);
		}

		private void onDraw(object sender, DrawToolTipEventArgs e)
		{
			e.DrawBackground();
			e.DrawBorder();
			int padding = DPIUtils.GetDPISize(4, DPI);
			TextRenderer.DrawText(e.Graphics, e.ToolTipText, font, Rectangle.Inflate(e.Bounds, -padding, -padding), ForeColor, textFlags);
		}
	}
}
