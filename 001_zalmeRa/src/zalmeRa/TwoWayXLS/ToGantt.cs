/*
 * Builds and refreshes a Gantt chart worksheet from a project worksheet through Excel Interop,
 * reporting progress to a form as it goes. Export and Update store the date range and task count
 * in fields, then run Create, Fill and Format in that order. Create adds the sheet, Fill writes
 * helper columns and scroll bars per task and links the project's start and end cells back to
 * them, and Format draws a stacked bar chart over those columns. Update first deletes the sheet
 * held in xlGanttSheet, so it needs an earlier Export on the same instance.
 */
using Microsoft.Office.Interop.Excel;
using System;

namespace zalmeRa.TwoWayXLS
{
    public class ToGantt
    {
        private Workbook xlWorkbook;
        private Worksheet xlProjectsheet;
        private DateTime MinDate;
        private DateTime MaxDate;
        /// <summary>
        /// Number of task rows; task i sits on worksheet row i + 3 in both sheets, so tasks start
        /// at row 4.
        /// </summary>
        private Int32 TotalRows;
        private frmProgress ProgressForm;
        /// <summary>
        /// Set by Create and deleted by Clear; Fill and Format write to whichever sheet Create last
        /// added.
        /// </summary>
        private Worksheet xlGanttSheet;
        private ScrollBars xlButtons;
        private ChartObjects xlCharts;

        public ToGantt(Workbook xlWorkbook, Worksheet xlProjectsheet, frmProgress ProgressForm)
        {
            this.xlWorkbook = xlWorkbook;
            this.xlProjectsheet = xlProjectsheet;
            this.ProgressForm = ProgressForm;
        }

        public void Export(DateTime MinDate, DateTime MaxDate, Int32 TotalRows)
        {
            this.MinDate = MinDate;
            this.MaxDate = MaxDate;
            this.TotalRows = TotalRows;

            Create();
            Fill();
            Format();
        }

        public void Update(DateTime MinDate, DateTime MaxDate, Int32 TotalRows)
        {
            this.MinDate = MinDate;
            this.MaxDate = MaxDate;
            this.TotalRows = TotalRows;

            // Clear must run before Create, because Create adds a sheet under the same name.
            Clear();
            Create();
            Fill();
            Format();
        }

        private void Create()
        {
            ProgressForm.SetStep();
            ProgressForm.SetStatus("Creating Gantt chart");

            // Inserts the new sheet directly after the project sheet.
            xlGanttSheet = (Worksheet)xlWorkbook.Worksheets.Add(Type.Missing, xlProjectsheet, Type.Missing, Type.Missing);
            xlGanttSheet.Name = "Gantt Chart";
            xlGanttSheet.Tab.Color = 3;
            xlButtons = (ScrollBars)xlGanttSheet.ScrollBars(System.Reflection.Missing.Value);
            xlCharts = (ChartObjects)xlGanttSheet.ChartObjects();

            // Row heights are set only for rows 1 to TotalRows.
            Range xlCByRange = (Range)xlGanttSheet.Range["A1", "A" + TotalRows];
            xlCByRange.RowHeight = 15;
        }

