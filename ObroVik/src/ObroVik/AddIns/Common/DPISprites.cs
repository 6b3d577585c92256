using System.Drawing;
using System.Drawing.Imaging;
using Images = global::AddIns.Templates.Images;

namespace ObroVik.AddIns.Common
{
	/// <summary>
	/// The library's own icons as sprites, and the skin drawn for each DPI tier.
	/// </summary>
	public static class DPISprites
	{
		/// <summary>
		/// The activation key shown while trial days are left.
		/// </summary>
		public static readonly DPISprite Key = new DPISprite(
			() => Images.btn_key_96,
			() => Images.btn_key_120,
			() => Images.btn_key_144,
			() => Images.btn_key_192);

		/// <summary>
		/// The activation key in red, shown when no trial days are left. It is the Key artwork with
		/// every visible pixel painted red.
		/// </summary>
		public static readonly DPISprite KeyRed = new DPISprite(
			() => paint(Images.btn_key_96, Color.Red),
			() => paint(Images.btn_key_120, Color.Red),
			() => paint(Images.btn_key_144, Color.Red),
			() => paint(Images.btn_key_192, Color.Red));

		/// <summary>
		/// The arrow of a drop-down button. The artwork has one size, used for every tier.
		/// </summary>
		public static readonly DPISprite DropArrow = new DPISprite(
			() => Images.dropdown_arrow,
			() => Images.dropdown_arrow,
			() => Images.dropdown_arrow,
			() => Images.dropdown_arrow);

		/// <summary>
		/// The skin made for the DPI tier of the given DPI, with the same tiers as DPISprite.
		/// </summary>
		public static string GetSkinName(int dpi)
		{
			if (dpi >= 192)
				return "Blue_192";
			if (dpi >= 144)
				return "Blue_144";
			if (dpi >= 120)
				return "Blue_120";
			return "Blue_buttons";
		}

		/// <summary>
		/// A copy of the image in one colour, keeping each pixel's transparency.
		/// </summary>
		private static Image paint(Image image, Color color)
		{
			Bitmap result = new Bitmap(image.Width, image.Height);
			using (Graphics graphics = Graphics.FromImage(result))
			using (ImageAttributes attributes = new ImageAttributes())
			{
				attributes.SetColorMatrix(new ColorMatrix(new float[][] {
					new float[] { 0, 0, 0, 0, 0 },
					new float[] { 0, 0, 0, 0, 0 },
					new float[] { 0, 0, 0, 0, 0 },
					new float[] { 0, 0, 0, 1, 0 },
					new float[] { color.R / 255f, color.G / 255f, color.B / 255f, 0, 1 } }));
				graphics.DrawImage(image, new Rectangle(Point.Empty, image.Size), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
			}
			return result;
		}
	}
}
