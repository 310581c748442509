/*
 * Tests that the report generator's script holds each checked section's heading with a known row
 * from the sample model's data after it. Everything builds the script of a fully checked model
 * once per model and caches it: Open copies the model into a fresh folder, CheckAll presses space
 * on each top node, and Script runs SetSectionValues and ProcessBlocks. Printed then checks
 * heading/value pairs by position in that text. The later tests build their own scripts instead,
 * from edited data files or a partly checked tree, and the last one drives GenerateReport_Click_1
 * itself with its Save As dialog answered.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static PTReportGenerator.Tests.Sample;

namespace PTReportGenerator.Tests
{
    /// <summary>
    /// Job 4: the report script of every checked section, from the sample models, as GenerateReport_Click_1 writes it
    /// behind the licence check. Each section's heading stands in the script, followed by a value from its data file.
    /// </summary>
    public class ReportTests
    {
        /// <summary>
        /// The only message Everything accepts. The dialog list must equal this one-element array,
        /// so any further or different dialog fails the first test to build that model.
        /// </summary>
        const string MissingPicture = " Some portion of your design strip could not be included as an image.\n Examine your design (atleast once) \n using the input design module.";
        /// <summary>
        /// Shared by every test in the class, keyed by model name, so each model's full script is
        /// generated once per test run. Tests run one at a time because of the assembly attribute
        /// in Sample.
        /// </summary>
        static readonly Dictionary<string, string> Scripts = new Dictionary<string, string>();

        /// <summary>The script of a sample model with every node checked; the only dialog is the one for its missing pictures.</summary>
        static string Everything(string model)
        {
            // Only the first request for a model opens the form and checks the dialogs; later
            // requests return the stored text.
            if (!Scripts.ContainsKey(model))
            {
                // Modal dialogs that open while the script is written are closed with OK and their
                // messages collected; Dispose stops the timer once the using block ends.
                using (DialogAnswerer dialogs = new DialogAnswerer())
                {
                    ReportGenerator form = Open(model);
                    CheckAll(form);
                    // Carriage returns are dropped so every expected string can use "\n" alone, as
                    // the cover title in CoverAndTableOfContents does.
                    Scripts[model] = Script(form).Replace("\r", "");
                    Assert.Equal(new[] { MissingPicture }, dialogs.Messages);
                }
            }
            return Scripts[model];
        }

        /// <summary>Each heading stands in the script, with its value after it.</summary>
        static void Printed(string script, params string[] headingsAndValues)
        {
            // Arguments come in pairs: even index is the heading, the following odd index is its
            // value. An odd count makes the last i + 1 run past the array.
            for (int i = 0; i < headingsAndValues.Length; i += 2)
            {
                // Ordinal search for the first occurrence only; a heading that appears twice is
                // judged by its earliest place.
                int heading = script.IndexOf(headingsAndValues[i], StringComparison.Ordinal);
                Assert.True(heading >= 0, "missing heading: " + headingsAndValues[i]);
                // The value is searched from the heading's own start and must be found past it,
                // not only somewhere in the script. A value equal to its heading is found at the
                // heading itself and fails the > test. The value may lie in any later section, not
                // necessarily the heading's own.
                Assert.True(script.IndexOf(headingsAndValues[i + 1], heading, StringComparison.Ordinal) > heading,
                    "missing after " + headingsAndValues[i] + ": " + headingsAndValues[i + 1]);
            }
        }

        [Fact]
        public void CoverAndTableOfContents()
        {
            Printed(Everything("Slab2Way"),
                "~SCRIPT_BEGIN", "Sample Office Building - Level 3 Floor Slab\nDesign Strip Along Gridline B\n",
                "TABLE OF CONTENT:", "       7 - Selected Post-Tensioning Forces and Tendon Profiles");
        }

        [Fact]
        public void ConciseDesignParametersAndLoadCombinations()
        {
            // "A.1 Project Design Parameters" is the value of the first pair and the heading of
            // the second, so the chain also checks that A comes before A.1.
            Printed(Everything("Slab2Way"),
                "A. Design Parameters and Load Combinations", "A.1 Project Design Parameters",
                "A.1 Project Design Parameters", "SYSTEM UNBONDED",
                "A.2 Load Combinations", "1.  1.2 SW + 1.6 LL + 1.2 SDL + 1.6 X + 1.0 HYP",
                "Lateral load combinations:", "  2. U = 0.9 SW + 0.0 LL + 0.9 SDL + 0.0 X + 1.0 Sec + 1.0 Lat ");
        }

        [Fact]
        public void ConciseDesignStrip()
        {
            // Pairs of two headings, such as B.1 and B.2, only check that the second follows the
            // first; the quantity pairs check units as printed.
            Printed(Everything("Slab2Way"),
                "B.1 Geometry", "B.2 Applied loads",
                "B.3 Design Moment", "Envelope_moment_Slab2Way.wmf",
                "B.4 Tendon Profile", "B.5 Stress check results / Code check",
                "B.6 Rebar Report", "3.00 BOT .00 2.00 4.00 1.00 24.00 .40",
                "B.7 Punching Shear", "4 1 2 58.70 42.30",
                "B.8 Deflection", "B.9 Quantities",
                "CONCRETE", " 44.25 yd3",
                "MILD STEEL", "451.94 lbs",
                "PRESTRESSING MATERIAL", "0.52#/ft");
        }

        [Fact]
        public void InputSectionPropertiesMomentsAndShears()
        {
            Printed(Everything("Slab2Way"),
                "1 - USER SPECIFIED GENERAL ANALYSIS AND DESIGN PARAMETERS", "SYSTEM UNBONDED",
                "2.1 Principal Span Data of Uniform Spans", "3 1 24.00 288.00 8.00",
                "2.2 Detailed Data for Nonuniform Spans", "2 3 1 18.00 288.00 8.00",
                "2.3 Effective Width Data of Uniform Spans", "3 288.00",
                "2.4 Effective Width Data for Non-Uniform Spans", "2 3 288.00",
                "2.5 Drop Cap and Drop Panel Data", "3 12.00 48.00 24.00 24.00",
                "2.6 Transverse Beam Data", "4 20.00 14.00 0.00",
                "2.7 Support Width and Column Data", "4 18.00 10.00 18.00 18.00 100 1",
                "3.1 Loading As Appears in User's Input Screen", "3 SDL P 0.030",
                "3.2 Compiled loads", "3 LL U 1.20",
                "4.1 Section Properties of Uniform Spans and Cantilevers", "3 2304.00 12288.00 4.00 4.00",
                "4.2 Section Properties for Non-Uniform Spans", "2 3 2304.00 12288.00",
                "5.1 Span Moments and Shears (Excluding Live Load)", "3 XL 0.00",
                "5.2 Reactions and Column Moments (Excluding Live Load)", "4 XL 0.00",
                "5.3 Span Moments and Shears (Live Load)", "3 -18.00 -88.00 52.00 8.00",
                "5.4 Reactions and Column Moments (Live Load)", "4 13.90 10.20 -8.20",
                "6.1 Reduced Moments at Face of Support (Excluding Live Load)", "3 XL 0.00",
                "6.2 Reduced Moments at Face of Support (Live Load)", "3 -15.00 -74.00 52.00");
        }

        [Fact]
        public void PostTensioningFactoredAndLateralMoments()
        {
            Printed(Everything("Slab2Way"),
                "7.1 Tendon Profile", "3 1 0.100 0.500 0.100 0.000",
                "7.2 Selected Post-Tensioning Forces and Tendon Drape", "3 294.00 7.00 1.75 1.75 4.00 127.60",
                "7.3 Tendon Extents and Stressing Conditions", "A 1 294.00 1 1 1 3 0.00",
                "7.4 Required Minimum Post-Tensioning Forces", "3 278.40 189.30 159.05",
                "7.5 Service Stresses", "3 587.24 -569.01",
                "7.6 Post-Tensioning Balance Moments, Shears and Reactions", "4 -5.40 12.50 -12.50",
                "8.1 Factored Design Moments (Not Redistributed)", "3 -205.70 -340.90 256.30",
                "8.2 Reactions and Column Moments", "4 58.70 52.80 -37.20",
                "8.3 Secondary Moments", "3 32.00 17.60 3.20",
                "8.4 Factored Design Moments (Redistributed)", "3 -195.40 -323.90 268.50",
                "9.1 Input Lateral Moments", "3 62.00 -85.00",
                "9.2 Factored Lateral Moments (Not Redistributed)", "3 -144.20 -402.60",
                "9.3 Factored Lateral Moments (Redistributed)", "3 -136.90 -382.50");
        }

        [Fact]
        public void MildSteel()
        {
            string script = Everything("Slab2Way");
            // Both mild steel sections are expected to hold identical rows for this model, so the
            // same pairs are checked with prefix "10" and then "11".
            foreach (string section in new[] { "10", "11" })
            {
                Printed(script,
                    section + ".1.1 Total Strip Required Rebar", "3 BOT 7.20 16.80 0.84 0.84 0.00",
                    section + ".1.2 Column Strip Required Rebar", "3 BOT 7.20 16.80 0.50 0.50 0.00",
                    section + ".1.3 Middle Strip Required Rebar", "3 BOT 7.20 16.80 0.34 0.34 0.00",
                    section + ".2.1 Total Strip Provided Rebar", "3  5 BOT 7.20 4 #5 9.60 1.24",
                    section + ".2.2 Total Strip Steel Disposition", "3 5  BOT 7.20 4 #5 9.60",
                    section + ".2.3 Column Strip Provided Rebar", "3  5 BOT 7.20 2 #5 9.60 0.62",
                    section + ".2.4 Column Strip Steel Disposition", "3 5  BOT 7.20 2 #5 9.60",
                    section + ".2.5 Middle Strip Provided Rebar", "3  5 BOT 7.20 2 #5 9.60 0.62",
                    section + ".2.6 Middle Strip Steel Disposition", "3 5  BOT 7.20 2 #5 9.60");
            }
            // The bar tables are checked under section 10 only.
            Printed(script,
                "10.3.1 Isolated bars", "3.00 BOT .00 2.00 4.00 1.00 24.00 .40",
                "10.3.2 Mesh Reinforcement", "2.00 TOP 10.00 18.00 3.00 1.00 8.00 1.76");
        }

        [Fact]
        public void ShearPunchingDeflectionFrictionAndUnbalancedMoment()
        {
            // 14.1 is checked for both models with different rows. Each Everything call may build
            // and cache another model's script.
            Printed(Everything("BeamRC"),
                "12.1 Shear Calculation Envelope", "1.00 7.50 540.00 149.36 -200.09 1.37",
                "14.1 Maximum Span Deflections", "2 -1.62 -0.73 -7.06(1132) -2.01(3972)");
            Printed(Everything("Slab2Way"),
                "13.1 Critical Section Geometry", "4 1 2 3.25 6.50 21.25 24.50",
                "13.2 Critical Section Stresses", "4 1 2 58.70 42.30 0.135",
                "13.3 Punching Shear Reinforcement", "3 4.00 9.00 14.00 19.00",
                "14.1 Maximum Span Deflections", "3 -0.21 -0.05 -0.07 -0.21(1371) -0.09(3200)",
                "15.1 Input Parameters", "Ratio^of^jacking^stress^to^strand^ultimate^strength 0.80",
                "15.2 Long-term Losses", "A 0.62 5.18 2.43 3.96 12.19",
                "15.3 Calculated Stresses After Friction and Long-term Losses", "A 3 205.97 205.55 200.53",
                "15.4 Summary", "A 204.29 12.19 192.10",
                "15.5 Critical Stress Ratios", "A 0.7714 0.7714 0.7427",
                "15.6 Summary", "A 29.40 0.00 1 3 0.00 3.33",
                "16.1 Unbalanced Moment Reinforcement - No Redistribution", "4 0.60 0.00 3.50 0.00 -42.30 18.40",
                "16.2 Unbalanced Moment Reinforcement - Redistributed", "4 0.60 0.00 3.50 0.00 -42.30 18.40");
        }

        [Fact]
        public void DetailedTables()
        {
            Printed(Everything("Slab2Way"),
                "21 - TENDON HEIGHTS", "1.00 24.00 7.00 0.00 0.00 28.00 7.00",
                "22 - POST-TENSIONING BALANCED LOADING", "3 4 ^ ^ 24.50 24.00 ^",
                "23 - DETAILED MOMENTS", "1.00 28.00 -170.00 -52.00 0.00 -90.00",
                "24 - DETAILED SHEARS", "1.00 28.00 -33.60 -8.47",
                "25 - FACTORED MOMENTS AND REACTIONS", "3 -250.60 -250.60 164.70",
                "26 - FACTORED LATERAL MOMENTS", "3 -96.80 -227.50 139.60",
                "27 - DETAILED STRESSES", "1.00 28.00 408 316 -571 -663",
                "28 - REQUIRED POST-TENSIONING", "1.00 24.00 277.30 28.00 288.00",
                "29 - DETAILED REBAR", "1.00 28.00 3.12 0.00 1.73 0.00 3.41",
                "30 - PUNCHING SHEAR REINFORCEMENT", "2 1 18.25 6.50 54.50 54.50 150.30",
                "31 - DETAILED FRICTION AND LONGTERM STRESS LOSSES", "1.00 24.00 205.97 12.19 193.78",
                "32.1 Unbalanced Moment Reinforcement - No Redistribution", "4 0.60 0.00 3.50 0.00 -33.90",
                "32.2 Unbalanced Moment Reinforcement - Redistributed", "4 0.60 0.00 3.50 0.00 -42.30");
            // The investigation mode tables of section 33 come from the BeamRC model, not from
            // Slab2Way.
            Printed(Everything("BeamRC"),
                "33.1 Moment Capacity and Demand Moment", "1.00 7.50 0.00 -200.09 127.49 -254.26",
                "33.2 Provided and Required Rebar", "1.00 7.50 1344.00 628.00 1089.19",
                "33.3 Deflection", "1.00 8.00 0.00 0.00 0.00 0.00 0.00");
        }

        [Fact]
        public void GraphicalReportsAndLegend()
        {
            // Picture names are combination, result kind and model name joined by underscores, for
            // example SERVICE_1 + stress_top + Slab2Way gives "SERVICE_1_stress_top_Slab2Way.wmf".
            Printed(Everything("Slab2Way"),
                "LOAD COMBINATION: SERVICE_1", "SERVICE_1_stress_top_Slab2Way.wmf",
                "LOAD COMBINATION: STRENGTH_1", "STRENGTH_1_rebar_Slab2Way.wmf",
                "Legend (2.2):", "Seg.\tSegment number",
                "Legend (13):", " Cond.               : 1 = interior, 2 = end, 3 = corner, 4 = edge",
                "Legend (15.3):", "LTL: Long term loss",
                "Legend (30):", " Stress                                  : Maximum stress");
        }

        /// <summary>
        /// Replaces every occurrence and writes the whole file back. If oldText is absent, the file
        /// is rewritten unchanged and no error is raised.
        /// </summary>
        static void Replace(string file, string oldText, string newText)
        {
            File.WriteAllText(file, File.ReadAllText(file).Replace(oldText, newText));
        }

        [Fact]
        public void UnusualRowsKeepTheirTables()
        {
            string script;
            // Dialogs are answered but not checked here, since the edited files may raise other
            // messages than MissingPicture.
            using (new DialogAnswerer())
            {
                // The edits run on the fresh copy before CDoc reads it, so the files under
                // stubs/models stay untouched for other tests.
                ReportGenerator form = Open("Slab2Way", folder =>
                {
                    // Relabels a block in stress.dat from 3 to 2, so two blocks in that file carry
                    // the same number.
                    Replace(Path.Combine(folder, "stress.dat"), "3 - SPAN = 2", "2 - SPAN = 2");
                    // Replaces a full punching row with a row holding only a label and text,
                    // followed by a row holding only a label.
                    Replace(Path.Combine(folder, "punout_compact.dat"), " 3 4.00 9.00 14.00 19.00", " 1 Not checked\n 4");
                    // Gives an unbalanced moment row the label 32, which matches the number of the
                    // table section it is printed in.
                    Replace(Path.Combine(folder, "Slab2Way_unb.und"), " 3 0.60 0.60 3.50 3.50 -18.60", " 32 0.60 0.60 3.50 3.50 -18.60");
                    // Renames every RSPAN_ key in the model's database file.
                    Replace(Path.Combine(folder, "Slab2Way.ADB"), "RSPAN_", "OTHER_");
                });
                CheckAll(form);
                script = Script(form).Replace("\r", "");
            }
            // The last pair uses a row as its heading, so row 32 must precede row 4 inside table
            // 32.1. The punching rows must appear filled with "---" and "^" placeholders.
            Printed(script,
                "27 - DETAILED STRESSES", "1.00 28.00 408 316 -571 -663\n",
                "13.3 Punching Shear Reinforcement", "\n1 --- --- ^ ^ ^ ^ ^ ^ ^ ^\n4 ^ ^ ^ ^ ^ ^ ^ ^ ^ ^\n",
                "32.1 Unbalanced Moment Reinforcement - No Redistribution", "32 0.60 0.60 3.50 3.50 -18.60",
                "32 0.60 0.60 3.50 3.50 -18.60", "4 0.60 0.00 3.50 0.00 -42.30");
            // Equal piece counts mean as many ~DATA_TAB markers as ~END_DATA_TAB markers. This
            // compares counts only, not how the markers nest.
            Assert.Equal(script.Split(new[] { "~DATA_TAB" }, StringSplitOptions.None).Length,
                script.Split(new[] { "~END_DATA_TAB" }, StringSplitOptions.None).Length);
        }

        [Fact]
        public void UncheckedSectionsAreLeftOut()
        {
            // Built without Everything and without a DialogAnswerer, from the tree state Open
            // leaves; only the two presses below change it.
            ReportGenerator form = Open("Slab2Way");
            // Press toggles the box; the assertions below expect these two sections to end up
            // printed.
            Press(Source(form), Node(Source(form), "14 - Deflections"));
            Press(Source(form), Node(Source(form), "11 - Mild Steel (Redistributed)"));
            string script = Script(form);
            Printed(script, "14.1 Maximum Span Deflections", "-0.21(1371)",
                "11.2.2 Total Strip Steel Disposition", "3 5  BOT 7.20 4 #5 9.60");
            Assert.DoesNotContain("10.2.2 Total Strip Steel Disposition", script);
            Assert.DoesNotContain("7.1 Tendon Profile", script);
            Assert.DoesNotContain("TABLE OF CONTENT:", script);
            // The header marker is written even though the cover and table of contents are not
            // part of this script.
            Assert.Contains("~FIRST_HEADERSCRIPT_BEGIN", script);
            // A fresh BeamRC form with nothing pressed leaves section 33 out.
            Assert.DoesNotContain("33 - Investigation Mode", Script(Open("BeamRC")));
        }

        [Fact]
        public void GenerateReportWritesTheConvertedRtf()
        {
            ReportGenerator form = Open("BeamRC");
            // Open passes the model folder as the first argument, so the report is written next to
            // the model files.
            string folder = Doc(form).ArgumentList[0];
            Press(Source(form), Node(Source(form), "Tabular Reports - Detailed"));
            Press(Source(form), Node(Source(form), "Graphical Reports"));
            // The name holds a space and no extension; the expected output is this path plus
            // ".rtf".
            string report = Path.Combine(folder, "beam report");
            // The file dialog gets the path typed and its Open or Save button pressed; any dialog
            // without such a button is closed with OK. Returning true records every dialog's
            // message.
            using (DialogAnswerer dialogs = new DialogAnswerer(dialog =>
            {
                if (!ChooseFile(dialog, report)) dialog.DialogResult = DialogResult.OK;
                return true;
            }))
            {
                // Calls the click handler directly with null sender and event arguments, so the
                // whole GenerateReport_Click_1 path runs.
                Call(form, "GenerateReport_Click_1", null, null);
                // Message boxes are recorded by their text and the file dialog by its title, so an
                // empty remainder means no message box opened.
                Assert.Empty(dialogs.Messages.FindAll(message => message != "Save As"));
            }
            string rtf = File.ReadAllText(report + ".rtf");
            Assert.StartsWith("{\\rtf", rtf);
            Assert.Contains("33.1 Moment Capacity and Demand Moment", rtf);
            Assert.Contains("BeamRC.grf: SERVICE_1", File.ReadAllText(Path.Combine(folder, "buildsum.log")));
            Assert.Contains("asked to open " + report + ".rtf (an RTF document)", Opened(report + ".rtf"));
        }
    }
}