        private void Fill()
        {
            ProgressForm.SetSubMax(TotalRows);
            // Every cell of the sheet gets font color index 2; Format later sets the header labels
            // to index 1 so they differ from the helper values.
            xlGanttSheet.Cells.Font.ColorIndex = 2;
            ScrollBar xlButton1;
            ScrollBar xlButton2;

            Int32 DurationDays;
            for (int i = 1; i <= TotalRows; i++)
            {
                ProgressForm.SetSubStep();
                ProgressForm.SetSubStatus("Processing row " + i + " of " + TotalRows);

                Range ActEnd;
                DateTime ActEndD;
                // Column C holds the end date and column B the start date, both read as OLE
                // Automation serial numbers.
                ActEnd = (Range)xlProjectsheet.Range["C" + (i + 3), "C" + (i + 3)];
                ActEndD = DateTime.FromOADate(Convert.ToDouble(ActEnd.Value2));

                Range ActStart;
                DateTime ActStartD;
                ActStart = (Range)xlProjectsheet.Range["B" + (i + 3), "B" + (i + 3)];
                ActStartD = DateTime.FromOADate(Convert.ToDouble(ActStart.Value2));

                TimeSpan ts = ActEndD.Subtract(ActStartD);
                // Rounds partial days up, so a start of 1.0 and an end of 3.5 give 2.5 days and a
                // duration of 3.
                DurationDays = Convert.ToInt32(Math.Ceiling(ts.TotalDays));

                // Both scroll bars are added only when both dates are later than
                // ExcelHelpers.MinimumDate; otherwise L is written as 5000, the same neutral value
                // a new scroll bar puts there.
                if (ActStartD > ExcelHelpers.MinimumDate && ActEndD > ExcelHelpers.MinimumDate)
                {
                    // Tops follow the row number at 11.25 points per row; the bar linked to L sits
                    // at left 0 and the bar linked to J at left 22.5.
                    xlButton1 = xlButtons.Add(0, (i + 3) * 11.25, 22.5, 11.25);
                    xlButton1.Height = 11.25;
                    xlButton1.Width = 22.5;
                    xlButton1.Max = 10000;
                    xlButton1.LinkedCell = "$L" + (i + 3);
                    xlButton1.Value = 5000;

                    xlButton2 = xlButtons.Add(22.5, (i + 3) * 11.25, 22.5, 11.25);
                    xlButton2.Height = 11.25;
                    xlButton2.Width = 22.5;
                    xlButton2.Max = 10000;
                    xlButton2.LinkedCell = "$J" + (i + 3);
                    xlButton2.Value = 5000;
                }
                else
                {
                    xlGanttSheet.Cells[(i + 3), 12].Value2 = 5000;
                }

                xlGanttSheet.Cells[(i + 3), 1].Formula = "=Project!A" + (i + 3);
                // Column M keeps the original start, E the end and J the duration in days.
                xlGanttSheet.Cells[(i + 3), 13].Value2 = ActStartD.ToOADate();
                xlGanttSheet.Cells[(i + 3), 5].Value2 = ActEndD.ToOADate();
                xlGanttSheet.Cells[(i + 3), 10].Value2 = DurationDays;

                // D is the bar length: J plus the shift of L away from 5000, so L = 5001 lengthens
                // a 3-day bar to 4.
                xlGanttSheet.Cells[(i + 3), 4].Formula = "=$J" + (i + 3) + "+$L" + (i + 3) + "-5000";
                // B is the plotted start: with L and P4 both at 5000 it equals M. Because F = B +
                // D = M + J + P4 - 5000, moving L changes the start and length but leaves the end
                // where it was.
                xlGanttSheet.Cells[(i + 3), 2].Formula = "=$M" + (i + 3) + "-$L" + (i + 3) + "+$P4";
                xlGanttSheet.Cells[(i + 3), 6].Formula = "=$B" + (i + 3) + "+$D" + (i + 3);

                if (ActStartD > ExcelHelpers.MinimumDate && ActEndD > ExcelHelpers.MinimumDate)
                {
                    // Writes formulas over the project's B and C cells so those cells follow the
                    // Gantt sheet's B and F, but only for rows whose dates passed the check above.
                    xlProjectsheet.Cells[(i + 3), 2].Formula = "='Gantt Chart'!$B$" + (i + 3);
                    xlProjectsheet.Cells[(i + 3), 3].Formula = "='Gantt Chart'!$F$" + (i + 3);
                }
            }
        }

