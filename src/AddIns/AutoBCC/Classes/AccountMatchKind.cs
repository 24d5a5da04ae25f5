/*
 * Lists the kinds of account match, with None as the zero default.
 */
namespace ObroVik.AddIns.AutoBCC.Classes
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum AccountMatchKind
    {
        None,
        NumberAndAddress,
        NumberAndName,
        NameAndAddress,
        Address
    }

}
