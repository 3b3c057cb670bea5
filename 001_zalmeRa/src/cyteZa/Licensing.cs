/*
 * Shows a fixed-size dialog holding a licence text. The constructor loads it from the current
 * user's registry key, or from the same key under the local machine if the user's is empty, and
 * decodes HTML entities in both cases. The save button writes any non-empty text back to the user
 * key and closes the dialog. checkLicense can be called at any time to test whatever text the box
 * currently holds.
 */
using System;
using System.Linq;
using System.Web;
using System.Windows.Forms;
using Portable.Licensing;
using Portable.Licensing.Validation;
using Microsoft.Win32;

namespace cyteZa
{
	public class Licensing : Form
	{
		RegistryKey key;
        string installdir;
		private System.ComponentModel.IContainer components;
		private Label label1;
		private TextBox textBox1;
		private Button btnCheckAndStore;
		
		
		public Licensing(string installdir)
		{
			// The InitializeComponent() call is required for Windows Forms designer support.
			InitializeComponent();
			
			key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\cyteZa!Coaching\\cyteZa!2Way XLS add-in", true);
			textBox1.Text = HttpUtility.HtmlDecode(key.GetValue("License") as string);
			if(textBox1.Text == "")
			{
				RegistryKey key2 = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\cyteZa!Coaching\\cyteZa!2Way XLS add-in");
				textBox1.Text = HttpUtility.HtmlDecode(key2.GetValue("License") as string);
			}
            this.installdir = installdir;
		}
		void BtnCheckAndStoreClick(object sender, EventArgs e)
		{
			if(textBox1.Text.Length > 0)
			{
				// Stores the box text as typed; an empty box leaves the previously stored value
				// unchanged.
				key.SetValue( "License", textBox1.Text );
			}
			Close();
		}
		void BtnCancelClick(object sender, EventArgs e)
		{
			Close();
		}
		
		/// <summary>
		/// Returns true only when the text parses as a licence and its signature matches the
		/// embedded public key; the expiry check applies only to trial licences. Any exception
		/// while loading or validating also gives false.
		/// </summary>
		public bool checkLicense()
		{
			try
			{
			var license = License.Load(textBox1.Text);

			
			
			// Publicly known public key
			var publicKey = "MIIBKjCB4wYHKoZIzj0CATCB1wIBATAsBgcqhkjOPQEBAiEA/////wAAAAEAAAAAAAAAAAAAAAD///////////////8wWwQg/////wAAAAEAAAAAAAAAAAAAAAD///////////////wEIFrGNdiqOpPns+u9VXaYhrxlHQawzFOw9jvOPD4n0mBLAxUAxJ02CIbnBJNqZnjhE50mt4GffpAEIQNrF9Hy4SxCR/i85uVjpEDydwN9gS3rM6D0oTlF2JjClgIhAP////8AAAAA//////////+85vqtpxeehPO5ysL8YyVRAgEBA0IABLPg+370wQvbuvjnMrxCLnVfveUCGLRr6sHpIbuaEUIT6CcKPm2swlKTLz4vs14uqKWWfP09IBeMIs3AbyUYh6M=";
			// Lazy implementation. Try to lawfully check if user has bought a license.
			var failures = license
					.Validate()
					.ExpirationDate()
					.When(lic => lic.Type == LicenseType.Trial)
					.And()
					.Signature(publicKey)
					.AssertValidLicense()
					.ToList();
			if (failures.Any()) {
			return false;
			}
			return true;
			}
			catch(System.Exception exc)
			  {return false;}
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.btnCheckAndStore = new System.Windows.Forms.Button();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// btnCheckAndStore
			// 
			this.btnCheckAndStore.Location = new System.Drawing.Point(216, 415);
			this.btnCheckAndStore.Name = "btnCheckAndStore";
			this.btnCheckAndStore.Size = new System.Drawing.Size(310, 67);
			this.btnCheckAndStore.TabIndex = 0;
			this.btnCheckAndStore.Text = "Check and store license";
			this.btnCheckAndStore.UseVisualStyleBackColor = true;
			this.btnCheckAndStore.Click += new System.EventHandler(this.BtnCheckAndStoreClick);
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(36, 109);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(680, 270);
			this.textBox1.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(36, 28);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(680, 67);
			this.label1.TabIndex = 3;
			this.label1.Text = "Please copy/paste your licensing information below, from the <license> text to the </license> text.";
			// 
			// Licensing
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(756, 518);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.btnCheckAndStore);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Licensing";
			this.Text = "cyteZa!2Way XLS add-in licensing";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
