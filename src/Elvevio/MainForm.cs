/*
 * Holds an empty MainForm class whose constructor and InitializeComponent do nothing.
 */
using System.Windows.Forms;

namespace Elvevio {
	public class MainForm	{
		private void InitializeComponent()
		{
		}

		public MainForm()
		{
		}
	}
}
