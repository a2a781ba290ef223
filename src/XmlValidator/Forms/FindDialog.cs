/*
 * Collects find and replace options and records which button the user pressed. Every button and
 * the Enter and Escape keys set the action type and close the form; a closed modal form is not
 * disposed, so its entries stay readable. After the dialog returns, the caller reads ActionType
 * and takes a snapshot of all options from Filters.
 */
using System;
using System.Windows.Forms;
using XmlValidator.Controls;
using XmlValidator.Common;

namespace XmlValidator.Forms
{
    internal class FindDialog : Form
    {

        #region Attributes

        /// <summary>
        /// Starts as eCancel, so a dialog closed from its title bar runs nothing, and keeps the last
        /// choice between showings until another button sets it.
        /// </summary>
        private SearchActionType meActionType = SearchActionType.eCancel;

        private TextBox mTextToFind;
        private TextBox mTextToReplace;
        private CheckBox mChkCaseSensitive;
        private CheckBox mChkWholeWord;
        private CheckBox mChkReverse;

        #endregion


        /// <summary>
        /// Constructor
        /// </summary>
        public FindDialog()
        {

            Text = "Find/Replace text";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Size = new System.Drawing.Size( 450, 190 );
            StartPosition = FormStartPosition.CenterParent;
            // With KeyPreview, Enter typed in either text box runs a find and Escape cancels,
            // before the box handles the key.
            KeyPreview = true;
            this.KeyPress += new KeyPressEventHandler( OnButtonKeyPressed );

            // Four equal columns and five rows of 20 percent each. Labels sit in column 0 and text
            // boxes span columns 1 to 3; the check boxes take row 2, row 3 stays empty, and the
            // buttons fill row 4.
            TableLayoutPanel lLayoutContent = new TableLayoutPanel();
            lLayoutContent.SuspendLayout();
            this.SuspendLayout();

            lLayoutContent.RowCount = 5;
            lLayoutContent.ColumnCount = 4;
            lLayoutContent.Dock = DockStyle.Fill;
            lLayoutContent.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 25F ) );
            lLayoutContent.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 25F ) );
            lLayoutContent.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 25F ) );
            lLayoutContent.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 25F ) );
            lLayoutContent.RowStyles.Add( new RowStyle( SizeType.Percent, 20F ) );
            lLayoutContent.RowStyles.Add( new RowStyle( SizeType.Percent, 20F ) );
            lLayoutContent.RowStyles.Add( new RowStyle( SizeType.Percent, 20F ) );
            lLayoutContent.RowStyles.Add( new RowStyle( SizeType.Percent, 20F ) );
            lLayoutContent.RowStyles.Add( new RowStyle( SizeType.Percent, 20F ) );
            lLayoutContent.Padding = new Padding( 5, 5, 5, 5 );

            Label lLblFind = new Label();
            lLblFind.AutoSize = true;
            lLblFind.Text = "Find:";
            lLblFind.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lLayoutContent.Controls.Add( lLblFind, 0, 0 );
            mTextToFind = new TextBox();
            mTextToFind.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lLayoutContent.Controls.Add( mTextToFind, 1, 0 );
            // The span of 3 lets the text box cover columns 1 to 3 next to its label.
            lLayoutContent.SetColumnSpan( mTextToFind, 3 );

            lLblFind = new Label();
            lLblFind.AutoSize = true;
            lLblFind.Text = "Replace with:";
            lLblFind.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lLayoutContent.Controls.Add( lLblFind, 0, 1 );
            mTextToReplace = new TextBox();
            mTextToReplace.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lLayoutContent.Controls.Add( mTextToReplace, 1, 1 );
            lLayoutContent.SetColumnSpan( mTextToReplace, 3 );

            mChkCaseSensitive = new CheckBox();
            mChkCaseSensitive.Text = "Case sensitive";
            lLayoutContent.Controls.Add( mChkCaseSensitive, 0, 2 );

            mChkWholeWord = new CheckBox();
            mChkWholeWord.Text = "Whole word";
            lLayoutContent.Controls.Add( mChkWholeWord, 1, 2 );

            mChkReverse = new CheckBox();
            mChkReverse.Text = "Reverse";
            lLayoutContent.Controls.Add( mChkReverse, 2, 2 );

            CustomButton lBtnFind = new CustomButton( "&Find", "find", CustomButtonType.eButtonType_Find );
            lBtnFind.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            lBtnFind.Click += new EventHandler( OnFind );
            // Gives the Find button the default-button look; pressing Enter triggers the find
            // through OnButtonKeyPressed.
            lBtnFind.NotifyDefault( true );
            lBtnFind.Dock = DockStyle.Fill;
            lLayoutContent.Controls.Add( lBtnFind, 0, 4 );

            // Replace and Replace all share OnReplace, which tells them apart by comparing the
            // button Tag with "replace".
            CustomButton lBtnReplace = new CustomButton( "&Replace", "replace", CustomButtonType.eButtonType_Replace );
            lBtnReplace.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            lBtnReplace.Click += new EventHandler( OnReplace );
            lBtnReplace.Dock = DockStyle.Fill;
            lLayoutContent.Controls.Add( lBtnReplace, 1, 4 );

            CustomButton lBtnReplaceAll = new CustomButton( "Replace &all", "replaceall", CustomButtonType.eButtonType_Replace );
            lBtnReplaceAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            lBtnReplaceAll.Click += new EventHandler( OnReplace );
            lBtnReplaceAll.Dock = DockStyle.Fill;
            lLayoutContent.Controls.Add( lBtnReplaceAll, 2, 4 );

            CustomButton lBtnCancel = new CustomButton( "&Cancel", "cancel", CustomButtonType.eButtonType_Cancel );
            lBtnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            // Cancel has its own handler, so this Tag is not read by OnReplace.
            lBtnCancel.Tag = "cancel";
            lBtnCancel.Dock = DockStyle.Fill;
            lBtnCancel.Click += new EventHandler( OnCancel );
            lLayoutContent.Controls.Add( lBtnCancel, 3, 4 );

            this.Controls.Add( lLayoutContent );
            lLayoutContent.ResumeLayout( false );
            this.ResumeLayout( false );

        } // FindDialog


        /// <summary>
        /// Tabs' names
        /// </summary>
        private enum MyTabs : int
        {
            eTabFind,
            eTabReplace
        }

        #region UI Editor Events

        /// <summary>
        /// Captures the escape and enter keys
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnButtonKeyPressed( Object sender, KeyPressEventArgs args )
        {
            // Enter behaves as Find and Escape as Cancel; all other keys pass through to the
            // focused control.
            switch ( args.KeyChar )
            {
                case (char)Keys.Escape:
                    OnCancel( sender, null );
                    break;
                case (char)Keys.Enter:
                    OnFind( sender, null );
                    break;
            }
        } // OnButtonKeyPressed


        /// <summary>
        /// Performs find action
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnFind( object sender, EventArgs args )
        {
            meActionType = SearchActionType.eFind;
            // A closed modal form is not disposed, so its control values stay alive for Filters.
            this.Close();
        }


        /// <summary>
        /// Performs replace action
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnReplace( object sender, EventArgs args )
        {
            // The sender must be a CustomButton with a string Tag. Any Tag other than "replace" is
            // treated as replace all.
            CustomButton lBtnSender = (CustomButton)sender;
            string lsButtonTag = (string)lBtnSender.Tag;
            if ( lsButtonTag.Equals( "replace" ) )
            {
                meActionType = SearchActionType.eReplace;
            }
            else
            {
                meActionType = SearchActionType.eReplaceAll;
            }
            this.Close();
        }

        /// <summary>
        /// Cancels the action
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnCancel( object sender, EventArgs args )
        {
            // Records the cancel choice so the caller can tell it apart from a find or replace.
            meActionType = SearchActionType.eCancel;
            this.Close();
        }

        #endregion


        #region Properties

        /// <summary>
        /// Action performed
        /// </summary>
        public SearchActionType ActionType
        {
            get
            {
                return meActionType;
            }
        }

        public SearchFilters Filters
        {
            get
            {
                // Builds a new object on every get, so changing the returned filters does not
                // affect the dialog. It also copies the current ActionType.
                SearchFilters loSearchFilter = new SearchFilters();
                loSearchFilter.TextToFind = mTextToFind.Text;
                loSearchFilter.CaseSensitive = mChkCaseSensitive.Checked;
                loSearchFilter.Reverse = mChkReverse.Checked;
                loSearchFilter.WholeWord = mChkWholeWord.Checked;
                loSearchFilter.TextToReplace = mTextToReplace.Text;
                loSearchFilter.ActionType = ActionType;
                return loSearchFilter;
            }
        }

        #endregion

    } // FindDialog

} // XmlValidator.Forms
