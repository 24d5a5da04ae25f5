/*
 * Holds the add-in's shared UI culture and a few helpers for the add-in. The culture is created
 * lazily from a name that defaults to en-US. Changing the name rebuilds the culture and pushes it
 * to the strings, messages and ui resources. The other helpers do three things: they recursively
 * enable or disable native windows, read a shortcut switch from the current user's registry, and
 * search the open WinForms forms.
 */
using System;
using System.Resources;
using ObroVik.MSO;
using Microsoft.Win32;
using System.Windows.Forms;
using ObroVik.AddIns.Common.Windows;
using Xml = System.Xml.Linq;
using System.Globalization;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.Templates.Localization;

namespace ObroVik.AddIns.Common
{
    public static class adxAddinUtils
    {
        static CultureInfo _addinCulture = null;
        public const string DefaultCultureName = "en-US";
        static string _cultureName = DefaultCultureName;
        public static CultureInfo AddinCulture
        {
            get
            {
                // Built on first read from _cultureName, so until CultureName is set this is
                // en-US.
                if (_addinCulture == null)
                {
                    _addinCulture = new CultureInfo(_cultureName);
                }
                return _addinCulture;
            }
        }
		public static string CultureName
        {
            get
            {
                return _cultureName;
            }
            set
            {
                _cultureName = value;
                // The culture is rebuilt at once rather than left to the lazy getter, so the
                // following refresh pushes the new culture.
                _addinCulture = new CultureInfo(_cultureName);
                RefreshCulture();
            }
        }

        private static void RefreshCulture()
        {
            strings.Culture = AddinCulture;
            messages.Culture = AddinCulture;
            ui.Culture = AddinCulture;
        }
        public static bool IsEnglishCulture
        {
            get
            {
                // An exact ordinal match, so en-GB or en-us count as not English.
                return CultureName == DefaultCultureName;
            }
        }
        public static void EnableControl(Control control, bool enabled)
        {
            // Only windows that already have a handle are switched. The recursion still walks
            // every child, so children that have handles are reached even when their parent has
            // none.
            if (control.IsHandleCreated)
            {
                WinAPI.EnableWindow(control.Handle, enabled);
            }
            if (control.Controls.Count > 0)
            {
                foreach (Control ctr in control.Controls)
                {
                    adxAddinUtils.EnableControl(ctr, enabled);
                }
            }
        }

        public static void SwitchShortCutsStatus(ADXAddinModule AAddinModule)
        {
            bool boEnableShortcuts = true;
            
            // Reads HKCU under the module's registry key plus Controls, opened read-only.
            string strRegistryKeyPath = AAddinModule.RegistryKey + "\\Controls";
            RegistryKey currentUserKey = Registry.CurrentUser;
            using (RegistryKey controlsKey = currentUserKey.OpenSubKey(strRegistryKeyPath, false))
            {
                if (controlsKey != null)
                {
                    // Shortcuts stay enabled when the key or the EnableShortCuts value is missing.
                    object value = controlsKey.GetValue("EnableShortCuts", boEnableShortcuts);
                    int intValue;
                    // A numeric string becomes true when it is non-zero, so "0" is false and "1"
                    // is true. Other values, such as a DWORD or "True", go through
                    // Convert.ToBoolean, which throws on text like "yes".
                    boEnableShortcuts = (value is string && int.TryParse((string)value, out intValue)) ? intValue != 0 : Convert.ToBoolean(value, CultureInfo.InvariantCulture);
                }
            }
            
            AAddinModule.HandleShortcuts = boEnableShortcuts;
        }

        public static System.Windows.Forms.Form FindOpenAddinForm(Predicate<Form> match)
        {
            Form frm = null;
            // Returns the first form in Application.OpenForms order that the predicate accepts, or
            // null; the predicate is applied to any open form.
            foreach (object form in Application.OpenForms)
            {
                frm = (Form)form;

                if (match(frm))
                {
                    return frm;
                }
            }

            return null;
        }
    }
}
