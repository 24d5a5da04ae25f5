/*
 * Drives the add-in's settings form, about and trial forms, message boxes, support mail and help
 * links through their real UI, answering each modal form from a timer as a user would. Each test
 * queues steps with Answer, makes the blocking call that shows the forms, then calls Rethrow to
 * report a failed step or a step never reached, and finally checks options, registry values, rule
 * files or the texts shown. The constructor records the user options and whether the user's
 * options key existed, and Dispose restores them. Dispose also deletes the settings form's saved
 * values, the temporary rule files and the rules file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Interop.Outlook.StandIn;
using Microsoft.Win32;
using ObroVik.AddIns.AutoBCC;
using ObroVik.AddIns.AutoBCC.Classes;
using ObroVik.AddIns.AutoBCC.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Forms;
using ObroVik.AddIns.Templates;
using Xunit;
using OL = ObroVik.AddIns.Common.OL.OlMailRecipientType;
using Ui = ObroVik.AddIns.Templates.Localization.ui;

namespace AutoBCC.Tests
{
    /// <summary>
    /// The settings screen, the about and trial forms, the support mail, help and the message box.
    /// Modal forms are answered as a user would, in the order they show.
    /// </summary>
    public class SettingsTests : IDisposable
    {
        /// <summary>
        /// The options key, under the current user for the user's options and under the machine
        /// for the administrator's.
        /// </summary>
        private const string OptionsKey = @"Software\Add-in Express\Auto BCC for Outlook";
        /// <summary>
        /// Dispose deletes only the values here whose names start with the full type name of
        /// frmSettings plus a dot, so values saved for other forms stay.
        /// </summary>
        private const string FormSettingsKey = @"Software\Add-in Express\Form Settings";

        /// <summary>
        /// Field initialisers run before the constructor body, so the profile is loaded before the
        /// module is connected to it.
        /// </summary>
        private readonly OutlookApplication app = TestHost.LoadProfile();
        private readonly AddinModule module;
        /// <summary>
        /// Lets Dispose choose between saving the restored options over a key that was already
        /// there and deleting a key the tests created.
        /// </summary>
        private readonly bool userKeyExisted;
        /// <summary>
        /// Holds notification, confirmation-or-information and logging in that order; Dispose
        /// writes them back by index, so both places must keep the same order.
        /// </summary>
        private readonly bool[] savedOptions;
        /// <summary>
        /// Temporary rule files to delete in Dispose; the rules file is not added, because Dispose
        /// always deletes it separately.
        /// </summary>
        private readonly List<string> files = new List<string>();
        /// <summary>
        /// Texts of the message boxes answered through Message, in the order they showed, for tests
        /// to compare.
        /// </summary>
        private readonly List<string> shownMessages = new List<string>();
        /// <summary>
        /// Every timer armed by answerNext; a timer is only stopped when its step runs, so Dispose
        /// disposes them all here.
        /// </summary>
        private readonly List<System.Windows.Forms.Timer> timers = new List<System.Windows.Forms.Timer>();
        /// <summary>
        /// First exception from a step, or the timeout; once set, every later tick cancels the top
        /// modal form until none is left.
        /// </summary>
        private System.Exception failure;
        /// <summary>
        /// Steps not yet taken from the queue; Rethrow asserts zero, so a step whose form never
        /// showed fails the test.
        /// </summary>
        private int unanswered;

        public SettingsTests()
        {
            // Checked before the module connects, so it reflects the key as it was before the
            // test.
            using (var key = Registry.CurrentUser.OpenSubKey(OptionsKey))
                userKeyExisted = key != null;
            savedOptions = new[] { Options.UserOptions.ShowNotification, Options.UserOptions.ShowConfirmationOrInformation, Options.UserOptions.EnableLogging };
            module = TestHost.Connect(app);
        }

        public void Dispose()
        {
            // Timers go first so that no pending tick acts on a form while the module disconnects.
            foreach (var timer in timers)
                timer.Dispose();
            TestHost.Disconnect(module);
            Options.UserOptions.ShowNotification = savedOptions[0];
            Options.UserOptions.ShowConfirmationOrInformation = savedOptions[1];
            Options.UserOptions.EnableLogging = savedOptions[2];
            // An existing key gets the restored values saved back; otherwise the whole key is
            // deleted, and the false argument keeps a missing key from throwing.
            if (userKeyExisted)
                Options.UserOptions.Save();
            else
                Registry.CurrentUser.DeleteSubKeyTree(OptionsKey, false);
            // Opened writable so values can be deleted; it is null when the settings form never
            // saved anything.
            using (var key = Registry.CurrentUser.OpenSubKey(FormSettingsKey, true))
                if (key != null)
                    foreach (string name in key.GetValueNames().Where(n => n.StartsWith(typeof(frmSettings).FullName + ".")))
                        key.DeleteValue(name);
            // The rules file is added to the list so that no test leaves rules behind for the next
            // one.
            foreach (string file in files.Concat(new[] { Options.UserOptions.RulesFileName }))
                File.Delete(file);
        }

        #region Answering modal forms

        /// <summary>
        /// One expected modal form: a predicate that picks the form and the action run on it once
        /// it is the top modal form.
        /// </summary>
        private sealed class Step
        {
            public Func<Form, bool> Matches;
            public Action<Form> Act;
        }

        /// <summary>
        /// Matches any form of type T or a type derived from it, and casts it for the action.
        /// </summary>
        private static Step On<T>(Action<T> act) where T : Form
        {
            return new Step { Matches = f => f is T, Act = f => act((T)f) };
        }

        /// <summary>
        /// Finds the button through the form's private field of that name and presses it, as a
        /// user's click would.
        /// </summary>
        private static Step Click<T>(string button) where T : Form
        {
            return On<T>(f => TestHost.Get<IButtonControl>(f, button).PerformClick());
        }

        /// <summary>
        /// Types the path into the next file dialog and clicks its Open/Save button. Under Mono the
        /// dialog is a managed form owned by the FileDialog.
        /// </summary>
        private static Step ChooseFile(string path)
        {
            // A form matches when its type is nested in CommonDialog; the FileDialog is read from
            // that form's owner field, and its private combo box and button are reached by
            // reflection on FileDialog.
            return new Step
            {
                Matches = f => f.GetType().DeclaringType == typeof(CommonDialog),
                Act = f =>
                {
                    var dialog = TestHost.Get<FileDialog>(f, "owner");
                    // The name must be typed before the button is pressed, since the button acts
                    // on the combo box's text.
                    Get<ComboBox>(dialog, typeof(FileDialog), "fileNameComboBox").Text = path;
                    Get<Button>(dialog, typeof(FileDialog), "openSaveButton").PerformClick();
                }
            };
        }

        /// <summary>
        /// Keeps the text of the next message box and clicks one of its buttons.
        /// </summary>
        private Step Message(string button)
        {
            return On<adxMessageBoxForm>(f =>
            {
                // The text is read before the click, because the click closes the form.
                shownMessages.Add(TestHost.Get<Label>(f, "labelText").Text);
                TestHost.Get<IButtonControl>(f, button).PerformClick();
            });
        }

        /// <summary>
        /// Looks the field up on the given type, not the runtime type, so a private field declared
        /// on a base class can be read; a wrong name makes GetField return null and the GetValue
        /// call throw.
        /// </summary>
        private static T Get<T>(object target, Type type, string field)
        {
            return (T)type.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>
        /// Runs the steps, in order, on the modal forms that show next; arrange it before the call
        /// that shows them. A failing step, or a modal form left unanswered for 10 seconds, closes
        /// the open modal forms so the call returns, and Rethrow reports it.
        /// </summary>
        private void Answer(params Step[] steps)
        {
            // Each step taken from the queue lowers this by one, so Rethrow sees zero only when
            // every step found its form.
            unanswered = steps.Length;
            // The first timer has no last form, so any modal form that matches the first step can
            // be answered.
            answerNext(new Queue<Step>(steps), null);
        }

        /// <summary>
        /// A timer does not tick again while its own Tick runs, and a step may open the next modal
        /// form from there, so each step arms a new timer for the steps after it first.
        /// </summary>
        private void answerNext(Queue<Step> queue, Form last)
        {
            // Each timer has its own stopwatch, so the 10 seconds count from when this step began
            // waiting, not from the start of the test.
            var waiting = Stopwatch.StartNew();
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timers.Add(timer);
            timer.Tick += (sender, e) =>
            {
                // OpenForms keeps the order forms opened in, so the last visible modal one is the
                // form in front, such as a message box over the settings form.
                var top = System.Windows.Forms.Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
                // Setting Cancel closes the modal form and lets its ShowDialog return; the timer
                // keeps ticking, so a failure with a message box open over settings cancels the
                // message box on one tick and the settings form on a later one.
                if (top != null && (failure != null || waiting.Elapsed.TotalSeconds > 10))
                {
                    if (failure == null)
                        failure = new TimeoutException("A modal form was not answered: " + top.GetType().FullName);
                    top.DialogResult = DialogResult.Cancel;
                    return;
                }
                // Waits while no steps remain, no modal form is up, the form is the one the
                // previous step answered and is still closing, or the next step wants a different
                // form.
                if (queue.Count == 0 || top == null || top == last || !queue.Peek().Matches(top))
                    return;
                // Stopped first so this timer never answers twice; the next timer is armed before
                // the action, with this form as last, because the action may open a nested modal
                // form and not return until that form closes.
                timer.Stop();
                var step = queue.Dequeue();
                unanswered--;
                answerNext(queue, top);
                try
                {
                    // An exception thrown out of Tick would leave the message loop; it is kept in
                    // failure so the next ticks close the forms and Rethrow reports it.
                    step.Act(top);
                }
                catch (System.Exception exc)
                {
                    failure = exc;
                }
            };
            timer.Start();
        }

        private void Rethrow()
        {
            // A failed step is reported before the count, since a failure usually also leaves
            // steps unanswered.
            if (failure != null)
                throw new Xunit.Sdk.XunitException("A step on a modal form failed: " + failure);
            Assert.Equal(0, unanswered);
        }

        #endregion

        /// <summary>
        /// Here nothing opens links, and the code's Process.Start throws.
        /// </summary>
        private static void AssertNothingOpens(Action click)
        {
            // When the machine has something that opens links, the click is skipped so nothing
            // starts; otherwise the click must throw Win32Exception.
            if (!TestHost.SomethingOpensLinks())
                Assert.Throws<Win32Exception>(click);
        }

        private static OptionsTemplate Template(frmSettings form)
        {
            // The settings form keeps its template in a private field; OK, Cancel and Help are
            // that template's buttons.
            return TestHost.Get<OptionsTemplate>(form, "optionsTemplate");
        }

        /// <summary>
        /// Clicks a button of the settings' template; the template raises its event for it.
        /// </summary>
        private static void ClickTemplate(frmSettings form, string button)
        {
            TestHost.Get<IButtonControl>(Template(form), button).PerformClick();
        }

        private static Rule CopyRule(string name, string cc)
        {
            // setState is called after the CC recipient is added, so it runs on the finished rule.
            var rule = new Rule { Caption = name, Enabled = true };
            rule.AddressCC.Add(new adxRecipient(cc, OL.olCC));
            rule.setState();
            return rule;
        }

        private string SaveRules(string file, params Rule[] rules)
        {
            // Rules are written through the add-in's own Rules class, so the file has the same
            // format the settings form reads and writes.
            var saved = new Rules(new AdxOutlookAccounts("Test"));
            foreach (var rule in rules)
                saved.Add(rule);
            saved.SaveToXML(file);
            // The rules file is not listed, because Dispose always deletes it.
            if (file != Options.UserOptions.RulesFileName)
                files.Add(file);
            return file;
        }

        private static string[] LoadRules(string file)
        {
            var rules = new Rules(new AdxOutlookAccounts("Test"));
            rules.LoadFromXML(file);
            return rules.Cast<Rule>().Select(r => r.Caption + ":" + string.Join(",", r.AddressCC.Select(a => a.EMailAddress))).ToArray();
        }

        private static string TempFile()
        {
            // A random name in the temp folder with the .xml extension.
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
        }

        [Fact]
        public void SettingsSwitchLoggingAndNotificationsAndOkSavesThemToTheUsersKey()
        {
            // All three start on, so the test sees each one switched by the form.
            Options.UserOptions.ShowNotification = true;
            Options.UserOptions.ShowConfirmationOrInformation = true;
            Options.UserOptions.EnableLogging = true;

            Answer(On<frmSettings>(form =>
            {
                var logging = TestHost.Get<CheckBox>(form, "checkBoxEnabledLogging");
                var viewLog = TestHost.Get<Control>(form, "buttonViewLog");
                var notify = TestHost.Get<CheckBox>(form, "checkBoxShowResultNotification");
                var dialogMode = TestHost.Get<RadioButton>(form, "radioShowConfirmation");
                // With logging and notification on, the view-log button and the confirmation
                // choice start enabled.
                Assert.True(logging.Checked && viewLog.Enabled && notify.Checked && dialogMode.Enabled);
                // The log opens with whatever the machine has for it; here nothing, and the logger
                // swallows that.
                if (!TestHost.SomethingOpensLinks())
                    TestHost.Get<IButtonControl>(form, "buttonViewLog").PerformClick();
                // Turning logging off disables the view-log button, and turning notification off
                // disables the confirmation choice.
                logging.Checked = false;
                Assert.False(viewLog.Enabled);
                notify.Checked = false;
                Assert.False(dialogMode.Enabled);
                // Notification goes back on, which enables the radio button again before it is
                // checked.
                notify.Checked = true;
                dialogMode.Checked = true;
                ClickTemplate(form, "btnOk");
            }));
            // Blocks until the form closes, while the timer answers it.
            AddinManager.Getinstance().ShowAddinSettings();
            Rethrow();

            Assert.False(Options.UserOptions.EnableLogging);
            Assert.False(AddinManager.Logger.Enabled);
            Assert.True(Options.UserOptions.ShowNotification);
            Assert.False(Options.UserOptions.ShowConfirmationOrInformation);
            using (var key = Registry.CurrentUser.OpenSubKey(OptionsKey))
            {
                // The options are stored as 0 or 1 values.
                Assert.Equal(0, key.GetValue("Enable Logging"));
                Assert.Equal(1, key.GetValue("ShowNotification"));
                Assert.Equal(0, key.GetValue("ShowConfirmationOrInformation"));
            }
        }

        [Fact]
        public void ThePopupsOptionsButtonOpensTheSettingsAndCancelKeepsTheOptions()
        {
            // The machine options read last stay in force, so this test sets the one it needs:
            // the popup shows its Options button only while the add-in is not locked.
            bool machineKeyExisted;
            using (var key = Registry.LocalMachine.OpenSubKey(OptionsKey))
                machineKeyExisted = key != null;
            try
            {
                // Written before Load so the administrator options read the unlocked state and the
                // popup shows its Options button.
                using (var key = Registry.LocalMachine.CreateSubKey(OptionsKey))
                    key.SetValue("LockInOutlook", 0, RegistryValueKind.DWord);
                Options.AdminOptions.Load();
                Options.UserOptions.ShowNotification = true;
                // Shown modeless, so no step answers the popup; the test clicks its button itself.
                var popup = new AutoBccPopup();
                popup.Show();

                Answer(On<frmSettings>(form =>
                {
                    TestHost.Get<CheckBox>(form, "checkBoxShowResultNotification").Checked = false;
                    Template(form).ButtonCancel.PerformClick();
                }));
                // The click opens the settings modally and returns once the step presses Cancel.
                TestHost.Get<IButtonControl>(popup, "buttonOptions").PerformClick();
                Rethrow();

                // The box was unchecked, but Cancel leaves the stored option as it was.
                Assert.True(Options.UserOptions.ShowNotification);
                Assert.True(popup.IsDisposed || !popup.Visible);
            }
            finally
            {
                // The machine key is deleted only when this test created it.
                if (!machineKeyExisted)
                    Registry.LocalMachine.DeleteSubKeyTree(OptionsKey, false);
            }
        }

        [Fact]
        public void ExportWritesTheSavedRulesToTheChosenFile()
        {
            SaveRules(Options.UserOptions.RulesFileName, CopyRule("Boss", "ann@corp.example"), CopyRule("Team", "bob@corp.example"));
            string file = TempFile();
            files.Add(file);

            // Four forms in turn: settings clicks Export, the file dialog gets the path, the
            // result message is answered, then settings is cancelled; settings can match again
            // because the last form answered was the message box.
            Answer(Click<frmSettings>("buttonExport"), ChooseFile(file), Message("buttonYes"), On<frmSettings>(f => Template(f).ButtonCancel.PerformClick()));
            AddinManager.Getinstance().ShowAddinSettings();
            Rethrow();

            Assert.Equal(new[] { "Boss:ann@corp.example", "Team:bob@corp.example" }, LoadRules(file));
            Assert.Equal(new[] { "2 rules have been exported." }, shownMessages);
        }

        /// <summary>
        /// Yes replaces Boss and adds Team, 2 imported; No skips Boss and adds Team, 1 imported;
        /// Cancel stops at Boss, so Team is not added and 0 are imported.
        /// </summary>
        [Theory]
        [InlineData("buttonYes", new[] { "Boss:new@corp.example", "Team:bob@corp.example" }, "2 rules have been imported.")]
        [InlineData("buttonNo", new[] { "Boss:ann@corp.example", "Team:bob@corp.example" }, "1 rule has been imported.")]
        [InlineData("buttonCancel", new[] { "Boss:ann@corp.example" }, "0 rules have been imported.")]
        public void ImportAsksToReplaceSkipOrStopForARuleOfTheSameName(string answer, string[] saved, string message)
        {
            SaveRules(Options.UserOptions.RulesFileName, CopyRule("Boss", "ann@corp.example"));
            string file = SaveRules(TempFile(), CopyRule("Boss", "new@corp.example"), CopyRule("Team", "bob@corp.example"));

            // The first message asks about the duplicate Boss rule and the second reports the
            // count.
            Answer(Click<frmSettings>("buttonImport"), ChooseFile(file), Message(answer), Message("buttonYes"), On<frmSettings>(f => Template(f).ButtonCancel.PerformClick()));
            AddinManager.Getinstance().ShowAddinSettings();
            Rethrow();

            Assert.Equal(saved, LoadRules(Options.UserOptions.RulesFileName));
            Assert.Equal(2, shownMessages.Count);
            Assert.StartsWith("The rule 'Boss' already exists.", shownMessages[0]);
            Assert.Equal(message, shownMessages[1]);
        }

        [Fact]
        public void ImportOfAFileWithoutRulesSaysSoAndKeepsTheRules()
        {
            SaveRules(Options.UserOptions.RulesFileName, CopyRule("Boss", "ann@corp.example"));
            // No rules are passed, so the file holds an empty rule list.
            string file = SaveRules(TempFile());

            Answer(Click<frmSettings>("buttonImport"), ChooseFile(file), Message("buttonYes"), On<frmSettings>(f => Template(f).ButtonCancel.PerformClick()));
            AddinManager.Getinstance().ShowAddinSettings();
            Rethrow();

            // The message names the file by its name alone, without the folder.
            Assert.Equal(new[] { "The file '" + Path.GetFileName(file) + "' contains no rules." }, shownMessages);
            Assert.Equal(new[] { "Boss:ann@corp.example" }, LoadRules(Options.UserOptions.RulesFileName));
        }

        [Fact]
        public void AboutFormShowsTheRefusedLicenceKeepsItAfterEnterKeyAndSupportAnswersIgnore()
        {
            Answer(On<aboutForm>(form =>
            {
                Assert.Equal("Auto BCC/CC for Microsoft Outlook", form.lblProductName.Text);
                Assert.Equal(typeof(Consts).Assembly.GetName().Version.ToString(), TestHost.Get<Label>(form, "lblVersion").Text);
                Assert.Contains(DateTime.Now.Year.ToString(), TestHost.Get<Label>(form, "lblCopyRight").Text);
                Assert.Equal(Ui.unregistredUserName, TestHost.Get<Label>(form, "lblUserName").Text);
                Assert.Equal(Ui.trialExpiredMessage, TestHost.Get<Label>(form, "lblRegKey").Text);

                // The add-in is neither activated nor registered here, so a key attempt leaves the
                // expired message in place and keeps Buy now visible.
                TestHost.Get<IButtonControl>(form, "btnRegKey").PerformClick();
                Assert.Equal(Ui.trialExpiredMessage, TestHost.Get<Label>(form, "lblRegKey").Text);
                Assert.True(TestHost.Get<Control>(form, "btnBuyNow").Visible);

                AssertNothingOpens(() => TestHost.Get<IButtonControl>(form, "btnBuyNow").PerformClick());
                AssertNothingOpens(() => TestHost.Get<IButtonControl>(form, "buttonHome").PerformClick());
                AssertNothingOpens(() => TestHost.Get<IButtonControl>(form, "buttonHelp").PerformClick());
                // Support closes the form with Ignore, which ShowAboutForm returns.
                TestHost.Get<IButtonControl>(form, "buttonSupport").PerformClick();
            }));
            using (var threadInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
            {
                // Blocks until the step's last click closes the form.
                DialogResult result = threadInfo.ShowAboutForm(false);
                Rethrow();
                Assert.Equal(DialogResult.Ignore, result);
                Assert.False(threadInfo.ActivatedVersion || threadInfo.RegisteredVersion);
            }
        }

        [Theory]
        [InlineData("buttonSupport", DialogResult.Ignore, 1)]
        [InlineData("btnClose", DialogResult.Abort, 0)]
        public void TrialFormOfTheExpiredTrialRefusesTheKeyAndOffersSupportOrClose(string button, DialogResult result, int mails)
        {
            DialogResult shown = DialogResult.None;
            Answer(On<trialForm>(form =>
            {
                Assert.Equal(Ui.trialExpiredMessage, TestHost.Get<Label>(form, "lblTrialState").Text);
                TestHost.Get<IButtonControl>(form, "btnRegKey").PerformClick();
                Assert.True(TestHost.Get<Label>(form, "lblActivateResult").Visible);
                // The refused key shows its result but leaves the form open, since DialogResult
                // stays None.
                Assert.Equal(DialogResult.None, form.DialogResult);
                // Support leaves one displayed mail and Ignore; Close leaves no mail and Abort.
                TestHost.Get<IButtonControl>(form, button).PerformClick();
                shown = form.DialogResult;
            }));

            // The check shows the trial form and returns false for the expired trial whichever
            // button closes it.
            bool passed = new AdxThreadInfoCheck(false).Execute(Consts.GetThreadInfoProperties());
            Rethrow();
            Assert.False(passed);
            Assert.Equal(result, shown);
            Assert.Equal(mails, app.DisplayedItems.Count);
        }

        [Fact]
        public void SupportMailLinkAndOutlookMailCarryTheAddressSubjectAndBody()
        {
            // The trial build's version is followed by "T" in the support text.
            string version = typeof(Consts).Assembly.GetName().Version + "T";
            using (var threadInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
            {
                string link = threadInfo.GenerateSupportMail();
                Assert.StartsWith("mailto:support@vendor.example?subject=Need%20help%20with%20Auto%20BCC/CC%20for%20Microsoft%20Outlook&body=Hello,", link);
                // The body is URI-escaped the way EscapeUriString does it, so spaces become %20.
                Assert.Contains(Uri.EscapeUriString("I'm trialling Auto BCC/CC. The version I have is " + version + "."), link);

                // Opens the same message as an Outlook mail rather than a link, which the host
                // records as a displayed item.
                threadInfo.OpenSupportEmail();
            }
            var mail = app.DisplayedItems.Single();
            Assert.Equal("Need help with Auto BCC/CC for Microsoft Outlook", mail.Subject);
            Assert.Equal("support@vendor.example", mail.Recipients.Cast<Recipient>().Single().Name);
            Assert.Contains("I'm trialling Auto BCC/CC. The version I have is " + version + ".", mail.Body);
            var editor = (OutlookWordDocument)mail.GetInspector.WordEditor;
            // The selection is collapsed to a caret, and the text before it ends with the prompt
            // line, so typing goes straight after it.
            Assert.Equal(editor.SelectionStart, editor.SelectionEnd);
            Assert.EndsWith("I have a problem with ...", mail.Body.Substring(0, editor.SelectionStart).TrimEnd());
        }

        [Fact]
        public void HelpLinksAreBuiltFromTheProductsLinkAndOpenedWithWhatTheMachineHas()
        {
            // The argument fills the {0} placeholder.
            Assert.Equal("h?a=1&r3=2016", adxHtmlHelp.TryAddParams("h?a=1&r3={0}", "2016"));
            // With no argument, the parameter that holds the placeholder is dropped:
            // "h?a=1&r3={0}" becomes "h?a=1".
            Assert.Equal("h?a=1", adxHtmlHelp.TryAddParams("h?a=1&r3={0}"));
            string help = Consts.GetThreadInfoProperties().HelpFilename;
            Assert.Equal("http://www.vendor.example/outlook-blind-carbon-copy-bcc-email-addins/help/index.php", help);
            AssertNothingOpens(() => adxHtmlHelp.ShowHelp(help));
            // A .chm name with a topic goes through the same path and the same failure.
            AssertNothingOpens(() => adxHtmlHelp.ShowHelp("AutoBCC.chm", "/first-start.html"));

            Answer(On<frmSettings>(form =>
            {
                // The template's Help button opens the product's help link the same way.
                AssertNothingOpens(() => ClickTemplate(form, "buttonHelp"));
                Template(form).ButtonCancel.PerformClick();
            }));
            AddinManager.Getinstance().ShowAddinSettings();
            Rethrow();
        }

        [Theory]
        [InlineData(MessageBoxIcon.Warning, MessageBoxButtons.OK, "buttonYes", DialogResult.OK)]
        [InlineData(MessageBoxIcon.Information, MessageBoxButtons.OKCancel, "buttonCancel", DialogResult.Cancel)]
        [InlineData(MessageBoxIcon.Question, MessageBoxButtons.YesNoCancel, "buttonNo", DialogResult.No)]
        [InlineData(MessageBoxIcon.Question, MessageBoxButtons.YesNo, "buttonYes", DialogResult.Yes)]
        [InlineData(MessageBoxIcon.Error, MessageBoxButtons.OK, "buttonYes", DialogResult.OK)]
        public void MessageBoxesShowTheirButtonsAndReturnTheAnswer(MessageBoxIcon icon, MessageBoxButtons buttons, string button, DialogResult result)
        {
            var visible = new List<string>();
            Answer(On<adxMessageBoxForm>(form =>
            {
                Assert.Equal("Caption", form.Text);
                Assert.Equal("Text", TestHost.Get<Label>(form, "labelText").Text);
                // Collects the texts of the visible buttons; the Warning row shows its OK text on
                // buttonYes, which is why it clicks buttonYes and gets OK.
                visible.AddRange(new[] { "buttonYes", "buttonNo", "buttonCancel" }.Select(b => TestHost.Get<Control>(form, b)).Where(b => b.Visible).Select(b => b.Text));
                TestHost.Get<IButtonControl>(form, button).PerformClick();
            }));

            DialogResult answer;
            var productIcon = AddinImages.auto_bcc_cc;
            // Warning and Error take no buttons argument, so their rows use OK.
            if (icon == MessageBoxIcon.Warning)
                answer = Messages.ShowWarning(productIcon, "Text", "Caption");
            else if (icon == MessageBoxIcon.Information)
                answer = Messages.ShowInformation("Text", "Caption", buttons);
            else if (icon == MessageBoxIcon.Question)
                answer = Messages.ShowQuestion(productIcon, "Text", "Caption", buttons);
            else
                answer = Messages.ShowError("Text", "Caption");
            Rethrow();

            Assert.Equal(result, answer);
            var expected = new Dictionary<MessageBoxButtons, string[]>
            {
                { MessageBoxButtons.OK, new[] { Ui.buttonOK } },
                { MessageBoxButtons.OKCancel, new[] { Ui.buttonOK, Ui.buttonCancel } },
                { MessageBoxButtons.YesNo, new[] { Ui.buttonYes, Ui.buttonNo } },
                { MessageBoxButtons.YesNoCancel, new[] { Ui.buttonYes, Ui.buttonNo, Ui.buttonCancel } }
            };
            // Sorted on both sides, so the check covers which texts show but not the order of the
            // buttons.
            Assert.Equal(expected[buttons].OrderBy(t => t), visible.OrderBy(t => t));
        }
    }
}
