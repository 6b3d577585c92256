namespace ObroVik.AddIns.AdxControls
{
	/// <summary>
	/// A plain list of text lines.
	/// </summary>
	public class SimpleListBox : System.Windows.Forms.ListBox
	{
	}
}
