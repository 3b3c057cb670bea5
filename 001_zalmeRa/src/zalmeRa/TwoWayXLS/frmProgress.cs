/*
 * Two-level progress window. The main bar counts whole steps, sized by SetMax and advanced by
 * SetStep. The sub bar appears within one step after SetSubMax; SetStatus, SetMax and SetStep
 * reset or hide it again. Every method calls Refresh so changes repaint while long work holds the
 * UI thread.
 */
using System;
using System.Windows.Forms;

namespace zalmeRa.TwoWayXLS
{
    public partial class frmProgress : Form
    {
        public frmProgress()
        {
            InitializeComponent();
        }

        public void SetStatus(String message)
        {
            lbStatus.Text = message;
            // A new main status clears the detail line and resets and hides the sub bar from the
            // previous step.
            lbSubStatus.Text = null;
            pbSubProgress.Value = 0;
            pbSubProgress.Visible = false;
            this.Refresh();
        }

        /// <summary>
        /// Resets all bars and labels for a new run; max must equal the number of SetStep calls
        /// expected.
        /// </summary>
        public void SetMax(int max)
        {
            pbProgress.Maximum = max;
            pbProgress.Value = 0;
            pbSubProgress.Value = 0;
            lbStatus.Text = null;
            lbSubStatus.Text = null;
            pbSubProgress.Visible = false;
            this.Refresh();
        }

        public void SetStep()
        {
            pbProgress.PerformStep();
            pbSubProgress.Visible = false;
            this.Refresh();
        }

        public void SetSubStatus(String message)
        {
            lbSubStatus.Text = message;
            this.Refresh();
        }

        public void SetSubMax(int max)
        {
            pbSubProgress.Value = 0;
            lbSubStatus.Text = null;
            pbSubProgress.Maximum = max;
            pbSubProgress.Visible = true;
            this.Refresh();
        }

        public void SetSubStep()
        {
            pbSubProgress.PerformStep();
            pbSubProgress.Visible = true;
            this.Refresh();
        }
    }
}
