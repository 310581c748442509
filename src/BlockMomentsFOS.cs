/*
 * Turns the moment tables in blk4567.dat, found in the folder given as the first argument, into
 * section 6 of the report. ProcessBlock runs in two modes chosen by the document's PrintStatus.
 * With it off, the method only records which of Sec_6, Sec_6_1 and Sec_6_2 have data. With it on,
 * it writes the heading and the tables whose flags are already set, so a print pass writes nothing
 * unless those flags were set beforehand, as the non-print pass does. ReadBlockData reopens the
 * file for each table and cuts out the lines under one numbered caption, and WriteBlock61 or
 * WriteBlock62 emits them as ~DATA_TAB blocks through the document's writer.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PTReportGenerator
{
    class BlockMomentsFOS
    {
        /// <summary>
        /// Shared report state: arguments, unit system, font, section flags and the output writer
        /// all come from this object.
        /// </summary>
        public CDoc myDoc;
        /// <summary>
        /// Opened and closed inside every ReadBlockData call; it is not held open between calls.
        /// </summary>
        StreamReader myReader;
        /// <summary>
        /// These hold rows for the SW, SDL and XL tables (captions 7.1 to 7.3) and live-load rows
        /// (7.4); ProcessBlock replaces each with ReadBlockData's result.
        /// </summary>
        List<string> DataLinesD = new List<string>();
        List<string> DataLinesSD = new List<string>();
        List<string> DataLinesX = new List<string>();
        List<string> DataLinesL = new List<string>();
        /// <summary>
        /// Heading lines for WriteTextBlock; the table writers clear it before adding their own
        /// title.
        /// </summary>
        List<string> TextLines = new List<string>();

        public BlockMomentsFOS(CDoc doc) 
        {
            myDoc = doc;
        }
        
        CDoc GetDocument() { return myDoc; }

        public void ProcessBlock()
        {
            // The path is built with a backslash separator, e.g. argument "out " gives
            // "out\blk4567.dat" after trimming.
            string FileName = GetDocument().ArgumentList[0].Trim() + "\\blk4567.dat";
            // With no file there is no section 6 at all: no flag is set and nothing is printed.
            if (!System.IO.File.Exists(FileName)) { return; }
            // In the non-print pass, the file's existence alone marks section 6 as present.
            if (!GetDocument().PrintStatus) { GetDocument().Sec_6 = true; }
            if (GetDocument().PrintStatus)
            {
                if (!GetDocument().Sec_6) { return; }
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 1, 0, 1, 0);
                GeneralDataBlock.WriteBlankLine(1);
                TextLines.Add("6 - MOMENTS REDUCED TO FACE OF SUPPORT");
                GeneralDataBlock.WriteTextBlock(TextLines);
                GeneralDataBlock.WriteBlankLine(1);
            }          
            // Each of the three non-live tables skips two caption lines and stops at a line
            // starting with Note.
            DataLinesD = ReadBlockData("7.1 -", 2, "Note", FileName);            
            DataLinesSD = ReadBlockData("7.2 -", 2, "Note", FileName);            
            DataLinesX = ReadBlockData("7.3 -", 2, "Note", FileName);
            // A single table 6.1 is written if any of the three cases has rows; the non-print pass
            // only sets Sec_6_1 here.
            if (DataLinesD.Count + DataLinesSD.Count + DataLinesX.Count > 0) 
            {
                if (GetDocument().PrintStatus) { WriteBlock61(DataLinesD, DataLinesSD, DataLinesX); }
                if (!GetDocument().PrintStatus) {GetDocument().Sec_6_1 = true;}
            }
            // The live-load table has three caption lines to skip instead of two.
            DataLinesL = ReadBlockData("7.4 -", 3, "Note", FileName);
            if (DataLinesL != null && DataLinesL.Count > 0) 
            {
                if (GetDocument().PrintStatus) { WriteBlock62(DataLinesL); }
                if (!GetDocument().PrintStatus) {GetDocument().Sec_6_2 = true;}
            }
            
        }
        /// <summary>
        /// Collects the non-blank lines after the first one containing name in upper case, stopping
        /// at a line starting with 7.2 -, 7.3 - or 7.4 -, so reading for 7.4 - runs to end of file.
        /// It then drops the first nCommentLines lines and cuts everything from the first line
        /// starting with EndOfBlockString. Example: after 7.1 - come two caption lines, rows A and
        /// B, then Note; the result is A, B. If name is never found, the list is empty.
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
                    // The stop test runs before the start test and is ignored while OkToRead is
                    // false, which lets the caption for name itself start reading.
                    if (DataLine.Trim().StartsWith("7.2 -") || DataLine.Trim().StartsWith("7.3 -") || DataLine.Trim().StartsWith("7.4 -"))
                        {if (OkToRead) { break;}}
                    // Contains lets the caption sit anywhere in the line; the caption line itself
                    // is not kept.
                    if (DataLine.Contains(name.ToUpper()) && OkToRead == false) { OkToRead = true; }
                    else if (OkToRead == true) { Result.Add(DataLine); }
                }
            }
            myReader.Close();
            // With fewer lines than nCommentLines, the list is returned as collected, with nothing
            // removed.
            if (Result.Count >= nCommentLines) { Result.RemoveRange(0,nCommentLines); }
            string str = "";
            for (int c = 0; c < Result.Count; c++)
            {
                str = Result[c];
                // Only the first matching line counts; it and every line after it are removed.
                if (str.Trim().StartsWith(EndOfBlockString)) { Result.RemoveRange(c, Result.Count - c); break; }
            }
            return Result;
        }

        /// <summary>
        /// Writes one 5-column table of span, load-case label and moments at left, midspan and
        /// right, taking rows from the SW, SDL and XL lists in that order. Nothing is written
        /// unless Sec_6_1 is set.
        /// </summary>
        public void WriteBlock61(List<string> DataLinesD, List<string> DataLinesSD, List<string> DataLinesX)
        {
            string[] tokens;
            string[] delimiter = new string[1] { " " };

            if (!GetDocument().Sec_6_1) { return; }
            // The heading and the table body use two styles that differ only in the third
            // argument.
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("6.1 Reduced Moments at Face of Support (Excluding Live Load)");
            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);

            // Block layout: marker, blank line, 000, column count, column widths, header line,
            // unit line, rows, end marker; cells are separated by spaces, and ^ fills a blank cell
            // or joins words within one.
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("5");
            GetDocument().myWriter.WriteLine("7 7 11 11 11");
            GetDocument().myWriter.WriteLine("Span Load^Case ^Moment^^Left Moment^Midspan Moment^Right");
            // Any Unit value other than US or SI gets T-m.
            if (GetDocument().Unit == "US") { GetDocument().myWriter.WriteLine("^ ^ k-ft k-ft k-ft"); }
            else if(GetDocument().Unit == "SI") { GetDocument().myWriter.WriteLine("^ ^ kN-m kN-m kN-m"); }
            else { GetDocument().myWriter.WriteLine("^ ^ T-m T-m T-m"); }

            foreach (string str in DataLinesD)
            {                
                // A row needs at least four space-separated tokens (span and three moments);
                // extras are ignored, and fewer throw IndexOutOfRangeException. The label goes in
                // as the second cell, e.g. "2 -15.3 8.4 -12.1" becomes "2 SW -15.3 8.4 -12.1".
                tokens = str.Split(delimiter, System.StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine( tokens[0].Trim() + " SW "
                                            + tokens[1].Trim().Replace(" ", "^") + " "
                                            + tokens[2].Trim().Replace(" ", "^") + " " 
                                            + tokens[3].Trim().Replace(" ", "^"));                
            }
            foreach (string str in DataLinesSD)
            {                
                tokens = str.Split(delimiter, System.StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine( tokens[0].Trim() + " SDL "
                                            + tokens[1].Trim().Replace(" ", "^") + " "
                                            + tokens[2].Trim().Replace(" ", "^") + " " 
                                            + tokens[3].Trim().Replace(" ", "^"));                
            }
            foreach (string str in DataLinesX)
            {                
                tokens = str.Split(delimiter, System.StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine( tokens[0].Trim() + " XL "
                                            + tokens[1].Trim().Replace(" ", "^") + " "
                                            + tokens[2].Trim().Replace(" ", "^") + " " 
                                            + tokens[3].Trim().Replace(" ", "^"));                
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }
        
        /// <summary>
        /// Writes the 7-column live-load table: span, then maximum and minimum moments at left,
        /// midspan and right. Nothing is written unless Sec_6_2 is set.
        /// </summary>
        public void WriteBlock62(List<string> DataLinesL)
        {
            string[] tokens;
            string[] delimiter = new string[1] { " " };

            if (!GetDocument().Sec_6_2) { return; }
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("6.2 Reduced Moments at Face of Support (Live Load)");
            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);

            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("7");
            GetDocument().myWriter.WriteLine("7 11 11 11 11 11 11");
            GetDocument().myWriter.WriteLine("Span Moment^Left^Max Moment^Left^Min Moment^Midspan^Max Moment^Midspan^Min Moment^Right^Max Moment^Right^Min");
            if (GetDocument().Unit == "US") { GetDocument().myWriter.WriteLine("^ k-ft k-ft k-ft k-ft k-ft k-ft"); }
            else if(GetDocument().Unit == "SI") { GetDocument().myWriter.WriteLine("^ kN-m kN-m kN-m kN-m kN-m kN-m"); }
            else { GetDocument().myWriter.WriteLine("^ T-m T-m T-m T-m T-m T-m"); }

            foreach (string str in DataLinesL)
            {
                // A row needs at least seven tokens; they are copied in order with no inserted
                // label.
                tokens = str.Split(delimiter, System.StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine( tokens[0].Trim() + " " 
                                            + tokens[1].Trim().Replace(" ", "^") + " " 
                                            + tokens[2].Trim().Replace(" ", "^") + " " 
                                            + tokens[3].Trim().Replace(" ", "^") + " "
                                            + tokens[4].Trim().Replace(" ", "^") + " " 
                                            + tokens[5].Trim().Replace(" ", "^") + " " 
                                            + tokens[6].Trim().Replace(" ", "^"));                
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }
    }
}
