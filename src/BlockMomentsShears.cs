/*
 * Turns the moment, shear and reaction results in blk4567.dat into report section 5, written
 * through the document's writer. It uses the same two-mode scheme as the loading block. With
 * PrintStatus false it only sets Sec_5 and the flags of sections that have data; with PrintStatus
 * true it prints the heading and each flagged section, so the flag-setting pass must run first.
 * Sections 5.1 and 5.2 merge three sub-blocks into one table, labelling rows SW, SDL or XL.
 * Sections 5.3 and 5.4 copy blocks 6.1 and 6.2.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.CodeDom;
using System.Xml.Serialization;

namespace PTReportGenerator
{
    /// <summary>
    /// The lists and the reader are instance fields reused across calls, so calls on one instance
    /// must not overlap.
    /// </summary>
    class BlockMomentsShears
    {
        //---------------------------------------------------------------------
        public CDoc myDoc;
        /// <summary>
        /// Reassigned on each ReadBlockData call and closed before that method returns.
        /// </summary>
        StreamReader myReader;
        /// <summary>
        /// These three lists hold the SW, SDL and XL sub-blocks and are overwritten between
        /// sections 5.1 and 5.2.
        /// </summary>
        List<string> DataLinesD = new List<string>();
        List<string> DataLinesSD = new List<string>();
        List<string> DataLinesX = new List<string>();
        /// <summary>
        /// Holds the live-load rows for section 5.3 and then for 5.4.
        /// </summary>
        List<string> DataLinesL = new List<string>();
        List<string> TextLines = new List<string>();
        //---------------------------------------------------------------------
        public BlockMomentsShears(CDoc doc)
        {
            myDoc = doc;
        }

        //---------------------------------------------------------------------
        private CDoc GetDocument()
        {
            return this.myDoc;
        }

        //---------------------------------------------------------------------
        public void ProcessBlock()
        {
            // The first argument is taken as the folder holding the output files. Without
            // blk4567.dat no flag is set and section 5 never prints.
            string BlockFileName = GetDocument().ArgumentList[0].Trim() + "\\blk4567.dat";
            if (File.Exists(BlockFileName) == false) return;

            // Gathering pass: the presence of the file alone marks section 5 as present.
            if (GetDocument().PrintStatus == false)
            {
                GetDocument().Sec_5 = true;
            }

            if (GetDocument().PrintStatus == true)
            {
                // In the print pass, a section 5 that was not marked earlier is skipped whole.
                if (GetDocument().Sec_5 == false) return;
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 1, 0, 1, 0);
                GeneralDataBlock.WriteBlankLine(1);
                TextLines.Add("5 - MOMENTS, SHEARS AND REACTIONS");
                GeneralDataBlock.WriteTextBlock(TextLines);
                GeneralDataBlock.WriteBlankLine(1);
            }

            // Section 5.1 rows come from sub-blocks 5.1.1, 5.2.1 and 5.3.1. Each has 2 leading
            // lines dropped and is cut at the first line beginning with "Note".
            DataLinesD = ReadBlockData("5.1.1",2, "Note", BlockFileName);
            DataLinesSD = ReadBlockData("5.2.1",2, "Note", BlockFileName);
            DataLinesX = ReadBlockData("5.3.1",2, "Note", BlockFileName);
            // The table prints if any of the three has rows; an empty one simply adds no rows.
            if (DataLinesD.Count + DataLinesSD.Count + DataLinesX.Count > 0)
            {
                if (GetDocument().PrintStatus == true) WriteBlock51(DataLinesD, DataLinesSD, DataLinesX);
                if (GetDocument().PrintStatus == false) GetDocument().Sec_5_1 = true;
            }

            // Section 5.2 uses sub-blocks 5.1.3, 5.2.3 and 5.3.3, with only 1 leading line
            // dropped.
            DataLinesD = ReadBlockData("5.1.3",1, "Note", BlockFileName);
            DataLinesSD = ReadBlockData("5.2.3",1, "Note", BlockFileName);
            DataLinesX = ReadBlockData("5.3.3",1, "Note", BlockFileName);
            if (DataLinesD.Count + DataLinesSD.Count + DataLinesX.Count > 0)
            {
                if (GetDocument().PrintStatus == true) WriteBlock52(DataLinesD, DataLinesSD, DataLinesX);
                if (GetDocument().PrintStatus == false) GetDocument().Sec_5_2 = true;
            }

            // Section 5.3 is the file's block 6.1 with 3 leading lines dropped.
            DataLinesL = ReadBlockData("6.1 -",3, "Note", BlockFileName);
            if (DataLinesL != null && DataLinesL.Count > 0)
            {
                if (GetDocument().PrintStatus == true) WriteBlock53(DataLinesL);
                if (GetDocument().PrintStatus == false) GetDocument().Sec_5_3 = true;
            }

            // Section 5.4 is the file's block 6.2, read the same way.
            DataLinesL = ReadBlockData("6.2 -",3, "Note", BlockFileName);
            if (DataLinesL != null && DataLinesL.Count > 0)
            {
                if (GetDocument().PrintStatus == true) WriteBlock54(DataLinesL);
                if (GetDocument().PrintStatus == false) GetDocument().Sec_5_4 = true;
            }
        }

        //---------------------------------------------------------------------
        public List<string> ReadBlockData(string name, int nCommentLines, string EndOfBlockString, string FileName)
        {
            // Collecting starts after the first line containing the upper-cased name; that header
            // is not kept and blank lines are skipped. It stops at a line starting with one of the
            // listed section headers, or at end of file. The first nCommentLines lines are then
            // dropped, and the list is cut from the first line starting with EndOfBlockString. No
            // header gives an empty list. Example: for "5.1.1", lines h1, h2, r1, r2, "Note ...",
            // r3 and then "5.2 -" give r1, r2.
            List<string> TempList = new List<string>();

            string Temp = "";
            bool FirstFound = false;
            myReader = new StreamReader(FileName);
            while (myReader.EndOfStream == false)
            {
                Temp = myReader.ReadLine();
                if (Temp.Trim() == "") continue;
                // These headers only end a section that has already started. Because "6.1 -" is
                // one of them, a search for "6.1 -" does not stop at its own header, and that
                // section ends at "6.2 -".
                if (Temp.Trim().StartsWith("5.2 -") || Temp.Trim().StartsWith("5.3 -") || Temp.Trim().StartsWith("5.4 -") ||
                    Temp.Trim().StartsWith("6 -") || Temp.Trim().StartsWith("6.1 -") || Temp.Trim().StartsWith("6.2 -"))
                {
                    if (FirstFound == true) break;
                }
                // Case-sensitive substring match: the first line anywhere containing the name
                // starts the section.
                if (Temp.Contains(name.ToUpper()) && FirstFound == false)
                {
                    FirstFound = true;
                }
                else if (FirstFound == true)
                {
                    TempList.Add(Temp);
                }
            }
            myReader.Close();
            // Fewer collected lines than nCommentLines leaves the list unchanged.
            if (TempList.Count >= nCommentLines)
            {
                TempList.RemoveRange(0, nCommentLines);
            }

            string Txt = "";
            // Everything from the end marker onward is removed, the marker included; with no
            // marker the whole list is kept.
            for (int i = 0; i < TempList.Count; i++)
            {
                Txt = TempList[i];
                if (Txt.Trim().StartsWith(EndOfBlockString))
                {
                    TempList.RemoveRange(i, TempList.Count - i);
                    break;
                }
            }
            return TempList;
        }

        //---------------------------------------------------------------------
        public void WriteBlock51(List<string> DataLinesD, List<string> DataLinesSD, List<string> DataLinesX)
        {
            string[] Delimiter = new string[1] { " " };
            string[] Parts;

            // Nothing is written unless the gathering pass set Sec_5_1.
            if (GetDocument().Sec_5_1 == false) return;

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("5.1 Span Moments and Shears (Excluding Live Load)");
            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);

            // The table has seven columns with one width each. The header line has seven
            // space-separated cells, where "^" stands for a space inside a cell.
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("7");
            GetDocument().myWriter.WriteLine("7 10 11 11 11 11 11");
            GetDocument().myWriter.WriteLine("Span Load^Case ^Moment^^Left Moment^Midspan Moment^Right ^^Shear^^^Left ^Shear^^Right");
            // Any Unit value other than "US" or "SI" gets the third units row.
            if (GetDocument().Unit == "US")
                GetDocument().myWriter.WriteLine("^ ^ k-ft k-ft k-ft k k");
            else if (GetDocument().Unit == "SI")
                GetDocument().myWriter.WriteLine("^ ^ kN-m kN-m kN-m kN kN");
            else
                GetDocument().myWriter.WriteLine("^ ^ T-m T-m T-m T T");

            // Each source row needs at least 6 tokens: the span and five values. The load-case
            // label is inserted as the second cell, and tokens past index 5 are dropped. Example:
            // "1 -10.2 5.3 -8.1 3.2 -3.0" prints "1 SW -10.2 5.3 -8.1 3.2 -3.0".
            foreach (string Temp in DataLinesD)
            {
                Parts = Temp.Split(Delimiter, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(Parts[0].Trim() + " SW " + Parts[1].Trim().Replace(" ", "^") + " "
                                        + Parts[2].Trim().Replace(" ", "^") + " " + Parts[3].Trim().Replace(" ", "^") + " "
                                        + Parts[4].Trim().Replace(" ", "^") + " " + Parts[5].Trim().Replace(" ", "^"));
            }

            // Rows stay grouped by source: all SW rows, then SDL, then XL, rather than interleaved
            // by span.
            foreach (string Temp in DataLinesSD)
            {
                Parts = Temp.Split(Delimiter, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(Parts[0].Trim() + " SDL " + Parts[1].Trim().Replace(" ", "^") + " "
                                        + Parts[2].Trim().Replace(" ", "^") + " " + Parts[3].Trim().Replace(" ", "^") + " "
                                        + Parts[4].Trim().Replace(" ", "^") + " " + Parts[5].Trim().Replace(" ", "^"));
            }

            foreach (string Temp in DataLinesX)
            {
                Parts = Temp.Split(Delimiter, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(Parts[0].Trim() + " XL " + Parts[1].Trim().Replace(" ", "^") + " "
                                        + Parts[2].Trim().Replace(" ", "^") + " " + Parts[3].Trim().Replace(" ", "^") + " "
                                        + Parts[4].Trim().Replace(" ", "^") + " " + Parts[5].Trim().Replace(" ", "^"));
            }
            // Closes the table opened by ~DATA_TAB above.
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }

        //---------------------------------------------------------------------
        public void WriteBlock52(List<string> DataLinesD, List<string> DataLinesSD, List<string> DataLinesX)
        {
            string[] Delimiter = new string[1] { " " };
            string[] Parts;

            // Nothing is written unless the gathering pass set Sec_5_2.
            if (GetDocument().Sec_5_2 == false) return;

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("5.2 Reactions and Column Moments (Excluding Live Load)");
            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);

            // The table has five columns: joint, load case, reaction and the two column moments.
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("5");
            GetDocument().myWriter.WriteLine("7 10 15 15 15");
            GetDocument().myWriter.WriteLine("Joint Load^Case Reaction Moment^^^^^^Lower^Column Moment^^^^^^Upper^Column");
            if (GetDocument().Unit == "US")
                GetDocument().myWriter.WriteLine("^ ^ k k-ft k-ft");
            else if (GetDocument().Unit == "SI")
                GetDocument().myWriter.WriteLine("^ ^ kN kN-m kN-m");
            else
                GetDocument().myWriter.WriteLine("^ ^ T T-m T-m");

            // Uses the first 4 tokens of each row, the joint and three values. Extra tokens are
            // ignored, and a row with fewer than 4 throws IndexOutOfRangeException.
            foreach (string Temp in DataLinesD)
            {
                Parts = Temp.Split(Delimiter, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(Parts[0].Trim() + " SW " + Parts[1].Trim().Replace(" ", "^") + " "
                                        + Parts[2].Trim().Replace(" ", "^") + " " + Parts[3].Trim().Replace(" ", "^"));
            }

            foreach (string Temp in DataLinesSD)
            {
                Parts = Temp.Split(Delimiter, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(Parts[0].Trim() + " SDL " + Parts[1].Trim().Replace(" ", "^") + " "
                                        + Parts[2].Trim().Replace(" ", "^") + " " + Parts[3].Trim().Replace(" ", "^"));
            }

            foreach (string Temp in DataLinesX)
            {
                Parts = Temp.Split(Delimiter, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(Parts[0].Trim() + " XL " + Parts[1].Trim().Replace(" ", "^") + " "
                                        + Parts[2].Trim().Replace(" ", "^") + " " + Parts[3].Trim().Replace(" ", "^"));
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }

        //---------------------------------------------------------------------
        public void WriteBlock53(List<string> DataLines)
        {
            string[] Delimiter = new string[1] { " " };
            string[] Parts;

            // Nothing is written unless the gathering pass set Sec_5_3.
            if (GetDocument().Sec_5_3 == false) return;

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("5.3 Span Moments and Shears (Live Load)");
            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);

            // The table has nine columns and no load-case cell, since all rows come from a single
            // block.
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("9");
            GetDocument().myWriter.WriteLine("7 11 11 11 11 11 11 11 11");
            GetDocument().myWriter.WriteLine("Span ^Moment^^Left^Max ^Moment^^Left^Min Moment^Midspan^Max Moment^Midspan^Min Moment^Right^Max Moment^Right^Min ^^Shear^^^Left ^Shear^^Right");
            if (GetDocument().Unit == "US")
                GetDocument().myWriter.WriteLine("^ k-ft k-ft k-ft k-ft k-ft k-ft k k");
            else if (GetDocument().Unit == "SI")
                GetDocument().myWriter.WriteLine("^ kN-m kN-m kN-m kN-m kN-m kN-m kN kN");
            else
                GetDocument().myWriter.WriteLine("^ T-m T-m T-m T-m T-m T-m T T");

            // The first 9 tokens of each row are copied in order; a shorter row throws
            // IndexOutOfRangeException.
            foreach (string Temp in DataLines)
            {
                Parts = Temp.Split(Delimiter, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(Parts[0].Trim() + " "
                                        + Parts[1].Trim().Replace(" ", "^") + " " + Parts[2].Trim().Replace(" ", "^") + " "
                                        + Parts[3].Trim().Replace(" ", "^") + " " + Parts[4].Trim().Replace(" ", "^") + " "
                                        + Parts[5].Trim().Replace(" ", "^") + " " + Parts[6].Trim().Replace(" ", "^") + " "
                                        + Parts[7].Trim().Replace(" ", "^") + " " + Parts[8].Trim().Replace(" ", "^"));
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }

        //---------------------------------------------------------------------
        public void WriteBlock54(List<string> DataLines)
        {
            string[] Delimiter = new string[1] { " " };
            string[] Parts;

            // Nothing is written unless the gathering pass set Sec_5_4.
            if (GetDocument().Sec_5_4 == false) return;

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("5.4 Reactions and Column Moments (Live Load)");
            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);

            // The table has seven columns: joint, reaction max and min, then max and min moments
            // of the lower and upper column.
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

            // The first 7 tokens of each row are copied in order; a shorter row throws
            // IndexOutOfRangeException.
            foreach (string Temp in DataLines)
            {
                Parts = Temp.Split(Delimiter, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(Parts[0].Trim() + " "
                                        + Parts[1].Trim().Replace(" ", "^") + " " + Parts[2].Trim().Replace(" ", "^") + " "
                                        + Parts[3].Trim().Replace(" ", "^") + " " + Parts[4].Trim().Replace(" ", "^") + " "
                                        + Parts[5].Trim().Replace(" ", "^") + " " + Parts[6].Trim().Replace(" ", "^"));
            }
            // Closes the table opened by ~DATA_TAB above.
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }

    }
}
