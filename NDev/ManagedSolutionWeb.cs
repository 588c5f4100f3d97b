/*
 * Holds the virtual path and the release and debug folder paths of one web entry, exposed through
 * plain get and set properties.
 */
using System;

namespace Renravo.NDev
{
    public class ManagedSolutionWeb
    {
        private string m_releasePath;
        private string m_virtualPath;
        private string m_debugPath;

        public ManagedSolutionWeb(string virtualPath, string releasePath, string debugPath)
        {
            m_virtualPath = virtualPath;
            // Trailing backslashes are trimmed only in the constructor, so C:\web\bin\ becomes
            // C:\web\bin; values assigned later through the setters are kept as given.
            m_releasePath = releasePath.TrimEnd(new char[] { '\\' });
            m_debugPath = debugPath.TrimEnd(new char[] { '\\' });
        }
        
        public string VirtualPath
        {
            get { return m_virtualPath; }
            set { m_virtualPath = value; }
        }

        public string ReleasePath
        {
            get { return m_releasePath; }
            set { m_releasePath = value; }
        }

        public string DebugPath
        {
            get { return m_debugPath; }
            set { m_debugPath = value; }
        }
    }
}
