/*
 * Outlook add-in module that adds CC and BCC recipients to each outgoing mail by checking it
 * against a set of user rules. AddinInitialize applies the skin and opens the log file. It then
 * picks either the old command-bar menu or the ribbon button, based on the Outlook major version.
 * It loads the rules from XML and attaches the ItemSend handler only when the AdxThreadInfo check
 * passes. The options dialog can edit and save the rules, after which the same check decides again
 * whether the handler is attached. All logging goes through one StreamWriter, which is opened
 * during initialization and closed by AddinFinalizeHandler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;
using ObroVik.MSO;

using ObroVik.Addins.AutoBCC.Classes;
using ObroVik.Addins.AutoBCC.Forms;
using ObroVik.Addins.Common;

using Microsoft.Win32;

namespace ObroVik.Addins.AutoBCC {

	/// <summary>
	/// Represents the entry point for the Visual Studio .NET add-in created using Add-in Express for Outlook
	/// </summary>
	[ProgId("ObroVik.Addins.AutoBCC.AddinModule")]
	[Guid("74A584EC-770F-4A9C-A9F2-C9502DBF4546")]  
	public class AddinModule : ADXAddinModule {

		#region struct RulesStats
		/// <summary>
		/// Counts filled by GetRulesStats; a rule that is both disabled and invalid is counted in
		/// both InactiveNumber and InvalidNumber.
		/// </summary>
		private struct RulesStats
		{
			public int TotalNumber;
			public int InactiveNumber;
			public int InvalidNumber;
		}
		#endregion

		#region class LogMessages
		/// <summary>
		/// Format templates: {0} is the 1-based rule number for the first two and the unresolved
		/// one-off address for the third.
		/// </summary>
		private static class LogMessages
		{
			public const string msgRuleAccepted = "Rule #{0} accepted.";
			public const string msgRuleRejected = "Rule #{0} does not match.";
			public const string msgCantResolveAddress = "Could not resolve address '{0}'";
		}
		#endregion

		/// <summary>
		/// Opened in append mode by CreateOrOpenLogFile during AddinInitialize and closed by
		/// AddinFinalizeHandler; WriteToLogFile writes to it directly whenever logging is enabled.
		/// </summary>
		private StreamWriter logFileStream;

		#region member components
		private IContainer components;
		private ADXOutlookAppEvents adxOutlookEvents;
		private ADXOlExplorerMainMenu adxOlExplorerMainMenu;
		private ADXCommandBarPopup adxExplorerToolsMenu;
		private ADXCommandBarButton AddInMenuItem;
		private ADXRibbonTab adxIxnenexRibbonTab;
		private ADXRibbonGroup adxAutoBCCRibbonGroup;
		private ADXRibbonButton AddInRibbonOptionsButton;
		private ImageList RibbonButtonImages;
		public DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel;
		private ImageList MenuButtonImages;
		#endregion

		/// <summary>
		/// Created once in AddinInitialize so ConnectEvents and DisconnectEvents add and remove the
		/// same delegate instance.
		/// </summary>
		private ADXOlItemSend_EventHandler ItemSendHandler;

		/// <summary>
		/// The skin assembly is registered before InitializeComponent, which assigns the skin name.
		/// When DisplayInOutlook is false, the ribbon tab is removed from its container and the
		/// tab, group and button fields are set to null. Later code must therefore null-check
		/// AddInRibbonOptionsButton, as AddinInitialize does.
		/// </summary>
		public AddinModule()
		{
			DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.IxnenexSP).Assembly);
			InitializeComponent();
			
			if (Options.AdminOptions.DisplayInOutlook)
				adxIxnenexRibbonTab.Visible = true;
			else
			{
				// this removing is here because of bug DevExpress.Ribbon.Visible = false; is not applyed
				this.adxIxnenexRibbonTab.Site.Container.Remove(this.adxIxnenexRibbonTab);
				this.adxIxnenexRibbonTab = null;
				this.adxAutoBCCRibbonGroup = null;
				this.AddInRibbonOptionsButton = null;
			}
		}

		#region properties
		public ADXOutlookVersionInfo adxOutlookVersionInfo { get; private set; }
		protected Rules MailRules { get; private set; }
		#endregion

		/// <summary>
		/// Builds the component tree: the Tools popup sits under the Explorer main menu, the
		/// options button under that popup, and the group and Rules button under the ribbon tab. It
		/// also hooks the module lifecycle events.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(AddinModule));
			this.adxOutlookEvents = new ADXOutlookAppEvents(components);
			this.adxOlExplorerMainMenu = new ADXOlExplorerMainMenu(components);
			this.adxExplorerToolsMenu = new ADXCommandBarPopup(components);
			this.AddInMenuItem = new ADXCommandBarButton(components);
			this.MenuButtonImages = new ImageList(components);
			this.adxIxnenexRibbonTab = new ADXRibbonTab(components);
			this.adxAutoBCCRibbonGroup = new ADXRibbonGroup(components);
			this.AddInRibbonOptionsButton = new ADXRibbonButton(components);
			this.RibbonButtonImages = new ImageList(components);
			this.defaultLookAndFeel = new DevExpress.LookAndFeel.DefaultLookAndFeel(components);
			// 
			// adxOutlookEvents
			// 
			this.adxOutlookEvents.Quit += new EventHandler(this.adxOutlookEvents_Quit);
			// 
			// adxOlExplorerMainMenu
			// 
			this.adxOlExplorerMainMenu.CommandBarName = "Menu Bar";
			this.adxOlExplorerMainMenu.CommandBarTag = "f363feab-5eef-400f-90d0-fe407160d77a";
			this.adxOlExplorerMainMenu.Controls.Add(this.adxExplorerToolsMenu);
			this.adxOlExplorerMainMenu.Temporary = true;
			this.adxOlExplorerMainMenu.UpdateCounter = 11;
			this.adxOlExplorerMainMenu.UseForRibbon = true;
			// 
			// adxExplorerToolsMenu
			// 
			this.adxExplorerToolsMenu.Caption = "Actions";			
			this.adxExplorerToolsMenu.Controls.Add(this.AddInMenuItem);
			this.adxExplorerToolsMenu.ControlTag = "8ce591de-30bf-410f-adff-d4388008aaf6";
			this.adxExplorerToolsMenu.Id = 30007;
			this.adxExplorerToolsMenu.Temporary = true;
			this.adxExplorerToolsMenu.UpdateCounter = 4;
			// 
			// AddInMenuItem
			// 
			this.AddInMenuItem.Caption = "Auto BCC for Outlook";
			this.AddInMenuItem.ControlTag = "IXNENEX.ADDINS.AUTOBCC.OPTIONS_BUTTON";
			this.AddInMenuItem.Image = 0;
			this.AddInMenuItem.ImageList = this.MenuButtonImages;
			this.AddInMenuItem.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.AddInMenuItem.Style = ADXMsoButtonStyle.msoButtonIconAndCaption;
			this.AddInMenuItem.Temporary = true;
			this.AddInMenuItem.UpdateCounter = 27;
			this.AddInMenuItem.Click += new ADXClick_EventHandler(this.adxCommandBarButton1_Click);
			// 
			// MenuButtonImages
			// 
			this.MenuButtonImages.ImageStream = ((ImageListStreamer)(resources.GetObject("MenuButtonImages.ImageStream")));
			this.MenuButtonImages.TransparentColor = System.Drawing.Color.Transparent;
			this.MenuButtonImages.Images.SetKeyName(0, "mail_rules16x16.bmp");

			// 
			// adxIxnenexRibbonTab
			// 
			this.adxIxnenexRibbonTab.Caption = "IxneNex.com";
			this.adxIxnenexRibbonTab.Controls.Add(this.adxAutoBCCRibbonGroup);
			this.adxIxnenexRibbonTab.Id = "IXNENEX.OUTLOOK.RIBBON.TAB";
			this.adxIxnenexRibbonTab.Ribbons = ADXRibbons.msoRibbonExplorer;
			this.adxIxnenexRibbonTab.Shared = true;
			// 
			// adxAutoBCCRibbonGroup
			// 
			this.adxAutoBCCRibbonGroup.Caption = "Auto BCC/CC";
			this.adxAutoBCCRibbonGroup.Controls.Add(this.AddInRibbonOptionsButton);
			this.adxAutoBCCRibbonGroup.Id = "IXNENEX.AUTOBCC_OUTLOOK.RIBBON.GROUP";
			this.adxAutoBCCRibbonGroup.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxAutoBCCRibbonGroup.Ribbons = ADXRibbons.msoRibbonExplorer;
			// 
			// AddInRibbonOptionsButton
			// 
			this.AddInRibbonOptionsButton.Caption = "Rules";
			this.AddInRibbonOptionsButton.Id = "IXNENEX.AUTOBCC_OUTLOOK.RIBBON.BTN_OPTIONS";
			this.AddInRibbonOptionsButton.Image = 0;
			this.AddInRibbonOptionsButton.ImageList = this.RibbonButtonImages;
			this.AddInRibbonOptionsButton.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.AddInRibbonOptionsButton.Ribbons = ADXRibbons.msoRibbonExplorer;
			this.AddInRibbonOptionsButton.Size = ADXRibbonXControlSize.Large;
			this.AddInRibbonOptionsButton.OnClick += new ADXRibbonOnAction_EventHandler(this.AddInRibbonOptionsButton_OnClick);
			// 
			// RibbonButtonImages
			// 
			this.RibbonButtonImages.ImageStream = ((ImageListStreamer)(resources.GetObject("RibbonButtonImages.ImageStream")));
			this.RibbonButtonImages.TransparentColor = System.Drawing.Color.Transparent;
			this.RibbonButtonImages.Images.SetKeyName(0, "outlook-auto-bcc-32.bmp");

			this.defaultLookAndFeel.LookAndFeel.SkinName = "Ixnenex_Blue1";
			
			// 
			// AddinModule
			// 
			this.AddinName = "Auto BCC for Outlook";
			this.Namespace = "Ixnenex";
			this.SupportedApps = ADXOfficeHostApp.ohaOutlook;
			this.AddinBeginShutdown += new ADXEvents_EventHandler(this.AddinModule_AddinBeginShutdown);
			this.AddinInitialize += new ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
			this.OfficeColorSchemeChanged += new OfficeColorSchemeChanged_EventHandler(this.AddinModule_OfficeColorSchemeChanged);
			this.AddinStartupComplete += new ADXEvents_EventHandler(this.AddinModule_AddinStartupComplete);
		}

		#region Add-in Express automatic code

		// Required by Add-in Express - do not modify
		// the following methods/properties:
		// GetContainer, AddinRegister, AddinUnregister, UninstallControls

		public override IContainer GetContainer() {
			// Creates the container lazily, so this never returns null even if called before
			// InitializeComponent.
			if (components == null)
				components = new Container();
			return components;
		}

		[ComRegisterFunction()]
		public static void AddinRegister(Type t)
		{
			ADXRegister(t);
		}

		[ComUnregisterFunction()]
		public static void AddinUnregister(Type t)
		{
			ADXUnregister(t);
		}

		public override void UninstallControls()
		{
			base.UninstallControls();
		}

		/// <summary>
		/// Gets the instance of the running Outlook
		/// </summary>
		public Outlook._Application OutlookApp {
			// The "as" cast yields null when the host is not an Outlook application.
			get { return HostApplication as Outlook._Application; }
		}

		#endregion

		/// <summary>
		/// Flushes after every line so each entry reaches the file at once. When EnableLogging is
		/// false nothing is written, including the start and end banners.
		/// </summary>
		public void WriteToLogFile(string message)
		{
			if (Options.UserOptions.EnableLogging)
			{
				this.logFileStream.WriteLine(message);
				this.logFileStream.Flush();
			}
		}

		public void WriteErrorToLog(string message)
		{
			// The "G" format gives the short date and long time in the current culture, e.g.
			// 3/9/2024 14:05:07 in en-US.
			this.WriteToLogFile(string.Format("{0} - ERROR: {1}", DateTime.Now.ToString("G"), message));
		}

		private void CreateOrOpenLogFile()
		{
			// The true argument appends, so one log file keeps growing across Outlook sessions.
			this.logFileStream = new StreamWriter(Options.UserOptions.LogFileName, true);  
			if (this.logFileStream != null)
				this.WriteToLogFile(string.Format("{0} - *** {1} version {2} started. ***",
					DateTime.Now.ToString("G"), "Auto BCC/CC", adxUtils.GetAppVersion()));
		}

		private void AddinModule_AddinInitialize(object sender, EventArgs e)
		{
			// The skin is applied before anything else, and ChangeSkinStyle is called again
			// whenever Office changes its color scheme.
			this.ChangeSkinStyle(this.OfficeColorScheme);

			this.CreateOrOpenLogFile();

			this.WriteToLogFile(string.Format("{0} - Add-in initialization started.", DateTime.Now.ToString("G")));

			this.adxOutlookVersionInfo = new ADXOutlookVersionInfo();
			// menu for Outlook 2007 and lower
			this.adxOlExplorerMainMenu.UseForRibbon = this.adxOutlookVersionInfo.VersionMajor < 14;

			// ribbon button
			if (this.adxOutlookVersionInfo.VersionMajor >= 14)
			{
				// On ribbon versions the menu is removed and its three fields are nulled. The
				// ribbon button, if it survived the constructor, is enabled only when
				// DisplayInOutlook is true and LockInOutlook is false. For example,
				// DisplayInOutlook true with LockInOutlook true leaves the button visible but
				// disabled.
				this.adxOlExplorerMainMenu.Site.Container.Remove(this.adxOlExplorerMainMenu);
				this.adxOlExplorerMainMenu = null;
				this.adxExplorerToolsMenu = null;
				this.AddInMenuItem = null;
				if (this.AddInRibbonOptionsButton != null)
					this.AddInRibbonOptionsButton.Enabled =
						Options.AdminOptions.DisplayInOutlook && !Options.AdminOptions.LockInOutlook;
			}
			else if (this.AddInMenuItem != null)
			{
				// On pre-ribbon versions the menu item is hidden by DisplayInOutlook and disabled
				// by LockInOutlook, using the same rule as the ribbon button.
				this.AddInMenuItem.Visible = Options.AdminOptions.DisplayInOutlook;
				this.AddInMenuItem.Enabled = Options.AdminOptions.DisplayInOutlook && !Options.AdminOptions.LockInOutlook;
			}

			// log file
			this.WriteToLogFile(string.Format("{0} - {1}",
				DateTime.Now.ToString("G"), adxOutlookVersionInfo.FullVersion));

			// Must exist before ConnectEvents runs, or a null delegate would be subscribed.
			this.ItemSendHandler = new ADXOlItemSend_EventHandler(this.adxOutlookEvents_ItemSend);
			// Created before the version check, so ItemSend and ShowOptions always see a
			// collection; on an unsupported version it stays empty.
			this.MailRules = new Rules();

			// get custom user rules (if any)

			if (adxOfficeUtils.CheckSupportedOfficeVersion(AddinModule.CurrentInstance as AddinModule, "Auto BCC/CC", Consts.msgNotSupportedVersion))
			{
				this.MailRules.LoadFromXML(Options.UserOptions.RulesFileName);
				this.LogRulesStatistics();

				AdxThreadInfo lt = new AdxThreadInfo();
				try
				{
					// Detaching first keeps the handler at one subscription. It is then attached
					// when ActivatedVersion and RegisteredVersion are both true, or when TrialDays
					// is at least 1; otherwise sending proceeds without any rule processing.
					this.DisconnectEvents();

					if (lt.ActivatedVersion && lt.RegisteredVersion)
						this.ConnectEvents();
					else if (lt.TrialDays >= 1)
						this.ConnectEvents();
				}
				finally
				{
					if (lt != null)
						lt.Dispose();
				}
			}

			this.WriteToLogFile(string.Format("{0} - Add-in initialization ended.", DateTime.Now.ToString("G")));
		}

		private void ConnectEvents()
		{
			// Removing before adding makes repeated calls leave exactly one subscription.
			this.DisconnectEvents();
			this.adxOutlookEvents.ItemSend += this.ItemSendHandler;
		}

		private void DisconnectEvents()
		{
			this.adxOutlookEvents.ItemSend -= this.ItemSendHandler;
		}

		private void AddinModule_AddinStartupComplete(object sender, EventArgs e)
		{
			this.ShowHelpAbout();
		}

		private void adxOutlookEvents_ItemSend(object sender, ADXOlItemSendEventArgs e)
		{
			// Returns at once if another handler already cancelled the send, or if there are no
			// rules to apply.
			if (e.Cancel || this.MailRules.Count == 0) return;

			this.WriteToLogFile("---------------------------------------------------");
			this.WriteToLogFile(string.Format("{0} - Sending an e-mail started. Number of rules = {1}",
				DateTime.Now.ToString("G"), this.MailRules.Count.ToString()));


			Outlook.MailItem mailItem = e.Item as Outlook.MailItem;

			try
			{
				if (null == mailItem)
					return;

				mailItem.Save();

				MailItemInfo mail = new MailItemInfo(mailItem);
				mail.WriteDataToLog();

				// collect among rules recipients that are not present in the message recipients list

				List<adxRecipient> missingRecipients = new List<adxRecipient>();
				// Starts as a copy of the message's recipients and grows as rule addresses are
				// queued. An address already on the mail, or queued by an earlier rule, is
				// skipped. For example, if rules 1 and 2 both BCC the same address with the same
				// type, it is added once, by rule 1.
				List<adxRecipient> existRecipients = new List<adxRecipient>(mail.Recipients);

				// 1-based counter used only in the log lines for accepted and rejected rules.
				int ruleNum = 1;
			
				foreach (Rule rule in this.MailRules)
				{
					if (rule.Validate(mail))
					{
						this.WriteToLogFile(string.Format(LogMessages.msgRuleAccepted, ruleNum));

						// exclude existing recipients from the list

						foreach (adxRecipient recipientCC in rule.AddressCC)
						{
							// Within an accepted rule, CC addresses are checked and queued before
							// its BCC addresses, so the final add order follows rule order, then
							// CC before BCC.
							if (!existRecipients.Exists(existRecipient => adxRecipient.MatchByAddressAndType(existRecipient, recipientCC)))
							{
								existRecipients.Add(recipientCC);
								missingRecipients.Add(recipientCC);
							}
						}
						foreach (adxRecipient recipientBCC in rule.AddressBCC)
						{
							if (!existRecipients.Exists(existRecipient => adxRecipient.MatchByAddressAndType(existRecipient, recipientBCC)))
							{
								existRecipients.Add(recipientBCC);
								missingRecipients.Add(recipientBCC);
							}
						}
					}
					else
						this.WriteToLogFile(string.Format(LogMessages.msgRuleRejected, ruleNum));

					// Every rule's details are logged after its verdict, whether it was accepted
					// or rejected.
					this.WriteRuleToLog(rule);
					ruleNum++;
				}

				Outlook.Recipients recipients = mailItem.Recipients;
				Outlook.Recipient recipient = null;

				// add missing recipients

				foreach (adxRecipient newRecipient in missingRecipients)
				{
					// Each queued recipient is added by its one-off address, and its Outlook
					// recipient type is then set from RecipientType.
					recipient = recipients.Add(newRecipient.OneOffAddress);
					recipient.Type = (int)newRecipient.RecipientType;

					// make sure outlook can recognize the recipient

					if (!recipient.Resolve())
					{
						// An unresolved recipient is removed again and the send is cancelled. The
						// loop continues, so every bad address is logged and, if DisplayInOutlook
						// is true, shown in a message box. Recipients that did resolve stay on the
						// item.
						recipient.Delete();
						e.Cancel = true;
						this.WriteErrorToLog(string.Format(LogMessages.msgCantResolveAddress, newRecipient.OneOffAddress));
						if (Options.AdminOptions.DisplayInOutlook)
							MessageBox.Show(string.Format("Outlook could not recognize recipient '{0}'.\n" +
								"Please find and correct recipient's address in '{1}' rules.", newRecipient.ToString(), "Auto BCC/CC"),
								"Auto BCC/CC", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}

					// Each Recipient COM object is released inside the loop, before the next one
					// is created.
					adxUtils.ReleaseComObject(recipient);
					recipient = null;
				}

				adxUtils.ReleaseComObject(recipients);
				// Item will be saved automatically
				recipients = null;
			}
			catch(System.Runtime.InteropServices.COMException comEx)
			{
				// Only a COM error that maps to the operation-aborted MAPI code is swallowed;
				// every other COM error is rethrown to Outlook.
				if (adxOutlookUtils.OutlookErrorToMAPIError(comEx.ErrorCode) != adxOutlookUtils.E_OUTLOOK_OPERATION_ABORTED)
					throw;
			}
			finally
			{
				// Runs on every exit path, including the early return for a non-mail item, so each
				// send attempt ends with a separator.
				this.WriteToLogFile("---------------------------------------------------");
			}
		}

		private void AddinModule_AddinBeginShutdown(object sender, EventArgs e)
		{
			this.AddinFinalizeHandler();
		}

		private void adxOutlookEvents_Quit(object sender, EventArgs e)
		{
			// Outlook 2010 or above
			if (adxOutlookVersionInfo.VersionMajor >= 14)
				this.AddinFinalizeHandler(); // fix add-in does not logging "Add-in ended" on Outlook close
		}

		private void adxCommandBarButton1_Click(object sender)
		{
			this.ShowOptions();
		}

		private void AddInRibbonOptionsButton_OnClick(object sender, IRibbonControl control, bool pressed)
		{
			this.ShowOptions();
		}

		/// <summary>
		/// The dialog works on MailRules itself. Only a true result saves the rules and user
		/// options, logs the new statistics and re-applies the same attach rule used in
		/// AddinInitialize.
		/// </summary>
		private void ShowOptions()
		{
			this.WriteToLogFile("---------------------------------------------------");
			this.WriteToLogFile(string.Format("{0} - AutoBCC Dialog created.", DateTime.Now.ToString("G")));

			if (frmOptionPage.Execute(this.MailRules))
			{
				this.MailRules.SaveToXML(Options.UserOptions.RulesFileName);
				Options.UserOptions.Save();

				this.WriteToLogFile(string.Format("{0} - Options have been changed.", DateTime.Now.ToString("G")));
				this.LogRulesStatistics();

				AdxThreadInfo lt = new AdxThreadInfo();
				try
				{
					this.DisconnectEvents();
					if (lt.ActivatedVersion && lt.RegisteredVersion)
						this.ConnectEvents();
					else if (lt.TrialDays >= 1)
						this.ConnectEvents();
				}
				finally
				{
					if (lt != null)
						lt.Dispose();
				}
			}

			this.WriteToLogFile(string.Format("{0} - AutoBCC Dialog closed.", DateTime.Now.ToString("G")));
			this.WriteToLogFile("---------------------------------------------------");
		}

		/// <summary>
		/// Writes one tab-indented line per condition list that is non-empty, so an empty condition
		/// leaves no trace. State is logged only when it equals rsAll.
		/// </summary>
		private void WriteRuleToLog(Rule logRule)
		{
			if (Options.UserOptions.EnableLogging)
			{
				if (logRule.Enabled)
					this.WriteToLogFile("\tRule Enabled");
				else
					this.WriteToLogFile("\tRule Disabled");

				if (logRule.State == RuleStateValues.rsAll)
					this.WriteToLogFile("\tState = rsAll");

				if (logRule.IfAccounts.Count > 0)
				{
					List<string> accounts = new List<string>();
					foreach (MailAccount ifAccount in logRule.IfAccounts)
					{
						accounts.Add(ifAccount.AccountNameLong);
					}
					// Account conditions are logged by AccountNameLong, since the lists hold
					// MailAccount objects rather than strings.
					this.WriteToLogFile(string.Format("\tIf Account: {0}.", logRule.GetDelimitedText(accounts)));
				}

				if (logRule.IfFrom.Count > 0)
					this.WriteToLogFile(string.Format("\tIf \"Sent On Behalf Of\": {0}.", logRule.GetDelimitedText(logRule.IfFrom)));

				if (logRule.IfSubject.Count > 0)
					this.WriteToLogFile(string.Format("\tIf Subject: {0}.", logRule.GetDelimitedText(logRule.IfSubject)));

				if (logRule.IfAttachment.Count > 0)
					this.WriteToLogFile(string.Format("\tIf Attachment: {0}.", logRule.GetDelimitedText(logRule.IfAttachment)));

				if (logRule.IfTo.Count > 0)
					this.WriteToLogFile(string.Format("\tIf To: {0}.", logRule.GetDelimitedText(logRule.IfTo)));

				if (logRule.IfCC.Count > 0)
					this.WriteToLogFile(string.Format("\tIf CC: {0}.", logRule.GetDelimitedText(logRule.IfCC)));

				if (logRule.ExceptAccounts.Count > 0)
				{
					List<string> accounts = new List<string>();
					foreach (MailAccount exceptAccount in logRule.ExceptAccounts)
					{
						accounts.Add(exceptAccount.AccountNameLong);
					}
					this.WriteToLogFile(string.Format("\tExcept Account: {0}.", logRule.GetDelimitedText(accounts)));
				}

				if (logRule.ExceptFrom.Count > 0)
					this.WriteToLogFile(string.Format("\tExcept \"Sent On Behalf Of\": {0}.", logRule.GetDelimitedText(logRule.ExceptFrom)));

				if (logRule.ExceptSubject.Count > 0)
					this.WriteToLogFile(string.Format("\tExcept Subject: {0}.", logRule.GetDelimitedText(logRule.ExceptSubject)));

				if (logRule.ExceptAttachment.Count > 0)
					this.WriteToLogFile(string.Format("\tExcept Attachment: {0}.", logRule.GetDelimitedText(logRule.ExceptAttachment)));

				if (logRule.ExceptTo.Count > 0)
					this.WriteToLogFile(string.Format("\tExcept To: {0}.", logRule.GetDelimitedText(logRule.ExceptTo)));

				if (logRule.ExceptCC.Count > 0)
					this.WriteToLogFile(string.Format("\tExcept CC: {0}.", logRule.GetDelimitedText(logRule.ExceptCC)));

				if (logRule.AddressCC.Count > 0)
					this.WriteToLogFile(string.Format("\tCC address: {0}.", ListUtils.ToDelimitedText(logRule.AddressCC, "; ", "\"", true)));

				if (logRule.AddressBCC.Count > 0)
					this.WriteToLogFile(string.Format("\tBCC address: {0}.", ListUtils.ToDelimitedText(logRule.AddressBCC, "; ", "\"", true)));
			}
		}

		private RulesStats GetRulesStats()
		{
			RulesStats rulesStats = new RulesStats();

			rulesStats.TotalNumber = this.MailRules.Count;
			rulesStats.InactiveNumber = 0;
			rulesStats.InvalidNumber = 0;
			foreach (Rule rule in this.MailRules)
			{
				if (!rule.Enabled)
					rulesStats.InactiveNumber++;

				if (!rule.Valid)
					rulesStats.InvalidNumber++;
			}

			return rulesStats;
		}

		private void LogRulesStatistics()
		{
			RulesStats rulesStats = this.GetRulesStats();

			// The INACTIVE part is left out when it is zero, e.g. 5 rules all enabled logs "TOTAL
			// - 5", and 5 rules with 2 disabled logs "TOTAL - 5, INACTIVE - 2".
			if (rulesStats.InactiveNumber == 0)
				this.WriteToLogFile(string.Format("{0} - Rules statistics: TOTAL - {1}",
					DateTime.Now.ToString("G"), rulesStats.TotalNumber));
			else
				this.WriteToLogFile(string.Format("{0} - Rules statistics: TOTAL - {1}, INACTIVE - {2}",
					DateTime.Now.ToString("G"), rulesStats.TotalNumber, rulesStats.InactiveNumber));
		}

		private void AddinFinalizeHandler()
		{
			this.WriteToLogFile(string.Format("{0} - *** {1} version {2} ended. ***",
				DateTime.Now.ToString("G"), "Auto BCC/CC", adxUtils.GetAppVersion()));
			// The blank line separates this session from the next one appended to the same file;
			// the writer is closed after it is written.
			if (this.logFileStream != null)
			{
				this.WriteToLogFile(string.Empty);
				this.logFileStream.Close();
			}
		}

		private void ShowHelpAbout()
		{
			// shows the initial splash-screen
			if (this.StartMode == ADXStartMode.smFirstStart)
			{
				adxHtmlHelp.ShowHelp(Consts.ProductHelpFilePath, "/first-start.html");
			}
		}

		private void AddinModule_OfficeColorSchemeChanged(object sender, OfficeColorScheme theme)
		{
			ChangeSkinStyle(theme);
		}

		private void ChangeSkinStyle(OfficeColorScheme theme)
		{
			// Maps the Office color scheme to a DevExpress skin name and applies it as the default
			// look and feel for the add-in's forms.
			DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(adxSkinUtils.GetSkinName(theme));
		}
	}
}
