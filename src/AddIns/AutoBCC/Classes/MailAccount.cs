/*
 * Describes one Outlook mail account: its name, number, MiniUID, profile, address and Exchange
 * details. Clear resets every property, and Assign copies the same set from another account;
 * neither touches longNameForLog. Match compares two accounts by one of several field
 * combinations. SetEMailAddressExchange keeps only the part of an Exchange address from "/O=" on.
 */
using System;
using DevExpress.XtraEditors.Repository;
using ObroVik.MSO;

namespace ObroVik.AddIns.AutoBCC.Classes
{
    public class MailAccount
    {
        public string longNameForLog;

        public void Clear()
        {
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
        /// Assign is the only shown public way to set ExchangeMailboxServerName, since its setter
        /// is private. Source must be non-null.
        /// </summary>
        public void Assign(MailAccount Source)
        { 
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

        /// <summary>
        /// Numbers and addresses compare ignoring case, names exactly.
        /// </summary>
        public bool Match(MailAccount account, AccountMatchKind kind)
        {
            bool number = string.Equals(AccountNumber, account.AccountNumber, StringComparison.InvariantCultureIgnoreCase);
            bool address = string.Equals(EMailAddress, account.EMailAddress, StringComparison.InvariantCultureIgnoreCase);
            bool name = AccountName == account.AccountName;
            switch (kind)
            {
                case AccountMatchKind.NumberAndAddress: return number && address;
                case AccountMatchKind.NumberAndName: return number && name;
                case AccountMatchKind.NameAndAddress: return name && address;
                case AccountMatchKind.Address: return address;
                default: return false;
            }
        }

        public override string ToString()
        {
            return AccountNameLong;
        }

        public void SetEMailAddressExchange(string value)
        {
            //Это адрес типа /O=ORG/OU=GROUP/CN=RECIPIENTS/CN=USER
            int exchangeIndex = value.IndexOf("/O=", StringComparison.CurrentCultureIgnoreCase);
            if (exchangeIndex >= 0)
            {
                EMailAddress = value.Substring(exchangeIndex);
            }
        }

        private void SetExchangeMailboxServerName(string value)
        {
            // This sets the server name and IsExchange together, so a null or empty name marks the
            // account as non-Exchange.
            ExchangeMailboxServerName = value;
            IsExchange = !string.IsNullOrEmpty(ExchangeMailboxServerName);
        }

        /// <summary>
        /// Account name from Outlook
        /// </summary>
        public string AccountName { get; set; }

        /// <summary>
        /// Account name from Outlook
        /// </summary>
        public string AccountNameLong
        {
            // Example: profile "Outlook" and account "Work" give "[Outlook] Work"; a null part
            // leaves its slot empty.
            get { return string.Format("[{0}] {1}", ProfileName, AccountName); }
        }

        /// <summary>
        /// Account number in Outlook 
        /// </summary>
        public string AccountNumber { get; set; }

        /// <summary>
        /// Account MiniUID in Outlook 
        /// </summary>
        public uint MiniUID { get; set; }

        /// <summary>
        /// MAPI Profile name
        /// </summary>
        public string ProfileName { get; set; }

        /// <summary>
        /// Email address
        /// </summary>
        public string EMailAddress { get; set; }

        public bool Default { get; set; }

        /// <summary>
        /// Indicates that mail account description is valid
        /// </summary>
        public bool Valid { get; set; }

        /// <summary>
        /// Exchange mailbox name
        /// </summary>
        public string ExchangeMailboxServerName { get; private set; }

        /// <summary>
        /// Indicates whether this is exchange account or not
        /// </summary>
        public bool IsExchange { get; set; }
    
    }
}
