/*
 * Start dialog of an export session. It builds the licensing helper from the install directory and
 * sets isTrial from its license check. Start closes this dialog and hands the chosen options and
 * the trial flag to a new frmController, whose ToExcel runs the export. After the license dialog
 * the check runs again, so the notice and flag follow any license change.
 */
using System;
using System.Windows.Forms;

namespace zalmeRa.TwoWayXLS
{
    /// <summary>
    /// Start dialog of the add-in: export options, license info and getting started guide.
    /// </summary>
    public partial class frmStart : Form
    {
        #region Object Members
        /// The MindManager Application
        private Mindjet.MindManager.Interop.Application mmApplication;
        private string InstallDir;
        private cyteZa.Licensing cyteZaLicensing;
        private bool isTrial;

        #endregion

        public frmStart(Mindjet.MindManager.Interop.Application mmApplication, string InstallDir)
        {
            this.mmApplication = mmApplication;
            this.InstallDir = InstallDir;
            InitializeComponent();
            cyteZaLicensing = new cyteZa.Licensing(InstallDir);
            checkTrial();
        }



        ///////////////// Events ////////////////


        /// <summary>
        /// This function triggers the generation of the excelsheet
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            this.Close();
            // Checkbox states are read at click time; the controller keeps them for the whole
            // session.
            frmController controller = new frmController(mmApplication, cbGantt.Checked, cbTimesheets.Checked, isTrial);
            controller.ToExcel();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void BtnGettingStartedClick(object sender, EventArgs e)
        {
            // EN
            // Opens the "getting started guide" map located in the installation directory of the add-in.
            // DE
            // Oeffnet das Getting Started Manual als Mindmap aus dem Installationsverzeichnis des Add-Ins.

            this.mmApplication.AllDocuments.Open(this.InstallDir + "\\cyteZa!2Way XLS add-in.mmap", "", true);
            // The dialog closes after opening the guide map, so no export starts.
            this.Close();
        }

        private void ButtonLicenseInfoClick(object sender, EventArgs e)
        {
            // Rechecked afterwards, since the license may have changed inside that dialog.
            cyteZaLicensing.ShowDialog();
            checkTrial();
        }

        private void checkTrial()
        {
            // A failed check shows the trial notice and marks the session as trial; a passed check
            // hides the notice.
            if (!cyteZaLicensing.checkLicense())
            {
                lblicenseInfo.Show();
                isTrial = true;
            }
            else
            {
                lblicenseInfo.Hide();
                isTrial = false;
            }

        }



    }
}
