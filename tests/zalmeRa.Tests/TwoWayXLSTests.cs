// The 2Way XLS add-in: its start dialog, the export to Excel, updates each way and closing the
// link, on the MindManager and Excel stand-ins.
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Xunit;
using zalmeRa.TwoWayXLS;
using MM = Mindjet.MindManager.Interop;

namespace zalmeRa.Tests
{
    /// <summary>
    /// The tests click buttons found by name on frmStart and frmController, then read the workbook
    /// held in the controller's xlWorkbook field; MessageOf gives the text of any message a step
    /// shows and is asserted null wherever a step must succeed.
    /// </summary>
    public class TwoWayXLSTests : AddInTest
    {
        /// <summary>
        /// Shared by every frmStart made here, so all of them use the 2Way key.
        /// </summary>
        private static readonly string installDir = InstallDir("cyteZa!2Way XLS add-in");

        /// <summary>Design (with Sketch under it) and Build, the second without task or notes.</summary>
        private const string Topics =
            "<ap:Topic OId='design'><ap:Text PlainText='Design'/>"
            + "<ap:Task StartDate='2026-01-05' DueDate='2026-01-09' TaskPercentage='50' TaskPriority='2' DurationHours='16' Resources='Ann, Bob'/>"
            + "<ap:NotesGroup><ap:NotesXhtmlData PreviewPlainText='first&#13;line'/></ap:NotesGroup>"
            + "<ap:SubTopics><ap:Topic OId='sketch'><ap:Text PlainText='Sketch'/>"
            + "<ap:Task StartDate='2026-01-05' DueDate='2026-01-06' Resources='Bob'/></ap:Topic></ap:SubTopics></ap:Topic>"
            + "<ap:Topic OId='build'><ap:Text PlainText='Build'/></ap:Topic>";

        /// <summary>Start export from the start dialog, as a user does; gives the controller left open.</summary>
        private static frmController Export(MM.Application application, bool gantt, bool timesheets)
        {
            frmStart start = new frmStart(application, installDir);
            // Set before Start so that the controller is built with the chosen sheets.
            Field<CheckBox>(start, "cbGantt").Checked = gantt;
            Field<CheckBox>(start, "cbTimesheets").Checked = timesheets;
            Assert.Null(MessageOf(() => Click(start, "btnStart")));
            // The Start click leaves the controller open; OpenForm finds it so the tests can keep
            // clicking.
            return OpenForm<frmController>();
        }

        private static Worksheet Sheet(frmController controller, string name)
        {
            return (Worksheet)Field<Workbook>(controller, "xlWorkbook").Worksheets[name];
        }

        private static string[] SheetNames(frmController controller)
        {
            return Field<Workbook>(controller, "xlWorkbook").Worksheets.Cast<Worksheet>().Select(sheet => sheet.Name).ToArray();
        }

        private static object[] Row(Worksheet sheet, int row)
        {
            // Columns A to H; H holds the topic OId that ties a row to its topic, e.g. "design" on
            // row 4.
            return Enumerable.Range(1, 8).Select(column => sheet.Cells[row, column].Value2).ToArray();
        }

        private static double Date(int year, int month, int day)
        {
            // Value2 returns dates as OLE Automation serials, so expected dates are built the same
            // way and compared as doubles.
            return new DateTime(year, month, day).ToOADate();
        }

        [Fact]
        public void StartDialogOffersGanttAndTimesheetsAndShowsTheTrialNotice()
        {
            frmStart start = new frmStart(WithMap(Topics), installDir);
            start.Show();

            Assert.Equal("Generate Gantt chart", Field<CheckBox>(start, "cbGantt").Text);
            // Both options start checked.
            Assert.True(Field<CheckBox>(start, "cbGantt").Checked);
            Assert.True(Field<CheckBox>(start, "cbTimesheets").Checked);
            Assert.StartsWith("The cyteZa!2Way XLS add-in exports", Field<Label>(start, "lbText").Text);
            Assert.True(Field<Label>(start, "lblicenseInfo").Visible);
        }

