using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using PTReportGenerator;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace PTReportGenerator.Tests
{
    /// <summary>
    /// Lays out what the analysis program's install gives the report generator, once per test run, in a scratch folder:
    /// the program folder (ReportSettings.xml, Report/adptrg.exe, BuildSum.exe), its registry keys, and the stand-ins on PATH.
    /// Opens a sample model from stubs/models the way Program.Main does, and reaches the form's private parts.
    /// </summary>
    static class Sample
    {
        /// <summary>
        /// Set by the static constructor once the stubs folder is found.
        /// </summary>
        public static readonly string Stubs;
        /// <summary>
        /// A new folder per run, so the copies below never meet an existing file.
        /// </summary>
        public static readonly string Scratch = Path.Combine(Path.GetTempPath(), "ptrg-tests-" + Guid.NewGuid().ToString("N"));
        public static readonly string ProgramFolder = Path.Combine(Scratch, "program");
        public static readonly string WinwordLog = Path.Combine(Scratch, "winword.log");
        static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Runs once, before Sample is first used. The folders and environment variables it sets
        /// hold for the whole test process.
        /// </summary>
        static Sample()
        {
            string dir = Bin;
            while (!Directory.Exists(Path.Combine(dir, "stubs", "models"))) dir = Path.GetDirectoryName(dir);
            Stubs = Path.Combine(dir, "stubs");
            Directory.CreateDirectory(Path.Combine(ProgramFolder, "Report"));
            File.Copy(Path.Combine(Bin, "ReportSettings.xml"), Path.Combine(ProgramFolder, "ReportSettings.xml"));
            // The built executable takes the name adptrg.exe under Report.
            File.Copy(Path.Combine(Bin, "adptrgexe.exe"), Path.Combine(ProgramFolder, "Report", "adptrg.exe"));
            File.Copy(Path.Combine(Stubs, "programs", "BuildSum.exe"), Path.Combine(ProgramFolder, "BuildSum.exe"));
            // Mono keeps its registry as folders with a values.xml per key. MONO_REGISTRY_PATH
            // below points it here. The adaptpt key is left empty.
            string adapt = Path.Combine(Scratch, "registry", "LocalMachine", "software", "adapt");
            Directory.CreateDirectory(Path.Combine(adapt, "adaptpt"));
            Directory.CreateDirectory(Path.Combine(adapt, "dralero"));
            File.WriteAllText(Path.Combine(adapt, "dralero", "values.xml"),
                "<values><value name=\"Path\" type=\"string\">" + ProgramFolder + "/DRALERO.EXE</value></values>");
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Scratch, "registry"));
            Environment.SetEnvironmentVariable("PATH", Path.Combine(Stubs, "programs") + ":" + Environment.GetEnvironmentVariable("PATH"));
            Environment.SetEnvironmentVariable("WINWORD_LOG", WinwordLog);
        }

        /// <summary>A fresh copy of a sample model, as the analysis program leaves it, in a folder whose path holds a space.</summary>
        public static string Model(string name)
        {
            // A new Guid gives each model its own copy. The " copy" suffix puts a space in the
            // path, and the last folder keeps the model's name.
            string folder = Path.Combine(Scratch, "models", Guid.NewGuid().ToString("N") + " copy", name);
            Directory.CreateDirectory(folder);
            // Only the model's top-level files are copied.
            foreach (string file in Directory.GetFiles(Path.Combine(Stubs, "models", name)))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            return folder;
        }

        /// <summary>Program.Main's start: the document read from the model, then the form. A change, where given, is made to the model's files first.</summary>
        public static ReportGenerator Open(string name, Action<string> change = null)
        {
            string folder = Model(name);
            if (change != null) change(folder);
            CDoc doc = new CDoc(new[] { folder, name });
            // Fails here, with the folder named, rather than later inside the form.
            if (!doc.ReadModelGeneralData()) throw new InvalidOperationException("model not read: " + folder);
            return new ReportGenerator(doc);
        }

        public static T Field<T>(object owner, string name)
        {
            // This finds fields of the object's own runtime type only; private fields of base
            // classes are not found. A missing name gives a NullReferenceException, and a wrong T
            // gives an invalid cast.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            try
            {
                // Overloaded names make GetMethod throw an AmbiguousMatchException.
                return owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(owner, args);
            }
            catch (TargetInvocationException e)
            {
                // The method's own exception is rethrown, so tests see it rather than the
                // reflection wrapper.
                throw e.InnerException;
            }
        }

        public static CDoc Doc(ReportGenerator form) { return Field<CDoc>(form, "myDoc"); }
        public static TreeView Source(ReportGenerator form) { return Field<TreeView>(form, "mySourceTree"); }
        public static TreeView Target(ReportGenerator form) { return Field<TreeView>(form, "myTargetTree"); }

        public static TreeNode Node(TreeView tree, string name)
        {
            // Matches on the node's Name key, not its Text, through all levels. The first match
            // wins.
            TreeNode[] found = tree.Nodes.Find(name, true);
            return found.Length > 0 ? found[0] : null;
        }

        public static string[] TopNames(TreeView tree)
        {
            string[] names = new string[tree.Nodes.Count];
            for (int i = 0; i < names.Length; i++) names[i] = tree.Nodes[i].Name;
            return names;
        }

        /// <summary>Answers a file dialog as a user would: types the name and presses its Open or Save button.</summary>
        public static bool ChooseFile(Form dialog, string path)
        {
            // The path goes into every combo box before any button is pressed.
            foreach (Control control in All(dialog))
                if (control is ComboBox) control.Text = path;
            foreach (Control control in All(dialog))
            {
                // "&" marks a mnemonic in a button's text and is dropped before comparing. Returns
                // false when the dialog has no Open or Save button.
                string text = control.Text.Replace("&", "");
                if (control is Button && (text == "Open" || text == "Save"))
                {
                    ((Button)control).PerformClick();
                    return true;
                }
            }
            return false;
        }

        static IEnumerable<Control> All(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                yield return control;
                foreach (Control child in All(control)) yield return child;
            }
        }

        /// <summary>What the word processor stand-in logged, once it has been asked to open the report.</summary>
        public static string Opened(string report)
        {
            // This polls at most 50 times, 100 ms apart, so about five seconds. It then returns
            // the log as it stands, or "" if there is none.
            for (int i = 0; i < 50 && !(File.Exists(WinwordLog) && File.ReadAllText(WinwordLog).Contains(report)); i++)
                System.Threading.Thread.Sleep(100);
            return File.Exists(WinwordLog) ? File.ReadAllText(WinwordLog) : "";
        }

        /// <summary>Every name in a tree, depth first.</summary>
        public static List<string> Names(TreeNodeCollection nodes)
        {
            List<string> names = new List<string>();
            foreach (TreeNode node in nodes)
            {
                names.Add(node.Name);
                names.AddRange(Names(node.Nodes));
            }
            return names;
        }

        /// <summary>Checks the whole left tree as a user would, with the space key on each top node.</summary>
        public static void CheckAll(ReportGenerator form)
        {
            TreeView tree = Source(form);
            foreach (TreeNode node in tree.Nodes)
            {
                // A press toggles, so top nodes with ImageIndex 2 are not pressed again.
                if (node.ImageIndex != 2) Press(tree, node);
            }
        }

        /// <summary>The space key on a node of the TriStateTreeView: toggles its box.</summary>
        public static void Press(TreeView tree, TreeNode node)
        {
            tree.SelectedNode = node;
            // The key handler is invoked directly, so the tree needs no focus or shown window.
            Call(tree, "OnKeyDown", new KeyEventArgs(Keys.Space));
        }

        /// <summary>
        /// Writes the report script of the checked sections as GenerateReport_Click_1 does behind the licence check:
        /// SetSectionValues, then ProcessBlocks(true) in the model folder. Returns the script.
        /// </summary>
        public static string Script(ReportGenerator form)
        {
            string folder = Doc(form).ArgumentList[0];
            // ProcessBlocks writes to the save dialog's file name, so the script lands in
            // report.rtf in the model folder.
            Field<SaveFileDialog>(form, "mySaveDialog").FileName = Path.Combine(folder, "report.rtf");
            Call(form, "SetSectionValues");
            string current = Directory.GetCurrentDirectory();
            // ProcessBlocks runs in the model folder. The previous folder is restored even when it
            // throws, so later tests start from the same place.
            Directory.SetCurrentDirectory(folder);
            try
            {
                Call(form, "ProcessBlocks", true);
            }
            finally
            {
                Directory.SetCurrentDirectory(current);
            }
            return File.ReadAllText(Path.Combine(folder, "report.rtf"));
        }
    }

    /// <summary>
    /// Answers the modal dialogs that open while it is alive: a timer that ticks inside their modal loop
    /// records each dialog's message and lets the given action answer it (by default, it is closed with OK).
    /// </summary>
    sealed class DialogAnswerer : IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread's message loop, which a modal dialog's own
        /// loop keeps running.
        /// </summary>
        readonly Timer myTimer = new Timer();
        readonly Func<Form, bool> myAnswer;

        public DialogAnswerer(Func<Form, bool> answer = null)
        {
            myAnswer = answer ?? (dialog => { dialog.DialogResult = DialogResult.OK; return true; });
            myTimer.Interval = 200;
            myTimer.Tick += Tick;
            myTimer.Start();
        }

        void Tick(object sender, EventArgs e)
        {
            // At most one modal form is handled per tick. Several dialogs take several ticks, 200
            // ms apart.
            foreach (Form dialog in Application.OpenForms)
            {
                if (!dialog.Modal) continue;
                // Message boxes give their text from the private msgbox_text field. Other forms
                // give their title.
                FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                string message = text != null ? (string)text.GetValue(dialog) : dialog.Text;
                // A message is recorded only when the answer returns true.
                if (myAnswer(dialog)) Messages.Add(message);
                return;
            }
        }

        public void Dispose()
        {
            myTimer.Stop();
            myTimer.Dispose();
        }
    }
}
