/*
 * Passed to the CustomButton constructor by both dialogs to select each button's type.
 */
namespace XmlValidator.Common
{
    public enum CustomButtonType : int
    {
        eButtonType_Confirm,
        eButtonType_Cancel,
        eButtonType_Find,
        eButtonType_Replace
    } // CustomButtonType

} // Common
