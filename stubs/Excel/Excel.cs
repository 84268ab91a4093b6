// Stand-in for Microsoft.Office.Interop.Excel: Excel itself is a Windows host program that Linux lacks.
// Only the members the import calls; the workbook is read for real by the ExcelDataReader package
// (.xlsx and .xls), giving each cell's value as Excel does: text, a number as double, an empty cell as null.
// There is no window: Visible and select() show nothing.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ExcelDataReader;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();
        public bool Visible { get; set; }
        public void Quit() { }
    }

    public class Workbooks
    {
        public Workbook Open(string Filename)
        {
            var sheets = new List<Worksheet>();
            using (var stream = File.OpenRead(Filename))
            using (var reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    var rows = new List<object[]>();
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        for (int i = 0; i < row.Length; i++)
                            row[i] = reader.GetValue(i);
                        rows.Add(row);
                    }
                    sheets.Add(new Worksheet(reader.Name, rows));
                } while (reader.NextResult());
            }
            return new Workbook(sheets);
        }
    }

    public class Workbook
    {
        internal Workbook(List<Worksheet> sheets) { Sheets = new Sheets(sheets); }
        public Sheets Sheets { get; }
        public bool Saved { get; set; }
    }

    public class Sheets : IEnumerable
    {
        readonly List<Worksheet> sheets;
        internal Sheets(List<Worksheet> sheets) { this.sheets = sheets; }

        public object this[object Index]
        {
            get { return Index is string name ? sheets.First(s => s.name == name) : sheets[System.Convert.ToInt32(Index) - 1]; }
        }

        public IEnumerator GetEnumerator() { return sheets.GetEnumerator(); }
    }

    public class Worksheet
    {
        internal Worksheet(string name, List<object[]> rows)
        {
            this.name = name;
            Cells = new Range(rows);
        }

        public string name { get; }
        public Range Cells { get; }
    }

    public class Range
    {
        readonly List<object[]> rows;
        internal Range(List<object[]> rows) { this.rows = rows; }

        public dynamic this[object RowIndex, object ColumnIndex]
        {
            get
            {
                int row = System.Convert.ToInt32(RowIndex), col = System.Convert.ToInt32(ColumnIndex);
                object value = row <= rows.Count && col <= rows[row - 1].Length ? rows[row - 1][col - 1] : null;
                return new Cell(value is System.DBNull ? null : value);
            }
        }
    }

    public class Cell
    {
        internal Cell(object value) { this.value = value; }
        public object value { get; }
        public void select() { }
    }
}
