/*
 * Shared helpers for COM interop, assembly information, skin selection and string comparison. Each
 * member is a stateless static method or a constant.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.IO;

namespace ObroVik.Addins.Common
{
    public static class adxUtils
    {
        /// <summary>
        /// Pointers are 8 bytes only in a 64-bit process.
        /// </summary>
        public static bool Is64BitProcess => IntPtr.Size == 8;

        /// <summary>
        /// Returns the remaining runtime-callable-wrapper reference count from
        /// Marshal.ReleaseComObject, or 0 when o is null.
        /// </summary>
        public static int ReleaseComObject(object o)
        {
            if (o != null)
                return System.Runtime.InteropServices.Marshal.ReleaseComObject(o);

            return 0;
        }

        public static string GetAppVersion()
        {
            Assembly ass = Assembly.GetExecutingAssembly();
            Version ver = ass.GetName().Version;
            string sVersion = string.Format("{0}.{1}.{2}.{3}", ver.Major, ver.Minor, ver.Build, ver.Revision);
            return sVersion;
        }

        /// <summary>
        /// Returns the folder of the assembly file. It starts from the assembly's file: URI
        /// CodeBase rather than Location.
        /// </summary>
        public static string GetAppDirectory()
        {
            string sAppDirectory = string.Empty;
            Assembly ass = Assembly.GetExecutingAssembly();
            UriBuilder uriBuilder = new UriBuilder(ass.CodeBase);
            // UriBuilder.Path is still URI-escaped, so characters such as a space written as %20
            // must be unescaped before they can form a file system path.
            string unescapedCodeBase = Uri.UnescapeDataString(uriBuilder.Path);
            sAppDirectory = Path.GetDirectoryName(unescapedCodeBase);
            return sAppDirectory;
        }

        /// <summary>
        /// Returns the running object registered under progID, or null when none is registered; any
        /// other COM failure is passed on to the caller.
        /// </summary>
        public static object GetActiveOleObject(string progID)
        {
            object activeObject = null;
            try
            {
                activeObject = Marshal.GetActiveObject(progID);
            }
            catch (COMException ex)
            {
                //no running instance of app
                if (unchecked((int)0x800401E3) == ex.ErrorCode)
                {
                    activeObject = null;
                }
                else
                {
                    throw;
                }
            }
            return activeObject;
        }
    }

    public static class adxSkinUtils
    {
        /// <summary>
        /// Black maps to the black skin, Silver maps to gray, and every other scheme falls to the
        /// default branch and gets blue.
        /// </summary>
        public static string GetSkinName(ObroVik.MSO.OfficeColorScheme theme)
        {
            string sSkin = adxSkinUtils.SkinNames.Default;
            switch (theme)
            {
                case ObroVik.MSO.OfficeColorScheme.ADXColorScheme_Black:
                    sSkin = adxSkinUtils.SkinNames.Black;
                    break;
                case ObroVik.MSO.OfficeColorScheme.ADXColorScheme_Silver:
                    sSkin = adxSkinUtils.SkinNames.Gray;
                    break;
                default:
                    sSkin = adxSkinUtils.SkinNames.Blue;
                    break;
            }
            return sSkin;
        }

        public static class SkinNames
        {
            public const string Black = "Ixnenex_Black1";
            public const string Gray = "Ixnenex_Gray1";
            public const string Blue = "Ixnenex_Blue1";
            public const string Default = "Ixnenex_Blue1";
        }
    }

    public static class StrUtils
    {
        /// <summary>
        /// Treats null and empty as the same value, so Equals(null, "") is true, while any two
        /// non-empty strings are compared normally.
        /// </summary>
        public static bool Equals(string a, string b)
        {
            return string.Equals(a, b) || (string.IsNullOrEmpty(a) && string.IsNullOrEmpty(b));
        }

        public static bool Equals(string a, string b, StringComparison comparisonType)
        {
            return string.Equals(a, b, comparisonType) || (string.IsNullOrEmpty(a) && string.IsNullOrEmpty(b));
        }
    }
}
