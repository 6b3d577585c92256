using System;
using System.Globalization;
using System.Reflection;
using Office = Microsoft.Office.Core;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace ObroVik.AddIns.Common.OL
{
	/// <summary>
	/// The host application, its version and its UI culture, set once by Initialize when the
	/// add-in starts and read through Application.
	/// </summary>
	public class adxOutlookUtils
	{
		public CultureInfo OutlookCulture;
		public CultureInfo EnglishCulture;

        // set the numeral equal to this value to receive user interface (UI) strings in English
        public static int ENGLISH_US_LCID = 1033;

		public static adxOutlookUtils Application = new adxOutlookUtils();

		public OutlookVersion appVersion = OutlookVersion.ol_2003;

		public Outlook._Application outlookApp = null;

		/// <summary>
		/// Returns the text after the first underscore of the enum name, so ol_2003 gives "2003"; a
		/// name with no underscore gives an empty string.
		/// </summary>
		private static string VersionName(OutlookVersion appVersion)
		{
			string version = string.Empty;
			string value = appVersion.ToString();
			int pos = value.IndexOf("_");
			if (pos >= 0)
			{
				version = value.Substring(pos + 1);
			}
			return version;
		}

		/// <summary>
		/// Reads the version and cultures of the host application. The profile the host runs
		/// under does not change them.
		/// </summary>
		public static void Initialize(Outlook._Application outlookApp, string profileName)
		{
			Application.Initialize(outlookApp);
		}

		private void Initialize(Outlook._Application OutlookApp)
		{
			this.outlookApp = OutlookApp;

			// get outlook's language in use
			OutlookCulture = new CultureInfo(OutlookApp.LanguageSettings.get_LanguageID(Office.MsoAppLanguageID.msoLanguageIDUI));
			
			// get generic English language to find out template names in English
			EnglishCulture = new CultureInfo(ENGLISH_US_LCID);

			// define application version
			string appVersion = Version;
			// Keeps only the major number, so "15.0.4569.1506" gives "15"; a version string with
			// no dot makes IndexOf return -1 and Substring throw.
			appVersion = appVersion.Substring(0, appVersion.IndexOf("."));

			this.appVersion = OutlookVersion.ol_2003;
			Type appVersionType = this.appVersion.GetType();
			// Enum.Parse accepts a plain number such as "15" even when no member has that value,
			// so the IsDefined check below is what falls back to ol_2003.
			this.appVersion = (OutlookVersion)Enum.Parse(appVersionType, appVersion);

			if (!Enum.IsDefined(appVersionType, this.appVersion))
			{
				this.appVersion = OutlookVersion.ol_2003;
			}
		}

		public string Version
		{
			get
			{
				// Read by late binding rather than through the interop property, and converted
				// with Convert.ToString, so a null result becomes an empty string.
				return Convert.ToString(outlookApp.GetType().InvokeMember
					("Version", BindingFlags.GetProperty, null, outlookApp, null));
			}
		}

		public string ProductName
		{
			get
			{
				return outlookApp.Name + " " +
					adxOutlookUtils.VersionName(appVersion);
			}
		}
	}
}
