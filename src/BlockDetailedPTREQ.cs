/*
 * Builds the "28 - REQUIRED POST-TENSIONING" report section from ptreq.dat, found in the folder
 * given by the document's first argument. ProcessBlock runs in two passes keyed on PrintStatus.
 * The non-print pass only sets Sec_28. The print pass writes the heading and note, gathers each
 * member's rows through ReadBlockData, and hands them to WriteBlock11. Members are read in order:
 * left cantilever, each span, right cantilever. WriteBlock11 lays those rows out in ~DATA_TAB
 * tables with up to four members side by side, assuming 21 rows per member in that order.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;

namespace PTReportGenerator
{
    class BlockDetailedPTREQ
    {
        /// <summary>
        /// Shared report state: argument list, PrintStatus, section flags, span layout, units, font
        /// and the writer the tables go to.
        /// </summary>
        public CDoc myDoc;
        /// <summary>
        /// Opened anew for every ReadBlockData call and closed when that scan ends, so the file is
        /// reread from the start for each member.
        /// </summary>
        private StreamReader myReader;
        /// <summary>
        /// Accumulates the rows of all members during the print pass. It is replaced by the left
        /// cantilever block when LeftCL is 1, and otherwise appended to as it stands.
        /// </summary>
        private List<string> DataLines = new List<string>();
        /// <summary>
        /// Scratch list for heading and note lines, cleared before each use.
        /// </summary>
        private List<string> TextLines = new List<string>();
        public BlockDetailedPTREQ(CDoc doc)
        {
            myDoc = doc;
        }

        CDoc GetDocument()
        {
            return myDoc;
        }

        /// <summary>
        /// Must run once with PrintStatus false before running with PrintStatus true, because the
        /// print pass writes nothing unless the earlier pass set Sec_28.
        /// </summary>
        public void ProcessBlock()
        {
            // Table 3.11 - Post-tensioning Detail
            //this file existance has to be tested, otherwise,
            //all the output in ptreport.txt will become the content
            //of this section.. 
            string FileName = "";
            // The first argument is a folder path, and the data file is looked up inside it using
            // a backslash separator.
            FileName = GetDocument().ArgumentList[0].Trim() + "\\ptreq.dat";
            // Without this check, StreamReader in ReadBlockData would throw on the missing file.
            // Returning here also leaves Sec_28 unset, so the print pass skips the section.
            if(!File.Exists(FileName))
            {
                return;
            }

            if (GetDocument().PrintStatus == false)
            {
                GetDocument().Sec_28 = true;
            }

            if (GetDocument().PrintStatus == true)
            {//print for once
                // In this code Sec_28 is set only by the non-print pass, so this return keeps the
                // heading out when that pass found no file.
                if (GetDocument().Sec_28 == false)
                    return;

                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName,
                                                     10, 1, 0, 1, 0);
                GeneralDataBlock.WriteBlankLine(1);
                TextLines.Clear();
                TextLines.Add(" 28 - REQUIRED POST-TENSIONING");
                GeneralDataBlock.WriteTextBlock(TextLines);
                GeneralDataBlock.WriteBlankLine(1);

                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName,
                                                     10, 0, 0, 0, 0);
                TextLines.Clear();
                TextLines.Add(" Note: Required post-tensioning force based on stress conditions");
                GeneralDataBlock.WriteTextBlock(TextLines);
                GeneralDataBlock.WriteBlankLine(1);


                // Order matters: WriteBlock11 finds member m's rows at m*21, so the left
                // cantilever comes first, then spans 1..nSpan, then the right cantilever. Names
                // are compared with spaces removed, so "SPAN =3" matches a line "SPAN = 3".
                if (GetDocument().LeftCL == 1)
                    DataLines = ReadBlockData("LEFT CANTILEVER", 2, "NOTE", FileName);
                for (int i = 1; i <= GetDocument().nSpan; i++)
                    DataLines.AddRange(ReadBlockData("SPAN =" + i.ToString().Trim(), 2, "NOTE", FileName));
                if (GetDocument().RightCL == 1)
                    DataLines.AddRange(ReadBlockData("RIGHT CANTILEVER", 2, "NOTE", FileName));

                if (GetDocument().PrintStatus == true)
                {
                    WriteBlock11(DataLines, "CR");
                }
            }
        }

        /// <summary>
        /// Scans from the top for the first line whose space-free text starts with the space-free,
        /// upper-cased name. It collects every later non-blank line until the next SPAN or RIGHT
        /// CANTILEVER heading or end of file. It then drops nCommentLines header rows and cuts at
        /// the first row containing EndOfBlockString.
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
                // Blank lines are skipped entirely, so they neither end a block nor count toward
                // the header rows removed later.
                if (myLine.Trim() == "")
                    continue;

                // This stop test runs before the start test but only ends the scan once collecting
                // has begun, so a block's own heading cannot end it. A left cantilever block ends
                // at the SPAN heading after it.
                if (myLine.Trim().Replace(" ", "").StartsWith("SPAN") ||
                    myLine.Trim().Replace(" ", "").StartsWith("RIGHTCANTILEVER"))
                {
                    if (bStart == true)
                    {
                        break;
                    }
                }

                // The heading line itself is not kept; collection starts with the next line. Once
                // started, later lines matching the name are treated as data unless they are stop
                // headings.
                if (myLine.Trim().Replace(" ", "").StartsWith(name.Replace(" ", "").ToUpper()) && bStart == false)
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

            // Example: a heading followed by 2 header rows, 21 data rows and a NOTE line leaves 24
            // collected lines. That becomes 21 after this step and the cut below. A block shorter
            // than the header count yields an empty list.
            if (DataLines.Count >= nCommentLines)
            {
                DataLines.RemoveRange(0, nCommentLines); // clear the table header
            }
            else
            {
                DataLines.Clear();
            }
            
            string myData = "";
            for (int i = 0; i < DataLines.Count; i++)
            {
                myData = DataLines[i];
                // The match is case-sensitive and may occur anywhere in the row. Everything from
                // that row to the end is dropped.
                if (myData.Trim().Contains(EndOfBlockString))
                {
                    DataLines.RemoveRange(i, DataLines.Count - i);
                    break;
                }
            }

            return DataLines;
        }

        /// <summary>
        /// Writes full four-member tables first, then one narrower table for the 1 to 3 members
        /// left over. Each member must supply exactly 21 rows of at least 3 space-separated tokens.
        /// Too few rows make the indexing throw, and a different count shifts rows into the wrong
        /// columns.
        /// </summary>
        public void WriteBlock11(List<string> DataLines, string SpanName)
        {
            if (DataLines.Count == 0)
            {
                return;
            }

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName,
                                                 9, 0, 0, 0, 0);

            string[] separator = new string[] { " " };
            string[] t1, t2, t3, t4;
            // Counts members rather than spans: each cantilever present adds one, so LeftCL 1,
            // nSpan 3, RightCL 1 gives 5.
            int nSpan = GetDocument().LeftCL + GetDocument().RightCL + GetDocument().nSpan;
            string S1, S2, S3, S4;

            // Integer division gives the number of full tables. With 5 members, one table is
            // written here and the fifth member goes to the REM branch.
            for (int i = 0; i < nSpan / 4; i++)
            {
                // Table layout: marker, blank line, the literal 000, column count, column widths,
                // column titles, unit row, a row of member labels, then data rows. Cells are split
                // on spaces, so a label such as SPAN^1 uses a caret where a space would be.
                GetDocument().myWriter.WriteLine("~DATA_TAB");
                GetDocument().myWriter.WriteLine(" ");
                GetDocument().myWriter.WriteLine("000");
                GetDocument().myWriter.WriteLine("9");
                GetDocument().myWriter.WriteLine("7 8 12 8 12 8 12 8 12");
                GetDocument().myWriter.WriteLine("XL X PT X PT X PT X PT");
                // Any unit setting other than US or SI falls through to the m and T headings.
                if (GetDocument().Unit == "US")
                    GetDocument().myWriter.WriteLine("^ ft k ft k ft k ft k");
                else if (GetDocument().Unit == "SI")
                    GetDocument().myWriter.WriteLine("^ m kN m kN m kN m kN");
                else
                    GetDocument().myWriter.WriteLine("^ m T m T m T m T");

                // Labels count spans, so the left cantilever offset is subtracted. With LeftCL 1,
                // the first table's first column would read SPAN^0 and is renamed CL below.
                S1 = "SPAN^" + (i * 4 + 1 - GetDocument().LeftCL).ToString();
                S2 = "SPAN^" + (i * 4 + 2 - GetDocument().LeftCL).ToString();
                S3 = "SPAN^" + (i * 4 + 3 - GetDocument().LeftCL).ToString();
                S4 = "SPAN^" + (i * 4 + 4 - GetDocument().LeftCL).ToString();

                if ((i == 0) && (GetDocument().LeftCL == 1))
                    S1 = "CL";
                // Only a table ending exactly on the last member can hold the right cantilever.
                // For example, LeftCL 1, nSpan 2, RightCL 1 gives CL, SPAN^1, SPAN^2, CR.
                if (((i + 1) * 4 == nSpan) && (GetDocument().RightCL == 1))
                    S4 = "CR";

                GetDocument().myWriter.WriteLine("^ " + S1 + " ^ " + S2 + " ^ " + S3 + " ^ " + S4 + " ^ ");

                for (int j = 0; j < 21; j++)
                {
                    // Row j of member m sits at m*21 + j. The first column takes token 0 of the
                    // first member only. Each member then adds tokens 1 and 2, giving 1 + 4*2 = 9
                    // cells to match the nine widths.
                    t1 = DataLines[(i * 4) * 21 + j].Split(separator, StringSplitOptions.RemoveEmptyEntries);
                    t2 = DataLines[(i * 4 + 1) * 21 + j].Split(separator, StringSplitOptions.RemoveEmptyEntries);
                    t3 = DataLines[(i * 4 + 2) * 21 + j].Split(separator, StringSplitOptions.RemoveEmptyEntries);
                    t4 = DataLines[(i * 4 + 3) * 21 + j].Split(separator, StringSplitOptions.RemoveEmptyEntries);
                    GetDocument().myWriter.WriteLine(t1[0].Trim().Replace(" ", "^") + " " +
                                                     t1[1].Trim().Replace(" ", "^") + " " +
                                                     t1[2].Trim().Replace(" ", "^") + " " +
                                                     t2[1].Trim().Replace(" ", "^") + " " +
                                                     t2[2].Trim().Replace(" ", "^") + " " +
                                                     t3[1].Trim().Replace(" ", "^") + " " +
                                                     t3[2].Trim().Replace(" ", "^") + " " +
                                                     t4[1].Trim().Replace(" ", "^") + " " +
                                                     t4[2].Trim().Replace(" ", "^"));
                }
                GetDocument().myWriter.WriteLine("~END_DATA_TAB");
            }

            // IEEERemainder rounds the quotient to the nearest even integer, so it can go
            // negative. For 3 members it gives 3 - 4*1 = -1, and adding 4 restores 3. For 6 it
            // gives 6 - 4*2 = -2, corrected to 2.
            int REM = (int)Math.IEEERemainder(nSpan, 4);
            if (REM < 0)
                REM = REM + 4;

            if (REM == 1)
            {
                GetDocument().myWriter.WriteLine("~DATA_TAB");
                GetDocument().myWriter.WriteLine(" ");
                GetDocument().myWriter.WriteLine("000");
                GetDocument().myWriter.WriteLine("3");
                GetDocument().myWriter.WriteLine("7 8 12");
                GetDocument().myWriter.WriteLine("XL X PT");
                if (GetDocument().Unit == "US")
                    GetDocument().myWriter.WriteLine("^ ft k");
                else if (GetDocument().Unit == "SI")
                    GetDocument().myWriter.WriteLine("^ m kN");
                else
                    GetDocument().myWriter.WriteLine("^ m T");

                // A single leftover member is the last member, so it is the right cantilever when
                // present and otherwise the last span.
                if (GetDocument().RightCL == 1)
                    S1 = "CR";
                else
                    S1 = "SPAN^" + GetDocument().nSpan.ToString();
                GetDocument().myWriter.WriteLine("^ " + S1);

                for (int j = 0; j < 21; j++)
                {
                    t1 = DataLines[(nSpan - 1) * 21 + j].Split(separator, StringSplitOptions.RemoveEmptyEntries);
                    GetDocument().myWriter.WriteLine(t1[0].Trim().Replace(" ", "^") + " " +
                                                     t1[1].Trim().Replace(" ", "^") + " " +
                                                     t1[2].Trim().Replace(" ", "^"));
                }
                GetDocument().myWriter.WriteLine("~END_DATA_TAB");
            }

            if (REM == 2)
            {
                GetDocument().myWriter.WriteLine("~DATA_TAB");
                GetDocument().myWriter.WriteLine(" ");
                GetDocument().myWriter.WriteLine("000");
                GetDocument().myWriter.WriteLine("5");
                GetDocument().myWriter.WriteLine("7 8 12 8 12");
                GetDocument().myWriter.WriteLine("XL X PT X PT");
                if (GetDocument().Unit == "US")
                    GetDocument().myWriter.WriteLine("^ ft k ft k");
                else if (GetDocument().Unit == "SI")
                    GetDocument().myWriter.WriteLine("^ m kN m kN");
                else
                    GetDocument().myWriter.WriteLine("^ m T m T");

                // The last two members are the last span and CR when there is a right cantilever.
                // They are CL and SPAN^1 with only a left cantilever and one span, and otherwise
                // the last two spans.
                if (GetDocument().RightCL == 1)
                    S1 = "SPAN^" + GetDocument().nSpan.ToString();
                else if (GetDocument().LeftCL == 1 && GetDocument().nSpan == 1)
                    S1 = "CL";
                else
                    S1 = "SPAN^" + (GetDocument().nSpan - 1).ToString();
                if (GetDocument().RightCL == 1)
                    S2 = "CR";
                else
                    S2 = "SPAN^" + GetDocument().nSpan.ToString();
                GetDocument().myWriter.WriteLine("^ " + S1 + " ^ " + S2 + " ^");

                for (int j = 0; j < 21; j++)
                {
                    t1 = DataLines[(nSpan - 2) * 21 + j].Split(separator, StringSplitOptions.RemoveEmptyEntries);
                    t2 = DataLines[(nSpan - 1) * 21 + j].Split(separator, StringSplitOptions.RemoveEmptyEntries);
                    GetDocument().myWriter.WriteLine(t1[0].Trim().Replace(" ", "^") + " " +
                                                     t1[1].Trim().Replace(" ", "^") + " " +
                                                     t1[2].Trim().Replace(" ", "^") + " " +
                                                     t2[1].Trim().Replace(" ", "^") + " " +
                                                     t2[2].Trim().Replace(" ", "^"));
                }
                GetDocument().myWriter.WriteLine("~END_DATA_TAB");
            }

            if (REM == 3)
            {
                GetDocument().myWriter.WriteLine("~DATA_TAB");
                GetDocument().myWriter.WriteLine(" ");
                GetDocument().myWriter.WriteLine("000");
                GetDocument().myWriter.WriteLine("7");
                GetDocument().myWriter.WriteLine("7 8 12 8 12 8 12");
                GetDocument().myWriter.WriteLine("XL X PT X PT X PT");
                if (GetDocument().Unit == "US")
                    GetDocument().myWriter.WriteLine("^ ft k ft k ft k");
                else if (GetDocument().Unit == "SI")
                    GetDocument().myWriter.WriteLine("^ m kN m kN m kN");
                else
                    GetDocument().myWriter.WriteLine("^ m T m T m T");

                // With a right cantilever the last three members are the last two spans and CR, or
                // CL, SPAN^1, CR for one span. Without one and with nSpan 2 they are CL, SPAN^1,
                // SPAN^2, and otherwise the last three spans.
                if (GetDocument().RightCL == 1 && GetDocument().nSpan > 1)
                    S1 = "SPAN^" + (GetDocument().nSpan - 1).ToString();
                else if (GetDocument().RightCL == 1 && GetDocument().nSpan == 1)
                    S1 = "CL";
                else if (GetDocument().nSpan == 2 && GetDocument().nSpan == 2)
                    S1 = "CL";
                else
                    S1 = "SPAN^" + (GetDocument().nSpan - 2).ToString();

                if (GetDocument().RightCL == 1)
                    S2 = "SPAN^" + GetDocument().nSpan.ToString();
                else
                    S2 = "SPAN^" + (GetDocument().nSpan - 1).ToString();

                if (GetDocument().RightCL == 1)
                    S3 = "CR";
                else
                    S3 = "SPAN^" + GetDocument().nSpan.ToString();
                GetDocument().myWriter.WriteLine("^ " + S1 + " ^ " + S2 + " ^ " + S3 + " ^");

                for (int j = 0; j < 21; j++)
                {
                    // Rows come from the last three members, using the same m*21 + j scheme as the
                    // full tables.
                    t1 = DataLines[(nSpan - 3) * 21 + j].Split(separator, StringSplitOptions.RemoveEmptyEntries);
                    t2 = DataLines[(nSpan - 2) * 21 + j].Split(separator, StringSplitOptions.RemoveEmptyEntries);
                    t3 = DataLines[(nSpan - 1) * 21 + j].Split(separator, StringSplitOptions.RemoveEmptyEntries);
                    GetDocument().myWriter.WriteLine(t1[0].Trim().Replace(" ", "^") + " " +
                                                     t1[1].Trim().Replace(" ", "^") + " " +
                                                     t1[2].Trim().Replace(" ", "^") + " " +
                                                     t2[1].Trim().Replace(" ", "^") + " " +
                                                     t2[2].Trim().Replace(" ", "^") + " " +
                                                     t3[1].Trim().Replace(" ", "^") + " " +
                                                     t3[2].Trim().Replace(" ", "^"));
                }
                GetDocument().myWriter.WriteLine("~END_DATA_TAB");
            }
        }
    }
}
