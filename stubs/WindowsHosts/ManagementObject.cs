// Stand-in for WMI, reached through System.Management: a Win32_Service object's Description, read
// from the services registered in the stand-in's folder (see HostsFolder).
using System;
using WindowsHosts;

namespace System.Management
{
    public class ManagementPath
    {
        public ManagementPath(string path)
        {
            Path = path;
        }

        internal string Path { get; private set; }
    }

    public class ManagementObject : IDisposable
    {
        private readonly ManagementPath m_path;

        public ManagementObject(ManagementPath path)
        {
            m_path = path;
        }

        /// <summary>Reads a property of Win32_Service.Name='name'; the stand-in keeps only Description.</summary>
        public object this[string propertyName]
        {
            get
            {
                if (!m_path.Path.StartsWith("Win32_Service.Name=", StringComparison.OrdinalIgnoreCase) || propertyName != "Description")
                {
                    throw new NotSupportedException("Only Win32_Service's Description is kept: " + m_path.Path);
                }
                string description = HostsFolder.Service(m_path.Path.Split('\'')[1])[2];
                return string.IsNullOrEmpty(description) ? null : description;
            }
        }

        public void Dispose()
        {
        }
    }
}
