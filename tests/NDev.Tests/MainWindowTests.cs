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
            using (Process ndev = Process.Start(new ProcessStartInfo("mono", Path.Combine(Application.StartupPath, "NDev.exe")) { UseShellExecute = false }))
            {
                try
                {
                    PumpUntil(() => XWindows().Contains("\"NDev\""), 30);
                    Assert.False(ndev.HasExited);
                }
                finally
                {
                    ndev.Kill();
                }
            }
        }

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
            WriteConfig("Solutions.xml", "<solutions><solution name='Broken'><webs><web virtualPath='Shop' /></webs></solution></solutions>");

            OnUi(() =>
            {
                NDevApp app = OpenApp();

                Assert.True(app.Visible);
                Assert.Contains("Error loading solution 'Broken'", ErrorText());
            });
        }

        private const string PLUGIN_SOURCE = @"
public class SamplePlugin : System.Windows.Forms.UserControl, Renravo.NDev.Interfaces.IPluginable
{
    private Renravo.NDev.Interfaces.IHost m_host;
    public string DisplayName { get { return ""Sample""; } }
    public void Initialize(Renravo.NDev.Interfaces.IHost host) { m_host = host; Text = host.WorkingFolder; }
    public void RefreshUI() { Text = m_host.WorkingFolder; }
    public void EnableUI() { Text += "" enabled""; }
    public void DisableUI() { Text += "" disabled""; }
    protected override void OnClick(System.EventArgs e) { m_host.DisableAppUI(); }
}";

        [Fact]
        public void APluginInThePluginsFolderGetsATabAndSharesTheHost()
        {
            string plugins = Path.Combine(Application.StartupPath, "Plugins");
            Directory.CreateDirectory(plugins);
            CompilerParameters options = new CompilerParameters(new[] { "System.dll", "System.Windows.Forms.dll", Path.Combine(Application.StartupPath, "NDev.exe") }, Path.Combine(plugins, "Sample.dll"));
            Assert.Empty(new CSharpCodeProvider().CompileAssemblyFromSource(options, PLUGIN_SOURCE).Errors);
            try
            {
                OnUi(() =>
                {
                    NDevApp app = OpenApp();
                    app.WorkingFolder = "/src/shop";
                    UserControl plugin = Find<TabControl>(app, "tabMain").TabPages.Cast<TabPage>().Single(p => p.Text == "Sample").Controls.OfType<UserControl>().Single();
                    Assert.Equal("/src/shop", plugin.Text);

                    plugin.GetType().GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(plugin, new object[] { System.EventArgs.Empty });
                    Assert.False(Find<TabControl>(app, "tabMain").Enabled);
                    app.EnableAppUI();
                    Assert.True(Find<TabControl>(app, "tabMain").Enabled);
                    Assert.Equal("/src/shop disabled enabled", plugin.Text);
                });
            }
            finally
            {
                Directory.Delete(plugins, true);
            }
        }
    }
}
