/*
 * Points IIS virtual directories at either a release folder or a debug folder, and reports which
 * folder they point at. Each web is reached through ADSI at IIS_BASE_PATH plus its virtual path,
 * and its metabase Path property is read or written. The check methods compare that path
 * case-insensitively against the expected folder. Lookup failures are rethrown with a message
 * naming the web.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.DirectoryServices;

namespace Renravo.NDev
{
    public class ManagedWebsController
    {
        private ManagedWebsController() { }

        /// <summary>
        /// The "1" selects the site with that identifier; every virtual path is appended to this
        /// root.
        /// </summary>
        public static string IIS_BASE_PATH = "IIS://localhost/w3svc/1/Root/";
		
		public static void ConfigureWebsRelease(Solution soln)
		{
			foreach (ManagedSolutionWeb solnWeb in soln.Webs)
			{
				ConfigureWebsRelease(solnWeb);
			}
		}

		public static void ConfigureWebsRelease(ManagedSolutionWeb solnWeb)
		{
			using (DirectoryEntry oVDir = new DirectoryEntry(IIS_BASE_PATH + solnWeb.VirtualPath))
			{
				oVDir.Properties["Path"].Value = solnWeb.ReleasePath;
				oVDir.CommitChanges();
			}
		}

		public static void ConfigureWebsDebug(Solution soln)
		{
			foreach (ManagedSolutionWeb solnWeb in soln.Webs)
			{
				ConfigureWebsDebug(solnWeb);
			}
		}

		public static void ConfigureWebsDebug(ManagedSolutionWeb solnWeb)
		{
			using (DirectoryEntry oVDir = new DirectoryEntry(IIS_BASE_PATH + solnWeb.VirtualPath))
			{
				// The debug folder is resolved against the WorkingFolder setting into an absolute
				// path before being stored.
				oVDir.Properties["Path"].Value = Path.GetFullPath(Path.Combine(Properties.Settings.Default.WorkingFolder, solnWeb.DebugPath));
				oVDir.CommitChanges();
			}
		}

        /// <summary>
        /// An empty list of webs counts as redirected, because the loop finds no web to return
        /// false for.
        /// </summary>
        public static bool IsWebsRedirected(Solution soln)
        {
            foreach (ManagedSolutionWeb solnWeb in soln.Webs)
            {
                if (!IsWebRedirected(solnWeb))
                {
                    return false;
                }
            }

            return true;
        }
        public static bool IsWebsRedirected(List<ManagedSolutionWeb> solnWebs)
        {
            foreach (ManagedSolutionWeb solnWeb in solnWebs)
            {
                if (!IsWebRedirected(solnWeb))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A web counts as redirected whenever its path is not its ReleasePath, so any other folder
        /// counts too, not only the debug one. For example, "C:\Webs\App\" is trimmed to
        /// "C:\Webs\App" and matches a ReleasePath of "c:\webs\app", giving false.
        /// </summary>
        public static bool IsWebRedirected(ManagedSolutionWeb solnWeb)
        {
            try
            {
                if (string.Compare(CurrentWebPath(solnWeb), solnWeb.ReleasePath, true) == 0)
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("The Web '{0}' cannot be found. Please check IIS to ensure it exists.", solnWeb.VirtualPath), ex);
            }
        }

        public static bool IsWebsRedirectedToDebug(List<ManagedSolutionWeb> solnWebs, string workingFolder)
        {
            foreach (ManagedSolutionWeb solnWeb in solnWebs)
            {
                if (!IsWebRedirectedToDebug(solnWeb, workingFolder))
                {
                    return false;
                }
            }

            return true;
        }
        public static bool IsWebRedirectedToDebug(ManagedSolutionWeb solnWeb, string workingFolder)
        {
            try
            {
                // Uses the workingFolder argument rather than the setting, so the caller decides
                // which root the debug path is resolved against.
                if (string.Compare(CurrentWebPath(solnWeb), Path.GetFullPath(Path.Combine(workingFolder, solnWeb.DebugPath)), true) != 0)
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("The Web '{0}' cannot be found. Please check IIS to ensure it exists.", solnWeb.VirtualPath), ex);
            }
        }

        /// <summary>
        /// Trims trailing backslashes so that "C:\Webs\App\" and "C:\Webs\App" compare equal. A
        /// missing or non-string Path value throws, and the error is rethrown naming the web.
        /// </summary>
        public static string CurrentWebPath(ManagedSolutionWeb solnWeb)
        {
            using (DirectoryEntry oVDir = new DirectoryEntry(IIS_BASE_PATH + solnWeb.VirtualPath))
            {
                try
                {
                    string path = (string)oVDir.Properties["Path"].Value;
                    return path.TrimEnd('\\');
                }
                catch (Exception ex)
                {
                    throw new Exception(string.Format("The Web '{0}' cannot be found. Please check IIS to ensure it exists.", solnWeb.VirtualPath), ex);
                }
            }
        }
   }
}
