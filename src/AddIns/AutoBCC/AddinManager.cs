/*
 * Adds CC and BCC recipients to outgoing Outlook mail according to user-defined rules. The
 * constructor stores itself as the shared instance and subscribes to the host module's initialize,
 * startup-complete, finalize and error events. Startup loads accounts and rules, then hooks the
 * send event only when a licence check passes. On each send, every rule is validated against a
 * MailItemInfo snapshot. Recipients from matching rules that are not already on the message are
 * added and resolved, and the user may then get a result dialog or a popup. Ribbon, command-bar
 * and menu buttons open the options dialog, which saves the rules and re-hooks the send event; a
 * lazily created static Logger records each step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObroVik.MSO;
using Extensibility;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.AutoBCC.Classes;
using ObroVik.AddIns.Common.OL;
using Microsoft.Office.Interop.Outlook;
using System.Reflection;
using System.IO;
using System.ComponentModel;
using ObroVik.AddIns.AutoBCC.Forms;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.AutoBCC.Localization;

namespace ObroVik.AddIns.AutoBCC
{
    /// <summary>
    /// Outlook add-in module
    /// </summary>	
    [ComVisible(false)]
    internal class AddinManager : ObroVik.AddIns.Common.IModule
    {
        #region private declaration
        /// <summary>
        /// Host module assigned in the constructor; it supplies the container for UI components,
        /// the host version and bitness, and the Outlook profile name.
        /// </summary>
        private ObroVik.MSO.ADXAddinModule module;
        /// <summary>
        /// Event source on which Quit and ItemSend are subscribed and unsubscribed.
        /// </summary>
        internal ObroVik.MSO.ADXOutlookAppEvents events;

        /// <summary>
        /// Set by the constructor to the most recently built manager; Getinstance returns null
        /// until a manager has been constructed.
        /// </summary>
        private static AddinManager instance = null;
        private ObroVik.MSO.ADXRibbonButton addInRibbonOptionsButton;
        private ObroVik.MSO.ADXRibbonGroup adxAutoBCCRibbonGroup;

        /// <summary>
        /// Backing field for the Logger property, created on first access.
        /// </summary>
        private static ObroVik.AddIns.Common.Logger logger = null;

        /// <summary>
        /// Stays false until GetRibbonGroup has built the options button, so the button is created
        /// at most once per manager.
        /// </summary>
        private bool ribbonCreated = false;
        private ObroVik.MSO.ADXCommandBarPopup menuTools;
        private ObroVik.MSO.ADXCommandBarButton menuButton;
        private ObroVik.MSO.ADXCommandBarButton commandBarButton;
        #endregion

        #region internal access
        /// <summary>
        /// Returns the static instance without creating one.
        /// </summary>
        static internal ObroVik.AddIns.AutoBCC.AddinManager Getinstance()
        {
            return AddinManager.instance;
        }
        /// <summary>
        /// Exposes the host module set by the constructor.
        /// </summary>
        internal ObroVik.MSO.ADXAddinModule Module
        {
            get { return this.module; }
        }

        internal Microsoft.Office.Interop.Outlook._Application olApp
        {
            // Uses an as-cast, so the result is null if the host application object is not an
            // Outlook application.
            get { return (this.module.HostApplication as Microsoft.Office.Interop.Outlook._Application); }
        }

        /// <summary>
        /// Holds only the most recently shown popup; each ShowPopupWindow call replaces it with a
        /// new form.
        /// </summary>
        private AutoBccPopup popupForm { get; set; }

        private ImageList _imageList16;
        /// <summary>
        /// Built on first access with a single 16x16 bitmap, so index 0 is the only valid image
        /// index; both command-bar buttons rely on this with Image = 0.
        /// </summary>
        private ImageList imageList16
        {
            get
            {
                if (_imageList16 == null)
                {
                    _imageList16 = new ImageList(module.GetContainer());
                    _imageList16.ColorDepth = ColorDepth.Depth8Bit;
                    _imageList16.ImageSize = new System.Drawing.Size(16, 16);
                    _imageList16.TransparentColor = Color.Transparent;
                    _imageList16.Images.Add(AddinImages.auto_bcc_cc_bmp);
                }

                return _imageList16;
            }
        }

        /// <summary>
        /// Null until module_AddinStartupComplete runs; the send handler is subscribed only after
        /// this has been created and loaded.
        /// </summary>
        protected ObroVik.AddIns.AutoBCC.Classes.Rules MailRules { get; private set; }
        /// <summary>
        /// Loaded at startup for the current profile and passed both to the rule set and to each
        /// MailItemInfo.
        /// </summary>
        internal AdxOutlookAccounts OutlookAccounts { get; set; }


        /// <summary>
        /// On first use this creates the logger in a folder under the roaming application-data
        /// path, tagged with the short product name and assembly version. The enable-logging user
        /// option is read only once, at that moment.
        /// </summary>
        public static ObroVik.AddIns.Common.Logger Logger
        {
            get
            {
                if (logger == null)
                {

                    logger = new ObroVik.AddIns.Common.Logger(
                        System.IO.Path.Combine(
                        System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData),
                        "Add-in Express\\Auto BCC for Microsoft Outlook"),
                        strings.ProductNameShort,
                        System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                        false, Options.UserOptions.EnableLogging);
                }

                return logger;
            }
        }

        #endregion
        /// <summary>
        /// The instance is stored before any event is wired, so Getinstance already works when the
        /// host raises initialize or startup events.
        /// </summary>
        internal AddinManager(ObroVik.AddIns.Common.IMainModule mainModule)
        {

            AddinManager.instance = this;

            this.events = mainModule.GetEvents();
            this.module = mainModule.Instance;
            this.module.AddinInitialize += new ObroVik.MSO.ADXEvents_EventHandler(this.module_AddinInitialize);
            this.module.AddinStartupComplete += new ObroVik.MSO.ADXEvents_EventHandler(this.module_AddinStartupComplete);
            this.module.AddinFinalize += new ObroVik.MSO.ADXEvents_EventHandler(this.module_AddinFinalize);
            this.module.OnError += new ADXError_EventHandler(module_OnError);
            
        }

        /// <summary>
        /// Runs the finalize path (logger disposal) directly on Quit, but only when the host major
        /// version is at least 14 and the shutdown behaviour is SaveLoadedPanesAndDockedToolbars;
        /// otherwise disposal waits for AddinFinalize.
        /// </summary>
        private void events_Quit(object sender, EventArgs e)
        {
            if ((module.HostMajorVersion >= 14) && (module.OutlookShutdownBehavior == OutlookShutdownBehavior.SaveLoadedPanesAndDockedToolbars))
                module_AddinFinalize(this, EventArgs.Empty);

        }

        /// <summary>
        /// Builds the set of rule-driven recipients, removes any already present on the message,
        /// then adds and resolves each remaining one. It may cancel the send when a recipient
        /// cannot be resolved or when the user cancels from the result dialog, and it saves the
        /// item at the end.
        /// </summary>
        private void events_ItemSend(object sender, ADXOlItemSendEventArgs e)
        {
            // Leaves at once, without logging, when another handler has already cancelled the send
            // or no rules are loaded.
            if (e.Cancel || MailRules.Count == 0)
                return;

            Microsoft.Office.Interop.Outlook.MailItem msgMail;

            Logger.AddMessage("---------------------------------------------------");
            Logger.AddMessage(string.Format("Sending an e-mail started. Number of rules = {0}", MailRules.Count.ToString()));
            
            // Items that are not MailItem objects become null here; the return just below sits
            // inside the try, so the finally block still writes the closing separator line.
            msgMail = (e.Item as Microsoft.Office.Interop.Outlook.MailItem);

            try
            {
                if (msgMail == null)
                    return;


                // This little thing solves the addresses duplication in messages with deferred send.
                // Saving the mail buffers all the recipients (TO, CC and BCC) and the message no longer
                // complains of duplications when being sent.
                msgMail.Save();

                // The snapshot is taken after the Save above, so it sees the buffered recipient
                // lists.
                MailItemInfo mailInfo = new MailItemInfo(OutlookAccounts, msgMail);

                LogMailInfo(mailInfo);

                // lstNewRecipients collects only what will be added. lstNewMailRecipients starts
                // as the existing recipients and grows with every addition, so duplicates across
                // rules are skipped. Example: if two matching rules both list b@y as BCC, the
                // first adds it to both lists and the second finds it already present.
                List<ObroVik.AddIns.AutoBCC.Classes.adxRecipient> lstNewRecipients = new List<ObroVik.AddIns.AutoBCC.Classes.adxRecipient>();
                // create a list of recipients to save the original e-mail recipients
                List<ObroVik.AddIns.AutoBCC.Classes.adxRecipient> lstNewMailRecipients = new List<ObroVik.AddIns.AutoBCC.Classes.adxRecipient>(mailInfo.Recipients);
                // tmpCC and tmpBCC store the final address that are going to be added
                string tmpCC = string.Empty;
                string tmpBCC = string.Empty;
                // One-based rule number used only in the accept and reject log messages.
                long i = 1;
                // create a list to log the rule caption
                List<string> lstRuleNames = new List<string>();
                // loops through each Mail Rule and test the rule, if it passes, then the mail contents and accounts are compared against the rule.
                // if the rule matches then the desired address are added to the recipient list that will be used to create the recipient on 
                // the mail item. 
                foreach (ObroVik.AddIns.AutoBCC.Classes.Rule cRule in MailRules)
                {

                    // A rejected rule only gets a log line, but writeRuleToLog runs for every
                    // rule, matched or not.
                    if (cRule.Validate(mailInfo))
                    {
                        lstRuleNames.Add(cRule.Caption);
                        Logger.AddMessage(string.Format(ObroVik.AddIns.AutoBCC.Localization.messages.LogMessagesMsgRuleAccepted, i));
                        // Add CC recipients
                        Logger.AddMessage(" Adding recipients to CC");
                        foreach (ObroVik.AddIns.AutoBCC.Classes.adxRecipient recipientCC in cRule.AddressCC)
                        {
                            if (!lstNewMailRecipients.Exists(recipient => ObroVik.AddIns.AutoBCC.Classes.adxRecipient.MatchByAddressAndType(recipient, recipientCC)))
                            {
                                lstNewMailRecipients.Add(recipientCC);
                                // Second guard using the list's own equality check, so the same
                                // recipient object is not queued twice.
                                if (!lstNewRecipients.Contains(recipientCC))
                                    lstNewRecipients.Add(recipientCC);

                                Logger.AddMessage(" Added a recipient to CC");
                            }
                        }

                        // Add BCC recipients
                        Logger.AddMessage(" Adding recipients to BCC");
                        foreach (ObroVik.AddIns.AutoBCC.Classes.adxRecipient recipientBCC in cRule.AddressBCC)
                        {
                            if (!lstNewMailRecipients.Exists(recipient => ObroVik.AddIns.AutoBCC.Classes.adxRecipient.MatchByAddressAndType(recipient, recipientBCC)))
                            {
                                lstNewMailRecipients.Add(recipientBCC);
                                if (!lstNewRecipients.Contains(recipientBCC))
                                    lstNewRecipients.Add(recipientBCC);

                                Logger.AddMessage(" Added a recipient to BCC");
                            }
                        }
                    }
                    else
                    {
                        Logger.AddMessage(string.Format(ObroVik.AddIns.AutoBCC.Localization.messages.LogMessagesMsgRuleRejected, i));
                    }

                    writeRuleToLog(cRule);
                    i++;
                }

                // This COM collection is used for the cleanup pass, the additions and any later
                // removals, and is released just before the final Save.
                Microsoft.Office.Interop.Outlook.Recipients msgRecipients = msgMail.Recipients;
                // There's a little hack to remove address from the original list of recipients
                // because of the Outlook strange behavior when trying to resolve aliases
                // Example: if you have a private address x500:/0=xx/1=xx/2=xx/cn=xxx that can be resolved by Outlook as xxx@somecompany.com,
                // and you want to send a message to xxx@someothercompany.com, then Outlook crashes because it will find both x500 and
                // the generic address in the same item and it will complain of duplicity and "one or more addresses cannot be resolved"
                // It detects during the Send method and not when using the Resolve method.

                if (lstNewRecipients != null)
                {
                    // Outlook collections are one-based, so this visits indexes Count down to 1.
                    // For each existing recipient, every queued entry whose EMailAddress,
                    // SMTPAddress or EMailAddressEX equals that recipient's SMTP address is
                    // removed. Example: if the message already has x@y and two rules queued x@y,
                    // once as CC and once as BCC, the while loop removes both entries.
                    for (int j = msgRecipients.Count; j >= 1; j--)
                    {
                        Microsoft.Office.Interop.Outlook.Recipient msgRecipient = null;
                        Microsoft.Office.Interop.Outlook.AddressEntry addressEntry = null;
                        try
                        {
                            msgRecipient = msgRecipients[j];
                            if (msgRecipient != null)
                            {
                                addressEntry = msgRecipient.AddressEntry;
                                if (addressEntry != null)
                                {
                                    string smtpAddress = adxAddressBook.GetSMTPAddress(addressEntry);
                                    int idx;

                                    while ((idx = lstNewRecipients.FindIndex(x => x.EMailAddress == smtpAddress || x.SMTPAddress == smtpAddress || x.EMailAddressEX == smtpAddress)) >= 0)
                                        lstNewRecipients.RemoveAt(idx);
                                }
                            }
                        }
                        catch (System.Exception)
                        {
                        }
                        finally
                        {
                            // Releases both COM objects on every iteration, including after an
                            // exception.
                            if (msgRecipient != null)
                                adxUtils.ReleaseComObject(msgRecipient);

                            msgRecipient = null;

                            if (addressEntry != null)
                                adxUtils.ReleaseComObject(addressEntry);

                            addressEntry = null;
                        }
                    }

                }

                // adds the rule recipients to the mail recipients
                List<int> recipientIndexes = new List<int>();
                Recipient msgRecipt = null;
                foreach (ObroVik.AddIns.AutoBCC.Classes.adxRecipient recipient in lstNewRecipients)
                {
                    // Resolution is tried first with the one-off address. If that fails, the entry
                    // is deleted and re-added with the plain e-mail address, and resolve
                    // exceptions are swallowed on both attempts so that the Resolved flag alone
                    // decides what happens next.
                    msgRecipt = msgRecipients.Add(recipient.OneOffAddress);
                    msgRecipt.Type = (int)recipient.RecipientType;
                    try
                    {
                        msgRecipt.Resolve();
                    }
                    catch (System.Exception)
                    {
                        // eat "could not resolve exception" and use alternative email address
                    }

                    if (!msgRecipt.Resolved)
                    {

                        Logger.AddMessage(string.Format("Could not resolve address by OneOffAddress '{0}'", recipient.OneOffAddress));
                        msgRecipt.Delete();

                        msgRecipt = msgRecipients.Add(recipient.EMailAddress);
                        msgRecipt.Type = (int)recipient.RecipientType;
                        try
                        {
                            msgRecipt.Resolve();
                        }
                        catch (System.Exception)
                        {
                            // eat "could not resolve exception" - destroys the add-in
                        }
                    }
                    // Reached only when both attempts failed: the entry is deleted, the whole send
                    // is cancelled and the failure is logged. A warning is shown only when the
                    // admin option allows display in Outlook.
                    if (!msgRecipt.Resolved)
                    {
                        // Resolve is the way to go, but if it fails, there's still the
                        // Outlook security to handle. If the email address resides on the
                        // current users address book then Outlook does give up trying to
                        // resolve it and shows "one or more email could not be resolved warning"
                        // of the security.
                        msgRecipt.Delete();
                        e.Cancel = true;
                        Logger.AddMessage(string.Format(ObroVik.AddIns.AutoBCC.Localization.messages.LogMessagesMsgCantResolveAddress,
                                                                        recipient.EMailAddress));



                        if (Options.AdminOptions.DisplayInOutlook)
                        ObroVik.AddIns.Common.Messages.ShowWarning(AddinImages.auto_bcc_cc,
                            string.Format(ObroVik.AddIns.AutoBCC.Localization.messages.ERR_CANT_RESOLVE_RECIPIENT,
                            recipient.ToString(), ObroVik.AddIns.AutoBCC.Localization.strings.ProductNameShort),
                            ObroVik.AddIns.AutoBCC.Localization.strings.ProductNameShort);
                    }

                    // rembers recipient index for further removal from the recipient list
                    // due to errors on the message send. Worth of notice that this fix
                    // is to avoid deplicate recipients results in not sending messages at all.
                    recipientIndexes.Add(msgRecipt.Index);
                    adxUtils.ReleaseComObject(msgRecipt);
                    msgRecipt = null;
                }

                // makes the popup form visible with the required values for cc and bcc
                if (e.Cancel == false
                    && Options.AdminOptions.DisplayInOutlook
                    && Options.UserOptions.ShowNotification
                    && lstNewRecipients.Count > 0)
                {

                    List<string> RecipientsCC = new List<string>();
                    List<string> RecipientsBCC = new List<string>();

                    // Builds "; "-joined strings per type. Example: CC entries a@x and b@y give
                    // tmpCC "a@x; b@y", while RecipientsCC keeps them as two list items for the
                    // dialog.
                    foreach (adxRecipient recipient in lstNewRecipients)
                    {
                        if (recipient.RecipientType == ObroVik.AddIns.Common.OL.OlMailRecipientType.olCC)
                        {
                            if (string.IsNullOrEmpty(tmpCC))
                                tmpCC = recipient.EMailAddress;
                            else
                                tmpCC = string.Format("{0}; {1}", tmpCC, recipient.EMailAddress);

                            RecipientsCC.Add(recipient.EMailAddress);
                        }

                        if (recipient.RecipientType == ObroVik.AddIns.Common.OL.OlMailRecipientType.olBCC)
                        {
                            if (string.IsNullOrEmpty(tmpBCC))
                                tmpBCC = recipient.EMailAddress;
                            else
                                tmpBCC = string.Format("{0}; {1}", tmpBCC, recipient.EMailAddress);

                            RecipientsBCC.Add(recipient.EMailAddress);
                        }
                    }

                    if (!string.IsNullOrEmpty(tmpCC) || !string.IsNullOrEmpty(tmpBCC))
                    {
                        // When ShowConfirmationOrInformation is off, a modal result dialog decides
                        // what happens: keep the added recipients, remove them, or remove them and
                        // cancel the send. When it is on, only the non-modal popup is shown.
                        if (!Options.UserOptions.ShowConfirmationOrInformation)
                        {
                            var resultAction = frmAutoBccResult.Execute(lstRuleNames, RecipientsCC, RecipientsBCC, tmpCC, tmpBCC);
                            switch(resultAction)
                            { 
                                case frmAutoBccResult.ResultAction.AddToSend:
                                    // send mail as is
                                break;
                                case frmAutoBccResult.ResultAction.RemoveFromSend:
                                    if (msgRecipients != null)
                                    { 
                                        // Indexes are sorted and then removed from highest to
                                        // lowest, so earlier removals do not shift the ones still
                                        // pending. Example: with [3, 5], index 5 goes first;
                                        // removing 3 first would move the old 5 to 4.
                                        recipientIndexes.Sort();
                                        for(int ic = recipientIndexes.Count - 1; ic >= 0; ic--)
                                            msgRecipients.Remove(recipientIndexes[ic]);
                                    }
                                     break;
                                case frmAutoBccResult.ResultAction.CancelSend:
                                    if (msgRecipients != null)
                                    {
                                        recipientIndexes.Sort();
                                        for(int ic = recipientIndexes.Count - 1; ic >= 0; ic--)
                                            msgRecipients.Remove(recipientIndexes[ic]);
                                    }
                                    // Unlike RemoveFromSend, this branch also sets Cancel, so the
                                    // message stays unsent but keeps no added recipients.
                                    e.Cancel = true;
                                    break;
                            }

                            
                        }
                        else if (tmpCC != "" || tmpBCC != "") // only pop the window when there are recipients to add
                        {
                            ShowPopupWindow(tmpCC, tmpBCC);
                        }
                    }
                }

                // The collection is released before the second Save, which persists whatever
                // recipients the steps above left on the item.
                adxUtils.ReleaseComObject(msgRecipients);
                msgRecipients = null;
                msgMail.Save();
            }
            catch (System.Runtime.InteropServices.COMException cex)
            {
                // A COM error that maps to the operation-aborted MAPI code ends the handler
                // silently. Any other COM error is logged and rethrown to the host, whereas
                // non-COM exceptions are only logged and the send continues.
                if (adxOutlookUtils.OutlookErrorToMAPIError(cex.ErrorCode) != adxOutlookUtils.E_OUTLOOK_OPERATION_ABORTED)
                {
                    Logger.AddException("AddinManager.events_ItemSend", cex);
                    throw;
                }
                else return;
            }
            catch (System.Exception ex)
            {
                Logger.AddException("AddinManager.events_ItemSend", ex);
            }
            finally
            {
                Logger.AddMessage("---------------------------------------------------");
            }
        }

        /// <summary>
        /// Every error reported by the module is marked handled and logged, so none of them reaches
        /// the host's own error handling.
        /// </summary>
        private void module_OnError(ADXErrorEventArgs e)
        {
            e.Handled = true;
            Logger.AddException("AddinManager.module_OnError", e.ADXError);
        }

        /// <summary>
        /// Outlook utilities are initialized with the application and profile before Quit is
        /// hooked; startup-complete depends on this, since it reads adxOutlookUtils.Application.
        /// </summary>
        private void module_AddinInitialize(object sender, EventArgs e)
        {
            ObroVik.AddIns.Common.OL.adxOutlookUtils.Initialize(this.olApp, this.module.OutlookProfileName);

            events.Quit += new EventHandler(events_Quit);
        }

        /// <summary>
        /// Order matters: accounts are loaded before the rule set is created with them, and rules
        /// are loaded from XML only when the Outlook version is recognised. Any exception is logged
        /// and swallowed, which can leave the send handler unsubscribed.
        /// </summary>
        private void module_AddinStartupComplete(object sender, EventArgs e)
        {
            try
            {


                Logger.AddMessage("Add-in initialization started.");
                Logger.AddMessage(string.Format("{0}({1})", module.HostVersion, module.HostBitness));

                OutlookAccounts = new AdxOutlookAccounts(Module.OutlookProfileName);
                OutlookAccounts.Load();

                MailRules = new ObroVik.AddIns.AutoBCC.Classes.Rules(OutlookAccounts);

                // For an unrecognised Outlook version, the user gets a warning and no rules are
                // loaded and no send handler is attached.
                if (ObroVik.AddIns.Common.OL.adxOutlookUtils.Application.appVersion == ObroVik.AddIns.Common.OL.OutlookVersion.OutlookVersion_Undefined)
                {
                    string tempVer = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                    Messages.ShowWarning(AddinImages.auto_bcc_cc,
                        string.Format(ObroVik.AddIns.Templates.Localization.messages.NotSupportVersionFormat,
                        strings.ProductNameShort, tempVer), strings.ProductNameShort);

                }
                else
                {

                    MailRules.LoadFromXML(ObroVik.AddIns.AutoBCC.Options.UserOptions.RulesFileName);

                    logRulesStatistics();

                    // The send handler is attached when the copy is both activated and registered,
                    // or when at least one trial day remains; the thread-info object is disposed
                    // by the using block.
                    using (AdxThreadInfo ti = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
                    {
                        if (ti.ActivatedVersion && ti.RegisteredVersion)
                            events.ItemSend += new ADXOlItemSend_EventHandler(events_ItemSend);
                        else if (ti.TrialDays >= 1)
                            events.ItemSend += new ADXOlItemSend_EventHandler(events_ItemSend);
                    }
                }
                Logger.AddMessage("Add-in initialization ended.");
            }
            catch (System.Exception ex)
            {
                Logger.AddException("AddinManager.module_AddinStartupComplete", ex);
            }
        }
        /// <summary>
        /// Delegates to addinFinalizeHandler, which events_Quit also calls.
        /// </summary>
        private void module_AddinFinalize(object sender, System.EventArgs e)
        {
            addinFinalizeHandler();
        }


        /// <summary>
        /// Pops up a window informing about the e-mail recipient change
        /// </summary>
        /// <param name="valueCc">List of CC recipient addresses</param>
        /// <param name="valueBcc">List of BCC recipient addresses</param>
        public void ShowPopupWindow(string valueCc, string valueBcc)
        {
            // Placement is set from the two flags before the form is shown, and the text is filled
            // in afterwards.
            bool hasCC = !string.IsNullOrEmpty(valueCc);
            bool hasBCC = !string.IsNullOrEmpty(valueBcc);

            popupForm = new AutoBccPopup();
            popupForm.SetLocation(hasCC, hasBCC);
            WinAPIShowWindow.ShowInactiveTopmost(popupForm);
            popupForm.UpdateText(hasCC, hasBCC, valueCc, valueBcc);
        }

        /// <summary>
        /// Logs mail info during send
        /// </summary>
        /// <param name="AMailItemInfo">Mail info object.</param>
        public void LogMailInfo(MailItemInfo AMailItemInfo)
        {
            // Writes the sender account, subject, attachments, on-behalf-of details and the To, CC
            // and BCC lists, each quoted and delimited with the localized UI settings.
            Logger.AddMessage("E-Mail");
            Logger.AddMessage(string.Format("\tFrom = {0}.", AMailItemInfo.SendUsingAccount.AccountName));
            Logger.AddMessage(string.Format("\tFrom(long) = {0}.", AMailItemInfo.SendUsingAccount.AccountNameLong));
            Logger.AddMessage(string.Format("\tSubject = \"{0}\".", AMailItemInfo.Subject));
            Logger.AddMessage(string.Format("\tAttachments = {0}.", ListUtils.ToDelimitedText(AMailItemInfo.AttachmentNames, Localization.ui.LIST_DELIMITER, Localization.ui.LIST_QUOTE_CHAR, true)));
            Logger.AddMessage(string.Format("\tAccount = \"{0} ({1}\\{2})\".", AMailItemInfo.SendUsingAccount.AccountNameLong, AMailItemInfo.SendUsingAccount.EMailAddress,
                        AMailItemInfo.SendUsingAccount.AccountNumber));

            // The on-behalf-of address and name are logged under the same label, each only when it
            // is non-empty.
            if (!string.IsNullOrEmpty(AMailItemInfo.SenderRepresentingEmailAddress))
                Logger.AddMessage(string.Format("\tSent On Behalf Of = \"{0}\".", AMailItemInfo.SenderRepresentingEmailAddress));
                                                
            if(!string.IsNullOrEmpty(AMailItemInfo.SenderRepresentingName))
                Logger.AddMessage(string.Format("\tSent On Behalf Of = \"{0}\".", AMailItemInfo.SenderRepresentingName));

            Logger.AddMessage(string.Format("\tTo = {0}.", ListUtils.ToDelimitedText(RecipientUtils.GetAddresses(AMailItemInfo.RecipientsTO, false),
                      Localization.ui.LIST_DELIMITER, Localization.ui.LIST_QUOTE_CHAR, true)));

            Logger.AddMessage(string.Format("\tCC = {0}.", ListUtils.ToDelimitedText(RecipientUtils.GetAddresses(AMailItemInfo.RecipientsCC, false),
                Localization.ui.LIST_DELIMITER, Localization.ui.LIST_QUOTE_CHAR, true)));

            Logger.AddMessage(string.Format("\tBCC = {0}.", ListUtils.ToDelimitedText(RecipientUtils.GetAddresses(AMailItemInfo.RecipientsBCC, false),
                Localization.ui.LIST_DELIMITER, Localization.ui.LIST_QUOTE_CHAR, true)));
        }

        #region manage commands
        /// <summary>
        /// Rules are reloaded from the file before the dialog opens, so editing always starts from
        /// the saved state. Saving and the send-handler refresh happen only when the dialog returns
        /// true.
        /// </summary>
        private void showOptions()
        {
            Logger.AddMessage("---------------------------------------------------");
            Logger.AddMessage("AutoBCC Dialog opened.");
            MailRules.LoadFromXML(Options.UserOptions.RulesFileName);

            if (frmOptionPage.Execute(MailRules))
            {
                // saves the rule to the settings file and reloads into memory
                MailRules.SaveToXML(ObroVik.AddIns.AutoBCC.Options.UserOptions.RulesFileName);
                ObroVik.AddIns.AutoBCC.Options.UserOptions.Save();
                Logger.AddMessage("Options have been changed.");

                logRulesStatistics();

                // The handler is removed first, so a following add never leaves two subscriptions;
                // delegate removal matches on target and method. The same licence test as at
                // startup then decides whether it is added back.
                using (AdxThreadInfo ti = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
                {
                    // this provides a way which allows to change settings during Outlook session
                    events.ItemSend -= new ADXOlItemSend_EventHandler(events_ItemSend);
                    if (ti.ActivatedVersion && ti.RegisteredVersion)
                    {
                        events.ItemSend += new ADXOlItemSend_EventHandler(events_ItemSend);
                    }
                    else if (ti.TrialDays >= 1)
                        events.ItemSend += new ADXOlItemSend_EventHandler(events_ItemSend);
                }
            }

            Logger.AddMessage("AutoBCC Dialog closed.");
            Logger.AddMessage("---------------------------------------------------");
        }

        #endregion

        #region private methods

        /// <summary>
        /// Writes nothing unless the enable-logging user option is on. Otherwise it logs the
        /// enabled flag, the state only when it is rsAll, every non-empty condition and exception
        /// list, and the CC and BCC addresses to add.
        /// </summary>
        private void writeRuleToLog(ObroVik.AddIns.AutoBCC.Classes.Rule logRule)
        {
            if (ObroVik.AddIns.AutoBCC.Options.UserOptions.EnableLogging)
            {
                if (logRule.Enabled)
                    Logger.AddMessage("\tRule Enabled");
                else
                    Logger.AddMessage("\tRule Disabled");

                // log each condition in the rule
                if (logRule.State == RuleStateValues.rsAll)
                    Logger.AddMessage("\tState = rsAll");

                // Accounts are logged by their long names, collected into a string list before
                // joining.
                if (logRule.IfAccounts.Count > 0)
                {
                    List<string> tmpAccounts = new List<string>();
                    foreach (MailAccount account in logRule.IfAccounts)
                    {
                        tmpAccounts.Add(account.AccountNameLong);
                    }

                    Logger.AddMessage(string.Format("\tIf Account: {0}.", logRule.GetDelimitedText(tmpAccounts)));
                }


                if (logRule.IfFrom.Count > 0)
                    Logger.AddMessage(string.Format("\tIf \"Sent On Behalf Of\": {0}.", logRule.GetDelimitedText(logRule.IfFrom)));


                if (logRule.IfSubject.Count > 0)
                    Logger.AddMessage(string.Format("\tIf Subject: {0}.", logRule.GetDelimitedText(logRule.IfSubject)));


                if (logRule.IfAttachment.Count > 0)
                    Logger.AddMessage(string.Format("\tIf Attachment: {0}.", logRule.GetDelimitedText(logRule.IfAttachment)));


                if (logRule.IfTo.Count > 0)
                    Logger.AddMessage(string.Format("\tIf To: {0}.", logRule.GetDelimitedText(logRule.IfTo)));


                if (logRule.IfCC.Count > 0)
                    Logger.AddMessage(string.Format("\tIf CC: {0}.", logRule.GetDelimitedText(logRule.IfCC)));


                // log each exception in the rule
                if (logRule.ExceptAccounts.Count > 0)
                {
                    List<string> tmpAccounts = new List<string>();
                    foreach (MailAccount account in logRule.ExceptAccounts)
                    {
                        tmpAccounts.Add(account.AccountNameLong);
                    }

                    Logger.AddMessage(string.Format("\tExcept Account: {0}.", logRule.GetDelimitedText(tmpAccounts)));
                }

                if (logRule.ExceptFrom.Count > 0)
                    Logger.AddMessage(string.Format("\tExcept \"Sent On Behalf Of\": {0}.", logRule.GetDelimitedText(logRule.ExceptFrom)));


                if (logRule.ExceptSubject.Count > 0)
                    Logger.AddMessage(string.Format("\tExcept Subject: {0}.", logRule.GetDelimitedText(logRule.ExceptSubject)));


                if (logRule.ExceptAttachment.Count > 0)
                    Logger.AddMessage(string.Format("\tExcept Attachment: {0}.", logRule.GetDelimitedText(logRule.ExceptAttachment)));


                if (logRule.ExceptTo.Count > 0)
                    Logger.AddMessage(string.Format("\tExcept To: {0}.", logRule.GetDelimitedText(logRule.ExceptTo)));


                if (logRule.ExceptCC.Count > 0)
                    Logger.AddMessage(string.Format("\tExcept CC: {0}.", logRule.GetDelimitedText(logRule.ExceptCC)));


                // log the addresses to be added
                if (logRule.AddressCC.Count > 0)
                    Logger.AddMessage(string.Format("\tCC address: {0}.",
                        ListUtils.ToDelimitedText(logRule.AddressCC,
                        ui.ADDRESS_DELIMITER,
                        ui.LIST_QUOTE_CHAR,
                        true)));

                if (logRule.AddressBCC.Count > 0)
                    Logger.AddMessage(string.Format("\tBCC address: {0}.",
                        ListUtils.ToDelimitedText(logRule.AddressBCC,
                        ObroVik.AddIns.AutoBCC.Localization.ui.ADDRESS_DELIMITER,
                        ObroVik.AddIns.AutoBCC.Localization.ui.LIST_QUOTE_CHAR,
                        true)));
            }
        }

        /// <summary>
        /// Summarises the loaded rules on one log line. Example: 5 rules, all inactive and 2
        /// invalid give "TOTAL - 5, ALL RULES ARE INACTIVE, INVALID - 2"; with no rules the line
        /// reads "NO RULES ARE DEFINED".
        /// </summary>
        private void logRulesStatistics()
        {
            var stats = MailRules.GetStats();

            var tmp = new List<string>();

            if (stats.TotalNumber > 0)
            {
                tmp.Add(string.Format("TOTAL - {0}", stats.TotalNumber));

                if (stats.InactiveNumber == stats.TotalNumber)
                    tmp.Add("ALL RULES ARE INACTIVE");
                else if (stats.InactiveNumber > 0)
                    tmp.Add(string.Format("INACTIVE - {0}", stats.InactiveNumber));

                if (stats.InvalidNumber == stats.TotalNumber)
                    tmp.Add("ALL RULES ARE INVALID");
                else if (stats.InvalidNumber > 0)
                    tmp.Add(string.Format("INVALID - {0}", stats.InvalidNumber));
            }
            else
                tmp.Add("NO RULES ARE DEFINED");


            //  Make a log entry
            Logger.AddMessage(string.Format("Rules statistics: {0}", ListUtils.ToDelimitedText(tmp, ", ")));
        }
        #endregion


        #region Add-in

        /// <summary>
        /// Add-in Express Add-in Finalize event handler
        /// </summary>
        private void addinFinalizeHandler()
        {
            // The logger field is not cleared here, so a later access to Logger returns this same
            // instance.
            Logger.Dispose();
        }


        #endregion


        #region Command Bar Buttons

        // button click handler

        private void onCommandBarButtonClick(object sender)
        {
            showOptions();
        }

        #endregion

        #region Ribbon XML Buttons

        // OnClick event handler
        private void onRibbonOptionsButtonClick(object sender, IRibbonControl control, bool pressed)
        {
            // Ribbon entry point into the same options dialog as the command-bar and menu buttons.
            showOptions();
        }

        #endregion

        #region Ribbon XML Tabs
        // common event for tabs and groups


        public void GetRibbonTab(ObroVik.MSO.ADXRibbonTab tab)
        {
            // Adds nothing when display in Outlook is turned off. The group Id set below must stay
            // identical to the Id GetRibbonGroup checks, or the options button is never created.
            if (!Options.AdminOptions.DisplayInOutlook)
                return;

            adxAutoBCCRibbonGroup = new ObroVik.MSO.ADXRibbonGroup(tab.Container);
            tab.Controls.Add(adxAutoBCCRibbonGroup);

            adxAutoBCCRibbonGroup.Shared = true;
            adxAutoBCCRibbonGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
            adxAutoBCCRibbonGroup.Ribbons = ObroVik.MSO.ADXRibbons.adxRibbonOutlookExplorer;
            adxAutoBCCRibbonGroup.Caption = ui.adxAutoBCCRibbonGroup;
            adxAutoBCCRibbonGroup.Id = "ABLEBITS.OUTLOOK.RIBBON.TAB.GroupReplies";
            adxAutoBCCRibbonGroup.Glyph = AddinImages.auto_bcc_cc;

            GetRibbonGroup(adxAutoBCCRibbonGroup);
        }

        #endregion

        #region Ribbon XML Groups

        /// <summary>
        /// Builds the options button only for the group with the matching Id and only once, because
        /// ribbonCreated is set at the end.
        /// </summary>
        public void GetRibbonGroup(ObroVik.MSO.ADXRibbonGroup group)
        {
            if (!Options.AdminOptions.DisplayInOutlook)
                return;

            // use GroupId to get the group id of interest
            if (!ribbonCreated && group != null && group.Id == "ABLEBITS.OUTLOOK.RIBBON.TAB.GroupReplies")
            {
                addInRibbonOptionsButton = new ObroVik.MSO.ADXRibbonButton(module.GetContainer());
                group.Controls.Add(addInRibbonOptionsButton);
                addInRibbonOptionsButton.Caption = ui.addInRibbonOptionsButton;
                addInRibbonOptionsButton.Id = "ABLEBITS.OUTLOOK.RIBBON.TAB.GroupReplies.BTN_OPTIONS";
                addInRibbonOptionsButton.ImageTransparentColor = System.Drawing.Color.Fuchsia;
                addInRibbonOptionsButton.Ribbons = ObroVik.MSO.ADXRibbons.adxRibbonOutlookExplorer;
                addInRibbonOptionsButton.ScreenTip = ui.addInRibbonOptionsButtonScreenTip;
                addInRibbonOptionsButton.Size = ObroVik.MSO.ADXRibbonXControlSize.adxRibbonXControlSizeLarge;
                addInRibbonOptionsButton.SuperTip = ui.addInRibbonOptionsButtonSuperTip;
                addInRibbonOptionsButton.Glyph = AddinImages.auto_bcc_cc;
                addInRibbonOptionsButton.Description = "AutoBCC";
                addInRibbonOptionsButton.OnClick += new ObroVik.MSO.ADXRibbonOnAction_EventHandler(onRibbonOptionsButtonClick);
                // Display is already known to be on at this point, so in practice the button is
                // disabled only when the admin lock is set.
                addInRibbonOptionsButton.Enabled = Options.AdminOptions.DisplayInOutlook && !Options.AdminOptions.LockInOutlook;
                ribbonCreated = true;
            }
        }

        #endregion GetRibbonGroup

        #region Command Bars

        /// <summary>
        /// Adds a temporary, icon-only explorer command-bar button that opens the options dialog,
        /// using image 0 of imageList16.
        /// </summary>
        public void GetCommandBar(ObroVik.MSO.ADXOlExplorerCommandBar bar)
        {
            commandBarButton = new ObroVik.MSO.ADXCommandBarButton(bar.Container);
            bar.Controls.Add(commandBarButton);
            commandBarButton.BeginGroup = true;
            commandBarButton.Caption = ui.addInMenuItem;
            commandBarButton.ControlTag = "ABLEBITS.SINGLE.ADDINS.BUTTON.ABCCRULES";
            commandBarButton.ImageList = imageList16;
            commandBarButton.Image = 0;
            commandBarButton.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            commandBarButton.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIcon;
            commandBarButton.Click += new ObroVik.MSO.ADXClick_EventHandler(onCommandBarButtonClick);
            commandBarButton.Temporary = true;
            commandBarButton.BeginGroup = true;
            commandBarButton.Tag = "AutoBCC";
            
        }

        /// <summary>
        /// Does nothing when display in Outlook is off. Otherwise it adds a temporary Tools popup
        /// holding an icon-and-caption button that opens the options dialog.
        /// </summary>
        public void GetExplorerMainMenu(ObroVik.MSO.ADXOlExplorerMainMenu menu)
        {
            if (!Options.AdminOptions.DisplayInOutlook)
                return;

            menuTools = new ObroVik.MSO.ADXCommandBarPopup(menu.Container);
            menu.Controls.Add(menuTools);
            menuTools.Caption = ui.adxExplorerToolsMenu;
            menuTools.ControlTag = "8ce591de-30bf-410f-adff-d4388008aaf6";
            menuTools.Id = 30007;
            menuTools.Temporary = true;
            menuTools.UpdateCounter = 4;

            menuButton = new ObroVik.MSO.ADXCommandBarButton(menu.Container);
            menuTools.Controls.Add(menuButton);
            menuButton.Caption = ui.addInMenuItem;
            menuButton.ControlTag = "ABLEBITS.ADDINS.AUTOBCC.OPTIONS_BUTTON";
            menuButton.Image = 0;
            menuButton.ImageList = imageList16;
            menuButton.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            menuButton.Style = ObroVik.MSO.ADXMsoButtonStyle.adxMsoButtonIconAndCaption;
            menuButton.Temporary = true;
            menuButton.BeginGroup = true;
            menuButton.UpdateCounter = 27;
            menuButton.Click += new ObroVik.MSO.ADXClick_EventHandler(onCommandBarButtonClick);
            menuButton.Tag = "AutoBCC";
        }

        #endregion

        #region "SplashAddin"

        /// <summary>
        /// Fixed key by which this add-in is identified.
        /// </summary>
        public string AddinKey
        {
            get { return "AutoBCC"; }
        }

        /// <summary>
        /// Uses the same test as the ribbon button's Enabled state: display on and not locked.
        /// </summary>
        public bool AllowSettingsButton
        {
            get
            {
                if (Options.AdminOptions.DisplayInOutlook && !Options.AdminOptions.LockInOutlook)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Opens the settings form modally with a null argument, keeping it out of the taskbar.
        /// </summary>
        public void ShowAddinSettings()
        {
            var frm = new ObroVik.AddIns.AutoBCC.Forms.frmSettings(null);
            frm.ShowInTaskbar = false;
            frm.ShowDialogEx();
        }

        #endregion "SplashAddin"

        #region context menu
        /// <summary>
        /// Adds no controls to the ribbon context menu.
        /// </summary>
        public void GetRibbonContextMenu(ObroVik.MSO.ADXRibbonContextMenu menu)
        {
        }
        #endregion 
    }
}
