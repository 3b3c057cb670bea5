/*
 * Lets the user pick an import template and a spreadsheet, then converts the spreadsheet into a
 * new map. frmStart builds its template list from the .xsl files in the install directory's
 * templates folder and asks Licensing whether a valid license is present. Without one, every
 * import uses a single built-in template. Start opens the file dialogs and hands the chosen
 * template and spreadsheet to XLSimport, whose constructor performs the whole transform and passes
 * the result to the host as a new document.
 */
using System;
using System.Windows.Forms;
using Mindjet.MindManager.Interop;
using Mindjet.MindManager;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.IO;

namespace zalmeRa.XLSImport
{
	/// <summary>
	/// All work happens in the constructor, so callers create an instance and discard it. Errors
	/// are shown in a message box rather than thrown.
	/// </summary>
	internal class XLSimport	{
		
		// this method does a transformation from an .XSL to MindManager format
		public XLSimport(string TemplateFile, string InputFile, Mindjet.MindManager.Interop.Application applicationObject, string InstallDir)	{
			// setting culture to US! avoiding problems with e.g. Strings.Format
			System.Globalization.CultureInfo prevCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
			// Switching to en-US keeps number and date formatting fixed during the transform. The
			// previous culture is restored after the finally block.
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
			
			// this builder will hold the output
			System.Text.StringBuilder mmOutputBuilder = new System.Text.StringBuilder();
			System.IO.TextWriter mmOutput = new System.IO.StringWriter(mmOutputBuilder);
			
			FileStream ExcelFile = null;
			XmlTextReader Excelxmlreader = null;
			XPathDocument ExceldocXPath = null;
			FileStream xslFile = null;
			XmlTextReader xslReader = null;
			try {
				
				ExcelFile = File.OpenRead(InputFile);
				Excelxmlreader = new XmlTextReader(ExcelFile);
				// With no resolver, external DTDs and entities referenced by the spreadsheet or
				// the stylesheet are not fetched.
				Excelxmlreader.XmlResolver = null;
				ExceldocXPath = new XPathDocument(Excelxmlreader);
				
				xslFile = File.OpenRead(TemplateFile);
				xslReader = new XmlTextReader(xslFile);
				xslReader.XmlResolver = null;
				
				// Load the template stylesheet
				XslCompiledTransform xsl = new XslCompiledTransform();
				xsl.Load(xslReader);
				
				// Transform the Excel file and send output to mmOutput
				xsl.Transform(ExceldocXPath, null, mmOutput);
				
				// The whole transformed map is held in memory as one string, because the host
				// imports it from a string rather than from a file.
				string mmOut = mmOutputBuilder.ToString();
				
				// import to MindManager
				applicationObject.AllDocuments.AddExternalFromXmlString( mmOut,true, true);
				
				}
			catch (Exception ex)
			{
				// some error occurred, show log message
				System.Windows.Forms.MessageBox.Show("An error occured importing the converted file to Mindet \r\n Converted file has been saved for reference, please contact Fabrikam support:\r\n "+ex.Message + "\r\n"+ex.StackTrace + "\r\n\r\nThe import process has been canceled.", "cyteZa!XLS import");
			}
			finally
			{
				// Readers are closed before the streams beneath them. The null checks cover a
				// failure that happened before a given reader or stream was opened.
				mmOutput.Close();
				if (xslReader != null) xslReader.Close();
				if (xslFile != null) xslFile.Close();
				if (Excelxmlreader != null) Excelxmlreader.Close();
				if (ExcelFile != null) ExcelFile.Close();
			}

			// put back the original culture
			System.Threading.Thread.CurrentThread.CurrentCulture = prevCulture;
		}
		
	}
	
	/// <summary>
	/// Description of frmStart.
	/// </summary>
	public class frmStart : System.Windows.Forms.Form
	{
		private Mindjet.MindManager.Interop.Application mmApplication;
		private System.Windows.Forms.Button buttonLicenseInfo;
		private System.Windows.Forms.Label lblicenseInfo;
		private System.Windows.Forms.OpenFileDialog openFileDialog2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lbText;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private string InstallDir;
		private System.Windows.Forms.ComboBox comboTemplates;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnStart;
		private System.Windows.Forms.Button btnGettingStarted;
        private cyteZa.Licensing cyteZaLicensing;
        private bool isTrial;

