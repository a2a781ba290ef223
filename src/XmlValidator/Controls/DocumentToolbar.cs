/*
 * A tool strip with 22×22 images, where AddButton appends a button showing its image above its
 * caption, stores the given Tag and returns the button to the caller, and AddSeparator appends a
 * divider.
 */
using System.Drawing;
using System.Windows.Forms;

namespace XmlValidator.Controls
{
	class DocumentToolbar : ToolStrip
	{
		public DocumentToolbar ()
		{
			this.ImageScalingSize = new Size (22, 22);
		}

		public ToolStripButton AddButton (string sCaption, string sTag, string sTooltip, Image imgIcon)
		{
			ToolStripButton toolButton = new ToolStripButton ();

			toolButton.Image = imgIcon;
			toolButton.ToolTipText = sTooltip;
			toolButton.Text = sCaption;
			toolButton.TextImageRelation = TextImageRelation.ImageAboveText;
			toolButton.Tag = sTag;
			toolButton.Margin = new Padding (3, 3, 3, 3);
			this.Items.Add (toolButton);

			return (toolButton);
		}

		public void AddSeparator ()
		{
			this.Items.Add (new ToolStripSeparator ());
		}
	}
}
