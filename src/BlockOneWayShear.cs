/*
 * Writes report section 12, the shear calculation envelope, from struprc.dat in the folder named
 * by the first program argument. IsDesignCodeBritish reads criteria.dat to choose between an
 * eight-column and an eleven-column table. ProcessBlock runs twice, keyed on PrintStatus. The
 * first pass sets Sec_12 and Sec_12_1. The second writes the headings, reads each part with
 * ReadBlockData, writes it with WriteBlock11 or WriteBlock11_British, and ends with two notes.
 * Parts are read in both passes but written only in the print pass.
 */
namespace PTReportGenerator
{
  
    class BlockOneWayShear
    {
        public CDoc myDoc;
        System.IO.StreamReader myReader;
        System.Collections.Generic.List<string> DataLines = new System.Collections.Generic.List<string>();
        System.Collections.Generic.List<string> TextLines = new System.Collections.Generic.List<string>();

        public BlockOneWayShear(CDoc doc)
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
            FullFileName = this.GetDocument().ArgumentList[0].Trim() + "\\struprc.dat";

            if (!System.IO.File.Exists(FullFileName))
            {
                return;
            }
            // Evaluated on every call; false when criteria.dat is absent, which selects the
            // eight-column table.
            bool isBritishDesignCode = IsDesignCodeBritish();
            if (!this.GetDocument().PrintStatus)
            {
                this.GetDocument().Sec_12 = true;
                this.GetDocument().Sec_12_1 = true;
            }
            if (this.GetDocument().PrintStatus)
            {
                // When printing, Sec_12 gates the whole section and Sec_12_1 the envelope. If
                // Sec_12_1 is false the method returns right after the section heading, before any
                // table or the closing notes.
                if (!this.GetDocument().Sec_12) { return; }
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 1, 0, 1, 0);
                GeneralDataBlock.WriteBlankLine(1);
                TextLines.Clear();
                TextLines.Add(" 12 - SHEAR REINFORCEMENT");
                GeneralDataBlock.WriteTextBlock(TextLines);
                GeneralDataBlock.WriteBlankLine(1);
                
                if (!this.GetDocument().Sec_12_1) { return; }
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
                TextLines.Clear();
                TextLines.Add("12.1 Shear Calculation Envelope");
                GeneralDataBlock.WriteTextBlock(TextLines);
            }

