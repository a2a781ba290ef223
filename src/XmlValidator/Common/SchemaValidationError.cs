/*
 * One row of the schema validation results: the severity with its icon and the message.
 */
using System.Drawing;
using System.Xml.Schema;

namespace XmlValidator.Common
{
    internal class SchemaValidationError
    {

        #region Attributes

        private XmlSeverityType meSeverityType;
        private string msDescription;

        #endregion


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="eSeverityType"></param>
        /// <param name="sDescription"></param>
        public SchemaValidationError( XmlSeverityType eSeverityType, string sDescription )
        {
            meSeverityType = eSeverityType;
            msDescription = sDescription;
        }

        #region Properties

        /// <summary>
        /// Icon of the severity
        /// </summary>
        public Image SeverityTypeIcon
        {
            get
            {
                return ImageManager.GetImageIcon( IconFormat.e16x16,
                    ( meSeverityType == XmlSeverityType.Error ) ? "dialog-error.png" : "dialog-warning.png" );
            }
        }

        /// <summary>
        /// Severity
        /// </summary>
        public XmlSeverityType SeverityType
        {
            get
            {
                return meSeverityType;
            }
        }

        /// <summary>
        /// Message
        /// </summary>
        public string Description
        {
            get
            {
                return msDescription;
            }
        }

        #endregion

    } // SchemaValidationError

} // XmlValidator.Common
