/*
 * Bundles an add-in product's names, support and web page addresses, version, help text and update
 * object into one value. The two constructors differ only in the extra object argument and in
 * IsFree: passing the object marks the product as not free, while omitting it leaves Obj null and
 * marks it free.
 */
using System;

namespace ObroVik.AddIns.Templates {

    public struct RegistratorInfo {
        public string ProductName;
        public string SupportMailAddress;
        public string ProductHomePage;
        public string ProductBuyPage;
        public string ProductVersion;
        public string ProductHelpString;
        public Object Obj;
        /// <summary>
        /// Not taken as a constructor argument. It is derived from which constructor was used.
        /// </summary>
        public bool IsFree;
        public INetworkUpdate NetworkUpdateObj;
        public bool IsOutlookCollection;
        /// <summary>
        /// Both constructors set this to an empty string, so it holds a name only when assigned
        /// afterwards.
        /// </summary>
        public string ProductNameShort;

        /// <summary>
        /// The paid-product form: AInfo is stored in Obj and IsFree is false.
        /// </summary>
        public RegistratorInfo(string productName, string supportMailAddress, string productHomePage, string productBuyPage,string productVersion, string productHelpString, Object AInfo, INetworkUpdate networkUpdateObj, bool isOutlookCollection) {
            this.Obj = AInfo;
            this.ProductName = productName;
            this.SupportMailAddress = supportMailAddress;
            this.ProductHomePage = productHomePage;
            this.ProductBuyPage = productBuyPage;
            this.ProductVersion = productVersion;
            this.ProductHelpString = productHelpString;
            this.IsFree = false;
            this.NetworkUpdateObj = networkUpdateObj;
            this.IsOutlookCollection = isOutlookCollection;
            this.ProductNameShort = string.Empty;
        }

        /// <summary>
        /// The free-product form: Obj is null and IsFree is true.
        /// </summary>
        public RegistratorInfo(string productName, string supportMailAddress, string productHomePage, string productBuyPage, string productVersion, string productHelpString, INetworkUpdate networkUpdateObj, bool isOutlookCollection) {
            this.Obj = null;
            this.ProductName = productName;
            this.SupportMailAddress = supportMailAddress;
            this.ProductHomePage = productHomePage;
            this.ProductBuyPage = productBuyPage;
            this.ProductVersion = productVersion;
            this.ProductHelpString = productHelpString;
            this.IsFree = true;
            this.NetworkUpdateObj = networkUpdateObj;
            this.IsOutlookCollection = isOutlookCollection;
            this.ProductNameShort = string.Empty;
        }
    }
}