        [Fact]
        public void ExportWritesAProjectSheetRowPerTopic()
        {
            // Neither option is chosen, so Project is the only sheet.
            frmController controller = Export(WithMap(Topics), false, false);
            Worksheet project = Sheet(controller, "Project");

            Assert.True(controller.Visible);
            Assert.Equal(new[] { "Project" }, SheetNames(controller));
            // A1 holds the central topic text and row 3 the header; topics follow from row 4 depth
            // first: Design, its child Sketch, then Build.
            Assert.Equal("Project X", project.Cells[1, 1].Value2);
            Assert.Equal(new object[] { "Topic", "Start date", "Due date", "Complete (%)", "Priority", "Duration (hours)", "Resources", null }, Row(project, 3));
            Assert.Equal(new object[] { "Design", Date(2026, 1, 5), Date(2026, 1, 9), 50, MM.MmTaskPriority.mmTaskPriority2, 16, "Ann, Bob", "design" }, Row(project, 4));
            // Sketch has no percentage, priority or duration and gets 0, mmTaskPriorityNone and 0.
            Assert.Equal(new object[] { "Sketch", Date(2026, 1, 5), Date(2026, 1, 6), 0, MM.MmTaskPriority.mmTaskPriorityNone, 0, "Bob", "sketch" }, Row(project, 5));
            // Build has no task: 0 for each date and number, and "-" for resources.
            Assert.Equal(new object[] { "Build", 0, 0, 0, MM.MmTaskPriority.mmTaskPriorityNone, 0, "-", "build" }, Row(project, 6));
            Assert.Null(project.Cells[7, 1].Value2);

            // The carriage return in the notes preview becomes a space in the comment; Build has
            // no notes and gets no comment.
            Assert.Equal("first line", project.Cells[4, 1].Comment.Shape.TextFrame.Characters().Text);
            Assert.Null(project.Cells[6, 1].Comment);
            // Resource cells are coloured per row: 0xFF0000 for Design's "Ann, Bob", 0x00FFFF for
            // Sketch's "Bob".
            Assert.Equal((double)0xFF0000, project.Cells[4, 7].Interior.Color);
            Assert.Equal((double)0x00FFFF, project.Cells[5, 7].Interior.Color);
            // Outline levels follow depth, so Sketch alone sits at level 2.
            Assert.Equal(new object[] { 1, 2, 1 }, new[] { 4, 5, 6 }.Select(row => project.Rows[row].OutlineLevel));
            // The Complete column gets one conditional format, and the sheet gets an autofilter.
            Assert.Equal(1, project.Cells[4, 4].FormatConditions.Count);
            Assert.True(project.AutoFilterMode);
        }

        [Fact]
        public void TrialExportStopsAtSixteenRows()
        {
            // Twenty task-less topics named Topic 1 to Topic 20.
            string topics = string.Concat(Enumerable.Range(1, 20).Select(i => "<ap:Topic><ap:Text PlainText='Topic " + i + "'/></ap:Topic>"));
            Worksheet project = Sheet(Export(WithMap(topics), false, false), "Project");

            // Rows start at 4, so the sixteenth topic lands on row 19 (4 + 15) and row 20 stays
            // empty: the trial writes at most 16 topics.
            Assert.Equal("Topic 16", project.Cells[19, 1].Value2);
            Assert.Null(project.Cells[20, 1].Value2);
        }

        [Fact]
        public void LicensedExportLeavesOutFilteredTopics()
        {
            MM.Application application = WithMap(Topics);
            // AllSubTopics is 1-based, so index 1 is Design.
            application.ActiveDocument.VisibleCentralTopic.AllSubTopics[1].Filtered = true;
            // ToExcel is called on the controller directly, with no start dialog.
            frmController controller = new frmController(application, false, false, false);
            Assert.Null(MessageOf(controller.ToExcel));
            Worksheet project = Sheet(controller, "Project");

            // Filtered Design is left out but its child Sketch is not, and Sketch moves up to row
            // 4.
            Assert.Equal(new object[] { "Sketch", "Build", null }, new[] { 4, 5, 6 }.Select(row => project.Cells[row, 1].Value2));
        }

        [Fact]
        public void GanttChartSheetFollowsTheProjectSheetWhenChosenAndTheMapHasDates()
        {
            frmController controller = Export(WithMap(Topics), true, false);
            Worksheet project = Sheet(controller, "Project"), gantt = Sheet(controller, "Gantt Chart");

            // Gantt Chart comes right after Project.
            Assert.Equal(new[] { "Project", "Gantt Chart" }, SheetNames(controller));
            // Gantt column A refers to the Project topic cells, and Project!B4 then refers back to
            // the Gantt sheet while still showing Design's start date.
            Assert.Equal("=Project!A4", gantt.Cells[4, 1].Formula);
            Assert.Equal(Date(2026, 1, 5), gantt.Cells[4, 13].Value2);
            Assert.Equal(4, gantt.Cells[4, 10].Value2);
            Assert.Equal(5000, gantt.Cells[4, 12].Value2);
            Assert.Equal(5000, gantt.Cells[4, 16].Value2);
            Assert.Equal("='Gantt Chart'!$B$4", project.Cells[4, 2].Formula);
            Assert.Equal(Date(2026, 1, 5), project.Cells[4, 2].Value2);
            Assert.Equal(1, ((ChartObjects)gantt.ChartObjects()).Count);

            // The only task has no dates, so no Gantt sheet is made though it was chosen, while
            // Ann still gets a timesheet.
            Assert.Equal(new[] { "Project", "Ann" }, SheetNames(Export(WithMap("<ap:Topic><ap:Text PlainText='Undated'/><ap:Task Resources='Ann'/></ap:Topic>"), true, true)));
        }

