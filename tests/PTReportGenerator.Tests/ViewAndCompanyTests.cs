/*
 * Covers viewing reports and company information. ReportView and the open-existing-report menu
 * handler must each ask the word processor to open the RTF file, and a blank name must be refused
 * with a message. EditCompany fills and confirms the company dialog, and the values are checked in
 * the registry. A later form must then print them in the footer and bitmap blocks of the cover
 * script.
 */
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using static PTReportGenerator.Tests.Sample;

namespace PTReportGenerator.Tests
{
    /// <summary>Jobs 5 and 6: viewing a report in the word processor; company information.</summary>
    public class ViewAndCompanyTests
    {
        [Fact]
        public void ReportOpensInTheWordProcessor()
        {
            ReportGenerator form = Open("Slab2Way");
            // The report is written into the model folder, the first entry of the document's
            // argument list.
            string report = Path.Combine(Doc(form).ArgumentList[0], "viewed report.rtf");
            File.WriteAllText(report, "{\\rtf1 viewed}");
            Call(form, "ReportView", report);
            Assert.Contains("asked to open " + report + " (an RTF document)", Opened(report));

            string existing = Path.Combine(Doc(form).ArgumentList[0], "existing.rtf");
            File.WriteAllText(existing, "{\\rtf1 existing}");
            // ChooseFile answers the file dialog with the existing report, so the menu handler
            // receives that path.
            using (new DialogAnswerer(dialog => ChooseFile(dialog, existing)))
            {
                Call(form, "openExistingReportToolStripMenuItem_Click", null, null);
            }
            Assert.Contains("asked to open " + existing + " (an RTF document)", Opened(existing));
        }

        [Fact]
        public void EmptyReportNameIsRefused()
        {
            ReportGenerator form = Open("Slab2Way");
            using (DialogAnswerer dialogs = new DialogAnswerer())
            {
                // A name of a single space counts as no report.
                Call(form, "ReportView", " ");
                Assert.Equal(new[] { "No report has been generated" }, dialogs.Messages);
            }
        }

        /// <summary>
        /// Fills the three fields and presses the named button, so the same helper covers both OK
        /// and Cancel.
        /// </summary>
        static void EditCompany(ReportGenerator form, string line1, string line2, string logo, string button)
        {
            using (new DialogAnswerer(dialog =>
            {
                if (!(dialog is CompanyInformation)) return false;
                Field<TextBox>(dialog, "textBoxCompanyInfo1").Text = line1;
                Field<TextBox>(dialog, "textBoxCompanyInfo2").Text = line2;
                Field<TextBox>(dialog, "textBoxCompanyLogo").Text = logo;
                Field<Button>(dialog, button).PerformClick();
                return true;
            }))
            {
                Call(form, "CompanyInfo_Click", null, null);
            }
        }

        [Fact]
        public void CompanyInformationIsSavedAndPrinted()
        {
            string logo = Path.Combine(Scratch, "logo.bmp");
            File.WriteAllText(logo, "BM");
            EditCompany(Open("Slab2Way"), "Acme Structures", "1 Bridge Road", logo, "buttonOK");
            // The cancelled edit must leave the values saved by the first edit in place, as the
            // registry checks below show.
            EditCompany(Open("Slab2Way"), "Cancelled Ltd", "", "", "buttonCancel");

            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ADAPT\ADAPTPT");
            Assert.Equal("Acme Structures", key.GetValue("CompanyInfo1"));
            Assert.Equal(logo, key.GetValue("CompanyLogo"));

            ReportGenerator next = Open("Slab2Way");
            // ReadCompanyInfo is called so that the new form takes the values from the registry
            // before the cover is scripted.
            Call(next, "ReadCompanyInfo");
            Press(Source(next), Node(Source(next), "Report Cover"));
            string script = Script(next);
            Assert.Contains("~FOOTERSCRIPT_BEGIN", script);
            // Carriage returns are removed so that the check holds for either line ending. Both
            // lines must follow the footer marker and come before the end of that text block.
            Assert.Contains("Acme Structures\n1 Bridge Road\n~END_DATA_TEXT", script.Substring(script.IndexOf("~FOOTERSCRIPT_BEGIN")).Replace("\r", ""));
            // The logo path follows the bitmap marker and a line holding a single space.
            Assert.Contains("~DATA_BITMAP\n \n" + logo + "\n", script.Replace("\r", ""));
        }
    }
}
