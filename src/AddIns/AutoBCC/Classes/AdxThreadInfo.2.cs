/*
 * Wraps a COM object created at construction, whose properties report activation, registration and
 * trial days, and passes it to the about and trial dialogs through a RegistratorInfo. Both dialogs
 * hook their support button to a handler that sets a shared flag. If that flag is set once the
 * modal dialog closes, the caller gets Ignore instead of the dialog's own result. The support
 * button's mailto link is built from the add-in version and the Outlook, locale and OS details.
 * Dispose calls Method3 and then releases the COM reference.
 */
using IxnenexSP;
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Globalization;

using AdxAutoBCCLoader;

using ObroVik.Addins.Common;
using ObroVik.Addins.Common.Windows;

namespace ObroVik.Addins.AutoBCC.Classes
{
    using ObroVik.AddIns.Templates;
    using DevExpress.XtraBars;

    internal class AdxThreadInfo : IDisposable
    {
        /// <summary>
        /// Null when creation failed. The bool properties then give false and TrialDays gives 0,
        /// but AppObject, InfRec and DataPtr do no null check, so they need a created object.
        /// </summary>
        private AutoBCCThreadClass appObject = null;
        /// <summary>
        /// Cleared before each dialog is shown and set by either support handler. It is read after
        /// ShowDialog returns to turn the result into Ignore.
        /// </summary>
        private bool supportButtonClicked = false;
        internal AutoBCCThreadClass AppObject { get { return appObject; } }
        /// <summary>
        /// Reads Property5 by a late-bound reflection call on the runtime type; the cast requires
        /// the value to be a string or null.
        /// </summary>
        internal string InfRec { get { return (string)appObject.GetType().InvokeMember("Property5", BindingFlags.GetProperty, null, appObject, null); } }
        internal string DataPtr { get { return (string)appObject.GetType().InvokeMember("Property6", BindingFlags.GetProperty, null, appObject, null); } }
        internal bool ActivatedVersion { get { return (appObject != null) && appObject.Property4; } }
        internal bool RegisteredVersion { get { return (appObject != null) && appObject.Property3; } }
        internal int TrialDays { get { return (appObject != null) ? appObject.Property7 : 0; } }

        /// <summary>
        /// A failed creation is caught: an error box is shown and appObject stays null, so Method1
        /// runs only on a created object.
        /// </summary>
        internal AdxThreadInfo()
        {
            try
            {
                appObject = new AutoBCCThreadClass();
            }
            catch
            {
                MessageBox.Show(Consts.msgAdxThreadError, "Auto BCC/CC for Microsoft Outlook", MessageBoxButtons.OK, MessageBoxIcon.Error);
                appObject = null;
            }
            if (appObject != null)
                appObject.Method1("Vendor Example\\Auto BCC for Outlook", "KBCC3");
        }

        /// <summary>
        /// Explicit interface implementation, so callers must cast to IDisposable or use a using
        /// block. Method3 is called before ReleaseComObject because the object may no longer be
        /// usable once its reference is released.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (appObject != null)
            {
                appObject.Method3();
                Marshal.ReleaseComObject(appObject);
            }
        }

