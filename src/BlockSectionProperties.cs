/*
 * Reads sections 4.1 and 4.2 from blk4567.dat in the folder named by the document's first argument
 * and writes them as section-property tables through the document's writer. ProcessBlock's work
 * depends on PrintStatus. The non-printing call sets Sec_4 and a flag for each section that has
 * rows. The printing call writes the title and passes the rows to writers that return early when
 * their flag is unset. When EffectiveWidth is 1 and StructuralSystem is 3, both sections use the
 * wider effective-width layouts and 4.1 skips four heading rows instead of three.
 */
using System.Collections.Generic;
using System.IO;
using System;

namespace PTReportGenerator
{
    class BlockSectionProperties
    {
        /// <summary>
        /// Shared report state: input folder, PrintStatus, section flags, units, font, layout
        /// options and the output writer.
        /// </summary>
        public CDoc myDoc;
        /// <summary>
        /// Reassigned and closed by each ReadBlockData call.
        /// </summary>
        private StreamReader myReader;
        /// <summary>
        /// Rows of the section being handled; replaced by each ReadBlockData result.
        /// </summary>
        private List<string> DataLines = new List<string>();
        /// <summary>
        /// Heading buffer; the section title is added without clearing it, and every later use
        /// clears it first.
        /// </summary>
        private List<string> TextLines = new List<string>();
        
        public BlockSectionProperties(CDoc doc)
        {
            myDoc = doc;
        }
        private CDoc GetDocument()
        {
            return myDoc;
        }

        public void ProcessBlock()
        {
            // Trailing blanks are trimmed from the folder argument before the fixed file name is
            // appended after a backslash.
            string FileName = GetDocument().ArgumentList[0].Trim() + "\\blk4567.dat";
            if (!File.Exists(FileName)) return;

            // The non-printing call marks section 4 as present; without that, the printing call
            // returns at the next check.
            if (!GetDocument().PrintStatus) GetDocument().Sec_4 = true;
            if (GetDocument().PrintStatus)
            {
                if (!GetDocument().Sec_4) return;

                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 1, 0, 1, 0);
                GeneralDataBlock.WriteBlankLine(1);
                TextLines.Add("4 - CALCULATED SECTION PROPERTIES");
                GeneralDataBlock.WriteTextBlock(TextLines);
            }

            // **** Sec. 4.1
            if (GetDocument().EffectiveWidth == 1 && GetDocument().StructuralSystem == 3)
                DataLines = ReadBlockData("4.1 -", 4, "Note", FileName);
            else
                DataLines = ReadBlockData("4.1 -", 3, "Note", FileName);

            if (DataLines != null && DataLines.Count > 0)
            {
                if (GetDocument().PrintStatus)
                {
                    // Same condition as the heading-row count above, so the number of rows skipped
                    // and the layout always match: eight cells for the effective-width table, five
                    // otherwise.
                    if (GetDocument().EffectiveWidth == 1 && GetDocument().StructuralSystem == 3) WriteBlock412(DataLines);
                    else WriteBlock411(DataLines);
                }
                if (!GetDocument().PrintStatus) GetDocument().Sec_4_1 = true;
            }

            // **** Sec. 4.2
            DataLines = ReadBlockData("4.2 -", 7, "--", FileName);
            // 4.2 skips seven heading rows and ends at the first row that starts with --.
            if (DataLines != null && DataLines.Count > 0)
            {
                if (GetDocument().PrintStatus)
                {
                    if (GetDocument().EffectiveWidth == 1 && GetDocument().StructuralSystem == 3) WriteBlock422(DataLines);
                    else WriteBlock421(DataLines);
                }
                if (!GetDocument().PrintStatus) GetDocument().Sec_4_2 = true;
            }
        }

        /// <summary>
        /// Collects the non-blank lines after the first line containing name, stopping at a line
        /// that starts with 4.2 - or 5 - once collection has begun. It then removes nCommentLines
        /// heading rows and cuts from the first row starting with EndOfBlockString.
        /// </summary>
        public List<string> ReadBlockData(string name, int nCommentLines, string EndOfBlockString, string FileName)
        {
            List<string> DataLines = new List<string>();
            string line = "";
            bool DataBlock = false;

            myReader = new StreamReader(FileName);
            while(!myReader.EndOfStream)
            {
                line = myReader.ReadLine();
                if (line.Trim() != "")
                {
                    // The stop test runs before the start test. When 4.2 is read, its own heading
                    // line therefore opens the block, and the later 5 - line closes it; for 4.1
                    // the 4.2 - line closes it.
                    if (line.Trim().StartsWith("4.2 -") || line.Trim().StartsWith("5 -"))
                    {
                        if (DataBlock) break; 
                    }
                    if (line.Contains(name.ToUpper()) && !DataBlock)
                        DataBlock = true;
                    else if (DataBlock)
                        DataLines.Add(line);
                }
            }
            myReader.Close();
            
            // If fewer rows than nCommentLines were collected, the list is left as read.
            if(DataLines.Count >= nCommentLines)
                DataLines.RemoveRange(0, nCommentLines);
            string temp = "";
            for(int i=0; i < DataLines.Count; i++)
            {
                temp = DataLines[i];
                // The end string is matched only at the start of the trimmed row, not anywhere
                // inside it.
                if (temp.Trim().StartsWith(EndOfBlockString))
                {
                    DataLines.RemoveRange(i, DataLines.Count - i);
                    break;
                }
            }
            return DataLines;
        }
        
