using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;

namespace PTReportGenerator
{
    class BlockDeflection
    {
        public CDoc myDoc;
        private StreamReader myReader;
        private List<string> DataLines = new List<string>();
        private List<string> TextLines = new List<string>();
        public BlockDeflection(CDoc doc)
        {
            myDoc = doc;
        }

        private CDoc GetDocument()
        {
            return myDoc;
        }

        public void  ProcessBlock()
        {
            string FileName = "";
            // Each call reads the data file again, so the section is skipped silently when the
            // file is absent, in both passes.
            FileName = GetDocument().ArgumentList[0].Trim() +  "\\mspdef.dat";
            if (!File.Exists(FileName)) return;

            // This runs in two passes. The pass with PrintStatus false only records that the
            // section exists. The pass with PrintStatus true prints only sections flagged earlier,
            // so the flagging pass has to run first.
            if (!(GetDocument().PrintStatus))
            {
                GetDocument().Sec_14= true;
            }

            if ((GetDocument().PrintStatus))
            {
                if (!GetDocument().Sec_14)return;
               
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 1, 0, 1, 0);
                GeneralDataBlock.WriteBlankLine(1);
                

                TextLines.Clear();
                TextLines.Add(" 14 - DEFLECTIONS");
                GeneralDataBlock.WriteTextBlock(TextLines);

                GeneralDataBlock.WriteBlankLine(1);

            }

            // Keeps the lines after the "14.1 - " heading, drops 4 header lines, and stops at the
            // first "NOTE" line.
            DataLines = ReadBlockData("14.1 - ", 4, "NOTE", FileName);

            if ((DataLines != null) && (DataLines.Count > 0))
            {
                if (GetDocument().PrintStatus)
                {
                    WriteBlock141(DataLines);
                }
                // Sec_14_1 is set only in the flagging pass. WriteBlock141 returns early without
                // it, so the table appears only after both passes.
                if (!GetDocument().PrintStatus)
                {
                    GetDocument().Sec_14_1 = true;
                }
            }
        }

        /// <summary>
        /// Collects the non-blank lines after the first line containing the upper-cased name.
        /// Collection stops at a later line containing "14.2 -", whatever name was asked for. The
        /// first nCommentLines lines are then dropped, and everything from the first line
        /// containing EndOfBlockString is cut off. If fewer than nCommentLines lines were
        /// collected, the result is empty, never null.
        /// </summary>
        public List<string> ReadBlockData(string name, int nCommentLines, string EndOfBlockString, string FileName)
        {
           List<string>  newList = new List<string>();
            string newLine="";
            bool startReadingFlag = false;

            myReader = new StreamReader(FileName);
            while (!myReader.EndOfStream)
            {
                newLine = myReader.ReadLine();
                if (newLine.Trim() == "") continue;

                // A "14.2 -" line seen before the block starts does not stop the scan, because
                // only an active read breaks.
                if (newLine.Trim().Contains("14.2 -") )
                {
                    if (startReadingFlag) break;
                }
                

                if ((newLine.Contains(name.ToUpper())) && (!startReadingFlag))
                {
                    startReadingFlag = true;
                }
                else if (startReadingFlag)
                {
                    newList.Add(newLine);
                }

            }
            myReader.Close();

            if (newList.Count >= nCommentLines)
                newList.RemoveRange(0, nCommentLines);
            else
                newList.Clear();

            string newstr = "";
            for (int i=0; i < newList.Count; i++)
            {
                newstr = newList[i];
                if (newstr.Trim().Contains(EndOfBlockString))
                {
                    newList.RemoveRange(i, newList.Count - i);
                    break;
                }
            }

            return newList;
        }

        /// <summary>
        /// Each row is split on spaces and parentheses, then rebuilt with every value after the
        /// fourth (PTMode 1) or third (other modes) joined to the next in parentheses. Example:
        /// tokens 2, 0.10, 0.05, 0.12, 0.30, 1200 become "2 0.10 0.05 0.12 0.30(1200) ...". So 12
        /// tokens fill 8 columns in PTMode 1, and 11 tokens fill 7 otherwise. A shorter row throws
        /// IndexOutOfRangeException.
        /// </summary>
        public void WriteBlock141(List<string> DataLines)
        {
            string[] splitChars = { " ", "(", ")" };
            string[] tmpArray;

                if (!GetDocument().Sec_14_1) return;
                if (DataLines.Count == 0) return;

                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
                TextLines.Clear();
                TextLines.Add("14.1 Maximum Span Deflections");
                GeneralDataBlock.WriteTextBlock(TextLines);
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);

