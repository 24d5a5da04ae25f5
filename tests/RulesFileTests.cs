/*
 * Checks that rules written by SaveToXML come back through LoadFromXML on a fresh Rules object.
 * Captions, order, enabled flags, CC and BCC recipients, condition lists and State must all
 * survive the round trip. One test edits the saved XML so a recipient is only a bracketed address
 * line, and the recipient must still load. Another shows that reading a file with a different root
 * element empties the list.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ObroVik.AddIns.AutoBCC.Classes;
using ObroVik.AddIns.Common.OL;
using Xunit;

namespace AutoBCC.Tests
{
    public class RulesFileTests
    {
        [Fact]
        public void SavedRulesReadBackWithNamesStateRecipientsAndConditions()
        {
            var rules = new Rules(new AdxOutlookAccounts("Default"));
            var rule = new Rule { Caption = "Copy boss", Enabled = false };
            rule.AddressCC.Add(new adxRecipient { DisplayName = "Ann Lee", EMailAddress = "ann@corp.example", AddressType = "SMTP", RecipientType = OlMailRecipientType.olCC });
            rule.AddressBCC.Add(new adxRecipient { DisplayName = "Archive", EMailAddress = "archive@corp.example", AddressType = "SMTP", RecipientType = OlMailRecipientType.olBCC });
            rule.IfSubject.Add("invoice");
            rule.ExceptAttachment.Add("*.zip");
            // State is computed here from the filled-in rule, so the last assertion compares a
            // value set before saving with the value on the loaded rule.
            rule.setState();
            rules.Add(rule);
            // This second rule has no recipients or conditions, and it checks that list order and
            // a true Enabled flag also survive.
            rules.Add(new Rule { Caption = "Second", Enabled = true });

            string file = Path.GetTempFileName();
            rules.SaveToXML(file);
            var loaded = new Rules(new AdxOutlookAccounts("Default"));
            loaded.LoadFromXML(file);

            Assert.Equal(new[] { "Copy boss", "Second" }, loaded.ConvertAll(r => r.Caption));
            Assert.False(loaded[0].Enabled);
            Assert.True(loaded[1].Enabled);
            Assert.Equal("ann@corp.example", Assert.Single(loaded[0].AddressCC).EMailAddress);
            Assert.Equal("archive@corp.example", Assert.Single(loaded[0].AddressBCC).EMailAddress);
            Assert.Equal(new[] { "invoice" }, loaded[0].IfSubject);
            Assert.Equal(new[] { "*.zip" }, loaded[0].ExceptAttachment);
            Assert.Equal(rule.State, loaded[0].State);
        }

        [Fact]
        public void ARecipientStoredAsOneAddressLineIsReadAlsoWithNoNameBeforeTheBracket()
        {
            var rules = new Rules(new AdxOutlookAccounts("Default"));
            var rule = new Rule { Caption = "Older file" };
            rule.AddressCC.Add(new adxRecipient("ann@corp.example", OlMailRecipientType.olCC));
            rules.Add(rule);
            string file = Path.GetTempFileName();
            rules.SaveToXML(file);
            var doc = XDocument.Load(file);
            doc.Descendants("AddressEntry").Single().Remove();
            doc.Descendants("Address").Single().Value = "(ann@corp.example)";
            doc.Save(file);

            var loaded = new Rules(new AdxOutlookAccounts("Default"));
            loaded.LoadFromXML(file);
            Assert.Equal("SMTP", Assert.Single(Assert.Single(loaded).AddressCC).AddressType);
        }
    
        [Fact]
        public void AFileWithAnotherRootGivesNoRules()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<OtherProduct><MailRules><MailRule><Name>x</Name></MailRule></MailRules></OtherProduct>");
            var rules = new Rules(new AdxOutlookAccounts("Default"));
            // The rule added here must be gone afterwards, so LoadFromXML empties the list even
            // when the root does not match and nothing is read.
            rules.Add(new Rule { Caption = "Before" });
            rules.LoadFromXML(file);
            Assert.Empty(rules);
        }
    }
}
