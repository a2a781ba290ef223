using System.Xml.Schema;
using System.Xml.Serialization;
using System.Resources;

namespace Altetro
{
    partial class XmlValidator
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XmlValidator));
            this.lbName = new System.Windows.Forms.Label();
            this.tbName = new System.Windows.Forms.TextBox();
            this.cbType = new System.Windows.Forms.ComboBox();
            this.lbType = new System.Windows.Forms.Label();
            this.ProcesBtn = new Altetro.ProcesBtn();
            this.ExitBtn = new Altetro.ExitBtn();
            this.FindBtn = new Altetro.FindBtn();
            this.lbName2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.myToolTip = new Altetro.myToolTip(this.components);
            this.SuspendLayout();
            // 
            // lbName
            // 
            this.lbName.AutoSize = true;
            this.lbName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbName.Location = new System.Drawing.Point(31, 89);
            this.lbName.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(138, 19);
            this.lbName.TabIndex = 1;
            this.lbName.Text = "Име XML датотеке:";
            // 
            // tbName
            // 
            this.tbName.Location = new System.Drawing.Point(168, 86);
            this.tbName.Margin = new System.Windows.Forms.Padding(4);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(351, 26);
            this.tbName.TabIndex = 2;
            this.myToolTip.SetToolTip(this.tbName, "Upišite puno ime datoteke kojoj želite provjeriti ispravnost XML strukture.");
            this.tbName.Leave += new System.EventHandler(this.tbname_Leave);
            // 
            // cbType
            // 
            this.cbType.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.cbType.Location = new System.Drawing.Point(168, 131);
            this.cbType.Margin = new System.Windows.Forms.Padding(4);
            this.cbType.Name = "cbType";
            this.cbType.Size = new System.Drawing.Size(351, 27);
            this.cbType.TabIndex = 5;
            this.myToolTip.SetToolTip(this.cbType, "Skočni izbornik služi samo kao informacija o tipu odabrane datoteke.");
            // 
            // lbType
            // 
            this.lbType.AutoSize = true;
            this.lbType.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbType.Location = new System.Drawing.Point(31, 135);
            this.lbType.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbType.Name = "lbType";
            this.lbType.Size = new System.Drawing.Size(115, 19);
            this.lbType.TabIndex = 4;
            this.lbType.Text = "Tip datoteke:";
            // 
            // ProcesBtn
            // 
            this.ProcesBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.ProcesBtn.BackColor = System.Drawing.Color.Transparent;
            this.ProcesBtn.ButtonColor = 1;
            this.ProcesBtn.ButtonSize = 0;
            this.ProcesBtn.DialogResult = System.Windows.Forms.DialogResult.None;
            this.ProcesBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ProcesBtn.ForeColor = System.Drawing.Color.Black;
            this.ProcesBtn.Location = new System.Drawing.Point(103, 181);
            this.ProcesBtn.Name = "ProcesBtn";
            this.ProcesBtn.Size = new System.Drawing.Size(120, 30);
            this.ProcesBtn.TabIndex = 6;
            this.ProcesBtn.Text = "Obradi";
            this.ProcesBtn.Click += new System.EventHandler(this.ProcesBtn_Click);
            // 
            // ExitBtn
            // 
            this.ExitBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ExitBtn.BackColor = System.Drawing.Color.Transparent;
            this.ExitBtn.ButtonColor = 1;
            this.ExitBtn.ButtonSize = 0;
            this.ExitBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ExitBtn.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ExitBtn.ForeColor = System.Drawing.Color.Black;
            this.ExitBtn.Location = new System.Drawing.Point(385, 181);
            this.ExitBtn.Name = "ExitBtn";
            this.ExitBtn.Size = new System.Drawing.Size(120, 30);
            this.ExitBtn.TabIndex = 7;
            this.ExitBtn.Text = "ExitBtn";
            this.ExitBtn.Click += new System.EventHandler(this.ExitBtn_Click);
            // 
            // FindBtn
            // 
            this.FindBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("FindBtn.BackgroundImage")));
            this.FindBtn.Location = new System.Drawing.Point(522, 85);
            this.FindBtn.Name = "FindBtn";
            this.FindBtn.Size = new System.Drawing.Size(31, 28);
            this.FindBtn.TabIndex = 3;
            this.FindBtn.TabStop = false;
            this.FindBtn.Click += new System.EventHandler(FindBtn_Click);
            // 
            // lbName2
            // 
            this.lbName2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbName2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbName2.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbName2.Location = new System.Drawing.Point(0, 0);
            this.lbName2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbName2.Name = "lbName2";
            this.lbName2.Size = new System.Drawing.Size(600, 60);
            this.lbName2.TabIndex = 0;
            this.lbName2.Text = "Provjera ispravnosti strukture XML dokumenta";
            this.lbName2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 6F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.Location = new System.Drawing.Point(0, 228);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(266, 9);
            this.label1.TabIndex = 8;
            this.label1.Text = "© Ivo Primjer - PrimjerSoft,  Primjergrad, ožujak 2013.";
            // 
            // myToolTip
            // 
            this.myToolTip.AutomaticDelay = 6000;
            this.myToolTip.AutoPopDelay = 60000;
            this.myToolTip.InitialDelay = 10;
            this.myToolTip.IsBalloon = true;
            this.myToolTip.ReshowDelay = 10;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 238);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbName2);
            this.Controls.Add(this.FindBtn);
            this.Controls.Add(this.ExitBtn);
            this.Controls.Add(this.ProcesBtn);
            this.Controls.Add(this.cbType);
            this.Controls.Add(this.lbType);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.lbName);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frmMain";
            this.Text = "XmlValidator   © Ivo Primjer - PrimjerSoft,  Primjergrad, ožujak 2013.";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lbName;
        private System.Windows.Forms.TextBox tbName;
        private System.Windows.Forms.ComboBox cbType;
        private System.Windows.Forms.Label lbType;
        private ProcesBtn ProcesBtn;
        private ExitBtn ExitBtn;
        private FindBtn FindBtn;
        private System.Windows.Forms.Label lbName2;
        private myToolTip myToolTip;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.HelpProvider helpProvider;
    }
}
