/*
 * Renders section 9 of the report, the factored lateral moment envelope, from text files in the
 * model folder named by the document's first argument. ProcessBlock runs in two modes set by the
 * document's PrintStatus. Without printing it only marks Sec_9, plus each sub-flag whose data
 * block is non-empty. With printing it emits a heading, then up to three tables, then a closing
 * note. ReadBlockData cuts one numbered block out of a file, and WriteBlock91, WriteBlock92 and
 * WriteBlock93 each turn its lines into a ~DATA_TAB table on the document's writer, returning
 * early when their Sec flag is off.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace PTReportGenerator
{
    class BlockFactoredLateralMoment
    {
        public CDoc myDoc;
        private StreamReader myReader;
        /// <summary>
        /// Holds the lines of whichever block was read last; ProcessBlock overwrites it with each
        /// ReadBlockData result in turn.
        /// </summary>
        private List<string> DataLines = new List<string>();
        /// <summary>
        /// Scratch list for the text handed to GeneralDataBlock.WriteTextBlock; it is cleared
        /// before each later heading or note, but not before the section heading is added.
        /// </summary>
        private List<string> TextLines = new List<string>();
        public BlockFactoredLateralMoment(CDoc doc)
        {
            myDoc = doc;
        }
        private CDoc GetDocument()
        {
            return myDoc;
        }
        public void ProcessBlock()
        {
            string FileName = "";
            // The first argument is the model folder and the path is joined with a backslash; a
            // missing envelope file leaves the whole section out in both modes, including the
            // redistributed table.
            FileName = GetDocument().ArgumentList[0].Trim() + "\\lat_env.dat";
            if (!File.Exists(FileName))
            {
                return;
            }
            // In the non-printing pass the section is marked available as soon as the envelope
            // file exists; sub-sections are marked below only if their blocks hold data.
            if (!GetDocument().PrintStatus)
            {
                GetDocument().Sec_9 = true;
            }
            if (GetDocument().PrintStatus)
            {
                // In the printing pass a cleared Sec_9 suppresses everything, the closing note
                // included.
                if (!GetDocument().Sec_9)
                {
                    return;
                }
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 1, 0, 1, 0);
                GeneralDataBlock.WriteBlankLine(1);
                TextLines.Add("9 - FACTORED LATERAL MOMENTS ENVELOPE");
                GeneralDataBlock.WriteTextBlock(TextLines);
                GeneralDataBlock.WriteBlankLine(1);

            }

            // Block 15.1 has three lines of column titles after its header and ends at a line
            // starting with Envelope.
            DataLines = ReadBlockData("15.1 -", 3, "Envelope", FileName);
            if (DataLines != null && DataLines.Count > 0)
            {
                if (GetDocument().PrintStatus)
                {
                    WriteBlock91(DataLines);
                }
                if (!GetDocument().PrintStatus)
                {
                    GetDocument().Sec_9_1 = true;
                }
            }

            // Block 15.2 has four title lines and ends at a line starting with Note.
            DataLines = ReadBlockData("15.2 -", 4, "Note", FileName);
            if (DataLines != null && DataLines.Count > 0)
            {
                if (GetDocument().PrintStatus)
                {
                    WriteBlock92(DataLines);
                }
                if (!GetDocument().PrintStatus)
                {
                    GetDocument().Sec_9_2 = true;
                }
            }
            // The redistributed table comes from a separate file and is read only when
            // Redistributed is exactly 1; its block 15.3 has three title lines.
            if (GetDocument().Redistributed == 1)
            {
                FileName = GetDocument().ArgumentList[0].Trim() + "\\fm_lat_rds.dat";
                if (File.Exists(FileName))
                {
                    DataLines = ReadBlockData("15.3 -", 3, "Note", FileName);
                    if (DataLines != null && DataLines.Count > 0)
                    {
                        if (GetDocument().PrintStatus)
                        {
                            WriteBlock93(DataLines);
                        }
                        if (!GetDocument().PrintStatus)
                        {
                            GetDocument().Sec_9_3 = true;
                        }
                    }
                }
            }
            if (GetDocument().PrintStatus)
            {
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
                TextLines.Clear();
                // FOS value 2 reports moments at the centerline; any other value gives the
                // face-of-support note.
                if ((GetDocument().FOS == 2))
                {
                    TextLines.Add("Note: Moments are reported at centerline");
                }
                else
                {
                    TextLines.Add("Note: Moments are reported at face of support");
                }

                GeneralDataBlock.WriteTextBlock(TextLines);
            }
        }

        /// <summary>
        /// Returns the data rows of one numbered block. Scanning skips blank lines; the first line
        /// containing the upper-cased name starts collection, which stops before the next line
        /// beginning with 15.2 - or 15.3 -, or at end of file. The leading nCommentLines rows are
        /// then dropped, and everything from the first row starting with EndOfBlockString is cut.
        /// Example: collected rows t1, t2, t3, r1, r2, Envelope with nCommentLines 3 become r1, r2,
        /// Envelope, then r1, r2. A missing header gives an empty list, never null.
        /// </summary>
        public List<string> ReadBlockData(string name, int nCommentLines, string EndOfBlockString, string FileName)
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
                // This stop check runs before the header match, so a header that itself starts
                // with 15.2 - or 15.3 - does not end the scan while nothing has been found yet.
                if (line.Trim().StartsWith("15.2 -") || line.Trim().StartsWith("15.3 -"))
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
            // With fewer rows than nCommentLines nothing is dropped, so any title rows would stay
            // in the result.
            if (DataLines.Count >= nCommentLines)
            {
                DataLines.RemoveRange(0, nCommentLines);
            }
            string t = "";
            for (int i = 0; i < DataLines.Count; i++)  
            {                                         
                t = DataLines[i];
                if (t.Trim().StartsWith(EndOfBlockString))
                {
                    DataLines.RemoveRange(i, DataLines.Count-i);
                    break;
                }
            }
            return DataLines;            
        }
 
        /// <summary>
        /// Writes table 9.1 with span, left and right moments. The lines after ~DATA_TAB give tab,
        /// row span, column count and column widths. Cells on each line are separated by single
        /// spaces, so words inside one cell are joined with ^, and a lone ^ marks an empty cell.
        /// </summary>
        public void WriteBlock91(List<string> DataLines)
        {
            string[] mySubStrings;
            string[] myCharacterArrayToSplit = { " " };

            if ((!GetDocument().Sec_9_1))
            {
                return;
            }
            else if (DataLines.Count == 0)
            {
                return;
                }
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("9.1 Input Lateral Moments");
            GeneralDataBlock.WriteTextBlock(TextLines);

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" "); // tab 0
            GetDocument().myWriter.WriteLine("000"); // Row Span
            GetDocument().myWriter.WriteLine("3");  // Number of columns
            GetDocument().myWriter.WriteLine("7 11 11"); //widths
            //Header
            GetDocument().myWriter.WriteLine("Span Left Right");
            // US gives k-ft, SI gives kN-m, and any other Unit string falls back to T-m; the other
            // two tables make the same choice.
            if (GetDocument().Unit == "US")
            {
                GetDocument().myWriter.WriteLine("^ k-ft k-ft"); // unit row
            }
            else if (GetDocument().Unit == "SI")
            {
                GetDocument().myWriter.WriteLine("^ kN-m kN-m"); // unit row
            }
            else
            {
                GetDocument().myWriter.WriteLine("^ T-m T-m"); // unit row
            }

            foreach (string item in DataLines)
            {
                // Each data row is split on runs of spaces and must yield at least three tokens,
                // or the indexing below throws; tokens past the third are dropped.
                mySubStrings = item.Split(myCharacterArrayToSplit, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(mySubStrings[0].Trim() + " " + mySubStrings[1].Trim().Replace(" ", "^")
               + " " + mySubStrings[2].Trim().Replace(" ", "^"));
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }
        
        /// <summary>
        /// Writes table 9.2 with span plus maximum and minimum moments at left, middle and right;
        /// each row needs at least seven tokens.
        /// </summary>
        public void WriteBlock92(List<string> DataLines)
        {
            string[] mySubStrings;
            string[] myCharacterArrayToSplit = { " " };

            if ((!GetDocument().Sec_9_2))
            {
                return;
            }
            else if (DataLines.Count == 0)
            {
                return;
            }

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("9.2 Factored Lateral Moments (Not Redistributed)");
            GeneralDataBlock.WriteTextBlock(TextLines);

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");   // tab 0
            GetDocument().myWriter.WriteLine("000"); // Row Span
            GetDocument().myWriter.WriteLine("7");   // Number of columns
            GetDocument().myWriter.WriteLine("7 11 11 11 11 11 11"); // Widths
            //Header
            GetDocument().myWriter.WriteLine("Span Left^^^^^^^^Max Left^^^^^^^^^Min ^^^Middle^^^^Max ^^^Middle^^^^Min Right^^^^^^Max Right^^^^^^^Min");
            if (GetDocument().Unit == "US")
            {
                GetDocument().myWriter.WriteLine("^ k-ft k-ft k-ft k-ft k-ft k-ft"); // unit row
            }
            else if (GetDocument().Unit == "SI")
            {
                GetDocument().myWriter.WriteLine("^ kN-m kN-m kN-m kN-m kN-m kN-m"); // unit row
            }
            else
            {
                GetDocument().myWriter.WriteLine("^ T-m T-m T-m T-m T-m T-m"); // unit row
            }
            foreach (string item in DataLines)
            {
                mySubStrings = item.Split(myCharacterArrayToSplit, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(mySubStrings[0].Trim() + " " + mySubStrings[1].Trim().Replace(" ", "^")
                + " " + mySubStrings[2].Trim().Replace(" ", "^") + " " + mySubStrings[3].Trim().Replace(" ", "^")
                + " " + mySubStrings[4].Trim().Replace(" ", "^") + " " + mySubStrings[5].Trim().Replace(" ", "^")
                + " " + mySubStrings[6].Trim().Replace(" ", "^"));
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }
        
        /// <summary>
        /// Writes table 9.3, the 9.2 columns plus left and right redistribution coefficients, which
        /// are unitless and get ^ in the unit row; each row needs at least nine tokens.
        /// </summary>
        public void WriteBlock93(List<string> DataLines)
        {
            string[] mySubStrings;
            string[] myCharacterArrayToSplit = { " " };

            if ((!GetDocument().Sec_9_3))
            {
                return;
            }
            else if (DataLines.Count == 0)
            {
                return;
            }

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("9.3 Factored Lateral Moments (Redistributed)");
            GeneralDataBlock.WriteTextBlock(TextLines);

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("9");
            GetDocument().myWriter.WriteLine("7 11 11 11 11 11 11 10 10");
            GetDocument().myWriter.WriteLine("Span Left^^^^^^^^Max Left^^^^^^^^^Min ^^^Middle^^^^Max ^^^Middle^^^^Min Right^^^^^^Max Right^^^^^^^Min Redist.^Coef.^Left Redist.^Coef^Right");
            if (GetDocument().Unit == "US")
            {
                GetDocument().myWriter.WriteLine("^ k-ft k-ft k-ft k-ft k-ft k-ft ^ ^");  // unit row
            }
            else if (GetDocument().Unit == "SI")
            {
                GetDocument().myWriter.WriteLine("^ kN-m kN-m kN-m kN-m kN-m kN-m ^ ^");  // unit row
            }
            else
            {
                GetDocument().myWriter.WriteLine("^ T-m T-m T-m T-m T-m T-m ^ ^");  // unit row
            }
            foreach (string item in DataLines)
            {
                mySubStrings = item.Split(myCharacterArrayToSplit, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(mySubStrings[0].Trim() + " " + mySubStrings[1].Trim().Replace(" ", "^")
                + " " + mySubStrings[2].Trim().Replace(" ", "^") + " " + mySubStrings[3].Trim().Replace(" ", "^")
                + " " + mySubStrings[4].Trim().Replace(" ", "^") + " " + mySubStrings[5].Trim().Replace(" ", "^")
                + " " + mySubStrings[6].Trim().Replace(" ", "^") + " " + mySubStrings[7].Trim().Replace(" ", "^")
                + " " + mySubStrings[8].Trim().Replace(" ", "^"));
            }
           
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }
    }
}
