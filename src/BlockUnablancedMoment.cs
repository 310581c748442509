/*
 * Produces report section 16, the unbalanced moment reinforcement tables, only for documents whose
 * StructuralSystem is 2. Like the section 6 block, it runs twice. With PrintStatus off, it just
 * sets Sec_16 and Sec_16_1, plus Sec_16_2 when Redistributed is 1, without looking at any file.
 * With it on, it prints the heading and then one table from each of the _unb.unc and _unb_rds.unc
 * files that exists. ReadBlockData extracts the rows after the 16 - caption, and WriteBlock161
 * writes them as a 13-column ~DATA_TAB block titled 16.1 or 16.2 by its redist argument.
 */
using System.Collections.Generic;
using System.IO;

namespace PTReportGenerator
{
    public class BlockUnablancedMoment
    {
        public CDoc myDoc;
        /// <summary>
        /// Opened and closed within each ReadBlockData call.
        /// </summary>
        StreamReader myReader;
        /// <summary>
        /// Reused for both input files; the second read replaces the first result.
        /// </summary>
        List<string> DataLines = new List<string>();
        List<string> TextLines = new List<string>();

        public BlockUnablancedMoment(CDoc doc) 
        {
            myDoc = doc;
        }
        CDoc GetDocument() { return myDoc; }
        
        public void ProcessBlock()
        {
            string FileName = "";

            if (GetDocument().StructuralSystem != 2) { return; }
            if (!GetDocument().PrintStatus) 
            {
                // Flags come from settings alone, so the heading can print even if neither file
                // exists.
                GetDocument().Sec_16 = true;
                GetDocument().Sec_16_1 = true;
                if (GetDocument().Redistributed == 1) { GetDocument().Sec_16_2 = true; }
                return;
            }            
            if (GetDocument().PrintStatus)
            {
                // The print pass writes nothing unless the non-print pass marked the section.
                if (!GetDocument().Sec_16) { return; }
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 1, 0, 1, 0);
                GeneralDataBlock.WriteBlankLine(1);
                TextLines.Clear();
                TextLines.Add(" 16 - Unbalanced Moment Reinforcement");
                GeneralDataBlock.WriteTextBlock(TextLines);
                GeneralDataBlock.WriteBlankLine(1);
            }
            // Folder and base name come from the first two arguments, e.g. folder out and base job
            // give out\job_unb.unc.
            FileName = GetDocument().ArgumentList[0].Trim() + "\\" + GetDocument().ArgumentList[1].Trim() + "_unb.unc";
            if (File.Exists(FileName)) 
            {
                DataLines = ReadBlockData("16 - ", 2, "NOTE", FileName);
                if (DataLines != null && DataLines.Count > 0 && GetDocument().PrintStatus) { WriteBlock161(DataLines, 0); }
            }
            // The redistributed results come from a second file; their table prints only if
            // Sec_16_2 was set.
            FileName = GetDocument().ArgumentList[0].Trim() + "\\" + GetDocument().ArgumentList[1].Trim() + "_unb_rds.unc";
            if (File.Exists(FileName))
            {
                DataLines = ReadBlockData("16 - ", 2, "NOTE", FileName);                
                if (DataLines != null && DataLines.Count > 0 && GetDocument().PrintStatus) { WriteBlock161(DataLines, 1); }
            }
        }

