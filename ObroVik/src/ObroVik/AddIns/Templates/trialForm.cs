using System.Windows.Forms;

namespace ObroVik.AddIns.Templates
{
	/// <summary>
	/// The trial dialog: the trial days left, a link to buy the product and the activation of a
	/// bought copy. It closes with OK only after the licence object reports the product activated;
	/// Close gives Cancel.
	/// </summary>
	public class trialForm : RegistratorForm
	{
		public trialForm(RegistratorInfo info)
			: base(info)
		{
			this.Name = "trialForm";
			this.Text = info.ProductNameShort;
			AddText(info.ProductName);
			AddText(info.TrialDays > 0 ? string.Format(Localization.ui.textTrialDaysLeft, info.TrialDays) : Localization.ui.textTrialExpired);
			AddLink(Localization.ui.linkBuy, info.BuyPage);
			AddActivation();
			AddButton("buttonClose", Localization.ui.textClose, DialogResult.Cancel);
		}
	}
}
