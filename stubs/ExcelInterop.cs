// Stand-in for Microsoft.Office.Interop.Excel: Excel itself can't run here. It holds only what
// ExcelService calls. A new workbook opens with three sheets, and SaveAs writes the workbook as
// plain text: for each sheet its name on a line, then a line per row with the cells separated by tabs.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlSaveAsAccessMode
    {
        xlNoChange = 1
    }

    public class Application
    {
        private Workbooks workbooks = new Workbooks();

        public Workbooks Workbooks
        {
            get { return workbooks; }
        }

        /// <summary>
        /// Does nothing in this stub, while Excel's Quit closes the application.
        /// </summary>
        public void Quit()
        {
        }
    }

    public class ApplicationClass : Application
    {
    }

    public class Workbooks
    {
        public Workbook Add(object Template)
        {
            return new Workbook();
        }
    }

    public class Workbook
    {
        private Sheets sheets = new Sheets();

        public Sheets Worksheets
        {
            get { return sheets; }
        }

        public Sheets Sheets
        {
            get { return sheets; }
        }

        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution,
            object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            using (StreamWriter writer = new StreamWriter(Filename.ToString()))
            {
                foreach (Worksheet sheet in sheets.list)
                {
                    writer.WriteLine(sheet.Name);
                    sheet.Cells.Write(writer);
                }
            }
        }
    }

    public class Sheets
    {
        internal List<Worksheet> list = new List<Worksheet>();

        public Sheets()
        {
            for (int i = 0; i < 3; i++)
                Add(null, null, null, null);
        }

        /// <summary>
        /// 从1开始的下标
        /// </summary>
        public object this[object Index]
        {
            get { return list[Convert.ToInt32(Index) - 1]; }
        }

        /// <summary>
        /// Ignores all four arguments and always appends the new sheet at the end, named "Sheet"
        /// plus its position; Excel by default inserts it before the active sheet.
        /// </summary>
        public object Add(object Before, object After, object Count, object Type)
        {
            Worksheet sheet = new Worksheet();
            sheet.Name = "Sheet" + (list.Count + 1);
            list.Add(sheet);
            return sheet;
        }
    }

    public class Worksheet
    {
        private Range cells = new Range();

        public string Name { get; set; }

        public Range Cells
        {
            get { return cells; }
        }
    }

    public class Range
    {
        private Dictionary<int, Dictionary<int, object>> rows = new Dictionary<int, Dictionary<int, object>>();
        private int rowCount;
        private int columnCount;

        /// <summary>
        /// 从1开始的行列
        /// </summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            // Only a setter: cells can't be read back in this stub, unlike Excel's Range.
            set
            {
                int r = Convert.ToInt32(RowIndex), c = Convert.ToInt32(ColumnIndex);
                if (!rows.ContainsKey(r))
                    rows[r] = new Dictionary<int, object>();
                rows[r][c] = value;
                rowCount = Math.Max(rowCount, r);
                columnCount = Math.Max(columnCount, c);
            }
        }

        internal void Write(TextWriter writer)
        {
            for (int r = 1; r <= rowCount; r++)
            {
                string[] line = new string[columnCount];
                object value;
                for (int c = 1; c <= columnCount; c++)
                    if (rows.ContainsKey(r) && rows[r].TryGetValue(c, out value))
                        line[c - 1] = Convert.ToString(value);
                writer.WriteLine(string.Join("\t", line));
            }
        }
    }
}
