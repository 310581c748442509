using System.IO;
using Xunit;
using static PTReportGenerator.Tests.Sample;

namespace PTReportGenerator.Tests
{
    /// <summary>Job 1: start on an analysed model.</summary>
    public class StartTests
    {
        [Fact]
        public void TreeOffersTheSectionsTheModelHolds()
        {
            using (new DialogAnswerer())
            {
                ReportGenerator slab = Open("Slab2Way");
                var offered = Names(Source(slab).Nodes);
                Assert.Equal(new[] { "Report Cover", "Table of Contents", "Concise Report", "Tabular Reports - Compact",
                    "Tabular Reports - Detailed", "Graphical Reports", "Legend" }, TopNames(Source(slab)));
                Assert.Contains("7 - Selected Post-Tensioning Forces and Tendon Profiles", offered);
                Assert.Contains("16.2 - Redistributed", offered);
                Assert.DoesNotContain("12 - Shear Reinforcement", offered);
                Assert.DoesNotContain("33 - Investigation Mode", offered);

                var beam = Names(Source(Open("BeamRC")).Nodes);
                Assert.Contains("12.1 - Shear Calculation Envelope", beam);
                Assert.Contains("33.1 - Moment Capacity", beam);
                Assert.DoesNotContain("7 - Selected Post-Tensioning Forces and Tendon Profiles", beam);
                Assert.DoesNotContain("13 - Punching Shear Reinforcement", beam);
            }
        }

        [Fact]
        public void FolderWithoutResultsIsRefused()
        {
            string empty = Path.Combine(Scratch, "empty");
            Directory.CreateDirectory(empty);
            using (DialogAnswerer dialogs = new DialogAnswerer())
            {
                Assert.False(new CDoc(new[] { empty, "Nothing" }).ReadModelGeneralData());
                Assert.Equal(new[] { "No results available. You must execute analysis first." }, dialogs.Messages);
            }
        }
    }
}