            if (this.GetDocument().LeftCL == 1)
            {
                // Three lines after each header are dropped, and the block ends at the first NOTE
                // line.
                DataLines = ReadBlockData("LEFT CANTILEVER", 3, "NOTE", FullFileName);

                if (this.GetDocument().PrintStatus)
                {
                    if (isBritishDesignCode == true)
                    {
                        WriteBlock11_British(DataLines, "CL");
                    }
                    else
                    {
                        WriteBlock11(DataLines, "CL");
                    }
                }
            }
            for (int i = 1; i <= this.GetDocument().nSpan; i++)
            {
                // Matched with Contains on the raw line, not as a prefix, so "SPAN 2" matches any
                // line holding that text.
                DataLines = ReadBlockData("SPAN " + i.ToString().Trim(), 3, "NOTE", FullFileName);
                if (this.GetDocument().PrintStatus)
                {
                    if (isBritishDesignCode == true)
                    {
                        WriteBlock11_British(DataLines, "SPAN " + i.ToString().Trim());
                    }
                    else
                    {
                        WriteBlock11(DataLines, "SPAN " + i.ToString().Trim());
                    }
                }
            }
            if (this.GetDocument().RightCL == 1)
            {
                DataLines = ReadBlockData("RIGHT CANTILEVER", 3, "NOTE", FullFileName);
                if (this.GetDocument().PrintStatus)
                {
                    if (isBritishDesignCode == true)
                    {
                        WriteBlock11_British(DataLines, "CR");
                    }
                    else
                    {
                        WriteBlock11(DataLines, "CR");
                    }
                }
            }
            // The notes follow the last table and are written only in the print pass.
            if (this.GetDocument().PrintStatus)
            {
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 0, 0, 1, 0);
                TextLines.Clear();
                TextLines.Add("Note: \"Vu\" is related to the load combination which produces the maximum \"Ratio\"");
                TextLines.Add("Note: Sections with **** have exceeded the maximum allowable shear stress.");
                GeneralDataBlock.WriteTextBlock(TextLines);
            }
        }

        /// <summary>
        /// Opens the file on each call and skips blank lines. Collecting starts after the first
        /// line containing the upper-cased name and stops at the next line containing SPAN or
        /// CANTILEVER anywhere, so each part ends at the following part's header. The header is not
        /// kept, and a name that never occurs returns an empty list.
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
                // Precedes the start test; isWithinBlock is still false at the wanted header, so
                // that header starts the block rather than ending it.
                if (CurrentLine.Trim().Contains("SPAN") || CurrentLine.Trim().Contains("CANTILEVER"))
                {
                    if (isWithinBlock) { break; }
                }
                if (CurrentLine.Contains(name.ToUpper()) && isWithinBlock == false)
                {
                    isWithinBlock = true;
                }
                else if (isWithinBlock == true)
                {
                    DataLinesQueue.Add(CurrentLine);
                }
            }
            myReader.Close();
            // Fewer than nCommentLines collected lines give an empty list instead of a RemoveRange
            // exception.
            if (DataLinesQueue.Count >= nCommentLines) 
            { DataLinesQueue.RemoveRange(0, nCommentLines); }
            else
            { DataLinesQueue.Clear(); }

            string TempStr = "";
            // Cut at the first line containing EndOfBlockString, case-sensitive.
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
        /// Writes nothing when Sec_12 is false or the list is empty, so a missing part leaves no
        /// label either. Each data line is split on spaces and needs at least eight values; any
        /// past the eighth are dropped.
        /// </summary>
        public void WriteBlock11(System.Collections.Generic.List<string> DataLines, string SpanName)
        {
            if (this.GetDocument().Sec_12 == false) { return; }
            if (DataLines.Count == 0) { return; }
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add(SpanName);
            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);

            this.GetDocument().myWriter.WriteLine("~DATA_TAB");
            this.GetDocument().myWriter.WriteLine(" ");
            this.GetDocument().myWriter.WriteLine("000");
            // Must equal the number of widths and header cells that follow (8 here).
            this.GetDocument().myWriter.WriteLine("8");
            this.GetDocument().myWriter.WriteLine("11 11 11 11 11 11 11 11");
            this.GetDocument().myWriter.WriteLine("XL X d Vu Mu Ratio Req. Spacing");
            // "US" gives in, k and kft labels and "SI" gives mm, kN and kNm; any other unit falls
            // to the cm and T row.
            if (GetDocument().Unit == "US")
            {
                GetDocument().myWriter.WriteLine("^ ft in k kft ^ in2 in");
            }
            else if (GetDocument().Unit == "SI")
            {
                GetDocument().myWriter.WriteLine("^ m mm kN kNm ^ mm2 mm");
            }
            else
            {
                GetDocument().myWriter.WriteLine("^ m cm T Tm ^ cm2 cm");
            }
            string[] delimiters = new string[] { " " };
            string[] Data;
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
                    Data[7].Trim().Replace(" ", "^"));
            }
            this.GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }

        /// <summary>
        /// Same flow as WriteBlock11 but with eleven columns, so every data line needs at least
        /// eleven space-separated values.
        /// </summary>
        public void WriteBlock11_British(System.Collections.Generic.List<string> DataLines, string SpanName)
        {
            if (this.GetDocument().Sec_12 == false) { return; }
            if (DataLines.Count == 0) { return; }
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add(SpanName);
            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            this.GetDocument().myWriter.WriteLine("~DATA_TAB");
            this.GetDocument().myWriter.WriteLine(" ");
            this.GetDocument().myWriter.WriteLine("000");
            this.GetDocument().myWriter.WriteLine("11");
            // Eleven widths and header cells, matching the count line above.
            this.GetDocument().myWriter.WriteLine("5 5 9 11 11 11 11 11 11 11 11");
            this.GetDocument().myWriter.WriteLine("XL X d Vu Mu Vc Vco vcr Ratio Req. Spacing");
            // Only "SI" gets a units row; for any other unit the table goes straight from header
            // to data.
            if (GetDocument().Unit == "SI")
            {
                GetDocument().myWriter.WriteLine("^ m mm kN kNm kN kN kN ^ mm2 mm");
            }

            string[] delimiters = new string[] { " " };
            string[] Data;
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
                    Data[8].Trim().Replace(" ", "^") + " " + 
                    Data[9].Trim().Replace(" ", "^") + " " +
                    Data[10].Trim().Replace(" ", "^"));
            }
            this.GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }

        /// <summary>
        /// Scans criteria.dat for the first line containing both 888 and 910, then parses the next
        /// line as an integer; only the value 2 returns true. A missing criteria.dat returns false.
        /// If the marker never appears, the loop ends at end of stream, ReadLine returns null and
        /// int.Parse throws.
        /// </summary>
        private bool IsDesignCodeBritish()
        {
            string Line = "";
            string Path = "";
            int CodeType;
            Path = this.GetDocument().ArgumentList[0].Trim() + "\\criteria.dat";
            if (!System.IO.File.Exists(Path)) { return false; }
            myReader = new System.IO.StreamReader(Path);
            while (!myReader.EndOfStream)
            {
                Line = myReader.ReadLine();
                if (Line.Trim() == "") { continue; }
                if (Line.Trim().Contains("888") && Line.Trim().Contains("910")) { break; }
            }
            // The line right after the marker is read even if blank, since the blank skip applies
            // only inside the loop; a blank or non-numeric line makes int.Parse throw.
            Line = myReader.ReadLine();
            myReader.Close();
            CodeType = int.Parse(Line);
            // For example, a next line of "2" returns true and "1" returns false.
            if (CodeType == 2) { return true; } else { return false; }
        }
    }
}
