/*
 * Checks section choice and named selection sets saved in ReportSettings.xml in the program
 * folder. Each test opens the Slab2Way model through Shown and changes checks by pressing
 * source-tree boxes. It then reads the outcome from the target tree, the selection-set combo box,
 * dialog messages or the settings file. SaveSet and DialogAnswerer answer the name and message
 * dialogs, so the handlers run without blocking. Some tests open a second form after saving, to
 * prove that the choice was written to disk and read back.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static PTReportGenerator.Tests.Sample;

namespace PTReportGenerator.Tests
{
    /// <summary>Jobs 2 and 3: choosing sections, and selection sets kept in the program folder's ReportSettings.xml.</summary>
    public class SelectionTests
    {
        const string Geometry = "2 - Input Geometry";
        const string Spans = "2.1 - Principal Span Data of Uniform Spans";
        const string Compact = "Tabular Reports - Compact";

        /// <summary>
        /// Returns the opened Slab2Way form after Show and one DoEvents pass, so the start-up work
        /// that the form does once it is shown has run before any assertion.
        /// </summary>
        static ReportGenerator Shown()
        {
            ReportGenerator form = Open("Slab2Way");
            form.Show();
            Application.DoEvents();
            return form;
        }

        static ComboBox Sets(ReportGenerator form) { return Field<ComboBox>(form, "comboBoxSelectionSet"); }

        /// <summary>Save Selection Set, with the name dialog answered: OK with the name, or Cancel when it is null.</summary>
        static void SaveSet(ReportGenerator form, string name)
        {
            using (new DialogAnswerer(dialog =>
            {
                if (!(dialog is frmEditLists)) return false;
                // With Cancel the text is never used, so any placeholder does.
                Field<TextBox>(dialog, "textBoxName").Text = name ?? "ignored";
                Field<Button>(dialog, name == null ? "buttonCancel" : "buttonOK").PerformClick();
                return true;
            }))
            {
                Call(form, "ButtonSaveSet_Click", null, null);
            }
        }

        /// <summary>
        /// xUnit builds a new instance for each test, so each one starts from the settings file
        /// shipped with the tests. Otherwise sets and defaults saved by one test would appear in
        /// the next.
        /// </summary>
        public SelectionTests()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ReportSettings.xml"),
                Path.Combine(ProgramFolder, "ReportSettings.xml"), true);
        }

        [Fact]
        public void StartRestoresTheDefaultSet()
        {
            ReportGenerator form = Shown();
            // The combo items are copied into an array so that they can be compared in order with
            // the expected list.
            Assert.Equal(new object[] { "Default" }, new System.Collections.ArrayList(Sets(form).Items).ToArray());
            Assert.Equal(0, Sets(form).SelectedIndex);
            Assert.Equal(new[] { "Report Cover", "Table of Contents", Compact }, TopNames(Target(form)));
            Assert.NotNull(Node(Target(form), "7 - Selected Post-Tensioning Forces and Tendon Profiles"));
            Assert.Null(Node(Target(form), "21 - Tendon Heights"));
        }

        [Fact]
        public void ClickingABoxChecksChildrenGreysParentsAndShowsTheChecks()
        {
            ReportGenerator form = Shown();
            TreeView tree = Source(form);
            // The default set has Compact checked, so pressing Spans unchecks it. Its ancestors
            // Geometry and Compact drop to image 0 (grey) while their other child, 2.2, stays in
            // the target.
            Press(tree, Node(tree, Spans));
            Assert.Equal(0, Node(tree, Geometry).ImageIndex);
            Assert.Equal(0, Node(tree, Compact).ImageIndex);
            Assert.Null(Node(Target(form), Spans));
            Assert.NotNull(Node(Target(form), "2.2 - Detailed Data for Nonuniform Spans"));

            // Pressing an unchecked parent checks every child (image 2) and adds them to the
            // target. Pressing it again takes the whole branch out.
            Press(tree, Node(tree, "Tabular Reports - Detailed"));
            Assert.Equal(2, Node(tree, "32.2 - Redistributed").ImageIndex);
            Assert.NotNull(Node(Target(form), "32.2 - Redistributed"));
            Press(tree, Node(tree, "Tabular Reports - Detailed"));
            Assert.Null(Node(Target(form), "Tabular Reports - Detailed"));

            // Checking Spans again completes Compact, so Compact returns from image 0 to 2.
            Press(tree, Node(tree, Spans));
            Assert.Equal(2, Node(tree, Compact).ImageIndex);
        }

        [Fact]
        public void NamedSetIsSavedListedAndRestored()
        {
            ReportGenerator form = Shown();
            TreeView tree = Source(form);
            Press(tree, Node(tree, Geometry));
            // Cancelling the name dialog must add nothing, so only Default remains.
            SaveSet(form, null);
            Assert.Single(Sets(form).Items);

            SaveSet(form, "No geometry");
            Assert.Equal("No geometry", Sets(form).SelectedItem);
            // Changing the selected index reloads the target tree from that set. Index 0 still
            // holds Geometry and index 1 lacks it.
            Sets(form).SelectedIndex = 0;
            Assert.NotNull(Node(Target(form), Geometry));
            Sets(form).SelectedIndex = 1;
            Assert.Null(Node(Target(form), Geometry));
            Assert.NotNull(Node(Target(form), Compact));

            // A fresh form reads the file again, so the new name must have been saved to disk.
            ReportGenerator restarted = Shown();
            Assert.Equal(new object[] { "Default", "No geometry" }, new System.Collections.ArrayList(Sets(restarted).Items).ToArray());
        }

        [Fact]
        public void CurrentChecksBecomeTheDefault()
        {
            ReportGenerator form = Shown();
            TreeView tree = Source(form);
            Press(tree, Node(tree, "Legend"));
            Press(tree, Node(tree, Geometry));
            Call(form, "button_SaveDefault_Click", null, null);

            ReportGenerator restarted = Shown();
            Assert.NotNull(Node(Target(restarted), "Legend"));
            Assert.Null(Node(Target(restarted), Geometry));
        }

        [Fact]
        public void SetIsRemovedButTheDefaultIsNot()
        {
            ReportGenerator form = Shown();
            SaveSet(form, "Spare");
            // This answerer has no handler and only records the text of each message box.
            using (DialogAnswerer dialogs = new DialogAnswerer())
            {
                Sets(form).SelectedIndex = 0;
                Call(form, "button_RemoveSelections_Click", null, null);
                // Removing index 0, the default, is refused with exactly this one message.
                Assert.Equal(new[] { "You can only reassign the default setting. \n " }, dialogs.Messages);

                Sets(form).SelectedIndex = 1;
                Call(form, "button_RemoveSelections_Click", null, null);
                // Any message after the first would come from removing "Spare". There must be
                // none.
                Assert.Empty(dialogs.Messages.GetRange(1, dialogs.Messages.Count - 1));
            }
            Assert.Equal(new object[] { "Default" }, new System.Collections.ArrayList(Sets(form).Items).ToArray());
            Assert.DoesNotContain("Spare", File.ReadAllText(Path.Combine(ProgramFolder, "ReportSettings.xml")));
        }
    }
}
