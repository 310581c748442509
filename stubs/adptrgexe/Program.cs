// Stand-in for the analysis program's RTF converter (Report\adptrg.exe). It is NOT the real one.
// PTReportGenerator writes a "report script" (GeneralDataBlock.cs and the Block classes) and runs
// "<program folder>/Report/adptrg.exe <script>". This program reads that script and replaces the
// file with a plain RTF document of the same name: text blocks in the font style set before them,
// page breaks, ~DATA_TAB tables, headers and footers (first-page ones too), and a one-line
// placeholder such as "[picture: PT - Fr.wmf]" for each picture. A script it cannot read is left
// alone: it prints a message on stderr and exits with code 1.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace adptrgexe
{
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: adptrgexe <report script>");
                return 1;
            }
            string myPath = args[0];
            try
            {
                if (!File.Exists(myPath))
                {
                    Console.Error.WriteLine("adptrgexe: " + myPath + ": no such file");
                    return 1;
                }
                string myRtf = new ScriptConverter().Convert(ReadLines(myPath));
                File.WriteAllText(myPath, myRtf, Encoding.ASCII);
                return 0;
            }
            catch (Exception e) when (e is FormatException || e is IOException || e is UnauthorizedAccessException)
            {
                Console.Error.WriteLine("adptrgexe: " + myPath + ": " + e.Message);
                return 1;
            }
        }

        // The generator's StreamWriter writes UTF-8; fall back to Latin-1 for a script that is not.
        static List<string> ReadLines(string path)
        {
            byte[] myBytes = File.ReadAllBytes(path);
            int myStart = myBytes.Length >= 3 && myBytes[0] == 0xEF && myBytes[1] == 0xBB && myBytes[2] == 0xBF ? 3 : 0;
            string myText;
            try { myText = new UTF8Encoding(false, true).GetString(myBytes, myStart, myBytes.Length - myStart); }
            catch (DecoderFallbackException) { myText = Encoding.GetEncoding(28591).GetString(myBytes, myStart, myBytes.Length - myStart); }
            List<string> myLines = new List<string>();
            foreach (string line in myText.Split('\n'))
            {
                myLines.Add(line.TrimEnd('\r'));
            }
            return myLines;
        }
    }

    class FontStyle
    {
        public string myName = "Times New Roman";
        public int mySize = 10;
        public bool myBold, myItalic, myUnderlined;
        public int myLocation;      // 0 left, 1 centre (2 taken as right)
    }

    class ScriptConverter
    {
        const int myTextWidth = 9360;   // twips between 1" margins on a Letter page

        List<string> myLines;
        int myPos;
        List<string> myFonts = new List<string>();
        FontStyle myStyle = new FontStyle();
        FontStyle mySavedStyle;
        bool myPageBreak;
        StringBuilder myBody = new StringBuilder();
        StringBuilder myTarget;
        Dictionary<string, StringBuilder> myParts = new Dictionary<string, StringBuilder>();

        static readonly Dictionary<string, string> myPartTags = new Dictionary<string, string>
        {
            { "~HEADERSCRIPT_BEGIN", "header" }, { "~FIRST_HEADERSCRIPT_BEGIN", "headerf" },
            { "~FOOTERSCRIPT_BEGIN", "footer" }, { "~FIRST_FOOTERSCRIPT_BEGIN", "footerf" },
        };

        public string Convert(List<string> lines)
        {
            myLines = lines;
            myTarget = myBody;
            FontIndex(myStyle.myName);
            while (myPos < myLines.Count && myLines[myPos].Trim() == "") myPos++;
            if (myPos >= myLines.Count || myLines[myPos].Trim() != "~SCRIPT_BEGIN")
                throw new FormatException("not a report script (it does not begin with ~SCRIPT_BEGIN)");
            myPos++;
            bool myEnded = false;
            while (myPos < myLines.Count && !myEnded)
            {
                string myTag = myLines[myPos++].Trim();
                if (myPartTags.ContainsKey(myTag))
                {
                    myTarget = myParts[myPartTags[myTag]] = new StringBuilder();
                    mySavedStyle = myStyle;
                    continue;
                }
                switch (myTag)
                {
                    case "@@@EOF@@@": myEnded = true; break;
                    case "~HEADERSCRIPT_END": case "~FIRST_HEADERSCRIPT_END":
                    case "~FOOTERSCRIPT_END": case "~FIRST_FOOTERSCRIPT_END":
                        myTarget = myBody;
                        myStyle = mySavedStyle ?? myStyle;
                        break;
                    case "~SCRIPT_BEGIN": case "~SCRIPT_END": break;    // also wrap each header/footer
                    case "~DATA_FONTSTYLE": ReadFontStyle(); break;
                    case "~DATA_TEXT":
                        foreach (string line in ReadBlock("~END_DATA_TEXT")) Paragraph(line);
                        break;
                    case "~PAGEBREAK": if (myTarget == myBody) myPageBreak = true; break;
                    case "~DATA_TAB": ReadTable(); break;
                    case "~DATA_BITMAP": ReadBitmap(); break;
                    case "": break;
                    default: Console.Error.WriteLine("adptrgexe: line " + myPos + " ignored: " + myTag); break;
                }
            }
            if (!myEnded) Console.Error.WriteLine("adptrgexe: no @@@EOF@@@ at the end of the script");
            return Document();
        }

        string Document()
        {
            StringBuilder myDoc = new StringBuilder(@"{\rtf1\ansi\ansicpg1252\deff0\uc1" + "\n{\\fonttbl");
            for (int i = 0; i < myFonts.Count; i++) myDoc.Append(@"{\f" + i + @"\fnil " + Escape(myFonts[i]) + ";}");
            myDoc.Append("}\n" + @"\paperw12240\paperh15840\margl1440\margr1440\margt1440\margb1440" + "\n\\sectd");
            bool myFirst = myParts.ContainsKey("headerf") || myParts.ContainsKey("footerf");
            if (myFirst)
            {
                myDoc.Append(@"\titlepg");
                // a first-page header without its first-page footer (or the reverse) keeps the other plain one
                if (!myParts.ContainsKey("headerf") && myParts.ContainsKey("header")) myParts["headerf"] = myParts["header"];
                if (!myParts.ContainsKey("footerf") && myParts.ContainsKey("footer")) myParts["footerf"] = myParts["footer"];
            }
            myDoc.Append('\n');
            foreach (string part in new[] { "header", "headerf", "footer", "footerf" })
            {
                if (myParts.ContainsKey(part)) myDoc.Append("{\\" + part + "\n" + myParts[part] + "}\n");
            }
            myDoc.Append(myBody).Append(@"\pard\plain\par" + "\n}\n");
            return myDoc.ToString();
        }

        // name / size / "bold italic underlined" / location
        void ReadFontStyle()
        {
            FontStyle myNew = new FontStyle();
            myNew.myName = Next().Trim();
            if (myNew.myName == "") myNew.myName = myStyle.myName;
            myNew.mySize = Number(Next());
            string[] myFlags = Words(Next());
            if (myFlags.Length != 3) throw Error("expected three font flags (bold italic underlined)");
            myNew.myBold = Number(myFlags[0]) != 0;
            myNew.myItalic = Number(myFlags[1]) != 0;
            myNew.myUnderlined = Number(myFlags[2]) != 0;
            myNew.myLocation = Number(Next());
            if (Next().Trim() != "~END_DATA_FONTSTYLE") throw Error("expected ~END_DATA_FONTSTYLE");
            FontIndex(myNew.myName);
            myStyle = myNew;
        }

        // title / flags / column count / widths (in characters) / rows, '^' a space inside a cell
        void ReadTable()
        {
            string myTitle = Next().Trim();
            Next();     // flags, "000" everywhere in the generator ("Row Span"): not used here
            int myColumns = Number(Next());
            if (myColumns < 1) throw Error("a table needs at least one column");
            string[] myWidths = Words(Next());
            List<string> myRows = ReadBlock("~END_DATA_TAB");

            if (myTitle != "") Paragraph(myTitle);
            if (myPageBreak && myTarget == myBody)
            {
                myTarget.Append(@"\pard\plain\pagebb\fs2\par" + "\n");
                myPageBreak = false;
            }
            int[] myTwips = new int[myColumns];
            int myTotal = 0;
            for (int i = 0; i < myColumns; i++)
            {
                int myChars = i < myWidths.Length ? Number(myWidths[i]) : 10;
                myTwips[i] = Math.Max(1, myChars) * myStyle.mySize * 10;
                myTotal += myTwips[i];
            }
            double myScale = Math.Min(1.0, (double)myTextWidth / myTotal);
            StringBuilder myRowDef = new StringBuilder(@"\trowd\trgaph60\trleft0");
            int myX = 0;
            for (int i = 0; i < myColumns; i++)
            {
                myX += (int)(myTwips[i] * myScale);
                myRowDef.Append(@"\clbrdrt\brdrs\brdrw10\clbrdrl\brdrs\brdrw10\clbrdrb\brdrs\brdrw10\clbrdrr\brdrs\brdrw10\cellx" + myX);
            }
            foreach (string row in myRows)
            {
                List<string> myCells = new List<string>(Words(row));
                while (myCells.Count > myColumns)
                {
                    myCells[myColumns - 1] += " " + myCells[myColumns];
                    myCells.RemoveAt(myColumns);
                }
                while (myCells.Count < myColumns) myCells.Add("");
                myTarget.Append(myRowDef).Append('\n');
                foreach (string cell in myCells)
                {
                    myTarget.Append(@"\pard\plain\intbl" + Format() + " " + Escape(cell.Replace('^', ' ').Trim()) + @"\cell" + "\n");
                }
                myTarget.Append(@"\row" + "\n");
            }
            myTarget.Append(@"\pard\plain\fs2\par" + "\n");     // a 1pt line, or Writer joins two tables in a row
        }

        // blank line, file name, then numbers (the second one is a position, not an alignment)
        void ReadBitmap()
        {
            string myName = "";
            foreach (string line in ReadBlock("~END_DATA_BITMAP"))
            {
                if (myName == "" && line.Trim() != "") myName = line.Trim();
            }
            Paragraph("[picture: " + myName + "]");
        }

        void Paragraph(string text)
        {
            myTarget.Append(@"\pard\plain" + (myPageBreak && myTarget == myBody ? @"\pagebb" : ""));
            myTarget.Append(Format() + " " + Escape(text) + @"\par" + "\n");
            if (myTarget == myBody) myPageBreak = false;
        }

        string Format()
        {
            string myAlign = myStyle.myLocation == 1 ? @"\qc" : myStyle.myLocation == 2 ? @"\qr" : @"\ql";
            return myAlign + @"\f" + FontIndex(myStyle.myName) + @"\fs" + (myStyle.mySize * 2)
                + (myStyle.myBold ? @"\b" : "") + (myStyle.myItalic ? @"\i" : "") + (myStyle.myUnderlined ? @"\ul" : "");
        }

        int FontIndex(string name)
        {
            int i = myFonts.IndexOf(name);
            if (i >= 0) return i;
            myFonts.Add(name);
            return myFonts.Count - 1;
        }

        static string Escape(string text)
        {
            StringBuilder myOut = new StringBuilder();
            foreach (char c in text)
            {
                if (c == '\\' || c == '{' || c == '}') myOut.Append('\\').Append(c);
                else if (c == '\t') myOut.Append(@"\tab ");
                else if (c < ' ') continue;
                else if (c > '~') myOut.Append(@"\u" + (short)c + "?");
                else myOut.Append(c);
            }
            return myOut.ToString();
        }

        // the lines up to the end tag, which is consumed
        List<string> ReadBlock(string endTag)
        {
            int myStart = myPos;
            List<string> myBlock = new List<string>();
            while (myPos < myLines.Count)
            {
                string line = myLines[myPos++];
                if (line.Trim() == endTag) return myBlock;
                myBlock.Add(line);
            }
            myPos = myStart;
            throw Error("no " + endTag + " after this line");
        }

        string Next()
        {
            if (myPos >= myLines.Count) throw Error("the script ends inside a block");
            return myLines[myPos++];
        }

        int Number(string text)
        {
            int myValue;
            if (!int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out myValue))
                throw Error("'" + text.Trim() + "' is not a number");
            return myValue;
        }

        static string[] Words(string line)
        {
            return line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        }

        FormatException Error(string message)
        {
            return new FormatException("line " + myPos + ": " + message);
        }
    }
}
