/*
 * Base class for the UI tests. It gives each test a fresh temporary folder, points
 * WINDOWS_HOSTS_DIR and windir at it, and copies the repository's NDev/Config files over the app's
 * Config folder. It also provides helpers to drive forms. One background STA thread, started once
 * by the static constructor, runs every action queued through OnUi, so forms a test creates are
 * still owned by that thread when Dispose closes them. Parallel runs are turned off for the
 * assembly because the environment variables, the Config folder and the UI thread are shared by
 * the whole process.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Renravo.NDev.Tests
{
    /// <summary>
    /// Each test starts from the shipped Config files, with its own folder for the Windows hosts'
    /// stand-in and the GAC; all windows live on one UI thread shared by the tests.
    /// </summary>
    public abstract class NDevTest : IDisposable
    {
        /// <summary>
        /// Read only by the UI thread; OnUi adds work here and blocks until that work has run.
        /// </summary>
        private static readonly BlockingCollection<Action> s_uiWork = new BlockingCollection<Action>();
        protected static readonly string RepoRoot = FindRepoRoot();
        /// <summary>
        /// A new Guid per test instance, so each test gets its own folder under ndev-tests in the
        /// temp path.
        /// </summary>
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "ndev-tests", Guid.NewGuid().ToString("N"));

        static NDevTest()
        {
            // GetConsumingEnumerable blocks while the queue is empty and yields items in the order
            // added. Nothing completes the queue, so the loop never ends, and IsBackground keeps
            // it from holding the process open.
            Thread ui = new Thread(() => { foreach (Action work in s_uiWork.GetConsumingEnumerable()) work(); });
            ui.IsBackground = true;
            // Set before Start, since WinForms windows and dialogs need an STA thread.
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
        }

        protected NDevTest()
        {
            Directory.CreateDirectory(Folder);
            // Both variables name this test's folder, which is where the tests write services.txt
            // and webs.txt and look for *.pid files.
            Environment.SetEnvironmentVariable("WINDOWS_HOSTS_DIR", Folder);
            Environment.SetEnvironmentVariable("windir", Folder);
            // Overwriting restores any Config file an earlier test changed through WriteConfig.
            // Files that are not in the repository copy are left as they are.
            foreach (string file in Directory.GetFiles(Path.Combine(RepoRoot, "NDev", "Config")))
            {
                File.Copy(file, ConfigPath(Path.GetFileName(file)), true);
            }
            // Requires MONO_CFG_DIR to point at a copy, so the machine's real config under /etc/
            // is never edited.
            Assert.False(MachineConfigController.MachineConfigPath.StartsWith("/etc/"), "MONO_CFG_DIR must point at a copy of /etc/mono");
        }

        public void Dispose()
        {
            // Forms must be disposed on the thread that created them, hence OnUi. ToList copies
            // the list first because disposing a form removes it from Application.OpenForms.
            OnUi(() => { foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Dispose(); });
            // Each *.pid file holds a process id, and any such process still running is killed so
            // it does not carry into the next test.
            foreach (string pidFile in Directory.GetFiles(Folder, "*.pid"))
            {
                // GetProcessById throws ArgumentException when no process has that id, for example
                // one that already stopped; that case is ignored.
                try { Process.GetProcessById(int.Parse(File.ReadAllText(pidFile))).Kill(); }
                catch (ArgumentException) { }
            }
        }

        private static string FindRepoRoot()
        {
            string dir = Application.StartupPath;
            // Walks up one parent folder at a time from the startup folder until it finds one
            // holding NDev.slnx.
            while (!File.Exists(Path.Combine(dir, "NDev.slnx")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            return dir;
        }

        protected static string ConfigPath(string file)
        {
            // The Config folder next to the test binaries, not the repository copy that the
            // constructor reads from.
            return Path.Combine(Application.StartupPath, "Config", file);
        }

        protected static void WriteConfig(string file, string xml)
        {
            File.WriteAllText(ConfigPath(file), xml);
        }

        /// <summary>Registers services (name, display name, description, dependents) with the stand-in.</summary>
        protected void RegisterServices(params string[] rows)
        {
            // One line per service with tab-separated fields, e.g. "beta\tBeta Service\tThe
            // second". Each call replaces the whole file.
            File.WriteAllLines(Path.Combine(Folder, "services.txt"), rows);
        }

        /// <summary>Runs on the UI thread and rethrows what it throws.</summary>
        protected static void OnUi(Action action)
        {
            // Written by the queued lambda and read only after done is set, so the wait orders the
            // write before the read.
            Exception error = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            s_uiWork.Add(() =>
            {
                try { action(); }
                catch (Exception e) { error = e; }
                done.Set();
            });
            done.Wait();
            if (error != null)
            {
                // The original exception, with its UI-thread stack trace, reaches the test thread
                // as InnerException.
                throw new TargetInvocationException(error);
            }
        }

        protected static void PumpUntil(Func<bool> condition, int seconds = 60)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Pumps messages between checks so the window can handle work posted to it. The
            // assertion fails the test once the limit in seconds has passed.
            while (!condition())
            {
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        protected static NDevApp OpenApp()
        {
            NDevApp app = new NDevApp();
            app.Show();
            // Handles the messages queued by showing the form before the test looks at it.
            Application.DoEvents();
            return app;
        }

        protected static T Find<T>(Control root, string name) where T : Control
        {
            // Searches all descendants by name and requires exactly one match, so a missing or
            // duplicated name fails the test.
            return (T)root.Controls.Find(name, true).Single();
        }

        /// <summary>Brings the button's tab page to the front, as a user would, and clicks it.</summary>
        protected static void Click(Control root, string name)
        {
            Button button = Find<Button>(root, name);
            // PerformClick does nothing unless the button can be selected, which a button on a
            // hidden tab page cannot, so its page is brought to the front first.
            if (button.Parent is TabPage page)
            {
                ((TabControl)page.Parent).SelectedTab = page;
            }
            Application.DoEvents();
            button.PerformClick();
        }

        protected static void Select(Control root, string listName, string text)
        {
            ListView list = Find<ListView>(root, listName);
            // Throws unless exactly one item has that text.
            list.Items.Cast<ListViewItem>().Single(i => i.Text == text).Selected = true;
        }

        /// <summary>The listed item's columns.</summary>
        protected static string[] Row(Control root, string listName, string text)
        {
            ListView list = Find<ListView>(root, listName);
            // Index 0 is the item's own text, so column n of the list is at index n.
            return list.Items.Cast<ListViewItem>().Single(i => i.Text == text).SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
        }

        protected static string ErrorText()
        {
            // Only a visible ErrorDialog counts, so a closed dialog gives null, and more than one
            // visible dialog throws.
            ErrorDialog dialog = Application.OpenForms.OfType<ErrorDialog>().SingleOrDefault(d => d.Visible);
            return dialog == null ? null : Find<TextBox>(dialog, "tbErrorText").Text;
        }

        /// <summary>Acts on the modal form of type T once it shows.</summary>
        protected static void WhenShown<T>(Action<T> act) where T : Form
        {
            // A WinForms timer ticks through the UI thread's message loop. It keeps firing while
            // the modal dialog pumps its own loop, and act runs on that thread.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                // Checked every 100 ms until a visible modal form of type T exists.
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && f.Modal);
                if (form != null)
                {
                    // Disposed before act, so a second modal T shown during act is not acted on
                    // again.
                    timer.Dispose();
                    act(form);
                }
            };
            timer.Start();
        }

        /// <summary>Writes dir/name.dll, an empty assembly of the given version.</summary>
        protected static void MakeAssembly(string dir, string name, string version)
        {
            Directory.CreateDirectory(dir);
            AssemblyName assemblyName = new AssemblyName(name);
            assemblyName.Version = new Version(version);
            // Save access writes into dir, and the module's file name must match the name passed
            // to Save.
            AssemblyBuilder builder = AppDomain.CurrentDomain.DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.Save, dir);
            builder.DefineDynamicModule(name, name + ".dll");
            builder.Save(name + ".dll");
        }
    }
}
