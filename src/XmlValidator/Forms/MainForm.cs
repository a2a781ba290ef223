/*
 * Main window of an editor that checks, validates and transforms XML: it builds a menu, a toolbar,
 * five tabs (XML, XSD, XSL, XSL result, browser), an HTML message panel and a status strip.
 * Toolbar buttons and menu items carry an action string in their Tag, and all of them dispatch
 * through OnMenuStripClick, which works on the DocumentPanel at Controls[0] of a tab chosen by its
 * eDocumentTabs index. OpenFileDocument routes a file by extension to its tab and aims that tab's
 * FileSystemWatcher at it, so changes made outside the editor raise prompts. ShowMessage renders
 * results into temp HTML files that are tracked for deletion, and loading-progress events drive
 * the status bar and block closing.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.Schema;
using System.CodeDom.Compiler;

using XmlValidator.Common;
using XmlValidator.Controls;
using XmlValidator.Interfaces;

namespace XmlValidator.Forms
{
	internal class MainForm : Form
    {
        #region DEFINITIONS

        /// <summary>
        /// Each value doubles as the index of its page in m_tabCtrl, and the constructor adds pages
        /// and tab icons in this same order. Reordering members without reordering those additions
        /// breaks every tab lookup; eXml is 0 and eBrowser is 4.
        /// </summary>
        enum eDocumentTabs { eXml, eXsd, eXsl, eXslResult, eBrowser };
        /// <summary>
        /// Selects the icon, colour and title that ShowMessage uses; each of the four values has
        /// its own case there.
        /// </summary>
        enum eMessageType { eInfoMessage, eSuccessMessage, eWarningMessage, eErrorMessage };

        #endregion

		#region PRIVATE ATTRIBUTES

		private const int DEFAULT_FORM_WIDTH  = 1000;
        private const int DEFAULT_FORM_HEIGHT = 800;

        private const int ID_IMG_XMLNODE        = 0;
        private const int ID_IMG_XMLNODE_VALUE  = 1;
        private const int ID_IMG_XMLATTRIBUTE   = 2;

        /// <summary>
        /// These strings are stored in the Tag of both toolbar buttons and menu items.
        /// OnMenuStripClick and UpdateToolbarButtons compare the Tag against them, so a button and
        /// a menu item with the same string run the same command.
        /// </summary>
        private const string ACTION_EXIT = "exit";
        private const string ACTION_OPEN = "open";
        private const string ACTION_SAVE = "save";
        private const string ACTION_SAVEAS = "saveas";
        private const string ACTION_PRINT = "print";
        private const string ACTION_FIND = "find";
        private const string ACTION_CHECK = "check";
        private const string ACTION_GENERATEXSD = "generatexsd";
        private const string ACTION_APPLYXSD = "applyxsd";
        private const string ACTION_APPLYXSL = "applyxsl";
        private const string ACTION_REFRESH = "refresh";
        private const string ACTION_BROWSER = "browser";
        private const string ACTION_CONFIGURE = "configure";
        private const string ACTION_HELP = "help";
        private const string ACTION_ABOUT = "about";

        private ImageList m_imgLstTabCtrl;
		
		private WebBrowser m_webBrowser;
		private TabControl m_tabCtrl;
		/// <summary>
		/// A second browser, inside the Messages group box. ShowMessage replaces its page on each
		/// call, so it shows only the latest message.
		/// </summary>
		private WebBrowser m_webBrowserMessages;
		private StatusStrip m_statusStrip;

		private DocumentToolbar m_docToolbar;		

		private ToolStripProgressBar m_toolStripProgressBar;
		private ToolStripLabel m_toolStripProgressLabel;

		private TableLayoutPanel m_mainLayoutPanel;
		private ToolStripMenuItem m_subMnuFileOpen;
		private ToolStripMenuItem m_subMnuFileSave;
		private ToolStripMenuItem m_subMnuFileSaveAs;
		private ToolStripMenuItem m_subMnuEditFind;
		private ToolStripMenuItem m_subMnuDocumentsXsdSchemaValidate;
		private ToolStripMenuItem m_subMnuDocumentsApplyXslStylesheet;
		private ToolStripMenuItem m_subMnuDocumentsBrowser;
		private ToolStripMenuItem m_subMnuDocumentsCheck;
		private ToolStripMenuItem m_subMnuDocumentsRefresh;
		private ToolStripMenuItem m_subMnuDocumentsXsdSchemaGenerate;
		private ToolStripMenuItem m_subMnuToolsOptions;
		private ToolStripMenuItem m_subMnuTHelpAbout;
		private ToolStripMenuItem m_subMnuTHelpHelp;
		private ToolStripMenuItem m_subMnuFilePrint;
        /// <summary>
        /// Holds every temp file written for the browsers and the XSL transform. Each is added with
        /// keepFile false, so the single Delete call in the finalizer removes them together.
        /// </summary>
        private TempFileCollection m_tempFilesCollection;

        // Implement a FileSystemWatcher to detect changes to the file and update the document accordingly    
        private FileSystemWatcher xmlFileWatcher;
        private FileSystemWatcher xsdFileWatcher;
        private FileSystemWatcher xslFileWatcher;

        /// <summary>
        /// Set by the first progress event of a load and cleared by OnDocumentLoaded; OnFormClosing
        /// refuses to close while it is true.
        /// </summary>
        private bool mbDocumentLoading = false;

        /// <summary>
        /// Command-line paths are kept until the first Activated event, then cleared so they are
        /// opened only once.
        /// </summary>
        private string[] msCmdLineArgs;

        #endregion
		
		#region CONSTRUCTOR

		public MainForm(string[] sArgs) : base()
		{
            // Under Mono the highlighting setting is switched off before any document panel is
            // created further down.
            if (Program.IsMonoFramework)
            {
                XmlValidator.Common.CustomSettings.HighlightSintax = false;
            }

            // temp files creation and management
            m_tempFilesCollection = new TempFileCollection();
            m_tempFilesCollection.KeepFiles = false;

			Text = Application.ProductName + " - v." + Program.Version;
			// KeyPreview lets the form's KeyPress handler see Escape even when a child control,
			// such as an editor, has focus.
			KeyPreview = true;
			Size = new Size(DEFAULT_FORM_WIDTH, DEFAULT_FORM_HEIGHT);
            Icon = new Icon(Path.Combine(Program.ExecutablePath, "application-logo.ico"));
			CenterToScreen();

			KeyPress  += new KeyPressEventHandler(OnButtonKeyPressed);
			FormClosing += new FormClosingEventHandler(OnFormClosing);
			Activated += new EventHandler(OnFormActivated);

			msCmdLineArgs = sArgs;
			
			//...................................
			//....: MAIN PANEL
			//...................................
			m_mainLayoutPanel = new TableLayoutPanel();
			// The main panel's layout stays suspended while the menu and the other children are
			// added; it is resumed near the end of the constructor.
			m_mainLayoutPanel.SuspendLayout();

			//...................................
			//....: MENU HEADER PANEL
			//...................................
			CreateMenu();
			
			//...................................
			//....: INIT TOOLBAR 
			//...................................
			m_docToolbar = new DocumentToolbar();
			m_docToolbar.Dock      = DockStyle.Top;

            // OnMenuStripClick dispatches on the clicked item's Tag, so the action string passed
            // second here must end up as the button's Tag.
            ToolStripButton item = m_docToolbar.AddButton(string.Empty, ACTION_OPEN, "Open a document file", 
                ImageManager.GetImageIcon(IconFormat.e22x22, "document-open.png"));
            item.Click += new EventHandler(OnMenuStripClick);       
			
			item = m_docToolbar.AddButton(string.Empty, ACTION_SAVE, "Save the file",
                ImageManager.GetImageIcon(IconFormat.e22x22, "document-save.png"));
            item.Click += new EventHandler(OnMenuStripClick); 
            // Save starts disabled. UpdateToolbarButtons later enables it only on a document tab
            // whose panel reports AllowSaveDocument.
            item.Enabled = false;

            item = m_docToolbar.AddButton(string.Empty, ACTION_SAVEAS, "Save the file with the specified name",
                ImageManager.GetImageIcon(IconFormat.e22x22, "document-save-as.png"));
			item.Click += new EventHandler(OnMenuStripClick);
            
            item = m_docToolbar.AddButton(string.Empty, ACTION_PRINT, "Print the document content", 
                ImageManager.GetImageIcon(IconFormat.e22x22, "printer.png"));
			item.Click += new EventHandler(OnMenuStripClick);
			
			m_docToolbar.AddSeparator();

            item = m_docToolbar.AddButton(string.Empty, ACTION_FIND, "Find text into the document", 
                ImageManager.GetImageIcon(IconFormat.e22x22, "edit-find.png"));
			item.Click += new EventHandler(OnMenuStripClick);

			item = m_docToolbar.AddButton(string.Empty, ACTION_CHECK, "Check if the document is well-formed",
                ImageManager.GetImageIcon(IconFormat.e22x22, "tools-check-spelling.png"));
			item.Click += new EventHandler(OnMenuStripClick);

            item = m_docToolbar.AddButton(string.Empty, ACTION_GENERATEXSD, "Generate Xsd schema by Xml document",
                ImageManager.GetImageIcon(IconFormat.e22x22, "games-solve.png"));
            item.Click += new EventHandler(OnMenuStripClick);

            item = m_docToolbar.AddButton(string.Empty, ACTION_APPLYXSD, "Validate the xml document with the xsd schema", 
                ImageManager.GetImageIcon(IconFormat.e22x22, "preferences-plugin-script.png"));
			item.Click += new EventHandler(OnMenuStripClick);

            item = m_docToolbar.AddButton(string.Empty, ACTION_APPLYXSL, "Apply the xsl stylesheet to the xml document",
                ImageManager.GetImageIcon(IconFormat.e22x22, "system-run.png"));
			item.Click += new EventHandler(OnMenuStripClick);

			item = m_docToolbar.AddButton(string.Empty, ACTION_REFRESH, "Refresh the document indentation and highlighting",
                ImageManager.GetImageIcon(IconFormat.e22x22, "view-refresh.png"));
			item.Click += new EventHandler(OnMenuStripClick);

			item = m_docToolbar.AddButton(string.Empty, ACTION_BROWSER, "Load the document into the tab browser",
                ImageManager.GetImageIcon(IconFormat.e22x22, "konqueror.png"));
			item.Click += new EventHandler(OnMenuStripClick);

			m_docToolbar.AddSeparator();

			item = m_docToolbar.AddButton(string.Empty, ACTION_CONFIGURE, "Configure the application parameters...",
                ImageManager.GetImageIcon(IconFormat.e22x22, "configure.png"));
			item.Click += new EventHandler(OnMenuStripClick);

			item = m_docToolbar.AddButton(string.Empty, ACTION_HELP, "Show the application help...",
                ImageManager.GetImageIcon(IconFormat.e22x22, "help-contents.png"));
			item.Click += new EventHandler(OnMenuStripClick);

			item = m_docToolbar.AddButton(string.Empty, ACTION_ABOUT, "About...",
                ImageManager.GetImageIcon(IconFormat.e22x22, "help-about.png"));
			item.Click += new EventHandler(OnMenuStripClick);

			//...................................
			//....: TAB CONTROL PANEL
			//...................................

            m_imgLstTabCtrl = new ImageList();
            // Images are added in eDocumentTabs order, so index 4, the browser icon, is what the
            // browser page's ImageIndex points to below.
            m_imgLstTabCtrl.Images.Add(ImageManager.GetImageIcon(IconFormat.e16x16, "text-xml.png"));
            m_imgLstTabCtrl.Images.Add(ImageManager.GetImageIcon(IconFormat.e16x16, "application-xsd.png"));
            m_imgLstTabCtrl.Images.Add(ImageManager.GetImageIcon(IconFormat.e16x16, "text-x-makefile.png"));
            m_imgLstTabCtrl.Images.Add(ImageManager.GetImageIcon(IconFormat.e16x16, "text-x-katefilelist.png"));
            m_imgLstTabCtrl.Images.Add(ImageManager.GetImageIcon(IconFormat.e16x16, "konqueror.png"));

			m_tabCtrl = new TabControl();
            m_tabCtrl.ImageList = m_imgLstTabCtrl;
            m_tabCtrl.Font = new Font(m_tabCtrl.Font, FontStyle.Bold);
			m_tabCtrl.Dock = DockStyle.Fill;
			m_tabCtrl.Location = new Point(0, m_docToolbar.Location.Y + m_docToolbar.Size.Height);
			m_tabCtrl.SelectedIndexChanged +=  new EventHandler(OnTabChanged);

			// Each DocumentTabPage gets the extension that OnMenuStripClick later reads from the
			// selected tab's Tag for the Open and Save As dialogs. The XSL result page is the only
			// one of the four created with its third flag true.
			m_tabCtrl.TabPages.Add(new DocumentTabPage("Xml document",   "xml", false, Color.White,     (int)eDocumentTabs.eXml));
			m_tabCtrl.TabPages.Add(new DocumentTabPage("Xsd schema",     "xsd", false, Color.LightCyan, (int)eDocumentTabs.eXsd));
			m_tabCtrl.TabPages.Add(new DocumentTabPage("Xsl stylesheet", "xsl", false, Color.Honeydew,  (int)eDocumentTabs.eXsl));
			m_tabCtrl.TabPages.Add(new DocumentTabPage("Xsl result",     "xml", true,  Color.White,     (int)eDocumentTabs.eXslResult));			

			// The browser page is a plain TabPage titled with the action string. Its Tag holds no
			// extension, and its Controls[0] is the WebBrowser, not a DocumentPanel.
			m_tabCtrl.TabPages.Add(ACTION_BROWSER);
			TabPage parent = m_tabCtrl.TabPages[(int)eDocumentTabs.eBrowser];
		    parent.ImageIndex = (int)eDocumentTabs.eBrowser;

			m_webBrowser = new WebBrowser();
			m_webBrowser.Dock      = DockStyle.Fill;
			parent.Controls.Add(m_webBrowser);

			// correct caret position 
			for (int i = 0; i < 4; i++)
			{
				// Only the four document pages are wired here. Their Controls[0] must implement
				// ICursor and IDocumentLoader, so that caret moves reach the status bar and load
				// progress reaches the progress bar and mbDocumentLoading.
				TabPage page = m_tabCtrl.TabPages[i];
				((ICursor)page.Controls[0]).OnCursorMoved +=  new EventHandler(OnCursorMoved);

                IDocumentLoader loader = page.Controls[0] as IDocumentLoader;
                loader.OnDocumentProgressLoading += new EventHandler(OnDocumentProgressLoading);
                loader.OnDocumentLoaded += new EventHandler(OnDocumentLoaded);
			}

			// The upper pane holds the tabs and the lower pane holds the Messages group.
			SplitContainer parentPanel = new SplitContainer();
			parentPanel.Dock        = DockStyle.Fill;
			parentPanel.Orientation = Orientation.Horizontal;
            parentPanel.Panel1.Controls.Add(m_tabCtrl);
            parentPanel.SplitterDistance = DEFAULT_FORM_HEIGHT;
			
			GroupBox grpBox = new GroupBox();
			grpBox.Text = "Messages";
			grpBox.Dock = DockStyle.Fill;
			//browser control
			m_webBrowserMessages = new WebBrowser();
			m_webBrowserMessages.Dock      = DockStyle.Fill;
			m_webBrowserMessages.ScrollBarsEnabled = true;
			
			grpBox.Controls.Add(m_webBrowserMessages);
			parentPanel.Panel2.Controls.Add(grpBox);

			//...................................
			//....: FORM LAYOUT PANEL
			//...................................
			TableLayoutPanel panel = new TableLayoutPanel();
			panel.SuspendLayout();
        	this.SuspendLayout();

			panel.Dock      = DockStyle.Fill;
			panel.AutoSize  = true;
			panel.Controls.Add(m_docToolbar);
            panel.Controls.Add(parentPanel);

			// Three rows: the toolbar sized to its content, the split container taking 70 percent,
			// then the status strip sized to its content. Controls are added to the panel in this
			// same order.
			RowStyle style = new RowStyle(SizeType.AutoSize);
			panel.RowStyles.Add(style);

			style = new RowStyle(SizeType.Percent, 70F);
			panel.RowStyles.Add(style);

			style = new RowStyle(SizeType.AutoSize);
			panel.RowStyles.Add(style);

			m_statusStrip = new StatusStrip();
			m_statusStrip.Dock = DockStyle.Bottom;
			// This first, unnamed item is Items[0], which OnCursorMoved rewrites with the caret
			// position.
			m_statusStrip.Items.Add(string.Empty);

            m_toolStripProgressLabel = new ToolStripLabel();
            m_toolStripProgressLabel.Visible = false;
            m_statusStrip.Items.Add(m_toolStripProgressLabel);

            m_toolStripProgressBar = new ToolStripProgressBar();
            m_toolStripProgressBar.Visible = false;
            // With Maximum 100, each progress event advances the bar by its Step, so ten events
            // with Step 10 fill it. OnDocumentLoaded sets Value back to 0.
            m_toolStripProgressBar.Maximum = 100;
			m_statusStrip.Items.Add(m_toolStripProgressBar);
		
			panel.Controls.Add(m_statusStrip);
	        panel.ResumeLayout(false);
			
			m_mainLayoutPanel.Dock = DockStyle.Fill;
		    m_mainLayoutPanel.Controls.Add(panel);
			this.Controls.Add(m_mainLayoutPanel);
            m_mainLayoutPanel.ResumeLayout(false);
			this.ResumeLayout(false);
      
			// NOTIFY THE CORRECT POSITION
			OnCursorMoved(this, new CursorEventArgs(new Point(0, 0)));
		    // Selects the XML tab, then computes the toolbar state directly, so the enabled states
		    // are set even if SelectedIndexChanged is not raised here.
		    m_tabCtrl.SelectedIndex = 0;
			UpdateToolbarButtons();

            //...................................
            //....: MONITOR FILES
            //...................................
            // Create a new FileSystemWatcher and set its properties for the xml file.
            xmlFileWatcher = new FileSystemWatcher();
            // Only last-write and file-name changes are watched, which gives the Changed, Renamed
            // and Deleted events below. Path and Filter are assigned later in OpenFileDocument,
            // and events stay off until then.
            xmlFileWatcher.NotifyFilter = (NotifyFilters.LastWrite | NotifyFilters.FileName);
            // Add event handlers.
            xmlFileWatcher.Changed += new FileSystemEventHandler(OnDocumentChanged);
            xmlFileWatcher.Renamed += new RenamedEventHandler(OnDocumentRenamed);
            xmlFileWatcher.Deleted += new FileSystemEventHandler(OnDocumentDeleted);
            // SynchronizingObject marshals watcher events onto this form's thread, so the handlers
            // can show message boxes and touch controls directly.
            xmlFileWatcher.SynchronizingObject = this;

            // Create a new FileSystemWatcher and set its properties for the xsd file.
            xsdFileWatcher = new FileSystemWatcher();
            xsdFileWatcher.NotifyFilter = (NotifyFilters.LastWrite | NotifyFilters.FileName);
            // Add event handlers.
            xsdFileWatcher.Changed += new FileSystemEventHandler(OnDocumentChanged);
            xsdFileWatcher.Renamed += new RenamedEventHandler(OnDocumentRenamed);
            xsdFileWatcher.Deleted += new FileSystemEventHandler(OnDocumentDeleted);
            xsdFileWatcher.SynchronizingObject = this;

            // Create a new FileSystemWatcher and set its properties for the xsl file.
            xslFileWatcher = new FileSystemWatcher();
            xslFileWatcher.NotifyFilter = (NotifyFilters.LastWrite | NotifyFilters.FileName);
            // Add event handlers.
            xslFileWatcher.Changed += new FileSystemEventHandler(OnDocumentChanged);
            xslFileWatcher.Renamed += new RenamedEventHandler(OnDocumentRenamed);
            xslFileWatcher.Deleted += new FileSystemEventHandler(OnDocumentDeleted);
            xslFileWatcher.SynchronizingObject = this;
            
            // send a welcome message to the messages panel
            StringBuilder builder = new StringBuilder();
            this.ShowMessage(builder.Append("Welcome to ").Append(Application.ProductName).Append(" ").Append(Program.Version).ToString(), eMessageType.eInfoMessage);
            builder = null;
        }

        /// <summary>
        /// Runs when the form is finalized: it deletes every temp file registered through AddFile
        /// and disposes the three watchers.
        /// </summary>
        ~MainForm()
        {
            m_tempFilesCollection.Delete();
            m_tempFilesCollection = null;

            xmlFileWatcher.EnableRaisingEvents = false;
            xmlFileWatcher.Dispose();
            xmlFileWatcher = null;

            xsdFileWatcher.EnableRaisingEvents = false;
            xsdFileWatcher.Dispose();
            xsdFileWatcher = null;

            xslFileWatcher.EnableRaisingEvents = false;
            xslFileWatcher.Dispose();
            xslFileWatcher = null;
        }
        #endregion

        #region EVENT METHODS

        /// <summary>
        /// Define what to do when a document changes outside the application
        /// </summary>
        private void OnDocumentChanged(object sender, FileSystemEventArgs e)
        {
            FileSystemWatcher watcher = sender as FileSystemWatcher;
            // Events are switched off while the modal question is open, so further Changed events
            // from the same save do not stack more dialogs. They are switched back on afterward,
            // whatever the answer.
            watcher.EnableRaisingEvents = false;

            if (MessageBox.Show("The file content was changed. Do you want to reload the document?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Reloading goes through the same extension routing as Open, which also re-aims
                // and re-enables the matching watcher.
                OpenFileDocument(e.FullPath);
            }
            watcher.EnableRaisingEvents = true;
        }

        private void OnDocumentDeleted(object sender, FileSystemEventArgs e)
        {
            // This only warns. The tab keeps its content, and the watcher keeps watching the now
            // missing name.
            MessageBox.Show("ATTENTION: the file was just deleted outside this application!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void OnDocumentRenamed(object sender, RenamedEventArgs e)
        {
            FileSystemWatcher watcher = sender as FileSystemWatcher;
            // As in OnDocumentChanged, events pause during the prompt. e.FullPath is the new name,
            // and reopening it retargets the watcher's Filter to that name.
            watcher.EnableRaisingEvents = false;

            if (MessageBox.Show("The file was renamed. Do you want to reload the new file?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                OpenFileDocument(e.FullPath);
            }

            watcher.EnableRaisingEvents = true;
        }

        private void OnFormClosing(object sender, FormClosingEventArgs args)
        {
            // Closing is refused while a load is running, whether it comes from Escape, the Exit
            // action or the window's close box.
            args.Cancel = (mbDocumentLoading);
        }

        private void OnFormActivated(object sender, EventArgs args)
        {
            if(msCmdLineArgs != null)
            {
                string[] sArgs = msCmdLineArgs;
                // The field is cleared before loading because OpenFileDocument pumps messages
                // through Application.DoEvents and shows message boxes, and either can raise
                // Activated again. Clearing first keeps the files from being opened twice.
                msCmdLineArgs = null;
                LoadDocumentsByCmdLine(sArgs);
            }
        }

        private void OnDocumentProgressLoading(object sender, EventArgs args)
        {
            // This is a direct cast, so loaders must raise this event with
            // DocumentProgressLoadingEventArgs or the line throws InvalidCastException.
            DocumentProgressLoadingEventArgs eArgs = (DocumentProgressLoadingEventArgs)args;
            mbDocumentLoading = true;

            m_toolStripProgressBar.Visible = true;
            m_toolStripProgressLabel.Visible = true;
            m_toolStripProgressLabel.Text = eArgs.StatusMessage;
            m_toolStripProgressBar.Step = eArgs.Step;
            // PerformStep adds Step to Value and stops at Maximum. Refresh repaints the strip at
            // once, so each step shows without waiting for a later paint.
            m_toolStripProgressBar.PerformStep();
            m_statusStrip.Refresh();
        }

        private void OnDocumentLoaded(object sender, EventArgs args)
        {
            // Hides and resets the label and the bar, then clears the loading flag. It ignores its
            // arguments, which is why OpenFileDocument can call it with null after a failed load.
            m_toolStripProgressLabel.Visible = false;
            m_toolStripProgressLabel.Text = string.Empty;
            m_toolStripProgressBar.Value = 0;
            m_toolStripProgressBar.Visible = false;

            mbDocumentLoading = false;
            m_statusStrip.Refresh();
        }

		/// <summary>
		/// Close the application if the ESC key is pressed
		/// </summary>
		private void OnButtonKeyPressed(object sender, KeyPressEventArgs args)
		{
			char key = args.KeyChar;
			//press ESC
			if(key == (char)Keys.Escape)
			{
				// Close still passes through OnFormClosing, so confirming here during a load does
				// not close the form.
				if(MessageBox.Show("Do you want to exit from the application?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					Close();
				}
			}
		}

		/// <summary>
		/// Manage the tool buttons when the tab is changed
		/// </summary>
		private void OnTabChanged(object sender, EventArgs args)
		{
			UpdateToolbarButtons();
		}

		/// <summary>
		/// Show the caret position
		/// </summary>
		private void OnCursorMoved(object sender, EventArgs args)
		{
            CursorEventArgs eArgs = (CursorEventArgs)args;
			// Y is the line and X the column, so the point (7, 3) shows as "Ln 3     Col 7".
			m_statusStrip.Items[0].Text = string.Concat("Ln ", eArgs.CursorPosition.Y, "     Col ", eArgs.CursorPosition.X);
		}

		private void OnMenuStripClick(object sender, EventArgs e)
		{
			string sXmlFileResult = null, sXsdFileResult =  null, sXslFileResult = null;
            TabPage resulTab;
            Control c;

            // Menu items and toolbar buttons both land here. The command comes from the sender's
            // Tag, so the sender must be a ToolStripItem.
            string sCommand = (string)(sender as ToolStripItem).Tag;
            // The extension comes from the selected tab's Tag, such as "xml". It is null on the
            // browser tab, where Open and Save As are disabled.
            string sExtension = (string)m_tabCtrl.SelectedTab.Tag;

            switch (sCommand)
            {
                // close the application
                case ACTION_EXIT:
        			Close();
                    break;

				// Open file
                case ACTION_OPEN:
			        OpenFileDialog oFileDlg = new OpenFileDialog();
			        oFileDlg.Title = "Select " + sExtension + " file...";
			        // For "xsd" the filter reads "xsd files (*.xsd)|*.xsd|All files (*.*)|*.*", so
			        // the tab's own type is listed first.
			        oFileDlg.Filter = sExtension + " files (*." + sExtension + ")|*." + sExtension + "|All files (*.*)|*.*";
			        oFileDlg.CheckFileExists = true;
			        oFileDlg.CheckPathExists = true;
			        oFileDlg.DefaultExt = sExtension;

			        if (oFileDlg.ShowDialog(this.Parent) != DialogResult.Cancel)
			        {
				        if (File.Exists(oFileDlg.FileName))
				        {
					        OpenFileDocument(oFileDlg.FileName);
				        }
			        }
			        oFileDlg = null;
                    break;

				// Save File
                case ACTION_SAVE:
                    // Watchers pause around the application's own write, so the save is not
                    // reported back as an outside change with a reload prompt.
                    this.EnableFileSystemWatchers = false;
                    ((DocumentPanel)m_tabCtrl.SelectedTab.Controls[0]).SaveDocument();
                    this.EnableFileSystemWatchers = true;
                    break;

				// Save As...
                case ACTION_SAVEAS:
			        SaveFileDialog sFileDlg = new SaveFileDialog();
			        sFileDlg.Title = "Save " + sExtension + " file...";
			        sFileDlg.Filter = sExtension + " files (*." + sExtension + ")|*." + sExtension + "|All files (*.*)|*.*";
			        sFileDlg.CheckPathExists = true;
			        sFileDlg.DefaultExt = sExtension;
			        if (sFileDlg.ShowDialog(this.Parent) != DialogResult.Cancel)
			        {
                        this.EnableFileSystemWatchers = false;
                        ((DocumentPanel)m_tabCtrl.SelectedTab.Controls[0]).SaveDocument(sFileDlg.FileName);
                        // Picks the watcher for the selected tab. Index 3, the XSL result, has no
                        // watcher and yields null; index 4 cannot occur because Save As is
                        // disabled on the browser tab.
                        FileSystemWatcher watcher = new FileSystemWatcher[] { xmlFileWatcher, xsdFileWatcher, xslFileWatcher, null }[m_tabCtrl.SelectedIndex];
                        if (watcher != null)
                        {
                            // The watcher now follows the new file name, so later outside edits to
                            // the saved copy are reported instead of edits to the old file.
                            watcher.Path = Path.GetDirectoryName(sFileDlg.FileName);
                            watcher.Filter = Path.GetFileName(sFileDlg.FileName);
                        }
                        this.EnableFileSystemWatchers = true;
                        // Recomputes Save's enabled state, which depends on the panel's
                        // AllowSaveDocument after the save.
                        UpdateToolbarButtons();
			        }
			        sFileDlg = null;
                    break;
				
				//find text
                case ACTION_FIND:
                    ((DocumentPanel)m_tabCtrl.SelectedTab.Controls[0]).FindReplaceText();
                    break;

				// Print document
                case ACTION_PRINT:
                    // Print works on both kinds of tab content: a DocumentPanel prints itself, and
                    // the browser tab's WebBrowser prints its loaded page.
                    c = m_tabCtrl.SelectedTab.Controls[0];
                    if (c is DocumentPanel)
                    {
                        DocumentPanel dPane = (DocumentPanel)c;
                        dPane.PrintDocument();
                    }
                    else if (c.GetType().Equals(m_webBrowser.GetType()))
                    {
                        WebBrowser browser = (WebBrowser)c;
                        browser.Print();
                    }
                    break;
				
				// Check well Formed validation
                case ACTION_CHECK:
                    try
                    {
                        ((DocumentPanel)m_tabCtrl.SelectedTab.Controls[0]).CheckDocument();
                        this.ShowMessage("Document successfully checked", eMessageType.eSuccessMessage);
                    }
                    catch (Exception ex)
                    {
                        this.ShowMessage(ex.Message, eMessageType.eErrorMessage);
                        // MoveCursorToError moves the caret only when the message text holds a
                        // line and position it can parse; otherwise the caret stays where it was.
                        MoveCursorToError(ex.Message, (DocumentPanel)m_tabCtrl.SelectedTab.Controls[0]);
                    }
                    break;

				//generate schema
                case ACTION_GENERATEXSD:
                    // The schema is always inferred from the XML tab, whatever tab is selected. It
                    // replaces the XSD tab's content, and that tab is then shown.
                    sXmlFileResult = ((DocumentPanel)m_tabCtrl.TabPages[(int)eDocumentTabs.eXml].Controls[0]).DocumentContent;
                    try
                    {
                        sXsdFileResult = this.BuildXsdSchema(sXmlFileResult);
                    }
                    catch (Exception ex)
                    {
                        this.ShowMessage(ex.Message, eMessageType.eErrorMessage);
                        // This break inside the catch leaves the switch, so the XSD tab keeps its
                        // previous content when inference fails.
                        break;
                    }
                    TabPage page = m_tabCtrl.TabPages[(int)eDocumentTabs.eXsd];
                    ((DocumentPanel)page.Controls[0]).DocumentContent = sXsdFileResult;
                    m_tabCtrl.SelectedTab = page;
                    break;

				//apply schema
                case ACTION_APPLYXSD:
                    sXmlFileResult = ((DocumentPanel)m_tabCtrl.TabPages[(int)eDocumentTabs.eXml].Controls[0]).DocumentContent;
                    sXsdFileResult = ((DocumentPanel)m_tabCtrl.TabPages[(int)eDocumentTabs.eXsd].Controls[0]).DocumentContent;
                    // The bool result is not used here; the validation dialog reports the outcome
                    // itself.
                    this.ApplyXsd2Xml(sXmlFileResult, sXsdFileResult);
                    break;

				//apply stylesheet
                case ACTION_APPLYXSL:
                    sXmlFileResult = ((DocumentPanel)m_tabCtrl.TabPages[(int)eDocumentTabs.eXml].Controls[0]).DocumentContent;
                    sXslFileResult = ((DocumentPanel)m_tabCtrl.TabPages[(int)eDocumentTabs.eXsl].Controls[0]).DocumentContent;

			        string out_xslResult =  this.ApplyXsl2Xml(sXmlFileResult, sXslFileResult);
                    // A null result means a document was empty or the stylesheet failed to load.
                    // An empty result comes from an output file the transform left empty,
                    // including when it threw. In both cases the result tab is left as it was.
                    if (!string.IsNullOrEmpty(out_xslResult))
                    {
                        resulTab = m_tabCtrl.TabPages[(int)eDocumentTabs.eXslResult];
                        ((DocumentPanel)resulTab.Controls[0]).DocumentContent = out_xslResult;
                        m_tabCtrl.SelectedTab = resulTab;
                    }
                    break;

				//refresh
                case ACTION_REFRESH:
                    try
                    {
                        ((DocumentPanel)m_tabCtrl.SelectedTab.Controls[0]).RefreshDocument();
                        this.ShowMessage("Document successfully checked", eMessageType.eSuccessMessage);
                    }
                    catch (Exception ex)
                    {
                        this.ShowMessage(ex.Message, eMessageType.eErrorMessage);
                        MoveCursorToError(ex.Message, (DocumentPanel)m_tabCtrl.SelectedTab.Controls[0]);
                    }
                    break;

                //open result in browser
                case ACTION_BROWSER:
                    // Shows the selected tab's current text rather than its saved file, so unsaved
                    // edits appear in the browser.
                    this.LoadDocumentInBrowser(((DocumentPanel)m_tabCtrl.SelectedTab.Controls[0]).DocumentContent, m_webBrowser, true);
                    break;

				//configuration
                case ACTION_CONFIGURE:
                    using (ConfigurationDialog options = new ConfigurationDialog())
                    {
                        options.ShowDialog();
                    }
                    break;

				//open help
                case ACTION_HELP:
        			// Help.html is expected next to the executable and opens in the browser tab.
        			m_webBrowser.Navigate("file://" + Path.Combine(Program.ExecutablePath, "Help.html"));
        			m_tabCtrl.SelectedTab = m_tabCtrl.TabPages[(int)eDocumentTabs.eBrowser];
                    break;

				//about
                case ACTION_ABOUT:
			        using(AboutDialog about = new AboutDialog())
			        {
				        about.ShowDialog();
			        }
                    break;
            }
		}

		#endregion
		
		#region PRIVATE METHODS

        /// <summary>
        /// Load the document into the web browser object passed as parameter
        /// </summary>
		private void LoadDocumentInBrowser(string sDocumentContent, WebBrowser browser, bool bSwitchTab)
		{
            // GetTempFileName creates a new, empty, uniquely named file in the temp folder on each
            // call, so every message and preview adds one more file until the collection deletes
            // them.
            string tmpFile = Path.GetTempFileName();

            // record the temp file into collecction to delete on application exit
            m_tempFilesCollection.AddFile(tmpFile, false);

            // write the document
            File.WriteAllText(tmpFile, sDocumentContent);
            
            // write the browser control
            browser.Navigate("file://" + tmpFile);
            // ShowMessage passes false, so a message never pulls the user away from the current
            // tab.
            if (bSwitchTab)
            {
                m_tabCtrl.SelectedTab = m_tabCtrl.TabPages[(int)eDocumentTabs.eBrowser];
            }
		}
		
		/// <summary>
		/// XML transformation by XSL stylesheet
		/// </summary>
		/// <param name="sXmlDoc">XML document</param>
		/// <param name="sXslDoc">XSL Stylesheet to apply</param>
        /// <returns>content of generated result xml file</returns>
		private string ApplyXsl2Xml(string sXmlDoc, string sXslDoc)
		{
            string sResult = null;

            // Both texts must be non-empty; otherwise an error message is shown and null is
            // returned.
            if ((!string.IsNullOrEmpty(sXmlDoc)) && (!string.IsNullOrEmpty(sXslDoc)))
			{
                XslCompiledTransform oTransform = new XslCompiledTransform();
                XmlTextReader oXslReader = new XmlTextReader(new StringReader(sXslDoc));
                // With no resolver, the reader fetches no external resource, such as a DTD, while
                // the stylesheet is read.
                oXslReader.XmlResolver = null;
                
                try
                {
                    oTransform.Load(oXslReader);
                }
                catch (Exception e)
                {
                    this.ShowMessage(e.Message, eMessageType.eErrorMessage);
                    // When the stylesheet fails to compile, the XSL tab is brought forward and
                    // null is returned before any temp file is written.
                    m_tabCtrl.SelectedTab = m_tabCtrl.TabPages[(int)eDocumentTabs.eXsl];
                    return sResult;
                }

                // Source and output both go through temp files because the transform runs by file
                // path. GetTempFileName has already created the output file, empty.
                string tmpXmlFile = Path.GetTempFileName();
                string tmpOutXmlFile = Path.GetTempFileName();

                // record the temp files into collecction to delete on application exit
                m_tempFilesCollection.AddFile(tmpXmlFile, false);
                m_tempFilesCollection.AddFile(tmpOutXmlFile, false);

                // write the source xml document
                File.WriteAllText(tmpXmlFile, sXmlDoc);

                //execute transformation
                try
                {
                    // A runtime transform error is reported but not returned. Execution continues,
                    // and the next read returns whatever the output file holds, possibly an empty
                    // string.
                    oTransform.Transform(tmpXmlFile, tmpOutXmlFile);
                }
                catch (Exception e)
                {
                    this.ShowMessage(e.Message, eMessageType.eErrorMessage);
                }

                sResult = File.ReadAllText(tmpOutXmlFile);
               
                tmpXmlFile = null;
                tmpOutXmlFile = null;
                oXslReader = null;
                oTransform = null;
            }
            else
            {
                this.ShowMessage("Missing xml or xsl document", eMessageType.eErrorMessage);
            }
            return sResult;
        }

		/// <summary>
		/// Xsd schema document apply to Xml
		/// </summary>
		/// <param name="sXmlDoc">Xml document</param>
		/// <param name="sXsdDoc">Xsd schema to apply</param>
        /// <returns>document is valid</returns>
		private bool ApplyXsd2Xml(string sXmlDoc, string sXsdDoc)
		{
            // launch the verification dialog
            SchemaValidationDialog sDlg = new SchemaValidationDialog();
            string currentDir = string.Empty;
            // The directory handed to the validation dialog comes from the XSD tab's file, else
            // the XML tab's file, else the process's current directory. With only an XML file
            // loaded from a folder named data, it is that data folder.
            string sFile = ((DocumentPanel)m_tabCtrl.TabPages[(int)eDocumentTabs.eXsd].Controls[0]).FileName;

            if (string.IsNullOrEmpty(sFile))
                 sFile = ((DocumentPanel)m_tabCtrl.TabPages[(int)eDocumentTabs.eXml].Controls[0]).FileName;

            if (!string.IsNullOrEmpty(sFile))
            {
                FileInfo fInfo = new FileInfo(sFile);
                currentDir = fInfo.DirectoryName;
                fInfo = null;
            }
            else
            {
                currentDir = Directory.GetCurrentDirectory();
            }
            bool isValid = sDlg.PerformValidation(sXmlDoc, sXsdDoc, currentDir, true);

            sDlg.Dispose();
            sDlg = null;
            return isValid;
        }

        /// <summary>
        /// Display custom messages to user
        /// </summary>
        /// <param name="sMessage">message content</param>
        /// <param name="eMsgType">type of message</param>
        private void ShowMessage(string sMessage, eMessageType eMsgType)
        {
            // The template is read from the Templates folder under the executable on every
            // message. It is a composite format string: {0} takes the icon path, {1} a colour
            // name, {2} the title and {3} the message. Any literal brace in the template must be
            // doubled, or string.Format throws FormatException.
            string sTemplateHTMLMessage = File.ReadAllText(Path.Combine(Program.ExecutablePath, "Templates/InfoMessage.html"));
            string sImagesPath = ImageManager.GetImagesPath(IconFormat.e22x22);

            // build message with custom template            
            switch (eMsgType)
            {
                case eMessageType.eErrorMessage:
                    sTemplateHTMLMessage = string.Format(sTemplateHTMLMessage, Path.Combine(sImagesPath, "dialog-error.png"), "RED", "Error", sMessage);
                    break;
                case eMessageType.eSuccessMessage:
                    sTemplateHTMLMessage = string.Format(sTemplateHTMLMessage, Path.Combine(sImagesPath, "dialog-ok-apply.png"), "DARKGREEN", "Success", sMessage);
                    break;
                case eMessageType.eInfoMessage:
                    sTemplateHTMLMessage = string.Format(sTemplateHTMLMessage, Path.Combine(sImagesPath, "dialog-information.png"), "BLUE", "Information", sMessage);
                    break;
                case eMessageType.eWarningMessage:
                    sTemplateHTMLMessage = string.Format(sTemplateHTMLMessage, Path.Combine(sImagesPath, "dialog-warning.png"), "ORANGE", "Warning", sMessage);
                    break;
            }
            // The finished page goes through a temp file into the messages browser without
            // switching tabs, replacing the previous message.
            this.LoadDocumentInBrowser(sTemplateHTMLMessage, m_webBrowserMessages,false);
        }

		/// <summary>
		/// Update the buttons of the toolbar depending on tab current selection
		/// </summary>
		private void UpdateToolbarButtons()
		{
			string sToolName = null;
			// Enabled states are recomputed for each tagged toolbar button from the selected index
			// alone, plus AllowSaveDocument for Save. Each result is copied to the matching menu
			// item, so toolbar and menu agree for those actions.
			int nSelectedTab = m_tabCtrl.SelectedIndex;
			
			foreach(ToolStripItem item in m_docToolbar.Items)
			{
				sToolName = (string)item.Tag;
				// Separators carry no Tag and are skipped.
				if(!string.IsNullOrEmpty(sToolName))
				{
					switch(sToolName)
					{
						case ACTION_OPEN:
							item.Enabled = ((nSelectedTab == (int)eDocumentTabs.eXml) || (nSelectedTab == (int)eDocumentTabs.eXsd) || (nSelectedTab == (int)eDocumentTabs.eXsl));
							m_subMnuFileOpen.Enabled = item.Enabled;
							break;
						case ACTION_SAVE:
							// Save needs an XML, XSD or XSL tab and that panel's
							// AllowSaveDocument, so the result and browser tabs never allow it.
							// The short-circuit && keeps the DocumentPanel cast from running on
							// the browser tab, whose Controls[0] is a WebBrowser.
							item.Enabled = ((nSelectedTab == (int)eDocumentTabs.eXml) || (nSelectedTab == (int)eDocumentTabs.eXsd) || (nSelectedTab == (int)eDocumentTabs.eXsl)) && 
												((DocumentPanel)m_tabCtrl.SelectedTab.Controls[0]).AllowSaveDocument;
							m_subMnuFileSave.Enabled = item.Enabled;
							break;
						case ACTION_SAVEAS:
							// Save As stays available on the XSL result tab, so a transform result
							// can be written out, but not on the browser tab.
							item.Enabled = !(nSelectedTab == (int)eDocumentTabs.eBrowser);
							m_subMnuFileSaveAs.Enabled = item.Enabled;
							break;
						case ACTION_FIND:
							// Find, like browser view and check below, also works on the XSL
							// result tab.
							item.Enabled = ((nSelectedTab == (int)eDocumentTabs.eXml) || (nSelectedTab == (int)eDocumentTabs.eXsd) || (nSelectedTab == (int)eDocumentTabs.eXsl) || (nSelectedTab == (int)eDocumentTabs.eXslResult));
							m_subMnuEditFind.Enabled = item.Enabled;
							break;
						case ACTION_BROWSER:
							item.Enabled = ((nSelectedTab == (int)eDocumentTabs.eXml) || (nSelectedTab == (int)eDocumentTabs.eXsd) || (nSelectedTab == (int)eDocumentTabs.eXsl) || (nSelectedTab == (int)eDocumentTabs.eXslResult));
							m_subMnuDocumentsBrowser.Enabled = item.Enabled;
							break;
						case ACTION_CHECK:
							item.Enabled = ((nSelectedTab == (int)eDocumentTabs.eXml) || (nSelectedTab == (int)eDocumentTabs.eXsd) || (nSelectedTab == (int)eDocumentTabs.eXsl) || (nSelectedTab == (int)eDocumentTabs.eXslResult));
							m_subMnuDocumentsCheck.Enabled = item.Enabled;
							break;
						// Validate and apply-stylesheet are left as they are. So are print,
						// generate, configure, help and about, none of which is ever disabled
						// here.
						case ACTION_APPLYXSD:
							break;
						case ACTION_APPLYXSL:
							break;
						case ACTION_REFRESH:
							// Refresh is limited to the three editable source tabs and excludes
							// the XSL result.
							item.Enabled = ((nSelectedTab == (int)eDocumentTabs.eXml) || (nSelectedTab == (int)eDocumentTabs.eXsd) || (nSelectedTab == (int)eDocumentTabs.eXsl));
							m_subMnuDocumentsRefresh.Enabled = item.Enabled;
							break;
					}
				}
			}
		}

        /// <summary>
        /// Move caret position to error if can be detected
        /// </summary>
        /// <param name="sExceptionMessage">exception error message</param>
        /// <param name="docPnl">document to manage</param>
        private void MoveCursorToError(string sExceptionMessage, DocumentPanel docPnl)
        {
            string[] asParts = sExceptionMessage.Split('.');
            string[] asSplat = null;

            if (asParts.Length > 1)
            {
                sExceptionMessage = asParts[asParts.Length - 2];
                asSplat = sExceptionMessage.Split(',');
                if (asSplat.Length == 2)
                {
                    sExceptionMessage = asSplat[0].Trim();
                    // After trimming, the text following the first space is taken as the number:
                    // "3" for the row here, and "7" for the column below.
                    string sRow = sExceptionMessage.Substring(sExceptionMessage.IndexOf(' ') + 1).Trim();

                    sExceptionMessage = asSplat[1].Trim();
                    string sCol = sExceptionMessage.Substring(sExceptionMessage.IndexOf(' ') + 1).Trim();

                    int iRow = 0;
                    int iCol = 0;
                    // Both must parse as integers; a message without this shape leaves the caret
                    // unchanged.
                    if (int.TryParse(sRow, out iRow) && int.TryParse(sCol, out iCol))
                    {
                        // X is the column and Y the row, matching how OnCursorMoved prints them.
                        docPnl.CursorPosition = new Point(iCol, iRow);
                    }
                }
            }
        }

        /// <summary>
        /// Load a document to be called by the app with command args
        /// </summary>
        /// <param name="sArrayFiles">paths array to load</param>
        private void LoadDocumentsByCmdLine(string[] sArrayFiles)
        {
            if (sArrayFiles != null)
            {
                // At most three paths are opened, so five arguments open only the first three.
                // Each goes to its tab by extension, so with two .xml files the second one stays
                // loaded.
                int max = Math.Min(sArrayFiles.Length, 3);
                for (int i = 0; i < max; i++)
                {
                    OpenFileDocument(sArrayFiles[i]);
                }
            }
        }

		/// <summary>
		/// Load document to specified tab manager
		/// </summary>
		/// <param name="sFilePath">file to load</param>
		private void OpenFileDocument(string sFilePath)
		{
			// A path that does not exist is ignored without a message.
			if(File.Exists(sFilePath))
			{
				//... OPEN THE SELECTED FILE
				FileInfo orgFileInfo = new FileInfo(sFilePath);
				long lFileSize = orgFileInfo.Length;

                // Files up to 65536 bytes go to an editor tab. A file of 65537 bytes or more is
                // rendered in the browser tab instead.
                if (lFileSize <= 65536) // 64Kb
                {
                    DocumentPanel docPanel = null;
                    TabPage docPanelPage = null;

                    // The extension is lowercased, so "Data.XML" goes to the XML tab. Any other
                    // extension returns here without a message, before the tab or any watcher
                    // changes.
                    switch (orgFileInfo.Extension.ToLower())
                    {
                        case ".xml":
                            docPanelPage = m_tabCtrl.TabPages[(int)eDocumentTabs.eXml];
                            docPanel = (DocumentPanel)docPanelPage.Controls[0];

                            // The watcher is stopped before Path and Filter change and restarted
                            // afterward, so it then reports only this one file in its folder.
                            xmlFileWatcher.EnableRaisingEvents = false;
                            xmlFileWatcher.Path = orgFileInfo.DirectoryName;
                            xmlFileWatcher.Filter = orgFileInfo.Name;
                            xmlFileWatcher.EnableRaisingEvents = true;
                            break;
                        case ".xsd":
                            docPanelPage = m_tabCtrl.TabPages[(int)eDocumentTabs.eXsd];
                            docPanel = (DocumentPanel)docPanelPage.Controls[0];

                            xsdFileWatcher.EnableRaisingEvents = false;
                            xsdFileWatcher.Path = orgFileInfo.DirectoryName;
                            xsdFileWatcher.Filter = orgFileInfo.Name;
                            xsdFileWatcher.EnableRaisingEvents = true;
                            break;
                        case ".xsl":
                            docPanelPage = m_tabCtrl.TabPages[(int)eDocumentTabs.eXsl];
                            docPanel = (DocumentPanel)docPanelPage.Controls[0];

                            xslFileWatcher.EnableRaisingEvents = false;
                            xslFileWatcher.Path = orgFileInfo.DirectoryName;
                            xslFileWatcher.Filter = orgFileInfo.Name;
                            xslFileWatcher.EnableRaisingEvents = true;
                            break;
                        default:
                            return;
                    }

                    m_tabCtrl.SelectedTab = docPanelPage;

                    // Shows the wait cursor, and DoEvents lets the tab switch and the cursor paint
                    // before the load starts.
                    Application.UseWaitCursor = true;
                    Application.DoEvents();

                    try
                    {
                        // On success the toolbar is recomputed, because Save depends on the newly
                        // loaded panel's AllowSaveDocument.
                        docPanel.LoadDocument(sFilePath);
                        this.UpdateToolbarButtons();
                        this.ShowMessage("Document successfully loaded", eMessageType.eSuccessMessage);
                    }
                    catch (Exception e)
                    {
                        // On failure the error is shown and the caret is moved to any parsable
                        // position. OnDocumentLoaded then clears mbDocumentLoading, so the form
                        // can be closed again.
                        this.ShowMessage(e.Message, eMessageType.eErrorMessage);
                        MoveCursorToError(e.Message, docPanel);
                        //end progress bar explictly with exception
                        OnDocumentLoaded(this, null);
                    }

                    Application.UseWaitCursor = false;
                }
                else
                {
                    this.ShowMessage("Due to Framework 2.0 limitations, the editor cannot load documents larger than 64KB." + Environment.NewLine + 
                        "The document will be loaded into the browser tab.", 
                        eMessageType.eWarningMessage);

                    // No watcher is aimed at a file shown this way.
                    this.LoadDocumentInBrowser(File.ReadAllText(sFilePath), m_webBrowser, true);
                }
				orgFileInfo = null;
			}
		}

		/// <summary>
		/// Infers a schema from the XML text through DataSet. ReadXml builds tables and columns
		/// from the element structure, and WriteXmlSchema writes that structure as XSD into the
		/// StringBuilder. Read errors, such as malformed XML, propagate to ACTION_GENERATEXSD,
		/// which shows them.
		/// </summary>
		private string BuildXsdSchema(string sXmlDoc)
		{
            DataSet sDataSet = new DataSet();
            sDataSet.ReadXml(new StringReader(sXmlDoc));

            StringBuilder sb = new StringBuilder();
            // No encoding declaration: the schema is saved and loaded as UTF-8 text, not as the builder's UTF-16
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            sDataSet.WriteXmlSchema(XmlWriter.Create(sb, settings));

            return sb.ToString();
		}

		/// <summary>
		/// Builds the menu bar and adds it to m_mainLayoutPanel. It must run after that panel
		/// exists and before the panel holding the toolbar is added, so the menu comes first. Every
		/// item is made through CreateMenuItem, so its clicks follow the same dispatch as the
		/// toolbar.
		/// </summary>
		private void CreateMenu()
		{
			MenuStrip menuStrip = new MenuStrip();
			menuStrip.Dock = DockStyle.Top;
			
			//File
			ToolStripMenuItem menuFile = new ToolStripMenuItem("&File");
			// The braces after each Add only group that menu's items.
			menuStrip.Items.Add(menuFile);
            {
                CreateMenuItem(ref m_subMnuFileOpen, menuFile, "Open file...", "document-open.png", ACTION_OPEN);
                CreateMenuItem(ref m_subMnuFileSave, menuFile, "Save file", "document-save.png", ACTION_SAVE);
                CreateMenuItem(ref m_subMnuFileSaveAs, menuFile, "Save file as...", "document-save-as.png", ACTION_SAVEAS);
                menuFile.DropDownItems.Add(new ToolStripSeparator());
                CreateMenuItem(ref m_subMnuFilePrint, menuFile, "Print...", "printer.png", ACTION_PRINT);
                menuFile.DropDownItems.Add(new ToolStripSeparator());
                CreateMenuItem(ref m_subMnuFilePrint, menuFile, "Exit", "system-shutdown.png", ACTION_EXIT);
            }
		
			//Edit
			ToolStripMenuItem menuEdit = new ToolStripMenuItem("&Edit");
			menuStrip.Items.Add(menuEdit);
            {
                CreateMenuItem(ref m_subMnuEditFind, menuEdit, "Find/Replace...", "edit-find.png", ACTION_FIND);
            }
			
			//Document
            ToolStripMenuItem menuDocument = new ToolStripMenuItem("&Documents");
			menuStrip.Items.Add(menuDocument);
            {
                CreateMenuItem(ref m_subMnuDocumentsCheck, menuDocument, "Verify 'well-formed' compliance", "tools-check-spelling.png", ACTION_CHECK); 
                CreateMenuItem(ref m_subMnuDocumentsRefresh, menuDocument, "Refresh", "view-refresh.png", ACTION_REFRESH);
                CreateMenuItem(ref m_subMnuDocumentsBrowser, menuDocument, "Load document into browser", "konqueror.png", ACTION_BROWSER);
                menuDocument.DropDownItems.Add(new ToolStripSeparator());
                CreateMenuItem(ref m_subMnuDocumentsXsdSchemaGenerate, menuDocument, "Generate Xsd schema by Xml document", "games-solve.png", ACTION_GENERATEXSD);
                CreateMenuItem(ref m_subMnuDocumentsXsdSchemaValidate, menuDocument, "Validate Xml by Xsd schema", "preferences-plugin-script.png", ACTION_APPLYXSD);
                CreateMenuItem(ref m_subMnuDocumentsApplyXslStylesheet, menuDocument, "Apply Xsl stylesheet to Xml", "system-run.png", ACTION_APPLYXSL);
            }

			//Tools
			ToolStripMenuItem menuTools = new ToolStripMenuItem("&Tools");
			menuStrip.Items.Add(menuTools);
            {
                CreateMenuItem(ref m_subMnuToolsOptions, menuTools, "Options...", "configure.png", ACTION_CONFIGURE);
            }
			
			//Help
			ToolStripMenuItem menuHelp = new ToolStripMenuItem("&Help");
			menuStrip.Items.Add(menuHelp);
            {
                CreateMenuItem(ref m_subMnuTHelpHelp, menuHelp, "Help...",  "help-contents.png", ACTION_HELP);
                CreateMenuItem(ref m_subMnuTHelpAbout, menuHelp, "About...", "help-about.png", ACTION_ABOUT);
            }
			m_mainLayoutPanel.Controls.Add(menuStrip);
		}

		/// <summary>
		/// Stores the new item in the field passed by ref, so UpdateToolbarButtons can enable or
		/// disable it later. Setting Tag to the command lets OnMenuStripClick dispatch it like the
		/// matching toolbar button.
		/// </summary>
		private void CreateMenuItem(ref ToolStripMenuItem menuItem, ToolStripMenuItem menuParent, string description, string imageFileName, string command)
		{
			menuItem = new ToolStripMenuItem(description);
            menuItem.Image = ImageManager.GetImageIcon(IconFormat.e22x22, imageFileName);
			menuItem.Click  += new EventHandler(OnMenuStripClick);
			menuItem.Tag = command;
			menuParent.DropDownItems.Add(menuItem);
		}

        /// <summary>
        /// Change automatically record filesystem events
        /// </summary>
        private bool EnableFileSystemWatchers
        {
            set
            {
                // A watcher is switched only when its Path names an existing directory, so
                // watchers not yet aimed at a file by OpenFileDocument or Save As stay off.
                // Callers set this to false before their own writes and to true afterward.
                if (Directory.Exists(this.xmlFileWatcher.Path))
                {
                    this.xmlFileWatcher.EnableRaisingEvents = value;
                }
                if (Directory.Exists(this.xsdFileWatcher.Path))
                {
                    this.xsdFileWatcher.EnableRaisingEvents = value;
                }
                if (Directory.Exists(this.xslFileWatcher.Path))
                {
                    this.xslFileWatcher.EnableRaisingEvents = value;
                }
            }
        }

		#endregion
    }
}
