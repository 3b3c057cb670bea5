using System;
using Mindjet.MindManager.Interop;
using System.Windows.Forms;

namespace zalmeRa.VisualWebExport
{
    partial class frmStart
    {
        private Label label1;
        private System.Windows.Forms.Button btnGettingStarted;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnGettingStarted = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnGettingStarted
            // 
            this.btnGettingStarted.Location = new System.Drawing.Point(595, 319);
            this.btnGettingStarted.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.btnGettingStarted.Name = "btnGettingStarted";
            this.btnGettingStarted.Size = new System.Drawing.Size(239, 48);
            this.btnGettingStarted.TabIndex = 13;
            this.btnGettingStarted.Text = "Getting started...";
            this.btnGettingStarted.UseVisualStyleBackColor = true;
            this.btnGettingStarted.Click += new System.EventHandler(this.BtnGettingStartedClick);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(24, 18);
            this.label1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(810, 249);
            this.label1.TabIndex = 14;
            this.label1.Text = "First of all, read the getting started document, by clicking following button.\r\n\r" +
    "\n\r\nAfterwards, you can start creating your own export module.\r\n\r";
            // 
            // frmStart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(191F, 191F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(858, 390);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnGettingStarted);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmStart";
            this.Text = "cyteZa!Visual Web Export";
            this.ResumeLayout(false);

        }

        #endregion

    }
}
