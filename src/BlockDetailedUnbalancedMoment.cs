/*
 * Builds section 32 of the report, the unbalanced moment reinforcement tables, but only when
 * StructuralSystem is 2. A non-printing ProcessBlock call just sets the section flags. A printing
 * call reads numbered blocks "32.1 - ", "32.2 - ", and so on from the _unb.und file and, if
 * redistributed, from the _unb_rds.und file, one block per call to ReadBlockData, until a block
 * comes back empty. ReadBlockData stores the load combination name in a field, and WriteBlock321
 * prints that name above each eleven-column table, so each write must follow the read of its own
 * block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;


namespace PTReportGenerator
{
    public class BlockDetailedUnbalancedMoment
    {
        public CDoc myDoc;
        /// <summary>
        /// Reopened for every block read and closed before ReadBlockData returns.
        /// </summary>
        private StreamReader myReader;

        private List<string> DataLines = new List<string>();
        private List<string> TextLines = new List<string>();
        /// <summary>
        /// Set by ReadBlockData when it finds a block header and read by WriteBlock321, so it
        /// always holds the name from the most recent successful header match.
        /// </summary>
        private string LoadCombinationName = "";

        public BlockDetailedUnbalancedMoment(CDoc doc)
        {
            myDoc = doc;
        }

        private CDoc GetDocument()
        {
            return myDoc;
        }

        /// <summary>
        /// For StructuralSystem 2, either sets Sec_32 and its subsection flags, or prints 32.1 and
        /// then 32.2 with their tables.
        /// </summary>
        public void ProcessBlock()
        {
            string FileName = "";

            if (GetDocument().StructuralSystem != 2)
                return;

            // if print status is false, skip and just set the status to true
            if (GetDocument().PrintStatus == false)
            {
                // Unlike section 26, these flags are set without checking that any .und file
                // exists, so the print pass can print headers over an empty section.
                GetDocument().Sec_32 = true;

                GetDocument().Sec_32_1 = true;
                if (GetDocument().Redistributed == 1)
                    GetDocument().Sec_32_2 = true;

                return;
            }

            // header for section 32
            if (GetDocument().PrintStatus == true)
            {
                // Printing depends on an earlier non-printing call having set Sec_32.
                if (GetDocument().Sec_32 == false)
                    return;

                // print the header for section 32
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 1, 0, 1, 0);
                GeneralDataBlock.WriteBlankLine(1);

                TextLines.Clear();
                TextLines.Add(" 32 - Unbalanced Moment Reinforcement");
                GeneralDataBlock.WriteTextBlock(TextLines);
                GeneralDataBlock.WriteBlankLine(1);
            }

            // section 32.1 - unbalanced - no redistribution
            if (GetDocument().Sec_32_1 == true)
            {
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
                TextLines.Clear();
                TextLines.Add("32.1 Unbalanced Moment Reinforcement - No Redistribution");
                GeneralDataBlock.WriteTextBlock(TextLines);
                GeneralDataBlock.WriteBlankLine(1);

                // name of the file
                FileName = GetDocument().ArgumentList[0].Trim() + "\\" + GetDocument().ArgumentList[1].Trim() + "_unb.und";

                // check whether the looking for file exists
                if (File.Exists(FileName))
                {
                    // loop through all the case data
                    int nCount = 0;
                    // Ends when ReadBlockData finds no "32.n - " header; for example, a file with
                    // blocks 1 and 2 stops at nCount 3.
                    while (true)
                    {
                        nCount++;
                        // Each call reopens the file and scans it from the start. The trailing " -
                        // " keeps "32.1 - " from matching the header "32.10 - ".
                        DataLines = ReadBlockData("32." + nCount.ToString() + " - ", 2, "NOTE", FileName);
                        if (DataLines == null || DataLines.Count <= 0)
                            break;
                        if (GetDocument().PrintStatus == true)
                            WriteBlock321(DataLines, 0);
                    }
                }

            }

            // section 32.2 - unbalanced - redistribution
            if (GetDocument().Sec_32_2 == true)
            {
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
                TextLines.Clear();
                TextLines.Add("32.2 Unbalanced Moment Reinforcement - Redistributed");
                GeneralDataBlock.WriteTextBlock(TextLines);
                GeneralDataBlock.WriteBlankLine(1);

                // name of the file
                FileName = GetDocument().ArgumentList[0].Trim() + "\\" + GetDocument().ArgumentList[1].Trim() + "_unb_rds.und";

                // check whether the looking for file exists
                if (File.Exists(FileName))
                {
                    // loop through all the case data
                    int nCount = 0;
                    while (true)
                    {
                        nCount++;
                        // Same numbered-block scan as 32.1, applied to the redistributed file and
                        // printed with redist 1.
                        DataLines = ReadBlockData("32." + nCount.ToString() + " - ", 2, "NOTE", FileName);
                        if (DataLines == null || DataLines.Count <= 0)
                            break;
                        if (GetDocument().PrintStatus == true)
                            WriteBlock321(DataLines, 1);
                    }
                }
            }

        } // end of process block

        /// <summary>
        /// Finds the first line containing the upper-cased name, ignoring case on that side only.
        /// It takes the load combination name from that line and collects the following non-blank
        /// lines up to the next line starting with "32.". It then skips nCommentLines lines and
        /// cuts at the first line containing EndOfBlockString.
        /// </summary>
        public List<string> ReadBlockData(string name, int nCommentLines, string EndOfBlockString, string FileName)
        {
            // Read the unbalanced moment information from .und
            // skip first nCommentLines # of lines after headername

            List<string> DataBlock = new List<string>();
            string LineRead = "";
            bool Status = false;

            string[] ThisLine;
            string[] split = { "-" };

            // open the "read" file
            myReader = new StreamReader(FileName);

            // loop through the length of the data file
            while (myReader.EndOfStream != true)
            {
                // read one line of file, skip empty lines
                LineRead = myReader.ReadLine();
                if (LineRead.Trim() == "")
                    continue;

                // check the start of another keyword
                // "32.1 - ..."
                // "32.2 - ..."
                if (LineRead.Trim().StartsWith("32."))
                {
                    // Any line starting with "32." ends capture, so each block stops at the header
                    // of the next block.
                    if (Status == true)
                        break;
                }

                // The line itself is not upper-cased, so the comparison is case-sensitive against
                // the line's own text.
                if (LineRead.Contains(name.ToUpper()) && Status == false)
                {
                    // extract the load combination name
                    ThisLine = LineRead.Split(split, StringSplitOptions.RemoveEmptyEntries);
                    // Keeps only the text between the first and second hyphen, untrimmed. For
                    // example, "32.1 - 1.2D+1.6L" gives " 1.2D+1.6L", and a name containing a
                    // hyphen is cut at that hyphen.
                    LoadCombinationName = ThisLine[1];
                    Status = true;
                }
                else if (Status == true)
                {
                    // this is the line containing the data
                    DataBlock.Add(LineRead);
                }
            }
            // close the file when done
            myReader.Close();

            // delete the first comment lines
            if (DataBlock.Count >= nCommentLines)
            {
                DataBlock.RemoveRange(0, nCommentLines);
            }
            else
            {
                // Fewer captured lines than comment lines, including no match at all, return an
                // empty list; that empty list ends the caller's loop.
                DataBlock.Clear();
                return DataBlock;
            }


            // search the end key string
            String LineRead1 = "";
            int ii;
            for (ii = 0; ii < DataBlock.Count; ii++)
            {
                LineRead1 = DataBlock[ii];
                // Unlike the start-of-line test in the lateral moment reader, this cuts at a line
                // containing "NOTE" anywhere, with case counting.
                if (LineRead1.Trim().Contains(EndOfBlockString))
                {
                    // remove all remaining lines after this
                    DataBlock.RemoveRange(ii, DataBlock.Count - ii);
                    break;
                }
            }

            return DataBlock;

        }  // end fo read block

        /// <summary>
        /// Prints one block as an eleven-column table; redist 0 checks Sec_32_1 and redist 1 checks
        /// Sec_32_2.
        /// </summary>
        public void WriteBlock321(List<string> DataLines, int redist)
        {
            // A redist value other than 0 or 1 passes both checks.
            if (GetDocument().Sec_32_1 == false && redist == 0)
                return;
            if (GetDocument().Sec_32_2 == false && redist == 1)
                return;

            if (DataLines.Count == 0)
                return;

            // now print the data
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            TextLines.Clear();
            // Relies on the LoadCombinationName set by the ReadBlockData call that produced
            // DataLines.
            TextLines.Add("Load Combination: " + LoadCombinationName);
            GeneralDataBlock.WriteTextBlock(TextLines);

            // datatab command
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("11");
            GetDocument().myWriter.WriteLine("5 7 7 7 7 10 10 8 8 5 5");
            // Eleven heading tokens match the column count of eleven, with ^ joining words inside
            // a cell.
            GetDocument().myWriter.WriteLine("Joint Gamma^Left Gamma^Right Width^Left Width^Right Moment^Left Moment^Right As^Top As^Bot n^Bar^Top n^Bar^Bot");
            // write the units line
            if (GetDocument().Unit == "US")
            {
                GetDocument().myWriter.WriteLine("^ ^ ^ ft ft k-ft k-ft in2 in2 ^ ^");
            }
            else if (GetDocument().Unit == "SI")
            {
                GetDocument().myWriter.WriteLine("^ ^ ^ m m kN-m kN-m mm2 mm2 ^ ^");
            }
            else
            {
                // Any Unit other than "US" or "SI" uses m, T-m and cm2.
                GetDocument().myWriter.WriteLine("^ ^ ^ m m T-m T-m cm2 cm2 ^ ^");
            }


            string[] ThisLine;
            string[] split = { " " };

            // loop through all the lines
            foreach (String LineRead1 in DataLines)
            {
                // Each row needs at least eleven space-separated tokens; extra tokens are dropped,
                // and each written row ends with a trailing space.
                ThisLine = LineRead1.Split(split, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(
                    ThisLine[0].Trim() + " " +
                    ThisLine[1].Trim().Replace(" ", "^") + " " +
                    ThisLine[2].Trim().Replace(" ", "^") + " " +
                    ThisLine[3].Trim().Replace(" ", "^") + " " +
                    ThisLine[4].Trim().Replace(" ", "^") + " " +
                    ThisLine[5].Trim().Replace(" ", "^") + " " +
                    ThisLine[6].Trim().Replace(" ", "^") + " " +
                    ThisLine[7].Trim().Replace(" ", "^") + " " +
                    ThisLine[8].Trim().Replace(" ", "^") + " " +
                    ThisLine[9].Trim().Replace(" ", "^") + " " +
                    ThisLine[10].Trim().Replace(" ", "^") + " ");
            }

            // end of datatab
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");


        }
  
    }   // end of block
}   // end of name
