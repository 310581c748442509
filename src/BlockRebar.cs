/*
 * Turns mild-steel rebar result files from a scratch directory into report sections, for either
 * the non-redistributed or the redistributed case. Within this class the document's Sec_ flags are
 * set only while PrintStatus is false, and while it is true those flags decide what is written. A
 * call with PrintStatus false must therefore come before the printing call for any table to
 * appear. ReadBlockData pulls one marked block of lines out of a file, and the WriteBlock methods
 * split each line on spaces and emit a ~DATA_TAB table through the document's writer.
 * ProcessBlockQuantities reuses the same reader to total rebar volume from the provided-rebar
 * file.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.IO;

namespace PTReportGenerator
{
    /// <summary>
    /// Holds one block's settings: redistributed picks the _rds input files and the 11/12 section
    /// numbers, while required and provided pick which halves of the block ProcessBlock handles.
    /// </summary>
    class BlockRebar
    {
        public CDoc myDoc;
        public bool myRedistributed;
        public bool myRequired;
        public bool myProvided;

        /// <summary>
        /// Reopened by every ReadBlockData call and closed once that call's scan ends, so no open
        /// reader is carried from one call to the next.
        /// </summary>
        private StreamReader myReader;

        /// <summary>
        /// Rows of the current top and bottom sub-blocks. ProcessBlock overwrites both with fresh
        /// ReadBlockData results just before each write, so a block must be read right before it is
        /// written.
        /// </summary>
        private List<string> TopSteel = new List<string>();
        private List<string> BotSteel = new List<string>();
        /// <summary>
        /// Rows of the current provided-rebar block; WriteBlock92 reads its rows from this field
        /// directly.
        /// </summary>
        private List<string> ProvidedSteel = new List<string>();

        /// <summary>
        /// Scratch buffer for heading text passed to GeneralDataBlock.WriteTextBlock; cleared
        /// before each heading so earlier text is not repeated.
        /// </summary>
        private List<string> TextLines = new List<string>();

        public BlockRebar(CDoc doc, bool redistributed, bool required, bool provided)
        {
            myDoc = doc;
            myRedistributed = redistributed;
            myRequired = required;
            myProvided = provided;
        }

        private CDoc GetDocument() { return myDoc; }
        private bool IsRedistributed() { return myRedistributed; }
        private bool PrintRequired() { return myRequired; }
        private bool PrintProvided() { return myProvided; }

        /// <summary>
        /// With PrintStatus false it only records, in the document's Sec_ flags, which sub-blocks
        /// have data. With PrintStatus true it writes headings and tables for the flagged ones.
        /// Concise mode drops most numbered headings and the total-strip required table, and swaps
        /// the total-strip provided and disposition tables for their concise forms.
        /// </summary>
        public void ProcessBlock(bool concise)
        {
            // The first program argument is the scratch directory; a trailing backslash is
            // appended so file names can be concatenated, e.g. "work " becomes "work\" and then
            // "work\crebar1.dat".
            string ScratchDir = GetDocument().ArgumentList[0].Trim() + "\\"; 

            // This style change and blank line are written before the Sec_10/Sec_11 check below,
            // so they appear even when the method then returns early.
            if (GetDocument().PrintStatus) 
            {
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 1, 0, 1, 0);
                GeneralDataBlock.WriteBlankLine(1);
            }

            string SecPrefix = "";
            string SecPrefixShort = "";
            string strFileName = "";

            // Printed headings use SecPrefix, while the markers searched for in the data files use
            // SecPrefixShort, which is one higher. Non-redistributed output prints "10.1 Required
            // Rebar" but reads the block marked "11.1.1 -".
            if (!IsRedistributed())
            {
                SecPrefixShort = "11";
                SecPrefix = "10";
            }
            else
            {
                SecPrefixShort = "12";
                SecPrefix = "11";
            }

            // Get Required Rebar Areas
            if (GetDocument().PrintStatus)   // Write out section # and label.
            {
                if (!IsRedistributed())
                {
                    // In print mode the whole block is skipped unless Sec_10 is set. In this class
                    // that happens only when a crebar1.dat or rebarlen.dat file was found during a
                    // non-print call.
                    if (!GetDocument().Sec_10)
                        return;

                    TextLines.Clear();
                    // The no-redistribution heading is dropped in concise mode, whereas the
                    // redistributed heading below is written either way.
                    if (!concise)
                    {
                        TextLines.Add(SecPrefix + " - MILD STEEL - NO REDISTRIBUTION");
                        GeneralDataBlock.WriteTextBlock(TextLines);
                        GeneralDataBlock.WriteBlankLine(1);
                    }
                }
                else
                {
                    if (!GetDocument().Sec_11)
                        return;

                    TextLines.Clear();
                    TextLines.Add(SecPrefix + " - MILD STEEL - REDISTRIBUTED");
                    GeneralDataBlock.WriteTextBlock(TextLines);
                    GeneralDataBlock.WriteBlankLine(1);
                }
            }

            // Required part: reads the crebar1 file, or its _rds form, where every sub-block
            // starts with 4 header lines. Total, column and middle strip data come from markers
            // .1, .2 and .3, each split into top (.x.1) and bottom (.x.2).
            if (PrintRequired())
            {
                if (!IsRedistributed())
                {
                    strFileName = ScratchDir + "crebar1.dat";
                }
                else
                {
                    strFileName = ScratchDir + "crebar1_rds.dat";
                }

                // A missing file leaves the flags for this part unset, so nothing from it prints
                // in the later print call.
                if (File.Exists(strFileName))
                {
                    if (!IsRedistributed())
                    {
                        // Marks both the section and its required subsection as soon as the file
                        // exists, even if every sub-block later turns out empty.
                        if (!GetDocument().PrintStatus)
                        {
                            GetDocument().Sec_10 = true;
                            GetDocument().Sec_10_1 = true;
                        }
                    }
                    else
                    {
                        if (!GetDocument().PrintStatus)
                        {
                            GetDocument().Sec_11 = true;
                            GetDocument().Sec_11_1 = true;
                        }
                    }

                    if (GetDocument().PrintStatus)
                    {
                        // The "Required Rebar" subheading needs the flag set by the earlier pass
                        // and is also left out in concise mode.
                        if ((!IsRedistributed() && GetDocument().Sec_10_1) ||
                            (IsRedistributed() && GetDocument().Sec_11_1))
                        {
                            if (!concise)
                            {
                                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
                                GeneralDataBlock.WriteBlankLine(1);

                                TextLines.Clear();
                                TextLines.Add(SecPrefix + ".1 Required Rebar");
                                GeneralDataBlock.WriteTextBlock(TextLines);
                                GeneralDataBlock.WriteBlankLine(1);
                            }
                        }
                    }

                    // Read Top and Bot Strip Steel
                    TopSteel = ReadBlockData(SecPrefixShort + ".1.1 -", 4, "No rebar",
                        strFileName);

                    // ---- Read Bottom Strip Steel ----
                    BotSteel = ReadBlockData(SecPrefixShort + ".1.2 -", 4, "No rebar",
                        strFileName);

                    // ---- Write out the data block ----
                    if (TopSteel != null && BotSteel != null)
                        if (TopSteel.Count + BotSteel.Count > 0)
                            if (!concise)
                            {
                                // Total strip reads markers such as "11.1.1 -" (top) and "11.1.2
                                // -" (bottom). Both the table and the Sec_x_1_1 flag sit inside
                                // the not-concise branch, so in concise mode this table is never
                                // flagged or printed.
                                if (GetDocument().PrintStatus)
                                    WriteBlock91(TopSteel, BotSteel, "1 Total Strip Required Rebar");

                                // The flag is set only in the recording pass. In the print pass
                                // WriteBlock91 checks the same flag again before writing.
                                if (!IsRedistributed()){
                                    if (!GetDocument().PrintStatus)
                                        GetDocument().Sec_10_1_1 = true;
                                }
                                else
                                {
                                    if (!GetDocument().PrintStatus)
                                        GetDocument().Sec_11_1_1 = true;
                                }
                            }

                    // Read Column Strip Steel
                    TopSteel = ReadBlockData(SecPrefixShort + ".2.1 -", 4, "No rebar",
                        strFileName);

                    // ---- Read Bottom Strip Steel ----
                    BotSteel = ReadBlockData(SecPrefixShort + ".2.2 -", 4, "No rebar",
                        strFileName);

                    // ---- Write out the data block ----
                    if (TopSteel != null && BotSteel != null)
                        if (TopSteel.Count + BotSteel.Count > 0)
                        {
                            // Column and middle strip tables are not affected by concise.
                            // WriteBlock91 still skips the write unless Sec_x_1_2 or Sec_x_1_3 was
                            // set in the recording pass.
                            if (GetDocument().PrintStatus)
                                WriteBlock91(TopSteel, BotSteel, "2 Column Strip Required Rebar");

                            if (!IsRedistributed())
                            {
                                if (!GetDocument().PrintStatus)
                                    GetDocument().Sec_10_1_2 = true;
                            }
                            else
                            {
                                if (!GetDocument().PrintStatus)
                                    GetDocument().Sec_11_1_2 = true;
                            }
                        }

                    // Read Middle Strip Steel
                    TopSteel = ReadBlockData(SecPrefixShort + ".3.1 -", 4, "No rebar",
                        strFileName);

                    // ---- Read Bottom Strip Steel ----
                    BotSteel = ReadBlockData(SecPrefixShort + ".3.2 -", 4, "No rebar",
                        strFileName);

                    // ---- Write out the data block ----
                    if (TopSteel != null && BotSteel != null)
                        if (TopSteel.Count + BotSteel.Count > 0)
                        {
                            // Title starts with "3", which WriteBlock91 maps to the Sec_x_1_3
                            // flag.
                            if (GetDocument().PrintStatus)
                                WriteBlock91(TopSteel, BotSteel, "3 Middle Strip Required Rebar");

                            if (!IsRedistributed())
                            {
                                if (!GetDocument().PrintStatus)
                                    GetDocument().Sec_10_1_3 = true;
                            }
                            else
                            {
                                if (!GetDocument().PrintStatus)
                                    GetDocument().Sec_11_1_3 = true;
                            }
                        }
                }
            }

            // Get provided rebar areas
            if (PrintProvided())
            {
                // Provided part: reads the rebarlen file, or its _rds form. Markers .4, .5 and .6
                // give total, column and middle strip data. Each has an all-rows block (.x.1, 3
                // header lines) and top and bottom disposition blocks (.x.2 and .x.3, 4 header
                // lines).
                if (!IsRedistributed())
                {
                    strFileName = ScratchDir + "rebarlen.dat";
                }
                else
                {
                    strFileName = ScratchDir + "rebarlen_rds.dat";
                }

                // As in the required part, a missing file leaves every provided flag unset.
                if (File.Exists(strFileName))
                {
                    if (!IsRedistributed())
                    {
                        if (!GetDocument().PrintStatus)
                        {
                            GetDocument().Sec_10 = true;
                            GetDocument().Sec_10_2 = true;
                        }
                    }
                    else
                    {
                        if (!GetDocument().PrintStatus)
                        {
                            GetDocument().Sec_11 = true;
                            GetDocument().Sec_11_2 = true;
                        }
                    }

                    if (GetDocument().PrintStatus)
                    {
                        if ((!IsRedistributed() && GetDocument().Sec_10_2) ||
                            (IsRedistributed() && GetDocument().Sec_11_2))
                        {
                            // The style change and blank line are written whenever the flag is
                            // set, but the "Provided Rebar" text only outside concise mode.
                            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
                            GeneralDataBlock.WriteBlankLine(1);

                            TextLines.Clear();
                            if (!concise)
                            {
                                TextLines.Add(SecPrefix + ".2 Provided Rebar");
                                GeneralDataBlock.WriteTextBlock(TextLines);
                                GeneralDataBlock.WriteBlankLine(1);
                            }
                        }
                    }

                    // Read Total Strip Steel
                    ProvidedSteel = ReadBlockData(SecPrefixShort + ".4.1 -", 3, "No rebar",
                        strFileName);

                    // ---- Write out the data block ----
                    if (ProvidedSteel != null && ProvidedSteel.Count > 0)
                    {
                        // Outside concise mode the numbered table is written in the print pass
                        // only. The concise call below runs whether or not PrintStatus is set. Its
                        // title starts with a space, so it matches none of WriteBlock92's flag
                        // checks and is never gated by them.
                        if (GetDocument().PrintStatus && !concise)
                            WriteBlock92(ProvidedSteel, "1 Total Strip Provided Rebar", false);

                        if (concise)
                            WriteBlock92(ProvidedSteel, " Total Strip Provided Rebar", concise);

                        // The total-strip provided flag is set in the recording pass regardless of
                        // concise.
                        if (!IsRedistributed())
                        {
                            if (!GetDocument().PrintStatus)
                                GetDocument().Sec_10_2_1 = true;
                        }
                        else
                        {
                            if (!GetDocument().PrintStatus)
                                GetDocument().Sec_11_2_1 = true;
                        }
                    }

                    // Read Top and Bot Total Strip Steel
                    TopSteel = ReadBlockData(SecPrefixShort + ".4.2 -", 4, "No rebar",
                        strFileName);

                    // ---- Read Bottom Strip Steel ----
                    BotSteel = ReadBlockData(SecPrefixShort + ".4.3 -", 4, "No rebar",
                        strFileName);

                    // ---- Write out the data block ----
                    if (TopSteel != null && BotSteel != null)
                        if (TopSteel.Count + BotSteel.Count > 0)
                        {
                            // The disposition table is gated here on Sec_x_2_2, because
                            // WriteBlock93 and WriteBlock93Concise only check titles starting with
                            // 4, 5 or 6. A title starting with "2" passes through them unchecked.
                            if (GetDocument().PrintStatus)
                            {
                                if (concise)
                                {
                                    if (IsRedistributed() ? GetDocument().Sec_11_2_2 : GetDocument().Sec_10_2_2)
                                        WriteBlock93Concise(TopSteel, BotSteel, "2 Total Strip Steel Disposition");
                                }
                                else
                                {
                                    if (IsRedistributed() ? GetDocument().Sec_11_2_2 : GetDocument().Sec_10_2_2)
                                        WriteBlock93(TopSteel, BotSteel, "2 Total Strip Steel Disposition");
                                }
                            }
                            // Recording pass: marks the total-strip disposition so the print pass
                            // above will write it.
                            if (!IsRedistributed())
                            {
                                if (!GetDocument().PrintStatus)
                                    GetDocument().Sec_10_2_2 = true;
                            }
                            else
                            {
                                if (!GetDocument().PrintStatus)
                                    GetDocument().Sec_11_2_2 = true;
                            }
                        }

                    // Read Column Strip Steel
                    ProvidedSteel = ReadBlockData(SecPrefixShort + ".5.1 -", 3, "No rebar",
                        strFileName);

                    // ---- Write out the data block ----
                    if (ProvidedSteel != null && ProvidedSteel.Count > 0)
                    {
                        // Title starts with "3", so WriteBlock92 skips it unless Sec_x_2_3 was set
                        // below in the recording pass.
                        if (GetDocument().PrintStatus)
                            WriteBlock92(ProvidedSteel, "3 Column Strip Provided Rebar", false);

                        if (!IsRedistributed())
                        {
                            if (!GetDocument().PrintStatus)
                                GetDocument().Sec_10_2_3 = true;
                        }
                        else
                        {
                            if (!GetDocument().PrintStatus)
                                GetDocument().Sec_11_2_3 = true;
                        }
                    }

                    // Read Top and Bot Column Strip Steel
                    TopSteel = ReadBlockData(SecPrefixShort + ".5.2 -", 4, "No rebar",
                        strFileName);

                    // ---- Read Bottom Strip Steel ----
                    BotSteel = ReadBlockData(SecPrefixShort + ".5.3 -", 4, "No rebar",
                        strFileName);

                    // ---- Write out the data block ----
                    if (TopSteel != null && BotSteel != null)
                        if (TopSteel.Count + BotSteel.Count > 0)
                        {
                            // Title starts with "4", so WriteBlock93 checks Sec_x_2_4 before
                            // writing.
                            if (GetDocument().PrintStatus)
                                WriteBlock93(TopSteel, BotSteel, "4 Column Strip Steel Disposition");

                            if (!IsRedistributed())
                            {
                                if (!GetDocument().PrintStatus)
                                    GetDocument().Sec_10_2_4 = true;
                            }
                            else
                            {
                                if (!GetDocument().PrintStatus)
                                    GetDocument().Sec_11_2_4 = true;
                            }
                        }

                    // Read Middle Strip Steel
                    ProvidedSteel = ReadBlockData(SecPrefixShort + ".6.1 -", 3, "No rebar",
                        strFileName);

                    // ---- Write out the data block ----
                    if (ProvidedSteel != null && ProvidedSteel.Count > 0)
                    {

                        // Title starts with "5", so WriteBlock92 checks Sec_x_2_5 before writing.
                        if (GetDocument().PrintStatus)
                            WriteBlock92(ProvidedSteel, "5 Middle Strip Provided Rebar", false);

                        if (!IsRedistributed())
                        {
                            if (!GetDocument().PrintStatus)
                                GetDocument().Sec_10_2_5 = true;
                        }
                        else
                        {
                            if (!GetDocument().PrintStatus)
                                GetDocument().Sec_11_2_5 = true;
                        }
                    }

                    // Read Top and Bot Middle Strip Steel
                    TopSteel = ReadBlockData(SecPrefixShort + ".6.2 -", 4, "No rebar",
                        strFileName);

                    // ---- Read Bottom Strip Steel ----
                    BotSteel = ReadBlockData(SecPrefixShort + ".6.3 -", 4, "No rebar",
                        strFileName);

                    // ---- Write out the data block ----
                    if (TopSteel != null && BotSteel != null)
                        if (TopSteel.Count + BotSteel.Count > 0)
                        {
                            // Title starts with "6", so WriteBlock93 checks Sec_x_2_6 before
                            // writing.
                            if (GetDocument().PrintStatus)
                                WriteBlock93(TopSteel, BotSteel, "6 Middle Strip Steel Disposition");

                            if (!IsRedistributed())
                            {
                                if (!GetDocument().PrintStatus)
                                    GetDocument().Sec_10_2_6 = true;
                            }
                            else
                            {
                                if (!GetDocument().PrintStatus)
                                    GetDocument().Sec_11_2_6 = true;
                            }
                        }
                }
            }
        }

        /// <summary>
        /// Sums length times area over the total-strip provided rows, found under the ".4.1 -"
        /// marker with 3 header lines. Returns 0 when the file is missing, the block is empty or
        /// the unit system is unrecognised.
        /// </summary>
        public double ProcessBlockQuantities(){
            double rebarVolume = 0;
            string SecPrefixShort = "";
            string strFileName = "";
            // Same scratch directory rule as ProcessBlock: first argument trimmed, with a
            // backslash appended.
            string ScratchDir = GetDocument().ArgumentList[0].Trim() + "\\";
            
            // Non-redistributed reads marker "11.4.1 -" from rebarlen.dat; redistributed reads
            // "12.4.1 -" from rebarlen_rds.dat.
            if (!IsRedistributed())
            {
                SecPrefixShort = "11";
                strFileName = ScratchDir + "rebarlen.dat";

            }
            else
            {
                SecPrefixShort = "12";
                strFileName = ScratchDir + "rebarlen_rds.dat";
            }

            if (File.Exists(strFileName))
            {
                // Read Total Strip Steel
                List<string> ProvidedSteel = ReadBlockData(SecPrefixShort + ".4.1 -", 3, "No rebar", strFileName);
                
                if (ProvidedSteel != null && ProvidedSteel.Count > 0)
                {
                    string[] seps = new String[] { " " };
                    string[] words;
                    if (ProvidedSteel.Count == 0)
                        return 0;

                    // Writes a bold style change, an empty text block and a regular style change
                    // to the report before summing, so calling this also produces output.
                    GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
                    TextLines.Clear();
                    GeneralDataBlock.WriteTextBlock(TextLines);
                    GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);

                    foreach (string s in ProvidedSteel)
                    {
                        words = s.Split(seps, StringSplitOptions.RemoveEmptyEntries);
                        
                        // Only "SI", "MKS" and "US" add to the total; any other Unit value leaves
                        // it at 0.
                        if (GetDocument().Unit == "SI")
                        {
                            // Metres times mm² converted to m² gives m³, e.g. 5 m × 400 mm² /
                            // 1,000,000 = 0.002.
                            rebarVolume += Convert.ToDouble(words[6]) * (Convert.ToDouble(words[7]) / 1000000);
                        }
                        if (GetDocument().Unit == "MKS")
                        {
                            // Centimetres to metres and cm² to m² gives m³, e.g. 500 cm / 100 × 4
                            // cm² / 10,000 = 5 × 0.0004 = 0.002.
                            rebarVolume += Convert.ToDouble(words[6]) / 100 * (Convert.ToDouble(words[7]) / 10000);
                        }
                        if (GetDocument().Unit == "US")
                        {
                            // Feet times in² converted to ft² gives ft³, e.g. 10 ft × 1.44 in² /
                            // 144 = 0.1.
                            rebarVolume += Convert.ToDouble(words[6]) * (Convert.ToDouble(words[7]) / 144);
                        }
                    }
                }
            }
            return rebarVolume;
        }
        // ---------------------------------------------------------------------------
        // --- Read a numerical rebar block of data from a specified input file.
        // ---
        // ---------------------------------------------------------------------------

        public List<string> ReadBlockData(string name, int nCommentLines, string EndOfBlockString,
            string FileName)
        {
            // Collects the lines after the first line containing name, up to the next listed
            // section marker or end of file. It then drops the first nCommentLines lines and cuts
            // everything from the first line starting with EndOfBlockString. The result is a list,
            // possibly empty, not null.
            List<string> OutStrings = new List<string>();
            string s = "";
            // Becomes true on the first line containing the requested marker and never resets, so
            // only the first occurrence of a marker starts collection.
            bool scanning = false;

            myReader = new StreamReader(FileName);

            while (!myReader.EndOfStream)
            {
                s = myReader.ReadLine();
                // Blank lines are neither collected nor counted toward the header lines dropped
                // later.
                if (s.Trim() == "")
                    continue;

                // Once collection has begun, a line starting with any listed marker ends it.
                // Before that, such a line falls through so the requested marker can start
                // collection. "11.1 -" differs from "11.1.1 -" by its space, so the shorter
                // markers don't match the longer ones. A marker missing from this list would not
                // stop a scan, and the following block's lines would be collected too.
                if (s.Trim().StartsWith("11.1 -") || 
                    s.Trim().StartsWith("11.1.1 -") ||
                    s.Trim().StartsWith("11.1.2 -") ||
                    s.Trim().StartsWith("11.2 -") || 
                    s.Trim().StartsWith("11.2.1 -") || 
                    s.Trim().StartsWith("11.2.2 -") ||
                    s.Trim().StartsWith("11.3 -") || 
                    s.Trim().StartsWith("11.3.1 -") || 
                    s.Trim().StartsWith("11.3.2 -") ||
                    s.Trim().StartsWith("11.4 -") || 
                    s.Trim().StartsWith("11.4.1 -") || 
                    s.Trim().StartsWith("11.4.2 -") || 
                    s.Trim().StartsWith("11.4.3 -") ||
                    s.Trim().StartsWith("11.5 -") || 
                    s.Trim().StartsWith("11.5.1 -") || 
                    s.Trim().StartsWith("11.5.2 -") || 
                    s.Trim().StartsWith("11.5.3 -") ||
                    s.Trim().StartsWith("11.6 -") || 
                    s.Trim().StartsWith("11.6.1 -") || 
                    s.Trim().StartsWith("11.6.2 -") || 
                    s.Trim().StartsWith("11.6.3 -") ||
                    s.Trim().StartsWith("12.1 -") || 
                    s.Trim().StartsWith("12.1.1 -") ||
                    s.Trim().StartsWith("12.1.2 -") ||
                    s.Trim().StartsWith("12.2 -") ||
                    s.Trim().StartsWith("12.2.1 -") ||
                    s.Trim().StartsWith("12.2.2 -") ||
                    s.Trim().StartsWith("12.3 -") ||
                    s.Trim().StartsWith("12.3.1 -") ||
                    s.Trim().StartsWith("12.3.2 -") ||
                    s.Trim().StartsWith("12.4 -") ||
                    s.Trim().StartsWith("12.4.1 -") ||
                    s.Trim().StartsWith("12.4.2 -") ||
                    s.Trim().StartsWith("12.4.3 -") ||
                    s.Trim().StartsWith("12.5 -") ||
                    s.Trim().StartsWith("12.5.1 -") ||
                    s.Trim().StartsWith("12.5.2 -") ||
                    s.Trim().StartsWith("12.5.3 -") ||
                    s.Trim().StartsWith("12.6 -") ||
                    s.Trim().StartsWith("12.6.1 -") ||
                    s.Trim().StartsWith("12.6.2 -") ||
                    s.Trim().StartsWith("12.6.3 -"))
                    if (scanning)
                        break;

                // Matched with Contains, so the marker may sit anywhere in the line. The marker
                // line itself is skipped by continue and is not collected.
                if (s.Contains(name.ToUpper()) && !scanning)
                {
                    scanning = true;
                    continue;
                }
                

                if((scanning) )
                    OutStrings.Add(s);
            }
            // The whole file is scanned again on each call, so ProcessBlock rereads the same file
            // once per sub-block.
            myReader.Close();

            // Drops the header lines. With 4 header lines and 6 collected lines, 2 data rows
            // remain. Fewer collected lines than headers yields an empty list.
            if (OutStrings.Count >= nCommentLines)
                OutStrings.RemoveRange(0, nCommentLines);
            else
                OutStrings.Clear();

            string s2 = "";
            // Cuts from the first line whose trimmed text starts with EndOfBlockString. A block
            // holding "No rebar" right after its headers therefore comes back empty and prints
            // nothing.
            for (int i = 0; i < OutStrings.Count; i++)
            {
                s2 = OutStrings[i];

                if (s2.Trim().StartsWith(EndOfBlockString))
                {
                    OutStrings.RemoveRange(i, OutStrings.Count - i);
                    break;
                }
            }
            return OutStrings;
        }


        //---------------------------------------------------------------------------
        // Write data block
        //---------------------------------------------------------------------------
        public void WriteBlock91(List<string> TopSteel, List<string> BotSteel, string Title)
        {
            // Writes a required-rebar table: top rows then bottom rows, each row split on spaces.
            // Returns without output when both lists are empty or the flag matching the title's
            // first character is unset.
            string[] seps = new String[] { " " };
            string[] words;
            string SecPrefix;
            int ii = TopSteel.Count + BotSteel.Count;

            if (ii == 0)
                return;

            SecPrefix = "";
            if (!IsRedistributed())
                SecPrefix = "10";
            else
                SecPrefix = "11";

            // The title's first character picks the flag: with no redistribution, "1" checks
            // Sec_10_1_1, "2" Sec_10_1_2 and "3" Sec_10_1_3. Titles starting with anything else
            // are not gated.
            if (SecPrefix == "10")
            {
                if (Title.StartsWith("1"))
                    if (!GetDocument().Sec_10_1_1)
                        return;
                if (Title.StartsWith("2"))
                    if (!GetDocument().Sec_10_1_2)
                        return;
                if (Title.StartsWith("3"))
                    if (!GetDocument().Sec_10_1_3)
                        return;
            }

            if (SecPrefix == "11")
            {
                if (Title.StartsWith("1"))
                    if (!GetDocument().Sec_11_1_1)
                        return;
                if (Title.StartsWith("2"))
                    if (!GetDocument().Sec_11_1_2)
                        return;
                if (Title.StartsWith("3"))
                    if (!GetDocument().Sec_11_1_3)
                        return;
            }

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            // Heading is the section prefix plus the title, e.g. "10.1." + "2 Column Strip
            // Required Rebar" gives "10.1.2 Column Strip Required Rebar".
            TextLines.Add(SecPrefix + ".1." + Title);
            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);

            // Table layout: the ~DATA_TAB marker, a blank line, "000", the column count 7, one
            // value per column, then the header row. Cells are space-separated, so "^" joins words
            // inside one cell ("As^Required") and stands alone for an empty cell in the units row.
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("7");
            GetDocument().myWriter.WriteLine("7  9 11 11 11 11 11");
            GetDocument().myWriter.WriteLine("Span Location From To As^Required Ultimate Minimum");

            // US gives feet and in², SI gives metres and mm², and every other unit value falls to
            // metres and cm².
            if (GetDocument().Unit == "US")
                GetDocument().myWriter.WriteLine("^ ^ ft ft in2 in2 in2");
            else if (GetDocument().Unit == "SI")
                GetDocument().myWriter.WriteLine("^ ^ m m mm2 mm2 mm2");
            else
                GetDocument().myWriter.WriteLine("^ ^ m m cm2 cm2 cm2");

            // Row cells: words[0] span, TOP as location, words[1] to words[3] for From, To and As
            // Required, then words[5] and words[6] for Ultimate and Minimum. words[4] is not
            // printed, and each row needs at least 7 tokens.
            foreach (string s in TopSteel)
            {
                words = s.Split(seps, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(
                     words[0].Trim()
                     + " TOP " + words[1].Trim().Replace(" ", "^") + " "
                     + words[2].Trim().Replace(" ", "^") + " "
                     + words[3].Trim().Replace(" ", "^") + " "
                     + words[5].Trim().Replace(" ", "^") + " "
                     + words[6].Trim().Replace(" ", "^"));
            }

            // Bottom rows use the same token positions, with BOT in the location cell.
            foreach (string s in BotSteel)
            {
                words = s.Split(seps, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(
                     words[0].Trim()
                     + " BOT " + words[1].Trim().Replace(" ", "^") + " "
                     + words[2].Trim().Replace(" ", "^") + " "
                     + words[3].Trim().Replace(" ", "^") + " "
                     + words[5].Trim().Replace(" ", "^") + " "
                     + words[6].Trim().Replace(" ", "^"));
            }

            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }
        //---------------------------------------------------------------------------
        // Write data block 92
        //---------------------------------------------------------------------------
        public void WriteBlock92(List<string> Providedteel, string Title, Boolean concise)
        {
            // Writes a provided-rebar table with 8 columns and one printed line per row. The
            // title's first character picks the gating flag as in WriteBlock91.
            string[] seps = new String[] { " " };
            string[] words;
            string SecPrefix;

            SecPrefix = "";

            // Rows come from the ProvidedSteel field, not the Providedteel parameter. Every caller
            // in this class passes that same field, so the two hold the same list.
            if (ProvidedSteel.Count == 0)
                return;

            if (!IsRedistributed())
                SecPrefix = "10";
            else
                SecPrefix = "11";

            // "1", "2", "3" and "5" check Sec_x_2_1, _2_2, _2_3 and _2_5. Any other first
            // character, such as the leading space of the concise title, is not gated.
            if (SecPrefix == "10")
            {
                if (Title.StartsWith("1"))
                    if (!GetDocument().Sec_10_2_1)
                        return;
                if (Title.StartsWith("2"))
                    if (!GetDocument().Sec_10_2_2)
                        return;
                if (Title.StartsWith("3"))
                    if (!GetDocument().Sec_10_2_3)
                        return;
                if (Title.StartsWith("5"))
                    if (!GetDocument().Sec_10_2_5)
                        return;
                
            }

            if (SecPrefix == "11")
            {
                if (Title.StartsWith("1"))
                    if (!GetDocument().Sec_11_2_1)
                        return;
                if (Title.StartsWith("2"))
                    if (!GetDocument().Sec_11_2_2)
                        return;
                if (Title.StartsWith("3"))
                    if (!GetDocument().Sec_11_2_3)
                        return;
                if (Title.StartsWith("5"))
                    if (!GetDocument().Sec_11_2_5)
                        return;
            }

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            // Normal mode prints a numbered heading such as "10.2.1 Total Strip Provided Rebar";
            // concise mode prints the title text alone.
            if (!concise)
                TextLines.Add(SecPrefix + ".2." + Title);
            if (concise)
                TextLines.Add(Title);
            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);

            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            // Eight columns, matching the 8 tokens in the header row and in each units row.
            GetDocument().myWriter.WriteLine("8");
            GetDocument().myWriter.WriteLine("7 4 9 11 11 11 11 11");
            GetDocument().myWriter.WriteLine("Span ID Location From Quantity Size Length Area");

            // The fallback units are cm for length and cm² for area, the units
            // ProcessBlockQuantities converts for "MKS".
            if (GetDocument().Unit == "US")
                GetDocument().myWriter.WriteLine("^ ^ ^ ft ^ ^ ft in2");
            else if (GetDocument().Unit == "SI")
                GetDocument().myWriter.WriteLine("^ ^ ^ m ^ ^ m mm2");
            else
                GetDocument().myWriter.WriteLine("^ ^ ^ m ^ ^ cm cm2");

            // Row tokens words[0] to words[7] map straight to Span, ID, Location, From, Quantity,
            // Size, Length and Area, so each row needs at least 8 tokens.
            foreach (string s in ProvidedSteel)
            {
                words = s.Split(seps, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(
                     words[0].Trim() + "  "
                     + words[1].Trim().Replace(" ", "^") + " "
                     + words[2].Trim().Replace(" ", "^") + " "
                     + words[3].Trim().Replace(" ", "^") + " "
                     + words[4].Trim().Replace(" ", "^") + " "
                     + words[5].Trim().Replace(" ", "^") + " "
                     + words[6].Trim().Replace(" ", "^") + " "
                     + words[7].Trim().Replace(" ", "^"));
            }

            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }
        //---------------------------------------------------------------------------
        // Write data block
        //---------------------------------------------------------------------------
        public void WriteBlock93(List<string> TopSteel, List<string> BotSteel, string Title)
        {
            // Writes a steel disposition table: top rows then bottom rows, with TOP or BOT in the
            // location cell. Titles starting with "4", "5" or "6" check Sec_x_2_4, _2_5 or _2_6.
            // Other titles are written unchecked, so the "2" title depends on the caller's own
            // Sec_x_2_2 check.
            string[] seps = new String[] { " " };
            string[] words;
            string SecPrefix;
            int ii = TopSteel.Count + BotSteel.Count;

            if (ii == 0)
                return;

            SecPrefix = "";
            if (!IsRedistributed())
                SecPrefix = "10";
            else
                SecPrefix = "11";

            if (SecPrefix == "10")
            {
                if (Title.StartsWith("4"))
                    if (!GetDocument().Sec_10_2_4)
                        return;
                if (Title.StartsWith("5"))
                    if (!GetDocument().Sec_10_2_5)
                        return;
                if (Title.StartsWith("6"))
                    if (!GetDocument().Sec_10_2_6)
                        return;
            }

            if (SecPrefix == "11")
            {
                if (Title.StartsWith("4"))
                    if (!GetDocument().Sec_11_2_4)
                        return;
                if (Title.StartsWith("5"))
                    if (!GetDocument().Sec_11_2_5)
                        return;
                if (Title.StartsWith("6"))
                    if (!GetDocument().Sec_11_2_6)
                        return;
            }

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add(SecPrefix + ".2." + Title);
            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);

            // Seven columns: Span, ID, Location, From, Quantity, Size, Length. The header row and
            // each units row hold 7 tokens.
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("7");
            GetDocument().myWriter.WriteLine("7 4 9 11 9 9 11");
            GetDocument().myWriter.WriteLine("Span ID Location From Quantity Size Length");

            // Only US uses feet; SI and every other unit value print metres in both length
            // columns.
            if (GetDocument().Unit == "US")
                GetDocument().myWriter.WriteLine("^ ^ ^ ft ^ ^ ft");
            else if (GetDocument().Unit == "SI")
                GetDocument().myWriter.WriteLine("^ ^ ^ m ^ ^ m");
            else
                GetDocument().myWriter.WriteLine("^ ^ ^ m ^ ^ m");

            // words[0] and words[1] fill Span and ID, TOP fills Location, and words[2] to words[5]
            // fill From, Quantity, Size and Length. Each row needs at least 6 tokens.
            foreach (string s in TopSteel)
            {
                words = s.Split(seps, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(
                     words[0].Trim()
                     + " "
                     + words[1].Trim().Replace(" ", "^") + "  TOP "
                     + words[2].Trim().Replace(" ", "^") + " "
                     + words[3].Trim().Replace(" ", "^") + " "
                     + words[4].Trim().Replace(" ", "^") + " "
                     + words[5].Trim().Replace(" ", "^"));
            }

            foreach (string s in BotSteel)
            {
                words = s.Split(seps, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(
                      words[0].Trim() + " "
                     + words[1].Trim().Replace(" ", "^") + "  BOT "
                     + words[2].Trim().Replace(" ", "^") + " "
                     + words[3].Trim().Replace(" ", "^") + " "
                     + words[4].Trim().Replace(" ", "^") + " "
                     + words[5].Trim().Replace(" ", "^"));
            }

            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }

        /// <summary>
        /// Writes the same table as WriteBlock93 under the same flag checks, but with no heading
        /// text. TextLines is cleared and never passed to WriteTextBlock, so only the two style
        /// changes come before the table, and Title serves only the flag check.
        /// </summary>
        public void WriteBlock93Concise(List<string> TopSteel, List<string> BotSteel, string Title)
        {
            string[] seps = new String[] { " " };
            string[] words;
            string SecPrefix;
            int ii = TopSteel.Count + BotSteel.Count;

            if (ii == 0)
                return;

            SecPrefix = "";
            if (!IsRedistributed())
                SecPrefix = "10";
            else
                SecPrefix = "11";

            if (SecPrefix == "10")
            {
                if (Title.StartsWith("4"))
                    if (!GetDocument().Sec_10_2_4)
                        return;
                if (Title.StartsWith("5"))
                    if (!GetDocument().Sec_10_2_5)
                        return;
                if (Title.StartsWith("6"))
                    if (!GetDocument().Sec_10_2_6)
                        return;
            }

            if (SecPrefix == "11")
            {
                if (Title.StartsWith("4"))
                    if (!GetDocument().Sec_11_2_4)
                        return;
                if (Title.StartsWith("5"))
                    if (!GetDocument().Sec_11_2_5)
                        return;
                if (Title.StartsWith("6"))
                    if (!GetDocument().Sec_11_2_6)
                        return;
            }

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);

            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("7");
            GetDocument().myWriter.WriteLine("7 4 9 11 9 9 11");
            GetDocument().myWriter.WriteLine("Span ID Location From Quantity Size Length");

            if (GetDocument().Unit == "US")
                GetDocument().myWriter.WriteLine("^ ^ ^ ft ^ ^ ft");
            else if (GetDocument().Unit == "SI")
                GetDocument().myWriter.WriteLine("^ ^ ^ m ^ ^ m");
            else
                GetDocument().myWriter.WriteLine("^ ^ ^ m ^ ^ m");

            // Row layout matches WriteBlock93 exactly: span, ID, TOP or BOT, then four more tokens
            // from each row.
            foreach (string s in TopSteel)
            {
                words = s.Split(seps, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(
                     words[0].Trim()
                     + " "
                     + words[1].Trim().Replace(" ", "^") + "  TOP "
                     + words[2].Trim().Replace(" ", "^") + " "
                     + words[3].Trim().Replace(" ", "^") + " "
                     + words[4].Trim().Replace(" ", "^") + " "
                     + words[5].Trim().Replace(" ", "^"));
            }

            foreach (string s in BotSteel)
            {
                words = s.Split(seps, StringSplitOptions.RemoveEmptyEntries);
                GetDocument().myWriter.WriteLine(
                      words[0].Trim() + " "
                     + words[1].Trim().Replace(" ", "^") + "  BOT "
                     + words[2].Trim().Replace(" ", "^") + " "
                     + words[3].Trim().Replace(" ", "^") + " "
                     + words[4].Trim().Replace(" ", "^") + " "
                     + words[5].Trim().Replace(" ", "^"));
            }

            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }
    }
}
