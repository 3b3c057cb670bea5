// Stand-in for Excel's interop assembly: Excel is a host program that can't run here. Only the
// members that the add-ins use.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlDirection { xlUp }

    public enum XlLineStyle { xlContinuous = 1 }

    public enum XlFormatConditionType { xlCellValue }

    public enum XlFormatConditionOperator { xlEqual }

    public enum XlAutoFilterOperator { xlAnd }

    public enum XlChartType { xlBarStacked, xlXYScatterSmooth }

    public enum XlRowCol { xlColumns }

    public enum XlAxisType { xlCategory, xlValue }

    public enum XlAxisGroup { xlPrimary, xlSecondary }

    public enum XlAxisCrosses { xlAxisCrossesAutomatic, xlAxisCrossesMaximum }

    public enum XlTickLabelOrientation { xlTickLabelOrientationDownward }
}
