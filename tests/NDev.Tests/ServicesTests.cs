/*
 * Drives the Services tab against four registered services: alpha, beta, MySvc and gamma.
 * Services.xml manages three of them plus a group, Pair, made of Alpha and Beta. Open records
 * every text the status label shows. Act checks a target radio button, clicks an action, waits for
 * the tab control to be enabled again and returns the list's status column, so each check sees
 * both the sequence of messages and the resulting states. Further tests cover saving the edited
 * list with its groups and listing an unregistered service as missing.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;
using Xunit;

namespace Renravo.NDev.Tests
{
    public class ServicesTests : NDevTest
    {
        /// <summary>
        /// Filled by the lbStatus handler attached in Open and cleared by Act before each click, so
        /// it holds only the latest action's messages.
        /// </summary>
        private readonly List<string> m_statusTexts = new List<string>();

        public ServicesTests()
        {
            // Gamma is registered but left out of Services.xml, so the edit test can add it.
            RegisterServices("alpha\tAlpha Service", "beta\tBeta Service", "MySvc\tMy Service", "gamma\tGamma Service");
            WriteConfig("Services.xml", @"<services>
  <service name='Alpha Service' svcName='alpha' />
  <service name='Beta Service' svcName='beta' />
  <service name='My Service' svcName='MySvc' />
  <serviceGroup name='Pair'><service name='Alpha Service' /><service name='Beta Service' /></serviceGroup>
</services>");
        }

        private NDevApp Open()
        {
            NDevApp app = OpenApp();
            Find<Label>(app, "lbStatus").TextChanged += (s, e) => m_statusTexts.Add(((Label)s).Text);
            return app;
        }

        /// <summary>Clicks an action with a target chosen, waits until the window is unlocked again, and gives the listed statuses in order.</summary>
        private string[] Act(NDevApp app, string target, string button)
        {
            Find<RadioButton>(app, target).Checked = true;
            m_statusTexts.Clear();
            Click(app, button);
            // The tab control stays disabled while an action runs, so its return to enabled marks
            // the end. PumpUntil keeps messages flowing meanwhile and fails after 60 seconds.
            PumpUntil(() => Find<TabControl>(app, "tabMain").Enabled);
            // Column 1 of each row is the service state, read in the list's own order.
            return Find<ListView>(app, "lvServices").Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray();
        }

        private static ServiceControllerStatus Status(string name)
        {
            // Reads the state through ServiceController, independently of the list.
            return new ServiceController(name).Status;
        }

        [Fact]
        public void StartStopRestartAndKillActOnTheGroupTheServiceOrAll()
        {
            OnUi(() =>
            {
                NDevApp app = Open();
                Find<ListBox>(app, "listGroups").SelectedItem = "Pair";

                // Rows are Alpha, Beta and My Service; starting the group leaves My Service
                // stopped.
                Assert.Equal(new[] { "Running", "Running", "Stopped" }, Act(app, "rbSelectedGroup", "btnStart"));
                Assert.Equal(new[] { "Starting Alpha Service", "Starting Beta Service" }, m_statusTexts);
                Assert.Equal(new[] { "Stopped", "Stopped", "Stopped" }, Act(app, "rbSelectedGroup", "btnStop"));
                Assert.Equal(new[] { "Stopping Alpha Service", "Stopping Beta Service" }, m_statusTexts);

                // All services includes My Service, which ServiceController confirms next.
                Assert.Equal(new[] { "Running", "Running", "Running" }, Act(app, "rbAllServices", "btnStart"));
                Assert.Equal(ServiceControllerStatus.Running, Status("MySvc"));

                // Read before the restart so that a changed process id proves the service really
                // restarted.
                string pid = File.ReadAllText(Path.Combine(Folder, "alpha.pid"));
                Select(app, "lvServices", "Alpha Service");
                Assert.Equal(new[] { "Running", "Running", "Running" }, Act(app, "rbSelectedService", "btnRestart"));
                Assert.Equal(new[] { "Stopping Alpha Service", "Starting Alpha Service" }, m_statusTexts);
                Assert.NotEqual(pid, File.ReadAllText(Path.Combine(Folder, "alpha.pid")));

                Select(app, "lvServices", "My Service");
                // Kill stops only the selected service and reports a single "Killing" message,
                // with no "Stopping".
                Assert.Equal(new[] { "Running", "Running", "Stopped" }, Act(app, "rbSelectedService", "btnKill"));
                Assert.Equal(new[] { "Killing My Service" }, m_statusTexts);
            });
        }

        [Fact]
        public void EditingTheListSavesItWithTheGroupsAndTheNextStartLoadsIt()
        {
            OnUi(() =>
            {
                NDevApp app = Open();
                // Must be set up before the click: the dialog is modal, so Click does not return
                // until it closes, and the timer drives it from inside its loop.
                WhenShown<ManagedServicesEditDialog>(dialog =>
                {
                    Find<ListBox>(dialog, "listLocalSvcs").SelectedItem = "Gamma Service";
                    Find<Button>(dialog, "btnAdd").PerformClick();
                    Find<ListBox>(dialog, "listManagedSvcs").SelectedItem = "Beta Service";
                    Find<Button>(dialog, "btnRemove").PerformClick();
                    Find<Button>(dialog, "btnOK").PerformClick();
                });
                Click(app, "btnEditServices");
                // Services.xml is read only after the window is gone, so the saved file, not the
                // window's memory, carries the change to the next Open.
                app.Dispose();

                string saved = File.ReadAllText(ConfigPath("Services.xml"));
                Assert.Contains("<service name=\"Gamma Service\" svcName=\"gamma\" />", saved);
                Assert.DoesNotContain("Beta Service", saved);
                // The group survives the save even though one of its members was removed.
                Assert.Contains("<serviceGroup name=\"Pair\">", saved);

                app = Open();
                Assert.Equal(new[] { "Alpha Service", "Gamma Service", "My Service" }, Find<ListView>(app, "lvServices").Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(n => n));
                Find<ListBox>(app, "listGroups").SelectedItem = "Pair";
                Act(app, "rbSelectedGroup", "btnStart");
                // Beta is no longer managed, so starting Pair starts only Alpha.
                Assert.Equal(new[] { "Starting Alpha Service" }, m_statusTexts);
            });
        }

        [Fact]
        public void AServiceThatIsNotInstalledIsListedAsMissing()
        {
            WriteConfig("Services.xml", "<services><service name='Ghost Service' svcName='ghost' /></services>");

            // Ghost is listed in Services.xml but not registered, so its state column reads
            // "[Missing]".
            OnUi(() => Assert.Equal("[Missing]", Row(Open(), "lvServices", "Ghost Service")[1]));
        }
    }
}
