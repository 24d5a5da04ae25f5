using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using Microsoft.Office.Interop.Outlook.StandIn;
using Microsoft.Win32;
using ObroVik.AddIns.AutoBCC;
using ObroVik.AddIns.AutoBCC.Classes;
using ObroVik.AddIns.AutoBCC.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Forms;
using ObroVik.AddIns.Templates;
using ObroVik.MSO;
using Xunit;
using Msg = ObroVik.AddIns.AutoBCC.Localization.messages;
using OL = ObroVik.AddIns.Common.OL.OlMailRecipientType;

namespace AutoBCC.Tests
{
    /// <summary>
    /// The rules dialog and its editors. The protection stand-in refuses, so the rules dialog never
    /// opens from the ribbon: these tests create its working state themselves and call its
    /// handlers; the editors are not gated and open as the code opens them. Modal forms are
    /// answered as a user would; a form left open for 10 seconds is closed and fails the test.
    /// </summary>
    public class RulesDialogTests : IDisposable
    {
        /// <summary>
        /// Reaches private and public instance members alike; Call and Field use these flags for
        /// every lookup.
        /// </summary>
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        private const string FormSettingsKey = @"Software\Add-in Express\Form Settings";

        /// <summary>
        /// xUnit creates a new instance of the class for each test, so each test connects its own
        /// module, and Dispose disconnects it.
        /// </summary>
        private readonly AddinModule module = TestHost.Connect(TestHost.LoadProfile());
        /// <summary>
        /// Read before any test can switch logging off, so Dispose can put the user's value back.
        /// </summary>
        private readonly bool enableLogging = Options.UserOptions.EnableLogging;
        private readonly List<Timer> timers = new List<Timer>();
        private readonly List<string> messages = new List<string>();
        /// <summary>
        /// Holds the first exception caught in a timer callback; later ones are dropped, so Check
        /// reports the earliest.
        /// </summary>
        private Exception failure;

        public RulesDialogTests()
        {
            // Runs for every test, so a form that no Answer handles cannot hang the run.
            Watch();
        }

        public void Dispose()
        {
            foreach (var timer in timers)
                timer.Dispose();
            // Chooser is static, so a value left by one test would otherwise answer the address
            // book in the next test.
            SelectNamesDialog.Chooser = null;
            Options.UserOptions.EnableLogging = enableLogging;
            TestHost.Disconnect(module);
            using (var key = Registry.CurrentUser.OpenSubKey(FormSettingsKey, true))
            {
                if (key == null)
                    return;
                // Only values named after the rule editor or account picker types are removed;
                // values of other forms stay.
                foreach (string name in key.GetValueNames().Where(n => n.StartsWith(typeof(frmRuleProperty).FullName + ".") || n.StartsWith(typeof(selectAccountsDialog).FullName + ".")))
                    key.DeleteValue(name);
                // The key stays while anything else remains in it; it is deleted only when it is
                // left empty.
                if (key.ValueCount > 0 || key.SubKeyCount > 0)
                    return;
            }
            Registry.CurrentUser.DeleteSubKey(FormSettingsKey, false);
        }

        #region Helpers

