/*
 * Defines a mail rule made of If lists and Except lists, checked against a MailItemInfo by
 * Validate. Every non-empty If list must match and no non-empty Except list may match. Copying
 * goes through Assign, which refills the readonly lists in place. setState caches whether all
 * twelve condition lists are empty. Validate skips matching when that cached state is rsAll, so
 * State has to be recomputed after the lists change.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ObroVik.Addins.AutoBCC.Classes
{

    public class Rule
    {
        /// <summary>
        /// Empty subclass of ValueList that types the To, CC and From address conditions; they are
        /// matched by the same ValueList search methods as the other lists.
        /// </summary>
        public class ConditionAddressList : ValueList
        {

        }

        /// <summary>
        /// Assign replaces the whole contents with the source's items rather than merging them.
        /// </summary>
        public class MailRecipients : System.Collections.Generic.List<adxRecipient>
        {
            public void Assign(IEnumerable<adxRecipient> source)
            {
                Clear();
                AddRange(source);
            }
        }

        public bool Enabled { get; set; }

        public string Caption { get; set; }

        /// <summary>
        /// rsAll means the rule has no conditions. The constructor sets it and setState recomputes
        /// it; filling the lists alone does not change it.
        /// </summary>
        internal RuleStateValues State { get; set; }

        public string UID { get; set; }

        /// <summary>
        /// These lists are readonly, so they live as long as the rule and change only in place.
        /// That is why Assign copies their contents instead of swapping references.
        /// </summary>
        public readonly  MailAccounts IfAccounts;
        public readonly ValueList IfSubject;
        public readonly ValueList IfAttachment;
        public readonly ConditionAddressList IfTo;
        public readonly ConditionAddressList IfCC;
        public readonly ConditionAddressList IfFrom;

        public readonly MailAccounts ExceptAccounts;
        public readonly ValueList ExceptSubject;
        public readonly ValueList ExceptAttachment;
        public readonly ConditionAddressList ExceptTo;
        public readonly ConditionAddressList ExceptCC;
        public readonly ConditionAddressList ExceptFrom;

        public readonly MailRecipients AddressCC;
        public readonly MailRecipients AddressBCC;


        /// <summary>
        /// CreateUID runs while UID is still null, so each new rule gets a fresh lowercase GUID
        /// string with hyphens.
        /// </summary>
        public Rule()
        {
            Enabled = true;
            State = RuleStateValues.rsAll;
            Caption = string.Empty;
            CreateUID();

            IfAccounts = new MailAccounts();
            IfSubject = new ValueList();
            IfAttachment = new ValueList();
            IfTo = new ConditionAddressList();
            IfCC = new ConditionAddressList();
            IfFrom = new ConditionAddressList();

            ExceptAccounts = new MailAccounts();
            ExceptSubject = new ValueList();
            ExceptAttachment = new ValueList();
            ExceptTo = new ConditionAddressList();
            ExceptCC = new ConditionAddressList();
            ExceptFrom = new ConditionAddressList();

            AddressBCC = new MailRecipients();
            AddressCC = new MailRecipients();
        }

        /// <summary>
        /// this() first builds the empty lists that Assign fills. Assign then overwrites the new
        /// UID with the source's, so the copy keeps the source's identity.
        /// </summary>
        public Rule(Rule ARule)
            : this()
        {
            Assign(ARule);
        }

        public bool Valid { get { return true; } }

        private void CreateUID()
        {
            if (string.IsNullOrEmpty(UID))
                UID = Guid.NewGuid().ToString().ToLower();
        }

        /// <summary>
        /// A null source leaves the rule unchanged. Scalars are copied and each list is refilled
        /// through its own Assign.
        /// </summary>
        public void Assign(Rule Source)
        {
            if (Source == null) return;
            Enabled = Source.Enabled;
            State = Source.State;
            Caption = Source.Caption;
            UID = Source.UID;

            IfAccounts.Assign(Source.IfAccounts);
            IfSubject.Assign(Source.IfSubject);
            IfAttachment.Assign(Source.IfAttachment);
            IfTo.Assign(Source.IfTo);
            IfCC.Assign(Source.IfCC);
            IfFrom.Assign(Source.IfFrom);

            ExceptAccounts.Assign(Source.ExceptAccounts);
            ExceptSubject.Assign(Source.ExceptSubject);
            ExceptAttachment.Assign(Source.ExceptAttachment);
            ExceptTo.Assign(Source.ExceptTo);
            ExceptCC.Assign(Source.ExceptCC);
            ExceptFrom.Assign(Source.ExceptFrom);

            AddressBCC.Assign(Source.AddressBCC);
            AddressCC.Assign(Source.AddressCC);
        }

        /// <summary>
        /// Gives rsAll only when all twelve If and Except lists are empty. A single entry anywhere
        /// gives rsZero, which makes Validate evaluate the conditions.
        /// </summary>
        internal void setState()
        {
            if ((this.IfAccounts.Count == 0) && (this.IfAttachment.Count == 0) && (this.IfCC.Count == 0) 
                && (this.IfFrom.Count == 0) && (this.IfSubject.Count == 0) && (this.IfTo.Count == 0) 
                && (this.ExceptAccounts.Count == 0) && (this.ExceptAttachment.Count == 0) && (this.ExceptCC.Count == 0)
                && (this.ExceptFrom.Count == 0) && (this.ExceptSubject.Count == 0) && (this.ExceptTo.Count == 0))  // проверить оба блока IF и EXCEPT
            {
                State = RuleStateValues.rsAll;
            }
            else
            {
                State = RuleStateValues.rsZero;
            } 
        }


       
        /// <summary>
        /// Joins the strings through ListUtils.ToDelimitedText, with " or " as the separator and a
        /// single quote as the quote character.
        /// </summary>
        public string GetDelimitedText(List<string> outputList)
        {
            return ListUtils.ToDelimitedText(outputList, " or ", "'", true);
        }

        /// <summary>
        /// Returns CC recipients first and then BCC recipients, in a new list, so callers can
        /// change that list without touching the rule's own lists.
        /// </summary>
        internal List<adxRecipient> listRecipients(int nVersion)
        {
            List<adxRecipient> listAddress = new List<adxRecipient>();
            listAddress.AddRange(AddressCC);
            listAddress.AddRange(AddressBCC);
            return listAddress;
        }

        /// <summary>
        /// A disabled rule never matches, and an rsAll rule matches any mail without reading it.
        /// </summary>
        public bool Validate(MailItemInfo mailItemInfo)
        {
            if (!Enabled)
            {
                return false;
            }

            if (State == RuleStateValues.rsAll)
            {
                // если не указано никаких условий, то правило определилось для любого письма, в том числе и с тем, которое отследило дополнение
                return true;
            }


            // The To and CC addresses are converted once and shared by the If block and the Except
            // block.
            List<string> strRecipientsTO = RecipientUtils.GetAddresses(mailItemInfo.RecipientsTO);
            List<string> strRecipientsCC = RecipientUtils.GetAddresses(mailItemInfo.RecipientsCC);
            
            // Every If condition must hold, and an empty list passes. The attachment condition
            // also passes when the mail has at least one attachment and IfAttachment holds an
            // entry that is exactly "*". For example, ["*"] with an attachment "a.pdf" passes
            // through that second branch, whatever FindValuesInStrings returns.
            Boolean bOk = 
                (ValidAccount(this.IfAccounts, mailItemInfo.itemAccount) && ValidString(this.IfSubject, mailItemInfo.Subject)
                && (ValidStrings(this.IfAttachment, mailItemInfo.AttachmentNames) || ((mailItemInfo.AttachmentNames.Count > 0) && (this.IfAttachment.IndexOf("*") >= 0)))
                && (ValidStrings(this.IfTo, strRecipientsTO) && ValidStrings(this.IfCC, strRecipientsCC))
                && ValidString(this.IfFrom, mailItemInfo.SenderRepresentingEmailAddress));

            // Any single Except condition excludes the mail, but an empty Except list never does,
            // because the Ex helpers return false on empty lists.
            Boolean bExcept =
                (ValidExAccount(this.ExceptAccounts, mailItemInfo.itemAccount) || ValidExString(this.ExceptSubject, mailItemInfo.Subject)
                || (ValidExStrings(this.ExceptAttachment, mailItemInfo.AttachmentNames) || ((mailItemInfo.AttachmentNames.Count > 0) && (this.ExceptAttachment.IndexOf("*") >= 0)))
                || (ValidExStrings(this.ExceptTo, strRecipientsTO) || ValidExStrings(this.ExceptCC, strRecipientsCC))
                || ValidExString(this.ExceptFrom, mailItemInfo.SenderRepresentingEmailAddress));

            // A mail that meets every If list but also one Except list gives true && !true, which
            // is false.
            return (bOk && !bExcept);
        }


        /// <summary>
        /// An empty list accepts any account. Otherwise the account's address is uppercased, and
        /// Exchange addresses are cut to start at the first "/O=", so "ABC/O=ORG/CN=X" becomes
        /// "/O=ORG/CN=X". A match needs the account number and the address to be equal ignoring
        /// case, and the account name to be equal exactly, case included.
        /// </summary>
        private static bool ValidAccount(List<MailAccount> conditionAccounts, MailAccount account)
        {
            if (conditionAccounts.Count == 0)
            {
                return true;
            }

            string sAccountEmail = account.EMailAddress.ToUpper();
            if (account.IsExchange)
            {
                int exchangeIndex = sAccountEmail.IndexOf("/O=");
                if (exchangeIndex >= 0)
                    sAccountEmail = sAccountEmail.Substring(exchangeIndex);
            }

            foreach (MailAccount mailAccount in conditionAccounts)
            {
                if (string.Equals(account.AccountNumber, mailAccount.AccountNumber, StringComparison.InvariantCultureIgnoreCase)
                    && string.Equals(sAccountEmail, mailAccount.EMailAddress, StringComparison.InvariantCultureIgnoreCase)
                    && account.AccountName == mailAccount.AccountName)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Uses the same matching as ValidAccount, but an empty list returns false, so an empty
        /// Except list excludes nothing.
        /// </summary>
        private static bool ValidExAccount(List<MailAccount> conditionAccounts, MailAccount account)
        {
            if (conditionAccounts.Count == 0)
            {
                return false;
            }

            string sAccountEmail = account.EMailAddress.ToUpper();
            if (account.IsExchange)
            {
                int exchangeIndex = sAccountEmail.IndexOf("/O=");
                if (exchangeIndex >= 0)
                    sAccountEmail = sAccountEmail.Substring(exchangeIndex);
            }
            
            foreach (MailAccount mailAccount in conditionAccounts)
            {
                if (string.Equals(account.AccountNumber, mailAccount.AccountNumber, StringComparison.InvariantCultureIgnoreCase)
                    && string.Equals(sAccountEmail, mailAccount.EMailAddress, StringComparison.InvariantCultureIgnoreCase)
                    && account.AccountName == mailAccount.AccountName)
                    return true;
            }

            return false;
        }


        /// <summary>
        /// Empty means no subject or sender condition, so it passes. Otherwise the result depends
        /// on ValueList.FindValuesInText finding the values in the source text.
        /// </summary>
        private static bool ValidString(ValueList conditionValues, string source)
        {
            if (conditionValues.Count == 0)
            {
                return true;
            }
 
            return conditionValues.FindValuesInText(source);  
        }

        /// <summary>
        /// Same search as ValidString, but an empty list returns false so it excludes nothing.
        /// </summary>
        private static bool ValidExString(ValueList conditionValues, string source)
        {
            if (conditionValues.Count == 0)
            {
                return false;
            }

            return conditionValues.FindValuesInText(source);
        }


        /// <summary>
        /// An empty list passes; otherwise the values are searched for across the given strings.
        /// </summary>
        private static bool ValidStrings(ValueList conditionValues, List<string> source)
        {
            if (conditionValues.Count == 0)
            {
                return true;
            }

            return conditionValues.FindValuesInStrings(source);
        }


        /// <summary>
        /// Also returns false when the mail side is empty. A mail with no CC recipients, for
        /// instance, is never excluded by ExceptCC.
        /// </summary>
        private static bool ValidExStrings(ValueList conditionValues, List<string> source)
        {
            if (conditionValues.Count == 0 || source.Count == 0)
            {
                return false;
            }
            return conditionValues.FindValuesInStrings(source);
        }

    }

}
