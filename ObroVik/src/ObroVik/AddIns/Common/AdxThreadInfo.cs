using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Globalization;

using AdxTPOThread;
using ObroVik.AddIns.Common.OL;

namespace ObroVik.AddIns.Common
{
	/// <summary>
	/// Owns the COM licence object; Dispose calls Method3 on it and then releases it, so each
	/// instance must be disposed exactly once.
	/// </summary>
	public class AdxThreadInfo : IDisposable
	{
		private TPOThreadClass appObject = null;
		private AdxThreadInfoProperties properties;

		internal TPOThreadClass AppObject
		{
			get {return appObject;}
		}

		/// <summary>
		/// The product values the licence object was opened with.
		/// </summary>
		public AdxThreadInfoProperties Properties
		{
			get {return properties;}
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
		public bool ActivatedVersion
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

		/// <summary>
		/// A working version is one the licence object knows as registered. Any other copy runs
		/// limited, whatever its trial days.
		/// </summary>
		public bool WorkingVersion
		{
			get
			{
				return RegisteredVersion;
			}
		}

		public int TrialDays
		{
			get
			{
				return appObject == null? 0: appObject.Property7;
			}
		}

		public AdxThreadInfo(AdxThreadInfoProperties properties)
		{
			this.properties = properties;
			try
			{
				appObject = (TPOThreadClass)Activator.CreateInstance(properties.InterfaceType);
			}
			catch
			{
				MessageBox.Show(ObroVik.AddIns.Templates.Localization.ui.msgLicenceError, properties.ProductName, 
					MessageBoxButtons.OK, MessageBoxIcon.Error);

				appObject = null;
			}

			// Method1 runs only when creation succeeded; on failure the user has already seen the
			// error box and the object stays null.
			if (appObject != null)
				appObject.Method1("ObroVik\\" + properties.ProductName, properties.ProductKeyPrefix);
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

		/// <summary>
		/// The support mail marks the version of a copy that is not activated as a trial.
		/// </summary>
		private static string regSuffix(bool registeredVersion)
		{
			return registeredVersion ? string.Empty : ObroVik.AddIns.Templates.Localization.ui.textTrialSuffix;
		}

        internal string GenerateSupportMail()
        {
            string supportMail = string.Empty;
            string addinVersion = properties.ProductVersion;
            bool registeredVersion = this.ActivatedVersion;
            adxOutlookUtils host = adxOutlookUtils.Application;
            // Subject and body are escaped separately so that spaces and the newline survive
            // inside the mailto link; only the text inside each part is escaped, not the query
            // separators.
            supportMail = string.Format("mailto:{0}?subject={1}&body={2}",
                ObroVik.AddIns.olTemplatePhrases.Localization.strings.SupportMailAddress,
                Uri.EscapeUriString(string.Format("{0} version {1}/{2}", properties.ProductName,
                    addinVersion + regSuffix(registeredVersion),
                    host.Version)),
                Uri.EscapeUriString(
                    string.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}",
                    properties.ProductName,
                    addinVersion + regSuffix(registeredVersion),
                    host.ProductName, IntPtr.Size == 8 ? " 64-bit" : string.Empty,
                    host.Version, string.Empty,
                    host.outlookApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDInstall) != host.outlookApp.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI) ? "MUI Pack " : string.Empty,
                    host.OutlookCulture.EnglishName, Environment.OSVersion.VersionString, CultureInfo.CurrentCulture.EnglishName)));

            return supportMail;
        }

		/// <summary>
		/// Asks the system to open the support mail in the user's mail program.
		/// </summary>
		public void OpenSupportEmail()
		{
			Process.Start(GenerateSupportMail());
		}

		/// <summary>
		/// Inside a modal window the mail could not take the focus, so that window is closed with
		/// Ignore and the code that showed it opens the support mail; elsewhere it opens at once.
		/// </summary>
		public void OpenSupportEmail(Control owner)
		{
			Form form = owner.FindForm();
			if (form != null && form.Modal)
				form.DialogResult = DialogResult.Ignore;
			else
				OpenSupportEmail();
		}

		private ObroVik.AddIns.Templates.RegistratorInfo createRegistratorInfo()
		{
			return new ObroVik.AddIns.Templates.RegistratorInfo(
				properties.ProductName, properties.ProductNameShort, properties.ProductVersion,
				properties.ProductHomePage, properties.ProductBuyPage, properties.ProductIcon,
				appObject);
		}

		/// <summary>
		/// The About dialog returns Ignore when the user asked for support; the caller then opens the
		/// support mail. Activation from it goes to the licence object, so callers read the licence
		/// state again after it closes.
		/// </summary>
		public DialogResult ShowAboutForm(bool showInTaskbar)
		{
			return ShowAboutForm(showInTaskbar, false);
		}

		public DialogResult ShowAboutForm(bool showInTaskbar, bool topMost)
		{
			ObroVik.AddIns.Templates.RegistratorInfo ri = createRegistratorInfo();

			ObroVik.AddIns.Templates.aboutForm f = new ObroVik.AddIns.Templates.aboutForm(ri);
			f.ShowInTaskbar = showInTaskbar;
			f.TopMost = topMost;

			DialogResult res = f.ShowDialog();

			if (f != null)
			{
				f.Dispose();
				f = null;
			}
		
			return res;
		}

		/// <summary>
		/// The trial dialog comes up without an owner window, so by default it has its own taskbar
		/// button.
		/// </summary>
		public DialogResult ShowTrialForm()
		{
			return ShowTrialForm(true);
		}

		/// <summary>
		/// Returns OK only when the licence object reports the product activated after the dialog.
		/// </summary>
		public DialogResult ShowTrialForm(bool showInTaskbar)
		{
			ObroVik.AddIns.Templates.RegistratorInfo ri = createRegistratorInfo();

			ObroVik.AddIns.Templates.trialForm f = new ObroVik.AddIns.Templates.trialForm(ri);
			f.ShowInTaskbar = showInTaskbar;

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
