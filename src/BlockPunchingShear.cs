/*
 * Turns the punching shear sections 13.1 to 13.3 of punout_compact.dat, found in the folder named
 * by the document's first argument, into report markup written through the document's writer.
 * ProcessBlock behaves differently depending on PrintStatus. With PrintStatus false it only sets
 * Sec_13 and a flag for each section that holds rows. With PrintStatus true it prints headings and
 * hands rows to the WriteBlock methods, and each of those returns early unless the earlier call
 * set its flag. ReadBlockData rereads the file for every section, and each writer reshapes the
 * rows into a ~DATA_TAB table whose unit labels follow the document's Unit.
 */
using System.Collections.Generic;
using System.IO;
using System;

namespace PTReportGenerator
{
    class BlockPunchingShear
    {
        /// <summary>
        /// Shared report state read here: the input folder, PrintStatus and the section flags, font
        /// name, units, shear reinforcement options and the output writer.
        /// </summary>
        public CDoc myDoc;
        /// <summary>
        /// Reassigned by each ReadBlockData call and closed at the end of that call.
        /// </summary>
        private StreamReader myReader;
        /// <summary>
        /// Rows of the section currently being handled; replaced by each ReadBlockData result.
        /// </summary>
        private List<string> DataLines = new List<string>();
        /// <summary>
        /// Scratch buffer for headings and notes; every use in this class clears it before adding
        /// lines.
        /// </summary>
        private List<string> TextLines = new List<string>();

        public BlockPunchingShear(CDoc doc)
        {
            myDoc = doc;
        }
        private CDoc GetDocument()
        {
            return myDoc;
        }

        /// <summary>
        /// concise leaves out the section title and the whole of 13.1, and makes the 13.2 and 13.3
        /// headings drop their numbers.
        /// </summary>
        public void ProcessBlock(bool concise)
        {
            string FileName = "";

            // The first argument is treated as a folder: trailing blanks are trimmed and then the
            // fixed file name is appended after a backslash.
            FileName = GetDocument().ArgumentList[0].Trim() + "\\punout_compact.dat";
            // Without the file, section 13 does not exist: no flag is set and nothing is printed.
            if (!File.Exists(FileName)) return;
            // The non-printing call marks section 13 as present, and the printing call below
            // returns at once unless this happened.
            if (!GetDocument().PrintStatus) GetDocument().Sec_13 = true;

            if (GetDocument().PrintStatus)
            {
                if (!GetDocument().Sec_13) return;

                // The style block and blank line are written even in concise mode, where only the
                // title text is left out.
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 1, 0, 1, 0);
                GeneralDataBlock.WriteBlankLine(1);
                if (!concise)
                {
                    TextLines.Clear();
                    TextLines.Add(" 13 - PUNCHING SHEAR REINFORCEMENT");
                    GeneralDataBlock.WriteTextBlock(TextLines);
                    GeneralDataBlock.WriteBlankLine(1);
                }
            }
            // **** Sec. 13.1
            DataLines = ReadBlockData("13.1 - ", 4, "NOTE", FileName);
            // 13.1 rows are read in concise mode too, but they are neither printed nor flagged, so
            // Sec_13_1 stays unset after a concise non-printing call.
            if (DataLines != null && DataLines.Count > 0 && !concise)
            {
                if (GetDocument().PrintStatus)
                {
                    WriteBlock111(DataLines);
                }
                if (!GetDocument().PrintStatus) GetDocument().Sec_13_1 = true;
            }

            // **** Sec. 13.2
            DataLines = ReadBlockData("13.2 - ", 4, "NOTE", FileName);
            // Unlike 13.1, sections 13.2 and 13.3 are handled in concise mode as well.
            if (DataLines != null && DataLines.Count > 0)
            {
                if (GetDocument().PrintStatus)
                {
                    WriteBlock112(DataLines, concise);
                }
                if (!GetDocument().PrintStatus) GetDocument().Sec_13_2 = true;
            }

