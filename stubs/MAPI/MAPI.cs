// Stand-in for Extended MAPI (mapi32): the functions, interfaces and property value layout the
// add-in calls. No MAPI subsystem exists here, so every call reports failure.
using System;
using System.Runtime.InteropServices;

namespace MAPI
{
    /// <summary>
    /// Initialization, logon and property reads here fail at once with zero out-pointers, where
    /// real Extended MAPI on a configured profile would succeed; MAPIFreeBuffer returns S_OK
    /// without freeing anything.
    /// </summary>
    public static class MAPI
    {
        public const int S_OK = 0;
        public const int MAPI_E_NOT_INITIALIZED = unchecked((int)0x80040605);
        public const int MAPI_E_LOGON_FAILED = unchecked((int)0x80040111);
        public const uint PR_ENTRYID = CONSTANTS.PR_ENTRYID;

        public static class CONSTANTS
        {
            public const uint PR_ENTRYID = 0x0FFF0102;
            public const uint PR_RECIPIENT_TYPE = 0x0C150003;
            public const uint PR_DISPLAY_NAME_A = 0x3001001E;
            public const uint PR_DISPLAY_NAME_W = 0x3001001F;
            public const uint PR_ADDRTYPE_A = 0x3002001E;
            public const uint PR_ADDRTYPE_W = 0x3002001F;
            public const uint PR_EMAIL_ADDRESS_A = 0x3003001E;
            public const uint PR_EMAIL_ADDRESS_W = 0x3003001F;
            public const uint PR_DISPLAY_TYPE = 0x39000003;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct SPropValue
        {
            public uint ulPropTag;
            public uint dwAlignPad;
            public long Value;
        }

        public interface IAddrBook
        {
            int OpenEntry(uint cbEntryID, IntPtr lpEntryID, IntPtr lpInterface, uint ulFlags, out uint lpulObjType, out IntPtr lppUnk);
            int ResolveName(uint ulUIParam, uint ulFlags, string lpszNewEntryTitle, IntPtr lpAdrList);
            int Address(out uint lpulUIParam, IntPtr lpAdrParms, out IntPtr lppAdrList);
        }

        public interface IMAPISession
        {
            int OpenAddressBook(uint ulUIParam, IntPtr lpInterface, uint ulFlags, out IntPtr lppAdrBook);
        }

        public static int MAPIInitialize(IntPtr lpMapiInit)
        {
            return MAPI_E_NOT_INITIALIZED;
        }

        public static int MAPILogonEx(uint ulUIParam, string lpszProfileName, string lpszPassword, uint flFlags, out IntPtr lppSession)
        {
            lppSession = IntPtr.Zero;
            return MAPI_E_LOGON_FAILED;
        }

        public static int HrGetOneProp(IntPtr pmp, uint ulPropTag, out IntPtr ppprop)
        {
            ppprop = IntPtr.Zero;
            return MAPI_E_NOT_INITIALIZED;
        }

        public static int MAPIFreeBuffer(IntPtr pv)
        {
            return S_OK;
        }
    }
}
