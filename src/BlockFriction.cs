/*
 * Turns friction.dat, from the folder given by the document's first argument, into report section
 * 15 with up to six tables. ProcessBlock runs in two passes keyed on the shared document's
 * PrintStatus. With printing off it sets Sec_15, plus the matching Sec_15_x flag for each
 * subsection whose data is non-empty. With printing on it writes the section heading and calls the
 * matching WriteBlock15x for each non-empty subsection, and each of those writes only if its flag
 * is set. ReadBlockData finds subsections by headings tagged 16.1 to 16.6 in the file, which the
 * report titles 15.1 to 15.6; every table goes to the document's writer as a ~DATA_TAB block.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.IO;
using System.Drawing.Printing;


namespace PTReportGenerator
{
    class BlockFriction
    {
        public CDoc myDoc;
        /// <summary>
        /// Reopened on each ReadBlockData call, so every subsection search rescans friction.dat
        /// from the start; it is closed before that call returns.
        /// </summary>
        private StreamReader myReader;
        private List<string> DataLines = new List<string>();   // Lines that contain actual information
        private List<string> TextLines = new List<string>();   // Short lines of text that are connected to text-blocks

        public BlockFriction(CDoc doc)
        {
            myDoc = doc;
        }

        private CDoc GetDocument()
        {
            return myDoc;
        }
        public void ProcessBlock()
        {
            string path = "";
            // ArgumentList[0] is treated as a folder; it is trimmed before the backslash and file
            // name are appended.
            path = GetDocument().ArgumentList[0].Trim() + "\\friction.dat";

            // Without the file, no flag is set and nothing is written.
            if (!File.Exists(path))
            {
                return;
            }

            // First pass: this marks the section present, and the subsection flags are set below
            // as data is found.
            if (!GetDocument().PrintStatus)
            {
                GetDocument().Sec_15 = true;
            }

            if (GetDocument().PrintStatus)
            {
                // Printing stops here when Sec_15 is clear, before any subsection is read.
                if (!GetDocument().Sec_15) { return; }

                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 1, 0, 1, 0);
                GeneralDataBlock.WriteBlankLine(1);
                TextLines.Clear();
                TextLines.Add(" 15 - FRICTION, ELONGATION AND LONG TERM LOSSES");
                GeneralDataBlock.WriteTextBlock(TextLines);
                GeneralDataBlock.WriteBlankLine(1);
            }

            // 16.1 has no header lines to skip. WriteBlock151 splits each of its rows at ':'.
            DataLines = ReadBlockData("16.1 - ", 0, "NOTE", path);
            if (DataLines != null && DataLines.Count > 0)
            {
                if (GetDocument().PrintStatus) { WriteBlock151(DataLines); }
                else GetDocument().Sec_15_1 = true;
            }

            // WriteBlock152 picks its six- or five-column layout from the same ModeRC, so this
            // skip count and that layout change together.
            if (GetDocument().ModeRC == 1)
                DataLines = ReadBlockData("16.2 - ", 2, "NOTE", path);
            else
                DataLines = ReadBlockData("16.2 - ", 3, "NOTE", path);

            if (DataLines != null && DataLines.Count > 0)
            {
                if (GetDocument().PrintStatus) { WriteBlock152(DataLines); }
                else GetDocument().Sec_15_2 = true;
            }

            // The remaining subsections repeat the read, check, then write-or-flag pattern; only
            // the tag and the number of skipped lines (3, 2, 3, 2) differ.
            DataLines = ReadBlockData("16.3 - ", 3, "NOTE", path);
            if (DataLines != null && DataLines.Count > 0)
            {
                if (GetDocument().PrintStatus) { WriteBlock153(DataLines); }
                else GetDocument().Sec_15_3 = true;
            }

            DataLines = ReadBlockData("16.4 - ", 2, "NOTE", path);
            if (DataLines != null && DataLines.Count > 0)
            {
                if (GetDocument().PrintStatus) { WriteBlock154(DataLines); }
                else GetDocument().Sec_15_4 = true;
            }

            DataLines = ReadBlockData("16.5 - ", 3, "NOTE", path);
            if (DataLines != null && DataLines.Count > 0)
            {
                if (GetDocument().PrintStatus) { WriteBlock155(DataLines); }
                else GetDocument().Sec_15_5 = true;
            }

            DataLines = ReadBlockData("16.6 - ", 2, "NOTE", path);
            if (DataLines != null && DataLines.Count > 0)
            {
                if (GetDocument().PrintStatus) { WriteBlock156(DataLines); }
                else GetDocument().Sec_15_6 = true;
            }
        }

        /// <summary>
        /// Works like the span reader in BlockDetailedPTCGS but keys on tags. The heading is the
        /// first non-blank line whose untrimmed text contains name upper-cased, and a block ends at
        /// the next line containing any of "16.1 -" through "16.6 -". The first nCommentLines
        /// collected lines are then dropped, or all of them if there are fewer, and the list is cut
        /// at the first line containing EndOfBlockString. A file without the heading yields an
        /// empty list.
        /// </summary>
        public List<string> ReadBlockData(string name, int nCommentLines, string EndOfBlockString, string FileName)
        {
            List<string> DataLinesTemp = new List<string>();
            string Data;
            bool TagFound = false;

            myReader = new StreamReader(FileName);
            while (myReader.EndOfStream == false)
            {
                Data = myReader.ReadLine();

                if (Data.Trim() != "")
                {
                    // The boundary test runs before the heading test, so a tag line closes an open
                    // block but can still open one when none is open yet.
                    if (Data.Trim().Contains("16.1 -") || Data.Trim().Contains("16.2 -") ||
                        Data.Trim().Contains("16.3 -") || Data.Trim().Contains("16.4 -") ||
                        Data.Trim().Contains("16.6 -") || Data.Trim().Contains("16.5 -"))
                    {
                        if (TagFound) break;
                    }
                    // name keeps its trailing space, as in "16.2 - ", so the heading line must
                    // contain the tag followed by a space.
                    if (Data.Contains(name.ToUpper()) && TagFound == false)
                    {
                        TagFound = true;
                        continue;
                    }
                    else if (TagFound)
                    {
                        DataLinesTemp.Add(Data);
                    }
                }
            }
            myReader.Close();

            // For 16.2 with ModeRC 1, two lines are dropped, and a block of only one line is
            // emptied.
            if (DataLinesTemp.Count >= nCommentLines) DataLinesTemp.RemoveRange(0, nCommentLines);
            else DataLinesTemp.Clear();

            string temp = "";
            for (int i = 0; i < DataLinesTemp.Count; i++)
            {
                temp = DataLinesTemp[i];
                if (temp.Trim().Contains(EndOfBlockString))
                {
                    DataLinesTemp.RemoveRange(i, DataLinesTemp.Count - i);
                    break;
                }
            }

            return DataLinesTemp;
        }


        #region Write 15.1 Input Parameters

        /// <summary>
        /// Writes 15.1 as a four-column table with two parameter/value pairs per row. Each line is
        /// split at ':' into a name and a value. The list is folded into two halves: the left
        /// column takes the first half, rounded up, and the right column takes the rest.
        /// </summary>
        public void WriteBlock151(List<string> DataLines)
        {
            //  ~DATA_TAB
            //  
            //  000
            //  4
            //  33 15 33 15
            //  Parameter Value Parameter Value
            //  Prestress Level PL I.P. Factor FP Peak Stress         1.0050 Initial Stress         1.0000
            //  Prestressing Steel Service Stress Relaxation RE     602.00 Elastic Shortening at T0 ES    11.30
            //  Shrinkage Strain for SH            0.000   Creep Strain for CR             0.000
            //  ~END_DATA_TAB

            string[] LoadData, SplitLoad = { ":" };

            // Writes nothing unless the first pass flagged 15.1 and this read returned lines.
            if (!GetDocument().Sec_15_1) { return; }
            if (DataLines.Count == 0) { return; }

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("15.1 Input Parameters");
            GeneralDataBlock.WriteTextBlock(TextLines);

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            GetDocument().myWriter.WriteLine("~DATA_TAB");

            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("4");
            // Table preamble: a blank line, 000, the column count, one width per column, then the
            // header row. The count of 4 equals the number of widths and header tokens.
            GetDocument().myWriter.WriteLine("33 15 33 15");
            GetDocument().myWriter.WriteLine("Parameter Value Parameter Value");

            string s1, v1, s2, v2;
            int nLoops = 0;
            if (Math.IEEERemainder(DataLines.Count, 2) == 0) nLoops = DataLines.Count / 2;
            else nLoops = DataLines.Count / 2 + 1;
            for (int j = 0; j < nLoops; j++)
            {
                // Cells default to one space, which the replacement below writes as ^, the same
                // token the units rows use for columns with no unit.
                s1 = " "; v1 = " ";
                s2 = " "; v2 = " ";

                LoadData = DataLines[j].Split(SplitLoad, StringSplitOptions.RemoveEmptyEntries);
                s1 = LoadData[0].Trim();
                v1 = LoadData[1].Trim();

                // The right half is filled only when a line exists at j + nLoops, so with an odd
                // count the last row's right half stays blank.
                if (DataLines.Count > j + nLoops)
                {
                    LoadData = DataLines[j + nLoops].Split(SplitLoad, StringSplitOptions.RemoveEmptyEntries);
                    s2 = LoadData[0].Trim();
                    v2 = LoadData[1].Trim();
                }

                // Cells in a row are joined by single spaces, so spaces inside a name or value
                // become ^ to keep each cell one token; "Prestress Level" becomes
                // "Prestress^Level".
                GetDocument().myWriter.WriteLine(s1.Replace(' ', '^') + " " + v1.Replace(' ', '^') + " " + s2.Replace(' ', '^') + " " + v2.Replace(' ', '^'));
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");

        }

        #endregion


        #region  Write 15.2 Long-term Losses

        /// <summary>
        /// Writes 15.2. With ModeRC 1 each row has the tendon followed by five loss columns ending
        /// in a total; otherwise it has tendon, span, and left, center and right columns. Each line
        /// is split on runs of spaces and its first six or five tokens are written in order, so
        /// every line needs at least that many.
        /// </summary>
        public void WriteBlock152(List<string> DataLines)
        {
            //  ~DATA_TAB
            //  
            //  000
            //  6
            //  12 15 15 15 15 15
            //  Tendon Elastic Shortening Shrinkage Creep Relaxation Total
            //  ksi ksi ksi ksi ksi ksi
            //   1  58.72           1.80               5.68               8.71        4.71      79.62
            //   2  57.24           1.80               5.68               8.71        4.71      78.14
            //  ~END_DATA_TAB



            string[] LoadData;
            string[] SplitLoad = { " " };

            if (!GetDocument().Sec_15_2) { return; }
            if (DataLines.Count == 0) { return; }

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("15.2 Long-term Losses");
            GeneralDataBlock.WriteTextBlock(TextLines);

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            GetDocument().myWriter.WriteLine("~DATA_TAB");

            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");

            if (GetDocument().ModeRC == 1)
            {
                GetDocument().myWriter.WriteLine("6");
                GetDocument().myWriter.WriteLine("12 15 15 15 15 15");
                GetDocument().myWriter.WriteLine("Tendon Elastic^Shortening Shrinkage Creep Relaxation Total");
                // Units row: the leading ^ fills the Tendon column. US gives ksi, SI gives MPa,
                // and any other Unit value gives T/cm2.
                if (GetDocument().Unit == "US")
                    GetDocument().myWriter.WriteLine("^ ksi ksi ksi ksi ksi");
                else if (GetDocument().Unit == "SI")
                    GetDocument().myWriter.WriteLine("^ MPa MPa MPa MPa MPa");
                else
                    GetDocument().myWriter.WriteLine("^ T/cm2 T/cm2 T/cm2 T/cm2 T/cm2");
            }
            else
            {
                GetDocument().myWriter.WriteLine("5");
                GetDocument().myWriter.WriteLine("12 8 15 15 15");
                GetDocument().myWriter.WriteLine("Tendon Span Left Center Right");
                if (GetDocument().Unit == "US")
                    GetDocument().myWriter.WriteLine("^ ^ ksi ksi ksi");
                else if (GetDocument().Unit == "SI")
                    GetDocument().myWriter.WriteLine("^ ^ MPa MPa MPa");
                else
                    GetDocument().myWriter.WriteLine("^ ^ T/cm2 T/cm2 T/cm2");
            }

            foreach (string Data in DataLines)
            {
                LoadData = Data.Split(SplitLoad, StringSplitOptions.RemoveEmptyEntries);
                // Tokens beyond the column count are not written.
                if (GetDocument().ModeRC == 1)
                    GetDocument().myWriter.WriteLine(LoadData[0].Trim() + " " + LoadData[1].Trim().Replace(" ", "^") + " "
                                                        + LoadData[2].Trim().Replace(" ", "^") + " " + LoadData[3].Trim().Replace(" ", "^")
                                                        + " " + LoadData[4].Trim().Replace(" ", "^") + " " + LoadData[5].Trim().Replace(" ", "^") + "");
                else
                    GetDocument().myWriter.WriteLine(LoadData[0].Trim() + " " + LoadData[1].Trim().Replace(" ", "^") + " "
                                                        + LoadData[2].Trim().Replace(" ", "^") + " " + LoadData[3].Trim().Replace(" ", "^")
                                                        + " " + LoadData[4].Trim().Replace(" ", "^"));
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }
        #endregion


        #region Write 15.3 Calculated Stresses After Friction and Long-term Losses

        /// <summary>
        /// Writes 15.3 as eight columns: tendon, span, then left, center and right values, first
        /// the FL Only set and then the FL+LTL set, as the header spells out. Each row takes the
        /// first eight tokens of its line.
        /// </summary>
        public void WriteBlock153(List<string> DataLines)
        {
            //  ~DATA_TAB
            //  
            //  000
            //  8
            //  12 8 12 12 12 12 12 12
            //  Tendon Span Stress Left Stress Center Stress Right Stress Left FL+LTL Stress Center FL+LTL Stress Right FL+LTL
            //  ksi ksi ksi ksi ksi ksi
            //   1   1 190.63      194.78      191.24      166.25      170.40      166.87 
            //   1   2 190.23      196.16      191.41      165.85      171.78      167.03 
            //   1   3 190.57      196.38      191.08      166.19      172.00      166.70 
            //   1   4 191.55      197.25      189.97      167.17      172.87      165.59 
            //   1   5 192.53      198.14      188.86      168.15      173.76      164.48 
            //   1   6 193.51      199.06      187.78      169.13      174.67      163.40 
            //   1   7 194.49      200.66      186.72      170.11      176.28      162.34 
            //   2   7 205.26      200.70      194.54      180.87      176.32      170.17 
            //   2   8 209.97      205.69      197.04      185.58      181.31      172.67 
            //   2   9 212.52      207.28      196.61      188.13      182.90      172.24 
            //  ~END_DATA_TAB


            string[] LoadData;
            string[] SplitLoad = { " " };

            if (!GetDocument().Sec_15_3) { return; }
            if (DataLines.Count == 0) { return; }

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("15.3 Calculated Stresses After Friction and Long-term Losses");
            GeneralDataBlock.WriteTextBlock(TextLines);

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            GetDocument().myWriter.WriteLine("~DATA_TAB");

            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("8");
            GetDocument().myWriter.WriteLine("12 8 12 12 12 12 12 12");
            GetDocument().myWriter.WriteLine("Tendon Span Stress^Left^^^FL^Only Stress^Center^^^FL^Only Stress^Right^^^FL^Only Stress^Left^FL+LTL Stress^Center^FL+LTL Stress^Right^FL+LTL");
            // Two ^ cells cover the Tendon and Span columns, followed by one stress unit for each
            // of the six value columns.
            if (GetDocument().Unit == "US")
                GetDocument().myWriter.WriteLine("^ ^ ksi ksi ksi ksi ksi ksi");
            else if (GetDocument().Unit == "SI")
                GetDocument().myWriter.WriteLine("^ ^ MPa MPa MPa MPa MPa MPa");
            else
                GetDocument().myWriter.WriteLine("^ ^ T/cm2 T/cm2 T/cm2 T/cm2 T/cm2 T/cm2");
            foreach (string Data in DataLines)
            {
                LoadData = Data.Split(SplitLoad, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(LoadData[0].Trim() + " " + LoadData[1].Trim().Replace(" ", "^") + " "
                                                    + LoadData[2].Trim().Replace(" ", "^") + " " + LoadData[3].Trim().Replace(" ", "^")
                                                    + " " + LoadData[4].Trim().Replace(" ", "^") + " " + LoadData[5].Trim().Replace(" ", "^")
                                                    + " " + LoadData[6].Trim().Replace(" ", "^") + " " + LoadData[7].Trim().Replace(" ", "^") + "");
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }
        #endregion


        #region Write 15.4 Summary table

        /// <summary>
        /// Writes 15.4 as ten columns per tendon. They cover the averaged initial stress, LTL,
        /// averaged final stress and force, left, right and total elongation, and left and right
        /// anchor set, taken from the first ten tokens of each line.
        /// </summary>
        public void WriteBlock154(List<string> DataLines)
        {
            //  ~DATA_TAB
            //  
            //  000
            //  10
            //  12 10 10 10 10 10 10 10 10 10
            //  Tendon Avg. Initial Stress LTL Avg. Final Stress Avg. Final Force Elongation Left Elongation Right Elongation Total Left Anchor Set Right Anchor Set
            //  ksi ksi ksi k in in in ft ft
            //   1     168.80        158.97        158.97   906.47  11.32  12.97  24.29  0.0000  0.0000
            //   2     177.24        167.41        167.41   955.03  11.40  13.01  24.42  0.0000  0.0000
            //   3     182.77        172.94        172.94   987.24  11.45  12.92  24.37  0.0000  0.0000
            //   4     186.69        177.17        177.17 1009.13  11.49  12.07  23.57  0.0000  0.0000
            //   5     190.96        178.63        178.63 1033.57  11.54  10.49  22.03  0.0000  0.0000
            //   7     200.10        188.07        188.07 1082.63  11.62   3.25  14.87  0.0000  0.0000
            //   8     206.48        192.41        192.41 1118.26  11.66   7.20  18.86  0.0000  0.0000
            //   9     209.25        193.10        193.10 1134.52  11.69   8.71  20.40  0.0000  0.0000
            //  ~END_DATA_TAB


            string[] LoadData;
            string[] SplitLoad = { " " };

            if (!GetDocument().Sec_15_4) { return; }
            if (DataLines.Count == 0) { return; }

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("15.4 Summary");
            GeneralDataBlock.WriteTextBlock(TextLines);

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            GetDocument().myWriter.WriteLine("~DATA_TAB");

            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("10");
            GetDocument().myWriter.WriteLine("12 10 10 10 10 10 10 10 10 10");
            GetDocument().myWriter.WriteLine("Tendon Avg.^Initial^Stress LTL Avg.^Final^Stress Avg.^Final^Force Elongation^Left Elongation^Right Elongation^Total Left^Anchor^Set Right^Anchor^Set");
            // Unit cells vary by column. Force is k, kN or T and elongation is in, mm or cm;
            // anchor set is ft under US and m for any other unit.
            if (GetDocument().Unit == "US")
                GetDocument().myWriter.WriteLine("^ ksi ksi ksi k in in in ft ft");
            else if (GetDocument().Unit == "SI")
                GetDocument().myWriter.WriteLine("^ MPa MPa MPa kN mm mm mm m m");
            else
                GetDocument().myWriter.WriteLine("^ T/cm2 T/cm2 T/cm2 T cm cm cm m m");

            foreach (string Data in DataLines)
            {
                LoadData = Data.Split(SplitLoad, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(LoadData[0].Trim() + " " + LoadData[1].Trim().Replace(" ", "^") + " "
                                                    + LoadData[2].Trim().Replace(" ", "^") + " " + LoadData[3].Trim().Replace(" ", "^")
                                                    + " " + LoadData[4].Trim().Replace(" ", "^") + " " + LoadData[5].Trim().Replace(" ", "^")
                                                    + " " + LoadData[6].Trim().Replace(" ", "^") + " " + LoadData[7].Trim().Replace(" ", "^")
                                                    + " " + LoadData[8].Trim().Replace(" ", "^") + " " + LoadData[9].Trim().Replace(" ", "^") + "");
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }

        #endregion


        #region Write 15.5 Critical stress ratios

        /// <summary>
        /// Writes 15.5 as six columns of stress ratios per tendon, from the first six tokens of
        /// each line. No units row is written, so data rows follow the header directly.
        /// </summary>
        public void WriteBlock155(List<string> DataLines)
        {
            //  ~DATA_TAB
            //  
            //  000
            //  6
            //  12 12 12 12 12 12
            //  Tendon Stressing Left Stressing Right Anchorage Left Anchorage Right Max  
            //   1         0.8072         0.9097         0.9133         0.8110     0.9133
            //   2         0.8631         0.9424         0.9252         0.8712     0.9424
            //   3         0.8999         0.9403         0.9177         0.9085     0.9403
            //   4         0.9383         0.9335         0.9093         0.9516     0.9516
            //   5         0.9783         0.9269         0.9007         0.9783     0.9783
            //  ~END_DATA_TAB


            string[] LoadData;
            string[] SplitLoad = { " " };

            if (!GetDocument().Sec_15_5) { return; }
            if (DataLines.Count == 0) { return; }

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("15.5 Critical Stress Ratios");
            GeneralDataBlock.WriteTextBlock(TextLines);

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            GetDocument().myWriter.WriteLine("~DATA_TAB");

            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("6");
            GetDocument().myWriter.WriteLine("12 12 12 12 12 12");
            GetDocument().myWriter.WriteLine("Tendon Stressing^^Left Stressing^Right Anchorage^Left Anchorage^Right Max");
            foreach (string Data in DataLines)
            {
                LoadData = Data.Split(SplitLoad, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(LoadData[0].Trim() + " " + LoadData[1].Trim().Replace(" ", "^") + " "
                                                    + LoadData[2].Trim().Replace(" ", "^") + " " + LoadData[3].Trim().Replace(" ", "^")
                                                    + " " + LoadData[4].Trim().Replace(" ", "^") + " " + LoadData[5].Trim().Replace(" ", "^") + "");
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }
        #endregion


        #region Write 15.6 Summary table 2

        /// <summary>
        /// Writes 15.6 as eleven columns per tendon, from the first eleven tokens of each line.
        /// </summary>
        public void WriteBlock156(List<string> DataLines)
        {
            //  ~DATA_TAB
            //  
            //  000
            //  11
            //  12 10 7 7 7 7 12 12 8 8 8
            //  Tendon Force Ext.Left Start Span End Span Ext.Right Elong.Left Elong Right Anchor Left Anchor Right Max Stress Ratio
            //  ^ k ^ ^ ^ ^ in in ^ ^ ^
            //   1 1022.45 1022.45 1022.45 1022.45 1022.45 12.0036 13.9501 0 0 0 
            //   2 1103.17 1103.17 1103.17 1103.17 1103.17 12.1256 14.1037 0 0 0
            //   3 1149.95 1149.95 1149.95 1149.95 1149.95 12.1835 14.0210 0 0 0
            //   4 1176.04 1176.04 1176.04 1176.04 1176.04 12.2158 13.5802 0 0 0
            //   5 1183.27 1183.27 1183.27 1184.59 1188.11 12.2247 12.9986 0 0 0
            //   7 1150.64 1192.98 1192.98 1240.58 1243.46 12.3570 10.5500 0 0 0
            //   8 1161.07 1244.02 1244.02 1275.17 1277.35 12.3859 11.6007 0 0 0
            //   9 1167.63 1274.44 1274.44 1294.64 1294.64 12.3567 12.1684 0 0 0   
            //  ~END_DATA_TAB


            string[] LoadData;
            string[] SplitLoad = { " " };

            if (!GetDocument().Sec_15_6) { return; }
            if (DataLines.Count == 0) { return; }

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("15.6 Summary");
            GeneralDataBlock.WriteTextBlock(TextLines);

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            GetDocument().myWriter.WriteLine("~DATA_TAB");

            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("11");
            GetDocument().myWriter.WriteLine("12 10 7 7 7 7 12 12 8 8 8");
            GetDocument().myWriter.WriteLine("Tendon Force Ext.^Left Start^Span End^Span Ext.^Right Elong.^Left Elong^Right Anchor^Left Anchor^Right Max^Stress^ratio");
            // Only the force column and the two elongation columns carry units; the other eight
            // cells get ^.
            if (GetDocument().Unit == "US") GetDocument().myWriter.WriteLine("^ k ^ ^ ^ ^ in in ^ ^ ^");
            else if (GetDocument().Unit == "SI") GetDocument().myWriter.WriteLine("^ kN ^ ^ ^ ^ mm mm ^ ^ ^");
            else GetDocument().myWriter.WriteLine("^ T ^ ^ ^ ^ cm cm ^ ^ ^");
            foreach (string Data in DataLines)
            {
                LoadData = Data.Split(SplitLoad, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(LoadData[0].Trim() + " " + LoadData[1].Trim().Replace(" ", "^") + " "
                                                    + LoadData[2].Trim().Replace(" ", "^") + " " + LoadData[3].Trim().Replace(" ", "^")
                                                    + " " + LoadData[4].Trim().Replace(" ", "^") + " " + LoadData[5].Trim().Replace(" ", "^")
                                                    + " " + LoadData[6].Trim().Replace(" ", "^") + " " + LoadData[7].Trim().Replace(" ", "^")
                                                    + " " + LoadData[8].Trim().Replace(" ", "^") + " " + LoadData[9].Trim().Replace(" ", "^")
                                                    + " " + LoadData[10].Trim().Replace(" ", "^") + "");
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }

        #endregion

    }
}
