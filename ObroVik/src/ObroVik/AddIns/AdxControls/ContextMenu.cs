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
	/// A pop-up menu in the host's font, scaled for its DPI. Setting DPI passes it on to the menu's
	/// items, so their sprites show the image for that DPI.
	/// </summary>
	public class ContextMenu : ContextMenuStrip
	{
		private int dpi = -1;

		public ContextMenu()
		{
			applyDPI();
		}

		/// <summary>
		/// Kept for the designer; the library's look is the only one.
		/// </summary>
		[DefaultValue(true)]
		public bool UseDefaultStyle { get; set; } = true;

		/// <summary>
		/// The DPI the menu draws for; until set, the system DPI.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int DPI
		{
			get { return dpi == -1 ? Convert.ToInt32(DPIUtils.DPI) : dpi; }
			set
			{
				if (dpi == value)
					return;
				dpi = value;
				applyDPI();
			}
		}

		private void applyDPI()
		{
			Font = CachedFonts.GetFont(adxSkinOL.DefaultFont, DPI);
			int imageSize = DPIUtils.GetDPISize(16, DPI);
			ImageScalingSize = new Size(imageSize, imageSize);
			ContextMenuItem.SetDPI(Items, DPI);
		}
	}

	/// <summary>
	/// A menu command whose icon is the ImageSprite image for the item's DPI.
	/// </summary>
	public class ContextMenuItem : ToolStripMenuItem
	{
		private DPISprite imageSprite;
		private int dpi = -1;

		/// <summary>
		/// Kept for the designer; the library's look is the only one.
		/// </summary>
		[DefaultValue(true)]
		public bool UseDefaultStyle { get; set; } = true;

		[DefaultValue(null)]
		public DPISprite ImageSprite
		{
			get { return imageSprite; }
			set
			{
				imageSprite = value;
				applySprite();
			}
		}

		/// <summary>
		/// The DPI the item's icon is chosen for; until set, the system DPI. It is passed on to the
		/// items of its submenu.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int DPI
		{
			get { return dpi == -1 ? Convert.ToInt32(DPIUtils.DPI) : dpi; }
			set
			{
				if (dpi == value)
					return;
				dpi = value;
				applySprite();
				SetDPI(DropDownItems, value);
			}
		}

		private void applySprite()
		{
			if (imageSprite != null)
				Image = imageSprite.GetImage(DPI);
		}

		internal static void SetDPI(ToolStripItemCollection items, int dpi)
		{
			foreach (ToolStripItem item in items)
			{
				ContextMenuItem menuItem = item as ContextMenuItem;
				if (menuItem != null)
					menuItem.DPI = dpi;
			}
		}
	}

	/// <summary>
	/// A line between groups of menu commands.
	/// </summary>
	public class ContextMenuSeparator : ToolStripSeparator
	{
		/// <summary>
		/// Kept for the designer; the library's look is the only one.
		/// </summary>
		[DefaultValue(true)]
		public bool UseDefaultStyle { get; set; } = true;
	}
}
