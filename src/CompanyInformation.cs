/*
 * Fills the three text boxes (two company lines and a logo path) from a registry key under
 * HKEY_LOCAL_MACHINE when the dialog loads, and lets Browse put a chosen file's path into the logo
 * box. On OK it writes the three values back to that key and copies them into the shared CDoc,
 * then the button's DialogResult closes the dialog.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace PTReportGenerator
{
	/// <summary>
	/// Shows and edits the company lines printed in the report footer and the logo put on the cover.
	/// They are kept under the registry key that ReportGenerator.ReadCompanyInfo reads.
	/// </summary>
	public partial class CompanyInformation : Form
	{
		private const string RegPath = @"SOFTWARE\ADAPT\ADAPTPT";
		private CDoc myDoc;

		public CompanyInformation(CDoc doc)
		{
			myDoc = doc;
			InitializeComponent();
		}

		private void CompanyInformation_Load(object sender, EventArgs e)
		{
			RegistryKey RegKey = Registry.LocalMachine.OpenSubKey(RegPath);
			// With no key, all three boxes stay empty.
			if (RegKey == null) return;
			textBoxCompanyInfo1.Text = (string)RegKey.GetValue("CompanyInfo1", "");
			textBoxCompanyInfo2.Text = (string)RegKey.GetValue("CompanyInfo2", "");
			textBoxCompanyLogo.Text = (string)RegKey.GetValue("CompanyLogo", "");
			RegKey.Close();
		}

		private void buttonBrowse_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog myDialog = new OpenFileDialog())
			{
				myDialog.Filter = "*.bmp|*.bmp|*.*|*.*";
				if (myDialog.ShowDialog() == DialogResult.OK)
				{
					textBoxCompanyLogo.Text = myDialog.FileName;
				}
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			try
			{
				// CreateSubKey opens the key or creates it. Writing under LocalMachine can be
				// refused without administrator rights, which the catch reports.
				RegistryKey RegKey = Registry.LocalMachine.CreateSubKey(RegPath);
				RegKey.SetValue("CompanyInfo1", textBoxCompanyInfo1.Text);
				RegKey.SetValue("CompanyInfo2", textBoxCompanyInfo2.Text);
				RegKey.SetValue("CompanyLogo", textBoxCompanyLogo.Text);
				RegKey.Close();
			}
			catch (Exception ex) when (ex is UnauthorizedAccessException || ex is System.Security.SecurityException)
			{
				MessageBox.Show("Company information could not be saved: " + ex.Message);
			}
			// This runs after the try, so the CDoc takes the typed values even when the registry
			// save failed.
			myDoc.CompanyInfo1 = textBoxCompanyInfo1.Text;
			myDoc.CompanyInfo2 = textBoxCompanyInfo2.Text;
			myDoc.CompanyLogo = textBoxCompanyLogo.Text;
		}
	}
}
