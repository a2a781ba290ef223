/*
 * Declares one cursor-moved event typed as plain EventHandler, so handlers receive EventArgs.
 */
using System;

namespace XmlValidator.Interfaces
{
	internal interface ICursor
	{

		#region Events
		
		event EventHandler OnCursorMoved;

		#endregion

	} // ICursor

} // XmlValidator.Interfaces
