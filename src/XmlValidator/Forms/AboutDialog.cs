/*
 * Help > About: the product name and version, with the application logo.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using XmlValidator.Controls;
using XmlValidator.Common;

namespace XmlValidator.Forms
{
    /// <summary>
    /// A fixed-size tool window centered on its owner; its single OK button closes it.
    /// </summary>
    internal class AboutDialog : Form
    {

        /// <summary>
        /// Constructor
        /// </summary>
        public AboutDialog()
        {

            Text = "About " + Application.ProductName;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Size = new Size( 320, 160 );
            StartPosition = FormStartPosition.CenterParent;
            // The icon file must be in the executable's folder, because the Icon constructor reads
            // it here.
            Icon = new Icon( Path.Combine( Program.ExecutablePath, "application-logo.ico" ) );

            Label lLblProduct = new Label();
            // The version text comes from the executing assembly's version number.
            lLblProduct.Text = Application.ProductName + Environment.NewLine + "Version " + Program.Version;
            lLblProduct.Font = new Font( lLblProduct.Font, FontStyle.Bold );
            lLblProduct.TextAlign = ContentAlignment.MiddleCenter;
            lLblProduct.Dock = DockStyle.Fill;

            CustomButton lBtnOk = new CustomButton( "&Ok", "ok", CustomButtonType.eButtonType_Confirm );
            lBtnOk.Dock = DockStyle.Bottom;
            lBtnOk.Click += new EventHandler( OnOkClicked );
            // NotifyDefault only gives the button its default-button look; the form's AcceptButton
            // is not set.
            lBtnOk.NotifyDefault( true );

            // The fill label is added before the bottom-docked button because WinForms docks
            // controls from the end of the collection backwards, so the button takes its strip
            // first and the label fills the rest.
            this.Controls.Add( lLblProduct );
            this.Controls.Add( lBtnOk );

        } // AboutDialog

        #region UI Editor Events

        /// <summary>
        /// Closes the form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnOkClicked( object sender, EventArgs args )
        {
            Close();
        }

        #endregion

    } // AboutDialog

} // XmlValidator.Forms
