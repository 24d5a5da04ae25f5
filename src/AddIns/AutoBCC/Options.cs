/*
 * Keeps the add-in's settings in two static objects built once by the static constructor. User
 * options are read from and written to a key under HKEY_CURRENT_USER. Admin options are only read,
 * from HKEY_LOCAL_MACHINE. Each class first assigns its compiled defaults and then calls Load,
 * which replaces them only when the key exists. User options also build the log and rules file
 * paths under per-user application-data folders.
 */
using System;
using System.IO;
using Microsoft.Win32;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.AutoBCC {

[System.Runtime.InteropServices.ComVisible(false)]
internal static class Options {
    private static class Defaults {
        public const bool DisplayinOutlook = true;
        public const bool LockInOutlook = false;
    }

    public static readonly UserOptionsClass UserOptions;
    public static readonly AdminOptionsClass AdminOptions;

    /// <summary>
    /// Runs on first access to Options, so both option sets are loaded before any caller reads
    /// them. The user key path is passed in here, while the admin key path is fixed inside
    /// AdminOptionsClass.Load.
    /// </summary>
    static Options() {
        UserOptions = new UserOptionsClass(@"Software\Add-in Express\Auto BCC for Outlook");
        AdminOptions = new AdminOptionsClass();
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public class AdminOptionsClass {
        public bool DisplayInOutlook { get; private set; }
        public bool LockInOutlook { get; private set; }

        public AdminOptionsClass() {
            this.DisplayInOutlook = Defaults.DisplayinOutlook;
            this.LockInOutlook = Defaults.LockInOutlook;
            Load();
        }

        public void Load() {
            // Opens the key read-only and requests the 32-bit registry view through
            // KEY_WOW64_32KEY. If the key is missing, the null check skips the reads and the
            // constructor's defaults stay.
            using (RegistryKey regKey = adxRegistry.OpenSubKey(Registry.LocalMachine, @"Software\Add-in Express\Auto BCC for Outlook", false, adxRegistry.RegWow64Options.KEY_WOW64_32KEY)) {
                if (regKey != null) {
                    // A missing value falls back to the same default through GetValue.
                    // Convert.ToBoolean turns a stored DWORD into false for 0 and true for any
                    // other number, and also accepts "True" or "False" strings.
                    this.DisplayInOutlook = Convert.ToBoolean(regKey.GetValue("DisplayInOutlook", Options.Defaults.DisplayinOutlook));
                    this.LockInOutlook = Convert.ToBoolean(regKey.GetValue("LockInOutlook", Options.Defaults.LockInOutlook));
                }
            }
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public class UserOptionsClass {
        private static class Defaults {
            public const bool opt_EnableLogging_Def = true;
            public const bool opt_AdvancedLogInfo_Def = false;
            public const bool opt_ShowConfirmationOrInformationMessage_Def = true;
            public const bool opt_ShowNotificationMessage_Def = true;
        }

        private string registryPath;
        private RegistryKey registryParentRoot;
        public UserOptionsClass(string ARegistryPath) {
            this.registryPath = ARegistryPath;
            this.registryParentRoot = Registry.CurrentUser;
            // The log path uses the local, non-roaming folder and is fixed at construction.
            // RulesFileName uses the roaming folder and is rebuilt on every read.
            this.LogFileName = Path.Combine(this.GetUserOptionsFileDir(false), "Ablebits-AutoBCC.log");
            this.AdvancedLogInfo = Defaults.opt_AdvancedLogInfo_Def;
            this.EnableLogging = Defaults.opt_EnableLogging_Def;
            this.ShowConfirmationOrInformation = Defaults.opt_ShowConfirmationOrInformationMessage_Def;
            this.ShowNotification = Defaults.opt_ShowNotificationMessage_Def;
            // Load runs last so that stored registry values override the defaults assigned just
            // above.
            Load();
        }

        public bool ShowNotification { get; set; }
        public bool ShowConfirmationOrInformation { get; set; }
        public bool EnableLogging { get; set; }
        public bool AdvancedLogInfo { get; set; }
        // Log
        public string LogFileName { get; private set; }
        public string RulesFileName {
            get {
                return Path.Combine(this.GetUserOptionsFileDir(true), "AutoBCC-Options.xml");
            }
        }

        public void Load() {
            using (RegistryKey regKey = this.registryParentRoot.OpenSubKey(this.registryPath, false)) {
                if (regKey != null) {
                    this.ShowNotification = Convert.ToBoolean(regKey.GetValue("ShowNotification", Defaults.opt_ShowNotificationMessage_Def));
                    this.ShowConfirmationOrInformation = Convert.ToBoolean(regKey.GetValue("ShowConfirmationOrInformation", Defaults.opt_ShowConfirmationOrInformationMessage_Def));
                    // This value name contains a space, unlike the others. Save writes the same
                    // name, so any rename must change both places.
                    this.EnableLogging = Convert.ToBoolean(regKey.GetValue("Enable Logging", Defaults.opt_EnableLogging_Def));
                    this.AdvancedLogInfo = Convert.ToBoolean(regKey.GetValue("AdvancedLogInfo", Defaults.opt_AdvancedLogInfo_Def));
                }
            }
        }

        public void Save() {
            // CreateSubKey opens the key or creates it when absent, so Save also works on first
            // run. Each bool is written as DWORD 1 or 0, which Load reads back through
            // Convert.ToBoolean.
            using (RegistryKey regKey = this.registryParentRoot.CreateSubKey(this.registryPath, RegistryKeyPermissionCheck.ReadWriteSubTree)) {
                regKey.SetValue("ShowNotification", Convert.ToInt32(this.ShowNotification), RegistryValueKind.DWord);
                regKey.SetValue("ShowConfirmationOrInformation", Convert.ToInt32(this.ShowConfirmationOrInformation), RegistryValueKind.DWord);
                regKey.SetValue("Enable Logging", Convert.ToInt32(this.EnableLogging), RegistryValueKind.DWord);
                regKey.SetValue("AdvancedLogInfo", Convert.ToInt32(this.AdvancedLogInfo), RegistryValueKind.DWord);
            }
        }

        /// <summary>
        /// Creates the folder if it does not exist, along with any missing parent folders, so
        /// callers can write files there at once. Reading RulesFileName therefore may create a
        /// directory as a side effect.
        /// </summary>
        public string GetUserOptionsFileDir(bool useRoamingFolder) {
            string result = String.Empty;
            result = Environment.GetFolderPath(useRoamingFolder ? Environment.SpecialFolder.ApplicationData : Environment.SpecialFolder.LocalApplicationData);
            const string suffix = "Add-in Express\\Auto BCC for Microsoft Outlook";
            result = Path.Combine(result, suffix);
            if (!System.IO.Directory.Exists(result)) {
                System.IO.Directory.CreateDirectory(result);
            }
            return result;
        }
    }
}
}
