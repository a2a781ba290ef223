/*
 * A tab page holding one DocumentPanel built from the given read-only flag and back colour, with
 * the given caption, image index and a caller-chosen Tag string.
 */
using System.Drawing;
using System.Windows.Forms;
using XmlValidator.Forms;

namespace XmlValidator.Controls
{
	class DocumentTabPage : TabPage
	{
		public DocumentTabPage (string sText, string sTag, bool bDocumentReadOnly, Color clrDocumentBackColor, int iImageIndex)
		{
			DocumentPanel docPanel = new DocumentPanel (bDocumentReadOnly, clrDocumentBackColor);

			this.Text = sText;
			this.ImageIndex = iImageIndex;
			this.Tag = sTag;
			this.Controls.Add (docPanel);
		}
	}
}
