/*
 * Reads the balanced-loading table from wbal.dat in the folder named by the document's first
 * argument and writes it into the report stream as section 22. ProcessBlock behaves differently
 * depending on PrintStatus: when it is false, it only marks Sec_22 as present; when it is true, it
 * writes the heading, gets the rows from ReadBlockData and passes them to WriteBlock. WriteBlock
 * then writes either a seven-column data table or a message saying there is no loading. All output
 * goes to the document's writer, directly or through the static GeneralDataBlock helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;

namespace PTReportGenerator
{
    class BlockDetailedBalancedLoading
    {
        public CDoc myDoc;
        /// <summary>
        /// Reassigned on every ReadBlockData call and closed before that call returns.
        /// </summary>
        private StreamReader myReader;
        private List<string> DataLines = new List<string>();
        /// <summary>
        /// Collects the heading line across calls; WriteBlock clears it only before writing the
        /// empty-data message.
        /// </summary>
        private List<string> TextLines = new List<string>();

        public BlockDetailedBalancedLoading(CDoc doc)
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
            FileName = GetDocument().ArgumentList[0].Trim() +  "\\wbal.dat";
            // A missing file leaves Sec_22 unchanged, so the section counts as absent in both
            // modes.
            if (!File.Exists(FileName)) return;

            if (!(GetDocument().PrintStatus))
            {
                GetDocument().Sec_22 = true;
            }

            if ((GetDocument().PrintStatus))
            {
                // Printing only goes ahead if the non-printing call set Sec_22 first.
                if (!GetDocument().Sec_22)return;
                
                // Argument order is size 10, bold 1, italic 0, underlined 1, location 0.
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 1 ,0, 1, 0);
                GeneralDataBlock.WriteBlankLine(1);
                
                TextLines.Add( "22 - POST-TENSIONING BALANCED LOADING");
                
                GeneralDataBlock.WriteTextBlock(TextLines);

                // Collects lines after the first one containing "SPAN", skips one more line, and
                // stops before a line starting with "--".
                DataLines = ReadBlockData("SPAN", 1, "--", FileName);

                if ((DataLines != null) && (GetDocument().PrintStatus))
                {
                    WriteBlock(DataLines);
                }
                
                   
               
            }



        }

        /// <summary>
        /// Skips blank lines. Reading starts after the first line containing the upper-cased name;
        /// that line itself is not kept. It stops at the next line starting with "NOTE". The first
        /// nCommentLines kept lines are then dropped, and the list is cut at the first line
        /// starting with EndOfBlockString. For example, the lines "SPAN hdr", "units", "1 a 1 2.5",
        /// "----" give ["1 a 1 2.5"]. Returns null only when the file is missing, and an empty list
        /// when the name is never found.
        /// </summary>
        public List<string> ReadBlockData(string name, int nCommentLines, string EndOfBlockString, string FileName)
        {
            List<string> newList = new List<string>();
            string newLine = "";
            bool startReadingFlag = false;

            if (!File.Exists(FileName)) return null;

            myReader = new StreamReader(FileName);
            while (!myReader.EndOfStream)
            {
                newLine = myReader.ReadLine();
                if (newLine.Trim() == "") continue;

                if (newLine.Trim().StartsWith("NOTE"))
                {
                    // A NOTE line before the start marker is ignored and can still start reading
                    // if it contains the name.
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

            // With fewer kept lines than nCommentLines, nothing is removed.
            if (newList.Count >= nCommentLines)
                newList.RemoveRange(0, nCommentLines);
                
            string newstr = "";
            for (int i=0; i < newList.Count; i++)
            {
                newstr = newList[i];
                if (newstr.Trim().StartsWith(EndOfBlockString))
                {
                    newList.RemoveRange(i, newList.Count - i);
                    break;
                }
            }

            return newList;
        }

        /// <summary>
        /// Writes one table row for each line with at least two space-separated tokens; other lines
        /// are skipped.
        /// </summary>
        public void WriteBlock(List<string> DataLines)
        {
            string[] splitChars = { " "};
            string[] tmpArray;
            LoadingInfo Info;

            if (DataLines.Count == 0)
            {
                GeneralDataBlock.WriteBlankLine(1);
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
                TextLines.Clear();
                TextLines.Add("There is no post-tensioning balanced loading for this model.");
                GeneralDataBlock.WriteTextBlock(TextLines);
                return;
            }

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            GeneralDataBlock.WriteBlankLine(1);

            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            // The header row that follows names seven columns, and each data row below also writes
            // seven fields in that order.
            GetDocument().myWriter.WriteLine("7");
            GetDocument().myWriter.WriteLine("7 7 10 10 10 10 10");
            GetDocument().myWriter.WriteLine("Span Type W F M a b");

            if (GetDocument().Unit == "US")
            {
                GetDocument().myWriter.WriteLine("^ ^ k/ft k k-ft ft ft");
            }
            else if (GetDocument().Unit == "SI")
            {
                GetDocument().myWriter.WriteLine("^ ^ kN/m kN kN-m m m");
            }
            else
            {
                GetDocument().myWriter.WriteLine("^ ^ T/m T T-m m m");
            }

            Info = new LoadingInfo();
            foreach (string line in DataLines)
            {
                // Resets the optional fields for each row so that values from the previous line
                // don't carry over into a type that doesn't set them.
                Info.W = " ";
                Info.A = " ";
                Info.B = " ";
                Info.F = " ";
                Info.M = " ";
                tmpArray = line.Split(splitChars, StringSplitOptions.RemoveEmptyEntries);


                if (tmpArray.GetLength (0) > 1)
                {
                    Info.Span = tmpArray[0].Trim();
                    // Token 1 is skipped; the type code comes from the third token.
                    Info.Type = tmpArray[2].Trim();

                    if (Info.Type == "1")
                    {
                        Info.W = tmpArray[3].Trim();
                    }
                    else if (Info.Type == "2")
                    {
                        Info.F = tmpArray[3].Trim();
                        Info.A = tmpArray[4].Trim();
                    }
                    else if (Info.Type == "3")
                    {
                        Info.W= tmpArray[3].Trim();
                        Info.A = tmpArray[4].Trim();
                        Info.B = tmpArray[5].Trim();
                    }
                    else if (Info.Type == "4")
                    {
                        Info.M = tmpArray[3].Trim();
                        Info.A = tmpArray[4].Trim();
                    }
                    
                    // Blank fields become "^", so every row keeps seven tokens. For example, "1 x
                    // 3 0.5 2.0 6.0" is written as "1 3 0.5 ^ ^ 2.0 6.0".
                    GetDocument().myWriter.WriteLine(Info.Span.Replace(" ", "^") + " " + Info.Type.Replace (" ", "^")+ 
                                                     " " + Info.W.Replace(" ", "^") + " " + Info.F.Replace(" ", "^") +
                                                     " " + Info.M.Replace(" ", "^") + " " + Info.A.Replace(" ", "^") +
                                                     " " + Info.B.Replace(" ", "^")) ;

                }

               
            }

            GetDocument().myWriter.WriteLine("~END_DATA_TAB");


        }

        /// <summary>
        /// Holds one row's fields as text, exactly as read from the file.
        /// </summary>
        private struct LoadingInfo
        {
            public string Span;
            public string Type;
            public string W;
            public string A;
            public string B;
            public string F;
            public string M;
        }
    }
}
