using System.ComponentModel;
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
		/// Kept for the designer; with AutoSize the label fits its text.
		/// </summary>
		[DefaultValue(AutoSizeMode.GrowAndShrink)]
		public AutoSizeMode AutoSizeMode { get; set; } = AutoSizeMode.GrowAndShrink;
	}
}
