using System;
using System.Windows.Forms;

namespace FARM
{
    public partial class Form1 : Form
    {
        private void SetupCulturePractice(Object sender, EventArgs e, bool CleanSheet, bool AutoCalculateArea)
        {
            Double InputTempHigh;
            SpreadsheetGear.IRange cell;
            SpreadsheetGear.IRange cellNew;
            String cell_text;
            String ponds;
            String poundDataCaption = null;
            String poundNumberCaption = null;
            SpreadsheetGear.IWorksheet Inputwsheet;
            SpreadsheetGear.IWorksheet VirtualInputwsheet;
            cell = null;
            poundDataCaption = null;
            poundNumberCaption = null;
            ponds = null;
            cell_text = null;
            SpreadsheetGear.IWorkbook InWBK = null;
            VirtualInputwsheet = null;
            Inputwsheet = null;
            SpreadsheetGear.IWorksheet InWBK_new = null;
            SpreadsheetGear.IRange cellReference = null;
            Double InputArea = 1;
            Double InputDensity = 0;
            cell_text = null;
            cellNew = null;
            int i;
            Double InputMin = 0, InputMax, InputStep;

            if (FarmGeography == 0)
            {
                InputDensity = 1;
                poundDataCaption = SGPondDataCaption;
                poundNumberCaption = SGPondNumberCaption;
            }
            else if (FarmGeography == 1)
            {
                InputDensity = 100;
                poundDataCaption = SGFarmDataCaption;
                poundNumberCaption = SGFarmNumberCaption;
            }

            VirtualInputWS.GetLock();
            try
            {
                // create a workbook that will not be viewed

                VirtualInputwsheet = VirtualInputWS.ActiveWorkbook.Worksheets[2];
                VirtualInputWS.ActiveSheet = VirtualInputwsheet;

                cell = VirtualInputWS.ActiveWorksheet.Cells["A1"];
                cell.Value = poundDataCaption;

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

                    ponds = poundNumberCaption + " " + (i - 1);
                    cell.Value = ponds;

                    cell_text = VirtualInputWS.ActiveWorksheet.Cells[i, 1].Text;
                    if (cell_text == "")
                    {
                        cell = VirtualInputWS.ActiveWorksheet.Cells[i, 1];
                        cell.Value = InputDensity;
                    }

                    cell = VirtualInputWS.ActiveWorksheet.Cells[i, 2];
                    if (!AutoCalculateArea)
                    {
                        cell_text = cell.Text;
                        if (cell_text == "")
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

                    for (i = InWBK.Worksheets.Count - 1; i > 0; i--)
                    {
                        InWBK.Worksheets[i].Delete();
                    }

                    InWBK_new = InWBK.Worksheets.Add();

                    InWBK_new = InWBK.Worksheets[1];
                    InputWS.ActiveSheet = InWBK_new;
                    InputWS.ActiveWorksheet.Cells.Clear();

                    cellReference = VirtualInputwsheet.Cells;
                    cellNew = InWBK_new.Cells;


                    InWBK_new.Name = VirtualInputwsheet.Name;
                    cellReference.Copy(InWBK_new.Cells);

                    InputWS.ActiveWorksheet.WindowInfo.SplitRows = 2;
                    InputWS.ActiveWorksheet.WindowInfo.FreezePanes = true;

                    InWBK_new.Cells["A:I"].Columns.AutoFit();

                    InWBK_new = InWBK.Worksheets[0];
                    InputWS.ActiveSheet = InWBK_new;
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


            InputMax = 1;
            InputStep = 0.5;

            if (FarmGeography == 0)
            {
                poundDataCaption = SGPondDataCaption;
                poundNumberCaption = SGPondNumberCaption;
            }
            else if (FarmGeography == 1)
            {
                poundDataCaption = SGFarmDataCaption;
                poundNumberCaption = SGFarmNumberCaption;
            }

            VirtualInputWS.GetLock();
            try
            {
                // create a workbook that will not be viewed
                SpreadsheetGear.IWorkbook wbk5 = VirtualInputWS.ActiveWorkbook;
                SpreadsheetGear.IWorksheet ws5 = wbk5.Worksheets[3];
                VirtualInputWS.ActiveSheet = ws5;
                VirtualInputwsheet = ws5;

                cell = VirtualInputWS.ActiveWorksheet.Cells["A1"];
                cell.Value = poundDataCaption;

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

                    ponds = poundNumberCaption + " " + ((i - 1));
                    cell.Value = ponds;

                    cell_text = VirtualInputWS.ActiveWorksheet.Cells[i, 1].Text;
                    if (cell_text == "")
                    {
                        cell = VirtualInputWS.ActiveWorksheet.Cells[i, 1];
                        cell.Value = InputStep;
                    }

                    cell = VirtualInputWS.ActiveWorksheet.Cells[i, 2];
                    if (!AutoCalculateArea)
                    {
                        cell_text = cell.Text;
                        if (cell_text == "")
                        {
                            cell.Value = (FarmWidth * FarmLength / NumberOfBoxes) * InputMax;
                        }
                    }
                    else
                    {
                        cell.Value = (FarmWidth * FarmLength / NumberOfBoxes) * InputMax;
                    }
                }

                // create a viewable workbook
                InputWS.GetLock();
                try
                {
                    InWBK = InputWS.ActiveWorkbook;

                    InWBK_new = InWBK.Worksheets[1];
                    InputWS.ActiveSheet = InWBK_new;
                    InputWS.ActiveWorksheet.Cells.Clear();


                    cellReference = ws5.Cells;
                    cellNew = InWBK_new.Cells;


                    InWBK_new.Name = ws5.Name;
                    cellReference.Copy(InWBK_new.Cells);

                    InputWS.ActiveWorksheet.WindowInfo.SplitRows = 2;
                    InputWS.ActiveWorksheet.WindowInfo.FreezePanes = true;

                    InWBK_new.Cells["A:I"].Columns.AutoFit();

                    InWBK_new = InWBK.Worksheets[0];
                    InputWS.ActiveSheet = InWBK_new;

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
            InputTempHigh = 50;


            if (FarmGeography == 0)
            {
                poundDataCaption = SGPondDataCaption;
                poundNumberCaption = SGPondNumberCaption;
            }
            else if (FarmGeography == 1)
            {
                poundDataCaption = SGFarmDataCaption;
                poundNumberCaption = SGFarmNumberCaption;
            }
            VirtualInputWS.GetLock();
            try
            {
                // create a workbook that will not be viewed
                SpreadsheetGear.IWorkbook FINFISHDENSITIES = VirtualInputWS.ActiveWorkbook;
                Inputwsheet = FINFISHDENSITIES.Worksheets[1];
                VirtualInputWS.ActiveSheet = Inputwsheet;
                VirtualInputwsheet = Inputwsheet;

                cell = VirtualInputWS.ActiveWorksheet.Cells["A1"];
                cell.Value = poundDataCaption;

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

                    ponds = poundNumberCaption + " " + ((i - 1));
                    cell.Value = ponds;

                    cell_text = VirtualInputWS.ActiveWorksheet.Cells[i, 1].Text;
                    if (cell_text == "")
                    {
                        cell = VirtualInputWS.ActiveWorksheet.Cells[i, 1];
                        cell.Value = InputTempHigh;
                    }

                    cell = VirtualInputWS.ActiveWorksheet.Cells[i, 2];
                    if (!AutoCalculateArea)
                    {
                        cell_text = cell.Text;
                        if (cell_text == "")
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
                    InWBK_new = InWBK.Worksheets[1];
                    InputWS.ActiveSheet = InWBK_new;
                    InputWS.ActiveWorksheet.Cells.Clear();


                    cellReference = Inputwsheet.Cells;
                    cellNew = InWBK_new.Cells;


                    InWBK_new.Name = Inputwsheet.Name;
                    cellReference.Copy(InWBK_new.Cells);

                    InputWS.ActiveWorksheet.WindowInfo.SplitRows = 2;
                    InputWS.ActiveWorksheet.WindowInfo.FreezePanes = true;

                    InWBK_new.Cells["A:I"].Columns.AutoFit();
                    InWBK_new = InWBK.Worksheets[0];
                    InputWS.ActiveSheet = InWBK_new;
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

            if (FarmGeography == 0)
            {
                InputMin = 1;
                poundDataCaption = SGPondDataCaption;
                poundNumberCaption = SGPondNumberCaption;
            }
            else if (FarmGeography == 1)
            {
                InputMin = 50;
                poundDataCaption = SGFarmDataCaption;
                poundNumberCaption = SGFarmNumberCaption;
            }

            VirtualInputWS.GetLock();
            try
            {
                // create a workbook that will not be viewed
                SpreadsheetGear.IWorkbook SEAWEEDDENSITIES = VirtualInputWS.ActiveWorkbook;

                Inputwsheet = SEAWEEDDENSITIES.Worksheets[4];
                VirtualInputWS.ActiveSheet = Inputwsheet;
                VirtualInputwsheet = Inputwsheet;

                cell = VirtualInputWS.ActiveWorksheet.Cells["A1"];
                cell.Value = poundDataCaption;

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

                    ponds = poundNumberCaption + " " + ((i - 1));
                    cell.Value = ponds;

                    cell_text = VirtualInputWS.ActiveWorksheet.Cells[i, 1].Text;
                    if (cell_text == "")
                    {
                        cell = VirtualInputWS.ActiveWorksheet.Cells[i, 1];
                        cell.Value = InputMin;
                    }

                    cell = VirtualInputWS.ActiveWorksheet.Cells[i, 2];
                    if (!AutoCalculateArea)
                    {
                        cell_text = cell.Text;
                        if (cell_text == "")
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

                    for (i = InWBK.Worksheets.Count - 1; i > 0; i--)
                    {
                        InWBK.Worksheets[i].Delete();
                    }

                    InWBK.Worksheets.Add();

                    InWBK_new = InWBK.Worksheets[1];
                    InputWS.ActiveSheet = InWBK_new;
                    InputWS.ActiveWorksheet.Cells.Clear();

                    cellReference = Inputwsheet.Cells;
                    cellNew = InWBK_new.Cells;

                    InWBK_new.Name = Inputwsheet.Name;
                    cellReference.Copy(InWBK_new.Cells);

                    InputWS.ActiveWorksheet.WindowInfo.SplitRows = 2;
                    InputWS.ActiveWorksheet.WindowInfo.FreezePanes = true;

                    InWBK_new.Cells["A:I"].Columns.AutoFit();

                    InWBK_new = InWBK.Worksheets[0];
                    InputWS.ActiveSheet = InWBK_new;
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

            if (FarmGeography == 0)
            {
                InputDensity = 5;
                poundDataCaption = SGPondDataCaption;
                poundNumberCaption = SGPondNumberCaption;
            }
            else if (FarmGeography == 1)
            {
                InputDensity = 5;
                poundDataCaption = SGFarmDataCaption;
                poundNumberCaption = SGFarmNumberCaption;
            }

            VirtualInputWS.GetLock();
            try
            {
                // create a workbook that will not be viewed
                SpreadsheetGear.IWorkbook DEPOSITFEEDERDENSITIES = VirtualInputWS.ActiveWorkbook;
                Inputwsheet = DEPOSITFEEDERDENSITIES.Worksheets[5];
                VirtualInputWS.ActiveSheet = Inputwsheet;
                VirtualInputwsheet = Inputwsheet;

                cell = VirtualInputWS.ActiveWorksheet.Cells["A1"];
                cell.Value = poundDataCaption;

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

                    ponds = poundNumberCaption + " " + ((i - 1));
                    cell.Value = ponds;

                    cell_text = VirtualInputWS.ActiveWorksheet.Cells[i, 1].Text;
                    if (cell_text == "")
                    {
                        cell = VirtualInputWS.ActiveWorksheet.Cells[i, 1];
                        cell.Value = InputDensity;
                    }

                    cell = VirtualInputWS.ActiveWorksheet.Cells[i, 2];
                    if (!AutoCalculateArea)
                    {
                        cell_text = cell.Text;
                        if (cell_text == "")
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

                    for (i = InWBK.Worksheets.Count - 1; i > 0; i--)
                    {
                        InWBK.Worksheets[i].Delete();
                    }

                    InWBK.Worksheets.Add();

                    InWBK_new = InWBK.Worksheets[1];
                    InputWS.ActiveSheet = InWBK_new;
                    InputWS.ActiveWorksheet.Cells.Clear();

                    cellReference = Inputwsheet.Cells;
                    cellNew = InWBK_new.Cells;

                    InWBK_new.Name = Inputwsheet.Name;
                    cellReference.Copy(InWBK_new.Cells);

                    InputWS.ActiveWorksheet.WindowInfo.SplitRows = 2;
                    InputWS.ActiveWorksheet.WindowInfo.FreezePanes = true;

                    InWBK_new.Cells["A:I"].Columns.AutoFit();
                    InWBK_new = InWBK.Worksheets[0];
                    InputWS.ActiveSheet = InWBK_new;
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

        private void UpdateCulturePractice(Object sender, EventArgs e, bool CleanSheet, bool AutoCalculateArea)
        {
            Double InputTempLow;
            SpreadsheetGear.IRange cell;
            String cell_text;
            String PondNum;
            String poundDataCaption = null;
            String poundNumberCaption = null;
            SpreadsheetGear.IWorksheet wsheet;
            cell = null;
            cell_text = null;
            wsheet = null;
            SpreadsheetGear.IWorkbook InWBK_New = null;
            SpreadsheetGear.IWorksheet InputWSheet;
            SpreadsheetGear.IRange cellReference;
            Double InputArea = 1;
            Double FarmMax;
            Double InputDensity;
            Double InputMin, InputMax;
            int i;

            InputMax = 100;
            InputArea = 1;
            InputTempLow = 0.5;
            InputDensity = 50;
            FarmMax = 50;
            InputMin = 5;

            if (FarmGeography == 0)
            {
                poundDataCaption = SGPondDataCaption;
                poundNumberCaption = SGPondNumberCaption;
            }
            else if (FarmGeography == 1)
            {
                poundDataCaption = SGFarmDataCaption;
                poundNumberCaption = SGFarmNumberCaption;
            }

            VirtualInputWS.GetLock();
            try
            {
                SpreadsheetGear.IWorkbook PONDDENSITIES_WORKBOOK = VirtualInputWS.ActiveWorkbook;

                // update the parameters

                wsheet = PONDDENSITIES_WORKBOOK.Worksheets[2];
                VirtualInputWS.ActiveSheet = wsheet;
                wsheet.Cells.Clear();

                cell = VirtualInputWS.ActiveWorksheet.Cells["A1"];
                cell.Value = poundDataCaption;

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

                    PondNum = poundNumberCaption + " " + ((i - 1));
                    cell.Value = PondNum;

                    cell_text = VirtualInputWS.ActiveWorksheet.Cells[i, 1].Text;
                    if (cell_text == "")
                    {
                        cell = VirtualInputWS.ActiveWorksheet.Cells[i, 1];
                        cell.Value = InputMax;
                    }

                    cell = VirtualInputWS.ActiveWorksheet.Cells[i, 2];
                    if (!AutoCalculateArea)
                    {
                        cell_text = cell.Text;
                        if (cell_text == "")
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

                wsheet = PONDDENSITIES_WORKBOOK.Worksheets[3];
                VirtualInputWS.ActiveSheet = wsheet;
                wsheet.Cells.Clear();

                cell = VirtualInputWS.ActiveWorksheet.Cells["A1"];
                cell.Value = poundDataCaption;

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

                    PondNum = poundNumberCaption + " " + ((i - 1));
                    cell.Value = PondNum;

                    cell_text = VirtualInputWS.ActiveWorksheet.Cells[i, 1].Text;
                    if (cell_text == "")
                    {
                        cell = VirtualInputWS.ActiveWorksheet.Cells[i, 1];
                        cell.Value = InputTempLow;
                    }

                    cell = VirtualInputWS.ActiveWorksheet.Cells[i, 2];
                    if (!AutoCalculateArea)
                    {
                        cell_text = cell.Text;
                        if (cell_text == "")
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
                wsheet.Cells.Clear();

                cell = VirtualInputWS.ActiveWorksheet.Cells["A1"];
                cell.Value = poundDataCaption;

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

                    PondNum = poundNumberCaption + " " + ((i - 1));
                    cell.Value = PondNum;

                    cell_text = VirtualInputWS.ActiveWorksheet.Cells[i, 1].Text;
                    if (cell_text == "")
                    {
                        cell = VirtualInputWS.ActiveWorksheet.Cells[i, 1];
                        cell.Value = InputDensity;
                    }

                    cell = VirtualInputWS.ActiveWorksheet.Cells[i, 2];
                    if (!AutoCalculateArea)
                    {
                        cell_text = cell.Text;
                        if (cell_text == "")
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
                wsheet.Cells.Clear();

                cell = VirtualInputWS.ActiveWorksheet.Cells["A1"];
                cell.Value = poundDataCaption;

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

                    PondNum = poundNumberCaption + " " + ((i - 1));
                    cell.Value = PondNum;

                    cell_text = VirtualInputWS.ActiveWorksheet.Cells[i, 1].Text;
                    if (cell_text == "")
                    {
                        cell = VirtualInputWS.ActiveWorksheet.Cells[i, 1];
                        cell.Value = FarmMax;
                    }

                    cell = VirtualInputWS.ActiveWorksheet.Cells[i, 2];
                    if (!AutoCalculateArea)
                    {
                        cell_text = cell.Text;
                        if (cell_text == "")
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
                wsheet.Cells.Clear();

                cell = VirtualInputWS.ActiveWorksheet.Cells["A1"];
                cell.Value = poundDataCaption;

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

                    PondNum = poundNumberCaption + " " + ((i - 1));
                    cell.Value = PondNum;

                    cell_text = VirtualInputWS.ActiveWorksheet.Cells[i, 1].Text;
                    if (cell_text == "")
                    {
                        cell = VirtualInputWS.ActiveWorksheet.Cells[i, 1];
                        cell.Value = InputMin;
                    }

                    cell = VirtualInputWS.ActiveWorksheet.Cells[i, 2];
                    if (!AutoCalculateArea)
                    {
                        cell_text = cell.Text;
                        if (cell_text == "")
                        {
                            cell.Value = (FarmWidth * FarmLength / NumberOfBoxes) * InputArea;
                        }
                    }
                    else
                    {
                        cell.Value = (FarmWidth * FarmLength / NumberOfBoxes) * InputArea;
                    }
                }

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



                VirtualInputWS.ActiveSheet = wsheet;

                InputWS.GetLock();
                try
                {
                    InWBK_New = InputWS.ActiveWorkbook;

                    InputWSheet = InWBK_New.Worksheets[1];
                    InputWS.ActiveSheet = InputWSheet;
                    InputWS.ActiveWorksheet.Cells.Clear();

                    cellReference = wsheet.Cells;
                    cell = InputWSheet.Cells;

                    InputWSheet.Name = wsheet.Name;
                    cellReference.Copy(InputWSheet.Cells);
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
