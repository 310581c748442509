/*
 * Builds section 26 of the report, the factored lateral moment tables, from lat_1.dat to lat_4.dat
 * in the folder given by ArgumentList[0], plus fm_lat_rds_det.dat when Redistributed is 1.
 * ProcessBlock drives the work: for each load combination it calls ReadBlockData to cut a block of
 * lines out of a file, then passes the lines to WriteLoadCombination, WriteBlock1 or WriteBlock2.
 * Those methods emit font commands, text blocks and ~DATA_TAB tables through GeneralDataBlock and
 * the document's myWriter. When PrintStatus is false the class only sets Sec_26. When PrintStatus
 * is true it prints, but only if Sec_26 is already set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;

namespace PTReportGenerator
{
    class BlockDetailedFactoredLateralMoment
    {
        public CDoc myDoc;
        /// <summary>
        /// Opened anew on each ReadBlockData call and closed before that call returns.
        /// </summary>
        private StreamReader myReader;

        // this has the list of all the data lines
        private List<string> DataLines = new List<string>();
        // this contains all the text lines that should be printed
        private List<string> TextLines = new List<string>();

        public BlockDetailedFactoredLateralMoment(CDoc doc)
        {
            myDoc = doc;
        }

        private CDoc GetDocument()
        {
            return myDoc;
        }

        /// <summary>
        /// Flags or prints section 26, depending on PrintStatus, for load combinations 1 to 4 in
        /// order, then closes with a note line.
        /// </summary>
        public void ProcessBlock()
        {
            string FileName = "";

            // header for section 26
            if (GetDocument().PrintStatus == true)
            {
                // The print pass writes nothing, not even the header, unless a non-printing pass
                // has already set Sec_26.
                if (GetDocument().Sec_26 == false)
                    return;

                // print the header for section 26
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 1, 0, 1, 0);
                GeneralDataBlock.WriteBlankLine(1);

                TextLines.Add("26 - FACTORED LATERAL MOMENTS");
                GeneralDataBlock.WriteTextBlock(TextLines);
                GeneralDataBlock.WriteBlankLine(1);
            }

            // loop through four load combination for loading
            for (int k = 1; k <= 4; k++)
            {
                // the file of interest
                FileName = GetDocument().ArgumentList[0].Trim() + "\\lat_" + k.ToString().Trim() + ".dat";
                // A missing lat_k.dat file skips that combination entirely, including its
                // redistributed table.
                if (File.Exists(FileName))
                {
                    // In the non-printing pass, finding any one lat file is enough to mark section
                    // 26 as present.
                    if (GetDocument().PrintStatus == false)
                        GetDocument().Sec_26 = true;

                    // There are no comment lines to skip, and reading stops at the first line
                    // starting with "SPAN", so element 0 is the first non-blank line after the
                    // header that contains "Load Combination k".
                    DataLines = ReadBlockData("Load Combination " + k.ToString().Trim(), 0, "SPAN", FileName);
                   
                    // An empty header block suppresses both tables for this combination, not just
                    // the combination title.
                    if (DataLines != null && DataLines.Count != 0)
                    {
                        if (GetDocument().PrintStatus == true )
                        {
                            WriteLoadCombination(DataLines[0]);
                        }

                        // next get block 1 data - no redistrubtion
                        DataLines = ReadBlockData("15.2." + k.ToString().Trim() + " -", 3, "Note", FileName);
                        // The 15.2.k block skips three lines after its header and ends at the
                        // first line starting with "Note"; WriteBlock1 ignores an empty result.
                        if (GetDocument().PrintStatus == true)
                        {
                            WriteBlock1(DataLines);
                        }

                        // block 2 - redistribution
                        if (GetDocument().Redistributed == 1)
                        {
                            // This overwrites FileName, but the top of the loop rebuilds the lat
                            // path on the next pass.
                            FileName = GetDocument().ArgumentList[0].Trim() + "\\fm_lat_rds_det.dat";
                            if (File.Exists(FileName))
                            {
                                // Capture stops early only at 15.2.x headers, so this 15.3.k block
                                // runs until a line starting with "Load" or the end of the file.
                                DataLines = ReadBlockData("15.3." + k.ToString().Trim() + " -", 3, "Load", FileName);
                                if (GetDocument().PrintStatus == true)
                                {
                                    WriteBlock2(DataLines);
                                }
                            }
                        }
                    }
                }
            }

            // write the note line
            if (GetDocument().PrintStatus == true)
            {
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
                TextLines.Clear();
                // An FOS of 2 selects the centerline note; any other value gives the
                // face-of-support note.
                if (GetDocument().FOS == 2)
                {
                    TextLines.Add("Note: Moments are reported at centerline");
                }
                else
                {
                    TextLines.Add("Note: Moments are reported at face of support");
                }

                GeneralDataBlock.WriteTextBlock(TextLines);
            }

        } // end of process block

        /// <summary>
        /// Scans the whole file for the first line containing name, ignoring case, and collects
        /// every following non-blank line until the next 15.2.1 to 15.2.4 header. It then drops
        /// nCommentLines leading lines and cuts at the first line whose trimmed text starts with
        /// EndOfBlockString.
        /// </summary>
        public List<string> ReadBlockData(string name, int nCommentLines, string EndOfBlockString, string FileName)
        {
            // Read the lateral moment information from the data file
            // skip first nCommentLines # of lines after headername

            List<string> DataBlock = new List<string>();
            string LineRead = "";
            bool Status = false;

            // open the "read" file
            myReader = new StreamReader(FileName);

            // loop through the length of the data file
            while (myReader.EndOfStream != true)
            {
                // read one line of file, skip empty lines
                LineRead = myReader.ReadLine();
                // Blank lines are never stored, so they never count toward nCommentLines or toward
                // the data rows.
                if (LineRead.Trim() == "")
                    continue;

                // check the start of another keyword
                // "15.2.1 - ..."
                // "15.2.2 - ..."
                // "15.2.3 -..."
                // "15.2.4 - ..."
                if (LineRead.Trim().StartsWith("15.2.1 -") || LineRead.Trim().StartsWith("15.2.2 -") ||
                    LineRead.Trim().StartsWith("15.2.3 -") || LineRead.Trim().StartsWith("15.2.4 -"))
                {
                    // A 15.2.x header ends capture only after capture has started; before that, it
                    // can itself be the matching header.
                    if (Status == true)
                        break;
                }

                // start to read the block
                if (LineRead.ToUpper().Contains(name.ToUpper()) && Status == false)
                {
                    // The header line itself is not stored; once capture is on, later lines that
                    // also contain name go into the block as data.
                    Status = true;
                }
                else if (Status == true)
                {
                    // this is the line containing the data
                    DataBlock.Add(LineRead);
                }
            }
            // close the file when done
            myReader.Close();

            // delete the first comment lines
            if (DataBlock.Count >= nCommentLines)
            {
                // With fewer captured lines than nCommentLines, nothing is removed and the short
                // block is returned as is.
                DataBlock.RemoveRange(0, nCommentLines);
            }

            // search the end key string
            String LineRead1 = "";
            for (int ii = 0; ii < DataBlock.Count; ii++)
            {
                LineRead1 = DataBlock[ii];
                // The match is case-sensitive and on the trimmed start. For example, lines [a, b,
                // "SPAN x", c] with "SPAN" give [a, b], because the matching line and all lines
                // after it are dropped.
                if (LineRead1.Trim().StartsWith(EndOfBlockString))
                {
                    // remove all remaining lines after this
                    DataBlock.RemoveRange(ii, DataBlock.Count - ii);
                    break;
                }
            }
            
            // Never returns null; returns an empty list when name is not found.
            return DataBlock;


        }  // end fo read block


        /// <summary>
        /// Prints the title line for one load combination using the trimmed first line of its
        /// header block.
        /// </summary>
        public void WriteLoadCombination(string LoadCombo)
        {
            // print the header
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("Load Combination: " + LoadCombo.Trim());
            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteBlankLine(1);            
        }

        /// <summary>
        /// Emits the non-redistributed table: a bold title, then a ~DATA_TAB block with seven
        /// columns whose widths are given on one line.
        /// </summary>
        public void WriteBlock1(List<string> DataLines)
        {
            if (GetDocument().Sec_26 == false)
                return;

            if (DataLines.Count == 0)
                return;

            // print the header
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("Factored Lateral Moments (Not Redistributed)");
            GeneralDataBlock.WriteTextBlock(TextLines);

            // datatab command
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            // Table layout order: tag, blank line, "000", column count, widths, heading row, units
            // row, data rows, end tag. Cells are separated by single spaces, so each heading and
            // unit row carries exactly seven tokens, with ^ standing inside a cell or for an empty
            // cell.
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("7");
            GetDocument().myWriter.WriteLine("7 11 11 11 11 11 11");
            GetDocument().myWriter.WriteLine("Span Left^^^^^^^^Max Left^^^^^^^^^Min ^^^Middle^^^^Max ^^^Middle^^^^Min Right^^^^^^Max Right^^^^^^^Min");
            // write the units line
            if (GetDocument().Unit == "US")
            {
                GetDocument().myWriter.WriteLine("^ k-ft k-ft k-ft k-ft k-ft k-ft");
            }
            else if (GetDocument().Unit == "SI")
            {
                GetDocument().myWriter.WriteLine("^ kN-m kN-m kN-m kN-m kN-m kN-m");
            }
            else
            {
                // Any Unit other than "US" or "SI" falls through to T-m.
                GetDocument().myWriter.WriteLine("^ T-m T-m T-m T-m T-m T-m");
            }


            string[] ThisLine;
            string[] split = { " " };

            // loop through all the lines
            foreach (String LineRead1 in DataLines)
            {
                // Splitting on spaces removes runs of blanks, so "1   -12.3  4.5 ..." is written
                // as "1 -12.3 4.5 ...". Each line needs at least seven tokens; any extra tokens
                // are dropped.
                ThisLine = LineRead1.Split(split, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(
                    ThisLine[0].Trim() + " " +
                    ThisLine[1].Trim().Replace(" ", "^") + " " +
                    ThisLine[2].Trim().Replace(" ", "^") + " " +
                    ThisLine[3].Trim().Replace(" ", "^") + " " +
                    ThisLine[4].Trim().Replace(" ", "^") + " " +
                    ThisLine[5].Trim().Replace(" ", "^") + " " +
                    ThisLine[6].Trim().Replace(" ", "^"));
            }

            // end of datatab
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
         
        } // end of block1

        /// <summary>
        /// Same as WriteBlock1, but emits the redistributed table with nine columns; the last two
        /// are the left and right redistribution coefficients.
        /// </summary>
        public void WriteBlock2(List<string> DataLines)
        {
            if (GetDocument().Sec_26 == false)
                return;

            if (DataLines.Count == 0)
                return;

            // print the header
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("Factored Lateral Moments (Redistributed)");
            GeneralDataBlock.WriteTextBlock(TextLines);

            // datatab command
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("9");
            // Nine widths go with nine heading tokens and nine unit tokens; the two coefficient
            // columns get ^ because they have no unit.
            GetDocument().myWriter.WriteLine("7 11 11 11 11 11 11 10 10");
            GetDocument().myWriter.WriteLine("Span Left^^^^^^^^Max Left^^^^^^^^^Min ^^^Middle^^^^Max ^^^Middle^^^^Min Right^^^^^^Max Right^^^^^^^Min Redist.^Coef.^Left Redist.^Coef^Right");
            // write the units line
            if (GetDocument().Unit == "US")
            {
                GetDocument().myWriter.WriteLine("^ k-ft k-ft k-ft k-ft k-ft k-ft ^ ^");
            }
            else if (GetDocument().Unit == "SI")
            {
                GetDocument().myWriter.WriteLine("^ kN-m kN-m kN-m kN-m kN-m kN-m ^ ^");
            }
            else
            {
                GetDocument().myWriter.WriteLine("^ T-m T-m T-m T-m T-m T-m ^ ^");
            }


            string[] ThisLine;
            string[] split = { " " };

            // loop through all the lines
            foreach (String LineRead1 in DataLines)
            {
                // Each redistributed row needs at least nine space-separated tokens; any tokens
                // after the ninth are not printed.
                ThisLine = LineRead1.Split(split, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(
                    ThisLine[0].Trim() + " " +
                    ThisLine[1].Trim().Replace(" ", "^") + " " +
                    ThisLine[2].Trim().Replace(" ", "^") + " " +
                    ThisLine[3].Trim().Replace(" ", "^") + " " +
                    ThisLine[4].Trim().Replace(" ", "^") + " " +
                    ThisLine[5].Trim().Replace(" ", "^") + " " +
                    ThisLine[6].Trim().Replace(" ", "^") + " " +
                    ThisLine[7].Trim().Replace(" ", "^") + " " +
                    ThisLine[8].Trim().Replace(" ", "^"));
            }

            // end of datatab
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        } // end of block2

    }
}
