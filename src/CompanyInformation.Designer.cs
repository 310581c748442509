namespace PTReportGenerator
{
	partial class CompanyInformation
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelCompanyInfo1 = new System.Windows.Forms.Label();
			this.textBoxCompanyInfo1 = new System.Windows.Forms.TextBox();
			this.labelCompanyInfo2 = new System.Windows.Forms.Label();
			this.textBoxCompanyInfo2 = new System.Windows.Forms.TextBox();
			this.labelCompanyLogo = new System.Windows.Forms.Label();
			this.textBoxCompanyLogo = new System.Windows.Forms.TextBox();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// labelCompanyInfo1
			// 
			this.labelCompanyInfo1.AutoSize = true;
			this.labelCompanyInfo1.Location = new System.Drawing.Point(12, 15);
			this.labelCompanyInfo1.Name = "labelCompanyInfo1";
			this.labelCompanyInfo1.Size = new System.Drawing.Size(120, 13);
			this.labelCompanyInfo1.TabIndex = 0;
			this.labelCompanyInfo1.Text = "Company Information 1:";
			// 
			// textBoxCompanyInfo1
			// 
			this.textBoxCompanyInfo1.Location = new System.Drawing.Point(12, 32);
			this.textBoxCompanyInfo1.Name = "textBoxCompanyInfo1";
			this.textBoxCompanyInfo1.Size = new System.Drawing.Size(440, 20);
			this.textBoxCompanyInfo1.TabIndex = 1;
			// 
			// labelCompanyInfo2
			// 
			this.labelCompanyInfo2.AutoSize = true;
			this.labelCompanyInfo2.Location = new System.Drawing.Point(12, 62);
			this.labelCompanyInfo2.Name = "labelCompanyInfo2";
			this.labelCompanyInfo2.Size = new System.Drawing.Size(120, 13);
			this.labelCompanyInfo2.TabIndex = 2;
			this.labelCompanyInfo2.Text = "Company Information 2:";
			// 
			// textBoxCompanyInfo2
			// 
			this.textBoxCompanyInfo2.Location = new System.Drawing.Point(12, 79);
			this.textBoxCompanyInfo2.Name = "textBoxCompanyInfo2";
			this.textBoxCompanyInfo2.Size = new System.Drawing.Size(440, 20);
			this.textBoxCompanyInfo2.TabIndex = 3;
			// 
			// labelCompanyLogo
			// 
			this.labelCompanyLogo.AutoSize = true;
			this.labelCompanyLogo.Location = new System.Drawing.Point(12, 109);
			this.labelCompanyLogo.Name = "labelCompanyLogo";
			this.labelCompanyLogo.Size = new System.Drawing.Size(80, 13);
			this.labelCompanyLogo.TabIndex = 4;
			this.labelCompanyLogo.Text = "Company Logo:";
			// 
			// textBoxCompanyLogo
			// 
			this.textBoxCompanyLogo.Location = new System.Drawing.Point(12, 126);
			this.textBoxCompanyLogo.Name = "textBoxCompanyLogo";
			this.textBoxCompanyLogo.Size = new System.Drawing.Size(359, 20);
			this.textBoxCompanyLogo.TabIndex = 5;
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.Location = new System.Drawing.Point(377, 124);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new System.Drawing.Size(75, 23);
			this.buttonBrowse.TabIndex = 6;
			this.buttonBrowse.Text = "Browse...";
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(296, 162);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 7;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(377, 162);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 8;
			this.buttonCancel.Text = "Cancel";
			// 
			// CompanyInformation
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(464, 197);
			this.Controls.Add(this.labelCompanyInfo1);
			this.Controls.Add(this.textBoxCompanyInfo1);
			this.Controls.Add(this.labelCompanyInfo2);
			this.Controls.Add(this.textBoxCompanyInfo2);
			this.Controls.Add(this.labelCompanyLogo);
			this.Controls.Add(this.textBoxCompanyLogo);
			this.Controls.Add(this.buttonBrowse);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CompanyInformation";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Company Information";
			this.Load += new System.EventHandler(this.CompanyInformation_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label labelCompanyInfo1;
		private System.Windows.Forms.TextBox textBoxCompanyInfo1;
		private System.Windows.Forms.Label labelCompanyInfo2;
		private System.Windows.Forms.TextBox textBoxCompanyInfo2;
		private System.Windows.Forms.Label labelCompanyLogo;
		private System.Windows.Forms.TextBox textBoxCompanyLogo;
		private System.Windows.Forms.Button buttonBrowse;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
	}
}
