using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.AddIns.Common.OL;
using ObroVik.AddIns.Common.Windows;
using OLForms = Microsoft.Office.Interop.Outlook;
namespace ObroVik.AddIns.Common
{
	/// <summary>
	/// Represents an object that stores strings that are unique for each specific ProductProtKey value
	/// </summary>
	public class AdxThreadInfo : IDisposable
	{

        /// <summary>
        /// Stores the number of trial days left.
        /// <para>
        /// The value is -1 by default.
        /// </para>
        /// </summary>
        public static int Badge = -1;
		public AdxThreadInfoProperties Properties;
		private object appObject;
		public bool Cached;
		private bool activatedVersion;
		private bool registeredVersion;
		private int trialDays;
		/// <summary>
		/// The COM protection object, or null if it cannot be created.
		/// </summary>
		public object AppObject
		{
			// Yields null whenever tryCreateAppObject fails, which includes every instance made by
			// the parameterless constructor, since it marks the instance as Cached.
			get { return tryCreateAppObject() ? appObject : null; }
		}
		/// <summary>
		/// For the activated copy of the product, this property value is a code that can be sent to the registrar.
		/// </summary>
		public string InfRec
		{
			// Empty string until the constructor reads it from the protection object or copies it
			// from a cached instance.
			get { return infRec; }
			set { infRec = value; }
		}
		/// <summary>
		/// For the activated copy of the product, this property value is a code that should be saved somewhere to allow a future uninstallation of the product.
		/// </summary>
		public string DataPtr
		{
			get { return dataPtr; }
			set { dataPtr = value; }
		}
		/// <summary>
		/// Determines whether the add-in is activated
		/// </summary>
		public bool ActivatedVersion
		{
			get { return activatedVersion; }
			set { activatedVersion = value; }
		}
		/// <summary>
		/// Determines whether the add-in is registered
		/// </summary>
		public bool RegisteredVersion
		{
			get { return registeredVersion; }
			set { registeredVersion = value; }
		}
		/// <summary>
		/// If the add-in is in Trial mode  property returns the number of how many days are left in the Trial
		/// </summary>
		public int TrialDays
		{
			get { return trialDays; }
			set { trialDays = value; }
		}
		/// <summary>
		/// Determines whether the current product version is activated or registered or in the Trial mode
		/// </summary>
		public bool WorkingVersion
		{
			get
			{
				// An activated or registered copy counts as working no matter how many trial days
				// are left.
				if (ActivatedVersion)
					return true;

				if (RegisteredVersion)
					return true;

				// Zero or negative trial days with neither flag set means the product is not
				// usable.
				if (TrialDays > 0)
					return true;

				return false;
			}
		}
		private string infRec = string.Empty;
		private string dataPtr = string.Empty;
		/// <summary>
		/// Maps the activated flag to the letter appended to the version in support mails. For
		/// example, version "2.1" with no state suffix becomes "2.1R" when activated and "2.1T"
		/// otherwise.
		/// </summary>
		public static readonly Dictionary<Boolean, String> RegSuffixes = new Dictionary<Boolean, String>()
		{
			{ false,  "T" },
			{ true,   "R" }
		};
		/// <summary>
		/// Method returns an object that stores strings that are unique for each specific ProductProtKey value
		/// </summary>
		public AdxThreadInfo()
		{
			// Marks the instance as cached so tryCreateAppObject returns false and no protection
			// object is ever created for it.
			Cached = true;
		}
		/// <summary>
		/// Method returns an object that stores strings that are unique for each specific ProductProtKey value
		/// </summary>
		/// <param name="properties">structure to initialize the AdxThreadInfo</param>
		public AdxThreadInfo(AdxThreadInfoProperties properties)
		{
			// Stays null when the lookup is skipped or throws, so the code below then treats the
			// instance as not cached.
			AdxThreadInfo  theInfCache = null;

			try
			{
				Properties = properties;
				// Without an interface type there is nothing to create, and the instance is left
				// with default state. It is not added to the cache and Badge is not updated.
				if (properties.InterfaceType == null)
					return;
				// Instances with equal Properties share one cached state, so the COM object is
				// created only for the first of them.
				theInfCache = AdxThreadInfoCache.GetThreadInfo(Properties);
				if (theInfCache == null)
					if (properties.InterfaceType != null)
						appObject = Activator.CreateInstance(properties.InterfaceType);
			}
			catch (Exception) {
				Messages.ShowError(ObroVik.AddIns.Templates.Localization.messages.ThreadError,
					string.IsNullOrEmpty(properties.ProductCollectionName) ? properties.ProductName : properties.ProductCollectionName);
				// A failed creation falls through to the branch that caches an inactive state with
				// zero trial days.
				appObject = null;
			}

			if (theInfCache == null)
			{
				if (appObject != null)
				{
					// Method1 is given the key and prefix before any property is read, so every
					// read below depends on it running first.
					appObject.GetType().InvokeMember(
					"Method1", BindingFlags.InvokeMethod,
					null, appObject,
					new object[] { properties.ProductProtKey, properties.ProductKeyPrefix }
					);
					ActivatedVersion = (bool)appObject.GetType().InvokeMember("Property4", BindingFlags.GetProperty, null, appObject, null);
					RegisteredVersion = (bool)appObject.GetType().InvokeMember("Property3", BindingFlags.GetProperty, null, appObject, null);
					TrialDays = (int)appObject.GetType().InvokeMember("Property7", BindingFlags.GetProperty, null, appObject, null);
					InfRec = (string)appObject.GetType().InvokeMember("Property5", BindingFlags.GetProperty, null, appObject, null);
					DataPtr = (string)appObject.GetType().InvokeMember("Property6", BindingFlags.GetProperty, null, appObject, null);

					// The state is cached together with this live instance, so later instances
					// copy its values instead of creating their own object.
					AdxThreadInfoCache.Add(this);
				}
				else
				{
					ActivatedVersion = false;
					RegisteredVersion = false;
					TrialDays = 0;
					InfRec = string.Empty;
					DataPtr = string.Empty;

					// The failed state is cached as well, so later instances with the same
					// Properties also report zero trial days without trying to create the object
					// again.
					AdxThreadInfoCache.Add(this);
				}
			}
			else
			{
                // A cache hit copies the values and leaves appObject null. The object is created
                // lazily later through tryCreateAppObject.
                ActivatedVersion = theInfCache.ActivatedVersion;
                RegisteredVersion = theInfCache.RegisteredVersion;
                TrialDays = theInfCache.TrialDays;
                InfRec = theInfCache.InfRec;
                DataPtr = theInfCache.DataPtr;
			}
            // Badge is static, so every constructor that gets this far overwrites it. The last
            // constructed instance wins.
            Badge = TrialDays;
		}
		#region private constructors
		private bool tryCreateAppObject()
		{
			return tryCreateAppObject(true);
		}
		private bool tryCreateAppObject(bool showErrors)
		{
			// Cached instances never create the protection object, so dialogs and activation are
			// refused for them.
			if (Cached)
				return false;

			if (appObject != null)
				return true;

			if (Properties.InterfaceType == null)
				return true;

			try
			{
				appObject = Activator.CreateInstance(Properties.InterfaceType);
			}
			catch (Exception)
			{
				if (showErrors)
					Messages.ShowError(ObroVik.AddIns.Templates.Localization.messages.ThreadError,
						string.IsNullOrEmpty(Properties.ProductCollectionName) ? Properties.ProductName : Properties.ProductCollectionName);

				appObject = null;
			}
			if (appObject != null)
			{
				// Method1 is repeated on each lazily created object, just as the constructor does.
				appObject.GetType().InvokeMember(
				"Method1", BindingFlags.InvokeMethod,
				null, appObject,
				new object[] { Properties.ProductProtKey, Properties.ProductKeyPrefix }
				);
				return true;
			}
			return false;
		}
		#endregion
		/// <summary>
		/// Calls Method3 and releases the COM object only when this instance holds one. A cache hit
		/// that never created it does nothing here.
		/// </summary>
		void IDisposable.Dispose()
		{
			if (appObject == null)
				return;

			appObject.GetType().InvokeMember(
				"Method3", BindingFlags.InvokeMethod,
				null, appObject,
				null
				);
			adxUtils.ReleaseComObject(appObject);
		}
		#region Methods
		#region Support
		#region internal

