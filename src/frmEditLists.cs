using System;
using System.Windows.Forms;

namespace PTReportGenerator
{
	/// <summary>
	/// Asks for the name of a new selection set; myNewName holds it after OK and "" otherwise.
	/// </summary>
	public partial class frmEditLists : Form
	{
		public string myNewName = "";

		public frmEditLists()
		{
			InitializeComponent();
		}

		private void frmEditLists_Shown(object sender, EventArgs e)
		{
			myNewName = "";
			textBoxName.Clear();
			textBoxName.Focus();
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			myNewName = textBoxName.Text.Trim();
		}
	}
}
