/*
 * Writes section 33 of the report, the investigation output, by pulling per-element blocks out of
 * up to three text result files and rewriting them as data tables on the document's writer.
 * ProcessBlock works in two passes keyed on PrintStatus: with PrintStatus false it only switches
 * on the section flags, and with PrintStatus true it writes each flagged subsection whose file
 * exists. For each element (left cantilever, spans 1 to nSpan, right cantilever) it calls
 * ReadBlockData to extract that element's rows, then the matching WriteBlock33x method to emit
 * them. The file is reopened for every block, so one file is read once per element.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PTReportGenerator
{
    /// <summary>
    /// Headings and font changes go through GeneralDataBlock, while table lines are written
    /// straight to the document's myWriter.
    /// </summary>
    class BlockDetailedInvestigation
    {
        /// <summary>
        /// Shared report state: section flags, span layout, unit system, font name and the output
        /// writer that every table goes to.
        /// </summary>
        public CDoc myDoc;
        /// <summary>
        /// Reassigned by each ReadBlockData call and closed before that call returns.
        /// </summary>
        private StreamReader myReader;

        /// <summary>
        /// Holds the rows of the block read most recently; ProcessBlock replaces it with each
        /// ReadBlockData result.
        /// </summary>
        List<string> DataLines = new List<string>();
        /// <summary>
        /// Scratch buffer for heading text; every use clears it first, because WriteTextBlock is
        /// handed the whole list.
        /// </summary>
        List<string> TextLines = new List<string>();

        public BlockDetailedInvestigation(CDoc doc)
        {
            this.myDoc = doc;
        }

        private CDoc GetDocument()
        {
            return myDoc;
        }

        public void ProcessBlock()
        {
            //Exit conditions
            if (GetDocument().InvestigationMode == 0) { return; }

            // First pass only sets flags and writes nothing. Mode 3 turns on all three
            // subsections, and any other nonzero mode turns on just 33.1. Flags that are already
            // set stay set.
            if (GetDocument().PrintStatus == false)
            {                             
                GetDocument().Sec_33 = true;
                GetDocument().Sec_33_1 = true;
                if (GetDocument().InvestigationMode == 3)
                {
                    GetDocument().Sec_33_3 = true;
                    GetDocument().Sec_33_2 = true;
                }

                return;
            }

            // Second pass: the whole section, heading included, is skipped unless Sec_33 is set.
            if (!GetDocument().Sec_33) { return; }

            //Main section
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 1, 0, 1, 0);
            GeneralDataBlock.WriteBlankLine(1);
            
            TextLines.Clear();
            TextLines.Add(" 33 - Investigation Mode");
            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteBlankLine(1);
           
            String FileName = "";

            //Capacity output
            if(GetDocument().Sec_33_1)
            {
                // ArgumentList[0] is taken as the folder holding the result files and joined with
                // a backslash; if the file is missing, the subsection and its title are skipped
                // without any message.
                FileName = GetDocument().ArgumentList[0].Trim() + "\\rcamcap.usr";

                if (System.IO.File.Exists(FileName))
                {
                    GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
                    TextLines.Clear();
                    TextLines.Add("33.1 Moment Capacity and Demand Moment");
                    TextLines.Add(" ");
                    GeneralDataBlock.WriteTextBlock(TextLines);


                    // Tables come out in this order: left cantilever, then spans 1 to nSpan, then
                    // right cantilever. A cantilever appears only when its flag is exactly 1, and
                    // an nSpan of 0 or less gives no span tables.
                    if (GetDocument().LeftCL == 1)
                    {
                        DataLines = ReadBlockData("LEFT CANTILEVER", 3, "NOTE", FileName);
                        WriteBlock331(DataLines, "CL");
                    }

                    for (int i = 1; i <= GetDocument().nSpan; i++)
                    {
                        // For i = 3 the key is "SPAN =3", which is compared with its spaces
                        // removed, so it matches file headers written "SPAN=3" or "SPAN = 3". Each
                        // block is cut at its first line containing NOTE.
                        DataLines = ReadBlockData("SPAN =" + i.ToString().Trim(), 3, "NOTE", FileName);
                        WriteBlock331(DataLines, "SPAN " + i.ToString().Trim());
                    }

                    if (GetDocument().RightCL == 1)
                    {
                        DataLines = ReadBlockData("RIGHT CANTILEVER", 3, "NOTE", FileName);
                        WriteBlock331(DataLines, "CR");
                    }
                }
            }

            //Rebar
            if (GetDocument().Sec_33_2)
            {
                FileName = GetDocument().ArgumentList[0].Trim() + "\\rcarebar.usr";

                if (System.IO.File.Exists(FileName))
                {
                    GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
                    TextLines.Clear();
                    TextLines.Add("33.2 Provided and Required Rebar");
                    TextLines.Add(" ");
                    GeneralDataBlock.WriteTextBlock(TextLines);


                    if (GetDocument().LeftCL == 1)
                    {
                        // Rebar blocks are cut at their first line containing REBAR, counted after
                        // the three skipped lines.
                        DataLines = ReadBlockData("LEFT CANTILEVER", 3, "REBAR", FileName);
                        WriteBlock332(DataLines, "CL");
                    }

                    for (int i = 1; i <= GetDocument().nSpan; i++)
                    {
                        DataLines = ReadBlockData("SPAN =" + i.ToString().Trim(), 3, "REBAR", FileName);
                        WriteBlock332(DataLines, "SPAN " + i.ToString().Trim());
                    }

                    if (GetDocument().RightCL == 1)
                    {
                        DataLines = ReadBlockData("RIGHT CANTILEVER", 3, "REBAR", FileName);
                        WriteBlock332(DataLines, "CR");
                    }
                }
            }


            //Deflection
            if (GetDocument().Sec_33_3)
            {
                FileName = GetDocument().ArgumentList[0].Trim() + "\\rcadefln.usr";

                if (System.IO.File.Exists(FileName))
                {
                    GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
                    TextLines.Clear();
                    TextLines.Add("33.3 Deflection");
                    TextLines.Add(" ");
                    GeneralDataBlock.WriteTextBlock(TextLines);

                    if (GetDocument().LeftCL == 1)
                    {
                        // Deflection blocks are cut at their first line containing MOMENT.
                        DataLines = ReadBlockData("LEFT CANTILEVER", 3, "MOMENT", FileName);
                        WriteBlock333(DataLines, "CL");
                    }

                    for (int i = 1; i <= GetDocument().nSpan; i++)
                    {
                        DataLines = ReadBlockData("SPAN =" + i.ToString().Trim(), 3, "MOMENT", FileName);
                        WriteBlock333(DataLines, "SPAN " + i.ToString().Trim());
                    }

                    if (GetDocument().RightCL == 1)
                    {
                        DataLines = ReadBlockData("RIGHT CANTILEVER", 3, "MOMENT", FileName);
                        WriteBlock333(DataLines, "CR");
                    }
                }
            }
        }

        /// <summary>
        /// Returns the data rows of the block whose header starts with name, or an empty list if no
        /// such header exists. Blank lines are dropped, the first nCommentLines lines after the
        /// header are discarded, and the rest is cut at the first line containing EndOfBlockString
        /// (case-sensitive). Example: a header, three title lines, four rows and then a NOTE line
        /// give back the four rows.
        /// </summary>
        public List<string> ReadBlockData(string name, int nCommentLines, string EndOfBlockString, string FileName)
        {
            //Read data lines
            List<string> DataLines = new List<string>();
            String SLine = "";
            bool BlockExist = false;

            // The file is opened from the start on every call, so blocks can be requested in any
            // order.
            myReader = new StreamReader(FileName);

            while (!myReader.EndOfStream)
            {
                SLine = myReader.ReadLine();

                // Whitespace-only lines are never collected, so they neither count toward
                // nCommentLines nor reach the table writers.
                if (SLine.Trim() != "")
                {
                    //Stop at the next block header
                    if (SLine.Trim().Replace(" ","").StartsWith("SPAN") ||
                        SLine.Trim().Replace(" ", "").StartsWith("RIGHTCANTILEVER") ||
                        SLine.Trim().Replace(" ", "").StartsWith("SELECTED"))
                    {                        
                        // A header ends collection only after the requested block has been found;
                        // headers seen earlier are passed over. LEFT CANTILEVER is not one of
                        // these headers, so a left cantilever block runs until the next SPAN,
                        // RIGHT CANTILEVER or SELECTED line.
                        if(BlockExist ==true)
                        {
                            break;
                        }
                    }

                    // Every space is removed from both strings, and only the key is uppercased, so
                    // headers in the file must be uppercase to match. Only the first matching
                    // header opens the block, and the header line itself is not collected.
                    if (SLine.Trim().Replace(" ","").StartsWith(name.Replace(" ","").ToUpper()) && !BlockExist)
                    {
                        BlockExist = true;
                        //Go to the next loop
                    }

                    else if (BlockExist)
                    {
                        //Add line to the string
                        DataLines.Add(SLine);
                    }
                }
            }

            myReader.Close();

            //Remove comment lines
            if (DataLines.Count >= nCommentLines)
            {
                // Removes the title lines that follow the header; a block with fewer lines than
                // nCommentLines is treated as empty.
                DataLines.RemoveRange(0, nCommentLines);
            }

            else
            {
                DataLines.Clear();
            }

            //Stop condition
            String TextLine = "";

            for (int i = 0; i < DataLines.Count; i++)
            {
                TextLine = DataLines[i];

                if (TextLine.Trim().Contains(EndOfBlockString))
                {
                    // Drops the end marker and everything after it; if there is no marker, the
                    // whole list is returned.
                    DataLines.RemoveRange(i, DataLines.Count - i);
                    break;
                }
            }

            return DataLines;
        }


        /// <summary>
        /// Writes one element's moment table: the element name as a heading, then a ~DATA_TAB block
        /// with 8 columns. Writes nothing at all when DataLines is empty, so an element missing
        /// from the file leaves no heading behind.
        /// </summary>
        public void WriteBlock331(List<string> DataLines, String SpanName)
        {
            String[] delimiterChars = { " " };

            if (DataLines.Count == 0)
            {
                return;
            }

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add(SpanName);
            GeneralDataBlock.WriteTextBlock(TextLines);

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            // The column count, the width list, the title row and the unit row must each have 8
            // space-separated entries; ^ joins the words inside one entry, and a lone ^ fills a
            // column that has no unit.
            GetDocument().myWriter.WriteLine("8");
            GetDocument().myWriter.WriteLine("8 8 12 12 12 12 12 12");
            GetDocument().myWriter.WriteLine("XL X Demand^Moment^Pos Demand^Moment^Neg Moment^Capacity^Pos Moment^Capacity^Neg Demand/Capacity^Pos Demand/Capacity^Neg");

            // Any Unit other than US or SI gets the third set, so an unset or unknown unit still
            // produces a table.
            if (GetDocument().Unit == "US")
            {
                GetDocument().myWriter.WriteLine("^ ft k-ft k-ft k-ft k-ft ^ ^");
            }
            else if (GetDocument().Unit == "SI")
            {
                GetDocument().myWriter.WriteLine("^ m kN-m kN-m kN-m kN-m ^ ^");
            }
            else
            {
                GetDocument().myWriter.WriteLine("^ m T-m T-m T-m T-m ^ ^");
            }

            String[] Spanpara;

            foreach (String DataLine in DataLines)
            {
                // Each row must hold at least 8 space-separated values, or the indexing below
                // throws; values past the eighth are dropped. Runs of spaces collapse, so "0.0
                // 12.5" gives two values, but tabs are not treated as separators.
                Spanpara = DataLine.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(
                    Spanpara[0].Trim().Replace(" ", "^") + " " +
                    Spanpara[1].Trim().Replace(" ", "^") + " " +
                    Spanpara[2].Trim().Replace(" ", "^") + " " +
                    Spanpara[3].Trim().Replace(" ", "^") + " " +
                    Spanpara[4].Trim().Replace(" ", "^") + " " +
                    Spanpara[5].Trim().Replace(" ", "^") + " " +
                    Spanpara[6].Trim().Replace(" ", "^") + " " +
                    Spanpara[7].Trim().Replace(" ", "^"));
            }

            // Closes the table opened above; each ~DATA_TAB written here has its matching end
            // marker.
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");       
        }

        /// <summary>
        /// Same layout as WriteBlock331 for rebar areas, with 6 columns; each row needs at least 6
        /// space-separated values, and any extra ones are dropped.
        /// </summary>
        public void WriteBlock332(List<string> DataLines, String SpanName)
        {
            String[] delimiterChars = { " " };

            if (DataLines.Count == 0)
            {
                return;
            }

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add(SpanName);
            GeneralDataBlock.WriteTextBlock(TextLines);

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("6");
            GetDocument().myWriter.WriteLine("8 8 12 12 12 12");
            GetDocument().myWriter.WriteLine("XL X Rebar^Provided^Top Rebar^Provided^bot Rebar^Required^Top Rebar^Required^Bot");

            if (GetDocument().Unit == "US")
            {
                GetDocument().myWriter.WriteLine("^ ft in2 in2 in2 in2");
            }
            else if (GetDocument().Unit == "SI")
            {
                GetDocument().myWriter.WriteLine("^ m mm2 mm2 mm2 mm2");
            }
            else
            {
                GetDocument().myWriter.WriteLine("^ m cm2 cm2 cm2 cm2");
            }

            String[] Spanpara;

            foreach (String DataLine in DataLines)
            {
                Spanpara = DataLine.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(
                    Spanpara[0].Trim().Replace(" ", "^") + " " +
                    Spanpara[1].Trim().Replace(" ", "^") + " " +
                    Spanpara[2].Trim().Replace(" ", "^") + " " +
                    Spanpara[3].Trim().Replace(" ", "^") + " " +
                    Spanpara[4].Trim().Replace(" ", "^") + " " +
                    Spanpara[5].Trim().Replace(" ", "^"));
            }

            GetDocument().myWriter.WriteLine("~END_DATA_TAB");       
        }


        /// <summary>
        /// Same layout for deflections, with 7 columns; each row needs at least 7 space-separated
        /// values, and any extra ones are dropped.
        /// </summary>
        public void WriteBlock333(List<string> DataLines, String SpanName)
        {
            String[] delimiterChars = { " " };

            if (DataLines.Count == 0)
            {
                return;
            }

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add(SpanName);
            GeneralDataBlock.WriteTextBlock(TextLines);

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("7");
            GetDocument().myWriter.WriteLine("8 8 12 12 12 12 12");
            GetDocument().myWriter.WriteLine("XL X SW LL SDL XL Total");

            if (GetDocument().Unit == "US")
            {
                GetDocument().myWriter.WriteLine("^ ft in in in in in");
            }
            else if (GetDocument().Unit == "SI")
            {
                GetDocument().myWriter.WriteLine("^ m mm mm mm mm mm");
            }
            else
            {
                GetDocument().myWriter.WriteLine("^ m cm cm cm cm cm");
            }

            String[] Spanpara;

            foreach (String DataLine in DataLines)
            {
                Spanpara = DataLine.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(
                    Spanpara[0].Trim().Replace(" ", "^") + " " +
                    Spanpara[1].Trim().Replace(" ", "^") + " " +
                    Spanpara[2].Trim().Replace(" ", "^") + " " +
                    Spanpara[3].Trim().Replace(" ", "^") + " " +
                    Spanpara[4].Trim().Replace(" ", "^") + " " +
                    Spanpara[5].Trim().Replace(" ", "^") + " " +
                    Spanpara[6].Trim().Replace(" ", "^"));
            }

            GetDocument().myWriter.WriteLine("~END_DATA_TAB");       
        }
    }
}
