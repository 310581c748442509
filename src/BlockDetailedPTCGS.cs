/*
 * Reads the tendon-height section of ptcgs.dat, from the folder given by the document's first
 * argument, and writes it into the report as section 21. ProcessBlock runs in two passes keyed on
 * the shared document's PrintStatus. With printing off it only marks Sec_21. With printing on it
 * writes the heading, gathers each segment's rows through ReadBlockData, and hands them to
 * WriteBlock11. Segments are read in the order left cantilever, spans 1 to nSpan, then right
 * cantilever, and WriteBlock11's indexing relies on that order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.IO;
using System.Drawing.Printing;

namespace PTReportGenerator
{
    class BlockDetailedPTCGS
    {
        public CDoc myDoc;
        /// <summary>
        /// A new reader is opened on every ReadBlockData call, so each segment search rescans the
        /// file from its start; it is closed before that call returns.
        /// </summary>
        private StreamReader myReader;
        private List<string> DataLines = new List<string>();   // Lines that contain actual information
        private List<string> TextLines = new List<string>();   // Short lines of text that are connected to text-blocks

        public BlockDetailedPTCGS(CDoc doc)
        {
            myDoc = doc;
        }

        private CDoc GetDocument()
        {
            return myDoc;
        }
        public void ProcessBlock()
        {
            string path = "";
            // ArgumentList[0] is taken as a folder and the file name is appended after a
            // backslash, so the argument is trimmed first.
            path = GetDocument().ArgumentList[0].Trim() + "\\ptcgs.dat";

            // A missing file returns before Sec_21 is set, so the section is left out of both
            // passes.
            if (!File.Exists(path))
            {
                return;
            }


            // First pass: this only records that the file exists and reads no data.
            if (!GetDocument().PrintStatus)
            {
                GetDocument().Sec_21 = true;
            }

            if (GetDocument().PrintStatus)
            {
                // Writing goes ahead only while Sec_21 is still set, so clearing it between the
                // passes drops the whole section.
                if (!GetDocument().Sec_21) { return; }

                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 1, 0, 1, 0);
                GeneralDataBlock.WriteBlankLine(1);
                TextLines.Clear();
                TextLines.Add(" 21 - TENDON HEIGHTS");
                GeneralDataBlock.WriteTextBlock(TextLines);
                GeneralDataBlock.WriteBlankLine(1);

                // Read the data:
                if (GetDocument().LeftCL == 1) DataLines = ReadBlockData("LEFT CANTILEVER", 3, "NOTE", path);
                // A span's heading, with spaces removed, starts with SPAN=n; for i = 2 the line
                // "SPAN = 2" matches. Its rows are appended after those already in DataLines.
                for (int i = 1; i <= GetDocument().nSpan; i++)
                    DataLines.AddRange(ReadBlockData("SPAN =" + i.ToString().Trim(), 3, "NOTE", path));
                if (GetDocument().RightCL == 1) DataLines.AddRange(ReadBlockData("RIGHT CANTILEVER", 3, "NOTE", path));


                if (DataLines != null && DataLines.Count > 0)
                {
                    if (GetDocument().PrintStatus) { WriteBlock11(DataLines); }
                }


            }
        }

        /// <summary>
        /// Scans FileName for the first non-blank line that, trimmed and with all spaces removed,
        /// starts with name stripped of spaces and upper-cased. That heading line is skipped, and
        /// the non-blank lines after it are collected untrimmed until the next line starting with
        /// SPAN or RIGHTCANTILEVER, or the end of the file. The first nCommentLines collected lines
        /// are then dropped, and everything from the first line containing EndOfBlockString onward
        /// is cut. A file without the heading yields an empty list.
        /// </summary>
        public List<string> ReadBlockData(string name, int nCommentLines, string EndOfBlockString, string FileName)
        {
            List<string> DataLinesTemp = new List<string>();
            string Data;
            bool TagFound = false;

            myReader = new StreamReader(FileName);
            while (myReader.EndOfStream == false)
            {
                Data = myReader.ReadLine();

                if (Data.Trim() != "")
                {
                    // This test comes before the heading test, so once a block is open the next
                    // segment's heading ends it. Before that, such lines fall through to the
                    // heading test.
                    if (Data.Trim().Replace(" ", "").StartsWith("SPAN") || Data.Trim().Replace(" ", "").StartsWith("RIGHTCANTILEVER"))
                    {
                        if (TagFound) break;
                    }
                    if (Data.Trim().Replace(" ", "").StartsWith(name.Replace(" ", "").ToUpper()) && TagFound == false)
                    {
                        TagFound = true;
                        continue;
                    }
                    else if (TagFound)
                    {
                        DataLinesTemp.Add(Data);
                    }
                }
            }
            myReader.Close();

            // With 3 comment lines and 25 collected lines, 22 remain; with only 2 collected, the
            // list is emptied.
            if (DataLinesTemp.Count >= nCommentLines) DataLinesTemp.RemoveRange(0, nCommentLines);
            else DataLinesTemp.Clear();

            string temp = "";
            for (int i = 0; i < DataLinesTemp.Count; i++)
            {
                temp = DataLinesTemp[i];
                if (temp.Trim().Contains(EndOfBlockString))
                {
                    DataLinesTemp.RemoveRange(i, DataLinesTemp.Count - i);
                    break;
                }
            }

            return DataLinesTemp;
        }

        #region Write 21 TENDON HEIGHTS

        /// <summary>
        /// Lays the segments out two per nine-column table. The left half takes XL, X and three CGS
        /// values from one segment's row, and the right half takes X and three CGS values from the
        /// next segment's row. The indexing treats each segment as exactly 21 consecutive rows, so
        /// row j of segment s is at s*21 + j.
        /// </summary>
        public void WriteBlock11(List<string> DataLines)
        {
            //  ~DATA_TAB
            //  
            //  000
            //  9
            //  7 8 9 9 9 8 9 9 9
            //  XL X CGS A CGS B CGS C X CGS A CGS B CGS C
            //  ft in in in ft in in in
            //  CL 0 4.544 4.544 4.544 SPAN 1 12 5.089 5.089 5.089
            //  SPAN 1 24 4.239 4.239 4.239 SPAN 1 36 6.025 6.025 6.025
            //  SPAN 1 48 7.437 7.437 7.437 SPAN 1 60 8.625 8.625 8.625
            //  SPAN 1 72 9.590 9.590 9.590 SPAN 1 84 10.331 10.331 10.331
            //  SPAN 1 96 10.848 10.848 10.848 SPAN 1 108 11.142 11.142 11.142
            //  SPAN 1 120 11.212 11.212 11.212 SPAN 1 132 11.059 11.059 11.059
            //  SPAN 1 144 10.682 10.682 10.682 SPAN 1 156 10.014 10.014 10.014
            //  ~END_DATA_TAB

            string[] LoadData, SplitLoad = { " " }, LoadDataLeft, LoadDataRight;
            int nSize;
            string sLeft, sRight;

            if (DataLines.Count == 0) { return; }

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);

            // nSize counts the segments. For example, LeftCL 1, nSpan 3 and RightCL 0 give 4,
            // which makes two tables labelled CL / SPAN 1 and SPAN 2 / SPAN 3.
            nSize = GetDocument().LeftCL + GetDocument().RightCL + GetDocument().nSpan;
            for (int i = 0; i < nSize / 2; i++)
            {
                // Table preamble: a blank line, 000, the column count, one width per column, then
                // the header. The count of 9 equals the number of widths and of header tokens.
                GetDocument().myWriter.WriteLine("~DATA_TAB");

                GetDocument().myWriter.WriteLine(" ");
                GetDocument().myWriter.WriteLine("000");
                GetDocument().myWriter.WriteLine("9");
                GetDocument().myWriter.WriteLine("7 8 9 9 9 8 9 9 9");
                GetDocument().myWriter.WriteLine("XL X CGS^A CGS^B CGS^C X CGS^A CGS^B CGS^C");
                if (GetDocument().Unit == "US")
                    GetDocument().myWriter.WriteLine("^ ft in in in ft in in in");
                else if (GetDocument().Unit == "SI")
                    GetDocument().myWriter.WriteLine("^ m mm mm mm m mm mm mm");
                else
                    GetDocument().myWriter.WriteLine("^ m cm cm cm m cm cm cm");

                // Span numbers subtract LeftCL because a left cantilever takes segment 0.
                if (i == 0 && GetDocument().LeftCL == 1) sLeft = "CL";
                else sLeft = "SPAN^" + (i * 2 + 1 - GetDocument().LeftCL).ToString();

                // CR is used here only when this pair ends exactly on the last segment, which
                // happens only when nSize is even.
                if (i * 2 + 2 == nSize && GetDocument().RightCL == 1) sRight = "CR";
                else sRight = "SPAN^" + (i * 2 + 2 - GetDocument().LeftCL).ToString();

                // Label row: each segment name sits in the X column of its half, and ^ fills the
                // other seven cells.
                GetDocument().myWriter.WriteLine("^ " + sLeft + " ^ ^ ^ " + sRight + " ^ ^ ^");

                for (int j = 0; j < 21; j++)
                {
                    LoadDataLeft = DataLines[(i * 2) * 21 + j].Split(SplitLoad, StringSplitOptions.RemoveEmptyEntries);
                    LoadDataRight = DataLines[(i * 2 + 1) * 21 + j].Split(SplitLoad, StringSplitOptions.RemoveEmptyEntries);
                    // Rows are split on runs of spaces. The right half skips token 0 of its row,
                    // so each written row has nine cells and each source row needs at least five
                    // tokens.
                    GetDocument().myWriter.WriteLine(LoadDataLeft[0].Trim().Replace(" ", "^") + " " + LoadDataLeft[1].Trim().Replace(" ", "^") + " "
                                                        + LoadDataLeft[2].Trim().Replace(" ", "^") + " " + LoadDataLeft[3].Trim().Replace(" ", "^")
                                                        + " " + LoadDataLeft[4].Trim().Replace(" ", "^") + " " + LoadDataRight[1].Trim().Replace(" ", "^")
                                                        + " " + LoadDataRight[2].Trim().Replace(" ", "^") + " " + LoadDataRight[3].Trim().Replace(" ", "^")
                                                        + " " + LoadDataRight[4].Trim().Replace(" ", "^") + "");
                }
                GetDocument().myWriter.WriteLine("~END_DATA_TAB");
            }

            // Write SPAN last !!!
            if (Math.IEEERemainder(nSize, 2) != 0)
            {
                // Reached only when the segment count is odd, and the last segment then gets a
                // five-column table of its own. For example, nSize 3 reads rows 42 to 62 and
                // labels them CR when a right cantilever exists, otherwise SPAN nSpan.
                GetDocument().myWriter.WriteLine("~DATA_TAB");

                GetDocument().myWriter.WriteLine(" ");
                GetDocument().myWriter.WriteLine("000");
                GetDocument().myWriter.WriteLine("5");
                GetDocument().myWriter.WriteLine("7 8 9 9 9");
                GetDocument().myWriter.WriteLine("XL X CGS^A CGS^B CGS^C");
                if (GetDocument().Unit == "US")
                    GetDocument().myWriter.WriteLine("^ ft in in in");
                else if (GetDocument().Unit == "SI")
                    GetDocument().myWriter.WriteLine("^ m mm mm mm");
                else
                    GetDocument().myWriter.WriteLine("^ m cm cm cm");

                if (GetDocument().RightCL == 1) sLeft = "CR";
                else sLeft = "SPAN^" + GetDocument().nSpan;

                GetDocument().myWriter.WriteLine("^ " + sLeft + " ^ ^ ^ ");
                for (int k = 0; k < 21; k++)
                {
                    LoadData = DataLines[(nSize - 1) * 21 + k].Split(SplitLoad, StringSplitOptions.RemoveEmptyEntries);
                    GetDocument().myWriter.WriteLine(LoadData[0].Trim().Replace(" ", "^") + " " + LoadData[1].Trim().Replace(" ", "^") + " "
                                                        + LoadData[2].Trim().Replace(" ", "^") + " " + LoadData[3].Trim().Replace(" ", "^")
                                                        + " " + LoadData[4].Trim().Replace(" ", "^") + "");
                }
                GetDocument().myWriter.WriteLine("~END_DATA_TAB");
            }
        }
        #endregion

    }
}
