/*
 * Holds product-wide constants and a few mutable static settings for an Outlook add-in: registry
 * locations, product naming, trial thresholds, help file paths and user-facing message templates.
 * Most members are compile-time consts. The help paths and the unsupported-version message are
 * recomputed on every read, and RegName, RegCode, ActCode and ProductLicense are static state that
 * any caller can overwrite. The message strings are composite format templates whose numbered
 * placeholders callers fill with string.Format.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using ObroVik.MSO;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.AutoBCC
{
	internal static partial class Consts
	{
		public const string ProtKey = @"Add-in Express\Auto BCC for Outlook";
		public const string ProductKeyPrefix = "KBCC3";
		public const string ProductBuyPage = @"http://www.vendor.example/purchase/index.php?r1=purchase&r2=bcc&r3=about";

		public const string ProductHostName = " for Microsoft Outlook";
		public const string ProductHostNameShort = " for Outlook";
		public const string ProductNameIxnenexPrefix = "IxneNex.com";
		public const string ProductNameShort = "Auto BCC/CC";
		/// <summary>
		/// Evaluates to "Auto BCC/CC for Microsoft Outlook"; ProductNameLong then prefixes
		/// "IxneNex.com ".
		/// </summary>
		public const string ProductName = ProductNameShort + ProductHostName;
		public const string ProductNameLong = ProductNameIxnenexPrefix + " " + ProductName;
		public const string ProductHomePage = @"http://www.vendor.example/outlook-blind-carbon-copy-bcc-email-addins/index.php?r1=visitsite&r2=bcc&r3=about";
		public const string ProductUninstallCode = "{77C8CE3E-FB24-4BCA-8645-82965EE1CB51}";
		/// <summary>
		/// Concatenated at compile time into a path relative to a registry root such as
		/// ProtKeyRootKey, with no leading backslash.
		/// </summary>
		public const string ProtKeyFullPath = @"SOFTWARE\" + ProtKey; // for registry

		/// <summary>
		/// These three are shared across the process and stay null until some caller assigns them;
		/// nothing here validates or persists them.
		/// </summary>
		public static string RegName{ get; set;}
		public static string RegCode { get; set; }
		public static string ActCode { get; set; }
 
		public static string ProductNameWithCollectionName
		{
			get
			{
				// Returns ProductName unchanged, with no collection name appended.
				return ProductName;
			}
		}

		public const string ProtLicenseNameValue = "RegistrationName";
		
		private static string _ProductLicense = "license.rtf";

		public static string ProductLicense
		{
			get { return _ProductLicense;		}
			set { _ProductLicense = value;}
		}

		public const string FormsSubKey = @"\Forms";

		/// <summary>
		/// Both bool keys are present, so indexing with either value never throws
		/// KeyNotFoundException; readonly fixes only the reference, so entries can still be
		/// changed.
		/// </summary>
		public static readonly Dictionary<bool, string> RegSuffixes = new Dictionary<bool, string>()
		{
			{ false, "T" },  { true, "R" }
		};

		private const string productHelpFileName = "help.chm";
		private static string productCollectionHelpFileName = "help_cl.chm";

		public static string ProductHelpFilePath
		{
			// Rebuilt on every read, so the path follows whatever directory
			// adxUtils.GetAppDirectory reports at that moment.
			get { return Path.Combine(adxUtils.GetAppDirectory(), productHelpFileName); }
		}

		public static string ProductCollectionHelpFilePath
		{
			get { return Path.Combine(adxUtils.GetAppDirectory(), productCollectionHelpFileName); }
		}

		public static readonly RegistryKey ProtKeyRootKey = Registry.CurrentUser;

		public const bool ProductCollection_State = false;
		public const string ProductCollection_StateSuffixName = "";
		public const string ProductCollection_Name = "";

		/// <summary>
		/// Trial thresholds in days; with a 15-day maximum, 5 days left corresponds to day 10
		/// onward.
		/// </summary>
		public const int TRIAL_WARNING_DAYS_LEFT = 5;
		public const int TRIAL_NAGSCREEN_DAYS_PASSED = 5;
		public const int TRIAL_MAX_DAYS = 15;

		/// <summary>
		/// Takes the product name and a day count: formatting with ProductName and 3 gives the name
		/// followed by " - trial version: 3 days left".
		/// </summary>
		public const string msgDialogCaptionTrial = "{0} - trial version: {1} days left";
		public const string msgDialogCaptionTrialExpired = "{0} - Your trial period has expired.";
		public const string msgTrialInfo = "Fully functional trial version: {0} days left";
		public const string msgTrialExpired = "Your trial period has expired.";
		public const string UNREGISTERED_USER_NAME = "UNREGISTERED";
		public const string DEBUG_WINDOW_CAPTION = "";

		public const string msgListEditDialog = "Please add at least one value to the search list.";

		public const string msgListEditDialogNew = "Are you sure you want to delete {0} from the rule condition?";
		public const string msgValidateConditionError = "The '{0}' field is empty!";
		public const string msgValidateCCorBCCIsEmpty = "The recipients lists are empty! \n Please add at least one recipient address.";
		public const string msgValidateRuleName = "The \"Rule name\" field is empty!";
		public const string msgValidateRuleSettings = "Rule settings are not correct!";
		public const string msgDeleteRule = "Do you want to delete the rule '{0}'?";
		public const string msgRuleValidationCompleted = "Validation is completed.";
		public const string newRuleDefaultName = "New rule";
		

		public const string SearchListEditBoxCaption = "Specify a word or pharse to search for in {0}:";

		public const string ERR_CANT_READ_ACCOUNT_ADDRESS = "The add-in couldn't get an address for the e-mail account \"{0}\" in the e-mail profile \"{1}\".";

		/// <summary>
		/// {0} is the unresolved recipient and {1} the rule names; the embedded \n splits the
		/// message into two lines.
		/// </summary>
		public const string ERR_CANT_RESOLVE_RECIPIENT = "Outlook could not recognize recipient '{0}'.\nPlease find and correct recipient's address in '{1}' rules.";
		
		public const string WRAP_QUOTE_CHAR = "'";
		public const string WRAP_SUFFIX = " or ";
		/// <summary>
		/// Both delimiters are a semicolon plus a space, the separator Outlook accepts between
		/// recipients in address fields.
		/// </summary>
		public const string ADDRESS_DELIMITER = "; ";
		public const string LIST_DELIMITER = "; ";
		public const string LIST_QUOTE_CHAR = "\"";

		public const bool BugReportActivated_Default = false;
		public const string BugReportActivated_RegValue = "BugReport.Activated";

		// for confirmations:

		public const string ButtonOK_Text = "OK";
		public const string ButtonCancel_Text = "Cancel";

		public const string SupportMailAddress = "support@vendor.example";
		public const string SupportProductNameInternal = "autobcc.net";
		public const string SupportWebsiteRequestURI = "http://www.vendor.example/support/index.php?addin={0}&version={1}";
		/// <summary>
		/// {0} is the address, {1} the subject and {2} the body. All three land inside a URI, so
		/// spaces or characters such as &amp; must be escaped before formatting, or they split the
		/// query.
		/// </summary>
		public const string SupportEmailRequestURI = "mailto:{0}?subject={1}&body={2}";
		
		public const string BugReportSupportMail = "bug-report@vendor.example";

		public static string msgNotSupportedVersion
		{
			get
			{
				string result = string.Empty;
				// Computed on every read from ProductNameShort and the version reported by
				// adxUtils.GetAppVersion.
				result = adxOfficeUtils.GetNotSupportedVersionMessage(ProductNameShort, adxUtils.GetAppVersion());
				return result;
			}
		}

		/// <summary>
		/// This is a static field rather than a const, so it can be reassigned at run time; the
		/// leading spaces and \n breaks shape its layout when shown.
		/// </summary>
		internal static string msgAdxThreadError = "   The add-in cannot load one of its dlls. \n   Please close Outlook and try to reinstall the add-in. \n\n   If this does not help, please contact us at: support@vendor.example";

	}
}
