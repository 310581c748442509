/*
 * Renders section 1 of the report, the input parameters, from blk1.dat in the model folder.
 * ProcessBlock uses the same two modes as the other blocks. Without printing it only sets Sec_1.
 * With printing it reads the concrete, reinforcement, post-tensioning and analysis option sections
 * through ReadBlockData into the four list fields, then WriteBlockDataInTwoColumns merges them
 * into one four-column ~DATA_TAB table. ProcessBlockForBuildingCode rereads the analysis options
 * section to pull out the design code text. WriteBlockData is a single-section, two-column form of
 * the same table that uses comma-separated entries.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace PTReportGenerator
{
    class BlockParameters
    {
        public CDoc myDoc;
        private StreamReader myReader;
        private List<string> ConcreteDataLines = new List<string>();
        private List<string> ReinforcementDataLines = new List<string>();
        private List<string> PostTensioningDataLines = new List<string>();
        private List<string> AnalysisOptionsDataLines = new List<string>();
        private List<string> TextLines = new List<string>();
        public BlockParameters(CDoc doc)
        {
            myDoc = doc;
        }
        private CDoc GetDocument()
        {
            return myDoc;
        }
        public void ProcessBlock()
        {
            // A missing blk1.dat leaves Sec_1 unset and writes nothing.
            string blk = GetDocument().ArgumentList[0].Trim() + "\\blk1.dat";
            if (!File.Exists(blk))
            {
                    return;
            }
            if (!GetDocument().PrintStatus)
            {
                GetDocument().Sec_1 = true;
            }
            if (GetDocument().PrintStatus)
            {
                if (!GetDocument().Sec_1)
                {
                    return;
                }

                ConcreteDataLines = ReadBlockData("CONCRETE", blk);
                ReinforcementDataLines = ReadBlockData("REINFORCEMENT", blk);
                PostTensioningDataLines = ReadBlockData("POST-TENSIONING", blk);
                AnalysisOptionsDataLines = ReadBlockData("ANALYSIS OPTIONS USED", blk);
                WriteBlockDataInTwoColumns();
                
            }
        }
        /// <summary>
        /// Returns the design code text. The result is an empty string when the file is missing,
        /// when Sec_1 is off, or in the non-printing pass, where the flag is set but nothing is
        /// read.
        /// </summary>
        public string ProcessBlockForBuildingCode()
        {
            string Code = "";
            string blk = GetDocument().ArgumentList[0].Trim() + "\\blk1.dat";
            if (!File.Exists(blk))
            {
                return "";
            }
            if (!GetDocument().PrintStatus)
            {
                GetDocument().Sec_1 = true;
            }
            if (GetDocument().PrintStatus)
            {
                if (!GetDocument().Sec_1)
                {
                    return "";
                }

                AnalysisOptionsDataLines = ReadBlockData("ANALYSIS OPTIONS USED", blk);
                string myDesingCode = "DESIGN CODE SELECTED .. ";
                foreach(string line in AnalysisOptionsDataLines)
                {
                    if(line.Contains(myDesingCode))
                    {
                        // Takes the rest of the line from character index 25, a fixed column
                        // counted from the line start rather than from the end of the marker; when
                        // several lines match, the last one wins.
                        Code = line.Substring(25);
                    }
                }
            }
            return Code;
        }
        /// <summary>
        /// Collects the lines after the first one containing the upper-cased name, skipping blank
        /// lines, and stops before the next line containing a colon or at end of file. A missing
        /// header gives an empty list. The colon test runs before the header test, so a header that
        /// contains a colon still starts collection.
        /// </summary>
        public List<string> ReadBlockData(string name, string FileName)
        {
            List<string> DataLines = new List<string>();
            string line = "";
            bool found = false;
            myReader = new StreamReader(FileName);
            while (!myReader.EndOfStream)
            {
                line = myReader.ReadLine();
                if (line.Trim() == "")
                {
                    continue;
                }
                if (line.Contains(":"))
                {
                    if (found)
                        break;
                }
                if (line.Contains(name.ToUpper()) && !found)
                {
                    found = true;
                    continue;
                }
                else
                {
                    if (found)
                    {
                        DataLines.Add(line);
                    }
                }
            }
            myReader.Close();
            return DataLines;
        }
        /// <summary>
        /// Writes one titled two-column table, and writes nothing for empty input. Lines without a
        /// period become heading rows: trimmed, stripped of dots, lower-cased, then given an
        /// upper-case first letter, so CONCRETE becomes Concrete. Other lines are split on commas
        /// into parameter and value, and only the first letter of the parameter is changed.
        /// </summary>
        public void WriteBlockData(string BlockTitle, List<string> DataLines)
        {
            string First,Second;
            string[] mySubStrings;
            string[] myCharacterArrayToSplit = { "," };
            if (DataLines.Count == 0)
                return;
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add(BlockTitle);
            GeneralDataBlock.WriteTextBlock(TextLines);
    
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" "); // tab 0
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("2");
            GetDocument().myWriter.WriteLine("50 20");
            GetDocument().myWriter.WriteLine("Parameter Value");
            foreach (string item in DataLines)
            {
                if (!item.Contains("."))
                {
                    First = item.Trim().Trim('.').ToLower();
                    // Insert followed by Remove replaces the first character with its upper-case
                    // form; an empty string here would throw on First[0].
                    First = First.Insert(1, First[0].ToString().ToUpper());
                    First = First.Remove(0, 1);
                    GetDocument().myWriter.WriteLine(First.Replace(' ', '^'));
                }
                else
                {
                    mySubStrings = item.Split(myCharacterArrayToSplit, StringSplitOptions.RemoveEmptyEntries);
                    First = mySubStrings[0];
                    First = First.Insert(1, First[0].ToString().ToUpper());
                    First = First.Remove(0, 1);
                    Second = mySubStrings[1];
                    GetDocument().myWriter.WriteLine(First.Replace(' ', '^') + " " + Second.Replace(' ', '^'));
                }
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }
        /// <summary>
        /// Builds one list of section titles and their lines, skipping empty sections, then prints
        /// it down the left half and continues down the right half. mid is the rounded-up half:
        /// with 7 entries mid is 4, so rows pair entries 0-4, 1-5 and 2-6, and row 3 has only a
        /// left side. Lines without a period become headings with an empty value. Other lines are
        /// split on .. into label and value and need at least two pieces.
        /// </summary>
        public void WriteBlockDataInTwoColumns()
        {
            string First = " ", Second = " ", Third = " ", Forth = " ";
            List<string> DataLines = new List<string>();
            string[] mySubStrings;
            string[] myCharacterArrayToSplit = {".." };
            // nLines ends equal to DataLines.Count and is only tested for zero, to skip the table.
            int nLines = 0;
            if (ConcreteDataLines != null && ConcreteDataLines.Count > 0)
            {
                nLines = nLines + ConcreteDataLines.Count + 1;
                DataLines.Add("CONCRETE");
                foreach (string myItem in ConcreteDataLines)
                {
                    DataLines.Add(myItem);
                }
            }
            if (ReinforcementDataLines != null && ReinforcementDataLines.Count > 0)
            {
                nLines = nLines + ReinforcementDataLines.Count + 1;
                DataLines.Add("REINFORCEMENT");
                foreach (string myItem in ReinforcementDataLines)
                {
                    DataLines.Add(myItem);
                }
            }
            if (PostTensioningDataLines != null && PostTensioningDataLines.Count > 0)
            {
                nLines = nLines + PostTensioningDataLines.Count + 1;
                DataLines.Add("POST-TENSIONING");
                foreach (string myItem in PostTensioningDataLines)
                {
                    DataLines.Add(myItem);
                }
            }
            if (AnalysisOptionsDataLines != null && AnalysisOptionsDataLines.Count > 0)
            {
                nLines = nLines + AnalysisOptionsDataLines.Count + 1;
                // The analysis section is printed under a different title from the header it was
                // read by.
                DataLines.Add("ANALYSIS AND DESIGN OPTIONS");
                foreach (string myItem in AnalysisOptionsDataLines)
                {
                    DataLines.Add(myItem);
                }
            }
            if (nLines == 0)
                return;
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
       
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");   //  tab 0
            GetDocument().myWriter.WriteLine("000"); //  Row Span
            GetDocument().myWriter.WriteLine("4");  //  Number of Columns
            // Two label and value pairs sit side by side, each pair 32 and 17 wide.
            GetDocument().myWriter.WriteLine("32 17 32 17"); // Widths of Columns

            //Display Header
            GetDocument().myWriter.WriteLine("Parameter Value Parameter Value");
            //
            int mid = 0;
            string line="";
            if(Math.IEEERemainder(DataLines.Count, 2) == 0)
            {
                mid = DataLines.Count / 2;
            }
            else
            {
                mid = DataLines.Count / 2 + 1;
            }
            for (int i = 0; i < mid; i++)  
            {
                // Each cell resets to a single space every row, and the ^ replacement below turns
                // it into an empty-cell marker, so every row keeps four cells.
                First = " ";
                Second = " ";
                Third = " ";
                Forth = " ";
                
                //Left
                line = DataLines[i];
                
                if (!line.Contains("."))
                {
                    First = line.Trim().Trim('.').ToLower();
                    First = First.Insert(1, First[0].ToString().ToUpper());
                    First = First.Remove(0, 1);
                }
                else
                {
                    mySubStrings = line.Split(myCharacterArrayToSplit, StringSplitOptions.RemoveEmptyEntries);
                    First = mySubStrings[0].Trim();
                    First = First.Insert(1, First[0].ToString().ToUpper());
                    First = First.Remove(0, 1);
                    Second = mySubStrings[1].Trim();
                }
                //Right
                if (DataLines.Count > (i+mid))   
                {
                    line = DataLines[i+mid];
                    
                    if (!line.Contains("."))
                    {
                        Third = line.Trim().Trim('.').ToLower(); 
                        Third = Third.Insert(1, Third[0].ToString().ToUpper());
                        Third = Third.Remove(0, 1);
                    }
                    else
                    {
                        mySubStrings = line.Split(myCharacterArrayToSplit, StringSplitOptions.RemoveEmptyEntries);
                        Third = mySubStrings[0].Trim();
                        Third = Third.Insert(1, Third[0].ToString().ToUpper());
                        Third = Third.Remove(0, 1); 
                        Forth = mySubStrings[1].Trim();
                    }
                }
                GetDocument().myWriter.WriteLine(First.Replace(' ', '^') + " " + Second.Replace(' ', '^') + " "
                + Third.Replace(' ', '^') + " " + Forth.Replace(' ', '^'));            
                    
                
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }            
    }
}