        [Fact]
        public void TimesheetPerResourcePointsAtTheProjectRows()
        {
            // Design's Resources "Ann, Bob" is split at the comma, so Ann and Bob each get a sheet
            // after Project.
            frmController controller = Export(WithMap(Topics), false, true);
            Worksheet bob = Sheet(controller, "Bob");

            Assert.Equal(new[] { "Project", "Ann", "Bob" }, SheetNames(controller));
            // Row 2 is the header, with C2 naming the month the tasks fall in.
            Assert.Equal(new object[] { "Task", "Description", "Jan 2026", "Total" }, new[] { 1, 2, 3, 5 }.Select(column => bob.Cells[2, column].Value2));
            Assert.Equal(new object[] { "Duration", "Due date" }, new[] { 6, 7 }.Select(column => bob.Cells[2, column].Value2));
            // Bob's task rows refer to the Project rows of Design and Sketch, and the row after
            // them totals; Ann has only Design, so her Total sits on row 4.
            Assert.Equal(new object[] { "=Project!A4", "=Project!A5", "Total" }, new[] { 3, 4, 5 }.Select(row => bob.Cells[row, 1].Formula));
            // E3 sums the row's month cells from C, and E5 sums the task totals; F4 and G4 pull
            // duration and due date from Project row 5, Sketch's row.
            Assert.StartsWith("=SUM(C3:D3", (string)bob.Cells[3, 5].Formula);
            Assert.Equal("=Project!F5", bob.Cells[4, 6].Formula);
            Assert.Equal("=Project!C5", bob.Cells[4, 7].Formula);
            Assert.StartsWith("=SUM(E3:E4", (string)bob.Cells[5, 5].Formula);
            Assert.Equal("Total", Sheet(controller, "Ann").Cells[4, 1].Value2);
        }

        [Fact]
        public void UpdateSheetsCarriesTheChangedMapToEverySheet()
        {
            MM.Application application = WithMap(Topics);
            frmController controller = Export(application, true, true);
            MM.Topic central = application.ActiveDocument.VisibleCentralTopic;
            // Sketch moves from Bob to Cid and Design to Ann alone, and a dated Test task for Ann
            // is added, so Bob has no task left.
            central.AllSubTopics[1].AllSubTopics[1].Task.Resources = "Cid";
            central.AllSubTopics[1].Task.Resources = "Ann";
            MM.Topic test = central.AddSubTopic("Test");
            test.Task.StartDate = new DateTime(2026, 1, 12);
            test.Task.DueDate = new DateTime(2026, 1, 16);
            test.Task.Resources = "Ann";

            Assert.Null(MessageOf(() => Click(controller, "btnUpdateSheet")));
            Worksheet project = Sheet(controller, "Project");

            Assert.True(controller.Visible);
            // Test is appended after Build as row 7, with its Guid as the ID in column H.
            Assert.Equal(new object[] { "Design", "Sketch", "Build", "Test", null }, new[] { 4, 5, 6, 7, 8 }.Select(row => project.Cells[row, 1].Value2));
            Assert.Equal(test.Guid, project.Cells[7, 8].Value2);
            // Design's notes comment is still there after the rebuild.
            Assert.NotNull(project.Cells[4, 1].Comment);
            // Bob's sheet is dropped and Cid's is added; the Gantt chart and Ann's sheet gain the
            // Test row.
            Assert.Equal(new[] { "Project", "Gantt Chart", "Ann", "Cid" }, SheetNames(controller));
            Assert.Equal("=Project!A7", Sheet(controller, "Gantt Chart").Cells[7, 1].Formula);
            Assert.Equal(new object[] { "=Project!A4", "=Project!A7", "Total" }, new[] { 3, 4, 5 }.Select(row => Sheet(controller, "Ann").Cells[row, 1].Formula));
            Assert.Equal("=Project!A5", Sheet(controller, "Cid").Cells[3, 1].Formula);

            // A map without dates gets no Gantt chart at first; once dates are set, the update builds it.
            MM.Application undated = WithMap("<ap:Topic><ap:Text PlainText='Undated'/></ap:Topic>");
            frmController later = Export(undated, true, false);
            undated.ActiveDocument.VisibleCentralTopic.AllSubTopics[1].Task.StartDate = new DateTime(2026, 1, 5);
            undated.ActiveDocument.VisibleCentralTopic.AllSubTopics[1].Task.DueDate = new DateTime(2026, 1, 9);
            Assert.Null(MessageOf(() => Click(later, "btnUpdateSheet")));
            Assert.Equal(new[] { "Project", "Gantt Chart" }, SheetNames(later));
        }

