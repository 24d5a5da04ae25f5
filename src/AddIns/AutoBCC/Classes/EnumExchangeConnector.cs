/*
 * Defines three enums used to describe rules. RuleStateValues is a bit set, so one value can
 * record several conditions at once. RuleConditionType and RuleField are plain numbered lists
 * whose explicit values fix each member's number, so stored or compared numbers keep their meaning
 * if members are reordered.
 */
using System;

namespace ObroVik.AddIns.AutoBCC.Classes
{
    /// <summary>
    /// Each member is a distinct bit, so members combine with | and are tested with &amp;; for
    /// example rsSubject | rsTO is 0x14, and rsZero means that no bit is set.
    /// </summary>
    [Flags]
    [System.Runtime.InteropServices.ComVisible(false)]
    internal enum RuleStateValues
    {
        rsZero = 0,
        rsAll = 0x00001,
        rsAccount = 0x00002,
        rsSubject = 0x00004,
        rsAttachment = 0x00008,
        rsTO = 0x00010,
        rsCC = 0x00020,
        rsFolder_NOT_USED = 0x00040,
        rsExceptAccount = 0x00080,
        rsExceptSubject = 0x00100,
        rsExceptAttachment = 0x00200,
        rsExceptTO = 0x00400,
        rsExceptCC = 0x00800,
        rsFrom = 0x01000,
        rsExceptFrom = 0x02000,
        rsAllExceptMatched = 0x04000
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public enum RuleConditionType
    {
        IfSubject = 0,
        IfAttachmentName = 1,
        IfAccount = 2,
        IfTo = 3,
        IfCc = 4,
        IfFrom = 5,
        ExceptSubject = 6,
        ExceptAttachmentName = 7,
        ExceptAccount = 8,
        ExceptTo = 9,
        ExceptCc = 10,
        ExceptFrom= 11,
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    internal enum RuleField 
    {
        rfAddressCC = 0,
        rfAddressBCC = 1,
        rfIFAccount = 2,
        rfIFSubject = 3,
        rfIFAttachment = 4,
        rfIFTo = 5,
        rfIFCc = 6,
        rfExceptAccount = 7,
        rfExceptSubject = 8,
        rfExceptAttachment = 9,
        rfExceptTo = 0xA,
        rfExceptCc = 0xB,
        rfIfFrom = 12,
        rfExceptFrom = 13
    }
}
