namespace ObroVik.AddIns.AdxControls
{
	/// <summary>
	/// A progress bar in the library's look.
	/// </summary>
	public class ProgressBar : System.Windows.Forms.ProgressBar
	{
	}
}