        [Fact]
        public void UpdateMapCarriesEditedCellsToTheirTopics()
        {
            MM.Application application = WithMap(Topics);
            frmController controller = Export(application, false, false);
            Worksheet project = Sheet(controller, "Project");
            // A1 edits the central topic; row 4 edits every field of Design; "-" on Sketch and an
            // empty cell on Build test the resource markers.
            project.Cells[1, 1].Value2 = "Project Y";
            project.Cells[4, 1].Value2 = "Design 2";
            project.Cells[4, 2].Value2 = new DateTime(2026, 2, 2);
            project.Cells[4, 3].Value2 = new DateTime(2026, 2, 6);
            project.Cells[4, 4].Value2 = 75;
            project.Cells[4, 5].Value2 = 3;
            project.Cells[4, 6].Value2 = 24;
            project.Cells[4, 7].Value2 = "Cid";
            project.Cells[5, 7].Value2 = "-";
            project.Cells[6, 7].Value2 = "";

            Assert.Null(MessageOf(() => Click(controller, "btnUpdateMap")));
            MM.Topic central = application.ActiveDocument.VisibleCentralTopic;
            MM.Topic design = central.AllSubTopics[1], sketch = design.AllSubTopics[1];

            Assert.True(controller.Visible);
            Assert.Equal("Project Y", central.Text);
            Assert.Equal("Design 2", design.Text);
            Assert.Equal(new DateTime(2026, 2, 2), design.Task.StartDate);
            Assert.Equal(new DateTime(2026, 2, 6), design.Task.DueDate);
            Assert.Equal(75, design.Task.Complete);
            // The cell value 3 becomes mmTaskPriority3, 75 becomes Complete and 24 becomes
            // DurationInHours.
            Assert.Equal(MM.MmTaskPriority.mmTaskPriority3, design.Task.Priority);
            Assert.Equal(24, design.Task.DurationInHours);
            Assert.Equal("Cid", design.Task.Resources);
            // "-" clears Sketch's resources; its Complete reads -1 after the update although its
            // row showed 0.
            Assert.Equal("", sketch.Task.Resources);
            Assert.Equal(-1, sketch.Task.Complete);
            // Build's empty resource cell is written back as "-", the marker a topic without
            // resources gets on export.
            Assert.Equal("-", project.Cells[6, 7].Value2);

            // A row without an ID is left out.
            project.Cells[6, 8].Value2 = null;
            // The click still succeeds and the controller stays open.
            Assert.Null(MessageOf(() => Click(controller, "btnUpdateMap")));
            Assert.True(controller.Visible);
        }

        [Fact]
        public void UpdateMapLeavesAReadOnlyMapAloneWithAMessage()
        {
            MM.Application application = WithMap(Topics);
            frmController controller = Export(application, false, false);
            Sheet(controller, "Project").Cells[4, 1].Value2 = "Design 2";
            // Set after the export, so only the map update meets the read-only map.
            application.ActiveDocument.IsReadOnly = true;

            string message = MessageOf(() => Click(controller, "btnUpdateMap"));

            Assert.Equal("The map seems to be read only, add-in cannot update this map", message);
            // Design keeps its text: the refused update changed nothing in the map.
            Assert.Equal("Design", application.ActiveDocument.VisibleCentralTopic.AllSubTopics[1].Text);
        }

        [Fact]
        public void AFailedExportShowsItsMessageClosesTheFormsAndRestoresTheCulture()
        {
            // de-DE is set before construction; the controller's culture change must be undone
            // even when the export fails.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            // A bare application, with no map from WithMap, on which ToExcel fails.
            frmController controller = new frmController(new MM.Application(), true, true, true);
            frmProgress progress = Field<frmProgress>(controller, "ProgressForm");

            string message = MessageOf(controller.ToExcel);

            // A fixed prefix and line break, then the error text, then the cancel sentence.
            Assert.StartsWith("An error occured: \r\n", message);
            Assert.EndsWith("The export process is canceled.", message);
            // Both the progress form and the controller are closed, and no controller stays open.
            Assert.False(progress.Visible);
            Assert.False(controller.Visible);
            Assert.Null(OpenForm<frmController>());
            Assert.Equal("de-DE", Thread.CurrentThread.CurrentCulture.Name);
        }

        [Fact]
        public void CloseLinkClosesTheControllerAndRestoresTheCulture()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            frmController controller = new frmController(WithMap(Topics), false, false, true);
            // Constructing the controller already switched the culture to en-US.
            Assert.Equal("en-US", Thread.CurrentThread.CurrentCulture.Name);

            // Closing the link closes the controller and restores the culture that was current at
            // construction.
            Click(controller, "btnCloseProject");

            Assert.Null(OpenForm<frmController>());
            Assert.Equal("de-DE", Thread.CurrentThread.CurrentCulture.Name);
        }
    }
}
