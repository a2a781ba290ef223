/*
 * Dialog button with the icon of its type beside the text; the tag tells the handlers which
 * button was pressed.
 */
using System.Drawing;
using System.Windows.Forms;

using XmlValidator.Common;

namespace XmlValidator.Controls
{
    internal class CustomButton : Button
    {

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sText"></param>
        /// <param name="sTag"></param>
        /// <param name="eButtonType"></param>
        public CustomButton( string sText, string sTag, CustomButtonType eButtonType )
        {
            string lsIconFileName = null;

            switch ( eButtonType )
            {
                case CustomButtonType.eButtonType_Confirm:
                    lsIconFileName = "dialog-ok-apply.png";
                    break;
                case CustomButtonType.eButtonType_Cancel:
                    lsIconFileName = "dialog-cancel.png";
                    break;
                case CustomButtonType.eButtonType_Find:
                    lsIconFileName = "edit-find.png";
                    break;
                case CustomButtonType.eButtonType_Replace:
                    lsIconFileName = "edit-find-replace.png";
                    break;
            }

            Text = sText;
            Tag = sTag;
            Image = ImageManager.GetImageIcon( IconFormat.e16x16, lsIconFileName );
            ImageAlign = ContentAlignment.MiddleLeft;
            TextImageRelation = TextImageRelation.ImageBeforeText;
            Size = new Size( 100, 28 );
        } // CustomButton

    } // CustomButton

} // XmlValidator.Controls
