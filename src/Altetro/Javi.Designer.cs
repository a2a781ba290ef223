using System;
using System.Drawing;
using System.Windows.Forms;

namespace Altetro
{
    partial class Javi
    {
        private void InitializeComponent()
        {
            this.mainPanel = new Panel();
            this.slikaPoruke = new PictureBox();
            this.lbPoruka = new Label();
            this.btnDa = new Button();
            this.btnNe = new Button();
            this.mainPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.slikaPoruke)).BeginInit();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.mainPanel.BackColor = System.Drawing.Color.Aqua;
            this.mainPanel.BorderStyle = BorderStyle.Fixed3D;
            this.mainPanel.Controls.Add(this.slikaPoruke);
            this.mainPanel.Controls.Add(this.lbPoruka);
            this.mainPanel.ForeColor = System.Drawing.Color.Black;
            this.mainPanel.Location = new System.Drawing.Point(8, 8);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(522, 70);
            this.mainPanel.TabIndex = 0;
            this.mainPanel.Click += new EventHandler(this.mainPanel_Click);
            // 
            // slikaPoruke
            // 
            this.slikaPoruke.Location = new System.Drawing.Point(9, 20);
            this.slikaPoruke.Name = "slikaPoruke";
            this.slikaPoruke.Size = new System.Drawing.Size(32, 32);
            this.slikaPoruke.TabIndex = 1;
            this.slikaPoruke.TabStop = false;
            // 
            // lbPoruka
            // 
            this.lbPoruka.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
            this.lbPoruka.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbPoruka.ForeColor = System.Drawing.Color.Black;
            this.lbPoruka.Location = new System.Drawing.Point(42, 25);
            this.lbPoruka.Name = "lbPoruka";
            this.lbPoruka.Size = new System.Drawing.Size(464, 20);
            this.lbPoruka.TabIndex = 0;
            this.lbPoruka.Text = "lbPoruka";
            this.lbPoruka.TextAlign = ContentAlignment.TopCenter;
            this.lbPoruka.Click += new EventHandler(this.lbPoruka_Click);
            // 
            // btnDa
            // 
            this.btnDa.Anchor = ((AnchorStyles)((( AnchorStyles.Bottom))));
            this.btnDa.DialogResult = DialogResult.Yes;
            this.btnDa.Location = new System.Drawing.Point(102, 90);
            this.btnDa.Name = "btnDa";
            this.btnDa.Size = new System.Drawing.Size(70, 25);
            this.btnDa.TabIndex = 1;
            this.btnDa.Text = "btnDa";
            this.btnDa.Visible = false;
            // 
            // btnNe
            // 
            this.btnNe.Anchor = ((AnchorStyles)((( AnchorStyles.Bottom))));
            this.btnNe.DialogResult = DialogResult.No;
            this.btnNe.Location = new System.Drawing.Point(354, 90);
            this.btnNe.Name = "btnNe";
            this.btnNe.Size = new System.Drawing.Size(70, 25);
            this.btnNe.TabIndex = 2;
            this.btnNe.Text = "btnNe";
            this.btnNe.Visible = false;
            // 
            // frmPoruka
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(7, 19);
            this.BackColor = System.Drawing.Color.Silver;
            this.ClientSize = new System.Drawing.Size(540, 125);
            this.ControlBox = false;
            this.Controls.Add(this.btnNe);
            this.Controls.Add(this.btnDa);
            this.Controls.Add(this.mainPanel);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPoruka";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Poruka";
            this.KeyDown += new KeyEventHandler(this.frmPoruka_KeyDown);
            this.mainPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.slikaPoruke)).EndInit();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.Container components;
        private Panel mainPanel;
        private Label lbPoruka;
        private Button btnDa;
        private Button btnNe;
        private PictureBox slikaPoruke;

        private string[] vrPoruka;
        private string porukaText;
        private int vrstaPoruke;
    }
}
