namespace zalmeRa.TwoWayXLS
{
    partial class frmProgress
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
            this.pbProgress = new System.Windows.Forms.ProgressBar();
            this.lbStatus = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pbSubProgress = new System.Windows.Forms.ProgressBar();
            this.lbSubStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pbProgress
            // 
            this.pbProgress.Location = new System.Drawing.Point(16, 48);
            this.pbProgress.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.pbProgress.Name = "pbProgress";
            this.pbProgress.Size = new System.Drawing.Size(891, 48);
            this.pbProgress.Step = 1;
            this.pbProgress.TabIndex = 0;
            // 
            // lbStatus
            // 
            this.lbStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbStatus.Location = new System.Drawing.Point(16, 16);
            this.lbStatus.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(891, 28);
            this.lbStatus.TabIndex = 1;
            this.lbStatus.Text = "lbStatus";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.916231F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(16, 175);
            this.label1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(891, 32);
            this.label1.TabIndex = 2;
            this.label1.Text = "Please do not click inside the Excel sheets, as this might interrupt the process";
            this.label1.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // pbSubProgress
            // 
            this.pbSubProgress.Location = new System.Drawing.Point(16, 143);
            this.pbSubProgress.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.pbSubProgress.Name = "pbSubProgress";
            this.pbSubProgress.Size = new System.Drawing.Size(891, 32);
            this.pbSubProgress.Step = 1;
            this.pbSubProgress.TabIndex = 3;
            // 
            // lbSubStatus
            // 
            this.lbSubStatus.Location = new System.Drawing.Point(16, 111);
            this.lbSubStatus.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lbSubStatus.Name = "lbSubStatus";
            this.lbSubStatus.Size = new System.Drawing.Size(891, 32);
            this.lbSubStatus.TabIndex = 1;
            this.lbSubStatus.Text = "lbSubStatus";
            // 
            // frmProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(191F, 191F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(915, 207);
            this.ControlBox = false;
            this.Controls.Add(this.pbSubProgress);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbSubStatus);
            this.Controls.Add(this.lbStatus);
            this.Controls.Add(this.pbProgress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.Name = "frmProgress";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "cyteZa!2Way XLS add-in";
            this.TopMost = true;
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lbSubStatus;
        private System.Windows.Forms.ProgressBar pbSubProgress;
        private System.Windows.Forms.Label lbStatus;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ProgressBar pbProgress;
    }
}
