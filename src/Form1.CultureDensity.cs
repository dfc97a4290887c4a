/*
 * Builds per-box density and area tables on five hidden worksheets (indexes 1 to 5 of the
 * VirtualInputWS workbook) and copies them into sheet 1 of the visible InputWS workbook.
 * SetupCulturePractice fills each hidden sheet in turn and copies each one as it goes. It keeps
 * densities already entered, and keeps existing areas unless AutoCalculateArea is set.
 * UpdateCulturePractice clears and refills all five hidden sheets with fixed defaults, then copies
 * only the sheet chosen by the model states. Both methods take the VirtualInputWS lock before the
 * InputWS lock and release both in finally blocks. Both read the form members FarmGeography,
 * NumberOfBoxes, FarmWidth and FarmLength.
 */
using System;
using System.Windows.Forms;

namespace FARM
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Fills hidden sheets 2, 3, 1, 4 and 5 in that order, each with a two-row header plus one
        /// row per box, and copies each over visible sheet 1 right after filling it. Every block
        /// writes that same visible sheet, so the copy of hidden sheet 5 is what remains when the
        /// method returns. Only FarmGeography 0 and 1 are handled. Any other value leaves both
        /// captions null and the defaults of the first, fourth and fifth blocks at 0.
        /// </summary>
        private void SetupCulturePractice(Object sender, EventArgs e, bool CleanSheet, bool AutoCalculateArea)
        {
            Double ShrimpDensity;
            SpreadsheetGear.IRange cell;
            String pondDataCaption = null;
            String pondNumberCaption = null;
            SpreadsheetGear.IWorksheet VirtualInputwsheet;
            cell = null;
            SpreadsheetGear.IWorkbook InWBK = null;
            VirtualInputwsheet = null;
            SpreadsheetGear.IWorksheet InputWSheet = null;
            // InputArea stays 1 throughout, so each area cell is just the farm's width times its
            // length, split evenly among the boxes.
            Double InputArea = 1;
            Double InputDensity = 0;
            int i;
            Double SeaweedDensity = 0, FinfishDensity;

            // Geography 0 uses the pond captions and a default density of 1; geography 1 uses the
            // farm captions and 100. The same branch is repeated before each later block to set
            // that block's captions and defaults.
            if (FarmGeography == 0)
            {
                InputDensity = 1;
                pondDataCaption = SGPondDataCaption;
                pondNumberCaption = SGPondNumberCaption;
            }
            else if (FarmGeography == 1)
            {
                InputDensity = 100;
                pondDataCaption = SGFarmDataCaption;
                pondNumberCaption = SGFarmNumberCaption;
            }

            // The hidden-workbook lock is taken first and held while the visible-workbook lock is
            // taken inside it. Both are released in finally blocks, so a throwing write cannot
            // leave either workbook locked.
            VirtualInputWS.GetLock();
            try
            {
                // create a workbook that will not be viewed

                VirtualInputwsheet = VirtualInputWS.ActiveWorkbook.Worksheets[2];
                // Every later write goes through ActiveWorksheet, so making this sheet active is
                // what sends them to hidden sheet 2 rather than to whichever sheet was active
                // before.
                VirtualInputWS.ActiveSheet = VirtualInputwsheet;

                // Row 1 holds the column captions and row 2 the units beneath them, forming the
                // two-row header that the freeze pane below keeps in view.
                cell = VirtualInputWS.ActiveWorksheet.Cells["A1"];
                // When FarmGeography is neither 0 nor 1, the caption is null here.
                cell.Value = pondDataCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["B1"];
                cell.Value = SGCultivationDensityCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["C1"];
                cell.Value = SGAreaCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["B2"];
                cell.Value = SGDensityUnitsCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["C2"];
                cell.Value = "(m2)";

                // Cells[row, column] is zero-based, so i = 2 is the third row, just under the
                // header, and each box gets one row. With NumberOfBoxes = 3 this writes rows 3 to
                // 5; a count of 0 or less writes no rows.
                for (i = 2; i < NumberOfBoxes + 2; i++)
                {
                    cell = VirtualInputWS.ActiveWorksheet.Cells[i, 0];

                    // The label is the caption plus the box number i - 1, so the first box row
                    // reads as the caption followed by " 1". A null caption concatenates as empty,
                    // giving just " 1".
                    cell.Value = pondNumberCaption + " " + (i - 1);

                    // A density is written only into an empty cell, so values entered on an
                    // earlier call survive a repeat call.
                    if (VirtualInputWS.ActiveWorksheet.Cells[i, 1].Text == "")
                    {
                        cell = VirtualInputWS.ActiveWorksheet.Cells[i, 1];
                        cell.Value = InputDensity;
                    }

                    // Column C holds the box area. For a 100 by 40 farm with 4 boxes, each row
                    // gets 100 * 40 / 4 * 1 = 1000.
                    cell = VirtualInputWS.ActiveWorksheet.Cells[i, 2];
                    // Without AutoCalculateArea, existing areas are kept and only blanks are
                    // filled. With it, every area is recomputed from the current farm size,
                    // replacing any edited value.
                    if (!AutoCalculateArea)
                    {
                        if (cell.Text == "")
                        {
                            cell.Value = (FarmWidth * FarmLength / NumberOfBoxes) * InputArea;
                        }
                    }
                    else
                    {
                        cell.Value = (FarmWidth * FarmLength / NumberOfBoxes) * InputArea;
                    }
                }

                // create a viewable workbook
                InputWS.GetLock();
                try
                {
                    InWBK = InputWS.ActiveWorkbook;

                    // Deleting from the last index down to 1 keeps the remaining indexes valid
                    // during removal and leaves only sheet 0 in the visible workbook.
                    for (i = InWBK.Worksheets.Count - 1; i > 0; i--)
                    {
                        InWBK.Worksheets[i].Delete();
                    }

                    // Adds a sheet so that index 1, used just below, exists again after the
                    // deletions.
                    InWBK.Worksheets.Add();

                    InputWSheet = InWBK.Worksheets[1];
                    InputWS.ActiveSheet = InputWSheet;
                    // Clearing first removes whatever an earlier call left on this sheet before
                    // the copy lands.
                    InputWS.ActiveWorksheet.Cells.Clear();

                    // The visible tab takes the hidden sheet's name, so the tab shows which table
                    // it mirrors.
                    InputWSheet.Name = VirtualInputwsheet.Name;
                    // Copies the hidden table onto the visible sheet. Within this method, the
                    // empty-cell checks read the hidden sheet, not this copy.
                    VirtualInputwsheet.Cells.Copy(InputWSheet.Cells);

                    // Splitting after two rows and freezing keeps the caption and units rows fixed
                    // while the box rows scroll.
                    InputWS.ActiveWorksheet.WindowInfo.SplitRows = 2;
                    InputWS.ActiveWorksheet.WindowInfo.FreezePanes = true;

                    InputWSheet.Cells["A:I"].Columns.AutoFit();

                    // Makes sheet 0 active again before the lock is released, so the visible
                    // workbook opens on its first sheet.
                    InputWSheet = InWBK.Worksheets[0];
                    InputWS.ActiveSheet = InputWSheet;
                }
                finally
                {
                    InputWS.ReleaseLock();
                }

            }
            finally
            {
                VirtualInputWS.ReleaseLock();
            }


            // The second block fills hidden sheet 3 with a default density of 0.5 for either
            // geography; only its captions depend on FarmGeography.
            FinfishDensity = 0.5;

            if (FarmGeography == 0)
            {
                pondDataCaption = SGPondDataCaption;
                pondNumberCaption = SGPondNumberCaption;
            }
            else if (FarmGeography == 1)
            {
                pondDataCaption = SGFarmDataCaption;
                pondNumberCaption = SGFarmNumberCaption;
            }

            VirtualInputWS.GetLock();
            try
            {
                // create a workbook that will not be viewed
                VirtualInputwsheet = VirtualInputWS.ActiveWorkbook.Worksheets[3];
                // Switches the active sheet to hidden sheet 3 so that the ActiveWorksheet writes
                // below land there.
                VirtualInputWS.ActiveSheet = VirtualInputwsheet;

                cell = VirtualInputWS.ActiveWorksheet.Cells["A1"];
                cell.Value = pondDataCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["B1"];
                cell.Value = SGCultivationDensityCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["C1"];
                cell.Value = SGAreaCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["B2"];
                cell.Value = SGDensityUnitsCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["C2"];
                cell.Value = "(m2)";

                for (i = 2; i < NumberOfBoxes + 2; i++)
                {
                    cell = VirtualInputWS.ActiveWorksheet.Cells[i, 0];

                    cell.Value = pondNumberCaption + " " + ((i - 1));

                    if (VirtualInputWS.ActiveWorksheet.Cells[i, 1].Text == "")
                    {
                        cell = VirtualInputWS.ActiveWorksheet.Cells[i, 1];
                        // Fills blank density cells on sheet 3 with 0.5; a cell already holding a
                        // value keeps it.
                        cell.Value = FinfishDensity;
                    }

                    cell = VirtualInputWS.ActiveWorksheet.Cells[i, 2];
                    if (!AutoCalculateArea)
                    {
                        if (cell.Text == "")
                        {
                            cell.Value = (FarmWidth * FarmLength / NumberOfBoxes) * InputArea;
                        }
                    }
                    else
                    {
                        cell.Value = (FarmWidth * FarmLength / NumberOfBoxes) * InputArea;
                    }
                }

                // create a viewable workbook
                InputWS.GetLock();
                try
                {
                    InWBK = InputWS.ActiveWorkbook;

                    // Unlike the first block, this one does not delete and re-add sheets. It
                    // reuses the visible sheet 1 created above and overwrites its content and tab
                    // name.
                    InputWSheet = InWBK.Worksheets[1];
                    InputWS.ActiveSheet = InputWSheet;
                    InputWS.ActiveWorksheet.Cells.Clear();


                    InputWSheet.Name = VirtualInputwsheet.Name;
                    VirtualInputwsheet.Cells.Copy(InputWSheet.Cells);

                    InputWS.ActiveWorksheet.WindowInfo.SplitRows = 2;
                    InputWS.ActiveWorksheet.WindowInfo.FreezePanes = true;

                    InputWSheet.Cells["A:I"].Columns.AutoFit();

                    InputWSheet = InWBK.Worksheets[0];
                    InputWS.ActiveSheet = InputWSheet;

                }
                finally
                {
                    InputWS.ReleaseLock();
                }
            }
            finally
            {
                VirtualInputWS.ReleaseLock();
            }


            // The third block fills hidden sheet 1 with a default density of 50 for either
            // geography.
            InputArea = 1;
            ShrimpDensity = 50;


            if (FarmGeography == 0)
            {
                pondDataCaption = SGPondDataCaption;
                pondNumberCaption = SGPondNumberCaption;
            }
            else if (FarmGeography == 1)
            {
                pondDataCaption = SGFarmDataCaption;
                pondNumberCaption = SGFarmNumberCaption;
            }
            VirtualInputWS.GetLock();
            try
            {
                // create a workbook that will not be viewed
                VirtualInputwsheet = VirtualInputWS.ActiveWorkbook.Worksheets[1];
                // Sheet 1 is filled third despite its lower index, so the visible copy made from
                // it is replaced by the blocks that follow.
                VirtualInputWS.ActiveSheet = VirtualInputwsheet;

                cell = VirtualInputWS.ActiveWorksheet.Cells["A1"];
                cell.Value = pondDataCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["B1"];
                cell.Value = SGCultivationDensityCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["C1"];
                cell.Value = SGAreaCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["B2"];
                cell.Value = SGDensityUnitsCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["C2"];
                cell.Value = "(m2)";

                for (i = 2; i < NumberOfBoxes + 2; i++)
                {
                    cell = VirtualInputWS.ActiveWorksheet.Cells[i, 0];

                    cell.Value = pondNumberCaption + " " + ((i - 1));

                    if (VirtualInputWS.ActiveWorksheet.Cells[i, 1].Text == "")
                    {
                        cell = VirtualInputWS.ActiveWorksheet.Cells[i, 1];
                        // Fills blank density cells on sheet 1 with 50.
                        cell.Value = ShrimpDensity;
                    }

                    cell = VirtualInputWS.ActiveWorksheet.Cells[i, 2];
                    if (!AutoCalculateArea)
                    {
                        if (cell.Text == "")
                        {
                            cell.Value = (FarmWidth * FarmLength / NumberOfBoxes) * InputArea;
                        }
                    }
                    else
                    {
                        cell.Value = (FarmWidth * FarmLength / NumberOfBoxes) * InputArea;
                    }
                }

                // create a viewable workbook
                InputWS.GetLock();
                try
                {
                    InWBK = InputWS.ActiveWorkbook;
                    // Again reuses visible sheet 1 without resetting the workbook, clearing it
                    // before the copy.
                    InputWSheet = InWBK.Worksheets[1];
                    InputWS.ActiveSheet = InputWSheet;
                    InputWS.ActiveWorksheet.Cells.Clear();


                    InputWSheet.Name = VirtualInputwsheet.Name;
                    VirtualInputwsheet.Cells.Copy(InputWSheet.Cells);

                    InputWS.ActiveWorksheet.WindowInfo.SplitRows = 2;
                    InputWS.ActiveWorksheet.WindowInfo.FreezePanes = true;

                    InputWSheet.Cells["A:I"].Columns.AutoFit();
                    InputWSheet = InWBK.Worksheets[0];
                    InputWS.ActiveSheet = InputWSheet;
                }
                finally
                {
                    InputWS.ReleaseLock();
                }
            }
            finally
            {
                VirtualInputWS.ReleaseLock();
            }


            InputArea = 1;

            // The fourth block fills hidden sheet 4, defaulting to 1 for geography 0 and 50 for
            // geography 1.
            if (FarmGeography == 0)
            {
                SeaweedDensity = 1;
                pondDataCaption = SGPondDataCaption;
                pondNumberCaption = SGPondNumberCaption;
            }
            else if (FarmGeography == 1)
            {
                SeaweedDensity = 50;
                pondDataCaption = SGFarmDataCaption;
                pondNumberCaption = SGFarmNumberCaption;
            }

            VirtualInputWS.GetLock();
            try
            {
                // create a workbook that will not be viewed
                VirtualInputwsheet = VirtualInputWS.ActiveWorkbook.Worksheets[4];
                // Switches the active sheet to hidden sheet 4 for the writes below.
                VirtualInputWS.ActiveSheet = VirtualInputwsheet;

                cell = VirtualInputWS.ActiveWorksheet.Cells["A1"];
                cell.Value = pondDataCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["B1"];
                cell.Value = SGCultivationDensityCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["C1"];
                cell.Value = SGAreaCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["B2"];
                cell.Value = SGDensityUnitsCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["C2"];
                cell.Value = "(m2)";

                for (i = 2; i < NumberOfBoxes + 2; i++)
                {
                    cell = VirtualInputWS.ActiveWorksheet.Cells[i, 0];

                    cell.Value = pondNumberCaption + " " + ((i - 1));

                    if (VirtualInputWS.ActiveWorksheet.Cells[i, 1].Text == "")
                    {
                        cell = VirtualInputWS.ActiveWorksheet.Cells[i, 1];
                        cell.Value = SeaweedDensity;
                    }

                    cell = VirtualInputWS.ActiveWorksheet.Cells[i, 2];
                    if (!AutoCalculateArea)
                    {
                        if (cell.Text == "")
                        {
                            cell.Value = (FarmWidth * FarmLength / NumberOfBoxes) * InputArea;
                        }
                    }
                    else
                    {
                        cell.Value = (FarmWidth * FarmLength / NumberOfBoxes) * InputArea;
                    }
                }

                // create a viewable workbook
                InputWS.GetLock();
                try
                {
                    InWBK = InputWS.ActiveWorkbook;

                    // Resets the visible workbook again: everything past sheet 0 is deleted and a
                    // new sheet 1 is added before the copy.
                    for (i = InWBK.Worksheets.Count - 1; i > 0; i--)
                    {
                        InWBK.Worksheets[i].Delete();
                    }

                    InWBK.Worksheets.Add();

                    InputWSheet = InWBK.Worksheets[1];
                    InputWS.ActiveSheet = InputWSheet;
                    InputWS.ActiveWorksheet.Cells.Clear();

                    InputWSheet.Name = VirtualInputwsheet.Name;
                    VirtualInputwsheet.Cells.Copy(InputWSheet.Cells);

                    InputWS.ActiveWorksheet.WindowInfo.SplitRows = 2;
                    InputWS.ActiveWorksheet.WindowInfo.FreezePanes = true;

                    InputWSheet.Cells["A:I"].Columns.AutoFit();

                    InputWSheet = InWBK.Worksheets[0];
                    InputWS.ActiveSheet = InputWSheet;
                }
                finally
                {
                    InputWS.ReleaseLock();
                }
            }
            finally
            {
                VirtualInputWS.ReleaseLock();
            }


            InputArea = 1;

            // The fifth block fills hidden sheet 5 with a default density of 5 for both
            // geographies. Its copy is the one left on visible sheet 1 when the method returns.
            if (FarmGeography == 0)
            {
                InputDensity = 5;
                pondDataCaption = SGPondDataCaption;
                pondNumberCaption = SGPondNumberCaption;
            }
            else if (FarmGeography == 1)
            {
                InputDensity = 5;
                pondDataCaption = SGFarmDataCaption;
                pondNumberCaption = SGFarmNumberCaption;
            }

            VirtualInputWS.GetLock();
            try
            {
                // create a workbook that will not be viewed
                VirtualInputwsheet = VirtualInputWS.ActiveWorkbook.Worksheets[5];
                // Switches the active sheet to hidden sheet 5 for the writes below.
                VirtualInputWS.ActiveSheet = VirtualInputwsheet;

                cell = VirtualInputWS.ActiveWorksheet.Cells["A1"];
                cell.Value = pondDataCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["B1"];
                cell.Value = SGCultivationDensityCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["C1"];
                cell.Value = SGAreaCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["B2"];
                cell.Value = SGDensityUnitsCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["C2"];
                cell.Value = "(m2)";

                for (i = 2; i < NumberOfBoxes + 2; i++)
                {
                    cell = VirtualInputWS.ActiveWorksheet.Cells[i, 0];

                    cell.Value = pondNumberCaption + " " + ((i - 1));

                    if (VirtualInputWS.ActiveWorksheet.Cells[i, 1].Text == "")
                    {
                        cell = VirtualInputWS.ActiveWorksheet.Cells[i, 1];
                        cell.Value = InputDensity;
                    }

                    cell = VirtualInputWS.ActiveWorksheet.Cells[i, 2];
                    if (!AutoCalculateArea)
                    {
                        if (cell.Text == "")
                        {
                            cell.Value = (FarmWidth * FarmLength / NumberOfBoxes) * InputArea;
                        }
                    }
                    else
                    {
                        cell.Value = (FarmWidth * FarmLength / NumberOfBoxes) * InputArea;
                    }
                }

                // create a viewable workbook
                InputWS.GetLock();
                try
                {
                    InWBK = InputWS.ActiveWorkbook;

                    // Resets the visible workbook a last time, so visible sheet 1 ends as a fresh
                    // sheet holding hidden sheet 5's table and name.
                    for (i = InWBK.Worksheets.Count - 1; i > 0; i--)
                    {
                        InWBK.Worksheets[i].Delete();
                    }

                    InWBK.Worksheets.Add();

                    InputWSheet = InWBK.Worksheets[1];
                    InputWS.ActiveSheet = InputWSheet;
                    InputWS.ActiveWorksheet.Cells.Clear();

                    InputWSheet.Name = VirtualInputwsheet.Name;
                    VirtualInputwsheet.Cells.Copy(InputWSheet.Cells);

                    InputWS.ActiveWorksheet.WindowInfo.SplitRows = 2;
                    InputWS.ActiveWorksheet.WindowInfo.FreezePanes = true;

                    InputWSheet.Cells["A:I"].Columns.AutoFit();
                    InputWSheet = InWBK.Worksheets[0];
                    // Leaves sheet 0 of the visible workbook active, as every block in this method
                    // does.
                    InputWS.ActiveSheet = InputWSheet;
                }
                finally
                {
                    InputWS.ReleaseLock();
                }
            }
            finally
            {
                VirtualInputWS.ReleaseLock();
            }

        }

        /// <summary>
        /// Rebuilds all five hidden sheets from scratch, then copies one, picked from the model
        /// states, into visible sheet 1. Unlike SetupCulturePractice, its densities do not depend
        /// on FarmGeography. Because each sheet is cleared first, it discards every earlier density
        /// and area. It reads visible sheet 1 without creating it, so that sheet must already
        /// exist, as SetupCulturePractice leaves it. It also leaves that sheet active.
        /// </summary>
        private void UpdateCulturePractice(Object sender, EventArgs e, bool CleanSheet, bool AutoCalculateArea)
        {
            Double FinfishDensity;
            SpreadsheetGear.IRange cell;
            String pondDataCaption = null;
            String pondNumberCaption = null;
            SpreadsheetGear.IWorksheet wsheet;
            cell = null;
            wsheet = null;
            SpreadsheetGear.IWorksheet InputWSheet;
            Double InputArea = 1;
            Double SeaweedDensity;
            Double ShrimpDensity;
            Double DepositFeederDensity, ShellfishDensity;
            int i;

            // Defaults per hidden sheet: sheet 2 gets 100, sheet 3 gets 0.5, sheet 1 gets 50,
            // sheet 4 gets 50 and sheet 5 gets 5, whatever the geography.
            ShellfishDensity = 100;
            InputArea = 1;
            FinfishDensity = 0.5;
            ShrimpDensity = 50;
            SeaweedDensity = 50;
            DepositFeederDensity = 5;

            // Only the captions depend on FarmGeography here; any value other than 0 or 1 leaves
            // them null.
            if (FarmGeography == 0)
            {
                pondDataCaption = SGPondDataCaption;
                pondNumberCaption = SGPondNumberCaption;
            }
            else if (FarmGeography == 1)
            {
                pondDataCaption = SGFarmDataCaption;
                pondNumberCaption = SGFarmNumberCaption;
            }

            VirtualInputWS.GetLock();
            try
            {
                SpreadsheetGear.IWorkbook PONDDENSITIES_WORKBOOK = VirtualInputWS.ActiveWorkbook;

                // update the parameters

                wsheet = PONDDENSITIES_WORKBOOK.Worksheets[2];
                // Activating each sheet before writing matters because the writes below go through
                // ActiveWorksheet.
                VirtualInputWS.ActiveSheet = wsheet;
                // Clearing makes every density and area cell empty, so both blank checks in the
                // loop always pass. Every row gets the default density and a freshly computed
                // area, whatever AutoCalculateArea says.
                wsheet.Cells.Clear();

                cell = VirtualInputWS.ActiveWorksheet.Cells["A1"];
                cell.Value = pondDataCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["B1"];
                cell.Value = SGCultivationDensityCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["C1"];
                cell.Value = SGAreaCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["B2"];
                cell.Value = SGDensityUnitsCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["C2"];
                cell.Value = "(m2)";

                for (i = 2; i < NumberOfBoxes + 2; i++)
                {
                    cell = VirtualInputWS.ActiveWorksheet.Cells[i, 0];

                    cell.Value = pondNumberCaption + " " + ((i - 1));

                    // Always true after the clear above, so every box on sheet 2 gets
                    // ShellfishDensity, 100.
                    if (VirtualInputWS.ActiveWorksheet.Cells[i, 1].Text == "")
                    {
                        cell = VirtualInputWS.ActiveWorksheet.Cells[i, 1];
                        cell.Value = ShellfishDensity;
                    }

                    cell = VirtualInputWS.ActiveWorksheet.Cells[i, 2];
                    if (!AutoCalculateArea)
                    {
                        if (cell.Text == "")
                        {
                            // Example: a 60 by 50 farm with 3 boxes gives 60 * 50 / 3 * 1 = 1000
                            // per row.
                            cell.Value = (FarmWidth * FarmLength / NumberOfBoxes) * InputArea;
                        }
                    }
                    else
                    {
                        cell.Value = (FarmWidth * FarmLength / NumberOfBoxes) * InputArea;
                    }
                }

                // update the parameters

                wsheet = PONDDENSITIES_WORKBOOK.Worksheets[3];
                VirtualInputWS.ActiveSheet = wsheet;
                // Same clear-and-refill for hidden sheet 3, giving every box 0.5.
                wsheet.Cells.Clear();

                cell = VirtualInputWS.ActiveWorksheet.Cells["A1"];
                cell.Value = pondDataCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["B1"];
                cell.Value = SGCultivationDensityCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["C1"];
                cell.Value = SGAreaCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["B2"];
                cell.Value = SGDensityUnitsCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["C2"];
                cell.Value = "(m2)";

                for (i = 2; i < NumberOfBoxes + 2; i++)
                {
                    cell = VirtualInputWS.ActiveWorksheet.Cells[i, 0];

                    cell.Value = pondNumberCaption + " " + ((i - 1));

                    if (VirtualInputWS.ActiveWorksheet.Cells[i, 1].Text == "")
                    {
                        cell = VirtualInputWS.ActiveWorksheet.Cells[i, 1];
                        cell.Value = FinfishDensity;
                    }

                    cell = VirtualInputWS.ActiveWorksheet.Cells[i, 2];
                    if (!AutoCalculateArea)
                    {
                        if (cell.Text == "")
                        {
                            cell.Value = (FarmWidth * FarmLength / NumberOfBoxes) * InputArea;
                        }
                    }
                    else
                    {
                        cell.Value = (FarmWidth * FarmLength / NumberOfBoxes) * InputArea;
                    }
                }

                // update the parameters

                wsheet = PONDDENSITIES_WORKBOOK.Worksheets[1];
                VirtualInputWS.ActiveSheet = wsheet;
                // Same clear-and-refill for hidden sheet 1, giving every box 50.
                wsheet.Cells.Clear();

                cell = VirtualInputWS.ActiveWorksheet.Cells["A1"];
                cell.Value = pondDataCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["B1"];
                cell.Value = SGCultivationDensityCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["C1"];
                cell.Value = SGAreaCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["B2"];
                cell.Value = SGDensityUnitsCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["C2"];
                cell.Value = "(m2)";

                for (i = 2; i < NumberOfBoxes + 2; i++)
                {
                    cell = VirtualInputWS.ActiveWorksheet.Cells[i, 0];

                    cell.Value = pondNumberCaption + " " + ((i - 1));

                    if (VirtualInputWS.ActiveWorksheet.Cells[i, 1].Text == "")
                    {
                        cell = VirtualInputWS.ActiveWorksheet.Cells[i, 1];
                        cell.Value = ShrimpDensity;
                    }

                    cell = VirtualInputWS.ActiveWorksheet.Cells[i, 2];
                    if (!AutoCalculateArea)
                    {
                        if (cell.Text == "")
                        {
                            cell.Value = (FarmWidth * FarmLength / NumberOfBoxes) * InputArea;
                        }
                    }
                    else
                    {
                        cell.Value = (FarmWidth * FarmLength / NumberOfBoxes) * InputArea;
                    }
                }

                // update the parameters

                wsheet = PONDDENSITIES_WORKBOOK.Worksheets[4];
                VirtualInputWS.ActiveSheet = wsheet;
                // Same clear-and-refill for hidden sheet 4, giving every box 50.
                wsheet.Cells.Clear();

                cell = VirtualInputWS.ActiveWorksheet.Cells["A1"];
                cell.Value = pondDataCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["B1"];
                cell.Value = SGCultivationDensityCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["C1"];
                cell.Value = SGAreaCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["B2"];
                cell.Value = SGDensityUnitsCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["C2"];
                cell.Value = "(m2)";

                for (i = 2; i < NumberOfBoxes + 2; i++)
                {
                    cell = VirtualInputWS.ActiveWorksheet.Cells[i, 0];

                    cell.Value = pondNumberCaption + " " + ((i - 1));

                    if (VirtualInputWS.ActiveWorksheet.Cells[i, 1].Text == "")
                    {
                        cell = VirtualInputWS.ActiveWorksheet.Cells[i, 1];
                        cell.Value = SeaweedDensity;
                    }

                    cell = VirtualInputWS.ActiveWorksheet.Cells[i, 2];
                    if (!AutoCalculateArea)
                    {
                        if (cell.Text == "")
                        {
                            cell.Value = (FarmWidth * FarmLength / NumberOfBoxes) * InputArea;
                        }
                    }
                    else
                    {
                        cell.Value = (FarmWidth * FarmLength / NumberOfBoxes) * InputArea;
                    }
                }
                // update the parameters

                wsheet = PONDDENSITIES_WORKBOOK.Worksheets[5];
                VirtualInputWS.ActiveSheet = wsheet;
                // Same clear-and-refill for hidden sheet 5, giving every box 5. Since this is the
                // last refill, wsheet still points here if no branch below matches.
                wsheet.Cells.Clear();

                cell = VirtualInputWS.ActiveWorksheet.Cells["A1"];
                cell.Value = pondDataCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["B1"];
                cell.Value = SGCultivationDensityCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["C1"];
                cell.Value = SGAreaCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["B2"];
                cell.Value = SGDensityUnitsCaption;

                cell = VirtualInputWS.ActiveWorksheet.Cells["C2"];
                cell.Value = "(m2)";

                for (i = 2; i < NumberOfBoxes + 2; i++)
                {
                    cell = VirtualInputWS.ActiveWorksheet.Cells[i, 0];

                    cell.Value = pondNumberCaption + " " + ((i - 1));

                    if (VirtualInputWS.ActiveWorksheet.Cells[i, 1].Text == "")
                    {
                        cell = VirtualInputWS.ActiveWorksheet.Cells[i, 1];
                        cell.Value = DepositFeederDensity;
                    }

                    cell = VirtualInputWS.ActiveWorksheet.Cells[i, 2];
                    if (!AutoCalculateArea)
                    {
                        if (cell.Text == "")
                        {
                            cell.Value = (FarmWidth * FarmLength / NumberOfBoxes) * InputArea;
                        }
                    }
                    else
                    {
                        cell.Value = (FarmWidth * FarmLength / NumberOfBoxes) * InputArea;
                    }
                }

                // Picks the sheet to show from the first model state equal to 2, checked in the
                // order shrimp, shellfish, finfish, seaweed, deposit feeder; when several equal 2,
                // the earliest wins. If none is 2, wsheet keeps sheet 5 from the last refill, so
                // that sheet is shown.
                if (ShrimpModelState == 2)
                {
                    wsheet = PONDDENSITIES_WORKBOOK.Worksheets[1];
                }
                else if (ShellfishModelState == 2)
                {
                    wsheet = PONDDENSITIES_WORKBOOK.Worksheets[2];
                }
                else if (FinfishModelState == 2)
                {
                    wsheet = PONDDENSITIES_WORKBOOK.Worksheets[3];
                }
                else if (SeaweedModelState == 2)
                {
                    wsheet = PONDDENSITIES_WORKBOOK.Worksheets[4];
                }
                else if (DepositFeederModelState == 2)
                {
                    wsheet = PONDDENSITIES_WORKBOOK.Worksheets[5];
                }



                // Leaves the hidden workbook with the chosen sheet active.
                VirtualInputWS.ActiveSheet = wsheet;

                // The visible lock is again taken inside the hidden one, the same nesting order
                // SetupCulturePractice uses.
                InputWS.GetLock();
                try
                {
                    // Reuses visible sheet 1 without deleting or adding sheets. Unlike
                    // SetupCulturePractice, it does not switch back to sheet 0 afterwards, so the
                    // copied table stays the active visible sheet.
                    InputWSheet = InputWS.ActiveWorkbook.Worksheets[1];
                    InputWS.ActiveSheet = InputWSheet;
                    InputWS.ActiveWorksheet.Cells.Clear();

                    // The tab takes the chosen hidden sheet's name, so the visible name follows
                    // the model-state choice.
                    InputWSheet.Name = wsheet.Name;
                    wsheet.Cells.Copy(InputWSheet.Cells);
                    // Freezing after two rows keeps the caption and units header in view, matching
                    // the setup layout.
                    InputWS.ActiveWorksheet.WindowInfo.SplitRows = 2;
                    InputWS.ActiveWorksheet.WindowInfo.FreezePanes = true;

                    InputWSheet.Cells["A:I"].Columns.AutoFit();
                }
                finally
                {
                    InputWS.ReleaseLock();
                }

            }
            finally
            {
                VirtualInputWS.ReleaseLock();
            }

        }
    }
}
