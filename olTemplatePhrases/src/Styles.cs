/*
 * Static, mutable colours and the default font that the add-in's controls share, so changing a
 * field alters the look everywhere it is read afterwards.
 */
using System.Drawing;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Commands;

namespace olTemplatePhrases
{
	[System.Runtime.InteropServices.ComVisible(false)]
    public static class Styles
	{
		public static Color DefaultBackColor = Color.White;
		public static Color DefaultTextColor = Color.FromArgb(33, 33, 33);

		public static Color SearchPanelBorderColor = Color.FromArgb(204, 204, 204);
		public static Color PlaceholderTextColor = Color.FromArgb(189, 189, 189);

		public static Color TreeFocusedCellColor = Color.FromArgb(205, 230, 247);

		/// <summary>
		/// Created once, when the class is first used.
		/// </summary>
		public static Font defaultFont = new Font("Segoe UI", (float)(9.75), FontStyle.Regular);
	}
}
