/*
 * A borderless form with one button that opens the install folder's "export templates" subfolder
 * through the shell, so the user can add or edit XSL templates.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace zalmeRa.MatrixExport
{
	public class frmOptions : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnTemplatesFolder;
		private System.ComponentModel.Container components = null;
		string InstallDir;

		public frmOptions(string InstallDir)
		{
			InitializeComponent();
			this.InstallDir = InstallDir;
		}
			
		void BtnTemplatesFolderClick(object sender, System.EventArgs e)
		{
			// Built from the InstallDir passed to the constructor, e.g. InstallDir "C:\App" gives
			// "C:\App\export templates\".
			string folderName = InstallDir + "\\export templates\\";

			Process proc =new Process();
			proc.StartInfo.FileName = folderName;
			// Starting a process on a folder path hands it to the shell, which opens the folder.
			proc.Start();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only a disposing call frees the designer's container; the base form then releases
			// its own resources.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
			
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnTemplatesFolder = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnTemplatesFolder
			// 
			this.btnTemplatesFolder.Location = new System.Drawing.Point(88, 97);
			this.btnTemplatesFolder.Name = "btnTemplatesFolder";
			this.btnTemplatesFolder.Size = new System.Drawing.Size(229, 23);
			this.btnTemplatesFolder.TabIndex = 0;
			this.btnTemplatesFolder.Text = "Open cyteZa!Matrix Export templates folder";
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
		#endregion
	}
}
