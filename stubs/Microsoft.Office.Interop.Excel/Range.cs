// Stand-in for Excel's interop assembly: Excel is a host program that can't run here. A range is
// a block of cells of a sheet; reading gives its first cell, writing sets every cell of it (a
// range of whole rows or of the whole sheet only as far as the sheet's cells reach).
using System;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>Where Font, Interior and Borders read and write their values.</summary>
    internal interface IStore
    {
        object Get(string name);
        void Set(string name, object value);
    }

    /// <summary>The values of a chart element.</summary>
    internal class Bag : Dictionary<string, object>, IStore
    {
        public object Get(string name)
        {
            object value;
            return TryGetValue(name, out value) ? value : null;
        }

        public void Set(string name, object value)
        {
            this[name] = value;
        }
    }

    public class Range : IStore
    {
        internal const int MaxRows = 1048576, MaxColumns = 16384;
        private readonly Worksheet sheet;
        private readonly int row1, column1, row2, column2;
        /// <summary>True for Rows: one index then picks a whole row.</summary>
        private readonly bool rows;

        internal Range(Worksheet sheet, int row1, int column1, int row2, int column2, bool rows = false)
        {
            this.sheet = sheet;
            this.row1 = row1;
            this.column1 = column1;
            this.row2 = row2;
            this.column2 = column2;
            this.rows = rows;
        }

        /// <summary>A cell by row and column counted from this range, a row of Rows, or an address.</summary>
        public Range this[object RowIndex, object ColumnIndex = null]
        {
            get
            {
                if (RowIndex is string)
                {
                    Range first = sheet.Address((string)RowIndex);
                    Range last = ColumnIndex is string ? sheet.Address((string)ColumnIndex) : first;
                    return new Range(sheet, first.row1, first.column1, last.row2, last.column2);
                }
                int row = row1 + Convert.ToInt32(RowIndex) - 1;
                if (rows)
                {
                    return new Range(sheet, row, column1, row, column2);
                }
                int column = column1 + Convert.ToInt32(ColumnIndex) - 1;
                return new Range(sheet, row, column, row, column);
            }
        }

        public Range Cells { get { return new Range(sheet, row1, column1, row2, column2); } }

        internal int ColumnCount { get { return column2 - column1 + 1; } }

        /// <summary>The column of this range by its number, counted from 1.</summary>
        internal Range Column(int index)
        {
            return new Range(sheet, row1, column1 + index - 1, row2, column1 + index - 1);
        }

        public Range Rows { get { return new Range(sheet, row1, column1, row2, column2, true); } }

        /// <summary>A date is held as its OLE date number; setting a value drops the formula.</summary>
        public object Value2
        {
            get { return Get("Value2"); }
            set
            {
                Set("Formula", null);
                Set("Value2", value is DateTime ? ((DateTime)value).ToOADate() : value);
            }
        }

        /// <summary>The formula is kept, not calculated: the cell keeps its last value.</summary>
        public object Formula
        {
            get { return Get("Formula") ?? Value2; }
            set { Set("Formula", value); }
        }

        public object NumberFormat
        {
            get { return Get("NumberFormat"); }
            set { Set("NumberFormat", value); }
        }

        public object RowHeight
        {
            get { return Get("RowHeight"); }
            set { Set("RowHeight", value); }
        }

        /// <summary>1 for a row outside any group, one more for each group around it.</summary>
        public object OutlineLevel { get { return sheet.OutlineLevel(row1) + 1; } }

        public Font Font { get { return new Font(this); } }

        public Interior Interior { get { return new Interior(this); } }

        public Borders Borders { get { return new RangeBorders(this); } }

        public Comment Comment { get { return (Comment)Get("Comment"); } }

        public Comment AddComment(object Text = null)
        {
            Comment comment = new CellComment(Convert.ToString(Text));
            Set("Comment", comment);
            return comment;
        }

        public FormatConditions FormatConditions
        {
            get
            {
                FormatConditions conditions = (FormatConditions)Get("FormatConditions");
                if (conditions == null)
                {
                    conditions = new FormatConditions();
                    Set("FormatConditions", conditions);
                }
                return conditions;
            }
        }

        /// <summary>Groups the rows of this range one outline level deeper.</summary>
        public object Group(object Start = null, object End = null, object By = null, object Periods = null)
        {
            sheet.Outline(row1, row2, 1);
            return true;
        }

        public object Ungroup()
        {
            sheet.Outline(row1, row2, -1);
            return true;
        }

        /// <summary>Deletes the cells and moves the cells below up.</summary>
        public object Delete(object Shift = null)
        {
            sheet.DeleteCells(row1, column1, row2, column2);
            return true;
        }

        /// <summary>Turns the sheet's filter on for this range.</summary>
        public object AutoFilter(object Field = null, object Criteria1 = null, XlAutoFilterOperator Operator = XlAutoFilterOperator.xlAnd, object Criteria2 = null, object VisibleDropDown = null)
        {
            sheet.AutoFilterMode = true;
            return true;
        }

        object IStore.Get(string name)
        {
            return Get(name);
        }

        void IStore.Set(string name, object value)
        {
            Set(name, value);
        }

        private object Get(string name)
        {
            Dictionary<string, object> cell;
            object value;
            return sheet.cells.TryGetValue(Worksheet.Key(row1, column1), out cell) && cell.TryGetValue(name, out value) ? value : null;
        }

        private void Set(string name, object value)
        {
            int lastRow = row2 == MaxRows ? Math.Max(row1, sheet.LastRow) : row2;
            int lastColumn = column2 == MaxColumns ? Math.Max(column1, sheet.LastColumn) : column2;
            for (int row = row1; row <= lastRow; row++)
            {
                for (int column = column1; column <= lastColumn; column++)
                {
                    Dictionary<string, object> cell;
                    long key = Worksheet.Key(row, column);
                    if (!sheet.cells.TryGetValue(key, out cell))
                    {
                        sheet.cells[key] = cell = new Dictionary<string, object>();
                    }
                    cell[name] = value;
                }
            }
        }
    }

    public class Font
    {
        private readonly IStore store;

        internal Font(IStore store)
        {
            this.store = store;
        }

        public object Bold { get { return store.Get("Font.Bold"); } set { store.Set("Font.Bold", value); } }
        public object ColorIndex { get { return store.Get("Font.ColorIndex"); } set { store.Set("Font.ColorIndex", value); } }
        public object Size { get { return store.Get("Font.Size"); } set { store.Set("Font.Size", value); } }
        public object Name { get { return store.Get("Font.Name"); } set { store.Set("Font.Name", value); } }
    }

    public class Interior
    {
        /// <summary>Excel's default palette, as RGB, for ColorIndex 1 to 56.</summary>
        private static readonly int[] palette =
        {
            0x000000, 0xFFFFFF, 0xFF0000, 0x00FF00, 0x0000FF, 0xFFFF00, 0xFF00FF, 0x00FFFF,
            0x800000, 0x008000, 0x000080, 0x808000, 0x800080, 0x008080, 0xC0C0C0, 0x808080,
            0x9999FF, 0x993366, 0xFFFFCC, 0xCCFFFF, 0x660066, 0xFF8080, 0x0066CC, 0xCCCCFF,
            0x000080, 0xFF00FF, 0xFFFF00, 0x00FFFF, 0x800080, 0x800000, 0x008080, 0x0000FF,
            0x00CCFF, 0xCCFFFF, 0xCCFFCC, 0xFFFF99, 0x99CCFF, 0xFF99CC, 0xCC99FF, 0xFFCC99,
            0x3366FF, 0x33CCCC, 0x99CC00, 0xFFCC00, 0xFF9900, 0xFF6600, 0x666699, 0x969696,
            0x003366, 0x339966, 0x003300, 0x333300, 0x993300, 0x993366, 0x333399, 0x333333
        };
        private readonly IStore store;

        internal Interior(IStore store)
        {
            this.store = store;
        }

        /// <summary>As Excel gives it: red + green * 256 + blue * 65536.</summary>
        public object Color { get { return store.Get("Interior.Color"); } set { store.Set("Interior.Color", value); } }

        /// <summary>An index into the palette; setting it sets Color too.</summary>
        public object ColorIndex
        {
            get { return store.Get("Interior.ColorIndex"); }
            set
            {
                store.Set("Interior.ColorIndex", value);
                int index = Convert.ToInt32(value);
                if (index >= 1 && index <= palette.Length)
                {
                    int rgb = palette[index - 1];
                    Color = (double)((rgb >> 16) | (rgb & 0xFF00) | ((rgb & 0xFF) << 16));
                }
            }
        }
    }

    internal class RangeBorders : Borders
    {
        private readonly IStore store;

        internal RangeBorders(IStore store)
        {
            this.store = store;
        }

        public object LineStyle { get { return store.Get("Borders.LineStyle"); } set { store.Set("Borders.LineStyle", value); } }
    }

    internal class CellComment : Comment
    {
        internal CellComment(string text)
        {
            Shape = new Shape(text);
        }

        public Shape Shape { get; private set; }
    }

    /// <summary>The box that shows a comment.</summary>
    public class Shape
    {
        internal Shape(string text)
        {
            TextFrame = new TextFrame(text);
        }

        public TextFrame TextFrame { get; private set; }
    }

    public class TextFrame
    {
        private readonly string text;

        internal TextFrame(string text)
        {
            this.text = text;
        }

        public bool AutoSize { get; set; }

        public Characters Characters(object Start = null, object Length = null)
        {
            return new Characters(text);
        }
    }

    public class Characters
    {
        internal Characters(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }

    public class FormatConditions
    {
        private readonly List<FormatCondition> conditions = new List<FormatCondition>();

        public int Count { get { return conditions.Count; } }

        public FormatCondition Add(XlFormatConditionType Type, object Operator = null, object Formula1 = null, object Formula2 = null)
        {
            FormatCondition condition = new FormatCondition();
            conditions.Add(condition);
            return condition;
        }
    }

    /// <summary>A rule that gives a cell its format when its value meets it.</summary>
    public class FormatCondition
    {
        private readonly Interior interior = new Interior(new Bag());

        public Interior Interior { get { return interior; } }
    }
}
