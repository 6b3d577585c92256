/*
 * Keeps a snapshot of mail account details and a list of such snapshots that can be searched,
 * copied, refreshed and pruned. MailAccount carries identifying fields such as profile, name,
 * number, a numeric MiniUID and an address, and compares two accounts by one of several field
 * combinations chosen by AccountMatchKind. MailAccounts holds these entries, finds one by name,
 * number or MiniUID, and copies another list into itself as new objects. UpdateAccounts looks each
 * entry up in an AdxOutlookAccounts source and sets its Valid flag, so RemoveInvalidAccounts
 * should run after it to drop entries that were not found.
 */
using System;
using System.Collections;
using ObroVik.AddIns.Common.OL;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace olTemplatePhrases.Classes {
    [ComVisibleAttribute(false)]
    public class MailAccount {
        public string longNameForLog;

        /// <summary>
        /// Resets every stored field to an empty or false value, including Valid and the privately
        /// set ExchangeMailboxServerName.
        /// </summary>
        public void Clear() {
            Default = false;
            AccountName = string.Empty;
            MiniUID = 0;
            EMailAddress = string.Empty;
            AccountNumber = string.Empty;
            ProfileName = string.Empty;
            IsExchange = false;
            ExchangeMailboxServerName = string.Empty;
            Valid = false;
        }

        /// <summary>
        /// Copies field by field from Source, including Valid and ExchangeMailboxServerName, which
        /// only this class can set; Source must not be null.
        /// </summary>
        public void Assign(MailAccount Source) {
            Default = Source.Default;
            AccountName = Source.AccountName;
            MiniUID = Source.MiniUID;
            EMailAddress = Source.EMailAddress;
            AccountNumber = Source.AccountNumber;
            ProfileName = Source.ProfileName;
            IsExchange = Source.IsExchange;
            ExchangeMailboxServerName = Source.ExchangeMailboxServerName;
            Valid = Source.Valid;
        }

        public override string ToString() {
            return AccountNameLong;
        }

        public string AccountName { get; set; }
        public string AccountNameLong {
            get {
                return string.Format("[{0}] {1}", this.ProfileName, this.AccountName);
            }
        }
        public string AccountNumber { get; set; }
        public uint MiniUID { get; set; }
        public string ProfileName { get; set; }
        private string emailAddress;
        /// <summary>
        /// The setter keeps only the part that starts at the first "/O=" (any case), so "abc/O=X"
        /// is stored as "/O=X"; a marker at index 0, or no marker, leaves the value as given, and
        /// null or empty is stored unchanged.
        /// </summary>
        public string EMailAddress {
            get {
                return this.emailAddress;
            }
            set {
                this.emailAddress = value;
                if (string.IsNullOrEmpty(emailAddress)) return;
                int oNumber = this.emailAddress.IndexOf("/O=", StringComparison.InvariantCultureIgnoreCase);
                if (oNumber > 0) {
                    this.emailAddress = this.emailAddress.Substring(oNumber);
                }
            }
        }
        public bool Default { get; set; }
        public bool Valid { get; set; }
        public string ExchangeMailboxServerName { get; private set; }
        public bool IsExchange { get; set; }

        /// <summary>
        /// Every match kind also requires equal ProfileName; all comparisons ignore case using the
        /// invariant culture, and two null values count as equal. An AccountMatchKind value outside
        /// the four handled cases throws NotSupportedException.
        /// </summary>
        public bool Match(MailAccount account, AccountMatchKind matchKind) {
            bool result = false;
            switch (matchKind) {
                case AccountMatchKind.NumberAndAddress:
                    result = MatchByNumberAndAddress(account);
                    break;
                case AccountMatchKind.NumberAndName:
                    result = MatchByNumberAndName(account);
                    break;
                case AccountMatchKind.NameAndAddress:
                    result = MatchByNameAndAddress(account);
                    break;
                case AccountMatchKind.Address:
                    result = MatchByAddress(account);
                    break;
                default:
                    throw new NotSupportedException(string.Format("Value {0} is not supported.", Enum.GetName(matchKind.GetType(), matchKind)));
            }
            return result;
        }
        private bool MatchByNumberAndAddress(MailAccount account) {
            bool result = string.Equals(this.ProfileName, account.ProfileName, StringComparison.InvariantCultureIgnoreCase) &&
                          string.Equals(this.AccountNumber, account.AccountNumber, StringComparison.InvariantCultureIgnoreCase) &&
                          string.Equals(this.EMailAddress, account.EMailAddress, StringComparison.InvariantCultureIgnoreCase);
            return result;
        }
        private bool MatchByNumberAndName(MailAccount account) {
            bool result = string.Equals(this.ProfileName, account.ProfileName, StringComparison.InvariantCultureIgnoreCase) &&
                          string.Equals(this.AccountNumber, account.AccountNumber, StringComparison.InvariantCultureIgnoreCase) &&
                          string.Equals(this.AccountName, account.AccountName, StringComparison.InvariantCultureIgnoreCase);
            return result;
        }
        private bool MatchByNameAndAddress(MailAccount account) {
            bool result = string.Equals(this.ProfileName, account.ProfileName, StringComparison.InvariantCultureIgnoreCase) &&
                          string.Equals(this.AccountName, account.AccountName, StringComparison.InvariantCultureIgnoreCase) &&
                          string.Equals(this.EMailAddress, account.EMailAddress, StringComparison.InvariantCultureIgnoreCase);
            return result;
        }
        private bool MatchByAddress(MailAccount account) {
            bool result = string.Equals(this.ProfileName, account.ProfileName, StringComparison.InvariantCultureIgnoreCase) &&
                          string.Equals(this.EMailAddress, account.EMailAddress, StringComparison.InvariantCultureIgnoreCase);
            return result;
        }
    }

    [ComVisibleAttribute(false)]
    public class MailAccounts : List<MailAccount> {
        AddinModule currentModule = AddinModule.CurrentInstance;

        /// <summary>
        /// When appVersion is 9 or higher the ProfileName argument is ignored and the first entry
        /// with the same AccountName wins; below 9 both name and profile must match. Comparison
        /// uses the current culture, ignoring case, and null is returned when nothing matches.
        /// </summary>
        public MailAccount FindByAccountName(string AccountName, string ProfileName) {
            if (adxOutlookUtils.Application.appVersion >= 9) {
                foreach (MailAccount aa in this) {
                    if (aa.AccountName.Equals(AccountName, StringComparison.CurrentCultureIgnoreCase))
                        return aa;
                }
            } else {
                foreach (MailAccount aa in this) {
                    if ((aa.AccountName.Equals(AccountName, StringComparison.CurrentCultureIgnoreCase))
                        && (aa.ProfileName.Equals(ProfileName, StringComparison.CurrentCultureIgnoreCase))) return aa;
                }
            }
            return null;
        }

        /// <summary>
        /// Same search pattern as FindByAccountName, keyed on AccountNumber instead of AccountName.
        /// </summary>
        public MailAccount FindByAccountNumber(string AccountNumber, string ProfileName) {
            if (adxOutlookUtils.Application.appVersion >= 9) {
                foreach (MailAccount aa in this) {
                    if (aa.AccountNumber.Equals(AccountNumber, StringComparison.CurrentCultureIgnoreCase))
                        return aa;
                }
            } else {
                foreach (MailAccount aa in this) {
                    if ((aa.AccountNumber.Equals(AccountNumber, StringComparison.CurrentCultureIgnoreCase))
                        && (aa.ProfileName.Equals(ProfileName, StringComparison.CurrentCultureIgnoreCase))) return aa;
                }
            }
            return null;
        }

        /// <summary>
        /// Same search pattern, keyed on an exact MiniUID; profile is checked only when appVersion
        /// is below 9.
        /// </summary>
        public MailAccount FindByAccountMiniUID(uint AccountMiniUID, string ProfileName) {
            if (adxOutlookUtils.Application.appVersion >= 9) {
                foreach (MailAccount aa in this) {
                    if (aa.MiniUID == AccountMiniUID)
                        return aa;
                }
            } else {
                foreach (MailAccount aa in this) {
                    if ((aa.MiniUID == AccountMiniUID)
                        && (aa.ProfileName.Equals(ProfileName, StringComparison.CurrentCultureIgnoreCase))) return aa;
                }
            }
            return null;
        }

        /// <summary>
        /// Empties this list first, then adds a fresh MailAccount per source entry, so later
        /// changes to the source objects do not reach these entries.
        /// </summary>
        public void Assign(IEnumerable<MailAccount> Source) {
            this.Clear();
            MailAccount aa = null;
            foreach (MailAccount sourceApp in Source) {
                aa = new MailAccount();
                aa.Assign(sourceApp);
                this.Add(aa);
            }
        }

        /// <summary>
        /// Refreshes each entry in place from outlookAccounts, looking up by MiniUID when it is
        /// non-zero and by AccountNumber otherwise, both within the entry's own profile.
        /// </summary>
        internal void UpdateAccounts(AdxOutlookAccounts outlookAccounts) {
            MailAccount aa = null;
            foreach (MailAccount account in this) {
                if (account.MiniUID != 0)
                    aa = outlookAccounts.FindByAccountMiniUID(account.MiniUID, account.ProfileName);
                else
                    aa = outlookAccounts.FindByAccountNumber(account.AccountNumber, account.ProfileName);

                if (aa != null) {
                    // Assign overwrites all fields, including MiniUID and ProfileName, with the
                    // found account's values before Valid is forced to true.
                    account.Assign(aa);
                    account.Valid = true;
                } else {
                    // помечаем как не существующее
                    account.Valid = false;
                }
            }
        }

        /// <summary>
        /// Call after UpdateAccounts so Valid reflects the latest lookup.
        /// </summary>
        public void RemoveInvalidAccounts() {
            if (this.Count > 0) {
                // Walks from the end so RemoveAt never shifts an index not yet visited; with three
                // entries, removing index 1 still leaves index 0 to be checked next.
                for (int i = this.Count - 1; i >= 0; i--) {
                    MailAccount account = this[i];
                    if (!account.Valid) {
                        this.RemoveAt(i);
                    }
                }
            }
        }
    }
}
