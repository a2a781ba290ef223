/*
 * Provides a Cut, Copy and Paste popup menu that acts on whatever control is assigned to
 * DocumentSourceControl, which the code treats as a RichTextBox. Each item carries a string Tag
 * that the single click handler switches on. MenuUpdate is meant to be called when the menu opens,
 * so Paste is enabled only when the clipboard holds text and the box is editable.
 */
using System;
using System.Windows.Forms;
using XmlValidator.Common;

namespace XmlValidator.Controls
{
	class DocumentContextMenu : ContextMenuStrip
	{
		private Control mDocumentSourceControl;

		public DocumentContextMenu ()
		{
			ToolStripMenuItem item = null;

			item = new ToolStripMenuItem ("Cut", ImageManager.GetImageIcon (IconFormat.e16x16, "edit-cut.png"));
			// The Tag string is the key OnItemMenuClick switches on, so it must match a case label
			// exactly.
			item.Tag = "cut";
			item.Click += OnItemMenuClick;
			this.Items.Add (item);

			item = new ToolStripMenuItem ("Copy", ImageManager.GetImageIcon (IconFormat.e16x16, "edit-copy.png"));
			item.Tag = "copy";
			item.Click += OnItemMenuClick;
			this.Items.Add (item);

			item = new ToolStripMenuItem ("Paste", ImageManager.GetImageIcon (IconFormat.e16x16, "edit-paste.png"));
			item.Tag = "paste";
			item.Click += OnItemMenuClick;
			this.Items.Add (item);
		}

		// Event handlers
		private void OnItemMenuClick (object sender, EventArgs args)
		{
			Control sourceCtrl = this.DocumentSourceControl;

			if (sourceCtrl != null) {
				RichTextBox rtb = sourceCtrl as RichTextBox;
				// Paste is limited to the plain text clipboard format, so rich content is inserted
				// as plain text.
				DataFormats.Format textFormat = DataFormats.GetFormat (DataFormats.Text);

				switch ((string)(sender as ToolStripMenuItem).Tag) {
					case "cut":
						rtb.Cut ();
						break;
					
					case "copy":
						rtb.Copy ();
						break;
					
					case "paste":
						if (rtb.CanPaste (textFormat)) {
							rtb.Paste (textFormat);
						}
						break;
				}
			}
		}

		// Methods
		public void MenuUpdate ()
		{
			DataFormats.Format textFormat = DataFormats.GetFormat (DataFormats.Text);
			foreach (ToolStripItem item in this.Items) {
				if ((item.Tag as string).Equals ("paste")) {
					RichTextBox rtb = DocumentSourceControl as RichTextBox;

					// Paste stays disabled for a read-only box or when the clipboard holds no
					// text; the loop stops at the first item tagged paste.
					item.Enabled = rtb.CanPaste (textFormat) && (!rtb.ReadOnly);
					break;
				}
			}
		}

		// Properties
		public Control DocumentSourceControl {
			get { return mDocumentSourceControl; }
			set { mDocumentSourceControl = value; }
		}
	}
}
