/*
 * Adds the graph pages of the report and handles the form's buttons and selection-set controls.
 * AddShellGraphs places the post-tensioning and deflection images, then calls PrintLoadCaseGraphs
 * for each load case whose graph flag is on. Both find .wmf files by relative name, so they depend
 * on the current directory. GenerateReport_Click_1 makes the model folder current, calls
 * CreateBuilderSumFile and CallBuildersum, runs ProcessBlocks(true), then runs Report\adptrg.exe
 * on the chosen file and shows the result. The selection-set handlers save, remove and restore
 * tree states through mySettingsSaver, using combo box indexes as setting IDs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using SIL.FieldWorks.Common.Controls;
using System.Diagnostics;
namespace PTReportGenerator
{
    public partial class ReportGenerator : System.Windows.Forms.Form          
    {
    #region GraphABlock Functions
      /// <summary>
      /// Prints Post-Tension Mode, Pt QTY AND Deflection images 
      /// </summary>
        private void AddShellGraphs()
        {
            string myFilename = "";
            List<string> myText = new List<string>();
            // nPlots flips between 0 and 1 for each of the first two images placed; j counts every
            // image actually placed.
            int nPlots = 0;
            int j = 0;
            //PTMode, PTProfile and Deflection
            if (GetDocument().PTForceGraph || GetDocument().PTHeightGraph || GetDocument().DeflectionGraph)
            {
                //PTMode
                if (GetDocument().PTForceGraph)
                {
                    myFilename = "PT - Fr.wmf";
                    // Each image is optional: a graph whose flag is on but whose file is absent is
                    // skipped without a caption.
                    if (File.Exists(myFilename))
                    {
                        GeneralDataBlock.AddBitmap(myFilename);
                        nPlots = 1 - nPlots;
                        GeneralDataBlock.WriteFontStyleBlock("Times", 10, 1, 0, 0, 1);
                        myText.Clear();
                        myText.Add("POST-TENSIONING");
                        myText.Add("REQUIRED AND PROVIDED");
                        GeneralDataBlock.WriteTextBlock(myText);
                        j += 1;
                    }
                }   
                //PTProfile
                if (GetDocument().PTHeightGraph)
                {
                    myFilename = "PT - Ht.wmf";
                    if (File.Exists(myFilename))
                    {
                        GeneralDataBlock.AddBitmap(myFilename);
                        nPlots = 1 - nPlots;
                        GeneralDataBlock.WriteFontStyleBlock("Times", 10, 1, 0, 0, 1);
                        myText.Clear();
                        myText.Add("POST-TENSIONING");
                        myText.Add("PROFILE");
                        GeneralDataBlock.WriteTextBlock(myText);
                        j += 1;
                    }
                }
                //Deflection
                if (GetDocument().DeflectionGraph)
                {
                    myFilename = "Df.wmf";
                    if (File.Exists(myFilename))
                    {
                        GeneralDataBlock.AddBitmap(myFilename);
                        GeneralDataBlock.WriteFontStyleBlock("Times", 10, 1, 0, 0, 1);
                        myText.Clear();
                        myText.Add("DEFLECTION");
                        GeneralDataBlock.WriteTextBlock(myText);
                        j += 1;
                    }
                }
                //
                if (j > 1)
                {
                    GeneralDataBlock.AddPageBreak();
                }
            }
            //SW
            if (GetDocument().SWGraph)
            {
                PrintLoadCaseGraphs("Selfweight", "SW");
            }
            //SDL
            if (GetDocument().SDLGraph)
            {
                PrintLoadCaseGraphs("Super Imposed Dead Load", "SDL");
            }
            //LL
            if (GetDocument().LLGraph)
            {
                PrintLoadCaseGraphs("Live Load", "LL");
            }
            //Other
            if (GetDocument().XLGraph)
            {
                PrintLoadCaseGraphs("Other Load", "X");
            }

            //PT
            if (GetDocument().PTLGraph)
            {
                PrintLoadCaseGraphs("Prestressing Load", "PT");
            }
            //HYP
            if (GetDocument().HYPGraph)
            {
                PrintLoadCaseGraphs("Hyper Static Load", "HYP");
            }
        }
        /// <summary>
        /// Print Moment. Shear, Stress and Deflection graphs of individual load case
        /// </summary>
        private void PrintLoadCaseGraphs(string loadcase, string filenameprefix)
        {
            int nPlots = 0;
            List<string> myText = new List<string>();
            string myLineToWrite;
            string myMomentFile = "";
            string myShearFile = "";
            string myStressFile = "";
            string myDefFile = "";

            myLineToWrite = "";
            myMomentFile = "Mn - " + filenameprefix.ToString() + ".wmf";
            myShearFile = "Sh - " + filenameprefix.ToString() + ".wmf";
            myStressFile = "St - " + filenameprefix.ToString() + ".wmf";
            myDefFile = "Df - " + filenameprefix.ToString() + ".wmf";
            // When none of the four files exists the case is left out entirely, with no title and
            // no page break.
            if (!File.Exists(myMomentFile) && !File.Exists(myShearFile) && 
                !File.Exists(myStressFile) && !File.Exists(myDefFile))
            {
                return;
            }
            GeneralDataBlock.WriteFontStyleBlock("Arial", 12, 1, 0, 0, 1);
            myText.Clear();
            myText.Add("LOAD CASE: " + loadcase);
            GeneralDataBlock.WriteTextBlock(myText);
            GeneralDataBlock.WriteBlankLine(1);
            if (File.Exists(myMomentFile))
            {
                // nPlots starts at 0 and flips after each placed image, so images get 0 and 1 in
                // turn. With PTMode 0 and moment, shear and deflection present, they get 0, 1 and
                // 0.
                GeneralDataBlock.AddBitmap(myMomentFile, nPlots);
                nPlots = 1 - nPlots;
            }
            if (File.Exists(myShearFile))
            {
                GeneralDataBlock.AddBitmap(myShearFile, nPlots);
                nPlots = 1 - nPlots;
            }
            myLineToWrite = "";

            GeneralDataBlock.WriteBlankLine(1);
            GeneralDataBlock.WriteFontStyleBlock("Times", 10, 1, 0, 0, 1);
            myText.Clear();
            if (File.Exists(myMomentFile))
            {
                myLineToWrite = "MOMENT";
            }
            if (File.Exists(myShearFile))
            {
                // Tabs separate the shear caption from the moment caption; if only shear exists,
                // the caption starts with the tabs.
                myLineToWrite += "\t\t\t\tSHEAR";
            }
            myText.Add(myLineToWrite);
            GeneralDataBlock.WriteTextBlock(myText);
            GeneralDataBlock.WriteBlankLine(1);
            // The stress image and its caption appear only when PTMode is 1.
            if (GetDocument().PTMode == 1)
            {
                if (File.Exists(myStressFile))
                {
                    GeneralDataBlock.AddBitmap(myStressFile, nPlots);
                    nPlots = 1 - nPlots;
                }
            }
            if (File.Exists(myDefFile))
            {
                GeneralDataBlock.AddBitmap(myDefFile, nPlots);
                nPlots = 1 - nPlots;
            }
            myLineToWrite = "";
            myText.Clear();

            GeneralDataBlock.WriteBlankLine(1);
            if (GetDocument().PTMode == 1)
            {
                GeneralDataBlock.WriteFontStyleBlock("Times", 10, 1, 0, 0, 1);
                if (File.Exists(myStressFile))
                {
                    myLineToWrite = "STRESS";
                }
            }
            if (File.Exists(myDefFile))
            {
                // With PTMode 1 the deflection caption is tabbed to follow STRESS; otherwise it
                // stands alone. The tabs are added even when the stress file is missing.
                if (GetDocument().PTMode == 1)
                {
                    myLineToWrite += "\t\t\t\tDEFLECTION";
                }
                else
                {
                    myLineToWrite += "DEFLECTION";
                }
            }
            myText.Add(myLineToWrite);
            GeneralDataBlock.WriteTextBlock(myText);
            GeneralDataBlock.AddPageBreak();
        }
        #endregion
        
        #region UI events
        private void myReportTree_AfterSelect(object sender, TreeViewEventArgs e)
        {

        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Builds the report. It gathers company info and section choices, asks for an .rtf name,
        /// then runs every step with the model folder as current directory. Any exception closes
        /// the document writer and shows a message instead of propagating.
        /// </summary>
        private void GenerateReport_Click_1(object sender, EventArgs e)
        {
            ReadCompanyInfo();
            SetSectionValues();
            mySaveDialog.Filter = "*.rtf | *.rtf";
            mySaveDialog.AddExtension = true;
            mySaveDialog.InitialDirectory = GetDocument().ArgumentList[0];

            string myOutDir = GetDocument().ArgumentList[0].Trim() + "\\";
            // The program folder check comes before the save dialog, because the path of
            // adptrg.exe below is built from it.
            if (GetDocument().ProgramFolder == "")
            {
                MessageBox.Show("Report Generator Cannot find the location of Structix program.");
                return;
            }

            if (mySaveDialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The graph images are looked up by relative name, so the model folder must be
                    // current.
                    Directory.SetCurrentDirectory(myOutDir);   
                    CreateBuilderSumFile();
                    CallBuildersum();
                    if (!mySaveDialog.FileName.EndsWith(".rtf"))
                    {
                        mySaveDialog.FileName = mySaveDialog.FileName + ".rtf";
                    }
                   
                    // Set again right before ProcessBlocks, so the model folder is current
                    // whatever the two preceding calls left.
                    Directory.SetCurrentDirectory(myOutDir);
                    ProcessBlocks(true);
                    // The file name is quoted so a path with spaces reaches adptrg.exe as one
                    // argument, and the form waits for that process to exit before opening the
                    // result.
                    myProcess = Process.Start(GetDocument().ProgramFolder + "Report\\adptrg.exe", "\"" + 
                        mySaveDialog.FileName + "\"");
                    myProcess.WaitForExit();
                    ReportView(mySaveDialog.FileName);
                    
                }
                catch (Exception ex)
                {
                    if (GetDocument().myWriter != null)
                    {
                        GetDocument().myWriter.Close();
                    }
                    // When err_process_begin holds a name, the message names it and the field is
                    // reset after being shown. Otherwise an IOException is reported as the output
                    // file being open, and any other exception shows its own message.
                    if (GetDocument().err_process_begin == "")
                    { 
                        MessageBox.Show(ex is IOException ? "Selected file is already open. Either close the file or choose another name." : ex.Message); 
                    }
                    else
                    {  
                        MessageBox.Show(GetDocument().err_process_begin + " was unsuccessful, disable this section, and retry " );
                        GetDocument().err_process_begin = "";
                    }
                }
               
            }
           
        }
        private void CompanyInfo_Click(object sender, EventArgs e)
        {
            CompanyInformation myCompanyInformation = new CompanyInformation(GetDocument());
            myCompanyInformation.ShowDialog();
        }
        private void ViewReport_Click_1(object sender, EventArgs e)
        {
            var myDialog = new OpenFileDialog();
            myDialog.Filter = "*.rtf | *.rtf";
            myDialog.AddExtension = true;
            myDialog.InitialDirectory = GetDocument().ArgumentList[0];
            if (myDialog.ShowDialog() == DialogResult.OK)
            {
                ReportView(myDialog.FileName);
            }
        }

        private void ReportGenerator_MinimumSizeChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Index 0 is the default set and cannot be removed. After removal the combo box is rebuilt
        /// from UserSettingsList, and setting 0 is restored into the tree and selected.
        /// </summary>
        private void button_RemoveSelections_Click(object sender, System.EventArgs e)
        {
            int myReportID;
            if (comboBoxSelectionSet.SelectedIndex == 0)
            {
                MessageBox.Show("You can only reassign the default setting. \n ");
                return;
            }
            myReportID = comboBoxSelectionSet.SelectedIndex;
            // In these handlers the tree is expanded before every save or restore through
            // mySettingsSaver.
            mySourceTree.ExpandAll();

            if (mySettingsSaver.RemoveSetting(myReportID, myfrmEditLists.myNewName) == false)
            {
                MessageBox.Show("No settings werer removed");
                return;
            }
            comboBoxSelectionSet.Items.Clear();
            foreach (string myKey in mySettingsSaver.UserSettingsList)
            {
                comboBoxSelectionSet.Items.AddRange(new object[] {myKey});
            }

            if (mySettingsSaver.RestoreState(mySourceTree, 0) == false)
            {
                MessageBox.Show("No Default settings were restored");
                return;
            }
            mySourceTree.Refresh();
            UpdateReportTree();
            comboBoxSelectionSet.SelectedIndex = 0;
        }
        /// <summary>
        /// Saves the current tree under the selected index, then reloads setting 0 into the tree
        /// and reselects it; a failed save is reported but does not stop the reload.
        /// </summary>
        private void button_SaveDefault_Click(object sender, System.EventArgs e)
        {
            int myReportID;
            myReportID = comboBoxSelectionSet.SelectedIndex;
            mySourceTree.ExpandAll();
            if (mySettingsSaver.SaveDefaultState(mySourceTree, myReportID, myfrmEditLists.myNewName) == false)
            {
                MessageBox.Show("No Default setting were saved");
            }

            if (mySettingsSaver.RestoreState(mySourceTree, 0) == false)
            {
                MessageBox.Show("No predefined report settings were restored");
                return;
            }
            mySourceTree.Refresh();
            UpdateReportTree();
            comboBoxSelectionSet.SelectedIndex = 0;
        }
        private void ButtonSaveSet_Click(object sender, EventArgs e)
        {

            myfrmEditLists.ShowDialog();
            // An empty myNewName saves nothing.
            if (myfrmEditLists.myNewName!="")
            {
                mySourceTree.ExpandAll();
                int myReportID;
                // The new set's ID is the current item count, which is the index it gets when
                // appended to the combo box below.
                myReportID = comboBoxSelectionSet.Items.Count;
                if (mySettingsSaver.SaveState(mySourceTree, myReportID, myfrmEditLists.myNewName) == false)
                {
                    MessageBox.Show("No predefined report settings were found");
                    return;
                }

                comboBoxSelectionSet.Items.AddRange(new object[] { myfrmEditLists.myNewName });
                comboBoxSelectionSet.SelectedItem = myfrmEditLists.myNewName;
            }
        }
        /// <summary>
        /// Loads the setting whose ID equals the selected index into the tree; on failure the
        /// report tree is not updated. The tree is collapsed again either way.
        /// </summary>
        private void comboBox_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            mySourceTree.ExpandAll();
            if (mySettingsSaver.RestoreState(mySourceTree, comboBoxSelectionSet.SelectedIndex) == false)
            {
                MessageBox.Show("No settings were restored");
            }
            else
            {
                mySourceTree.Refresh();

                UpdateReportTree();
            }
            mySourceTree.CollapseAll();
        }
        #endregion UI events
    }
}
