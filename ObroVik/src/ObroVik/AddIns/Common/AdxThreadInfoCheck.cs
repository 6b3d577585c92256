/*
 * Decides whether the product may run, given an AdxThreadInfo that reports its activation state
 * and the trial days left. An activated product always passes. An expired trial shows the trial
 * form, and only an OK result allows running. Otherwise running is allowed, but a reminder form
 * may appear, and a non-OK result on it withdraws permission. With isStartHost, or through
 * ExecuteNote, the reminder appears only on exact day counts and at most once per calendar day,
 * tracked by a ProductDateNote string under HKCU\Software\ plus the ProductProtKey. The
 * single-argument Execute overloads both end in the three-argument one with isStartHost false.
 */
using System;
using Microsoft.Win32;

namespace ObroVik.AddIns.Common
{
	#region AdxThreadInfoCheck

	/// <summary>
	/// Provides checking of current DateTime within the expire period.
	/// </summary>
	public class AdxThreadInfoCheck
	{
		#region fields
		private bool boIsCollection;
		/// <summary>
		/// Fewer trial days than this count are treated as an expired trial.
		/// </summary>
		private int TRIAL_MIN_DAYS_LEFT = 1;
		/// <summary>
		/// On the default path, a reminder form appears on every call once fewer than this many
		/// days remain.
		/// </summary>
		private int TRIAL_MIN_DAYS_NOTE = 5;
		/// <summary>
		/// Exact day counts on which the once-per-day reminder is offered; for example, TrialDays 5
		/// matches and 4 does not.
		/// </summary>
		private int[] TRIAL_DAYS_NOTE = { 10, 5, 2 };
		#endregion fields


		#region Constructors
		public AdxThreadInfoCheck(bool isCollection)
		{
			boIsCollection = isCollection;
		}
		#endregion Constructors

		/// <summary>
		/// Executes checking the date within the expire period.
		/// </summary>
		/// <param name="threadInfoProperties">Thread information properties</param>
		/// <returns>bool</returns>
		public bool Execute(AdxThreadInfoProperties threadInfoProperties)
		{
			bool isAllowExecute = false;
			// The AdxThreadInfo is created and disposed around this one check, so callers of this
			// overload keep no instance.
			using (AdxThreadInfo threadInfo = new AdxThreadInfo(threadInfoProperties))
			{
				isAllowExecute = Execute(threadInfo);
			}
			return isAllowExecute;
		}

		/// <summary>
		/// Executes checking the date within the expire period.
		/// </summary>
		/// <param name="threadInfo">The AdxThreadInfo instance</param>
		/// <returns>bool</returns>
		public bool Execute(AdxThreadInfo threadInfo)
		{
			bool isAllowExecute = false;
            bool isShowTrial;
            isAllowExecute = Execute(threadInfo, out isShowTrial);
            return isAllowExecute;
		}

        /// <summary>
        /// isShowTrial reports whether the trial form was displayed; isStartHost switches from the
        /// every-call reminder below TRIAL_MIN_DAYS_NOTE to the once-per-day reminder on exact
        /// days.
        /// </summary>
        public bool Execute(AdxThreadInfo threadInfo, out bool isShowTrial, bool isStartHost = false)
        {
            bool isAllowExecute = false;
            isShowTrial = false;

            if (threadInfo.ActivatedVersion)
                isAllowExecute = true;
            else if (threadInfo.TrialDays < TRIAL_MIN_DAYS_LEFT)
            {
                // For an expired trial, any result other than OK leaves isAllowExecute false.
                if (threadInfo.ShowTrialForm() == System.Windows.Forms.DialogResult.OK)
                    isAllowExecute = true;
                isShowTrial = true;
            }
            else
            {
                isAllowExecute = true;

                // Example: TrialDays 5 shows the form on the first call today and records today's
                // date, and a second call the same day shows nothing; TrialDays 3 never shows it
                // on this path.
                if (isStartHost)
                {
                    string productProtKey = threadInfo.Properties.ProductProtKey;
                    if (!isTrialDayNoteShown(productProtKey))
                    {
                        foreach (int dayNote in TRIAL_DAYS_NOTE)
                        {
                            if (threadInfo.TrialDays == dayNote)
                            {
                                // Running was already allowed here, so a non-OK result revokes it.
                                if (threadInfo.ShowTrialForm() != System.Windows.Forms.DialogResult.OK)
                                    isAllowExecute = false;

                                isShowTrial = true;

                                // The date is written whatever the form returned, so the reminder
                                // does not come back today.
                                setProductDateNote(productProtKey);
                                break;
                            }
                        }
                    }

                }
                else if (threadInfo.TrialDays < TRIAL_MIN_DAYS_NOTE)
                {
                    if (threadInfo.ShowTrialForm() != System.Windows.Forms.DialogResult.OK)
                        isAllowExecute = false;

                    isShowTrial = true;
                }
            }

            return isAllowExecute;
        }

        /// <summary>
        /// Same decisions as the isStartHost path of Execute, but it does not report whether the
        /// form was shown.
        /// </summary>
        public bool ExecuteNote(AdxThreadInfo threadInfo)
        {
            bool isAllowExecute = false;

            if (threadInfo.ActivatedVersion)
                isAllowExecute = true;
            else if (threadInfo.TrialDays < TRIAL_MIN_DAYS_LEFT)
            {
                if (threadInfo.ShowTrialForm(false) == System.Windows.Forms.DialogResult.OK)
                    isAllowExecute = true;
            }
            else
            {
                isAllowExecute = true;
                string productProtKey = threadInfo.Properties.ProductProtKey;
                if (!isTrialDayNoteShown(productProtKey))
                {
                    foreach (int dayNote in TRIAL_DAYS_NOTE)
                    {
                        if (threadInfo.TrialDays == dayNote)
                        {
                            if (threadInfo.ShowTrialForm() != System.Windows.Forms.DialogResult.OK)
                                isAllowExecute = false;

                            setProductDateNote(productProtKey);
                            break;
                        }
                    }
                }
            }

            return isAllowExecute;
        }

        private bool isTrialDayNoteShown(string productProtKey)
        {
            bool isTrialDayNoteDay = false;
            string productDateNote = string.Empty;

            RegistryKey key = null;
            try
            {
                // CreateSubKey opens the key or creates it if absent; any exception leaves no key,
                // so the reminder counts as not yet shown.
                key = Registry.CurrentUser.CreateSubKey(@"Software\" + productProtKey);
            }
            catch
            {
                key = null;
            }

            if (key != null)
                productDateNote = key.GetValue("ProductDateNote", "").ToString();

            try
            {
                if (!string.IsNullOrEmpty(productDateNote))
                {
                    // The stored text was written from DateTime.Today by setProductDateNote and is
                    // parsed with current culture rules; text that fails to parse is swallowed and
                    // counts as not shown today.
                    DateTime dt = Convert.ToDateTime(productDateNote);
                    if (dt.Date == DateTime.Today.Date)
                        isTrialDayNoteDay = true;
                }
            }
            catch { };

            return isTrialDayNoteDay;
        }

        private void setProductDateNote(string productProtKey)
        {
            RegistryKey key = null;

            try
            {
                key = Registry.CurrentUser.CreateSubKey(@"Software\" + productProtKey);
            }
            catch
            {
                key = null;
            }

            // If the key could not be opened nothing is stored, so a later call the same day may
            // show the reminder again.
            if (key != null)
                key.SetValue("ProductDateNote", DateTime.Today, RegistryValueKind.String);
        }
	}

	#endregion AdxThreadInfoCheck
}
