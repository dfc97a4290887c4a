/*
 * Loads a model workbook into the form and saves it back. Loading opens the file through the
 * save-table view's workbook set, which reports an error on any exception and rejects workbooks
 * with fewer than six sheets. It sets the box count from the density sheets and copies the first
 * six sheets into the save-table workbook. It then passes the data on to the virtual and input
 * views and refreshes the species tabs. Saving goes the other way, and both paths keep the chosen
 * path without its extension for the next save dialog.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SpreadsheetGear;

namespace FARM
{
    public partial class Form1 : Form
    {
        private void LoadDataFile()
        {
            LoadModelFile(openDriverDialog.FileName, false);
        }

        // A legacy model: its first six sheets, renamed to the current captions so that Save writes the current format
        private void LoadLegacyDataFile()
        {
            LoadModelFile(openDriverDialog.FileName, true);
        }

        /// <summary>
        /// ARenameSheets chooses the sheet names: true gives each copied sheet the matching current
        /// caption, false keeps the name it had in the file.
        /// </summary>
        private void LoadModelFile(string AFileName, bool ARenameSheets)
        {
            string[] captions = { SGInputSheet1Caption, SGInputSheet2Caption, SGInputSheet3Caption,
                SGInputSheet4Caption, SGInputSheet5Caption, SGInputSheet6Caption };
            IWorkbook loaded;
            try
            {
                // If opening throws, the current model is left as it was, because nothing has been
                // cleared or copied yet.
                loaded = SaveTableWS.ActiveWorkbookSet.Workbooks.Open(AFileName);
            }
            catch (Exception)
            {
                MessageBox.Show(FARMExcelError, FARMMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (loaded.Worksheets.Count < 6)
            {
                MessageBox.Show(FARMLoadError1, FARMMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // The farm takes the boxes the density sheets hold; changing the number rewrites them with defaults, so it comes first
            int boxes = 0;
            // Sheets 1 to 5 are scanned and sheet 0 is skipped. Rows are counted from row index 2
            // down column 0 until a cell with empty text. For example, if rows 2, 3 and 4 are
            // filled, the loop stops at 5 and gives 3. The largest count wins, and a count of 0
            // leaves the box count unchanged.
            for (int i = 1; i < 6; i++)
            {
                int row = 2;
                while (loaded.Worksheets[i].Cells[row, 0].Text != "")
                {
                    row++;
                }
                boxes = Math.Max(boxes, row - 2);
            }
            if (boxes > 0)
            {
                NUDNumberOfBoxes.Value = boxes;
            }

            SaveTableWS.GetLock();
            try
            {
                for (int i = 0; i < 6; i++)
                {
                    IWorksheet sheet = SaveTableWS.ActiveWorkbook.Worksheets[i];
                    // Clearing first stops cells from a larger, earlier model from surviving past
                    // the copied range.
                    sheet.Cells.Clear();
                    loaded.Worksheets[i].Cells.Copy(sheet.Cells);
                    sheet.Name = ARenameSheets ? captions[i] : loaded.Worksheets[i].Name;
                }
            }
            finally
            {
                SaveTableWS.ReleaseLock();
            }
            // The order matters: save table, then virtual workbook, then input sheet 0, then
            // SetSpeciesTabs, which copies the live species sheet into the input view.
            CopySaveTableToVirtualWS();
            CopyVirtualToInputWS(0);
            SetSpeciesTabs();
            // Passing null to ChangeExtension removes the extension, so ShowSaveDialog can append
            // ".xlsx" without doubling it.
            LastFileLoaded = Path.ChangeExtension(AFileName, null);
        }

        private void SaveDataFile()
        {
            // Pulls the input data into the virtual workbook and then into the save table before
            // writing, so the saved file matches what is on screen.
            CopyInputToVirtualWS();
            CopyVirtualWSToSaveTable();
            SaveTableWS.GetLock();
            try
            {
                SaveTableWS.ActiveWorkbook.SaveAs(saveDriverDialog.FileName, SpreadsheetGear.FileFormat.OpenXMLWorkbook);
            }
            finally
            {
                SaveTableWS.ReleaseLock();
            }
            LastFileLoaded = Path.ChangeExtension(saveDriverDialog.FileName, null);
        }
    }
}
