/*
 * Hooks the import add-in into the host application and opens the import dialog. The constructor
 * reads the install directory from the machine registry and sends debug output to a log file
 * there. Every other part finds the templates, the getting-started map and the log relative to
 * that directory. Once the host has finished starting, OnStartupComplete puts the import command
 * either on a ribbon tab or in the host's import menu, and a click on the command opens frmStart.
 * frmOptions is a small borderless form whose only button opens the templates folder.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Mindjet.MindManager.Interop;

namespace zalmeRa.XLSImport
{

	/// <summary>The object for implementing an Add-in.</summary>
	/// <seealso class='IDTExtensibility2' />
	[GuidAttribute("0ACF40F2-176E-428B-AC7B-C74733D93804"), ProgId("zalmeRa.XLSImport")]
	public class Connect : Extensibility.IDTExtensibility2
	{
        			
	    /// <summary>
	    /// Passed to the ribbon helper as the add-in's identity.
	    /// </summary>
	    private string AddInName = "zalmeRa.XLSImport";
		private string InstallDir;
		private Mindjet.MindManager.Interop.Application mmApplication;
		private object addInInstance;
		private Mindjet.MindManager.Interop.Command mmCommand;
		private frmOptions OptionsForm;
		
		public Connect()
		{
			// The install directory comes from the machine-wide key, while Licensing looks for a
			// license per user first.
			RegistryKey cyteZaKey = Registry.LocalMachine.OpenSubKey(@"Software\cyteZa!Coaching\cyteZa!XLS Import");
			InstallDir = cyteZaKey.GetValue("InstallDir") as string;
			cyteZaKey.Close();
			
			// Make a text log for debugging.
			try
			{
				// File.CreateText overwrites the log each time the add-in loads. Any failure here,
				// such as a read-only folder, is swallowed, so the add-in still loads and debug
				// output goes only to the default listeners.
				TextWriterTraceListener myTextListener = new
				TextWriterTraceListener(File.CreateText(InstallDir + "\\debug.log"));
				Debug.Listeners.Add(myTextListener);
				Debug.AutoFlush = true;
			}
			catch (Exception ex)
			{;}
		}
		
		#region Connection handler
		/// <summary>Called when the Add-in is loaded.</summary>
		public void OnConnection(object application, Extensibility.ext_ConnectMode connectMode, object addInInst, ref Array custom)
		{
			this.mmApplication = (Mindjet.MindManager.Interop.Application)application;
			this.addInInstance = addInInst;
			cyteZa.Ribbon cyteZaRibbon = new cyteZa.Ribbon(mmApplication, AddInName);
			this.mmCommand = cyteZaRibbon.CreateCommand(AddInName, "cyteZa!XLS import", false);
			this.mmCommand.Click += mmCommand_Click;
			this.mmCommand.UpdateState += mmCommand_UpdateState;
		}
		#endregion
		
		#region Disconnection handler
		/// <summary>Called when the Add-in is unloaded.</summary>
		public void OnDisconnection(Extensibility.ext_DisconnectMode disconnectMode, ref Array custom)
		{
			this.mmApplication = null;
			this.addInInstance = null;
			this.mmCommand = null;
		}
		#endregion
		
		#region Updates handler
		/// <summary>Called when the Add-in file is updated.</summary>
		public void OnAddInsUpdate(ref Array custom)
		{
		}
		#endregion
		
		#region OnStartupComplete
		/// <summary>Called after the host application has finished loading.</summary>
		public void OnStartupComplete(ref Array custom)
		{
            cyteZa.Ribbon cyteZaRibbon = new cyteZa.Ribbon(mmApplication, AddInName);

			// When a ribbon tab with this id exists, it gets an Import group holding the command.
			// Otherwise the command goes into the host's import dynamic menu, so it appears in
			// exactly one place.
			ribbonTab ribbontab = cyteZaRibbon.FindRibbonTab("urn:zalmeRa.VisualExportRibbonTab");
			if( ribbontab != null ){
                RibbonGroup ribbongroup = cyteZaRibbon.CreateGrouponTab(ribbontab,"Import", "zalmeRa.VisualExportRibbonTab.Import");
			    ribbongroup.GroupControls.AddButton(mmCommand, 0);
			}
			else{
				// create dynamic menu
                mmCommand.SetDynamicMenu( Mindjet.MindManager.Interop.MmDynamicMenu.mmDynamicMenuImport, true);
			}
		}
		#endregion
		
		#region BeginShutdown handler
		/// <summary>Called when the Host Application is about to unload the Add-in.</summary>
		public void OnBeginShutdown(ref Array custom)
		{
		}
		#endregion
		
		#region CommandBars event handlers 
		void mmCommand_UpdateState(ref bool pEnabled, ref bool pChecked)
		{
			pEnabled = true;
			pChecked = false;
		}
		
		/// <summary>
		/// Runs the whole import modally, so control returns to the host only after the dialog and
		/// any import it starts have finished.
		/// </summary>
		void mmCommand_Click()
		{
            frmStart frm = new frmStart(mmApplication, InstallDir);
            frm.ShowDialog();			
            frm.Dispose();
		}
		#endregion
		
	}
	
	public class frmOptions : System.Windows.Forms.Form {
		
		private string InstallDir;
		
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnTemplatesFolder;
		
		public frmOptions(string InstallDir):base(){
			InitializeComponent();
			this.InstallDir = InstallDir;
		}
	
		void BtnTemplatesFolderClick(object sender, System.EventArgs e)
		{
			// Process.Start with a folder path and default shell execution opens the folder in the
			// file browser.
			string folderName = InstallDir + "\\import templates\\"; 
			Process proc = new System.Diagnostics.Process();
		
			proc.StartInfo.FileName = folderName;
			proc.Start();
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent() {
			this.btnTemplatesFolder = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// btnTemplatesFolder
			//
			this.btnTemplatesFolder.Location = new System.Drawing.Point(88, 97);
			this.btnTemplatesFolder.Name = "btnTemplatesFolder";
			this.btnTemplatesFolder.Size = new System.Drawing.Size(229, 23);
			this.btnTemplatesFolder.TabIndex = 0;
			this.btnTemplatesFolder.Text = "Open cyteZa!XLS Import templates folder";
			this.btnTemplatesFolder.UseVisualStyleBackColor = true;
			this.btnTemplatesFolder.Click += new System.EventHandler(this.BtnTemplatesFolderClick);
			//
			// frmOptions
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoSize = true;
			this.ClientSize = new System.Drawing.Size(411, 234);
			this.Controls.Add(this.btnTemplatesFolder);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "frmOptions";
			this.Text = "Form1";
			this.ResumeLayout(false);
		}
	}
}