		/// <summary>
		/// Walks up the Parent chain to the first Form. Returns null if the control is not hosted
		/// in a form.
		/// </summary>
		private Form getParentForm(Control fromControl)
		{
			if (fromControl is Form)
				return (fromControl as Form);

			if (fromControl.Parent != null)
				return getParentForm(fromControl.Parent);

			return null;
		}

		private void onParentFormClosed(object sender, FormClosedEventArgs e)
		{
			(sender as Form).FormClosed -= onParentFormClosed;

			// Creates the mail on a short timer tick instead of inside FormClosed, so the closing
			// form finishes its own shutdown first.
			closedTimer = new Timer();
			closedTimer.Tick += onClosedTimerTick;
			closedTimer.Interval = 10;
			closedTimer.Start();
		}

		private System.Windows.Forms.Timer closedTimer = null;

		private void onClosedTimerTick(object sender, EventArgs e)
		{
			// Stopping at once makes the timer fire only once.
			closedTimer.Stop();
            OpenSupportEmail();
		}


        /// <summary>
        /// Creates and shows an Outlook mail to support with product, Outlook and Windows versions,
        /// then places the cursor in the body. Any failure is swallowed, so the user may see
        /// nothing.
        /// </summary>
        public void OpenSupportEmail()
        {
            OLForms.MailItem mailItem = null;
            OLForms.Recipients recipients = null;
            OLForms.Recipient recipient = null;
            OLForms.Inspector inspector = null;
            object wdDoc = null;
            object range = null;
            try
            {
                String outlookVersion = string.Format("{0}{1} ({2})",
                    adxOutlookUtils.Application.ProductName,
                    adxOutlookUtils.Application.Is64bit ? " 64-bit" : string.Empty,
                    adxOutlookUtils.Application.ProductVersion);
                mailItem = adxOutlookUtils.Application.outlookApp.CreateItem(OLForms.OlItemType.olMailItem);
                mailItem.Subject = String.Format(ObroVik.AddIns.Templates.Localization.ui.SupportEmailSubjectFormat, Properties.ProductName);
                recipients = mailItem.Recipients;
                recipient = recipients.Add(ObroVik.AddIns.Templates.Localization.strings.SupportMailAddress);
                // The body template depends on ActivatedVersion. A collection short name takes
                // priority over the product short name.
                String mailBody = String.Format(ActivatedVersion ? ObroVik.AddIns.Templates.Localization.ui.SupportEmailBodyFormat : ObroVik.AddIns.Templates.Localization.ui.SupportEmailBodyTrialFormat,
                    string.IsNullOrEmpty(Properties.ProductCollectionNameShort) ? Properties.ProductNameShort : Properties.ProductCollectionNameShort,
                    (Properties.ProductVersion + RegSuffixes[ActivatedVersion] + Properties.ProductCollection_StateSuffixName),
                    outlookVersion,
                    System.Environment.OSVersion.VersionString);
                mailItem.Body = mailBody;
                // Display(false) is non-modal, so the inspector and its Word editor are available
                // right after this call.
                mailItem.Display(false);
                inspector = mailItem.GetInspector;
				wdDoc = inspector.WordEditor;
                // The cursor offset is taken from the plain body text. For example, a marker of
                // length 12 found at index 40 gives 50, which is two characters before the
                // marker's end.
                int num = mailBody.IndexOf(ObroVik.AddIns.Templates.Localization.ui.SupportEmailBodyCursorAfter) + ObroVik.AddIns.Templates.Localization.ui.SupportEmailBodyCursorAfter.Length - 2;
				range = wdDoc.GetType().InvokeMember("Range", BindingFlags.InvokeMethod, null, wdDoc, new object[] { num, num });
				range.GetType().InvokeMember("Select", BindingFlags.InvokeMethod, null, range, null);
			}
			catch (System.Exception)
			{
			}
			finally
			{
				// Every COM reference taken in the try block is released here, whether or not it
				// succeeded.
				if (mailItem != null)
					ObroVik.AddIns.Common.adxUtils.ReleaseComObject(mailItem);
				mailItem = null;
				if (recipient != null)
					ObroVik.AddIns.Common.adxUtils.ReleaseComObject(recipient);
				recipient = null;
				if (recipients != null)
					ObroVik.AddIns.Common.adxUtils.ReleaseComObject(recipients);
				recipients = null;
				if (inspector != null)
					ObroVik.AddIns.Common.adxUtils.ReleaseComObject(inspector);
				inspector = null;
				if (wdDoc != null)
					ObroVik.AddIns.Common.adxUtils.ReleaseComObject(wdDoc);
				wdDoc = null;
				if (range != null)
					ObroVik.AddIns.Common.adxUtils.ReleaseComObject(range);
				range = null;
			}
		}

