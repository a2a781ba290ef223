/*
 * Tools > Options: shows the CustomSettings options and sets them when OK is pressed; Cancel
 * leaves them as they were. They take effect on the next load or validation.
 */
using System;
using System.Windows.Forms;
using XmlValidator.Controls;
using XmlValidator.Common;

namespace XmlValidator.Forms
{
    /// <summary>
    /// Edits the CustomSettings values through a table with one number box and five check boxes;
    /// the fields keep the controls so that OnOkClicked can read them back.
    /// </summary>
    internal class ConfigurationDialog : Form
    {

        #region Attributes

        private NumericUpDown mNumIndentationChars;
        private CheckBox mChkAutoIndent;
        private CheckBox mChkHighlightSintax;
        private CheckBox mChkReportWarnings;
        private CheckBox mChkIdentityConstraints;
        private CheckBox mChkSchemaLocation;

        #endregion


        /// <summary>
        /// Constructor
        /// </summary>
        public ConfigurationDialog()
        {

            Text = "Options";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Size = new System.Drawing.Size( 420, 300 );
            StartPosition = FormStartPosition.CenterParent;

            TableLayoutPanel lLayoutContent = new TableLayoutPanel();
            // Layout is suspended while the rows are built and resumed at the end, so the table is
            // laid out once rather than after each added control.
            lLayoutContent.SuspendLayout();
            this.SuspendLayout();

            // Rows 0 to 5 hold the options, row 6 stays empty and row 7 holds the two buttons; the
            // two 50 percent columns split the width evenly.
            lLayoutContent.RowCount = 8;
            lLayoutContent.ColumnCount = 2;
            lLayoutContent.Dock = DockStyle.Fill;
            lLayoutContent.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 50F ) );
            lLayoutContent.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 50F ) );
            lLayoutContent.Padding = new Padding( 5, 5, 5, 5 );

            Label lLblIndentation = new Label();
            lLblIndentation.AutoSize = true;
            lLblIndentation.Text = "Indentation spaces:";
            lLayoutContent.Controls.Add( lLblIndentation, 0, 0 );
            mNumIndentationChars = new NumericUpDown();
            mNumIndentationChars.Minimum = 0;
            mNumIndentationChars.Maximum = 16;
            // Minimum and Maximum are set first because NumericUpDown throws when Value falls
            // outside its range, so a stored setting below 0 or above 16 fails here.
            mNumIndentationChars.Value = CustomSettings.IndentationCharsNumber;
            lLayoutContent.Controls.Add( mNumIndentationChars, 1, 0 );

            // Each check box starts from the current setting, so reopening the dialog shows the
            // last confirmed values.
            mChkAutoIndent = AddCheckBox( lLayoutContent, "Auto indent documents", CustomSettings.AutoIndentDocuments, 1 );
            mChkHighlightSintax = AddCheckBox( lLayoutContent, "Syntax highlighting", CustomSettings.HighlightSintax, 2 );
            mChkReportWarnings = AddCheckBox( lLayoutContent, "Xsd: report validation warnings", CustomSettings.XsdReportValidationWarnings, 3 );
            mChkIdentityConstraints = AddCheckBox( lLayoutContent, "Xsd: process identity constraints", CustomSettings.XsdProcessIdentityConstraints, 4 );
            mChkSchemaLocation = AddCheckBox( lLayoutContent, "Xsd: process schema location", CustomSettings.XsdProcessSchemaLocation, 5 );

            CustomButton lBtnOk = new CustomButton( "&Ok", "ok", CustomButtonType.eButtonType_Confirm );
            // OK sits in the left column anchored right and Cancel in the right column anchored
            // left, so the two buttons meet in the middle of the bottom row.
            lBtnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            lBtnOk.Click += new EventHandler( OnOkClicked );
            // NotifyDefault only draws OK as the default button; it does not become the form's
            // AcceptButton.
            lBtnOk.NotifyDefault( true );
            lLayoutContent.Controls.Add( lBtnOk, 0, 7 );

            CustomButton lBtnCancel = new CustomButton( "&Cancel", "cancel", CustomButtonType.eButtonType_Cancel );
            lBtnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lBtnCancel.Click += new EventHandler( OnCancelClicked );
            lLayoutContent.Controls.Add( lBtnCancel, 1, 7 );

            this.Controls.Add( lLayoutContent );
            // Passing false skips an immediate layout pass; the table is laid out when the form is
            // shown.
            lLayoutContent.ResumeLayout( false );
            this.ResumeLayout( false );

        } // ConfigurationDialog


        /// <summary>
        /// Adds a check box over both columns of a row
        /// </summary>
        private CheckBox AddCheckBox( TableLayoutPanel lLayoutContent, string sText, bool bChecked, int iRow )
        {
            CheckBox lChkOption = new CheckBox();
            lChkOption.Text = sText;
            lChkOption.Checked = bChecked;
            lChkOption.AutoSize = true;
            lLayoutContent.Controls.Add( lChkOption, 0, iRow );
            // Spanning both columns gives the longer check box texts the full width instead of
            // half of it.
            lLayoutContent.SetColumnSpan( lChkOption, 2 );
            return lChkOption;
        }

        #region UI Editor Events

        /// <summary>
        /// Sets the options and closes the form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnOkClicked( object sender, EventArgs args )
        {
            // The six settings are written only here, so Cancel or closing the window leaves every
            // option unchanged.
            CustomSettings.IndentationCharsNumber = (int)mNumIndentationChars.Value;
            CustomSettings.AutoIndentDocuments = mChkAutoIndent.Checked;
            CustomSettings.HighlightSintax = mChkHighlightSintax.Checked;
            CustomSettings.XsdReportValidationWarnings = mChkReportWarnings.Checked;
            CustomSettings.XsdProcessIdentityConstraints = mChkIdentityConstraints.Checked;
            CustomSettings.XsdProcessSchemaLocation = mChkSchemaLocation.Checked;
            // A ShowDialog caller sees OK only on this path; a modal form closed by Cancel or by
            // the window button returns Cancel.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Closes the form leaving the options as they were
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnCancelClicked( object sender, EventArgs args )
        {
            Close();
        }

        #endregion

    } // ConfigurationDialog

} // XmlValidator.Forms
