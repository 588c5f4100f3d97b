/*
 * Holds one solution's assemblies, IIS webs, public key token and dependency names, along with how
 * its redirects should be set. It is the input to MachineConfigController and
 * ManagedWebsController. The assembly redirect state is read from the machine configuration once,
 * at construction, and is kept in a settable field. The web state is asked of IIS on every read.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.ServiceProcess;
using System.Management;
using System.Windows.Forms;

namespace Renravo.NDev
{
	public class Solution
	{
		private string m_name;
		private List<string> m_assemblies;
		private List<ManagedSolutionWeb> m_webs;
		private List<string> m_dependentSolutionNames;
		private string m_publicKey;
		private bool m_assembliesRedirected;

		private string m_redirectVersion;
		private bool m_redirectToLatest;

		public Solution(string name, List<string> assemblies, List<ManagedSolutionWeb> webs, string publicKey, List<string> dependentSolutionNames)
		{
			m_name = name;
			m_assemblies = assemblies;
			m_webs = webs;
			m_publicKey = publicKey;
			m_dependentSolutionNames = dependentSolutionNames;

			// Reads the machine configuration during construction, so creating a Solution does
			// file I/O, and later edits to the file are not reflected unless AssembliesRedirected
			// is set.
			m_assembliesRedirected = MachineConfigController.IsAssembliesRedirected(assemblies);

			m_redirectToLatest = false;
		}

		/// <summary>
		/// Setting the version to an empty string makes RedirectVersion return the default from
		/// settings.
		/// </summary>
		public Solution(string name, List<string> assemblies, List<ManagedSolutionWeb> webs, string publicKey, List<string> dependentSolutionNames, bool redirectToLatest)
			: this(name, assemblies, webs, publicKey, dependentSolutionNames)
		{
			m_redirectToLatest = redirectToLatest;

			m_redirectVersion = string.Empty;
		}

		public Solution(string name, List<string> assemblies, List<ManagedSolutionWeb> webs, string publicKey, List<string> dependentSolutionNames, string redirectVersion)
			: this(name, assemblies, webs, publicKey, dependentSolutionNames)
		{
			m_redirectToLatest = false;

			m_redirectVersion = redirectVersion;
		}

		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}
		}

		public List<string> Assemblies
		{
			get
			{
				return m_assemblies;
			}
			set
			{
				m_assemblies = value;
			}
		}

		public List<ManagedSolutionWeb> Webs
		{
			get
			{
				return m_webs;
			}
			set
			{
				m_webs = value;
			}
		}

		public List<string> DependentSolutionNames
		{
			get
			{
				return m_dependentSolutionNames;
			}
			set
			{
				m_dependentSolutionNames = value;
			}
		}

		public string PublicKey
		{
			get
			{
				return m_publicKey;
			}
			set
			{
				m_publicKey = value;
			}
		}

		#region redirection indicators

		public bool AssembliesRedirected
		{
			get
			{
				return m_assembliesRedirected;
			}
			set
			{
				m_assembliesRedirected = value;
			}
		}

		/// <summary>
		/// Not cached: each read queries IIS for every web in the solution.
		/// </summary>
		public bool WebsRedirected
		{
			get
			{
                try
                {
					return (ManagedWebsController.IsWebsRedirected(m_webs));
                }
                catch (ApplicationException)
                {
                    return true;
                }
			}
		}
		#endregion

		#region redirection control

		/// <summary>
		/// Only an empty string triggers the fallback. A solution built with redirectToLatest
		/// therefore reports DEFAULT_REDIRECT_VERSION, and SetAssemblyRedirect(Solution, bool)
		/// writes that version.
		/// </summary>
		public string RedirectVersion
		{
			get
			{
				if (m_redirectVersion == string.Empty)
				{
					return MachineConfigController.DEFAULT_REDIRECT_VERSION;
				}

				return m_redirectVersion;
			}
			set
			{
				m_redirectVersion = value;
			}
		}

		public bool RedirectToLatestVersion
		{
			get
			{
				return m_redirectToLatest;
			}
			set
			{
				m_redirectToLatest = value;
			}
		}
		#endregion
	}
}
