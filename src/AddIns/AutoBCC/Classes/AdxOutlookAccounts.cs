using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Win32;
using ObroVik.AddIns.Common.OL;

namespace ObroVik.AddIns.AutoBCC.Classes
{
    /// <summary>
    /// The mail accounts of an Outlook profile, read from where Outlook keeps the profile in the
    /// current user's registry: one subkey per account, named by its account number.
    /// </summary>
    public class AdxOutlookAccounts : List<MailAccount>
    {
        private const string AccountsKey = "9375CFF0413111d3B88A00104B2A6676";
        private const string DefaultAccountValue = "{ED475418-B0D6-11D2-8C3B-00104B2A6676}";

        private readonly string profileName;

        /// <summary>
        /// Accounts of the profile the running Outlook session uses.
        /// </summary>
        public AdxOutlookAccounts() : this(adxOutlookUtils.Application.OutlookProfileName)
        {
        }

        public AdxOutlookAccounts(string profileName)
        {
            this.profileName = profileName;
        }

        public void Load()
        {
            Clear();
            int version = (int)adxOutlookUtils.Application.appVersion;
            string profilesKey = version >= (int)OutlookVersion.OUTLOOK_2013
                ? string.Format(@"Software\Microsoft\Office\{0}.0\Outlook\Profiles", version)
                : @"Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles";
            using (RegistryKey accountsKey = Registry.CurrentUser.OpenSubKey(string.Format(@"{0}\{1}\{2}", profilesKey, profileName, AccountsKey), false))
            {
                if (accountsKey == null)
                    return;
                byte[] defaultNumber = accountsKey.GetValue(DefaultAccountValue) as byte[];
                foreach (string number in accountsKey.GetSubKeyNames())
                {
                    using (RegistryKey accountKey = accountsKey.OpenSubKey(number, false))
                    {
                        MailAccount account = new MailAccount();
                        account.ProfileName = profileName;
                        account.AccountNumber = number;
                        account.AccountName = readString(accountKey, "Account Name");
                        account.EMailAddress = readString(accountKey, "Email");
                        account.MiniUID = unchecked((uint)Convert.ToInt32(accountKey.GetValue("Mini UID", 0)));
                        account.Default = defaultNumber != null && defaultNumber.Length >= 4
                            && BitConverter.ToInt32(defaultNumber, 0) == Convert.ToInt32(number, 16);
                        account.Valid = true;
                        Add(account);
                    }
                }
            }
        }

        /// <summary>
        /// The profile's default account; the first one when none is marked default, null when
        /// the profile has no accounts.
        /// </summary>
        public MailAccount GetDefaultAccount()
        {
            MailAccount result = Find(account => account.Default);
            return result ?? (Count > 0 ? this[0] : null);
        }

        // Outlook stores account texts as zero-terminated Unicode bytes.
        private static string readString(RegistryKey key, string name)
        {
            object value = key.GetValue(name);
            if (value is byte[])
                return Encoding.Unicode.GetString((byte[])value).TrimEnd('\0');
            return value == null ? string.Empty : value.ToString();
        }
    }
}
