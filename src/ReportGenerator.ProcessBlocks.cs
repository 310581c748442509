/*
 * Builds a report by writing a fixed sequence of sections through GeneralDataBlock, and handles
 * the form's menu, load and file-opening events. ProcessBlocks is the driver. When its status
 * argument is true it opens a StreamWriter at the save dialog's path and writes a begin marker and
 * header. It then emits the optional cover page, table of contents and concise summary sections,
 * runs the Block* processors in a fixed order, adds graphs and the legend, and closes the writer
 * with a footer and end markers. All shared state lives on the object returned by GetDocument():
 * the writer, section and mode flags, units, and the err_process_begin stage label. The helpers
 * below write individual headings, the cover page, the table of contents built from myTargetTree,
 * and the tendon weight read from a calculation file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using SIL.FieldWorks.Common.Controls;
using System.Xml.XPath;
using System.Xml.Xsl;


namespace PTReportGenerator
{
    public partial class ReportGenerator : System.Windows.Forms.Form
    {
        #region ProcessBlocks
        /// <summary>
        /// Runs every report stage in order. The status argument gates two things: opening the
        /// writer and all the concise sections. Cover page, table of contents and the general
        /// Block* passes depend only on their own document flags. The section flags are forced on
        /// around a concise block call and restored afterwards, so the later full passes still see
        /// the user's own selection.
        /// </summary>
        public void ProcessBlocks(bool status)//Starts the Report Generation if the status is set to True
        {
            {
                // err_process_begin is overwritten before each stage and cleared only after the
                // last one. If an exception escapes, it still holds the label of the stage that
                // was running.
                GetDocument().err_process_begin = "Error reported! Init Process Block";
                GetDocument().PrintStatus = status;
                if (GetDocument().PrintStatus == true)
                {   
                    GetDocument().err_process_begin = "Error reported! Init RTF writer";
                    // The writer is stored on the document and stays open until the end sequence
                    // closes it. The StreamWriter(path) constructor overwrites an existing file
                    // and throws on an empty or invalid path before anything is written.
                    GetDocument().myWriter = new StreamWriter(mySaveDialog.FileName);
                    // This begin marker pairs with the "~SCRIPT_END" and "@@@EOF@@@" lines written
                    // just before the writer is closed.
                    GetDocument().myWriter.WriteLine("~SCRIPT_BEGIN");
                    GeneralDataBlock.WriteHeader();
                }
            }

            // The cover page and contents check only their Sec_ flags, not status, so they run in
            // both modes.
            if (GetDocument().Sec_Report == true)//Adds the Title Page if the Report Section is selected
            {
                GetDocument().err_process_begin = "Error reported! Cover Page";
                CreateCoverPage();
            }
            if (GetDocument().Sec_TOC == true)//Adds the Table Of Contents
            {
                GetDocument().err_process_begin = "Error reported! Table Of Contents";
                CreateTOC();
            }

            //Insert Initial A. Headers
            if (status == true && GetDocument().CONCISEv_DesCrit == true)//Adds the A. Design Criteria Section
            {
                // The A-series headings are written in this order (criteria, parameters and load
                // combinations, project parameters, design load), each only when status and its
                // CONCISEv_ flag are both true.
                GetDocument().err_process_begin = "Error reported! Insert Design Criteria";
                InsertDesignCriteria();
            }
            if (status == true && GetDocument().CONCISEv_DesPL == true)
            {
                GetDocument().err_process_begin = "Error reported! Insert Design PL";
                InsertDesignPL();
            }
            if (status == true && GetDocument().CONCISEv_DesParam == true)
            {
                GetDocument().err_process_begin = "Error reported! Insert Design Param.";
                InsertDesignParam();
                // Sec_1 is set true only for the duration of this ProcessBlock call and then put
                // back. The later section-1 heading check and the full BlockParameters pass
                // therefore see the user's own selection.
                bool flag_Sec1 = GetDocument().Sec_1;
                GetDocument().Sec_1 = true;
                GetDocument().err_process_begin = "Error reported! Block Concise Param.";
                BlockParameters myBlockParameters = new BlockParameters(GetDocument());
                myBlockParameters.ProcessBlock();
                GetDocument().Sec_1 = flag_Sec1;
            }
            if (status == true && GetDocument().CONCISEv_DesLoad == true)
            {
                GetDocument().err_process_begin = "Error reported! Concise Des. Load";
                // The saved Sec_1 value is restored after the try/catch. Because the catch
                // swallows the failure, the flag is put back even when building-code processing
                // throws.
                bool flag_Sec1 = GetDocument().Sec_1;
                GetDocument().Sec_1 = true;

                try
                {
                    GetDocument().err_process_begin = "Error reported! Block Concise Building Code";
                    BlockParameters myBlockParametersEarthquakeLoad = new BlockParameters(GetDocument());
                    // The building-code block's result goes straight into InsertDesignLoad. A
                    // failure in either call shows one message and generation carries on with the
                    // next section.
                    InsertDesignLoad(myBlockParametersEarthquakeLoad.ProcessBlockForBuildingCode());
                }
                catch
                {
                    MessageBox.Show("Error reported! Section A.2 could not be generated");
                }
                GetDocument().Sec_1 = flag_Sec1;
            }
            //Insert Initial A. Headers

            if (status == true && GetDocument().CONCISEv_Geometry == true)
            {
                GetDocument().err_process_begin = "Error reported! Concise Geometry Images";
                // A false result only raises a message. The geometry images that could be added
                // stay in the report and later sections still run.
                if (InsertGeometryRenders() == false)//Attempts to include geometry and extent of balanced loading images
                {
                    string message =
                        " Some portion of your design strip could not be included as an image.\n Examine your design (atleast once) \n using the input design module.";
                    MessageBox.Show(message);
                }
            }
            if (status == true && GetDocument().CONCISEv_Loads == true)
            {
                GetDocument().err_process_begin = "Error reported! Concise Loads Images";
                // Same handling as the geometry renders: a false result shows a message and
                // generation continues.
                if (InsertLoadRenders() == false)//Attempts to include the distribution of load images
                {
                    string message =
                        " Some portion of your design strip could not be included as an image.\n Prior to generating a report. Examine your design (atleast once) \n using the input design module.";
                    MessageBox.Show(message);
                }
            }
            if (status == true && GetDocument().CONCISEv_Moments == true)
            {
                GetDocument().err_process_begin = "Error reported! Concise Moments";
                // The moment section text is written first and the summed moment graphics are
                // appended right after it.
                InsertMoment();//Insert multiple DB (above) and Draws various graph results
                AddBuildersumGraphicsMoment();
            }
            if (GetDocument().PTMode == 1)//PT Mode check
            {
                // This label is set whenever PT mode is on, even if the tendon section is not
                // selected.
                GetDocument().err_process_begin = "Error reported! Concise Tendons";
                if (status == true && GetDocument().CONCISEv_Tendon == true)//Adds the Tendon Profile
                {
                    InsertTendonHeight();
                    // PTHeightGraph is forced true only while the tendon image and its caption are
                    // written, then restored to its prior value.
                    bool bflag = GetDocument().PTHeightGraph;
                    GetDocument().PTHeightGraph = true;
                    List<string> myList = new List<string>();//String to be used for the statement manipulator, for populating the RTF
                    string filename = "";
                    filename = "PT - Ht.wmf";
                    // The file name is relative, so it resolves against the process's current
                    // directory. If the file is missing, both the image and its caption are
                    // skipped.
                    if (File.Exists(filename) == true)
                    {
                        GeneralDataBlock.AddBitmap(filename);

                        GeneralDataBlock.WriteFontStyleBlock("Times", 10, 1, 0, 0, 1);
                        myList.Clear();
                        myList.Add("POST-TENSIONING");
                        myList.Add("PROFILE");
                        GeneralDataBlock.WriteTextBlock(myList);
                    }
                    GetDocument().PTHeightGraph = bflag;
                }
            }
            if (status == true && GetDocument().CONCISEv_Stress == true)
            {
                GetDocument().err_process_begin = "Error reported! Concise Stresses";
                InsertStressCheck();

                List<string> myList = new List<string>();//String to be used for the statement manipulator, for populating the RTF
                string filename = "";

                GeneralDataBlock.WriteFontStyleBlock("Arial", 10, 1, 0, 0, 1);
                myList.Clear();
                myList.Add("LOAD COMBINATION: Envelope");
                GeneralDataBlock.WriteTextBlock(myList);

                // The names are built from the document's FileName: "slab1" gives
                // "Envelope_stress_top_slab1.wmf". These two names are passed to AddBitmap without
                // a File.Exists check, so how a missing file is handled depends on AddBitmap.
                filename = "Envelope_stress_top_" + GetDocument().FileName + ".wmf";
                GeneralDataBlock.AddBitmap(filename, 0);

                filename = "Envelope_stress_bottom_" + GetDocument().FileName + ".wmf";
                GeneralDataBlock.AddBitmap(filename, 300);
                GeneralDataBlock.WriteBlankLine(1);
                GeneralDataBlock.WriteFontStyleBlock("Times", 12, 1, 0, 0, 1);
                myList.Clear();
                myList.Add("Service Combination Stresses".ToUpper());
                GeneralDataBlock.WriteTextBlock(myList);
                GeneralDataBlock.WriteFontStyleBlock("Times", 10, 1, 0, 0, 1);
                myList.Clear();
                myList.Add("(Tension stress positive)");
                GeneralDataBlock.WriteTextBlock(myList);
            }
            if (status == true && GetDocument().CONCISEv_Rebar == true)
            {
                GetDocument().err_process_begin = "Error reported! Concise Rebar";
                InsertRebar();

                // Four section-10 flags are saved and then forced to true, true, true and false
                // for the concise rebar pass. All four are restored afterwards so the full rebar
                // passes see the user's settings.
                bool flag_Sec10 = GetDocument().Sec_10;
                bool flag_Sec10_2 = GetDocument().Sec_10_2;
                bool flag_Sec10_2_1 = GetDocument().Sec_10_2_1;
                bool flag_Sec10_2_2 = GetDocument().Sec_10_2_2;
                GetDocument().Sec_10 = true;
                GetDocument().Sec_10_2 = true;
                GetDocument().Sec_10_2_1 = true;
                GetDocument().Sec_10_2_2 = false;
                // The concise call uses ProcessBlock(true), while the full pass later calls
                // ProcessBlock(false) on an identically constructed BlockRebar.
                BlockRebar myRebarCalculatorConcise = new BlockRebar(GetDocument(), false, true, true);
                myRebarCalculatorConcise.ProcessBlock(true);
                GetDocument().Sec_10 = flag_Sec10;
                GetDocument().Sec_10_2 = flag_Sec10_2;
                GetDocument().Sec_10_2_1 = flag_Sec10_2_1;
                GetDocument().Sec_10_2_2 = flag_Sec10_2_2;
            }
            // The concise punching section also requires StructuralSystem == 2. That is the same
            // condition that later picks punching shear over one-way shear.
            if (status == true && GetDocument().CONCISEv_Punching == true && GetDocument().StructuralSystem == 2)
            {
                GetDocument().err_process_begin = "Error reported! Concise Punching";
                InsertPunching();

                // The three section-13 flags are saved, forced true for the concise punching
                // block, and restored right after it.
                bool flag_Sec13 = GetDocument().Sec_13;
                bool flag_Sec13_2 = GetDocument().Sec_13_2;
                bool flag_Sec13_3 = GetDocument().Sec_13_3;
                GetDocument().Sec_13 = true;
                GetDocument().Sec_13_2 = true;
                GetDocument().Sec_13_3 = true;

                BlockPunchingShear myPunchingCalculator = new BlockPunchingShear(GetDocument());
                myPunchingCalculator.ProcessBlock(true);
                GetDocument().Sec_13 = flag_Sec13;
                GetDocument().Sec_13_2 = flag_Sec13_2;
                GetDocument().Sec_13_3 = flag_Sec13_3;
            }
            if (status == true && GetDocument().CONCISEv_Deflection == true)
            {
                GetDocument().err_process_begin = "Error reported! Concise Deflection";
                InsertDeflection();

                List<string> myList = new List<string>();//String to be used for the statement manipulator, for populating the RTF
                string filename = "";
                filename = "Df.wmf";
                // As with the tendon image, a missing "Df.wmf" in the current directory skips both
                // the picture and the "DEFLECTION" caption.
                if (File.Exists(filename) == true)
                {
                    GeneralDataBlock.AddBitmap(filename);

                    GeneralDataBlock.WriteFontStyleBlock("Times", 10, 1, 0, 0, 1);

                    myList.Clear();
                    myList.Add("DEFLECTION");
                    GeneralDataBlock.WriteTextBlock(myList);
                }
            }
            if (status == true && GetDocument().CONCISEv_Quantities == true )//Inserts the Quantity Estimation in the report
            {
                // Each quantity step has its own try/catch, so a failure in one shows a message
                // without stopping the ones after it. InsertRebarQuantity sits outside these
                // blocks.
                try
                {
                    GetDocument().err_process_begin = "Error reported! Concise Quantities (conc. vol.)";
                    InsertConcreteVolume();
                }
                catch
                {
                    string message = " The concrete volume has not been calculated. \n Save the model from the input screen to calculate volume. \n ";
                    MessageBox.Show(message);
                }

                // mass is only written out inside the try below. If quantity processing throws, no
                // weight line appears, only the message.
                double mass = 0;
                InsertRebarQuantity();
                try
                {
                    GetDocument().err_process_begin = "Error reported! Concise Rebar Block Quantities";
                    BlockRebar myRebarCalculator = new BlockRebar(GetDocument(), false, true, true);
                    mass = myRebarCalculator.ProcessBlockQuantities();
                    // When Redistributed is 1, the standard result is discarded: mass is reset to
                    // 0 and the += makes it equal to the redistributed calculator's total.
                    if (GetDocument().Redistributed == 1)
                    {
                        mass = 0;
                        BlockRebar myRebarCalculator1 = new BlockRebar(GetDocument(), true, true, true);
                        mass += myRebarCalculator1.ProcessBlockQuantities();
                    }
                    // Create a string to be added to the RTF document
                    List<string> myList = new List<string>();
                    // "US" scales by 460.67 and labels the result lbs. Every other unit value,
                    // "SI" included, scales by 7860.0 and labels it kg. For example, mass 0.5 in
                    // SI with BaseRWeight 12 gives 3930 + 12 = 3942, written "3942.00 kg". The
                    // ".00" format has no digit before the point, so 0.001 in US with BaseRWeight
                    // 0 gives 0.46067, written ".46 lbs".
                    if (GetDocument().Unit == "US")
                    {
                        mass *=  460.67d ;
                        // InsertUpdatedBaseWeight runs before BaseRWeight is read, so the added
                        // value is whatever that call leaves on the document.
                        InsertUpdatedBaseWeight();
                        mass += GetDocument().BaseRWeight;
                        myList.Add(mass.ToString(".00") + " lbs");
                    }
                    else
                    {
                        if (GetDocument().Unit == "SI")
                        {
                            mass *= 7860.0;
                        }
                        else
                            mass *= 7860.0;
                        InsertUpdatedBaseWeight();
                        mass += GetDocument().BaseRWeight;
                        myList.Add(mass.ToString(".00") + " kg");
                    }
                    GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 0, 0, 0, 0);
                    GeneralDataBlock.WriteTextBlock(myList);
                    GeneralDataBlock.WriteBlankLine(1);
                }
                catch
                {
                    string message = " Not all quantities could be determined.  ";
                    MessageBox.Show(message);
                }
                try
                {
                    GetDocument().err_process_begin = "Error reported! Concise Tendon Weight";
                    // InsertTendonWeight returns false without writing anything when its data file
                    // is missing. That return value is ignored here, so only an exception triggers
                    // the message.
                    InsertTendonWeight();
                    
                }
                catch 
                {
                    string message = " Not all quantities could be determined.  ";
                    MessageBox.Show(message);
                }
            }//if CONCISEv_Quantities
            // Because the concise passes above have already restored Sec_1, this heading reflects
            // the user's own choice.
            if (GetDocument().Sec_1 == true)
            {
                GetDocument().err_process_begin = "Error reported! 1 - User Specified General...";
                List<string> myList0 = new List<string>();//String to be used for the statement manipulator, for populating the RTF
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 1, 0, 1, 0);
                GeneralDataBlock.WriteBlankLine(1);
                myList0.Add("1 - USER SPECIFIED GENERAL ANALYSIS AND DESIGN PARAMETERS");
                GeneralDataBlock.WriteTextBlock(myList0);
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
                GeneralDataBlock.WriteBlankLine(1);
            }

            {
                // From here the general blocks are constructed and processed regardless of status,
                // in a fixed order: parameters, geometry, loading, section properties, moments and
                // shears, moment FOS.
                GetDocument().err_process_begin = "Error reported! Block Parameters";
                BlockParameters myBlockParameters = new BlockParameters(GetDocument());
                myBlockParameters.ProcessBlock();
            }
            {
                GetDocument().err_process_begin = "Error reported! Block Geometry";
                BlockGeometry myBlockGeometry = new BlockGeometry(GetDocument());
                myBlockGeometry.ProcessBlock();
            }
            {
                GetDocument().err_process_begin = "Error reported! Block Loading";
                BlockLoading myBlockLoading = new BlockLoading(GetDocument());
                myBlockLoading.ProcessBlock();
            }
            {
                GetDocument().err_process_begin = "Error reported! Block Section";
                BlockSectionProperties myBlockSectionProperties = new BlockSectionProperties(GetDocument());
                myBlockSectionProperties.ProcessBlock();
            }
            {
                GetDocument().err_process_begin = "Error reported! Block Moment Shears";
                BlockMomentsShears myBlockMomentsShears = new BlockMomentsShears(GetDocument());
                myBlockMomentsShears.ProcessBlock();
            }
            {
                GetDocument().err_process_begin = "Error reported! Block Moment FOS";
                BlockMomentsFOS myBlockMomentsFOS = new BlockMomentsFOS(GetDocument());
                myBlockMomentsFOS.ProcessBlock();
            }

            // BlockPT is added between the moment FOS and factored moment blocks only in PT mode.
            if (GetDocument().PTMode == 1)//PT Mode check
            {
                GetDocument().err_process_begin = "Error reported! Block PT";
                BlockPT myBlockPT = new BlockPT(GetDocument());
                myBlockPT.ProcessBlock();
            }
           
            {
                GetDocument().err_process_begin = "Error reported! Block Factored Mom.";
                BlockFactoredMoments myBlockFactoredMoments = new BlockFactoredMoments(GetDocument());
                myBlockFactoredMoments.ProcessBlock();
            }

            // The lateral factored moments follow the gravity factored moments only when
            // IncludeLateral is 1. The detailed lateral block below uses the same test.
            if (GetDocument().IncludeLateral == 1)
            {
                GetDocument().err_process_begin = "Error reported! Factored Lat. Mom.";
                BlockFactoredLateralMoment myBlockFactoredLateralMoments = new BlockFactoredLateralMoment(GetDocument());
                myBlockFactoredLateralMoments.ProcessBlock();
            }

            {
                GetDocument().err_process_begin = "Error reported! Block Rebar";
                BlockRebar myRebarCalculator = new BlockRebar(GetDocument(), false, true, true);
                myRebarCalculator.ProcessBlock(false);
            }
            // The redistributed rebar pass runs after the standard one. It differs only in the
            // first constructor argument being true.
            if (GetDocument().Redistributed == 1)
            {
                GetDocument().err_process_begin = "Error reported! Block RDS Rebar";
                BlockRebar myRDSRebarCalculator = new BlockRebar(GetDocument(), true, true, true);
                myRDSRebarCalculator.ProcessBlock(false);
            }

            //RDS Text
            if (GetDocument().Sec_10_3 == true)
            {
                // The section 10.3 text comes after both rebar passes, so it follows any
                // redistributed results.
                GetDocument().err_process_begin = "Error reported! Inserting Section 10.3";
                InsertSection10_3(false);
            }

            // StructuralSystem == 2 selects punching shear with ProcessBlock(false). Every other
            // value selects one-way shear, so exactly one shear block runs.
            if (GetDocument().StructuralSystem != 2)
            {
                GetDocument().err_process_begin = "Error reported! Block One Way Shear";
                BlockOneWayShear myOneWayShearCalculator = new BlockOneWayShear(GetDocument());
                myOneWayShearCalculator.ProcessBlock();
            }
            else
            {
                GetDocument().err_process_begin = "Error reported! Block Punching Shear";
                BlockPunchingShear myPunchingCalculator = new BlockPunchingShear(GetDocument());
                myPunchingCalculator.ProcessBlock(false);
            }

            {
                GetDocument().err_process_begin = "Error reported! Block Deflection";
                BlockDeflection myBlockDeflection = new BlockDeflection(GetDocument());
                myBlockDeflection.ProcessBlock();
            }
            // The friction block and its detailed counterpart below both run only when
            // EffectiveForce is 2.
            if (GetDocument().EffectiveForce == 2)
            {
                GetDocument().err_process_begin = "Error reported! Block Friction";
                BlockFriction myBlockFriction = new BlockFriction(GetDocument());
                myBlockFriction.ProcessBlock();
            }
            if (GetDocument().StructuralSystem == 2)
            {
                GetDocument().err_process_begin = "Error reported! Block Unbalanced Mom.";
                BlockUnablancedMoment myBlockUnablancedMoment = new BlockUnablancedMoment(GetDocument());
                myBlockUnablancedMoment.ProcessBlock();
            }

            {
                // The page break separating the summary from the detailed output is added only in
                // a status run with the compact tabular section selected.
                if (status == true && GetDocument().Sec_Tabular_Compact == true)//Adding a page before the detailed info begins
                {
                    GetDocument().err_process_begin = "Error reported! Block Tabular Compact";
                    GeneralDataBlock.AddPageBreak();
                }
            }
            //****************** Start of Detailed Information printing **********************

                if (GetDocument().PTMode == 1)//PT Mode check
                {
                    // The detailed blocks repeat the summary conditions: PT mode, lateral
                    // inclusion, StructuralSystem == 2 and EffectiveForce == 2. When PT mode is
                    // off, only the investigation block at the end of this group runs in place of
                    // the PT-specific blocks.
                    GetDocument().err_process_begin = "Error reported! Block Detailed PTCGS";
                    BlockDetailedPTCGS myBlockDetailedPTCGS = new BlockDetailedPTCGS(GetDocument());
                    myBlockDetailedPTCGS.ProcessBlock();

                    GetDocument().err_process_begin = "Error reported! Block Balance Loading";
                    BlockDetailedBalancedLoading myBlockBalancedLoading = new BlockDetailedBalancedLoading(GetDocument());
                    myBlockBalancedLoading.ProcessBlock();
                }

                {                    
                    GetDocument().err_process_begin = "Error reported! Block Detailed Moments";
                    BlockDetailedMoments myBlockDetailedMoments = new BlockDetailedMoments(GetDocument());
                    myBlockDetailedMoments.ProcessBlock();
                }
                {
                    GetDocument().err_process_begin = "Error reported! Block Detailed Shears";
                    BlockDetailedShears myBlockDetailedShears = new BlockDetailedShears(GetDocument());
                    myBlockDetailedShears.ProcessBlock();
                }
                {
                    GetDocument().err_process_begin = "Error reported! Block Detailed Factor Moment";
                    BlockDetailedFactoredMoment myBlockDetailedFactoredMoment = new BlockDetailedFactoredMoment(GetDocument());
                    myBlockDetailedFactoredMoment.ProcessBlock();
                }
                
                if (GetDocument().IncludeLateral == 1)
                {
                    GetDocument().err_process_begin = "Error reported! Block Detailed Fact. Lat. Mom.";
                    BlockDetailedFactoredLateralMoment myBlockDetailedFactoredLateralMoment = new BlockDetailedFactoredLateralMoment(GetDocument());
                    myBlockDetailedFactoredLateralMoment.ProcessBlock();
                }

                if (GetDocument().PTMode == 1)//PT Mode check
                {
                    GetDocument().err_process_begin = "Error reported! Block Detailed Stresses";
                    BlockDetailedStresses myBlockDetailedStresses = new BlockDetailedStresses(GetDocument());
                    myBlockDetailedStresses.ProcessBlock();

                    GetDocument().err_process_begin = "Error reported! Block Detailed PT Req.";
                    BlockDetailedPTREQ myBlockDetailedPTREQ = new BlockDetailedPTREQ(GetDocument());
                    myBlockDetailedPTREQ.ProcessBlock();
                }
                {
                    GetDocument().err_process_begin = "Error reported! Block Detailed Rebar";
                    BlockDetailedRebar myBlockDetailedRebar = new BlockDetailedRebar(GetDocument());
                    myBlockDetailedRebar.ProcessBlock();
                }
                if (GetDocument().StructuralSystem == 2)
                {
                    GetDocument().err_process_begin = "Error reported! Block Detailed Pun. Shear";
                    BlockDetailedPunchingShear myBlockDetailedPunchingShear = new BlockDetailedPunchingShear(GetDocument());
                    myBlockDetailedPunchingShear.ProcessBlock();
                }
                if (GetDocument().EffectiveForce == 2)
                {
                    GetDocument().err_process_begin = "Error reported! Block Detailed Friction";
                    BlockDetailedFriction myBlockDetailedFriction = new BlockDetailedFriction(GetDocument());
                    myBlockDetailedFriction.ProcessBlock();
                }
                if (GetDocument().StructuralSystem == 2)
                {
                    GetDocument().err_process_begin = "Error reported! Block Detailed Unbal. Mom.";
                    BlockDetailedUnbalancedMoment myBlockDetailedUnbalancedMoment = new BlockDetailedUnbalancedMoment(GetDocument());
                    myBlockDetailedUnbalancedMoment.ProcessBlock();
                }
                if (GetDocument().PTMode != 1)
                {
                    GetDocument().err_process_begin = "Error reported! Block Detailed Investigation";
                    BlockDetailedInvestigation myBlockDetailedInvestigation = new BlockDetailedInvestigation(GetDocument());
                    myBlockDetailedInvestigation.ProcessBlock();
                }
                {
                    
                    GetDocument().err_process_begin = "Error reported! Block Tabular Detailed";
                    // The label is set unconditionally, but the page break after the detailed
                    // output needs both status and Sec_Tabular_Detailed.
                    if (status == true && GetDocument().Sec_Tabular_Detailed == true)
                    {
                        GeneralDataBlock.AddPageBreak();
                    }
                }
                if (status == true)
                {
                    GetDocument().err_process_begin = "Error reported! Block Shell Graphs";
                    // Shell graphs are added in every status run, with no section flag checked.
                    AddShellGraphs();
                }
               
            //*************** End of Detailed Information printing****************************

            if (status == true && GetDocument().Sec_Load_Combo == true)
            {
                GetDocument().err_process_begin = "Error reported! Block Sum Graphs";
                AddBuildersumGraphics();
            }
            GetDocument().err_process_begin = "Error reported! Block Legend";
            // The legend needs both Sec_Legend and status. The stage label above is set even when
            // neither holds.
            if (GetDocument().Sec_Legend == true)//Adds the Legend Section
            {                
                if (status == true)
                {                    
                    CreateLegend();
                }
            }
            
            // PrintStatus was copied from status at the start, so this end sequence runs exactly
            // when the writer was opened. The footer goes in first, then both end markers, and
            // Close flushes and releases the file.
            if (GetDocument().PrintStatus == true)//Inserts the RTF end reference and closes the document
            {
                GetDocument().err_process_begin = "Error reported! Footer";
                GeneralDataBlock.WriteFooter();

                GetDocument().myWriter.WriteLine("~SCRIPT_END");
                GetDocument().myWriter.WriteLine("@@@EOF@@@");
                GetDocument().myWriter.Close();
                GetDocument().err_process_begin = "";
            }
            
            // The stage label is cleared here as well, so it ends empty whether or not a writer
            // was used.
            GetDocument().err_process_begin = "";
        }
        #endregion ProcessBlocks

        #region ReportGeneratorMainFormInvokeable
        /// <summary>
        /// Closes the form, the same action as the Exit menu item.
        /// </summary>
        void Exit_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Menu entry that forwards its sender and event args to the Generate Report button
        /// handler.
        /// </summary>
        void generateReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.GenerateReport_Click_1(sender, e);
        }


        private void viewReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Menu entry that forwards to the View Report button handler.
            this.ViewReport_Click_1(sender, e);
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void openExistingReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog OpenDialog = new OpenFileDialog();
            // The filter string is description|pattern, so only .rtf files are listed.
            OpenDialog.Filter = "*.rtf|*.rtf";
            if (OpenDialog.ShowDialog() == DialogResult.OK)
            {
                // The file name is wrapped in quotes so a path containing spaces reaches the
                // program as one argument. Process.Start can return null when no new process is
                // started, which the check below guards.
                myProcess = System.Diagnostics.Process.Start("winword.EXE", "\"" + OpenDialog.FileName + "\"");
                if (myProcess != null)
                {
                    // WaitForExit blocks the form's thread until the launched program exits, and
                    // Close then releases the process handle.
                    myProcess.WaitForExit();
                    myProcess.Close();
                }
            }
        }


        /// <summary>
        /// Creates the settings saver over mySourceTree and myDoc and reads the stored setting
        /// names. If that read fails, the combo box stays empty and nothing else is restored. Next
        /// it fills the combo box and restores setting 0 into the tree; if that fails, the tree is
        /// not refreshed and no selection is made. On success it refreshes the tree, updates the
        /// report tree, and selects index 0 to match the restored setting.
        /// </summary>
        private void ReportGenerator_Load(object sender, EventArgs e)
        {
            //Creates the new SettingsSaver
            mySettingsSaver = new SettingsSaver(mySourceTree, myDoc);
            //Checks if the file has been read
            if (!mySettingsSaver.XMLGetNamesFromFile())
            {
                MessageBox.Show("No Default settings were found");
                return;
            }
            //Populate the combobox with the settings list
            comboBoxSelectionSet.Items.Clear();
            foreach (string setting in mySettingsSaver.UserSettingsList)
            {
                // AddRange with a one-element array adds exactly one combo item per stored setting
                // name, in list order.
                comboBoxSelectionSet.Items.AddRange(new object[] { setting });

            }
            //Event if it wasn't possible to restore the default settings then quit
            if (!mySettingsSaver.RestoreState(mySourceTree, 0))
            {
                MessageBox.Show("No Default settings were restored");
                return;
            }
            //Refresh tree to adapt to new UI
            mySourceTree.Refresh();
            UpdateReportTree();
            // Index 0 matches the setting restored by RestoreState above. The line assumes the
            // list yielded at least one entry, because selecting index 0 in an empty combo box
            // throws ArgumentOutOfRangeException.
            comboBoxSelectionSet.SelectedIndex = 0;
        }
        #endregion ReportGeneratorMainFormInvokable

        /// <summary>
        /// This Function is meant to inser the Table of Contents (TOC) in the generated RTF
        /// </summary>
        /// <param name="">No variable is passed to this Function.</param>
        /// <returns>No Variable is returned by this Function.</returns>
        private void CreateTOC()
        {
            // TOC is a shared list field, so it is cleared first; otherwise a second report would
            // repeat the first one's entries.
            TOC.Clear();
            // The contents come from myTargetTree, the report layout, not from mySourceTree.
            TreeNodeCollection currNodeCollection = myTargetTree.Nodes;
            AddToTOC(currNodeCollection);

            List<string> myList = new List<string>();
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 1, 0, 1, 0);
            //Remember, that this style is the defualt for the body of the report
            myList.Clear();
            myList.Add("\nTABLE OF CONTENT:\n");
            GeneralDataBlock.WriteTextBlock(myList);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 0, 0, 0, 0);
            // After the bold heading, the font is reset and all collected entries are written in
            // one block, followed by a page break before the body.
            GeneralDataBlock.WriteTextBlock(TOC);
            GeneralDataBlock.AddPageBreak();
        }


        #region AddToTOC
        /// <summary>
        /// This Function is meant to gt each node of the Report part of the Tree
        /// </summary>
        /// <param name="myNodeCollection">The Nodes of the initial tree are passed to this function</param>
        /// <returns>No Variables are returned</returns>
        private void AddToTOC(TreeNodeCollection myNodeCollection)
        {
            // Walks the tree depth-first, adding each node before its children, so entries appear
            // in the same order as the tree.
            foreach (TreeNode myNode in myNodeCollection)
            {
                // Nodes are excluded by exact text match. Their children are still visited,
                // because the recursion below sits outside this test.
                if (myNode.Text != "Report Cover" && myNode.Text != "Table of Contents")
                {
                    string Prefix = "";
                    // Levels 0 and 1 get a leading newline so top groups are spaced apart.
                    // Indentation is Level + 1 runs of seven spaces: a level-2 node "Loads"
                    // becomes 21 spaces then "Loads", with no newline.
                    if (myNode.Level <= 1)
                        Prefix = "\n";
                    for (int i = 0; i <= myNode.Level; ++i)
                        Prefix += "       ";
                    TOC.Add(Prefix + myNode.Text);
                }
                if (myNode.Nodes != null)
                    AddToTOC(myNode.Nodes);
            }
        }
        #endregion AddToTOC

        #region CreateCoverPage
        /// <summary>
        /// Opens the subkey under LocalMachine read-only. If the key is absent, it shows a message
        /// and returns, leaving the company fields unchanged. Only three value names are copied;
        /// any other values under the key are ignored.
        /// </summary>
        private void ReadCompanyInfo()
        {
            string RegPath = @"SOFTWARE\ADAPT\ADAPTPT";            
            Microsoft.Win32.RegistryKey RegKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(RegPath);

            if (RegKey == null)
            {
                System.Windows.Forms.MessageBox.Show("Report Generator could not find ADAPT-PT on your computer.");
                return;
            }
            foreach (string ValueName in RegKey.GetValueNames())
            {
                string Value = (string)RegKey.GetValue(ValueName);
                if (ValueName == "CompanyInfo1")
                {
                    GetDocument().CompanyInfo1 = Value;
                }
                if (ValueName == "CompanyInfo2")
                {
                    GetDocument().CompanyInfo2 = Value;
                }
                if (ValueName == "CompanyLogo")
                {
                    GetDocument().CompanyLogo = Value;
                }
            }
            RegKey.Close();
        }

        private void CreateCoverPage()
        {
            string sImageFilePathName;
            // ProgramFolder is trimmed and joined to "report\adapt.bmp" with no separator added,
            // so it must already end in a backslash. For example, "C:\Prog\ " becomes
            // "C:\Prog\report\adapt.bmp".
            if (GetDocument().CompanyLogo == "")
                sImageFilePathName = GetDocument().ProgramFolder.Trim()  + @"report\adapt.bmp";
            else
                sImageFilePathName = GetDocument().CompanyLogo;
            // A missing logo or slab image is skipped silently; the titles, date and page break
            // are still written.
            if (File.Exists(sImageFilePathName) == true)
            {
                GeneralDataBlock.AddBitmap(sImageFilePathName);
            }
            GeneralDataBlock.WriteBlankLine(2);            
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 20, 1, 0, 0, 1);
            List<string> myList = new List<string>();
            myList.Add(GetDocument().GeneralTitle);
            myList.Add(GetDocument().SpecificTitle);
            GeneralDataBlock.WriteTextBlock(myList);
            
            string slab_image ="";
            // ArgumentList must hold at least two entries: a folder and a base name. For example,
            // {"C:\Proj", "Slab"} gives "C:\Proj\Slab.bmp".
            slab_image = GetDocument().ArgumentList[0] + "\\" + GetDocument().ArgumentList[1] + ".bmp";
            if (File.Exists(slab_image) == true)
            {                
                GeneralDataBlock.AddBitmap(slab_image);
            }           
            GeneralDataBlock.WriteBlankLine(2);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 0, 0, 0, 1);            
            GeneralDataBlock.WriteBlankLine(1);
            myList.Clear();
            // The date is today's, in the current culture's long date format, so its wording
            // depends on the machine's regional settings.
            myList.Add(DateTime.Today.ToLongDateString().ToString());
            GeneralDataBlock.WriteTextBlock(myList);
            GeneralDataBlock.AddPageBreak();
        }
        #endregion CreateCoverPage

        #region InsertDesignCriteria
        /// <summary>
        /// Writes the bold "A. Design Criteria" heading followed by a page break. It always returns
        /// true, and the caller ignores the result.
        /// </summary>
        private bool InsertDesignCriteria()
        {
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 12, 1, 0, 0, 0);
            GeneralDataBlock.WriteBlankLine(1);
            List<string> myList = new List<string>();
            myList.Clear();
            myList.Add("A. Design Criteria ");
            GeneralDataBlock.WriteTextBlock(myList);
            myList.Clear();
            GeneralDataBlock.AddPageBreak();
            return true;
        }
        #endregion InsertDesignCriteria

        #region InsertDesignPL
        /// <summary>
        /// Unlike the two neighbouring heading writers, this one adds no page break, so the next
        /// section continues on the same page.
        /// </summary>
        private bool InsertDesignPL()
        {
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 12, 1, 0, 0, 0);
            GeneralDataBlock.WriteBlankLine(1);
            List<string> myList = new List<string>();
            myList.Clear();
            myList.Add("A. Design Parameters and Load Combinations ");
            GeneralDataBlock.WriteTextBlock(myList);
            myList.Clear();
            return true;
        }
        #endregion InsertDesignPL

        #region InsertDesignParam
        /// <summary>
        /// Writes the A.1 heading and then a page break, so the concise parameters block that
        /// follows starts on a new page.
        /// </summary>
        private bool InsertDesignParam()
        {
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 12, 1, 0, 0, 0);
            GeneralDataBlock.WriteBlankLine(1);
            List<string> myList = new List<string>();
            myList.Clear();
            myList.Add("A.1 Project Design Parameters ");
            GeneralDataBlock.WriteTextBlock(myList);
            myList.Clear();
            GeneralDataBlock.AddPageBreak();
            return true;
        }
        #endregion InsertDesignParam

        #region Insert Tendon Weight
        private bool InsertTendonWeight()//Function used to insert Tendon Profile info
        {
            //Creates a list box
            List<string> myList = new List<string>();//String to be used for the statement manipulator, for populating the RTF
            myList.Clear();

            string filename = "";
            // The calculation file is read from the folder in ArgumentList[0]. A missing file
            // returns false before any heading is written.
            filename = GetDocument().ArgumentList[0] + "\\ptfrc3.dat";
            if (!File.Exists(filename)) return false;
            StreamReader calcsFile = new StreamReader(filename);

            string block_header = "";
            string block_name = "";

            //Approximate weight of strand: 2.73#/ft
            
            string Weight = "";
            // Every non-blank line is scanned to the end of the file, and the last line containing
            // the label wins. If no line matches, Weight stays empty and an empty text line
            // follows the heading.
            while (!calcsFile.EndOfStream)
            {
                block_header = calcsFile.ReadLine();
                if (block_header.Trim() == "") continue;
                block_name = "Approximate weight of strand:";
                if (block_header.Contains(block_name))
                {
                    string temp = block_header.TrimStart(block_name.ToCharArray());
                    // The matched text is lowercased before it is written into the report.
                    Weight = temp.ToLower();
                }
                
            }
            calcsFile.Close();//Closes the calcsFile
           

            // The heading and weight are written only after the file has been fully read and
            // closed, each in its own font block.
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 1, 0, 0, 0);
            myList.Add("PRESTRESSING MATERIAL");
            GeneralDataBlock.WriteTextBlock(myList);
            myList.Clear();
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 0, 0, 0, 0);
            myList.Add(Weight);
            GeneralDataBlock.WriteTextBlock(myList);
            myList.Clear();
            GeneralDataBlock.WriteBlankLine(1);                            
            return true;
        }//Function
        #endregion InsertTendonWeight
    }
}