            // **** Sec. 13.3
            DataLines = ReadBlockData("13.3 - ", 4, "NOTE", FileName);
            if (DataLines != null && DataLines.Count > 0)
            {
                if (GetDocument().PrintStatus)
                {
                    WriteBlock113(DataLines, concise);
                    // This footnote is written whenever 13.3 has rows in the printing call, even
                    // if WriteBlock113 returned early because Sec_13_3 was unset.
                    TextLines.Clear();
                    TextLines.Add("Dist. = Distance measured from the face of support");
                    GeneralDataBlock.WriteTextBlock(TextLines);
                }
                if (!GetDocument().PrintStatus) GetDocument().Sec_13_3 = true;   
            }
            // Both notes close section 13 in every printing call that passes the Sec_13 check,
            // whether or not any table was written.
            if (GetDocument().PrintStatus)
            {
                TextLines.Clear();
                TextLines.Add("Note: Columns with --- have not been checked for punching shear.");
                TextLines.Add("Note: Columns with *** have exceeded the maximum allowable shear stress.");
                GeneralDataBlock.WriteTextBlock(TextLines);
            }
        }
                
        /// <summary>
        /// Returns one section's data rows. These are the lines after the first line containing
        /// name and before the next 13.x marker, with the first nCommentLines rows removed and
        /// everything from the first row containing EndOfBlockString cut off.
        /// </summary>
        public List<string> ReadBlockData(string name, int nCommentLines, string EndOfBlockString, string FileName)
        {
            List<string> DataLines = new List<string>();
            string line = "";
            bool DataBlock = false;

            // Each call reads the file from the start, so sections can be requested in any order.
            myReader = new StreamReader(FileName);
            while (!myReader.EndOfStream)
            {
                line = myReader.ReadLine();
                // Blank lines are ignored completely, so they neither end a block nor count among
                // the heading rows removed later.
                if (line.Trim() != "")
                {
                    // The stop test runs before the start test. This way the block's own marker
                    // line opens the block instead of closing it, and any later 13.x marker ends
                    // it.
                    if (line.Trim().Contains("13.1 -")
                        || line.Trim().Contains("13.2 -")
                        || line.Trim().Contains("13.3 -"))
                    {
                        if (DataBlock) break;
                    }
                    // The marker line that opens the block is not itself kept.
                    if (line.Contains(name.ToUpper()) && !DataBlock)
                        DataBlock = true;
                    else if (DataBlock)
                        DataLines.Add(line);
                }
            }
            myReader.Close();

            // Drops the heading rows under the marker; if fewer rows than that were collected,
            // nothing is returned. Example: 4 heading rows, 3 data rows and a NOTE row lose 4 here
            // and the NOTE row below, leaving 3.
            if (DataLines.Count >= nCommentLines)
                DataLines.RemoveRange(0, nCommentLines);
            else
                DataLines.Clear();

            string temp = "";
            for (int i = 0; i < DataLines.Count; i++)
            {
                temp = DataLines[i];
                // Everything from the first row containing the end string onward is removed, so
                // trailing notes never reach the table writers.
                if (temp.Trim().Contains(EndOfBlockString))
                {
                    DataLines.RemoveRange(i, DataLines.Count - i);
                    break;
                }
            }
            return DataLines;
        }
        
