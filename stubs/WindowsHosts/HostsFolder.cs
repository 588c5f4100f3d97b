// Stand-in for the Windows hosts that NDev drives (Service Control Manager, WMI, IIS metabase):
// the one folder that holds their registrations and what running changes. WINDOWS_HOSTS_DIR names
// it; by default it is NDevWindowsHosts under the user's local application data folder.
//   services.txt  a service a line: name <TAB> display name <TAB> description <TAB> dependent service names, comma separated
//   webs.txt      a virtual directory under IIS://localhost/w3svc/1/Root a line: virtual path <TAB> physical path
//   <name>.pid    the process id of a running service; bin/<name> is the program it runs
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace WindowsHosts
{
    internal static class HostsFolder
    {
        public static string FolderPath
        {
            get
            {
                return Environment.GetEnvironmentVariable("WINDOWS_HOSTS_DIR")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "NDevWindowsHosts");
            }
        }

        public static string FilePath(string name)
        {
            return Path.Combine(FolderPath, name);
        }

        /// <summary>The rows of a registration file, each padded to four fields; none when it is absent.</summary>
        public static List<string[]> Read(string file)
        {
            string path = FilePath(file);
            if (!File.Exists(path))
            {
                return new List<string[]>();
            }
            return File.ReadAllLines(path).Where(l => l.Trim().Length > 0)
                .Select(l => l.Split('\t').Concat(new string[4]).Take(4).ToArray()).ToList();
        }

        public static void Write(string file, List<string[]> rows)
        {
            File.WriteAllLines(FilePath(file), rows.Select(r => string.Join("\t", r).TrimEnd('\t')));
        }

        /// <summary>The registered service with this service name or display name.</summary>
        public static string[] Service(string name)
        {
            foreach (string[] row in Read("services.txt"))
            {
                if (string.Equals(row[0], name, StringComparison.OrdinalIgnoreCase) || string.Equals(row[1], name, StringComparison.OrdinalIgnoreCase))
                {
                    return row;
                }
            }
            throw new InvalidOperationException(string.Format("Service {0} was not found on computer '.'.", name));
        }
    }
}
