/*
 * Builds report section 25, factored moments and reactions, from blk10.dat in the folder given by
 * the first program argument, and from fm_rds_det.dat when moments are redistributed. ProcessBlock
 * runs with the document's PrintStatus off or on. With it off, it only sets Sec_25 when blk10.dat
 * exists. With it on, it writes nothing unless Sec_25 is already set; otherwise it writes the
 * heading and, for each of up to four load combinations, finds sections by their numbered headings
 * with ReadBlockData and passes the rows to WriteLoadCombination and the WriteBlock methods. These
 * emit ~DATA_TAB tables through the document's myWriter and GeneralDataBlock, sharing the
 * TextLines buffer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PTReportGenerator;
using System.IO;

namespace PTReportGenerator
{
    class BlockDetailedFactoredMoment
    {
        #region Fields
        /// <summary>
        /// Shared document that supplies the settings, the argument folder, the Sec_25 flag and the
        /// myWriter output stream.
        /// </summary>
        public CDoc myDoc;
        /// <summary>
        /// Replaced by a new reader on each ReadBlockData call and closed at the end of that call,
        /// so no file stays open between calls.
        /// </summary>
        private StreamReader myReader;
        /// <summary>
        /// Holds the rows of whichever section was read last; each step of the ProcessBlock loop
        /// overwrites it.
        /// </summary>
        private List<string> DataLines = new List<string>();

        /// <summary>
        /// Line buffer handed to GeneralDataBlock.WriteTextBlock; the writer methods clear it
        /// before adding their own lines.
        /// </summary>
        private List<string> TextLines = new List<string>();         

        #endregion

        #region Constructor
        public BlockDetailedFactoredMoment(CDoc doc)
        {
            myDoc = doc;
        }
        #endregion

        private CDoc GetDocument()
        {
            return myDoc;
        }


        public void ProcessBlock()
        {
            string filename = "";

            // In the print pass the whole section, heading included, is skipped unless Sec_25 was
            // set by a call made with PrintStatus off.
            if (GetDocument().PrintStatus)
            {
                if (!GetDocument().Sec_25)
                {
                    return;
                }

                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 1, 0, 1, 0);
                GeneralDataBlock.WriteBlankLine(1);
                TextLines.Add("25 - FACTORED MOMENTS AND REACTIONS");
                GeneralDataBlock.WriteTextBlock(TextLines);
                GeneralDataBlock.WriteBlankLine(1);
            }

            // Load combinations 1 to 4 are tried, each with its own numbered sections; for example
            // i = 2 reads '10.1.2 -', '10.2.2 -' and '10.5.2 -'.
            for (int i = 1; i <= 4; i++)
            {
                // The path is rebuilt on every pass because the redistributed step below switches
                // filename to fm_rds_det.dat; without this the next combination would be read from
                // the wrong file.
                filename = GetDocument().ArgumentList[0].Trim() + "\\blk10.dat";
                if (File.Exists(filename) == false)
                {
                    // Without blk10.dat no combination can be read, so the loop stops and Sec_25
                    // stays unset in the non-print pass.
                    break;
                }

                if (GetDocument().PrintStatus == false)
                {
                    GetDocument().Sec_25 = true;
                }

                // With no lines to skip, DataLines[0] is the first non-blank line after the one
                // containing 'Load Combination i' (matched ignoring case), and it becomes the
                // combination label.
                DataLines = this.ReadBlockData("Load Combination " + i.ToString().Trim(), 0, "Note",filename);

                if (DataLines == null || DataLines.Count == 0)
                {
                    // A combination whose label line is absent, or has nothing after it, is
                    // skipped, so no empty table is written for it.
                    continue;
                }
                if (GetDocument().PrintStatus)
                {
                    WriteLoadCombination(DataLines[0]);
                }

                // Three lines after the '10.1.i -' heading are dropped as column headings, and the
                // rows end at the first line starting with 'Note'.
                DataLines = this.ReadBlockData("10.1." + i.ToString().Trim() + " -",3, "Note",filename);
                if (GetDocument().PrintStatus)
                {
                    this.WriteBlock1(DataLines);
                }


                // The reactions section is cut at the first line starting with 'Load', unless a
                // 10.1 or 10.2 heading stops the read first.
                DataLines = this.ReadBlockData("10.2." + i.ToString().Trim() + " -",3, "Load",filename);
                if (GetDocument().PrintStatus)
                {
                    this.WriteBlock2(DataLines);
                }

                // Only Redistributed == 1 adds the redistributed table; any other value moves on
                // to the next combination.
                if (GetDocument().Redistributed != 1)
                {
                    continue;
                }
                filename = GetDocument().ArgumentList[0].Trim() + "\\fm_rds_det.dat";
                if (File.Exists(filename) == false)
                {
                    continue;
                }

                // 10.5 headings are not among those that make ReadBlockData stop early, so this
                // section ends at the first line starting with 'Load', at a 10.1 or 10.2 heading,
                // or at the end of the file.
                DataLines = this.ReadBlockData("10.5." + i.ToString().Trim() + " -",3, "Load",filename);
                if (GetDocument().PrintStatus)
                {
                    this.WriteBlock3(DataLines);
                }

            }
            if (GetDocument().PrintStatus)
            {
                TextLines.Clear();
                // FOS == 2 selects the centerline note; every other value reports moments at the
                // face of support.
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
        }

        /// <summary>
        /// Reads FileName from the start, skips blank lines, starts collecting after the first line
        /// that contains name (ignoring case), and stops at the next line that begins with a
        /// 10.1.1–10.2.4 heading. It then drops the first nCommentLines lines, or keeps them all if
        /// there are fewer, and cuts the list at the first line whose trimmed text starts with
        /// EndOfBlockString. Example: 3 header lines, 2 rows and a 'Note' line give 6 lines;
        /// removing the headers leaves 3, and the cut leaves 2. The list is empty if name is never
        /// found.
        /// </summary>
        public List<string> ReadBlockData(string name, int nCommentLines, string EndOfBlockString, string FileName)
        {
            List<string> list = new List<string>();
            string text = "";
            Boolean SearchIsOn = false;

            myReader = new StreamReader(FileName);

            while (!myReader.EndOfStream)
            {
                text = myReader.ReadLine();
                if (text.Trim() == "")
                {
                    continue;
                }
                // Only combinations 1–4 of sections 10.1 and 10.2 count as boundaries. A boundary
                // met before the match is ignored because the search is not yet on.
                if (text.Trim().StartsWith("10.1.1 -") || text.Trim().StartsWith("10.2.1 -")
                    || text.Trim().StartsWith("10.1.2 -") || text.Trim().StartsWith("10.2.2 -")
                    || text.Trim().StartsWith("10.1.3 -") || text.Trim().StartsWith("10.2.3 -")
                    || text.Trim().StartsWith("10.1.4 -") || text.Trim().StartsWith("10.2.4 -"))
                {
                    if (SearchIsOn == true)
                    {
                        break;
                    }
                }
                        // Only the first matching line turns the search on, and that line is not
                        // collected; later lines that contain name are collected as data.
                        if (text.ToUpper().Contains(name.ToUpper()) && SearchIsOn == false)
                        {
                            SearchIsOn = true;
                        }
                        else if (SearchIsOn)
                        {
                            list.Add(text);
                        }
                
            }
            myReader.Close();

            if (list.Count >= nCommentLines)
            {
                list.RemoveRange(0, nCommentLines);
            }

            string str = "";
            for (int i = 0; i < list.Count; i++)
            {
                str = list[i];
                // The end marker line and everything after it are discarded.
                if (str.Trim().StartsWith(EndOfBlockString))
                {
                    list.RemoveRange(i, list.Count - i);
                    break;
                }
            }

            return list;
        }

        /// <summary>
        /// Writes the combination label in the plain 9-point style, followed by a blank line; the
        /// label is trimmed but otherwise printed as read.
        /// </summary>
        public void WriteLoadCombination(string LoadCombo)
        {
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("Load Combination: " + LoadCombo.Trim());
            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteBlankLine(1);

        }
        
        /// <summary>
        /// Writes the non-redistributed moments table. The ~DATA_TAB block holds a blank line,
        /// '000', the column count 7 and the column widths, then a header row, a unit row and one
        /// row per data line, and ends with ~END_DATA_TAB. Nothing is written if Sec_25 is unset or
        /// DataLines is empty.
        /// </summary>
        public void WriteBlock1(List<string> DataLines)
        {
            string[] strArray = new string[]{" "};

            if (!GetDocument().Sec_25)
            {
                return;
            }
            if (DataLines.Count == 0)
            {
                return;
            }

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("Factored Design Moments (Not Redistributed)");
            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("7");
            // One width per column: 7 for the span number and 11 for each of the six moment
            // columns.
            GetDocument().myWriter.WriteLine("7 11 11 11 11 11 11");
            GetDocument().myWriter.WriteLine("Span Left^^^^^^^^Max Left^^^^^^^^^Min ^^^Middle^^^^Max ^^^Middle^^^^Min Right^^^^^^Max Right^^^^^^^Min");
            // 'US' prints kip-feet and 'SI' prints kN-m; any other value, including null, falls
            // through to T-m.
            if (GetDocument().Unit == "US")
            {
                // Seven space-separated tokens, one per column, with ^ in the span column, which
                // has no unit.
                GetDocument().myWriter.WriteLine("^ k-ft k-ft k-ft k-ft k-ft k-ft");
            }
            else if (GetDocument().Unit == "SI")
            {
                GetDocument().myWriter.WriteLine("^ kN-m kN-m kN-m kN-m kN-m kN-m");
            }
            else
            {
                GetDocument().myWriter.WriteLine("^ T-m T-m T-m T-m T-m T-m");
            }

            foreach (string line in DataLines)
            {

                // Each row is split on spaces with empty tokens removed, so any run of spaces
                // separates columns. A row needs at least seven tokens or the indexing throws
                // IndexOutOfRangeException; tokens past the seventh are dropped.
                string[] array = line.Split(strArray, StringSplitOptions.RemoveEmptyEntries);

                GetDocument().myWriter.WriteLine(array[0].Trim() + " " +
                    array[1].Trim().Replace(" ", "^") + " " +
                    array[2].Trim().Replace(" ", "^") + " " +
                    array[3].Trim().Replace(" ", "^") + " " +
                    array[4].Trim().Replace(" ", "^") + " " +
                    array[5].Trim().Replace(" ", "^") + " " +
                    array[6].Trim().Replace(" ", "^"));

            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }
        
        /// <summary>
        /// Same layout as WriteBlock1 for the reactions and column moments section: seven columns
        /// with the joint number first, force units for the two reaction columns and moment units
        /// for the four column-moment columns.
        /// </summary>
        public void WriteBlock2(List<string> DataLines)
        {
            string[] strArray = new string[]{" "};

            if (!GetDocument().Sec_25)
            {
                return;
            }
            if (DataLines.Count == 0)
            {
                return;
            }

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("Reactions and Column Moments");
            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("7");
            GetDocument().myWriter.WriteLine("7 11 11 11 11 11 11");
            GetDocument().myWriter.WriteLine("Joint Reaction^Max Reaction^Min Moment^Lower^Column^Max Moment^Lower^Column^Min Moment^Upper^Column^Max Moment^Upper^Column^Min");
            if (GetDocument().Unit == "US")
            {
                GetDocument().myWriter.WriteLine("^ k k k-ft k-ft k-ft k-ft");
            }
            else if (GetDocument().Unit == "SI")
            {
                GetDocument().myWriter.WriteLine("^ kN kN kN-m kN-m kN-m kN-m");
            }
            else
            {
                GetDocument().myWriter.WriteLine("^ T T T-m T-m T-m T-m");
            }

            foreach (string line in DataLines)
            {

                string[] array = line.Split(strArray, StringSplitOptions.RemoveEmptyEntries);

                GetDocument().myWriter.WriteLine(array[0].Trim() + " " +
                    array[1].Trim().Replace(" ", "^") + " " +
                    array[2].Trim().Replace(" ", "^") + " " +
                    array[3].Trim().Replace(" ", "^") + " " +
                    array[4].Trim().Replace(" ", "^") + " " +
                    array[5].Trim().Replace(" ", "^") + " " +
                    array[6].Trim().Replace(" ", "^"));

            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }

        /// <summary>
        /// Redistributed moments table, laid out like WriteBlock1 with two extra columns for the
        /// left and right redistribution coefficients; every data row must have at least nine
        /// tokens.
        /// </summary>
        public void WriteBlock3(List<string> DataLines)
        {
            string[] strArray = new string[]{" "};

            if (!GetDocument().Sec_25)
            {
                return;
            }
            if (DataLines.Count == 0)
            {
                return;
            }

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("Factored Design Moments (Redistributed)");
            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("9");
            // Nine widths: the seven from the unredistributed table plus two of width 10 for the
            // coefficient columns.
            GetDocument().myWriter.WriteLine("7 11 11 11 11 11 11 10 10");
            GetDocument().myWriter.WriteLine("Span Left^^^^^^^^Max Left^^^^^^^^^Min ^^^Middle^^^^Max ^^^Middle^^^^Min Right^^^^^^Max Right^^^^^^^Min Redist.^Coef.^Left Redist.^Coef^Right");
            if (GetDocument().Unit == "US")
            {
                // The two trailing ^ tokens leave the coefficient columns without a unit.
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

            foreach (string line in DataLines)
            {

                string[] array = line.Split(strArray, StringSplitOptions.RemoveEmptyEntries);

                GetDocument().myWriter.WriteLine(array[0].Trim() + " " +
                    array[1].Trim().Replace(" ", "^") + " " +
                    array[2].Trim().Replace(" ", "^") + " " +
                    array[3].Trim().Replace(" ", "^") + " " +
                    array[4].Trim().Replace(" ", "^") + " " +
                    array[5].Trim().Replace(" ", "^") + " " +
                    array[6].Trim().Replace(" ", "^") + " " +
                    array[7].Trim().Replace(" ", "^") + " " +
                    array[8].Trim().Replace(" ", "^"));

            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }
    }
}
