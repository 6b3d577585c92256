using System.ComponentModel;

namespace ObroVik.AddIns.AdxControls
{
	/// <summary>
	/// A check box in the library's look.
	/// </summary>
	public class CheckBox : System.Windows.Forms.CheckBox
	{
		/// <summary>
		/// Kept for the designer; the library's look is the only one.
		/// </summary>
		[DefaultValue(true)]
		public bool UseDefaultStyle { get; set; } = true;
	}
}