        /// <summary>
        /// No other caption ends the block here: collection runs from the first line containing
        /// name to end of file, and any later line containing name is kept as data. If fewer than
        /// nCommentLines lines were collected, the result is emptied. The cut happens at the first
        /// line containing EndOfBlockString anywhere in it. Example: the caption, two heading
        /// lines, rows A and B, then a NOTE line give A, B.
        /// </summary>
        public List<string> ReadBlockData(string name, int nCommentLines, string EndOfBlockString, string FileName)
        {
            List<string> Result = new List<string>();
            string DataLine = "";
            bool OkToRead = false;

            myReader = new StreamReader(FileName);
            while (!myReader.EndOfStream)
            {
                DataLine = myReader.ReadLine();
                if (DataLine.Trim() != "")
                {
                    if (DataLine.Contains(name.ToUpper()) && OkToRead == false) { OkToRead = true; }
                    else if (OkToRead == true) { Result.Add(DataLine); }                        
                }
            }
            myReader.Close();
            if (Result.Count >= nCommentLines) { Result.RemoveRange(0, nCommentLines); } else { Result.Clear(); }
            string str = "";
            for (int c = 0; c < Result.Count; c++)
            {
                str = Result[c];
                // The match is case-sensitive, so a line with Note in mixed case does not end the
                // block.
                if (str.Trim().Contains(EndOfBlockString)) { Result.RemoveRange(c, Result.Count - c); break; }
            }
            return Result;
        }

        public void WriteBlock161(List<string> DataLines, int redist)
        {
            string[] tokens;
            string[] delimiter = new string[1] { " " };

            // redist 0 needs Sec_16_1 and redist 1 needs Sec_16_2; any other value passes both
            // checks and gets the 16.2 title.
            if (!GetDocument().Sec_16_1 && redist == 0) { return; }
            if (!GetDocument().Sec_16_2 && redist == 1) { return; }
            if (DataLines.Count == 0) { return; }
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName,9,1,0,0,0);
            TextLines.Clear();  
            if (redist == 0) { TextLines.Add("16.1 Unbalanced Moment Reinforcement - No Redistribution"); }
            else { TextLines.Add("16.2 Unbalanced Moment Reinforcement - Redistributed"); }
            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName,9,0,0,0,0);

            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("13");
            // Thirteen widths, in header order: joint, gamma left and right, width left and right,
            // four moments, top and bottom steel area, and top and bottom bar counts.
            GetDocument().myWriter.WriteLine("5 7 7 7 7 10 10 10 10 8 8 5 5");
            GetDocument().myWriter.WriteLine("Joint Gamma^Left Gamma^Right Width^Left Width^Right Moment^Left^Neg Moment^Left^Pos Moment^Right^Neg Moment^Right^Pos As^Top As^Bot n^Bar^Top n^Bar^Bot");
            // US uses ft, k-ft and in2; SI uses m, kN-m and mm2; any other value uses m, T-m and
            // cm2.
            if (GetDocument().Unit == "US") { GetDocument().myWriter.WriteLine("^ ^ ^ ft ft k-ft k-ft k-ft k-ft in2 in2 ^ ^"); }
            else if (GetDocument().Unit == "SI") { GetDocument().myWriter.WriteLine("^ ^ ^ m m kN-m kN-m kN-m kN-m mm2 mm2 ^ ^"); }
            else { GetDocument().myWriter.WriteLine("^ ^ ^ m m T-m T-m T-m T-m cm2 cm2 ^ ^"); }
            foreach (string str in DataLines)
            {
                // A row needs at least 13 tokens, and fewer throw IndexOutOfRangeException; each
                // written line ends with a trailing space.
                tokens = str.Split(delimiter, System.StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(tokens[0].Trim() + " "
                                            + tokens[1].Trim().Replace(" ", "^") + " "
                                            + tokens[2].Trim().Replace(" ", "^") + " "
                                            + tokens[3].Trim().Replace(" ", "^") + " "
                                            + tokens[4].Trim().Replace(" ", "^") + " "
                                            + tokens[5].Trim().Replace(" ", "^") + " "
                                            + tokens[6].Trim().Replace(" ", "^") + " "
                                            + tokens[7].Trim().Replace(" ", "^") + " "
                                            + tokens[8].Trim().Replace(" ", "^") + " "
                                            + tokens[9].Trim().Replace(" ", "^") + " "
                                            + tokens[10].Trim().Replace(" ", "^") + " "
                                            + tokens[11].Trim().Replace(" ", "^") + " "
                                            + tokens[12].Trim().Replace(" ", "^") + " ");
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");

        }   
    }
}
