using System.Collections.Generic;
using System.IO;

namespace PTReportGenerator
{
    /// <summary>
    /// Writes section 29 from rebar.dat. ProcessBlock runs in two passes. With PrintStatus false it
    /// only sets Sec_29. With PrintStatus true it writes the section only if Sec_29 was set.
    /// </summary>
    class BlockDetailedRebar
    {
        public CDoc myDoc;
        StreamReader myReader;
        List<string> DataLines = new List<string>();
        List<string> TextLines = new List<string>();

        public BlockDetailedRebar(CDoc doc)
        {
            myDoc = doc;
        }
        CDoc GetDocument() { return myDoc; }
        
        public void ProcessBlock()
        {
            string FileName = "";

            // The folder in ArgumentList[0] is joined to the file name with a backslash.
            FileName = GetDocument().ArgumentList[0].Trim() + "\\rebar.dat";
            if (!File.Exists(FileName)) { return; }
            if (!GetDocument().PrintStatus) { GetDocument().Sec_29 = true; }
            if (GetDocument().PrintStatus)
            {
                if (!GetDocument().Sec_29) { return; }
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 1, 0, 1, 0);
                GeneralDataBlock.WriteBlankLine(1);
                TextLines.Clear();
                TextLines.Add(" 29 - DETAILED REBAR");
                GeneralDataBlock.WriteTextBlock(TextLines);
                GeneralDataBlock.WriteBlankLine(1);
            }
            if (GetDocument().LeftCL == 1)
            {
                // Blocks are read on the non-printing pass too, where the result is discarded.
                DataLines = ReadBlockData("LEFT CANTILEVER", 3, "NOTE", FileName);
                if (GetDocument().PrintStatus) { WriteBlock(DataLines, "CL"); }
            }
            for (int i = 1; i <= GetDocument().nSpan; i++)
            {
                // Headers are compared with spaces removed, so "SPAN =2" matches "SPAN = 2" or
                // "SPAN=2" in the file.
                DataLines = ReadBlockData("SPAN =" + i.ToString().Trim(), 3, "NOTE", FileName);
                if (GetDocument().PrintStatus) { WriteBlock(DataLines, "SPAN " + i.ToString().Trim()); }
            }
            if (GetDocument().RightCL == 1)
            {
                DataLines = ReadBlockData("RIGHT CANTILEVER", 3, "NOTE", FileName);
                if (GetDocument().PrintStatus) { WriteBlock(DataLines, "CR"); }
            }
        }

        /// <summary>
        /// Rereads the whole file on each call and skips blank lines. It collects the lines after
        /// the first line starting with name, up to the next SPAN, RIGHT CANTILEVER or SELECTED
        /// header. Only name is uppercased, not the file line, so headers must be uppercase in the
        /// file to match.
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
                    // This stop check runs before the start check. The next block's header then
                    // ends the current block, while the sought header can still start one.
                    if (DataLine.Trim().Replace(" ","").StartsWith("SPAN") || DataLine.Trim().Replace(" ", "").StartsWith("RIGHTCANTILEVER") || DataLine.Trim().Replace(" ", "").StartsWith("SELECTED"))
                        { if (OkToRead) { break; } }
                    if (DataLine.Trim().Replace(" ", "").StartsWith(name.Replace(" ", "").ToUpper()) && OkToRead == false) { OkToRead = true; }
                    else if (OkToRead == true) { Result.Add(DataLine); }
                }
            }
            myReader.Close();
            // Drops the column-title lines. With nCommentLines 3, 5 collected lines leave 2 rows
            // and 2 collected lines leave none.
            if (Result.Count >= nCommentLines) { Result.RemoveRange(0, nCommentLines); } else { Result.Clear(); }
            string str = "";
            for (int c = 0; c < Result.Count; c++)
            {
                str = Result[c];
                // Everything from the first line containing the marker is cut; the match is
                // case-sensitive.
                if (str.Trim().Contains(EndOfBlockString)) { Result.RemoveRange(c, Result.Count - c); break; }
            }
            return Result;
        }

        public void WriteBlock(List<string> DataLines, string SpanName)
        {
            string[] tokens;
            string[] delimiter = new string[1] { " " };

            if (DataLines.Count == 0) { return; }
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();            
            TextLines.Add(SpanName);
            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);

            // The column count, the width line, the title line and the unit line must all have 8
            // space-separated entries. Inside a cell '^' stands in for a space, and a lone '^' is
            // an empty cell.
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("8");
            GetDocument().myWriter.WriteLine("8 8 11 11 11 11 11 11");
            GetDocument().myWriter.WriteLine("XL X Analysis^Top Analysis^^Bot Minimum^Top Minimum^Bot Selected^Top Selected^^Bot");
            // Any unit other than US or SI gets the m and cm2 labels.
            if (GetDocument().Unit == "US") { GetDocument().myWriter.WriteLine("^ ft in2 in2 in2 in2 in2 in2"); }
            else if (GetDocument().Unit == "SI") { GetDocument().myWriter.WriteLine("^ m mm2 mm2 mm2 mm2 mm2 mm2"); }
            else { GetDocument().myWriter.WriteLine("^ m cm2 cm2 cm2 cm2 cm2 cm2"); }
            foreach (string str in DataLines)
            {
                tokens = str.Split(delimiter, System.StringSplitOptions.RemoveEmptyEntries);
                // Rows with fewer than 8 tokens are skipped, and tokens past the eighth are
                // dropped.
                if (tokens.Length >= 8)
                {
                    GetDocument().myWriter.WriteLine(tokens[0].Trim().Replace(" ", "^") + " "
                                                + tokens[1].Trim().Replace(" ", "^") + " "
                                                + tokens[2].Trim().Replace(" ", "^") + " "
                                                + tokens[3].Trim().Replace(" ", "^") + " "
                                                + tokens[4].Trim().Replace(" ", "^") + " "
                                                + tokens[5].Trim().Replace(" ", "^") + " "
                                                + tokens[6].Trim().Replace(" ", "^") + " "
                                                + tokens[7].Trim().Replace(" ", "^"));
                }
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }           
    }
}
