/*
 * Event arguments for document-loading progress, holding a step number and a status message. Both
 * are set in the constructor and remain writable afterwards. No range check is made, so any int,
 * negative or beyond a caller's maximum, is stored as given, and the message may be null.
 */
namespace XmlValidator.Common
{
    internal class DocumentProgressLoadingEventArgs : System.EventArgs
    {
        #region Attributes

        /// <summary>
        /// Stored unchanged; its meaning as a count or percentage is left to whoever raises the
        /// event.
        /// </summary>
        private int miStep;

        private string msStatusMessage;

        #endregion


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="iStep"></param>
        /// <param name="sStatusMessage"></param>
        public DocumentProgressLoadingEventArgs( int iStep, string sStatusMessage )
        {
            miStep = iStep;
            msStatusMessage = sStatusMessage;
        }

        #region Properties

        /// <summary>
        /// Step progress
        /// </summary>
        public int Step
        {
            get
            {
                return miStep;
            }
            set
            {
                miStep = value;
            }
        }

        /// <summary>
        /// Message shown in the progress
        /// </summary>
        public string StatusMessage
        {
            get
            {
                return msStatusMessage;
            }
            set
            {
                msStatusMessage = value;
            }
        }

        #endregion

    } // DocumentProgressLoadingEventArgs

} // Common
