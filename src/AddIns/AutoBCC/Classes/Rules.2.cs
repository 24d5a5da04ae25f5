/*
 * Keeps an ordered list of mail rules and saves it to, or reloads it from, an XML file whose root
 * is IxneNex.AutoBcc-Outlook with version 1.2. SaveToXML writes one MailRule per rule, holding its
 * caption, UID, state, enabled flag, CC and BCC recipients, and any non-empty If/Except condition
 * lists. LoadFromXML clears the list and rebuilds each Rule from those elements, then calls
 * setState on it. After that, SetEmailAddress fills in account e-mail addresses that the file does
 * not store, taking them from AdxOutlookAccounts. Recipients are written in two forms, a legacy
 * address line and an AddressEntry, and reading uses AddressEntry when it is present.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Globalization;
using ObroVik.Addins.Common;

namespace ObroVik.Addins.AutoBCC.Classes
{
    /// <summary>
    /// The list order is the order in which rules are written to and read back from the file.
    /// </summary>
    public class Rules : List<Rule>
    {
        public Rules() : base () { }
        /// <summary>
        /// Builds an independent list by copying the rules through Assign.
        /// </summary>
        public Rules(Rules source) : this()
        {
            Assign(source);
        }

        /// <summary>
        /// Replaces the current contents with new Rule(rule) instances built from source, so this
        /// list does not share Rule objects with source.
        /// </summary>
        public void Assign(Rules source)
        {
            Clear();
            foreach (Rule rule in source)
                Add(new Rule(rule));
        }

        /// <summary>
        /// Builds a detached Recipient element and returns it without attaching it; the caller
        /// appends it to a Recipients node.
        /// </summary>
        public static XmlNode AppendRecipientNode(XmlDocument doc, adxRecipient recipient)
        {
            XmlNode node = doc.CreateNode(XmlNodeType.Element, "Recipient", string.Empty);
            // Only olCC is written as "CC"; every other recipient type is written as "BCC".
            node.AppendChild(doc.CreateNode(XmlNodeType.Element, "Type", string.Empty)).InnerText = (recipient.RecipientType == _MSO.OlMailRecipientType.olCC) ? "CC" : "BCC";
            XmlNode addrNode = node.AppendChild(doc.CreateNode(XmlNodeType.Element, "Address", string.Empty));
            // The legacy one-line address is kept and flagged deprecated="1" so that ReadRecipient
            // can fall back to ParseAddressLine when AddressEntry is absent.
            addrNode.InnerText = recipient.GetLegacyAddressLine();
            addrNode.Attributes.Append(doc.CreateAttribute("deprecated")).Value = "1";
            // AddressEntry stores name, address and address type separately, and ReadRecipient
            // prefers this form.
            XmlNode entryNode = node.AppendChild(doc.CreateNode(XmlNodeType.Element, "AddressEntry", string.Empty));
            entryNode.AppendChild(doc.CreateNode(XmlNodeType.Element, "Name", string.Empty)).InnerText = recipient.DisplayName;
            entryNode.AppendChild(doc.CreateNode(XmlNodeType.Element, "Address", string.Empty)).InnerText = recipient.EMailAddress;
            entryNode.AppendChild(doc.CreateNode(XmlNodeType.Element, "Type", string.Empty)).InnerText = recipient.AddressType;

            return node;
        }

        /// <summary>
        /// Serialises every rule into a new XmlDocument and writes it to sFileName, replacing any
        /// existing file. The element names and type attribute strings here must match the ones
        /// LoadFromXML looks for, or the data will not be read back.
        /// </summary>
        public void SaveToXML(string sFileName)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.CreateNode(XmlNodeType.Element, "IxneNex.AutoBcc-Outlook", string.Empty);
            root.Attributes.Append(doc.CreateAttribute("version"));
            // LoadFromXML checks only the root element name and never reads this version value.
            root.Attributes["version"].Value = "1.2";
            XmlNode mailRules = doc.CreateNode(XmlNodeType.Element, "MailRules", "");
            // Rules are written in list order, so reloading keeps the same order.
            foreach (Rule rule in this)
            {
                XmlNode mailRule = doc.CreateNode(XmlNodeType.Element, "MailRule", string.Empty);
                mailRule.AppendChild(doc.CreateNode(XmlNodeType.Element, "Name", string.Empty)).InnerText = rule.Caption;
                mailRule.AppendChild(doc.CreateNode(XmlNodeType.Element, "UID", string.Empty)).InnerText = rule.UID;
                // State is stored as its integer value, but LoadFromXML does not read it back;
                // setState recomputes it after loading.
                mailRule.AppendChild(doc.CreateNode(XmlNodeType.Element, "State", string.Empty)).InnerText = ((int)rule.State).ToString();
                // bool.ToString gives "True" or "False", and LoadFromXML treats only a
                // case-insensitive "True" as enabled.
                mailRule.AppendChild(doc.CreateNode(XmlNodeType.Element, "Enabled", string.Empty)).InnerText = rule.Enabled.ToString();
                // The Recipients element is left out when both lists are empty. CC entries are
                // written before BCC entries, and loading sorts them back into lists by their Type
                // element.
                if (rule.AddressCC.Count > 0 || rule.AddressBCC.Count > 0)
                {
                    XmlNode recipientsNode = doc.CreateNode(XmlNodeType.Element, "Recipients", string.Empty);
                    foreach (adxRecipient recipient in rule.AddressCC)
                    {
                        recipientsNode.AppendChild(AppendRecipientNode(doc, recipient));
                    }
                    foreach (adxRecipient recipient in rule.AddressBCC)
                    {
                        recipientsNode.AppendChild(AppendRecipientNode(doc, recipient));
                    }
                    mailRule.AppendChild(recipientsNode);
                }

                // A rule in the rsAll state is saved with no Conditions element at all, so any
                // values in its condition lists are not written.
                if (rule.State != RuleStateValues.rsAll)
                {
                    XmlNode conditions = doc.CreateNode(XmlNodeType.Element, "Conditions", string.Empty);
                    // Each non-empty string list becomes a MultiValueCondition whose type
                    // attribute names the list; empty lists produce no element. These type strings
                    // are the case labels of the switch in LoadFromXML.
                    if (rule.IfSubject.Count > 0)
                    {
                        XmlNode multiValueCondition = doc.CreateNode(XmlNodeType.Element, "MultiValueCondition", string.Empty);
                        multiValueCondition.Attributes.Append(doc.CreateAttribute("type"));
                        multiValueCondition.Attributes["type"].Value = "rsSubject";
                        foreach (string sValue in rule.IfSubject)
                        {
                            multiValueCondition.AppendChild(doc.CreateNode(XmlNodeType.Element, "Value", string.Empty)).InnerText = sValue;
                        }
                        conditions.AppendChild(multiValueCondition);
                    }
                    if (rule.IfAttachment.Count > 0)
                    {
                        XmlNode multiValueCondition = doc.CreateNode(XmlNodeType.Element, "MultiValueCondition", string.Empty);
                        multiValueCondition.Attributes.Append(doc.CreateAttribute("type"));
                        multiValueCondition.Attributes["type"].Value = "rsAttachment";
                        foreach (string sValue in rule.IfAttachment)
                        {
                            multiValueCondition.AppendChild(doc.CreateNode(XmlNodeType.Element, "Value", string.Empty)).InnerText = sValue;
                        }
                        conditions.AppendChild(multiValueCondition);
                    }
                    if (rule.IfTo.Count > 0)
                    {
                        XmlNode multiValueCondition = doc.CreateNode(XmlNodeType.Element, "MultiValueCondition", string.Empty);
                        multiValueCondition.Attributes.Append(doc.CreateAttribute("type"));
                        multiValueCondition.Attributes["type"].Value = "rsTO";
                        foreach (string sValue in rule.IfTo)
                        {
                            multiValueCondition.AppendChild(doc.CreateNode(XmlNodeType.Element, "Value", string.Empty)).InnerText = sValue;
                        }
                        conditions.AppendChild(multiValueCondition);
                    }
                    if (rule.IfCC.Count > 0)
                    {
                        XmlNode multiValueCondition = doc.CreateNode(XmlNodeType.Element, "MultiValueCondition", string.Empty);
                        multiValueCondition.Attributes.Append(doc.CreateAttribute("type"));
                        multiValueCondition.Attributes["type"].Value = "rsCC";
                        foreach (string sValue in rule.IfCC)
                        {
                            multiValueCondition.AppendChild(doc.CreateNode(XmlNodeType.Element, "Value", string.Empty)).InnerText = sValue;
                        }
                        conditions.AppendChild(multiValueCondition);
                    }
                    if (rule.IfFrom.Count > 0)
                    {
                        XmlNode multiValueCondition = doc.CreateNode(XmlNodeType.Element, "MultiValueCondition", string.Empty);
                        multiValueCondition.Attributes.Append(doc.CreateAttribute("type"));
                        multiValueCondition.Attributes["type"].Value = "rsFrom";
                        foreach (string sValue in rule.IfFrom)
                        {
                            multiValueCondition.AppendChild(doc.CreateNode(XmlNodeType.Element, "Value", string.Empty)).InnerText = sValue;
                        }
                        conditions.AppendChild(multiValueCondition);
                    }
                    // Account conditions hold structured entries rather than strings, so each
                    // MailAccount is written as an Account element with four fields. The e-mail
                    // address is not stored here; SetEmailAddress fills it in on load.
                    if (rule.IfAccounts.Count > 0)
                    {
                        XmlNode accountCondition = doc.CreateNode(XmlNodeType.Element, "AccountCondition", string.Empty);
                        accountCondition.Attributes.Append(doc.CreateAttribute("type"));
                        accountCondition.Attributes["type"].Value = "rsAccount";
                        foreach (MailAccount info in rule.IfAccounts)
                        {
                            XmlNode account = doc.CreateNode(XmlNodeType.Element, "Account", string.Empty);
                            account.AppendChild(doc.CreateNode(XmlNodeType.Element, "AccountName", string.Empty)).InnerText = info.AccountName;
                            account.AppendChild(doc.CreateNode(XmlNodeType.Element, "ProfileName", string.Empty)).InnerText = info.ProfileName;
                            account.AppendChild(doc.CreateNode(XmlNodeType.Element, "AccountNumber", string.Empty)).InnerText = info.AccountNumber;
                            // MiniUID is written as eight upper-case hex digits, for example 255
                            // becomes 000000FF, and LoadFromXML parses it back with
                            // AllowHexSpecifier.
                            account.AppendChild(doc.CreateNode(XmlNodeType.Element, "MiniUID", string.Empty)).InnerText = info.MiniUID.ToString("X8");
                            accountCondition.AppendChild(account);
                        }
                        conditions.AppendChild(accountCondition);
                    }
                    // The Except lists follow the same pattern as the If lists, using type names
                    // that have the rsExcept prefix.
                    if (rule.ExceptSubject.Count > 0)
                    {
                        XmlNode multiValueCondition = doc.CreateNode(XmlNodeType.Element, "MultiValueCondition", string.Empty);
                        multiValueCondition.Attributes.Append(doc.CreateAttribute("type"));
                        multiValueCondition.Attributes["type"].Value = "rsExceptSubject";
                        foreach (string sValue in rule.ExceptSubject)
                        {
                            multiValueCondition.AppendChild(doc.CreateNode(XmlNodeType.Element, "Value", string.Empty)).InnerText = sValue;
                        }
                        conditions.AppendChild(multiValueCondition);
                    }
                    if (rule.ExceptAttachment.Count > 0)
                    {
                        XmlNode multiValueCondition = doc.CreateNode(XmlNodeType.Element, "MultiValueCondition", string.Empty);
                        multiValueCondition.Attributes.Append(doc.CreateAttribute("type"));
                        multiValueCondition.Attributes["type"].Value = "rsExceptAttachment";
                        foreach (string sValue in rule.ExceptAttachment)
                        {
                            multiValueCondition.AppendChild(doc.CreateNode(XmlNodeType.Element, "Value", string.Empty)).InnerText = sValue;
                        }
                        conditions.AppendChild(multiValueCondition);
                    }
                    if (rule.ExceptTo.Count > 0)
                    {
                        XmlNode multiValueCondition = doc.CreateNode(XmlNodeType.Element, "MultiValueCondition", string.Empty);
                        multiValueCondition.Attributes.Append(doc.CreateAttribute("type"));
                        multiValueCondition.Attributes["type"].Value = "rsExceptTO";
                        foreach (string sValue in rule.ExceptTo)
                        {
                            multiValueCondition.AppendChild(doc.CreateNode(XmlNodeType.Element, "Value", string.Empty)).InnerText = sValue;
                        }
                        conditions.AppendChild(multiValueCondition);
                    }
                    if (rule.ExceptCC.Count > 0)
                    {
                        XmlNode multiValueCondition = doc.CreateNode(XmlNodeType.Element, "MultiValueCondition", string.Empty);
                        multiValueCondition.Attributes.Append(doc.CreateAttribute("type"));
                        multiValueCondition.Attributes["type"].Value = "rsExceptCC";
                        foreach (string sValue in rule.ExceptCC)
                        {
                            multiValueCondition.AppendChild(doc.CreateNode(XmlNodeType.Element, "Value", string.Empty)).InnerText = sValue;
                        }
                        conditions.AppendChild(multiValueCondition);
                    }
                    if (rule.ExceptFrom.Count > 0)
                    {
                        XmlNode multiValueCondition = doc.CreateNode(XmlNodeType.Element, "MultiValueCondition", string.Empty);
                        multiValueCondition.Attributes.Append(doc.CreateAttribute("type"));
                        multiValueCondition.Attributes["type"].Value = "rsExceptFrom";
                        foreach (string sValue in rule.ExceptFrom)
                        {
                            multiValueCondition.AppendChild(doc.CreateNode(XmlNodeType.Element, "Value", string.Empty)).InnerText = sValue;
                        }
                        conditions.AppendChild(multiValueCondition);
                    }
                    // Excluded accounts use the same Account layout under an AccountCondition of
                    // type rsExceptAccount.
                    if (rule.ExceptAccounts.Count > 0)
                    {
                        XmlNode accountCondition = doc.CreateNode(XmlNodeType.Element, "AccountCondition", string.Empty);
                        accountCondition.Attributes.Append(doc.CreateAttribute("type"));
                        accountCondition.Attributes["type"].Value = "rsExceptAccount";
                        foreach (MailAccount info in rule.ExceptAccounts)
                        {
                            XmlNode account = doc.CreateNode(XmlNodeType.Element, "Account", string.Empty);
                            account.AppendChild(doc.CreateNode(XmlNodeType.Element, "AccountName", string.Empty)).InnerText = info.AccountName;
                            account.AppendChild(doc.CreateNode(XmlNodeType.Element, "ProfileName", string.Empty)).InnerText = info.ProfileName;
                            account.AppendChild(doc.CreateNode(XmlNodeType.Element, "AccountNumber", string.Empty)).InnerText = info.AccountNumber;
                            account.AppendChild(doc.CreateNode(XmlNodeType.Element, "MiniUID", string.Empty)).InnerText = info.MiniUID.ToString("X8");
                            accountCondition.AppendChild(account);
                        }
                        conditions.AppendChild(accountCondition);
                    }
                    // Conditions is appended even when every list was empty, which produces an
                    // empty element.
                    mailRule.AppendChild(conditions);
                }
                mailRules.AppendChild(mailRule);
            }
            root.AppendChild(mailRules);
            doc.AppendChild(root);
            // Creates the target folder if it is missing. A bare file name has no directory part
            // and is saved relative to the current directory.
            string dirPath = Path.GetDirectoryName(sFileName);
            if (!string.IsNullOrEmpty(dirPath) && !Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
            doc.Save(sFileName);
        }

        /// <summary>
        /// Rebuilds one recipient from a Recipient element. The Type child must exist, and the
        /// name, address and type children are required whenever AddressEntry is present.
        /// </summary>
        private static adxRecipient ReadRecipient(XmlNode recipientNode)
        {
            adxRecipient recipient = new adxRecipient();

            string rcptType = recipientNode["Type"].InnerText;
            // A Type other than CC or BCC leaves RecipientType as the constructor set it, and
            // LoadFromXML keeps the recipient only if it is CC or BCC.
            if (rcptType == "CC")
            {
                recipient.RecipientType = _MSO.OlMailRecipientType.olCC;
            }
            else if (rcptType == "BCC")
            {
                recipient.RecipientType = _MSO.OlMailRecipientType.olBCC;
            }

            // Files written with AddressEntry are read from that element; older files that have
            // only the legacy Address line go through ParseAddressLine instead.
            XmlElement entryNode = recipientNode["AddressEntry"];
            if (entryNode != null)
            {
                recipient.DisplayName = entryNode["Name"].InnerText;
                recipient.EMailAddress = entryNode["Address"].InnerText;
                recipient.AddressType = entryNode["Type"].InnerText;
            }
            else
            {
                string addressLine = recipientNode["Address"].InnerText;
                recipient.ParseAddressLine(addressLine);
            }
            return recipient;
        }

        /// <summary>
        /// Replaces the whole list with the rules found in sFileName. Elements are matched by name,
        /// and unknown names are ignored.
        /// </summary>
        public void LoadFromXML(string sFileName)
        {
            // The list is cleared first, so a missing file or an unexpected root leaves the list
            // empty rather than keeping earlier rules.
            Clear();
            XmlDocument doc = new XmlDocument();
            // With no resolver, the document loads without fetching external DTDs or entities.
            doc.XmlResolver = null;
            if (File.Exists(sFileName))
            {
                doc.Load(sFileName);
                XmlNode rootNode = doc.DocumentElement;
                // A file with any other root element name is skipped entirely.
                if (rootNode != null && rootNode.Name == "IxneNex.AutoBcc-Outlook")
                {
                    XmlNodeList xmlNodeList = rootNode.ChildNodes;
                    if (xmlNodeList.Count > 0)
                    {
                        foreach (XmlNode control in xmlNodeList)
                        {
                            // Only MailRules children of the root are read, and within them only
                            // MailRule elements.
                            if (control.Name == "MailRules")
                            {
                                XmlNodeList mailRules = control.ChildNodes;
                                foreach (XmlNode mailRule in mailRules)
                                {
                                    if (mailRule.Name == "MailRule")
                                    {
                                        // A fresh Rule is added for every MailRule element, even
                                        // one with no children, so an empty element still produces
                                        // a default rule.
                                        Rule T = new Rule();
                                        XmlNodeList nodes = mailRule.ChildNodes;
                                        if (nodes.Count != 0)
                                        {
                                            foreach (XmlNode rule in nodes)
                                            {
                                                // If a tag is repeated, a later Name, UID or Enabled
                                                // overwrites the earlier value, while repeated
                                                // Recipients or Conditions elements add to the
                                                // lists.
                                                if (rule.Name == "Name") T.Caption = rule.InnerText;
                                                if (rule.Name == "UID") T.UID = rule.InnerText;
                                                // Any value other than a case-insensitive "True"
                                                // loads as disabled, including a missing or
                                                // misspelled value.
                                                if (rule.Name == "Enabled") T.Enabled = String.Equals(rule.InnerText, "True", StringComparison.InvariantCultureIgnoreCase);

                                                if (rule.Name == "Recipients")
                                                {
                                                    XmlNodeList recipientsNodeList = rule.ChildNodes;
                                                    foreach (XmlNode recipientNode in recipientsNodeList)
                                                    {
                                                        // Each child of Recipients is read as a recipient
                                                        // and routed by type; a recipient that is neither CC
                                                        // nor BCC is dropped.
                                                        adxRecipient recipient = ReadRecipient(recipientNode);
                                                        if (recipient.RecipientType == _MSO.OlMailRecipientType.olCC)
                                                        {
                                                            T.AddressCC.Add(recipient);
                                                        }
                                                        else if (recipient.RecipientType == _MSO.OlMailRecipientType.olBCC)
                                                        {
                                                            T.AddressBCC.Add(recipient);
                                                        }
                                                    }
                                                }
                                                if (rule.Name == "Conditions")
                                                {
                                                    foreach (XmlNode nd in rule.ChildNodes)
                                                    {
                                                        if (nd.Name == "MultiValueCondition")
                                                        {
                                                            // A MultiValueCondition must carry a type attribute,
                                                            // or this lookup is null; a type that no case
                                                            // matches is silently skipped.
                                                            string condType = nd.Attributes["type"].Value;
                                                            switch (condType)
                                                            {
                                                                case "rsSubject":
                                                                    // Every child's InnerText is added in document
                                                                    // order, whatever the child's element name.
                                                                    foreach (XmlNode condition in nd.ChildNodes)
                                                                        T.IfSubject.Add(condition.InnerText);
                                                                    break;
                                                                case "rsAttachment":
                                                                    foreach (XmlNode condition in nd.ChildNodes)
                                                                        T.IfAttachment.Add(condition.InnerText);
                                                                    break;
                                                                case "rsTO":
                                                                    foreach (XmlNode condition in nd.ChildNodes)
                                                                        T.IfTo.Add(condition.InnerText);
                                                                    break;
                                                                case "rsCC":
                                                                    foreach (XmlNode condition in nd.ChildNodes)
                                                                        T.IfCC.Add(condition.InnerText);
                                                                    break;
                                                                case "rsFrom":
                                                                    foreach (XmlNode condition in nd.ChildNodes)
                                                                        T.IfFrom.Add(condition.InnerText);
                                                                    break;
                                                                case "rsExceptSubject":
                                                                    foreach (XmlNode condition in nd.ChildNodes)
                                                                        T.ExceptSubject.Add(condition.InnerText);
                                                                    break;
                                                                case "rsExceptAttachment":
                                                                    foreach (XmlNode condition in nd.ChildNodes)
                                                                        T.ExceptAttachment.Add(condition.InnerText);
                                                                    break;
                                                                case "rsExceptTO":
                                                                    foreach (XmlNode condition in nd.ChildNodes)
                                                                        T.ExceptTo.Add(condition.InnerText);
                                                                    break;
                                                                case "rsExceptCC":
                                                                    foreach (XmlNode condition in nd.ChildNodes)
                                                                        T.ExceptCC.Add(condition.InnerText);
                                                                    break;
                                                                case "rsExceptFrom":
                                                                    foreach (XmlNode condition in nd.ChildNodes)
                                                                        T.ExceptFrom.Add(condition.InnerText);
                                                                    break;
                                                            }
                                                        }
                                                        if (nd.Name == "AccountCondition")
                                                        {
                                                            // Only Account children are read. Fields that are
                                                            // missing keep the values MailAccount was
                                                            // constructed with.
                                                            foreach (XmlNode condition in nd.ChildNodes)
                                                            {
                                                                if (condition.Name == "Account")
                                                                {
                                                                    MailAccount account = new MailAccount();
                                                                    foreach (XmlNode condNode in condition.ChildNodes)
                                                                    {
                                                                        if (condNode.Name == "AccountName") account.AccountName = condNode.InnerText;
                                                                        if (condNode.Name == "ProfileName") account.ProfileName = condNode.InnerText;
                                                                        if (condNode.Name == "AccountNumber") account.AccountNumber = condNode.InnerText;
                                                                        // A MiniUID that is not plain hex digits, such as
                                                                        // one with a 0x prefix, throws FormatException and
                                                                        // stops the load.
                                                                        if (condNode.Name == "MiniUID") account.MiniUID = uint.Parse(condNode.InnerText, System.Globalization.NumberStyles.AllowHexSpecifier);
                                                                    }
                                                                    // The parent AccountCondition's type decides which
                                                                    // list the account joins; any other type builds the
                                                                    // account and then discards it.
                                                                    if (nd.Attributes["type"].Value == "rsAccount") T.IfAccounts.Add(account);
                                                                    if (nd.Attributes["type"].Value == "rsExceptAccount") T.ExceptAccounts.Add(account);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // setState runs after all children are read, because the
                                        // file's State element is ignored and the state has to
                                        // come from the loaded lists.
                                        T.setState();
                                        Add(T);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // This runs even when no file was loaded; with an empty list it only loads the
            // accounts.
            SetEmailAddress();
        }

        /// <summary>
        /// Fills each IfAccounts and ExceptAccounts entry whose EMailAddress is empty with the
        /// address of the matching account from AdxOutlookAccounts. Entries that already have an
        /// address are left unchanged.
        /// </summary>
        private void SetEmailAddress()
        {
            // The accounts are loaded once, here, and the same list is scanned for every rule.
            AdxOutlookAccounts oAccounts = new AdxOutlookAccounts();
            oAccounts.Load();
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].IfAccounts != null)
                {
                    for (int j = 0; j < this[i].IfAccounts.Count; j++)
                    {
                        if (string.IsNullOrEmpty(this[i].IfAccounts[j].EMailAddress))
                        {
                            for (int k = 0; k < oAccounts.Count; k++)
                            {
                                // A match needs AccountNumber, AccountName, ProfileName and
                                // MiniUID to be equal. The scan does not stop at the first hit, so
                                // if several accounts match, the address of the last one wins, and
                                // with no match the address stays empty.
                                if (this[i].IfAccounts[j].AccountNumber == oAccounts[k].AccountNumber && this[i].IfAccounts[j].AccountName == oAccounts[k].AccountName
                                    && this[i].IfAccounts[j].ProfileName == oAccounts[k].ProfileName && this[i].IfAccounts[j].MiniUID == oAccounts[k].MiniUID)
                                {
                                    this[i].IfAccounts[j].EMailAddress = oAccounts[k].EMailAddress;
                                }
                            }
                        }
                    }
                }
                // Excluded accounts get the same four-field lookup as included ones.
                if (this[i].ExceptAccounts != null)
                {
                    for (int j = 0; j < this[i].ExceptAccounts.Count; j++)
                    {
                        if (string.IsNullOrEmpty(this[i].ExceptAccounts[j].EMailAddress))
                        {
                            for (int k = 0; k < oAccounts.Count; k++)
                            {
                                if (this[i].ExceptAccounts[j].AccountNumber == oAccounts[k].AccountNumber && this[i].ExceptAccounts[j].AccountName == oAccounts[k].AccountName
                                    && this[i].ExceptAccounts[j].ProfileName == oAccounts[k].ProfileName && this[i].ExceptAccounts[j].MiniUID == oAccounts[k].MiniUID)
                                {
                                    this[i].ExceptAccounts[j].EMailAddress = oAccounts[k].EMailAddress;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
