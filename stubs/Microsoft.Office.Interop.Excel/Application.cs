// Stand-in for Excel's interop assembly: Excel is a host program that can't run here. It keeps
// a real workbook in memory: sheets, cells with their values, formulas and formats, outlines,
// scroll bars and charts. It calculates no formula and draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Application()
        {
            Workbooks = new Workbooks(this);
        }

        public string Version { get { return "16.0"; } }

        public bool Visible { get; set; }

        public Workbooks Workbooks { get; private set; }
    }

    public class Workbooks
    {
        private readonly Application application;
        private readonly List<Workbook> workbooks = new List<Workbook>();

        internal Workbooks(Application application)
        {
            this.application = application;
        }

        /// <summary>A new workbook with one empty sheet.</summary>
        public Workbook Add(object Template = null)
        {
            Workbook workbook = new Workbook(application);
            workbooks.Add(workbook);
            return workbook;
        }
    }

    public class Workbook
    {
        internal Workbook(Application application)
        {
            Worksheets = new Sheets(application);
            Worksheets.Add();
        }

        public Sheets Worksheets { get; private set; }
    }

    /// <summary>The sheets of a workbook, numbered from 1.</summary>
    public class Sheets : IEnumerable
    {
        private readonly Application application;
        private readonly List<Worksheet> sheets = new List<Worksheet>();

        internal Sheets(Application application)
        {
            this.application = application;
        }

        public int Count { get { return sheets.Count; } }

        /// <summary>The sheet by its number or its name.</summary>
        public object this[object Index]
        {
            get { return Index is string ? sheets.Find(sheet => sheet.Name == (string)Index) : sheets[Convert.ToInt32(Index) - 1]; }
        }

        /// <summary>A new sheet after After, else before Before, else first.</summary>
        public object Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            int index = After is Worksheet ? sheets.IndexOf((Worksheet)After) + 1 : Before is Worksheet ? sheets.IndexOf((Worksheet)Before) : 0;
            Worksheet sheet = new Worksheet(this, application, "Sheet" + (sheets.Count + 1));
            sheets.Insert(index, sheet);
            return sheet;
        }

        internal void Remove(Worksheet sheet)
        {
            sheets.Remove(sheet);
        }

        public IEnumerator GetEnumerator()
        {
            return sheets.GetEnumerator();
        }
    }

    public class Worksheet
    {
        private readonly Sheets sheets;
        private readonly Dictionary<int, int> outlineLevels = new Dictionary<int, int>();
        private readonly ScrollBars scrollBars;
        private readonly ChartObjects chartObjects = new ChartObjects();
        /// <summary>The cells that hold anything, by Key(row, column); each maps names to values.</summary>
        internal Dictionary<long, Dictionary<string, object>> cells = new Dictionary<long, Dictionary<string, object>>();

        internal Worksheet(Sheets sheets, Application application, string name)
        {
            this.sheets = sheets;
            Application = application;
            Name = name;
            Tab = new Tab();
            scrollBars = new ScrollBars(this);
        }

        public string Name { get; set; }

        public Tab Tab { get; private set; }

        public Application Application { get; private set; }

        public bool AutoFilterMode { get; set; }

        public Range Cells { get { return new Range(this, 1, 1, Range.MaxRows, Range.MaxColumns); } }

        public Range Rows { get { return new Range(this, 1, 1, Range.MaxRows, Range.MaxColumns, true); } }

        /// <summary>Read as Range["A1"], Range["A1", "C3"] or Range["4:7"].</summary>
        public Range Range { get { return Cells; } }

        public Range get_Range(object Cell1, object Cell2 = null)
        {
            return Cells[Cell1, Cell2];
        }

        /// <summary>Nothing is shown here, so selecting a sheet changes nothing.</summary>
        public void Select(object Replace = null)
        {
        }

        public void Delete()
        {
            sheets.Remove(this);
        }

        public object ScrollBars(object Index = null)
        {
            return scrollBars;
        }

        public object ChartObjects(object Index = null)
        {
            return chartObjects;
        }

        internal static long Key(int row, int column)
        {
            return ((long)row << 16) | (uint)column;
        }

        internal int LastRow { get { int last = 0; foreach (long key in cells.Keys) last = Math.Max(last, (int)(key >> 16)); return last; } }

        internal int LastColumn { get { int last = 0; foreach (long key in cells.Keys) last = Math.Max(last, (int)(key & 0xFFFF)); return last; } }

        /// <summary>A1-style address: "B4", "$L$7", "A4:H9" or whole rows "4:7".</summary>
        internal Range Address(string address)
        {
            string[] parts = address.Replace("$", "").Split(':');
            int[] first = Reference(parts[0]), last = Reference(parts[parts.Length - 1]);
            return new Range(this, first[0], Math.Max(first[1], 1), last[0], last[1] == 0 ? Range.MaxColumns : last[1]);
        }

        private static int[] Reference(string reference)
        {
            int column = 0, i = 0;
            for (; i < reference.Length && char.IsLetter(reference[i]); i++)
            {
                column = column * 26 + char.ToUpperInvariant(reference[i]) - 'A' + 1;
            }
            return new[] { int.Parse(reference.Substring(i)), column };
        }

        /// <summary>Removes the cells of the block and moves the cells below it up.</summary>
        internal void DeleteCells(int row1, int column1, int row2, int column2)
        {
            int count = row2 - row1 + 1;
            Dictionary<long, Dictionary<string, object>> kept = new Dictionary<long, Dictionary<string, object>>();
            foreach (KeyValuePair<long, Dictionary<string, object>> cell in cells)
            {
                int row = (int)(cell.Key >> 16), column = (int)(cell.Key & 0xFFFF);
                if (column < column1 || column > column2 || row < row1)
                {
                    kept[cell.Key] = cell.Value;
                }
                else if (row > row2)
                {
                    kept[Key(row - count, column)] = cell.Value;
                }
            }
            cells = kept;
        }

        /// <summary>Changes the outline level of the rows by the given step.</summary>
        internal void Outline(int row1, int row2, int step)
        {
            for (int row = row1; row <= row2; row++)
            {
                outlineLevels[row] = OutlineLevel(row) + step;
            }
        }

        internal int OutlineLevel(int row)
        {
            int level;
            return outlineLevels.TryGetValue(row, out level) ? level : 0;
        }
    }

    public class Tab
    {
        public object Color { get; set; }
    }
}
