/*
 * Shows the template picker for an export. The constructor lists the built-in .xsl templates by
 * name, plus a last entry that opens a file dialog. Start maps the choice back to a template path,
 * asks where to save the HTML, and hands both to MatrixConvert. Getting started opens the bundled
 * map instead.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Mindjet.MindManager.Interop;
using System.Xml.Xsl;
using System.Xml.XPath;

namespace zalmeRa.MatrixExport
{
	public class frmStart : System.Windows.Forms.Form
	{
		Mindjet.MindManager.Interop.Application mmApplication;
		
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
        string InstallDir;
        private Label label1;
        private Label lbText;
        private SaveFileDialog saveFileDialog1;
        private ComboBox comboTemplates;
        private Label label2;
        private Button btnStart;
        private Button btnCancel;
        private Button btnGettingStarted;

		public frmStart(Mindjet.MindManager.Interop.Application mmApplication, string InstallDir)
		{
            this.mmApplication = mmApplication;
            this.InstallDir = InstallDir;
			InitializeComponent();

            // Only the top level of the templates folder is searched, and each entry loses its
            // folder and extension, e.g. "...\export templates\classic.xsl" becomes "classic".
            string[] allXslFiles = Directory.GetFiles(InstallDir + "\\export templates", "*.xsl");

            comboTemplates.Items.Clear();

            foreach (string fileName in allXslFiles)
            {
                string o = Path.GetFileName(fileName);
                o = Path.ChangeExtension(o, null);
                comboTemplates.Items.Add(o);
            }

            // Added after the file names so it always sits last. BtnStartClick compares the combo
            // text with this same literal, so the two must stay identical.
            comboTemplates.Items.Add("Select an advanced template...");

            // This entry is preselected only if a template file with this exact name exists.
            comboTemplates.SelectedItem = "based on map structure (classic)";
		}

		void BtnStartClick(object sender, System.EventArgs e)
		{
            // On a modal form Close only hides it, so comboTemplates.Text can still be read below.
            this.Close();

            if (comboTemplates.Text == "Select an advanced template...")
            {
                if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    StartExport(openFileDialog1.FileName);
                }
            }
            else
            {
                // The file-name-to-entry mapping is reversed here, e.g. "classic" becomes
                // InstallDir\export templates\classic.xsl.
                StartExport(InstallDir + "\\export templates\\" + comboTemplates.Text + ".xsl");
            }
		}

        private void StartExport(string TemplateFileName)
        {
            // Cancelling the save dialog ends the export without calling MatrixConvert.
            if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The constructor performs the whole export, so the instance is not used
                // afterwards.
                new MatrixConvert(TemplateFileName,
                                            saveFileDialog1.FileName,
                                            mmApplication);
            }
        }

        void BtnCancelClick(object sender, System.EventArgs e)
		{
			this.Close();
		}

        void BtnGettingStartedClick(object sender, System.EventArgs e)
        {
            // The map is opened before the form closes.
            mmApplication.AllDocuments.Open(InstallDir + "\\cyteZa!Matrix export.mmap", "", true);
            this.Close();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmStart));
            this.btnGettingStarted = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnStart = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.comboTemplates = new System.Windows.Forms.ComboBox();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.lbText = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // btnGettingStarted
            // 
            this.btnGettingStarted.Location = new System.Drawing.Point(320, 194);
            this.btnGettingStarted.Name = "btnGettingStarted";
            this.btnGettingStarted.Size = new System.Drawing.Size(120, 24);
            this.btnGettingStarted.TabIndex = 13;
            this.btnGettingStarted.Text = "Getting started...";
            this.btnGettingStarted.UseVisualStyleBackColor = true;
            this.btnGettingStarted.Click += new System.EventHandler(this.BtnGettingStartedClick);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(138, 194);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(120, 23);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.BtnCancelClick);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(12, 194);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(120, 23);
            this.btnStart.TabIndex = 11;
            this.btnStart.Text = "Start export";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.BtnStartClick);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 125);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(88, 16);
            this.label2.TabIndex = 15;
            this.label2.Text = "Use template";
            // 
            // comboTemplates
            // 
            this.comboTemplates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboTemplates.FormattingEnabled = true;
            this.comboTemplates.Location = new System.Drawing.Point(89, 125);
            this.comboTemplates.Name = "comboTemplates";
            this.comboTemplates.Size = new System.Drawing.Size(351, 21);
            this.comboTemplates.TabIndex = 18;
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "HTML files (*.html)|*.html";
            this.saveFileDialog1.FilterIndex = 2;
            this.saveFileDialog1.RestoreDirectory = true;
            this.saveFileDialog1.Title = "Export Map As";
            // 
            // lbText
            // 
            this.lbText.Location = new System.Drawing.Point(12, 9);
            this.lbText.Name = "lbText";
            this.lbText.Size = new System.Drawing.Size(442, 69);
            this.lbText.TabIndex = 19;
            this.lbText.Text = resources.GetString("lbText.Text");
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 90);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(442, 32);
            this.label1.TabIndex = 21;
            this.label1.Text = "Select one of the built-in export templates below, or (if you\'re instructed to do" +
                " so) select an advanced template by selecting this option in the list below.";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "cyteZa!Matrix export templates|*.xsl";
            this.openFileDialog1.Title = "Select an advanced template";
            // 
            // frmStart
            // 
            this.AcceptButton = this.btnStart;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(464, 229);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbText);
            this.Controls.Add(this.comboTemplates);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnGettingStarted);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnStart);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmStart";
            this.Text = "cyteZa!Matrix export";
            this.ResumeLayout(false);

		}
		#endregion
	}
}
