using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.AddIns.AdxControls
{
	/// <summary>
	/// A label that records which kind of text it shows.
	/// </summary>
	public class Label : System.Windows.Forms.Label
	{
		[DefaultValue(LabelType.Text)]
		public LabelType LabelType { get; set; }

		/// <summary>
		/// How AutoSize follows the text: GrowAndShrink fits the label to it, GrowOnly never makes
		/// the label smaller than it is.
		/// </summary>
		[DefaultValue(AutoSizeMode.GrowAndShrink)]
		public AutoSizeMode AutoSizeMode { get; set; } = AutoSizeMode.GrowAndShrink;

		public override Size GetPreferredSize(Size proposedSize)
		{
			Size size = base.GetPreferredSize(proposedSize);
			if (AutoSizeMode == AutoSizeMode.GrowOnly)
				size = new Size(Math.Max(size.Width, Width), Math.Max(size.Height, Height));
			return size;
		}
	}
}
