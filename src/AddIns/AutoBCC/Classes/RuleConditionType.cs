/*
 * Six If kinds, each with an Except counterpart: subject, attachment name, account, To, Cc and
 * From.
 */
namespace ObroVik.Addins.AutoBCC.Classes
{
    public enum RuleConditionType
    {
        IfSubject,
        IfAttachmentName,
        IfAccount,
        IfTo,
        IfCc,
        IfFrom,
        ExceptSubject,
        ExceptAttachmentName,
        ExceptAccount,
        ExceptTo,
        ExceptCc,
        ExceptFrom
    }
}
