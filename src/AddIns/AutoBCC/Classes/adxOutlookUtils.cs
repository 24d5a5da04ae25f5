using System;
using System.Runtime.InteropServices;
using ObroVik.Addins.Common.Windows.adxWindows;

namespace ObroVik.Addins.AutoBCC.Classes
{
  /// <summary>
  ///   Helper class for Outlook.
  /// </summary>
  public static class adxOutlookUtils
  {
    /// <summary>
    /// Same value as 0x80004004 read as a signed 32-bit integer.
    /// </summary>
    public const int E_OUTLOOK_OPERATION_ABORTED = -2147467260;

    /// <summary>
    ///   This method converts Outlook error codes to MAPI error codes.
    /// </summary>
    /// <param name="AOutlookError">Specifies the Outlook error number.</param>
    /// <returns>Returns the MAPI error code.</returns>
    public static int OutlookErrorToMAPIError(int AOutlookError)
    {
      // Keeps the sign bit and the low 20 bits and clears bits 20 to 30. For example, 0x8AE4010F
      // becomes 0x8004010F, and 0x80004004 passes through unchanged. unchecked is needed because
      // the mask is above int.MaxValue.
      return AOutlookError & unchecked((int)0x800FFFFF);
    }

    /// <summary>
    ///   This method returns the handle of the Outlook Explorer window.
    /// </summary>
    /// <param name="outlookApp">The Outlook Application object.</param>
    /// <returns>Returns the handle of the window.</returns>
    public static IntPtr GetOLExplorerHandle(object outlookApp)
    {
      // Returns IntPtr.Zero if the app is null, there is no active explorer, or the explorer does
      // not expose IOleWindow.
      if (outlookApp != null)
      {
        // Called late-bound, so no typed Outlook reference is needed here.
        object explorer = outlookApp.GetType().InvokeMember("ActiveExplorer",
            System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.InvokeMethod,
            null, outlookApp, null);
        if (explorer != null)
        {
          try
          {
            if (explorer is IOleWindow)
            {
              IOleWindow oleWindow = explorer as IOleWindow;
              try
              {
                IntPtr handle;
                oleWindow.GetWindow(out handle);
                // The finally blocks still run after this return.
                return handle;
              }
              finally
              {
                Marshal.ReleaseComObject(oleWindow);
                oleWindow = null;
              }
            }
          }
          finally
          {
            Marshal.ReleaseComObject(explorer);
            explorer = null;
          }
        }
      }
      return IntPtr.Zero;
    }

  }
  
  /// <summary>
  ///   This class is used to retrieve Outlook version, platform and other information.
  /// </summary>
  public sealed class ADXOutlookVersionInfo
  {
    #region Outlook Internals
    
    // Outlook versions.
    public const int OUTLOOK_2000 = 9;
    public const int OUTLOOK_2002 = 10;
    public const int OUTLOOK_2003 = 11;
    public const int OUTLOOK_2007 = 12;
    public const int OUTLOOK_2010 = 14;
    #endregion Outlook Internals
    
    /// <summary>
    ///   This class defines Outlook service packs.
    /// </summary>
    private sealed class HostServicePack
    {
      public int VersionMajorNumber { get; private set; }
      public int VersionBuildNumber { get; private set; }
      public string ServicePackName { get; private set; }
      public HostServicePack()
      {
      }

      public HostServicePack(int AVersionMajorNumber, int AVersionBuildNumber, string AServicePackName)
      {
        VersionMajorNumber = AVersionMajorNumber;
        VersionBuildNumber = AVersionBuildNumber;
        ServicePackName = AServicePackName;
      }

    }

