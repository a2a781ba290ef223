/*
 * A Windows Forms tool that checks an XML document against an XSD schema file. The user pastes or
 * imports XML text into the input box, picks a schema file whose path is placed in a disabled text
 * box, then presses Validate. The validate handler needs both inputs to be non-blank, reads the
 * whole document through a schema-validating reader, and writes a success message, the schema
 * error message or the full exception text to the result box. Reset clears all three boxes, and
 * the designer code lays out the controls and wires each button's Click handler.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;

namespace Prisano.Tools.XmlValidator
{
    public class MainForm : System.Windows.Forms.Form
    {
        #region Windows Designer Variable Declartions

        private System.Windows.Forms.Label instructionsLabel;
        private System.Windows.Forms.Button importButton;
        /// <summary>
        /// Holds the document text that is validated; it accepts Return and Tab so pasted XML keeps
        /// its line breaks and indentation.
        /// </summary>
        private System.Windows.Forms.TextBox inputXmlTextBox;
        private System.Windows.Forms.Label xmlToValidateLabel;
        private System.Windows.Forms.OpenFileDialog importOpenFileDialog;
        private System.Windows.Forms.Button selectSchemaButton;
        /// <summary>
        /// Disabled, so its path can only come from the schema dialog; ValidateForm and the
        /// validate handler read it.
        /// </summary>
        private System.Windows.Forms.TextBox xmlSchemaFileTextBox;
        private System.Windows.Forms.OpenFileDialog schemaOpenFileDialog;
        private System.Windows.Forms.Label resultLabel;
        private System.Windows.Forms.TextBox resultTextBox;
        private System.Windows.Forms.Button resetFormButton;
        private System.Windows.Forms.Button validateButton;
        #endregion

        #region Windows Designer component declaration
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        #endregion

        #region Constructor/Destructor

        public MainForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components stays null unless the designer adds container-owned components, hence the
            // null check.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Designer Generated Component Methods and Properties

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.instructionsLabel = new System.Windows.Forms.Label();
            this.importButton = new System.Windows.Forms.Button();
            this.inputXmlTextBox = new System.Windows.Forms.TextBox();
            this.xmlToValidateLabel = new System.Windows.Forms.Label();
            this.importOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.selectSchemaButton = new System.Windows.Forms.Button();
            this.xmlSchemaFileTextBox = new System.Windows.Forms.TextBox();
            this.schemaOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.resultLabel = new System.Windows.Forms.Label();
            this.resultTextBox = new System.Windows.Forms.TextBox();
            this.resetFormButton = new System.Windows.Forms.Button();
            this.validateButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // instructionsLabel
            // 
            this.instructionsLabel.Location = new System.Drawing.Point(8, 8);
            this.instructionsLabel.Name = "instructionsLabel";
            this.instructionsLabel.Size = new System.Drawing.Size(344, 16);
            this.instructionsLabel.TabIndex = 0;
            this.instructionsLabel.Text = "Copy-Paste the XML to validate or click Import XML to read a file: ";
            // 
            // importButton
            // 
            this.importButton.Location = new System.Drawing.Point(352, 8);
            this.importButton.Name = "importButton";
            this.importButton.Size = new System.Drawing.Size(120, 23);
            this.importButton.TabIndex = 1;
            this.importButton.Text = "Import XML...";
            this.importButton.Click += new System.EventHandler(this.importButton_Click);
            // 
            // inputXmlTextBox
            // 
            this.inputXmlTextBox.AcceptsReturn = true;
            this.inputXmlTextBox.AcceptsTab = true;
            this.inputXmlTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.inputXmlTextBox.Location = new System.Drawing.Point(8, 64);
            this.inputXmlTextBox.Multiline = true;
            this.inputXmlTextBox.Name = "inputXmlTextBox";
            this.inputXmlTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.inputXmlTextBox.Size = new System.Drawing.Size(640, 224);
            this.inputXmlTextBox.TabIndex = 2;
            this.inputXmlTextBox.Text = "";
            // 
            // xmlToValidateLabel
            // 
            this.xmlToValidateLabel.Location = new System.Drawing.Point(8, 32);
            this.xmlToValidateLabel.Name = "xmlToValidateLabel";
            this.xmlToValidateLabel.TabIndex = 3;
            this.xmlToValidateLabel.Text = "XML to validate:";
            // 
            // importOpenFileDialog
            // 
            this.importOpenFileDialog.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
            // 
            // selectSchemaButton
            // 
            this.selectSchemaButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.selectSchemaButton.Location = new System.Drawing.Point(8, 296);
            this.selectSchemaButton.Name = "selectSchemaButton";
            this.selectSchemaButton.Size = new System.Drawing.Size(208, 23);
            this.selectSchemaButton.TabIndex = 4;
            this.selectSchemaButton.Text = "Select an XML Schema file:";
            this.selectSchemaButton.Click += new System.EventHandler(this.selectSchemaButton_Click);
            // 
            // xmlSchemaFileTextBox
            // 
            this.xmlSchemaFileTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.xmlSchemaFileTextBox.Enabled = false;
            this.xmlSchemaFileTextBox.ForeColor = System.Drawing.SystemColors.InfoText;
            this.xmlSchemaFileTextBox.Location = new System.Drawing.Point(8, 328);
            this.xmlSchemaFileTextBox.Name = "xmlSchemaFileTextBox";
            this.xmlSchemaFileTextBox.Size = new System.Drawing.Size(640, 20);
            this.xmlSchemaFileTextBox.TabIndex = 5;
            this.xmlSchemaFileTextBox.Text = "";
            // 
            // schemaOpenFileDialog
            // 
            this.schemaOpenFileDialog.Filter = "XML Schema Definition (*.xsd)|*.xsd|All files (*.*)|*.*";
            // 
            // resultLabel
            // 
            this.resultLabel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.resultLabel.Location = new System.Drawing.Point(104, 360);
            this.resultLabel.Name = "resultLabel";
            this.resultLabel.Size = new System.Drawing.Size(100, 24);
            this.resultLabel.TabIndex = 6;
            this.resultLabel.Text = "Result:";
            // 
            // resultTextBox
            // 
            this.resultTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.resultTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
            this.resultTextBox.Location = new System.Drawing.Point(8, 392);
            this.resultTextBox.Multiline = true;
            this.resultTextBox.Name = "resultTextBox";
            this.resultTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.resultTextBox.Size = new System.Drawing.Size(640, 128);
            this.resultTextBox.TabIndex = 7;
            this.resultTextBox.Text = "";
            // 
            // resetFormButton
            // 
            this.resetFormButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.resetFormButton.Location = new System.Drawing.Point(472, 360);
            this.resetFormButton.Name = "resetFormButton";
            this.resetFormButton.Size = new System.Drawing.Size(176, 24);
            this.resetFormButton.TabIndex = 8;
            this.resetFormButton.Text = "Reset for new validation";
            this.resetFormButton.Click += new System.EventHandler(this.resetFormButton_Click);
            // 
            // validateButton
            // 
            this.validateButton.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.validateButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.validateButton.Location = new System.Drawing.Point(16, 360);
            this.validateButton.Name = "validateButton";
            this.validateButton.TabIndex = 9;
            this.validateButton.Text = "Validate!";
            this.validateButton.Click += new System.EventHandler(this.validateButton_Click);
            // 
            // MainForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(664, 534);
            this.Controls.Add(this.validateButton);
            this.Controls.Add(this.resetFormButton);
            this.Controls.Add(this.resultTextBox);
            this.Controls.Add(this.resultLabel);
            this.Controls.Add(this.xmlSchemaFileTextBox);
            this.Controls.Add(this.selectSchemaButton);
            this.Controls.Add(this.xmlToValidateLabel);
            this.Controls.Add(this.inputXmlTextBox);
            this.Controls.Add(this.importButton);
            this.Controls.Add(this.instructionsLabel);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "XML Validator";
            this.ResumeLayout(false);

        }
        #endregion

        #region Windows Designer generated Main entry point.

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Blocks until the form closes; the STAThread attribute lets the file dialogs work.
            Application.Run(new MainForm());
        }

        #endregion

        #region Utility Functionss

        /// <summary>
        /// Clears only the three text boxes; the dialogs keep their last chosen file names.
        /// </summary>
        private void ResetForm()
        {
            inputXmlTextBox.Text = String.Empty;
            xmlSchemaFileTextBox.Text = String.Empty;
            resultTextBox.Text = String.Empty;
        }

        private bool ValidateForm()
        {
            bool validate = false;

            // Trimming makes whitespace-only input count as missing, so "   " in either box fails
            // the check.
            if ((inputXmlTextBox.Text.Trim() != String.Empty) && (xmlSchemaFileTextBox.Text.Trim() != String.Empty))
            {
                validate = true;
            }
            return validate;
        }

        #endregion

        #region Event Handlers

        private void importButton_Click(object sender, System.EventArgs e)
        {
            if (importOpenFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // Clearing first means a failed read leaves the box empty instead of showing
                    // the previous document.
                    inputXmlTextBox.Text = String.Empty;
                    using (System.IO.StreamReader reader = System.IO.File.OpenText(importOpenFileDialog.FileName))
                    {
                        inputXmlTextBox.Text = reader.ReadToEnd();
                    }
                }
                catch (Exception exception)
                {
                    MessageBox.Show(null, exception.ToString(), "Error reading XML file", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void resetFormButton_Click(object sender, System.EventArgs e)
        {
            this.ResetForm();
        }

        private void selectSchemaButton_Click(object sender, System.EventArgs e)
        {
            if (schemaOpenFileDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // Only the path is stored; the schema file is not opened until validation, so
                    // a missing or unreadable schema shows up in the validate handler's catch
                    // blocks.
                    xmlSchemaFileTextBox.Text = schemaOpenFileDialog.FileName;
                }
                catch (Exception exception)
                {
                    MessageBox.Show(null, exception.ToString(), "Error reading XML Schema file", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void validateButton_Click(object sender, System.EventArgs e)
        {
            // Reset result message
            resultTextBox.Text = String.Empty;

            // When either input is blank, the result box stays empty and only the message box
            // below is shown.
            if (this.ValidateForm())
            {
                try
                {
                    // Set cursor as hourglass
                    Cursor.Current = Cursors.WaitCursor;

                    // No parser context for the document
                    XmlValidatingReader vReader = new XmlValidatingReader(inputXmlTextBox.Text, XmlNodeType.Document, null);

                    // Without this setting the reader would not check the document against the
                    // XSD.
                    vReader.ValidationType = ValidationType.Schema;

                    // Build collection of schema, we could read only the stuff that
                    // should match the document namespaces, but we live speed alone 
                    // paradise...
                    XmlSchemaCollection SchemaCollection = new XmlSchemaCollection();
                    // SchemaCollection.Add loads and compiles the file from its path, and the
                    // returned schema is added to the reader's own schema set.
                    vReader.Schemas.Add(SchemaCollection.Add(null, xmlSchemaFileTextBox.Text)); // null: the schema's own targetNamespace

                    // Read the XML document to validate...
                    while (vReader.Read()) ;

                    // If it ran all the way to here, it must be OK!
                    resultTextBox.Text = "Document is valid :o)";
                }
                #region Catch XmlSchemaExceptions
                catch (XmlSchemaException xmlSchemaException)
                {
                    // With no ValidationEventHandler attached, the reader throws on the first
                    // validation error, so only that one error is reported, using its Message
                    // without the stack trace.
                    resultTextBox.Text = "Document is NOT VALID:" + Environment.NewLine + xmlSchemaException.Message;
                }
                #endregion

                #region Catch all other exceptions
                catch (Exception exception)
                {
                    // Other failures, such as malformed XML raising XmlException or a schema path
                    // that cannot be opened, are shown in full with their stack trace.
                    resultTextBox.Text = exception.ToString();
                }
                #endregion

                #region Finally
                finally
                {
                    // Reset cursor to default
                    Cursor.Current = Cursors.Default;
                }
                #endregion
            }
            else
            {
                // Shown when ValidateForm returns false, that is when the XML text or the schema
                // path is blank after trimming.
                MessageBox.Show(null, "You must provide, an XML document and a Schema to proceed with validation", "Error reading Validating XML file", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
    }
}
