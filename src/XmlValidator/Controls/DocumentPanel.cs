/*
 * Hosts one XML document in a RichTextBox inside a captioned group box, with a busy image shown in
 * its place while text is loading. Setting DocumentContent drives the load pipeline: optional
 * indentation by FormatDocument, then optional colouring by HighlightDocumentSintax, both
 * reporting through the DocumentProgressLoading and DocumentLoaded events while a loading flag
 * mutes the text and selection handlers. After a load, arrow and Return keys re-colour only the
 * edited line, F3 repeats the last search, and selection changes outside a load raise CursorMoved
 * with a 1-based column and line. Well-formedness is checked by parsing with XmlDocument, which
 * throws on bad input; callers either catch that or let it propagate.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using XmlValidator.Common;
using XmlValidator.Interfaces;
using XmlValidator.Forms;

namespace XmlValidator.Controls
{
	class DocumentPanel : GroupBox, ICursor, IDocumentLoader
	{
		// To highlight text elements (in RichTextBox)
		private RichTextBox m_txtDocument = null;
		private PictureBox m_picBoxBusy;
		/// <summary>
		/// Path of the loaded or last saved file; null or empty means there is nothing to save back
		/// to.
		/// </summary>
		private string m_sFileName;
		/// <summary>
		/// Filters from the last FindDialog, reused by F3; null until the dialog has been shown
		/// once.
		/// </summary>
		private SearchFilters m_searchFilters = null;
		/// <summary>
		/// Text still to print; OnPrintPage removes what each page has consumed.
		/// </summary>
		private string m_sTextToPrint;
		/// <summary>
		/// Index of the last match, or -1 for none; the next forward search starts one past it and
		/// a reverse search ends one before it.
		/// </summary>
		private int m_iLastFindPosition;
		/// <summary>
		/// Guards subscription and removal for the three events exposed below.
		/// </summary>
		private object objectLock = new object ();
		/// <summary>
		/// True only while the DocumentContent setter runs; it mutes OnTextChanged,
		/// OnSelectionChanged and key-driven re-highlighting, so text set by code isn't treated as
		/// a user edit.
		/// </summary>
		private bool m_bSemaphore_DocumentLoading = false;
		/// <summary>
		/// Set by user edits and cleared once the current line has been re-highlighted.
		/// </summary>
		private bool m_bTextChanged;
		/// <summary>
		/// 1-based line where key-driven highlighting last ran, so moving within the same line
		/// doesn't re-colour it again.
		/// </summary>
		private int m_iPreviousLine = 0;
		
		// Caching properties
		private bool mbCached_HighlightSintax = false;

		// Constructors / Destructor
		public DocumentPanel (bool bDocumentReadOnly, Color clrBackColor)
		{
			// The highlight setting is cached before any text exists, because OnTextKeyDown reads
			// only the cached value.
			this.RefreshInternalCache ();
			this.Dock = DockStyle.Fill;
			m_iLastFindPosition = -1;
			m_txtDocument = new RichTextBox ();
			m_txtDocument.BorderStyle = BorderStyle.FixedSingle;
			m_txtDocument.Multiline = true;
			m_txtDocument.Font = new Font ("Courier New", 10);
			m_txtDocument.ScrollBars = RichTextBoxScrollBars.Both;
			m_txtDocument.Dock = DockStyle.Fill;
			m_txtDocument.BackColor = clrBackColor;
			m_txtDocument.ReadOnly = bDocumentReadOnly;
			m_txtDocument.WordWrap = false;
			m_txtDocument.AutoWordSelection = true;
			m_txtDocument.AcceptsTab = true;
			m_txtDocument.TextChanged += new EventHandler (OnTextChanged);
			// The menu targets this text box, and its Opened event calls MenuUpdate so Paste
			// reflects the clipboard at that moment.
			DocumentContextMenu docMenu = new DocumentContextMenu ();
			docMenu.DocumentSourceControl = m_txtDocument;
			docMenu.Opened += new EventHandler (OnContextMenuOpened);
			m_txtDocument.ContextMenuStrip = docMenu;
			m_txtDocument.SelectionChanged += new EventHandler (OnSelectionChanged);
			m_txtDocument.KeyDown += new KeyEventHandler (OnTextKeyDown);
			this.Controls.Add (m_txtDocument);
			this.m_picBoxBusy = new PictureBox ();
			this.m_picBoxBusy.AutoSize = true;
			this.m_picBoxBusy.Image = ImageManager.GetImageIcon (IconFormat.e16x16, "ajax-loader.gif");
			this.m_picBoxBusy.Visible = false;
			this.Controls.Add (m_picBoxBusy);
		}

		// Events
		public event EventHandler OnCursorMoved
		{
			// Subscriptions go through objectLock; the private events behind them are what the
			// raising code reads.
			add { lock (this.objectLock) { CursorMoved += value; } }
			remove { lock (this.objectLock) { CursorMoved -= value; } }
		}

		private event EventHandler CursorMoved;

		public event EventHandler OnDocumentProgressLoading
		{
			add { lock (this.objectLock) { DocumentProgressLoading += value; } }
			remove { lock (this.objectLock) { DocumentProgressLoading -= value; } }
		}

		private event EventHandler DocumentProgressLoading;

		public event EventHandler OnDocumentLoaded
		{
			add { lock (this.objectLock) { DocumentLoaded += value; } }
			remove { lock (this.objectLock) { DocumentLoaded -= value; } }
		}

		private event EventHandler DocumentLoaded;

		// Properties & Indexers
		public bool DocumentLoading
		{
			get { return m_bSemaphore_DocumentLoading; }
		}

		public string FileName
		{
			get { return m_sFileName; }
		}

		public string DocumentContent
		{
			// Lines are joined with CustomSettings.LineSeparator instead of the box's '\n', so
			// callers, printing and saved files all see that separator.
			get { return m_txtDocument.Text.Replace ("\n", CustomSettings.LineSeparator); }
			set 
			{
				// Order matters: the cache and the loading flag are set before the text is
				// assigned, because the assignment raises TextChanged and SelectionChanged, which
				// the flag silences.
				this.RefreshInternalCache ();
				// Show busy while loading document and stop events
				m_bSemaphore_DocumentLoading = true;
				SetDocumentBusy (true);

				if (CustomSettings.AutoIndentDocuments) {
					// FormatDocument hands back its input unchanged when the text, or its indented
					// result, isn't well-formed XML.
					m_txtDocument.Text = this.FormatDocument (value);
				} else {
					m_txtDocument.Text = value;
				}
				if (CustomSettings.HighlightSintax) {
					this.HighlightDocumentSintax ();
				}
				
				// Hide the busy image and go
				m_bSemaphore_DocumentLoading = false;
				SetDocumentBusy (false);
			}
		}

		public bool AllowSaveDocument
		{
			// Saving back is possible only after LoadDocument or SaveDocument(name) has set a file
			// name.
			get { return (!string.IsNullOrEmpty (m_sFileName)); }
		}

		public Point CursorPosition
		{
			get
			{
				Point ptCursorPosition = new Point ();
				// Column and line are 1-based: for text "ab\ncd" with the caret at index 4, the
				// prefix "ab\nc" splits into ["ab","c"], giving X 2 and Y 2.
				string [] lines = m_txtDocument.Text.Substring (0, m_txtDocument.SelectionStart).Split ('\n');

				ptCursorPosition.X = lines [lines.Length - 1].Length + 1;
				ptCursorPosition.Y = lines.Length;
				lines = null;

				return (ptCursorPosition);
			}
			set
			{
				int iPosition = 0;

				// Sums the lengths of all lines above Y plus one newline each; for (2,2) over
				// "ab\ncd" that is 3, so SelectionStart becomes 3 + 2 - 1 = 4, the inverse of the
				// getter.
				for (int i = 0; i < value.Y - 1; i++) {
					iPosition += m_txtDocument.Lines [i].Length + 1; // + 1 because '\n' is not included in Lines
				}
				m_txtDocument.SelectionStart = iPosition + value.X - 1;
				m_txtDocument.SelectionLength = 1;
			}
		}

		// Methods / Functions
		private void SetDocumentBusy (bool bValue)
		{
			m_txtDocument.Visible = !bValue;
			// The spinner's top-left corner is placed at the panel's centre, using the panel's
			// size at the time of the call.
			m_picBoxBusy.Location = new Point (this.Width / 2, this.Height / 2);
			m_picBoxBusy.Visible = bValue;
		}

		// Event Handlers
		private void OnTextChanged (object sender, EventArgs args)
		{
			if (!m_bSemaphore_DocumentLoading)
			{
				m_bTextChanged = true;
				// The red ForeColor lasts until SaveDocument(name) sets it back to black; loads
				// don't change it.
				this.ForeColor = Color.Red;
			}
		}

		private void OnPrintPage (object sender, PrintPageEventArgs e)
		{
			int charsFitted = 0;
			int linesFilled = 0;

			// charsFitted counts the characters that fit inside the margin rectangle in the
			// panel's font; the same text and layout are then drawn.
			e.Graphics.MeasureString (m_sTextToPrint, this.Font, e.MarginBounds.Size, StringFormat.GenericTypographic, out charsFitted, out linesFilled);
			e.Graphics.DrawString (m_sTextToPrint, this.Font, Brushes.Black, e.MarginBounds, StringFormat.GenericTypographic);

			// See if the file isn't a multiple of the page height that spills over the next page.
			m_sTextToPrint = m_sTextToPrint.Substring (charsFitted);
			// Each page drops the characters already drawn, and the PrintDocument keeps calling
			// this handler while any remain.
			e.HasMorePages = (m_sTextToPrint.Length > 0);	// Return true to continue, false to finish
		}

		private void OnContextMenuOpened (object sender, EventArgs args)
		{
			DocumentContextMenu ctrl = sender as DocumentContextMenu;
			// Refreshes the enabled state of Paste each time the menu is shown.
			ctrl.MenuUpdate ();
		}

		private void OnTextKeyDown (object sender, KeyEventArgs args)
		{
			switch (args.KeyCode) {
				case Keys.F3:
					// F3 repeats the stored search from the last match; before the first dialog
					// the filters are null and nothing happens.
					FindReplaceText (m_searchFilters);
					break;
				
				case Keys.Left:
				case Keys.Up:
				case Keys.Right:
				case Keys.Down:
				case Keys.Return:
					// Re-highlighting runs only after a user edit, with highlighting enabled at
					// load time, and when the caret's line differs from the one last processed.
					if (!m_bSemaphore_DocumentLoading && mbCached_HighlightSintax)
					{
						if (m_bTextChanged)
						{
							int iCurrentLine;
							Point lastPos = this.CursorPosition;
							iCurrentLine = lastPos.Y;

							if (m_iPreviousLine != iCurrentLine)
							{
								try
								{
									// A malformed document throws here; the break leaves the
									// switch, so the line keeps its old colours and m_bTextChanged
									// stays set for the next key.
									this.CheckDocument ();
								}
								catch
								{
									//Character is not valid
									break;
								}

								string sDoc = m_txtDocument.Text;
								// iPos is at least 1, so the backward search for the previous '\n'
								// never starts at -1.
								int iPos = Math.Max (m_txtDocument.SelectionStart, 1);
								// The line spans from the previous '\n' (or 0) to the next '\n'
								// (or the last character); e.g. with the caret at 5 in
								// "ab\ncd\nef" the bounds are 2 and 5.
								int iStartPos = sDoc.LastIndexOf ('\n', iPos - 1);
								if (iStartPos < 0)
								{
									iStartPos = 0;
								}
								int iEndPos = sDoc.IndexOf ('\n', iPos);
								if (iEndPos < 0)
								{
									iEndPos = sDoc.Length - 1;
								}	
								this.HightlightLineSintax (iStartPos, ref iEndPos);
								// Highlighting moves the selection around, so the caret is put
								// back at iPos with nothing selected.
								m_txtDocument.SelectionStart = iPos;
								m_txtDocument.SelectionLength = 0;
								m_bTextChanged = false;
								m_iPreviousLine = iCurrentLine;
							}
						}
					}
					break;
			}
		}

		private void OnSelectionChanged (object sender, EventArgs args)
		{
			if (!m_bSemaphore_DocumentLoading)
			{
				// As selection wouldn't be made through mouse but using keyboard cursor, this event is only used
				// to inform about the cursor position
				if (this.CursorMoved != null)
				{
					this.CursorMoved (sender, new CursorEventArgs (this.CursorPosition));
				}
			}
		}

		public void RefreshDocument ()
		{
			// CheckDocument throws on malformed text, so the reload below happens only for a
			// well-formed document.
			this.CheckDocument ();
			// Reassigning the content reruns indentation and highlighting under the current
			// settings.
			this.DocumentContent = this.DocumentContent;
		}

		public void PrintDocument ()
		{
			PrintDialog printDlg = new PrintDialog ();

			if (printDlg.ShowDialog () == DialogResult.OK) {
				PrintDocument printDoc = new PrintDocument ();
				printDoc.PrinterSettings = printDlg.PrinterSettings;
				printDoc.PrintPage += OnPrintPage;
				// The print text comes from DocumentContent, so CustomSettings.LineSeparator sits
				// between its lines.
				using (StringReader streamToPrint = new StringReader (this.DocumentContent)) {
					m_sTextToPrint = streamToPrint.ReadToEnd ();
				}
				// Print drives OnPrintPage once per page until m_sTextToPrint is empty.
				printDoc.Print ();
				printDoc.Dispose ();
			}
			printDlg.Dispose ();
			printDlg = null;
		}

		public void LoadDocument (string sFileName)
		{
			// Name and caption are set before reading, so they stay set even if the read or the
			// check below throws.
			m_sFileName = sFileName;
			this.Text = m_sFileName;
			this.DocumentContent = File.ReadAllText (m_sFileName);
			// Malformed XML is still displayed; the parse exception from this check propagates to
			// the caller and skips ScrollToCaret.
			this.CheckDocument (this.DocumentContent);
			m_txtDocument.ScrollToCaret ();
		}

		public void SaveDocument ()
		{
			if (this.AllowSaveDocument) {
				this.SaveDocument (m_sFileName);
			}
			else {
				MessageBox.Show ("It is necessary first to load a document.", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		public void SaveDocument (string sFileName)
		{
			// Writes the LineSeparator-joined text, then adopts the new name as the save target
			// and caption.
			File.WriteAllText (sFileName, this.DocumentContent);
			this.Text = sFileName;
			m_sFileName = sFileName;
			this.ForeColor = Color.Black;
		}

		public void CheckDocument ()
		{
			this.CheckDocument (this.DocumentContent);
		}

		public void FindReplaceText ()
		{
			FindDialog dlg = new FindDialog ();

			dlg.ShowDialog ();
			// Filters are stored whatever action the dialog returns, so F3 reuses them even when
			// no search was started.
			m_searchFilters = dlg.Filters;
			switch (dlg.ActionType) {
				case SearchActionType.eFind:
				case SearchActionType.eReplace:
				case SearchActionType.eReplaceAll:
					// Replace all goes once through the whole text, from its beginning
					m_iLastFindPosition = (dlg.ActionType == SearchActionType.eReplaceAll) ? -1 : m_txtDocument.SelectionStart;
					this.FindReplaceText (m_searchFilters);
					break;
			}
			dlg.Dispose ();
			dlg = null;
		}

		/// <summary>
		/// Re-indents well-formed XML with one tag, or one &lt;tag&gt;value&lt;/tag&gt; pair, per
		/// line and nesting level times CustomSettings.IndentationCharsNumber spaces in front; e.g.
		/// with 2 spaces "&lt;a&gt;&lt;b&gt;x&lt;/b&gt;&lt;/a&gt;" becomes "&lt;a&gt;", "
		/// &lt;b&gt;x&lt;/b&gt;" and "&lt;/a&gt;", each followed by Environment.NewLine. Text
		/// between tags is trimmed and kept on the preceding tag's line.
		/// </summary>
		private string FormatDocument (string sTextToFormat)
		{
			int iSpacesPerLevel = CustomSettings.IndentationCharsNumber;
			bool bIsComment = false;
			int iNestLevel = 0;
			int iStepChars;
			int iSteps = 0;
			int iStepPercent = 5;
			int iStartPosition = 0;
			int iTagStartPosition = 0;
			int iTagEndPosition = 0;

			// Before indenting, check that the document is well formed
			try {
				this.CheckDocument (sTextToFormat);
			}
			catch {
				// If document is not well formed, don't indenting
				return (sTextToFormat);
			}

			EventHandler fe = this.DocumentProgressLoading;
			if (fe != null) {
				fe (this, new DocumentProgressLoadingEventArgs (0, "Indenting..."));
			}
			// Information in bytes
			iStepChars = sTextToFormat.Length / 20;

			// Nesting level to treat attributes and their values is not possibly now
			StringBuilder sbDoc = new StringBuilder ();

			iStartPosition = sTextToFormat.IndexOf ('<');
			string newLine = Environment.NewLine;
			while (iStartPosition >= 0) {
				if (iStartPosition >= (iSteps * iStepChars)) {
					iSteps++;
					if (fe != null) {
						fe (this, new DocumentProgressLoadingEventArgs (iStepPercent, "Indenting..."));
					}
				}
				iTagStartPosition = iStartPosition;
				iTagEndPosition = sTextToFormat.IndexOf ('>', iStartPosition + 1);

				// Document tags?
				if (sTextToFormat.Substring (iStartPosition + 1, 1).Equals ("?")) {
					sbDoc.Append (sTextToFormat.Substring (iTagStartPosition, iTagEndPosition - iTagStartPosition + 1));
					sbDoc.Append (newLine);
					iStartPosition = sTextToFormat.IndexOf ('<', iStartPosition + 1);
					continue;
				}

				// For a closing tag the level drops before indenting, so </a> lines up with its
				// opening <a>.
				if (sTextToFormat.Substring (iStartPosition + 1, 1).Equals ("/")) {
					// Indenting value more left
					iNestLevel--;
					if (iNestLevel > 0) {
						sbDoc.Append (new string (' ', iSpacesPerLevel * iNestLevel));
					}
					iStartPosition = sTextToFormat.IndexOf ('<', iStartPosition + 1);
				}
				else if (sTextToFormat.Substring (iTagEndPosition - 1, 1).Equals ("/")) {
					// Closed auto tag ?
					if (iNestLevel > 0) {
						// A self-closing tag (ending in "/>") is indented at the current level
						// without changing it.
						sbDoc.Append (new string (' ', iSpacesPerLevel * iNestLevel));
					}
					iStartPosition = sTextToFormat.IndexOf ('<', iStartPosition + 1);
				}
				else {
					// Put spaces to indent: Is comment?
					if (iNestLevel > 0) {
						sbDoc.Append (new string (' ', iSpacesPerLevel * iNestLevel));
					}
					// A comment is copied through its "-->" and leaves the level unchanged.
					bIsComment = IsComment (sTextToFormat.Substring (iStartPosition, iTagEndPosition - iStartPosition + 1));
					if (bIsComment) {
						iTagEndPosition = sTextToFormat.IndexOf ("-->", iStartPosition + 1) + 2;
						iStartPosition = sTextToFormat.IndexOf ('<', iTagEndPosition + 1);
					}
					else {
						// Looks ahead to the next tag: if it closes this one, both tags and the
						// value between them go on one line; otherwise this tag opens a new level.
						iStartPosition = sTextToFormat.IndexOf ('<', iStartPosition + 1);
						if (sTextToFormat.Substring (iStartPosition + 1, 1).Equals ("/")) {
							// Close this tag within the same chain: <tag>value</tag>
							iTagEndPosition = sTextToFormat.IndexOf ('>', iStartPosition + 1);
							iStartPosition = sTextToFormat.IndexOf ('<', iStartPosition + 1);
						}
						else {
							// Indenting value is more right
							if (!bIsComment) {
								iNestLevel++;
							}
						}
					}
				}
				// Emits from the start of the current tag to iTagEndPosition, which the look-ahead
				// may have moved to cover a closing tag.
				sbDoc.Append (sTextToFormat.Substring (iTagStartPosition, iTagEndPosition - iTagStartPosition + 1));
				// Text between this tag and the next one (mixed content)
				int iTextEndPosition = (iStartPosition < 0) ? sTextToFormat.Length : iStartPosition;
				if (iTextEndPosition > iTagEndPosition + 1) {
					sbDoc.Append (sTextToFormat.Substring (iTagEndPosition + 1, iTextEndPosition - iTagEndPosition - 1).Trim ());
				}
				sbDoc.Append (newLine);
			}

			string sResult = sbDoc.ToString ();
			sbDoc = null;
			// DocumentLoaded is raised here as well, so a load with both indentation and
			// highlighting can raise it twice.
			fe = this.DocumentLoaded;
			if (fe != null) {
				fe (this, null);
			}
			// After indenting, check again that the document is well formed
			try {
				// If indentation produced malformed XML, the original text is returned instead.
				this.CheckDocument (sResult);
			}
			catch {
				// If document is not well formed, don't indenting
				return (sTextToFormat);
			}
			return sResult;
		}

		/// <summary>
		/// Searches from m_iLastFindPosition, selects the match, and for replace actions swaps it
		/// in; CaseSensitive, WholeWord and Reverse map onto RichTextBoxFinds flags.
		/// </summary>
		private void FindReplaceText (SearchFilters searchFilters)
		{
			if (searchFilters != null && !string.IsNullOrEmpty (searchFilters.TextToFind)) {
				int position;
				int endPosition;
				int initPosition = m_iLastFindPosition;
				RichTextBoxFinds findFlags = RichTextBoxFinds.None;

				if (searchFilters.CaseSensitive) {
					findFlags |= RichTextBoxFinds.MatchCase;
				}
				if (searchFilters.WholeWord) {
					findFlags |= RichTextBoxFinds.WholeWord;
				}
				if (searchFilters.Reverse) {
					findFlags |= RichTextBoxFinds.Reverse;
					// A reverse search runs from 0 up to just before the last match; with no
					// previous match the end stays -1, which RichTextBox.Find treats as the end of
					// the text.
					if (m_iLastFindPosition >= 0) {
						endPosition = m_iLastFindPosition - 1;
					}
					else {
						endPosition = m_iLastFindPosition;
					}
					position = 0;
				} else {
					// A forward search starts one past the last match, or at 0 when the last match
					// is -1.
					position = m_iLastFindPosition + 1;
					endPosition = m_txtDocument.TextLength;
				}
				m_iLastFindPosition = m_txtDocument.Find (
					searchFilters.TextToFind, position, endPosition, findFlags
				);
				if (m_iLastFindPosition >= 0) {
					m_txtDocument.Focus ();
					m_txtDocument.SelectionStart = m_iLastFindPosition;
					m_txtDocument.SelectionLength = searchFilters.TextToFind.Length;
				} else if (initPosition > -1 && searchFilters.ActionType != SearchActionType.eReplaceAll) {
					this.FindReplaceText (searchFilters); //If not found from current position, try from begining of text (first time only)
					return; // that search also replaced what it found
				}

				if (m_iLastFindPosition >= 0) {
					// Perform the replacement when it is necessary
					if (searchFilters.ActionType == SearchActionType.eReplace || searchFilters.ActionType == SearchActionType.eReplaceAll) {
						StringBuilder sbBuffer = new StringBuilder ();

						// The replacement is built around the current selection, which is the
						// match just selected above.
						sbBuffer.Append (m_txtDocument.Text.Substring (0, m_txtDocument.SelectionStart));
						sbBuffer.Append (searchFilters.TextToReplace);
						sbBuffer.Append (m_txtDocument.Text.Substring (m_txtDocument.SelectionStart + m_txtDocument.SelectionLength));
						m_txtDocument.Text = sbBuffer.ToString ();
						sbBuffer = null;
						// E.g. replacing "ab" found at 10 with "xyz" moves the last position to
						// 12, so the next forward search starts at 13, just past the inserted
						// text; a reverse search keeps the match start and ends before it.
						if (!searchFilters.Reverse) {
							// The next search starts after the replacement, not inside it
							m_iLastFindPosition += searchFilters.TextToReplace.Length - 1;
						}

						// Processes also the next ocurence when it has been required
						if (searchFilters.ActionType == SearchActionType.eReplaceAll) {
							// Replace All calls itself again after each replacement until Find
							// returns -1, each pass starting from the position adjusted above.
							this.FindReplaceText (searchFilters);
						}
					}
				}
			}
		}

		private void CheckDocument (string sDocToCheck)
		{
			XmlDocument xmlDoc = new XmlDocument ();
			// With XmlResolver null, LoadXml doesn't fetch external DTDs or entities; a
			// well-formedness error surfaces as an exception, which is how callers detect bad
			// documents.
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml (sDocToCheck);
			xmlDoc = null;
		}

		/// <summary>
		/// Colours the whole document by passing each '\n'-delimited span to HightlightLineSintax,
		/// which may extend a span past a multi-line comment; afterwards the caret goes back to the
		/// start in black and DocumentLoaded is raised.
		/// </summary>
		private void HighlightDocumentSintax ()
		{
			string text = this.DocumentContent;
			EventHandler progressEvent = this.DocumentProgressLoading;

			if (progressEvent != null)
			{
				progressEvent (this, new DocumentProgressLoadingEventArgs (0, "Highlighting..."));
			}
			// Information in percent
			int iStepChars = text.Length / 20;
			int iSteps = 0;
			byte bStepPercent = 5;

			int iStartPosition = 0;
			int iEndPosition = text.IndexOf ("\n"); //Separator
			int iLengthSeparator = "\n".Length;
			// Stops once no further '\n' follows the current start.
			while (iEndPosition > 0 && iStartPosition >= 0) {
				this.HightlightLineSintax (iStartPosition, ref iEndPosition, bStepPercent, iStepChars, ref iSteps);
				// iEndPosition may have been moved forward by a comment, so the next span begins
				// after that comment's end.
				iStartPosition = iEndPosition + iLengthSeparator;
				iEndPosition = text.IndexOf ("\n", iStartPosition);
			}
			m_txtDocument.SelectionStart = 0;
			m_txtDocument.SelectionLength = 0;
			m_txtDocument.SelectionColor = Color.Black;
			EventHandler loadedEvent = this.DocumentLoaded;
			if (loadedEvent != null)
			{
				loadedEvent (this, null);
			}
		}
		
		/// <summary>
		/// Re-colours one span without progress reporting, since an iStepChars of 0 disables the
		/// progress branch.
		/// </summary>
		private void HightlightLineSintax (int iStartPosition, ref int iEndPosition)
		{
			int iSteps = 0;
			this.HightlightLineSintax (iStartPosition, ref iEndPosition, 0, 0, ref iSteps);
		}

		/// <summary>
		/// Paints the span black, then colours each tag starting inside it: comments dark green
		/// through "--&gt;", element names blue, attributes red and the closing '&gt;' blue;
		/// progress fires every iStepChars characters when iStepChars is positive.
		/// </summary>
		private void HightlightLineSintax (int iStartPosition, ref int iEndPosition, byte bStepPercent, int iStepChars, ref int iSteps)
		{
			int iStartFind = 0;
			int endPosition = 0;
			int endPosition2 = 0;
			string text = this.DocumentContent;
			EventHandler progressEvent = this.DocumentProgressLoading;

			iStartFind = text.IndexOf ('<', iStartPosition);
			m_txtDocument.SelectionStart = iStartPosition;
			m_txtDocument.SelectionLength = iEndPosition - iStartPosition;
			m_txtDocument.SelectionColor = Color.Black;

			while (iStartFind >= 0 && iStartFind < iEndPosition)
			{
				// To maintain much times without freezen
				if (iStepChars > 0 && iStartFind >= (iSteps * iStepChars))
				{
					iSteps++;
					if (progressEvent != null)
					{
						progressEvent (this, new DocumentProgressLoadingEventArgs (bStepPercent, "Highlighting..."));
					}
				}

				// Highlighting sintax
				if (this.IsComment (text.Substring (iStartFind, iEndPosition - iStartFind + 1)))
				{
					endPosition = text.IndexOf ("-->", iStartFind + 1) + 2;
					// IndexOf returning -1 gives 1 here, so a comment without "-->" is coloured up
					// to the span's end.
					if (endPosition < 2) // "-->" not found
					{
						endPosition = iEndPosition;
					}
					else if (endPosition > iEndPosition)
					{
						// A comment ending beyond this span extends the caller's end position
						// through the ref parameter.
						iEndPosition = endPosition;
					}
					m_txtDocument.SelectionStart = iStartFind;
					m_txtDocument.SelectionLength = endPosition - iStartFind + 1;
					m_txtDocument.SelectionColor = Color.DarkGreen;
				}
				else
				{
					// Blue tag excluded attributes (which are treated later)
					// Search for closing tag
					endPosition = text.IndexOf ('>', iStartFind + 1);
					// The first space after '<' ends the element name when it comes before '>';
					// e.g. for <a b="1"> at 0, '>' is at 8 and the space at 2, so 0–2 turn blue,
					// 2–7 red and 8 blue.
					endPosition2 = text.IndexOf (' ', iStartFind + 1);

					// When tag closing is not found or the tag doesn't have attributes
					if (endPosition2 == -1 || endPosition2 > endPosition)
					{
						// Without attributes both ends coincide, the red span is empty and the
						// whole tag, '>' included, is blue.
						endPosition2 = endPosition;
					}
					m_txtDocument.SelectionStart = iStartFind;
					m_txtDocument.SelectionLength = endPosition2 - iStartFind + 1;
					m_txtDocument.SelectionColor = Color.Blue;

					// Red attributes
					m_txtDocument.SelectionStart = endPosition2;
					m_txtDocument.SelectionLength = endPosition - endPosition2;
					m_txtDocument.SelectionColor = Color.Red;

					// Blue closing marker
					if (endPosition2 != endPosition)
					{
						m_txtDocument.SelectionStart = endPosition;
						m_txtDocument.SelectionLength = 1;
						m_txtDocument.SelectionColor = Color.Blue;
					}
				}
				iStartFind = text.IndexOf ('<', endPosition + 1);
				// Pumps pending window messages after each tag, so the window keeps responding
				// while long documents are coloured.
				Application.DoEvents ();
			}
		}

		// Internal methods
		private void RefreshInternalCache ()
		{
			mbCached_HighlightSintax = CustomSettings.HighlightSintax;
		}

		private bool IsComment (string sBuffer)
		{
			if (sBuffer.Length >= 4)
			{
				return (sBuffer.Substring (0, 4).Equals ("<!--"));
			}
			return (false);
		}
	}
}
