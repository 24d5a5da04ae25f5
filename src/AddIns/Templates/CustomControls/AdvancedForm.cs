/*
 * Serves as a base form that keeps its size and position per user in the registry and follows
 * per-monitor DPI changes. Entries are named after the concrete form's full type name under
 * RegistryKeyPath, so each subclass has its own. OnLoad restores them and then sets initialized;
 * only after that do moves and resizes write back, so layout done while loading is never saved.
 * Sizes are stored converted back to 96-DPI units, while positions are stored as raw pixels.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.ComponentModel;

namespace ObroVik.AddIns.Templates.CustomControls {
    public class AdvancedForm : Form {
        public string RegistryKeyPath {
            get { return defaultRegistry; }
            set { defaultRegistry = value; }
        }
        /// <summary>
        /// This key lives under HKEY_CURRENT_USER. RegistryKeyPath is read on each access, so
        /// setting it before the form loads redirects both reads and writes.
        /// </summary>
        private string defaultRegistry = @"Software\Add-in Express\Form Settings";
        /// <summary>
        /// Uses the runtime type's full name, so a subclass Ns.MyForm uses values named
        /// Ns.MyForm.width, Ns.MyForm.x and so on.
        /// </summary>
        private string formSettingsName {
            get { return GetType().FullName; }
        }
        private string settingWidthKey {
            get { return (formSettingsName + ".width"); }
        }
        private string settingHeightKey {
            get { return (formSettingsName + ".height"); }
        }
        private string settingXKey {
            get { return (formSettingsName + ".x"); }
        }
        private string settingYKey {
            get { return (formSettingsName + ".y"); }
        }

        /// <summary>
        /// Opens the key for writing and creates it on first use. Only int, string and string[]
        /// values are written; any other type is skipped without error.
        /// </summary>
        private void setRegistryValue(string keyName, object val) {
            RegistryKey key = null;
            try {
                key = Registry.CurrentUser.OpenSubKey(RegistryKeyPath, true);
                if (key == null) {
                    key = Registry.CurrentUser.CreateSubKey(RegistryKeyPath);
                }
                if (val is int) {
                    key.SetValue(keyName, val, RegistryValueKind.DWord);
                } else if (val is string) {
                    key.SetValue(keyName, val, RegistryValueKind.String);
                } else if (val is string[]) {
                    key.SetValue(keyName, val, RegistryValueKind.MultiString);
                }
            } finally {
                if (key != null) key.Close();
                key = null;
            }
        }
        /// <summary>
        /// Returns defaultVal when the key or the value is missing. restoreSettings casts the
        /// result to int, so it relies on the DWORD values that setRegistryValue writes for ints.
        /// </summary>
        private object getRegistryValue(string keyName, object defaultVal) {
            RegistryKey key = null;
            try {
                key = Registry.CurrentUser.OpenSubKey(RegistryKeyPath, true);
                if (key == null) {
                    return defaultVal;
                }

                object result = key.GetValue(keyName, defaultVal);
                if (result == null) {
                    return defaultVal;
                } else
                    return result;
            } finally {
                if (key != null) key.Close();
                key = null;
            }
        }

        private const int WM_DPICHANGED = 0x02E0;
        /// <summary>
        /// Both fields start from the system DPI and are replaced only by OnDPIChanged.
        /// </summary>
        private int dpi = Convert.ToInt32(ObroVik.AddIns.Common.DPIUtils.DPI);
        private float dpiFactor = ObroVik.AddIns.Common.DPIUtils.DPI / 96f;

        /// <summary>
        /// The DPI of the monitor the form is on: the system DPI until Windows reports another one.
        /// </summary>
        public int DPI {
            get { return dpi; }
        }
        /// <summary>
        /// DPI relative to 96, for example 1.5 at 144 DPI.
        /// </summary>
        public float DPIFactor {
            get { return dpiFactor; }
        }

        /// <summary>
        /// Runs when the form has moved to a monitor with another DPI. Overrides call the base
        /// first, so DPI and DPIFactor already hold the new values.
        /// </summary>
        protected virtual void OnDPIChanged(int dpi, float dpiFactor) {
            this.dpi = dpi;
            this.dpiFactor = dpiFactor;
        }
        /// <summary>
        /// Forwards to shared extension code and leaves DPI and DPIFactor unchanged.
        /// </summary>
        public void ResetDPI(int dpi, float dpiFactor, bool recursive) {
            ObroVik.AddIns.ObdelixControls.ControlDPIExtensions.ResetDPI(this, dpi, dpiFactor, recursive);
        }
        public void RelocateDPIManually(bool changeLocationAndSize) {
            ObroVik.AddIns.Common.DPIUtils.RelocateDPIManually(this, changeLocationAndSize);
        }
        protected override void WndProc(ref Message m) {
            base.WndProc(ref m);
            if (m.Msg == WM_DPICHANGED) {
                // The low word of wParam holds the new horizontal DPI.
                int newDpi = (int)(m.WParam.ToInt64() & 0xFFFF);
                // A wParam of 0x00900090, for example, passes 144 and 1.5; the high word is not
                // used.
                OnDPIChanged(newDpi, newDpi / 96f);
            }
        }

        /// <summary>
        /// Shows the form modally with per-monitor DPI awareness, so it gets OnDPIChanged on a
        /// monitor with another scale. Without an owner the active window owns it.
        /// </summary>
        public DialogResult ShowDialogEx() {
            return ShowDialogEx(null);
        }
        public DialogResult ShowDialogEx(IWin32Window owner) {
            // The lambda defers the choice of ShowDialog overload until the helper runs it.
            return ObroVik.NativeMethods.DialogExtensions.ShowPerMonitorAware(() => owner != null ? ShowDialog(owner) : ShowDialog());
        }

        /// <summary>
        /// Stays false until restoreSettings ends, even if it throws. Size and Location changes
        /// made while restoring therefore don't write half-restored values.
        /// </summary>
        private bool initialized = false;
        public AdvancedForm() {
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            restoreSettings();
        }
        protected override void OnLocationChanged(EventArgs e) {
            base.OnLocationChanged(e);
            saveSettings();
        }
        protected override void OnSizeChanged(EventArgs e) {
            base.OnSizeChanged(e);
            saveSettings();
        }

        private void saveSettings() {
            if (!initialized)
                return;
            // Size is converted back to 96-DPI units before saving, while location is saved in
            // current pixels.
            setRegistryValue(settingWidthKey, ObroVik.AddIns.Common.DPIUtils.GetReverseSizeFromDpiInt(Width));
            setRegistryValue(settingHeightKey, ObroVik.AddIns.Common.DPIUtils.GetReverseSizeFromDpiInt(Height));
            setRegistryValue(settingXKey, Location.X);
            setRegistryValue(settingYKey, Location.Y);                                                
        }
        private void restoreSettings() {
            try {
                // In the designer nothing is restored, but the finally block still sets
                // initialized.
                if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
                    return;

                // init
                int width = (int)getRegistryValue(settingWidthKey, -1);
                int height = (int)getRegistryValue(settingHeightKey, -1);
                int x = (int)getRegistryValue(settingXKey, -1);
                int y = (int)getRegistryValue(settingYKey, -1);

                if (width == -1) { width = ObroVik.AddIns.Common.DPIUtils.GetReverseSizeFromDpiInt(Width); }
                if (height == -1) { height = ObroVik.AddIns.Common.DPIUtils.GetReverseSizeFromDpiInt(Height); }
                Screen screen = Screen.FromPoint(new System.Drawing.Point(x, y));
                // A point containing -1 is not a real saved position, so the screen under the
                // cursor is used instead.
                if (x == -1 || y == -1) {
                    screen = Screen.FromPoint(Cursor.Position);
                }

                // Centers the form in the working area. With area X 0, area width 1920 and width
                // 800, x becomes 560.
                if (x == -1) { x = Convert.ToInt32(screen.WorkingArea.X + (screen.WorkingArea.Width - width) / 2); }
                if (y == -1) { y = Convert.ToInt32(screen.WorkingArea.Y + (screen.WorkingArea.Height - height) / 2); }


                StartPosition = FormStartPosition.Manual;
                Size = new System.Drawing.Size(ObroVik.AddIns.Common.DPIUtils.GetSizeFromDpiInt(width), ObroVik.AddIns.Common.DPIUtils.GetSizeFromDpiInt(height));
                Location = new System.Drawing.Point(x, y);

                // correct if offscreen
                if (!screen.WorkingArea.Contains(Location)) {
                    x = Convert.ToInt32(screen.WorkingArea.X + (screen.WorkingArea.Width - width) / 2);
                    y = Convert.ToInt32(screen.WorkingArea.Y + (screen.WorkingArea.Height - height) / 2);
                }
                // Location is set again only if recentering changed it, which avoids an extra
                // LocationChanged.
                if (x != Location.X || y != Location.Y) {
                    Location = new System.Drawing.Point(x, y);
                }
            } finally {
                initialized = true;
            }
        }
    }
}
