/*
 * Wraps a COM object of type AutoBCCThreadClass that is created in the constructor, set up once
 * with Method1, and freed through Method3 and ReleaseComObject on Dispose. The properties read
 * values from that object, and the three typed ones fall back to false or 0 when creation failed
 * and the object is null. GenerateSupportMail builds a mailto link from the assembly version, the
 * activation flag and Outlook details. Both dialog methods pass that link, the COM object and
 * fixed site links in a RegistratorInfo before showing a modal form. A shared supportButtonClicked
 * flag, cleared before each dialog opens and set by the support button handlers, turns the
 * dialog's result into DialogResult.Ignore.
 */
using System;
using AdxAutoBCCLoader;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.AutoBCC;
using ObroVik.AddIns.Common.Windows;
namespace ObroVik.AddIns.AutoBCC.Classes
{
    internal class AdxThreadInfo : IDisposable
    {
        private AutoBCCThreadClass appObject;
        /// <summary>
        /// Shared by both dialogs: it is cleared just before ShowDialog and set only by the support
        /// button handlers, so it reflects clicks made in the dialog currently shown.
        /// </summary>
        private bool supportButtonClicked = false;
        internal AutoBCCThreadClass AppObject
        {
            get
            {
                return appObject;
            }
        }

        internal string InfRec
        {
            get
            {
                // Read by name through late binding with BindingFlags.GetProperty rather than a
                // direct member call; the result is cast to string, so a non-string value throws
                // InvalidCastException.
                return (string)appObject.GetType().InvokeMember("Property5", BindingFlags.GetProperty, 
                    null, appObject, null);
            }
        }

        internal string DataPtr
        {
            get
            {
                return (string)appObject.GetType().InvokeMember("Property6", BindingFlags.GetProperty,
                    null, appObject, null);
            }
        }

        internal bool ActivatedVersion
        {
            get
            {
                // Falls back to false when the constructor could not create the COM object.
                return (appObject != null) ? appObject.Property4 : false;  
            }
        }

        internal bool RegisteredVersion
        {
            get
            {
                return (appObject != null) ? appObject.Property3 : false;
            }
        }
        internal int TrialDays
        {
            get
            {
                return (appObject != null) ? appObject.Property7 : 0;
            }
        }

        internal AdxThreadInfo()
        {
            try
            {
                // A failure here is caught, reported in a message box and leaves appObject null,
                // so callers still get an instance whose flags read false and whose TrialDays
                // reads 0.
                appObject = new AutoBCCThreadClass();
            }
            catch
            {
                MessageBox.Show(Consts.msgAdxThreadError, "Auto BCC/CC for Microsoft Outlook",MessageBoxButtons.OK, MessageBoxIcon.Error);
                appObject = null;
            }
            if (appObject != null)
            {
                // Runs only on a successfully created object, once per instance.
                appObject.Method1(@"Add-in Express\Auto BCC for Outlook", "KBCC4");
            }
        }

        #region IDisposable
        void IDisposable.Dispose()
        {
            if (appObject != null)
            {
                // Method3 is called before the release because the runtime wrapper can't be used
                // after ReleaseComObject.
                appObject.Method3();
                Marshal.ReleaseComObject(appObject);
            }
        }
        #endregion

