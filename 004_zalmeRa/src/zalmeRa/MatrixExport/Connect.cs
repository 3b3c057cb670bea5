/*
 * Connects the add-in to the host and runs its one command. The constructor reads the install
 * folder from the registry and tries to open a debug log there. OnStartupComplete puts the command
 * either on an existing ribbon tab or in the host's export menu. A click runs the licence check
 * and, only when the check reports OK, opens frmStart with the host application and the install
 * folder. OnDisconnection drops the held references.
 */
using Extensibility;
using System;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Mindjet.MindManager.Interop;
using System.Diagnostics;
using zalmeRa.MatrixExport;
using System.IO;
using Microsoft.Win32;

namespace zalmeRa.MatrixExport
{
    /// <summary>The object for implementing an Add-in.</summary>
	[ProgId("zalmeRa.MatrixExport"), Guid("C3B5E746-0504-4F4A-8676-25FE8AE2089C")]
	public partial class Connect : IDTExtensibility2
	{
        /// <summary>
        /// Read once in the constructor, then used for the log, image and licence paths, and passed
        /// to frmStart.
        /// </summary>
        string InstallDir;
        private Mindjet.MindManager.Interop.Application mmApplication;
        private object addInInstance;
        private Mindjet.MindManager.Interop.Command mmCommand;
        private frmOptions OptionsForm;
        string AddInName = "zalmeRa.MatrixExport";

        public Connect()
        {

            // The key is read from HKEY_LOCAL_MACHINE; the "as string" cast gives null if the
            // value is not a string.
            RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\cyteZa!Coaching\cyteZa!Matrix Export");
            InstallDir = key.GetValue("InstallDir") as string;
            key.Close();

            // Any failure to create the log file is swallowed, so the add-in still loads, just
            // without a debug listener.
            try
            {
                TextWriterTraceListener myListener = new TextWriterTraceListener(System.IO.File.CreateText(InstallDir + @"\debug.log"));
                Debug.Listeners.Add(myListener);
                // AutoFlush writes each Debug line to the file at once rather than when the writer
                // is flushed or closed.
                Debug.AutoFlush = true;
            }
            catch { };
        }

        /// <summary>Implements the OnConnection method of the IDTExtensibility2 interface. Receives notification that the Add-in is being loaded.</summary>
        /// <seealso class="IDTExtensibility2" />
        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            mmApplication = (Mindjet.MindManager.Interop.Application)application;
            addInInstance = addInInst;
            cyteZa.Ribbon cyteZaRibbon = new cyteZa.Ribbon(mmApplication, AddInName);
            mmCommand = cyteZaRibbon.CreateCommand(AddInName, "cyteZa!Matrix export", false);
            mmCommand.Click += mmCommand_Click;
            mmCommand.UpdateState += mmCommand_UpdateState;
        }

        /// <summary>Implements the OnDisconnection method of the IDTExtensibility2 interface. Receives notification that the Add-in is being unloaded.</summary>
		/// <param name="disconnectMode">Describes how the Add-in is being unloaded.</param>
		/// <param name="custom">Array of parameters that are host application specific.</param>
		/// <seealso class="IDTExtensibility2" />
		public void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom)
		{
			// Releasing these references on unload lets the host's COM objects be freed.
			mmApplication = null;
			addInInstance = null;
			mmCommand = null;
		}

		/// <summary>Implements the OnAddInsUpdate method of the IDTExtensibility2 interface. Receives notification that the collection of Add-ins has changed.</summary>
		/// <param name="custom">Array of parameters that are host application specific.</param>
		/// <seealso class="IDTExtensibility2" />		
		public void OnAddInsUpdate(ref Array custom)
		{
		}

		/// <summary>Implements the OnStartupComplete method of the IDTExtensibility2 interface. Receives notification that the host application has completed loading.</summary>
		/// <param name="custom">Array of parameters that are host application specific.</param>
		/// <seealso class="IDTExtensibility2" />
		public void OnStartupComplete(ref Array custom)
		{

            cyteZa.Ribbon cyteZaRibbon = new cyteZa.Ribbon(mmApplication, AddInName);

            // If the ribbon tab is found, an Export group is created on it holding the command
            // button. Otherwise the same command is placed in the host's export dynamic menu
            // instead, so it is added to exactly one of the two.
            ribbonTab rt = cyteZaRibbon.FindRibbonTab("urn:zalmeRa.VisualExportRibbonTab");

            if (rt != null)
            {
                RibbonGroup exportGroup = cyteZaRibbon.CreateGrouponTab(rt, "Export", "zalmeRa.VisualExportRibbonTab.Export", 1);
                exportGroup.GroupControls.AddButton(mmCommand, 0);

            }
            else
            {
                mmCommand.SetDynamicMenu(MmDynamicMenu.mmDynamicMenuExport, true);
            }

		}

		/// <summary>Implements the OnBeginShutdown method of the IDTExtensibility2 interface. Receives notification that the host application is being unloaded.</summary>
		/// <param name="custom">Array of parameters that are host application specific.</param>
		/// <seealso class="IDTExtensibility2" />
		public void OnBeginShutdown(ref Array custom)
		{
		}
	
		/// <summary>
		/// The host polls this for the command's state; it is always enabled and never shown as
		/// checked.
		/// </summary>
		private void mmCommand_UpdateState(ref bool pEnabled, ref bool pChecked)
		{
			pEnabled = true;
			pChecked = false;
		}

        private void mmCommand_Click()
        {
            // Filled by reference from PrepareAndCheck with the licence component's reason text.
            string strReason = null;
            LicenceProtector.LicProtectorEasyGo241 BePro1 = new LicenceProtector.LicProtectorEasyGo241Class();
            BePro1.SetLanguage(20000);

            BePro1.SecurityLevel = LicenceProtector.lpsSecurityLevelEasyGo241.levEasyGo;
            BePro1.CheckSysdateChanged = true;
            // The register settings take the product image from the install folder and the shop
            // links that the licence component shows to the user.
            BePro1.SetRegisterSettings(InstallDir + "zalmeRa.MatrixExport_Box.jpg",
                                     true,
                                     true,
                                     "Brightline Training",
                                     "cyteZa!Matrix Export",
                                     false,
                                     false,
                                     "",
                                     false,
                                     "",
                                     false,
                                     "",
                                     "",
                                     0,
                                     "http://shop.example/webshop/product_info.php/cPath/23/products_id/170",
                                     "http://shop.example/",
                                     "",
                                     "");
            // Only statLicenceOK opens the export dialog; any other status ends the click here
            // without further action from this method.
            if (BePro1.PrepareAndCheck(InstallDir + "zalmeRa.MatrixExport.lic", "YOUR_LICENCE_PROJECT_KEY", "CYTEZA001", "", false, false, ref strReason) == LicenceProtector.LPStatusEasyGo241.statLicenceOK)
            {
                frmStart st = new frmStart(mmApplication, InstallDir);
                // ShowDialog is modal, so the click handler returns only after frmStart closes.
                st.ShowDialog();
                st.Dispose();
            }
        }
    }
}