        /// <summary>
        /// Builds a mailto URI whose subject and body are each escaped with Uri.EscapeUriString, so
        /// spaces become %20 and the body's newlines become %0A.
        /// </summary>
        internal string GenerateSupportMail(ADXOutlookVersionInfo adxOutlookVersionInfo)
        {
            string mailProcessorString = string.Empty;

            Assembly assembly = Assembly.GetExecutingAssembly();
            string assemblyVersion = assembly.GetName().Version.ToString();
            // Read once so the subject and the body carry the same Consts.RegSuffixes entry, which
            // is chosen by the activation flag.
            bool isActivated = ActivatedVersion;

            // The "MUI Pack " marker is added only when Outlook's install language ID differs from
            // its UI language ID. The last field is the English name of the Windows user default
            // locale.
            mailProcessorString = string.Format("mailto:{0}?subject={1}&body={2}", "support@vendor.example",
                 Uri.EscapeUriString(string.Format("{0} version {1}/{2}",
                        "Auto BCC/CC for Microsoft Outlook", assemblyVersion + Consts.RegSuffixes[isActivated], adxOutlookVersionInfo.ProductVersion)),
                 Uri.EscapeUriString(string.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}",
                       "Auto BCC/CC for Microsoft Outlook", assemblyVersion + Consts.RegSuffixes[isActivated],
                       adxOutlookVersionInfo.ProductName, adxOutlookVersionInfo.Is64bit ? " 64-bit" : string.Empty, adxOutlookVersionInfo.ProductVersion, adxOutlookVersionInfo.ProductServicePack,
                       adxOutlookVersionInfo.currentModule.OutlookApp.LanguageSettings.LanguageID[Office.MsoAppLanguageID.msoLanguageIDInstall] != adxOutlookVersionInfo.currentModule.OutlookApp.LanguageSettings.LanguageID[Office.MsoAppLanguageID.msoLanguageIDUI] ? "MUI Pack " : string.Empty, adxOutlookVersionInfo.OutlookCulture.EnglishName,
                       Environment.OSVersion.VersionString, new CultureInfo(adxWindows.GetUserDefaultLCID()).EnglishName
                        )));

            return mailProcessorString;
        }

        /// <summary>
        /// Only records the click; closing the about dialog is left to the form itself.
        /// </summary>
        private void AboutDialogButtonSupport_ItemClick(object sender, ItemClickEventArgs e)
        {
            supportButtonClicked = true;
        }

        /// <summary>
        /// Also sets the active form's DialogResult to Ignore, which closes a form shown with
        /// ShowDialog. This relies on Form.ActiveForm being the trial dialog when the button is
        /// clicked.
        /// </summary>
        private void TrialDialogButtonSupport_ItemClick(object sender, ItemClickEventArgs e)
        {
            supportButtonClicked = true;
            Form.ActiveForm.DialogResult = DialogResult.Ignore;
        }

        /// <summary>
        /// Passes a null control, which makes the other overload use the aboutForm constructor
        /// without a placement control.
        /// </summary>
        internal DialogResult ShowAboutForm(bool firstStartCollection, ADXOutlookVersionInfo adxOutlookVersionInfo)
        {
            return ShowAboutForm(firstStartCollection, adxOutlookVersionInfo, null);
        }

        internal DialogResult ShowAboutForm(bool firstStartCollection, ADXOutlookVersionInfo adxOutlookVersionInfo, Control centerInControl)
        {
            // On the collection's first start the dialog is given "1.0.0" in place of the version
            // from adxUtils.GetAppVersion().
            RegistratorInfo regInfo = new RegistratorInfo(Consts.ProductNameWithCollectionName,
                GenerateSupportMail(adxOutlookVersionInfo),
                "http://www.vendor.example/outlook-blind-carbon-copy-bcc-email-addins/index.php?r1=visitsite&r2=bcc&r3=about",
                "http://www.vendor.example/purchase/index.php?r1=purchase&r2=bcc&r3=about",
                firstStartCollection ? "1.0.0" : adxUtils.GetAppVersion(), Consts.ProductHelpFilePath, appObject);

            aboutForm AboutDialog = null;
            if (centerInControl == null)
            {
                AboutDialog = new aboutForm(regInfo);
            }
            else
            {
                AboutDialog = new aboutForm(regInfo, centerInControl);
            }
            // Must be cleared before ShowDialog, so that a click left over from an earlier dialog
            // cannot turn this result into Ignore.
            supportButtonClicked = false;
            AboutDialog.btnSupport.ItemClick += new ItemClickEventHandler(AboutDialogButtonSupport_ItemClick);
            DialogResult result = AboutDialog.ShowDialog();
            AboutDialog = null;
            // A support click overrides whatever result the dialog closed with.
            if (supportButtonClicked)
            {
                return DialogResult.Ignore;
            }
            return result;

        }

        internal DialogResult ShowTrialForm(ADXOutlookVersionInfo adxOutlookVersionInfo)
        {
            // Uses the same links and help path as the about form, but passes a fixed GUID string
            // where the about form passes a version.
            RegistratorInfo regInfo = new RegistratorInfo(Consts.ProductNameWithCollectionName,
                GenerateSupportMail(adxOutlookVersionInfo),
                "http://www.vendor.example/outlook-blind-carbon-copy-bcc-email-addins/index.php?r1=visitsite&r2=bcc&r3=about",
                "http://www.vendor.example/purchase/index.php?r1=purchase&r2=bcc&r3=about",
                "{77C8CE3E-FB24-4BCA-8645-82965EE1CB51}", Consts.ProductHelpFilePath, appObject);

            trialForm TrialDialog = new trialForm(regInfo);
            supportButtonClicked = false;
            // Unlike the about form's handler, this one closes the dialog itself with Ignore.
            TrialDialog.ButtonSupport.ItemClick += new ItemClickEventHandler(TrialDialogButtonSupport_ItemClick);
            DialogResult result = TrialDialog.ShowDialog();
            TrialDialog = null;
            if (supportButtonClicked)
            {
                return DialogResult.Ignore;
            }
            return result;
        }

    }

}