        /// <summary>
        /// Closes the control's form first, and the mail opens from the timer after the form has
        /// closed. Nothing happens if the control has no parent form.
        /// </summary>
        public void OpenSupportEmail(Control control)
        {
            Form form = getParentForm(control);

            if (form != null)
            {
                form.FormClosed += onParentFormClosed;
                form.Close();
            }
        }


		private string GetOutlookVersionFromRegistry()
		{
			string result = string.Empty;
			// Tries the native registry path first, then the WOW6432Node path used by 32-bit
			// entries on 64-bit Windows.
			string outKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\OUTLOOK.EXE";
			string outKeyOnx64 = @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\App Paths\OUTLOOK.EXE";
			var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(outKey);
			// The key's default value holds the executable path. An empty result triggers the
			// second lookup.
			var val = key != null ? key.GetValue("", "").ToString() : string.Empty;
			if (string.IsNullOrEmpty(val))
			{
				key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(outKeyOnx64);
				val = key != null ? key.GetValue("", "").ToString() : string.Empty;
			}
			// The version is read from the file itself, so a registry entry pointing at a missing
			// file counts as unknown.
			if (!string.IsNullOrEmpty(val) && System.IO.File.Exists(val))
			{
				var info = System.Diagnostics.FileVersionInfo.GetVersionInfo(val);
				result = "Outlook " + info.FileVersion;
			}
			return result.Length > 0 ? result : "unknown Outlook version";
		}

