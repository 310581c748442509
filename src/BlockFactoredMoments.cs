/*
 * Builds report section 8, factored moments and reactions, from blk10_env.dat and, when
 * Redistributed is 1, from fm_rds.dat, both in the folder given by the first argument.
 * ProcessBlock runs in two passes keyed on PrintStatus. The non-print pass sets Sec_8 and a flag
 * for each table it finds. The print pass writes the heading, then each table whose flag the
 * earlier pass set, then a note on where moments are taken. ReadBlockData rereads the file for
 * every table and returns that table's rows. Each WriteBlock8x turns those rows into one ~DATA_TAB
 * table with fixed columns and a unit row.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;

namespace PTReportGenerator
{
    class BlockFactoredMoments
    {
        /// <summary>
        /// Shared state: arguments, PrintStatus, section flags, units, font, the FOS and
        /// Redistributed options and the output writer.
        /// </summary>
        public CDoc myDoc;
        /// <summary>
        /// Created anew in each ReadBlockData call and closed when its scan ends.
        /// </summary>
        private StreamReader myReader;
        /// <summary>
        /// Holds the rows of the table being handled and is reassigned from ReadBlockData before
        /// each table.
        /// </summary>
        private List<string> DataLines = new List<string>();
        /// <summary>
        /// Heading and note text handed to GeneralDataBlock.WriteTextBlock.
        /// </summary>
        private List<string> TextLines = new List<string>();
        public BlockFactoredMoments(CDoc doc)
        {
            myDoc = doc;
        }

        CDoc GetDocument()
        {
            return myDoc;
        }

        /// <summary>
        /// The non-print pass must come first: the print pass writes only when Sec_8 is set, and
        /// each WriteBlock8x returns early unless its own flag was set then.
        /// </summary>
        public void ProcessBlock()
        {
            // Table 10.1 - Factored Moment Envelope
            string FileName = GetDocument().ArgumentList[0].Trim() + "\\blk10_env.dat";
            // If the envelope file is missing, Sec_8 stays unset. Tables 8.1 to 8.3 and the
            // closing note are then skipped, while the redistributed table can still be handled
            // below.
            if (File.Exists(FileName))
            {
                if (GetDocument().PrintStatus == false)
                {
                    GetDocument().Sec_8 = true;
                }

                if (GetDocument().PrintStatus == true)
                {//print for once
                    // This return also skips the redistributed table and the closing note.
                    if (GetDocument().Sec_8 == false)
                        return;

                    GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName,
                                                         10, 1, 0, 1, 0);
                    GeneralDataBlock.WriteBlankLine(1);
                    TextLines.Add("8 - FACTORED MOMENTS AND REACTIONS ENVELOPE");
                    GeneralDataBlock.WriteTextBlock(TextLines);
                    GeneralDataBlock.WriteBlankLine(1);
                }

                // Each table is found by its numbered heading. Tables 10.1 and 10.2 drop three
                // header rows below the heading and 10.4 drops two before the rows are written.
                DataLines = ReadBlockData("10.1 -", 3, "Note", FileName);
                if(DataLines != null && DataLines.Count > 0 )
                {
                    if (GetDocument().PrintStatus == true)
                    {
                        WriteBlock81(DataLines);
                    }
                    else
                    {//just record the table for content
                        // Only tables that yielded rows are flagged, so an empty table is not
                        // printed in the later pass.
                        GetDocument().Sec_8_1 = true;
                    }
                }

                DataLines = ReadBlockData("10.2 -", 3, "Note", FileName);
                if(DataLines != null && DataLines.Count > 0 )
                {
                    if (GetDocument().PrintStatus == true)
                    {
                        WriteBlock82(DataLines);
                    }
                    else
                    {
                        GetDocument().Sec_8_2 = true;
                    }
                }

                DataLines = ReadBlockData("10.4 -", 2, "Note", FileName);
                if(DataLines != null && DataLines.Count > 0 )
                {
                    if (GetDocument().PrintStatus == true)
                    {
                        WriteBlock83(DataLines);
                    }
                    else
                    {//just record the table for content
                        GetDocument().Sec_8_3 = true;
                    }
                }
            }


            // The redistributed table has its own file and is considered only when Redistributed
            // is 1.
            if (GetDocument().Redistributed == 1)
            {
                FileName = GetDocument().ArgumentList[0].Trim() + "\\fm_rds.dat";
                if (File.Exists(FileName))
                {
                    if (GetDocument().PrintStatus == false)
                    {
                        // Unlike the other tables, Sec_8_4 is flagged as soon as the file exists,
                        // without checking that the 10.5 block has rows.
                        GetDocument().Sec_8_4 = true;
                    }

                    if (GetDocument().PrintStatus == true)
                    {//print for once
                        // Rows are read only in the print pass. An empty result writes nothing
                        // even though Sec_8_4 was set.
                        DataLines = ReadBlockData("10.5 -", 3, "Note", FileName);
                        if(DataLines != null && DataLines.Count > 0 )
                        {
                            if (GetDocument().PrintStatus == true)
                            {
                                WriteBlock84(DataLines);
                            }
                            else
                            {
                                GetDocument().Sec_8_4 = true;
                            }
                        }
                    }
                }
            }

            // The note follows whatever tables were printed. FOS 2 selects the centerline wording,
            // and any other value selects face of support.
            if (GetDocument().PrintStatus == true && GetDocument().Sec_8 == true)
            {
                TextLines.Clear();
                if (GetDocument().FOS == 2)
                    TextLines.Add("Note: Moments are reported at centerline");
                else
                    TextLines.Add("Note: Moments are reported at face of support");

                GeneralDataBlock.WriteTextBlock(TextLines);
            }
        }

        /// <summary>
        /// Collects the lines after the first line containing the name, until a later line starting
        /// with "10.2 -" or "10.4 -" or the end of file. It then drops nCommentLines header rows
        /// and cuts at the first row starting with EndOfBlockString. The name may sit anywhere in
        /// its line, but a stop heading must begin the trimmed line.
        /// </summary>
        public List<string> ReadBlockData(string name, int nCommentLines, string EndOfBlockString, string FileName)
        {
            List<string> DataLines = new List<string>();
            string myLine = "";
            bool bStart = false;

            myReader = new StreamReader(FileName);
            while (!myReader.EndOfStream)
            {
                myLine = myReader.ReadLine();
                if (myLine.Trim() == "")
                    continue;

                // Tested before the start check, so a block's own heading does not stop it.
                // Reading "10.2 -" starts there and ends at "10.4 -". A "10.4 -" or "10.5 -" block
                // has no later stop heading and relies on the Note cut or end of file.
                if (myLine.Trim().StartsWith("10.2 -") || myLine.Trim().StartsWith("10.4 -"))
                {
                    if (bStart == true)
                    {
                        break;
                    }
                }

                // Upper-casing leaves these numeric names unchanged. The test runs on the
                // untrimmed line, which works because Contains ignores position.
                if (myLine.Contains(name.ToUpper()) && bStart == false)
                {
                    bStart = true;
                    continue;
                }
                else if (bStart == true)
                {
                    DataLines.Add(myLine);
                }
            }
            myReader.Close();

            // A block with fewer lines than the header count is returned as collected rather than
            // emptied.
            if (DataLines.Count >= nCommentLines)
            {
                DataLines.RemoveRange(0, nCommentLines); // clear the table header
            }

            string myData = "";
            for (int i = 0; i < DataLines.Count; i++)
            {
                myData = DataLines[i];
                // The cut is case-sensitive and matches only rows that begin with the marker after
                // trimming, so "Note:" matches but "NOTE" does not.
                if (myData.Trim().StartsWith(EndOfBlockString))
                {
                    DataLines.RemoveRange(i, DataLines.Count - i);
                    break;
                }
            }

            return DataLines;
        }

        /// <summary>
        /// Writes the 8.1 title and a seven-column table of span plus six moments, one output row
        /// per input row. Each row needs at least seven space-separated tokens, and any extra
        /// tokens are dropped.
        /// </summary>
        public void WriteBlock81(List<string> DataLines)
        {
            if (GetDocument().Sec_8_1 == false)
            {
                return;
            }

            if (DataLines.Count == 0)
            {
                return;
            }

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName,
                                                 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("8.1 Factored Design Moments (Not Redistributed)");
            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName,
                                                 9, 0, 0, 0, 0);

            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("7");
            GetDocument().myWriter.WriteLine("7 11 11 11 11 11 11");
            // Titles are space-separated cells. Carets pad and split the words inside each cell,
            // so no title may contain a real space.
            GetDocument().myWriter.WriteLine("Span Left^^^^^^^^Max Left^^^^^^^^^Min ^^^Middle^^^^Max ^^^Middle^^^^Min Right^^^^^^Max Right^^^^^^^Min");
            // The unit row leaves an empty first cell for the span column, then gives one moment
            // unit per value column. Any unit setting other than US or SI gets T-m.
            if (GetDocument().Unit == "US")
                GetDocument().myWriter.WriteLine("^ k-ft k-ft k-ft k-ft k-ft k-ft");
            else if (GetDocument().Unit == "SI")
                GetDocument().myWriter.WriteLine("^ kN-m kN-m kN-m kN-m kN-m kN-m");
            else
                GetDocument().myWriter.WriteLine("^ T-m T-m T-m T-m T-m T-m");

            string[] separator = new string[] { " " };
            string[] tokens;
            foreach (string myLine in DataLines)
            {
                //Process the table
                tokens = myLine.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                // The first seven tokens become the seven cells in input order. A row with fewer
                // tokens throws here.
                GetDocument().myWriter.WriteLine(tokens[0].Trim() + " " +
                                                tokens[1].Trim().Replace(" ", "^") + " " +
                                                tokens[2].Trim().Replace(" ", "^") + " " +
                                                tokens[3].Trim().Replace(" ", "^") + " " +
                                                tokens[4].Trim().Replace(" ", "^") + " " +
                                                tokens[5].Trim().Replace(" ", "^") + " " +
                                                tokens[6].Trim().Replace(" ", "^"));
            }


            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }


        /// <summary>
        /// Same layout as 8.1, for joint, maximum and minimum reaction, then maximum and minimum
        /// moment of the column below and above. Reactions take force units and the rest take
        /// moment units.
        /// </summary>
        public void WriteBlock82(List<string> DataLines)
        {
            if (GetDocument().Sec_8_2 == false)
            {
                return;
            }

            if (DataLines.Count == 0)
            {
                return;
            }

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("8.2 Reactions and Column Moments");
            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);

            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("7");
            GetDocument().myWriter.WriteLine("7 11 11 11 11 11 11");
            GetDocument().myWriter.WriteLine("Joint Reaction^Max Reaction^Min Moment^Lower^Column^Max Moment^Lower^Column^Min Moment^Upper^Column^Max Moment^Upper^Column^Min");
            if (GetDocument().Unit == "US")
                GetDocument().myWriter.WriteLine("^ k k k-ft k-ft k-ft k-ft");
            else if (GetDocument().Unit == "SI")
                GetDocument().myWriter.WriteLine("^ kN kN kN-m kN-m kN-m kN-m");
            else
                GetDocument().myWriter.WriteLine("^ T T T-m T-m T-m T-m");

            string[] separator = new string[] { " " };
            string[] tokens;
            foreach (string myLine in DataLines)
            {
                //Process the table
                tokens = myLine.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(tokens[0].Trim() + " " +
                                                tokens[1].Trim().Replace(" ", "^") + " " +
                                                tokens[2].Trim().Replace(" ", "^") + " " +
                                                tokens[3].Trim().Replace(" ", "^") + " " +
                                                tokens[4].Trim().Replace(" ", "^") + " " +
                                                tokens[5].Trim().Replace(" ", "^") + " " +
                                                tokens[6].Trim().Replace(" ", "^"));
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }

        /// <summary>
        /// Four-column table of secondary moments per span at left, midspan and right. Each row
        /// needs at least four tokens.
        /// </summary>
        public void WriteBlock83(List<string> DataLines)
        {
            if (GetDocument().Sec_8_3 == false)
            {
                return;
            }

            if (DataLines.Count == 0)
            {
                return;
            }

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("8.3 Secondary Moments");
            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);

            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("4");
            GetDocument().myWriter.WriteLine("7 11 11 11");
            GetDocument().myWriter.WriteLine("Span Left Midspan Right");
            if (GetDocument().Unit == "US")
                GetDocument().myWriter.WriteLine("^ k-ft k-ft k-ft");
            else if (GetDocument().Unit == "SI")
                GetDocument().myWriter.WriteLine("^ kN-m kN-m kN-m");
            else
                GetDocument().myWriter.WriteLine("^ T-m T-m T-m");

            string[] separator = new string[] { " " };
            string[] tokens;
            foreach (string myLine in DataLines)
            {
                //Process the table
                tokens = myLine.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(tokens[0].Trim() + " " +
                                                tokens[1].Trim().Replace(" ", "^") + " " +
                                                tokens[2].Trim().Replace(" ", "^") + " " +
                                                tokens[3].Trim().Replace(" ", "^"));
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }

        /// <summary>
        /// Nine-column table: the six moment columns of 8.1 plus left and right redistribution
        /// coefficients. Their unit cells are bare carets because they carry no unit. Each row
        /// needs at least nine tokens.
        /// </summary>
        public void WriteBlock84(List<string> DataLines)
        {
            if (GetDocument().Sec_8_4 == false)
            {
                return;
            }

            if (DataLines.Count == 0)
            {
                return;
            }

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("8.4 Factored Design Moments (Redistributed)");
            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);

            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("9");
            GetDocument().myWriter.WriteLine("7 11 11 11 11 11 11 10 10");
            GetDocument().myWriter.WriteLine("Span Left^^^^^^^^Max Left^^^^^^^^^Min ^^^Middle^^^^Max ^^^Middle^^^^Min Right^^^^^^Max Right^^^^^^^Min Redist.^Coef.^Left Redist.^Coef^Right");
            if (GetDocument().Unit == "US")
                GetDocument().myWriter.WriteLine("^ k-ft k-ft k-ft k-ft k-ft k-ft ^ ^");
            else if (GetDocument().Unit == "SI")
                GetDocument().myWriter.WriteLine("^ kN-m kN-m kN-m kN-m kN-m kN-m ^ ^");
            else
                GetDocument().myWriter.WriteLine("^ T-m T-m T-m T-m T-m T-m ^ ^");

            string[] separator = new string[] { " " };
            string[] tokens;
            foreach (string myLine in DataLines)
            {
                //Process the table
                tokens = myLine.Split(separator, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(tokens[0].Trim() + " " +
                                                tokens[1].Trim().Replace(" ", "^") + " " +
                                                tokens[2].Trim().Replace(" ", "^") + " " +
                                                tokens[3].Trim().Replace(" ", "^") + " " +
                                                tokens[4].Trim().Replace(" ", "^") + " " +
                                                tokens[5].Trim().Replace(" ", "^") + " " +
                                                tokens[6].Trim().Replace(" ", "^") + " " +
                                                tokens[7].Trim().Replace(" ", "^") + " " +
                                                tokens[8].Trim().Replace(" ", "^"));
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }
    }
}
