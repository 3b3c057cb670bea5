/*
 * Builds one worksheet per resource from the project sheet. Each data row from row 4 down is read,
 * the comma-separated names in column G are split, and every name other than "-" gets a row on its
 * own sheet. That row's cells are formulas pointing back to the Project sheet's columns A, F and
 * C. Sheets are kept in a hashtable keyed by the cleaned name, which lives between calls so Update
 * can reuse them. Export writes the rows and then the totals; Update empties every known sheet,
 * refills it, drops sheets left without rows, then writes the totals again.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;

namespace zalmeRa.TwoWayXLS
{
    /// <summary>
    /// Occurs when the user has selected to export to Excel
    /// </summary>
    public partial class ToTimesheets
    {
        // To show information form while the export is progressing.
        private frmProgress ProgressForm;

        // Excel properties
        private Workbook xlWorkbook;
        private Worksheet xlProjectSheet;

        // We need to know from event.
        private int TotalRows;
        /// <summary>
        /// A value of DateTime.MinValue in either date is treated as unset and forces a single
        /// month span in Create.
        /// </summary>
        private DateTime MinDate;
        private DateTime MaxDate;
        private Hashtable Resources;

        // These are for updating
        private Hashtable OldTimesheets;

        // This is to know the number of columns.
        private int MonthCount;

        /// <summary>
        /// Keyed by the cleaned resource name, with a Timesheet as the value; filled by
        /// CreateTimesheet and replaced by DeleteOldTimesheets.
        /// </summary>
        private Hashtable Timesheets = new Hashtable();

        /// <summary>
        /// Only stores the Excel objects and the progress form; no sheet is touched until Export or
        /// Update.
        /// </summary>
        public ToTimesheets(Workbook xlWorkbook, Worksheet xlProjectSheet, frmProgress ProgressForm)
        {
            this.xlWorkbook = xlWorkbook;
            this.xlProjectSheet = xlProjectSheet;
            this.ProgressForm = ProgressForm;

        }

        /// <summary>
        /// On the first call Timesheets is empty, so every resource found gets a new sheet; Format
        /// runs after Create so each sheet's final RowCount is known when the total rows are
        /// placed.
        /// </summary>
        public void Export(int TotalRows, DateTime MinDate, DateTime MaxDate, Hashtable Resources)
        {
            this.TotalRows = TotalRows;
            this.MinDate = MinDate;
            this.MaxDate = MaxDate;
            this.Resources = Resources;
            Create();
            Format();
            OldTimesheets = Timesheets;
        }

        /// <summary>
        /// The order matters: Clear resets every RowCount to 0 so Create refills existing sheets
        /// from row 3. DeleteOldTimesheets must follow Create, because only sheets that received no
        /// task still have RowCount 0. Format comes last to add totals below the new rows.
        /// </summary>
        public void Update(int TotalRows, DateTime MinDate, DateTime MaxDate, Hashtable Resources)
        {
            this.TotalRows = TotalRows;
            this.MinDate = MinDate;
            this.MaxDate = MaxDate;
            this.Resources = Resources;
            Clear();
            Create();
            DeleteOldTimesheets();
            Format();
        }

        private void Create()
        {
            int CurrentRow;

            ProgressForm.SetStep();
            ProgressForm.SetStatus("Creating timesheets");
            ProgressForm.SetSubMax(TotalRows);
            // MonthCount is whole 30-day blocks, at least 1; for example 104 days gives 104 / 30 =
            // 3, while 20 days gives 0 and is raised to 1.
            int TimesheetsRange = MaxDate.Subtract(MinDate).Days;
            MonthCount = TimesheetsRange / 30;
            if (MonthCount < 1 || MinDate == DateTime.MinValue || MaxDate == DateTime.MinValue)
            {
                MonthCount = 1;
            }

            string CurrentValue;
            Range Cell;

            // Project data starts at Excel row 4, so CurrentRow 0 reads row 4 and the last pass
            // reads row TotalRows + 3.
            for (CurrentRow = 0; CurrentRow <= TotalRows - 1; CurrentRow++)
            {
                ProgressForm.SetSubStep();

                // NAME

                Cell = xlProjectSheet.Range["G" + (CurrentRow + 4), "G" + (CurrentRow + 4)];
                // Convert.ToString returns an empty string for a null Value2, so blank cells are
                // skipped by the next check.
                CurrentValue = Convert.ToString(Cell.Value2);
                if (CurrentValue != "")
                {
                    foreach (var Resource in CurrentValue.Split(new char[] { ',' }))
                    {
                        // Clear the beginning and end
                        var CleanResourceNew = Resource.Trim();
                        if (CleanResourceNew != "-")
                        {
                            AddTaskToTimesheet(CleanResourceNew, CurrentRow);
                        }
                    }
                }
            }

            ////// END NAME
        }

        private void AddTaskToTimesheet(string Resource, int CurrentRow)
        {
            Worksheet CurrentWorksheet;
            int CurrentTimesheetRow;
            Timesheet CurrentTimesheet;
            // The lookup uses the cleaned name, so two names that differ only in stripped
            // characters share one sheet.
            string CleanResource = CleanResourceName(Resource);

            if (Timesheets.ContainsKey(CleanResource))
            {
                // Timesheet already exist
                CurrentTimesheet = (Timesheet)Timesheets[CleanResource];
                CurrentTimesheetRow = CurrentTimesheet.RowCount;
            }
            else
            {
                // No Timesheet yet.
                CurrentTimesheet = CreateTimesheet(Resource);
                CurrentTimesheetRow = 0;
            }

            // Task rows start at row 3 under the row-2 headings; RowCount is the number of task
            // rows already written, so RowCount + 3 is the next free row.
            CurrentWorksheet = CurrentTimesheet.xlWorksheet;

            // WARNING : If the number of day in period is important, a lot of column 
            // will be require. It is more important to clean the sheet correctly.
            string CleanTaskName = xlProjectSheet.Range["A" + (CurrentRow + 4), "A" + (CurrentRow + 4)].Value2.ToString();

            ProgressForm.SetSubStatus("Adding '" + CleanTaskName + "' for " + Resource);

            // Columns A, duration and due date hold formulas rather than copied values, so later
            // edits on the Project sheet show through on every timesheet.
            string HyperLinkFormula = "=Project!A" + (CurrentRow + 4);

            // Copy hyperlink
            CurrentWorksheet.Cells[CurrentTimesheetRow + 3, 1].Formula = HyperLinkFormula;

            // Copy Description
            CurrentWorksheet.Cells[CurrentTimesheetRow + 3, 2].Value2 = " ";

            // Row total
            CurrentWorksheet.Cells[CurrentTimesheetRow + 3, MonthCount + 4].Formula = "=SUM(C" + (CurrentTimesheetRow + 3) + ":" + ExcelHelpers.ColumnLetter(MonthCount + 2) + (CurrentTimesheetRow + 3);

            // Copy Duration
            string DurationFormula = "=Project!F" + (CurrentRow + 4);
            CurrentWorksheet.Cells[CurrentTimesheetRow + 3, MonthCount + 5].Formula = DurationFormula;

            // Copy due date
            string DueDateFormula = "=Project!C" + (CurrentRow + 4);
            CurrentWorksheet.Cells[CurrentTimesheetRow + 3, MonthCount + 6].Formula = DueDateFormula;
            // Positive values display as dates, while negatives and zero (such as a formula
            // pointing at a blank cell) display as "-", and text is shown unchanged.
            CurrentWorksheet.Cells[CurrentTimesheetRow + 3, MonthCount + 6].NumberFormat = "dd-mmm-yyyy;-;-;@";

            // Incrementing here is what moves the next task down one row and what
            // FinalizeTimesheet and DeleteOldTimesheets later rely on.
            CurrentTimesheet.RowCount += 1;
        }

        /// <summary>
        /// Adds a sheet for the resource after the last sheet, with the headings in row 2: task,
        /// description, one column per month from MinDate, total, duration and due date.
        /// </summary>
        private Timesheet CreateTimesheet(string Resource)
        {
            Timesheet NewTimesheet = new Timesheet();
            string CleanResource = CleanResourceName(Resource);

            // Passing the last sheet as the After argument appends the new sheet at the end of the
            // workbook.
            NewTimesheet.xlWorksheet = (Worksheet)xlWorkbook.Worksheets.Add(Type.Missing, xlWorkbook.Worksheets[xlWorkbook.Worksheets.Count], Type.Missing, Type.Missing);
            NewTimesheet.xlWorksheet.Name = CleanResource;

            Worksheet CurrentWorksheet = NewTimesheet.xlWorksheet;
            CurrentWorksheet.Cells[2, 1].Value2 = "Task";
            CurrentWorksheet.Cells[2, 2].Value2 = "Description";
            // The loop runs from 0 to MonthCount inclusive, so there are MonthCount + 1 month
            // headings in columns 3 to MonthCount + 3, labelled from MinDate's month onward.
            for (int Month = 0; Month <= MonthCount; Month++)
            {
                CurrentWorksheet.Cells[2, Month + 3].Value2 = MinDate.AddMonths(Month).ToString("MMM yyyy");
            }
            CurrentWorksheet.Cells[2, MonthCount + 4].Value2 = "Total";
            CurrentWorksheet.Cells[2, MonthCount + 5].Value2 = "Duration";
            CurrentWorksheet.Cells[2, MonthCount + 6].Value2 = "Due date";
            CurrentWorksheet.Rows[2].Font.Bold = true;

            NewTimesheet.RowCount = 0;
            Timesheets.Add(CleanResource, NewTimesheet);
            return NewTimesheet;
        }

        private void FinalizeTimesheet(Timesheet CurrentTimesheet)
        {
            Worksheet CurrentWorksheet;
            int CurrentTimesheetRow;
            CurrentWorksheet = CurrentTimesheet.xlWorksheet;
            CurrentTimesheetRow = CurrentTimesheet.RowCount;

            // The two summary rows go just below the tasks; with 5 task rows in rows 3 to 7,
            // "Total" lands on row 8 and "Present date" on row 9.
            CurrentWorksheet.Cells[CurrentTimesheetRow + 3, 1].Value2 = "Total";
            CurrentWorksheet.Rows[CurrentTimesheetRow + 3].Interior.ColorIndex = 36;
            CurrentWorksheet.Rows[CurrentTimesheetRow + 3].Font.Bold = true;
            string FormulaRange;
            // Sums rows 3 to RowCount + 2, which are exactly the task rows written by
            // AddTaskToTimesheet.
            FormulaRange = "=SUM(" + ExcelHelpers.ColumnLetter(MonthCount + 3) + "3:" + ExcelHelpers.ColumnLetter(MonthCount + 3) + (CurrentTimesheetRow + 2);
            CurrentWorksheet.Cells[CurrentTimesheetRow + 3, MonthCount + 4].Formula = FormulaRange;

            // Duration
            FormulaRange = "=SUM(" + ExcelHelpers.ColumnLetter(MonthCount + 4) + "3:" + ExcelHelpers.ColumnLetter(MonthCount + 4) + (CurrentTimesheetRow + 2);
            CurrentWorksheet.Cells[CurrentTimesheetRow + 3, MonthCount + 5].Formula = FormulaRange;

            CurrentTimesheet.xlWorksheet.Cells[CurrentTimesheetRow + 4, 1].Value2 = "Present date";
            CurrentWorksheet.Rows[CurrentTimesheetRow + 4].Interior.ColorIndex = 36;
            CurrentWorksheet.Rows[CurrentTimesheetRow + 4].Font.Bold = true;
            CurrentWorksheet.Cells[CurrentTimesheetRow + 4, 2].Formula = "=TODAY()";

            // Borders cover A2 through the Total row, leaving the Present date row unbordered.
            CurrentWorksheet.Range["A2", ExcelHelpers.ColumnLetter(MonthCount + 5) + (CurrentTimesheetRow + 3)].Cells.Borders.LineStyle = XlLineStyle.xlContinuous;
        }

        private void ClearTimesheet(Timesheet CurrentTimesheet)
        {
            Worksheet CurrentWorksheet;
            int CurrentTimesheetRow;
            CurrentWorksheet = CurrentTimesheet.xlWorksheet;
            CurrentTimesheetRow = CurrentTimesheet.RowCount;
            Range Delete;
            // The range runs from row 3 down to the Present date row, RowCount + 4, so task rows
            // and both summary rows go, while the row-2 headings stay.
            Delete = CurrentWorksheet.Range["A3", "O" + (CurrentTimesheetRow + 4)];
            Delete.Rows.Delete(XlDirection.xlUp);
            CurrentTimesheet.RowCount = 0;
        }

        private void Clear()
        {
            // Only sheets already in Timesheets are emptied; their headings are left as written
            // when they were created.
            foreach (DictionaryEntry CurrentItem in Timesheets)
            {
                Timesheet CurrentTimesheet = (Timesheet)CurrentItem.Value;
                ClearTimesheet(CurrentTimesheet);
            }
        }

        private void DeleteOldTimesheets()
        {
            Hashtable NewTimesheets = new Hashtable();
            Timesheet CurrentTimesheet;

            // Survivors go into a new table because a Hashtable cannot be changed while it is
            // being enumerated.
            foreach (DictionaryEntry CurrentItem in Timesheets)
            {
                CurrentTimesheet = (Timesheet)CurrentItem.Value;
                if (CurrentTimesheet.RowCount == 0)
                {
                    CurrentTimesheet.xlWorksheet.Delete();
                }
                else
                {
                    NewTimesheets.Add(CurrentItem.Key, CurrentItem.Value);
                }
            }

            Timesheets = NewTimesheets;
        }

        private void Format()
        {
            ProgressForm.SetStep();
            ProgressForm.SetStatus("Formatting timesheets");
            // One sub-step per timesheet, with the resource key shown as the sub-status.
            ProgressForm.SetSubMax(Timesheets.Count);

            foreach (DictionaryEntry CurrentItem in Timesheets)
            {
                ProgressForm.SetSubStep();
                ProgressForm.SetSubStatus(CurrentItem.Key.ToString());
                Timesheet CurrentTimesheet;
                CurrentTimesheet = (Timesheet)CurrentItem.Value;
                FinalizeTimesheet(CurrentTimesheet);
            }
        }

        /// <summary>
        /// Strips the characters Excel refuses in sheet names and cuts the result to 31 characters,
        /// the sheet name length limit, so the result can be used both as the key and as the sheet
        /// name.
        /// </summary>
        private string CleanResourceName(string ResourceName)
        {
            ResourceName = ResourceName.Replace(":", "");
            ResourceName = ResourceName.Replace("\\", "");
            ResourceName = ResourceName.Replace("/", "");
            ResourceName = ResourceName.Replace("?", "");
            ResourceName = ResourceName.Replace("*", "");
            ResourceName = ResourceName.Replace("[", "");
            ResourceName = ResourceName.Replace("]", "");
            ResourceName = ResourceName.Replace("'", "");
            if (ResourceName.Length > 31)
                ResourceName = ResourceName.Remove(31, ResourceName.Length - 31);
            return ResourceName;
        }
    }

    /// <summary>
    /// Pairs a resource's worksheet with the count of task rows currently written on it.
    /// </summary>
    internal class Timesheet
    {

        public Worksheet xlWorksheet;
        public int RowCount;
        public int TotalDuration;
    }
}
