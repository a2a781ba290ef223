/*
 * A borderless modal message box. Each static helper creates a Javi, sets TextPoruke, then sets
 * Vrsta, then shows the form and disposes it when it closes. The order matters because TextPoruke
 * sizes and centres the form from the measured text, and Vrsta then reads that ClientSize to make
 * room for the Yes/No buttons. Any key press, or a click on the panel or the label, closes the
 * form.
 */
using System;
using System.Drawing;
using System.Media;
using System.Windows.Forms;

namespace Altetro
{
    public partial class Javi : Form
    {
        public Javi()
        {
            // Vrsta indexes this array to pick the icon, so only kinds 0 to 3 are valid; any other
            // value throws in the Vrsta setter.
            vrPoruka = new string[] {Strings.Poruka_i(),Strings.Poruka_u(), 
                Strings.Poruka_k(),Strings.Poruka_q() };
            this.InitializeComponent();
            SystemSounds.Exclamation.Play();
        }      

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        public static DialogResult Poruka(string Poruka)
        {
            using (Javi frmPor = new Javi())
            {   frmPor.TextPoruke = Poruka;
                frmPor.Vrsta = 0;
                // No buttons are visible here, so the form ends through Close() and ShowDialog
                // reports Cancel.
                return frmPor.ShowDialog();
            }
        }

        public static DialogResult Poruka(int Vrsta, string Poruka)
        {
            using (Javi frmPor = new Javi())
            {   frmPor.TextPoruke = Poruka;
                frmPor.Vrsta = Vrsta;
                return frmPor.ShowDialog();
            }
        }

        /// <summary>
        /// Kind 3 shows the Yes/No buttons, so the caller gets Yes or No from the button's
        /// DialogResult, or Cancel from a key press or a click on the text.
        /// </summary>
        public static DialogResult Sell(string Poruka)
        {
            using (Javi frmPor = new Javi())
            {   frmPor.TextPoruke = Poruka;
                frmPor.Vrsta = 3;
                return frmPor.ShowDialog();
            }
        }

        public string TextPoruke
        {
            get { return porukaText; }
            set
            {   
                porukaText = value;
                lbPoruka.Text = porukaText;
                int w;
                using (Bitmap bmp = new Bitmap(1, 1)) using (Graphics g = Graphics.FromImage(bmp))
                    w = (int)g.MeasureString(lbPoruka.Text, lbPoruka.Font).Width + 30;
                int mw = 150;

                int h = 20; if (lbPoruka.Text.IndexOf("\n") > -1) h += 20;
                // Widths below 150 keep the 150 minimum. Text that is too wide wraps at 800 and
                // grows in 20-pixel rows. For example, w = 1800 gives mw = 800 and h = 20 +
                // floor(1800/800)·20 = 60.
                if ( w > 150 )
                {   if (w > 800) { mw = 800; h = 20 + (int)Math.Floor((decimal)w / 800) * 20; }
                    else mw = w;
                }
                int ws = Screen.PrimaryScreen.Bounds.Width;
                int hs = Screen.PrimaryScreen.Bounds.Height;
                // The 68 pixels are the margin around the panel; the form is centred on the
                // primary screen.
                Location = new Point((ws - (mw + 68)) / 2, (hs - (h + 68)) / 2);
                mainPanel.Height = h + 51;
                ClientSize = new Size(mw + 68, h + 68);
            }
        }

        public int Vrsta
        {
            get { return vrstaPoruke; }
            set
            {   
                vrstaPoruke = value;
                slikaPoruke.Image = Udf.GetImageFromResx(vrPoruka[vrstaPoruke]);
                // For kind 3 the form grows 38 pixels taller and the buttons sit at one fifth and
                // four fifths of the width. For example, w = 868 puts Yes at 173 and No at 694 −
                // 70 = 624.
                if (vrstaPoruke == 3)
                {   int w = ClientSize.Width, h = ClientSize.Height;
                    ClientSize = new Size(w, h + 38);
                    btnDa.Left = w / 5;
                    btnDa.Visible = true;
                    btnNe.Left = w * 4 / 5 - 70;
                    btnNe.Visible = true;
                }
            }
        }

        private void frmPoruka_KeyDown(object sender, KeyEventArgs e)
        { Close(); }
        private void mainPanel_Click(object sender, EventArgs e)
        { Close(); }
        private void lbPoruka_Click(object sender, EventArgs e)
        { Close(); }
    }
}
