using System.Windows.Forms;
using ObroVik.AddIns.AdxControls;

namespace ObroVik.AddIns.Styles
{
	/// <summary>
	/// The library's shared look, one instance for all controls.
	/// </summary>
	public class StyleSet
	{
		public static readonly StyleSet Instance = new StyleSet();

		/// <summary>
		/// The default look of tab headers: 12 pixels of space on each side of the caption.
		/// </summary>
		public TabHeaderStyle TabHeader { get; private set; }

		private StyleSet()
		{
			TabHeader = new TabHeaderStyle();
			TabHeader.TextPaddings = new Padding(12, 0, 12, 0);
		}
	}
}
