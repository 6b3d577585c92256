using System.Drawing;
using System.Windows.Forms;

using AdxTPOThread;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.Templates
{
	/// <summary>
	/// What the licence dialogs show, and the licence object they read and activate through. A
	/// missing licence object reads as not activated with no trial days left.
	/// </summary>
	public class RegistratorInfo
	{
		private TPOThreadClass licence;

		public RegistratorInfo(string productName, string productNameShort, string productVersion,
			string homePage, string buyPage, Icon icon, TPOThreadClass licence)
		{
			ProductName = productName;
			ProductNameShort = productNameShort;
			ProductVersion = productVersion;
			HomePage = homePage;
			BuyPage = buyPage;
			Icon = icon;
			this.licence = licence;
		}

		public string ProductName { get; private set; }

		public string ProductNameShort { get; private set; }

		public string ProductVersion { get; private set; }

		public string HomePage { get; private set; }

		public string BuyPage { get; private set; }

		public Icon Icon { get; private set; }

		public bool Activated
		{
			get { return licence != null && licence.Property4; }
		}

		public int TrialDays
		{
			get { return licence == null ? 0 : licence.Property7; }
		}

		/// <summary>
		/// Hands the activation code to the licence object. Succeeds only when the licence object
		/// takes the code and then reports the product activated; otherwise the user is told so.
		/// </summary>
		public bool Activate(IWin32Window owner, string code)
		{
			if (licence != null && licence.Method2(code) && licence.Property4)
				return true;

			Messages.ShowWarning(owner, Icon, Localization.ui.msgActivationFailed, ProductNameShort);
			return false;
		}
	}
}
