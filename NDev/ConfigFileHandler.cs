/*
 * Reads and writes the XML lists of solutions, services and service groups, and dependent
 * assemblies and files, all kept in a Config folder beside the executable. Each loader fills a
 * dictionary passed in by the caller and returns collected warning and error text, which is empty
 * when there is nothing to report. Which failures go into that text and which are thrown differs
 * per method. LoadServiceGroupsList resolves group members against an already filled dictionary of
 * ManagedService objects. The save methods rewrite a whole file in the same layout the loaders
 * read.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.IO;

namespace Renravo.NDev
{
    /// <summary>
    /// Helper class to manage the external Xml files.
    /// Controls disk IO
    /// </summary>
    public class ConfigFileHandler
    {
        #region constructors
        /// <summary>
        /// Private constructor: every member is static, so no instance is needed.
        /// </summary>
        private ConfigFileHandler()
        { }
        #endregion

 
        #region properties

        /// <summary>
        /// Each filename property rebuilds its path on every read from the startup folder, a Config
        /// subfolder and a settings value; for example, the setting Services.xml gives
        /// &lt;startup&gt;\Config\Services.xml.
        /// </summary>
        public static string SERVICE_LIST_FILENAME
        {
            get { return Path.Combine(Application.StartupPath, Path.Combine("Config", Properties.Settings.Default.ServiceListFilename)); }
        }

        public static string SOLUTION_LIST_FILENAME
        {
            get { return Path.Combine(Application.StartupPath, Path.Combine("Config", Properties.Settings.Default.SoluionListFilename)); }
        }

        public static string DEPENDENT_ASSEMBLIES_LIST_FILENAME
        {
            get { return Path.Combine(Application.StartupPath, Path.Combine("Config", Properties.Settings.Default.DependentAssembliesListFilename)); }
        }


        /// <summary>
        /// Fallback key for solutions and dependent assemblies whose XML gives no publicKey
        /// attribute, read from the user-scoped settings on each access.
        /// </summary>
        public static string DEFAULT_ASSEMBLY_KEY
        {
            get { return Renravo.NDev.Properties.Settings.Default.DefaultAssemblyKey; }
        }
        #endregion

        #region public Members

        /// <summary>
        /// Rebuilds solnList from the solution XML, one entry per solutions/solution node, keyed by
        /// its name attribute. Problems are appended to the returned text rather than thrown, and a
        /// bad node is skipped without stopping the rest.
        /// </summary>
        public static string LoadSolutionsList(System.Collections.Generic.Dictionary<string, Solution> solnList)
        {
            // Clearing first makes a reload replace the previous contents instead of merging with
            // them.
            if (solnList.Count > 0)
            {
                solnList.Clear();
            }

            string errorMsg = string.Empty;


            #region Solution List
            XmlDocument xmlSolnListDoc = new XmlDocument();
            // With no resolver, no external DTDs or entities are fetched during Load; the other
            // loaders do the same.
            xmlSolnListDoc.XmlResolver = null;
            try
            {
                xmlSolnListDoc.Load(ConfigFileHandler.SOLUTION_LIST_FILENAME);
            }
            catch (Exception e)
            {
                // A load failure is only recorded, and processing continues. If nothing was
                // loaded, the loop below finds no nodes and solnList stays empty.
                errorMsg += string.Format("Error loading solution XML file '{0}'. Exception:{1}", ConfigFileHandler.SOLUTION_LIST_FILENAME, e.ToString());
            }

            foreach (XmlNode solnNode in xmlSolnListDoc.SelectNodes("solutions/solution"))
            {
                try
                {
                    // A missing name attribute throws NullReferenceException here, which the catch
                    // below turns into a skipped solution with an empty name in the message.
                    string name = solnNode.Attributes["name"].Value;
                    string publicKey = ConfigFileHandler.DEFAULT_ASSEMBLY_KEY;
                    bool forceLatestVersion = false;
                    string redirectVersion = string.Empty;
 
                    XmlNode assembliesNode = solnNode.SelectSingleNode("assemblies");
                    // Without an assemblies element the default key is used and no message is
                    // recorded. A message is added only when the element exists but lacks
                    // publicKey.
                    if (assembliesNode != null)
                    {
                        if (assembliesNode.Attributes["publicKey"] != null)
                        {
                            publicKey = assembliesNode.Attributes["publicKey"].Value;
                        }
                        else
                        {
                            errorMsg += string.Format("No 'publicKey' attribute is found for the solution node '{0}'.", name);
                        }


                        if (assembliesNode.Attributes["redirectToLatest"] != null)
                        {
                            // Convert.ToBoolean accepts "true" or "false" in any case. Other text
                            // throws FormatException, which skips the whole solution.
                            forceLatestVersion = Convert.ToBoolean(assembliesNode.Attributes["redirectToLatest"].Value);
                        }
                        // redirectToLatest takes precedence over redirectVersion whatever their
                        // order in the XML; for example, redirectToLatest="true" with
                        // redirectVersion="1.2" drops the version and records a message.
                        if (assembliesNode.Attributes["redirectVersion"] != null)
                        {
                            if (!forceLatestVersion)
                            {
                                redirectVersion = assembliesNode.Attributes["redirectVersion"].Value;
                            }
                            else
                            {
                                errorMsg += string.Format("Ignored 'redirectVersion' attribute for Solution '{0}'. This cannot be set if the 'redirectToLatest' attribute is set.", name);   
                            }
                        }
                    }

                    List<string> assemblies = new List<string>();
                    foreach (XmlNode node in solnNode.SelectNodes("assemblies/assembly"))
                    {
                        assemblies.Add(node.InnerText);
                    }

                    List<ManagedSolutionWeb> webs = new List<ManagedSolutionWeb>();
                    // All three attributes are required; if any one is missing, the whole solution
                    // is skipped, not just this web.
                    foreach (XmlNode soln in solnNode.SelectNodes("webs/web"))
                    {
                        string virtualPath = soln.Attributes["virtualPath"].Value;
                        string releasePath = soln.Attributes["releasePath"].Value;
                        string debugPath = soln.Attributes["debugPath"].Value;
                        ManagedSolutionWeb web = new ManagedSolutionWeb(virtualPath, releasePath, debugPath);
                        webs.Add(web);
                    }
                  

                    List<string> dependentSolutions = new List<string>();
                    foreach (XmlNode node in solnNode.SelectNodes("dependentSolutions/solution"))
                    {
                        dependentSolutions.Add(node.InnerText);
                    }

                    // Picks the Solution overload: the bool one when redirecting to latest,
                    // otherwise the redirectVersion string, which is empty when the attribute was
                    // absent.
                    if (forceLatestVersion)
                    {
                        solnList.Add(name, new Solution(name, assemblies, webs, publicKey, dependentSolutions, forceLatestVersion));
                    }
                    else
                    {
                        solnList.Add(name, new Solution(name, assemblies, webs, publicKey, dependentSolutions, redirectVersion));
                    }
                }
                catch (Exception e)
                {
                    // Catches anything per solution, including the ArgumentException Add throws
                    // for a repeated name, so the first solution with that name is kept. The name
                    // is re-read with a null check because its absence may be what failed.
                    errorMsg += string.Format("Error loading solution '{0}' from the solution list XML. Solution skipped. Exception:{1}", solnNode.Attributes["name"] == null ? string.Empty : solnNode.Attributes["name"].Value, e.ToString());
                }


            }

            #endregion

            return errorMsg;
        }


        /// <summary>
        /// Adds name-to-svcName pairs to svcsList without clearing it first. Nodes missing either
        /// attribute are skipped with a message, but a Load failure propagates out of the method.
        /// </summary>
        public static string LoadServicesList(System.Collections.Generic.Dictionary<string, string> svcsList)
        {
            string errorMsg = string.Empty;

            #region Services List
            XmlDocument xmlSvcListDoc = new XmlDocument();
            xmlSvcListDoc.XmlResolver = null;
            xmlSvcListDoc.Load(ConfigFileHandler.SERVICE_LIST_FILENAME);


            foreach (XmlNode svcNode in xmlSvcListDoc.SelectNodes("services/service"))
            {
                string name;
                string svcName;
                if (svcNode.Attributes["name"] != null)
                {
                    name = svcNode.Attributes["name"].Value;
                }
                else
                {
                    errorMsg += "Invalid service node found. Missing 'name' attribute. Node skipped.";
                    continue;
                }
                if (svcNode.Attributes["svcName"] != null)
                {
                    svcName = svcNode.Attributes["svcName"].Value;
                }
                else
                {
                    errorMsg += string.Format("Invalid service node '{0}' found. Missing 'svcName' attribute. Node skipped.", name);
                    continue;
                }

                // A name already present in svcsList makes Add throw ArgumentException, which is
                // not caught here.
                svcsList.Add(name, svcName);

            }
            #endregion

            return errorMsg;
        }

        /// <summary>
        /// Clears and refills svcGroups from the services/serviceGroup nodes. services must already
        /// hold entries keyed by the name attribute that group members use. A group or member
        /// without a name attribute, a repeated group name, or a Load failure throws out of the
        /// method.
        /// </summary>
        public static string LoadServiceGroupsList(System.Collections.Generic.Dictionary<string, ManagedServiceGroup> svcGroups, ref System.Collections.Generic.Dictionary<string,ManagedService> services)
        {
            if (svcGroups.Count > 0)
            {
                svcGroups.Clear();
            }

            string errorMsg = string.Empty;

            #region Services List
            XmlDocument xmlSvcListDoc = new XmlDocument();
            xmlSvcListDoc.XmlResolver = null;
            xmlSvcListDoc.Load(ConfigFileHandler.SERVICE_LIST_FILENAME);

            foreach (XmlNode svcGroupNode in xmlSvcListDoc.SelectNodes("services/serviceGroup"))
            {
                string groupName = svcGroupNode.Attributes["name"].Value;

                List<ManagedService> svcsList = new List<ManagedService>();
                foreach (XmlNode svcNode in svcGroupNode.SelectNodes("service"))
                {
                    // Unknown names are dropped silently; for example, a group listing "A" and "B"
                    // when services holds only "A" gets one member.
                    if (services.ContainsKey(svcNode.Attributes["name"].Value))
                    {
                        svcsList.Add(services[svcNode.Attributes["name"].Value]);
                    }    
                }

                svcGroups.Add(groupName, new ManagedServiceGroup(groupName, svcsList));
            }
            #endregion

            return errorMsg;
        }

        /// <summary>
        /// Overwrites the service file with every service first and then every group, encoded with
        /// Encoding.Default, the system's ANSI code page on .NET Framework.
        /// </summary>
        public static void SaveServiceAndServiceGroupList(System.Collections.Generic.Dictionary<string, ManagedServiceGroup> svcGroups, System.Collections.Generic.Dictionary<string, ManagedService> services)
        {
            XmlTextWriter docWriter = new XmlTextWriter(ConfigFileHandler.SERVICE_LIST_FILENAME, Encoding.Default);
            docWriter.Formatting = Formatting.Indented;

            try
            {
                docWriter.WriteStartDocument();
                docWriter.WriteStartElement("services"); // Root

                foreach (string key in services.Keys)
                {
                    ManagedService item = services[key];
                    docWriter.WriteStartElement("service");
                    // The name attribute takes DisplayName and svcName takes ServiceName, which
                    // are the two attributes LoadServicesList reads back.
                    docWriter.WriteAttributeString("name", item.DisplayName);
                    docWriter.WriteAttributeString("svcName", item.ServiceName);
                    docWriter.WriteEndElement();
                }

                foreach (string key in svcGroups.Keys)
                {
                    ManagedServiceGroup item = svcGroups[key];

                    docWriter.WriteStartElement("serviceGroup");
                    docWriter.WriteAttributeString("name", item.Name);
                    
                    foreach (ManagedService svc in item.Services)
                    {
                        // Group members carry only their name, which LoadServiceGroupsList uses as
                        // the lookup key into services.
                        docWriter.WriteStartElement("service");
                        docWriter.WriteAttributeString("name", svc.DisplayName);
                        docWriter.WriteEndElement();
                    }

                    docWriter.WriteEndElement();    
                }


                docWriter.WriteEndElement();
                docWriter.WriteEndDocument();
            }
            finally
            {
                // Closing in finally releases the file handle even when writing throws.
                docWriter.Close();
            }

        }

        /// <summary>
        /// Fills dependentAssemblyList from dependencies/dependentAssemblies/assembly nodes and
        /// dependentFileList from dependencies/dependentFiles/file nodes, using one document for
        /// both. Node errors are returned as text.
        /// </summary>
        public static string LoadDependenciesList(System.Collections.Generic.Dictionary<string, DependentAssembly> dependentAssemblyList, System.Collections.Generic.Dictionary<string, string> dependentFileList)
        {
            string errorMsg = string.Empty;

            #region dependent Assemblies list

            XmlDocument xmlSvcListDoc = new XmlDocument();
            xmlSvcListDoc.XmlResolver = null;
            // Load runs before either dictionary is cleared, so a Load exception propagates and
            // leaves both dictionaries as they were.
            xmlSvcListDoc.Load(ConfigFileHandler.DEPENDENT_ASSEMBLIES_LIST_FILENAME);

            if (dependentAssemblyList.Count > 0)
            {
                dependentAssemblyList.Clear();
            }
            try
            {
                // One try spans the whole loop, so the first failing node (for example a missing
                // name or a repeated name) stops it. Entries added before that node stay.
                foreach (XmlNode assemblyNode in xmlSvcListDoc.SelectNodes("dependencies/dependentAssemblies/assembly"))
                {
                    string assemblyName = assemblyNode.Attributes["name"].Value;
                    string availableLocation = string.Empty;

                    XmlNode availableLocationNode = assemblyNode.SelectSingleNode("availableLocation");
                    if (availableLocationNode != null)
                    {
                        availableLocation = availableLocationNode.InnerText;
                    }

                    List<string> files = new List<string>();
                    foreach (XmlNode fileNode in assemblyNode.SelectNodes("files/file"))
                    {
                        files.Add(fileNode.InnerText);
                    }
                    string publicKey = ConfigFileHandler.DEFAULT_ASSEMBLY_KEY;

                    if (assemblyNode.Attributes["publicKey"] != null)
                    {
                        publicKey = assemblyNode.Attributes["publicKey"].Value;
                    }
                    else
                    {
                        errorMsg += string.Format("No 'publicKey' attribute is found for the assemblies '{0}'.", assemblyName);
                    }


                    dependentAssemblyList.Add(assemblyName, new DependentAssembly(assemblyName, availableLocation, files, publicKey));

                }
            }
            catch (Exception e)
            {
                errorMsg += "Unknown error loading dependent assemblies list from XML. Exception:" + e.ToString();
            }

            #endregion

            #region dependent files list
            if (dependentFileList.Count > 0)
            {
                dependentFileList.Clear();
            }

            try
            {
                // Each path is split into file name (key) and folder (value); for example,
                // lib\a.dll gives key a.dll and value lib. The same file name in two folders
                // throws on Add, which is caught and stops the remaining files.
                foreach (XmlNode fileNode in xmlSvcListDoc.SelectNodes("dependencies/dependentFiles"))
                {
                    foreach (XmlNode item in fileNode.SelectNodes("file"))
                    {
                        dependentFileList.Add(Path.GetFileName(item.InnerText), Path.GetDirectoryName(item.InnerText));
                    }
                }
            }
            catch (Exception e)
            {
                errorMsg += "Unknown error loading dependent files list from XML. Exception:" + e.ToString();
            }

            #endregion

            return errorMsg;
        }

        /// <summary>
        /// Overwrites the dependencies file with the assemblies section first and then the files
        /// section, the same nesting LoadDependenciesList reads.
        /// </summary>
        public static void SaveDependenciesList(System.Collections.Generic.Dictionary<string, DependentAssembly> dependentAssemblyList, System.Collections.Generic.Dictionary<string, string> dependentFileList)
        {
            XmlTextWriter docWriter = new XmlTextWriter(ConfigFileHandler.DEPENDENT_ASSEMBLIES_LIST_FILENAME, Encoding.Default);
            docWriter.Formatting = Formatting.Indented;

            try
            {
                docWriter.WriteStartDocument();
                docWriter.WriteStartElement("dependencies"); // Root

                docWriter.WriteStartElement("dependentAssemblies");
                foreach (string key in dependentAssemblyList.Keys)
                {
                    DependentAssembly item = dependentAssemblyList[key];
                    docWriter.WriteStartElement("assembly");
                    docWriter.WriteAttributeString("name", item.Name);
                    // An empty key is left out. The next load then substitutes
                    // DEFAULT_ASSEMBLY_KEY and records a message.
                    if (!string.IsNullOrEmpty(item.PublicKey))
                    {
                        docWriter.WriteAttributeString("publicKey", item.PublicKey);
                    }
                    docWriter.WriteStartElement("files");
                    foreach (string file in item.Filenames)
                    {
                        docWriter.WriteStartElement("file");
                        docWriter.WriteValue(file);
                        docWriter.WriteEndElement();
                    }
                    docWriter.WriteEndElement();
                    // The element is always written, so an empty location reads back as empty
                    // InnerText.
                    docWriter.WriteStartElement("availableLocation");
                    docWriter.WriteValue(item.AvailableLocation);
                    docWriter.WriteEndElement();
                    docWriter.WriteEndElement();

                }
                docWriter.WriteEndElement();

                docWriter.WriteStartElement("dependentFiles");
                foreach (string key in dependentFileList.Keys)
                {
                    docWriter.WriteStartElement("file");
                    // Rejoins folder and file name; an entry loaded from a bare a.dll has an empty
                    // folder, and Path.Combine("", "a.dll") gives back a.dll.
                    docWriter.WriteValue(Path.Combine(dependentFileList[key], key));
                    docWriter.WriteEndElement();
                }
                docWriter.WriteEndElement();

                docWriter.WriteEndElement();
                docWriter.WriteEndDocument();
            }
            finally
            {
                docWriter.Close();
            }

        }
        #endregion


    }
}
