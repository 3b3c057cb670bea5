using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using Extensibility;
using Mindjet.MindManager.Interop;
using Microsoft.Win32;

namespace zalmeRa.VisualExportRibbonTab
{
    /// <summary>The object for implementing an Add-in.</summary>
    /// <seealso class='IDTExtensibility2' />
    [Guid("9036CE51-456B-47A7-8F4C-E392AA733368"), ProgId("zalmeRa.VisualExportRibbonTab")]
    public class Connect : IDTExtensibility2
    {
        string InstallDir;

        public Connect()
        {
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"Software\cyteZa!Coaching\cyteZa!Visual Export Ribbon Tab");
            InstallDir = regKey?.GetValue("InstallDir") as string;
            regKey?.Close();
            try
            {
                TextWriterTraceListener debugListener = new TextWriterTraceListener(File.CreateText(InstallDir + @"\debug.log"));
                Debug.Listeners.Add(debugListener);
                Debug.AutoFlush = true;
            }
            catch { } 
        }
        #region Implementation of IDTExtensibility2

        // Application object holding a reference
        private Application mmApplication;
        // Object holding a reference to this Add-in
        private object addInInstance = null;
        // Add-in name
		private string addInName = "zalmeRa.VisualExportRibbonTab";
        /// <summary>Implements the OnConnection method of the IDTExtensibility2 interface. Receives notification that the Add-in is being loaded.</summary>
        /// <param term='application'>Root object of the MindManager Application.</param>
        /// <param term='connectMode'>Describes how the Add-in is being loaded.</param>
        /// <param term='addInInst'>Object representing this Add-in.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            mmApplication = (Application)application;
            addInInstance = addInInst;
            cyteZa.Ribbon ribbon = new cyteZa.Ribbon(mmApplication, addInName);
            ribbon.CreateRibbonTab("cyteZa!Visual Export", "urn:zalmeRa.VisualExportRibbonTab");
        }

        /// <summary>Implements the OnDisconnection method of the IDTExtensibility2 interface. Receives notification that the Add-in is being unloaded.</summary>
        /// <param term='disconnectMode'>Describes how the Add-in is being unloaded.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom)
        {
            mmApplication = null;
            addInInstance = null;
        }

        /// <summary>Implements the OnAddInsUpdate method of the IDTExtensibility2 interface. Receives notification that the collection of Add-ins has changed.</summary>
        /// <param term='custom'>Array of parameters that are host application specific.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnAddInsUpdate(ref Array custom)
        {
        }

        /// <summary>Implements the OnStartupComplete method of the IDTExtensibility2 interface. Receives notification that the host application has completed loading.</summary>
        /// <param term='custom'>Array of parameters that are host application specific.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnStartupComplete(ref Array custom)
        {
        }

        /// <summary>Implements the OnBeginShutdown method of the IDTExtensibility2 interface. Receives notification that the host application is being unloaded.</summary>
        /// <param term='custom'>Array of parameters that are host application specific.</param>
        /// <seealso class='IDTExtensibility2' />
        public void OnBeginShutdown(ref Array custom)
        {
        }
        #endregion
    }
}