    /// <summary>
    /// The lookup scans this table from the end, so entries must stay grouped by major version with
    /// builds ascending. The 2010 entry with build 0 matches any 2010 build below 6025, giving an
    /// empty name.
    /// </summary>
    private static HostServicePack[] arrHostServicepacks = new HostServicePack[] {
      new HostServicePack(OUTLOOK_2000, 2711, string.Empty),
      new HostServicePack(OUTLOOK_2000, 3821, "SP-1"),
      new HostServicePack(OUTLOOK_2000, 4527, "SP-2"),
      new HostServicePack(OUTLOOK_2000, 6627, "SP-3"),
      new HostServicePack(OUTLOOK_2002, 2627, string.Empty),
      new HostServicePack(OUTLOOK_2002, 3416, "SP1"),
      new HostServicePack(OUTLOOK_2002, 4024, "SP2"),
      new HostServicePack(OUTLOOK_2002, 6626, "SP3"),
      new HostServicePack(OUTLOOK_2003, 5510, string.Empty),
      new HostServicePack(OUTLOOK_2003, 6353, "SP1"),
      new HostServicePack(OUTLOOK_2003, 6568, "SP2"),
      new HostServicePack(OUTLOOK_2003, 8169, "SP3"),
      new HostServicePack(OUTLOOK_2007, 4518, string.Empty),
      new HostServicePack(OUTLOOK_2007, 6212, "SP1"),
      new HostServicePack(OUTLOOK_2007, 6423, "SP2"),
      new HostServicePack(OUTLOOK_2007, 6607, "SP3"),
      new HostServicePack(OUTLOOK_2010, 0, string.Empty),
      new HostServicePack(OUTLOOK_2010, 6025, "SP1")
    };

    // Public fields

    public readonly AddinModule currentModule =
      MSO.ADXAddinModule.CurrentInstance as AddinModule;

    public readonly int VersionMajor;
    public readonly bool IsOutlook2000_IMO_Mode;

    public readonly string ProductName;
    public readonly string ProductServicePack;
    public readonly string ProductVersion;
    public readonly System.Globalization.CultureInfo OutlookCulture;
    public readonly string Outlook2000_Mode_Name;
    
    /// <summary>
    ///   This method returns the Outlook version name by version number.
    /// </summary>
    /// <param name="AppVersion">Outlook version number.</param>
    /// <returns>Returns the name of Outlook version.</returns>
    private string GetVersionName(int AppVersion)
    {
      switch (AppVersion)
      {
        case OUTLOOK_2000:
          return "2000";
        case OUTLOOK_2002:
          return "2002";
        case OUTLOOK_2003:
          return "2003";
        case OUTLOOK_2007:
          return "2007";
        case OUTLOOK_2010:
          return "2010";
        default:
          // Unknown numbers are returned as digits, e.g. 15 gives "15".
          return AppVersion.ToString();
      }
    }

    /// <summary>
    ///   This method determines the name of Outlook service pack by version number.
    /// </summary>
    /// <param name="VersionMajor">Outlook version number.</param>
    /// <returns>Returns the name of Outlook service pack.</returns>
    private string GetProductServicePack(int VersionMajor)
    {
      int VersionBuild = 0;
      // Reads the field, not the parameter; the constructor gives both the same value. For Outlook
      // 2002 the build stays 0.
      if (this.VersionMajor != OUTLOOK_2002)
      {
        string s = this.currentModule.OutlookApp.Version;
        string[] versionParts = s.Split('.');
        // A four-part Version gives its third part as the build, so "12.0.6423.1000" gives 6423;
        // Outlook 2000's "9.0.0.2711" has 0 there and gives the number after the last dot.
        VersionBuild = Convert.ToInt32(versionParts.Length == 4 && versionParts[2] != "0" ? versionParts[2] : s.Substring(s.LastIndexOf(".") + 1));
      }

      // Walking backwards returns the highest table build not above the running build. For
      // example, major 12 with 6500 matches 6423 and gives "SP2". If nothing matches, the result
      // is empty.
      for (int i = arrHostServicepacks.GetUpperBound(0); i >= arrHostServicepacks.GetLowerBound(0); i--)
      {
        if ((VersionMajor == arrHostServicepacks[i].VersionMajorNumber) &&
          (VersionBuild >= arrHostServicepacks[i].VersionBuildNumber))
        {
          return arrHostServicepacks[i].ServicePackName;
        }
      }
      return string.Empty;
    }

