/*
 * Exports a MindManager map's topic tree to an Excel worksheet, one row per topic starting at row
 * 4, and can later refresh that sheet. Export runs Create, Fill and Format in order. Update must
 * follow an Export because it reuses the workbook and sheet stored by Create, clearing the old
 * rows before it refills and reformats. Fill walks the tree recursively through GenerateTopics,
 * which writes each topic's task fields, tracks the earliest start and latest due date, assigns a
 * colour to each resource and groups each parent's subtopic rows into an Excel outline. TotalRows,
 * set by Fill, bounds the ranges that Clear and Format touch.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using zalmeRa.TwoWayXLS;
using Mindjet.MindManager.Interop;
using Microsoft.Office.Interop.Excel;

namespace zalmeRa.TwoWayXLS
{
    public partial class ToProjectsheet
    {
        Document mmDocument;
        frmProgress ProgressForm;

        /// <summary>
        /// In trial mode, topics are limited by row count instead of by the map's filter; see
        /// GenerateTopics.
        /// </summary>
        bool isTrial;
        /// <summary>
        /// Number of topic rows written below the heading row, so sheet rows 4 to TotalRows + 3
        /// hold them.
        /// </summary>
        public int TotalRows = 0;
        /// <summary>
        /// DateTime.MinValue means no dated topic has been seen yet; both bounds must be set for
        /// Fill to make AllowGantt true.
        /// </summary>
        public DateTime minDate = DateTime.MinValue;
        public DateTime maxDate = DateTime.MinValue;
        public bool AllowGantt = false;

        /// <summary>
        /// Maps a resource key from ExcelHelpers.GetResourceTaskManager to the cell colour first
        /// assigned to it, so every row with that key gets the same fill.
        /// </summary>
        public Hashtable Resources = new Hashtable();
        /// <summary>
        /// Ranges grouped by GenerateTopics, kept so Clear can ungroup them.
        /// </summary>
        ArrayList OutlineRanges = new ArrayList();

        public Workbook xlWorkbook;
        public Microsoft.Office.Interop.Excel.Application xlApplication;
        public Worksheet xlProjectsheet;

        public ToProjectsheet(Document mmDocument,frmProgress ProgressForm,bool isTrial)
        {
            this.mmDocument = mmDocument;
            this.ProgressForm = ProgressForm;
            this.isTrial = isTrial;
        }

        public void Export()
        {
            Create();
            Fill();
            Format();
        }

        /// <summary>
        /// Needs a prior Export, since it relies on xlProjectsheet and TotalRows from the previous
        /// run.
        /// </summary>
        public void Update()
        {
            xlProjectsheet.Select(true);
            Clear();
            Fill();
            Format();
        }

        /// <summary>
        /// Starts Excel with a new workbook whose first sheet becomes the project sheet "Project",
        /// the name that the Gantt chart and timesheet formulas refer to, with the column headings
        /// in row 3.
        /// </summary>
        void Create()
        {
            ProgressForm.SetStep();
            ProgressForm.SetStatus("Creating project sheet");

            xlApplication = new Microsoft.Office.Interop.Excel.Application();
            xlApplication.Visible = true;
            xlWorkbook = xlApplication.Workbooks.Add(Type.Missing);
            xlProjectsheet = (Worksheet)xlWorkbook.Worksheets[1];
            xlProjectsheet.Name = "Project";

            string[] Headings = { "Topic", "Start date", "Due date", "Complete (%)", "Priority", "Duration (hours)", "Resources" };
            for (int i = 0; i < Headings.Length; i++)
            {
                xlProjectsheet.Cells[3, i + 1].Value2 = Headings[i];
            }
            xlProjectsheet.Range["A3", "G3"].Font.Bold = true;
        }

        void Fill()
        {
            String TopicText;
            int RowNumber = 0;

            // The sub-progress maximum counts only first-level topics, because only they call
            // SetSubStep.
            int MaxProgress = mmDocument.VisibleCentralTopic.AllSubTopics.Count;
            ProgressForm.SetSubMax(MaxProgress + 1);
            ProgressForm.SetStep();
            ProgressForm.SetStatus("Filling project sheet");
           
            // Row 1 carries the central topic's title, row 2 stays empty and row 3 holds the
            // headings.
            TopicText = mmDocument.VisibleCentralTopic.Text;
            xlProjectsheet.Cells[1, 1].Value2 = TopicText;
            xlProjectsheet.Cells[1, 1].Font.Bold = true;

            // RowNumber starts at 0 and is incremented before each write, so the first topic lands
            // on sheet row 4.
            RowNumber = GenerateTopics(mmDocument.VisibleCentralTopic, 1, RowNumber);
            TotalRows = RowNumber;

            if (minDate > DateTime.MinValue && maxDate > DateTime.MinValue) AllowGantt = true;
            else AllowGantt = false;

        }

        /// <summary>
        /// Writes each subtopic of mmParentTopic and, recursively, its descendants, and returns the
        /// last row number used; a topic's sheet row is always RowNumber + 3.
        /// </summary>
        int GenerateTopics(Mindjet.MindManager.Interop.Topic mmParentTopic, int TopicLevel, int RowNumber)
        {
            
            int TopicCount = 0;

            String t_title;
            DateTime t_startdate, t_enddate;
            string t_resources;
            int t_progress;
            Mindjet.MindManager.Interop.MmTaskPriority t_priority;
            int t_duration;
            string t_notes;
            string t_guid;

            // Row of the parent topic; rows written after it during this call form the parent's
            // outline group.
            int ParentRowNumber = RowNumber;

            TopicCount = mmParentTopic.AllSubTopics.Count;

            for (int i = 1; i <= TopicCount; i++)
            {
                if (TopicLevel == 1) ProgressForm.SetSubStep();

                // AllSubTopics is indexed from 1, matching the loop bounds.
                Mindjet.MindManager.Interop.Topic mmTopic = mmParentTopic.AllSubTopics[i];

                // Trial mode accepts a topic while at most 15 rows have been written, so the 16th
                // row is the last; otherwise, topics hidden by the map filter are skipped.
                Boolean isValid=isTrial ? RowNumber <= 15 : !(mmTopic.Filtered);

                if (isValid)
                {
                    RowNumber += 1;

                    t_title = mmTopic.Text;
                    t_startdate = mmTopic.Task.StartDate;
                    t_enddate = mmTopic.Task.DueDate;
                    t_resources = mmTopic.Task.Resources;
                    t_progress = mmTopic.Task.Complete;
                    t_priority = mmTopic.Task.Priority;
                    t_duration = mmTopic.Task.DurationInHours;
                    t_notes = mmTopic.Notes.Text;
                    t_guid = mmTopic.Guid;

                    ProgressForm.SetSubStatus("Processing topic '" + mmTopic.Text + "'");

                    xlProjectsheet.Cells[RowNumber + 3, 1].Value2 = t_title;

                    // First-level topics get font colour index 5, and first- and second-level
                    // topics are bold, marking the top of the hierarchy.
                    if (TopicLevel == 1)
                    {
                        xlProjectsheet.Cells[RowNumber + 3, 1].Font.ColorIndex = 5;
                    }

                    if (TopicLevel < 3)
                    {
                        xlProjectsheet.Cells[RowNumber + 3, 1].Font.Bold = true;
                    }

                    // Dates at or below ExcelHelpers.MinimumDate count as unset and are written as
                    // 0, which the date format applied in Format shows as a dash.
                    if (t_startdate > ExcelHelpers.MinimumDate)
                    {
                        xlProjectsheet.Cells[RowNumber + 3, 2].Value2 = t_startdate;
                        if (t_startdate < minDate || minDate == DateTime.MinValue) minDate = t_startdate;
                    }
                    else
                    {
                        xlProjectsheet.Cells[RowNumber + 3, 2].Value2 = 0;
                    }

                    if (t_enddate > ExcelHelpers.MinimumDate)
                    {
                        xlProjectsheet.Cells[RowNumber + 3, 3].Value2 = t_enddate;
                        if (t_enddate > maxDate || maxDate == DateTime.MinValue) maxDate = t_enddate;
                    }
                    else
                    {
                        xlProjectsheet.Cells[RowNumber + 3, 3].Value2 = 0;
                    }

                    // Negative completion is written as 0.
                    if (t_progress < 0) t_progress = 0;
                    xlProjectsheet.Cells[RowNumber + 3, 4].Value2 = t_progress;
                    xlProjectsheet.Cells[RowNumber + 3, 5].Value2 = t_priority;
                    xlProjectsheet.Cells[RowNumber + 3, 6].Value2 = t_duration;


                    // Carriage returns become spaces before the notes go into a cell comment,
                    // which is then sized to fit its text.
                    t_notes = t_notes.Replace('\r', ' ');
                    if (t_notes != "")
                    {
                        xlProjectsheet.Cells[RowNumber + 3, 1].AddComment(t_notes);
                        xlProjectsheet.Cells[RowNumber + 3, 1].Comment.Shape.TextFrame.AutoSize = true;
                    }

                    if (t_resources != "")
                    {
                        // A new resource key takes palette index Resources.Count + 5, so the first
                        // key gets 5 and the second 6. The resulting RGB colour is read back and
                        // stored, and later rows with the same key reuse it.
                        String resource = ExcelHelpers.GetResourceTaskManager(t_resources);
                        Object col;
                        int ColIndex;
                        
                        if (Resources.ContainsKey(resource))
                        {
                            col = Resources[resource];
                        }
                        else
                        {
                            ColIndex = Resources.Count + 5;

                            xlProjectsheet.Cells[RowNumber + 3, 7].Interior.ColorIndex = ColIndex;
                            col = xlProjectsheet.Cells[RowNumber + 3, 7].Interior.Color;
                            Resources.Add(resource, col);
                        }

                        xlProjectsheet.Cells[RowNumber + 3, 7].Interior.Color = col;
                        xlProjectsheet.Cells[RowNumber + 3, 7].Value2 = t_resources;
                    }
                    else
                    {
                        // Rows without resources show a dash on palette index 2.
                        xlProjectsheet.Cells[RowNumber + 3, 7].Value2 = "-";
                        xlProjectsheet.Cells[RowNumber + 3, 7].Interior.ColorIndex = 2;
                    }

                    // Column H holds the topic GUID in font colour index 2 and has no heading.
                    xlProjectsheet.Cells[RowNumber + 3, 8].Font.ColorIndex = 2;
                    xlProjectsheet.Cells[RowNumber + 3, 8].Value2 = t_guid;
                }

                // Recursion stops below level 9. It runs whether or not this topic was written, so
                // subtopics of a skipped topic are still visited.
                if (TopicLevel <= 8)
                {
                    RowNumber=GenerateTopics(mmTopic, TopicLevel + 1, RowNumber );
                }

            }
            // Example: a parent on RowNumber 5 (sheet row 8) whose descendants fill RowNumber 6 to
            // 8 gets sheet rows 9:11 grouped. First-level topics are not grouped under the central
            // topic.
            if (RowNumber > ParentRowNumber && TopicLevel > 1)
            {
                Microsoft.Office.Interop.Excel.Range range = xlProjectsheet.Range[(ParentRowNumber + 4).ToString() + ":" + (RowNumber + 3).ToString()];
                range.Group();
                OutlineRanges.Add(range);
            }
            return RowNumber;
        }
 
        void Clear()
        {
            // Deletes the previous topic rows from row 4 to the last one written, keeping the
            // title and the headings.
            Microsoft.Office.Interop.Excel.Range TheRange = xlProjectsheet.Range["A4", "H" + (TotalRows + 3)];
            TheRange.Rows.Delete(XlDirection.xlUp);

            foreach (Microsoft.Office.Interop.Excel.Range r in OutlineRanges)
            {
                r.Ungroup();
            }
            // The list and the autofilter are reset so that Fill and Format start without the old
            // groups or filter.
            OutlineRanges.Clear();
            xlProjectsheet.AutoFilterMode = false;
            
        }

        void Format()
        {
             ProgressForm.SetStep();
            ProgressForm.SetStatus("Formatting project sheet (1/2)");

            //Formatting topics
            xlProjectsheet.Range["A4", "A" + (TotalRows + 3)].Cells.Interior.ColorIndex = 36;
            // Borders cover only the heading row and the data rows of columns A to G.
            xlProjectsheet.Range["A3", "G" + (TotalRows + 3)].Cells.Borders.LineStyle = XlLineStyle.xlContinuous;
            // The format's sections are positive;negative;zero;text, so a 0 written for a missing
            // date shows as '-'.
            xlProjectsheet.Range["B4", "B" + (TotalRows + 3)].NumberFormat = "dd-mmm-yyyy;-;-;@";
            xlProjectsheet.Range["C4", "C" + (TotalRows + 3)].NumberFormat = "dd-mmm-yyyy;-;-;@";

            ProgressForm.SetSubMax(TotalRows);
            ProgressForm.SetStatus("Formatting project sheet (2/2)");

            for (int i = 4; i < TotalRows + 4; i++)
            {
                ProgressForm.SetSubStep();
                ProgressForm.SetSubStatus("Processing row " + (i - 3) + " of " + TotalRows);

                // Each completion cell gets its own condition, which fills it with colour index 4
                // when the value equals 100.
                FormatCondition fc = xlProjectsheet.Cells[i, 4].FormatConditions.Add(XlFormatConditionType.xlCellValue, XlFormatConditionOperator.xlEqual, 100,100);
                fc.Interior.ColorIndex = 4;
            }

            // Adds filter drop-downs to the heading row over columns A to G.
            xlProjectsheet.Range["A3", "G" + (TotalRows + 3)].Cells.AutoFilter(1,Type.Missing,XlAutoFilterOperator.xlAnd,Type.Missing,true);
        }

    }
}
