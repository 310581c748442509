/*
 * Builds report section 30, punching shear reinforcement, from punout.dat in the folder given by
 * the first program argument, with one table per column for columns 1 to nSpan + 1. A call with
 * the document's PrintStatus off only sets Sec_30 when the file exists. A call with it on writes
 * the heading, the reinforcement settings, the tables and the closing notes. For each column,
 * ProcessBlock reads the geometry, stress and reinforcement sections (13.1, 13.2, 13.3) with
 * ReadBlockData, which also stores the shear options it finds in the file on the document.
 * WriteBlockColumn then merges the three lists row by row into one 14-column ~DATA_TAB table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PTReportGenerator;
using System.IO;
using System.Windows.Forms;

namespace PTReportGenerator
{
    class BlockDetailedPunchingShear
    {
        #region Fields

        public CDoc myDoc;
        private StreamReader myReader;
        private List<string> DataLines = new List<string>();

        /// <summary>
        /// Rows of the 13.1, 13.2 and 13.3 sections for the column being processed; rows at the
        /// same index are written together as one table row.
        /// </summary>
        private List<string> DataGeometry = new List<string>();
        private List<string> DataStress= new List<string>();
        private List<string> DataReinforcement = new List<string>();
        public int nColumns;

        private List<string> TextLines = new List<string>();

        #endregion

        #region Constructor
        public BlockDetailedPunchingShear(CDoc doc)
        {
            myDoc = doc;
        }
        #endregion

        private CDoc GetDocument()
        {
            return myDoc;
        }

        public void ProcessBlock()
        {
            // One column per joint, for example 3 spans give columns 1 to 4.
            nColumns = myDoc.nSpan + 1;
            string FileName = "";
            FileName = GetDocument().ArgumentList[0].Trim() + "\\punout.dat";
            if (File.Exists(FileName) == false)
            {
                // Without punout.dat the section is left out: Sec_30 is not set and nothing is
                // written.
                return;
            }

            // The non-print pass marks the section present and still reads every column below,
            // which stores the shear options on the document even though nothing is printed.
            if (GetDocument().PrintStatus == false)
            {
                GetDocument().Sec_30 = true;
            }

            if (GetDocument().PrintStatus)
            {
                if (!GetDocument().Sec_30)
                {
                    return;
                }
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 1, 0, 1, 0);
                GeneralDataBlock.WriteBlankLine(1);
                TextLines.Clear();
                TextLines.Add(" 30 - PUNCHING SHEAR REINFORCEMENT");
                GeneralDataBlock.WriteTextBlock(TextLines);
                GeneralDataBlock.WriteBlankLine(1);
                GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
                TextLines.Clear();
                // In this pass the file is read only after the heading is written, so these values
                // come from earlier ReadBlockData calls. ShearPlacementMethod 1 means studs; any
                // other value means stirrups.
                if (GetDocument().ShearPlacementMethod == 1)
                {
                    TextLines.Add("Reinforcement option: Stud");
                }
                else
                {
                    TextLines.Add("Reinforcement option: Stirrup");
                }
                // Each of these lines is printed only when its value is nonzero.
                if (GetDocument().RebarSize_shear != 0)
                {
                    TextLines.Add("Bar Size: " + GetDocument().RebarSize_shear.ToString());
                }
                if (GetDocument().Stud_Diameter != 0)
                {
                    TextLines.Add("Stud diameter: " + GetDocument().Stud_Diameter.ToString());
                }
                if (GetDocument().Rails_Per_Side != 0)
                {
                    TextLines.Add("Number of rails per side: " + GetDocument().Rails_Per_Side.ToString());
                }
                GeneralDataBlock.WriteTextBlock(TextLines);
            }

            // punout.dat is read three times per column, once per section. Four header lines are
            // skipped each time, and rows stop at the first line containing 'NOTE'.
            for (int i = 1; i <= nColumns; i++)
            {
                DataGeometry = this.ReadBlockData("13.1 - Column " + i.ToString().Trim(), 4, "NOTE", FileName);
                DataStress = this.ReadBlockData("13.2 - Column " + i.ToString().Trim(), 4, "NOTE", FileName);
                DataReinforcement = this.ReadBlockData("13.3 - Column " + i.ToString().Trim(), 4, "NOTE", FileName);

                if (GetDocument().PrintStatus)
                {

                    // WriteBlockColumn writes nothing for a column with no geometry rows, but the
                    // Dist. note below is still printed for that column.
                    this.WriteBlockColumn(DataGeometry, DataStress, DataReinforcement, i);
                    TextLines.Clear();
                    // The legs wording is used for every value except 1, matching the header
                    // choice in WriteBlockColumn.
                    if (GetDocument().ShearPlacementMethod != 1)
                    {
                        TextLines.Add("Dist. = Distance between the legs");
                    }
                    else
                    {
                        TextLines.Add("Dist. = Distance between shear studs between layers");
                    }
                    GeneralDataBlock.WriteTextBlock(TextLines);
                    GeneralDataBlock.WriteBlankLine(1);
                }
            }
            // The closing notes are written once, after all column tables.
            if (GetDocument().PrintStatus)
            {
                TextLines.Clear();
                TextLines.Add("Note: Columns with --- have not been checked for punching shear.");
                TextLines.Add("Note: Columns with *** have exceeded the maximum allowable shear stress.");
                TextLines.Add("Note: For the layers with As = 0.00, more reinforcement is provided to satisfy provision 13.3.7.4 of canadian-04 design code.");
                GeneralDataBlock.WriteTextBlock(TextLines);

            }
        }

        /// <summary>
        /// Reads FileName from the start, skips blank lines, and collects the lines after the first
        /// one containing name. The match is a case-sensitive substring, so 'Column 1' also matches
        /// a 'Column 12' heading. Collection stops at the next line containing a 13.1, 13.2 or 13.3
        /// heading. It then removes the first nCommentLines lines, or clears the list if there are
        /// fewer, and cuts the list at the first line containing EndOfBlockString. Along the way,
        /// every line read before the stop is checked for the bar size, stud diameter, rails and
        /// reinforcement option settings, which are stored on the document.
        /// </summary>
        public List<string> ReadBlockData(string name, int nCommentLines, string EndOfBlockString,string FileName)
        {
            List<string> list = new List<string>();
            string text = "";
            Boolean SearchIsOn = false;

            myReader = new StreamReader(FileName);
            while (!myReader.EndOfStream)
            {
                text = myReader.ReadLine();

                if (text.Trim() == "")
                {
                    continue;
                }

                // Split() with no arguments splits on whitespace and keeps the empty strings
                // between repeated spaces, so the fixed index depends on the exact spacing of the
                // line. Convert.ToUInt32 throws if the token is not an unsigned number.
                if (text.Trim().Contains("Bar size"))
                {
                    string[] array = text.Split();
                    if (array.Length-1 >= 4)
                    {
                        GetDocument().RebarSize_shear = System.Convert.ToUInt32(array[4]);
                    }
                }

                if (text.Trim().Contains("Stud Diameter"))
                {
                    string[] array = text.Split();
                    if (array.Length-1 >= 6)
                    {
                        // If index 6 is an empty token left by an extra space, the value is taken
                        // from index 7; if both are empty, the stored diameter is left unchanged.
                        if (array[6] != "")
                        {
                            GetDocument().Stud_Diameter = System.Convert.ToDouble(array[6]);
                        }
                        else if (array.Length-1 >= 7 && array[7]!="")
                        {
                            GetDocument().Stud_Diameter = System.Convert.ToDouble(array[7]);
                        }
                    }
                }

                if (text.Trim().Contains("Number of Rails"))
                {
                    string[] array = text.Split();
                    if (array.Length-1 >= 5)
                    {
                        GetDocument().Rails_Per_Side = System.Convert.ToDouble(array[5]);
                    }
                }


                if (text.Trim().Contains("Reinf option"))
                {
                    string[] array = text.Split();
                    if (array.Length-1 >= 4)
                    {
                        GetDocument().ShearPlacementMethod = System.Convert.ToUInt32(array[4]);
                    }
                }

                // Any 13.1–13.3 heading ends collection once it has started; the requested heading
                // itself passes because the search is still off.
                if (text.Trim().Contains("13.1 -") || text.Trim().Contains("13.2 -") || text.Trim().Contains("13.3 -"))
                {
                    if (SearchIsOn == true)
                    {
                        break;
                    }
                }

                // The matching heading switches the search on but is not itself collected.
                if (text.Contains(name) && SearchIsOn == false)
                {
                    SearchIsOn = true;
                }
                else if (SearchIsOn)
                {
                    list.Add(text);
                }
             }
            myReader.Close();

            // A section shorter than its header lines yields an empty list rather than its raw
            // lines.
            if (list.Count >= nCommentLines)
            {
                list.RemoveRange(0, nCommentLines);
            }
            else
            {
                list.Clear();
            }

            string str = "";
            for (int i = 0; i < list.Count; i++)
            {
                str = list[i];
                // The check is Contains, not StartsWith, so 'NOTE' anywhere in a line ends the
                // rows; the match is case-sensitive.
                if (str.Trim().Contains(EndOfBlockString))
                {
                    list.RemoveRange(i, list.Count - i);
                    break;
                }
            }

            return list;
        }

        /// <summary>
        /// Writes one 14-column table for a column, pairing line i of the three lists as one layer
        /// row. DataStress and DataReinforcement need at least as many lines as DataGeometry, or
        /// indexing them throws ArgumentOutOfRangeException. Nothing is written when DataGeometry
        /// is empty.
        /// </summary>
        public void WriteBlockColumn(List<string> DataGeometry, List<string> DataStress, List<string> DataReinforcement,int ColumnNumber)
        {
            string[] strArray = new string[]{" "};

            if (DataGeometry.Count == 0)
            {
                return;
            }

            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 1, 0, 0, 0);
            TextLines.Clear();
            TextLines.Add("Column - " + ColumnNumber);
            GeneralDataBlock.WriteTextBlock(TextLines);
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 0);
            GetDocument().myWriter.WriteLine("~DATA_TAB");
            GetDocument().myWriter.WriteLine(" ");
            GetDocument().myWriter.WriteLine("000");
            GetDocument().myWriter.WriteLine("14");
            // Fourteen widths: layer, condition, four geometry values, Vu, Mu, stress, allowable
            // stress, ratio, As, bar or stud count, and spacing.
            GetDocument().myWriter.WriteLine("6 6 7 7 7 7 10 10 7 7 7 7 7 7");
            // ShearPlacementMethod 1 heads the count column NStuds; any other value heads it
            // NLegs.
            if (GetDocument().ShearPlacementMethod == 1)
            {
                GetDocument().myWriter.WriteLine("Layer Cond. a d b1 b2 Vu Mu Stress Allow. Ratio As NStuds Dist.");
            }
            else
            {
                GetDocument().myWriter.WriteLine("Layer Cond. a d b1 b2 Vu Mu Stress Allow. Ratio As NLegs Dist.");
            }


            if (GetDocument().Unit == "US")
            {
                GetDocument().myWriter.WriteLine("^ ^ in in in in k k-ft ksi ksi ^ in2 ^ in");
            }
            else if (GetDocument().Unit == "SI")
            {
                GetDocument().myWriter.WriteLine("^ ^ mm mm mm mm kN kN-m MPa MPa ^ mm2 ^ mm");
            }
            else
            {
                GetDocument().myWriter.WriteLine("^ ^ cm cm cm cm T T-m T/cm2 T/cm2 ^ cm2 ^ cm");
            }

            for (int i = 0; i < DataGeometry.Count; i++)
            {
                // Geometry rows supply tokens 0–5 and stress rows tokens 2–6; the first two tokens
                // of each stress row are not written.
                string[] Geometry = DataGeometry[i].Split(strArray, StringSplitOptions.RemoveEmptyEntries);
                string[] Stress = DataStress[i].Split(strArray, StringSplitOptions.RemoveEmptyEntries);
                string[] Reinforcement = DataReinforcement[i].Split(strArray, StringSplitOptions.RemoveEmptyEntries);

                // A reinforcement row whose first token is 'Punching' replaces the whole layer
                // with 14 '---' cells, the marker the closing note explains.
                if (Reinforcement[0] == "Punching")
                {
                    GetDocument().myWriter.WriteLine("--- --- --- --- --- --- --- --- --- --- --- --- --- ---");
                    continue;
                }
                else if (GetDocument().ShearPlacementMethod == 0)
                {
                    double NLegs = System.Convert.ToDouble(Reinforcement[4]);
                    
                    GetDocument().myWriter.WriteLine(Geometry[0].Trim() + " " +                               //Layer'
                        Geometry[1].Trim().Replace(" ", "^") + " " +                      //Condition
                        Geometry[2].Trim().Replace(" ", "^") + " " +                      //a
                        Geometry[3].Trim().Replace(" ", "^") + " " +                            //d
                        Geometry[4].Trim().Replace(" ", "^") + " " +                    //b1
                        Geometry[5].Trim().Replace(" ", "^") + " " +                     //b2
                        Stress[2].Trim().Replace(" ", "^") + " " +                      //Vu
                        Stress[3].Trim().Replace(" ", "^") + " " +                      //Mu
                        Stress[4].Trim().Replace(" ", "^") + " " +                      //Stress
                        Stress[5].Trim().Replace(" ", "^") + " " +                      //Allow. Stress
                        Stress[6].Trim().Replace(" ", "^") + " " +                      //Ratio
                        Reinforcement[3].Trim().Replace(" ", "^") + " " +               //As
                        Reinforcement[4].Trim().Replace(" ", "^") + " " +               //NLegs
                        Reinforcement[5].Trim().Replace(" ", "^") + " ");               //Dist
                        
                }
                else
                {
                    // Any other method tries tokens 3–5 first. The string is built before
                    // WriteLine is called, so a failed attempt writes nothing, and the catch
                    // retries with tokens 2–4, one position earlier. An exception raised in the
                    // retry propagates to the caller.
                    try
                    {
                        GetDocument().myWriter.WriteLine(Geometry[0].Trim() + " " +                           //Layer'
                            Geometry[1].Trim().Replace(" ", "^") + " " +                      //Condition
                            Geometry[2].Trim().Replace(" ", "^") + " " +                      //a
                            Geometry[3].Trim().Replace(" ", "^") + " " +                            //d
                            Geometry[4].Trim().Replace(" ", "^") + " " +                    //b1
                            Geometry[5].Trim().Replace(" ", "^") + " " +                     //b2
                            Stress[2].Trim().Replace(" ", "^") + " " +                      //Vu
                            Stress[3].Trim().Replace(" ", "^") + " " +                      //Mu
                            Stress[4].Trim().Replace(" ", "^") + " " +                      //Stress
                            Stress[5].Trim().Replace(" ", "^") + " " +                      //Allow. Stress
                            Stress[6].Trim().Replace(" ", "^") + " " +                      //Ratio
                            Reinforcement[3].Trim().Replace(" ", "^") + " " +               //"As"
                            Reinforcement[4].Trim().Replace(" ", "^") + " " +               //NStuds
                            Reinforcement[5].Trim().Replace(" ", "^") + " ");               //Dist


                    }
                    catch
                    {
                        GetDocument().myWriter.WriteLine(Geometry[0].Trim() + " " +                           //Layer'
                            Geometry[1].Trim().Replace(" ", "^") + " " +                      //Condition
                            Geometry[2].Trim().Replace(" ", "^") + " " +                      //a
                            Geometry[3].Trim().Replace(" ", "^") + " " +                            //d
                            Geometry[4].Trim().Replace(" ", "^") + " " +                    //b1
                            Geometry[5].Trim().Replace(" ", "^") + " " +                     //b2
                            Stress[2].Trim().Replace(" ", "^") + " " +                      //Vu
                            Stress[3].Trim().Replace(" ", "^") + " " +                      //Mu
                            Stress[4].Trim().Replace(" ", "^") + " " +                      //Stress
                            Stress[5].Trim().Replace(" ", "^") + " " +                      //Allow. Stress
                            Stress[6].Trim().Replace(" ", "^") + " " +                      //Ratio
                            Reinforcement[2].Trim().Replace(" ", "^") + " " +               //"As"
                            Reinforcement[3].Trim().Replace(" ", "^") + " " +               //NStuds
                            Reinforcement[4].Trim().Replace(" ", "^") + " ");               //Dist


                    }
                }
            }
            GetDocument().myWriter.WriteLine("~END_DATA_TAB");
        }

    }
}
