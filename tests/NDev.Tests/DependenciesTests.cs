using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Renravo.NDev.Tests
{
    public class DependenciesTests : NDevTest
    {
        /// <summary>
        /// Depth first, each control before its descendants, so controls nested in panels are found
        /// too.
        /// </summary>
        private static IEnumerable<Control> All(Control root)
        {
            return root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>Picks a file in Mono's open file dialog as a user would: its name typed in, then Open.</summary>
        private static void PickFile(string path)
        {
            WhenShown<Form>(dialog =>
            {
                // The exact-type check leaves out controls derived from ComboBox. Single fails the
                // test if the dialog has no such box or several, rather than typing into the wrong
                // one.
                All(dialog).OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                All(dialog).OfType<Button>().Single(b => b.Text == "Open").PerformClick();
            });
        }

        private static void AddDependency(NDevApp app, string path, Action<DependentAssemblyAddDialog> act)
        {
            // Both handlers are armed before the click. The click opens modal dialogs and does not
            // return until they close.
            PickFile(path);
            WhenShown(act);
            Click(app, "btnAddDependency");
        }

        [Fact]
        public void AddAndRemoveSaveTheListWithTheDependentFiles()
        {
            string lib = Path.Combine(Folder, "lib");
            MakeAssembly(lib, "Shop.Core", "1.2.3.4");
            WriteConfig("Dependencies.xml", "<dependencies><dependentFiles><file>tools\\nunit.exe</file></dependentFiles></dependencies>");

            OnUi(() =>
            {
                NDevApp app = OpenApp();
                // Cancel must leave the list empty.
                AddDependency(app, Path.Combine(lib, "Shop.Core.dll"), dialog => Find<Button>(dialog, "btnCancel").PerformClick());
                Assert.Empty(Find<ListView>(app, "lvDependencies").Items);

                AddDependency(app, Path.Combine(lib, "Shop.Core.dll"), dialog =>
                {
                    Assert.Equal("Shop.Core", dialog.UserSelectedName);
                    Assert.Equal("d516cb311cfb6e4f", dialog.AssembliesPublicKey);
                    // The key is overwritten so the saved key is shown to come from the dialog,
                    // not from the picked file.
                    dialog.AssembliesPublicKey = "0123456789abcdef";
                    Find<Button>(dialog, "btnOK").PerformClick();
                });
                // Columns are name, key, location, GAC version, file version and redirect.
                // "Unknown" is expected because this test puts no copy in the GAC folder.
                Assert.Equal(new[] { "Shop.Core", "0123456789abcdef", lib, "Unknown", "1.2.3.4", "" }, Row(app, "lvDependencies", "Shop.Core"));
                string saved = File.ReadAllText(ConfigPath("Dependencies.xml"));
                Assert.Contains("<assembly name=\"Shop.Core\" publicKey=\"0123456789abcdef\">", saved);
                Assert.Contains("<file>Shop.Core.dll</file>", saved);
                Assert.Contains("<availableLocation>" + lib + "</availableLocation>", saved);
                // The '.' accepts either path separator in the saved file.
                Assert.Matches(@"<file>tools.nunit\.exe</file>", saved);

                Select(app, "lvDependencies", "Shop.Core");
                Click(app, "btnRemoveDependency");
                Assert.Empty(Find<ListView>(app, "lvDependencies").Items);
                Assert.DoesNotContain("Shop.Core", File.ReadAllText(ConfigPath("Dependencies.xml")));
            });
        }

        [Fact]
        public void TheListShowsTheVersionsAndRedirectSetsTheDefaultVersion()
        {
            string lib = Path.Combine(Folder, "lib");
            MakeAssembly(lib, "Shop.Core", "1.2.3.4");
            MakeAssembly(Path.Combine(Folder, "assembly", "GAC_MSIL", "Shop.Core", "3.0.0.0__0123456789abcdef"), "Shop.Core", "3.0.0.0");
            WriteConfig("Dependencies.xml", "<dependencies><dependentAssemblies><assembly name='Shop.Core' publicKey='0123456789abcdef'>"
                + "<files><file>Shop.Core.dll</file></files><availableLocation>" + lib + "</availableLocation></assembly></dependentAssemblies></dependencies>");

            OnUi(() =>
            {
                NDevApp app = OpenApp();
                Assert.Equal(new[] { "Shop.Core", "0123456789abcdef", lib, "3.0.0.0", "1.2.3.4", "" }, Row(app, "lvDependencies", "Shop.Core"));

                Select(app, "lvDependencies", "Shop.Core");
                Click(app, "btnRedirectDependency");
                Assert.Equal("7.0.9999.0", Row(app, "lvDependencies", "Shop.Core")[5]);

                Click(app, "btnUnredirectDependency");
                Assert.Equal("", Row(app, "lvDependencies", "Shop.Core")[5]);
                Assert.Null(ErrorText());
            });
        }
    }
}