		/// <summary>
		/// Unlike GenerateSupportMail, this does not need a running Outlook, because the Outlook
		/// version comes from the registry. The activated or trial wording comes from the argument,
		/// not from ActivatedVersion.
		/// </summary>
		public String GenerateSupportMail9231SilentBcc(bool getEmailAsActivatedVersion, string specificProductName = null)
		{
			bool isProductCollectionMultiProduct = !String.IsNullOrEmpty(Properties.ProductCollectionNameShort);
			String requestUri = String.Empty;
			string productVersionString = Properties.ProductVersion + RegSuffixes[getEmailAsActivatedVersion] + Properties.ProductCollection_StateSuffixName;
			string outlookVersion = GetOutlookVersionFromRegistry();
			string osVersionString = System.Environment.OSVersion.VersionString;
			String productName = String.IsNullOrEmpty(specificProductName) ? Properties.ProductNameShort : specificProductName;
			string emailSubject = String.Format("Need help with {0}", productName);
			string multiProductName = (isProductCollectionMultiProduct) ? Properties.ProductCollectionNameShort : Properties.ProductNameShort;
			string emailBody;
			if (getEmailAsActivatedVersion)
			{
				emailBody = String.Format(
					"Hello,\n\nI have a problem with ...\n\nI purchased {0}. The version I have is {1}. I use {2} and {3}.",
					multiProductName, productVersionString, outlookVersion, osVersionString);
			}
			else
			{
				emailBody = String.Format(
					"Hello,\n\nI have a problem with ...\n\nI'm trialling {0}. The version I have is {1}. I use {2} and {3}.",
					multiProductName, productVersionString, outlookVersion, osVersionString);
			}
			// Subject and body are escaped before being inserted into the localized mailto format.
			requestUri = String.Format(
				ObroVik.AddIns.Templates.Localization.strings.SupportEmailRequestURIFormat,
				ObroVik.AddIns.Templates.Localization.strings.SupportMailAddress,
				Uri.EscapeUriString(emailSubject),
				Uri.EscapeUriString(emailBody));
			return requestUri;
		}

