/*
 * Holds one rule that adds CC and BCC recipients to outgoing mail, with condition lists (If*) that
 * a message must meet, exception lists (Except*) that veto it, and the recipient lists to add.
 * Validate(MailItemInfo) first checks Enabled and the State shortcut, then ANDs the If conditions
 * and ORs the Except conditions. State is rsAll from the constructor, so setState must run after
 * the condition lists change or Validate will keep matching every message. MailRecipients.Validate
 * resolves the recipients to add through a temporary Outlook mail item and fills in their names
 * and SMTP addresses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Outlook;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using ObroVik.MSO;
using ObroVik.AddIns.AutoBCC.Localization;
using ObroVik.AddIns.Common.OL;

namespace ObroVik.AddIns.AutoBCC.Classes
{
    /// <summary>
    /// An object that holds a rule.
    /// </summary>
    [ComVisible(false)]
    public class Rule
    {
        /// <summary>
        /// Adds no members to ValueList; it is a separate type used for the To, CC and From address
        /// conditions.
        /// </summary>
        [ComVisible(false)]
        public class ConditionAddressList : ValueList
        {
        }

        /// <summary>
        /// The recipients a matching rule adds to a message, used for both the CC and the BCC list.
        /// </summary>
        [ComVisible(false)]
        public class MailRecipients : List<adxRecipient>
        {
            /// <summary>
            /// Replaces the contents rather than appending, so assigning twice does not duplicate
            /// entries; passing this same list as the source leaves it empty, because Clear runs
            /// before AddRange.
            /// </summary>
            public void Assign(IEnumerable<adxRecipient> source)
            {
                Clear();
                AddRange(source);
            }

            /// <summary>
            /// Each recipient falls back from SMTPAddress to EMailAddressEX, then EMailAddress,
            /// then DisplayName. Every entry is followed by "; ", so two recipients give "a@x; b@y;
            /// " with a trailing separator, and an empty list gives an empty string.
            /// </summary>
            public override string ToString()
            {
                string result = string.Empty;
                
                foreach (var v in this)
                {
                    string s = v.SMTPAddress;
                    if (string.IsNullOrEmpty(s))
                        s = v.EMailAddressEX;
                    if (string.IsNullOrEmpty(s))
                        s = v.EMailAddress;
                    if (string.IsNullOrEmpty(s))
                        s = v.DisplayName;

                    // When all four values are empty the entry adds only "; ".
                    result += s + "; ";
                }

                return result;
            }

            /// <summary>
            /// Adds each recipient's OneOffAddress to the Recipients of a temporary mail item and
            /// asks Outlook to resolve it; resolved entries get the Outlook name and the SMTP
            /// address from their address entry. The result lists the SourceAddressLine of every
            /// unresolved recipient. An empty result means either that all of them resolved or that
            /// setup failed before the loop, since that failure is only logged.
            /// </summary>
            public string Validate()
            {
                string result = string.Empty;
                
                MailItem mi = null;
                Microsoft.Office.Interop.Outlook.Recipients adxRecipients = null;

                try
                {
                    // The item is not saved or displayed here; only its Recipients collection is
                    // used as a place to resolve addresses.
                    mi = adxOutlookUtils.Application.outlookApp.CreateItem(OlItemType.olMailItem) as MailItem;
                    adxRecipients = mi.Recipients;

                    // The count is read once; the loop changes elements only by index assignment,
                    // so the count does not change.
                    for (int recipientCount = this.Count, recipientIndex = 0; recipientIndex < recipientCount; recipientIndex++  )
                    {
                        adxRecipient v = this[recipientIndex];
                        bool recipientResolved = false;
                        Recipient recipient = null;
                        AddressEntry a = null;
                        try 
                        {
                            recipient = adxRecipients.Add(v.OneOffAddress);
                            try 
                            {
                                // A throwing Resolve is ignored; the Resolved property below
                                // decides the outcome instead.
                                recipient.Resolve(); 
                            }
                            catch (System.Exception)
                            { }
                            // continue still runs the finally block, which is where an unresolved
                            // recipient is added to the result.
                            if (!recipient.Resolved)
                                continue;
                            // Set before the address entry is read, so an exception from the lines
                            // below leaves the recipient counted as resolved (not reported) with
                            // its old name and address.
                            recipientResolved = true;
                            
                            a = recipient.AddressEntry;
                            v.DisplayName = recipient.Name;
                            v.SMTPAddress = adxAddressBook.GetSMTPAddress(a);
                            // Writes the updated recipient back into the list at the same index.
                            this[recipientIndex] = v;
                        }
                        catch (System.Exception)
                        {
                        }
                        finally
                        {
                            if (a != null)
                                ObroVik.AddIns.Common.adxUtils.ReleaseComObject(a); a = null;
                            if (recipient != null)
                                ObroVik.AddIns.Common.adxUtils.ReleaseComObject(recipient); recipient = null;

                            // The first unresolved line stands alone and later ones follow a
                            // newline, e.g. "bob" then "x@y" gives "bob" + Environment.NewLine +
                            // "x@y".
                            if (!recipientResolved)
                                result += (string.IsNullOrEmpty(result) ? v.SourceAddressLine : Environment.NewLine + v.SourceAddressLine);
                        }
                    }
                }
                catch (System.Exception exThis)
                {
                    // Errors that escape the per-recipient handling are logged, and the text
                    // collected so far is returned.
                    AddinManager.Logger.AddException("Rule.Validate", exThis);
                }
                finally
                {
                    // The mail item and its Recipients collection are released whether or not the
                    // loop completed.
                    if (mi != null)
                        ObroVik.AddIns.Common.adxUtils.ReleaseComObject(mi);
                    mi = null;
                    if (adxRecipients != null)
                        ObroVik.AddIns.Common.adxUtils.ReleaseComObject(adxRecipients);
                    adxRecipients = null;
                }

                return result;
            }

        }

        /// <summary>
        /// Condition accounts
        /// </summary>
        public readonly MailAccounts IfAccounts;

        /// <summary>
        /// Condition strings
        /// </summary>
        public readonly ValueList IfSubject;

        /// <summary>
        /// Condition strings
        /// </summary>
        public readonly ValueList IfAttachment;

        /// <summary>
        /// Condition adxRecipients
        /// </summary>
        public readonly ConditionAddressList IfTo;

        /// <summary>
        /// Condition adxRecipients
        /// </summary>
        public readonly ConditionAddressList IfCC;

        /// <summary>
        /// Condition adxRecipients
        /// </summary>
        public readonly ConditionAddressList IfFrom;

        /// <summary>
        /// Condition accounts
        /// </summary>
        public readonly MailAccounts ExceptAccounts;

        /// <summary>
        /// Condition strings
        /// </summary>
        public readonly ValueList ExceptSubject;

        /// <summary>
        /// Condition strings
        /// </summary>
        public readonly ValueList ExceptAttachment;

        /// <summary>
        /// Condition adxRecipients
        /// </summary>
        public readonly ConditionAddressList ExceptTo;

        /// <summary>
        /// Condition adxRecipients
        /// </summary>
        public readonly ConditionAddressList ExceptCC;

        /// <summary>
        /// Condition adxRecipients
        /// </summary>
        public readonly ConditionAddressList ExceptFrom;

        /// <summary>
        /// A list of adxRecipients in CC
        /// </summary>
        public readonly MailRecipients AddressCC;
        /// <summary>
        /// A list of adxRecipients in BCC
        /// </summary>
        public readonly MailRecipients AddressBCC;

        /// <summary>
        /// Returns true if it is an enabled rule.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Returns a caption of the rule.
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// Returns a unique ID of the rule.
        /// </summary>
        public string UID { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public Rule()
        {
            // With State at rsAll, a new rule that has no conditions matches every message until
            // setState is called.
            Enabled = true;
            State = RuleStateValues.rsAll;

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

            Caption = string.Empty;
            // UID is still empty here, so a new GUID is always created; the copy constructor then
            // overwrites it with the source's UID.
            CreateUID();

            AddressBCC = new MailRecipients();
            AddressCC = new MailRecipients();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public Rule(Rule ARule)
            : this()
        {
            // this() first builds empty lists and a fresh UID, then Assign fills the lists and
            // replaces the UID, so the copy has the same UID as its source.
            Assign(ARule);
        }

        /// <summary>
        /// Returns True if this is a valid rule.
        /// </summary>
        public bool Valid 
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Create UID.
        /// </summary>
        void CreateUID()
        {
            // Generates a lower-case GUID string only while UID is empty, so an existing id is
            // never replaced.
            if (string.IsNullOrEmpty(UID))
                UID = System.Guid.NewGuid().ToString().ToLower();
        }

        /// <summary>
        /// Assign another rule to this rule.
        /// </summary>
        public void Assign(Rule source)
        {
            // A null source leaves this rule unchanged. The list fields are readonly, so each one
            // is refilled through its own Assign instead of being replaced.
            if (source != null)
            {
                Enabled = source.Enabled;
                State = source.State;
                Caption = source.Caption;
                UID = source.UID;
                
                IfAccounts.Assign(source.IfAccounts);
                IfSubject.Assign(source.IfSubject);
                IfAttachment.Assign(source.IfAttachment);
                IfTo.Assign(source.IfTo);
                IfCC.Assign(source.IfCC);
                IfFrom.Assign(source.IfFrom);

                ExceptAccounts.Assign(source.ExceptAccounts);
                ExceptSubject.Assign(source.ExceptSubject);
                ExceptAttachment.Assign(source.ExceptAttachment);
                ExceptTo.Assign(source.ExceptTo);
                ExceptCC.Assign(source.ExceptCC);
                ExceptFrom.Assign(source.ExceptFrom);

                AddressBCC.Assign(source.AddressBCC);
                AddressCC.Assign(source.AddressCC);
            }
        }

        /// <summary>
        /// rsAll makes Validate accept any enabled message without checking any condition.
        /// </summary>
        internal RuleStateValues State { get; set; }

        /// <summary>
        /// Sets State to rsAll only when all twelve If and Except lists are empty, and to rsZero
        /// otherwise; AddressCC and AddressBCC do not affect it.
        /// </summary>
        internal void setState()
        {
            if (IfAccounts.Count == 0 &&
                IfAttachment.Count == 0 &&
                IfCC.Count == 0 &&
                IfFrom.Count == 0 &&
                IfSubject.Count == 0 &&
                IfTo.Count == 0 &&
                ExceptAccounts.Count == 0 &&
                ExceptAttachment.Count == 0 &&
                ExceptCC.Count == 0 &&
                ExceptFrom.Count == 0 &&
                ExceptSubject.Count == 0 &&
                ExceptTo.Count == 0)
            {
                State = RuleStateValues.rsAll;
                return;
            }
            State = RuleStateValues.rsZero;
        }

        public string GetDelimitedText(List<string> outputList)
        {
            // Uses only the given list and the wrap settings from ui, not any state of the rule.
            return ListUtils.ToDelimitedText(outputList, ui.WRAP_SUFFIX, ui.WRAP_QUOTE_CHAR, true);
        }

        /// <summary>
        /// Returns a new list with the CC recipients followed by the BCC ones; a recipient present
        /// in both appears twice, and changing the returned list does not change the rule.
        /// </summary>
        internal List<adxRecipient> listRecipients(int nVersion)
        {
            List<adxRecipient> r = new List<adxRecipient>();
            r.AddRange(AddressCC);
            r.AddRange(AddressBCC);
	        return r;
        }

        /// <summary>
        /// Passes the current Outlook accounts to both account condition lists.
        /// </summary>
        public void UpdateRuleAccounts(AdxOutlookAccounts outlookAccounts)
        {
            if (IfAccounts != null)
                IfAccounts.UpdateAccounts(outlookAccounts);
            if (ExceptAccounts != null)
                ExceptAccounts.UpdateAccounts(outlookAccounts);
        }

        public void RemoveInvalidAccounts()
        {
            if (IfAccounts != null)
                IfAccounts.RemoveInvalidAccounts();
            if (ExceptAccounts != null)
                ExceptAccounts.RemoveInvalidAccounts();
        }

        /// <summary>
        /// Returns true when the message should receive this rule's recipients, meaning every If
        /// condition holds and no Except condition hits. A disabled rule returns false before State
        /// is checked. An exception before validIf is set gives false; one during the exception
        /// check leaves validEx false.
        /// </summary>
        public bool Validate(MailItemInfo mailItemInfo)
        {
            bool validIf = false;
            bool validEx = false;
            bool foundIfMatch = false;
            bool foundExMatch = false;

            try
            {
                if (!Enabled)
                    return false;
                if (State == RuleStateValues.rsAll)
                    return true;
                
                // Addresses of the message's To and CC recipients, matched against the To and CC
                // conditions below.
                var toAddresses = RecipientUtils.GetAddresses(mailItemInfo.RecipientsTO);
                var ccAddresses = RecipientUtils.GetAddresses(mailItemInfo.RecipientsCC);

                
                // Looks for a non-empty value that appears in both IfTo and IfCC, compared
                // case-insensitively. When one exists, the To and CC conditions are joined with OR
                // instead of AND, e.g. IfTo={a@x} and IfCC={a@x} accept a message that has a@x
                // only in CC.
                if( IfCC.Count > 0 && IfTo.Count > 0)
                {
                    foreach (var toAddress in IfTo)
                    {
                        for (int i = 0; i < IfCC.Count; ++i)
                        {
                            if ((!String.IsNullOrEmpty(toAddress) && 
                                       String.Compare(toAddress, IfCC[i], StringComparison.InvariantCultureIgnoreCase) == 0))
                                        {
                                            foundIfMatch = true;
                                            break;
                                        }
                        }
                        if(foundIfMatch)
                        {
                            break;
                        }
                    }
                }

                if(foundIfMatch)
                {
                    // An empty condition list passes. The attachment condition also passes when
                    // the message has any attachment and IfAttachment contains "*". The From
                    // condition passes on either the sender's email address or their name.
                    validIf =   validAccount(IfAccounts, mailItemInfo.SendUsingAccount) &&
                                validString(IfSubject, mailItemInfo.Subject) && 
                                (validStrings(IfAttachment, mailItemInfo.AttachmentNames) || 
                                (mailItemInfo.AttachmentNames.Count > 0 && 
                                        IfAttachment.IndexOf("*") >= 0)) && 
                                (validStrings(IfTo, toAddresses) ||
                                 validStrings(IfCC, ccAddresses)) &&
                                (validString(IfFrom, mailItemInfo.SenderRepresentingEmailAddress) ||
                                 validString(IfFrom, mailItemInfo.SenderRepresentingName));
                }
                else
                {
                    // Without a shared To/CC value, the To and CC lists must each be met on their
                    // own side.
                    validIf =   validAccount(IfAccounts, mailItemInfo.SendUsingAccount) &&
                                validString(IfSubject, mailItemInfo.Subject) && 
                                (validStrings(IfAttachment, mailItemInfo.AttachmentNames) || 
                                (mailItemInfo.AttachmentNames.Count > 0 && 
                                        IfAttachment.IndexOf("*") >= 0)) && 
                                validStrings(IfTo, toAddresses) &&
                                validStrings(IfCC, ccAddresses) &&
                                (validString(IfFrom, mailItemInfo.SenderRepresentingEmailAddress) ||
                                 validString(IfFrom, mailItemInfo.SenderRepresentingName));

                }
                // Applies the same shared-value search to the exception To and CC lists.
                if( ExceptCC.Count > 0 && ExceptTo.Count > 0)
                {
                    foreach (var toAddress in ExceptTo)
                    {
                        for (int i = 0; i < ExceptCC.Count; ++i)
                        {
                            if ((!String.IsNullOrEmpty(toAddress) && 
                                        String.Compare(toAddress, ExceptCC[i], StringComparison.InvariantCultureIgnoreCase) == 0))
                                        {
                                            foundExMatch = true;
                                            break;
                                        }
                        }
                        if(foundExMatch)
                        {
                            break;
                        }
                    }
                }
                if(foundExMatch)
                {
                    validExStrings(ExceptTo, toAddresses);
                    validExStrings(ExceptCC, ccAddresses);

                    // A single hit on any exception list is enough to veto the rule; empty
                    // exception lists never hit.
                    validEx = validExAccount(ExceptAccounts, mailItemInfo.SendUsingAccount) ||
                            validExString(ExceptSubject, mailItemInfo.Subject) || 
                            validExStrings(ExceptAttachment, mailItemInfo.AttachmentNames) || 
                            (mailItemInfo.AttachmentNames.Count > 0 && 
                                ExceptAttachment.IndexOf("*") >= 0) || 
                            validExStrings(ExceptTo, toAddresses) || 
                            validExStrings(ExceptCC, ccAddresses) ||
                            validExString(ExceptFrom, mailItemInfo.SenderRepresentingEmailAddress) ||
                            validExString(ExceptFrom, mailItemInfo.SenderRepresentingName); 
                                    
                }
                else
                {
                    validEx = validExAccount(ExceptAccounts, mailItemInfo.SendUsingAccount) ||
                            validExString(ExceptSubject, mailItemInfo.Subject) || 
                            validExStrings(ExceptAttachment, mailItemInfo.AttachmentNames) || 
                            (mailItemInfo.AttachmentNames.Count > 0 && 
                                ExceptAttachment.IndexOf("*") >= 0) || 
                            validExStrings(ExceptTo, toAddresses) || 
                            validExStrings(ExceptCC, ccAddresses) ||
                            validExString(ExceptFrom, mailItemInfo.SenderRepresentingEmailAddress) ||
                            validExString(ExceptFrom, mailItemInfo.SenderRepresentingName); 
                }

            }
            catch (System.Exception exThis)
            {
                AddinManager.Logger.AddException("Rule.Validate", exThis);
            }
            
            // A message passes only when it meets the conditions and hits no exception, e.g.
            // validIf true with validEx true gives false.
            return (validIf && !validEx);
        }

        /// <summary>
        /// An empty list accepts any account. Otherwise an entry must match the account number and
        /// email address ignoring case, and the account name exactly, including case.
        /// </summary>
        static bool validAccount(List<MailAccount> conditionAccounts, MailAccount account)
        {
            if (conditionAccounts.Count == 0)
                return true;

            foreach (MailAccount ac in conditionAccounts)
            {
                if (string.Equals(account.AccountNumber, ac.AccountNumber, StringComparison.InvariantCultureIgnoreCase)
                    && string.Equals(account.EMailAddress, ac.EMailAddress, StringComparison.InvariantCultureIgnoreCase)
                    && account.AccountName == ac.AccountName)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// The exception counterpart: an empty list never excludes, and an entry matches by the
        /// same three fields as validAccount.
        /// </summary>
        static bool validExAccount(List<MailAccount> conditionAccounts, MailAccount account)
        {
            if (conditionAccounts.Count == 0)
                return false;

            foreach (MailAccount ac in conditionAccounts)
            {
                if (string.Equals(account.AccountNumber, ac.AccountNumber, StringComparison.InvariantCultureIgnoreCase)
                    && string.Equals(account.EMailAddress, ac.EMailAddress, StringComparison.InvariantCultureIgnoreCase)
                    && account.AccountName == ac.AccountName)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// An empty condition passes; otherwise one of the values must be found in the text by
        /// ValueList.FindValuesInText.
        /// </summary>
        static bool validString(ValueList conditionValues, string source)
        {
            if (conditionValues.Count == 0)
                return true;
            return conditionValues.FindValuesInText(source);
        }

        /// <summary>
        /// An empty exception list never hits; otherwise the result is the same search as in
        /// validString.
        /// </summary>
        static bool validExString(ValueList conditionValues, string source)
        {
            if (conditionValues.Count == 0)
                return false;
            return conditionValues.FindValuesInText(source);
        }

        /// <summary>
        /// An empty condition passes; otherwise the values are searched in the given strings, such
        /// as attachment names or addresses.
        /// </summary>
        static bool validStrings(ValueList conditionValues, List<string> source)
        {
            if (conditionValues.Count == 0)
                return true;
            return conditionValues.FindValuesInStrings(source);
        }

        /// <summary>
        /// Also gives false when there is nothing to search, so a message with no CC recipients
        /// never hits ExceptCC.
        /// </summary>
        static bool validExStrings(ValueList conditionValues, List<string> source)
        {
            if (conditionValues.Count == 0)
                return false;
            if (source.Count == 0)
                return false;
            return conditionValues.FindValuesInStrings(source);
        }
   }
}
