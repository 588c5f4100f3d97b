/*
 * Tests the Solutions tab. Switching a solution to Debug writes binding redirects into the copied
 * machine.config and moves its webs to a debug folder under the working folder; Release undoes
 * both, including for a dependent solution. A second test loads a nameless, a broken, an
 * unknown-web and a good solution, checks which errors are shown, and checks that the good one can
 * still be redirected. Redirect and CurrentPath read the results back from machine.config and the
 * web registry, so the assertions check real state, not only the list.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace Renravo.NDev.Tests
{
    public class SolutionsTests : NDevTest
    {
        public SolutionsTests()
        {
            // Registers the one web, Shop, with its release folder; a web missing from this file,
            // such as Nope, cannot be found.
            File.WriteAllText(Path.Combine(Folder, "webs.txt"), "Shop\t/srv/release/Shop\n");
        }

        /// <summary>machine.config's redirect of an assembly: "publicKeyToken oldVersion newVersion", or null.</summary>
        private static string Redirect(string assembly)
        {
            XmlDocument doc = MachineConfigController.GetMachineConfigXml();
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("a", "urn:schemas-microsoft-com:asm.v1");
            XmlNode entry = doc.SelectSingleNode("//a:dependentAssembly[a:assemblyIdentity/@name='" + assembly + "']", ns);
            return entry == null ? null : string.Join(" ",
                entry.SelectSingleNode("a:assemblyIdentity/@publicKeyToken", ns).Value,
                entry.SelectSingleNode("a:bindingRedirect/@oldVersion", ns).Value,
                entry.SelectSingleNode("a:bindingRedirect/@newVersion", ns).Value);
        }

        private static string CurrentPath(string virtualPath)
        {
            // The lookup uses only the virtual path, so the release and debug paths are passed
            // empty.
            return ManagedWebsController.CurrentWebPath(new ManagedSolutionWeb(virtualPath, "", ""));
        }

        [Fact]
        public void DebugThenReleaseSwitchesTheAssembliesTheWebAndTheDependentSolution()
        {
            WriteConfig("Solutions.xml", @"<solutions>
  <solution name='Shop'>
    <assemblies publicKey='0123456789abcdef' redirectVersion='2.5.0.0'><assembly>Shop.Core</assembly><assembly>Shop.Data</assembly></assemblies>
    <webs><web virtualPath='Shop' releasePath='/srv/release/Shop' debugPath='Sites\..\ShopWeb' /></webs>
    <dependentSolutions><solution>Common</solution></dependentSolutions>
  </solution>
  <solution name='Common'>
    <assemblies publicKey='fedcba9876543210' redirectToLatest='true'><assembly>Common.Util</assembly></assemblies>
  </solution>
</solutions>");

            OnUi(() =>
            {
                NDevApp app = OpenApp();
                // Debug paths resolve against the working folder, so it is set to this test's
                // folder.
                app.WorkingFolder = Folder;
                // The columns are name, redirect state and web mode.
                Assert.Equal(new[] { "Shop", "Not redirected", "Release" }, Row(app, "lvSolutions", "Shop"));

                Select(app, "lvSolutions", "Shop");
                Click(app, "btnDebug");
                Assert.Equal("0123456789abcdef 1.0.0.0-2.5.0.0 2.5.0.0", Redirect("Shop.Core"));
                Assert.Equal("0123456789abcdef 1.0.0.0-2.5.0.0 2.5.0.0", Redirect("Shop.Data"));
                // Common is redirected along with Shop because it is listed under Shop's
                // dependentSolutions. Its version follows its own redirectToLatest, not Shop's
                // redirectVersion.
                Assert.Equal("fedcba9876543210 1.0.0.0-7.0.9999.0 7.0.9999.0", Redirect("Common.Util"));
                Assert.Equal(Path.Combine(Folder, "ShopWeb"), CurrentPath("Shop"));
                Assert.Equal(new[] { "Shop", "Redirected", "Debug" }, Row(app, "lvSolutions", "Shop"));
                Assert.Equal("Redirected", Row(app, "lvSolutions", "Common")[1]);

                Click(app, "btnRelease");
                // Release removes the entries, so each lookup finds nothing.
                Assert.Null(Redirect("Shop.Core"));
                Assert.Null(Redirect("Shop.Data"));
                Assert.Null(Redirect("Common.Util"));
                Assert.Equal("/srv/release/Shop", CurrentPath("Shop"));
                Assert.Equal(new[] { "Shop", "Not redirected", "Release" }, Row(app, "lvSolutions", "Shop"));
                Assert.Equal("Not redirected", Row(app, "lvSolutions", "Common")[1]);
                // After the full round trip, no error dialog may be showing.
                Assert.Null(ErrorText());
            });
        }

        [Fact]
        public void AnUnknownWebAndABrokenSolutionShowTheirErrorsAndTheOtherSolutionsStillWork()
        {
            WriteConfig("Solutions.xml", @"<solutions>
  <solution><assemblies publicKey='k'><assembly>Nameless.Core</assembly></assemblies></solution>
  <solution name='Broken'><assemblies publicKey='k'><assembly>Broken.Core</assembly></assemblies><webs><web virtualPath='Shop' /></webs></solution>
  <solution name='Ghost'><assemblies publicKey='k'><assembly>Ghost.Core</assembly></assemblies><webs><web virtualPath='Nope' releasePath='/srv/Nope' debugPath='Nope' /></webs></solution>
  <solution name='Good'><assemblies publicKey='k' redirectVersion='3.0.0.0'><assembly>Good.Core</assembly></assemblies></solution>
</solutions>");

            OnUi(() =>
            {
                NDevApp app = OpenApp();
                // Both load failures appear in the text of the one visible error dialog.
                Assert.Contains("Error loading solution ''", ErrorText());
                Assert.Contains("Error loading solution 'Broken'", ErrorText());
                // The nameless and broken solutions are left out of the list; Ghost stays listed
                // with its error.
                Assert.Equal(new[] { "Ghost", "Good" }, Find<ListView>(app, "lvSolutions").Items.Cast<ListViewItem>().Select(i => i.Text));
                // Column 2 shows the web lookup error instead of Debug or Release.
                Assert.Equal("The Web 'Nope' cannot be found. Please check IIS to ensure it exists.", Row(app, "lvSolutions", "Ghost")[2]);
                // Closing the dialog clears ErrorText, so the next check sees only the error from
                // the Debug click.
                Find<Button>(Application.OpenForms.OfType<ErrorDialog>().Single(), "btnClose").PerformClick();
                Assert.Null(ErrorText());

                Select(app, "lvSolutions", "Ghost");
                Click(app, "btnDebug");
                // Debug on Ghost fails on the missing web and shows a new dialog naming it.
                Assert.Contains("Nope", ErrorText());

                Select(app, "lvSolutions", "Good");
                Click(app, "btnDebug");
                // Good still switches after Ghost's failure, and its publicKey 'k' appears as the
                // token.
                Assert.Equal("k 1.0.0.0-3.0.0.0 3.0.0.0", Redirect("Good.Core"));
                Assert.Equal("Redirected", Row(app, "lvSolutions", "Good")[1]);
            });
        }
    }
}
