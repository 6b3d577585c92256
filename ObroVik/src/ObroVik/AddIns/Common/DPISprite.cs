using System;
using System.Drawing;

namespace ObroVik.AddIns.Common
{
	/// <summary>
	/// One icon drawn in four sizes, for 100%, 125%, 150% and 200% scaling (96, 120, 144 and 192
	/// DPI). Each size is loaded on first use and kept, so repeated paints reuse one image.
	/// </summary>
	public class DPISprite
	{
		private readonly Func<Image>[] sources;
		private readonly Image[] images = new Image[4];

		public DPISprite(Func<Image> image96, Func<Image> image120, Func<Image> image144, Func<Image> image192)
		{
			sources = new Func<Image>[] { image96, image120, image144, image192 };
		}

		/// <summary>
		/// Returns the image for the given DPI. Tiers are tested from largest to smallest with
		/// ">=", so a DPI between two tiers takes the smaller tier's image: 168 DPI (175%) gets the
		/// 144 image, 240 DPI or more still gets the 192 image, and anything below 120 (including
		/// odd readings such as 110 or zero) gets the 96 image.
		/// </summary>
		public Image GetImage(int dpi)
		{
			int tier = dpi >= 192 ? 3 : dpi >= 144 ? 2 : dpi >= 120 ? 1 : 0;
			if (images[tier] == null)
				images[tier] = sources[tier]();
			return images[tier];
		}
	}
}
