/*
 * Small always-on-top tool window that drives one export session between the map and a workbook.
 * ToExcel runs ToProjectsheet first and copies its Excel objects, date range, row count and
 * resource table into fields; the Gantt and timesheet builders then work from that sheet.
 * UpdateExcel and UpdateMM reuse those same fields and builder objects, so they rely on ToExcel
 * having completed. Any exception shows a message, closes the progress window and calls
 * CleanAndQuit, which releases the Excel references, closes the form and restores the thread
 * culture that the constructor switched to en-US.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Mindjet.MindManager.Interop;
using Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;
using System.Collections;
using System.Diagnostics;
using System.Threading;
using System.Globalization;

namespace zalmeRa.TwoWayXLS
{
    public class frmController : System.Windows.Forms.Form
    {
        // object and varable declaration    
        private Mindjet.MindManager.Interop.Application mmApplication;
        private Microsoft.Office.Interop.Excel.Application xlApplication;
        private Mindjet.MindManager.Interop.Document mmDocument;
        private Microsoft.Office.Interop.Excel.Workbook xlWorkbook;
        /// <summary>
        /// Culture in effect before the constructor switched it; CleanAndQuit puts it back.
        /// </summary>
        private CultureInfo oldCI;
        /// <summary>
        /// Both options are fixed at construction and apply to the first export and to every later
        /// sheet update.
        /// </summary>
        private bool GenerateGantt;
        private bool GenerateTimesheets;

        // form objects
        private frmProgress ProgressForm;

        // allocated by ToProjectsheet
        DateTime MinDate, MaxDate;
        private Microsoft.Office.Interop.Excel.Worksheet xlProjectsheet;
        /// <summary>
        /// Row count of the project sheet; UpdateMM also uses it as the progress maximum and passes
        /// it to the map updater.
        /// </summary>
        int TotalRows;
        Hashtable Resources = null;
        /// <summary>
        /// Builder objects are kept so UpdateExcel can call Update on the same instances; they stay
        /// null until ToExcel creates them (or, for a Gantt chart that the map's dates first allow
        /// later, UpdateExcel).
        /// </summary>
        ToProjectsheet ToExcelStart;
        ToGantt ToGanttStart;
        ToTimesheets ToTimesheetsStart;
        bool isTrial;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnCloseProject;
        private System.Windows.Forms.Button btnUpdateSheet;
        private System.Windows.Forms.Button btnUpdateMap;

        public frmController(Mindjet.MindManager.Interop.Application mmApplication, bool GenerateGantt, bool GenerateTimesheets, bool isTrial)
        {
            this.mmApplication = mmApplication;
            // The map active at construction is captured; later updates act on this document even
            // if the user switches maps.
            this.mmDocument = mmApplication.ActiveDocument;

            this.GenerateGantt = GenerateGantt;
            this.GenerateTimesheets = GenerateTimesheets;
            this.isTrial = isTrial;
            ProgressForm = new frmProgress();

            // Export doesn't work with PlanMaker Excelsheets in languages different then English setting.
            // This is because apparently some Excel properties are set in the native language (e.i. Microsoft.Office.Interop.Excel.XlLineStyle.xlContinuous in German is xlDurchgehend), but the property retains the value in English which causes
            // an SystemrunTimeException when trying to get that property.
            oldCI = Thread.CurrentThread.CurrentCulture;
            // This sets the thread culture, so it stays in force for every Excel call until
            // CleanAndQuit restores oldCI.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");

            InitializeComponent();
        }

        private int CalculateSteps()
        {
            // Three base steps, plus 3 for a Gantt chart and 2 for timesheets: both options give
            // 8, Gantt alone gives 6, neither gives 3.
            int stepCount = 3;
            if (GenerateGantt) { stepCount += 3; }    // Dates , steps and design steps
            if (GenerateTimesheets) { stepCount += 2; }  // Besetzungsplan Design/Format
            return stepCount;
        }

        public void ToExcel()
        {
            int stepCount = CalculateSteps();
            ProgressForm.SetMax(stepCount);
            // The controller is hidden while the progress window is up and shown again only on
            // success.
            this.Hide();
            ProgressForm.Show();

            // Takes care of exporting MindMap data into Excel.
            try
            {
                // ToProjectsheet must export first, because the Gantt and timesheet builders read
                // its sheet, dates, row count and resources.
                ToExcelStart = new ToProjectsheet(mmDocument, ProgressForm, isTrial);
                ToExcelStart.Export();

                // Get Excel variables from ToProjectsheet for futher computation.
                xlApplication = ToExcelStart.xlApplication;
                xlWorkbook = ToExcelStart.xlWorkbook;
                xlProjectsheet = ToExcelStart.xlProjectsheet;
                MinDate = ToExcelStart.minDate;
                MaxDate = ToExcelStart.maxDate;
                TotalRows = ToExcelStart.TotalRows;
                Resources = ToExcelStart.Resources;

                // Generate different type of views with the help of data provided by ToProjectsheet.
                if (GenerateGantt && ToExcelStart.AllowGantt)
                {
                    // A Gantt chart is built only when the user asked for it and ToProjectsheet
                    // reported AllowGantt, which depends on isTrial and the map data.
                    ToGanttStart = new ToGantt(xlWorkbook, xlProjectsheet, ProgressForm);
                    ToGanttStart.Export(MinDate, MaxDate, TotalRows);
                }

                if (GenerateTimesheets)
                {
                    // Timesheets are built from the resource table gathered by ToProjectsheet.
                    ToTimesheetsStart = new ToTimesheets(xlWorkbook, xlProjectsheet, ProgressForm);
                    ToTimesheetsStart.Export(TotalRows, MinDate, MaxDate, Resources);
                }


                // Finishing up
                xlProjectsheet.Select(System.Type.Missing);
                // Progress is hidden rather than closed so the same window is reused by later
                // updates.
                ProgressForm.Hide();

                this.Show();
            }
            catch (Exception ex)
            {
                // Dropping TopMost keeps the always-on-top progress window from covering the
                // message box.
                ProgressForm.TopMost = false;
                MessageBox.Show("An error occured: \r\n" + ex.Message + "\r\n" + ex.StackTrace + "\r\n\r\nThe export process is canceled.", "cyteZa!2Way XLS add-in");
                ProgressForm.Close();
                // Any failure ends the whole session: references are released and the controller
                // closes.
                CleanAndQuit();
            }
        }

        public void UpdateExcel()
        {
            // Uses the same step budget as the first export, since the same views are rebuilt.
            int stepCount = CalculateSteps();
            ProgressForm.SetMax(stepCount);
            this.Hide();
            ProgressForm.Show();

            // Takes care of exporting MindMap data into Excel.
            try
            {
                // Get all up to date data from MindMap as provided by ToProjectsheet.
                ToExcelStart.Update();
                // Fields are refreshed from ToProjectsheet after Update, so the views below get
                // the map's current dates, rows and resources.
                MinDate = ToExcelStart.minDate;
                MaxDate = ToExcelStart.maxDate;
                TotalRows = ToExcelStart.TotalRows;
                Resources = ToExcelStart.Resources;



                // Generate different type of views with the help of data provided by ToProjectsheet.
                if (GenerateGantt && ToExcelStart.AllowGantt)
                {
                    // Calls Update on the Gantt object built during ToExcel rather than creating a
                    // new one; if the map had no dates then, the Gantt chart is built now.
                    if (ToGanttStart == null)
                    {
                        ToGanttStart = new ToGantt(xlWorkbook, xlProjectsheet, ProgressForm);
                        ToGanttStart.Export(MinDate, MaxDate, TotalRows);
                    }
                    else
                    {
                        ToGanttStart.Update(MinDate, MaxDate, TotalRows);
                    }
                }

                if (GenerateTimesheets)
                {
                    // Timesheets are refreshed with the updated resource table and row count.
                    ToTimesheetsStart.Update(TotalRows, MinDate, MaxDate, Resources);
                }


                // Finishing up
                ProgressForm.Hide();

                this.Show();

            }
            catch (Exception ex)
            {
                ProgressForm.TopMost = false;
                MessageBox.Show("An error occured: \r\n" + ex.Message + "\r\n" + ex.StackTrace + "\r\n\r\nThe update sheets process is canceled.", "cyteZa!2Way XLS add-in");
                ProgressForm.Close();
                CleanAndQuit();
            }
        }

        public void UpdateMM()
        {
            try
            {

                // Incase someone set the map to read only, user should be able to inform the addin that it is a read only file
                if (mmDocument.IsReadOnly)
                {
                    // The map is left untouched and the controller stays visible, so the user can
                    // retry after clearing read-only.
                    System.Windows.Forms.MessageBox.Show("The map seems to be read only, add-in cannot update this map", "cyteZa!2Way XLS add-in");
                }
                else
                {
                    // Here the progress maximum is the row count from the last export or update
                    // rather than CalculateSteps.
                    ProgressForm.SetMax(TotalRows);
                    this.Hide();
                    ProgressForm.Show();

                    // Update MindMaps with existing Excel sheet
                    new UpdateMM(mmDocument, xlProjectsheet, TotalRows, ProgressForm);

                    // The UpdateMM object is only constructed; its constructor performs the whole
                    // update before this line runs.
                    ProgressForm.Hide();

                    this.Show();

                }
            }
            catch (Exception ex)
            {
                ProgressForm.TopMost = false;
                MessageBox.Show("An error occured: \r\n" + ex.Message + "\r\n" + ex.StackTrace + "\r\n\r\nThe update map process is canceled.", "cyteZa!2Way XLS add-in");
                ProgressForm.Close();
                CleanAndQuit();
            }
        }



        private void btnUpdateMap_Click(object sender, EventArgs e)
        {
            this.UpdateMM();
        }

        private void btnUpdateSheet_Click(object sender, EventArgs e)
        {
            UpdateExcel();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            ProgressForm.Close();
            CleanAndQuit();
        }

        /// <summary>
        /// Releases the workbook and application references held by this form, then closes the form
        /// and restores the culture. The Excel objects are not closed here, so the workbook stays
        /// open for the user.
        /// </summary>
        private void CleanAndQuit()
        {
            // Clean Excel COM object
            if (xlWorkbook != null)
            {
                Marshal.ReleaseComObject(xlWorkbook);
            }
            if (xlApplication !=null)
            {
                Marshal.ReleaseComObject(xlApplication);
            }
            // Nulling the fields keeps a second call from releasing the same objects again.
            xlWorkbook = null;
            xlApplication = null;

            // The culture switch happens after Close, so it holds for any Excel work done while
            // the form closes.
            this.Close();

            // Set the culture settings back to old setting
            Thread.CurrentThread.CurrentCulture = oldCI;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is only disposed when called from Dispose(), not from a finalizer.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmController));
            this.btnUpdateMap = new System.Windows.Forms.Button();
            this.btnUpdateSheet = new System.Windows.Forms.Button();
            this.btnCloseProject = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnUpdateMap
            // 
            this.btnUpdateMap.Location = new System.Drawing.Point(16, 16);
            this.btnUpdateMap.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.btnUpdateMap.Name = "btnUpdateMap";
            this.btnUpdateMap.Size = new System.Drawing.Size(257, 50);
            this.btnUpdateMap.TabIndex = 1;
            this.btnUpdateMap.Text = "Update map";
            this.btnUpdateMap.UseVisualStyleBackColor = true;
            this.btnUpdateMap.Click += new System.EventHandler(this.btnUpdateMap_Click);
            // 
            // btnUpdateSheet
            // 
            this.btnUpdateSheet.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUpdateSheet.Location = new System.Drawing.Point(287, 16);
            this.btnUpdateSheet.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.btnUpdateSheet.Name = "btnUpdateSheet";
            this.btnUpdateSheet.Size = new System.Drawing.Size(257, 48);
            this.btnUpdateSheet.TabIndex = 2;
            this.btnUpdateSheet.Text = "Update sheets";
            this.btnUpdateSheet.UseVisualStyleBackColor = true;
            this.btnUpdateSheet.Click += new System.EventHandler(this.btnUpdateSheet_Click);
            // 
            // btnCloseProject
            // 
            this.btnCloseProject.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCloseProject.Location = new System.Drawing.Point(557, 16);
            this.btnCloseProject.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.btnCloseProject.Name = "btnCloseProject";
            this.btnCloseProject.Size = new System.Drawing.Size(255, 48);
            this.btnCloseProject.TabIndex = 4;
            this.btnCloseProject.Text = "Close 2Way link";
            this.btnCloseProject.UseVisualStyleBackColor = true;
            this.btnCloseProject.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmController
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(191F, 191F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoSize = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(830, 88);
            this.ControlBox = false;
            this.Controls.Add(this.btnCloseProject);
            this.Controls.Add(this.btnUpdateSheet);
            this.Controls.Add(this.btnUpdateMap);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(350, 550);
            this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmController";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "cyteZa!2Way XLS add-in";
            this.TopMost = true;
            this.ResumeLayout(false);

        }

        #endregion

    }
}
