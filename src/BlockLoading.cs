/*
 * Turns the input-loading sections of an analysis output folder into report text, written through
 * the document's writer. ProcessBlock runs in two modes chosen by PrintStatus. With it false, the
 * method only records which sections have data by setting the Sec_3 flags on the document. With it
 * true, it writes a heading and prints each section whose flag is already set, so the false pass
 * must run first for anything to print. Each section is pulled out of a text file by ReadBlockData
 * and reshaped by WriteBlock31 or WriteBlock32 into a ~DATA_TAB table with one row per loading
 * line.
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
    class BlockLoading
    {
        //---------------------------------------------------------------------
        struct LoadingInfo
        {
            /// <summary>
            /// One parsed loading row, kept as text tokens from the file. The struct's strings
            /// start as null, so the writers assign Span, Class and Type from each row and reset
            /// the value fields to " " before filling them.
            /// </summary>
            public string Span;
            public string Class;     //DL LL SDL
            public string Type;      //U P C M V Z L R
            public string W;         //k/ft2
            public string P1;        //k/ft
            public string P2;        //k/ft
            public string A;         //ft
            public string B;         //ft
            public string C;         //ft
            public string F;         //kip
            public string M;         //k-ft
            /// <summary>
            /// Set only by WriteBlock32: from token 10 when Class is "LL", otherwise " ".
            /// </summary>
            public string RF;        //LL only
        }

        //---------------------------------------------------------------------
        public CDoc myDoc;
        /// <summary>
        /// Reassigned on every ReadBlockData call and closed before that method returns.
        /// </summary>
        StreamReader myReader;
        /// <summary>
        /// Holds the lines of whichever section was read last; ProcessBlock overwrites it for each
        /// section.
        /// </summary>
        List<string> DataLines = new List<string>();
        /// <summary>
        /// Heading lines passed to WriteTextBlock. The write methods clear it first, but
        /// ProcessBlock appends the section 3 heading without clearing.
        /// </summary>
        List<string> TextLines = new List<string>();
        

        //---------------------------------------------------------------------
        public BlockLoading(CDoc doc)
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
            // The first argument is taken as the folder holding the analysis output, and the file
            // name is joined to it with a backslash.
            string BlockFileName = GetDocument().ArgumentList[0].Trim() + "\\blk3.dat";
            // Without blk3.dat neither pass does anything, so no section 3 flag is set and nothing
            // of section 3 is printed.
            if (File.Exists(BlockFileName) == false) return;

            // Gathering pass: the presence of blk3.dat alone marks section 3 as present.
            if (GetDocument().PrintStatus == false)
            {
                GetDocument().Sec_3 = true;
            }

            if (GetDocument().PrintStatus == true)
            {
                // In the print pass, a section 3 that the gathering pass did not mark is skipped
                // whole, including 3.1 and 3.2.
                if (GetDocument().Sec_3 == false) return;
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 1, 0, 1, 0);
                GeneralDataBlock.WriteBlankLine(1);
                TextLines.Add("3 - INPUT APPLIED LOADING");
                GeneralDataBlock.WriteTextBlock(TextLines);
            }

            // Section 3.1 is the rows after the "3.1 -" header, minus the first 4 lines, up to the
            // first line starting with "--".
            DataLines = ReadBlockData("3.1 -",4, "--", BlockFileName);

            if (DataLines != null && DataLines.Count > 0)
            {
                if (GetDocument().PrintStatus == true) WriteBlock31(DataLines); 
                // In the gathering pass only the flag is set; WriteBlock31 checks it in the print
                // pass.
                if (GetDocument().PrintStatus == false) GetDocument().Sec_3_1 = true;
            }

            if (GetDocument().PrintStatus == true)
            {
                // The general "3 -" text is printed as raw lines without table conversion, after
                // dropping 6 leading lines and cutting at "--".
                DataLines = ReadBlockData("3 -",6, "--", BlockFileName);
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
                GeneralDataBlock.WriteBlankLine(1);
                GeneralDataBlock.WriteTextBlock(DataLines);
            }

            // Section 3.2 comes from a second file. If that file is missing the method stops here:
            // Sec_3_2 is never set, while 3 and 3.1 are unaffected.
            BlockFileName = GetDocument().ArgumentList[0].Trim() + "\\compiled_load.int";
            if (File.Exists(BlockFileName) == false) return;

            // Only 2 leading lines are dropped before the 3.2 rows.
            DataLines = ReadBlockData("3.2 -",2, "--", BlockFileName);
            if (DataLines != null && DataLines.Count > 0)
            {
                if (GetDocument().PrintStatus == true) WriteBlock32(DataLines);
                if (GetDocument().PrintStatus == false) GetDocument().Sec_3_2 = true;
            }
        }

        //---------------------------------------------------------------------
        public List<string> ReadBlockData(string name, int nCommentLines, string EndOfBlockString, string FileName)
        {
            // Collecting starts after the first line that contains the upper-cased name; that
            // header line is not kept and blank lines are never collected. Collecting stops at the
            // next line beginning with "3.1", or at end of file. The first nCommentLines lines are
            // then dropped, and the list is cut at the first line whose trimmed text begins with
            // EndOfBlockString. If no header is found, the result is an empty list. Example: name
            // "3.1 -", nCommentLines 4, lines after the header a, b, c, d, r1, r2, "--x", r3 gives
            // r1, r2.
            List<string> TempList = new List<string>();

            string Temp = "";
            bool FirstFound = false;
            myReader = new StreamReader(FileName);
            while (myReader.EndOfStream == false)
            {
                Temp = myReader.ReadLine();
                if (Temp.Trim() == "") continue;
                // The stop test applies only once a header has been found, so the "3.1 -" header
                // does not end its own section. For any other name, the section ends just before
                // section 3.1.
                if (Temp.Trim().StartsWith("3.1"))
                {
                    if (FirstFound == true) break;
                }
                // This is a case-sensitive substring test, so the first line anywhere in the file
                // containing the name starts the section. Later matching lines are collected as
                // ordinary lines.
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
            // When fewer lines than nCommentLines were collected nothing is removed, and the short
            // list passes through unchanged.
            if (TempList.Count >= nCommentLines)
            {
                TempList.RemoveRange(0, nCommentLines);
            }

            string Txt = "";
            for (int i = 0; i < TempList.Count; i++)
            {
                Txt = TempList[i];
                // Everything from the end marker onward is discarded, the marker line included;
                // with no marker the list is kept to its end.
                if (Txt.Trim().StartsWith(EndOfBlockString))
                {
                    TempList.RemoveRange(i, TempList.Count - i);
                    break;
                }
            }
            return TempList;
        }

        //---------------------------------------------------------------------
        public void WriteBlock31(List<string> DataLines)
        {
            // Prints section 3.1 as an 11-column table, and does nothing unless the gathering pass
            // set Sec_3_1.
            string[] Delimiter = new string[1] { " " };
            string[] Parts;
            LoadingInfo Loading;

            if (GetDocument().Sec_3_1 == false) return;

            // An empty list prints a one-line notice instead of a table.
            if (DataLines.Count == 0)
            {
                GeneralDataBlock.WriteBlankLine(1);
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
                TextLines.Clear();
                TextLines.Add("No Loading is assigned to the model");
                GeneralDataBlock.WriteTextBlock(TextLines);
                return;
            }

            GeneralDataBlock.WriteBlankLine(1);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("3.1 Loading As Appears in User's Input Screen");
            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            GeneralDataBlock.WriteBlankLine(0);

            // The table block is a fixed sequence: the start marker, two lines written verbatim,
            // the column count, one width per column, the header names, a units row, the data rows
            // and ~END_DATA_TAB. Cells are separated by single spaces, so "^" stands for a space
            // inside a cell and for an empty cell.
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("11");
            GetDocument().myWriter.WriteLine("7 7 7 9 9 9 9 9 9 9 9");
            GetDocument().myWriter.WriteLine("Span Class Type W P1 P2 A B C F M");

            // Any Unit value other than "US" or "SI" gets the third units row.
            if (GetDocument().Unit == "US")
                GetDocument().myWriter.WriteLine("^ ^ ^ k/ft2 k/ft k/ft ft ft ft k k-ft");
            else if (GetDocument().Unit == "SI")
                GetDocument().myWriter.WriteLine("^ ^ ^ kN/m2 kN/m kN/m m m m kN kN-m");
            else
                GetDocument().myWriter.WriteLine("^ ^ ^ T/m2 T/m T/m m m m T T-m");

            // One struct is reused for all rows. The eight value fields are reset on each pass so
            // that values from the previous row cannot leak into a row of another Type.
            Loading = new LoadingInfo();
            foreach (string Temp in DataLines)
            {
                Loading.W = " " ;
                Loading.P1 = " ";
                Loading.P2 = " ";
                Loading.A = " ";
                Loading.B = " ";
                Loading.C = " ";
                Loading.F = " ";
                Loading.M = " ";

                // Splitting on spaces with empty entries removed makes token positions independent
                // of column alignment in the file. A row with fewer tokens than its Type reads
                // throws IndexOutOfRangeException.
                Parts = Temp.Split(Delimiter, StringSplitOptions.RemoveEmptyEntries);
                Loading.Span = Parts[0].Trim();
                Loading.Class = Parts[1].Trim();
                // The single-letter classes L and S are widened for display; any other class is
                // printed as it stands.
                if (Loading.Class == "L") Loading.Class = "LL";
                if (Loading.Class == "S") Loading.Class = "SDL";
                Loading.Type = Parts[2].Trim();

                // Type decides which tokens fill which columns, and an unrecognized Type leaves
                // all eight value cells blank. Example: "1 L P 0.5 2 4" gives the row "1 LL P 0.5
                // ^ ^ 2 4 ^ ^ ^".
                if (Loading.Type == "U")
                {
                    Loading.W = Parts[3].Trim();
                }
                else if (Loading.Type == "P")
                {
                    Loading.W = Parts[3].Trim();
                    Loading.A = Parts[4].Trim();
                    Loading.B = Parts[5].Trim();
                }
                else if (Loading.Type == "C")
                {
                    Loading.A = Parts[3].Trim();
                    Loading.F = Parts[4].Trim();
                }
                else if (Loading.Type == "M")
                {
                    Loading.A = Parts[3].Trim();
                    Loading.M = Parts[4].Trim();
                }
                else if (Loading.Type == "V")
                {
                    Loading.P1 = Parts[3].Trim();
                    Loading.P2 = Parts[4].Trim();
                    Loading.A = Parts[5].Trim();
                    Loading.B = Parts[6].Trim();
                }
                else if (Loading.Type == "Z")
                {
                    Loading.P1 = Parts[3].Trim();
                    Loading.A = Parts[4].Trim();
                    Loading.B = Parts[5].Trim();
                    Loading.C = Parts[6].Trim();
                }
                else if (Loading.Type == "L" || Loading.Type == "R")
                {
                    Loading.P1 = Parts[3].Trim();
                    Loading.A = Parts[4].Trim();
                    Loading.B = Parts[5].Trim();
                }
                // The cell order matches the header line: Span Class Type W P1 P2 A B C F M.
                GetDocument().myWriter.WriteLine(Loading.Span.Replace(" ", "^") + " " + Loading.Class.Replace(" ", "^") + " " + Loading.Type.Replace(" ", "^") + " " +
                                                Loading.W.Replace(" ", "^") + " " + Loading.P1.Replace(" ", "^") + " " + Loading.P2.Replace(" ", "^") + " " + Loading.A.Replace(" ", "^") + " " + Loading.B.Replace(" ", "^") + " " + Loading.C.Replace(" ", "^") + " " +
                                                Loading.F.Replace(" ", "^") + " " + Loading.M.Replace(" ", "^"));
            }
            // Closes the table opened by ~DATA_TAB above.
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }

        //---------------------------------------------------------------------
        public void WriteBlock32(List<string> DataLines)
        {
            // Prints section 3.2 as an 11-column table. Unlike 3.1, values sit at fixed token
            // positions: P1 at 3, P2 at 4, F at 5, M at 6, A at 7, B at 8, C at 9 and the
            // reduction factor at 10. Type only decides which of them are shown.
            string[] Delimiter = new string[1] { " " };
            string[] Parts;
            LoadingInfo Loading;

            // Nothing is written unless the gathering pass set Sec_3_2.
            if (GetDocument().Sec_3_2 == false) return;

            if (DataLines.Count == 0)
            {
                GeneralDataBlock.WriteBlankLine(1);
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
                TextLines.Clear();
                TextLines.Add("No Loading is assigned to the model");
                GeneralDataBlock.WriteTextBlock(TextLines);
                return;
            }

            GeneralDataBlock.WriteBlankLine(1);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("3.2 Compiled loads");
            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            GeneralDataBlock.WriteBlankLine(0);

            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("11");
            GetDocument().myWriter.WriteLine("7 7 7 9 9 9 9 9 9 9 9");
            GetDocument().myWriter.WriteLine("Span Class Type P1 P2 F M A B C Reduction^Factor");
            if (GetDocument().Unit == "US")
                GetDocument().myWriter.WriteLine("^ ^ ^ k/ft k/ft k k-ft ft ft ft %");
            else if (GetDocument().Unit == "SI")
                GetDocument().myWriter.WriteLine("^ ^ ^ kN/m kN/m kN kN-m m m m %");
            else
                GetDocument().myWriter.WriteLine("^ ^ ^ T/m T/m T T-m m m m %");

            Loading = new LoadingInfo();
            foreach (string Temp in DataLines)
            {
                Loading.W = " ";
                Loading.P1 = " ";
                Loading.P2 = " ";
                Loading.A = " ";
                Loading.B = " ";
                Loading.C = " ";
                Loading.F = " ";
                Loading.M = " ";

                Parts = Temp.Split(Delimiter, StringSplitOptions.RemoveEmptyEntries);
                Loading.Span = Parts[0].Trim();
                Loading.Class = Parts[1].Trim();
                // Class is printed as read, without the L/S widening of section 3.1, and the "LL"
                // test below needs the exact text "LL".
                Loading.Type = Parts[2].Trim();

                if (Loading.Type == "U")
                {
                    // For U the load goes to the P1 column, since this table has no W column.
                    Loading.P1 = Parts[3].Trim();
                }
                else if (Loading.Type == "P")
                {
                    Loading.P1 = Parts[3].Trim();
                    Loading.A = Parts[7].Trim();
                    Loading.B = Parts[8].Trim();
                }
                else if (Loading.Type == "C")
                {
                    // Example: "2 LL C 0 0 10 0 5 0 0 100" gives A = 5 from token 7, F = 10 from
                    // token 5 and RF = 100. It is printed as "2 LL C ^ ^ 10 ^ 5 ^ ^ 100".
                    Loading.A = Parts[7].Trim();
                    Loading.F = Parts[5].Trim();
                }
                else if (Loading.Type == "M")
                {
                    Loading.A = Parts[7].Trim();
                    Loading.M = Parts[6].Trim();
                }
                else if (Loading.Type == "V")
                {
                    Loading.P1 = Parts[3].Trim();
                    Loading.P2 = Parts[4].Trim();
                    Loading.A = Parts[7].Trim();
                    Loading.B = Parts[8].Trim();
                }
                else if (Loading.Type == "Z")
                {
                    Loading.P1 = Parts[3].Trim();
                    Loading.A = Parts[7].Trim();
                    Loading.B = Parts[8].Trim();
                    Loading.C = Parts[9].Trim();
                }
                else if (Loading.Type == "L" || Loading.Type == "R")
                {
                    Loading.P1 = Parts[3].Trim();
                    Loading.A = Parts[7].Trim();
                    Loading.B = Parts[8].Trim();
                }
                // A row of class LL must have at least 11 tokens to supply a reduction factor;
                // every other class gets a blank cell.
                if (Loading.Class == "LL")
                {
                    Loading.RF = Parts[10].Trim();
                }
                else
                {
                    Loading.RF = " ";
                }
                // The cell order follows the 3.2 header (P1 P2 F M A B C, then reduction factor),
                // which differs from the 3.1 order.
                GetDocument().myWriter.WriteLine(Loading.Span.Replace(" ", "^") + " " + Loading.Class.Replace(" ", "^") + " " + Loading.Type.Replace(" ", "^") + " " +
                                                Loading.P1.Replace(" ", "^") + " " + Loading.P2.Replace(" ", "^") + " " + Loading.F.Replace(" ", "^") + " " + Loading.M.Replace(" ", "^") + " " +
                                                Loading.A.Replace(" ", "^") + " " + Loading.B.Replace(" ", "^") + " " + Loading.C.Replace(" ", "^") + " " + Loading.RF.Replace(" ", "^"));
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }

    }
}