		public String GenerateSupportMail9421(string specificProductName = null)
		{
			String requestUri = String.Empty;
			return requestUri;
		}
		#endregion
		/// <summary>
		/// Generates mailto: uri belonging to AdxThreadInfo parent
		/// </summary>
		/// <param name="specificProductName">Not used.</param>
		public string GenerateSupportMail(string specificProductName = null)
		{
			// Fills an empty short name with the full name on the shared Properties, so the change
			// persists for later callers.
			if (Properties.ProductNameShort.Length == 0)
				Properties.ProductNameShort = Properties.ProductName;

			string supportLink = string.Empty;
			bool isActivated = ActivatedVersion;

			// Returns an empty link when there is no Outlook application wrapper, so dialogs get
			// no support link.
			if (adxOutlookUtils.Application == null)
				return string.Empty;

			String outlookVersion = string.Format("{0}{1} ({2})",
				adxOutlookUtils.Application.ProductName,
				adxOutlookUtils.Application.Is64bit ? " 64-bit" : string.Empty,
				adxOutlookUtils.Application.ProductVersion);
			supportLink = String.Format(
				ObroVik.AddIns.Templates.Localization.strings.SupportEmailRequestURIFormat,
				ObroVik.AddIns.Templates.Localization.strings.SupportMailAddress,
				Uri.EscapeUriString(String.Format(ObroVik.AddIns.Templates.Localization.ui.SupportEmailSubjectFormat, Properties.ProductName)),
				Uri.EscapeUriString(String.Format(isActivated ? ObroVik.AddIns.Templates.Localization.ui.SupportEmailBodyFormat : ObroVik.AddIns.Templates.Localization.ui.SupportEmailBodyTrialFormat,
				  Properties.ProductNameShort,
				  (Properties.ProductVersion + RegSuffixes[isActivated] + Properties.ProductCollection_StateSuffixName),
				  outlookVersion,
				  System.Environment.OSVersion.VersionString)));

			return supportLink;
		}
		#region for Collection - using whole list
		/// <summary>
		/// Always returns an empty string.
		/// </summary>
		public string GenerateSupportMailCollection9421()
		{
			String requestUri = String.Empty;
			return requestUri;
		}
		public string GenerateSupportMailCollection()
		{
			// Collection mode therefore always passes an empty support link.
			return GenerateSupportMail9421(null);
		}
		#endregion
		#region for Free version
		/// <summary>
		/// Shows the About form for the free version.
		/// </summary>
		public DialogResult ShowAboutFormFreeVersion(bool firstStartCl)
		{
			return ShowAboutForm(firstStartCl, false, false, null, true);
		}
		#endregion
		/// <summary>
		/// Shows About/License/Register/Support form.
		/// </summary>
		/// <param name="firstStartCl">If the parameter value is false, the form is shown as Modal dialog.  If the parameter value is true,the form is shown as "First Start Form" with normal form border </param>
		/// <returns>
		/// Returns DialogResult:
		///		if the form returns Cancel - DialogResult.Cancel,
		///		if the form returns Abort - DialogResult.Abort,
		///		if the form returns Yes -  DialogResult.Yes,
		///		if the form returns No -  DialogResult.No.
		/// </returns>
		public DialogResult ShowAboutForm(bool firstStartCl)
		{
			return ShowAboutForm(firstStartCl, false, false, null, false);
		}