        /// <summary>
        /// A modal form left open for 10 seconds closes the open modal forms, so the call that
        /// showed it returns; Check reports it.
        /// </summary>
        private void Watch()
        {
            // top is the visible modal form seen on the last tick, and since measures how long it
            // has stayed the same form.
            Form top = null;
            var since = Stopwatch.StartNew();
            var timer = new Timer { Interval = 500 };
            timers.Add(timer);
            timer.Tick += (sender, e) =>
            {
                // The last visible modal form in OpenForms is taken as the one on top of a stack
                // of dialogs.
                var now = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
                if (now != top)
                {
                    top = now;
                    since.Restart();
                }
                else if (top != null && since.Elapsed.TotalSeconds > 10)
                {
                    // An earlier step failure keeps priority over the timeout.
                    failure = failure ?? new TimeoutException(top.GetType().FullName + " was left open.");
                    foreach (var open in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList())
                        open.DialogResult = DialogResult.Cancel;
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Runs act on the next shown form of type T (or of the named type); arrange it before the
        /// call that shows the form. A failing act closes the form, and Check reports it.
        /// </summary>
        private void Answer<T>(Action<T> act, string typeName = null) where T : Form
        {
            // A WinForms timer ticks on the UI thread, and ShowDialog keeps pumping messages
            // there, so act runs while the form is modal and the test's call is still waiting.
            var timer = new Timer { Interval = 50 };
            timers.Add(timer);
            timer.Tick += (sender, e) =>
            {
                // Without typeName the form's exact type must be T, so a subclass is not taken.
                // With typeName, any form of type T whose runtime type has that short name is
                // taken; this is how the system message box is found.
                var shown = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (typeName == null ? f.GetType() == typeof(T) : f.GetType().Name == typeName));
                if (shown == null)
                    return;
                // The timer stops before act runs, so one arrangement answers one form; forms that
                // act itself opens need their own Answer.
                timer.Stop();
                try
                {
                    act(shown);
                }
                catch (Exception ex)
                {
                    failure = failure ?? ex;
                    // Cancelling ends the form's ShowDialog, so the test reaches Check without
                    // waiting for Watch.
                    shown.DialogResult = DialogResult.Cancel;
                }
            };
            timer.Start();
        }

        private void Check()
        {
            // Timer callbacks only record their exceptions; this rethrows them on the test thread,
            // after the call that showed the form has returned.
            if (failure != null)
                throw new Xunit.Sdk.XunitException("A step on a modal form failed: " + failure);
        }

        /// <summary>
        /// Keeps the text of the next warning of the add-in and clicks its OK.
        /// </summary>
        private void AnswerWarning()
        {
            Answer<adxMessageBoxForm>(f =>
            {
                // The warning's text and its confirming button, buttonYes, are private members
                // read by name.
                messages.Add(TestHost.Get<Label>(f, "labelText").Text);
                TestHost.Get<IButtonControl>(f, "buttonYes").PerformClick();
            });
        }

        /// <summary>
        /// Keeps the text of the next system message box and clicks the button with that caption.
        /// </summary>
        private void AnswerMessageBox(string button)
        {
            Answer<Form>(f =>
            {
                // The system box keeps its text in msgbox_text. The button is matched by its exact
                // caption, such as "Yes" or "OK", and Single throws if none or several match.
                messages.Add(TestHost.Get<string>(f, "msgbox_text"));
                f.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
            }, "MessageBoxForm");
        }

        private static void Call(object target, string method, params object[] args)
        {
            var type = target.GetType();
            // Walks up from the runtime type until a type declares the method, because private
            // methods of a base class are not found through the derived type. A name found on no
            // type runs past object, whose BaseType is null, and throws NullReferenceException.
            while (type.GetMethod(method, Members) == null)
                type = type.BaseType;
            try
            {
                type.GetMethod(method, Members).Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                // Rethrows the handler's own exception rather than the reflection wrapper, so
                // tests see what the handler threw.
                throw ex.InnerException;
            }
        }

        /// <summary>
        /// Clicks the OK button of the form's dialog template.
        /// </summary>
        private static void OK(Form form)
        {
            // Every dialog in these tests wraps its OK and Cancel buttons in an OptionsTemplate
            // field named dialogTemplate.
            Field<OptionsTemplate>(form, "dialogTemplate").ButtonOK.PerformClick();
        }

        private static T Field<T>(object target, string name)
        {
            var type = target.GetType();
            // Walks base types as Call does until one declares a field or a property with that
            // name; when a type has both, the property is read.
            while (type.GetField(name, Members) == null && type.GetProperty(name, Members) == null)
                type = type.BaseType;
            var property = type.GetProperty(name, Members);
            return (T)(property != null ? property.GetValue(target) : type.GetField(name, Members).GetValue(target));
        }

        private static Rule NewRule(string name, string cc)
        {
            var rule = new Rule { Caption = name };
            // With a null cc the rule has no CC recipient.
            if (cc != null)
                rule.AddressCC.Add(new adxRecipient(cc, OL.olCC));
            return rule;
        }

        private Rules RulesOf(params Rule[] rules)
        {
            var result = new Rules(AddinManager.Getinstance().OutlookAccounts);
            foreach (var rule in rules)
            {
                rule.setState();
                result.Add(rule);
            }
            return result;
        }

        /// <summary>
        /// The dialog's working state, created as Execute creates it, with the protection
        /// component's answer; then put behind the gate, in the state UpdateControlStates gives a
        /// running trial, which the protection stand-in never reports.
        /// </summary>
        private static frmOptionPage RulesDialog(Rules rules)
        {
            frmOptionPage dialog;
            // The private constructor takes the rules and the thread info from the protection
            // component; that thread info is disposed once the dialog is built.
            using (var threadInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
                dialog = (frmOptionPage)typeof(frmOptionPage).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null,
                    new[] { typeof(Rules), typeof(AdxThreadInfo) }, null).Invoke(new object[] { rules, threadInfo });
            dialog.treeViewRul.Enabled = true;
            Field<CheckEdit>(dialog, "cbEnabledLogging").Enabled = true;
            Field<BarButtonItem>(dialog, "barButtonNewRule").Enabled = true;
            // Runs with the focused node, so Change, Delete and the move buttons follow the
            // selection; the first-rule and last-rule test relies on this.
            Call(dialog, "RefreshButtonsState", dialog.treeViewRul.FocusedNode);
            Field<OptionsTemplate>(dialog, "dialogTemplate").ButtonOK.Enabled = true;
            Call(dialog, "ConnectButtonHandlers");
            return dialog;
        }

        /// <summary>
        /// The buttons that the rules bar shows.
        /// </summary>
        private static IEnumerable<ToolStripButton> BarButtons(frmOptionPage dialog)
        {
            // The rules bar is a single ToolStrip inside standaloneBarDockControl1. Its buttons
            // are matched by caption with the mnemonic ampersand, for example "&New rule...".
            return Field<Control>(dialog, "standaloneBarDockControl1").Controls.OfType<ToolStrip>().Single().Items.OfType<ToolStripButton>();
        }

        private static ToolStripButton BarButton(frmOptionPage dialog, string caption)
        {
            return BarButtons(dialog).Single(b => b.Text == caption);
        }

        private static string[] Names(frmOptionPage dialog)
        {
            // Column 0 of each tree node holds the rule's caption.
            return dialog.treeViewRul.Nodes.Select(n => (string)n.GetValue(0)).ToArray();
        }

        private static string[] Names(IEnumerable<Rule> rules)
        {
            return rules.Select(r => r.Caption).ToArray();
        }

        private static void Focus(frmOptionPage dialog, int index)
        {
            // The focused node is the rule that Change, Delete and the move buttons act on.
            dialog.treeViewRul.FocusedNode = dialog.treeViewRul.Nodes[index];
        }

        /// <summary>
        /// Fills the next rule editor with a name and CC text and clicks OK.
        /// </summary>
        private void AnswerRuleEditor(string name, string cc)
        {
            Answer<frmRuleProperty>(f =>
            {
                Field<TextBox>(f, "textBoxRuleName").Text = name;
                Field<TextBox>(f, "textBoxCC").Text = cc;
                OK(f);
            });
        }

        private void AnswerListEditor(string add)
        {
            // Types the text, clicks Add and then OK, so the editor returns with one value
            // appended to its list.
            Answer<ListEditDialog>(f =>
            {
                Field<TextEdit>(f, "edAddText").Text = add;
                Field<SimpleButton>(f, "btnAdd").PerformClick();
                OK(f);
            });
        }

        private static string[] Items(ListEditDialog dialog)
        {
            // Items come back as display text that includes the joining word, for example
            // "'invoice' or " for every item except the last.
            return Field<ListBoxControl>(dialog, "lbTextList").Items.Cast<object>().Select(i => i.ToString()).ToArray();
        }

        /// <summary>
        /// True when the shown control lies inside its form and is the topmost control at its centre.
        /// </summary>
        private static bool OnTop(Control control)
        {
            Form form = control.FindForm();
            // The control's bounds are moved into the form's client coordinates so they can be
            // compared with the form's client area.
            Rectangle bounds = form.RectangleToClient(control.RectangleToScreen(control.ClientRectangle));
            // The centre point: for example, a 75x23 button at (290, 180) gives (327, 191).
            Point point = new Point(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2);
            Control at = form, child;
            // Each step converts the point into the child's coordinates and descends to the
            // visible child under it; the loop ends at the deepest control at the centre.
            while ((child = at.GetChildAtPoint(point, GetChildAtPointSkip.Invisible)) != null)
            {
                point = child.PointToClient(at.PointToScreen(point));
                at = child;
            }
            // Both conditions must hold: the control lies wholly inside the client area, and the
            // deepest control at its centre is the control itself or one of its own children.
            return form.ClientRectangle.Contains(bounds) && (at == control || control.Contains(at));
        }

        private static LinkLabel DescriptionLink(frmOptionPage dialog, string start)
        {
            // The rule description is a scroll panel of link labels; Single throws unless exactly
            // one label starts with the given text.
            return Field<XtraScrollableControl>(dialog, "RuleDescriptionScroll").Controls.OfType<LinkLabel>().Single(l => l.Text.StartsWith(start));
        }

        #endregion

        [Fact]
        public void TheOptionsButtonMeetsTheTrialFormAndAnExpiredTrialKeepsTheRuleControlsDisabled()
        {
            var saved = RulesOf(NewRule("Copy Ann", "ann@corp.example"));
            saved.SaveToXML(Options.UserOptions.RulesFileName);
            // The file's text is kept to show that the trial form path writes nothing back to it.
            string before = File.ReadAllText(Options.UserOptions.RulesFileName);
            try
            {
                bool trialShown = false, dialogShown = false;
                Answer<trialForm>(f =>
                {
                    trialShown = true;
                    TestHost.Get<IButtonControl>(f, "btnClose").PerformClick();
                });
                // This handler is armed only to record whether the rules dialog appears; the test
                // expects it never does.
                Answer<frmOptionPage>(f => { dialogShown = true; f.Close(); });
                // The add-in's ribbon has one tab with one group holding one button, the options
                // button; Single fails if that layout changes.
                var tab = module.GetContainer().Components.OfType<ADXRibbonTab>().Single();
                ((ADXRibbonButton)((ADXRibbonGroup)tab.Controls.Single()).Controls.Single()).PerformClick();

                Check();
                Assert.True(trialShown);
                Assert.False(dialogShown);
                Assert.Equal(before, File.ReadAllText(Options.UserOptions.RulesFileName));
            }
            finally
            {
                File.Delete(Options.UserOptions.RulesFileName);
            }

            using (var dialog = RulesDialog(saved))
            {
                Call(dialog, "dialogTemplate_AdxActivateClick", null, EventArgs.Empty);
                bool aboutShown = false;
                Answer<aboutForm>(f =>
                {
                    aboutShown = true;
                    TestHost.Get<IButtonControl>(f, "btnOk").PerformClick();
                });
                Call(dialog, "dialogTemplate_AdxAboutClick", null, EventArgs.Empty);
                Check();
                Assert.True(aboutShown);
                Assert.EndsWith("Your trial period has expired.", dialog.Text);
                Assert.False(dialog.treeViewRul.Enabled);
                Assert.False(Field<CheckEdit>(dialog, "cbEnabledLogging").Enabled);
                Assert.False(Field<OptionsTemplate>(dialog, "dialogTemplate").ButtonOK.Enabled);
                Assert.Equal(new[] { "&New rule...", "C&hange rule", "&Delete", "Move Up", "Move Down" }, BarButtons(dialog).Select(b => b.Text));
                Assert.All(BarButtons(dialog), b => Assert.False(b.Enabled));
            }
        }

        [Fact]
        public void RulesDialogAddsChangesDeletesMovesAndEnablesRulesAndOkWritesThemBack()
        {
            var rules = RulesOf(NewRule("A", "ann@corp.example"), NewRule("B", "bob@corp.example"));
            using (var dialog = RulesDialog(rules))
            {
                // FRules is the dialog's working set; the rules passed in stay as they are until
                // OK, as the check before OK shows.
                var working = Field<Rules>(dialog, "FRules");
                Assert.Equal(new[] { "A", "B" }, Names(dialog));

                AnswerRuleEditor("C", "ann@corp.example");
                BarButton(dialog, "&New rule...").PerformClick();
                Assert.Equal(new[] { "A", "B", "C" }, Names(dialog));
                Assert.Equal("C", dialog.treeViewRul.FocusedNode.GetValue(0));

                // The same rule is renamed three times, through the Change button, a double click
                // and the Return key, so each way is shown to open the editor on the focused rule.
                Focus(dialog, 0);
                AnswerRuleEditor("A1", "ann@corp.example");
                BarButton(dialog, "C&hange rule").PerformClick();
                AnswerRuleEditor("A2", "ann@corp.example");
                Call(dialog, "treeViewRul_DoubleClick", null, EventArgs.Empty);
                AnswerRuleEditor("A3", "ann@corp.example");
                Call(dialog, "treeViewRul_KeyDown", null, new KeyEventArgs(Keys.Return));
                Assert.Equal(new[] { "A3", "B", "C" }, Names(dialog));

                Focus(dialog, 1);
                // Yes is armed before Delete so the confirmation gets an answer; its text is kept
                // for the check below.
                AnswerMessageBox("Yes");
                BarButton(dialog, "&Delete").PerformClick();
                Assert.Equal("Do you want to delete the rule 'B'?", messages.Single());
                Assert.Equal(new[] { "A3", "C" }, Names(dialog));

                Focus(dialog, 1);
                // With C focused at index 1, Move Up puts it first. Move Down and Move Up then act
                // on C again and cancel out, leaving C, A3 in the working rules as well.
                BarButton(dialog, "Move Up").PerformClick();
                Assert.Equal(new[] { "C", "A3" }, Names(dialog));
                BarButton(dialog, "Move Down").PerformClick();
                BarButton(dialog, "Move Up").PerformClick();
                Assert.Equal(new[] { "C", "A3" }, Names(working));

                var node = dialog.treeViewRul.Nodes[1];
                // Setting Checked in code does not count as a user's click, so the test calls the
                // check handler itself to carry the change into the working rule.
                node.Checked = false;
                Call(dialog, "treeViewRul_AfterCheckNode", null, new NodeEventArgs(node));
                Assert.False(working[1].Enabled);

                Check();
                // Until OK, the rules the dialog was built on keep their original order and names.
                Assert.Equal(new[] { "A", "B" }, Names(rules));
                // The dialog is not shown, so its OK button cannot be clicked; the test runs its handler.
                Call(dialog, "dialogTemplate_AdxOkClick", null, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                // OK copies the order and the enabled flags back into the rules passed in.
                Assert.Equal(new[] { "C", "A3" }, Names(rules));
                Assert.Equal(new[] { true, false }, rules.Select(r => r.Enabled));
            }
        }

        [Fact]
        public void RuleDescriptionLinksOpenTheEditorsAndTheLogCheckBoxSwitchesLogging()
        {
            var rule = NewRule("A", "ann@corp.example");
            rule.IfSubject.Add("invoice");
            using (var dialog = RulesDialog(RulesOf(rule)))
            {
                var working = Field<Rules>(dialog, "FRules")[0];
                AnswerListEditor("bill");
                // The label is passed as the sender. The list editor appends bill after invoice,
                // and the link text is rebuilt from the new list.
                Call(dialog, "conditionLabels_LinkClicked", DescriptionLink(dialog, "If the subject"), null);
                Assert.Equal(new[] { "invoice", "bill" }, working.IfSubject);
                Assert.Equal("If the subject contains 'invoice' or 'bill'", DescriptionLink(dialog, "If the subject").Text);

                SelectNamesDialog.Chooser = d => new IList<string>[] { new[] { "Bob Stone" }, new[] { "Ann Lee" } };
                Call(dialog, "linkLabelCC_LinkClicked", DescriptionLink(dialog, "CC to"), null);
                Assert.Equal("bob@corp.example", working.AddressCC.Single().EMailAddress);
                Assert.Equal("ann@corp.example", working.AddressBCC.Single().EMailAddress);
                Assert.Equal("and BCC to Ann Lee <ann@corp.example>", DescriptionLink(dialog, "and BCC").Text);
                Check();

                var logging = Field<CheckEdit>(dialog, "cbEnabledLogging");
                // Setting Checked runs the box's change handler, which switches the saved option,
                // the logger and the log file link together.
                logging.Checked = false;
                Assert.False(Options.UserOptions.EnableLogging);
                Assert.False(AddinManager.Logger.Enabled);
                Assert.False(Field<LinkLabel>(dialog, "lblLogFile").Enabled);
                logging.Checked = true;
                Assert.True(AddinManager.Logger.Enabled);
                // The log file link is followed only when nothing on this machine would open it,
                // so the test does not launch a viewer.
                if (!TestHost.SomethingOpensLinks())
                    Call(dialog, "lblLogFile_LinkClicked", null, null);
            }
        }

        [Fact]
        public void RuleEditorTakesTheNameAddressesFromTheBookAndConditionsFromTheirEditors()
        {
            var rule = NewRule("Copy", "ann@corp.example");
            // The chooser is set before Execute so the editor's Select Recipients button gets an
            // answer.
            SelectNamesDialog.Chooser = d => new IList<string>[] { new[] { "Bob Stone" }, new[] { "Ann Lee" } };
            Answer<frmRuleProperty>(f =>
            {
                Assert.Equal("Copy", Field<TextBox>(f, "textBoxRuleName").Text);
                // A rule without conditions opens on apply-to-all, with the conditions panel
                // disabled.
                Assert.True(Field<RadioButton>(f, "radioApplyAll").Checked);
                Assert.False(Field<Control>(f, "panelConditions").Enabled);
                Field<Button>(f, "buttonSelectRecipients").PerformClick();
                // Each address is written into its box followed by "; ".
                Assert.Equal("bob@corp.example; ", Field<TextBox>(f, "textBoxCC").Text);
                Assert.Equal("ann@corp.example; ", Field<TextBox>(f, "textBoxBCC").Text);

                // Choosing apply-to-matched enables the conditions. Return on the subject link
                // opens the list editor, and after it returns the link's check box is ticked.
                Field<RadioButton>(f, "radioApplyMatched").Checked = true;
                AnswerListEditor("invoice");
                Call(f, "onLinkLabel_KeyDown", Field<LinkLabel>(f, "linkLabelIfSubject"), new PreviewKeyDownEventArgs(Keys.Return));
                Assert.True(Field<CheckBox>(f, "checkBoxIfSubject").Checked);
                // This Answer is armed inside an act; it still works because the timers keep
                // ticking in the nested modal loop that the link opens.
                Answer<selectAccountsDialog>(a =>
                {
                    // Column 0 is the check mark; row 1 is the Home account, as the link text
                    // asserted next shows.
                    a.treeViewAcc.Nodes[1].SetValue(0, true);
                    OK(a);
                });
                Call(f, "onLinkLabel_KeyDown", Field<LinkLabel>(f, "linkLabelExceptAccount"), new PreviewKeyDownEventArgs(Keys.Space));
                Assert.Equal("Except if the message is sent through '[Test] Home' accounts", Field<LinkLabel>(f, "linkLabelExceptAccount").Text);
                OK(f);
            });

            bool ok = frmRuleProperty.Execute(rule, null);
            Check();
            Assert.True(ok);
            Assert.Equal("bob@corp.example", rule.AddressCC.Single().SMTPAddress);
            Assert.Equal("ann@corp.example", rule.AddressBCC.Single().SMTPAddress);
            Assert.Equal((uint)OL.olBCC, rule.AddressBCC.Single().RecipientType);
            Assert.Equal(RuleStateValues.rsAllExceptMatched, rule.State);
            Assert.Equal(new[] { "invoice" }, rule.IfSubject);
            Assert.Equal("Home", rule.ExceptAccounts.Single().AccountName);
        }

        [Theory]
        [InlineData("", "ann@corp.example", null)]
        [InlineData("Copy", "", null)]
        [InlineData("Copy", "nobody at all", null)]
        [InlineData("Copy", "ann@corp.example", "checkBoxIfTO")]
        [InlineData("Copy", "ann@corp.example", "")]
        [InlineData("Taken", "ann@corp.example", null)]
        public void RuleEditorOkRefusesAndStaysOpen(string name, string cc, string checkedCondition)
        {
            // The cases are tried in this order: an empty name, an empty CC, a CC that resolves to
            // no one, a condition ticked with an empty list, apply-to-matched with no condition,
            // and a name that another rule already has.
            string expected =
                name.Length == 0 ? Msg.msgValidateRuleName :
                cc.Length == 0 ? Msg.msgValidateCCorBCCIsEmpty :
                cc == "nobody at all" ? string.Format(Msg.msgIncorrectRecipients, cc + Environment.NewLine) :
                checkedCondition == "" ? Msg.msgValidateRuleSettings :
                checkedCondition != null ? string.Format(Msg.msgValidateConditionError, "If \"TO:\" address contains text") :
                string.Format(Msg.msgDuplicateRule, name);
            // The rule being edited is Mine at index 1, so the name Taken clashes with the other
            // rule.
            using (var dialog = RulesDialog(RulesOf(NewRule("Taken", "bob@corp.example"), NewRule("Mine", "bob@corp.example"))))
            {
                var rule = Field<Rules>(dialog, "FRules")[1];
                DialogResult afterOk = DialogResult.OK;
                Answer<frmRuleProperty>(f =>
                {
                    Field<TextBox>(f, "textBoxRuleName").Text = name;
                    Field<TextBox>(f, "textBoxCC").Text = cc;
                    // BCC is cleared so that the CC text alone decides the recipient checks.
                    Field<TextBox>(f, "textBoxBCC").Text = string.Empty;
                    if (checkedCondition != null)
                        Field<RadioButton>(f, "radioApplyMatched").Checked = true;
                    if (!string.IsNullOrEmpty(checkedCondition))
                        Field<CheckBox>(f, checkedCondition).Checked = true;
                    // The warning that OK raises is answered here. After that, DialogResult must
                    // still be None because the form stays open, and Cancel ends it.
                    AnswerWarning();
                    OK(f);
                    afterOk = f.DialogResult;
                    Field<OptionsTemplate>(f, "dialogTemplate").ButtonCancel.PerformClick();
                });

                bool ok = frmRuleProperty.Execute(rule, dialog);
                Check();
                Assert.False(ok);
                Assert.Equal(DialogResult.None, afterOk);
                Assert.Equal(expected, messages.Single());
                // Cancelling after a refused OK leaves the rule's caption as it was.
                Assert.Equal("Mine", rule.Caption);
            }
        }

        [Fact]
        public void ListEditorsAddAndRemoveTextsSkipEmptyInputAndAskForAValueWhenTheListMustNotBeEmpty()
        {
            // The empty string is not shown, so the editor opens with two items.
            var subjects = new List<string> { "invoice", "", "order" };
            Answer<ListEditDialog>(f =>
            {
                Assert.True(OnTop(Field<OptionsTemplate>(f, "dialogTemplate").ButtonOK));
                Assert.Equal(new[] { "'invoice' or ", "'order'" }, Items(f));
                // Add with an empty text box adds nothing, so the count stays at two.
                Field<SimpleButton>(f, "btnAdd").PerformClick();
                Assert.Equal(2, Items(f).Length);
                Field<ListBoxControl>(f, "lbTextList").SelectedIndex = 0;
                Field<SimpleButton>(f, "btnRemove").PerformClick();
                Field<TextEdit>(f, "edAddText").Text = "bill";
                Field<SimpleButton>(f, "btnAdd").PerformClick();
                Assert.Equal(new[] { "'order' or ", "'bill'" }, Items(f));
                OK(f);
            });
            // The last argument is true, which makes an empty list something OK refuses, as the
            // second run shows.
            bool ok = ListEditDialog.Execute("the subject", subjects, subjects, true);
            Check();
            Assert.True(ok);
            Assert.Equal(new[] { "order", "bill" }, subjects);

            Answer<ListEditDialog>(f =>
            {
                Field<ListBoxControl>(f, "lbTextList").SelectedIndex = 1;
                Field<SimpleButton>(f, "btnRemove").PerformClick();
                // The second Remove takes the item still selected after the first one, which
                // empties the list.
                Field<SimpleButton>(f, "btnRemove").PerformClick();
                Assert.Empty(Items(f));
                AnswerMessageBox("OK");
                OK(f);
                Assert.Equal(DialogResult.None, f.DialogResult);
                Field<OptionsTemplate>(f, "dialogTemplate").ButtonCancel.PerformClick();
            });
            ok = ListEditDialog.Execute("the subject", subjects, subjects, true);
            Check();
            Assert.False(ok);
            Assert.Equal("Please add at least one value to the search list.", messages.Single());
            Assert.Equal(new[] { "order", "bill" }, subjects);

            var addresses = new List<string>();
            string[] selectors = null;
            // The address list editor is expected to offer a single selector, labelled Address.
            SelectNamesDialog.Chooser = d => { selectors = d.SelectorLabels; return new IList<string>[] { new[] { "Bob Stone" } }; };
            Answer<AddressListEditDialog>(f =>
            {
                Field<SimpleButton>(f, "btnAddressBook").PerformClick();
                OK(f);
            });
            ok = AddressListEditDialog.Execute("\"To:\" address", addresses, addresses, false);
            Check();
            Assert.True(ok);
            Assert.Equal(new[] { "Address" }, selectors);
            // The chosen name is stored as its SMTP address.
            Assert.Equal(new[] { "bob@corp.example" }, addresses);
        }

        [Fact]
        public void AccountSelectionListsTheProfilesAccountsAndReturnsTheCheckedOnes()
        {
            var accounts = new MailAccounts();
            accounts.Add(AddinManager.Getinstance().OutlookAccounts.Single(a => a.AccountName == "Work"));
            string[] listed = null;
            Answer<selectAccountsDialog>(f =>
            {
                var nodes = f.treeViewAcc.Nodes;
                // Each row is read as column 1|column 2|column 0; column 0 is the check mark,
                // ticked for Work, the account passed in.
                listed = nodes.Select(n => n.GetValue(1) + "|" + n.GetValue(2) + "|" + n.GetValue(0)).ToArray();
                nodes[0].SetValue(0, false);
                // With no account ticked, OK gives the select-account warning and the dialog stays
                // open; after Home is ticked, the second OK closes it.
                AnswerWarning();
                OK(f);
                nodes[1].SetValue(0, true);
                OK(f);
            });

            bool ok = selectAccountsDialog.Execute(accounts);
            Check();
            Assert.True(ok);
            Assert.Equal(new[] { "Work (default)|Test|True", "Home|Test|False" }, listed);
            Assert.Equal(Msg.msgSelectAccount, messages.Single());
            // The passed collection ends up holding only the ticked accounts: Work, unticked, is
            // gone and Home is added.
            var home = accounts.Single();
            Assert.Equal("Home", home.AccountName);
            Assert.Equal("me@home.example", home.EMailAddress);
            Assert.True(home.Valid);
        }

        [Fact]
        public void AddressBookReturnsTheChosenRecipientsPerSelector()
        {
            string[] shown = null;
            SelectNamesDialog.Chooser = d =>
            {
                // Records what the dialog received: the caption, the selector labels and the
                // preset recipients as Name:Type.
                shown = new[] { d.Caption }.Concat(d.SelectorLabels).Concat(d.Recipients.Cast<Microsoft.Office.Interop.Outlook.Recipient>()
                    .Select(r => r.Name + ":" + r.Type)).ToArray();
                return new IList<string>[] { new[] { "Ann Lee" }, new[] { "bob@corp.example", "carl@other.example" } };
            };
            var book = new adxAddressBook();
            bool ok;
            // The BCC preset appears on selector 2, the second of the CC and BCC selectors.
            book.ShowRecipientsDailog(new List<adxRecipient> { new adxRecipient("bob@corp.example", (uint)OL.olBCC) }, "Select Names", adxAddressBook.CcBccCaptions, out ok);

            Assert.True(ok);
            Assert.Equal(new[] { "Select Names", "CC", "BCC", "bob@corp.example:2" }, shown);
            Assert.Equal(new[] { "Ann Lee <ann@corp.example> 2", "Bob Stone <bob@corp.example> 3", "carl@other.example 3" },
                book.SelectedRecipients.Select(r => r + " " + r.RecipientType));

            // A null answer acts as Cancel: ok is false and the earlier selection is cleared.
            SelectNamesDialog.Chooser = d => null;
            book.ShowRecipientsDailog(new List<adxRecipient>(), "Select Names", adxAddressBook.CcBccCaptions, out ok);
            Assert.False(ok);
            Assert.Empty(book.SelectedRecipients);
        }

        [Fact]
        public void MovingTheFirstRuleUpOrTheLastDownChangesNothing()
        {
            var rules = RulesOf(NewRule("A", "ann@corp.example"), NewRule("B", "ann@corp.example"));
            using (var dialog = RulesDialog(rules))
            {
                Focus(dialog, 0);
                Assert.False(BarButton(dialog, "Move Up").Enabled);
                // The button is clicked anyway, to show that nothing moves whether or not the
                // click reaches a handler.
                BarButton(dialog, "Move Up").PerformClick();
                Focus(dialog, 1);
                Assert.False(BarButton(dialog, "Move Down").Enabled);
                BarButton(dialog, "Move Down").PerformClick();

                Assert.Equal(new[] { "A", "B" }, Names(dialog));
                Assert.Equal(new[] { "A", "B" }, Names(Field<Rules>(dialog, "FRules")));
            }
        }

        [Fact]
        public void DeleteAnsweredNoKeepsTheRule()
        {
            using (var dialog = RulesDialog(RulesOf(NewRule("A", "ann@corp.example"), NewRule("B", "ann@corp.example"))))
            {
                Focus(dialog, 0);
                AnswerMessageBox("No");
                // The Delete key in the tree asks the same question as the Delete button.
                Call(dialog, "treeViewRul_KeyDown", null, new KeyEventArgs(Keys.Delete));

                Check();
                Assert.Equal("Do you want to delete the rule 'A'?", messages.Single());
                Assert.Equal(new[] { "A", "B" }, Names(dialog));
                Assert.Equal(new[] { "A", "B" }, Names(Field<Rules>(dialog, "FRules")));
            }
        }

        [Fact]
        public void CancelLeavesTheRulesUnchanged()
        {
            var rules = RulesOf(NewRule("A", "ann@corp.example"), NewRule("B", "ann@corp.example"));
            using (var dialog = RulesDialog(rules))
            {
                // Here the dialog is really shown, so its own Cancel button is what closes it.
                Answer<frmOptionPage>(f =>
                {
                    AnswerRuleEditor("C", "bob@corp.example");
                    BarButton(f, "&New rule...").PerformClick();
                    Focus(f, 0);
                    AnswerMessageBox("Yes");
                    BarButton(f, "&Delete").PerformClick();
                    Assert.Equal(new[] { "B", "C" }, Names(f));
                    Field<OptionsTemplate>(f, "dialogTemplate").ButtonCancel.PerformClick();
                });

                Assert.Equal(DialogResult.Cancel, dialog.ShowDialog());
                Check();
                // Neither the added rule C nor the deletion of A reaches the rules passed in.
                Assert.Equal(new[] { "A", "B" }, Names(rules));
            }
        }
    }
}
