/*
 * Holds one project's report options and the model values the report needs, loading them from
 * analysis output files in the project folder given as the first command-line argument.
 * ReadModelGeneralData drives loading. It resolves the program folder from the registry, then
 * reads titles, units and the combination mode from fixed lines of geometry.dat. It pulls further
 * integers from numbered blocks through ReadDataBlock, and finally fills LoadCombinations and
 * InvestigationMode. The many bool fields are report section and graph switches, which
 * InitializeSections resets to false. The constructor also stores the instance in
 * GeneralDataBlock.myDoc, where other code reaches the same object.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;

namespace PTReportGenerator
{
    /// <summary>
    /// Every field is public and filled in place, so values assigned before a failure in
    /// ReadModelGeneralData keep their new contents after it returns false.
    /// </summary>
    public class CDoc
    {
        /// <summary>
        /// Index 0 is the project folder and the base of every data file path; index 1 is the base
        /// name of the optional .lat file.
        /// </summary>
        public string[] ArgumentList; //Command line arguments passed to the application

        // Input Datas

        public int nSpan;
        /// <summary>
        /// Together with nSpan, these are the first three integer tokens of the first line of
        /// geometry.dat block 20.
        /// </summary>
        public int LeftCL;
        public int RightCL;
        /// <summary>
        /// First token of the first line of geometry.dat block 15.
        /// </summary>
        public int StructuralSystem;

        // Design Codes
        public uint ShearPlacementMethod;
        public uint RebarSize_shear;
        public double Stud_Diameter;
        public double Rails_Per_Side;

        // Lateral & Load Dist.
        public double BaseRWeight;

        // POST-TENSIONED Investigation Parameters
        public int PTMode;
        /// <summary>
        /// PTMode is the third token of the first line of criteria.dat; the value 1 adds the reads
        /// of block 325 and recycle.int and makes ReadInvestigationMode return early. SkipLiveLoad
        /// is the first token of loading.dat block 200, and ModeRC the second token of
        /// recycle.int's first line.
        /// </summary>
        public int SkipLiveLoad;
        public int ModeRC;

        // Parameters for Report Contents
        public int IncludeLateral;
        /// <summary>
        /// IncludeLateral is set only when the .lat file exists, from the second token of its block
        /// 100. Redistributed is the fourth token of the second line of geometry.dat block 15.
        /// </summary>
        public int Redistributed;
        /// <summary>
        /// Read from criteria.dat block 325 only when PTMode is 1; otherwise it keeps its previous
        /// value.
        /// </summary>
        public int EffectiveForce;
        /// <summary>
        /// Fourth token of the third line of geometry.dat block 20.
        /// </summary>
        public int EffectiveWidth;

        // Concise Sections
        public bool CONCISEv_DesParam;
        public bool CONCISEv_DesLoad;
        public bool CONCISEv_DesPL;
        public bool CONCISEv_DesCrit;
        public bool CONCISEv_Report;

        public bool CONCISEv_Name;
        public bool CONCISEv_Geometry;
        public bool CONCISEv_Loads;
        public bool CONCISEv_Moments;
        public bool CONCISEv_Tendon;
        public bool CONCISEv_Stress;
        public bool CONCISEv_Rebar;
        public bool CONCISEv_Punching;
        public bool CONCISEv_Deflection;
        public bool CONCISEv_Quantities;

        // Sections

        public bool Sec_1;
        public bool Sec_2;
        public bool Sec_2_1;
        public bool Sec_2_2;
        public bool Sec_2_3;
        public bool Sec_2_4;
        public bool Sec_2_5;
        public bool Sec_2_6;
        public bool Sec_2_7;
        public bool Sec_3;
        public bool Sec_3_1;
        public bool Sec_3_2;
        public bool Sec_4;
        public bool Sec_4_1;
        public bool Sec_4_2;
        public bool Sec_5;
        public bool Sec_5_1;
        public bool Sec_5_2;
        public bool Sec_5_3;
        public bool Sec_5_4;
        public bool Sec_6;
        public bool Sec_6_1;
        public bool Sec_6_2;
        public bool Sec_7;
        public bool Sec_7_1;
        public bool Sec_7_2;
        public bool Sec_7_3;
        public bool Sec_7_4;
        public bool Sec_7_5;
        public bool Sec_7_6;
        public bool Sec_8;
        public bool Sec_8_1;
        public bool Sec_8_2;
        public bool Sec_8_3;
        public bool Sec_8_4;
        public bool Sec_9;
        public bool Sec_9_1;
        public bool Sec_9_2;
        public bool Sec_9_3;
        public bool Sec_10;
        public bool Sec_10_1;
        public bool Sec_10_1_1;
        public bool Sec_10_1_2;
        public bool Sec_10_1_3;
        public bool Sec_10_2;
        public bool Sec_10_2_1;
        public bool Sec_10_2_2;
        public bool Sec_10_2_3;
        public bool Sec_10_2_4;
        public bool Sec_10_2_5;
        public bool Sec_10_2_6;
        public bool Sec_10_3;
        public bool Sec_10_3_1;
        public bool Sec_10_3_2;
        public bool Sec_11;
        public bool Sec_11_1;
        public bool Sec_11_1_1;
        public bool Sec_11_1_2;
        public bool Sec_11_1_3;
        public bool Sec_11_2;
        public bool Sec_11_2_1;
        public bool Sec_11_2_2;
        public bool Sec_11_2_3;
        public bool Sec_11_2_4;
        public bool Sec_11_2_5;
        public bool Sec_11_2_6;
        public bool Sec_12;
        public bool Sec_12_1;
        public bool Sec_13;
        public bool Sec_13_1;
        public bool Sec_13_2;
        public bool Sec_13_3;
        public bool Sec_14;
        public bool Sec_14_1;
        public bool Sec_15;
        public bool Sec_15_1;
        public bool Sec_15_2;
        public bool Sec_15_3;
        public bool Sec_15_4;
        public bool Sec_15_5;
        public bool Sec_15_6;
        public bool Sec_16;
        public bool Sec_16_1;
        public bool Sec_16_2;
        public bool Sec_21;
        public bool Sec_22;
        public bool Sec_23;
        public bool Sec_24;
        public bool Sec_25;
        public bool Sec_26;
        public bool Sec_27;
        public bool Sec_28;
        public bool Sec_29;
        public bool Sec_30;
        public bool Sec_31;
        public bool Sec_32;
        public bool Sec_32_1;
        public bool Sec_32_2;
        public bool Sec_33;
        public bool Sec_33_1;
        public bool Sec_33_2;
        public bool Sec_33_3;

        public bool Sec_Load_Combo;
        public bool Sec_Report;
        public bool Sec_TOC;

        public bool Sec_Legend;
        public bool Sec_Tabular_Compact;
        public bool Sec_Tabular_Detailed;

        public bool PTForceGraph;
        public bool PTHeightGraph;
        public bool DeflectionGraph;
        public bool SWGraph;
        public bool SDLGraph;
        public bool LLGraph;
        public bool XLGraph;
        public bool PTLGraph;
        public bool HYPGraph;

        public string FileName = ""; //Project file name
        public string PathName = ""; //Project path string
        public string GeneralTitle = ""; //First title of the project
        public string SpecificTitle = ""; //Second title of the project
        public string Unit = ""; //US, SI or MKS
        /// <summary>
        /// Defaults to 1 and is replaced by the third token of the eleventh line of geometry.dat.
        /// </summary>
        public int FOS = 1; //Mode of load combinations
        public StreamWriter myWriter;
        public bool PrintStatus = true;
        /// <summary>
        /// Set by ReadProgramFolder; stays empty if the registry key is missing. SettingsSaver
        /// derives its XML file locations from this folder.
        /// </summary>
        public string ProgramFolder = "";
        public string err_process_begin = "";
        /// <summary>
        /// Filled in .bsm file order, followed by a final Envelope entry.
        /// </summary>
        public List<CLoadCombination> LoadCombinations = new List<CLoadCombination>();
        /// <summary>
        /// Set to 0 when rcagen.inp is absent and left untouched when PTMode is 1.
        /// </summary>
        public int InvestigationMode;
        public string CompanyInfo1 = "";
        public string CompanyInfo2 = "";
        public string CompanyLogo = "";
        public string FontName = "";

        //Constructor
        public CDoc(string[] ArgList)
        {
            FontName = "Arial";
            ArgumentList = ArgList;
            // Stores this instance in the static GeneralDataBlock.myDoc; a later CDoc replaces it
            // there.
            GeneralDataBlock.myDoc = this;
        }

        // Reads the model general data from the GEOMETRY.DAT file
        public bool ReadModelGeneralData()
        {
            // Returns true only if every read and parse succeeds. Any exception is caught, shows a
            // message box and yields false. That includes a missing file, a line with too few
            // tokens, a short file, or an empty block, where p[0] on an empty list throws.
            List<string> p = new List<string>();
            string[] split;
            StreamReader reader = null;
            string str;
            string[] stringSeparators = new string[] { " " };
            string[] words;
            string[] words2;
            bool success;

            try
            {
                //////////////////////////////////////////////////////////////////////////
                // Read Titles from "geometry.dat"
                p.Clear();
                // A missing registry key only shows a message; loading goes on with ProgramFolder
                // left as it was.
                ReadProgramFolder();
                reader = new StreamReader(ArgumentList[0] + "\\geometry.dat");
                reader.ReadLine();
                GeneralTitle = reader.ReadLine().Trim();
                SpecificTitle = reader.ReadLine().Trim();
                FileName = reader.ReadLine().Trim();
                // PathName is the folder itself; with FileName it later forms the .bsm path.
                PathName = ArgumentList[0].Trim();

                // Read signs
                str = reader.ReadLine();
                split = str.Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries);
                if (split[2].Trim().ToString() == "1")
                    Unit = "US";
                else if (split[2].Trim().ToString() == "2")
                    Unit = "SI";
                else
                    Unit = "MKS";

                // Read FOS
                //Get to FOS line
                str = reader.ReadLine();
                str = reader.ReadLine();
                str = reader.ReadLine();
                str = reader.ReadLine();
                str = reader.ReadLine();
                str = reader.ReadLine();
                split = str.Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries);
                FOS = int.Parse(split[2].ToString());
                reader.Close();

                ///////////////////////////////////////////////////////////////////////////
                // Read other data
                p = ReadDataBlock("geometry.dat", 20);

                // Block 20, first line: span count, then LeftCL and RightCL. Example: a line "3 1
                // 0" gives nSpan 3, LeftCL 1, RightCL 0.
                words = p[0].Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries);
                nSpan = int.Parse(words[0]);
                LeftCL = int.Parse(words[1]);
                RightCL = int.Parse(words[2]);

                // Block 15 supplies StructuralSystem from its first line and Redistributed from
                // the fourth token of its second line.
                p = ReadDataBlock("geometry.dat", 15);
                words = p[0].Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries);
                StructuralSystem = int.Parse(words[0]);

                words = p[1].Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries);
                Redistributed = int.Parse(words[3]);

                /////////////////////////////////////////////////////////////////////////
                // Read investigation parameters
                p = ReadDataBlock("criteria.dat", 360);
                words = p[0].Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries);
                // PTMode comes from the very first line of criteria.dat rather than from a block,
                // read with a separate reader that is closed straight after.
                reader = new StreamReader(ArgumentList[0] + "\\criteria.dat");
                str = reader.ReadLine();
                words2 = str.Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries);
                PTMode = int.Parse(words2[2]);
                reader.Close();

                // PTMode 1 only: the effective-force value is the first token of block 325.
                if (PTMode == 1)
                {
                    p = ReadDataBlock("criteria.dat", 325);
                    words = p[0].Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries);
                    EffectiveForce = int.Parse(words[0]);
                }

                if (PTMode == 1)
                {
                    // Also only for PTMode 1: ModeRC is the second token of the first line of
                    // recycle.int in the project folder.
                    reader = new StreamReader(ArgumentList[0] + "\\recycle.int");
                    str = reader.ReadLine();
                    words2 = str.Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries);
                    ModeRC = int.Parse(words2[1]);
                    reader.Close();
                }

                p = ReadDataBlock("loading.dat", 200);
                words = p[0].Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries);
                SkipLiveLoad = int.Parse(words[0]);

                // Include Lateral
                if (System.IO.File.Exists(ArgumentList[0] + "\\" + ArgumentList[1] + ".lat"))
                {
                    // The file name is the second command-line argument plus ".lat"; when it does
                    // not exist IncludeLateral keeps its current value.
                    p = ReadDataBlock(ArgumentList[1] + ".lat", 100);
                    words = p[0].Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries);
                    IncludeLateral = int.Parse(words[1]);
                }

                /// Read Effective compression block width for Meyerhof yielding line
                p = ReadDataBlock("geometry.dat", 20);
                // Block 20 is read again; this time its third line supplies EffectiveWidth.
                words = p[2].Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries);
                EffectiveWidth = int.Parse(words[3]);

                //Read the load combination names
                ReadLoadCombinations();

                // ReadLoadCombinations, just above, needs PathName and FileName from the title
                // lines. ReadInvestigationMode needs PathName and PTMode. Both calls must
                // therefore stay after those reads.
                ReadInvestigationMode();

                success = true;
            }
            catch
            {
                // Closes whichever reader was assigned last, then reports the failure to the user
                // with a beep and a message box.
                if (reader != null)
                    reader.Close();
                Console.Beep();
                System.Windows.Forms.MessageBox.Show("No results available. You must execute analysis first.");
                success = false;
            }
            return success;
        }

        // Reads the specified data block from an individual wsp file
        public List<string> ReadDataBlock(string FileName, int BlockNumber)
        {
            // Scans the named file in the project folder for the first header line that starts
            // with "888" and ends with the block number's digits. It then collects the trimmed,
            // non-blank lines after that header, up to the next "888" line or the end of the file.
            // Returns an empty list if no header matches. A missing file makes the StreamReader
            // constructor throw.
            string MyStr = "";
            List<string> MyList = new List<string>();

            StreamReader sr;
            sr = new StreamReader(ArgumentList[0] + "\\" + FileName);
            MyList.Clear();

            while (!sr.EndOfStream)
            {
                MyStr = sr.ReadLine().Trim();
                // The match is on text only: the header must begin with "888" and its last
                // characters must equal BlockNumber written in decimal.
                if (MyStr.StartsWith("888") & MyStr.EndsWith(BlockNumber.ToString()))
                {
                    while (!sr.EndOfStream == true)
                    {
                        MyStr = sr.ReadLine().Trim();
                        // Blank lines are skipped and never reach the list.
                        if (MyStr != "")
                        {
                            // A following "888" line opens the next block, so it ends collection
                            // without being added.
                            if (MyStr.StartsWith("888"))
                            {
                                break;
                            }
                            MyList.Add(MyStr);
                        }
                    }
                    // Only the first matching header is used; later blocks with the same number
                    // are not read.
                    break;
                }
            }

            sr.Close();
            return MyList;

        }

            //Initializes the data structure i.e. checks on the selected sections
        public void InitializeSections()
        {
            //Load section flags
            CONCISEv_DesCrit = false;
            // Sets the concise flags, the numbered section flags, the load-combination, report,
            // contents and tabular flags, and the graph flags to false, leaving none of them
            // switched on.
            CONCISEv_DesPL = false;
            CONCISEv_DesParam = false;
            CONCISEv_DesLoad = false;
            CONCISEv_Report= false;
            CONCISEv_Name = false;
            CONCISEv_Geometry = false;
            CONCISEv_Loads = false;
            CONCISEv_Moments = false;
            CONCISEv_Tendon = false;
            CONCISEv_Stress = false;
            CONCISEv_Rebar = false;
            CONCISEv_Punching = false;
            CONCISEv_Deflection = false;
            CONCISEv_Quantities = false;
            Sec_1 = false;
            Sec_2 = false;
            Sec_2_1 = false;
            Sec_2_2 = false;
            Sec_2_3 = false;
            Sec_2_4 = false;
            Sec_2_5 = false;
            Sec_2_6 = false;
            Sec_2_7 = false;
            Sec_3 = false;
            Sec_3_1 = false;
            Sec_3_2 = false;
            Sec_4 = false;
            Sec_4_1 = false;
            Sec_4_2 = false;
            Sec_5 = false;
            Sec_5_1 = false;
            Sec_5_2 = false;
            Sec_5_3 = false;
            Sec_5_4 = false;
            Sec_6 = false;
            Sec_6_1 = false;
            Sec_6_2 = false;
            Sec_7 = false;
            Sec_7_1 = false;
            Sec_7_2 = false;
            Sec_7_3 = false;
            Sec_7_4 = false;
            Sec_7_5 = false;
            Sec_7_6 = false;
            Sec_8 = false;
            Sec_8_1 = false;
            Sec_8_2 = false;
            Sec_8_3 = false;
            Sec_8_4 = false;
            Sec_9 = false;
            Sec_9_1 = false;
            Sec_9_2 = false;
            Sec_9_3 = false;
            Sec_10 = false;
            Sec_10_1 = false;
            Sec_10_1_1 = false;
            Sec_10_1_2 = false;
            Sec_10_1_3 = false;
            Sec_10_2 = false;
            Sec_10_2_1 = false;
            Sec_10_2_2 = false;
            Sec_10_2_3 = false;
            Sec_10_2_4 = false;
            Sec_10_2_5 = false;
            Sec_10_2_6 = false;
            Sec_10_3 = false;
            Sec_10_3_1 = false;
            Sec_10_3_2 = false;
            Sec_11 = false;
            Sec_11_1 = false;
            Sec_11_1_1 = false;
            Sec_11_1_2 = false;
            Sec_11_1_3 = false;
            Sec_11_2 = false;
            Sec_11_2_1 = false;
            Sec_11_2_2 = false;
            Sec_11_2_3 = false;
            Sec_11_2_4 = false;
            Sec_11_2_5 = false;
            Sec_11_2_6 = false;
            Sec_12 = false;
            Sec_12_1 = false;
            Sec_13 = false;
            Sec_13_1 = false;
            Sec_13_2 = false;
            Sec_13_3 = false;
            Sec_14 = false;
            Sec_14_1 = false;
            Sec_15 = false;
            Sec_15_1 = false;
            Sec_15_2 = false;
            Sec_15_3 = false;
            Sec_15_4 = false;
            Sec_15_5 = false;
            Sec_15_6 = false;
            Sec_16 = false;
            Sec_16_1 = false;
            Sec_16_2 = false;
            Sec_21 = false;
            Sec_22 = false;
            Sec_23 = false;
            Sec_24 = false;
            Sec_25 = false;
            Sec_26 = false;
            Sec_27 = false;
            Sec_28 = false;
            Sec_29 = false;
            Sec_30 = false;
            Sec_31 = false;
            Sec_32 = false;
            Sec_32_1 = false;
            Sec_32_2 = false;
            Sec_33 = false;
            Sec_33_1 = false;
            Sec_33_2 = false;
            Sec_33_3 = false;
            Sec_Load_Combo = false;
            Sec_Report = false;
            Sec_TOC = false;
            Sec_Tabular_Compact = false;
            Sec_Tabular_Detailed = false;
            PTForceGraph = false;
            PTHeightGraph = false;
            DeflectionGraph = false;
            SWGraph = false;
            SDLGraph = false;
            LLGraph = false;
            XLGraph = false;
            PTLGraph = false;
            HYPGraph = false;
    }
    
        //Reads the program folder from the system registry
        private void ReadProgramFolder()
        {
            // Opens the key under HKEY_LOCAL_MACHINE and takes the first value whose data ends
            // with the executable name tested below; if no value matches, ProgramFolder keeps its
            // current value.
            string productListRegistryKey = @"SOFTWARE\ADAPT\DRALERO";

            RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(productListRegistryKey);

            if (registryKey == null)
            {
                // Only a message is shown; the caller is not told, and ProgramFolder stays as it
                // was.
                MessageBox.Show("Report Generator could not find ADAPT-PT on your computer.");
                return;
            }

            foreach (string subKeyName in registryKey.GetValueNames())
            {
                 // Each value's data is cast to string, so a value of another registry type throws
                 // InvalidCastException, which reaches the caller's catch.
                 string ProductInformation = (string)registryKey.GetValue(subKeyName);

                 if (ProductInformation.EndsWith("DRALERO.EXE"))
                 {
                    // Removes the last 11 characters, the length of the name tested above, leaving
                    // the folder part of the stored path.
                    ProgramFolder = ProductInformation.Remove(ProductInformation.Length - 11);
                    break;
                }
            }
            registryKey.Close();
        }

        // Reads load combinations from the "BSM" file
        private void ReadLoadCombinations()
        {
            // Reads PathName\FileName.bsm, one combination per line. The first
            // whitespace-separated token is the name and the second the category. A line with
            // fewer than two tokens throws, which the caller catches. Items are appended to
            // LoadCombinations without clearing it first.
            string filepath;
            string MyStr = "";
            string[] prmList;
            string[] stringSeparators = new string[] { " " };
            bool exist;
            StreamReader sr;

            exist = false;

            filepath = PathName + "\\" + FileName + ".bsm";

            sr = new StreamReader(filepath);

            while (!sr.EndOfStream)
            {
                MyStr = sr.ReadLine();
                prmList = MyStr.Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries);
                CLoadCombination NewCombo = new CLoadCombination();
                NewCombo.Name = prmList[0].Trim();
                NewCombo.Category = prmList[1].Trim();

                // To avoid dublicated combinations

                foreach (CLoadCombination newItem in LoadCombinations)
                {
                    // Names are compared exactly, case included.
                    if (newItem.Name == NewCombo.Name)
                    {
                        exist = true;
                        break;
                    }
                }

                // On the first line whose name is already in the list, reading stops, and that
                // line and all later lines are left out. Example: lines A, B, A, C give A and B.
                if (exist) break;

                LoadCombinations.Add(NewCombo);
            }
            sr.Close();
            // An Envelope entry is added last in every successful call, including when reading
            // stopped early.
            CLoadCombination EnvelopeCombo = new CLoadCombination();
            EnvelopeCombo.Name = "Envelope";
            EnvelopeCombo.Category = "Envelope";
            LoadCombinations.Add(EnvelopeCombo);
        }
        /// <summary>
        /// Sets InvestigationMode from rcagen.inp in the project folder, for runs where PTMode is
        /// not 1.
        /// </summary>
        private void ReadInvestigationMode()
        {
            string filepath;
            string MyStr = "";
            string[] prmList;
            string[] stringSeparators = new string[] { " " };
            StreamReader sr;
            int i;

            // For PTMode 1 the field keeps its current value.
            if (PTMode == 1)
                return;

            filepath = PathName + "\\" + "rcagen.inp";

            if (!System.IO.File.Exists(filepath))
            {
                InvestigationMode = 0;
                return;
            }

            sr = new StreamReader(filepath);
            // Skips ten lines so the next read returns the eleventh, whose fifth token is the
            // mode; a shorter file makes MyStr null and the Split throws.
            for (i = 0; i < 10; i++)
            {
                sr.ReadLine();
            }

            MyStr = sr.ReadLine();
            sr.Close();
            prmList = MyStr.Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries);
            InvestigationMode = int.Parse(prmList[4]);
        }
    }
}