        /// <summary>
        /// Writes the plain 4.1 table. Each row gives the span label and then area, I, Yb and Yt
        /// from its first five tokens.
        /// </summary>
        public void WriteBlock411(List<string> DataLines)
        {
            string[] delimiterChars1 = { " " };
            string[] splitLine;
            if (!GetDocument().Sec_4_1) return;
            if (DataLines.Count == 0) return;

            GeneralDataBlock.WriteBlankLine(1);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("4.1 Section Properties of Uniform Spans and Cantilevers");
            GeneralDataBlock.WriteTextBlock(TextLines);

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            GeneralDataBlock.WriteBlankLine(0);

            // Five columns: the count, the width list, the header and the unit row all have five
            // entries.
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("5");
            GetDocument().myWriter.WriteLine("7 14 14 14 14");
            GetDocument().myWriter.WriteLine("Span Area I Yb Yt");
            // US gives inch-based labels, SI millimetre-based and any other value
            // centimetre-based, with squared units for area and fourth powers for I.
            if (GetDocument().Unit == "US")
            {
                GetDocument().myWriter.WriteLine("^ in2 in4 in in");
            }
            else if (GetDocument().Unit == "SI")
            {
                GetDocument().myWriter.WriteLine("^ mm2 mm4 mm mm");
            }
            else
            {
                GetDocument().myWriter.WriteLine("^ cm2 cm4 cm cm");
            }

            foreach (string line in DataLines)
            {
                // Every row needs at least five tokens, and the first is written as the span
                // label.
                splitLine = line.Split(delimiterChars1, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(splitLine[0].Trim() + " " + 
                    splitLine[1].Trim().Replace(" ", "^") + " " +
                    splitLine[2].Trim().Replace(" ", "^") + " " +
                    splitLine[3].Trim().Replace(" ", "^") + " " +
                    splitLine[4].Trim().Replace(" ", "^"));
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }

        /// <summary>
        /// Effective-width version of 4.1 with eight cells per row: span, area, Yb, Yt, b_eff, then
        /// I, Yb and Yt, in the header's order.
        /// </summary>
        public void WriteBlock412(List<string> DataLines)
        {
            string[] delimiterChars1 = { " " };
            string[] splitLine;
            if (!GetDocument().Sec_4_1) return;
            if (DataLines.Count == 0) return;

            GeneralDataBlock.WriteBlankLine(1);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("4.1 Section Properties of Uniform Spans and Cantilevers");
            GeneralDataBlock.WriteTextBlock(TextLines);

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            GeneralDataBlock.WriteBlankLine(0); 
            
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("8");
            GetDocument().myWriter.WriteLine("7 12 12 12 12 12 12 12");
            GetDocument().myWriter.WriteLine("Span Area Yb Yt b_eff I Yb Yt");
            if (GetDocument().Unit == "US")
            {
                GetDocument().myWriter.WriteLine("^ in2 in in in in4 in in");
            }
            else if (GetDocument().Unit == "SI")
            {
                GetDocument().myWriter.WriteLine("^ mm2 mm mm mm mm4 mm mm");
            }
            else
            {
                GetDocument().myWriter.WriteLine("^ cm2 cm cm cm cm4 cm cm");
            }

            foreach (string line in DataLines)
            {
                // Rows need at least eight tokens, and any beyond the eighth are dropped.
                splitLine = line.Split(delimiterChars1, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(splitLine[0].Trim() + " " + 
                    splitLine[1].Trim().Replace(" ", "^") + " " +
                    splitLine[2].Trim().Replace(" ", "^") + " " +
                    splitLine[3].Trim().Replace(" ", "^") + " " +
                    splitLine[4].Trim().Replace(" ", "^") + " " +
                    splitLine[5].Trim().Replace(" ", "^") + " " +
                    splitLine[6].Trim().Replace(" ", "^") + " " +
                    splitLine[7].Trim().Replace(" ", "^"));
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }

        /// <summary>
        /// Writes 4.2 for non-uniform spans. Segment rows are grouped under SPAN and CANT lines,
        /// and each segment row is written with its group's label as its first cell.
        /// </summary>
        public void WriteBlock421(List<string> DataLines)
        {
            string[] delimiterChars1 = { " " };
            string[] splitLine;
            string type = "";

            if (!GetDocument().Sec_4_2) return;
            if (DataLines.Count == 0) return;

            GeneralDataBlock.WriteBlankLine(1);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("4.2 Section Properties for Non-Uniform Spans");
            GeneralDataBlock.WriteTextBlock(TextLines);

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            GeneralDataBlock.WriteBlankLine(0);

            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("6");
            GetDocument().myWriter.WriteLine("7 7 14 14 14 14");
            GetDocument().myWriter.WriteLine("Span Segment Area I Yb Yt");
            if (GetDocument().Unit == "US")
            {
                GetDocument().myWriter.WriteLine("^ ^ in2 in4 in in");
            }
            else if (GetDocument().Unit == "SI")
            {
                GetDocument().myWriter.WriteLine("^ ^ mm2 mm4 mm mm");
            }
            else
            {
                GetDocument().myWriter.WriteLine("^ ^ cm2 cm4 cm cm");
            }

            // type carries the current group label from row to row. It starts empty, so a segment
            // row before any SPAN or CANT line is written with nothing in front of its values.
            type = "";
            foreach (string line in DataLines)
            {
                splitLine = line.Split(delimiterChars1, StringSplitOptions.RemoveEmptyEntries);
                // A SPAN line writes nothing and sets the label to its second token; for example,
                // SPAN 2 gives 2.
                if (line.Trim().StartsWith("SPAN"))
                {
                    type = splitLine[1];
                }
                else if (line.Trim().StartsWith("CANT"))
                {
                    // A CANT line becomes CL when its second token is LEFT in any letter case, and
                    // CR for anything else.
                    if (splitLine[1].Trim().ToUpper() == "LEFT") type = "CL"; else type = "CR";
                }
                else
                {
                    // Segment rows write the label plus their first five tokens, so each needs at
                    // least five.
                    GetDocument().myWriter.WriteLine(type + " " +
                        splitLine[0].Trim().Replace(" ", "^") + " " +
                        splitLine[1].Trim().Replace(" ", "^") + " " +
                        splitLine[2].Trim().Replace(" ", "^") + " " +
                        splitLine[3].Trim().Replace(" ", "^") + " " +
                        splitLine[4].Trim().Replace(" ", "^"));
                }
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }

        /// <summary>
        /// Effective-width version of 4.2 with nine cells per row: the group label plus eight
        /// tokens from each segment row.
        /// </summary>
        public void WriteBlock422(List<string> DataLines)
        {
            string[] delimiterChars1 = { " " };
            string[] splitLine;
            string type = "";

            if (!GetDocument().Sec_4_2) return;
            if (DataLines.Count == 0) return;

            GeneralDataBlock.WriteBlankLine(1);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("4.2 Section Properties for Non-Uniform Spans");
            GeneralDataBlock.WriteTextBlock(TextLines);

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            GeneralDataBlock.WriteBlankLine(0);

            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("9");
            GetDocument().myWriter.WriteLine("7 7 12 12 12 12 12 12 12");
            GetDocument().myWriter.WriteLine("Span Seg. Area Yb Yt b_eff i Yb Yt");
            if (GetDocument().Unit == "US")
            {
                GetDocument().myWriter.WriteLine("^ ^ in2 in in in in4 in in");
            }
            else if (GetDocument().Unit == "SI")
            {
                GetDocument().myWriter.WriteLine("^ ^ mm2 mm mm mm mm4 mm mm");
            }
            else
            {
                GetDocument().myWriter.WriteLine("^ ^ cm2 cm cm cm cm4 cm cm");
            }
            // Labels work as in WriteBlock421: SPAN takes its second token, and CANT gives CL for
            // LEFT and CR otherwise.
            type = "";
            foreach (string line in DataLines)
            {
                splitLine = line.Split(delimiterChars1, StringSplitOptions.RemoveEmptyEntries);
                if (line.Trim().StartsWith("SPAN"))
                {
                    type = splitLine[1];
                }
                else if (line.Trim().StartsWith("CANT"))
                {
                    if (splitLine[1].Trim().ToUpper() == "LEFT") type = "CL"; else type = "CR";
                }
                else
                {
                    // Each segment row needs at least eight tokens.
                    GetDocument().myWriter.WriteLine(type + " " +
                        splitLine[0].Trim().Replace(" ", "^") + " " +
                        splitLine[1].Trim().Replace(" ", "^") + " " +
                        splitLine[2].Trim().Replace(" ", "^") + " " +
                        splitLine[3].Trim().Replace(" ", "^") + " " +
                        splitLine[4].Trim().Replace(" ", "^") + " " +
                        splitLine[5].Trim().Replace(" ", "^") + " " +
                        splitLine[6].Trim().Replace(" ", "^") + " " +
                        splitLine[7].Trim().Replace(" ", "^"));
                }
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }
    }
}
