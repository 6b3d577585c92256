using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Reflection;

using AdxTPOThread;

namespace olTemplatePhrases
{
	/// <summary>
	/// Owns the COM licence object; Dispose calls Method3 on it and then releases it, so each
	/// instance must be disposed exactly once.
	/// </summary>
	class AdxThreadInfo : IDisposable
	{
		private TPOThreadClass appObject = null;

		internal TPOThreadClass AppObject
		{
			get {return appObject;}
		}

		/// <summary>
		/// Unlike the flags above, these late-bound reads and LoadStr do not check for a null
		/// object and fail if construction failed.
		/// </summary>
		internal string InfRec
		{
			get
			{
				return (string)appObject.GetType().InvokeMember(
					"Property5", System.Reflection.BindingFlags.GetProperty, 
					null, appObject, null);
			}
		}

		internal string DataPtr
		{
			get
			{
                return (string)appObject.GetType().InvokeMember(
                    "Property6", System.Reflection.BindingFlags.GetProperty,
                    null, appObject, null);
			}
		}

		/// <summary>
		/// These flags and the trial day count read as false or zero when the COM object could not
		/// be created, so callers need no null check.
		/// </summary>
		internal bool ActivatedVersion
		{
			get
			{
				return appObject == null? false: appObject.Property4;
			}
		}

		internal bool RegisteredVersion
		{
			get
			{
				return appObject == null? false: appObject.Property3;
			}
		}

		internal int TrialDays
		{
			get
			{
				return appObject == null? 0: appObject.Property7;
			}
		}

		internal AdxThreadInfo()
		{
			try
			{
				appObject = new TPOThreadClass();
			}
			catch
			{
				MessageBox.Show(Consts.msgAdxThreadError, Consts.AssemblyTitle, 
					MessageBoxButtons.OK, MessageBoxIcon.Error);

				appObject = null;
			}

			// Method1 runs only when creation succeeded; on failure the user has already seen the
			// error box and the object stays null.
			if (appObject != null)
				appObject.Method1("ObroVik\\" + Consts.AssemblyTitle, Consts.AddinKey);
		}

		internal string LoadStr(string i)
		{
			object s;
			appObject.Method5(i, out s);
			return Convert.ToString(s);
		}

		void IDisposable.Dispose()
		{
			if (appObject != null)
			{
				appObject.Method3();
				Marshal.ReleaseComObject(appObject);
			}
		}

        internal string GenerateSupportMail()
        {
            string supportMail = string.Empty;
            Assembly addinAssembly = Assembly.GetExecutingAssembly();
            string addinVersion = addinAssembly.GetName().Version.ToString();
            bool registeredVersion = this.ActivatedVersion;
            // Subject and body are escaped separately so that spaces and the newline survive
            // inside the mailto link; only the text inside each part is escaped, not the query
            // separators.
            supportMail = string.Format("mailto:{0}?subject={1}&body={2}",
                Consts.SupportMail,
                Uri.EscapeUriString(string.Format("{0} version {1}/{2}", Consts.AssemblyTitle,
                    addinVersion + Consts.RegSuffixes[registeredVersion],
                    OutlookUtils.Instance.Version)),
                Uri.EscapeUriString(
                    string.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}",
                    Consts.AssemblyTitle,
                    addinVersion + Consts.RegSuffixes[registeredVersion],
                    OutlookUtils.Instance.ProductName, IntPtr.Size == 8 ? " 64-bit" : string.Empty,
                    OutlookUtils.Instance.Version, string.Empty,
                    OutlookUtils.Instance.OutlookApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDInstall) != OutlookUtils.Instance.OutlookApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI) ? "MUI Pack " : string.Empty,
                    OutlookUtils.Instance.OutlookCulture.EnglishName, Environment.OSVersion.VersionString, new CultureInfo(adxWindows.GetUserDefaultLCID()).EnglishName)));

            return supportMail;
        }

        private bool supportButtonClicked = false;

		internal DialogResult ShowAboutForm()
		{

			ObroVik.AddIns.Templates.RegistratorInfo ri = new ObroVik.AddIns.Templates.RegistratorInfo(
                Consts.AssemblyTitle + (Consts.ShortText.Length > 0 ? (" (" + Consts.ShortText + ")") : ""),
                GenerateSupportMail(),
				Consts.WebSiteUrl, Consts.PurchaseUrl,
				Utils.GetAppVersion(), Consts.HelpFilename, 
				(AdxTPOThread.TPOThreadClass)appObject, null);

			ObroVik.AddIns.Templates.aboutForm f = new ObroVik.AddIns.Templates.aboutForm(ri);

            // Reset before every showing so a click from an earlier dialog is not reported again.
            supportButtonClicked = false;
			f.btnSupport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(AboutDialogButtonSupport_ItemClick);

			DialogResult res = f.ShowDialog();

			if (f != null)
			{
				f.Dispose();
				f = null;
			}

			// A support click is reported as Ignore, overriding the dialog's own result, so the
			// caller can tell it apart from a normal close.
			if (supportButtonClicked)
			{
				return DialogResult.Ignore;
			}
			else
			{
				return res;
			}
		}

        private void AboutDialogButtonSupport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            supportButtonClicked = true;
        }

		/// <summary>
		/// This overload does not track the support button, does not append ShortText to the title,
		/// and never uses centerInControl.
		/// </summary>
		internal DialogResult ShowAboutForm(Control centerInControl)
		{
			ObroVik.AddIns.Templates.RegistratorInfo ri = new ObroVik.AddIns.Templates.RegistratorInfo(
				Consts.AssemblyTitle, GenerateSupportMail(),
				Consts.WebSiteUrl, Consts.PurchaseUrl,
				Utils.GetAppVersion(), Consts.HelpFilename, 
				(AdxTPOThread.TPOThreadClass)appObject, null);

			ObroVik.AddIns.Templates.aboutForm f = new ObroVik.AddIns.Templates.aboutForm(ri);

			DialogResult res = f.ShowDialog();

			if (f != null)
			{
				f.Dispose();
				f = null;
			}
		
			return res;
		}

		internal DialogResult ShowTrialForm()
		{
			ObroVik.AddIns.Templates.RegistratorInfo ri = new ObroVik.AddIns.Templates.RegistratorInfo(
				Consts.AssemblyTitle, GenerateSupportMail(),
				Consts.WebSiteUrl, Consts.PurchaseUrl,
				Consts.ProductUninstallCode, Consts.HelpFilename, 
				(AdxTPOThread.TPOThreadClass)appObject, null);

			ObroVik.AddIns.Templates.trialForm f = new ObroVik.AddIns.Templates.trialForm(ri);

			DialogResult res = f.ShowDialog();

			if (f != null)
			{
				f.Dispose();
				f = null;
			}
		
			return res;
		}

	}
}
