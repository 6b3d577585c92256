using System;

namespace ObroVik.AddIns.AdxControls
{
	/// <summary>
	/// One page of a TabControl; its Text is the caption of its header.
	/// </summary>
	public class TabPage : Panel
	{
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (Parent != null)
				Parent.Invalidate();
		}
	}
}
