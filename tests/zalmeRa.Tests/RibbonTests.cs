// The Visual Export tab, and where each add-in's command lands.
using System.Collections.Generic;
using System.Linq;
using Extensibility;
using Microsoft.Win32;
using Xunit;
using zalmeRa.Example;
using MM = Mindjet.MindManager.Interop;

namespace zalmeRa.Tests
{
    /// <summary>
    /// Each test connects add-ins through Host to a fresh MM.Application and checks where their
    /// commands end up, on the tab or in a menu.
    /// </summary>
    public class RibbonTests : AddInTest
    {
        /// <summary>
        /// The four command add-ins without the tab add-in; tests put the tab add-in first when
        /// they need it.
        /// </summary>
        private static IDTExtensibility2[] AddIns()
        {
            return new IDTExtensibility2[] { new zalmeRa.TwoWayXLS.Connect(), new zalmeRa.VisualWebExport.Connect(),
                                             new zalmeRa.XLSImport.Connect(), new zalmeRa.MatrixExport.Connect() };
        }

        private static MM.Command CommandOf(MM.Application application, string addIn)
        {
            // Single throws unless exactly one command has the name, so each add-in registers one
            // command.
            return application.Commands.Cast<MM.Command>().Single(command => command.RegisteredAddInName == addIn);
        }

        [Fact]
        public void TheTabIsCreatedOnceAndASecondConnectionFindsIt()
        {
            MM.Application application = new MM.Application();
            // Two instances of the tab add-in; Single below proves that the second adds no tab of
            // its own.
            Host.Connect(application, new IDTExtensibility2[] { new zalmeRa.VisualExportRibbonTab.Connect(), new zalmeRa.VisualExportRibbonTab.Connect() });

            MM.ribbonTab tab = application.Ribbon.Tabs.Cast<MM.ribbonTab>().Single();
            Assert.Equal("urn:zalmeRa.VisualExportRibbonTab", tab.Uri);
            Assert.Equal("cyteZa!Visual Export", tab.DisplayName);

            // Without its install key the add-in still loads and creates the tab.
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\cyteZa!Coaching\cyteZa!Visual Export Ribbon Tab");
            // A new application, so the tab made above is not counted.
            MM.Application withoutKey = new MM.Application();
            try
            {
                Host.Connect(withoutKey, new IDTExtensibility2[] { new zalmeRa.VisualExportRibbonTab.Connect() });
            }
            finally
            {
                // Runs even if Connect throws, since later tests use the key deleted above.
                Host.Install();
            }
            Assert.Equal(1, withoutKey.Ribbon.Tabs.Count);
        }

        [Fact]
        public void EachCommandLandsInItsGroupOnTheTabAlwaysEnabled()
        {
            MM.Application application = new MM.Application();
            // The tab add-in connects before the others so that their commands find the tab.
            Host.Connect(application, new IDTExtensibility2[] { new zalmeRa.VisualExportRibbonTab.Connect() }.Concat(AddIns()));

            MM.ribbonTab tab = application.Ribbon.Tabs.Cast<MM.ribbonTab>().Single();
            // Maps each group Uri to its controls' add-in names, in control order.
            Dictionary<string, string[]> groups = tab.Groups.Cast<MM.RibbonGroup>().ToDictionary(group => group.Uri,
                group => group.GroupControls.Cast<MM.Control>().Select(control => control.Command.RegisteredAddInName).ToArray());
            // Keys are compared in sequence: VisualWebExport's own Export group, then the tab's
            // shared Export and Import groups.
            Assert.Equal(new[] { "zalmeRa.VisualWebExport.VisualExportRibbonTab.Export", "zalmeRa.VisualExportRibbonTab.Export", "zalmeRa.VisualExportRibbonTab.Import" }, groups.Keys);
            Assert.Equal(new[] { "zalmeRa.VisualWebExport" }, groups["zalmeRa.VisualWebExport.VisualExportRibbonTab.Export"]);
            // MatrixExport comes first although TwoWayXLS connected earlier.
            Assert.Equal(new[] { "zalmeRa.MatrixExport", "zalmeRa.TwoWayXLS" }, groups["zalmeRa.VisualExportRibbonTab.Export"]);
            Assert.Equal(new[] { "zalmeRa.XLSImport" }, groups["zalmeRa.VisualExportRibbonTab.Import"]);
            // Two groups show the same caption Export and differ only by Uri.
            Assert.Equal(new[] { "Export", "Export", "Import" }, tab.Groups.Cast<MM.RibbonGroup>().Select(group => group.DisplayName));

            foreach (MM.Command command in application.Commands)
            {
                // Both start opposite to the expected values, so the asserts prove that QueryState
                // sets them.
                bool enabled = false, isChecked = true;
                command.QueryState(ref enabled, ref isChecked);
                Assert.True(enabled);
                Assert.False(isChecked);
                Assert.Equal(MM.MmDynamicMenu.mmDynamicMenuNone, command.DynamicMenu);
            }
            Assert.Equal("cyteZa!2Way XLS add-in", CommandOf(application, "zalmeRa.TwoWayXLS").Caption);
        }

        [Fact]
        public void WithoutTheTabEachCommandGoesToItsMenu()
        {
            MM.Application application = new MM.Application();
            Host.Connect(application, AddIns());

            // With no tab, only XLSImport goes to the Import menu; the other three go to Export.
            Assert.Equal(0, application.Ribbon.Tabs.Count);
            Assert.Equal(MM.MmDynamicMenu.mmDynamicMenuExport, CommandOf(application, "zalmeRa.TwoWayXLS").DynamicMenu);
            Assert.Equal(MM.MmDynamicMenu.mmDynamicMenuExport, CommandOf(application, "zalmeRa.VisualWebExport").DynamicMenu);
            Assert.Equal(MM.MmDynamicMenu.mmDynamicMenuImport, CommandOf(application, "zalmeRa.XLSImport").DynamicMenu);
            Assert.Equal(MM.MmDynamicMenu.mmDynamicMenuExport, CommandOf(application, "zalmeRa.MatrixExport").DynamicMenu);
            // Menu placement counts too: Host reports all four commands as placed.
            Assert.Equal(4, Host.PlacedCommands(application).Count);
        }
    }
}
