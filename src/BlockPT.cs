/*
 * Builds section 7 of a report from two result files, ptfrc3.dat and ptfrc4.dat, in the directory
 * given by the document's first argument. ProcessBlock runs in one of two modes on the same CDoc,
 * chosen by PrintStatus. With PrintStatus false it only sets Sec_7 and a Sec_7_x flag for each
 * section whose data block has rows. With PrintStatus true it writes headings through
 * GeneralDataBlock and tables through the document's myWriter. ReadBlockData finds each block, and
 * each WriteBlock method checks its own Sec flag first, so in this class a table is printed only
 * after a non-printing run has set that flag.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace PTReportGenerator
{
    /// <summary>
    /// Holds the document plus scratch lists that are reused from one section to the next, so their
    /// contents are only meaningful right after the call that filled them.
    /// </summary>
    class BlockPT
    {

        // Define a read variable:
        StreamReader myReader;

        /// <summary>
        /// Working list shared by ProcessBlock and the tendon writers. Each ReadBlockData result
        /// replaces it, and WriteBlock71 and WriteBlock72 point it at whichever tendon list they
        /// are currently writing.
        /// </summary>
        List<string> DataLines = new List<string>();

        /// <summary>
        /// Tendon lists are first filled from the 9.2.x blocks for 7.1 and then overwritten with
        /// the 9.3.x blocks for 7.2.
        /// </summary>
        List<string> DataTendonA = new List<string>();

        List<string> DataTendonB = new List<string>();

        List<string> DataTendonC = new List<string>();

        /// <summary>
        /// Buffer handed to GeneralDataBlock.WriteTextBlock. It is cleared before each new text,
        /// except for the section heading, which is the first text added during a printing run.
        /// </summary>
        List<string> TextLines = new List<string>();

        /// <summary>
        /// All shared state comes from this document: paths, the PrintStatus mode, the Sec flags,
        /// units, font, span counts and the output writer.
        /// </summary>
        public CDoc myDoc;

        /// <summary>
        /// Set to 1 when the 9.6.2 block has rows and never reset to 0 here; WriteBlock75 reads it
        /// to add the Service 1 and Service 2 captions.
        /// </summary>
        public int TwoService = 0;  // 1 -- yes for two service; 0 -- no for one service

        public BlockPT(CDoc doc)
        {
            this.myDoc = doc;
        }

        CDoc GetDocument()
        {
            return (this.myDoc);
        }

        /// <summary>
        /// Walks the sections in report order. Each section is read and then either flagged
        /// (non-printing run) or written (printing run). If ptfrc3.dat is missing, nothing is
        /// flagged or written, even for sections read from ptfrc4.dat.
        /// </summary>
        public void ProcessBlock()
        {
            string FileName = "";

            // The path is built with a backslash separator appended to the trimmed first argument,
            // for example "C:\job " becomes "C:\job\ptfrc3.dat".
            FileName = GetDocument().ArgumentList[0].Trim() + "\\ptfrc3.dat";
            if (!File.Exists(FileName))
            {
                return;
            }

            // In the non-printing run Sec_7 is switched on unconditionally once ptfrc3.dat exists;
            // the printing run then returns early if Sec_7 is off.
            if (!GetDocument().PrintStatus)
            {
                GetDocument().Sec_7 = true;
            }

            if (GetDocument().PrintStatus)
            {
                if (!(GetDocument().Sec_7))
                    return;

                // Writes the bold section 7 heading with a blank line on each side before any
                // subsection table.
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 1, 0, 1, 0);
                GeneralDataBlock.WriteBlankLine(1);
                TextLines.Add("7 - SELECTED POST-TENSIONING FORCES AND TENDON PROFILES");
                GeneralDataBlock.WriteTextBlock(TextLines);
                GeneralDataBlock.WriteBlankLine(1);
            }

              // Tendon profile blocks drop two heading lines and stop at the first line starting
              // with NOTE; an absent block gives an empty list.
              DataTendonA = ReadBlockData("9.2.1 -", 2, "NOTE", FileName);
              DataTendonB = ReadBlockData("9.2.2 -", 2, "NOTE", FileName);
              DataTendonC = ReadBlockData("9.2.3 -", 2, "NOTE", FileName);

	 
              // The subsection counts as present if any one of the three tendons has rows;
              // WriteBlock71 then skips the empty tendons individually.
              if ((DataTendonA.Count + DataTendonB.Count + DataTendonC.Count) > 0)
              {
                    if (GetDocument().PrintStatus)
                    {
                        WriteBlock71(DataTendonA, DataTendonB, DataTendonC);
                    }

                    if (!GetDocument().PrintStatus)
                    {
                        GetDocument().Sec_7_1 = true;
                    }
              }

              // The force and drape blocks drop four heading lines instead of two, but are
              // otherwise read the same way as the profile blocks.
              DataTendonA = ReadBlockData("9.3.1 -", 4, "NOTE", FileName);
              DataTendonB = ReadBlockData("9.3.2 -", 4, "NOTE", FileName);
              DataTendonC = ReadBlockData("9.3.3 -", 4, "NOTE", FileName);

              if ((DataTendonA.Count + DataTendonB.Count + DataTendonC.Count) > 0)
              {
                    if (GetDocument().PrintStatus)
                    {
                        WriteBlock72(DataTendonA, DataTendonB, DataTendonC);

                        // Takes the block that follows the first line containing NOTE in any
                        // letter case, keeps lines until a line starting with Notes, and prints
                        // only its first line.
                        DataLines = ReadBlockData("NOTE", 0, "Notes", FileName);

                        if (DataLines != null && DataLines.Count > 0)
                        {
                            TextLines.Clear();
                            // The leading tab indents the note under the 7.2 tables.
                            TextLines.Add("\t" + DataLines[0]);
                            GeneralDataBlock.WriteTextBlock(TextLines);
                            GeneralDataBlock.WriteBlankLine(1);
                        }
                    }

                    if (!GetDocument().PrintStatus)
                    {
                        GetDocument().Sec_7_2 = true;
                    }
              }

              // Tendon extents use three heading lines. Like every block read below, a missing
              // header yields an empty list, which skips both the flag and the table.
              DataLines = ReadBlockData("9.4 -", 3, "NOTE", FileName);

              if (DataLines != null && DataLines.Count > 0)
              {
                    if (GetDocument().PrintStatus)
                    {
                        WriteBlock73(DataLines);
                    }
    				
                    if (!GetDocument().PrintStatus)
                    {
                        GetDocument().Sec_7_3 = true;
                    }
              }

              // ptfrc4.dat is not checked here; if it is missing, ReadBlockData returns empty
              // lists and sections 7.4 to 7.6 are neither flagged nor written.
              string FileName2 = GetDocument().ArgumentList[0].Trim() + "\\ptfrc4.dat";
              DataLines = ReadBlockData("9.5 -", 3, "NOTE", FileName2);

              if (DataLines != null && DataLines.Count > 0)
              {

                    if (GetDocument().PrintStatus)
                    {
                        WriteBlock74(DataLines);
                    }
    				
                    if (!GetDocument().PrintStatus)
                    {
                        GetDocument().Sec_7_4 = true;
                    }
              }

              // When SkipLiveLoad is non-zero, the service stress blocks have one more heading
              // line to drop (4 instead of 3).
              if (GetDocument().SkipLiveLoad == 0)
              {
                  DataLines = ReadBlockData("9.6.2 -", 3, "NOTE", FileName2);
              }
              else
              {
                  DataLines = ReadBlockData("9.6.2 -", 4, "NOTE", FileName2);
              }

              // Reads the second service block ahead of the first only to set TwoService, so the
              // 9.6.1 table can be captioned as Service 1. ReadBlockData always returns a list, so
              // Count is safe without a null check.
              if (DataLines.Count > 0)
              {
                 TwoService = 1;
              }

              if (GetDocument().SkipLiveLoad == 0)
              {
                 DataLines = ReadBlockData("9.6.1 -", 3, "NOTE", FileName2);
              }
              else
              {
                  DataLines = ReadBlockData("9.6.1 -", 4, "NOTE", FileName2);
              }

              // Both service envelopes share the Sec_7_5 flag, so either one having rows enables
              // both tables in the printing run.
              if (DataLines != null && DataLines.Count > 0)
              {
                    if (GetDocument().PrintStatus)
                    {
                        // PrintTitle 1 makes this first envelope carry the 7.5 heading.
                        WriteBlock75(DataLines, 1);
                    }
    				
                    if (!GetDocument().PrintStatus)
                    {
                        GetDocument().Sec_7_5 = true;
                    }
              }

              // The 9.6.2 block is read again because DataLines was overwritten by 9.6.1 in the
              // meantime.
              if (GetDocument().SkipLiveLoad == 0)
              {
                  DataLines = ReadBlockData("9.6.2 -", 3, "NOTE", FileName2);
              }
              else
              {
                  DataLines = ReadBlockData("9.6.2 -", 4, "NOTE", FileName2);
              }

              if (DataLines != null && DataLines.Count > 0)
              {
                    if (GetDocument().PrintStatus)
                    {
                        // PrintTitle 0 writes the second envelope under the heading already
                        // printed for the first.
                        WriteBlock75(DataLines, 0);
                    }
    				
                    if (!GetDocument().PrintStatus)
                    {
                        GetDocument().Sec_7_5 = true;
                    }
              }

              // Balance moments and shears set Sec_7_6, which also gates the reactions table
              // written next.
              DataLines = ReadBlockData("9.7.1 -", 3, "NOTE", FileName2);

              if (DataLines != null && DataLines.Count > 0)
              {
                    if (GetDocument().PrintStatus)
                    {
                        WriteBlock761(DataLines);
                    }
    				
                    if (!GetDocument().PrintStatus)
                    {
                        GetDocument().Sec_7_6 = true;
                    }
              }

              // The reactions block has no flag of its own. WriteBlock762 is called whenever
              // printing and relies on Sec_7_6 and its own empty check.
              DataLines = ReadBlockData("9.7.2 -", 2, "NOTE", FileName2);

              if (GetDocument().PrintStatus)
              {
                  WriteBlock762(DataLines);
              }
			
              // Repeats the ptfrc3.dat existence check before the closing note, with the same
              // early return as at the top.
              FileName = GetDocument().ArgumentList[0].Trim() + "\\ptfrc3.dat";
              if (!System.IO.File.Exists(FileName))
              {
                  return;
              }

              if (GetDocument().PrintStatus)
              {
                    TextLines.Clear();
                    // FOS equal to 2 selects the centerline wording; any other value reports
                    // moments at the face of support.
                    if (GetDocument().FOS == 2)
                    {
                        TextLines.Add("Note:\tMoments are reported at centerline");
                    }
                    else
                    {
                        TextLines.Add("Note:\tMoments are reported at face of support");
                    }
                    GeneralDataBlock.WriteTextBlock(TextLines);
              }

        }

        /// <summary>
        /// Returns the lines under the first line whose text contains name, ignoring case. Blank
        /// lines are skipped, and collection stops at the next numbered 9.x header or at end of
        /// file. The first nCommentLines collected lines are then removed, and everything from the
        /// first line starting with EndOfBlockString is cut off. A missing file or an unmatched
        /// name gives an empty list, never null.
        /// </summary>
        public List<string> ReadBlockData(string name, int nCommentLines, string EndOfBlockString, string FileName)
        {
            List<string> DataList = new List<string>();

            string line;
            bool check = false;

            if (!File.Exists(FileName))
            {
                return DataList;
            }

            // Each call reopens the file and scans it from the start, so calls are independent and
            // their order does not affect results.
            myReader = new StreamReader(FileName);

            while (!myReader.EndOfStream)
            {
                line = myReader.ReadLine();
                // Blank lines are dropped here, so they never count toward nCommentLines or appear
                // as table rows.
                if (line.Trim() == "")
                {
                    continue;
                }

                // A recognised header only ends the block once collection has started. Before
                // that, the header falls through to the name test, so a header can itself start
                // the block. "9.2 -" is not a prefix of "9.2.1 -", so the two are told apart.
                if (line.Trim().StartsWith("9.2 -") || line.Trim().StartsWith("9.3 -") || 
                    line.Trim().StartsWith("9.4 -") || line.Trim().StartsWith("9.5 -") || 
                    line.Trim().StartsWith("9.6 -") || line.Trim().StartsWith("9.7 -") || 
                    line.Trim().StartsWith("9.2.1 -") || line.Trim().StartsWith("9.2.2 -") || 
                    line.Trim().StartsWith("9.2.3 -") || line.Trim().StartsWith("9.3.1 -") || 
                    line.Trim().StartsWith("9.3.2 -") || line.Trim().StartsWith("9.3.3 -") || 
                    line.Trim().StartsWith("9.6.1 -") || line.Trim().StartsWith("9.6.2 -") || 
                    line.Trim().StartsWith("9.7.1 -") || line.Trim().StartsWith("9.7.2 -"))
                {
                    if (check)
                    {
                        break;
                    }
                }

                // The matching line is a substring match, not a prefix match, and is itself
                // excluded. Later lines that also contain name are collected normally because
                // check is already true.
                if (line.ToUpper().Contains(name.ToUpper()) && (check == false))
                {
                    check = true;
                }
                else if (check)
                {
                    DataList.Add(line);
                }
            }

            myReader.Close();

            // Delete commented lines
            if (DataList.Count >= nCommentLines)
            {
                // If fewer lines were collected than nCommentLines, nothing is removed and the
                // short list is returned as is.
                DataList.RemoveRange(0, nCommentLines);
            }

            string testline = "";

            for (int i = 0; i < DataList.Count; i++)
            {
                testline = DataList[i];

                // Example: six collected lines with two heading lines, three data rows and a
                // "Note:" line. Removing two leaves four, and the NOTE marker at index 3 truncates
                // to the three rows.
                if (testline.Trim().ToUpper().StartsWith(EndOfBlockString.ToUpper()))
                {
                    DataList.RemoveRange(i, DataList.Count - i);
                    break;
                }
            }

            return DataList;
        }

        /// <summary>
        /// Writes 7.1 as one table per tendon with rows. It gets nothing if Sec_7_1 is off or all
        /// three lists are empty.
        /// </summary>
        public void WriteBlock71(List<string> DataTendonA, List<string> DataTendonB, List<string> DataTendonC)
        {
            string[] Dim;
            string[] myLine;
            int L;

            Dim = new[] { " " };

            // The flag is set only in a non-printing ProcessBlock run, so calling this before that
            // run writes nothing.
            if (!GetDocument().Sec_7_1)
            {
                return;
            }

            if ((DataTendonA.Count + DataTendonB.Count + DataTendonC.Count) == 0)
            {
                return;
            }

            // Write Title

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("7.1 Tendon Profile");
            GeneralDataBlock.WriteTextBlock(TextLines);

            // L selects tendon A, B or C in turn. An empty tendon gets neither a caption nor a
            // table, while the others still print.
            for (L=1; L<=3; L++)
            {
                TextLines.Clear();
                if (L==1)
                {
                    // This repoints the shared DataLines field rather than copying, which is
                    // harmless because ProcessBlock reassigns DataLines after this call.
                    DataLines = DataTendonA;
                    TextLines.Add("Tendon A");
                }
                else if (L==2)
                {
                    DataLines = DataTendonB;
                    TextLines.Add("Tendon B");
                }
                else
                {
                    DataLines = DataTendonC;
                    TextLines.Add("Tendon C");
                }

                if (DataLines.Count == 0)
                {
                    continue;
                }

                // The tendon caption is written in the bold style, then the style is switched back
                // to regular so the table rows are not bold.
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
                GeneralDataBlock.WriteTextBlock(TextLines);

                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);

                // Write Data File

                GetDocument().myWriter.WriteLine("~DATA_TAB");
                // Each table is framed by ~DATA_TAB and ~END_DATA_TAB and carries, in order, a
                // blank line, "000", a count, one number per column and the space-separated column
                // names.
                GetDocument().myWriter.WriteLine(" ");
                GetDocument().myWriter.WriteLine("000");
                // The count equals the number of fields written on each row and the number of
                // entries on the next line, six here.
                GetDocument().myWriter.WriteLine("6");
                GetDocument().myWriter.WriteLine("7 7 9 9 9 9");                    
                GetDocument().myWriter.WriteLine("Span Type X1/L X2/L X3/L A/L");

                // Every row is re-emitted as its first six tokens joined by single spaces. Tokens
                // past the sixth are dropped.
                for (int n=0; n<DataLines.Count; n++)
                {
                    // Splitting is on spaces only, with empty entries removed, so runs of spaces
                    // collapse. A row with fewer than six tokens throws IndexOutOfRangeException.
                    myLine = DataLines[n].Split(Dim, StringSplitOptions.RemoveEmptyEntries);

                    GetDocument().myWriter.WriteLine(myLine[0].Trim() + " " +
                              myLine[1].Trim().Replace(" ", "^") + " " +
                              myLine[2].Trim().Replace(" ", "^") + " " +
                              myLine[3].Trim().Replace(" ", "^") + " " +
                              myLine[4].Trim().Replace(" ", "^") + " " +
                              myLine[5].Trim().Replace(" ", "^"));
                }

                GetDocument().myWriter.WriteLine("~END_DATA_TAB");
            }

        }

        /// <summary>
        /// Writes 7.2 forces and drape per tendon with the same per-tendon skipping as
        /// WriteBlock71, but with nine fields and a units line.
        /// </summary>
        public void WriteBlock72(List<string> DataTendonA, List<string> DataTendonB, List<string> DataTendonC)
        {
            string[] Dim;
            string[] myLine;
            int L;

            Dim = new[] { " " };

            // Returns without output unless a non-printing run flagged 7.2 and at least one tendon
            // has rows.
            if (!GetDocument().Sec_7_2)
            {
                return;
            }

            if ((DataTendonA.Count + DataTendonB.Count + DataTendonC.Count) == 0)
            {
                return;
            }

            // Write Title

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("7.2 Selected Post-Tensioning Forces and Tendon Drape");
            GeneralDataBlock.WriteTextBlock(TextLines);

            for (L = 1; L <= 3; L++)
            {
                TextLines.Clear();
                if (L == 1)
                {
                    DataLines = DataTendonA;
                    TextLines.Add("Tendon A");
                }
                else if (L == 2)
                {
                    DataLines = DataTendonB;
                    TextLines.Add("Tendon B");
                }
                else
                {
                    DataLines = DataTendonC;
                    TextLines.Add("Tendon C");
                }

                if (DataLines.Count == 0)
                {
                    continue;
                }

                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
                GeneralDataBlock.WriteTextBlock(TextLines);

                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);

                // Write data file

                GetDocument().myWriter.WriteLine("~DATA_TAB");
                GetDocument().myWriter.WriteLine(" ");
                GetDocument().myWriter.WriteLine("000");
                // Nine columns: span followed by eight values, with nine entries on the next line
                // to match.
                GetDocument().myWriter.WriteLine("9");                    
                GetDocument().myWriter.WriteLine("7 10 10 10 10 10 10 10 12");
                // The header is written in three pieces on one line; ^ joins words that belong to
                // a single column name.
                GetDocument().myWriter.Write("Span Force CGS^Left ");
                GetDocument().myWriter.Write("CSG^C1 CGS^C2 CGS^Right P/A Wbal ");
                GetDocument().myWriter.WriteLine("WBal^(%DL)");

                // Unit must equal "US" or "SI" exactly; any other value, including null, falls to
                // the third unit set. The leading ^ fills the span column.
                if (GetDocument().Unit == "US")
                {
                    GetDocument().myWriter.WriteLine("^ k in in in in psi k ^");
                }
                else if (GetDocument().Unit == "SI")
                {
                    GetDocument().myWriter.WriteLine("^ kN mm mm mm mm MPa kN ^");
                }
                else
                {
                    GetDocument().myWriter.WriteLine("^ T cm cm cm cm kg/cm2 T ^");
                }

                for (int n = 0; n < DataLines.Count; n++)
                {
                    myLine = DataLines[n].Split(Dim, StringSplitOptions.RemoveEmptyEntries);
                        
                    // A row needs at least nine space-separated tokens; only the first nine are
                    // written.
                    GetDocument().myWriter.WriteLine(myLine[0].Trim() + " " +
                              myLine[1].Trim().Replace(" ", "^") + " " +
                              myLine[2].Trim().Replace(" ", "^") + " " +
                              myLine[3].Trim().Replace(" ", "^") + " " +
                              myLine[4].Trim().Replace(" ", "^") + " " +
                              myLine[5].Trim().Replace(" ", "^") + " " +
                              myLine[6].Trim().Replace(" ", "^") + " " +
                              myLine[7].Trim().Replace(" ", "^") + " " +
                              myLine[8].Trim().Replace(" ", "^"));
                }

                GetDocument().myWriter.WriteLine("~END_DATA_TAB");
            }

        }

        /// <summary>
        /// Writes the single 7.3 extents table from the 9.4 rows, eight fields per row.
        /// </summary>
        public void WriteBlock73(List<string> DataLines)
        {
            string[] Dim;
            string[] myLine;

            Dim = new[] { " " };

            // Both guards return before any heading is written, so a flagged but empty section
            // leaves no trace.
            if (!GetDocument().Sec_7_3)
            {
                return;
            }

            if (DataLines.Count == 0)
            {
                return;
            }

            // Write Title

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("7.3 Tendon Extents and Stressing Conditions");
            GeneralDataBlock.WriteTextBlock(TextLines);

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);

            // Write Data File

            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("8");
            GetDocument().myWriter.WriteLine("7 7 12 12 12 7 7 12");
            // Header columns are written across two calls but end up on one line.
            GetDocument().myWriter.Write("Type Num Force Right^End Left^End ");
            GetDocument().myWriter.WriteLine("From To Extension");

            for (int n = 0; n < DataLines.Count; n++)
            {
                myLine = DataLines[n].Split(Dim, StringSplitOptions.RemoveEmptyEntries);

                // A row needs at least eight tokens; the first becomes the Type column.
                GetDocument().myWriter.WriteLine(myLine[0].Trim() + " " +
                              myLine[1].Trim().Replace(" ", "^") + " " +
                              myLine[2].Trim().Replace(" ", "^") + " " +
                              myLine[3].Trim().Replace(" ", "^") + " " +
                              myLine[4].Trim().Replace(" ", "^") + " " +
                              myLine[5].Trim().Replace(" ", "^") + " " +
                              myLine[6].Trim().Replace(" ", "^") + " " +
                              myLine[7].Trim().Replace(" ", "^"));
            }

            GetDocument().myWriter.WriteLine("~END_DATA_TAB");

        }

        /// <summary>
        /// Writes the 7.4 minimum force table from the ptfrc4.dat 9.5 rows, seven fields per row.
        /// </summary>
        public void WriteBlock74(List<string> DataLines)
        {
            string[] Dim;
            string[] myLine;

            Dim = new[] { " " };

            if (!GetDocument().Sec_7_4)
            {
                return;
            }

            if (DataLines.Count == 0)
            {
                return;
            }

            // Write Title

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);

            TextLines.Clear();
            TextLines.Add("7.4 Required Minimum Post-Tensioning Forces");
            GeneralDataBlock.WriteTextBlock(TextLines);

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);

            TextLines.Clear();
            // The spacing in this plain text line positions the two group captions above the left
            // and right halves of the table; changing it shifts them.
            TextLines.Add("                   Based on Stress Conditions                 Based on Minimum P/A");
            GeneralDataBlock.WriteTextBlock(TextLines);

            // Write Data File

            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("7");
            GetDocument().myWriter.WriteLine("7 10 10 10 10 10 10");
            GetDocument().myWriter.WriteLine("Type Left Center Right Left Center Right");
            

            // Same unit selection rule as the other tables: exact "US", exact "SI", otherwise the
            // third set.
            if (GetDocument().Unit == "US")
            {
                GetDocument().myWriter.WriteLine("^ k k k k k k");
            }
            else if (GetDocument().Unit == "SI")
            {
                GetDocument().myWriter.WriteLine("^ kN kN kN kN kN kN");
            }
            else
            {
                GetDocument().myWriter.WriteLine("^ T T T T T T");
            }

            for (int n = 0; n < DataLines.Count; n++)
            {
                myLine = DataLines[n].Split(Dim, StringSplitOptions.RemoveEmptyEntries);

                // A row needs at least seven tokens: type and then six force values.
                GetDocument().myWriter.WriteLine(myLine[0].Trim() + " " +
                              myLine[1].Trim().Replace(" ", "^") + " " +
                              myLine[2].Trim().Replace(" ", "^") + " " +
                              myLine[3].Trim().Replace(" ", "^") + " " +
                              myLine[4].Trim().Replace(" ", "^") + " " +
                              myLine[5].Trim().Replace(" ", "^") + " " +
                              myLine[6].Trim().Replace(" ", "^"));
            }

            GetDocument().myWriter.WriteLine("~END_DATA_TAB");

        }

        /// <summary>
        /// Writes one 7.5 service stress envelope. It is called once with PrintTitle 1 for the
        /// first envelope and once with 0 for the second, and the layout depends on SkipLiveLoad.
        /// </summary>
        public void WriteBlock75(List<string> DataLines, int PrintTitle)
        {
            // PrintTitle: 1 -- print title
            //             0 -- do not print title

            string[] Dim;
            string[] myLine;
            string[] myLine2;

            Dim = new[] { " " };

            // Sec_7_5 is shared by both envelopes, so either call may still return here through
            // the empty check below.
            if (!GetDocument().Sec_7_5)
            {
                return;
            }

            if (DataLines.Count == 0)
            {
                return;
            }

            // Write Title

            if (PrintTitle == 1)
            {
                // Only the PrintTitle 1 call writes the bold 7.5 heading, so the second envelope
                // appears under it.
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
                TextLines.Clear();
                TextLines.Add("7.5 Service Stresses (tension shown positive)");
                GeneralDataBlock.WriteTextBlock(TextLines);
            }


            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);

            // Captions are added only when a second service envelope exists; with a single
            // envelope the table stands under the heading alone.
            if (TwoService == 1 && PrintTitle == 1)
            {
                TextLines.Clear();
                TextLines.Add("Envelope of Service 1");
                GeneralDataBlock.WriteTextBlock(TextLines);
            }

            if (TwoService == 1 && PrintTitle == 0)
            {
                TextLines.Clear();
                TextLines.Add("Envelope of Service 2");
                GeneralDataBlock.WriteTextBlock(TextLines);
            }

            // Write Data File

            if (GetDocument().SkipLiveLoad == 0)
            {
                // The SkipLiveLoad 0 layout has seven columns: span and then top and bottom at
                // left, center and right.
                GetDocument().myWriter.WriteLine("~DATA_TAB");
                GetDocument().myWriter.WriteLine(" ");
                GetDocument().myWriter.WriteLine("000");
                GetDocument().myWriter.WriteLine("7");
                GetDocument().myWriter.WriteLine("7 12 12 12 12 12 12");
                GetDocument().myWriter.Write("Span Left^Top Left^Bottom ");
                GetDocument().myWriter.Write("Center^Top Center^Bottom Right^Top ");
                GetDocument().myWriter.WriteLine("Right^Bottom");
                
                if (GetDocument().Unit == "US")
                {
                    GetDocument().myWriter.WriteLine("^ psi psi psi psi psi psi");
                }
                else if (GetDocument().Unit == "SI")
                {
                    GetDocument().myWriter.WriteLine("^ MPa MPa MPa MPa MPa MPa");
                }
                else
                {
                    GetDocument().myWriter.WriteLine("^ kg/cm2 kg/cm2 kg/cm2 kg/cm2 kg/cm2 kg/cm2");
                }


                // Each row needs at least seven tokens, and every row of DataLines is written.
                for (int n = 0; n < DataLines.Count; n++)
                {
                    myLine = DataLines[n].Split(Dim, StringSplitOptions.RemoveEmptyEntries);

                    GetDocument().myWriter.WriteLine(myLine[0].Trim() + " " +
                              myLine[1].Trim().Replace(" ", "^") + " " +
                              myLine[2].Trim().Replace(" ", "^") + " " +
                              myLine[3].Trim().Replace(" ", "^") + " " +
                              myLine[4].Trim().Replace(" ", "^") + " " +
                              myLine[5].Trim().Replace(" ", "^") + " " +
                              myLine[6].Trim().Replace(" ", "^"));
                }
            }
             else
            {
                // The other layout has thirteen columns: span plus a max tension and max
                // compression value at top and bottom for left, center and right.
                GetDocument().myWriter.WriteLine("~DATA_TAB");
                GetDocument().myWriter.WriteLine(" ");
                GetDocument().myWriter.WriteLine("000");
                // 13 matches the thirteen entries on the next line and the thirteen fields built
                // per row below.
                GetDocument().myWriter.WriteLine("13");
                GetDocument().myWriter.WriteLine("7 8 8 8 8 8 8 8 8 8 8 8 8");
                GetDocument().myWriter.Write("Span Left^^^Top^^^Max-T ");
                GetDocument().myWriter.Write("Left^^^^Top^^Max-C Left^^^^Bot^^Max-T ");
                GetDocument().myWriter.Write("Left^^^^Bot^^Max-C Center^Top^Max-T ");
                GetDocument().myWriter.Write("Center^Top^Max-C Cetner^Bot^^Max-T ");
                GetDocument().myWriter.Write("Cetner^Bot^^Max-C Right^Top^Max-T ");
                GetDocument().myWriter.Write("Right^Top^Max-C Right^^Bot^^Max-T ");
                GetDocument().myWriter.WriteLine("Right^^Bot^^Max-C");
                
                if (GetDocument().Unit == "US")
                {
                    GetDocument().myWriter.WriteLine("^ psi psi psi psi psi psi psi psi psi psi psi psi");
                }
                else if (GetDocument().Unit == "SI")
                {
                    GetDocument().myWriter.WriteLine("^ MPa MPa MPa MPa MPa MPa MPa MPa MPa MPa MPa MPa");
                }
                else
                {
                    GetDocument().myWriter.Write("^ kg/cm2 kg/cm2 kg/cm2 kg/cm2 kg/cm2 ");
                    GetDocument().myWriter.Write("kg/cm2 kg/cm2 kg/cm2 kg/cm2 kg/cm2 ");
                    GetDocument().myWriter.WriteLine("kg/cm2 kg/cm2");
                }

                // Only the first N rows are written, where N = nSpan + LeftCL + RightCL. The block
                // is read as two halves of N rows separated by four lines, so DataLines needs at
                // least 2N + 4 lines.
                for (int n = 0; n < GetDocument().nSpan + GetDocument().LeftCL + GetDocument().RightCL; n++)
                {
                    myLine  = DataLines[n].Split(Dim, StringSplitOptions.RemoveEmptyEntries);
                    // The matching second-half row sits N + 4 lines later. For example, with nSpan
                    // 3, LeftCL 0 and RightCL 1, N is 4 and row 0 pairs with row 8.
                    myLine2 = DataLines[n + GetDocument().nSpan + GetDocument().LeftCL + GetDocument().RightCL + 4].Split(Dim, StringSplitOptions.RemoveEmptyEntries);

                    // Fields come out as first-half tokens 1 to 4, second-half tokens 1 to 4, then
                    // first-half tokens 5 to 8, following the Left, Center and Right header
                    // groups. The first-half row needs nine tokens and the second-half row five.
                    GetDocument().myWriter.WriteLine(myLine[0].Trim() + " " +
                              myLine[1].Trim().Replace(" ", "^") + " " +
                              myLine[2].Trim().Replace(" ", "^") + " " +
                              myLine[3].Trim().Replace(" ", "^") + " " +
                              myLine[4].Trim().Replace(" ", "^") + " " +
                              myLine2[1].Trim().Replace(" ", "^") + " " +
                              myLine2[2].Trim().Replace(" ", "^") + " " +
                              myLine2[3].Trim().Replace(" ", "^") + " " +
                              myLine2[4].Trim().Replace(" ", "^") + " " +
                              myLine[5].Trim().Replace(" ", "^") + " " +
                              myLine[6].Trim().Replace(" ", "^") + " " +
                              myLine[7].Trim().Replace(" ", "^") + " " +
                              myLine[8].Trim().Replace(" ", "^"));
                }
            }

            // The closing marker is shared by both layouts, so each branch only opens its table.
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");

        }

        /// <summary>
        /// Writes the 7.6 heading and the span moments and shears table from the 9.7.1 rows, six
        /// fields per row.
        /// </summary>
        public void WriteBlock761(List<string> DataLines)
        {
            string[] Dim;
            string[] myLine;

            Dim = new[] { " " };

            // Sec_7_6 set in the non-printing run also controls WriteBlock762, so the reactions
            // table appears only if this section had rows.
            if (!GetDocument().Sec_7_6)
            {
                return;
            }

            if (DataLines.Count == 0)
            {
                return;
            }

            // Write Title

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("7.6 Post-Tensioning Balance Moments, Shears and Reactions");
            GeneralDataBlock.WriteTextBlock(TextLines);

            TextLines.Clear();
            // The bold subheading separates this table from the reactions table that WriteBlock762
            // writes under the same 7.6 heading.
            TextLines.Add("Span Moments and Shears");
            GeneralDataBlock.WriteTextBlock(TextLines);

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);

            // Write data file

            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("6");
            GetDocument().myWriter.WriteLine("7 14 14 14 14 14");
            GetDocument().myWriter.WriteLine("Span Moment^Left Moment^Center Moment^Right Shear^Left Shear^Right");
            
            // Moments and shears get separate units, with three moment columns followed by two
            // shear columns.
            if (GetDocument().Unit == "US")
            {
                GetDocument().myWriter.WriteLine("^ k-ft k-ft k-ft k k");
            }
            else if (GetDocument().Unit == "SI")
            {
                GetDocument().myWriter.WriteLine("^ kN-m kN-m kN-m kN kN");
            }
            else
            {
                GetDocument().myWriter.WriteLine("^ T-m T-m T-m T T");
            }

            for (int n = 0; n < DataLines.Count; n++)
            {
                myLine = DataLines[n].Split(Dim, StringSplitOptions.RemoveEmptyEntries);

                // A row needs at least six tokens: span and then five values.
                GetDocument().myWriter.WriteLine(myLine[0].Trim() + " " +
                              myLine[1].Trim().Replace(" ", "^") + " " +
                              myLine[2].Trim().Replace(" ", "^") + " " +
                              myLine[3].Trim().Replace(" ", "^") + " " +
                              myLine[4].Trim().Replace(" ", "^") + " " +
                              myLine[5].Trim().Replace(" ", "^"));
            }

            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }
        /// <summary>
        /// Writes the reactions and column moments table under the 7.6 heading already written by
        /// WriteBlock761, four fields per row.
        /// </summary>
        public void WriteBlock762(List<string> DataLines)
        {
            string[] Dim;
            string[] myLine;

            Dim = new[] { " " };

            // This checks the 7.6 flag rather than a flag for its own block, so with Sec_7_6 off
            // this table is skipped even when 9.7.2 has rows.
            if (!GetDocument().Sec_7_6)
            {
                return;
            }

            if (DataLines.Count == 0)
            {
                return;
            }

            // Write Title

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);

            TextLines.Clear();
            // Only a bold subheading is written here, since the 7.6 heading comes from
            // WriteBlock761.
            TextLines.Add("Reactions and Column Moments");
            GeneralDataBlock.WriteTextBlock(TextLines);

            // Write data file

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            // Four columns: joint, reaction and the moments of the lower and upper columns.
            GetDocument().myWriter.WriteLine("4");
            GetDocument().myWriter.WriteLine("7 12 12 12");
            GetDocument().myWriter.Write("Joint Reaction Moment^Lower");
            GetDocument().myWriter.WriteLine("^Column Moment^Upper^Column");
            
            if (GetDocument().Unit == "US")
            {
                GetDocument().myWriter.WriteLine("^ k k-ft k-ft");
            }
            else if (GetDocument().Unit == "SI")
            {
                GetDocument().myWriter.WriteLine("^ kN kN-m kN-m");
            }
            else
            {
                GetDocument().myWriter.WriteLine("^ T T-m T-m");
            }

            for (int n = 0; n < DataLines.Count; n++)
            {
                myLine = DataLines[n].Split(Dim, StringSplitOptions.RemoveEmptyEntries);

                // A row needs at least four tokens; the first is the joint label.
                GetDocument().myWriter.WriteLine(myLine[0].Trim() + " " +
                              myLine[1].Trim().Replace(" ", "^") + " " +
                              myLine[2].Trim().Replace(" ", "^") + " " +
                              myLine[3].Trim().Replace(" ", "^"));
            }

            // Closes the last table of section 7; ProcessBlock follows it with the moment location
            // note.
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");

        }
    }
}
