using System;

namespace ObroVik.AddIns.Common.OL {

  /// <summary>
  /// Outlook versions by major version number; any other number is UNKNOWN
  /// </summary>
  public enum OutlookVersion {
    UNKNOWN = 0,
    OutlookVersion_Undefined = UNKNOWN,
    OUTLOOK_2000 = 9,
    OUTLOOK_2002 = 10,
    OUTLOOK_2003 = 11,
    OUTLOOK_2007 = 12,
    OUTLOOK_2010 = 14,
    OUTLOOK_2013 = 15,
    OUTLOOK_2016 = 16
  }

  /// <summary>
  /// Recipient types as Outlook numbers them (Recipient.Type)
  /// </summary>
  public static class OlMailRecipientType {
    public const uint olOriginator = 0;
    public const uint olTo = 1;
    public const uint olCC = 2;
    public const uint olBCC = 3;
  }
}
