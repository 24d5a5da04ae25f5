/*
 * Defines two rule enums: a combinable bit-flag set of conditions and exceptions, and a
 * sequentially numbered list of rule fields.
 */
using System;
using ObroVik.Addins.AutoBCC.Controls;


namespace ObroVik.Addins.AutoBCC.Classes
{
    [Serializable]
    [Flags]
    enum RuleStateValues
    {
        rsZero=0 ,
        rsAll               = 1,
        rsAccount           = 2,
        rsSubject           = 4,
        rsAttachment        = 8,
        rsTO                = 16,
        rsCC                = 32,
        rsFolder_NOT_USED   = 64 ,
        rsExceptAccount     = 128,
        rsExceptSubject     = 256,
        rsExceptAttachment  = 512,
        rsExceptTO          = 1024,
        rsExceptCC          = 2048,
        rsFrom              = 4096 ,
        rsExceptFrom        = 8192
    };

    [Serializable]
    enum RuleField
    {
        rfAddressCC = 0,
        rfAddressBCC = 1,

        rfIFAccount = 2,
        rfIFSubject = 3,
        rfIFAttachment = 4,
        rfIFTo = 5,        
        rfIFCc = 6,

        /// <summary>
        /// For the first five conditions, each Except value is five above its IF counterpart
        /// (rfIFSubject 3, rfExceptSubject 8). The From pair doesn't follow this pattern and sits
        /// at 12 and 13.
        /// </summary>
        rfExceptAccount = 7,
        rfExceptSubject = 8,
        rfExceptAttachment = 9,
        rfExceptTo = 10,        
        rfExceptCc = 11,
        rfIfFrom = 12,
        rfExceptFrom = 13
    }    
}
