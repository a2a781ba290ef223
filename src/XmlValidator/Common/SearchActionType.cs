/*
 * Tells the caller which FindDialog button closed the dialog.
 */
namespace XmlValidator.Common
{
    internal enum SearchActionType : int
    {
        eFind,
        eReplace,
        eReplaceAll,
        eCancel
    } // SearchActionType

} // XmlValidator.Common
