/*
 * Builds report section 31, a table per tendon of initial stress, long-term loss and final stress
 * along the tendon, from friction_detail.dat in the folder given by the first program argument.
 * ProcessBlock runs in two passes keyed on PrintStatus. The first pass only flags the section as
 * present. The second writes the heading and then the tables. For each of TENDON_A, TENDON_B and
 * TENDON_C, ReadBlockData cuts that tendon's lines out of the file and WriteBlock11 turns them
 * into ~DATA_TAB markup on the document's shared writer.
 */
namespace PTReportGenerator
{
  
    class BlockDetailedFriction
    {
        public CDoc myDoc;
        System.IO.StreamReader myReader;
        System.Collections.Generic.List<string> DataLines = new System.Collections.Generic.List<string>();
        /// <summary>
        /// Heading buffer reused for every WriteTextBlock call, so it is cleared before each fill.
        /// </summary>
        System.Collections.Generic.List<string> TextLines = new System.Collections.Generic.List<string>();

        public BlockDetailedFriction(CDoc doc)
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
            FullFileName = this.GetDocument().ArgumentList[0].Trim() + "\\friction_detail.dat";

            // Without the data file neither pass does anything, so Sec_31 is never set and nothing
            // is printed.
            if (!System.IO.File.Exists(FullFileName))
            {
                return;
            }
            // The first pass only records that the section has data; the print pass then writes it
            // only while Sec_31 is true.
            if (!this.GetDocument().PrintStatus)
            {
                this.GetDocument().Sec_31 = true;
            }
            if (this.GetDocument().PrintStatus)
            {
                if (!this.GetDocument().Sec_31) { return; }
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 1, 0, 1, 0);
                GeneralDataBlock.WriteBlankLine(1);
                TextLines.Clear();
                TextLines.Add(" 31 - DETAILED FRICTION AND LONGTERM STRESS LOSSES");
                GeneralDataBlock.WriteTextBlock(TextLines);
                GeneralDataBlock.WriteBlankLine(1);
            }

            // Tendons are read in both passes but written only when printing; a tendon absent from
            // the file gives an empty list, and WriteBlock11 writes nothing for it.
            string name = "TENDON_A";
            int nCommentLines = 0;
            string EndOfBlockString = "NOTE";

            DataLines = ReadBlockData(name, nCommentLines, EndOfBlockString, FullFileName);

            if (this.GetDocument().PrintStatus)
            {
                WriteBlock11(DataLines, name);
            }

            name = "TENDON_B";
            
            DataLines = ReadBlockData(name, nCommentLines, EndOfBlockString, FullFileName);

            if (this.GetDocument().PrintStatus)
            {
                WriteBlock11(DataLines, name);
            }
            
            name = "TENDON_C";
            
            DataLines = ReadBlockData(name, nCommentLines, EndOfBlockString, FullFileName);

