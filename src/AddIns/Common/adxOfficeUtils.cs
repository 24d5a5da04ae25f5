/*
 * Decides whether the host Office application's major version is one this add-in supports, and
 * builds localized "version not supported" messages. The three-argument check combines the version
 * test with a notice to the user and opening a download page.
 */
using System.Diagnostics;
using System.Windows.Forms;
using ObroVik.MSO;

namespace ObroVik.AddIns.Common {
    public static class adxOfficeUtils
    {
        private const int OFFICE_2000 = 9;
        private const int OFFICE_2002 = 10;
        private const int OFFICE_2003 = 11;
        private const int OFFICE_2007 = 12;
        private const int OFFICE_2010 = 14;
        private const int OFFICE_2013 = 15;
        private const int OFFICE_2016 = 16;
        /// <summary>
        /// Checks compare with &lt;=, so every lower major version passes, including ones below 9.
        /// For example, 16 passes and 17 fails.
        /// </summary>
        private const int OFFICE_LATEST_SUPPORTED_VERSION = OFFICE_2016;

        private const string urlIxnenexAddInDownload = "http://www.ixnenex.example/downloads/";
        private const string urlIxnenexAddInDownloadDisplayText = "www.ixnenex.example";
        public static string GetNotSupportedVersionMessage(string productNameShort, string productVersion)
        {
            string message = string.Format(AddIns.Templates.Localization.messages.NotSupportVersionFormat, productNameShort, productVersion);
            return message;
        }

        public static string GetNotSupportedVersionCollectionMessage(string collectionName, string collectionVersion)
        {
            // This uses the same template as the product message, with the collection name and
            // version in the same two slots.
            string message = string.Format(AddIns.Templates.Localization.messages.NotSupportVersionFormat, collectionName, collectionVersion);
            return message;
        }

        public static bool CheckSupportedOfficeVersion(ADXAddinModule addinModule)
        {
            return addinModule.HostMajorVersion <= OFFICE_LATEST_SUPPORTED_VERSION;
        }

        public static bool CheckSupportedOfficeVersion(int hostMajorVersion)
        {
            return hostMajorVersion <= OFFICE_LATEST_SUPPORTED_VERSION;
        }

        public static bool CheckSupportedOfficeVersion(ADXAddinModule addinModule, string productNameShort, string message)
        {
            bool supportedVersion = CheckSupportedOfficeVersion(addinModule);
            // An unsupported host with a null or empty message returns false silently, without a
            // notice or a download page.
            if (!supportedVersion && !string.IsNullOrEmpty(message))
            {
                Messages.ShowInformation(message, productNameShort);
                // This runs only after the user dismisses the notice.
                Process.Start(urlIxnenexAddInDownload);
            }
            return supportedVersion;
        }
    }
}
