/*
 * Static writers that emit "~"-tagged blocks (font style, text, blank lines, page breaks, bitmaps,
 * and header and footer scripts) to the writer of the CDoc held in the static myDoc. Every method
 * reads myDoc, so it must be assigned before any of them is called. Section writers such as the
 * balanced-loading block call these helpers, usually writing a font-style block right before a
 * text block. WriteHeader and WriteFooter each write a first-page script only when Sec_Report is
 * false, then always write the general script.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace PTReportGenerator
{
    class GeneralDataBlock
    {
        /// <summary>
        /// Shared by all callers; whichever CDoc is assigned last receives all output.
        /// </summary>
        public static CDoc myDoc;
       

        private static CDoc GetDocument()
        {
            return myDoc;
        }

       /// <summary>
       /// Writes six lines: the opening tag, the trimmed font name, the size, "bold italic
       /// underlined" on one line, the location, and the closing tag. For example, (font, 10, 1, 0,
       /// 1, 0) writes "10", "1 0 1", "0".
       /// </summary>
       public  static void WriteFontStyleBlock(string name, int  size, int bold, int italic, int underlined, int location)
       {
               GetDocument().myWriter.WriteLine("~DATA_FONTSTYLE");
               GetDocument().myWriter.WriteLine(name.Trim());
               GetDocument().myWriter.WriteLine(size);
               GetDocument().myWriter.WriteLine(bold.ToString().Trim() + " " + italic.ToString().Trim() + " " + underlined.ToString().Trim());
               GetDocument().myWriter.WriteLine(location);
               GetDocument().myWriter.WriteLine("~END_DATA_FONTSTYLE");
       }

       /// <summary>
       /// Each string goes on its own line without changes; an empty list writes only the two tags.
       /// </summary>
       public static void WriteTextBlock(List<string> TextLines)
       {
           GetDocument().myWriter.WriteLine("~DATA_TEXT");
           foreach (string line in TextLines)
           {
               GetDocument().myWriter.WriteLine(line);
           }

           GetDocument().myWriter.WriteLine("~END_DATA_TEXT");
       }

       public static void AddPageBreak()
       {
           GetDocument().myWriter.WriteLine("~PAGEBREAK");
           
       }

       /// <summary>
       /// A number of zero or less writes an empty text block.
       /// </summary>
       public static void WriteBlankLine(int number)
       {
            GetDocument().myWriter.WriteLine("~DATA_TEXT");
            for (int i = 0; i < number; i++)
            {
                GetDocument().myWriter.WriteLine("");

            }
            GetDocument().myWriter.WriteLine("~END_DATA_TEXT");
        }

       public static void WriteHeader()
       {
           List<string> TextLines = new List<string>();

           // Both branches build the same two lines; this one is wrapped in first-page tags.
           if (!GetDocument().Sec_Report)
           {
               GetDocument().myWriter.WriteLine("~FIRST_HEADERSCRIPT_BEGIN");
               GetDocument().myWriter.WriteLine("~SCRIPT_BEGIN");
               GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 8, 0, 0, 0, 0);

                TextLines.Add("Project Name: " + GetDocument().GeneralTitle.Trim() + "   Specific Title: " + GetDocument().SpecificTitle.Trim());
                // The date uses the current culture's long date format and is taken again for each
                // block written.
                TextLines.Add("File Name: " + GetDocument().FileName.Trim()  + "   Date of Generation: " + DateTime.Now.Date.ToLongDateString().ToString());
               GeneralDataBlock.WriteTextBlock(TextLines);
               GetDocument().myWriter.WriteLine("~SCRIPT_END");
               GetDocument().myWriter.WriteLine("~FIRST_HEADERSCRIPT_END");
           }

           GetDocument().myWriter.WriteLine("~HEADERSCRIPT_BEGIN");
            GetDocument().myWriter.WriteLine("~SCRIPT_BEGIN");
            GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 8, 0, 0, 0, 0);

            // The list is reused, so clearing it keeps the first-page lines out of the general
            // header.
            TextLines.Clear(); 
            TextLines.Add("Project Name: " + GetDocument().GeneralTitle.Trim() + "   Specific Title: " + GetDocument().SpecificTitle.Trim());
            TextLines.Add("File Name: " + GetDocument().FileName.Trim() + "   Date of Generation: " + DateTime.Now.Date.ToLongDateString().ToString());
            GeneralDataBlock.WriteTextBlock(TextLines);
            GetDocument().myWriter.WriteLine("~SCRIPT_END");
            GetDocument().myWriter.WriteLine("~HEADERSCRIPT_END");

       }

       public static void WriteFooter()
       {
           List<string> TextLines = new List<string>();
           if (!GetDocument().Sec_Report)
           {
               GetDocument().myWriter.WriteLine("~FIRST_FOOTERSCRIPT_BEGIN");
               GetDocument().myWriter.WriteLine("~SCRIPT_BEGIN");
               GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 1);
              
               TextLines.Add(" ");

               // The built-in contact lines are used only when both company strings are blank
               // after trimming; otherwise both are written untrimmed, even if one is blank.
               if ((GetDocument().CompanyInfo1.Trim() == "") && (GetDocument().CompanyInfo2.Trim() == ""))
               {
                   TextLines.Add("email: support@vendor.example  website: http://www.vendor.example");
                   TextLines.Add("100 Main Street, Suite 1, Springfield, State, 00000, USA,  Tel: (555) 010-0100  Fax (555) 010-0101");
               }
               else
               {
                   TextLines.Add(GetDocument().CompanyInfo1);
                   TextLines.Add(GetDocument().CompanyInfo2);
               }
               GeneralDataBlock.WriteTextBlock(TextLines);

               GetDocument().myWriter.WriteLine("~SCRIPT_END");
               GetDocument().myWriter.WriteLine("~FIRST_FOOTERSCRIPT_END");
           }

           GetDocument().myWriter.WriteLine("~FOOTERSCRIPT_BEGIN");
           GetDocument().myWriter.WriteLine("~SCRIPT_BEGIN");
           // Location 1 here, while the header uses 0.
           GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 9, 0, 0, 0, 1);

           TextLines.Clear();
           TextLines.Add(" ");
           if ((GetDocument().CompanyInfo1.Trim() == "") && (GetDocument().CompanyInfo2.Trim() == ""))
           {
               TextLines.Add("email: support@vendor.example  website: http://www.vendor.example");
               TextLines.Add("100 Main Street, Suite 1, Springfield, State, 00000, USA,  Tel: (555) 010-0100  Fax (555) 010-0101");
           }
           else
           {
               TextLines.Add(GetDocument().CompanyInfo1);
               TextLines.Add(GetDocument().CompanyInfo2);
           }
           GeneralDataBlock.WriteTextBlock(TextLines);
          
           GetDocument().myWriter.WriteLine("~SCRIPT_END");
           GetDocument().myWriter.WriteLine("~FOOTERSCRIPT_END");
       }

       /// <summary>
       /// Embedded "\n" makes each WriteLine call produce several lines. After the file name, this
       /// writes " ", "1", "0", "0".
       /// </summary>
       public static void AddBitmap(string FileName)
       {
           GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 1, 0, 0, 0);
           GetDocument().myWriter.WriteLine("~DATA_BITMAP\n ");
           GetDocument().myWriter.WriteLine(FileName.Trim());
           GetDocument().myWriter.WriteLine(" \n1\n0\n0");
           GetDocument().myWriter.WriteLine("~END_DATA_BITMAP");
        }

       /// <summary>
       /// Same layout as the other overload, but location takes the place of the first "0" and the
       /// padding lines are empty instead of a single space.
       /// </summary>
       public static void AddBitmap(string FileName, int location)
       {
           GeneralDataBlock.WriteFontStyleBlock(GetDocument().FontName, 10, 1, 0, 0, 0);
           GetDocument().myWriter.WriteLine("~DATA_BITMAP\n");
           GetDocument().myWriter.WriteLine(FileName.Trim());
           GetDocument().myWriter.WriteLine("\n1\n" + location.ToString() + "\n0");
           GetDocument().myWriter.WriteLine("~END_DATA_BITMAP");
        }
        

    }
}
