/*
 * Reads and edits the assembly binding redirects in the machine-wide .NET configuration file,
 * found under configuration/runtime/assemblyBinding in the asm.v1 namespace. Every query and every
 * edit reloads the file from disk through GetMachineConfigXml, so only the file path is cached.
 * The queries walk the dependentAssembly entries and match on the assemblyIdentity name attribute.
 * SetAssemblyRedirect first removes all entries for the given names, then, unless redirects are
 * being turned off, appends one new entry per name and saves the whole document back to the same
 * path.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Configuration;
using System.Xml;
using System.ServiceProcess;
using System.Management;
using System.Windows.Forms;

namespace Renravo.NDev
{
	public class MachineConfigController
	{
		#region Static methods and properties
		/// <summary>
		/// Private so the class is used only through its static members.
		/// </summary>
		private MachineConfigController()
		{
		}

		/// <summary>
		/// Comes from application settings; Solution.RedirectVersion falls back to it when its own
		/// version is an empty string.
		/// </summary>
		public static string DEFAULT_REDIRECT_VERSION
		{
			get
			{
				return Properties.Settings.Default.DefaultRedirectVersion;
			}
		}

        /// <summary>
        /// Filled on first read of MachineConfigPath and reused afterwards, so the location is
        /// looked up only once per process.
        /// </summary>
        static string m_machineConfigPath = null;
		public static string MachineConfigPath
		{
			get
			{
				if (m_machineConfigPath == null)
				{
					Configuration oM = ConfigurationManager.OpenMachineConfiguration();
					m_machineConfigPath = oM.FilePath;
				}
				return m_machineConfigPath;
			}
		}

		public static XmlDocument GetMachineConfigXml()
		{
			XmlDocument doc = new XmlDocument();
			// With no resolver, loading does not fetch external DTDs or entities referenced by the
			// file.
			doc.XmlResolver = null;
			doc.Load(MachineConfigPath);

			return doc;
		}
		public static bool IsAssembliesRedirected(Solution soln)
		{
			return IsAssembliesRedirected(soln.Assemblies);
		}

		public static bool IsAssemblyRedirected(string assemblyName)
		{
			return IsAssembliesRedirected(new List<string>(new string[] { assemblyName }));
		}

		/// <summary>
		/// Returns true as soon as any dependentAssembly under the first assemblyBinding of runtime
		/// names one of the given assemblies, using an exact, case-sensitive match. Returns false
		/// when runtime or assemblyBinding is absent, or when nothing matches.
		/// </summary>
		public static bool IsAssembliesRedirected(List<string> assemblies)
		{
				XmlDocument doc = MachineConfigController.GetMachineConfigXml();
				XmlNode nCR = doc.SelectSingleNode("//configuration/runtime");

				if (nCR != null)
				{
					XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);

					// Redirect elements live in this namespace, so XPath must use a prefix bound
					// to it; an unprefixed name would not match them.
					string schema = "urn:schemas-microsoft-com:asm.v1";
					string schemaAlias = "asmv1";
					nsmgr.AddNamespace(schemaAlias, schema);

					XmlNode nAB = nCR.SelectSingleNode(schemaAlias + ":" + "assemblyBinding", nsmgr);
					if (nAB != null)
					{
						XmlNodeList dAs = nAB.SelectNodes(schemaAlias + ":" + "dependentAssembly", nsmgr);

						foreach (XmlNode n in dAs)
						{
							// An entry with no assemblyIdentity or no name attribute throws here,
							// and is skipped so the remaining entries are still checked.
							try
							{
								XmlNode nAI = n.SelectSingleNode(schemaAlias + ":" + "assemblyIdentity", nsmgr);
								if (assemblies.Contains(nAI.Attributes["name"].Value))
								{
									return true;
								}
							}
							catch
							{
							}
						}
					}
				}
				return false;
		}

		/// <summary>
		/// Gives the newVersion of the first entry for this assembly that has a bindingRedirect
		/// child, or an empty string when there is none.
		/// </summary>
		public static string AssembliesRedirectedVersion(string assembly)
		{
			XmlDocument doc = MachineConfigController.GetMachineConfigXml();
			XmlNode nCR = doc.SelectSingleNode("//configuration/runtime");
			
			if (nCR != null)
			{
				XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);

				string schema = "urn:schemas-microsoft-com:asm.v1";
				string schemaAlias = "asmv1";
				nsmgr.AddNamespace(schemaAlias, schema);

				XmlNode nAB = nCR.SelectSingleNode(schemaAlias + ":" + "assemblyBinding", nsmgr);
				if (nAB != null)
				{
					XmlNodeList dAs = nAB.SelectNodes(schemaAlias + ":" + "dependentAssembly", nsmgr);

					foreach (XmlNode n in dAs)
					{
						try
						{
							XmlNode nAI = n.SelectSingleNode(schemaAlias + ":" + "assemblyIdentity", nsmgr);
							if (assembly == nAI.Attributes["name"].Value)
							{
								XmlNode nBR = n.SelectSingleNode(schemaAlias + ":" + "bindingRedirect", nsmgr);
								if (nBR != null)
								{
									return nBR.Attributes["newVersion"].Value;
								}
							}
						}
						catch
						{
						}
					}
				}
			}
			return string.Empty;
		}

		public static void SetAssemblyRedirect(string assemblyName, bool redirectOff, string publicKey, string redirectVersion)
		{
			SetAssemblyRedirect(new List<string>(new string[] { assemblyName }), redirectOff, publicKey, redirectVersion);
		}

		public static void SetAssemblyRedirect(Solution soln, bool redirectOff)
		{
			SetAssemblyRedirect(soln.Assemblies, redirectOff, soln.PublicKey, soln.RedirectVersion);
		}
		/// <summary>
		/// Each call reloads, edits and saves the file, so two calls in a row each start from what
		/// the previous one wrote.
		/// </summary>
		public static void SetAssemblyRedirect(List<string> assemblies, bool redirectOff, string publicKey, string redirectVersion)
		{
			XmlDocument doc = MachineConfigController.GetMachineConfigXml();
			XmlNode nCR = doc.SelectSingleNode("//configuration/runtime");

			// Adds runtime as the last child of configuration when missing; this needs a
			// configuration element to exist.
			if (nCR == null)
			{
				nCR = doc.CreateNode(XmlNodeType.Element, "runtime", null);
				doc.SelectSingleNode("//configuration").AppendChild(nCR);
			}

			XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);

			string schema = "urn:schemas-microsoft-com:asm.v1";
			string schemaAlias = "asmv1";
			nsmgr.AddNamespace(schemaAlias, schema);

			// The leading // searches the whole document for an assemblyBinding, not only the
			// children of runtime.
			XmlNode nAB = nCR.SelectSingleNode("//asmv1:assemblyBinding", nsmgr);
			if (nAB == null)
			{
				// Created in the asm.v1 namespace so it is written with that namespace and matches
				// later prefixed queries.
				nAB = doc.CreateNode(XmlNodeType.Element, "assemblyBinding", schema);
				nCR.AppendChild(nAB);
			}

			// Old entries are cleared for every name first, so turning a redirect on again
			// replaces it and never leaves two entries for one assembly.
			foreach (string assembly in assemblies)
			{
				ClearBindingRedirects(nAB, nsmgr, assembly, schemaAlias);
			}
			// With redirectOff set, the names are left with no entries at all, and the
			// assemblyBinding element stays even if it is now empty.
			if (!redirectOff)
			{
				foreach (string assembly in assemblies)
				{
					AddBindingRedirect(nAB, nsmgr, assembly, schema, publicKey, redirectVersion);
				}
			}
			doc.Save(MachineConfigPath);
		}

		/// <summary>
		/// Collects the matching nodes first and removes them afterwards, so the node list is not
		/// changed while it is being walked. The query uses the asmv1 prefix, so that prefix must
		/// be bound in namespaceManager.
		/// </summary>
		static void ClearBindingRedirects(XmlNode assemblyBindingNode, XmlNamespaceManager namespaceManager, string assembly, string schemaAlias)
		{
			List<XmlNode> nodes = new List<XmlNode>();
			foreach (XmlNode n in assemblyBindingNode.SelectNodes("asmv1:dependentAssembly", namespaceManager))
			{
				try
				{
					XmlNode nAI = n.SelectSingleNode("asmv1:assemblyIdentity", namespaceManager);
					if (nAI.Attributes["name"].Value == assembly)
					{
						nodes.Add(n);
					}
				}
				catch
				{
				}
			}

			foreach (XmlNode node in nodes)
			{
				assemblyBindingNode.RemoveChild(node);
			}
		}

		/// <summary>
		/// Appends one dependentAssembly containing an assemblyIdentity and a bindingRedirect. The
		/// child elements take the schema namespace so they belong to the binding's namespace,
		/// while their attributes carry no namespace.
		/// </summary>
		private static void AddBindingRedirect(XmlNode assemblyBindingNode, XmlNamespaceManager namespaceManager, string assembly, string schema, string publicKey, string redirectVersion)
		{
			XmlNode nDA = assemblyBindingNode.OwnerDocument.CreateElement("dependentAssembly", schema);
			assemblyBindingNode.AppendChild(nDA);

			XmlNode nAI = assemblyBindingNode.OwnerDocument.CreateElement("assemblyIdentity", schema);
			XmlAttribute aA = assemblyBindingNode.OwnerDocument.CreateAttribute("name");
			aA.Value = assembly;
			nAI.Attributes.Append(aA);
			aA = assemblyBindingNode.OwnerDocument.CreateAttribute("publicKeyToken");
			aA.Value = publicKey;
			nAI.Attributes.Append(aA);
			nDA.AppendChild(nAI);

			XmlNode nBR = assemblyBindingNode.OwnerDocument.CreateElement("bindingRedirect", schema);
			aA = assemblyBindingNode.OwnerDocument.CreateAttribute("oldVersion");
			aA.Value = "1.0.0.0-" + redirectVersion;
			nBR.Attributes.Append(aA);
			aA = assemblyBindingNode.OwnerDocument.CreateAttribute("newVersion");
			aA.Value = redirectVersion;
			nBR.Attributes.Append(aA);
			nDA.AppendChild(nBR);
		}
		#endregion
	}
}
