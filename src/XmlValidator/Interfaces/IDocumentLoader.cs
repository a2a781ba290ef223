/*
 * Declares two plain EventHandler events, one for loading progress and one for when loading has
 * finished.
 */
using System;

namespace XmlValidator.Interfaces
{
    interface IDocumentLoader
    {

        #region Events

        event EventHandler OnDocumentProgressLoading;

        event EventHandler OnDocumentLoaded;

        #endregion

    } // IDocumentLoader
} // XmlValidator.Interfaces
