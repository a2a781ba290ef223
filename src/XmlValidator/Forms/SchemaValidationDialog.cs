/*
 * Checks an XML text against an XSD text and shows the errors and warnings found.
 * PerformValidation writes both texts to temporary files and builds reader settings from the main
 * schema plus every xs:import schema, which it finds in a library folder or in a folder the user
 * picks. It then reads the XML through a validating reader, and each validation event or caught
 * exception becomes a SchemaValidationError in one static list. When results are requested, that
 * list is bound to the grid, the label shows the outcome, and the form opens modally. Selecting a
 * row copies its description into the text box below the grid.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;

using System.IO;

using XmlValidator.Common;
using XmlValidator.Controls;

namespace XmlValidator.Forms
{
    internal class SchemaValidationDialog : Form
    {

        #region Attributes

        /// <summary>
        /// Static because the static ValidationCallBack appends to it, so every instance shares it.
        /// The constructor and each PerformValidation clear it, which also empties the results of
        /// any other open instance.
        /// </summary>
        private static List<SchemaValidationError> mListSchemaErrors;

        private Label mLblResultMessage;
        private DataGridView mGrdErrors;
        private TextBox mTxtExtendedDescription;
        /// <summary>
        /// Sits between the error list and the grid; the columns below pick SchemaValidationError
        /// properties by DataPropertyName.
        /// </summary>
        private BindingSource mGridBindingSource;

        #endregion


        /// <summary>
        /// Constructor
        /// </summary>
        public SchemaValidationDialog() {

            Text = "Validation schema results";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Size = new Size( 600, 300 );
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            KeyPreview = true;
            // KeyPreview lets the form see keys before the focused child does, so Escape or Enter
            // closes the dialog from any control.
            this.KeyPress += new KeyPressEventHandler( OnButtonKeyPressed );

            // Grid goes in row 0, result label in row 1, description box in row 2 and OK button in
            // row 3, with height shares of 60, 10, 20 and 10 percent.
            TableLayoutPanel lLayoutContent = new TableLayoutPanel();
            lLayoutContent.RowCount = 3;
            lLayoutContent.ColumnCount = 1;
            lLayoutContent.Dock = DockStyle.Fill;
            lLayoutContent.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 100 ) );
            lLayoutContent.RowStyles.Add( new RowStyle( SizeType.Percent, 60F ) );
            lLayoutContent.RowStyles.Add( new RowStyle( SizeType.Percent, 10F ) );
            lLayoutContent.RowStyles.Add( new RowStyle( SizeType.Percent, 20F ) );
            lLayoutContent.RowStyles.Add( new RowStyle( SizeType.Percent, 10F ) );
            lLayoutContent.Padding = new Padding( 5, 5, 5, 5 );
            // Layout is suspended while the children are added and resumed once at the end, so the
            // table is not laid out again for every control.
            this.SuspendLayout();
            lLayoutContent.SuspendLayout();

            mGrdErrors = new DataGridView();
            mGridBindingSource = new BindingSource();
            mGrdErrors.DataSource = mGridBindingSource;
            mGrdErrors.Dock = DockStyle.Fill;
            mGrdErrors.RowHeadersVisible = false;
            mGrdErrors.ColumnHeadersVisible = false;
            // When Program.IsMonoFramework is false, columns size to their cell content and the
            // scroll bars handle overflow; otherwise the columns stretch to fill the grid width.
            if ( !Program.IsMonoFramework )
            {
                mGrdErrors.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCellsExceptHeader;
            }
            else
            {
                mGrdErrors.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            }
            mGrdErrors.AllowUserToResizeColumns = true;
            mGrdErrors.AllowUserToAddRows = false;
            mGrdErrors.ScrollBars = ScrollBars.Both;
            mGrdErrors.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            mGrdErrors.MultiSelect = false;
            // Both events update the description, so keyboard navigation refreshes it as well as
            // mouse clicks.
            mGrdErrors.Click += new EventHandler( OnDataGridViewClick );
            mGrdErrors.SelectionChanged += new EventHandler( OnDataGridViewClick );

            DataGridViewCellStyle lCellStyle = new DataGridViewCellStyle();
            lCellStyle.BackColor = Color.LightYellow;
            mGrdErrors.AlternatingRowsDefaultCellStyle = lCellStyle;

            // Column order matters: OnDataGridViewClick reads cell index 2, which must stay the
            // Description column.
            DataGridViewImageColumn lTypeIconCol = new DataGridViewImageColumn();
            lTypeIconCol.DataPropertyName = "SeverityTypeIcon";

            DataGridViewTextBoxColumn lTypeCol = new DataGridViewTextBoxColumn();
            lTypeCol.DataPropertyName = "SeverityType";

            DataGridViewTextBoxColumn lContentCol = new DataGridViewTextBoxColumn();
            lContentCol.DataPropertyName = "Description";

            mGrdErrors.Columns.AddRange( new DataGridViewColumn[] { lTypeIconCol, lTypeCol, lContentCol } );

            lLayoutContent.Controls.Add( mGrdErrors, 0, 0 );
            mLblResultMessage = new Label();
            mLblResultMessage.Dock = DockStyle.Fill;
            mLblResultMessage.Font = new Font( mLblResultMessage.Font, FontStyle.Bold );
            lLayoutContent.Controls.Add( mLblResultMessage, 0, 1 );

            mTxtExtendedDescription = new TextBox();
            mTxtExtendedDescription.ReadOnly = true;
            mTxtExtendedDescription.ScrollBars = ScrollBars.Both;
            mTxtExtendedDescription.Multiline = true;
            mTxtExtendedDescription.WordWrap = true;
            mTxtExtendedDescription.Dock = DockStyle.Fill;
            lLayoutContent.Controls.Add( mTxtExtendedDescription, 0, 2 );

            // The OK button only closes the form; the results stay in the static list until the
            // next reset.
            CustomButton lBtnOk = new CustomButton( "&Ok", "ok", CustomButtonType.eButtonType_Confirm );
            lBtnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            lBtnOk.Click += new EventHandler( OnOkClicked );
            lBtnOk.NotifyDefault( true );
            lLayoutContent.Controls.Add( lBtnOk, 0, 3 );

            this.Controls.Add( lLayoutContent );
            this.ResumeLayout( false );
            lLayoutContent.ResumeLayout( false );

            // Starts each dialog with an empty shared list.
            ResetListSchemaErrors();

        } // SchemaValidationDialog


        /// <summary>
        /// Creates the shared list only once and afterwards only empties it, so a grid already
        /// bound to this list object keeps a valid source.
        /// </summary>
        private void ResetListSchemaErrors()
        {
            if ( mListSchemaErrors == null )
            {
                mListSchemaErrors = new List<SchemaValidationError>();
            }
            mListSchemaErrors.Clear();
        }



        /// <summary>
        /// Perform validation
        /// </summary>
        /// <param name="sXmlDoc"></param>
        /// <param name="sXsdDoc"></param>
        /// <param name="sLibraryPath"></param>
        /// <param name="bShowResults"></param>
        /// <returns></returns>
        public bool PerformValidation( string sXmlDoc, string sXsdDoc, string sLibraryPath, bool bShowResults )
        {
            string lsResultDescription = string.Empty;
            // Set to true only after the XML was read to the end with nothing collected.
            bool lbSuccess = false;

            // If the input parameters are ok
            if ( !string.IsNullOrEmpty( sXmlDoc ) && !string.IsNullOrEmpty( sXsdDoc ) )
            {

                // Clears earlier results so that the count check after reading sees only this run.
                ResetListSchemaErrors();

                // Initialize xml/xsd document temporary holders
                TempFileCollection lTempFiles = new TempFileCollection();
                lTempFiles.KeepFiles = false;
                string lsXmlDocPath = Path.GetTempFileName();
                lTempFiles.AddFile( lsXmlDocPath, false );
                string lsXsdDocPath = Path.GetTempFileName();
                lTempFiles.AddFile( lsXsdDocPath, false );

                // Save both documents in temporary directory
                File.WriteAllText( lsXmlDocPath, sXmlDoc );
                File.WriteAllText( lsXsdDocPath, sXsdDoc );

                // Opened before the try blocks so it can be closed after them whether or not
                // schema setup failed.
                FileStream lXmlDocStream = new FileStream( lsXmlDocPath, FileMode.Open );

                XmlReaderSettings lReaderSettings = null;

                try
                {
                    // Load xsd xml document
                    XmlDocument lXsdDocument = new XmlDocument();
                    // With no resolver, loading the XSD fetches no external resources; only its
                    // own text is parsed.
                    lXsdDocument.XmlResolver = null;
                    lXsdDocument.Load( lsXsdDocPath );

                    // Find out import elements inside xsd document
                    XmlNodeList lImportsList = lXsdDocument.GetElementsByTagName( "import", XmlSchema.Namespace );

                    lXsdDocument = null;

                    // Initialize the reader settings with xsd document information found
                    lReaderSettings = new XmlReaderSettings();
                    lReaderSettings.Schemas.Add( null, "file://" + lsXsdDocPath );

                    // Process all involved namespaces
                    List<string> lListNamespaces = new List<string>();
                    if ( lImportsList.Count > 0 )
                    {

                        foreach ( XmlNode lImportNode in lImportsList )
                        {

                            // Both attributes must exist. A missing one throws when Value is read,
                            // and the outer catch turns that into an error entry.
                            string lsSchemaFolderLocation = lImportNode.Attributes["schemaLocation"].Value;
                            string lsNamespace = lImportNode.Attributes["namespace"].Value;
                            lListNamespaces.Add( lsNamespace );

                            System.Text.StringBuilder lsbSchemaPath = new System.Text.StringBuilder();
                            lsbSchemaPath.Append( "file://" );
                            if ( !Path.IsPathRooted( lsSchemaFolderLocation ) )
                            {
                                // With no library path, a folder dialog opens once for each
                                // relative import. Cancelling throws, which aborts the schema
                                // setup and records the message as an error.
                                if ( string.IsNullOrEmpty( sLibraryPath ) )
                                {
                                    FolderBrowserDialog lFolderDialog = new FolderBrowserDialog();
                                    if ( lFolderDialog.ShowDialog() != DialogResult.Cancel )
                                    {
                                        lsbSchemaPath.Append( Path.Combine( lFolderDialog.SelectedPath, lsSchemaFolderLocation ) );
                                    }
                                    else
                                    {
                                        throw new Exception( "No library's directory selected. You need to select a directory for the library schema." );
                                    }
                                    lFolderDialog = null;
                                }
                                else
                                {
                                    lsbSchemaPath.Append( Path.Combine( sLibraryPath, lsSchemaFolderLocation ) );
                                }
                            }
                            else
                            {
                                lsbSchemaPath.Append( lsSchemaFolderLocation );
                            }
                            lReaderSettings.Schemas.Add( null, lsbSchemaPath.ToString() );
                            lsbSchemaPath = null;
                        }
                    }

                    // Finish setting reader
                    lReaderSettings.ValidationType = ValidationType.Schema;
                    // Starts with no flags and adds each option that CustomSettings enables.
                    // Without ReportValidationWarnings, only errors reach the callback.
                    lReaderSettings.ValidationFlags = XmlSchemaValidationFlags.None;
                    if ( CustomSettings.XsdReportValidationWarnings )
                    {
                        lReaderSettings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
                    }
                    if ( CustomSettings.XsdProcessIdentityConstraints )
                    {
                        lReaderSettings.ValidationFlags |= XmlSchemaValidationFlags.ProcessIdentityConstraints;
                    }
                    if ( CustomSettings.XsdProcessSchemaLocation )
                    {
                        lReaderSettings.ValidationFlags |= XmlSchemaValidationFlags.ProcessSchemaLocation;
                    }
                    // With a handler attached, validation problems are passed to
                    // ValidationCallBack rather than thrown while reading.
                    lReaderSettings.ValidationEventHandler += new ValidationEventHandler( ValidationCallBack );

                    // Compiling resolves references between the added schemas. A schema that fails
                    // to compile throws, and the catch below records the failure.
                    lReaderSettings.Schemas.Compile();

                    // Process all involved namespaces
                    if ( lImportsList.Count > 0 )
                    {

                        XmlSchema lMainXmlSchema = null;
                        XmlSchema lImportedXmlSchema = null;
                        foreach ( string lsNamespace in lListNamespaces )
                        {

                            // Find schemas
                            foreach ( XmlSchema lXmlSchema in lReaderSettings.Schemas.Schemas() )
                            {

                                // For each imported namespace, the schema with that target
                                // namespace becomes the import. The schema whose namespace is
                                // none of the imported ones is the main one.
                                if ( lXmlSchema.TargetNamespace == lsNamespace )
                                {
                                    lImportedXmlSchema = lXmlSchema;
                                }
                                else if ( !lListNamespaces.Contains( lXmlSchema.TargetNamespace ) )
                                {
                                    lMainXmlSchema = lXmlSchema;
                                }

                            }

                            // Merge both schemas
                            XmlSchemaImport lImport = new XmlSchemaImport();
                            lImport.Namespace = lsNamespace;
                            lImport.Schema = lImportedXmlSchema;

                            // Reprocess refuses an empty targetNamespace; the main schema's own namespace stays
                            if ( string.IsNullOrEmpty( lMainXmlSchema.TargetNamespace ) )
                                lMainXmlSchema.TargetNamespace = null;
                            lMainXmlSchema.Includes.Add( lImport );

                        }

                        // The main schema object was changed after it was added, so it is
                        // reprocessed and the whole set compiled again before use.
                        lReaderSettings.Schemas.Reprocess( lMainXmlSchema );
                        lReaderSettings.Schemas.Compile();

                    }

                }
                catch ( Exception e )
                {
                    // The exception message becomes an error entry, so lbSuccess stays false even
                    // if the read below completes. Validation is still attempted with whatever
                    // settings were built.
                    mListSchemaErrors.Add( new SchemaValidationError( XmlSeverityType.Error, e.Message ) );
                }

                // Create the xml reader and validate the document
                try
                {

                    // Reading every node to the end is what drives validation; the loop body has
                    // nothing to do. Malformed XML throws an XmlException, which is caught below.
                    XmlReader lXmlReader = XmlReader.Create( lXmlDocStream, lReaderSettings );
                    while ( lXmlReader.Read() )
                    {
                    }

                    // Any entry fails the run, including warnings, because the callback stores
                    // every severity.
                    lbSuccess = ( mListSchemaErrors.Count == 0 );
                    lXmlReader = null;

                }
                catch ( Exception e )
                {
                    mListSchemaErrors.Add( new SchemaValidationError( XmlSeverityType.Error, e.Message ) );
                }

                // Close stream
                lXmlDocStream.Close();
                lXmlDocStream = null;
                lReaderSettings = null;

                // Delete temporary files
                lTempFiles.Delete();
                lTempFiles = null;

            }
            else
            {
                mListSchemaErrors.Add( new SchemaValidationError( XmlSeverityType.Error, "Missing xml or xsd document" ) );
            }

            // Show results
            if ( bShowResults )
            {

                // A List raises no change notifications, so ResetBindings(true) makes the grid
                // pick up the current contents.
                mGridBindingSource.DataSource = mListSchemaErrors;
                mGridBindingSource.ResetBindings( true );
                mGrdErrors.DataSource = mListSchemaErrors;

                if ( lbSuccess && mListSchemaErrors.Count == 0 )
                {
                    mLblResultMessage.Text = "Validation successfully";
                    mLblResultMessage.ForeColor = Color.DarkGreen;
                }
                else
                {
                    mLblResultMessage.Text = "Validation failed" + Environment.NewLine + lsResultDescription.Trim();
                    mLblResultMessage.ForeColor = Color.Red;
                }
                // Modal: PerformValidation returns its result only after the user closes the
                // dialog.
                ShowDialog();
            }

            return lbSuccess;

        } // PerformValidation


        /// <summary>
        /// Collects the validation messages
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private static void ValidationCallBack( object sender, ValidationEventArgs args )
        {
            // Records every severity with its message; runs synchronously during Read or Compile
            // on the calling thread.
            mListSchemaErrors.Add( new SchemaValidationError( args.Severity, args.Message ) );
        } // ValidationCallBack





        #region UI Editor Events

        /// <summary>
        /// Captures the escape and enter keys
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnButtonKeyPressed( Object sender, KeyPressEventArgs args )
        {
            // Keys.Escape and Keys.Enter cast to char give the ESC and carriage-return characters
            // that KeyPress delivers.
            switch ( args.KeyChar )
            {
                case (char)Keys.Escape:
                case (char)Keys.Enter:                    
					OnOkClicked( sender, null );
                    break;
            }
        } // OnButtonKeyPressed


        /// <summary>
        /// Closes the form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnOkClicked( object sender, EventArgs args )
        {
            Close();
        }


        /// <summary>
        /// Shows the extended description when clicking on a row
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnDataGridViewClick( object sender, EventArgs args )
        {
            // Guards the case of no selected row, for example while the grid is being rebound;
            // cell 2 holds the Description.
            if ( mGrdErrors.SelectedRows.Count > 0 )
            {
                mTxtExtendedDescription.Text = mGrdErrors.SelectedRows[0].Cells[2].Value.ToString();
            }
        } // OnDataGridViewClick

        #endregion

    } // SchemaValidationDialog

} // XmlValidator.Forms
