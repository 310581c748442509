/*
 * Reads the ".ADB" file whose folder and base name are the first two arguments, and turns the
 * space-separated rows after each "Conc-V*D" marker into report content. Each of the three methods
 * opens its own reader and rescans the whole file, so they share no state except the document.
 * InsertSection10_3 builds isolated-bar and mesh tables and writes them under headings.
 * InsertUpdatedBaseWeight writes nothing and only recomputes BaseRWeight. InsertConcreteVolume
 * writes a quantities heading and one concrete volume line, divided by 27 and labelled yd3 for US
 * units.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace PTReportGenerator {
    public partial class ReportGenerator : Form {
        /// <summary>
        /// When concise is true, the numbering prefixes are dropped and both subsections print
        /// whatever Sec_10_3_1 and Sec_10_3_2 say. The heading is written before the file check, so
        /// a missing file returns false with only the heading already written.
        /// </summary>
        private bool InsertSection10_3(bool concise) {

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 1, 0, 0, 0);
            GeneralDataBlock.WriteBlankLine(1);

            List<string> holder = new List<string>();
            holder.Clear();

            if (concise) {
                holder.Add("Base Reinforcement ");
            } else {
                holder.Add("10.3 Base Reinforcement ");

            }
            GeneralDataBlock.WriteTextBlock(holder);
            holder.Clear();

            string inputFile = "";
            // The path is argument 0, a backslash, then argument 1 plus ".ADB". Backslash is the
            // Windows separator.
            inputFile = GetDocument().ArgumentList[0] + "\\" + GetDocument().ArgumentList[1] + ".ADB";
            if (!File.Exists(inputFile)) return false;
            // Use StreamReader to consume the entire text file.
            StreamReader file = new StreamReader(inputFile);
            string curLine = "";
            string searchString = "";
            List<string> meshTable = new List<string>();
            List<string> isoTable = new List<string>();

            // Rows from every marker in the file go into the same two tables, which is why each
            // table's header is added only once.
            while (!file.EndOfStream) {
                curLine = file.ReadLine();


                if (curLine.Trim() == "") continue;

                searchString = "Conc-V*D";
                if (curLine.Contains(searchString)) {
                    searchString = "RSPAN_";
                    string iso = "ISO_";
                    string mesh = "MESH_";
                    // The two lines after the marker are skipped, so parsing starts on the third
                    // line.
                    curLine = file.ReadLine();
                    curLine = file.ReadLine();

                    // Rows are consumed while they contain "RSPAN_". The line that ends the block
                    // was read here, and the outer loop then reads past it, so it is never tested
                    // for another marker.
                    while (curLine.Contains(searchString)) {
                        // The split is on single spaces, so runs of spaces produce empty entries.
                        // The fixed indices below count those entries too.
                        string[] temp = curLine.Split(' ');
                        string outBuffer = "";
                        // Any value other than exactly "RLOC_TOP" is shown as BOT. The padding
                        // spaces separate it from the numbers on either side.
                        if (temp[10] == "RLOC_TOP") {
                            temp[10] = " TOP ";
                        } else {
                            temp[10] = " BOT ";
                        }

                        // The ISO_ and MESH_ tests are independent. A row containing both goes
                        // into both tables, and a row containing neither is dropped.
                        if (curLine.Contains(iso)) {
                            // The header is added only when the first row arrives, so a table with
                            // no rows stays empty. The "8" matches the eight column names and the
                            // eight widths.
                            if (isoTable.Count == 0) {
                                isoTable.Add("~DATA_TAB");
                                isoTable.Add(" ");
                                isoTable.Add("000");
                                isoTable.Add("8");
                                isoTable.Add("7  9 11 11 11 11 11 11");
                                isoTable.Add("Span Location From Quantity Size Cover Length Area");
                                // A unit row is added only for SI, US or MKS. Any other Unit
                                // leaves the table with one fewer header line.
                                if (GetDocument().Unit == "SI") {
                                    isoTable.Add("-- -- m -- -- mm m mm2");
                                }
                                if (GetDocument().Unit == "US") {
                                    isoTable.Add("-- -- ft -- -- in ft in2");   
                                }
                                if (GetDocument().Unit == "MKS") {
                                    isoTable.Add("-- -- m -- -- cm m cm2");
                                }

                            }
                            //Isolated bars
                            double tempA = Convert.ToDouble(temp[34]);
                            // Area is field 34 times the quantity in field 18; for example, 2.0
                            // and 4 give 8.00.
                            double tempB = Convert.ToDouble(temp[18]);
                            tempA = tempA * tempB;

                            outBuffer = Convert.ToDouble(temp[7]).ToString(".00");
                            outBuffer += temp[10];
                            // The remaining columns come from fields 14, 18, 22, 26 and 30 in that
                            // order: From, Quantity, Size, Cover, Length.
                            outBuffer += Convert.ToDouble(temp[14]).ToString(".00");
                            outBuffer += " ";
                            outBuffer += Convert.ToDouble(temp[18]).ToString(".00");
                            outBuffer += " ";
                            outBuffer += Convert.ToDouble(temp[22]).ToString(".00");
                            outBuffer += " ";
                            outBuffer += Convert.ToDouble(temp[26]).ToString(".00");
                            outBuffer += " ";
                            outBuffer += Convert.ToDouble(temp[30]).ToString(".00");
                            outBuffer += " ";
                            outBuffer += tempA.ToString(".00");
                            isoTable.Add(outBuffer);

                        }
                        if (curLine.Contains(mesh)) {
                            //Distributed bars in mesh
                            if (meshTable.Count == 0) {
                                meshTable.Add("~DATA_TAB");
                                meshTable.Add(" ");
                                meshTable.Add("000");
                                meshTable.Add("8");
                                meshTable.Add("7  9 11 11 11 11 11 11");
                                meshTable.Add("Span Location From Spacing Size Cover Length Area");
                                if (GetDocument().Unit == "SI") {
                                    meshTable.Add("-- -- m mm -- mm m mm2");
                                }
                                if (GetDocument().Unit == "US") {
                                    meshTable.Add("-- -- ft in -- in ft in2");
                                }
                                if (GetDocument().Unit == "MKS") {
                                    meshTable.Add("-- -- m cm -- cm m cm2");
                                }
                            }

                            // Mesh rows take fields two places later than isolated rows (20, 24,
                            // 28, 32). Area is field 36 times field 18.
                            double tempC = Convert.ToDouble(temp[36]);
                            double tempD = Convert.ToDouble(temp[18]);
                            tempC = tempC * tempD;

                            outBuffer = Convert.ToDouble(temp[7]).ToString(".00");
                            outBuffer += temp[10];
                            outBuffer += Convert.ToDouble(temp[14]).ToString(".00");
                            outBuffer += " ";
                            outBuffer += Convert.ToDouble(temp[20]).ToString(".00");
                            outBuffer += " ";
                            outBuffer += Convert.ToDouble(temp[24]).ToString(".00");
                            outBuffer += " ";
                            outBuffer += Convert.ToDouble(temp[28]).ToString(".00");
                            outBuffer += " ";
                            outBuffer += Convert.ToDouble(temp[32]).ToString(".00");
                            outBuffer += " ";
                            outBuffer += tempC.ToString(".00");
                            outBuffer += " ";
                            // Unlike isolated rows, mesh rows end with a trailing space.
                            meshTable.Add(outBuffer);
                        }
                        curLine = file.ReadLine();

                    }//end of while reading span data on and after line "Conc-V*D"
                }//end of if

            }//end of read lines in while loop
            file.Close();
            // The subheading is written even when the table is empty; in that case no rows and no
            // end marker follow.
            if (GetDocument().Sec_10_3_1 || concise) {
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 1, 0, 0, 0);
                if (concise) {
                    holder.Add("Isolated bars ");
                } else {
                    holder.Add("10.3.1 Isolated bars ");
                }
                GeneralDataBlock.WriteTextBlock(holder);
                holder.Clear();
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 0, 0, 0, 0);
                // Rows go straight to myWriter rather than through GeneralDataBlock. The end
                // marker is written only when at least one row exists, so it always closes a table
                // that was opened.
                foreach (string temp in isoTable) {
                    GetDocument().myWriter.WriteLine(temp);
                }
                if (isoTable.Count > 0) {
                    GetDocument().myWriter.WriteLine("~END_DATA_TAB");
                }
            }
            if (GetDocument().Sec_10_3_2 || concise) {

                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 1, 0, 0, 0);
                if (concise) {
                holder.Add("Mesh Reinforcement ");
                }else{
                   holder.Add("10.3.2 Mesh Reinforcement ");
                }
                GeneralDataBlock.WriteTextBlock(holder);
                holder.Clear();
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 0, 0, 0, 0);
                foreach (string temp in meshTable) {
                    GetDocument().myWriter.WriteLine(temp);
                }
                if (meshTable.Count > 0) {
                    GetDocument().myWriter.WriteLine("~END_DATA_TAB");
                }

            }// end if
            return true;
        }

        /// <summary>
        /// Nothing is written to the report. BaseRWeight is reset only after the file check, so a
        /// missing file returns false and leaves the previous value unchanged.
        /// </summary>
        private bool InsertUpdatedBaseWeight() {

            string inputFile = "";
            inputFile = GetDocument().ArgumentList[0] + "\\" + GetDocument().ArgumentList[1] + ".ADB";
            if (!File.Exists(inputFile)) return false;
            // Use StreamReader to consume the entire text file.
            StreamReader file = new StreamReader(inputFile);
            string curLine = "";
            string searchString = "";
            GetDocument().BaseRWeight = 0;
            while (!file.EndOfStream) {
                curLine = file.ReadLine();
                if (curLine.Trim() == "") continue;
                searchString = "Conc-V*D";
                if (curLine.Contains(searchString)) {
                    searchString = "RSPAN_";
                    curLine = file.ReadLine();
                    curLine = file.ReadLine();
                    // Each row adds quantity times two more fields. ISO_ rows use fields 36 and
                    // 30; for example, 4, 1.5 and 2.0 add 12. Every other row is treated as mesh
                    // and uses fields 38 and 32, unlike InsertSection10_3, which drops rows that
                    // have neither tag.
                    while (curLine.Contains(searchString)) {
                        string[] temp = curLine.Split(' ');
                        double quantity = Convert.ToDouble(temp[18]);

                        string iso = "ISO_";

                        if (curLine.Contains(iso)) {
                            //Isolated bars
                            GetDocument().BaseRWeight += (quantity * Convert.ToDouble(temp[36])) * Convert.ToDouble(temp[30]);
                        } else {
                            //Distributed bars in mesh
                            GetDocument().BaseRWeight += (quantity * Convert.ToDouble(temp[38])) * Convert.ToDouble(temp[32]);
                        }
                        curLine = file.ReadLine();

                    }//end of while reading span data on and after line "Conc-V*D"
                }//end of if

            }//end of read lines in while loop
            file.Close();

            return true;
        }



        /// <summary>
        /// Writes a 12-point heading, then the concrete volume from field 11 of the line that
        /// follows a marker.
        /// </summary>
        private bool InsertConcreteVolume() {

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 12, 1, 0, 0, 0);
            GeneralDataBlock.WriteBlankLine(1);

            List<string> holder = new List<string>();
            holder.Clear();
            holder.Add("B.9 Quantities ");
            GeneralDataBlock.WriteTextBlock(holder);
            holder.Clear();

            string inputFile = "";
            inputFile = GetDocument().ArgumentList[0] + "\\" + GetDocument().ArgumentList[1] + ".ADB";
            if (!File.Exists(inputFile)) return false;
            // Use StreamReader to consume the entire text file.
            StreamReader file = new StreamReader(inputFile);
            string curLine = "";
            string searchString = "";
            string conVol = "";

            while (!file.EndOfStream) {
                curLine = file.ReadLine();
                if (curLine.Trim() == "") continue;
                searchString = "Conc-V*D";
                // Every marker overwrites conVol, so the last marker in the file wins. Only the
                // single next line is read here, not the two skipped by the other methods.
                if (curLine.Contains(searchString)) {

                    curLine = file.ReadLine();
                    string[] temp = curLine.Split(' ');                   
                    conVol = temp[11];

                }
            }
            file.Close();
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 1, 0, 0, 0);
            GeneralDataBlock.WriteBlankLine(1);
            holder.Add("CONCRETE");
            GeneralDataBlock.WriteTextBlock(holder);
            holder.Clear();
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 0, 0, 0, 0);
            double conc = Convert.ToDouble(conVol);
            // SI and MKS print the value unchanged as m3. US divides by 27 and prints yd3, so 270
            // becomes 10.00 yd3. With any other unit, holder stays empty and an empty block is
            // written.
            if (GetDocument().Unit == "SI") {
                conVol = conc.ToString(".00");
                holder.Add(" " + conVol + " m3");
            }
            if (GetDocument().Unit == "MKS") {
                conVol = conc.ToString(".00");
                holder.Add(" " + conVol + " m3");
            }
            if (GetDocument().Unit == "US") {
                conc = conc / 27;
                conVol = conc.ToString(".00");
                holder.Add(" " + conVol + " yd3");
            }
            GeneralDataBlock.WriteTextBlock(holder);
            holder.Clear();
            return true;

        }
    }
}
