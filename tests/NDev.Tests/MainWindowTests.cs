using System.Diagnostics;
using System.IO;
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
    }
}
