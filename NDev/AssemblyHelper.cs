/*
 * Gets version text for an assembly by running AssemblyVersionChecker.exe from the application's
 * startup folder, hidden and with standard output redirected, and returning everything it printed.
 * One method passes a /gac switch and the other a /path: switch carrying a path. Both strip double
 * quotes from their arguments first.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Policy;
using System.Windows.Forms;

namespace Renravo.NDev
{
    public class AssemblyHelper
    {
        public static string GetDotNetAssemblyGACedVersion(string assemblyName)
        {
            string output = string.Empty;
            string path = Application.StartupPath + "\\AssemblyVersionChecker.exe";
            ProcessStartInfo psi = new ProcessStartInfo(path);
            // The quotes keep a name with spaces together as one argument. SanitizeArgument
            // removes any embedded quote so the value cannot end that quoting early.
            psi.Arguments = string.Format("\"{0}\" /gac", SanitizeArgument(assemblyName));
            psi.RedirectStandardOutput = true;
            psi.WindowStyle = ProcessWindowStyle.Hidden;
            psi.CreateNoWindow = true;
            psi.UseShellExecute = false;


            using (Process proc = Process.Start(psi))
            {
                StreamReader sr = proc.StandardOutput;
                // Polls for exit in half-second steps, then reads all output at once, so the call
                // blocks until the checker process has ended.
                while (!proc.HasExited)
                {
                    proc.WaitForExit(500);
                }
                output = sr.ReadToEnd();
            }

            return output;
        }

        public static string GetDotNetAssemblyAvailableVersion(string assemblyName, string assemblyPath)
        {
            string output = string.Empty;
            string path = Application.StartupPath + "\\AssemblyVersionChecker.exe";
            ProcessStartInfo psi = new ProcessStartInfo(path);
            psi.Arguments = string.Format("\"{0}\" /path:\"{1}\"", SanitizeArgument(assemblyName), SanitizeArgument(assemblyPath));
            psi.RedirectStandardOutput = true;
            psi.WindowStyle = ProcessWindowStyle.Hidden;
            psi.CreateNoWindow = true;
            psi.UseShellExecute = false;


            using (Process proc = Process.Start(psi))
            {
                StreamReader sr = proc.StandardOutput;
                while (!proc.HasExited)
                {
                    proc.WaitForExit(500);
                }
                output = sr.ReadToEnd();
            }

            return output;
        }

        /// <summary>
        /// Null passes through unchanged, and string.Format renders it as empty text; for example,
        /// a null assemblyPath yields /path:"".
        /// </summary>
        private static string SanitizeArgument(string value)
        {
            if (value == null)
            {
                return null;
            }
            return value.Replace("\"", string.Empty);
        }
    }
}