    /// <summary>
    ///   Constructs a new ADXOutlookVersionInfo.
    /// </summary>
    public ADXOutlookVersionInfo()
    {
      // Field initializers run before this body, so currentModule is already set. It is null if
      // CurrentInstance is not an AddinModule, and then this line throws.
      string s = currentModule.OutlookApp.Version;
      // The major version is the text before the first dot; a string without a dot throws. It must
      // be set before GetProductServicePack, which reads the field.
      VersionMajor = Convert.ToInt32(s.Substring(0, s.IndexOf(".")));
      ProductName = currentModule.OutlookApp.Name + " " + GetVersionName(VersionMajor);
      ProductServicePack = GetProductServicePack(VersionMajor);
      ProductVersion = currentModule.OutlookApp.Version;
      // The culture comes from the Office UI language ID, not from Windows.
      OutlookCulture = new System.Globalization.CultureInfo(currentModule.OutlookApp.LanguageSettings.
        get_LanguageID(Office.MsoAppLanguageID.msoLanguageIDUI));
      IsOutlook2000_IMO_Mode = false; // won't work for Outlook 2002 or later if it's running in IMO mode
      Is64bit = false;

      // Bitness is only read for 2010 or later; earlier versions always report 32-bit.
      if (VersionMajor >= OUTLOOK_2010)
      {
        Microsoft.Win32.RegistryKey regKey =
          Microsoft.Win32.Registry.LocalMachine.OpenSubKey(string.Format(@"Software\Microsoft\Office\{0}.0\Outlook", VersionMajor.ToString()), false);
        string bitness = string.Empty;
        if (regKey != null)
        {
          // A missing Bitness value defaults to "x86", and a missing key leaves the string empty;
          // both give false.
          bitness = (string)regKey.GetValue("Bitness", "x86");
          regKey.Close();
        }

        Is64bit = (bitness == "x64");
      }
    }

    /// <summary>
    ///   This method returns the short information about the major Outlook components installed on the PC.
    /// </summary>
    public string FullVersion
    {
      get
      {
        // For example "<Name> 2007 (<Version>) SP2, <Windows text>". An empty service pack leaves
        // a double space.
        return String.Format("{0} ({1}) {2}, {3}",
          ProductName,
          ProductVersion,
          ProductServicePack,
          WindowsVersion);
      }

    }

    /// <summary>
    ///   Determines whether Outlook is the 64-bits version.
    /// </summary>
    public bool Is64bit
    {
      get; private set;
    }

    /// <summary>
    ///   Determines the version of Windows.
    /// </summary>
    private string WindowsVersion
    {
      get
      {
        System.OperatingSystem os = System.Environment.OSVersion;
        string osName = "Unknown";
        // Platforms other than the two below keep "Unknown".
        switch (os.Platform)
        {
          case System.PlatformID.Win32Windows:
            {
              // 9x systems are told apart by the minor version only.
              switch (os.Version.Minor)
              {
                case 0:
                  osName = "Microsoft Windows 95";
                  break;
                case 10:
                  osName = "Microsoft Windows 98";
                  break;
                case 90:
                  osName = "Microsoft Windows ME";
                  break;
              }
              break;
            }
          case System.PlatformID.Win32NT:
            {
              // Unmatched major versions, e.g. 10, stay "Unknown".
              switch (os.Version.Major)
              {
                case 3:
                  osName = "Microsoft Windws NT 3.51";
                  break;
                case 4:
                  osName = "Microsoft Windows NT 4";
                  break;
                case 5:
                  if (os.Version.Minor == 0)
                    osName = "Microsoft Windows 2000";
                  else if (os.Version.Minor == 1)
                    osName = "Microsoft Windows XP";
                  else if (os.Version.Minor == 2)
                    osName = "Microsoft Windows Server 2003";
                  break;
                case 6:
                  // Any 6.x version reports Vista unless the minor version is 1, which gives
                  // Windows 7.
                  osName = "Microsoft Windows Vista";
                  if (os.Version.Minor == 0)
                    osName = "Microsoft Windows Vista";
                  else if (os.Version.Minor == 1)
                    osName = "Microsoft Windows 7";
                  break;
              }
              break;
            }
        }
        return string.Format("{0}, {1} version [{2}]", osName,
          os.ServicePack.ToString(),
          os.Version.ToString());
      }
    }
  }
}