		public frmStart(Mindjet.MindManager.Interop.Application mmApplication, string InstallDir) {
			this.mmApplication = mmApplication;
			this.InstallDir = InstallDir;
			
			InitializeComponent();
            cyteZaLicensing = new cyteZa.Licensing(InstallDir);
            checkTrial();
			
			// Each template is listed by its file name without extension. For example, ...\import
			// templates\rows to topics.xsl is listed as "rows to topics", and BtnStartClick
			// rebuilds the same path from that text.
			string [] fileCollection = System.IO.Directory.GetFiles(InstallDir+"\\import templates","*.xsl");
			comboTemplates.Items.Clear();
			
			string file;
			foreach(string f in fileCollection){
				file=System.IO.Path.GetFileName(f);
				// strip extension
				file = System.IO.Path.ChangeExtension(file,null);
				comboTemplates.Items.Add(file);
			}
			
			// This entry always comes last, and choosing it makes Start ask for a template file
			// from anywhere on disk instead of one from the folder.
			comboTemplates.Items.Add("Select an advanced template...");
			comboTemplates.SelectedItem = "cell contents to topic notes (classic)";
			
		}
		
		void BtnStartClick(object sender, System.EventArgs e){
            Close();
            // Trial mode ignores the list and always uses the built-in template at the root of the
            // install directory.
            if (isTrial)
            {
                StartImport(InstallDir+"\\cyteZa!XLS Import.xsl");
            }
            else
            {
          	  // Cancelling the template dialog ends the import without doing anything.
          	  if(comboTemplates.Text=="Select an advanced template...")
          	  {
          		  if (openFileDialog2.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                         StartImport(openFileDialog2.FileName);
          		  }
          	  }
              else
                  StartImport("" + InstallDir + "\\import templates\\" + comboTemplates.Text + ".xsl");
            }
		}
        
        private void StartImport(string TemplateFileName)
        {
            // Cancelling the spreadsheet dialog also does nothing.
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                // start actual import
				new XLSimport(TemplateFileName,openFileDialog1.FileName, mmApplication, InstallDir );
			}        	
        }
		
		void BtnGettingStartedClick(object sender, System.EventArgs e)
		{
			mmApplication.AllDocuments.Open(InstallDir+"\\cyteZa!XLS import.mmap","",true);
			Close();
		}
		
		void ButtonLicenseInfoClick(object sender, System.EventArgs e)
		{
            cyteZaLicensing.ShowDialog();
            // Checking again after the dialog closes lets a license that was just stored take
            // effect in this open form.
            checkTrial();
		}
        