                // Table layout: marker, blank line, "000", column count, column widths, header
                // names, unit row, data rows, end marker. The column count, the number of widths
                // and the number of header names must agree.
                GetDocument().myWriter.WriteLine("~DATA_TAB");
                GetDocument().myWriter.WriteLine(" ");
                GetDocument().myWriter.WriteLine("000");

                if (GetDocument().PTMode == 1)
                {
                    GetDocument().myWriter.WriteLine("8");
                    GetDocument().myWriter.WriteLine("8 8 8 8 12 12 12 12");
                    GetDocument().myWriter.WriteLine("Span SW SDL SW+SDL+PT SW+SDL+PT+Creep LL X Total");

                    // "US" gives inches, "SI" gives millimetres, and any other value falls through
                    // to centimetres. The leading "^" fills the Span column, which has no unit.
                    if (GetDocument().Unit == "US")
                    {
                        GetDocument().myWriter.WriteLine("^ in in in in in in in");
                    }
                    else if (GetDocument().Unit == "SI")
                    {
                        GetDocument().myWriter.WriteLine("^ mm mm mm mm mm mm mm");
                    }
                    else
                    {
                        GetDocument().myWriter.WriteLine("^ cm cm cm cm cm cm cm");
                    }

                }
                else
                {
                    GetDocument().myWriter.WriteLine("7");
                    GetDocument().myWriter.WriteLine("8 8 8 12 12 12 12");
                    GetDocument().myWriter.WriteLine("Span SW SDL SW+SDL+Creep LL X Total");

                    if (GetDocument().Unit == "US")
                    {
                        GetDocument().myWriter.WriteLine("^ in in in in in in");
                    }
                    else if (GetDocument().Unit == "SI")
                    {
                        GetDocument().myWriter.WriteLine("^ mm mm mm mm mm mm");
                    }
                    else
                    {
                        GetDocument().myWriter.WriteLine("^ cm cm cm cm cm cm");
                    }
                }
                

                foreach (string line in DataLines)
                {
                    tmpArray = line.Split(splitChars, StringSplitOptions.RemoveEmptyEntries  );

                    if (GetDocument().PTMode == 1)
                    {
                        GetDocument().myWriter.WriteLine(tmpArray[0].Trim() + " " + tmpArray[1].Trim().Replace(" ", "^") + " " +
                                                         tmpArray[2].Trim().Replace(" ", "^") + " " + tmpArray[3].Trim().Replace(" ", "^") + " " +
                                                          tmpArray[4].Trim().Replace(" ", "^") + "(" + tmpArray[5].Trim().Replace(" ", "^") + ") " +
                                                          tmpArray[6].Trim().Replace(" ", "^") + "(" + tmpArray[7].Trim().Replace(" ", "^") + ") " +
                                                          tmpArray[8].Trim().Replace(" ", "^") + "(" + tmpArray[9].Trim().Replace(" ", "^") + ") " +
                                                          tmpArray[10].Trim().Replace(" ", "^") + "(" + tmpArray[11].Trim().Replace(" ", "^") + ")");
                    }
                    else
                    {
                        GetDocument().myWriter.WriteLine(tmpArray[0].Trim() + " " + tmpArray[1].Trim().Replace(" ", "^") + " " +
                                                         tmpArray[2].Trim().Replace(" ", "^") + " " + tmpArray[3].Trim().Replace(" ", "^") +
                                                          "(" + tmpArray[4].Trim().Replace(" ", "^") + ") " +
                                                          tmpArray[5].Trim().Replace(" ", "^") + "(" + tmpArray[6].Trim().Replace(" ", "^") + ") " +
                                                          tmpArray[7].Trim().Replace(" ", "^") + "(" + tmpArray[8].Trim().Replace(" ", "^") + ") " +
                                                          tmpArray[9].Trim().Replace(" ", "^") + "(" + tmpArray[10].Trim().Replace(" ", "^") + ")");
                    }
                }

                GetDocument().myWriter.WriteLine("~END_DATA_TAB");

        }

    }
}