            if (this.GetDocument().PrintStatus)
            {
                WriteBlock11(DataLines, name);
            }
        }

        /// <summary>
        /// Opens the file afresh on each call and skips blank lines. Collecting starts after the
        /// first line whose space-free text begins with the space-free, upper-cased name; that
        /// header line is not kept. It stops at the next TENDON_B or TENDON_C header. The file line
        /// itself is not upper-cased, so the match is case-sensitive on its side.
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
                // This end test runs before the start test, and isWithinBlock is still false at
                // the wanted header, so that header opens the block rather than closing it.
                if (CurrentLine.Trim().Replace(" ", "").StartsWith("TENDON_B") || CurrentLine.Trim().Replace(" ", "").StartsWith("TENDON_C"))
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
            // A block shorter than nCommentLines comes back empty instead of making RemoveRange
            // throw; with 0 nothing is dropped.
            if (DataLinesQueue.Count >= nCommentLines) 
            { DataLinesQueue.RemoveRange(0, nCommentLines); }
            else
            { DataLinesQueue.Clear(); }

            string TempStr = "";
            // Everything from the first line containing EndOfBlockString onward is removed
            // (case-sensitive, anywhere in the line).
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

        public void WriteBlock11(System.Collections.Generic.List<string> DataLines, string Name)
        {
            if (DataLines.Count == 0) { return; }
            TextLines.Clear();
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Add(Name);
            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            string[] delimiters = new string[] { " " };
            string[] SpanLine;
            string[] SpanLine1;


            int nGroup = DataLines.Count / 24;
            string SpanNo;
            string SpanNo1;

            // Groups go two per table, side by side. With nGroup 3, i = 0 writes groups 0 and 1,
            // and at i = 2 (equal to nGroup - 1) the loop breaks. The block below then writes
            // group 2 alone.
            for (int i = 0; i < nGroup; i=i+2)
            {
                if (i == (nGroup - 1)) { break; }
                this.GetDocument().myWriter.WriteLine("~DATA_TAB");
                this.GetDocument().myWriter.WriteLine(" ");
                this.GetDocument().myWriter.WriteLine("000");
                // This count must equal the number of widths and header cells that follow (9
                // here).
                this.GetDocument().myWriter.WriteLine("9");
                this.GetDocument().myWriter.WriteLine("7 8 9 9 9 8 9 9 9");
                this.GetDocument().myWriter.WriteLine("XL X Initial^Stress Longterm^Loss Final^Stress X Initial^Stress Longterm^Loss Final^Stress");
                if (GetDocument().Unit == "US")
                {
                    GetDocument().myWriter.WriteLine("^ ft ksi ksi ksi ft ksi ksi ksi");
                }
                else if (GetDocument().Unit == "SI")
                {
                    GetDocument().myWriter.WriteLine("^ m MPa MPa Mpa m MPa MPa MPa");
                }
                else
                {
                    GetDocument().myWriter.WriteLine("^ m T/cm2 T/cm2 T/cm2 m T/cm2 T/cm2 T/cm2");
                }
                
                // Cells on a row are separated by spaces, so spaces in the label become ^ and a
                // lone ^ fills an empty cell.
                SpanNo = DataLines[i * 24].Replace(" ", "^");
                SpanNo1 = DataLines[(i + 1) * 24].Replace(" ", "^");
                this.GetDocument().myWriter.WriteLine("^ " + SpanNo + " ^ ^ ^ " + SpanNo1 + " ^ ^ ^");
                for (int j = 0; j < 21; j++)
                {
                    SpanLine = DataLines[i * 24 + j + 3].Split(delimiters, System.StringSplitOptions.RemoveEmptyEntries);
                    SpanLine1 = DataLines[(i + 1) * 24 + j + 3].Split(delimiters, System.StringSplitOptions.RemoveEmptyEntries);

                    // Row is all five left values, then right values 1 to 4; the right group's
                    // first value has no column in the header.
                    this.GetDocument().myWriter.WriteLine(SpanLine[0].Trim().Replace(" ", "^") + " " +
                        SpanLine[1].Trim().Replace(" ", "^") + " " +
                        SpanLine[2].Trim().Replace(" ", "^") + " " +
                        SpanLine[3].Trim().Replace(" ", "^") + " " +
                        SpanLine[4].Trim().Replace(" ", "^") + " " +
                        SpanLine1[1].Trim().Replace(" ", "^") + " " +
                        SpanLine1[2].Trim().Replace(" ", "^") + " " +
                        SpanLine1[3].Trim().Replace(" ", "^") + " " +
                        SpanLine1[4].Trim().Replace(" ", "^"));
                }
                this.GetDocument().myWriter.WriteLine("~END_DATA_TAB");

                
            }
            // IEEERemainder is non-zero exactly for odd nGroup (3 gives -1, 5 gives 1), the case
            // where the pairing loop left the last group unwritten.
            if (System.Math.IEEERemainder(nGroup, 2) !=0)
            {
                this.GetDocument().myWriter.WriteLine("~DATA_TAB");
                this.GetDocument().myWriter.WriteLine(" ");
                this.GetDocument().myWriter.WriteLine("000");
                this.GetDocument().myWriter.WriteLine("5");
                this.GetDocument().myWriter.WriteLine("7 8 9 9 9");
                this.GetDocument().myWriter.WriteLine("XL X Initial^Stress Longterm^Loss Final^Stress");
                if (GetDocument().Unit == "US")
                {
                    GetDocument().myWriter.WriteLine("^ ft ksi ksi ksi");
                }
                else if (GetDocument().Unit == "SI")
                {
                    GetDocument().myWriter.WriteLine("^ m MPa MPa MPa");
                }
                else
                {
                    GetDocument().myWriter.WriteLine("^ m T/cm2 T/cm2 T/cm2");
                }
                SpanNo = DataLines[(nGroup - 1) * 24].Replace(" ", "^");
                this.GetDocument().myWriter.WriteLine("^ " + SpanNo + " ^ ^ ^ ");
                for (int j = 0; j < 21; j++)
                {
                    SpanLine = DataLines[(nGroup - 1) * 24 + j + 3].Split(delimiters, System.StringSplitOptions.RemoveEmptyEntries);

                    this.GetDocument().myWriter.WriteLine(SpanLine[0].Trim().Replace(" ", "^") + " " +
                        SpanLine[1].Trim().Replace(" ", "^") + " " +
                        SpanLine[2].Trim().Replace(" ", "^") + " " +
                        SpanLine[3].Trim().Replace(" ", "^") + " " +
                        SpanLine[4].Trim().Replace(" ", "^"));
                }
                this.GetDocument().myWriter.WriteLine("~END_DATA_TAB");
            }
        }
    }
}
