/*
 * Options of the application, shared by every document panel and dialog. They are changed from
 * Tools > Options (ConfigurationDialog) and are read again on the next load or validation.
 */
using System;

namespace XmlValidator.Common
{
    internal static class CustomSettings
    {

        #region Attributes

        private static string msLineSeparator = Environment.NewLine;
        private static bool mbAutoIndentDocuments = true;
        private static bool mbHighlightSintax = true;
        private static int miIndentationCharsNumber = 4;
        private static bool mbXsdReportValidationWarnings = true;
        private static bool mbXsdProcessIdentityConstraints = true;
        private static bool mbXsdProcessSchemaLocation = false;

        #endregion

        #region Properties

        /// <summary>
        /// Line separator of the document content
        /// </summary>
        public static string LineSeparator
        {
            get
            {
                return msLineSeparator;
            }
            set
            {
                msLineSeparator = value;
            }
        }

        /// <summary>
        /// Indent the documents when they are loaded
        /// </summary>
        public static bool AutoIndentDocuments
        {
            get
            {
                return mbAutoIndentDocuments;
            }
            set
            {
                mbAutoIndentDocuments = value;
            }
        }

        /// <summary>
        /// Highlight the syntax of the documents
        /// </summary>
        public static bool HighlightSintax
        {
            get
            {
                return mbHighlightSintax;
            }
            set
            {
                mbHighlightSintax = value;
            }
        }

        /// <summary>
        /// Spaces for each indentation level
        /// </summary>
        public static int IndentationCharsNumber
        {
            get
            {
                return miIndentationCharsNumber;
            }
            set
            {
                miIndentationCharsNumber = value;
            }
        }

        /// <summary>
        /// Report the warnings of the xsd validation
        /// </summary>
        public static bool XsdReportValidationWarnings
        {
            get
            {
                return mbXsdReportValidationWarnings;
            }
            set
            {
                mbXsdReportValidationWarnings = value;
            }
        }

        /// <summary>
        /// Process the identity constraints (key, keyref, unique) of the xsd validation
        /// </summary>
        public static bool XsdProcessIdentityConstraints
        {
            get
            {
                return mbXsdProcessIdentityConstraints;
            }
            set
            {
                mbXsdProcessIdentityConstraints = value;
            }
        }

        /// <summary>
        /// Process the schemaLocation hints of the xml document
        /// </summary>
        public static bool XsdProcessSchemaLocation
        {
            get
            {
                return mbXsdProcessSchemaLocation;
            }
            set
            {
                mbXsdProcessSchemaLocation = value;
            }
        }

        #endregion

    } // CustomSettings

} // XmlValidator.Common
