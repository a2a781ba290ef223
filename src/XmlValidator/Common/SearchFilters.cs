/*
 * A mutable holder for one find or replace request. FindDialog.Filters fills every property from
 * its controls. Unset fields keep their defaults: null texts, false flags and eFind as the action.
 */
namespace XmlValidator.Common
{
    internal class SearchFilters
    {

        #region Attributes

        /// <summary>
        /// Taken straight from a text box, so it may be empty; callers must handle that before
        /// searching.
        /// </summary>
        private string msTextToFind;
        private string msTextToReplace;
        private bool mbCaseSensitive;
        private bool mbWholeWord;
        private bool mbReverse;
        /// <summary>
        /// Copied from the dialog, so the consumer can see which button produced these filters,
        /// including eCancel.
        /// </summary>
        private SearchActionType meActionType;

        #endregion


        /// <summary>
        /// Constructor
        /// </summary>
        public SearchFilters()
        {
        }

        #region Properties
        
        /// <summary>
        /// Text to be found
        /// </summary>
        public string TextToFind
        {
            get
            {
                return msTextToFind;
            }
            set
            {
                msTextToFind = value;
            }
        }

        /// <summary>
        /// Text to be replaced
        /// </summary>
        public string TextToReplace
        {
            get
            {
                return msTextToReplace;
            }
            set
            {
                msTextToReplace = value;
            }
        }

        /// <summary>
        /// Case sensitive
        /// </summary>
        public bool CaseSensitive
        {
            get
            {
                return mbCaseSensitive;
            }
            set
            {
                mbCaseSensitive = value;
            }
        }

        /// <summary>
        /// Whole word
        /// </summary>
        public bool WholeWord
        {
            get
            {
                return mbWholeWord;
            }
            set
            {
                mbWholeWord = value;
            }
        }

        /// <summary>
        /// Reverse
        /// </summary>
        public bool Reverse
        {
            get
            {
                return mbReverse;
            }
            set
            {
                mbReverse = value;
            }
        }

        /// <summary>
        /// Action type
        /// </summary>
        public SearchActionType ActionType
        {
            get
            {
                return meActionType;
            }
            set
            {
                meActionType = value;
            }
        }

        #endregion


    } // SearchFilters

} // XmlValidator.Common