        /// <summary>
        /// Writes the 13.1 geometry table. Each row gets its first seven tokens in order: column,
        /// layer, condition and four dimensions.
        /// </summary>
        public void WriteBlock111(List<string> DataLines)
        {
            string[] delimiterChars1 = { " " };
            string[] splitLine;

            // These guards keep the heading from appearing for a section that was not flagged or
            // has no rows.
            if (!GetDocument().Sec_13_1) return;
            if (DataLines.Count == 0) return;

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("13.1 Critical Section Geometry");
            GeneralDataBlock.WriteTextBlock(TextLines);

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            // Table markup: after the opening tag come a blank line, 000, the column count, one
            // width per column, the header row and the unit row. The count, width list, header and
            // units all have seven entries here.
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("7");
            GetDocument().myWriter.WriteLine("9 9 9 11 11 11 11");
            GetDocument().myWriter.WriteLine("Column Layer Cond. a d b1 b2");
            // Unit picks the labels: US gives inches, SI gives millimetres and any other value
            // gives centimetres.
            if (GetDocument().Unit == "US")
            {
                GetDocument().myWriter.WriteLine("^ ^ ^ in in in in");
            }
            else if (GetDocument().Unit == "SI")
            {
                GetDocument().myWriter.WriteLine("^ ^ ^ mm mm mm mm");
            }
            else
            {
                GetDocument().myWriter.WriteLine("^ ^ ^ cm cm cm cm");
            }

            foreach (string line in DataLines)
            {
                // Splitting on spaces with empty entries removed treats runs of blanks as one
                // separator. A normal row needs at least seven tokens, and tokens after the
                // seventh are dropped.
                splitLine = line.Split(delimiterChars1, StringSplitOptions.RemoveEmptyEntries);
                // A second token of Not marks an unchecked column. Its label is kept and every
                // other cell becomes ---, the marker explained by the closing note.
                if (splitLine[1] == "Not")
                {
                    GetDocument().myWriter.WriteLine(splitLine[0].Trim() + " --- --- --- --- --- ---");
                }
                else
                {
                    GetDocument().myWriter.WriteLine(splitLine[0].Trim() + " " +
                            splitLine[1].Trim().Replace(" ", "^") + " " +
                            splitLine[2].Trim().Replace(" ", "^") + " " +
                            splitLine[3].Trim().Replace(" ", "^") + " " +
                            splitLine[4].Trim().Replace(" ", "^") + " " +
                            splitLine[5].Trim().Replace(" ", "^") + " " +
                            splitLine[6].Trim().Replace(" ", "^") + " ");
                }
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }

        /// <summary>
        /// Writes the 13.2 stress table with ten cells per row; concise only changes the heading by
        /// dropping the section number.
        /// </summary>
        public void WriteBlock112(List<string> DataLines, bool concise)
        {
            string[] delimiterChars1 = { " " };
            string[] splitLine;

            if (!GetDocument().Sec_13_2) return;
            if (DataLines.Count == 0) return;

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();

            if(!concise)
                TextLines.Add("13.2 Critical Section Stresses");
            if (concise)
                TextLines.Add("Critical Section Stresses");

            GeneralDataBlock.WriteTextBlock(TextLines);

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("10");
            GetDocument().myWriter.WriteLine("7 7 7 11 11 10 10 10 10 9");
            // Spaces inside a header are written as ^, so each multiword heading stays one
            // space-separated token; a lone ^ in the unit row is an empty cell.
            GetDocument().myWriter.WriteLine("Label Layer Cond. Factored^shear Factored^moment Stress^due^to^shear Stress^due^to^moment Total^stress Allowable^stress Stress^ratio");
            if (GetDocument().Unit == "US")
            {
                // US uses kips and ksi, SI uses kN and MPa, and any other unit uses tonnes and
                // T/cm2.
                GetDocument().myWriter.WriteLine("^ ^ ^ k k-ft ksi ksi ksi ksi ^");
            }
            else if (GetDocument().Unit == "SI")
            {
                GetDocument().myWriter.WriteLine("^ ^ ^ kN kN-m MPa MPa MPa MPa ^");
            }
            else
            {
                GetDocument().myWriter.WriteLine("^ ^ ^ T T-m T/cm2 T/cm2 T/cm2 T/cm2 ^");
            }

            foreach (string line in DataLines)
            {
                splitLine = line.Split(delimiterChars1, StringSplitOptions.RemoveEmptyEntries);
                // Unchecked columns get nine --- cells after the label, while normal rows need at
                // least ten tokens.
                if (splitLine[1] == "Not")
                {
                    GetDocument().myWriter.WriteLine(splitLine[0].Trim() + " --- --- --- --- --- --- --- --- ---");
                }
                else
                {
                    GetDocument().myWriter.WriteLine(splitLine[0].Trim() + " " +
                        splitLine[1].Trim().Replace(" ", "^") + " " +
                        splitLine[2].Trim().Replace(" ", "^") + " " +
                        splitLine[3].Trim().Replace(" ", "^") + " " +
                        splitLine[4].Trim().Replace(" ", "^") + " " +
                        splitLine[5].Trim().Replace(" ", "^") + " " +
                        splitLine[6].Trim().Replace(" ", "^") + " " +
                        splitLine[7].Trim().Replace(" ", "^") + " " +
                        splitLine[8].Trim().Replace(" ", "^") + " " +
                        splitLine[9].Trim().Replace(" ", "^") + " ");
                }
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }

        /// <summary>
        /// Writes the 13.3 reinforcement layout: a summary of the chosen option, then a table with
        /// a column label and up to ten cells per row. For studs all ten cells are distances; for
        /// stirrups they are distance and leg-count pairs.
        /// </summary>
        public void WriteBlock113(List<string> DataLines, bool concise)
        {
            // The bar character separates tokens as well as spaces, so values divided by | land in
            // separate cells.
            string[] delimiterChars1 = { " ", "|" };
            string[] splitLine;
            int nLines;
            int nValues;
            int j;
            int i;

            if (!GetDocument().Sec_13_3) return;
            if (DataLines.Count == 0) return;

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            if(!concise)
                TextLines.Add("13.3 Punching Shear Reinforcement");
            if(concise)
                TextLines.Add("Punching Shear Reinforcement");

            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            TextLines.Clear();
            // ShearPlacementMethod 1 means studs; any other value is reported as stirrups, and the
            // same test picks the table header below.
            if (GetDocument().ShearPlacementMethod == 1)
                TextLines.Add("Reinforcement option: Shear Studs");
            else
                TextLines.Add("Reinforcement option: Stirrups");
            // Each detail line appears only when its value is nonzero.
            if (GetDocument().RebarSize_shear != 0)
                TextLines.Add("Bar Size: " + GetDocument().RebarSize_shear.ToString());
            if(GetDocument().Stud_Diameter != 0)
                TextLines.Add("Stud diameter: " + GetDocument().Stud_Diameter.ToString());
            if(GetDocument().Rails_Per_Side != 0)
                TextLines.Add("Number of rails per side: " + GetDocument().Rails_Per_Side.ToString());
            GeneralDataBlock.WriteTextBlock(TextLines);

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("11");
            GetDocument().myWriter.WriteLine("7 8 8 8 8 8 8 8 8 8 8");
            if (GetDocument().ShearPlacementMethod == 1)
            {
                GetDocument().myWriter.WriteLine("Col. Dist Dist Dist Dist Dist Dist Dist Dist Dist Dist");
                if (GetDocument().Unit == "US")
                {
                    GetDocument().myWriter.WriteLine("^ in in in in in in in in in in");
                }
                else if (GetDocument().Unit == "SI")
                {
                    GetDocument().myWriter.WriteLine("^ mm mm mm mm mm mm mm mm mm mm");
                }
                else
                {
                    GetDocument().myWriter.WriteLine("^ cm cm cm cm cm cm cm cm cm cm");
                }
            }
            else
            {
                GetDocument().myWriter.WriteLine("Col. Dist N_Legs Dist N_Legs Dist N_Legs Dist N_Legs Dist N_Legs");
                if (GetDocument().Unit == "US")
                {
                    GetDocument().myWriter.WriteLine("^ in ^ in ^ in ^ in ^ in ^");
                }
                else if (GetDocument().Unit == "SI")
                {
                    GetDocument().myWriter.WriteLine("^ mm ^ mm ^ mm ^ mm ^ mm ^");
                }
                else
                {
                    GetDocument().myWriter.WriteLine("^ cm ^ cm ^ cm ^ cm ^ cm ^");
                }
            }

            foreach (string line in DataLines)
            {
                splitLine = line.Split(delimiterChars1, StringSplitOptions.RemoveEmptyEntries);
                // A row with a single token is a label with nothing after it, and it gets ten
                // empty cells.
                if (splitLine.GetLength(0) == 1)
                {
                    GetDocument().myWriter.WriteLine(splitLine[0].Trim() + " ^ ^ ^ ^ ^ ^ ^ ^ ^ ^");
                }
                else if (splitLine[1] == "Not")
                {
                    // Unchecked columns get --- in the first two cells and columns over the stress
                    // limit get ***, matching the closing notes; the remaining cells stay empty.
                    GetDocument().myWriter.WriteLine(splitLine[0].Trim() + " --- --- ^ ^ ^ ^ ^ ^ ^ ^");
                }
                else if (splitLine[1] == "****")
                {
                    GetDocument().myWriter.WriteLine(splitLine[0].Trim() + " *** *** ^ ^ ^ ^ ^ ^ ^ ^");
                }
                else
                {
                    // Values after the label are wrapped into rows of ten, and each row repeats
                    // the label. With v = count - 1 values, nLines = (v - 1) / 10 + 1 is v / 10
                    // rounded up. Example: a label plus 23 values gives count 24 and nLines 22 /
                    // 10 + 1 = 3.
                    nLines = (splitLine.GetLength(0) - 2) / 10 + 1;
                    // nValues is the number of values in the last row. IEEERemainder rounds the
                    // quotient to the nearest integer, so the result may be zero or negative and
                    // is shifted into 1 to 10. Examples: 23 gives 3, 17 gives -3 and then 7, 20
                    // gives 0 and then 10.
                    nValues = (int)Math.IEEERemainder(splitLine.GetLength(0) - 1, 10);
                    if (nValues <= 0) nValues = nValues + 10;
                    // Every row but the last is full; for 23 values, i runs from 1 to 2 and writes
                    // tokens 1 to 10 and 11 to 20.
                    for (i = 1; i <= nLines - 1; i++)
                    {
                        GetDocument().myWriter.WriteLine(splitLine[0].Trim() + " " +
                            splitLine[1 + ((i - 1) * 10)].Trim().Replace(" ", "^") + " " +
                            splitLine[2 + ((i - 1) * 10)].Trim().Replace(" ", "^") + " " +
                            splitLine[3 + ((i - 1) * 10)].Trim().Replace(" ", "^") + " " +
                            splitLine[4 + ((i - 1) * 10)].Trim().Replace(" ", "^") + " " +
                            splitLine[5 + ((i - 1) * 10)].Trim().Replace(" ", "^") + " " +
                            splitLine[6 + ((i - 1) * 10)].Trim().Replace(" ", "^") + " " +
                            splitLine[7 + ((i - 1) * 10)].Trim().Replace(" ", "^") + " " +
                            splitLine[8 + ((i - 1) * 10)].Trim().Replace(" ", "^") + " " +
                            splitLine[9 + ((i - 1) * 10)].Trim().Replace(" ", "^") + " " +
                            splitLine[10 + ((i - 1) * 10)].Trim().Replace(" ", "^") + " ");
                    }
                    if (nValues > 0)
                    {
                        // The last row writes tokens from (nLines - 1) * 10 + 1 onward, here 21 to
                        // 23, then pads with ^ up to ten cells.
                        GetDocument().myWriter.Write(splitLine[0].Trim() + " ");
                        for (j = 1; j <= nValues; j++)
                        {
                            GetDocument().myWriter.Write(splitLine[j + ((nLines - 1) * 10)].Trim().Replace(" ", "^") + " ");
                        }
                        for (j = nValues + 1; j <= 10; j++)
                        {
                            GetDocument().myWriter.Write("^" + " ");
                        }
                        // The row is finished with a bare line feed rather than through WriteLine.
                        GetDocument().myWriter.Write("\n");
                    }
                }
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }

        /// <summary>
        /// Prints a Legend heading and one line per row. Each line holds the first non-empty
        /// colon-separated part, a colon, two tabs and the second part; any further parts are
        /// dropped, and every row needs at least two parts.
        /// </summary>
        public void WriteLegend(List<string> DataLines)
        {
            string[] delimiterChars1 = { ":" };
            string[] splitLine;

            if (DataLines.Count == 0) return;

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("Legend:");
            GeneralDataBlock.WriteTextBlock(TextLines);

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            TextLines.Clear();
            foreach (string line in DataLines)
            {
                splitLine = line.Split(delimiterChars1, StringSplitOptions.RemoveEmptyEntries);
                TextLines.Add(splitLine[0].Trim() + ":" + "\t\t" + splitLine[1].Trim());
            }
            GeneralDataBlock.WriteTextBlock(TextLines);
        }
    }
}
