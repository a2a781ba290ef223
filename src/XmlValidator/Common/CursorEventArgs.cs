/*
 * Event arguments that carry one cursor position. Point is a struct, so the constructor and
 * property store a copy, and a handler may replace the value through the setter.
 */
using System;
using System.Drawing;

namespace XmlValidator.Common
{
    internal class CursorEventArgs : EventArgs
    {

        #region Attributes

        private Point mCursorPosition;

        #endregion


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="cursorPosition"></param>
        public CursorEventArgs( Point cursorPosition )
        {
            mCursorPosition = cursorPosition;
        }
        
        #region Properties
        
        /// <summary>
        /// Cursor position
        /// </summary>
        public Point CursorPosition
        {
            get
            {
                return mCursorPosition;
            }
            set
            {
                mCursorPosition = value;
            }
        }
        
        #endregion
        
    } // CursorEventArgs

} // XmlValidator.Common
