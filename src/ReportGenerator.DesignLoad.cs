/*
 * Writes the load-combination section of a report, and a punching-shear heading, through
 * GeneralDataBlock. InsertDesignLoad reads strength, service and initial load factors from the
 * project's .ADB file and prints them as text rows. It finds that file from the first two entries
 * of GetDocument().ArgumentList. It then calls InsertDesignLoadLateral, which reads the matching
 * .lat file and adds up to two lateral rows. Both readers go through their file line by line and
 * pick out values by searching each line for fixed marker text. Each method builds output in a
 * local list of strings, writes it as one block and clears it for reuse, so blocks appear in the
 * order the writes are issued.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PTReportGenerator
{
    public partial class ReportGenerator : Form
    {
        /// <summary>
        /// Returns false when the .ADB file is missing, but only after the A.2 heading is written,
        /// so the document then holds the heading with no rows. Otherwise it writes the strength,
        /// service and initial blocks in that order, then whatever InsertDesignLoadLateral adds,
        /// and returns true. buildingcode only chooses the subtitles of the service block.
        /// </summary>
        private bool InsertDesignLoad(string buildingcode)
        {
            // Heading font for the section title; the body switches to size 10 once the file has
            // been read.
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 12, 1, 0, 0, 0);
            GeneralDataBlock.WriteBlankLine(1);
            List<string> block1 = new System.Collections.Generic.List<string>();
            block1.Clear();
            block1.Add("A.2 Load Combinations ");
            GeneralDataBlock.WriteTextBlock(block1);
            // Emptied after each write so the same list can carry the next block.
            block1.Clear();
            string xmlfile = "";
            // Path is folder + backslash + base name + ".ADB", taken from the first two arguments;
            // for example dir and slab1 give dir\slab1.ADB. ArgumentList must hold at least two
            // entries.
            xmlfile = GetDocument().ArgumentList[0] + "\\" + GetDocument().ArgumentList[1] + ".ADB";
            if (!File.Exists(xmlfile)) return false;

            // Read as plain text lines, not parsed as a structured document.
            var reader = new StreamReader(xmlfile);
            String strLine = "";
            string strItem = "";
            string[] strparts;

            // Each array holds up to four combinations: index 0 comes from the unnumbered key and
            // indexes 1 to 3 from the keys ending in 1, 2 and 3. Every entry starts as "0", so a
            // key absent from the file prints as 0 in row 1. Rows 2 to 4 stay hidden unless some
            // other factor of that row is non-zero.
            string[] Factor_DL_Ult = new string[4] { "0", "0", "0", "0" };
            string[] Factor_LL_Ult = new string[4] { "0", "0", "0", "0" };
            string[] Factor_SDL_Ult = new string[4] { "0", "0", "0", "0" };
            string[] Factor_X_Ult = new string[4] { "0", "0", "0", "0" };
            string[] Factor_Sec_Ult = new string[4] { "0", "0", "0", "0" };
            // Service factors use the same four-slot layout, with a PT term in place of the Sec
            // term of the strength rows; their file keys spell Service in full.
            string[] Factor_DL_Ser = new string[4] { "0", "0", "0", "0" };
            string[] Factor_LL_Ser = new string[4] { "0", "0", "0", "0" };
            string[] Factor_SDL_Ser = new string[4] { "0", "0", "0", "0" };
            string[] Factor_X_Ser = new string[4] { "0", "0", "0", "0" };
            string[] Factor_PT_Ser = new string[4] { "0", "0", "0", "0" };

            // The initial combination has a single row, so these are plain strings, also
            // defaulting to "0".
            string Factor_DL_Ini = "0";
            string Factor_LL_Ini = "0";
            string Factor_SDL_Ini = "0";
            string Factor_X_Ini = "0";
            string Factor_PT_Ini = "0";
            // Each non-blank line is tested against the keys in turn. The first match stores a
            // value and jumps to the next line via continue. Lines matching no key are ignored,
            // and a key that appears twice keeps the value from its later line.
            while (!reader.EndOfStream)
            {
                strLine = reader.ReadLine();
                // Whitespace-only lines are skipped before any key test.
                if (strLine.Trim() != "")
                {
                    // The surrounding double quotes are part of the search text, and that keeps
                    // this key from matching the numbered ones. The text "Factor_DL_Ult1" contains
                    // Factor_DL_Ult but not the quoted form "Factor_DL_Ult" followed directly by a
                    // quote.
                    strItem = "\"Factor_DL_Ult\"";
                    if (strLine.Contains(strItem))
                    {
                        // The loop writes every token into the slot, so what remains is the last
                        // space-separated token of the line. For a line such as "Factor_DL_Ult"
                        // 1.4 the slot gets 1.4, so the value must be the final word, with nothing
                        // after it, not even a space.
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_DL_Ult[0] = item;
                        }
                        continue;
                    }
                    // Numbered keys fill indexes 1 to 3 by the same last-token rule; the same
                    // four-key pattern repeats for each load type below.
                    strItem = "\"Factor_DL_Ult1\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_DL_Ult[1] = item;
                        }
                        continue;
                    }
                    strItem = "\"Factor_DL_Ult2\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_DL_Ult[2] = item;
                        }
                        continue;
                    }
                    strItem = "\"Factor_DL_Ult3\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_DL_Ult[3] = item;
                        }
                        continue;
                    }

                    // Live-load strength factors, stored the same way.
                    strItem = "\"Factor_LL_Ult\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_LL_Ult[0] = item;
                        }
                        continue;
                    }
                    strItem = "\"Factor_LL_Ult1\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_LL_Ult[1] = item;
                        }
                        continue;
                    }
                    strItem = "\"Factor_LL_Ult2\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_LL_Ult[2] = item;
                        }
                        continue;
                    }
                    strItem = "\"Factor_LL_Ult3\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_LL_Ult[3] = item;
                        }
                        continue;
                    }

                    // Superimposed dead-load strength factors, stored the same way.
                    strItem = "\"Factor_SDL_Ult\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_SDL_Ult[0] = item;
                        }
                        continue;
                    }
                    strItem = "\"Factor_SDL_Ult1\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_SDL_Ult[1] = item;
                        }
                        continue;
                    }
                    strItem = "\"Factor_SDL_Ult2\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_SDL_Ult[2] = item;
                        }
                        continue;
                    }
                    strItem = "\"Factor_SDL_Ult3\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_SDL_Ult[3] = item;
                        }
                        continue;
                    }

                    // X strength factors, stored the same way.
                    strItem = "\"Factor_X_Ult\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_X_Ult[0] = item;
                        }
                        continue;
                    }
                    strItem = "\"Factor_X_Ult1\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_X_Ult[1] = item;
                        }
                        continue;
                    }
                    strItem = "\"Factor_X_Ult2\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_X_Ult[2] = item;
                        }
                        continue;
                    }
                    strItem = "\"Factor_X_Ult3\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_X_Ult[3] = item;
                        }
                        continue;
                    }

                    // Sec factors fill the term printed with the label HYP in the strength rows.
                    strItem = "\"Factor_Sec_Ult\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_Sec_Ult[0] = item;
                        }
                        continue;
                    }
                    strItem = "\"Factor_Sec_Ult1\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_Sec_Ult[1] = item;
                        }
                        continue;
                    }
                    strItem = "\"Factor_Sec_Ult2\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_Sec_Ult[2] = item;
                        }
                        continue;
                    }
                    strItem = "\"Factor_Sec_Ult3\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_Sec_Ult[3] = item;
                        }
                        continue;
                    }

                    // Service keys use the full word Service, for example "Factor_DL_Service2"
                    // fills Factor_DL_Ser[2].
                    strItem = "\"Factor_DL_Service\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_DL_Ser[0] = item;
                        }
                        continue;
                    }
                    strItem = "\"Factor_DL_Service1\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_DL_Ser[1] = item;
                        }
                        continue;
                    }
                    strItem = "\"Factor_DL_Service2\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_DL_Ser[2] = item;
                        }
                        continue;
                    }
                    strItem = "\"Factor_DL_Service3\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_DL_Ser[3] = item;
                        }
                        continue;
                    }

                    strItem = "\"Factor_LL_Service\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_LL_Ser[0] = item;
                        }
                        continue;
                    }
                    strItem = "\"Factor_LL_Service1\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_LL_Ser[1] = item;
                        }
                        continue;
                    }
                    strItem = "\"Factor_LL_Service2\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_LL_Ser[2] = item;
                        }
                        continue;
                    }
                    strItem = "\"Factor_LL_Service3\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_LL_Ser[3] = item;
                        }
                        continue;
                    }

                    strItem = "\"Factor_SDL_Service\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_SDL_Ser[0] = item;
                        }
                        continue;
                    }
                    strItem = "\"Factor_SDL_Service1\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_SDL_Ser[1] = item;
                        }
                        continue;
                    }
                    strItem = "\"Factor_SDL_Service2\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_SDL_Ser[2] = item;
                        }
                        continue;
                    }
                    strItem = "\"Factor_SDL_Service3\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_SDL_Ser[3] = item;
                        }
                        continue;
                    }

                    strItem = "\"Factor_X_Service\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_X_Ser[0] = item;
                        }
                        continue;
                    }
                    strItem = "\"Factor_X_Service1\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_X_Ser[1] = item;
                        }
                        continue;
                    }
                    strItem = "\"Factor_X_Service2\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_X_Ser[2] = item;
                        }
                        continue;
                    }
                    strItem = "\"Factor_X_Service3\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_X_Ser[3] = item;
                        }
                        continue;
                    }

                    // PT service factors feed the last term of each service row.
                    strItem = "\"Factor_PT_Service\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_PT_Ser[0] = item;
                        }
                        continue;
                    }
                    strItem = "\"Factor_PT_Service1\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_PT_Ser[1] = item;
                        }
                        continue;
                    }
                    strItem = "\"Factor_PT_Service2\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_PT_Ser[2] = item;
                        }
                        continue;
                    }
                    strItem = "\"Factor_PT_Service3\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_PT_Ser[3] = item;
                        }
                        continue;
                    }

                    // Initial keys have no numbered variants; each sets a single string by the
                    // same last-token rule.
                    strItem = "\"Factor_DL_Ini\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_DL_Ini = item;
                        }
                        continue;
                    }
                    strItem = "\"Factor_LL_Ini\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_LL_Ini = item;
                        }
                        continue;
                    }
                    strItem = "\"Factor_SDL_Ini\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_SDL_Ini = item;
                        }
                        continue;
                    }
                    strItem = "\"Factor_X_Ini\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_X_Ini = item;
                        }
                        continue;
                    }
                    strItem = "\"Factor_PT_Ini\"";
                    if (strLine.Contains(strItem))
                    {
                        strparts = strLine.Split(' ');
                        foreach (string item in strparts)
                        {
                            Factor_PT_Ini = item;
                        }
                        continue;
                    }
                }
            }

            // All values are now held in locals; nothing below reads the file again.
            reader.Close();

            // Body text of the strength, service and initial blocks is written at size 10.
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 0, 0, 0, 0);
            GeneralDataBlock.WriteBlankLine(1);
            // The block title shares the list with its rows, so it is written as the first line of
            // the same block.
            block1.Add("Strength load combinations");

            // Row 1 is always printed, even when all its factors are 0, and Sec factors appear
            // under the label HYP. For example, factors 1.2, 1.6, 1.2, 0 and 1 give "1.  1.2 SW +
            // 1.6 LL + 1.2 SDL + 0 X + 1 HYP". Values are copied as written in the file, not
            // reformatted.
            block1.Add("1.  " + Factor_DL_Ult[0] + " SW + " + Factor_LL_Ult[0] + " LL + " + Factor_SDL_Ult[0] + " SDL + " + Factor_X_Ult[0] + " X + " + Factor_Sec_Ult[0] + " HYP");
            // Rows 2 to 4 are printed only when at least one of their five factors is non-zero.
            // Each keeps its index-based number, so if row 2 is all zeros but row 3 is not, the
            // list reads 1, 3 with no renumbering.
            for (int i = 1; i <= 3; i++) 
            {    
                // Convert.ToDecimal parses with the current culture. A value that is not a number
                // throws FormatException, and this method does not catch it.
                if (Convert.ToDecimal(Factor_DL_Ult[i]) != 0 || Convert.ToDecimal(Factor_LL_Ult[i]) != 0 || Convert.ToDecimal(Factor_SDL_Ult[i]) != 0 || Convert.ToDecimal(Factor_X_Ult[i]) != 0 || Convert.ToDecimal(Factor_Sec_Ult[i]) != 0)
                {
                    block1.Add(i+1 + ".  " + Factor_DL_Ult[i] + " SW + " + Factor_LL_Ult[i] + " LL + " + Factor_SDL_Ult[i] + " SDL + " + Factor_X_Ult[i] + " X + " + Factor_Sec_Ult[i] + " HYP");
                }
            }
            GeneralDataBlock.WriteTextBlock(block1);
            GeneralDataBlock.WriteBlankLine(1);
            block1.Clear();

            // Both subtitles stay empty when the building code matches neither group, and the
            // title line is then still added as an empty line.
            string strservicetitle ="";
            string strservicetotal = ""; 
            
            // Matching is a case-insensitive substring search, so any code name containing ec2
            // counts. The second test runs after this one, so a code matching both groups gets the
            // Sustained and Total labels.
            if (buildingcode.ToLower().Contains("brazil") || buildingcode.ToLower().Contains("ec2")) 
            {
                strservicetitle = "    Quasi Permanent Load";
                strservicetotal = "    Frequent Load";
            }
            if (buildingcode.ToLower().Contains("csa") || buildingcode.ToLower().Contains("indian") || buildingcode.ToLower().Contains("aci02") || buildingcode.ToLower().Contains("aci-318")) 
            {
                strservicetitle = "    Sustained Load";
                strservicetotal = "    Total Load"; 
            }

            // The first subtitle sits above row 1 and the second goes just before row 3, so rows 1
            // and 2 fall under one label and rows 3 and 4 under the other.
            block1.Add("Service load combinations");
            block1.Add(strservicetitle);
            // Rows are indented eight spaces so they sit under the four-space subtitles; row 1 is
            // printed unconditionally, like the strength row 1.
            block1.Add("        1.  " + Factor_DL_Ser[0] + " SW + " + Factor_LL_Ser[0] + " LL + " + Factor_SDL_Ser[0] + " SDL + " + Factor_X_Ser[0] + " X + " + Factor_PT_Ser[0] + " PT");
            for (int i = 1; i <= 3; i++) 
            {    
                // Same non-zero test and index-based numbering as the strength rows.
                if (Convert.ToDecimal(Factor_DL_Ser[i]) != 0 || Convert.ToDecimal(Factor_LL_Ser[i]) != 0 || Convert.ToDecimal(Factor_SDL_Ser[i]) != 0 || Convert.ToDecimal(Factor_X_Ser[i]) != 0 || Convert.ToDecimal(Factor_PT_Ser[i]) != 0)
                {
                    // The second subtitle depends on row 3 being printed. If row 3 is all zeros
                    // and row 4 is not, row 4 appears with no subtitle of its own, directly after
                    // rows 1 and 2.
                    if (i == 2) block1.Add(strservicetotal);
                    block1.Add("        " + (i+1) + ".  " + Factor_DL_Ser[i] + " SW + " + Factor_LL_Ser[i] + " LL + " + Factor_SDL_Ser[i] + " SDL + " + Factor_X_Ser[i] + " X + " + Factor_PT_Ser[i] + " PT");
                }
            }
            GeneralDataBlock.WriteTextBlock(block1);
            GeneralDataBlock.WriteBlankLine(1);
            block1.Clear();
            // The initial block is one unnumbered row, printed even when every factor is 0.
            block1.Add("Initial load combinations");
            block1.Add("        " + Factor_DL_Ini + " SW + " + Factor_LL_Ini + " LL + " + Factor_SDL_Ini + " SDL + " + Factor_X_Ini + " X + " + Factor_PT_Ini + " PT");
            GeneralDataBlock.WriteTextBlock(block1);
            GeneralDataBlock.WriteBlankLine(1);
            // Lateral rows come after the initial block, and InsertDesignLoadLateral decides for
            // itself whether to write anything.
            InsertDesignLoadLateral();
            return true; 

        }
 
        
        /// <summary>
        /// Adds the lateral load combinations from the project's .lat file, which is found the same
        /// way as the .ADB file. Nothing is written when the file is missing or IncludeLateral is
        /// 0. Otherwise a block of up to three lines and a blank line are written, even if no row
        /// was found.
        /// </summary>
        private void InsertDesignLoadLateral()
        {
            List<string> block1 = new System.Collections.Generic.List<string>();
            string strLat = "";
            string strLatSec = "";
            // Marker text: the first non-blank line containing it starts the lateral data.
            string strITItem = "888";
            string strLatFile;
            string strLine = "";
            strLatFile = "";
            strLatFile = GetDocument().ArgumentList[0] + "\\" + GetDocument().ArgumentList[1] + ".lat";
            // The file check comes before the IncludeLateral flag, and both exit before anything
            // is written.
            if (!File.Exists(strLatFile)) return;
            if (GetDocument().IncludeLateral == 0) return;
            // Counts marker hits, so only the first occurrence is read. Later lines, including
            // other marker lines, are read through to the end of the file without effect.
            int i = 0;
            var reader = new StreamReader(strLatFile);
            while (!reader.EndOfStream)
            {
                strLine = reader.ReadLine();
                if (strLine.Trim() != "")
                {
                    if (strLine.Contains(strITItem) && i == 0)
                    {
                        // Any parse or index failure is silently dropped by the empty catch, and
                        // so is a null line when the file ends early. Rows already built stay, so
                        // a bad second line still leaves row 1 in the output.
                        try
                        {
                            // i is raised before any read, so a failed parse does not let a later
                            // marker line be tried again.
                            i++;
                            // The line right after the marker is skipped, and the next one holds
                            // the first combination.
                            strLine = reader.ReadLine();
                            strLine = reader.ReadLine();
                            // Tokens must be separated by single spaces, because Split(' ') keeps
                            // empty entries and a double space shifts every later index. File
                            // columns run SW, LL, Sec, Lat, SDL, X and are remapped into lat as
                            // SW, LL, SDL, X, Sec, Lat to match the printed order.
                            string[] strparts = strLine.Split(' ');
                            double[] lat = { 0, 0, 0, 0, 0, 0 };
                            lat[0] = Convert.ToDouble(strparts[0]);
                            lat[1] = Convert.ToDouble(strparts[1]);
                            lat[2] = Convert.ToDouble(strparts[4]);
                            lat[3] = Convert.ToDouble(strparts[5]);
                            lat[4] = Convert.ToDouble(strparts[2]);
                            lat[5] = Convert.ToDouble(strparts[3]);
                            // A row whose six values are all zero becomes an empty string and is
                            // left out. For example, columns 1.2 1.0 0 1.0 1.2 0 print as "  1. U
                            // = 1.2 SW + 1.0 LL + 1.2 SDL + 0.0 X + 0.0 Sec + 1.0 Lat ", with each
                            // value rounded to one decimal.
                            strLat = (lat[0] != 0 || lat[1] != 0 || lat[2] != 0 || lat[3] != 0 || lat[4] != 0 || lat[5] != 0 ? "  1. U = " + lat[0].ToString("0.0") + " SW + " + lat[1].ToString("0.0") + " LL + " + lat[2].ToString("0.0") + " SDL + " + lat[3].ToString("0.0") + " X + " + lat[4].ToString("0.0") + " Sec + " + lat[5].ToString("0.0") + " Lat " : "");
                            // The second combination is the line right after the first, parsed
                            // with the same column mapping into the reused lat array.
                            strLine = reader.ReadLine();
                            strparts = strLine.Split(' ');
                            lat[0] = Convert.ToDouble(strparts[0]);
                            lat[1] = Convert.ToDouble(strparts[1]);
                            lat[2] = Convert.ToDouble(strparts[4]);
                            lat[3] = Convert.ToDouble(strparts[5]);
                            lat[4] = Convert.ToDouble(strparts[2]);
                            lat[5] = Convert.ToDouble(strparts[3]);
                            // Same zero test and format as row 1, labelled 2.
                            strLatSec = (lat[0] != 0 || lat[1] != 0 || lat[2] != 0 || lat[3] != 0 || lat[4] != 0 || lat[5] != 0 ? "  2. U = " + lat[0].ToString("0.0") + " SW + " + lat[1].ToString("0.0") + " LL + " + lat[2].ToString("0.0") + " SDL + " + lat[3].ToString("0.0") + " X + " + lat[4].ToString("0.0") + " Sec + " + lat[5].ToString("0.0") + " Lat " : "");
                        }
                        catch
                        {
                        }
                    }
                }
            }

            reader.Close();
            block1.Clear();
            // The heading is added only if at least one row survived. WriteTextBlock and the blank
            // line still run when block1 is empty.
            if (strLat != "" || strLatSec != "") block1.Add("Lateral load combinations:");
            if (strLat != "") block1.Add(strLat);
            if (strLatSec != "") block1.Add(strLatSec);   
            GeneralDataBlock.WriteTextBlock(block1);
            GeneralDataBlock.WriteBlankLine(1);
            block1.Clear();
        }

/// 
/// Punching shear    
/// 
private void InsertPunching()
        {
            // Writes only the B.7 heading, with a blank line before and after it and no body text.
            // It uses the same font arguments as the A.2 heading.
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 12, 1, 0, 0, 0);
            GeneralDataBlock.WriteBlankLine(1);
            List<string> block1 = new System.Collections.Generic.List<string>();
            block1.Clear();
            block1.Add("B.7 Punching Shear ");
            GeneralDataBlock.WriteTextBlock(block1);
            block1.Clear();

            GeneralDataBlock.WriteBlankLine(1);
        }

    }
}
