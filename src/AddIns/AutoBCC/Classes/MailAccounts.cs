using System;
using System.Collections.Generic;

namespace ObroVik.AddIns.AutoBCC.Classes
{
    /// <summary>
    /// The accounts a rule condition names.
    /// </summary>
    public class MailAccounts : List<MailAccount>
    {
        public void Assign(MailAccounts source)
        {
            Clear();
            foreach (MailAccount account in source)
            {
                MailAccount copy = new MailAccount();
                copy.Assign(account);
                Add(copy);
            }
        }

        /// <summary>
        /// Refreshes each account from the profile's account with the same profile, number, name
        /// and mini UID; an account the profile no longer has becomes invalid.
        /// </summary>
        public void UpdateAccounts(AdxOutlookAccounts outlookAccounts)
        {
            foreach (MailAccount account in this)
            {
                MailAccount found = outlookAccounts.Find(item => item.ProfileName == account.ProfileName
                    && item.MiniUID == account.MiniUID && item.Match(account, AccountMatchKind.NumberAndName));
                if (found != null)
                    account.Assign(found);
                else
                    account.Valid = false;
            }
        }

        public void RemoveInvalidAccounts()
        {
            RemoveAll(account => !account.Valid);
        }
    }
}
