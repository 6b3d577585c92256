using System.Drawing;

namespace ObroVik.AddIns.Common.OL
{
	/// <summary>
	/// Fonts and list colours that match the host's look. The default font and the focused row
	/// colour are the add-in's Styles values.
	/// </summary>
	public static class adxSkinOL
	{
		public static Font DefaultFont
		{
			get { return global::olTemplatePhrases.Styles.defaultFont; }
		}

		public static readonly Font DefaultBoldFont = new Font(global::olTemplatePhrases.Styles.defaultFont, FontStyle.Bold);

		/// <summary>
		/// The focused row while its list has the focus.
		/// </summary>
		public static Color RowFocusedSelectedColor
		{
			get { return global::olTemplatePhrases.Styles.TreeFocusedCellColor; }
		}

		/// <summary>
		/// The focused row while its list does not have the focus.
		/// </summary>
		public static readonly Color RowSelectedColor = Color.FromArgb(225, 225, 225);

		/// <summary>
		/// The row under the mouse, lighter than the focused row.
		/// </summary>
		public static readonly Color RowHoverColor = Color.FromArgb(229, 243, 251);
	}
}
