using System;
using System.Collections.Generic;
using System.Drawing;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.Styles
{
	/// <summary>
	/// Fonts scaled for a DPI, made once per font and DPI and shared by every caller, so repeated
	/// DPI changes do not create new fonts.
	/// </summary>
	public static class CachedFonts
	{
		private static readonly Dictionary<Tuple<Font, int>, Font> fonts = new Dictionary<Tuple<Font, int>, Font>();

		/// <summary>
		/// The font as it should look at the given DPI. A font's point size already fits the
		/// system DPI, so it is scaled by the ratio of the given DPI to the system DPI; at the
		/// system DPI the font itself is returned.
		/// </summary>
		public static Font GetFont(Font font, int dpi)
		{
			float factor = dpi / DPIUtils.DPI;
			if (factor == 1f)
				return font;
			Tuple<Font, int> key = Tuple.Create(font, dpi);
			lock (fonts)
			{
				Font scaled;
				if (!fonts.TryGetValue(key, out scaled))
				{
					scaled = new Font(font.FontFamily, font.Size * factor, font.Style, font.Unit, font.GdiCharSet);
					fonts.Add(key, scaled);
				}
				return scaled;
			}
		}
	}
}
