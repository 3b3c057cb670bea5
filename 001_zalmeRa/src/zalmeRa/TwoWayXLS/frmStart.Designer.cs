namespace zalmeRa.TwoWayXLS
{
    partial class frmStart
    {

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmStart));
            this.btnStart = new System.Windows.Forms.Button();
            this.cbTimesheets = new System.Windows.Forms.CheckBox();
            this.cbGantt = new System.Windows.Forms.CheckBox();
            this.lbText = new System.Windows.Forms.Label();
            this.btnGettingStarted = new System.Windows.Forms.Button();
            this.lblicenseInfo = new System.Windows.Forms.Label();
            this.buttonLicenseInfo = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(22, 348);
            this.btnStart.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(239, 46);
            this.btnStart.TabIndex = 2;
            this.btnStart.Text = "Start export";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // cbTimesheets
            // 
            this.cbTimesheets.AutoSize = true;
            this.cbTimesheets.Checked = true;
            this.cbTimesheets.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbTimesheets.Location = new System.Drawing.Point(62, 222);
            this.cbTimesheets.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.cbTimesheets.Name = "cbTimesheets";
            this.cbTimesheets.Size = new System.Drawing.Size(356, 30);
            this.cbTimesheets.TabIndex = 6;
            this.cbTimesheets.Text = "Generate timesheet per resource";
            this.cbTimesheets.UseVisualStyleBackColor = true;
            // 
            // cbGantt
            // 
            this.cbGantt.Checked = true;
            this.cbGantt.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbGantt.Location = new System.Drawing.Point(62, 178);
            this.cbGantt.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.cbGantt.Name = "cbGantt";
            this.cbGantt.Size = new System.Drawing.Size(378, 32);
            this.cbGantt.TabIndex = 8;
            this.cbGantt.Text = "Generate Gantt chart";
            this.cbGantt.UseVisualStyleBackColor = true;
            // 
            // lbText
            // 
            this.lbText.Location = new System.Drawing.Point(15, 19);
            this.lbText.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lbText.Name = "lbText";
            this.lbText.Size = new System.Drawing.Size(1011, 137);
            this.lbText.TabIndex = 9;
            this.lbText.Text = resources.GetString("lbText.Text");
            // 
            // btnGettingStarted
            // 
            this.btnGettingStarted.Location = new System.Drawing.Point(775, 348);
            this.btnGettingStarted.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.btnGettingStarted.Name = "btnGettingStarted";
            this.btnGettingStarted.Size = new System.Drawing.Size(239, 48);
            this.btnGettingStarted.TabIndex = 10;
            this.btnGettingStarted.Text = "Getting started...";
            this.btnGettingStarted.UseVisualStyleBackColor = true;
            this.btnGettingStarted.Click += new System.EventHandler(this.BtnGettingStartedClick);
            // 
            // lblicenseInfo
            // 
            this.lblicenseInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.916231F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblicenseInfo.Location = new System.Drawing.Point(22, 277);
            this.lblicenseInfo.Name = "lblicenseInfo";
            this.lblicenseInfo.Size = new System.Drawing.Size(992, 65);
            this.lblicenseInfo.TabIndex = 13;
            this.lblicenseInfo.Text = "This add-in will function with limited trial functionality. For details on conver" +
    "ting your trial to the full functionality with a 25% discount, see the Getting S" +
    "tarted map using the button below.";
            // 
            // buttonLicenseInfo
            // 
            this.buttonLicenseInfo.Location = new System.Drawing.Point(524, 348);
            this.buttonLicenseInfo.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.buttonLicenseInfo.Name = "buttonLicenseInfo";
            this.buttonLicenseInfo.Size = new System.Drawing.Size(239, 48);
            this.buttonLicenseInfo.TabIndex = 14;
            this.buttonLicenseInfo.Text = "License info...";
            this.buttonLicenseInfo.UseVisualStyleBackColor = true;
            this.buttonLicenseInfo.Click += new System.EventHandler(this.ButtonLicenseInfoClick);
            // 
            // frmStart
            // 
            this.AcceptButton = this.btnStart;
            this.AutoScaleDimensions = new System.Drawing.SizeF(191F, 191F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(1041, 418);
            this.Controls.Add(this.buttonLicenseInfo);
            this.Controls.Add(this.lblicenseInfo);
            this.Controls.Add(this.btnGettingStarted);
            this.Controls.Add(this.lbText);
            this.Controls.Add(this.cbGantt);
            this.Controls.Add(this.cbTimesheets);
            this.Controls.Add(this.btnStart);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmStart";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "cyteZa!2Way XLS add-in";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.CheckBox cbTimesheets;
        private System.Windows.Forms.CheckBox cbGantt;
        private System.Windows.Forms.Button btnGettingStarted;
        private System.Windows.Forms.Label lblicenseInfo;
        private System.Windows.Forms.Button buttonLicenseInfo;
        private System.Windows.Forms.Label lbText;

    }
}