		/// <summary>
		/// Shows About/License/Register/Support form.
		/// </summary>
		/// <param name="firstStartCl">If the parameter value is false, the form is shown as Modal dialog.  If the parameter value is true,the form is shown as "First Start Form" with normal form border </param>
		/// <param name="centerInControl">The control the form will be displayed within</param>
		/// <returns>
		/// Returns DialogResult:
		///		if the form returns Cancel - DialogResult.Cancel,
		///		if the form returns Abort - DialogResult.Abort,
		///		if the form returns Yes -  DialogResult.Yes,
		///		if the form returns No -  DialogResult.No.
		/// </returns>
		public DialogResult ShowAboutForm(bool firstStartCl, Control centerInControl)
		{
			return ShowAboutForm(firstStartCl, false, false, centerInControl, false);
		}

		/// <summary>
		/// Method opens a form without checking LicenseFile
		/// </summary>
		/// <param name="firstStartCl">If the parameter value is false, the form is shown as Modal dialog.  If the parameter value is true,the form is shown as "First Start Form" with normal form border </param>
		/// <param name="floatingPane">If the parameter value is False, the form is shown as Modal dialog.  If the parameter value is True,the form is shown as a floating pane </param>
		/// <returns>
		/// Returns DialogResult:
		///		if the form returns Cancel - DialogResult.Cancel,
		///		if the form returns Abort - DialogResult.Abort,
		///		if the form returns Yes -  DialogResult.Yes,
		///		if the form returns No -  DialogResult.No.
		/// </returns>
		public DialogResult ShowAboutForm(bool firstStartCl, bool floatingPane)
		{
			return ShowAboutForm(firstStartCl, floatingPane, false, null, false);
		}

		/// <summary>
		/// Method opens a form without checking LicenseFile
		/// </summary>
		/// <param name="firstStartCl">If the parameter value is false, the form is shown as Modal dialog.  If the parameter value is true,the form is shown as "First Start Form" with normal form border </param>
		/// <param name="isCollection">whether the Outlook add-in is generated as collection</param>
		/// <param name="centerInControl">The control the form will be displayed within </param>
		/// <returns>
		/// Returns DialogResult:
		///		if the form returns Cancel - DialogResult.Cancel,
		///		if the form returns Abort - DialogResult.Abort,
		///		if the form returns Yes -  DialogResult.Yes,
		///		if the form returns No -  DialogResult.No.
		/// </returns>
		public DialogResult ShowAboutForm(bool firstStartCl, bool isCollection, Control centerInControl)
		{
			return ShowAboutForm(firstStartCl, false, isCollection, centerInControl, false);
		}

		/// <summary>
		/// Looks up a SelectionManager property by reflection on the active window's control.
		/// Returns null for non-.NET windows, for controls without that property, or on any error.
		/// </summary>
		private object getActiveSelectionManager()
		{
			var activeWindow = new Win32WindowAdapter(WinAPI.GetActiveWindow());
			object result = null;
			try
			{
				var c = Control.FromHandle(activeWindow.Handle);
				if (c != null)
				{
					PropertyInfo activeSelectionManagerProperty = c.GetType().GetProperty("SelectionManager");
					if (activeSelectionManagerProperty != null)
					{
						result = c.GetType().InvokeMember(
							"SelectionManager",
							BindingFlags.GetProperty,
							null,
							c,
							new object[]{}
						);
					}
				}
			}
			catch (Exception)
			{
			}
			return result;
		}

