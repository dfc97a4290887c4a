// Stand-in for SpreadsheetGear (commercial, not available): the workbook model that FARM uses,
// written from its callers. Cells hold double, string or bool; .xlsx/.xls files go through NPOI.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace SpreadsheetGear
{
    public enum FileFormat
    {
        /// <summary>
        /// OpenXMLWorkbook is the only format here, while the real enumeration also names others,
        /// such as the older Excel and CSV formats.
        /// </summary>
        OpenXMLWorkbook
    }

    public interface IWorkbookSet
    {
        IWorkbooks Workbooks { get; }
    }

    public interface IWorkbooks
    {
        IWorkbook Open(string path);
    }

    public interface IWorkbook
    {
        IWorksheets Worksheets { get; }
        IWorksheet ActiveWorksheet { get; }
        void SaveAs(string path, FileFormat format);
    }

    public interface IWorksheets
    {
        IWorksheet this[int index] { get; }
        int Count { get; }
        IWorksheet Add();
    }

    public interface ISheet
    {
        string Name { get; set; }
        void Delete();
    }

    public interface IWorksheet : ISheet
    {
        IRange Cells { get; }
        IWorksheetWindowInfo WindowInfo { get; }
    }

    public interface IWorksheetWindowInfo
    {
        int SplitRows { get; set; }
        int SplitColumns { get; set; }
        bool FreezePanes { get; set; }
    }

    public interface IRange
    {
        IRange this[string address] { get; }
        IRange this[int row, int column] { get; }
        object Value { get; set; }
        string Text { get; }
        IRange Columns { get; }
        void AutoFit();
        void Copy(IRange destination);
        void Clear();
    }

    internal class WorkbookSet : IWorkbookSet, IWorkbooks
    {
        public IWorkbooks Workbooks
        {
            get { return this; }
        }

        public IWorkbook Open(string path)
        {
            Workbook book = new Workbook(false);
            using (FileStream stream = File.OpenRead(path))
            {
                NPOI.SS.UserModel.IWorkbook file = WorkbookFactory.Create(stream);
                for (int s = 0; s < file.NumberOfSheets; s++)
                {
                    NPOI.SS.UserModel.ISheet fileSheet = file.GetSheetAt(s);
                    Worksheet sheet = book.AddSheet(fileSheet.SheetName);
                    foreach (IRow row in fileSheet)
                    {
                        foreach (ICell cell in row)
                        {
                            sheet.Set(cell.RowIndex, cell.ColumnIndex, ReadCell(cell));
                        }
                    }
                }
                if (book.Sheets.Count > 0)
                {
                    book.Active = book.Sheets[Math.Min(Math.Max(file.ActiveSheetIndex, 0), book.Sheets.Count - 1)];
                }
            }
            return book;
        }

        private static object ReadCell(ICell cell)
        {
            // A formula cell yields only its cached result and the formula itself is dropped,
            // whereas the real workbook keeps formulas. Blank, error and any other cell types come
            // back as null here.
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.Numeric: return cell.NumericCellValue;
                case CellType.String: return cell.StringCellValue;
                case CellType.Boolean: return cell.BooleanCellValue;
                default: return null;
            }
        }
    }

    internal class Workbook : IWorkbook, IWorksheets
    {
        internal readonly List<Worksheet> Sheets = new List<Worksheet>();
        internal Worksheet Active;

        // Raised with the sheet whose cells or window settings changed.
        internal event Action<Worksheet> CellsChanged;
        // Raised when sheets are added, deleted, renamed or the active sheet changes.
        internal event Action SheetsChanged;

        internal Workbook(bool withFirstSheet)
        {
            if (withFirstSheet)
            {
                Active = AddSheet(null);
            }
        }

        public IWorksheets Worksheets
        {
            get { return this; }
        }

        public IWorksheet ActiveWorksheet
        {
            get { return Active; }
        }

        public IWorksheet this[int index]
        {
            get { return Sheets[index]; }
        }

        public int Count
        {
            get { return Sheets.Count; }
        }

        public IWorksheet Add()
        {
            return AddSheet(null);
        }

        internal Worksheet AddSheet(string name)
        {
            int n = Sheets.Count + 1;
            while (name == null || Sheets.Exists(s => string.Equals(s.SheetName, name, StringComparison.OrdinalIgnoreCase)))
            {
                name = "Sheet" + n++;
            }
            Worksheet sheet = new Worksheet(this, name);
            Sheets.Add(sheet);
            OnSheetsChanged();
            return sheet;
        }

        internal void Remove(Worksheet sheet)
        {
            int index = Sheets.IndexOf(sheet);
            if (index < 0 || Sheets.Count == 1)
            {
                throw new InvalidOperationException("A workbook must keep at least one sheet.");
            }
            Sheets.RemoveAt(index);
            if (Active == sheet)
            {
                Active = Sheets[Math.Min(index, Sheets.Count - 1)];
            }
            OnSheetsChanged();
        }

        internal void OnSheetsChanged()
        {
            SheetsChanged?.Invoke();
        }

        internal void OnCellsChanged(Worksheet sheet)
        {
            CellsChanged?.Invoke(sheet);
        }

        /// <summary>
        /// The format argument is ignored and an .xlsx file is always written. Only cell values,
        /// column widths and the active sheet go into it, so split and frozen panes set through
        /// WindowInfo are not saved. The real SaveAs writes the requested format together with its
        /// window settings.
        /// </summary>
        public void SaveAs(string path, FileFormat format)
        {
            XSSFWorkbook file = new XSSFWorkbook();
            foreach (Worksheet sheet in Sheets)
            {
                NPOI.SS.UserModel.ISheet fileSheet = file.CreateSheet(sheet.SheetName);
                List<KeyValuePair<long, object>> cells = new List<KeyValuePair<long, object>>(sheet.Values);
                cells.Sort((a, b) => a.Key.CompareTo(b.Key));
                foreach (KeyValuePair<long, object> cell in cells)
                {
                    int row = (int)(cell.Key >> 32);
                    IRow fileRow = fileSheet.GetRow(row) ?? fileSheet.CreateRow(row);
                    ICell fileCell = fileRow.CreateCell((int)(cell.Key & 0xFFFFFFFF));
                    if (cell.Value is double)
                    {
                        fileCell.SetCellValue((double)cell.Value);
                    }
                    else if (cell.Value is bool)
                    {
                        fileCell.SetCellValue((bool)cell.Value);
                    }
                    else
                    {
                        fileCell.SetCellValue(Convert.ToString(cell.Value, CultureInfo.InvariantCulture));
                    }
                }
                foreach (KeyValuePair<int, int> width in sheet.ColumnWidths)
                {
                    fileSheet.SetColumnWidth(width.Key, Math.Min(255 * 256, width.Value * 256 / 7));
                }
            }
            int active = Math.Max(0, Sheets.IndexOf(Active));
            file.SetActiveSheet(active);
            file.SetSelectedTab(active);       // only the active sheet selected, or a spreadsheet program opens sheets grouped
            using (FileStream stream = File.Create(path))
            {
                file.Write(stream);
            }
        }
    }

    internal class Worksheet : IWorksheet, IWorksheetWindowInfo
    {
        internal const int MaxRows = 1048576;
        internal const int MaxColumns = 16384;

        internal readonly Workbook Book;
        internal string SheetName;
        // Key: row << 32 | column (both 0-based).
        internal readonly Dictionary<long, object> Values = new Dictionary<long, object>();
        // Pixel widths of columns set by AutoFit.
        internal readonly Dictionary<int, int> ColumnWidths = new Dictionary<int, int>();

        internal Worksheet(Workbook book, string name)
        {
            Book = book;
            SheetName = name;
        }

        public string Name
        {
            get { return SheetName; }
            set
            {
                SheetName = value;
                Book.OnSheetsChanged();
            }
        }

        public void Delete()
        {
            Book.Remove(this);
        }

        public IRange Cells
        {
            get { return new Range(this, 0, 0, MaxRows - 1, MaxColumns - 1); }
        }

        public IWorksheetWindowInfo WindowInfo
        {
            get { return this; }
        }

        // Kept for the callers; the stand-in view does not freeze panes.
        public int SplitRows { get; set; }

        public int SplitColumns { get; set; }

        public bool FreezePanes { get; set; }

        internal static long Key(int row, int column)
        {
            return ((long)row << 32) | (uint)column;
        }

        internal object Get(int row, int column)
        {
            object value;
            Values.TryGetValue(Key(row, column), out value);
            return value;
        }

        internal void Set(int row, int column, object value)
        {
            if (value == null || (value is string && (string)value == ""))
            {
                Values.Remove(Key(row, column));
            }
            else
            {
                Values[Key(row, column)] = value;
            }
        }

        // The highest used row and column (-1 when the sheet is empty).
        internal void UsedExtent(out int lastRow, out int lastColumn)
        {
            lastRow = -1;
            lastColumn = -1;
            foreach (long key in Values.Keys)
            {
                lastRow = Math.Max(lastRow, (int)(key >> 32));
                lastColumn = Math.Max(lastColumn, (int)(key & 0xFFFFFFFF));
            }
        }

        internal static string FormatGeneral(object value)
        {
            if (value == null)
            {
                return "";
            }
            if (value is bool)
            {
                return (bool)value ? "TRUE" : "FALSE";
            }
            if (!(value is double))
            {
                return Convert.ToString(value, CultureInfo.CurrentCulture);
            }
            double d = (double)value;
            double size = Math.Abs(d);
            if (size >= 1e11 || (size > 0 && size < 1e-9))
            {
                return d.ToString("0.#####E+00", CultureInfo.CurrentCulture);
            }
            d = double.Parse(d.ToString("G10", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            return d.ToString("0.##########", CultureInfo.CurrentCulture);
        }
    }

    internal class Range : IRange
    {
        private readonly Worksheet sheet;
        private readonly int row1, column1, row2, column2;

        internal Range(Worksheet sheet, int row1, int column1, int row2, int column2)
        {
            this.sheet = sheet;
            this.row1 = row1;
            this.column1 = column1;
            this.row2 = row2;
            this.column2 = column2;
        }

        // Address relative to this range's top-left cell: "A1", "B2:C5", "A:J" (columns), "3:4" (rows).
        public IRange this[string address]
        {
            get
            {
                string[] parts = address.Replace("$", "").ToUpperInvariant().Split(':');
                int r1, c1, r2, c2;
                ParseCell(parts[0], out r1, out c1, true);
                ParseCell(parts[parts.Length - 1], out r2, out c2, false);
                return new Range(sheet, row1 + r1, column1 + c1, row1 + r2, column1 + c2);
            }
        }

        public IRange this[int row, int column]
        {
            get { return new Range(sheet, row1 + row, column1 + column, row1 + row, column1 + column); }
        }

        private static void ParseCell(string text, out int row, out int column, bool start)
        {
            int i = 0;
            column = 0;
            while (i < text.Length && char.IsLetter(text[i]))
            {
                column = column * 26 + (text[i++] - 'A' + 1);
            }
            column = i == 0 ? (start ? 0 : Worksheet.MaxColumns - 1) : column - 1;
            row = i == text.Length
                ? (start ? 0 : Worksheet.MaxRows - 1)
                : int.Parse(text.Substring(i), CultureInfo.InvariantCulture) - 1;
            if (row < 0 || column < 0)
            {
                throw new ArgumentException("Bad cell address: " + text);
            }
        }

        public object Value
        {
            get { return sheet.Get(row1, column1); }
            set
            {
                if (value is IConvertible && !(value is string || value is bool || value is char || value is DateTime))
                {
                    value = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                }
                sheet.Set(row1, column1, value);
                sheet.Book.OnCellsChanged(sheet);
            }
        }

        /// <summary>
        /// No cell number formats exist here, so Text always comes from the General-style rules in
        /// FormatGeneral. The real Text shows the value as its cell's number format renders it.
        /// </summary>
        public string Text
        {
            get { return Worksheet.FormatGeneral(Value); }
        }

        /// <summary>
        /// Returns this same range, while the real Columns gives a view of the range as whole
        /// columns. AutoFit here already works column by column, so Columns.AutoFit gives the same
        /// widths either way.
        /// </summary>
        public IRange Columns
        {
            get { return this; }
        }

        // Sets each column's width from the longest text in it (about 7 pixels a character).
        public void AutoFit()
        {
            Dictionary<int, int> widths = new Dictionary<int, int>();
            foreach (KeyValuePair<long, object> cell in InRange())
            {
                int column = (int)(cell.Key & 0xFFFFFFFF);
                int width = 7 * Worksheet.FormatGeneral(cell.Value).Length + 12;
                int old;
                widths[column] = widths.TryGetValue(column, out old) ? Math.Max(old, width) : width;
            }
            foreach (KeyValuePair<int, int> width in widths)
            {
                sheet.ColumnWidths[width.Key] = Math.Max(width.Value, 64);
            }
            sheet.Book.OnCellsChanged(sheet);
        }

        // Values of this range replace those of an equal-sized area starting at the destination's top-left cell.
        public void Copy(IRange destination)
        {
            Range dest = (Range)destination;
            List<KeyValuePair<long, object>> source = InRange();
            int rowShift = dest.row1 - row1;
            int columnShift = dest.column1 - column1;
            new Range(dest.sheet, dest.row1, dest.column1,
                Math.Min(row2 + rowShift, Worksheet.MaxRows - 1),
                Math.Min(column2 + columnShift, Worksheet.MaxColumns - 1)).Clear();
            foreach (KeyValuePair<long, object> cell in source)
            {
                int row = (int)(cell.Key >> 32) + rowShift;
                int column = (int)(cell.Key & 0xFFFFFFFF) + columnShift;
                if (row < Worksheet.MaxRows && column < Worksheet.MaxColumns)
                {
                    dest.sheet.Set(row, column, cell.Value);
                }
            }
            dest.sheet.Book.OnCellsChanged(dest.sheet);
        }

        public void Clear()
        {
            foreach (KeyValuePair<long, object> cell in InRange())
            {
                sheet.Values.Remove(cell.Key);
            }
            sheet.Book.OnCellsChanged(sheet);
        }

        private List<KeyValuePair<long, object>> InRange()
        {
            List<KeyValuePair<long, object>> cells = new List<KeyValuePair<long, object>>();
            foreach (KeyValuePair<long, object> cell in sheet.Values)
            {
                int row = (int)(cell.Key >> 32);
                int column = (int)(cell.Key & 0xFFFFFFFF);
                if (row >= row1 && row <= row2 && column >= column1 && column <= column2)
                {
                    cells.Add(cell);
                }
            }
            return cells;
        }
    }
}
