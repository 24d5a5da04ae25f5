/*
 * Shows and saves the add-in's logging and notification settings and exports or imports the rules
 * XML file. The constructor copies Options.UserOptions into the controls, and on_OkClick writes
 * the controls back and saves. Export and import go to the owner page when one was passed in;
 * otherwise this form's own DoExport and DoImport run. Both read the rules file named by
 * Options.UserOptions.RulesFileName, and import merges the chosen file into it, asking about each
 * duplicate rule.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.AutoBCC.Classes;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.AutoBCC.Localization;
using ObroVik.NativeMethods;
using ObroVik.AddIns.Templates.CustomControls;
using DPIUtils = ObroVik.AddIns.Common.DPIUtils;


namespace ObroVik.AddIns.AutoBCC.Forms
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal partial class frmSettings : AdvancedForm
    {
        /// <summary>
        /// Owner page that handles export and import; when null, this form does that work itself.
        /// </summary>
        private frmOptionPage ownerForm;

        internal frmSettings(frmOptionPage owner)
        {
            // InitializeComponent must run first, because applyLanguage and the option loading
            // below write into controls it creates.
            InitializeComponent();
            optionsTemplate.ThreadInfoProperties = Consts.GetThreadInfoProperties();
            applyLanguage();
            DPIUtils.RelocateDPIManually(this, true);
            ownerForm = owner;

            checkBoxEnabledLogging.Checked = Options.UserOptions.EnableLogging;
            checkBoxShowResultNotification.Checked = Options.UserOptions.ShowNotification;
            // Both radios are set from one flag, so exactly one is checked: true selects the
            // information option, false the confirmation option.
            radioShowInformation.Checked = Options.UserOptions.ShowConfirmationOrInformation;
            radioShowConfirmation.Checked = !Options.UserOptions.ShowConfirmationOrInformation;
            // The radios can be used only while notifications are on, the same rule the
            // CheckedChanged handler applies later.
            radioShowInformation.Enabled = Options.UserOptions.ShowNotification;
            radioShowConfirmation.Enabled = Options.UserOptions.ShowNotification;
            // Esc triggers the template's Cancel button, and OK gets the initial focus.
            CancelButton = optionsTemplate.ButtonCancel;
            ActiveControl = optionsTemplate.ButtonOK;
        }

        protected override void OnDPIChanged(int dpi, float dpiFactor)
        {
            base.OnDPIChanged(dpi, dpiFactor);

            // Layout is suspended so the DPI reset and the resize apply in one pass, and the
            // finally block resumes layout even if either step throws.
            try
            {
                SuspendLayout();
                this.ResetDPI(DPI, DPIFactor, true);
                setDPI();
            }
            finally 
            {
                ResumeLayout();
            }
        }

        private void setDPI()
        {
            // The 442 x 378 base size is the whole window, including border and caption, so it is
            // larger than the designer's 426 x 339 client size.
            this.Size = new System.Drawing.Size(DPIUtils.GetDPISize(442, DPI), DPIUtils.GetDPISize(378, DPI));
        }

        private void applyLanguage()
        {
        // Replaces the designer placeholder texts, such as "simpleButton3" and "label1", with
        // localized strings.
        optionsTemplate.ButtonOK.Text = ui.ButtonOK_Text;
        optionsTemplate.ButtonCancel.Text = ui.ButtonCancel_Text;
        buttonExport.Text = ui.barButtonItemExportCaption;
        buttonImport.Text = ui.barButtonItemImportCaption;
        buttonViewLog.Text = ui.lblLogFile;
        checkBoxEnabledLogging.Text = ui.cbEnabledLogging;
        radioShowInformation.Text = ui.ShowInformation;
        radioShowConfirmation.Text = ui.ShowConfirmation;
        checkBoxShowResultNotification.Text = ui.ShowResultMessage;
        labelExportImport.Text = ui.lblImportExport;
        Text = ui.frmSettingsText;
        }

        private void on_OkClick(object sender, System.EventArgs e)
        {
            // Save
            Options.UserOptions.ShowConfirmationOrInformation = radioShowInformation.Checked;
            // Only radioShowInformation is read back, because its unchecked state stands for the
            // confirmation choice.
            Options.UserOptions.ShowNotification = checkBoxShowResultNotification.Checked;
            Options.UserOptions.EnableLogging = checkBoxEnabledLogging.Checked;
            // The logger is switched at once, so the change applies before the options are next
            // loaded.
            AddinManager.Logger.Enabled = Options.UserOptions.EnableLogging;
            Options.UserOptions.Save();
        }

        private void onCheckBoxShowResultNotification_CheckedChanged(object sender, System.EventArgs e)
        {
            // Changes take effect on screen right away but are stored only when OK is clicked.
            radioShowInformation.Enabled = checkBoxShowResultNotification.Checked;
            radioShowConfirmation.Enabled = checkBoxShowResultNotification.Checked;
        }

        private void onButtonViewLog_Click(object sender, System.EventArgs e)
        {
            AddinManager.Logger.ShowLastFile();
        }

        private void onCheckBoxEnableLogging_CheckedChanged(object sender, System.EventArgs e)
        {
            // Enables View log as soon as logging is ticked, even before the setting is saved.
            buttonViewLog.Enabled = checkBoxEnabledLogging.Checked;
        }

        private void onButtonExport_Click(object sender, System.EventArgs e)
        {
            // The return keeps the export from running a second time through this form's DoExport.
            if (null != ownerForm)
            {
                ownerForm.DoExport();
                return;
            }

            DoExport();
        }

        private void onButtonImport_Click(object sender, System.EventArgs e)
        {
            if (null != ownerForm)
            {
                ownerForm.DoImport();
                return;
            }

            DoImport();
        }

        private void on_HelpClick(object sender, System.EventArgs e)
        {
            System.Diagnostics.Process.Start(strings.ProductOptionsHelpLink);
        }

        /// <summary>
        /// Exports the rules as last saved in the rules file, not any unsaved edits, to a path the
        /// user picks.
        /// </summary>
        public void DoExport()
        {
            //using save file dialog to create new xml file with rules
            SaveFileDialog dialog = new SaveFileDialog();
            //set dialog parameters
            dialog.DefaultExt = "xml";
            dialog.FileName = "auto-bcc-rules.xml";
            dialog.Filter = "xml files|*.xml";
            //On dialog result export the rules, display message, log exception on wrong
            if (DialogResult.OK == dialog.ShowDialogEx())
            {
                try
                {
                    //Create Rules collection
                    AdxOutlookAccounts adxOutlookAccounts = new AdxOutlookAccounts();
                    // Accounts are loaded before the Rules collection is built, because Rules
                    // takes them in its constructor.
                    adxOutlookAccounts.Load();
                    Rules rules = new Rules(adxOutlookAccounts);
                    //Load rules from the rules file
                    rules.LoadFromXML(Options.UserOptions.RulesFileName);
                    //Save rules to the selected file
                    rules.SaveToXML(dialog.FileName);
                    //Show exporting information
                    if (rules.Count == 1) { Messages.ShowInformation(AddinImages.auto_bcc_cc, messages.msgExportOne, strings.ProductNameShort); }
                    else { Messages.ShowInformation(AddinImages.auto_bcc_cc, String.Format(messages.msgExportFormat, rules.Count), strings.ProductNameShort); }
                }
                catch (Exception exc)
                {
                    // The exception text is appended to the localized message after a newline.
                    Messages.ShowWarning(this, AddinImages.auto_bcc_cc, messages.msgErrRulesXMLCanNotBeWritten + "\n" + exc.Message, strings.ProductNameShort);
                    AddinManager.Logger.AddException("frmOptionPage.DoExport", exc);
                }
            }

        }
        public void DoImport()
        {
            //using open file dialog to select xml file with rules
            OpenFileDialog dialog = new OpenFileDialog();
            //set dialog parameters
            dialog.FileName = "auto-bcc-rules.xml";
            dialog.Filter = "xml files|*.xml";
            //on dialog result import rules
            if (DialogResult.OK == dialog.ShowDialogEx())
            {
                //try to import rules
                try
                {
                    //Create Rules collection
                    AdxOutlookAccounts adxOutlookAccounts = new AdxOutlookAccounts();
                    adxOutlookAccounts.Load();
                    // The existing rules are loaded with freshly loaded accounts, while the
                    // imported rules use the accounts held by AddinManager.
                    Rules prevRules = new Rules(adxOutlookAccounts);
                    //Load rules from the rules file
                    prevRules.LoadFromXML(Options.UserOptions.RulesFileName);
                    //New rules collection
                    Rules selectedRules = new Rules(AddinManager.Getinstance().OutlookAccounts);
                    //Load rules from the selected file
                    selectedRules.LoadFromXML(dialog.FileName);
                    // A file with no rules shows a warning and returns before any save, so the
                    // rules file stays unchanged.
                    if (selectedRules == null || selectedRules.Count == 0)
                    {
                        Messages.ShowWarning(AddinImages.auto_bcc_cc, string.Format(messages.msgFileWthoutRules, Path.GetFileName(dialog.FileName)), strings.ProductNameShort);
                        return;
                    }

                    int count = 0;
                    bool replaceRuleBySameID;
                    // For each imported rule that already exists, the user is asked: Yes replaces
                    // it, No skips it, and Cancel stops the loop. Rules merged before Cancel are
                    // still saved. For example, with three rules where the second is a duplicate
                    // answered No, count ends at 2.
                    foreach (Rule rule in selectedRules)
                    {
                        replaceRuleBySameID = false;
                        if (prevRules.ContainsRule(rule))
                        {
                            var dlgRes = Messages.ShowQuestion(AddinImages.auto_bcc_cc, String.Format(messages.msgImportExistsFormat, rule.Caption), strings.ProductNameShort, MessageBoxButtons.YesNoCancel);
                            if (DialogResult.Yes == dlgRes)
                            {
                                replaceRuleBySameID = true;
                            }
                            else if (DialogResult.Cancel == dlgRes)
                            {
                                break;
                            }
                            else
                            {
                                continue;
                            }
                        }

                        // Stays -1 unless a replacement was requested and GetRuleIndex returns a
                        // position; in either case the rule is appended instead.
                        int index = -1;
                        if (replaceRuleBySameID)
                        {
                            index = prevRules.GetRuleIndex(rule);
                        }

                        if (index != -1)
                        {
                            prevRules[index] = rule;
                        }
                        else
                        {
                            prevRules.Add(rule);
                        }
                        // Counts both replaced and added rules, and this count drives the one-rule
                        // or format-with-count message.
                        count++;
                    }
                    //Save rules in file
                    prevRules.SaveToXML(Options.UserOptions.RulesFileName);
                    //Show importing inforamtion
                    if (count == 1) { Messages.ShowInformation(AddinImages.auto_bcc_cc, messages.msgImportOne, strings.ProductNameShort); }
                    else { Messages.ShowInformation(AddinImages.auto_bcc_cc, String.Format(messages.msgImportFormat, count), strings.ProductNameShort); }
                }
                catch (Exception exc)
                {
                    // Any failure, including a load or save error, shows the same no-rules warning
                    // with the file name, and the exception is logged.
                    Messages.ShowWarning(AddinImages.auto_bcc_cc, String.Format(messages.msgFileWthoutRules, Path.GetFileName(dialog.FileName)), strings.ProductNameShort);
                    AddinManager.Logger.AddException("frmOptionPage.DoImport", exc);
                }
            }
        }
    }
}
