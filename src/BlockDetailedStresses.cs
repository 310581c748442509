/*
 * Builds report section 27, detailed stresses, from stress.dat in the directory given by the
 * document's first argument. The data goes out as tab-data blocks (~DATA_TAB … ~END_DATA_TAB) on
 * the document's writer. ProcessBlock walks the left cantilever, each span from 1 to nSpan and
 * then the right cantilever. For each one it reads four named blocks: block 1 goes to WriteBlock1,
 * and blocks 2 to 4 go to WriteBlock2. When PrintStatus is false a pass writes nothing and only
 * sets Sec_27; when PrintStatus is true a pass prints only if Sec_27 was set earlier.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace PTReportGenerator
{
    /// <summary>
    /// Holds the shared CDoc, which supplies the flags, units, font and writer, plus list buffers
    /// that each section overwrites in turn.
    /// </summary>
    class BlockDetailedStresses
    {   public  CDoc myDoc;
        List<String> DataLines = new List<string>();
        List<String> DataInitial = new List<string>();
        List<String> DataService_1 = new List<string>();
        List<String> DataService_2 = new List<string>();
        /// <summary>
        /// Scratch list for single heading lines; it is cleared before each use so that earlier
        /// headings are not written again.
        /// </summary>
        List<String> TextLines = new List<string>();
        /// <summary>
        /// Kept as a field but reassigned and closed inside every ReadBlockData call, so no reader
        /// stays open between calls.
        /// </summary>
        private StreamReader myReader;

        public BlockDetailedStresses(CDoc doc) 
        { myDoc = doc; }

        private CDoc GetDocument()
        { return myDoc; }

        public void ProcessBlock()
        {   String fullName = "";

            // The first argument is treated as a directory, and the fixed file name is appended to
            // it with a backslash separator.
            fullName = GetDocument().ArgumentList[0].Trim() + "\\stress.dat";
            if (!File.Exists(fullName)) { return; }

            // On a non-printing pass, an existing stress file is enough to switch the section on
            // for the later printing pass.
            if (!GetDocument().PrintStatus)  { GetDocument().Sec_27 = true; }

            // On a printing pass the section heading is written only when an earlier pass set
            // Sec_27.
            if (GetDocument().PrintStatus)
            {   if (!GetDocument().Sec_27) { return; }

                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 1, 0, 1, 0);
                GeneralDataBlock.WriteBlankLine(1);
                TextLines.Clear();
                TextLines.Add("27 - DETAILED STRESSES");
                GeneralDataBlock.WriteTextBlock(TextLines);
                GeneralDataBlock.WriteBlankLine(1);
            }
           
            // Blocks 1 to 4 for one element are read even on a non-printing pass, but they are
            // written only when PrintStatus is true.
            if (GetDocument().LeftCL == 1)
            {   DataLines = ReadBlockData("1 - LEFT CANTILEVER", 4, "1 -", fullName);
                if (GetDocument().PrintStatus) { WriteBlock1(DataLines, "CL"); }
              
                DataInitial   = ReadBlockData("2 - LEFT CANTILEVER", 4, "1 -", fullName);
                DataService_1 = ReadBlockData("3 - LEFT CANTILEVER", 4, "1 -", fullName);
                DataService_2 = ReadBlockData("4 - LEFT CANTILEVER", 4, "1 -", fullName);
                if (GetDocument().PrintStatus) { WriteBlock2(DataInitial, DataService_1, DataService_2, "CL"); }
            }

            // Span names are matched as "N - SPAN =i", so for i = 2 the lookup name is "1 - SPAN
            // =2" and the like.
            for (int i = 1; i <= GetDocument().nSpan ; i++)
            {   DataLines = ReadBlockData("1 - SPAN =" + i.ToString().Trim(), 4, "1 -", fullName);
                if (GetDocument().PrintStatus) { WriteBlock1(DataLines, "SPAN " + i.ToString().Trim()); }
               
                DataInitial   = ReadBlockData("2 - SPAN =" + i.ToString().Trim(), 4, "1 -", fullName);
                DataService_1 = ReadBlockData("3 - SPAN =" + i.ToString().Trim(), 4, "1 -", fullName);
                DataService_2 = ReadBlockData("4 - SPAN =" + i.ToString().Trim(), 4, "1 -", fullName);
                if (GetDocument().PrintStatus) { WriteBlock2(DataInitial, DataService_1, DataService_2, "SPAN " + i.ToString().Trim()); }
            }

            if (GetDocument().RightCL == 1)
            {   DataLines = ReadBlockData("1 - RIGHT CANTILEVER", 4, "1 -", fullName);
                if (GetDocument().PrintStatus) { WriteBlock1(DataLines, "CR"); }
              
                DataInitial   = ReadBlockData("2 - RIGHT CANTILEVER", 4, "1 -", fullName);
                DataService_1 = ReadBlockData("3 - RIGHT CANTILEVER", 4, "1 -", fullName);
                DataService_2 = ReadBlockData("4 - RIGHT CANTILEVER", 4, "1 -", fullName);
                if (GetDocument().PrintStatus) { WriteBlock2(DataInitial, DataService_1, DataService_2, "CR"); }
            }
        }

        /// <summary>
        /// Returns the data rows of the block whose header starts with name, after dropping
        /// nCommentLines header rows and cutting the list at the first row that contains
        /// EndOfBlockString. Comparisons ignore spaces, so "1 - SPAN =1" is matched as "1-SPAN=1".
        /// If no header matches, the method returns an empty list.
        /// </summary>
        public List<String> ReadBlockData(String name, int nCommentLines, String EndOfBlockString, String FileName)
        {   List<String> DataBlock = new List<String>();
            String text = "";
            Boolean foundData = false;

            // The file is opened again for every block, so each call scans from the top of the
            // file independently.
            myReader = new StreamReader(FileName);
            while (!myReader.EndOfStream)
            {
                text = myReader.ReadLine();
                // Blank lines are skipped entirely and never count toward the nCommentLines that
                // are dropped later.
                if (text.Trim() != "")
                {               
                    // Once a block has started, a line beginning with SPAN, RIGHTCANTILEVER,
                    // Stress or STRESS (spaces removed) ends it. Before the block has started
                    // these lines are ignored.
                    if (text.Trim().Replace(" ", "").StartsWith("SPAN") ||
                        text.Trim().Replace(" ", "").StartsWith("RIGHTCANTILEVER") ||
                        text.Trim().Replace(" ", "").StartsWith("Stress") ||
                        text.Trim().Replace(" ", "").StartsWith("STRESS") )
                       {if (foundData) { break; } }

                    // The header line itself is not stored; only the lines after it are collected.
                    if (text.Trim().Replace(" ", "").StartsWith(name.Replace(" ", "").ToUpper()) && !foundData) { foundData = true; }
                    else if (foundData) { DataBlock.Add(text); }
                } 
            }
            myReader.Close();

            // The first nCommentLines non-blank lines are column headings. A block shorter than
            // that is treated as empty.
            if (DataBlock.Count >= nCommentLines)
            { DataBlock.RemoveRange(0, nCommentLines); }
            else { DataBlock.Clear(); }

            String item = "";
            // For example, with EndOfBlockString "1 -", a row containing "1 - SPAN =2" at index 5
            // leaves only rows 0 to 4.
            for (int i = 0; i < DataBlock.Count; i++)
            { item = DataBlock[i]; 
              if (item.Trim().Contains(EndOfBlockString)) 
               {DataBlock.RemoveRange(i, DataBlock.Count - i);
                break; 
               }
            }

            return DataBlock;
        }

        /// <summary>
        /// Writes one 14-column table for block 1 under a SpanName caption. It writes nothing when
        /// the section is off or the list is empty.
        /// </summary>
        public void WriteBlock1(List<String> DataLines, String SpanName)
        {
            String[] separators = { " " };
            String[] row;

            if (!GetDocument().Sec_27) { return; }
            if (DataLines.Count == 0) { return; }
            

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add(SpanName);
            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);

            // Table layout: marker, blank line, "000", column count, one width per column, the
            // titles, the units and then one row per data line. Inside a cell, ^ takes the place
            // of a space, because cells are separated by spaces.
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("14");
            GetDocument().myWriter.WriteLine("7 7 7 7 7 7 7 7 7 7 7 7 7 7");
            GetDocument().myWriter.WriteLine("XL X SW^^^Top SW^^^Bot SDL^Top SDL^Bot XL^^^Top XL^^^^Bot LL^Top^Max-T LL^Top^Max-C LL^Bot^Max-T LL^Bot^Max-C PT^^^Top PT^^^Bot");
            // The unit line depends on Unit: "US" gives ft and psi, "SI" gives m and MPa, and any
            // other value gives m and kg/cm2.
            if (GetDocument().Unit == "US")
            { GetDocument().myWriter.WriteLine("^ ft psi psi psi psi psi psi psi psi psi psi psi psi"); }
            else if (GetDocument().Unit == "SI")
            { GetDocument().myWriter.WriteLine("^ m MPa MPa MPa MPa MPa MPa MPa MPa MPa MPa MPa MPa"); }
            else
            { GetDocument().myWriter.WriteLine("^ m kg/cm2 kg/cm2 kg/cm2 kg/cm2 kg/cm2 kg/cm2 kg/cm2 kg/cm2 kg/cm2 kg/cm2 kg/cm2 kg/cm2"); }

            foreach (string datum in DataLines)
            {
                row = datum.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                // A row with more than two tokens must carry all fourteen values. A row with only
                // the two position tokens is padded with twelve ^ cells, so every row keeps 14
                // columns.
                if (row.GetLength(0) > 2)
                { GetDocument().myWriter.WriteLine(row[0].Trim().Replace(" ", "^") + " " + row[1].Trim().Replace(" ", "^") + " " +
                                              row[2].Trim().Replace(" ", "^") + " " + row[3].Trim().Replace(" ", "^") + " " +
                                              row[4].Trim().Replace(" ", "^") + " " + row[5].Trim().Replace(" ", "^") + " " +
                                              row[6].Trim().Replace(" ", "^") + " " + row[7].Trim().Replace(" ", "^") + " " +
                                              row[8].Trim().Replace(" ", "^") + " " + row[9].Trim().Replace(" ", "^") + " " +
                                              row[10].Trim().Replace(" ", "^") + " " + row[11].Trim().Replace(" ", "^") + " " +
                                              row[12].Trim().Replace(" ", "^") + " " + row[13].Trim().Replace(" ", "^")
                                            );
                }
                else
                {GetDocument().myWriter.WriteLine(row[0].Trim().Replace(" ", "^") + " " +
                                                  row[1].Trim().Replace(" ", "^") + " ^ ^ ^ ^ ^ ^" +
                                                  " ^ ^ ^ ^ ^ ^"
                                                 );
                }
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }

        /// <summary>
        /// Merges blocks 2 to 4 into one table. The two position columns come first, then four
        /// stress columns for each non-empty list, placed side by side row by row.
        /// </summary>
        public void WriteBlock2(List<String> DataInitial, List<String> DataService_1,
                                List<String> DataService_2, String SpanName)
        {
            String[] separators = { " " };
            // Single-element defaults keep the "> 2" checks below false for a list that is empty,
            // so that list adds no columns.
            String[] A0 = { "" };
            String[] A1 = { "" };
            String[] A2 = { "" };

            String[] row;
            
            int nColunms;
            int tam;
            int nCount;
            int i;

            if (!GetDocument().Sec_27) { return; }
            if ((DataInitial.Count + DataService_1.Count + DataService_2.Count) == 0) { return; }
            

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);


            // nColunms counts the columns actually produced. For example, with Initial and Env-1
            // present it is 2 + 4 + 4 = 10.
            nColunms = 2;
            if (DataInitial.Count > 0) { nColunms = nColunms + 4; }
            if (DataService_1.Count > 0) { nColunms = nColunms + 4; }
            if (DataService_2.Count > 0) { nColunms = nColunms + 4; }

            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            // The declared column count is chosen from the total row count: 63 rows (three lists
            // of 21) gives 14, 42 gives 10, and any other total gives 6.
            if (DataInitial.Count +DataService_1.Count + DataService_2.Count   == 63)
            { GetDocument().myWriter.WriteLine("14");
              GetDocument().myWriter.WriteLine("7 7 7 7 7 7 7 7 7 7 7 7 7 7");
            }
            else if (DataInitial.Count + DataService_1.Count + DataService_2.Count == 42)
            { GetDocument().myWriter.WriteLine("10");
              GetDocument().myWriter.WriteLine("7 7 7 7 7 7 7 7 7 7");
            }
            else
            { GetDocument().myWriter.WriteLine("6");
              GetDocument().myWriter.WriteLine("7 7 7 7 7 7"); }

            // Each title group is written only for a non-empty list, so the titles follow the same
            // order as the data cells.
            GetDocument().myWriter.Write("XL X");
            if (DataInitial.Count > 0)
                GetDocument().myWriter.Write(" Initial^Top^Max-T Initial^Top^Max-C Initial^Bot^Max-T Initial^Bot^Max-C");
            if (DataService_1.Count > 0)
                GetDocument().myWriter.Write(" Env-1^Top^Max-T Env-1^Top^Max-C Env-1^Bot^Max-T Env-1^Bot^Max-C");
            if (DataService_2.Count > 0)
                GetDocument().myWriter.Write(" Env-2^Top^Max-T Env-2^Top^Max-C Env-2^Bot^Max-T Env-2^Bot^Max-C");

            // Rows here end with a bare "\n", not the platform line ending that WriteLine uses.
            GetDocument().myWriter.Write("\n");

            // Unit cells follow the same 63/42/other split as the column count: 12, 8 or 4 stress
            // units after the ft or m column.
            if (DataInitial.Count + DataService_1.Count + DataService_2.Count == 63)
            { if (GetDocument().Unit == "US")
              { GetDocument().myWriter.WriteLine("^ ft psi psi psi psi psi psi psi psi psi psi psi psi");}
              else
              { if (GetDocument().Unit == "SI")
                { GetDocument().myWriter.WriteLine("^ m MPa MPa MPa MPa MPa MPa MPa MPa MPa MPa MPa MPa"); }
                else
                { GetDocument().myWriter.WriteLine("^ m kg/cm2 kg/cm2 kg/cm2 kg/cm2 kg/cm2 kg/cm2 kg/cm2 kg/cm2 kg/cm2 kg/cm2 kg/cm2 kg/cm2"); }
              }
            }
            else
            if (DataInitial.Count + DataService_1.Count + DataService_2.Count == 42)
            { if (GetDocument().Unit == "US")
              { GetDocument().myWriter.WriteLine("^ ft psi psi psi psi psi psi psi psi"); }
              else
              { if (GetDocument().Unit == "SI")
                { GetDocument().myWriter.WriteLine("^ m MPa MPa MPa MPa MPa MPa MPa MPa"); }
                else
                { GetDocument().myWriter.WriteLine("^ m kg/cm2 kg/cm2 kg/cm2 kg/cm2 kg/cm2 kg/cm2 kg/cm2 kg/cm2"); }
              }
            }
            else
            { if (GetDocument().Unit == "US")
              { GetDocument().myWriter.WriteLine("^ ft psi psi psi psi"); }
              else
              { if (GetDocument().Unit == "SI")
                { GetDocument().myWriter.WriteLine("^ m MPa MPa MPa MPa"); }
                else
                { GetDocument().myWriter.WriteLine("^ m kg/cm2 kg/cm2 kg/cm2 kg/cm2"); }
              }
            }

            // The loop runs to the longest list and indexes every non-empty list at nCount, so all
            // non-empty lists need at least that many rows.
            for (nCount = 0; nCount < Math.Max(Math.Max(DataInitial.Count, DataService_1.Count), DataService_2.Count) ; nCount++)
            {
                if (DataInitial.Count > 0) { A0 = DataInitial[nCount].Split(separators, StringSplitOptions.RemoveEmptyEntries); }
                if (DataService_1.Count > 0) { A1 = DataService_1[nCount].Split(separators, StringSplitOptions.RemoveEmptyEntries); }
                if (DataService_2.Count > 0) { A2 = DataService_2[nCount].Split(separators, StringSplitOptions.RemoveEmptyEntries); }
                // XL and X are taken from Env-1 when it exists, otherwise from Initial, otherwise
                // from Env-2.
                row = DataService_1.Count > 0 ? A1 : (DataInitial.Count > 0 ? A0 : A2);

                GetDocument().myWriter.Write(row[0].Trim().Replace(" ", "^") + " " + row[1].Trim().Replace(" ", "^"));

                // tam counts the cells written so far, starting from the two position cells.
                tam = 2;
                if (A0.GetLength(0) > 2)
                { GetDocument().myWriter.Write(" " + A0[2].Trim().Replace(" ", "^") + " " + A0[3].Trim().Replace(" ", "^") + " " +
                                                    A0[4].Trim().Replace(" ", "^") + " " + A0[5].Trim().Replace(" ", "^"));
                    tam = tam + 4;
                }

                if (A1.GetLength(0) > 2)
                {GetDocument().myWriter.Write(" " + A1[2].Trim().Replace(" ", "^") + " " + A1[3].Trim().Replace(" ", "^") + " " +
                                                  A1[4].Trim().Replace(" ", "^") + " " + A1[5].Trim().Replace(" ", "^"));
                tam = tam + 4;
                }

                if (A2.GetLength(0) > 2)
                {GetDocument().myWriter.Write(" " + A2[2].Trim().Replace(" ", "^") + " " + A2[3].Trim().Replace(" ", "^") + " " +
                                                  A2[4].Trim().Replace(" ", "^") + " " + A2[5].Trim().Replace(" ", "^"));
                tam = tam + 4;
                }

                // Rows that lack stresses for a set are padded with ^. For example, if nColunms is
                // 10 and only Initial wrote values, tam is 6, so four " ^" cells are added.
                for (i = tam; i < nColunms; i++)
                { GetDocument().myWriter.Write(" ^"); }
                GetDocument().myWriter.Write("\n"); 
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }
    }
}
