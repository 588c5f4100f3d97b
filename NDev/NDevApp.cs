/*
 * Runs a main window that, on Load, reads services, service groups, solutions and dependent
 * assemblies through ConfigFileHandler, shows them in three list views and acts on them through
 * ManagedServiceController, MachineConfigController and ManagedWebsController. Loads and most
 * actions go through Report, so a returned message or a thrown exception goes to a reused error
 * dialog and the window keeps working. Service actions run on a thread-pool thread while the UI is
 * disabled, then marshal back to refill the list and enable it again. Plug-ins share this host,
 * follow its enabled state and refresh when the working folder or solutions change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Renravo.NDev.Properties;

namespace Renravo.NDev
{
    /// <summary>
    /// The main window: managed services and their groups, solutions switched between debug and
    /// release, and dependent assemblies. It is the plug-ins' host and animates its icon while
    /// services are being started, stopped, restarted or killed.
    /// </summary>
    public class NDevApp : System.Windows.Forms.Form, Interfaces.IHost
    {
        /// <summary>
        /// Keyed by display name, as ManagedService.Children and the saved service groups expect.
        /// </summary>
        public static Dictionary<string, ManagedService> ManagedServices = new Dictionary<string, ManagedService>();

        /// <summary>
        /// The animation cycles through these three frames; the saved application icon is not one
        /// of them.
        /// </summary>
        private static readonly Icon[] ANIMATION_ICONS = new Icon[] { SystemIcons.Information, SystemIcons.Warning, SystemIcons.Question };

        /// <summary>
        /// Group name to group; the group list box shows these keys and RunServicesAction looks the
        /// selected key up here.
        /// </summary>
        private Dictionary<string, ManagedServiceGroup> m_serviceGroups = new Dictionary<string, ManagedServiceGroup>();
        private Dictionary<string, Solution> m_solutions = new Dictionary<string, Solution>();
        private Dictionary<string, DependentAssembly> m_dependentAssemblies = new Dictionary<string, DependentAssembly>();
        /// <summary>
        /// Loaded and saved together with m_dependentAssemblies by ConfigFileHandler; nothing else
        /// here reads it.
        /// </summary>
        private Dictionary<string, string> m_dependentFiles = new Dictionary<string, string>();
        private List<Interfaces.IPluginable> m_plugins = new List<Interfaces.IPluginable>();
        private ErrorDialog m_errorDialog = new ErrorDialog();
        private Icon m_appIcon;
        /// <summary>
        /// Index into ANIMATION_ICONS, kept between runs, so a new animation resumes from the last
        /// frame shown.
        /// </summary>
        private int m_animationFrame;

        public NDevApp()
        {
            InitializeComponent();

            // Saved before any animation changes this.Icon, so StopAnimateIcon can put it back.
            m_appIcon = this.Icon;
            this.Size = new Size(Settings.Default.WindowsWidth, Settings.Default.WindowsHeight);
            // Setting Checked raises chkTopMost_CheckedChanged when the value changes, which
            // applies TopMost to the window as well.
            chkTopMost.Checked = Settings.Default.TopMost;
            txtWorkingFolder.Text = Settings.Default.WorkingFolder;
            ManagedServiceController.Parent = this;
        }

        #region IHost

        public void EnableAppUI()
        {
            SetAppUIEnabled(true);
        }

        public void DisableAppUI()
        {
            SetAppUIEnabled(false);
        }

        public string WorkingFolder
        {
            get { return Settings.Default.WorkingFolder; }
            // Saving the setting first matters: FillSolutionsList reads WorkingFolder back to work
            // out each solution's webs column.
            set
            {
                Settings.Default.WorkingFolder = value;
                txtWorkingFolder.Text = value;
                FillSolutionsList();
                RefreshPlugins();
            }
        }

        /// <summary>
        /// Called after the working folder changes or solutions are reloaded, so plug-ins can
        /// redraw from the new state.
        /// </summary>
        private void RefreshPlugins()
        {
            foreach (Interfaces.IPluginable plugin in m_plugins)
            {
                plugin.RefreshUI();
            }
        }

        /// <summary>
        /// Plug-in tabs sit inside tabMain and are disabled with it; each plug-in also gets
        /// EnableUI or DisableUI for its own state.
        /// </summary>
        private void SetAppUIEnabled(bool enabled)
        {
            tabMain.Enabled = enabled;
            txtWorkingFolder.Enabled = enabled;
            btnWorkingFolder.Enabled = enabled;
            chkTopMost.Enabled = enabled;
            foreach (Interfaces.IPluginable plugin in m_plugins)
            {
                if (enabled)
                {
                    plugin.EnableUI();
                }
                else
                {
                    plugin.DisableUI();
                }
            }
        }

        /// <summary>
        /// Each type that implements IPluginable in an assembly in the plug-ins folder is created,
        /// handed this window as its host and, when it is a control, shown on a tab of its own.
        /// </summary>
        private string LoadPlugins()
        {
            // The folder is relative to the executable's folder; a missing folder is no error and
            // yields an empty message.
            string folder = Path.Combine(Application.StartupPath, Settings.Default.PluginsPath);
            if (!Directory.Exists(folder))
            {
                return string.Empty;
            }
            foreach (string file in Directory.GetFiles(folder, "*.dll"))
            {
                // A file that fails to load throws, which Report turns into an error and which
                // stops the remaining files from loading.
                foreach (Type type in Assembly.LoadFrom(file).GetExportedTypes())
                {
                    // Interfaces count as abstract, so the interface itself, if exported, is
                    // skipped; only concrete implementing types are created.
                    if (typeof(Interfaces.IPluginable).IsAssignableFrom(type) && !type.IsAbstract)
                    {
                        // Needs a public parameterless constructor; otherwise CreateInstance
                        // throws and loading stops as above.
                        Interfaces.IPluginable plugin = (Interfaces.IPluginable)Activator.CreateInstance(type);
                        plugin.Initialize(this);
                        m_plugins.Add(plugin);
                        Control control = plugin as Control;
                        if (control != null)
                        {
                            // Plug-in tabs are appended after the three built-in tabs, in file and
                            // type order.
                            TabPage page = new TabPage(plugin.DisplayName);
                            control.Dock = DockStyle.Fill;
                            page.Controls.Add(control);
                            tabMain.TabPages.Add(page);
                        }
                    }
                }
            }
            // Errors reach the caller only as exceptions, so the returned message is always empty.
            return string.Empty;
        }

        #endregion

        #region icon animation

        /// <summary>
        /// Called from whichever thread runs the services, so both calls marshal to the UI thread.
        /// </summary>
        public void StartAnimateIcon()
        {
            if (InvokeRequired)
            {
                // BeginInvoke queues the call and returns at once, so the worker thread never
                // waits for the UI thread.
                BeginInvoke(new MethodInvoker(StartAnimateIcon));
                return;
            }
            m_animateTimer.Start();
        }

        public void StopAnimateIcon()
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(StopAnimateIcon));
                return;
            }
            m_animateTimer.Stop();
            // Restores the icon captured in the constructor, whatever frame was showing.
            this.Icon = m_appIcon;
        }

        private void m_animateTimer_Tick(object sender, EventArgs e)
        {
            // Advances the frame by one per tick, every 200 ms as set in InitializeComponent: 0,
            // 1, 2, 0 and so on, so the first tick after start from 0 shows the warning icon.
            m_animationFrame = (m_animationFrame + 1) % ANIMATION_ICONS.Length;
            this.Icon = ANIMATION_ICONS[m_animationFrame];
        }

        #endregion

        #region window

        private void NDevApp_Load(object sender, EventArgs e)
        {
            // Order matters: services and groups must be loaded before FillServicesList, and
            // dependencies before FillDependenciesList; plug-ins come last so they start after the
            // built-in lists are filled. Each step is wrapped on its own, so one failure does not
            // skip the others.
            Report(LoadServices);
            FillServicesList();
            LoadSolutions();
            Report(delegate { return ConfigFileHandler.LoadDependenciesList(m_dependentAssemblies, m_dependentFiles); });
            Report(delegate { FillDependenciesList(); return string.Empty; });
            Report(LoadPlugins);
        }

        private void NDevApp_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a normal window's size is saved, so a maximized or minimized size never becomes
            // the next start size.
            if (this.WindowState == FormWindowState.Normal)
            {
                Settings.Default.WindowsWidth = this.Width;
                Settings.Default.WindowsHeight = this.Height;
            }
            // Also persists TopMost and WorkingFolder, which are only set in memory elsewhere.
            Settings.Default.Save();
        }

        private void chkTopMost_CheckedChanged(object sender, EventArgs e)
        {
            this.TopMost = chkTopMost.Checked;
            Settings.Default.TopMost = chkTopMost.Checked;
        }

        private void btnWorkingFolder_Click(object sender, EventArgs e)
        {
            // Opens the dialog at the current folder; the setter runs only on OK, so cancelling
            // changes nothing.
            m_workingFolderDialog.SelectedPath = WorkingFolder;
            if (m_workingFolderDialog.ShowDialog(this) == DialogResult.OK)
            {
                WorkingFolder = m_workingFolderDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Runs a load or an action and shows what it returns as error text, or what it throws, in
        /// the error dialog.
        /// </summary>
        private void Report(Func<string> action)
        {
            try
            {
                string errorMsg = action();
                if (!string.IsNullOrEmpty(errorMsg))
                {
                    ShowError(errorMsg);
                }
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Closing the modeless dialog disposes it, so it is created again when needed; while it
        /// stays open, new errors are added to the text already shown.
        /// </summary>
        private void ShowError(string errorMsg)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new ShowErrorDelegate(ShowError), errorMsg);
                return;
            }
            if (m_errorDialog.IsDisposed)
            {
                m_errorDialog = new ErrorDialog();
            }
            if (!m_errorDialog.Visible)
            {
                m_errorDialog.ClearText();
            }
            m_errorDialog.AddText(errorMsg, true);
            m_errorDialog.Show();
        }

        /// <summary>
        /// Called by service events from the worker thread, hence the marshal to the UI thread.
        /// </summary>
        private void UpdateStatus(string status)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new UpdateStatusDelegate(UpdateStatus), status);
                return;
            }
            lbStatus.Text = status;
        }

        /// <summary>
        /// Replaces a list's items and selects again the item whose text was selected.
        /// </summary>
        private static void ReplaceItems(ListView list, List<ListViewItem> items)
        {
            string selected = list.SelectedItems.Count > 0 ? list.SelectedItems[0].Text : null;
            list.Items.Clear();
            foreach (ListViewItem item in items)
            {
                list.Items.Add(item).Selected = item.Text == selected;
            }
        }

        #endregion

        #region services

        /// <summary>
        /// The static dictionary is emptied first so a reload cannot hit a duplicate key; each
        /// name-value pair becomes a ManagedService wired to update the status label.
        /// </summary>
        private string LoadServices()
        {
            Dictionary<string, string> services = new Dictionary<string, string>();
            ManagedServices.Clear();
            string errorMsg = ConfigFileHandler.LoadServicesList(services);
            foreach (KeyValuePair<string, string> service in services)
            {
                ManagedServices.Add(service.Key, WithStatusHandlers(new ManagedService(service.Key, service.Value)));
            }
            // Groups resolve their services from the freshly loaded dictionary; the two messages
            // are joined, so two empty results give an empty string and no error is shown.
            return errorMsg + ConfigFileHandler.LoadServiceGroupsList(m_serviceGroups, ref ManagedServices);
        }

        /// <summary>
        /// Returns the same service so the call can be used inline while building the dictionary.
        /// </summary>
        private ManagedService WithStatusHandlers(ManagedService service)
        {
            service.OnStartingService += delegate(string name) { UpdateStatus("Starting " + name); };
            service.OnStoppingService += delegate(string name) { UpdateStatus("Stopping " + name); };
            service.OnKillingService += delegate(string name) { UpdateStatus("Killing " + name); };
            return service;
        }

        private void FillServicesList()
        {
            List<ListViewItem> items = new List<ListViewItem>();
            foreach (ManagedService service in ManagedServices.Values)
            {
                string status;
                // A status that cannot be read shows the controller's missing-service keyword
                // instead of failing the whole list.
                try
                {
                    status = service.Status.ToString();
                }
                catch (InvalidOperationException)
                {
                    status = ManagedServiceController.MISSING_SERVICE_KEYWORD;
                }
                ListViewItem item = new ListViewItem(new string[] { service.DisplayName, status });
                item.Tag = service;
                items.Add(item);
            }
            ReplaceItems(lvServices, items);

            // The group list is rebuilt from the keys and the old selection is set again by value,
            // which works because the items are strings.
            object group = listGroups.SelectedItem;
            listGroups.Items.Clear();
            listGroups.Items.AddRange(m_serviceGroups.Keys.ToArray());
            listGroups.SelectedItem = group;
        }

        /// <summary>
        /// Acts on the selected service, the selected group's services or all managed services, off
        /// the UI thread, which stays locked until the statuses have been read again.
        /// </summary>
        private void RunServicesAction(Action<ICollection<ManagedService>> onServices, Action onAll)
        {
            ICollection<ManagedService> services = null;
            // With "selected service" checked but no row selected, the chain falls through to the
            // last test and returns, since "all services" is not checked; the same happens for a
            // group with no selection.
            if (rbSelectedService.Checked && lvServices.SelectedItems.Count > 0)
            {
                services = new ManagedService[] { (ManagedService)lvServices.SelectedItems[0].Tag };
            }
            else if (rbSelectedGroup.Checked && listGroups.SelectedItem != null)
            {
                // The group's own collection is passed, not a copy.
                services = m_serviceGroups[(string)listGroups.SelectedItem].Services;
            }
            else if (!rbAllServices.Checked)
            {
                return;
            }

            DisableAppUI();
            // services is null only when "all services" was chosen, which picks the parameterless
            // action.
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    if (services == null)
                    {
                        onAll();
                    }
                    else
                    {
                        onServices(services);
                    }
                }
                catch (Exception ex)
                {
                    StopAnimateIcon();
                    ShowError(ex.Message);
                }
                // Runs whether or not the action threw, so the UI is always re-enabled and shows
                // the statuses as they now are.
                BeginInvoke(new MethodInvoker(delegate
                {
                    FillServicesList();
                    EnableAppUI();
                }));
            });
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            // Each button passes the controller's overload for a collection and its parameterless
            // overload for all services.
            RunServicesAction(ManagedServiceController.StartServices, ManagedServiceController.StartServices);
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            RunServicesAction(ManagedServiceController.StopServices, ManagedServiceController.StopServices);
        }

        private void btnRestart_Click(object sender, EventArgs e)
        {
            RunServicesAction(ManagedServiceController.RestartServices, ManagedServiceController.RestartServices);
        }

        private void btnKill_Click(object sender, EventArgs e)
        {
            RunServicesAction(ManagedServiceController.KillServices, ManagedServiceController.KillServices);
        }

        private void btnEditServices_Click(object sender, EventArgs e)
        {
            // The dialog edits a copy, so cancelling leaves ManagedServices untouched and skips
            // the refresh below.
            using (ManagedServicesEditDialog dlg = new ManagedServicesEditDialog(new Dictionary<string, ManagedService>(ManagedServices)))
            {
                if (dlg.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                Report(delegate
                {
                    ManagedServices = dlg.ManagedServices;
                    foreach (ManagedService service in ManagedServices.Values)
                    {
                        WithStatusHandlers(service);
                    }
                    foreach (ManagedServiceGroup group in m_serviceGroups.Values)
                    {
                        // Each group keeps only services whose display name still exists, swapped
                        // for the new instance: a group of A and B, after B is deleted, holds only
                        // the new A.
                        group.Services = group.Services.Where(s => ManagedServices.ContainsKey(s.DisplayName)).Select(s => ManagedServices[s.DisplayName]).ToList();
                    }
                    // Saved only after groups are rebuilt, so the stored groups never name a
                    // deleted service.
                    ConfigFileHandler.SaveServiceAndServiceGroupList(m_serviceGroups, ManagedServices);
                    return string.Empty;
                });
            }
            FillServicesList();
        }

        #endregion

        #region solutions

        private void LoadSolutions()
        {
            Report(delegate { return ConfigFileHandler.LoadSolutionsList(m_solutions); });
            FillSolutionsList();
        }

        private void FillSolutionsList()
        {
            List<ListViewItem> items = new List<ListViewItem>();
            foreach (Solution soln in m_solutions.Values)
            {
                string webs;
                try
                {
                    // The webs state depends on the working folder; an exception's message is
                    // shown in the cell instead, so one bad solution does not break the list.
                    webs = ManagedWebsController.IsWebsRedirectedToDebug(soln.Webs, WorkingFolder) ? "Debug" : "Release";
                }
                catch (Exception ex)
                {
                    webs = ex.Message;
                }
                ListViewItem item = new ListViewItem(new string[] { soln.Name, soln.AssembliesRedirected ? "Redirected" : "Not redirected", webs });
                item.Tag = soln;
                items.Add(item);
            }
            ReplaceItems(lvSolutions, items);
        }

        /// <summary>
        /// Switches the selected solution and the solutions it names as dependent.
        /// </summary>
        private void SwitchSelectedSolution(bool debug)
        {
            if (lvSolutions.SelectedItems.Count == 0)
            {
                return;
            }
            Solution soln = (Solution)lvSolutions.SelectedItems[0].Tag;
            // The selected solution switches first, then each dependent by name; a name missing
            // from m_solutions throws, leaving the ones already switched as they are, and the
            // error is shown.
            Report(delegate
            {
                SwitchSolution(soln, debug);
                foreach (string name in soln.DependentSolutionNames)
                {
                    SwitchSolution(m_solutions[name], debug);
                }
                return string.Empty;
            });
            // Refilled even after an error, so partly applied switches are visible.
            FillSolutionsList();
        }

        private static void SwitchSolution(Solution soln, bool debug)
        {
            // The machine-level redirect is set before the flag and the webs, so an exception
            // there leaves the flag unchanged.
            MachineConfigController.SetAssemblyRedirect(soln, !debug);
            soln.AssembliesRedirected = debug;
            if (debug)
            {
                ManagedWebsController.ConfigureWebsDebug(soln);
            }
            else
            {
                ManagedWebsController.ConfigureWebsRelease(soln);
            }
        }

        private void btnDebug_Click(object sender, EventArgs e)
        {
            SwitchSelectedSolution(true);
        }

        private void btnRelease_Click(object sender, EventArgs e)
        {
            SwitchSelectedSolution(false);
        }

        private void btnRefreshSolutions_Click(object sender, EventArgs e)
        {
            LoadSolutions();
            RefreshPlugins();
        }

        #endregion

        #region dependent assemblies

        private void FillDependenciesList()
        {
            List<ListViewItem> items = new List<ListViewItem>();
            foreach (DependentAssembly assembly in m_dependentAssemblies.Values)
            {
                // Six values in column order: name, public key, location, GAC version, available
                // version and redirected version.
                ListViewItem item = new ListViewItem(new string[] {
                    assembly.Name,
                    assembly.PublicKey,
                    assembly.AvailableLocation,
                    AssemblyHelper.GetDotNetAssemblyGACedVersion(assembly.Name).Trim(),
                    AssemblyHelper.GetDotNetAssemblyAvailableVersion(assembly.Name, assembly.AvailableLocation).Trim(),
                    MachineConfigController.AssembliesRedirectedVersion(assembly.Name) });
                item.Tag = assembly;
                items.Add(item);
            }
            ReplaceItems(lvDependencies, items);
        }

        private void SaveDependencies()
        {
            Report(delegate
            {
                ConfigFileHandler.SaveDependenciesList(m_dependentAssemblies, m_dependentFiles);
                FillDependenciesList();
                return string.Empty;
            });
        }

        private void btnAddDependency_Click(object sender, EventArgs e)
        {
            if (m_openAssemblyDialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            string[] fileNames = m_openAssemblyDialog.FileNames;
            using (DependentAssemblyAddDialog dlg = new DependentAssemblyAddDialog())
            {
                dlg.UserSelectedName = Path.GetFileNameWithoutExtension(fileNames[0]);
                // Name defaults to the first file's name without extension and the key to the
                // handler's default; both can be edited in the dialog.
                dlg.AssembliesPublicKey = ConfigFileHandler.DEFAULT_ASSEMBLY_KEY;
                if (dlg.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                // Only file names are kept; every file is taken to live in the first file's
                // folder, stored as the location.
                List<string> files = fileNames.Select(f => Path.GetFileName(f)).ToList();
                Report(delegate
                {
                    // A name already present makes Add throw; Report shows the error and the save
                    // below writes the unchanged list.
                    m_dependentAssemblies.Add(dlg.UserSelectedName, new DependentAssembly(dlg.UserSelectedName, Path.GetDirectoryName(fileNames[0]), files, dlg.AssembliesPublicKey));
                    return string.Empty;
                });
            }
            SaveDependencies();
        }

        private void btnRemoveDependency_Click(object sender, EventArgs e)
        {
            if (lvDependencies.SelectedItems.Count > 0)
            {
                // Removes by the first column's text, the name; a name not in the dictionary
                // changes nothing but still saves.
                m_dependentAssemblies.Remove(lvDependencies.SelectedItems[0].Text);
                SaveDependencies();
            }
        }

        private void RedirectSelectedDependency(bool redirectOff)
        {
            if (lvDependencies.SelectedItems.Count == 0)
            {
                return;
            }
            DependentAssembly assembly = (DependentAssembly)lvDependencies.SelectedItems[0].Tag;
            Report(delegate
            {
                // Redirect passes false and Unredirect passes true; the list is refilled so the
                // redirected version column updates.
                MachineConfigController.SetAssemblyRedirect(assembly.Name, redirectOff, assembly.PublicKey, MachineConfigController.DEFAULT_REDIRECT_VERSION);
                FillDependenciesList();
                return string.Empty;
            });
        }

        private void btnRedirectDependency_Click(object sender, EventArgs e)
        {
            RedirectSelectedDependency(false);
        }

        private void btnUnredirectDependency_Click(object sender, EventArgs e)
        {
            RedirectSelectedDependency(true);
        }

        #endregion

        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.Windows.Forms.Label lbWorkingFolder;
        private System.Windows.Forms.TextBox txtWorkingFolder;
        private System.Windows.Forms.Button btnWorkingFolder;
        private System.Windows.Forms.CheckBox chkTopMost;
        private System.Windows.Forms.TabControl tabMain;
        private System.Windows.Forms.TabPage tabServices;
        private System.Windows.Forms.ListView lvServices;
        private System.Windows.Forms.ColumnHeader colServiceName;
        private System.Windows.Forms.ColumnHeader colServiceStatus;
        private System.Windows.Forms.Label lbGroups;
        private System.Windows.Forms.ListBox listGroups;
        private System.Windows.Forms.RadioButton rbSelectedService;
        private System.Windows.Forms.RadioButton rbSelectedGroup;
        private System.Windows.Forms.RadioButton rbAllServices;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnRestart;
        private System.Windows.Forms.Button btnKill;
        private System.Windows.Forms.Button btnEditServices;
        private System.Windows.Forms.TabPage tabSolutions;
        private System.Windows.Forms.ListView lvSolutions;
        private System.Windows.Forms.ColumnHeader colSolutionName;
        private System.Windows.Forms.ColumnHeader colAssemblies;
        private System.Windows.Forms.ColumnHeader colWebs;
        private System.Windows.Forms.Button btnDebug;
        private System.Windows.Forms.Button btnRelease;
        private System.Windows.Forms.Button btnRefreshSolutions;
        private System.Windows.Forms.TabPage tabDependencies;
        private System.Windows.Forms.ListView lvDependencies;
        private System.Windows.Forms.ColumnHeader colDependencyName;
        private System.Windows.Forms.ColumnHeader colPublicKey;
        private System.Windows.Forms.ColumnHeader colLocation;
        private System.Windows.Forms.ColumnHeader colGacVersion;
        private System.Windows.Forms.ColumnHeader colAvailableVersion;
        private System.Windows.Forms.ColumnHeader colRedirectedVersion;
        private System.Windows.Forms.Button btnAddDependency;
        private System.Windows.Forms.Button btnRemoveDependency;
        private System.Windows.Forms.Button btnRedirectDependency;
        private System.Windows.Forms.Button btnUnredirectDependency;
        private System.Windows.Forms.Label lbStatus;
        private System.Windows.Forms.Timer m_animateTimer;
        private System.Windows.Forms.OpenFileDialog m_openAssemblyDialog;
        private System.Windows.Forms.FolderBrowserDialog m_workingFolderDialog;

        /// <summary>
        /// Builds and lays out the controls and wires their events; all three lists are
        /// single-select with full-row selection, groups are sorted, "selected service" starts
        /// checked, and the timer ticks every 200 ms but is only started by StartAnimateIcon.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lbWorkingFolder = new System.Windows.Forms.Label();
            this.txtWorkingFolder = new System.Windows.Forms.TextBox();
            this.btnWorkingFolder = new System.Windows.Forms.Button();
            this.chkTopMost = new System.Windows.Forms.CheckBox();
            this.tabMain = new System.Windows.Forms.TabControl();
            this.tabServices = new System.Windows.Forms.TabPage();
            this.lvServices = new System.Windows.Forms.ListView();
            this.colServiceName = new System.Windows.Forms.ColumnHeader();
            this.colServiceStatus = new System.Windows.Forms.ColumnHeader();
            this.lbGroups = new System.Windows.Forms.Label();
            this.listGroups = new System.Windows.Forms.ListBox();
            this.rbSelectedService = new System.Windows.Forms.RadioButton();
            this.rbSelectedGroup = new System.Windows.Forms.RadioButton();
            this.rbAllServices = new System.Windows.Forms.RadioButton();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnRestart = new System.Windows.Forms.Button();
            this.btnKill = new System.Windows.Forms.Button();
            this.btnEditServices = new System.Windows.Forms.Button();
            this.tabSolutions = new System.Windows.Forms.TabPage();
            this.lvSolutions = new System.Windows.Forms.ListView();
            this.colSolutionName = new System.Windows.Forms.ColumnHeader();
            this.colAssemblies = new System.Windows.Forms.ColumnHeader();
            this.colWebs = new System.Windows.Forms.ColumnHeader();
            this.btnDebug = new System.Windows.Forms.Button();
            this.btnRelease = new System.Windows.Forms.Button();
            this.btnRefreshSolutions = new System.Windows.Forms.Button();
            this.tabDependencies = new System.Windows.Forms.TabPage();
            this.lvDependencies = new System.Windows.Forms.ListView();
            this.colDependencyName = new System.Windows.Forms.ColumnHeader();
            this.colPublicKey = new System.Windows.Forms.ColumnHeader();
            this.colLocation = new System.Windows.Forms.ColumnHeader();
            this.colGacVersion = new System.Windows.Forms.ColumnHeader();
            this.colAvailableVersion = new System.Windows.Forms.ColumnHeader();
            this.colRedirectedVersion = new System.Windows.Forms.ColumnHeader();
            this.btnAddDependency = new System.Windows.Forms.Button();
            this.btnRemoveDependency = new System.Windows.Forms.Button();
            this.btnRedirectDependency = new System.Windows.Forms.Button();
            this.btnUnredirectDependency = new System.Windows.Forms.Button();
            this.lbStatus = new System.Windows.Forms.Label();
            this.m_animateTimer = new System.Windows.Forms.Timer(this.components);
            this.m_openAssemblyDialog = new System.Windows.Forms.OpenFileDialog();
            this.m_workingFolderDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.tabMain.SuspendLayout();
            this.tabServices.SuspendLayout();
            this.tabSolutions.SuspendLayout();
            this.tabDependencies.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbWorkingFolder
            // 
            this.lbWorkingFolder.AutoSize = true;
            this.lbWorkingFolder.Location = new System.Drawing.Point(8, 11);
            this.lbWorkingFolder.Name = "lbWorkingFolder";
            this.lbWorkingFolder.Size = new System.Drawing.Size(79, 13);
            this.lbWorkingFolder.TabIndex = 0;
            this.lbWorkingFolder.Text = "Working folder:";
            // 
            // txtWorkingFolder
            // 
            this.txtWorkingFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtWorkingFolder.Location = new System.Drawing.Point(90, 8);
            this.txtWorkingFolder.Name = "txtWorkingFolder";
            this.txtWorkingFolder.ReadOnly = true;
            this.txtWorkingFolder.Size = new System.Drawing.Size(186, 20);
            this.txtWorkingFolder.TabIndex = 1;
            // 
            // btnWorkingFolder
            // 
            this.btnWorkingFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnWorkingFolder.Location = new System.Drawing.Point(280, 7);
            this.btnWorkingFolder.Name = "btnWorkingFolder";
            this.btnWorkingFolder.Size = new System.Drawing.Size(26, 22);
            this.btnWorkingFolder.TabIndex = 2;
            this.btnWorkingFolder.Text = "...";
            this.btnWorkingFolder.UseVisualStyleBackColor = true;
            this.btnWorkingFolder.Click += new System.EventHandler(this.btnWorkingFolder_Click);
            // 
            // chkTopMost
            // 
            this.chkTopMost.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkTopMost.AutoSize = true;
            this.chkTopMost.Location = new System.Drawing.Point(312, 10);
            this.chkTopMost.Name = "chkTopMost";
            this.chkTopMost.Size = new System.Drawing.Size(58, 17);
            this.chkTopMost.TabIndex = 3;
            this.chkTopMost.Text = "On top";
            this.chkTopMost.UseVisualStyleBackColor = true;
            this.chkTopMost.CheckedChanged += new System.EventHandler(this.chkTopMost_CheckedChanged);
            // 
            // tabMain
            // 
            this.tabMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabMain.Controls.Add(this.tabServices);
            this.tabMain.Controls.Add(this.tabSolutions);
            this.tabMain.Controls.Add(this.tabDependencies);
            this.tabMain.Location = new System.Drawing.Point(4, 34);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.Size = new System.Drawing.Size(364, 298);
            this.tabMain.TabIndex = 4;
            // 
            // tabServices
            // 
            this.tabServices.Controls.Add(this.lvServices);
            this.tabServices.Controls.Add(this.lbGroups);
            this.tabServices.Controls.Add(this.listGroups);
            this.tabServices.Controls.Add(this.rbSelectedService);
            this.tabServices.Controls.Add(this.rbSelectedGroup);
            this.tabServices.Controls.Add(this.rbAllServices);
            this.tabServices.Controls.Add(this.btnStart);
            this.tabServices.Controls.Add(this.btnStop);
            this.tabServices.Controls.Add(this.btnRestart);
            this.tabServices.Controls.Add(this.btnKill);
            this.tabServices.Controls.Add(this.btnEditServices);
            this.tabServices.Location = new System.Drawing.Point(4, 22);
            this.tabServices.Name = "tabServices";
            this.tabServices.Padding = new System.Windows.Forms.Padding(3);
            this.tabServices.Size = new System.Drawing.Size(356, 272);
            this.tabServices.TabIndex = 0;
            this.tabServices.Text = "Services";
            this.tabServices.UseVisualStyleBackColor = true;
            // 
            // lvServices
            // 
            this.lvServices.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvServices.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colServiceName,
            this.colServiceStatus});
            this.lvServices.FullRowSelect = true;
            this.lvServices.HideSelection = false;
            this.lvServices.Location = new System.Drawing.Point(6, 6);
            this.lvServices.MultiSelect = false;
            this.lvServices.Name = "lvServices";
            this.lvServices.Size = new System.Drawing.Size(344, 132);
            this.lvServices.TabIndex = 0;
            this.lvServices.UseCompatibleStateImageBehavior = false;
            this.lvServices.View = System.Windows.Forms.View.Details;
            // 
            // colServiceName
            // 
            this.colServiceName.Text = "Service";
            this.colServiceName.Width = 230;
            // 
            // colServiceStatus
            // 
            this.colServiceStatus.Text = "Status";
            this.colServiceStatus.Width = 90;
            // 
            // lbGroups
            // 
            this.lbGroups.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbGroups.AutoSize = true;
            this.lbGroups.Location = new System.Drawing.Point(6, 144);
            this.lbGroups.Name = "lbGroups";
            this.lbGroups.Size = new System.Drawing.Size(44, 13);
            this.lbGroups.TabIndex = 1;
            this.lbGroups.Text = "Groups:";
            // 
            // listGroups
            // 
            this.listGroups.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listGroups.FormattingEnabled = true;
            this.listGroups.Location = new System.Drawing.Point(6, 160);
            this.listGroups.Name = "listGroups";
            this.listGroups.Size = new System.Drawing.Size(344, 56);
            this.listGroups.Sorted = true;
            this.listGroups.TabIndex = 2;
            // 
            // rbSelectedService
            // 
            this.rbSelectedService.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rbSelectedService.AutoSize = true;
            this.rbSelectedService.Checked = true;
            this.rbSelectedService.Location = new System.Drawing.Point(6, 222);
            this.rbSelectedService.Name = "rbSelectedService";
            this.rbSelectedService.Size = new System.Drawing.Size(103, 17);
            this.rbSelectedService.TabIndex = 3;
            this.rbSelectedService.TabStop = true;
            this.rbSelectedService.Text = "Selected service";
            this.rbSelectedService.UseVisualStyleBackColor = true;
            // 
            // rbSelectedGroup
            // 
            this.rbSelectedGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rbSelectedGroup.AutoSize = true;
            this.rbSelectedGroup.Location = new System.Drawing.Point(120, 222);
            this.rbSelectedGroup.Name = "rbSelectedGroup";
            this.rbSelectedGroup.Size = new System.Drawing.Size(98, 17);
            this.rbSelectedGroup.TabIndex = 4;
            this.rbSelectedGroup.Text = "Selected group";
            this.rbSelectedGroup.UseVisualStyleBackColor = true;
            // 
            // rbAllServices
            // 
            this.rbAllServices.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rbAllServices.AutoSize = true;
            this.rbAllServices.Location = new System.Drawing.Point(230, 222);
            this.rbAllServices.Name = "rbAllServices";
            this.rbAllServices.Size = new System.Drawing.Size(78, 17);
            this.rbAllServices.TabIndex = 5;
            this.rbAllServices.Text = "All services";
            this.rbAllServices.UseVisualStyleBackColor = true;
            // 
            // btnStart
            // 
            this.btnStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnStart.Location = new System.Drawing.Point(6, 244);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(56, 23);
            this.btnStart.TabIndex = 6;
            this.btnStart.Text = "Start";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnStop
            // 
            this.btnStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnStop.Location = new System.Drawing.Point(66, 244);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(56, 23);
            this.btnStop.TabIndex = 7;
            this.btnStop.Text = "Stop";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnRestart
            // 
            this.btnRestart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRestart.Location = new System.Drawing.Point(126, 244);
            this.btnRestart.Name = "btnRestart";
            this.btnRestart.Size = new System.Drawing.Size(56, 23);
            this.btnRestart.TabIndex = 8;
            this.btnRestart.Text = "Restart";
            this.btnRestart.UseVisualStyleBackColor = true;
            this.btnRestart.Click += new System.EventHandler(this.btnRestart_Click);
            // 
            // btnKill
            // 
            this.btnKill.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnKill.Location = new System.Drawing.Point(186, 244);
            this.btnKill.Name = "btnKill";
            this.btnKill.Size = new System.Drawing.Size(56, 23);
            this.btnKill.TabIndex = 9;
            this.btnKill.Text = "Kill";
            this.btnKill.UseVisualStyleBackColor = true;
            this.btnKill.Click += new System.EventHandler(this.btnKill_Click);
            // 
            // btnEditServices
            // 
            this.btnEditServices.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnEditServices.Location = new System.Drawing.Point(246, 244);
            this.btnEditServices.Name = "btnEditServices";
            this.btnEditServices.Size = new System.Drawing.Size(56, 23);
            this.btnEditServices.TabIndex = 10;
            this.btnEditServices.Text = "Edit...";
            this.btnEditServices.UseVisualStyleBackColor = true;
            this.btnEditServices.Click += new System.EventHandler(this.btnEditServices_Click);
            // 
            // tabSolutions
            // 
            this.tabSolutions.Controls.Add(this.lvSolutions);
            this.tabSolutions.Controls.Add(this.btnDebug);
            this.tabSolutions.Controls.Add(this.btnRelease);
            this.tabSolutions.Controls.Add(this.btnRefreshSolutions);
            this.tabSolutions.Location = new System.Drawing.Point(4, 22);
            this.tabSolutions.Name = "tabSolutions";
            this.tabSolutions.Padding = new System.Windows.Forms.Padding(3);
            this.tabSolutions.Size = new System.Drawing.Size(356, 272);
            this.tabSolutions.TabIndex = 1;
            this.tabSolutions.Text = "Solutions";
            this.tabSolutions.UseVisualStyleBackColor = true;
            // 
            // lvSolutions
            // 
            this.lvSolutions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvSolutions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colSolutionName,
            this.colAssemblies,
            this.colWebs});
            this.lvSolutions.FullRowSelect = true;
            this.lvSolutions.HideSelection = false;
            this.lvSolutions.Location = new System.Drawing.Point(6, 6);
            this.lvSolutions.MultiSelect = false;
            this.lvSolutions.Name = "lvSolutions";
            this.lvSolutions.Size = new System.Drawing.Size(344, 232);
            this.lvSolutions.TabIndex = 0;
            this.lvSolutions.UseCompatibleStateImageBehavior = false;
            this.lvSolutions.View = System.Windows.Forms.View.Details;
            // 
            // colSolutionName
            // 
            this.colSolutionName.Text = "Solution";
            this.colSolutionName.Width = 120;
            // 
            // colAssemblies
            // 
            this.colAssemblies.Text = "Assemblies";
            this.colAssemblies.Width = 90;
            // 
            // colWebs
            // 
            this.colWebs.Text = "Webs";
            this.colWebs.Width = 120;
            // 
            // btnDebug
            // 
            this.btnDebug.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDebug.Location = new System.Drawing.Point(6, 244);
            this.btnDebug.Name = "btnDebug";
            this.btnDebug.Size = new System.Drawing.Size(75, 23);
            this.btnDebug.TabIndex = 1;
            this.btnDebug.Text = "Debug";
            this.btnDebug.UseVisualStyleBackColor = true;
            this.btnDebug.Click += new System.EventHandler(this.btnDebug_Click);
            // 
            // btnRelease
            // 
            this.btnRelease.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRelease.Location = new System.Drawing.Point(87, 244);
            this.btnRelease.Name = "btnRelease";
            this.btnRelease.Size = new System.Drawing.Size(75, 23);
            this.btnRelease.TabIndex = 2;
            this.btnRelease.Text = "Release";
            this.btnRelease.UseVisualStyleBackColor = true;
            this.btnRelease.Click += new System.EventHandler(this.btnRelease_Click);
            // 
            // btnRefreshSolutions
            // 
            this.btnRefreshSolutions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefreshSolutions.Location = new System.Drawing.Point(275, 244);
            this.btnRefreshSolutions.Name = "btnRefreshSolutions";
            this.btnRefreshSolutions.Size = new System.Drawing.Size(75, 23);
            this.btnRefreshSolutions.TabIndex = 3;
            this.btnRefreshSolutions.Text = "Refresh";
            this.btnRefreshSolutions.UseVisualStyleBackColor = true;
            this.btnRefreshSolutions.Click += new System.EventHandler(this.btnRefreshSolutions_Click);
            // 
            // tabDependencies
            // 
            this.tabDependencies.Controls.Add(this.lvDependencies);
            this.tabDependencies.Controls.Add(this.btnAddDependency);
            this.tabDependencies.Controls.Add(this.btnRemoveDependency);
            this.tabDependencies.Controls.Add(this.btnRedirectDependency);
            this.tabDependencies.Controls.Add(this.btnUnredirectDependency);
            this.tabDependencies.Location = new System.Drawing.Point(4, 22);
            this.tabDependencies.Name = "tabDependencies";
            this.tabDependencies.Padding = new System.Windows.Forms.Padding(3);
            this.tabDependencies.Size = new System.Drawing.Size(356, 272);
            this.tabDependencies.TabIndex = 2;
            this.tabDependencies.Text = "Dependencies";
            this.tabDependencies.UseVisualStyleBackColor = true;
            // 
            // lvDependencies
            // 
            this.lvDependencies.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvDependencies.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colDependencyName,
            this.colPublicKey,
            this.colLocation,
            this.colGacVersion,
            this.colAvailableVersion,
            this.colRedirectedVersion});
            this.lvDependencies.FullRowSelect = true;
            this.lvDependencies.HideSelection = false;
            this.lvDependencies.Location = new System.Drawing.Point(6, 6);
            this.lvDependencies.MultiSelect = false;
            this.lvDependencies.Name = "lvDependencies";
            this.lvDependencies.Size = new System.Drawing.Size(344, 232);
            this.lvDependencies.TabIndex = 0;
            this.lvDependencies.UseCompatibleStateImageBehavior = false;
            this.lvDependencies.View = System.Windows.Forms.View.Details;
            // 
            // colDependencyName
            // 
            this.colDependencyName.Text = "Name";
            this.colDependencyName.Width = 100;
            // 
            // colPublicKey
            // 
            this.colPublicKey.Text = "Public key";
            this.colPublicKey.Width = 110;
            // 
            // colLocation
            // 
            this.colLocation.Text = "Location";
            this.colLocation.Width = 120;
            // 
            // colGacVersion
            // 
            this.colGacVersion.Text = "GAC";
            this.colGacVersion.Width = 70;
            // 
            // colAvailableVersion
            // 
            this.colAvailableVersion.Text = "Available";
            this.colAvailableVersion.Width = 70;
            // 
            // colRedirectedVersion
            // 
            this.colRedirectedVersion.Text = "Redirected to";
            this.colRedirectedVersion.Width = 80;
            // 
            // btnAddDependency
            // 
            this.btnAddDependency.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAddDependency.Location = new System.Drawing.Point(6, 244);
            this.btnAddDependency.Name = "btnAddDependency";
            this.btnAddDependency.Size = new System.Drawing.Size(64, 23);
            this.btnAddDependency.TabIndex = 1;
            this.btnAddDependency.Text = "Add...";
            this.btnAddDependency.UseVisualStyleBackColor = true;
            this.btnAddDependency.Click += new System.EventHandler(this.btnAddDependency_Click);
            // 
            // btnRemoveDependency
            // 
            this.btnRemoveDependency.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRemoveDependency.Location = new System.Drawing.Point(76, 244);
            this.btnRemoveDependency.Name = "btnRemoveDependency";
            this.btnRemoveDependency.Size = new System.Drawing.Size(64, 23);
            this.btnRemoveDependency.TabIndex = 2;
            this.btnRemoveDependency.Text = "Remove";
            this.btnRemoveDependency.UseVisualStyleBackColor = true;
            this.btnRemoveDependency.Click += new System.EventHandler(this.btnRemoveDependency_Click);
            // 
            // btnRedirectDependency
            // 
            this.btnRedirectDependency.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRedirectDependency.Location = new System.Drawing.Point(146, 244);
            this.btnRedirectDependency.Name = "btnRedirectDependency";
            this.btnRedirectDependency.Size = new System.Drawing.Size(64, 23);
            this.btnRedirectDependency.TabIndex = 3;
            this.btnRedirectDependency.Text = "Redirect";
            this.btnRedirectDependency.UseVisualStyleBackColor = true;
            this.btnRedirectDependency.Click += new System.EventHandler(this.btnRedirectDependency_Click);
            // 
            // btnUnredirectDependency
            // 
            this.btnUnredirectDependency.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnUnredirectDependency.Location = new System.Drawing.Point(216, 244);
            this.btnUnredirectDependency.Name = "btnUnredirectDependency";
            this.btnUnredirectDependency.Size = new System.Drawing.Size(70, 23);
            this.btnUnredirectDependency.TabIndex = 4;
            this.btnUnredirectDependency.Text = "Unredirect";
            this.btnUnredirectDependency.UseVisualStyleBackColor = true;
            this.btnUnredirectDependency.Click += new System.EventHandler(this.btnUnredirectDependency_Click);
            // 
            // lbStatus
            // 
            this.lbStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lbStatus.Location = new System.Drawing.Point(8, 336);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(356, 16);
            this.lbStatus.TabIndex = 5;
            // 
            // m_animateTimer
            // 
            this.m_animateTimer.Interval = 200;
            this.m_animateTimer.Tick += new System.EventHandler(this.m_animateTimer_Tick);
            // 
            // m_openAssemblyDialog
            // 
            this.m_openAssemblyDialog.Filter = "Assemblies (*.dll)|*.dll";
            this.m_openAssemblyDialog.Multiselect = true;
            this.m_openAssemblyDialog.Title = "Select the dependent assembly files";
            // 
            // NDevApp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(372, 356);
            this.Controls.Add(this.lbWorkingFolder);
            this.Controls.Add(this.txtWorkingFolder);
            this.Controls.Add(this.btnWorkingFolder);
            this.Controls.Add(this.chkTopMost);
            this.Controls.Add(this.tabMain);
            this.Controls.Add(this.lbStatus);
            this.Name = "NDevApp";
            this.Text = "NDev";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NDevApp_FormClosing);
            this.Load += new System.EventHandler(this.NDevApp_Load);
            this.tabMain.ResumeLayout(false);
            this.tabServices.ResumeLayout(false);
            this.tabServices.PerformLayout();
            this.tabSolutions.ResumeLayout(false);
            this.tabDependencies.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
