/*
 * Save and load round trips for the model and results files. Each test builds the form through
 * Ui.Run and reaches its private controls, fields and handlers by name through Ui.Get and Ui.Call.
 * It then writes a file to a fresh temporary path and checks the view sheets after saving or
 * loading. Edits go through Edit, which writes a cell and then calls the form's mouse-up handler,
 * so the form sees them as user edits. Saved files are read back with NPOI to check the workbook's
 * sheet selection, and NPOI's HSSF writer also builds the old-format .xls input. Each file is
 * deleted after Ui.Run returns.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using SpreadsheetGear;
using SpreadsheetGear.Windows.Forms;
using Xunit;
using static FARM.Tests.Ui;

namespace FARM.Tests
{
    public class FileTests
    {
        private static string TempFile(string extension)
        {
            // The GUID in "N" format is 32 hex digits with no hyphens, so every call gives a new
            // name and tests never share a file.
            return Path.Combine(Path.GetTempPath(), "farm-test-" + Guid.NewGuid().ToString("N") + extension);
        }

        // Types a value into the grid's sheet as the user does: the grid raises MouseUp after the edit
        private static void Edit(Form1 form, int sheet, int row, int column, double value)
        {
            WorkbookView input = Ui.Get<WorkbookView>(form, "InputWS");
            // Switching the view first makes ActiveWorksheet on the next line the target sheet,
            // because the stub's ActiveWorksheet returns whatever ActiveSheet was last set to.
            input.ActiveSheet = input.ActiveWorkbook.Worksheets[sheet];
            input.ActiveWorksheet.Cells[row, column].Value = value;
            // Writing through Cells goes around the grid's own edit path, so the handler is called
            // directly, with the same left-click arguments the stub grid raises.
            Ui.Call(form, "InputWSMouseUp", input, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        [Fact]
        public void SavedModelOpensWithEditedDriverAndDensity()
        {
            string file = TempFile(".xlsx");
            Ui.Run(form =>
            {
                int first = Ui.Get<int>(form, "FirstDataRow");
                Ui.Call(form, "ToggleShellfish", form, EventArgs.Empty);
                // Sheet 1, row 3, column 1 of the input view; after loading, this value is
                // expected both here and on VirtualInputWS sheet 2.
                Edit(form, 1, 3, 1, 42);
                Edit(form, 0, first + 2, 1, 11.5);
                Ui.Get<SaveFileDialog>(form, "saveDriverDialog").FileName = file;
                Ui.Call(form, "SaveDataFile");
                // LastFileLoaded holds the path without its extension: Path.ChangeExtension(file,
                // null) turns ".../farm-test-x.xlsx" into ".../farm-test-x".
                Assert.Equal(Path.ChangeExtension(file, null), Ui.Get<string>(form, "LastFileLoaded"));
                using (FileStream saved = File.OpenRead(file))
                {
                    NPOI.SS.UserModel.IWorkbook book = new NPOI.XSSF.UserModel.XSSFWorkbook(saved);
                    // The set of selected sheet indexes must be exactly the active one. Two
                    // selected sheets would open grouped in a spreadsheet program.
                    Assert.Equal(new[] { book.ActiveSheetIndex }, Enumerable.Range(0, book.NumberOfSheets).Where(sheet => book.GetSheetAt(sheet).IsSelected));    // no sheets grouped
                }

                // Both edited cells are overwritten before loading, so the later asserts can only
                // pass if 11.5 and 42 come back from the file.
                Edit(form, 1, 3, 1, 7);
                Edit(form, 0, first + 2, 1, 3);
                Ui.Get<OpenFileDialog>(form, "openDriverDialog").FileName = file;
                Ui.Call(form, "LoadDataFile");

                Assert.Equal(11.5, Sheet(form, "InputWS", 0).Cells[first + 2, 1].Value);
                Assert.Equal(42.0, Sheet(form, "InputWS", 1).Cells[3, 1].Value);
                Assert.Equal(42.0, Sheet(form, "VirtualInputWS", 2).Cells[3, 1].Value);
            });
            File.Delete(file);
        }

        [Fact]
        public void SavingWhileTheGridShowsADensitySheetOfNoLiveModuleKeepsTheDrivers()
        {
            string file = TempFile(".xlsx");
            Ui.Run(form =>
            {
                int first = Ui.Get<int>(form, "FirstDataRow");
                Edit(form, 0, first, 1, 12.5);
                Ui.Get<NumericUpDown>(form, "NUDWidth").Value = 60;        // the grid turns to a density sheet; no module is live
                Ui.Get<SaveFileDialog>(form, "saveDriverDialog").FileName = file;
                Ui.Call(form, "SaveDataFile");

                // This checks the value held in memory after saving, not the file: the driver
                // typed before the view switched must still be on VirtualInputWS sheet 0.
                Assert.Equal(12.5, Sheet(form, "VirtualInputWS", 0).Cells[first, 1].Value);
            });
            File.Delete(file);
        }

        [Fact]
        public void LoadedModelKeepsItsBoxesAndAreas()
        {
            string file = TempFile(".xlsx");
            Ui.Run(form =>
            {
                Ui.Call(form, "ToggleShellfish", form, EventArgs.Empty);
                Ui.Get<NumericUpDown>(form, "NUDNumberOfBoxes").Value = 3;
                Edit(form, 1, 4, 2, 123);
                Ui.Get<SaveFileDialog>(form, "saveDriverDialog").FileName = file;
                Ui.Call(form, "SaveDataFile");

                // The box count is changed to 6 before loading, so reading 3 afterwards proves it
                // came from the file.
                Ui.Get<NumericUpDown>(form, "NUDNumberOfBoxes").Value = 6;
                Ui.Get<OpenFileDialog>(form, "openDriverDialog").FileName = file;
                Ui.Call(form, "LoadDataFile");

                Assert.Equal(3, Ui.Get<int>(form, "NumberOfBoxes"));
                Assert.Equal(123.0, Sheet(form, "VirtualInputWS", 2).Cells[4, 2].Value);
                // The first cell of row 5 must be blank after loading the three-box file, even
                // though six boxes were set just before.
                Assert.Equal("", Sheet(form, "VirtualInputWS", 2).Cells[5, 0].Text);
            });
            File.Delete(file);
        }

        [Fact]
        public void LegacyXlsConvertsToCurrentSheetNames()
        {
            string file = TempFile(".xls");
            HSSFWorkbook legacy = new HSSFWorkbook();
            for (int i = 0; i < 7; i++)
            {
                // NPOI rows and cells are zero-based like Cells[row, column], so sheet i holds 100
                // + i at Cells[3, 1].
                legacy.CreateSheet("Old sheet " + i).CreateRow(3).CreateCell(1).SetCellValue(100 + i);
            }
            using (FileStream stream = File.Create(file))
            {
                legacy.Write(stream);
            }
            Ui.Run(form =>
            {
                Ui.Get<OpenFileDialog>(form, "openDriverDialog").FileName = file;
                Ui.Call(form, "LoadLegacyDataFile");
                // Only the first six of the seven written sheets are checked. Each must be renamed
                // to its SGInputSheetNCaption text, with N running from 1, and keep its value.
                for (int i = 0; i < 6; i++)
                {
                    Assert.Equal(Ui.Get<string>(form, "SGInputSheet" + (i + 1) + "Caption"), Sheet(form, "VirtualInputWS", i).Name);
                    Assert.Equal(100.0 + i, Sheet(form, "VirtualInputWS", i).Cells[3, 1].Value);
                }
                Assert.Equal(100.0, Sheet(form, "InputWS", 0).Cells[3, 1].Value);
            });
            File.Delete(file);
        }

        [Fact]
        public void FileWithTooFewSheetsIsRefusedAndNothingChanges()
        {
            string file = TempFile(".xlsx");
            Ui.Run(form =>
            {
                int first = Ui.Get<int>(form, "FirstDataRow");
                // A separate stub view builds a file with the scratch workbook's sheets plus one
                // added. Its first driver row gets 99 so that a wrongful load would show.
                WorkbookView scratch = new WorkbookView();
                scratch.ActiveWorkbook.Worksheets[0].Cells[first, 1].Value = 99.0;
                scratch.ActiveWorkbook.Worksheets.Add();
                scratch.ActiveWorkbook.SaveAs(file, FileFormat.OpenXMLWorkbook);

                Ui.Get<OpenFileDialog>(form, "openDriverDialog").FileName = file;
                Func<string> said = Ui.CloseNextMessageBox();
                // CloseNextMessageBox is armed before the load so the refusal's message box does
                // not block the test. said() is compared with FARMLoadError1.
                Ui.Call(form, "LoadDataFile");
                Assert.Equal(Ui.Get<string>(form, "FARMLoadError1"), said());
                // 8.0 is the value VirtualInputWS sheet 0 already holds, not the file's 99, and
                // LastFileLoaded stays empty: nothing from the file was taken.
                Assert.Equal(8.0, Sheet(form, "VirtualInputWS", 0).Cells[first, 1].Value);
                Assert.Equal("", Ui.Get<string>(form, "LastFileLoaded"));
            });
            File.Delete(file);
        }

        [Fact]
        public void SavedResultsHoldTheOutputSheets()
        {
            string file = TempFile(".xlsx");
            Ui.Run(form =>
            {
                Ui.Call(form, "ToggleShellfish", form, EventArgs.Empty);
                Ui.Get<NumericUpDown>(form, "NUDShellfishRunTime").Value = 20;
                Ui.Call(form, "RunModel", null, EventArgs.Empty);
                Ui.Get<SaveFileDialog>(form, "saveOutputsDialog").FileName = file;
                // A 20-day run fills output rows 2 to 21, one per day, so row 21 is the last day
                // and must hold text.
                Ui.Call(form, "SaveOutputsFile", 1);

                // The file is opened in the output view's own workbook set, so both sheets are
                // read the same way when their Text is compared.
                IWorkbook saved = Ui.Get<WorkbookView>(form, "ShellfishOutputWS").ActiveWorkbookSet.Workbooks.Open(file);
                for (int box = 1; box <= 5; box++)
                {
                    IWorksheet shown = Sheet(form, "ShellfishOutputWS", box);
                    Assert.Equal(shown.Name, saved.Worksheets[box].Name);
                    Assert.NotEqual("", saved.Worksheets[box].Cells[21, 1].Text);
                    for (int column = 0; column < 9; column++)
                    {
                        Assert.Equal(shown.Cells[21, column].Text, saved.Worksheets[box].Cells[21, column].Text);
                    }
                }
            });
            File.Delete(file);
        }
    }
}
