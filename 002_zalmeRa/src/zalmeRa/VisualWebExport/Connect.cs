/*
 * Adds a MindManager add-in with a single command that opens a start dialog. At startup the
 * command goes into a new Export group on a ribbon tab, or into the export menu if that tab is
 * missing. The constructor reads the installation folder from the local-machine registry and sends
 * Debug output to a log file there. The dialog receives the same folder and opens the
 * getting-started map from it. Startup placement uses the application and command fields, so they
 * must be set before it runs, and disconnection clears them.
 */
using System;
using System.Runtime.InteropServices;
using System.Resources;
using Extensibility;
using Mindjet.MindManager.Interop;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Diagnostics;
using Application = Mindjet.MindManager.Interop.Application;

namespace zalmeRa.VisualWebExport
{
    /// <summary>
    ///   The object for implementing an Add-in.
    /// </summary>
    /// <seealso class='IDTExtensibility2' />
    [GuidAttribute("F53C9D96-07FF-4465-B4D1-63ECA42E1FC5"), ProgId("zalmeRa.VisualWebExport")]
    public class Connect : IDTExtensibility2
    {
        private string
            AddInName = "zalmeRa.VisualWebExport",
            InstallDir;


        private Application mmApplication;
        private System.Object addInInstance;

        private Command mmCommand;

        public Connect()
        {
            // The key is opened read-only, and its InstallDir value is the base path for both the
            // debug log and the getting-started map.
            RegistryKey rk = Registry.LocalMachine.OpenSubKey("Software\\cyteZa!Coaching\\cyteZa!Visual Web Export");
            InstallDir = rk.GetValue("InstallDir") as string;
            rk.Close();

            // Any failure while creating the log is swallowed, so construction still succeeds,
            // just without debug output.
            try
            {
                StreamWriter sw = File.CreateText(InstallDir + "\\debug.log");
                Debug.Listeners.Add(new TextWriterTraceListener(sw));
                // AutoFlush writes each Debug message to the file immediately, because the writer
                // is never flushed or closed explicitly.
                Debug.AutoFlush = true;
            }
            catch
            { }
        }

        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref System.Array custom)
        {
            mmApplication = (Application)application;
            addInInstance = addInInst;
            cyteZa.Ribbon cyteZaRibbon = new cyteZa.Ribbon(mmApplication, AddInName);
            mmCommand = cyteZaRibbon.CreateCommand(AddInName, "cyteZa!Visual Web Export", false);
            mmCommand.Click += mmCommand_Click;
            mmCommand.UpdateState += mmCommand_UpdateState;
        }

        public void OnDisconnection(ext_DisconnectMode disconnectMode, ref System.Array custom)
        {
            mmApplication = null;
            addInInstance = null;
            mmCommand = null;
        }

        public void OnAddInsUpdate(ref System.Array custom)
        {
            // Do Nothing
        }

        public void OnStartupComplete(ref System.Array custom)
        {
            cyteZa.Ribbon cyteZaRibbon = new cyteZa.Ribbon(mmApplication, AddInName);

            ribbonTab rTab = cyteZaRibbon.FindRibbonTab("urn:zalmeRa.VisualExportRibbonTab");
            // The ribbon tab is preferred, with the command as button 0 of a new Export group; the
            // dynamic export menu is the fallback.
            if (rTab != null)
            {
                ribbonGroup rGroup = cyteZaRibbon.CreateGrouponTab(rTab, "Export", AddInName + ".VisualExportRibbonTab.Export", 1);
                rGroup.GroupControls.AddButton(mmCommand, 0);
            }
            else
            {
                mmCommand.SetDynamicMenu(MmDynamicMenu.mmDynamicMenuExport, true);
            }
        }

        public void OnBeginShutdown(ref System.Array custom)
        { }

        private void mmCommand_UpdateState(ref bool pEnabled, ref bool pChecked)
        {
            pEnabled = true;
            pChecked = false;
        }

        private void mmCommand_Click()
        {
            // ShowDialog is modal, so the click handler returns only once the dialog has closed.
            frmStart f = new frmStart(mmApplication, InstallDir);
            f.ShowDialog();
            f.Dispose();
        }
    }

    public partial class frmStart : Form
    {
        private Application mmApplication;
        private string InstallDir;
        private System.ComponentModel.IContainer components;

        public frmStart(Application mmApplication, string InstallDir)
        {
            this.mmApplication = mmApplication;
            this.InstallDir = InstallDir;

            InitializeComponent();
        }

        void BtnStartClick(object sender, EventArgs e)
        {
            this.Close();
        }


        void BtnGettingStartedClick(object sender, EventArgs e)
        {
            // Opens the map by its path under the installation folder, then closes the dialog.
            mmApplication.AllDocuments.Open(InstallDir + "cyteZa!Visual Web Export.mmap", "", true);
            this.Close();
        }
    }
}
