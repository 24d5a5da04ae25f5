/*
 * Holds the add-in's fixed names (install folder, options registry key, log file and rules file)
 * and builds the product description passed to the loader thread from the assembly version and
 * localized strings.
 */
using System;
using System.Reflection;
using ObroVik.MSO;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.AutoBCC {
  [ComVisible(false)]
  static partial class Consts {
    public const string ProductDir = "Auto BCC for Microsoft Outlook";
    /// <summary>
    /// Joins the vendor folder and ProductDir with a backslash, giving a relative path.
    /// </summary>
    public const string ProductDirFull = @"Northwind Labs\" + Consts.ProductDir;
    public const string OptionsKey = @"Software\Northwind Labs\Auto BCC for Outlook";

    public const string ADDIN_LOG_FILE_NAME = "Fabrikam-AutoBCC.log";
    public const string ADDIN_MAIL_RULES_FILE_NAME = "AutoBCC-Options.xml";

    public const int TRIAL_MIN_DAYS_LEFT = 1;

    /// <summary>
    /// Read on each access from the assembly that contains Consts.
    /// </summary>
    public static Version ProductVersion {
      get {
        return typeof(Consts).Assembly.GetName().Version;
      }
    }

    /// <summary>
    /// Returns a new instance on every call. ProductVersion is the four-part version string of the
    /// executing assembly, and the help link goes through adxHtmlHelp.TryAddParams first.
    /// </summary>
    public static AdxThreadInfoProperties GetThreadInfoProperties() {
      var result = new AdxThreadInfoProperties();
      var fileVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
      result.InterfaceType      = typeof(AdxAutoBCCLoader.AutoBCCThreadClass);
      result.ProductVersion     = fileVersion;
      result.ProductName        = Localization.strings.ProductName;
      result.ProductNameShort   = Localization.strings.ProductNameShort;
      result.ProductKeyPrefix   = Localization.strings.ProductKeyPrefix;
      result.ProductHomePage    = Localization.strings.ProductHomePage;
      result.ProductBuyPage     = Localization.strings.ProductBuyPage;
      result.HelpFilename       = adxHtmlHelp.TryAddParams(Localization.strings.ProductHelpLink);
      result.ProductProtKey     = Localization.strings.ProductProtKey;
      result.ProductIcon = AddinImages.auto_bcc_cc;
      return result;
    }
  }
}
