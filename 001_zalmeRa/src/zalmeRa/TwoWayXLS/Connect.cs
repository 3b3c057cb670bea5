/*
 * COM-registered add-in entry point implementing IDTExtensibility2. The constructor reads the
 * install directory from the machine registry and sends Debug output to a log file there. At
 * startup the add-in command goes into an "Export" group on an already existing ribbon tab when
 * that tab is found, or otherwise into the export dynamic menu. A click opens the start dialog
 * with the application and install directory, and disconnection drops the held references.
 */
using Extensibility;
using System;
using Mindjet.MindManager.Interop;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Web;
using Microsoft.Office.Interop.Excel;

namespace zalmeRa.TwoWayXLS
{
    [Guid("E67A8157-9D57-4725-88D3-DFA5ABA874BF"), ProgId("zalmeRa.TwoWayXLS")]
    public partial class Connect : IDTExtensibility2
    {

        #region Object Members
        /// The add-in's installation directory (including a trailing backslash)
        private string InstallDir;
        /// <summary>
        /// Passed to Ribbon, which uses it to match and register this add-in's commands.
        /// </summary>
        private string AddInName = "zalmeRa.TwoWayXLS";

        /// The MindManager application
        private Mindjet.MindManager.Interop.Application mmApplication;

        /// The add-in's instance
        private object addInInstance;

        /// Command object to assign to menu items
        private Mindjet.MindManager.Interop.Command mmCommand = null;


        #endregion

        #region Construction
        public Connect()
        {

            // The key must exist: OpenSubKey returns null for a missing key, and the GetValue call
            // would then throw inside the constructor.
            RegistryKey hklm = Registry.LocalMachine;      // get installdirectory from registry
            RegistryKey productKey = hklm.OpenSubKey("Software\\cyteZa!Coaching\\cyteZa!2Way XLS add-in");
            InstallDir = productKey.GetValue("InstallDir") as string;
            productKey.Close();

            // EN The following is to write a logfile for debugging purposes.
            // DE Der folgende Code schreibt ein Logfile als Debugging Hilfsmittel.
            try
            {
                // File.CreateText overwrites any earlier log, so each session starts a fresh file;
                // any failure here, such as no write access to the install directory, is swallowed
                // and logging is simply skipped.
                System.Diagnostics.TextWriterTraceListener output = new System.Diagnostics.TextWriterTraceListener(System.IO.File.CreateText(InstallDir + "\\debug.log"));
                System.Diagnostics.Debug.Listeners.Add(output);
                // AutoFlush writes each Debug message at once, so the log is complete even if the
                // host ends abruptly.
                System.Diagnostics.Debug.AutoFlush = true;
            }
            catch
            {
            }
        }
        #endregion

        #region IDTExtensibility2 Members

        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref System.Array custom)
        {
            mmApplication = (Mindjet.MindManager.Interop.Application)application;
            addInInstance = addInInst;
            cyteZa.Ribbon cyteZaRibbon = new cyteZa.Ribbon(mmApplication, AddInName);
            mmCommand = cyteZaRibbon.CreateCommand(AddInName, "cyteZa!2Way XLS add-in", false);
            mmCommand.Click += mmCommand_Click;
            mmCommand.UpdateState += mmCommand_UpdateState;
        }

        public void OnDisconnection(ext_DisconnectMode disconnectMode, ref System.Array custom)
        {
            // Clearing the references lets the COM objects be released once the host unloads the
            // add-in.
            mmApplication = null;
            addInInstance = null;
            mmCommand = null;
        }

        public void OnAddInsUpdate(ref System.Array custom)
        {
            // No events
        }

        // this is the main entry point to the add-in.
        public void OnStartupComplete(ref System.Array custom)
        {
            cyteZa.Ribbon cyteZaRibbon = new cyteZa.Ribbon(mmApplication, AddInName);
            // The tab is only looked up here, never created, so the group is added only when that
            // tab already exists.
            Mindjet.MindManager.Interop.ribbonTab ribbontab = cyteZaRibbon.FindRibbonTab("urn:zalmeRa.VisualExportRibbonTab");

            if (ribbontab != null)
            {
                // Index 1 places the group first on the tab; a group with the same URI is reused
                // rather than duplicated.
                Mindjet.MindManager.Interop.RibbonGroup ribbongroup = cyteZaRibbon.CreateGrouponTab(ribbontab, "Export", "zalmeRa.VisualExportRibbonTab.Export", 1);
                // The command button goes to position 0, the start of the group.
                ribbongroup.GroupControls.AddButton(mmCommand, 0);

            }

            else
            {
                // Without the tab, the same command is offered through the export dynamic menu
                // instead of the ribbon.
                mmCommand.SetDynamicMenu(Mindjet.MindManager.Interop.MmDynamicMenu.mmDynamicMenuExport, true);
            }
        }

        public void OnBeginShutdown(ref System.Array custom)
        {
        }
        #endregion

        #region Events
        // this function is executed when mmCommand object is updated on click event
        private void mmCommand_UpdateState(ref bool pEnabled, ref bool pChecked)
        {
            // The command is always enabled and never shown as checked.
            pEnabled = true;
            pChecked = false;
        }

        private void mmCommand_Click()
        {
            // Shown modally; the start dialog itself launches the export, so nothing but its
            // disposal runs here after it closes.
            frmStart start = new frmStart(mmApplication, InstallDir);
            start.ShowDialog();
            start.Dispose();
        }
        #endregion
    }
}
