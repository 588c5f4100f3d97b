/*
 * Holds one dependent assembly entry as the dependency XML loader builds it and the saver writes
 * it.
 */
using System.Collections.Generic;

namespace Renravo.NDev
{
    public class DependentAssembly
    {
        private List<string> m_filenames = new List<string>();
        private string m_name;
        private string m_availableLocation;
        private string m_publicKey;

        public DependentAssembly(string name, string availableLocation, List<string> filenames, string publicKey)
        {
            m_name = name;
            m_availableLocation = availableLocation;
            // AddRange copies the items, so later changes to the caller's list do not show here.
            m_filenames.AddRange(filenames);
            m_publicKey = publicKey;
        }

        public string Name
        {
            get { return m_name; }
        }

        public string AvailableLocation
        {
            get { return m_availableLocation; }
        }


        /// <summary>
        /// Returns the internal list itself, so callers that change it change this entry.
        /// </summary>
        public System.Collections.Generic.List<string> Filenames
        {
            get { return m_filenames; }
        }

        public string PublicKey
        {
            get { return m_publicKey; }
        }
    }

}
