using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;

namespace PTReportGenerator
{
    class BlockDetailedShears
    {
        public CDoc myDoc;
        private StreamReader myReader;
        private List<string> DataLines = new List<string>();
        private List<string> TextLines = new List<string>();
        public BlockDetailedShears(CDoc doc)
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
            FileName = GetDocument().ArgumentList[0].Trim() +  "\\shears.dat";
            // Without the file, neither pass touches Sec_24.
            if (!File.Exists(FileName)) return;

            if (!(GetDocument().PrintStatus))
            {
                GetDocument().Sec_24 = true;
            }

            if ((GetDocument().PrintStatus))
            {
                if (!GetDocument().Sec_24)return;
                
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 1, 0, 1, 0);
                GeneralDataBlock.WriteBlankLine(1);
                

                TextLines.Clear();
                TextLines.Add(" 24 - DETAILED SHEARS");
                GeneralDataBlock.WriteTextBlock(TextLines);
                GeneralDataBlock.WriteBlankLine(1);

                // Tables come out in a fixed order: left cantilever, spans 1 to nSpan, then right
                // cantilever. A cantilever appears only when its flag equals exactly 1.
                if (GetDocument().LeftCL == 1)
                {
                    DataLines = ReadBlockData("LEFT CANTILEVER", 2, "NOTE", FileName);

                    if ((DataLines != null) && (DataLines.Count > 0) && (GetDocument().PrintStatus))
                    {
                        WriteBlock11(DataLines, "CL");
                    }
                }

                for (int i=1; i <= GetDocument().nSpan; i++)
                {
                    // The name is compared with spaces removed, so "SPAN =1" matches a data line
                    // written as "SPAN=1" or "SPAN = 1".
                    DataLines = ReadBlockData("SPAN =" + i.ToString().Trim(), 2, "NOTE", FileName);

                    if ((DataLines != null) && (DataLines.Count > 0) && (GetDocument().PrintStatus))
                    {
                        WriteBlock11(DataLines, "SPAN " + i.ToString().Trim());
                    }
                }

                if (GetDocument().RightCL == 1)
                {
                    DataLines = ReadBlockData("RIGHT CANTILEVER", 2, "NOTE", FileName);

                    if ((DataLines != null) && (DataLines.Count > 0) && (GetDocument().PrintStatus))
                    {
                        WriteBlock11(DataLines, "CR");
                    }
                }
                 

               
            }



        }

        /// <summary>
        /// Starts at the first line that, with spaces removed, begins with the name. Stops at the
        /// next line beginning with SPAN or RIGHTCANTILEVER. So the left cantilever and each span
        /// end where the next span or the right cantilever begins, and the right cantilever runs to
        /// end of file. Then 2 header lines are dropped and everything from the first "NOTE" line
        /// is cut. If too few lines are left for the header, the result is empty.
        /// </summary>
        public List<string> ReadBlockData(string name, int nCommentLines, string EndOfBlockString, string FileName)
        {
            List<string> newList = new List<string>();
            string newLine = "";
            bool startReadingFlag = false;

            myReader = new StreamReader(FileName);
            while (!myReader.EndOfStream)
            {
                newLine = myReader.ReadLine();
                if (newLine.Trim() == "") continue;

                // This test runs before the start test but breaks only once reading has begun.
                // That lets the matching SPAN line itself start the block.
                if ((newLine.Trim().Replace(" ", "").StartsWith("SPAN")) || (newLine.Trim().Replace(" ", "").StartsWith("RIGHTCANTILEVER")))
                {
                    if (startReadingFlag) break;
                }

                if ((newLine.Trim().Replace(" ", "").StartsWith(name.Replace(" ", "").ToUpper())) && (!startReadingFlag))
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

        public void WriteBlock11(List<string> DataLines, string SpanName)
        {
            // The split is on spaces only, so each row must hold at least 9 tokens in PTMode 1 or
            // 7 otherwise, or indexing throws IndexOutOfRangeException.
            string[] splitChars = { " " };
            string[] tmpArray;

            if (DataLines.Count == 0) return;

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add(SpanName);
            GeneralDataBlock.WriteTextBlock(TextLines);

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);

            if (GetDocument().PTMode == 1)
            {
                GetDocument().myWriter.WriteLine("~DATA_TAB");
                GetDocument().myWriter.WriteLine(" ");
                GetDocument().myWriter.WriteLine("000");
                GetDocument().myWriter.WriteLine("9");
                GetDocument().myWriter.WriteLine("7 7 11 11 11 11 11 11 11");
                // A "^" inside a header name stands for a space within one column, so "LL^Min"
                // stays a single header.
                GetDocument().myWriter.WriteLine("XL X SW SDL XL LL^Min LL^Max PT Secondary");

                if (GetDocument().Unit == "US")
                {
                    GetDocument().myWriter.WriteLine("^ ft k k k k k k k");
                }
                else if (GetDocument().Unit == "SI")
                {
                    // "US" gives ft and k, "SI" gives m and kN, and any other unit gives m and T.
                    GetDocument().myWriter.WriteLine("^ m kN kN kN kN kN kN kN");
                }
                else
                {
                    GetDocument().myWriter.WriteLine("^ m T T T T T T T");
                }

                foreach (string line in DataLines)
                {
                    tmpArray = line.Split(splitChars, StringSplitOptions.RemoveEmptyEntries );

                    GetDocument().myWriter.WriteLine(tmpArray[0].Trim().Replace(" ", "^") + " " + tmpArray[1].Trim().Replace(" ", "^") + " " +
                                                     tmpArray[2].Trim().Replace(" ", "^") + " " + tmpArray[3].Trim().Replace(" ", "^") + " " +
                                                     tmpArray[4].Trim().Replace(" ", "^") + " " + tmpArray[5].Trim().Replace(" ", "^") + " " +
                                                     tmpArray[6].Trim().Replace(" ", "^") + " " + tmpArray[7].Trim().Replace(" ", "^") + " " +
                                                     tmpArray[8].Trim().Replace(" ", "^"));

                }

            }
            else
            {

                GetDocument().myWriter.WriteLine("~DATA_TAB");
                GetDocument().myWriter.WriteLine(" ");
                GetDocument().myWriter.WriteLine("000");
                GetDocument().myWriter.WriteLine("7");
                GetDocument().myWriter.WriteLine("7 7 11 11 11 11 11");
                GetDocument().myWriter.WriteLine("XL X SW SDL XL LL^Min LL^Max");

                if (GetDocument().Unit == "US")
                {
                    GetDocument().myWriter.WriteLine("^ ft k k k k k");
                }
                else if (GetDocument().Unit == "SI")
                {
                    GetDocument().myWriter.WriteLine("^ m kN kN kN kN kN");
                }
                else
                {
                    GetDocument().myWriter.WriteLine("^ m T T T T T");
                }

                foreach (string line in DataLines)
                {
                    tmpArray = line.Split(splitChars, StringSplitOptions.RemoveEmptyEntries  );
                    GetDocument().myWriter.WriteLine(tmpArray[0].Trim().Replace(" ", "^") + " " + tmpArray[1].Trim().Replace(" ", "^") + " " +
                                                     tmpArray[2].Trim().Replace(" ", "^") + " " + tmpArray[3].Trim().Replace(" ", "^") + " " +
                                                     tmpArray[4].Trim().Replace(" ", "^") + " " + tmpArray[5].Trim().Replace(" ", "^") + " " +
                                                     tmpArray[6].Trim().Replace(" ", "^"));


                }
            }
            

            GetDocument().myWriter.WriteLine("~END_DATA_TAB");

        }

    }
}
