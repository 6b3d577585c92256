using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ObroVik.AddIns.Common
{
	/// <summary>
	/// Images and the skin for the system DPI.
	/// </summary>
	public static class DPIImages
	{
		/// <summary>
		/// The skin for the system DPI.
		/// </summary>
		public static string SkinName
		{
			get { return DPISprites.GetSkinName(Convert.ToInt32(DPIUtils.DPI)); }
		}

		/// <summary>
		/// Images in the host's style.
		/// </summary>
		public static class Outlook
		{
			private static readonly DPISprite check = new DPISprite(
				() => drawCheck(16),
				() => drawCheck(20),
				() => drawCheck(24),
				() => drawCheck(32));

			/// <summary>
			/// The check mark beside a chosen list entry.
			/// </summary>
			public static Image Check
			{
				get { return check.GetImage(Convert.ToInt32(DPIUtils.DPI)); }
			}

			private static Image drawCheck(int size)
			{
				Bitmap result = new Bitmap(size, size);
				using (Graphics graphics = Graphics.FromImage(result))
				using (Pen pen = new Pen(Color.FromArgb(38, 38, 38), size / 8f))
				{
					graphics.SmoothingMode = SmoothingMode.AntiAlias;
					graphics.DrawLines(pen, new PointF[] {
						new PointF(size * 0.2f, size * 0.5f),
						new PointF(size * 0.42f, size * 0.72f),
						new PointF(size * 0.8f, size * 0.28f) });
				}
				return result;
			}
		}
	}
}
