/*
 * Holds the license text and decides whether it unlocks the full version. The constructor fills
 * the text box from the per-user registry value and falls back to the machine-wide one. The store
 * button writes the edited text back to the per-user key. checkLicense validates whatever the text
 * box holds at that moment, so callers see a newly pasted license as soon as the dialog closes.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using Portable.Licensing;
using Portable.Licensing.Validation; 
using System.Linq;
using System.Web;

namespace cyteZa
{
	/// <summary>
	/// Description of Licensing.
	/// </summary>
	public class Licensing : System.Windows.Forms.Form
	{
		/// <summary>
		/// Public key used in checkLicense to verify the license signature.
		/// </summary>
		private const string PublicKey = "MIIBKjCB4wYHKoZIzj0CATCB1wIBATAsBgcqhkjOPQEBAiEA/////wAAAAEAAAAAAAAAAAAAAAD///////////////8wWwQg/////wAAAAEAAAAAAAAAAAAAAAD///////////////wEIFrGNdiqOpPns+u9VXaYhrxlHQawzFOw9jvOPD4n0mBLAxUAxJ02CIbnBJNqZnjhE50mt4GffpAEIQNrF9Hy4SxCR/i85uVjpEDydwN9gS3rM6D0oTlF2JjClgIhAP////8AAAAA//////////+85vqtpxeehPO5ysL8YyVRAgEBA0IABDHFK2uES94atsEVUqaqba1ztgoXo4aOo9+pX2WaEj4Y109Ro/fb3Rv+FXZdp40D1gu9P7uqz7Om+MANwInFZWY=";
		
		private RegistryKey key;
		private string installdir;
		
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Button btnCheckAndStore;
		
		public Licensing(string installdir)
		{
			InitializeComponent();
			key = Registry.CurrentUser.OpenSubKey(@"Software\cyteZa!Coaching\cyteZa!XLS Import", true);
			// The key is opened with write access because btnCheckAndStoreClick saves to it. The
			// stored text is HTML-decoded before it is shown.
			textBox1.Text = HttpUtility.HtmlDecode(key.GetValue("License") as string);
			
			// No current user value? Try to find a machine-wide license
			if (textBox1.Text == "") {
				RegistryKey cyteZaKey = Registry.LocalMachine.OpenSubKey(@"Software\cyteZa!Coaching\cyteZa!XLS Import");
				textBox1.Text = HttpUtility.HtmlDecode(cyteZaKey.GetValue("License") as string);
			}
			
			this.installdir = installdir;
		}
		
		void btnCheckAndStoreClick(object sender, System.EventArgs e)
		{
			// Empty text is never written, so clearing the box leaves the stored license
			// unchanged. No validation happens here.
			if(textBox1.Text.Length>0) key.SetValue("License",textBox1.Text);
			Close();
		}
		
		void btnCancelClick(object sender, System.EventArgs e)
		{
			Close();
		}
		
		public bool checkLicense()
		{
        try
        {
            var license = Portable.Licensing.License.Load(textBox1.Text);
            // The expiry check applies only to trial licenses, so other license types are not
            // checked for expiry. The signature is checked for every type, and any failure returns
            // false.
            var validationFailures = license.Validate().ExpirationDate()
                                            .When(lic => lic.Type == LicenseType.Trial)
                                            .And().Signature(PublicKey).AssertValidLicense().ToList();
            if (validationFailures.Any()){return false;}
            return true;
        }
        catch (System.Exception ex)
        {
            // Text that is malformed or empty and cannot be loaded also counts as unlicensed.
            return false;
        }
			
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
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
			this.btnCheckAndStore.Click += new System.EventHandler(this.btnCheckAndStoreClick);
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
			this.label1.Text = "Please copy/paste your licensing information below, from the <license> text to th" +
			"e </license> text.";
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
			this.Text = "cyteZa!XLS Import licensing";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