        internal string GenerateSupportMail(AdxOutlookVersionInfo adxOutlookVersionInfo)
        {
            string mail = String.Empty;
            Assembly server = System.Reflection.Assembly.GetExecutingAssembly();
            string currentVersion = server.GetName().Version.ToString();

            bool activatedVersion = this.ActivatedVersion; 

            mail = String.Format("mailto:{0}?subject={1}&body={2}",
                "support@vendor.example",
                Uri.EscapeUriString(String.Format("{0} version {1}/{2}",
                "Auto BCC/CC for Microsoft Outlook",
                 currentVersion + Consts.RegSuffixes[activatedVersion],
                 adxOutlookVersionInfo.ProductVersion)
                ),
                Uri.EscapeUriString(String.Format("{0} ({1})\n{2}{3} ({4}) {5}, {6}Locale - {7}\n{8}, User locale - {9}",
                    "Auto BCC/CC for Microsoft Outlook", currentVersion + Consts.RegSuffixes[activatedVersion],
                    adxOutlookVersionInfo.ProductName, adxOutlookVersionInfo.Is64bit ? " 64-bit" : String.Empty,
                    adxOutlookVersionInfo.ProductVersion, adxOutlookVersionInfo.ProductServicePack,
                    adxOutlookVersionInfo.currentModule.OutlookApp.LanguageSettings.LanguageID[Office.MsoAppLanguageID.msoLanguageIDInstall] !=
                    adxOutlookVersionInfo.currentModule.OutlookApp.LanguageSettings.LanguageID[Office.MsoAppLanguageID.msoLanguageIDUI] ? "MUI Pack " : String.Empty,
                    adxOutlookVersionInfo.OutlookCulture.EnglishName, Environment.OSVersion.VersionString,
                    new System.Globalization.CultureInfo(WinAPI.GetUserDefaultLCID()).EnglishName)));

            return mail;
        }
        private void AboutDialogButtonSupport_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Only records the click; the about form decides whether it closes, and ShowAboutForm
            // maps its eventual result to Ignore.
            supportButtonClicked = true;
        }
        private void TrialDialogButtonSupport_ItemClick(object sender, ItemClickEventArgs e)
        {
            supportButtonClicked = true;
            // Setting DialogResult on the active modal form closes it, so the trial dialog ends as
            // soon as support is clicked.
            Form.ActiveForm.DialogResult = DialogResult.Ignore;
        }
        internal DialogResult ShowAboutForm(bool firstStartCollection, AdxOutlookVersionInfo adxOutlookVersionInfo)
        {
            // Passing null selects the aboutForm constructor that takes no control to center in.
            return ShowAboutForm(firstStartCollection, adxOutlookVersionInfo, null);
        }
        internal DialogResult ShowAboutForm(bool firstStartCollection, AdxOutlookVersionInfo adxOutlookVersionInfo, Control centerInControl)
        {
            DialogResult result;
            RegistratorInfo regInfo = new RegistratorInfo(
                Consts.ProductNameWithCollectionName,
                GenerateSupportMail(adxOutlookVersionInfo),
                "http://www.vendor.example/outlook-blind-carbon-copy-bcc-email-addins/index.php?r1=visitsite&r2=bcc&r3=about",
                "http://www.vendor.example/purchase/index.php?r1=purchase&r2=bcc&r3=about",
                Consts.ProductVersion.ToString(),
                Consts.ProductHelpFilePath,
                appObject,
                null);

            aboutForm dlgAbout = null;
            if (centerInControl == null)
            {
                dlgAbout = new aboutForm(regInfo);
            }
            else
            {
                dlgAbout = new aboutForm(regInfo, centerInControl);
            }

            supportButtonClicked = false;
            // The flag is reset before the handler is attached and the dialog opens, so only a
            // click in this dialog can leave it set.
            dlgAbout.btnSupport.ItemClick += new
                DevExpress.XtraBars.ItemClickEventHandler(AboutDialogButtonSupport_ItemClick);
            result = dlgAbout.ShowDialog();
            dlgAbout = null;
            // A support click overrides whatever the dialog returned, so callers can recognise it
            // by DialogResult.Ignore.
            if (supportButtonClicked)
                return DialogResult.Ignore;
            else return result;
        }
        internal DialogResult ShowTrialForm(AdxOutlookVersionInfo adxOutlookVersionInfo)
        {
            DialogResult result;
            // Differs from the about dialog's RegistratorInfo only in the fifth argument, which
            // here is Consts.ProductUninstallCode instead of the product version string.
            RegistratorInfo regInfo = new RegistratorInfo(
                Consts.ProductNameWithCollectionName,
                GenerateSupportMail(adxOutlookVersionInfo),
                "http://www.vendor.example/outlook-blind-carbon-copy-bcc-email-addins/index.php?r1=visitsite&r2=bcc&r3=about",
                "http://www.vendor.example/purchase/index.php?r1=purchase&r2=bcc&r3=about",
                Consts.ProductUninstallCode,
                Consts.ProductHelpFilePath,
                appObject,
                null);

            trialForm dlgTrial = new trialForm(regInfo);
            supportButtonClicked = false;
            dlgTrial.ButtonSupport.ItemClick += new ItemClickEventHandler(TrialDialogButtonSupport_ItemClick);
            result = dlgTrial.ShowDialog();
            dlgTrial = null;
            // Same override as the about dialog, although here the handler has already closed the
            // form with Ignore.
            if (supportButtonClicked)
                return DialogResult.Ignore;
            else return result;
        }
    }
}
