// Stand-in for the IIS metabase, reached through System.DirectoryServices.DirectoryEntry on
// IIS://localhost/w3svc/1/Root/<virtual path>: each virtual directory registered in webs.txt in the
// stand-in's folder (see HostsFolder) has a physical Path, and CommitChanges writes it back there.
using System;
using System.Collections.Generic;
using WindowsHosts;

namespace System.DirectoryServices
{
    public class DirectoryEntry : IDisposable
    {
        private const string IIS_ROOT = "IIS://localhost/w3svc/1/Root/";
        private readonly string m_virtualPath;
        private PropertyCollection m_properties;

        public DirectoryEntry(string path)
        {
            m_virtualPath = path.StartsWith(IIS_ROOT, StringComparison.OrdinalIgnoreCase) ? path.Substring(IIS_ROOT.Length) : path;
        }

        /// <summary>Throws when the metabase holds no such virtual directory.</summary>
        public PropertyCollection Properties
        {
            get
            {
                if (m_properties == null)
                {
                    m_properties = new PropertyCollection();
                    m_properties["Path"].Value = Row(HostsFolder.Read("webs.txt"))[1];
                }
                return m_properties;
            }
        }

        public void CommitChanges()
        {
            List<string[]> rows = HostsFolder.Read("webs.txt");
            Row(rows)[1] = (string)Properties["Path"].Value;
            HostsFolder.Write("webs.txt", rows);
        }

        /// <summary>
        /// Empty here; the real DirectoryEntry releases its native ADSI object on Dispose.
        /// </summary>
        public void Dispose()
        {
        }

        private string[] Row(List<string[]> rows)
        {
            string[] row = rows.Find(r => string.Equals(r[0], m_virtualPath, StringComparison.OrdinalIgnoreCase));
            if (row == null)
            {
                // The real class reports a missing path with a COMException, not
                // InvalidOperationException.
                throw new InvalidOperationException(string.Format("The path '{0}{1}' is not in the metabase.", IIS_ROOT, m_virtualPath));
            }
            return row;
        }
    }

    public class PropertyCollection
    {
        private readonly Dictionary<string, PropertyValueCollection> m_values = new Dictionary<string, PropertyValueCollection>();

        public PropertyValueCollection this[string propertyName]
        {
            get
            {
                if (!m_values.ContainsKey(propertyName))
                {
                    m_values[propertyName] = new PropertyValueCollection();
                }
                return m_values[propertyName];
            }
        }
    }

    public class PropertyValueCollection
    {
        public object Value { get; set; }
    }
}