        private void Format()
        {
            ChartObject xlChartObject;
            // Takes the major number of the Excel version string, e.g. "12.0" gives 12; version 12
            // and above gets a chart 11.25 points shorter.
            Int32 iOfficeVersion = Convert.ToInt16(xlProjectsheet.Application.Version.Split('.')[0]);

            ProgressForm.SetStatus("Formatting Gantt chart (1/2)");

            if (iOfficeVersion >= 12)
                xlChartObject = (ChartObject)xlCharts.Add(45, 0, 1000, (TotalRows + 4) * 11.25);
            else
                xlChartObject = (ChartObject)xlCharts.Add(45, 0, 1000, (TotalRows + 4) * 11.25 + 11.25);

            Chart xlChart = xlChartObject.Chart;
            Range chartRange = null;

            xlChart.ChartType = XlChartType.xlBarStacked;
            // A1:D(TotalRows+3) covers the header rows and one row per task, read as column
            // series.
            chartRange = (Range)xlGanttSheet.Range["A1", "D" + (TotalRows + 3)];
            xlChart.SetSourceData(chartRange, XlRowCol.xlColumns);
            SeriesCollection seriesCollection = (SeriesCollection)xlChart.SeriesCollection(Type.Missing);
            // The last series is used both for the task labels in A4 downward and for the per-task
            // coloring further on.
            Series series = (Series)seriesCollection.Item(seriesCollection.Count);
            series.XValues = xlGanttSheet.Range["A4", "A" + (TotalRows + 3)];
            ChartGroup ChG = (ChartGroup)xlChart.ChartGroups(1);
            ChG.GapWidth = 50;

            xlChart.ChartArea.Font.Size = 9;
            // The value axis is fixed to the date range padded by 5 days on each side, with the
            // category order reversed.
            xlChart.ChartArea.Font.Name = "Calibri";
            (xlChart.Axes(XlAxisType.xlCategory, XlAxisGroup.xlPrimary)).ReversePlotOrder = true;
            (xlChart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary)).MajorUnitIsAuto = false;
            (xlChart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary)).MinorUnitIsAuto = false;
            (xlChart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary)).MinimumScaleIsAuto = false;
            (xlChart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary)).MaximumScaleIsAuto = false;
            (xlChart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary)).MaximumScale = MaxDate.ToOADate() + 5;
            (xlChart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary)).MinimumScale = MinDate.ToOADate() - 5;
            // Picks the major tick from the span in whole days: 200 days gives 28, 180 or less
            // gives 7, more than 365 gives 365.
            Int32 iDurationDays = MaxDate.Subtract(MinDate).Days;
            if (iDurationDays <= 180)
                (xlChart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary)).MajorUnit = 7;
            else if (iDurationDays <= 365)
                (xlChart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary)).MajorUnit = 28;
            else if (iDurationDays > 365)
                (xlChart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary)).MajorUnit = 365;

            (xlChart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary)).MinorUnit = 1;
            (xlChart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary)).TickLabels.NumberFormat = "dd/mm/yy";
            (xlChart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary)).TickLabels.Orientation = XlTickLabelOrientation.xlTickLabelOrientationDownward;
            (xlChart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary)).HasMinorGridlines = true;
            (xlChart.Axes(XlAxisType.xlCategory, XlAxisGroup.xlPrimary)).HasMajorGridlines = true;

            // The first series, which comes from column B, gets no border and no fill, so that
            // part of each stacked bar is not drawn and the visible bar starts at the task's start
            // date.
            seriesCollection.Item(1).Border.LineStyle = 0;
            seriesCollection.Item(1).Interior.ColorIndex = 0;

            xlChart.Legend.Delete();

            ProgressForm.SetStatus("Formatting Gantt chart (2/2)");
            ProgressForm.SetSubMax(TotalRows);

            Range xcRange; //Range used for chart point coloring
            for (int i = 1; i <= TotalRows; i++)
            {
                ProgressForm.SetSubStep();
                ProgressForm.SetSubStatus("Processing row " + i + " of " + TotalRows);

                // Each bar takes its fill from the interior color of column G on the matching
                // project row; point i corresponds to task row i + 3.
                xcRange = (Range)xlProjectsheet.Range["G" + (i + 3), "G" + (i + 3)];

                //Color chart points
                Point xchartP;
                xchartP = (Point)series.Points(i);
                xchartP.Interior.Color = xcRange.Interior.Color;
                xchartP.Border.ColorIndex = 1;
                xchartP.Border.LineStyle = XlLineStyle.xlContinuous;
            }
            // N23:N24 both hold today's date and O23:O24 hold 0 and 100, giving the two ends of
            // the vertical "Dateline" series.
            xlGanttSheet.Cells[22, 14].Formula = "=Today()";
            xlGanttSheet.Cells[23, 14].Formula = "=Today()";
            xlGanttSheet.Cells[24, 14].Formula = "=Today()";
            xlGanttSheet.Cells[22, 15].Value2 = 10;
            xlGanttSheet.Cells[23, 15].Value2 = 0;
            xlGanttSheet.Cells[24, 15].Value2 = 100;

            Range ganttYAxis;
            ganttYAxis = (Range)xlGanttSheet.Range["O23", "O24"];

            Range ganttXAxis;
            ganttXAxis = (Range)xlGanttSheet.Range["N23", "N24"];

            Series series1 = (Series)seriesCollection.NewSeries();
            series1.Name = "Dateline";
            series1.XValues = ganttXAxis;
            series1.Values = ganttYAxis;
            // The scatter series is set against a secondary value axis whose top is 100, so the 0
            // to 100 values span the plot height.
            series1.ChartType = XlChartType.xlXYScatterSmooth;
            (xlChart.Axes(XlAxisType.xlValue, XlAxisGroup.xlSecondary)).MaximumScale = 100;
            series1.Border.ColorIndex = 3;
            series1.Border.Weight = 1;

            // Header labels in A3 and A1 sit beside the scroll bars, which are placed at left 0
            // and 22.5.
            xlGanttSheet.Cells[3, 1].Value2 = "start   due";
            xlGanttSheet.Cells[3, 1].Font.Size = 10;
            xlGanttSheet.Cells[3, 1].Font.ColorIndex = 1;
            xlGanttSheet.Cells[1, 1].Value2 = "       all";
            xlGanttSheet.Cells[1, 1].Font.Size = 10;
            xlGanttSheet.Cells[1, 1].Font.ColorIndex = 1;

            ScrollBars xlButtons2;
            ScrollBar xlButton3;

            xlButtons2 = (ScrollBars)xlGanttSheet.ScrollBars(System.Reflection.Missing.Value);
            xlButton3 = xlButtons2.Add(0, 15, 22.5, 11.25);
            xlButton3.Height = 15; 
            xlButton3.Width = 45;
            xlButton3.Max = 10000;
            xlButton3.Value = 5000;
            // A single scroll bar linked to P4 feeds the "+$P4" term of every B formula, so moving
            // it shifts all plotted starts together.
            xlButton3.LinkedCell = "$P$4";

            Axis xlValueAxis;
            // For version 12 and above only the secondary value axis is removed; for earlier
            // versions both secondary axes are deleted and the primary category axis is set to
            // cross at its maximum, then reset to automatic.
            if (iOfficeVersion >= 12)
            {
                xlChart.PlotArea.Top = 45;
                xlValueAxis = (Axis)xlChart.Axes(XlAxisType.xlValue, XlAxisGroup.xlSecondary);
                xlValueAxis.Delete();
            }
            else
            {
                Axis xlCategoryAxis2, xlValueAxis2, xlCategoryAxis1, xlValueAxis1;
                
                xlCategoryAxis2 = (Axis)xlChart.Axes(XlAxisType.xlCategory, XlAxisGroup.xlSecondary);
                xlValueAxis2 = (Axis)xlChart.Axes(XlAxisType.xlValue, XlAxisGroup.xlSecondary);
                xlCategoryAxis1 = (Axis)xlChart.Axes(XlAxisType.xlCategory, XlAxisGroup.xlPrimary);
                xlValueAxis1 = (Axis)xlChart.Axes(XlAxisType.xlValue, XlAxisGroup.xlPrimary);
                xlCategoryAxis1.Crosses = XlAxisCrosses.xlAxisCrossesMaximum;
                xlCategoryAxis2.Delete();
                xlValueAxis2.Delete();
                xlCategoryAxis1.Crosses = XlAxisCrosses.xlAxisCrossesAutomatic;
                (xlChart.Axes(XlAxisType.xlCategory, XlAxisGroup.xlPrimary)).TickLabelSpacing = 1;
            }
        }

        private void Clear()
        {
            // Throws if xlGanttSheet was never set, which is why Update relies on an earlier
            // Export.
            xlGanttSheet.Delete();
        }
    }
}
