/*
 * Calls the app's classes directly rather than through the main window's buttons, using the
 * services and webs written to the test folder. The edit dialog lists the services from
 * services.txt. ManagedWebsController switches a web registered in webs.txt between its release
 * folder and a debug folder. Only the dialog and the NDevApp that sets the working folder are used
 * on the UI thread; the controller calls run on the test thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Renravo.NDev.Tests
{
    /// <summary>The project's own classes on the services and webs registered in the Windows hosts' stand-in.</summary>
    public class WindowsHostsTests : NDevTest
    {
        [Fact]
        public void TheEditDialogListsTheRegisteredServicesAndAddMovesOneIntoTheManagedList()
        {
            // The third field is each service's description, which is shown in lbSvcDescription.
            RegisterServices("alpha\tAlpha Service\tThe first", "beta\tBeta Service\tThe second");
            Dictionary<string, ManagedService> managed = new Dictionary<string, ManagedService>();

            OnUi(() =>
            {
                ManagedServicesEditDialog dialog = new ManagedServicesEditDialog(managed);
                dialog.Show();
                ListBox local = Find<ListBox>(dialog, "listLocalSvcs");
                Assert.Equal(new[] { "Alpha Service", "Beta Service" }, local.Items.Cast<string>());
                // The first service's description shows before any selection is made.
                Assert.Equal("The first", Find<Label>(dialog, "lbSvcDescription").Text);

                local.SelectedItem = "Beta Service";
                Assert.Equal("The second", Find<Label>(dialog, "lbSvcDescription").Text);
                Find<Button>(dialog, "btnAdd").PerformClick();
            });

            // Checked after OnUi returns: Add writes into the dictionary passed to the dialog,
            // keyed by display name.
            Assert.Equal("beta", managed["Beta Service"].ServiceName);
        }

        [Fact]
        public void WebsMoveToTheDebugFolderUnderTheWorkingFolderAndBack()
        {
            File.WriteAllText(Path.Combine(Folder, "webs.txt"), "Shop\t/srv/release/Shop\n");
            ManagedSolutionWeb web = new ManagedSolutionWeb("Shop", "/srv/release/Shop", "ShopWeb");
            Solution soln = new Solution("Shop", new List<string>(), new List<ManagedSolutionWeb> { web }, "k", new List<string>());
            // The app is created only to set WorkingFolder, so that the debug path resolves under
            // Folder.
            OnUi(() => new NDevApp().WorkingFolder = Folder);

            ManagedWebsController.ConfigureWebsDebug(soln);
            Assert.Equal(Path.Combine(Folder, "ShopWeb"), ManagedWebsController.CurrentWebPath(web));
            Assert.True(ManagedWebsController.IsWebRedirected(web));
            // The solution-level check takes the webs and the working folder, and it must agree
            // with the per-web check.
            Assert.True(ManagedWebsController.IsWebsRedirectedToDebug(soln.Webs, Folder));

            ManagedWebsController.ConfigureWebsRelease(soln);
            Assert.False(ManagedWebsController.IsWebRedirected(web));
            Assert.False(ManagedWebsController.IsWebsRedirectedToDebug(soln.Webs, Folder));
        }

        [Fact]
        public void AWebTheMetabaseDoesNotHoldCannotBeFound()
        {
            // Nope is not in webs.txt. Any exception type is accepted, since only the message is
            // checked.
            Exception e = Assert.ThrowsAny<Exception>(() => ManagedWebsController.IsWebRedirected(new ManagedSolutionWeb("Nope", "/srv/Nope", "Nope")));

            Assert.Equal("The Web 'Nope' cannot be found. Please check IIS to ensure it exists.", e.Message);
        }
    }
}
