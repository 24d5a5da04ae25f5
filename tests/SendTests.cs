/*
 * Runs the add-in's send path against a test Outlook profile. Most tests write rules to the user's
 * rules file, connect the module through TestHost, build a MailItem and pass it to the manager's
 * private ItemSend handler, then check the recipients and the Cancel flag. Other tests skip
 * sending and call Rule.Validate through MailItemInfo to show how conditions, exceptions, accounts
 * and the Enabled flag decide a match. Dispose restores the option flags, disconnects the module
 * and deletes the rules file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Interop.Outlook.StandIn;
using ObroVik.AddIns.AutoBCC;
using ObroVik.AddIns.AutoBCC.Classes;
using ObroVik.MSO;
using Xunit;
using OL = ObroVik.AddIns.Common.OL.OlMailRecipientType;

namespace AutoBCC.Tests
{
    /// <summary>
    /// The licence gate keeps the send handler unhooked, so these tests call the manager's
    /// handler themselves, as Outlook's ItemSend would.
    /// </summary>
    public class SendTests : IDisposable
    {
        private readonly OutlookApplication app = TestHost.LoadProfile();
        private AddinModule module;

        public SendTests()
        {
            // Notifications are off by default so sends show no popup; tests that need one switch
            // it on themselves.
            Options.UserOptions.ShowNotification = false;
        }

        public void Dispose()
        {
            Options.UserOptions.ShowNotification = true;
            Options.UserOptions.ShowConfirmationOrInformation = true;
            if (module != null)
                TestHost.Disconnect(module);
            File.Delete(Options.UserOptions.RulesFileName);
        }

        private static Rule CopyRule(string name, string cc, string bcc)
        {
            var rule = new Rule { Caption = name, Enabled = true };
            if (cc != null)
                rule.AddressCC.Add(new adxRecipient(cc, OL.olCC));
            if (bcc != null)
                rule.AddressBCC.Add(new adxRecipient(bcc, OL.olBCC));
            return rule;
        }

        /// <summary>
        /// Calls setState on each rule before saving it. The file is written before
        /// TestHost.Connect runs, so it is already in place when the module connects.
        /// </summary>
        private void Connect(params Rule[] rules)
        {
            var saved = new Rules(new AdxOutlookAccounts("Test"));
            foreach (var rule in rules)
            {
                rule.setState();
                saved.Add(rule);
            }
            saved.SaveToXML(Options.UserOptions.RulesFileName);
            module = TestHost.Connect(app);
        }

        /// <summary>
        /// Attachments is a params array that follows optional parameters, so a caller that
        /// attaches files must pass every earlier argument by position, as in Mail(to, null,
        /// "Invoice 12", null, null, "secret.txt").
        /// </summary>
        private MailItem Mail(string to, string cc = null, string subject = "Hello", string onBehalfOf = null, string account = null, params string[] attachments)
        {
            var mail = (MailItem)app.CreateItem(OlItemType.olMailItem);
            mail.Subject = subject;
            mail.Recipients.Add(to).Type = (int)OL.olTo;
            if (cc != null)
                mail.Recipients.Add(cc).Type = (int)OL.olCC;
            // Recipients are resolved before the mail reaches the handler. Addresses counts only
            // resolved entries.
            mail.Recipients.ResolveAll();
            if (onBehalfOf != null)
                mail.SentOnBehalfOfName = onBehalfOf;
            if (account != null)
                mail.SendUsingAccount = app.Session.Accounts.Cast<Account>().Single(a => a.DisplayName == account);
            foreach (var file in attachments)
                mail.Attachments.Add(file);
            return mail;
        }

        private ADXOlItemSendEventArgs Send(MailItem mail)
        {
            var args = new ADXOlItemSendEventArgs(mail, false);
            var manager = AddinManager.Getinstance();
            // events_ItemSend is private, so it is found by name through reflection. If it were
            // renamed, GetMethod would return null and the call would throw
            // NullReferenceException.
            typeof(AddinManager).GetMethod("events_ItemSend", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(manager, new object[] { manager.events, args });
            return args;
        }

        private static string[] Addresses(MailItem mail, uint type)
        {
            return mail.Recipients.Cast<Recipient>().Where(r => r.Type == type && r.Resolved).Select(r => r.AddressEntry.Address).ToArray();
        }

        private bool Matches(Rule rule, MailItem mail)
        {
            // Connecting with no rules still gives the manager the OutlookAccounts that
            // MailItemInfo is built from.
            if (module == null)
                Connect();
            // setState runs on every check, so a rule changed between calls is judged by its new
            // settings; for example, Enabled = false in the disabled-rule test.
            rule.setState();
            return rule.Validate(new MailItemInfo(AddinManager.Getinstance().OutlookAccounts, mail));
        }

        [Fact]
        public void RulesAddCcAndBccToTheMail()
        {
            Connect(CopyRule("Boss", "ann@corp.example", "bob@corp.example"));
            var mail = Mail("client@other.example");

            Assert.False(Send(mail).Cancel);
            Assert.Equal(new[] { "ann@corp.example" }, Addresses(mail, OL.olCC));
            Assert.Equal(new[] { "bob@corp.example" }, Addresses(mail, OL.olBCC));
        }

        /// <summary>
        /// The Boss rule adds one CC and one BCC, so a kept addition gives 3 recipients. Send
        /// without and Cancel leave only the To recipient, and only Cancel sets Cancel.
        /// </summary>
        [Theory]
        [InlineData("buttonSend", false, 3)]
        [InlineData("buttonSendWithout", false, 1)]
        [InlineData("buttonCancel", true, 1)]
        public void TheConfirmationDialogAddsSendsWithoutOrCancels(string button, bool cancelled, int recipients)
        {
            Options.UserOptions.ShowNotification = true;
            Options.UserOptions.ShowConfirmationOrInformation = false;
            Connect(CopyRule("Boss", "ann@corp.example", "bob@corp.example"));
            var mail = Mail("client@other.example");

            // The answer is arranged before Send because the dialog appears during the handler
            // call.
            TestHost.Answer<frmAutoBccResult>(button);
            Assert.Equal(cancelled, Send(mail).Cancel);
            Assert.Equal(recipients, mail.Recipients.Count);
        }

        [Fact]
        public void ThePopupShowsTheAddedAddresses()
        {
            Options.UserOptions.ShowNotification = true;
            Connect(CopyRule("Boss", "ann@corp.example", "bob@corp.example"));

            Assert.False(Send(Mail("client@other.example")).Cancel);
            var popup = TestHost.Get<AutoBccPopup>(AddinManager.Getinstance(), "popupForm");
            // Collects the text of each top-level popup control and of its direct children, so an
            // address is found at either level.
            var texts = popup.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(c.Controls.Cast<Control>())).Select(c => c.Text).ToList();
            Assert.Contains(texts, t => t.Contains("ann@corp.example"));
            Assert.Contains(texts, t => t.Contains("bob@corp.example"));
            popup.Close();
        }
    
        [Fact]
        public void ConditionsAreJoinedByAndExceptionsByOr()
        {
            var rule = CopyRule("Invoices", "ann@corp.example", null);
            rule.IfSubject.Add("invoice");
            rule.IfTo.Add("client@other.example");
            rule.ExceptSubject.Add("private");
            rule.ExceptAttachment.Add("secret");

            // Invoice 12 passes because both conditions hold, and the subject test ignores case.
            // Each later mail either misses one condition or hits one exception, and either one is
            // enough to fail.
            Assert.True(Matches(rule, Mail("client@other.example", subject: "Invoice 12")));
            Assert.False(Matches(rule, Mail("client@other.example", subject: "Hello")));
            Assert.False(Matches(rule, Mail("someone@other.example", subject: "Invoice 12")));
            Assert.False(Matches(rule, Mail("client@other.example", subject: "Invoice 12 private")));
            Assert.False(Matches(rule, Mail("client@other.example", null, "Invoice 12", null, null, "secret.txt")));
        }

        [Fact]
        public void ToAndCcNamingTheSameAddressAreJoinedByOr()
        {
            var same = CopyRule("Ann", "bob@corp.example", null);
            same.IfTo.Add("ann@corp.example");
            same.IfCC.Add("ann@corp.example");
            // ann is only in CC, yet the rule matches. When the same address is in IfTo and IfCC,
            // finding it in either field is enough.
            Assert.True(Matches(same, Mail("client@other.example", "ann@corp.example")));

            var different = CopyRule("Ann and Bob", "bob@corp.example", null);
            different.IfTo.Add("ann@corp.example");
            different.IfCC.Add("client@other.example");
            // With different addresses, each condition is checked against its own field, so
            // swapping To and CC turns a miss into a match.
            Assert.False(Matches(different, Mail("client@other.example", "ann@corp.example")));
            Assert.True(Matches(different, Mail("ann@corp.example", "client@other.example")));
        }

        [Fact]
        public void AttachmentStarMatchesAnyAttachmentAndSentOnBehalfMatchesTheRepresentedSender()
        {
            var attached = CopyRule("Files", "ann@corp.example", null);
            attached.IfAttachment.Add("*");
            // A pattern of * only requires at least one attachment, so the same rule fails on a
            // mail with none.
            Assert.True(Matches(attached, Mail("client@other.example", null, "Hello", null, null, "report.pdf")));
            Assert.False(Matches(attached, Mail("client@other.example")));

            var onBehalf = CopyRule("For Bob", "ann@corp.example", null);
            onBehalf.IfFrom.Add("bob@corp.example");
            Assert.True(Matches(onBehalf, Mail("client@other.example", onBehalfOf: "Bob Stone")));
            Assert.False(Matches(onBehalf, Mail("client@other.example")));
        }

        [Fact]
        public void DisabledRulesNeverMatchAndApplyToAllRulesAlwaysDo()
        {
            var all = CopyRule("All", "ann@corp.example", null);
            Assert.True(Matches(all, Mail("client@other.example")));
            all.Enabled = false;
            Assert.False(Matches(all, Mail("client@other.example")));
        }

        [Fact]
        public void TheSendingAccountIsMatchedByItsNumberOrByAnAddressOnlyOneAccountHas()
        {
            Connect();
            var accounts = AddinManager.Getinstance().OutlookAccounts;
            var home = CopyRule("Home", "ann@corp.example", null);
            // IfAccounts holds entries taken from the connected manager's OutlookAccounts.
            home.IfAccounts.Add(accounts.Single(a => a.AccountName == "Home"));
            Assert.True(Matches(home, Mail("client@other.example", account: "Home")));
            Assert.False(Matches(home, Mail("client@other.example", account: "Work")));

            const string primarySendAccount = "http://schemas.microsoft.com/mapi/proptag/0x0E28001E";
            var renamed = Mail("client@other.example");
            // The value carries an address and the name Renamed, which no account has, yet
            // MailItemInfo is expected to settle on Home.
            renamed.PropertyAccessor.SetProperty(primarySendAccount, "00000099\x01me@home.example\x01Renamed");
            Assert.Equal("Home", new MailItemInfo(accounts, renamed).SendUsingAccount.AccountName);

            TestHost.Disconnect(module);
            module = TestHost.Connect(TestHost.LoadProfile(homeAddress: "me@work.example"));
            var shared = (MailItem)app.CreateItem(OlItemType.olMailItem);
            shared.PropertyAccessor.SetProperty(primarySendAccount, "00000099\x01me@work.example\x01Renamed");
            Assert.Equal("Work", new MailItemInfo(AddinManager.Getinstance().OutlookAccounts, shared).SendUsingAccount.AccountName);
        }

        [Fact]
        public void AnAddressAlreadyOnTheMailIsNotAddedTwice()
        {
            // Both rules add ann, who is already in CC, and she still appears only once.
            Connect(CopyRule("Boss", "ann@corp.example", null), CopyRule("Boss again", "ann@corp.example", null));
            var mail = Mail("client@other.example", "ann@corp.example");

            Assert.False(Send(mail).Cancel);
            Assert.Equal(new[] { "ann@corp.example" }, Addresses(mail, OL.olCC));
        }

        [Fact]
        public void AnAddressOutlookCannotResolveCancelsTheSendWithAWarning()
        {
            // Outlook cannot resolve "nobody at all". After the warning is answered Yes, the send
            // is cancelled and the mail keeps only its To recipient.
            Connect(CopyRule("Broken", "nobody at all", null));
            var mail = Mail("client@other.example");

            TestHost.Answer<ObroVik.AddIns.Forms.adxMessageBoxForm>("buttonYes");
            Assert.True(Send(mail).Cancel);
            Assert.Equal(1, mail.Recipients.Count);
        }
    }
}
