/*
 * Checks that a model starts correctly. The source tree offers only the sections whose data the
 * model holds, which differ between a post-tensioned slab and a reinforced concrete beam. Missing
 * result files drop the matching sections but still let the compact report be scripted to its end
 * marker. ReadModelGeneralData must release the model files once it has read them, and must refuse
 * a folder without results with a single message.
 */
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
                // Names covers nested nodes too, since subsections such as 16.2 are found in it.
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
        public void ModelWithoutSomeResultFilesOpensAndPrints()
        {
            // The callback deletes four result files from the model folder, so the form is built
            // from an incomplete set of results.
            ReportGenerator slab = Open("Slab2Way", folder =>
            {
                foreach (string file in new[] { "crebar1.dat", "rebarlen.dat", "compiled_load.int", "ptfrc4.dat" })
                    File.Delete(Path.Combine(folder, file));
            });
            var offered = Names(Source(slab).Nodes);
            Assert.Contains("3.1 - Loading As Appears in User's Input Screen", offered);
            Assert.Contains("7.3 - Tendon Extents and Stressing Conditions", offered);
            // Each of these sections depends on one of the deleted files, while 3.1 and 7.3
            // remain.
            Assert.DoesNotContain("3.2 - Compiled Loads", offered);
            Assert.DoesNotContain("7.4 - Required Minimum Post-Tensioning Forces", offered);
            Assert.DoesNotContain("10.3 - Base Reinforcement", offered);
            Press(Source(slab), Node(Source(slab), "Tabular Reports - Compact"));
            string script = Script(slab);
            // In the script, section titles appear without the dash, as "3.1 Loading".
            Assert.Contains("3.1 Loading As Appears in User's Input Screen", script);
            Assert.Contains("7.3 Tendon Extents and Stressing Conditions", script);
            // Trailing whitespace is trimmed so that only the end marker decides the test.
            Assert.EndsWith("@@@EOF@@@", script.TrimEnd());
        }

        [Fact]
        public void ModelFilesAreReleasedAfterStart()
        {
            foreach (string model in new[] { "Slab2Way", "BeamRC" })
            {
                string folder = Model(model);
                Assert.True(new CDoc(new[] { folder, model }).ReadModelGeneralData());
                foreach (string file in new[] { model + ".bsm", "rcagen.inp" })
                {
                    // Opening with FileShare.None throws if any handle is still open on the file,
                    // which fails the test. Files that the model lacks are skipped.
                    if (File.Exists(Path.Combine(folder, file)))
                        File.Open(Path.Combine(folder, file), FileMode.Open, FileAccess.ReadWrite, FileShare.None).Close();
                }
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
                // A folder with no results gives false and exactly one message.
                Assert.Equal(new[] { "No results available. You must execute analysis first." }, dialogs.Messages);
            }
        }
    }
}