		private string getBuyPageUrl(bool isAbout)
		{
			string result = string.Empty;
			// Only a buy page containing a {0} placeholder gets a tracking prefix; any other value
			// is used unchanged.
			if (Properties.ProductBuyPage.Contains("{0}"))
			{
				String prefix = (isAbout) ? "about_" : "nag_";
				// Computes 20 minus the trial days left, padded to two digits. For example, 13
				// days left gives "07", and 0 days gives "20". More than 20 days gives a negative
				// value such as "-05".
				prefix += (20 - TrialDays).ToString("D2");
				result = String.Format(Properties.ProductBuyPage, prefix);
			}
			else
				result = Properties.ProductBuyPage;
			return result;
		}
		/// <summary>
		/// Method opens a form without checking LicenseFile.
		/// </summary>
		/// <param name="centerInControl">The control the form will be displayed within </param>
		public DialogResult ShowAboutForm(bool firstStartCl, bool floatingPane, bool isCollection, Control centerInControl, bool freeVersion)
		{
			// A cached instance, or failed creation, returns Cancel without showing anything.
			if (!tryCreateAppObject())
				return DialogResult.Cancel;

			ObroVik.AddIns.Templates.RegistratorInfo rec =
				new ObroVik.AddIns.Templates.RegistratorInfo(
					string.IsNullOrEmpty(Properties.ProductCollectionName) ? Properties.ProductName : Properties.ProductCollectionName,
					isCollection ? GenerateSupportMailCollection() : GenerateSupportMail(),
					Properties.ProductHomePage,
					getBuyPageUrl(true),
					Properties.ProductVersion,
					Properties.HelpFilename,
					appObject,
					null,
					string.IsNullOrEmpty(Properties.ProductCollectionName) ? false : true
					);
			if (freeVersion)
				rec.IsFree = true;
			if (string.IsNullOrEmpty(Properties.ProductCollectionNameShort))
				rec.ProductNameShort = Properties.ProductNameShort;
			else rec.ProductNameShort = Properties.ProductCollectionNameShort;

			ObroVik.AddIns.Templates.aboutForm AboutForm = null;
			if (centerInControl != null)
				AboutForm = new ObroVik.AddIns.Templates.aboutForm(rec, centerInControl);
			else if (floatingPane)
				AboutForm = new ObroVik.AddIns.Templates.aboutForm(rec, true);
			else
				AboutForm = new ObroVik.AddIns.Templates.aboutForm(rec);

			AboutForm.ThreadInfo = this;

			// Disable selection manager and restore just after the dialogue is closed
			DialogResult dialogResult = DialogResult.Cancel;
			object activeSelectionManager = null;
			// Starts as true so that, when no selection manager is found, the finally block is
			// still guarded by the null check.
			object activeSelectionManagerEnabled = true;
			try
			{
				activeSelectionManager = getActiveSelectionManager();
				if (activeSelectionManager != null)
				{
					activeSelectionManagerEnabled = activeSelectionManager.GetType().InvokeMember(
						"Enabled",
						BindingFlags.GetProperty,
						null,
						activeSelectionManager,
						null
					);
					// Disables it only if it was enabled. Otherwise the finally block leaves it
					// alone.
					if ((bool) activeSelectionManagerEnabled)
					{
						activeSelectionManager.GetType().InvokeMember(
							"Enabled",
							BindingFlags.SetProperty,
							null,
							activeSelectionManager,
							new object[] {false}
						);
					}
				}


				// The form is shown modally, and this method returns the form's result.
				dialogResult = AboutForm.ShowDialog();
				if (AboutForm != null)
					AboutForm = null;
			}
			finally
			{
				// Restores the value that was read, which is true on this path, even if ShowDialog
				// throws.
				if ((activeSelectionManager != null) && ((bool) activeSelectionManagerEnabled))
				{
					activeSelectionManager.GetType().InvokeMember(
						"Enabled",
						BindingFlags.SetProperty,
						null,
						activeSelectionManager,
						new [] { activeSelectionManagerEnabled }
					);
				}
			}


			return dialogResult;
		}

