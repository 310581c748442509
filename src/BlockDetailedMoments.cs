/*
 * Writes report section 23, moment tables for the left cantilever, each span and the right
 * cantilever, from moments.dat in the folder named by the first program argument. When PrintStatus
 * is false it only sets Sec_23. In the print pass it writes the heading, then for each part
 * ReadBlockData cuts the lines from the file and WriteBlock11 emits them as ~DATA_TAB markup on
 * the document's writer. Unlike the friction and shear blocks, the file is read only in the print
 * pass.
 */
namespace PTReportGenerator
{
  
    class BlockDetailedMoments
    {
        public CDoc myDoc;
        System.IO.StreamReader myReader;
        System.Collections.Generic.List<string> DataLines = new System.Collections.Generic.List<string>();
        System.Collections.Generic.List<string> TextLines = new System.Collections.Generic.List<string>();

        public BlockDetailedMoments(CDoc doc)
        {
            this.myDoc = doc;
        }

        private CDoc GetDocument()
        {
            return this.myDoc;
        }

        public void ProcessBlock()
        {
            string FullFileName = "";
            FullFileName = this.GetDocument().ArgumentList[0].Trim() + "\\moments.dat";

            // Without moments.dat neither pass does anything, so Sec_23 stays unset.
            if (!System.IO.File.Exists(FullFileName))
            {
                return;
            }
            if (!this.GetDocument().PrintStatus)
            {
                this.GetDocument().Sec_23 = true;
            }
            if (this.GetDocument().PrintStatus)
            {
                if (!this.GetDocument().Sec_23) { return; }
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 1, 0, 1, 0);
                GeneralDataBlock.WriteBlankLine(1);
                TextLines.Clear();
                TextLines.Add(" 23 - DETAILED MOMENTS");
                GeneralDataBlock.WriteTextBlock(TextLines);
                GeneralDataBlock.WriteBlankLine(1);

                // Tables come out in a fixed order: the left cantilever when LeftCL is 1, then
                // spans 1 to nSpan, then the right cantilever when RightCL is 1.
                if (this.GetDocument().LeftCL == 1)
                {
                    DataLines = ReadBlockData("LEFT CANTILEVER", 2, "NOTE", FullFileName);
                    if ((DataLines != null) && (DataLines.Count > 0))
                    {
                        if (this.GetDocument().PrintStatus)
                        {
                            WriteBlock11(DataLines, "CL");
                        }
                    }
                }
                for (int i = 1; i <= this.GetDocument().nSpan; i++)
                {
                    // Spaces are removed on both sides before matching, so "SPAN =3" finds a
                    // header written "SPAN = 3" or "SPAN=3". The two lines after each header are
                    // dropped, and the block is cut at NOTE.
                    DataLines = ReadBlockData("SPAN =" + i.ToString().Trim(), 2, "NOTE", FullFileName);
                    if ((DataLines != null) && (DataLines.Count > 0))
                    {
                        if (this.GetDocument().PrintStatus)
                        {
                            WriteBlock11(DataLines, "SPAN " + i.ToString().Trim());
                        }
                    }
                }
                if (this.GetDocument().RightCL == 1)
                {
                    DataLines = ReadBlockData("RIGHT CANTILEVER", 2, "NOTE", FullFileName);
                    if ((DataLines != null) && (DataLines.Count > 0))
                    {
                        if (this.GetDocument().PrintStatus)
                        {
                            WriteBlock11(DataLines, "CR");
                        }
                    }
                }
            }
           
        }

        /// <summary>
        /// Opens the file on each call and skips blank lines. It starts after the first line whose
        /// space-free text begins with the space-free, upper-cased name; the header is not kept. It
        /// stops at the next line starting with SPAN or RIGHTCANTILEVER. So the left cantilever
        /// ends at the first span header, and the right one runs to NOTE or end of file. An
        /// unmatched name yields an empty list.
        /// </summary>
        public System.Collections.Generic.List<string> ReadBlockData(string name, int nCommentLines, string EndOfBlockString, string FileName)
        {
            System.Collections.Generic.List<string> DataLinesQueue = new System.Collections.Generic.List<string>();
            string CurrentLine = "";
            bool isWithinBlock = false;

            myReader = new System.IO.StreamReader(FileName);
            while (!myReader.EndOfStream)
            {
                CurrentLine = myReader.ReadLine();
                if (CurrentLine.Trim() == "") { continue; }
                // Checked before the start test; isWithinBlock is still false at the wanted
                // header, so that header opens the block instead of ending it.
                if (CurrentLine.Trim().Replace(" ", "").StartsWith("SPAN") || CurrentLine.Trim().Replace(" ", "").StartsWith("RIGHTCANTILEVER"))
                {
                    if (isWithinBlock) { break; }
                }
                if (CurrentLine.Trim().Replace(" ", "").StartsWith(name.Replace(" ","").ToUpper()) && isWithinBlock == false)
                {
                    isWithinBlock = true;
                }
                else if (isWithinBlock == true)
                {
                    DataLinesQueue.Add(CurrentLine);
                }
            }
            myReader.Close();
            // Fewer than nCommentLines collected lines give an empty list rather than a
            // RemoveRange exception.
            if (DataLinesQueue.Count >= nCommentLines) 
            { DataLinesQueue.RemoveRange(0, nCommentLines); }
            else
            { DataLinesQueue.Clear(); }

            string TempStr = "";
            // Truncates at the first line containing EndOfBlockString, case-sensitively, anywhere
            // in the line.
            for (int X = 0; X < DataLinesQueue.Count; X++)
            {
                TempStr = DataLinesQueue[X];
                if (TempStr.Trim().Contains(EndOfBlockString))
                {
                    DataLinesQueue.RemoveRange(X, (DataLinesQueue.Count - X));
                    break;
                }
            }

            return DataLinesQueue;
        }

