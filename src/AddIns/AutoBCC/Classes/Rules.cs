/*
 * Holds the add-in's list of CC/BCC mail rules and moves it to and from an XML file. SaveToXML
 * walks every rule and writes its name, id, state, enabled flag, CC/BCC recipients and any
 * non-empty condition lists. LoadFromXML clears the list and rebuilds each rule through readRule,
 * which fills recipients and conditions and then calls setState. After all rules are read, each
 * one is refreshed against the Outlook accounts given at construction. Both file methods log
 * exceptions instead of throwing them.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Collections.Generic;
using ADXAutoBCCLoaderOUTLIB;
using System.Runtime.InteropServices;
using System.Globalization;
using ObroVik.AddIns.Common.OL;

namespace ObroVik.AddIns.AutoBCC.Classes
{
	[ComVisible(false)]
	public class Rules: List<Rule>
	{
		/// <summary>
		/// Outlook accounts used only by updateAccountsInfo after a load; copies made with
		/// Rules(Rules) share the same reference.
		/// </summary>
		private readonly AdxOutlookAccounts outlookAccounts;

		public Rules(AdxOutlookAccounts outlookAccounts)
		{
			this.outlookAccounts = outlookAccounts;
		}

		/// <summary>
		/// Builds a copy of source bound to a different accounts object, so rules can be loaded or
		/// edited against it.
		/// </summary>
		public Rules(AdxOutlookAccounts outlookAccounts, Rules source) : this(outlookAccounts)
		{
			Assign(source);
		}

		/// <summary>
		/// Copy that keeps the source's accounts reference.
		/// </summary>
		public Rules(Rules source) : this(source.outlookAccounts)
		{
			Assign(source);
		}

		/// <summary>
		/// Clears first, then adds a new Rule built from each source rule, so this list does not
		/// hold the source's Rule objects. Assign(this) would clear the list before the loop and
		/// leave it empty.
		/// </summary>
		public void Assign(Rules source)
		{
			Clear();
			foreach (Rule rule in source) {
				Add(new Rule(rule));
			}
		}

		/// <summary>
		/// Builds one Recipient element but does not attach it; the caller appends it. Any
		/// recipient type other than olCC is written as "BCC". The address is written twice: a flat
		/// Address line marked with a deprecated attribute, and a structured AddressEntry.
		/// readRecipient reads AddressEntry first and uses Address only when AddressEntry is
		/// absent.
		/// </summary>
		public static XmlNode AppendRecipientNode(XmlDocument doc, adxRecipient recipient)
		{
			System.Xml.XmlNode recipientNode = doc.CreateNode("element", "Recipient", string.Empty);

			recipientNode.AppendChild(doc.CreateNode("element", "Type", string.Empty)).InnerText = recipient.RecipientType == OlMailRecipientType.olCC ? "CC" : "BCC";

			System.Xml.XmlNode addressNode = recipientNode.AppendChild(doc.CreateNode("element", "Address", string.Empty));
			addressNode.InnerText = recipient.GetLegacyAddressLine();
			addressNode.Attributes.Append(doc.CreateAttribute("deprecated")).Value = 1.ToString();

			System.Xml.XmlNode addressEntryNode = recipientNode.AppendChild(doc.CreateNode("element", "AddressEntry", string.Empty));
			addressEntryNode.AppendChild(doc.CreateNode("element", "Name", string.Empty)).InnerText = recipient.DisplayName;
			addressEntryNode.AppendChild(doc.CreateNode("element", "Address", string.Empty)).InnerText = recipient.EMailAddress;
			addressEntryNode.AppendChild(doc.CreateNode("element", "Type", string.Empty)).InnerText = recipient.AddressType;

			return recipientNode;
		}

		/// <summary>
		/// A rule that is both disabled and invalid is counted in both totals. For example, three
		/// rules where one is disabled and invalid give Total 3, Inactive 1 and Invalid 1.
		/// </summary>
		public RulesStats GetStats()
		{
			RulesStats stats = new RulesStats();
			stats.TotalNumber = Count;
			stats.InactiveNumber = 0;
			stats.InvalidNumber = 0;
			foreach (Rule rule in this) {
				if (!rule.Enabled)
					stats.InactiveNumber++;
				if (!rule.Valid)
					stats.InvalidNumber++;
			}
			return stats;
		}

		/// <summary>
		/// Rules are matched by Caption with a case-sensitive compare, not by UID or reference. If
		/// two rules share a caption, the first one wins. Returns -1 when no caption matches.
		/// </summary>
		public int GetRuleIndex(Rule sourceRule)
		{
			foreach (Rule rule in this) {
				if (rule.Caption == sourceRule.Caption)
					return IndexOf(rule);
			}
			return -1;
		}

		/// <summary>
		/// Uses the same caption test as GetRuleIndex, so the two always agree on whether a rule is
		/// present.
		/// </summary>
		public bool ContainsRule(Rule sourceRule)
		{
			foreach (Rule rule in this) {
				if (rule.Caption == sourceRule.Caption)
					return true;
			}
			return false;
		}

		public void SaveToXML(string sFileName)
		{
			try {
				// Create a new Xml document
				XmlDocument Xoutdoc = new XmlDocument();

				// The root document, an element node
				XmlNode rootNode = Xoutdoc.CreateNode("element", "AbleBits.AutoBcc-Outlook", "");
				// The root name and this version attribute are what LoadFromXML checks; the root
				// name must match exactly or the file is ignored.
				rootNode.Attributes.Append(Xoutdoc.CreateAttribute("version"));
				rootNode.Attributes["version"].Value = "1.2";

				XmlNode mailRulesNode = Xoutdoc.CreateNode("element", "MailRules", "");

				foreach (Rule rule in this) {
					XmlNode mailRuleNode = Xoutdoc.CreateNode("element", "MailRule", "");

					mailRuleNode.AppendChild(Xoutdoc.CreateNode("element", "Name", "")).InnerText = rule.Caption;
					mailRuleNode.AppendChild(Xoutdoc.CreateNode("element", "UID", "")).InnerText = rule.UID;
					// State is written as its integer value. LoadFromXML does not read it back;
					// setState derives the state again.
					mailRuleNode.AppendChild(Xoutdoc.CreateNode("element", "State", "")).InnerText = ((int)rule.State).ToString();
					// bool.ToString gives "True" or "False". readRule compares against "True"
					// without regard to case.
					mailRuleNode.AppendChild(Xoutdoc.CreateNode("element", "Enabled", "")).InnerText = rule.Enabled.ToString();

					// The Recipients element is left out when the rule has no CC and no BCC
					// addresses. readRecipients then simply finds no nodes.
					if (rule.AddressCC.Count > 0 || rule.AddressBCC.Count > 0) {
						System.Xml.XmlNode recipientsNode = Xoutdoc.CreateNode("element", "Recipients", "");

						// CC recipients are written before BCC ones. On load, each recipient is
						// sorted by its Type element, so this order has no effect.
						foreach (adxRecipient recipient in rule.AddressCC) {
							recipientsNode.AppendChild(AppendRecipientNode(Xoutdoc, recipient));
						}
						foreach (adxRecipient recipient in rule.AddressBCC) {
							recipientsNode.AppendChild(AppendRecipientNode(Xoutdoc, recipient));
						}

						mailRuleNode.AppendChild(recipientsNode);
					}

					// Conditions are written only when the rule is not in the rsAll state, so any
					// condition lists held by such a rule are not saved.
					if (rule.State != RuleStateValues.rsAll) {
						System.Xml.XmlNode conditionsNode = Xoutdoc.CreateNode("element", "Conditions", "");

						// Each list is written only when it has entries. The type attribute, not
						// the element name, is what getConditionObject uses to pick the target
						// list on load.
						if (rule.IfSubject.Count > 0) {
							System.Xml.XmlNode conditionNode = Xoutdoc.CreateNode("element", "MultiValueCondition", "");
							conditionNode.Attributes.Append(Xoutdoc.CreateAttribute("type"));
							conditionNode.Attributes["type"].Value = "rsSubject";
							foreach (string value in rule.IfSubject) {
								conditionNode.AppendChild(Xoutdoc.CreateNode("element", "Value", "")).InnerText = value;
							}
							conditionsNode.AppendChild(conditionNode);
						}
						if (rule.IfAttachment.Count > 0) {
							System.Xml.XmlNode conditionNode = Xoutdoc.CreateNode("element", "MultiValueCondition", "");
							conditionNode.Attributes.Append(Xoutdoc.CreateAttribute("type"));
							conditionNode.Attributes["type"].Value = "rsAttachment";
							foreach (string value in rule.IfAttachment) {
								conditionNode.AppendChild(Xoutdoc.CreateNode("element", "Value", "")).InnerText = value;
							}
							conditionsNode.AppendChild(conditionNode);
						}
						if (rule.IfTo.Count > 0) {
							System.Xml.XmlNode conditionNode = Xoutdoc.CreateNode("element", "MultiValueCondition", "");
							conditionNode.Attributes.Append(Xoutdoc.CreateAttribute("type"));
							conditionNode.Attributes["type"].Value = "rsTO";
							foreach (string value in rule.IfTo) {
								conditionNode.AppendChild(Xoutdoc.CreateNode("element", "Value", "")).InnerText = value;
							}
							conditionsNode.AppendChild(conditionNode);
						}
						if (rule.IfCC.Count > 0) {
							System.Xml.XmlNode conditionNode = Xoutdoc.CreateNode("element", "MultiValueCondition", "");
							conditionNode.Attributes.Append(Xoutdoc.CreateAttribute("type"));
							conditionNode.Attributes["type"].Value = "rsCC";
							foreach (string value in rule.IfCC) {
								conditionNode.AppendChild(Xoutdoc.CreateNode("element", "Value", "")).InnerText = value;
							}
							conditionsNode.AppendChild(conditionNode);
						}
						if (rule.IfFrom.Count > 0) {
							System.Xml.XmlNode conditionNode = Xoutdoc.CreateNode("element", "MultiValueCondition", "");
							conditionNode.Attributes.Append(Xoutdoc.CreateAttribute("type"));
							conditionNode.Attributes["type"].Value = "rsFrom";
							foreach (string value in rule.IfFrom) {
								conditionNode.AppendChild(Xoutdoc.CreateNode("element", "Value", "")).InnerText = value;
							}
							conditionsNode.AppendChild(conditionNode);
						}
						if (rule.IfAccounts.Count > 0) {
							System.Xml.XmlNode conditionNode = Xoutdoc.CreateNode("element", "AccountCondition", "");
							conditionNode.Attributes.Append(Xoutdoc.CreateAttribute("type"));
							conditionNode.Attributes["type"].Value = "rsAccount";
							foreach (MailAccount value in rule.IfAccounts) {
								System.Xml.XmlNode accountNode = Xoutdoc.CreateNode("element", "Account", "");

								accountNode.AppendChild(Xoutdoc.CreateNode("element", "AccountName", "")).InnerText = value.AccountName;
								accountNode.AppendChild(Xoutdoc.CreateNode("element", "ProfileName", "")).InnerText = value.ProfileName;
								accountNode.AppendChild(Xoutdoc.CreateNode("element", "AccountNumber", "")).InnerText = value.AccountNumber;
								// MiniUID is written as 8 uppercase hex digits, for example 255
								// becomes "000000FF". readAccountCondition parses it back with
								// AllowHexSpecifier.
								accountNode.AppendChild(Xoutdoc.CreateNode("element", "MiniUID", "")).InnerText = value.MiniUID.ToString("X8");

								conditionNode.AppendChild(accountNode);
							}
							conditionsNode.AppendChild(conditionNode);
						}

						if (rule.ExceptSubject.Count > 0) {
							System.Xml.XmlNode conditionNode = Xoutdoc.CreateNode("element", "MultiValueCondition", "");
							conditionNode.Attributes.Append(Xoutdoc.CreateAttribute("type"));
							conditionNode.Attributes["type"].Value = "rsExceptSubject";
							foreach (string value in rule.ExceptSubject) {
								conditionNode.AppendChild(Xoutdoc.CreateNode("element", "Value", "")).InnerText = value;
							}
							conditionsNode.AppendChild(conditionNode);
						}
						if (rule.ExceptAttachment.Count > 0) {
							System.Xml.XmlNode conditionNode = Xoutdoc.CreateNode("element", "MultiValueCondition", "");
							conditionNode.Attributes.Append(Xoutdoc.CreateAttribute("type"));
							conditionNode.Attributes["type"].Value = "rsExceptAttachment";
							foreach (string value in rule.ExceptAttachment) {
								conditionNode.AppendChild(Xoutdoc.CreateNode("element", "Value", "")).InnerText = value;
							}
							conditionsNode.AppendChild(conditionNode);
						}
						if (rule.ExceptTo.Count > 0) {
							System.Xml.XmlNode conditionNode = Xoutdoc.CreateNode("element", "MultiValueCondition", "");
							conditionNode.Attributes.Append(Xoutdoc.CreateAttribute("type"));
							conditionNode.Attributes["type"].Value = "rsExceptTO";
							foreach (string value in rule.ExceptTo) {
								conditionNode.AppendChild(Xoutdoc.CreateNode("element", "Value", "")).InnerText = value;
							}
							conditionsNode.AppendChild(conditionNode);
						}
						if (rule.ExceptCC.Count > 0) {
							System.Xml.XmlNode conditionNode = Xoutdoc.CreateNode("element", "MultiValueCondition", "");
							conditionNode.Attributes.Append(Xoutdoc.CreateAttribute("type"));
							conditionNode.Attributes["type"].Value = "rsExceptCC";
							foreach (string value in rule.ExceptCC) {
								conditionNode.AppendChild(Xoutdoc.CreateNode("element", "Value", "")).InnerText = value;
							}
							conditionsNode.AppendChild(conditionNode);
						}
						if (rule.ExceptFrom.Count > 0) {
							System.Xml.XmlNode conditionNode = Xoutdoc.CreateNode("element", "MultiValueCondition", "");
							conditionNode.Attributes.Append(Xoutdoc.CreateAttribute("type"));
							conditionNode.Attributes["type"].Value = "rsExceptFrom";
							foreach (string value in rule.ExceptFrom) {
								conditionNode.AppendChild(Xoutdoc.CreateNode("element", "Value", "")).InnerText = value;
							}
							conditionsNode.AppendChild(conditionNode);
						}
						if (rule.ExceptAccounts.Count > 0) {
							System.Xml.XmlNode conditionNode = Xoutdoc.CreateNode("element", "AccountCondition", "");
							conditionNode.Attributes.Append(Xoutdoc.CreateAttribute("type"));
							conditionNode.Attributes["type"].Value = "rsExceptAccount";
							foreach (MailAccount value in rule.ExceptAccounts) {
								System.Xml.XmlNode accountNode = Xoutdoc.CreateNode("element", "Account", "");

								accountNode.AppendChild(Xoutdoc.CreateNode("element", "AccountName", "")).InnerText = value.AccountName;
								accountNode.AppendChild(Xoutdoc.CreateNode("element", "ProfileName", "")).InnerText = value.ProfileName;
								accountNode.AppendChild(Xoutdoc.CreateNode("element", "AccountNumber", "")).InnerText = value.AccountNumber;
								accountNode.AppendChild(Xoutdoc.CreateNode("element", "MiniUID", "")).InnerText = value.MiniUID.ToString("X8");

								conditionNode.AppendChild(accountNode);
							}
							conditionsNode.AppendChild(conditionNode);
						}

						mailRuleNode.AppendChild(conditionsNode);
					}

					mailRulesNode.AppendChild(mailRuleNode);
				}
				rootNode.AppendChild(mailRulesNode);

				Xoutdoc.AppendChild(rootNode);
				//save the output to a file

				string dir = Path.GetDirectoryName(sFileName);
				// GetDirectoryName returns an empty string for a bare file name. In that case no
				// directory is created and the file is saved relative to the current directory.
				if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir)) {
					Directory.CreateDirectory(dir);
				}

				// Nothing is written until the whole document is built, so a failure earlier in
				// the method leaves any existing file unchanged.
				Xoutdoc.Save(sFileName);
			}
			catch (Exception e) {
				AddinManager.Logger.AddException("Rules.SaveToXML", e);
			}
		}

		public void LoadFromXML(string sFileName)
		{
			try {
				// Clearing first means a missing file, an empty document or a wrong root all leave
				// an empty list rather than the old rules.
				Clear();

				if (!File.Exists(sFileName)) {
					return;
				}

				XmlDocument inputDoc = new XmlDocument();
				// With no resolver set, external DTDs and entities referenced by the file are not
				// fetched while it loads.
				inputDoc.XmlResolver = null;

				inputDoc.Load(sFileName);

				XmlElement root = inputDoc.DocumentElement;
				if (root == null) {
					return;
				}

				if (root.Name != "AbleBits.AutoBcc-Outlook") {
					return;
				}

				// Rules are added one at a time. If a later rule throws, the earlier ones stay in
				// the list and updateAccountsInfo is skipped.
				foreach (XmlNode mailRuleNode in root.SelectNodes("MailRules/MailRule")) {
					Add(readRule(mailRuleNode, new Rule()));
				}

				// Runs only after every rule is read, so each rule's account conditions are filled
				// before they are matched to the Outlook accounts.
				updateAccountsInfo();
			}
			catch (Exception e) {
				AddinManager.Logger.AddException("Rules.LoadFromXML", e);
			}
		}

		private Rule readRule(XmlNode mailRuleNode, Rule rule)
		{
			// A missing Name, UID or Enabled element makes the indexer return null, and the
			// resulting exception ends the whole load.
			rule.Caption = mailRuleNode["Name"].InnerText;
			rule.UID = mailRuleNode["UID"].InnerText;
			rule.Enabled = string.Equals(mailRuleNode["Enabled"].InnerText, "True", StringComparison.InvariantCultureIgnoreCase);

			readRecipients(mailRuleNode, rule);
			readConditions(mailRuleNode, rule);

			// State is not taken from the file; setState runs only after the recipients and
			// conditions are filled in.
			rule.setState();

			return rule;
		}

		private void readRecipients(XmlNode mailRuleNode, Rule rule)
		{
			// The lists are cleared before reading, so a rule passed in with existing addresses is
			// overwritten rather than merged.
			rule.AddressCC.Clear();
			rule.AddressBCC.Clear();

			foreach (System.Xml.XmlNode addressNode in mailRuleNode.SelectNodes("Recipients/Recipient")) {
				adxRecipient recipient = readRecipient(addressNode);

				// Recipients are sorted by the type readRecipient set. Any other type is added to
				// neither list.
				if (recipient.RecipientType == OlMailRecipientType.olCC)
					rule.AddressCC.Add(recipient);
				else if (recipient.RecipientType == OlMailRecipientType.olBCC)
					rule.AddressBCC.Add(recipient);
			}
		}

		private adxRecipient readRecipient(XmlNode recipientNode)
		{
			adxRecipient recipient = new adxRecipient();

			// A Type other than CC or BCC (case-insensitive) leaves RecipientType as the new
			// object had it.
			string value = recipientNode["Type"].InnerText;
			if (string.Equals(value, "CC", StringComparison.InvariantCultureIgnoreCase)) {
				recipient.RecipientType = OlMailRecipientType.olCC;
			}
			else if (string.Equals(value, "BCC", StringComparison.InvariantCultureIgnoreCase)) {
				recipient.RecipientType = OlMailRecipientType.olBCC;
			}

			XmlElement addressEntryNode = recipientNode["AddressEntry"];
			// Files that have only the flat Address line are parsed with ParseAddressLine;
			// otherwise the structured entry is used and Address is ignored.
			if (addressEntryNode != null) {
				recipient.DisplayName = addressEntryNode["Name"].InnerText;
				recipient.EMailAddress = addressEntryNode["Address"].InnerText;
				recipient.AddressType = addressEntryNode["Type"].InnerText;
			}
			else {
				string addressLine = recipientNode["Address"].InnerText;

				recipient.ParseAddressLine(addressLine);
			}

			return recipient;
		}

		private void readConditions(XmlNode mailRuleNode, Rule rule)
		{
			// Every child element of Conditions is read whatever its name. The target list is
			// chosen by the type attribute, and a missing attribute causes an exception.
			foreach (XmlNode conditionNode in mailRuleNode.SelectNodes("Conditions/*")) {
				// The object returned is the rule's own list, so filling it changes the rule in
				// place.
				object conditionObject = getConditionObject(conditionNode.Attributes["type"].Value, rule);
				readCondition(conditionNode, conditionObject);
			}
		}

		private void readCondition(XmlNode conditionNode, object conditionObject)
		{
			// The reader is chosen by the runtime type of the target list, not by the element
			// name. An account list gets the Account reader, and a value list gets the plain text
			// reader.
			if (conditionObject is MailAccounts) {
				readAccountCondition(conditionNode, (MailAccounts)conditionObject);
			}
			else if (conditionObject is ValueList) {
				readMultiValueCondition(conditionNode, (ValueList)conditionObject);
			}
			else {
				throw new ApplicationException(string.Format("Can not read the data for an object of the type {1}", conditionObject.GetType().FullName));
			}
		}

		private static void readMultiValueCondition(XmlNode conditionNode, ValueList conditionValueList)
		{
			// Clearing first means a repeated condition of the same type replaces the earlier one
			// instead of adding to it.
			conditionValueList.Clear();
			// Each child node's text becomes one value, without checking the child's element name.
			foreach (System.Xml.XmlNode valueNode in conditionNode.ChildNodes) {
				conditionValueList.Add(valueNode.InnerText);
			}
		}

		private object getConditionObject(string conditionName, Rule rule)
		{
			object conditionObject = null;
			// Maps each type string written by SaveToXML to the matching list on the rule. The
			// strings are compared case-sensitively.
			switch (conditionName) {
				//Multi-Value Conditions
				case "rsSubject":
					conditionObject = rule.IfSubject;
					break;
				case "rsAttachment":
					conditionObject = rule.IfAttachment;
					break;
				case "rsTO":
					conditionObject = rule.IfTo;
					break;
				case "rsCC":
					conditionObject = rule.IfCC;
					break;
				case "rsFrom":
					conditionObject = rule.IfFrom;
					break;
				//Except Rules
				case "rsExceptSubject":
					conditionObject = rule.ExceptSubject;
					break;
				case "rsExceptAttachment":
					conditionObject = rule.ExceptAttachment;
					break;
				case "rsExceptTO":
					conditionObject = rule.ExceptTo;
					break;
				case "rsExceptCC":
					conditionObject = rule.ExceptCC;
					break;
				case "rsExceptFrom":
					conditionObject = rule.ExceptFrom;
					break;
				//Account Rules
				case "rsAccount":
					conditionObject = rule.IfAccounts;
					break;
				case "rsExceptAccount":
					conditionObject = rule.ExceptAccounts;
					break;
				default:
					// An unknown type string aborts the whole load, which LoadFromXML catches and
					// logs.
					throw new ApplicationException(string.Format("Unknown condition name {0}.", conditionName));
			}

			return conditionObject;
		}

		private void readAccountCondition(XmlNode accountConditionNode, MailAccounts conditionMailAccounts)
		{
			// Each Account child becomes a new MailAccount. A missing field or a MiniUID that is
			// not valid hex throws and ends the load.
			conditionMailAccounts.Clear();
			foreach (XmlNode accountNode in accountConditionNode.ChildNodes) {
				MailAccount mailAccount = new MailAccount();

				mailAccount.ProfileName = accountNode["ProfileName"].InnerText;
				mailAccount.AccountName = accountNode["AccountName"].InnerText;
				mailAccount.AccountNumber = accountNode["AccountNumber"].InnerText;
				// Parses the hex form that SaveToXML wrote, for example "000000FF" gives 255.
				mailAccount.MiniUID = uint.Parse(accountNode["MiniUID"].InnerText, NumberStyles.AllowHexSpecifier);

				conditionMailAccounts.Add(mailAccount);
			}
		}

		/// <summary>
		/// Hands the stored Outlook accounts to each rule so its loaded account conditions can be
		/// updated against them.
		/// </summary>
		private void updateAccountsInfo()
		{
			foreach (Rule rule in this) {
				rule.UpdateRuleAccounts(this.outlookAccounts);
			}
		}
	}
}
