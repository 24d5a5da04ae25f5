/*
 * Holds the add-in's settings in two static objects that the static constructor creates once.
 * AdminOptions reads display and lock flags from the 32-bit view of a machine-wide registry key
 * and has no Save. UserOptions reads and writes logging flags under the current user's key. Both
 * start from their defaults and load straight away when constructed. So the first access to
 * Options reads the registry and may create the settings folder under the user's application data.
 */
using System;
using System.IO;
using Microsoft.Win32;
using ObroVik.Addins.AutoBCC.Classes;
using ObroVik.Addins.AutoBCC.Forms;
using ObroVik.Addins.Common;

namespace ObroVik.Addins.AutoBCC
{
    public static class Options
    {
         public static readonly UserOptionsClass UserOptions;
        public static readonly AdminOptionsClass AdminOptions;

        static Options()
        {
            // The per-user path is passed in here, while AdminOptionsClass uses the same path
            // under HKEY_LOCAL_MACHINE.
            UserOptions = new UserOptionsClass(@"Software\Add-in Express\Auto BCC for Outlook");
            AdminOptions = new AdminOptionsClass();
        }

        public class AdminOptionsClass
        {
            private const bool Opt_DisplayinOutlook_Def = true;
            private const bool Opt_LockInOutlook_Def = false;

            public bool DisplayInOutlook { get; private set; }
            public bool LockInOutlook { get; private set; }

            public AdminOptionsClass()
            {
                DisplayInOutlook = Opt_DisplayinOutlook_Def;
                LockInOutlook = Opt_LockInOutlook_Def;

                Load();
            }

            public void Load()
            {
                // KEY_WOW64_32KEY reads the 32-bit registry view. If the key is missing, the
                // defaults set in the constructor are kept.
                using (RegistryKey regKey = adxRegistry.OpenSubKey(Registry.LocalMachine, @"Software\Add-in Express\Auto BCC for Outlook",
                    false, adxRegistry.RegWow64Options.KEY_WOW64_32KEY))
                {
                    if (null != regKey)
                    {
                        // Convert.ToBoolean treats a nonzero DWORD as true and parses "True" or
                        // "False" strings; any other string throws FormatException.
                        DisplayInOutlook = Convert.ToBoolean(regKey.GetValue("DisplayInOutlook", Opt_DisplayinOutlook_Def));
                        LockInOutlook = Convert.ToBoolean(regKey.GetValue("LockInOutlook", Opt_LockInOutlook_Def));
                    }
                }
            }
        }

        public class UserOptionsClass
        {
            private const bool Opt_EnableLogging_Def = true;
            private const bool Opt_AdvancedLogInfo_Def = false;
            

            /// <summary>
            /// Конструктор
            /// </summary>
            /// <param name="ARegistryPath">Путь к настройкам в реестре</param>
            public UserOptionsClass(string ARegistryPath)
            {
                registryPath = ARegistryPath;
                registryParentRoot = Registry.CurrentUser;

                // Resolving the log path creates the settings folder if needed, before any
                // registry read takes place.
                LogFileName = Path.Combine(GetUserOptionsFileDir(), "Ablebits-AutoBCC.log");
                AdvancedLogInfo = Opt_AdvancedLogInfo_Def;
                EnableLogging = Opt_EnableLogging_Def;

                Load();
            }

            public void Load()
            {
                using (RegistryKey regKey = registryParentRoot.OpenSubKey(registryPath, false))
                {
                    if (null != regKey)
                    {
                        // If the key exists but a value is missing, both flags fall back to true,
                        // so AdvancedLogInfo then differs from its constructor default of false.
                        EnableLogging = Convert.ToBoolean(regKey.GetValue("Enable Logging", true));
                        AdvancedLogInfo = Convert.ToBoolean(regKey.GetValue("AdvancedLogInfo", true));
                    }
                }
            }

            public void Save()
            {
                // CreateSubKey opens or creates the key. The flags are stored as DWORD 0 or 1,
                // which Load reads back through Convert.ToBoolean. LogFileName is not saved.
                using (RegistryKey regKey = registryParentRoot.CreateSubKey(registryPath,
                                                                            RegistryKeyPermissionCheck.ReadWriteSubTree))
                {
                    regKey.SetValue("Enable Logging", Convert.ToInt32(EnableLogging), RegistryValueKind.DWord);
                    regKey.SetValue("AdvancedLogInfo", Convert.ToInt32(AdvancedLogInfo), RegistryValueKind.DWord);
                }
            }

            public string GetUserOptionsFileDir()
            {
                string optionsPath = string.Empty;

                //получаем пути к файлам настроек
                optionsPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                // Falls back to the process's current directory when the application data folder
                // path is empty.
                if (string.IsNullOrEmpty(optionsPath))
                {
                    optionsPath = Environment.CurrentDirectory;
                }
                optionsPath = Path.Combine(optionsPath, @"Add-in Express\Auto BCC for Microsoft Outlook");
                // This method is called from the constructor and from every read of RulesFileName,
                // so each of those calls ensures that the folder exists.
                if (!Directory.Exists(optionsPath))
                {
                    Directory.CreateDirectory(optionsPath);
                }
                return optionsPath;
            }

            private string registryPath;
            private RegistryKey registryParentRoot;

            /// <summary>
            /// Log enable/disable
            /// </summary>
            public bool EnableLogging { get; set; }

            /// <summary>
            /// Advanced log info for debugging
            /// </summary>
            public bool AdvancedLogInfo { get; set; }

            /// <summary>
            /// Log file name
            /// </summary>
            public string LogFileName { get; set; }

            /// <summary>
            /// Rule file name
            /// </summary>
            public string RulesFileName
            {
                get
                {
                    string optionsFileName = string.Empty;

                    optionsFileName = Path.Combine(GetUserOptionsFileDir(), "AutoBCC-Options.xml");

                    return optionsFileName;
                }
            }
        }
    }
}