		private string getProductUninstallCode()
		{
			String pc = "";
			Microsoft.Win32.RegistryKey key = null;
			// CreateSubKey creates the key when it is absent, so this can write to the registry.
			// On any failure an empty code is used.
			try { key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\" + Properties.ProductProtKey); }
			catch { key = null; }
			if (key != null)
			{
				pc = key.GetValue("ProductCode", "").ToString();
			}
			return pc;
		}
		/// <summary>
		/// Method opens a Trial form 
		/// </summary>
		/// <returns>
		/// Returns DialogResult:
		///		if the form returns Cancel - DialogResult.Cancel; 
		///		if the form returns Ignore - DialogResult.Ignore;
		///		if the form returns Abort - DialogResult.Abort.
		/// </returns>
		public DialogResult ShowTrialForm()
		{
			return ShowTrialForm(true);
		}

		/// <summary>
		/// Method opens a Trial form 
		/// </summary>
		/// <returns>
		/// Returns DialogResult:
		///		if the form returns Cancel - DialogResult.Cancel; 
		///		if the form returns Ignore - DialogResult.Ignore;
		///		if the form returns Abort - DialogResult.Abort.
		/// </returns>
		public DialogResult ShowTrialForm(bool showErrors)
		{
			// showErrors controls only the message shown when object creation fails.
			if (!tryCreateAppObject(showErrors))
				return DialogResult.Cancel;

			// Unlike the About form, the fifth argument here is the uninstall code from the
			// registry, not the product version.
			ObroVik.AddIns.Templates.RegistratorInfo rec = new ObroVik.AddIns.Templates.RegistratorInfo(
				string.IsNullOrEmpty(Properties.ProductCollectionName) ? Properties.ProductName : Properties.ProductCollectionName,
				GenerateSupportMail(),
				Properties.ProductHomePage,
				getBuyPageUrl(false),
				getProductUninstallCode(),
				Properties.HelpFilename,
				appObject,
				null,
				string.IsNullOrEmpty(Properties.ProductCollectionName) ? false : true
			);

			ObroVik.AddIns.Templates.trialForm TrialForm = new ObroVik.AddIns.Templates.trialForm(rec);
			TrialForm.ThreadInfo = this;

			DialogResult dialogResult = TrialForm.ShowDialog();
			if (TrialForm != null)
			{
				TrialForm.Dispose();
				TrialForm = null;
			}
			// Ignore from the trial form opens the support mail after the form is disposed.
			if (dialogResult == DialogResult.Ignore)
				OpenSupportEmail();
			return dialogResult;

		}

		/// <summary>
		/// Method activates the product
		/// </summary>
		/// <returns>Returns True if method  was successful; otherwise returns False</returns>		
		public bool Activate()
		{
			// Activation passes "Outlook" as the host name.
			return Method2(Properties.ProductName, Properties.HelpFilename, "Outlook");
		}
		/// <summary>
		/// Method activates the product
		/// </summary>
		/// <returns>Returns True if method  was successful; otherwise returns False</returns>		
		public bool Method2(string productName, string helpFileName, string hostName)
		{
			// Each use of AppObject re-checks creation, so a cached instance always returns false
			// here.
			if (AppObject == null)
				return false;

			bool result = (bool)AppObject.GetType().InvokeMember(
			  "Method2", BindingFlags.InvokeMethod,
			  null, AppObject,
			  new object[] { productName, helpFileName, hostName }
			  );

			// A successful activation clears this entry from the cache, so the next instance reads
			// the new state from the protection object.
			if (result)
				AdxThreadInfoCache.Clear(this);

			return result;
		}
		/// <summary>
		///  Method returns True if the license file is valid, otherwise returns False 
		/// </summary>
		/// <param name="addr">If you pass this parameter and the license file is valid, the license file will be added at the end of this parameter value</param>
		/// <returns>The return value type is a Variant. For an invalid license it is False. For a valid license a string returns that is built as &lt;LicInfo&gt;|&lt;LicString&gt;</returns>
		public object Method5(string addr)
		{
			// Returns false for a missing object, matching the documented result for an invalid
			// license.
			if (AppObject == null)
				return false;

			return AppObject.GetType().InvokeMember(
				"Method5", BindingFlags.InvokeMethod,
				null, AppObject,
				new object[] { addr }
				);
		}

		/// <summary>
		///   Before being destroyed, you should do the cleanup and free the system resources
		/// </summary>
		public void Method3()
		{
			if (AppObject == null)
				return;

			AppObject.GetType().InvokeMember(
				"Method3", BindingFlags.InvokeMethod, null, AppObject, null);
		}

		#endregion
		#endregion
		#region standard
		/// <summary>
		/// Two instances are equal when their Properties are equal, the same rule the cache lookup
		/// depends on.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (!(obj is AdxThreadInfo))
				return false;

			if (!Properties.Equals((obj as AdxThreadInfo).Properties))
				return false;

			return true;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		#endregion

	}
}
