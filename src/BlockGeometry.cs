/*
 * Turns the geometry section of a blk2.dat text listing, found in the folder named by the first
 * program argument, into report markup: a section heading followed by up to seven tables framed by
 * ~DATA_TAB and ~END_DATA_TAB. ProcessBlock runs in two modes chosen by the shared document's
 * PrintStatus. With PrintStatus false it writes nothing and only sets the document's Sec_2 flags
 * for the blocks it finds; with PrintStatus true each WriteBlock method writes its table only if
 * its flag is set. In this file the flags are set only on a pass with PrintStatus false, so that
 * pass has to run before the printing pass. ReadBlockData finds each block by rescanning the file
 * for a marker, drops its leading heading lines and cuts it at a line starting with "--". Each
 * writer then splits the rows on spaces and writes a fixed header, a unit row chosen from the
 * document's Unit and one space-separated line per row through the document's writer.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;

namespace PTReportGenerator
{
    /// <summary>
    /// One instance reuses its TextLines and DataLines lists across all writers, so calls on one
    /// instance must not overlap.
    /// </summary>
    class BlockGeometry
    {
        /// <summary>
        /// One parsed table row, held as strings exactly as tokenized. A single instance is reused
        /// across rows, so in WriteBlock212 and WriteBlock214 the Span set by a SPAN or CANT line
        /// carries over to the segment rows after it.
        /// </summary>
        private struct SpanInfo
        {
           public  string Span;
           public  string Type;
           public  string Segment;
           public  string Form;
           public  string Length;
           public  string Width;
           public  string Depth;
           public  string TFW;
           public  string TFT;
           public  string BFFW;
           public  string BMFT;
           public  string Rh;
           public  string LM;
           public  string RM;
        }
        /// <summary>
        /// Shared report state: the argument list, print mode, section flags, unit system, font
        /// name and output writer all come from here.
        /// </summary>
        public CDoc myDoc;
        /// <summary>
        /// Rows of the current block, replaced by each ReadBlockData call in ProcessBlock.
        /// </summary>
        List<string> DataLines = new List<string>();
        /// <summary>
        /// Lines handed to GeneralDataBlock.WriteTextBlock. Each writer clears it before adding its
        /// heading, so text from an earlier block is not written again.
        /// </summary>
        List<string> TextLines = new List<string>();
        /// <summary>
        /// Opened afresh by every ReadBlockData call and closed before that call returns, so each
        /// block search rereads the file from its start.
        /// </summary>
        private StreamReader myReader;
        
        /// <summary>
        /// Keeps the shared document; nothing is read until ProcessBlock is called.
        /// </summary>
        public BlockGeometry(CDoc doc)
        {
            myDoc = doc;
        }

        private CDoc GetDocument()
        {
            return myDoc;
        }
        
        public void ProcessBlock()
        {
            // The listing is looked up as blk2.dat inside the folder named by the first argument,
            // joined with a backslash. A missing file leaves every Sec_2 flag untouched and writes
            // nothing.
            string FileName = GetDocument().ArgumentList[0].Trim() + "\\blk2.dat";
            if (!File.Exists(FileName)) return;
            // Non-printing pass: record that section 2 exists so that the printing pass will emit
            // it.
            if(!GetDocument().PrintStatus) GetDocument().Sec_2 = true;
                   
            if(GetDocument().PrintStatus)
            {
                // The printing pass stops here if the earlier pass never found the file.
                if (!GetDocument().Sec_2) return ;
                //write text block
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName,10,1,0,1,0);
                GeneralDataBlock.WriteBlankLine(1);
                // TextLines is not cleared here; on a fresh instance it is empty, so only the
                // section title is written.
                TextLines.Add("2 - INPUT GEOMETRY");
                GeneralDataBlock.WriteTextBlock(TextLines);
            }

            //write data tables
            if (GetDocument().PrintStatus)  GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            // Each block is requested by its marker text and the number of heading lines that
            // follow the marker; for example "2.1.2" skips 9 lines before its rows start. On the
            // non-printing pass a non-empty result sets the matching flag. On the printing pass
            // the writer runs, and it checks that same flag itself.
            DataLines = ReadBlockData("2.1.1", 6, "--", FileName);
            if (DataLines != null && DataLines.Count>0)
            {
                if (GetDocument().PrintStatus) WriteBlock211(DataLines);
                if (!GetDocument().PrintStatus) GetDocument().Sec_2_1 = true;
            }
            DataLines = ReadBlockData("2.1.2", 9, "--", FileName);
            if (DataLines != null && DataLines.Count>0)
            {
                if (GetDocument().PrintStatus) WriteBlock212(DataLines);
                if (!GetDocument().PrintStatus) GetDocument().Sec_2_2 = true;
            }
            DataLines = ReadBlockData("2.1.3", 4, "--", FileName);
            if (DataLines != null && DataLines.Count>0)
            {
                if (GetDocument().PrintStatus) WriteBlock213(DataLines);
                if (!GetDocument().PrintStatus) GetDocument().Sec_2_3 = true;
            }
            DataLines = ReadBlockData("2.1.4", 4, "--", FileName);
            if (DataLines != null && DataLines.Count>0)
            {
                if (GetDocument().PrintStatus) WriteBlock214(DataLines);
                if (!GetDocument().PrintStatus) GetDocument().Sec_2_4 = true;
            }
            DataLines = ReadBlockData("2.1.5", 4, "--", FileName);
            if (DataLines != null && DataLines.Count>0)
            {
                if (GetDocument().PrintStatus) WriteBlock215(DataLines);
                if (!GetDocument().PrintStatus) GetDocument().Sec_2_5 = true;
            }
            DataLines = ReadBlockData("2.1.6", 5, "--", FileName);
            if (DataLines != null && DataLines.Count>0)
            {
                if (GetDocument().PrintStatus) WriteBlock216(DataLines);
                if (!GetDocument().PrintStatus) GetDocument().Sec_2_6 = true;
            }
            // The marker includes " -", so it matches "2.2 -" but not lines such as "2.2.1". This
            // block sets Sec_2_7 and is written as table 2.7.
            DataLines = ReadBlockData("2.2 -", 4, "--", FileName);
            if (DataLines != null && DataLines.Count > 0)
            {
                if (GetDocument().PrintStatus) WriteBlock22(DataLines);
                if (!GetDocument().PrintStatus) GetDocument().Sec_2_7 = true;
            }
            
        }

        /// <summary>
        /// Returns the rows of one block: the lines after the first line containing name, up to but
        /// not including the next non-blank line starting with "2.", with blank lines dropped.
        /// Matching is a plain substring test against name.ToUpper(), so the marker may sit
        /// anywhere on the line. If the marker never appears, the result is an empty list, not
        /// null.
        /// </summary>
        public List<string> ReadBlockData(string name,int nCommentLines, string EndOfBlockString, string FileName)
        {
            List<string> BlockData = new List<string>();
            string line = "";
            bool startWrite = false;
            myReader = new StreamReader(FileName);
            while (!myReader.EndOfStream)
            {
                line = myReader.ReadLine();
                // Blank lines are skipped before any test, so they neither end a block nor count
                // as heading lines.
                if(line.Trim()=="") continue;
                // Once capture has started, the next section heading (any line starting with "2.")
                // ends the block. Before capture this test does nothing, which lets the marker
                // line through even though it can also start with "2.".
                if(line.Trim().StartsWith("2."))
                {
                    if(startWrite) break;
                }
                // The marker line starts capture but is not added to the result itself.
                if (line.Contains(name.ToUpper()) && !startWrite)
                {
                    startWrite = true;
                }
                else if (startWrite)
                {
                    BlockData.Add(line);
                }
            }
            myReader.Close();
            //remove comment lines
            if (BlockData.Count >= nCommentLines)
            {
                // When the block's first line is exactly this text, with eight leading spaces,
                // only that one line is removed and all the lines after it are kept as rows.
                if (BlockData[0] == "        No Support is defined")
                {
                    nCommentLines = 1;
                    BlockData.RemoveRange(0, nCommentLines);
                }
                else BlockData.RemoveRange(0, nCommentLines);
            }
            //remove extra lines
            string resultLine = "";
            // Everything from the first line whose trimmed text starts with EndOfBlockString
            // onward is discarded. For example, rows [a, b, "-- x", c] become [a, b].
            for (int i = 0; i < BlockData.Count; i++)
            {
                resultLine = BlockData[i];
                if (resultLine.Trim().StartsWith(EndOfBlockString))
                {
                    BlockData.RemoveRange(i, BlockData.Count - i);
                    break;
                }
            }
            return BlockData;
        }

        /// <summary>
        /// Writes table 2.1 with 12 columns, one span per row. If a row's second token is U or N,
        /// it is a type code and every later field moves one place to the right. Rows whose form
        /// token is END are not written; instead they are searched for text saying the left or
        /// right end is rotationally fixed, and that becomes a note under the table.
        /// </summary>
        public void WriteBlock211(List<string> DataLines)
        {
            // Printing depends on the flag set by the non-printing pass, not only on whether there
            // is data.
            if (!GetDocument().Sec_2_1) return;
            if (DataLines.Count == 0) return;
 
            GeneralDataBlock.WriteBlankLine(1);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("2.1 Principal Span Data of Uniform Spans");
            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            GeneralDataBlock.WriteBlankLine(0);
            // Table markup: a start tag, a line holding one space, a fixed 000 line, the column
            // count, one width per column, the headings written as single tokens with ^ joining
            // words, then one unit row.
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("12");
            GetDocument().myWriter.WriteLine("6 6 6 8 8 8 8 8 8 8 8 8");
            GetDocument().myWriter.WriteLine("Span Form Length Width Depth TF^Width TF^Thick. BF/MF^Width BF/MF^Thick. Rh Right^Mult. Left^Mult.");
            // Unit rows: US gives ft and in, SI gives m and mm, and any other value of Unit falls
            // back to m and cm; ^ marks a column with no unit.
            if (GetDocument().Unit == "US")
            {
                GetDocument().myWriter.WriteLine("^ ^ ft in in in in in in in ^ ^");
            }
            else if (GetDocument().Unit == "SI")
            {
                GetDocument().myWriter.WriteLine("^ ^ m mm mm mm mm mm mm mm ^ ^");
            }
            else
            {
                GetDocument().myWriter.WriteLine("^ ^ m cm cm cm cm cm cm cm ^ ^");
            }
            
            string[] Separator = { " " };
            string[] Data;
            SpanInfo dataspan = new SpanInfo();
            int size = 0;
            bool left = false;
            bool right = false;
            foreach (string resultLine in DataLines)
            {
                
                // Splitting with RemoveEmptyEntries collapses the listing's column padding, so
                // fields are picked by position.
                Data = resultLine.Split(Separator, StringSplitOptions.RemoveEmptyEntries);
                dataspan.Span = Data[0].Trim();
                // Example: tokens [3, N, 2, ...] give size 1 and Form "2". Tokens [3, 2, ...] give
                // size 0, Type defaults to U and Form is Data[1].
                if (Data[1].Trim() == "U" || Data[1].Trim() == "N")
                {
                    size = 1;
                    dataspan.Type = Data[1].Trim();
                }
                else
                {
                    size = 0;
                    dataspan.Type = "U";
                }
                dataspan.Form = Data[1+size].Trim();
                dataspan.Length = Data[2+size].Trim();
                dataspan.Width = Data[3+size].Trim();
                dataspan.Depth = Data[4+size].Trim();
                // END rows carry remarks rather than numbers. Any other form token must be an
                // integer, or int.Parse throws a FormatException out of this method.
                if (dataspan.Form != "END")
                {
                    // Form 1 rows have no flange fields, so Rh and the two multipliers follow the
                    // depth directly. The empty flange cells are set to a single space, which is
                    // written as ^.
                    if(int.Parse(dataspan.Form)==1 )
                    {
                        dataspan.TFW = " ";
                        dataspan.TFT = " ";
                        dataspan.BFFW = " ";
                        dataspan.BMFT = " ";
                        dataspan.Rh = Data[5+size].Trim();
                        dataspan.LM = Data[6+size].Trim();
                        dataspan.RM = Data[7+size].Trim();
                    }
                    else if (int.Parse(dataspan.Form) == 2)
                    {
                        dataspan.TFW = Data[5+size].Trim();
                        dataspan.TFT = Data[6+size].Trim();
                        dataspan.BFFW = " ";
                        dataspan.BMFT = " ";
                        dataspan.Rh = Data[7 + size].Trim();
                        dataspan.LM = Data[8 + size].Trim();
                        dataspan.RM = Data[9 + size].Trim();
                        
                    }
                    else
                    {
                        dataspan.TFW = Data[5 + size].Trim();
                        dataspan.TFT = Data[6 + size].Trim();
                        dataspan.BFFW = Data[7 + size].Trim();
                        dataspan.BMFT = Data[8 + size].Trim();
                        dataspan.Rh = Data[9 + size].Trim();
                        dataspan.LM = Data[10 + size].Trim();
                        dataspan.RM = Data[11 + size].Trim();
                    }
                    // Every cell is one token in the output line, and a blank cell is written as ^
                    // so later columns keep their positions. The split tokens contain no spaces,
                    // so Replace leaves them unchanged.
                    GetDocument().myWriter.WriteLine(dataspan.Span + " " + dataspan.Form.Replace(" ", "^") + " " + dataspan.Length.Replace(" ", "^") + " " + dataspan.Width.Replace(" ", "^") + " " + dataspan.Depth.Replace(" ", "^") + " " + dataspan.TFW.Replace(" ", "^") + " " + dataspan.TFT.Replace(" ", "^") + " " + dataspan.BFFW.Replace(" ", "^") + " " + dataspan.BMFT.Replace(" ", "^") + " " + dataspan.Rh.Replace(" ", "^") + " " + dataspan.LM.Replace(" ", "^") + " " + dataspan.RM.Replace(" ", "^") );
                }
                else {
                    // The fixity notes are taken only from END rows. Each note is written at most
                    // once after the table, however many rows mention it.
                    if (resultLine.Contains("LEFT IS ROTATIONALLY FIXED")) left = true;
                    if (resultLine.Contains("RIGHT IS ROTATIONALLY FIXED")) right = true;
                }
            }
            
            // The table is closed before the notes so that the notes appear as plain text below
            // it.
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
            if(left)
            {
                //write lower text;
                TextLines.Clear();
                TextLines.Add("The end support at left is rotationally fixed");
                GeneralDataBlock.WriteTextBlock(TextLines);
            }
            if(right)
            {
                TextLines.Clear();
                TextLines.Add("The end support at right is rotationally fixed");
                GeneralDataBlock.WriteTextBlock(TextLines);
            }
            left = false;
            right = false;
            
        }

        /// <summary>
        /// Writes table 2.2, where SPAN and CANT lines act as group headings and all other lines
        /// are segments. A heading sets the span label used by the segment rows after it, so every
        /// output row repeats its span.
        /// </summary>
        public void WriteBlock212(List<string> DataLines)
        {
            if (!GetDocument().Sec_2_2) return;
            if (DataLines.Count == 0) return;
            GeneralDataBlock.WriteBlankLine(1);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("2.2 Detailed Data for Nonuniform Spans");
            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            GeneralDataBlock.WriteBlankLine(0);
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("13");
            GetDocument().myWriter.WriteLine("6 6 6 8 8 8 8 8 8 8 8 8 8");
            GetDocument().myWriter.WriteLine("Span Seg. Form Left^Dist. Width Depth TF^Width TF^Thick. BF/MF^Width BF/MF^Thick. Rh Right^Mult. Left^Mult.");
            if (GetDocument().Unit == "US")
            {
                GetDocument().myWriter.WriteLine("^ ^ ^ ft in in in in in in in ^ ^");
            }
            else if (GetDocument().Unit == "SI")
            {
                GetDocument().myWriter.WriteLine("^ ^ ^ m mm mm mm mm mm mm mm ^ ^");
            }
            else
            {
                GetDocument().myWriter.WriteLine("^ ^ ^ m cm cm cm cm cm cm cm ^ ^");
            }
            
            // A colon also separates tokens here, so both "SPAN:3" and "SPAN 3" put the number in
            // Data[1].
            string[] Separator = { " ", ":" };
            string[] Data;
            SpanInfo dataspan = new SpanInfo();
            foreach (string resultLine in DataLines)
            {
                Data = resultLine.Split(Separator, StringSplitOptions.RemoveEmptyEntries);
                if(resultLine.Trim().StartsWith("SPAN"))
                {
                    // If the heading has no second token, the index throws and the first token is
                    // used as the label instead.
                    try
                    {
                        dataspan.Span = Data[1];
                    }
                    catch
                    {
                        dataspan.Span = Data[0];
                    }
                    
                }
                else if(resultLine.Trim().StartsWith("CANT"))
                {
                    // A cantilever heading becomes CL when its second token is LEFT in any letter
                    // case, and CR for anything else.
                    if(Data[1].Trim().ToUpper()=="LEFT")
                        dataspan.Span = "CL";
                    else
                        dataspan.Span = "CR";
                }
                else
                {
                    // Segment rows use the same form-dependent layout as WriteBlock211, with no
                    // type code: the segment number comes first, the form is Data[1], and the
                    // third token fills the Left Dist. column. A non-numeric form makes int.Parse
                    // throw.
                    dataspan.Segment = Data[0].Trim();
                    dataspan.Form = Data[1].Trim();
                    dataspan.Length = Data[2].Trim();
                    dataspan.Width = Data[3].Trim();
                    dataspan.Depth = Data[4].Trim();
                    if(int.Parse(dataspan.Form)==1 )
                    {
                        dataspan.TFW = " ";
                        dataspan.TFT = " ";
                        dataspan.BFFW = " ";
                        dataspan.BMFT = " ";
                        dataspan.Rh = Data[5].Trim();
                        dataspan.LM = Data[6].Trim();
                        dataspan.RM = Data[7].Trim();
                    }
                    else if (int.Parse(dataspan.Form) == 2)
                    {
                        dataspan.TFW = Data[5].Trim();
                        dataspan.TFT = Data[6].Trim();
                        dataspan.BFFW = " ";
                        dataspan.BMFT = " ";
                        dataspan.Rh = Data[7].Trim();
                        dataspan.LM = Data[8].Trim();
                        dataspan.RM = Data[9].Trim();
                        
                    }
                    else
                    {
                        dataspan.TFW = Data[5].Trim();
                        dataspan.TFT = Data[6].Trim();
                        dataspan.BFFW = Data[7].Trim();
                        dataspan.BMFT = Data[8].Trim();
                        dataspan.Rh = Data[9].Trim();
                        dataspan.LM = Data[10].Trim();
                        dataspan.RM = Data[11].Trim();
                    }
                    GetDocument().myWriter.WriteLine(dataspan.Span + " " + dataspan.Segment.Replace(" ", "^")  + " " + dataspan.Form.Replace(" ", "^")  + " " + dataspan.Length.Replace(" ", "^")  + " " + dataspan.Width.Replace(" ", "^")  + " " + dataspan.Depth.Replace(" ", "^")  +
                        " " + dataspan.TFW.Replace(" ", "^")  + " " + dataspan.TFT.Replace(" ", "^")  + " " + dataspan.BFFW.Replace(" ", "^")  + " " + dataspan.BMFT.Replace(" ", "^")  + " " + dataspan.Rh.Replace(" ", "^")  + " " + dataspan.LM.Replace(" ", "^")  + " " + dataspan.RM.Replace(" ", "^") );
                }
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
            
        }

        /// <summary>
        /// Writes table 2.3 from the first two tokens of each row, span and effective width. A row
        /// with fewer than two tokens throws IndexOutOfRangeException.
        /// </summary>
        public void WriteBlock213(List<string> DataLines)
        {
            
            if (!GetDocument().Sec_2_3) return;
            if (DataLines.Count == 0) return;
            //insert block start
            GeneralDataBlock.WriteBlankLine(1);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("2.3 Effective Width Data of Uniform Spans");
            GeneralDataBlock.WriteTextBlock(TextLines);
            //write text
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            GeneralDataBlock.WriteBlankLine(0);
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("2");
            GetDocument().myWriter.WriteLine("8 20");
            GetDocument().myWriter.WriteLine("Span Effective^Width");
            if (GetDocument().Unit == "US")
            {
                GetDocument().myWriter.WriteLine("^ in");
            }
            else if (GetDocument().Unit == "SI")
            {
                GetDocument().myWriter.WriteLine("^ mm");
            }
            else
            {
                GetDocument().myWriter.WriteLine("^ cm");
            }
            string[] Separator = { " " };
            string[] Data;
            foreach (string resultLine in DataLines)
            {
                Data = resultLine.Split(Separator, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(Data[0].Trim() + " " + Data[1].Trim().Replace(" ", "^") );
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
            
        }
        
        /// <summary>
        /// Writes table 2.4 with the same SPAN and CANT grouping as WriteBlock212, but it splits
        /// only on spaces. A SPAN line must therefore carry its number as a separate second token,
        /// or the index throws.
        /// </summary>
        public void WriteBlock214(List<string> DataLines)
        {
            if (!GetDocument().Sec_2_4) return;
            if (DataLines.Count == 0) return;
            
            GeneralDataBlock.WriteBlankLine(1);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("2.4 Effective Width Data for Non-Uniform Spans");
            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            GeneralDataBlock.WriteBlankLine(0);
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("3");
            GetDocument().myWriter.WriteLine("8 8 20");
            GetDocument().myWriter.WriteLine("Span Seg. Effective^Width");
            if (GetDocument().Unit == "US")
            {
                GetDocument().myWriter.WriteLine("^ ^ in");
            }
            else if (GetDocument().Unit == "SI")
            {
                GetDocument().myWriter.WriteLine("^ ^ mm");
            }
            else
            {
                GetDocument().myWriter.WriteLine("^ ^ cm");
            }
            
            string[] Separator = { " " };
            string[] Data;
            SpanInfo dataspan = new SpanInfo();
            foreach (string resultLine in DataLines)
            {
                Data = resultLine.Split(Separator, StringSplitOptions.RemoveEmptyEntries);
                if(resultLine.Trim().StartsWith("SPAN"))
                {
                    dataspan.Span = Data[1];
                }
                else if(resultLine.Trim().StartsWith("CANT"))
                {
                    if(Data[1].Trim().ToUpper()=="LEFT")
                        dataspan.Span = "CL";
                    else
                        dataspan.Span = "CR";
                }
                else
                {
                    // In a segment row the first token is the segment and the second is the
                    // effective width. The span comes from the latest heading; if no heading came
                    // first it is null, and concatenation writes it as nothing.
                    dataspan.Segment = Data[0].Trim();
                    dataspan.Width = Data[1].Trim();
                    GetDocument().myWriter.WriteLine(dataspan.Span + " " + dataspan.Segment.Replace(" ", "^") + " " + dataspan.Width.Replace(" ", "^") + " ");
                }
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");

        }

        /// <summary>
        /// Writes table 2.5 by copying the first ten tokens of each row: a joint label followed by
        /// nine cap and drop dimensions. Extra tokens are ignored, and fewer than ten throw
        /// IndexOutOfRangeException.
        /// </summary>
        public void WriteBlock215(List<string> DataLines)
        {
            if (!GetDocument().Sec_2_5) return;
            if (DataLines.Count == 0) return;
            
            GeneralDataBlock.WriteBlankLine(1);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("2.5 Drop Cap and Drop Panel Data");
            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            GeneralDataBlock.WriteBlankLine(0);
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("10");
            GetDocument().myWriter.WriteLine("6 9 9 9 9 9 9 9 9 9");
            GetDocument().myWriter.WriteLine("Joint Cap^T Cap^B Cap^DL Cap^DR Drop^TL Drop^TR Drop^B Drop^L Drop^R");
            if (GetDocument().Unit == "US")
            {
                GetDocument().myWriter.WriteLine("^ in in in in in in in in in");
            }
            else if (GetDocument().Unit == "SI")
            {
                GetDocument().myWriter.WriteLine("^ mm mm mm mm mm mm mm mm mm");
            }
            else
            {
                GetDocument().myWriter.WriteLine("^ cm cm cm cm cm cm cm cm cm");
            }
            
            string[] Separator = { " " };
            string[] Data;
            foreach (string resultLine in DataLines)
            {
                Data = resultLine.Split(Separator, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(Data[0].Trim() + " " + Data[1].Trim().Replace(" ", "^") + " " + Data[2].Trim().Replace(" ", "^") + " " + Data[3].Trim().Replace(" ", "^") + " " + 
                    Data[4].Trim().Replace(" ", "^") + " " + Data[5].Trim().Replace(" ", "^") + " " + Data[6].Trim().Replace(" ", "^") + " " + Data[7].Trim().Replace(" ", "^") + " " +
                    Data[8].Trim().Replace(" ", "^") + " " + Data[9].Trim().Replace(" ", "^") );
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
            
        }

        /// <summary>
        /// Writes table 2.6 from the first four tokens of each row: joint, depth, and the widths
        /// before and after.
        /// </summary>
        public void WriteBlock216(List<string> DataLines)
        {
            if (!GetDocument().Sec_2_6) return;
            if (DataLines.Count == 0) return;
            GeneralDataBlock.WriteBlankLine(1);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("2.6 Transverse Beam Data");
            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            GeneralDataBlock.WriteBlankLine(0);
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("4");
            GetDocument().myWriter.WriteLine("6 10 10 10");
            GetDocument().myWriter.WriteLine("Joint Depth Width^Before Width^After");
            if (GetDocument().Unit == "US")
            {
                GetDocument().myWriter.WriteLine("^ in in in");
            }
            else if (GetDocument().Unit == "SI")
            {
                GetDocument().myWriter.WriteLine("^ mm mm mm");
            }
            else
            {
                GetDocument().myWriter.WriteLine("^ cm cm cm");
            }
            
            string[] Separator = { " " };
            string[] Data;
            foreach (string resultLine in DataLines)
            {
                Data = resultLine.Split(Separator, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(Data[0].Trim() + " " + Data[1].Trim().Replace(" ", "^") + " " + Data[2].Trim().Replace(" ", "^") + " " + Data[3].Trim().Replace(" ", "^"));
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
            
        }

        /// <summary>
        /// Writes table 2.7 with one row per joint: the support width, then five fields each for
        /// the LC and UC column groups. The layout of each row depends on which of its fields are
        /// positive.
        /// </summary>
        public void WriteBlock22(List<string> DataLines)
        {
            if (!GetDocument().Sec_2_7) return;
            if (DataLines.Count == 0) return;
            
            GeneralDataBlock.WriteBlankLine(1);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("2.7 Support Width and Column Data");
            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            GeneralDataBlock.WriteBlankLine(0);
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("12");
            GetDocument().myWriter.WriteLine("6 8 8 8 8 8 8 8 8 8 8 8");
            GetDocument().myWriter.WriteLine("Joint Support^Width Length^LC B(DIA.)^LC D^LC %^LC CBC^LC Length^UC B(DIA.)^UC D^UC %^UC CBC^UC");
            if (GetDocument().Unit == "US")
            {
                GetDocument().myWriter.WriteLine("^ in ft in in ^ ^ ft in in ^ ^");
            }
            else if (GetDocument().Unit == "SI")
            {
                GetDocument().myWriter.WriteLine("^ mm m mm mm ^ ^ m mm mm ^ ^");
            }
            else
            {
                GetDocument().myWriter.WriteLine("^ cm m cm cm ^ ^ m cm cm ^ ^");
            }
            
            string[] Separator = { " " };
            string[] Data;
            float size;
            
            foreach (string resultLine in DataLines)
            {
                try
                {
                    Data = resultLine.Split(Separator, StringSplitOptions.RemoveEmptyEntries);
                    // The token count, used only in the first layout test.
                    size = Data.Length;
                    // Lines whose first token is WIDTH or JOINT are heading text inside the block
                    // and are skipped.
                    if (Data[0] == "WIDTH" || Data[0] == "JOINT") continue;
                    // Three layouts. If Data[2] and Data[7] are both positive and the row has more
                    // than 10 tokens, the first 12 tokens fill every column. Otherwise, if Data[7]
                    // is positive, Data[2] to Data[6] go under the UC columns and the five LC
                    // cells are ^. Otherwise Data[2] to Data[6] fill the LC columns and the UC
                    // cells are ^.
                    if (double.Parse(Data[2]) > 0 && double.Parse(Data[7]) > 0 && size > 10)
                    {
                        GetDocument().myWriter.WriteLine(Data[0].Trim() + " " + Data[1].Trim().Replace(" ", "^") + " " + Data[2].Trim().Replace(" ", "^") + " " +
                            Data[3].Trim().Replace(" ", "^") + " " + Data[4].Trim().Replace(" ", "^") + " " + Data[5].Trim().Replace(" ", "^") + " " + Data[6].Trim().Replace(" ", "^") + " " +
                            Data[7].Trim().Replace(" ", "^") + " " + Data[8].Trim().Replace(" ", "^") + " " + Data[9].Trim().Replace(" ", "^") + " " + Data[10].Trim().Replace(" ", "^") + " " +
                            Data[11].Trim().Replace(" ", "^"));
                    }
                    else if (double.Parse(Data[7]) > 0)
                    {
                        // Example: tokens [4, 12, 0, a, b, c, d, 10] fail the first test because
                        // Data[2] is 0, pass this one, and give "4 12 ^ ^ ^ ^ ^ 0 a b c d".
                        GetDocument().myWriter.WriteLine(Data[0].Trim() + " " + Data[1].Trim().Replace(" ", "^") + " ^ ^ ^ ^ ^ " + Data[2].Trim().Replace(" ", "^") + " " +
                            Data[3].Trim().Replace(" ", "^") + " " + Data[4].Trim().Replace(" ", "^") + " " + Data[5].Trim().Replace(" ", "^") + " " + Data[6].Trim().Replace(" ", "^"));
                    }
                    else
                    {
                        GetDocument().myWriter.WriteLine(Data[0].Trim() + " " + Data[1].Trim().Replace(" ", "^") + " " + Data[2].Trim().Replace(" ", "^") + " " +
                            Data[3].Trim().Replace(" ", "^") + " " + Data[4].Trim().Replace(" ", "^") + " " + Data[5].Trim().Replace(" ", "^") + " " + Data[6].Trim().Replace(" ", "^") +
                            " ^ ^ ^ ^ ^");
                    }
                }
                catch
                {
                    // Any parse or index failure shows a message box for that row and skips it,
                    // then the loop carries on and the table is still closed. This includes any
                    // row with fewer than eight tokens, because Data[7] is read on every path.
                    MessageBox.Show("The support and column geometry could not be parsed by the report generator");
                }
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
            
        }
    }
}
