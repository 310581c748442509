using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using SIL.FieldWorks.Common.Controls;

namespace PTReportGenerator
{
	public partial class ReportGenerator : System.Windows.Forms.Form
	{
		private CDoc myDoc;
		private SettingsSaver mySettingsSaver;
		private frmEditLists myfrmEditLists = new frmEditLists();
		private Process myProcess;
		private List<string> TOC = new List<string>();
		private bool makePng = false;
		private int mypasskey;
		private int mypasskeykey;

		public ReportGenerator(CDoc doc)
		{
			myDoc = doc;
			InitializeComponent();
			ProcessBlocks(false);
			PopulateTree();
			generateReportToolStripMenuItem.Enabled = GenerateReport.Enabled;
		}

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
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.generateReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openExistingReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.labelSource = new System.Windows.Forms.Label();
			this.labelTarget = new System.Windows.Forms.Label();
			this.mySourceTree = new SIL.FieldWorks.Common.Controls.TriStateTreeView();
			this.myTargetTree = new System.Windows.Forms.TreeView();
			this.labelSelectionSet = new System.Windows.Forms.Label();
			this.comboBoxSelectionSet = new System.Windows.Forms.ComboBox();
			this.ButtonSaveSet = new System.Windows.Forms.Button();
			this.button_SaveDefault = new System.Windows.Forms.Button();
			this.button_RemoveSelections = new System.Windows.Forms.Button();
			this.GenerateReport = new System.Windows.Forms.Button();
			this.ViewReport = new System.Windows.Forms.Button();
			this.CompanyInfo = new System.Windows.Forms.Button();
			this.Exit = new System.Windows.Forms.Button();
			this.mySaveDialog = new System.Windows.Forms.SaveFileDialog();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.fileToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(784, 24);
			this.menuStrip1.TabIndex = 0;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.generateReportToolStripMenuItem,
			this.viewReportToolStripMenuItem,
			this.openExistingReportToolStripMenuItem,
			this.exitToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
			this.fileToolStripMenuItem.Text = "&File";
			// 
			// generateReportToolStripMenuItem
			// 
			this.generateReportToolStripMenuItem.Name = "generateReportToolStripMenuItem";
			this.generateReportToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
			this.generateReportToolStripMenuItem.Text = "&Generate Report";
			this.generateReportToolStripMenuItem.Click += new System.EventHandler(this.generateReportToolStripMenuItem_Click);
			// 
			// viewReportToolStripMenuItem
			// 
			this.viewReportToolStripMenuItem.Name = "viewReportToolStripMenuItem";
			this.viewReportToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
			this.viewReportToolStripMenuItem.Text = "&View Report";
			this.viewReportToolStripMenuItem.Click += new System.EventHandler(this.viewReportToolStripMenuItem_Click);
			// 
			// openExistingReportToolStripMenuItem
			// 
			this.openExistingReportToolStripMenuItem.Name = "openExistingReportToolStripMenuItem";
			this.openExistingReportToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
			this.openExistingReportToolStripMenuItem.Text = "&Open Existing Report";
			this.openExistingReportToolStripMenuItem.Click += new System.EventHandler(this.openExistingReportToolStripMenuItem_Click);
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
			this.exitToolStripMenuItem.Text = "E&xit";
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
			// 
			// labelSource
			// 
			this.labelSource.AutoSize = true;
			this.labelSource.Location = new System.Drawing.Point(12, 32);
			this.labelSource.Name = "labelSource";
			this.labelSource.Size = new System.Drawing.Size(100, 13);
			this.labelSource.TabIndex = 1;
			this.labelSource.Text = "Available Sections";
			// 
			// labelTarget
			// 
			this.labelTarget.AutoSize = true;
			this.labelTarget.Location = new System.Drawing.Point(330, 32);
			this.labelTarget.Name = "labelTarget";
			this.labelTarget.Size = new System.Drawing.Size(100, 13);
			this.labelTarget.TabIndex = 3;
			this.labelTarget.Text = "Report Contents";
			// 
			// mySourceTree
			// 
			this.mySourceTree.Location = new System.Drawing.Point(12, 50);
			this.mySourceTree.Name = "mySourceTree";
			this.mySourceTree.Size = new System.Drawing.Size(310, 460);
			this.mySourceTree.TabIndex = 2;
			this.mySourceTree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.myTree_AfterCheck);
			// 
			// myTargetTree
			// 
			this.myTargetTree.Location = new System.Drawing.Point(330, 50);
			this.myTargetTree.Name = "myTargetTree";
			this.myTargetTree.Size = new System.Drawing.Size(280, 460);
			this.myTargetTree.TabIndex = 4;
			// 
			// labelSelectionSet
			// 
			this.labelSelectionSet.AutoSize = true;
			this.labelSelectionSet.Location = new System.Drawing.Point(620, 50);
			this.labelSelectionSet.Name = "labelSelectionSet";
			this.labelSelectionSet.Size = new System.Drawing.Size(72, 13);
			this.labelSelectionSet.TabIndex = 5;
			this.labelSelectionSet.Text = "Selection Set";
			// 
			// comboBoxSelectionSet
			// 
			this.comboBoxSelectionSet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSelectionSet.Location = new System.Drawing.Point(620, 68);
			this.comboBoxSelectionSet.Name = "comboBoxSelectionSet";
			this.comboBoxSelectionSet.Size = new System.Drawing.Size(150, 21);
			this.comboBoxSelectionSet.TabIndex = 6;
			this.comboBoxSelectionSet.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged_1);
			// 
			// ButtonSaveSet
			// 
			this.ButtonSaveSet.Location = new System.Drawing.Point(620, 98);
			this.ButtonSaveSet.Name = "ButtonSaveSet";
			this.ButtonSaveSet.Size = new System.Drawing.Size(150, 25);
			this.ButtonSaveSet.TabIndex = 7;
			this.ButtonSaveSet.Text = "Save Selection Set";
			this.ButtonSaveSet.Click += new System.EventHandler(this.ButtonSaveSet_Click);
			// 
			// button_SaveDefault
			// 
			this.button_SaveDefault.Location = new System.Drawing.Point(620, 128);
			this.button_SaveDefault.Name = "button_SaveDefault";
			this.button_SaveDefault.Size = new System.Drawing.Size(150, 25);
			this.button_SaveDefault.TabIndex = 8;
			this.button_SaveDefault.Text = "Save as Default";
			this.button_SaveDefault.Click += new System.EventHandler(this.button_SaveDefault_Click);
			// 
			// button_RemoveSelections
			// 
			this.button_RemoveSelections.Location = new System.Drawing.Point(620, 158);
			this.button_RemoveSelections.Name = "button_RemoveSelections";
			this.button_RemoveSelections.Size = new System.Drawing.Size(150, 25);
			this.button_RemoveSelections.TabIndex = 9;
			this.button_RemoveSelections.Text = "Remove Selection Set";
			this.button_RemoveSelections.Click += new System.EventHandler(this.button_RemoveSelections_Click);
			// 
			// GenerateReport
			// 
			this.GenerateReport.Location = new System.Drawing.Point(620, 365);
			this.GenerateReport.Name = "GenerateReport";
			this.GenerateReport.Size = new System.Drawing.Size(150, 25);
			this.GenerateReport.TabIndex = 10;
			this.GenerateReport.Text = "Generate Report";
			this.GenerateReport.Click += new System.EventHandler(this.GenerateReport_Click_1);
			// 
			// ViewReport
			// 
			this.ViewReport.Location = new System.Drawing.Point(620, 395);
			this.ViewReport.Name = "ViewReport";
			this.ViewReport.Size = new System.Drawing.Size(150, 25);
			this.ViewReport.TabIndex = 11;
			this.ViewReport.Text = "View Report";
			this.ViewReport.Click += new System.EventHandler(this.ViewReport_Click_1);
			// 
			// CompanyInfo
			// 
			this.CompanyInfo.Location = new System.Drawing.Point(620, 425);
			this.CompanyInfo.Name = "CompanyInfo";
			this.CompanyInfo.Size = new System.Drawing.Size(150, 25);
			this.CompanyInfo.TabIndex = 12;
			this.CompanyInfo.Text = "Company Information";
			this.CompanyInfo.Click += new System.EventHandler(this.CompanyInfo_Click);
			// 
			// Exit
			// 
			this.Exit.Location = new System.Drawing.Point(620, 485);
			this.Exit.Name = "Exit";
			this.Exit.Size = new System.Drawing.Size(150, 25);
			this.Exit.TabIndex = 13;
			this.Exit.Text = "Exit";
			this.Exit.Click += new System.EventHandler(this.Exit_Click);
			// 
			// ReportGenerator
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(784, 522);
			this.Controls.Add(this.labelSource);
			this.Controls.Add(this.mySourceTree);
			this.Controls.Add(this.labelTarget);
			this.Controls.Add(this.myTargetTree);
			this.Controls.Add(this.labelSelectionSet);
			this.Controls.Add(this.comboBoxSelectionSet);
			this.Controls.Add(this.ButtonSaveSet);
			this.Controls.Add(this.button_SaveDefault);
			this.Controls.Add(this.button_RemoveSelections);
			this.Controls.Add(this.GenerateReport);
			this.Controls.Add(this.ViewReport);
			this.Controls.Add(this.CompanyInfo);
			this.Controls.Add(this.Exit);
			this.Controls.Add(this.menuStrip1);
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "ReportGenerator";
			this.Text = "Report Generator";
			this.Load += new System.EventHandler(this.ReportGenerator_Load);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem generateReportToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem viewReportToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem openExistingReportToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
		private System.Windows.Forms.Label labelSource;
		private System.Windows.Forms.Label labelTarget;
		private SIL.FieldWorks.Common.Controls.TriStateTreeView mySourceTree;
		private System.Windows.Forms.TreeView myTargetTree;
		private System.Windows.Forms.Label labelSelectionSet;
		private System.Windows.Forms.ComboBox comboBoxSelectionSet;
		private System.Windows.Forms.Button ButtonSaveSet;
		private System.Windows.Forms.Button button_SaveDefault;
		private System.Windows.Forms.Button button_RemoveSelections;
		private System.Windows.Forms.Button GenerateReport;
		private System.Windows.Forms.Button ViewReport;
		private System.Windows.Forms.Button CompanyInfo;
		private System.Windows.Forms.Button Exit;
		private System.Windows.Forms.SaveFileDialog mySaveDialog;
	}
}
