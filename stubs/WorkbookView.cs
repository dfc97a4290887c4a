// Stand-in for SpreadsheetGear.Windows.Forms.WorkbookView (commercial, not available): shows the active
// sheet of its own workbook as an editable grid, with a strip of sheet-name buttons to switch sheets.
using System;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace SpreadsheetGear.Windows.Forms
{
    public class WorkbookView : Control
    {
        private const int DefaultColumnWidth = 64;

        private readonly WorkbookSet set = new WorkbookSet();
        private readonly Workbook book;
        private readonly DataGridView grid = new DataGridView();
        private readonly ToolStrip tabs = new ToolStrip();
        private Worksheet shown;
        private bool refreshPending;

        public WorkbookView()
        {
            book = new Workbook(true);
            grid.Dock = DockStyle.Fill;
            grid.VirtualMode = true;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AllowUserToResizeRows = false;
            grid.RowHeadersWidth = 50;
            grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            grid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            grid.CellValueNeeded += GridCellValueNeeded;
            grid.CellValuePushed += GridCellValuePushed;
            grid.RowPostPaint += GridRowPostPaint;
            tabs.Dock = DockStyle.Bottom;
            tabs.GripStyle = ToolStripGripStyle.Hidden;
            Controls.Add(grid);
            Controls.Add(tabs);
            book.SheetsChanged += ShowActiveSheet;
            book.CellsChanged += SheetCellsChanged;
            ShowActiveSheet();
        }

        public IWorkbookSet ActiveWorkbookSet
        {
            get { return set; }
        }

        public IWorkbook ActiveWorkbook
        {
            get { return book; }
        }

        public IWorksheet ActiveWorksheet
        {
            get { return book.Active; }
        }

        public ISheet ActiveSheet
        {
            get { return book.Active; }
            set
            {
                Worksheet sheet = value as Worksheet;
                if (sheet == null || !book.Sheets.Contains(sheet))
                {
                    throw new ArgumentException("The sheet is not in this view's workbook.");
                }
                book.Active = sheet;
                ShowActiveSheet();
            }
        }

        public void GetLock()
        {
            Monitor.Enter(set);
        }

        public void ReleaseLock()
        {
            Monitor.Exit(set);
        }

        private void ShowActiveSheet()
        {
            tabs.Items.Clear();
            foreach (Worksheet sheet in book.Sheets)
            {
                Worksheet target = sheet;
                ToolStripButton button = new ToolStripButton(sheet.SheetName);
                button.Checked = sheet == book.Active;
                button.Click += (s, e) => { grid.EndEdit(); ActiveSheet = target; };
                tabs.Items.Add(button);
            }
            if (shown != book.Active)
            {
                shown = book.Active;
                RequestRefresh();
            }
        }

        private void SheetCellsChanged(Worksheet sheet)
        {
            if (sheet == shown)
            {
                RequestRefresh();
            }
        }

        // Many cells are usually set in a row: size and repaint the grid once, after them.
        private void RequestRefresh()
        {
            if (!refreshPending)
            {
                refreshPending = true;
                if (IsHandleCreated)
                {
                    BeginInvoke((MethodInvoker)RefreshGrid);
                }
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (refreshPending)
            {
                BeginInvoke((MethodInvoker)RefreshGrid);
            }
        }

        private void RefreshGrid()
        {
            if (!refreshPending)
            {
                return;
            }
            refreshPending = false;
            int lastRow, lastColumn;
            shown.UsedExtent(out lastRow, out lastColumn);
            int columns = Math.Max(26, lastColumn + 2);
            if (grid.ColumnCount != columns)
            {
                grid.ColumnCount = columns;
            }
            for (int c = 0; c < columns; c++)
            {
                DataGridViewColumn column = grid.Columns[c];
                int width;
                column.HeaderText = ColumnName(c);
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
                column.Width = shown.ColumnWidths.TryGetValue(c, out width) ? width : DefaultColumnWidth;
            }
            int rows = Math.Max(100, lastRow + 21);
            if (grid.RowCount != rows)
            {
                grid.RowCount = rows;
            }
            grid.Invalidate();
        }

        private static string ColumnName(int column)
        {
            string name = "";
            for (column++; column > 0; column = (column - 1) / 26)
            {
                name = (char)('A' + (column - 1) % 26) + name;
            }
            return name;
        }

        private void GridCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            e.Value = Worksheet.FormatGeneral(shown.Get(e.RowIndex, e.ColumnIndex));
        }

        private void GridCellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            string text = Convert.ToString(e.Value, CultureInfo.InvariantCulture) ?? "";
            double number;
            // Text that is not a number is stored as plain text here, so an entry starting with
            // "=" stays a string. The real WorkbookView, like Excel, would enter it as a formula.
            object value = text;
            object before = shown.Get(e.RowIndex, e.ColumnIndex);
            if (text == Worksheet.FormatGeneral(before))
            {
                value = before;   // left as it shows: the full value stays
            }
            else if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number)
                || double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out number))
            {
                value = number;
            }
            shown.Cells[e.RowIndex, e.ColumnIndex].Value = value;
            // The program reacts to edits through the view's MouseUp or KeyUp; an edit is one user action, so raise one now, before whatever took the focus runs.
            OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        private void GridRowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            Rectangle header = new Rectangle(e.RowBounds.Left, e.RowBounds.Top, grid.RowHeadersWidth, e.RowBounds.Height);
            TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(CultureInfo.InvariantCulture), grid.Font,
                header, grid.RowHeadersDefaultCellStyle.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Right);
        }
    }
}
