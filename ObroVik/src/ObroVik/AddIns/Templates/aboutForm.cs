using System.Windows.Forms;

namespace ObroVik.AddIns.Templates
{
	/// <summary>
	/// The About dialog: the product's name and version, its home page, and the activation while
	/// the product is not activated. Support closes it with Ignore, Close with Cancel, and a taken
	/// activation code with OK.
	/// </summary>
	public class aboutForm : RegistratorForm
	{
		public aboutForm(RegistratorInfo info)
			: base(info)
		{
			this.Name = "aboutForm";
			this.Text = string.Format(Localization.ui.captionAbout, info.ProductNameShort);
			AddText(info.ProductName);
			AddText(string.Format(Localization.ui.textVersion, info.ProductVersion));
			AddLink(Localization.ui.linkHomePage, info.HomePage);
			if (!info.Activated)
				AddActivation();
			AddButton("buttonClose", Localization.ui.textClose, DialogResult.Cancel);
			AddButton("buttonSupport", Localization.ui.textSupport, DialogResult.Ignore);
		}
	}
}
