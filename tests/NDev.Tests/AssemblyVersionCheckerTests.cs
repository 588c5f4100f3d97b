using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Renravo.NDev.Tests
{
    public class AssemblyVersionCheckerTests : NDevTest
    {
        private static string Run(string arguments)
        {
            ProcessStartInfo psi = new ProcessStartInfo(Path.Combine(Application.StartupPath, "AssemblyVersionChecker.exe"), arguments);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            using (Process proc = Process.Start(psi))
            {
                // Reading all output before WaitForExit keeps the child from blocking on a full
                // pipe while this side waits for it to exit.
                string output = proc.StandardOutput.ReadToEnd();
                proc.WaitForExit();
                return output.Trim();
            }
        }

        [Fact]
        public void PathPrintsTheVersionOfTheDllInTheFolder()
        {
            MakeAssembly(Folder, "Lib", "1.2.3.4");

            Assert.Equal("1.2.3.4", Run("Lib /path:" + Folder));
            Assert.Equal("Unknown", Run("Other /path:" + Folder));
        }

        [Fact]
        public void GacPrintsTheNewestVersionFolder()
        {
            string msil = Path.Combine(Folder, "assembly", "GAC_MSIL", "Lib");
            MakeAssembly(Path.Combine(msil, "1.0.0.0__d516cb311cfb6e4f"), "Lib", "1.0.0.0");
            MakeAssembly(Path.Combine(msil, "2.0.0.0__d516cb311cfb6e4f"), "Lib", "2.0.0.0");
            MakeAssembly(Path.Combine(msil, "10.0.0.0__d516cb311cfb6e4f"), "Lib", "10.0.0.0");

            Assert.Equal("10.0.0.0", Run("Lib /gac"));
            Assert.Equal("Unknown", Run("Other /gac"));
        }

        [Fact]
        public void AWrongNumberOfArgumentsPrintsTheUsage()
        {
            // A name alone is the wrong number of arguments; the tool needs /path or /gac as well.
            Assert.StartsWith("Usage: AssemblyVersionChecker", Run("Lib"));
        }
    }
}