        private void checkTrial()
        {
            // isTrial and the trial notice are always set together, so the notice shows exactly
            // when imports are limited to the built-in template.
            if (cyteZaLicensing.checkLicense())
            {
                lblicenseInfo.Hide();
                isTrial = false;
            }
            else
            {
                lblicenseInfo.Show();
                isTrial = true;
            }            
        }
        
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent() {
			this.btnGettingStarted = new System.Windows.Forms.Button();
			this.btnStart = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.comboTemplates = new System.Windows.Forms.ComboBox();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.lbText = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.openFileDialog2 = new System.Windows.Forms.OpenFileDialog();
			this.lblicenseInfo = new System.Windows.Forms.Label();
			this.buttonLicenseInfo = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// btnGettingStarted
			//
			this.btnGettingStarted.Location = new System.Drawing.Point(776, 306);
			this.btnGettingStarted.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
			this.btnGettingStarted.Name = "btnGettingStarted";
			this.btnGettingStarted.Size = new System.Drawing.Size(240, 46);
			this.btnGettingStarted.TabIndex = 13;
			this.btnGettingStarted.Text = "Getting started...";
			this.btnGettingStarted.UseVisualStyleBackColor = true;
			this.btnGettingStarted.Click += new System.EventHandler(this.BtnGettingStartedClick);
			//
			// btnStart
			//
			this.btnStart.Location = new System.Drawing.Point(24, 308);
			this.btnStart.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
			this.btnStart.Name = "btnStart";
			this.btnStart.Size = new System.Drawing.Size(240, 44);
			this.btnStart.TabIndex = 11;
			this.btnStart.Text = "Start import";
			this.btnStart.UseVisualStyleBackColor = true;
			this.btnStart.Click += new System.EventHandler(this.BtnStartClick);
			//
			// label2
			//
			this.label2.Location = new System.Drawing.Point(24, 179);
			this.label2.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(176, 31);
			this.label2.TabIndex = 15;
			this.label2.Text = "Use template";
			//
			// comboTemplates
			//
			this.comboTemplates.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboTemplates.FormattingEnabled = true;
			this.comboTemplates.Location = new System.Drawing.Point(216, 179);
			this.comboTemplates.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
			this.comboTemplates.Name = "comboTemplates";
			this.comboTemplates.Size = new System.Drawing.Size(681, 33);
			this.comboTemplates.TabIndex = 18;
			//
			// openFileDialog1
			//
			this.openFileDialog1.Filter = "XML Spreadsheets (*.xml)|*.xml";
			this.openFileDialog1.FilterIndex = 2;
			this.openFileDialog1.RestoreDirectory = true;
			this.openFileDialog1.Title = "Select spreadsheet to import";
			//
			// lbText
			//
			this.lbText.Location = new System.Drawing.Point(24, 18);
			this.lbText.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.lbText.Name = "lbText";
			this.lbText.Size = new System.Drawing.Size(930, 79);
			this.lbText.TabIndex = 20;
			this.lbText.Text = "The cyteZa!XLS import allows you to import Microsoft Excel data into Mindjet,convertin" +
			"g the rows, columns and cell data, such as comments, in to a structured map.";
			//
			// label1
			//
			this.label1.Location = new System.Drawing.Point(24, 111);
			this.label1.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(930, 61);
			this.label1.TabIndex = 22;
			this.label1.Text = "Select one of the built-in import templates below, or (if you\'re instructed to do " +
			"so) select an advanced template by selecting this option in the list below.";
			//
			// openFileDialog2
			//
			this.openFileDialog2.Filter = "cyteZa!XLS import templates|*.xsl";
			this.openFileDialog2.Title = "Select an advanced template";
			//
			// lblicenseInfo
			//
			this.lblicenseInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.916231F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblicenseInfo.Location = new System.Drawing.Point(24, 231);
			this.lblicenseInfo.Name = "lblicenseInfo";
			this.lblicenseInfo.Size = new System.Drawing.Size(992, 69);
			this.lblicenseInfo.TabIndex = 23;
			this.lblicenseInfo.Text = "This add-in will function with limited trial functionality. For details on conver" +
			"ting your trial to the full functionality with a 25% discount, see the Getting S" +
			"tarted map using the button below.";
			//
			// buttonLicenseInfo
			//
			this.buttonLicenseInfo.Location = new System.Drawing.Point(526, 304);
			this.buttonLicenseInfo.Margin = new System.Windows.Forms.Padding(6);
			this.buttonLicenseInfo.Name = "buttonLicenseInfo";
			this.buttonLicenseInfo.Size = new System.Drawing.Size(239, 48);
			this.buttonLicenseInfo.TabIndex = 24;
			this.buttonLicenseInfo.Text = "License info...";
			this.buttonLicenseInfo.UseVisualStyleBackColor = true;
			this.buttonLicenseInfo.Click += new System.EventHandler(this.ButtonLicenseInfoClick);
			//
			// frmStart
			//
			this.AcceptButton = this.btnStart;
			this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.ClientSize = new System.Drawing.Size(1033, 379);
			this.Controls.Add(this.buttonLicenseInfo);
			this.Controls.Add(this.lblicenseInfo);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lbText);
			this.Controls.Add(this.comboTemplates);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.btnGettingStarted);
			this.Controls.Add(this.btnStart);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmStart";
			this.Text = "cyteZa!XLS import";
			this.ResumeLayout(false);
		}
	}
}
