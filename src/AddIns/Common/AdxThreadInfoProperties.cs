/*
 * Describes one add-in product: Init fills its strings from resource managers and the assembly
 * version, and equality rests only on InterfaceType, which is how AdxThreadInfoCache finds a
 * product's entry. Most fields prefer the collection's resources when a collection resource
 * manager is given, and otherwise fall back to the add-in's resources or to an empty string.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.Drawing;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.Common
{
    public class AdxThreadInfoProperties
    {
        public string ProductCollectionName = "";
        public string ProductCollectionNameShort = "";
        public string ProductAboutCaption = "";
        public string ProductName = "";
        public string ProductNameShort = "";
        public string ProductVersion = "";
        public string ProductKeyPrefix = "";
        public string ProductCollection_StateSuffixName = "";
        public string ProductHomePage = "";
        public string ProductBuyPage = "";
        public string HelpFilename = "";
        
        public string ProductProtKey = "";
        public System.Type InterfaceType;
        public ObroVik.AddIns.Templates.INetworkUpdate NetworkUpdateObject;
        public Icon ProductIcon;
        public AdxThreadInfoProperties()
        {
        }

        /// <summary>
        /// Throws ArgumentException when rm is null; a missing key shows a message box naming the
        /// resource base name and the key, then returns null, so the field it fills ends up null
        /// rather than empty.
        /// </summary>
        public string GetResource(string name, ResourceManager rm)
        {
            if (rm == null)
                throw new System.ArgumentException("GetResource rm is null");
            string res = rm.GetString(name);
            if (res == null)
            {
                System.Windows.Forms.MessageBox.Show(String.Format("{0} has not {1}",rm.BaseName, name));
            }
            return res;
        }


        /// <summary>
        /// addinRm is read for ProductName and ProductNameShort in every case, so it must not be
        /// null; with collectionRm null, ProductAboutCaption takes the add-in's ProductNameShort
        /// and the three collection fields become empty strings.
        /// </summary>
        public void Init(System.Type type, System.Resources.ResourceManager addinRm, System.Resources.ResourceManager collectionRm, System.Reflection.Assembly assembly)
        {
            InterfaceType = type;

            string productver = assembly.GetName().Version.ToString();

            ProductVersion = productver;

            ProductName = GetResource("ProductName", addinRm);
            ProductNameShort = GetResource("ProductNameShort", addinRm);
            ProductAboutCaption = collectionRm != null ? GetResource("ProductAboutCaption", collectionRm) : GetResource("ProductNameShort", addinRm);
            ProductCollection_StateSuffixName = collectionRm != null ? GetResource("ProductCollection_StateSuffixName", collectionRm) : String.Empty;
            ProductCollectionName = collectionRm != null ? GetResource("ProductName", collectionRm) : String.Empty;
            // The short collection name is read from the collection's ProductAboutCaption key, the
            // same key used for ProductAboutCaption above.
            ProductCollectionNameShort = collectionRm != null ? GetResource("ProductAboutCaption", collectionRm) : String.Empty;
            ProductKeyPrefix = collectionRm != null ? GetResource("ProductKeyPrefix", collectionRm) : GetResource("ProductKeyPrefix", addinRm);
            ProductHomePage = collectionRm != null ? GetResource("ProductHomePage", collectionRm) : GetResource("ProductHomePage", addinRm);
            ProductBuyPage = collectionRm != null ? GetResource("ProductBuyPage", collectionRm) : GetResource("ProductBuyPage", addinRm);
            HelpFilename = collectionRm != null ? adxHtmlHelp.TryAddParams(GetResource("ProductHelpLink", collectionRm), String.Empty) : adxHtmlHelp.TryAddParams(GetResource("ProductHelpLink", addinRm), String.Empty);
            ProductProtKey = collectionRm != null ? GetResource("ProductProtKey", collectionRm) : GetResource("ProductProtKey", addinRm);
        }

        public override bool Equals(object obj)
        {
            if (!(obj is AdxThreadInfoProperties))
                return false;
            // Throws NullReferenceException when this instance's InterfaceType is still null, as
            // before Init runs; no other field is compared, so two products with the same
            // interface type are equal.
            if (!InterfaceType.Equals((obj as AdxThreadInfoProperties).InterfaceType))
                return false;
            return true;
        }


        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

}