        /// <summary>
        /// Each data line becomes one row by splitting on spaces. It needs at least nine values
        /// when PTMode is 1 and seven otherwise; extra values are ignored.
        /// </summary>
        public void WriteBlock11(System.Collections.Generic.List<string> DataLines, string SpanName)
        {
            if (DataLines.Count == 0) { return; }
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add(SpanName);
            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            string[] delimiters = new string[] { " " };
            string[] Data;
            // PTMode 1 adds the PT and Secondary columns. The count, widths, header and units rows
            // all grow from 7 to 9 entries together, and any edit must keep all four in step.
            if (this.GetDocument().PTMode == 1)
            {
                this.GetDocument().myWriter.WriteLine("~DATA_TAB");
                this.GetDocument().myWriter.WriteLine(" ");
                this.GetDocument().myWriter.WriteLine("000");
                // Cells are separated by single spaces, so ^ joins words inside a cell and a lone
                // ^ marks an empty cell.
                this.GetDocument().myWriter.WriteLine("9");
                this.GetDocument().myWriter.WriteLine("7 7 11 11 11 11 11 11 11");
                this.GetDocument().myWriter.WriteLine("XL X SW SDL XL LL^Min LL^Max PT Secondary");
                // "US" gives ft and k-ft labels and "SI" gives m and kN-m; any other value falls
                // to the m and T-m row.
                if (GetDocument().Unit == "US")
                {
                    GetDocument().myWriter.WriteLine("^ ft k-ft k-ft k-ft k-ft k-ft k-ft k-ft");
                }
                else if (GetDocument().Unit == "SI")
                {
                    GetDocument().myWriter.WriteLine("^ m kN-m kN-m kN-m kN-m kN-m kN-m kN-m");
                }
                else
                {
                    GetDocument().myWriter.WriteLine("^ m T-m T-m T-m T-m T-m T-m T-m");
                }

                foreach (string S in DataLines)
                {
                    Data = S.Split(delimiters, System.StringSplitOptions.RemoveEmptyEntries);

                    this.GetDocument().myWriter.WriteLine(Data[0].Trim().Replace(" ", "^") + " " +
                        Data[1].Trim().Replace(" ", "^") + " " +
                        Data[2].Trim().Replace(" ", "^") + " " +
                        Data[3].Trim().Replace(" ", "^") + " " +
                        Data[4].Trim().Replace(" ", "^") + " " +
                        Data[5].Trim().Replace(" ", "^") + " " +
                        Data[6].Trim().Replace(" ", "^") + " " +
                        Data[7].Trim().Replace(" ", "^") + " " +
                        Data[8].Trim().Replace(" ", "^"));
                }
            }
            else
            {
                this.GetDocument().myWriter.WriteLine("~DATA_TAB");
                this.GetDocument().myWriter.WriteLine(" ");
                this.GetDocument().myWriter.WriteLine("000");
                this.GetDocument().myWriter.WriteLine("7");
                this.GetDocument().myWriter.WriteLine("7 7 11 11 11 11 11");
                this.GetDocument().myWriter.WriteLine("XL X SW SDL XL LL^Min LL^Max");
                if (GetDocument().Unit == "US")
                {
                    GetDocument().myWriter.WriteLine("^ ft k-ft k-ft k-ft k-ft k-ft");
                }
                else if (GetDocument().Unit == "SI")
                {
                    GetDocument().myWriter.WriteLine("^ m kN-m kN-m kN-m kN-m kN-m");
                }
                else
                {
                    GetDocument().myWriter.WriteLine("^ m T-m T-m T-m T-m T-m");
                }

                foreach (string S in DataLines)
                {
                    Data = S.Split(delimiters, System.StringSplitOptions.RemoveEmptyEntries);

                    this.GetDocument().myWriter.WriteLine(Data[0].Trim().Replace(" ", "^") + " " +
                        Data[1].Trim().Replace(" ", "^") + " " +
                        Data[2].Trim().Replace(" ", "^") + " " +
                        Data[3].Trim().Replace(" ", "^") + " " +
                        Data[4].Trim().Replace(" ", "^") + " " +
                        Data[5].Trim().Replace(" ", "^") + " " +
                        Data[6].Trim().Replace(" ", "^"));
                }
            }
            // One closing tag ends the table from either branch.
            this.GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }
    }
}
