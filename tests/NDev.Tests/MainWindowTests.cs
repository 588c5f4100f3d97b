/*
 * Checks the main window three ways. The first launches NDev.exe under mono as a separate process
 * and watches the X window tree for its title. The second opens the app in-process with a
 * solutions config that fails to load. The third compiles a small plugin assembly into the Plugins
 * folder and checks that its controls become tabs sharing the app as their host. The in-process
 * tests run their bodies through OnUi so all forms live on the shared UI thread. They rely on the
 * config files the base constructor copies into place.
 */
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.CSharp;
using System.Windows.Forms;
using Xunit;

namespace Renravo.NDev.Tests
{
    public class MainWindowTests : NDevTest
    {
        [Fact]
        public void TheStartCommandOpensTheMainWindow()
        {
            // UseShellExecute is false so mono starts directly and the returned Process can be
            // killed afterward. The using only releases the handle and does not end the process;
            // the finally block does that.
            using (Process ndev = Process.Start(new ProcessStartInfo("mono", Path.Combine(Application.StartupPath, "NDev.exe")) { UseShellExecute = false }))
            {
                try
                {
                    // xwininfo -root -tree prints each window's name in double quotes, so this
                    // polls for the quoted title "NDev" for up to 30 seconds.
                    PumpUntil(() => XWindows().Contains("\"NDev\""), 30);
                    // A window appearing is not enough on its own; the launched process must also
                    // still be running.
                    Assert.False(ndev.HasExited);
                }
                finally
                {
                    // Runs even when the wait times out, so a failing test does not leave the app
                    // running.
                    ndev.Kill();
                }
            }
        }

        /// <summary>
        /// Starts a fresh xwininfo on each call and returns its whole output, so every poll sees
        /// the current window tree.
        /// </summary>
        private static string XWindows()
        {
            ProcessStartInfo psi = new ProcessStartInfo("xwininfo", "-root -tree") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process proc = Process.Start(psi))
            {
                return proc.StandardOutput.ReadToEnd();
            }
        }

        [Fact]
        public void ABrokenSolutionShowsTheErrorAndTheWindowStillOpens()
        {
            // The web has no releasePath or debugPath, and the test expects that to make loading
            // the solution fail.
            WriteConfig("Solutions.xml", "<solutions><solution name='Broken'><webs><web virtualPath='Shop' /></webs></solution></solutions>");

            OnUi(() =>
            {
                NDevApp app = OpenApp();

                Assert.True(app.Visible);
                // ErrorText reads the visible ErrorDialog, so the failure must be shown in a
                // dialog rather than thrown, while the main window stays visible.
                Assert.Contains("Error loading solution 'Broken'", ErrorText());
            });
        }

        /// <summary>
        /// Recorder appends " refreshed", " enabled" or " disabled" to its own Text on each host
        /// callback, so a plugin's Text logs the calls it received, in order. Locker and Mover
        /// expose host actions that the test calls by reflection, since the compiled types are not
        /// known when the tests are built.
        /// </summary>
        private const string PLUGIN_SOURCE = @"
public abstract class Recorder : System.Windows.Forms.UserControl, Renravo.NDev.Interfaces.IPluginable
{
    public Renravo.NDev.Interfaces.IHost Host;
    public abstract string DisplayName { get; }
    public void Initialize(Renravo.NDev.Interfaces.IHost host) { Host = host; }
    public void RefreshUI() { Text += "" refreshed""; }
    public void EnableUI() { Text += "" enabled""; }
    public void DisableUI() { Text += "" disabled""; }
}
public class Locker : Recorder
{
    public override string DisplayName { get { return ""Locker""; } }
    public void Lock() { Host.DisableAppUI(); }
    public void Unlock() { Host.EnableAppUI(); }
}
public class Mover : Recorder
{
    public override string DisplayName { get { return ""Mover""; } }
    public void MoveTo(string folder) { Host.WorkingFolder = folder; }
}";

        [Fact]
        public void PluginsInThePluginsFolderGetTabsAndShareTheHost()
        {
            string plugins = Path.Combine(Application.StartupPath, "Plugins");
            Directory.CreateDirectory(plugins);
            // References NDev.exe so the plugin can implement IPluginable and use IHost. It writes
            // Sample.dll straight into the Plugins folder next to the app.
            CompilerParameters options = new CompilerParameters(new[] { "System.dll", "System.Windows.Forms.dll", Path.Combine(Application.StartupPath, "NDev.exe") }, Path.Combine(plugins, "Sample.dll"));
            // Fails here, listing the compiler errors, if the source does not compile.
            Assert.Empty(new CSharpCodeProvider().CompileAssemblyFromSource(options, PLUGIN_SOURCE).Errors);
            try
            {
                OnUi(() =>
                {
                    NDevApp app = OpenApp();
                    TabControl tabs = Find<TabControl>(app, "tabMain");
                    // The first three tab pages are taken as the app's own, so plugin tabs start
                    // at index 3. Each must hold exactly one control, the plugin itself.
                    Control[] shown = tabs.TabPages.Cast<TabPage>().Skip(3).Select(p => p.Controls.Cast<Control>().Single()).ToArray();
                    // Exactly two plugin tabs means the abstract Recorder got none, and Locker
                    // must come before Mover.
                    Assert.Equal(new[] { "Locker", "Mover" }, tabs.TabPages.Cast<TabPage>().Skip(3).Select(p => p.Text));
                    // The public Host field, set by Initialize, must be the app instance for every
                    // plugin.
                    Assert.All(shown, plugin => Assert.Same(app, plugin.GetType().GetField("Host").GetValue(plugin)));

                    Call(shown[0], "Lock");
                    Assert.False(tabs.Enabled);
                    // Locking disables the tab control and calls DisableUI on every plugin, so
                    // each Text is exactly " disabled". That also shows that no other callback ran
                    // when the app opened.
                    Assert.All(shown, plugin => Assert.Equal(" disabled", plugin.Text));
                    Call(shown[0], "Unlock");
                    Assert.True(tabs.Enabled);
                    // Unlock appends to the same log, giving " disabled enabled".
                    Assert.All(shown, plugin => Assert.Equal(" disabled enabled", plugin.Text));

                    Call(shown[1], "MoveTo", "/src/shop");
                    Assert.Equal("/src/shop", app.WorkingFolder);
                    Assert.Equal("/src/shop", Find<TextBox>(app, "txtWorkingFolder").Text);
                    // Setting WorkingFolder through the host updates the text box and calls
                    // RefreshUI on every plugin, seen as a trailing " refreshed".
                    Assert.All(shown, plugin => Assert.EndsWith(" refreshed", plugin.Text));
                });
            }
            finally
            {
                // Removes Sample.dll with its folder so later tests open the app without plugin
                // tabs.
                Directory.Delete(plugins, true);
            }
        }

        /// <summary>
        /// Finds a public method by name and invokes it with args as its parameters.
        /// </summary>
        private static void Call(Control plugin, string method, params object[] args)
        {
            plugin.GetType().GetMethod(method).Invoke(plugin, args);
        }
    }
}
