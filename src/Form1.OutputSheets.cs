using System; 
using System.Windows.Forms; 
using SpreadsheetGear; 
using SpreadsheetGear.Windows.Forms; 
using System.Data.OleDb; 
using System.Data.SqlClient; 
using System.Resources; 
using Microsoft.Win32; 
using System.Windows.Forms.DataVisualization.Charting; 
namespace FARM 
{
    public partial class Form1 : Form
    {
        #region CLASS LEVEL SUBS AND FUNCTIONS

        private void CalculateIMTAPeriods() // calculates the overall periods for which the system will run
        {
            int calculatedStartTime, calculatedEndTime;

            calculatedStartTime = -9999;
            calculatedEndTime = -9999;

            bool calculationStarted = false;

            if (ShellfishModelState != 0) //0 is off, 1 is on, so this will run if it is on
            {
                calculatedStartTime = ShellfishStartTime;
                calculatedEndTime = ShellfishRunTime + ShellfishStartTime;

                calculationStarted = true;
            }

            if (FinfishModelState != 0) //0 is off, 1 is on, so this will run if it is on
            {

                if (calculationStarted == true)
                {
                    if (calculatedStartTime > FinfishStartTime)
                    {
                        calculatedStartTime = FinfishStartTime;
                    }

                    if (FinfishRunTime + FinfishStartTime > calculatedEndTime)
                    {
                        calculatedEndTime = FinfishRunTime + FinfishStartTime;
                    }

                }
                else
                {
                    calculatedStartTime = FinfishStartTime;
                    calculatedEndTime = FinfishRunTime + calculatedStartTime;

                    calculationStarted = true;
                }

            }

            if (ShrimpModelState != 0) //0 is off, 1 is on, so this will run if it is on
            {

                if (calculationStarted == true)
                {
                    if (calculatedStartTime > ShrimpStartTime)
                    {
                        calculatedStartTime = ShrimpStartTime;
                    }

                    if (ShrimpRunTime + ShrimpStartTime > calculatedEndTime)
                    {
                        calculatedEndTime = ShrimpRunTime + ShrimpStartTime;
                    }

                }
                else
                {
                    calculatedStartTime = ShrimpStartTime;
                    calculatedEndTime = ShrimpRunTime + calculatedStartTime;

                    calculationStarted = true;
                }

            }

            if (SeaweedModelState != 0) //0 is off, 1 is on, so this will run if it is on
            {

                if (calculationStarted == true)
                {
                    if (calculatedStartTime > SeaweedStartTime)
                    {
                        calculatedStartTime = SeaweedStartTime;
                    }

                    if (SeaweedRunTime + SeaweedStartTime > calculatedEndTime)
                    {
                        calculatedEndTime = SeaweedRunTime + SeaweedStartTime;
                    }

                }
                else
                {
                    calculatedStartTime = SeaweedStartTime;
                    calculatedEndTime = SeaweedRunTime + calculatedStartTime;

                    calculationStarted = true;
                }

            }

            if (DepositFeederModelState != 0) //0 is off, 1 is on, so this will run if it is on
            {

                if (calculationStarted == true)
                {
                    if (calculatedStartTime > DepositFeederStartTime)
                    {
                        calculatedStartTime = DepositFeederStartTime;
                    }

                    if (DepositFeederRunTime + DepositFeederStartTime > calculatedEndTime)
                    {
                        calculatedEndTime = DepositFeederRunTime + DepositFeederStartTime;
                    }

                }
                else
                {
                    calculatedStartTime = DepositFeederStartTime;
                    calculatedEndTime = DepositFeederRunTime + calculatedStartTime;

                    calculationStarted = true;
                }

            }

            RunTime = calculatedEndTime - calculatedStartTime;
            StartTime = calculatedStartTime; // these calculated times are so that the system will run at the earliest time of any model and end at the latest time of any model thus covering the whole time-range of all models selected. Each run also calculates offsets for output tables to write in the proper cells

            ShrimpRowOffset = ShrimpStartTime - StartTime;
            ShellfishRowOffset = ShellfishStartTime - StartTime;
            FinfishRowOffset = FinfishStartTime - StartTime;
            SeaweedRowOffset = SeaweedStartTime - StartTime;
            DepositFeederRowOffset = DepositFeederStartTime - StartTime;
        }

        private void UpdateShellfishOutputSheets()
        // generate sheet for each box output window
        {
            // Spreadsheet control objects
            SpreadsheetGear.IWorkbook Workbooksg = null;
            int i;
            int j;
            SpreadsheetGear.IWorksheet Worksheetsg = null;
            ShellfishOutputWS.GetLock();
            try
            {

                Workbooksg = ShellfishOutputWS.ActiveWorkbook;

                //make sure workbook has no additional worksheets by removing all but the first default sheet
                for (i = Workbooksg.Worksheets.Count - 1; i > 0; i--)
                {
                    Workbooksg.Worksheets[i].Delete();
                }

                //change default sheet name
                Worksheetsg = Workbooksg.Worksheets[0];
                Worksheetsg.Name = SGOutputSheet1Caption;


                //create unique sheets - START at second sheet (first is default)
                for (j = 1; j <= NumberOfBoxes; j++)
                {
                    //add worksheets based on box number
                    Worksheetsg = Workbooksg.Worksheets.Add(); //this adds a sheet for each box

                    Worksheetsg.Name = ShellfishSpeciesSheetName + " (" + SGBoxCaption + " " + Convert.ToString(j) + ')';
                }
            }
            finally
            {
                ShellfishOutputWS.ReleaseLock();
            }
        }

        private void WriteShellfishOutputHeaders()
        // puts labels on each worksheet in output workbook being written to
        {
            SpreadsheetGear.IRange CellInSG = null;
            int i;
            SpreadsheetGear.IWorkbook wbs = null;

            CellInSG = null;

            ShowShellfishMassBalanceCaptions(false); // work-around to reset all captions to default 
            UpdateShellfishOutputSheets();

            //STEP 1. Create a a workbook with a worksheet for each species box and model

            FirstOutputSheet = 1; // 0 is the default worksheet in output workbook, so output starts at 1

            //Shellfish Add Headers To Output Sheets
            ShellfishOutputWS.GetLock();
            //STEP 2. Add outputs and labels to spreadsheet values and labels based on worksheets created in STEP 1
            try
            {
                wbs = ShellfishOutputWS.ActiveWorkbook;
                for (i = FirstOutputSheet; i < (NumberOfBoxes + FirstOutputSheet); i++)
                {
                    ShellfishOutputWS.ActiveSheet = wbs.Worksheets[i];

                    ShellfishOutputWS.ActiveWorksheet.Cells.Clear();

                    CellInSG = ShellfishOutputWS.ActiveWorksheet.Cells["A1"];
                    CellInSG.Value = SGDayCaption;

                    CellInSG = ShellfishOutputWS.ActiveWorksheet.Cells["B1"];
                    CellInSG.Value = SGLiveWeightCaption;

                    CellInSG = ShellfishOutputWS.ActiveWorksheet.Cells["C1"];
                    CellInSG.Value = SGLengthCaption;

                    CellInSG = ShellfishOutputWS.ActiveWorksheet.Cells["D1"];
                    CellInSG.Value = SGHarvestCaption;


                    CellInSG = ShellfishOutputWS.ActiveWorksheet.Cells["E1"];
                    CellInSG.Value = SGChlorophyllCaption;

                    CellInSG = ShellfishOutputWS.ActiveWorksheet.Cells["F1"];
                    CellInSG.Value = SGTotalPOMCaption;


                    CellInSG = ShellfishOutputWS.ActiveWorksheet.Cells["G1"];
                    CellInSG.Value = SGTPMCaption;

                    CellInSG = ShellfishOutputWS.ActiveWorksheet.Cells["H1"];
                    CellInSG.Value = SGDOCaption;

                    CellInSG = ShellfishOutputWS.ActiveWorksheet.Cells["I1"];
                    CellInSG.Value = SGDINCaption;

                    if (UseSeaweedFouling) // Only add seaweed column when seaweed fouling on shellfish is modelled.
                    {
                        CellInSG = ShellfishOutputWS.ActiveWorksheet.Cells["J1"];
                        CellInSG.Value = SGSeaweedFoulingCaption;
                    }

                    CellInSG = ShellfishOutputWS.ActiveWorksheet.Cells["B2"];
                    CellInSG.Value = "(g TFW)";

                    CellInSG = ShellfishOutputWS.ActiveWorksheet.Cells["C2"];
                    CellInSG.Value = "(cm)";

                    CellInSG = ShellfishOutputWS.ActiveWorksheet.Cells["D2"];
                    CellInSG.Value = "(kg " + SGLiveWeightCaption + ')';


                    CellInSG = ShellfishOutputWS.ActiveWorksheet.Cells["E2"];
                    CellInSG.Value = "(ug L-1)";

                    CellInSG = ShellfishOutputWS.ActiveWorksheet.Cells["F2"];
                    CellInSG.Value = "(mg L-1)";

                    CellInSG = ShellfishOutputWS.ActiveWorksheet.Cells["G2"];
                    CellInSG.Value = "(mg L-1)";

                    CellInSG = ShellfishOutputWS.ActiveWorksheet.Cells["H2"];
                    CellInSG.Value = "(mg L-1)";

                    CellInSG = ShellfishOutputWS.ActiveWorksheet.Cells["I2"];
                    CellInSG.Value = "(umol L-1)";

                    if (UseSeaweedFouling) // Only add seaweed column when seaweed fouling on shellfish is modelled.
                    {
                        CellInSG = ShellfishOutputWS.ActiveWorksheet.Cells["J2"];
                        CellInSG.Value = "(g DW m-2)";
                    }

                    ShellfishOutputWS.ActiveWorksheet.WindowInfo.SplitRows = 2;
                    ShellfishOutputWS.ActiveWorksheet.WindowInfo.SplitColumns = 1;
                    ShellfishOutputWS.ActiveWorksheet.WindowInfo.FreezePanes = true;

                    ShellfishOutputWS.ActiveWorksheet.Cells["A:J"].Columns.AutoFit(); // format columns

                }

            }
            finally
            {
                ShellfishOutputWS.ReleaseLock();
            }
        }

        private void UpdateFinfishOutputSheets()
        // generate sheet for each box output window
        {
            // Spreadsheet control objects
            SpreadsheetGear.IWorkbook Workbooksg = null;
            int i;
            int j;
            SpreadsheetGear.IWorksheet Worksheetsg = null;
            FinfishOutputWS.GetLock();
            try
            {

                Workbooksg = FinfishOutputWS.ActiveWorkbook;

                //make sure workbook has no additional worksheets by removing all but the first default sheet
                for (i = Workbooksg.Worksheets.Count - 1; i > 0; i--)
                {
                    Workbooksg.Worksheets[i].Delete();
                }

                //change default sheet name
                Worksheetsg = Workbooksg.Worksheets[0];
                Worksheetsg.Name = SGOutputSheet1Caption;


                //create unique sheets - START at second sheet (first is default)
                for (j = 1; j <= NumberOfBoxes; j++)
                {
                    //add worksheets based on box number
                    Worksheetsg = Workbooksg.Worksheets.Add(); //this adds a sheet for each box

                    Worksheetsg.Name = FinfishSpeciesSheetName + " (" + SGBoxCaption + " " + Convert.ToString(j) + ')';
                }
            }
            finally
            {
                FinfishOutputWS.ReleaseLock();
            }
        }

        private void WriteFinfishOutputHeaders()
        // puts labels on each worksheet in output workbook being written to
        {
            SpreadsheetGear.IRange CellInSG = null;
            int i;
            SpreadsheetGear.IWorkbook wbs = null;

            CellInSG = null;

            ShowFinfishMassBalanceCaptions(false); // work-around to reset all captions to defaults
            UpdateFinfishOutputSheets();

            //STEP 1. Create a a workbook with a worksheet for each species box and model

            FirstOutputSheet = 1; // 0 is the default worksheet in output workbook, so output starts at 1

            //Finfish Add Headers To Output Sheets
            FinfishOutputWS.GetLock();
            //STEP 2. Add outputs and labels to spreadsheet values and labels based on worksheets created in STEP 1
            try
            {
                wbs = FinfishOutputWS.ActiveWorkbook;
                for (i = FirstOutputSheet; i < (NumberOfBoxes + FirstOutputSheet); i++)
                {
                    FinfishOutputWS.ActiveSheet = wbs.Worksheets[i];

                    FinfishOutputWS.ActiveWorksheet.Cells.Clear();

                    CellInSG = FinfishOutputWS.ActiveWorksheet.Cells["A1"];
                    CellInSG.Value = SGDayCaption;

                    CellInSG = FinfishOutputWS.ActiveWorksheet.Cells["B1"];
                    CellInSG.Value = SGWeightCaption;

                    CellInSG = FinfishOutputWS.ActiveWorksheet.Cells["C1"];
                    CellInSG.Value = SGLengthCaption;

                    CellInSG = FinfishOutputWS.ActiveWorksheet.Cells["D1"];
                    CellInSG.Value = SGHarvestCaption;

                    CellInSG = FinfishOutputWS.ActiveWorksheet.Cells["E1"];
                    CellInSG.Value = SGFeedSuppliedCaption;

                    CellInSG = FinfishOutputWS.ActiveWorksheet.Cells["F1"];
                    CellInSG.Value = SGFoodEatenCaption;

                    CellInSG = FinfishOutputWS.ActiveWorksheet.Cells["G1"];
                    CellInSG.Value = SGWasteFeedCaption;

                    CellInSG = FinfishOutputWS.ActiveWorksheet.Cells["H1"];
                    CellInSG.Value = SGFaecesCaption;

                    CellInSG = FinfishOutputWS.ActiveWorksheet.Cells["I1"];
                    CellInSG.Value = SGNH4ExcretionCaption;

                    CellInSG = FinfishOutputWS.ActiveWorksheet.Cells["J1"];
                    CellInSG.Value = SGDOConsumptionCaption;

                    CellInSG = FinfishOutputWS.ActiveWorksheet.Cells["K1"];
                    CellInSG.Value = SGChlorophyllCaption;

                    CellInSG = FinfishOutputWS.ActiveWorksheet.Cells["L1"];
                    CellInSG.Value = SGTotalPOMCaption;

                    CellInSG = FinfishOutputWS.ActiveWorksheet.Cells["M1"];
                    CellInSG.Value = SGTPMCaption;

                    CellInSG = FinfishOutputWS.ActiveWorksheet.Cells["N1"];
                    CellInSG.Value = SGDOCaption;

                    CellInSG = FinfishOutputWS.ActiveWorksheet.Cells["O1"];
                    CellInSG.Value = SGDOSaturationCaption;

                    CellInSG = FinfishOutputWS.ActiveWorksheet.Cells["P1"];
                    CellInSG.Value = SGDINCaption;


                    CellInSG = FinfishOutputWS.ActiveWorksheet.Cells["B2"];
                    CellInSG.Value = "(g TFW)";

                    CellInSG = FinfishOutputWS.ActiveWorksheet.Cells["C2"];
                    CellInSG.Value = "(cm)";

                    CellInSG = FinfishOutputWS.ActiveWorksheet.Cells["D2"];
                    CellInSG.Value = "(kg " + SGLiveWeightCaption + ')';

                    CellInSG = FinfishOutputWS.ActiveWorksheet.Cells["E2"];
                    CellInSG.Value = "(kg DW d-1)";

                    CellInSG = FinfishOutputWS.ActiveWorksheet.Cells["F2"];
                    CellInSG.Value = "(kg DW d-1)";

                    CellInSG = FinfishOutputWS.ActiveWorksheet.Cells["G2"];
                    CellInSG.Value = "(kg DW d-1)";

                    CellInSG = FinfishOutputWS.ActiveWorksheet.Cells["H2"];
                    CellInSG.Value = "(kg DW d-1)";

                    CellInSG = FinfishOutputWS.ActiveWorksheet.Cells["I2"];
                    CellInSG.Value = "(kg N d-1)";

                    CellInSG = FinfishOutputWS.ActiveWorksheet.Cells["J2"];
                    CellInSG.Value = "(kg O2 d-1)";


                    CellInSG = FinfishOutputWS.ActiveWorksheet.Cells["K2"];
                    CellInSG.Value = "(ug L-1)";

                    CellInSG = FinfishOutputWS.ActiveWorksheet.Cells["L2"];
                    CellInSG.Value = "(mg L-1)";

                    CellInSG = FinfishOutputWS.ActiveWorksheet.Cells["M2"];
                    CellInSG.Value = "(mg L-1)";

                    CellInSG = FinfishOutputWS.ActiveWorksheet.Cells["N2"];
                    CellInSG.Value = "(mg L-1)";

                    CellInSG = FinfishOutputWS.ActiveWorksheet.Cells["O2"];
                    CellInSG.Value = "(%)";

                    CellInSG = FinfishOutputWS.ActiveWorksheet.Cells["P2"];
                    CellInSG.Value = "(umol L-1)";

                    FinfishOutputWS.ActiveWorksheet.WindowInfo.SplitRows = 2;
                    FinfishOutputWS.ActiveWorksheet.WindowInfo.SplitColumns = 1;
                    FinfishOutputWS.ActiveWorksheet.WindowInfo.FreezePanes = true;

                    FinfishOutputWS.ActiveWorksheet.Cells["A:P"].Columns.AutoFit(); // format columns
                }

            }
            finally
            {
                FinfishOutputWS.ReleaseLock();
            }
        }

        private void UpdateShrimpOutputSheets()
        // generate sheet for each box output window
        {
            // Spreadsheet control objects
            SpreadsheetGear.IWorkbook Workbooksg = null;

            int i;
            int j;
            SpreadsheetGear.IWorksheet Worksheetsg = null;
            ShrimpOutputWS.GetLock();
            try
            {

                Workbooksg = ShrimpOutputWS.ActiveWorkbook;

                //make sure workbook has no additional worksheets by removing all but the first default sheet
                for (i = Workbooksg.Worksheets.Count - 1; i > 0; i--)
                {
                    Workbooksg.Worksheets[i].Delete();
                }

                //change default sheet name
                Worksheetsg = Workbooksg.Worksheets[0];
                Worksheetsg.Name = SGOutputSheet1Caption;


                //create unique sheets - START at second sheet (first is default)
                for (j = 1; j <= NumberOfBoxes; j++)
                {
                    //add worksheets based on box number
                    Worksheetsg = Workbooksg.Worksheets.Add(); //this adds a sheet for each box

                    Worksheetsg.Name = ShrimpSpeciesSheetName + " (" + SGBoxCaption + " " + Convert.ToString(j) + ')';
                }
            }
            finally
            {
                ShrimpOutputWS.ReleaseLock();
            }
        }

        private void WriteShrimpOutputHeaders()
        // puts labels on each worksheet in output workbook being written to
        {
            SpreadsheetGear.IRange CellInSG = null;
            int i;
            SpreadsheetGear.IWorkbook wbs = null;

            CellInSG = null;

            ShowShrimpMassBalanceCaptions(false); // work-around to reset all captions to defaults
            UpdateShrimpOutputSheets();

            //STEP 1. Create a a workbook with a worksheet for each species box and model

            FirstOutputSheet = 1; // 0 is the default worksheet in output workbook, so output starts at 1

            //Shrimp Add Headers To Output Sheets
            ShrimpOutputWS.GetLock();
            //  STEP  2.  Add outputs and labels to spreadsheet values and labels based on worksheets created in STEP 1
            try
            {
                wbs = ShrimpOutputWS.ActiveWorkbook;
                for (i = FirstOutputSheet; i < (NumberOfBoxes + FirstOutputSheet); i++)
                {
                    ShrimpOutputWS.ActiveSheet = wbs.Worksheets[i];

                    ShrimpOutputWS.ActiveWorksheet.Cells.Clear();

                    CellInSG = ShrimpOutputWS.ActiveWorksheet.Cells["A1"];
                    CellInSG.Value = SGDayCaption;

                    CellInSG = ShrimpOutputWS.ActiveWorksheet.Cells["B1"];
                    CellInSG.Value = SGWeightCaption;

                    CellInSG = ShrimpOutputWS.ActiveWorksheet.Cells["C1"];
                    CellInSG.Value = SGCarapaceLengthCaption;

                    CellInSG = ShrimpOutputWS.ActiveWorksheet.Cells["D1"];
                    CellInSG.Value = SGTotalLengthCaption;

                    CellInSG = ShrimpOutputWS.ActiveWorksheet.Cells["E1"];
                    CellInSG.Value = SGHarvestCaption;

                    CellInSG = ShrimpOutputWS.ActiveWorksheet.Cells["F1"];
                    CellInSG.Value = SGFoodUptakeCaption;

                    CellInSG = ShrimpOutputWS.ActiveWorksheet.Cells["G1"];
                    CellInSG.Value = SGShrimpFaecesCaption;

                    CellInSG = ShrimpOutputWS.ActiveWorksheet.Cells["H1"];
                    CellInSG.Value = SGNH4ExcretionCaption;

                    CellInSG = ShrimpOutputWS.ActiveWorksheet.Cells["I1"];
                    CellInSG.Value = SGDOConsumptionCaption;

                    CellInSG = ShrimpOutputWS.ActiveWorksheet.Cells["J1"];
                    CellInSG.Value = SGChlorophyllCaption;

                    CellInSG = ShrimpOutputWS.ActiveWorksheet.Cells["K1"];
                    CellInSG.Value = SGTotalPOMCaption;

                    CellInSG = ShrimpOutputWS.ActiveWorksheet.Cells["L1"];
                    CellInSG.Value = SGTPMCaption;

                    CellInSG = ShrimpOutputWS.ActiveWorksheet.Cells["M1"];
                    CellInSG.Value = SGDOCaption;

                    CellInSG = ShrimpOutputWS.ActiveWorksheet.Cells["N1"];
                    CellInSG.Value = SGDOSaturationCaption;

                    CellInSG = ShrimpOutputWS.ActiveWorksheet.Cells["O1"];
                    CellInSG.Value = SGDINCaption;

                    CellInSG = ShrimpOutputWS.ActiveWorksheet.Cells["B2"];
                    CellInSG.Value = "(g FW)";

                    CellInSG = ShrimpOutputWS.ActiveWorksheet.Cells["C2"];
                    CellInSG.Value = "(mm)";

                    CellInSG = ShrimpOutputWS.ActiveWorksheet.Cells["D2"];
                    CellInSG.Value = "(mm)";

                    CellInSG = ShrimpOutputWS.ActiveWorksheet.Cells["E2"];
                    CellInSG.Value = "(kg " + SGLiveWeightCaption + ')';

                    CellInSG = ShrimpOutputWS.ActiveWorksheet.Cells["F2"];
                    CellInSG.Value = "(kg DW d-1)";

                    CellInSG = ShrimpOutputWS.ActiveWorksheet.Cells["G2"];
                    CellInSG.Value = "(g DW d-1)";

                    CellInSG = ShrimpOutputWS.ActiveWorksheet.Cells["H2"];
                    CellInSG.Value = "(g N d-1)";

                    CellInSG = ShrimpOutputWS.ActiveWorksheet.Cells["I2"];
                    CellInSG.Value = "(g O2 d-1)";

                    CellInSG = ShrimpOutputWS.ActiveWorksheet.Cells["J2"];
                    CellInSG.Value = "(ug L-1)";

                    CellInSG = ShrimpOutputWS.ActiveWorksheet.Cells["K2"];
                    CellInSG.Value = "(mg L-1)";

                    CellInSG = ShrimpOutputWS.ActiveWorksheet.Cells["L2"];
                    CellInSG.Value = "(mg L-1)";

                    CellInSG = ShrimpOutputWS.ActiveWorksheet.Cells["M2"];
                    CellInSG.Value = "(mg L-1)";

                    CellInSG = ShrimpOutputWS.ActiveWorksheet.Cells["N2"];
                    CellInSG.Value = "(%)";

                    CellInSG = ShrimpOutputWS.ActiveWorksheet.Cells["O2"];
                    CellInSG.Value = "(umol L-1)";

                    ShrimpOutputWS.ActiveWorksheet.WindowInfo.SplitRows = 2;
                    ShrimpOutputWS.ActiveWorksheet.WindowInfo.SplitColumns = 1;
                    ShrimpOutputWS.ActiveWorksheet.WindowInfo.FreezePanes = true;

                    ShrimpOutputWS.ActiveWorksheet.Cells["A:O"].Columns.AutoFit(); // format columns

                }

            }
            finally
            {
                ShrimpOutputWS.ReleaseLock();
            }
        }

        private void UpdateSeaweedOutputSheets()
        // generate sheet for each box output window
        {
            // Spreadsheet control objects
            SpreadsheetGear.IWorkbook Workbooksg = null;

            int i;
            int j;
            SpreadsheetGear.IWorksheet Worksheetsg = null;
            SeaweedOutputWS.GetLock();
            try
            {

                Workbooksg = SeaweedOutputWS.ActiveWorkbook;

                //make sure workbook has no additional worksheets by removing all but the first default sheet
                for (i = Workbooksg.Worksheets.Count - 1; i > 0; i--)
                {
                    Workbooksg.Worksheets[i].Delete();
                }

                //change default sheet name
                Worksheetsg = Workbooksg.Worksheets[0];
                Worksheetsg.Name = SGOutputSheet1Caption;


                //create unique sheets - START at second sheet (first is default)
                for (j = 1; j <= NumberOfBoxes; j++)
                {
                    //add worksheets based on box number
                    Worksheetsg = Workbooksg.Worksheets.Add(); //this adds a sheet for each box

                    Worksheetsg.Name = SeaweedSpeciesSheetName + " (" + SGBoxCaption + " " + Convert.ToString(j) + ')';
                }
            }
            finally
            {
                SeaweedOutputWS.ReleaseLock();
            }
        }

        private void WriteSeaweedOutputHeaders()
        // puts labels on each worksheet in output workbook being written to
        {
            SpreadsheetGear.IRange CellInSG = null;
            int i;
            SpreadsheetGear.IWorkbook wbs = null;

            CellInSG = null;

            ShowSeaweedMassBalanceCaptions(false); // work-around to reset all captions to defaults
            UpdateSeaweedOutputSheets();

            //STEP 1. Create a a workbook with a worksheet for each species box and model

            FirstOutputSheet = 1; // 0 is the default worksheet in output workbook, so output starts at 1

            //Seaweed Add Headers To Output Sheets
            SeaweedOutputWS.GetLock();
            //STEP 2. Add outputs and labels to spreadsheet values and labels based on worksheets created in STEP 1
            try
            {
                wbs = SeaweedOutputWS.ActiveWorkbook;
                for (i = FirstOutputSheet; i < (NumberOfBoxes + FirstOutputSheet); i++)
                {
                    SeaweedOutputWS.ActiveSheet = wbs.Worksheets[i];

                    SeaweedOutputWS.ActiveWorksheet.Cells.Clear();

                    CellInSG = SeaweedOutputWS.ActiveWorksheet.Cells["A1"];
                    CellInSG.Value = SGDayCaption;

                    CellInSG = SeaweedOutputWS.ActiveWorksheet.Cells["B1"];
                    CellInSG.Value = SGFreshWeightCaption;

                    CellInSG = SeaweedOutputWS.ActiveWorksheet.Cells["C1"];
                    CellInSG.Value = SGFrondLengthCaption;

                    CellInSG = SeaweedOutputWS.ActiveWorksheet.Cells["D1"];
                    CellInSG.Value = SGHarvestCaption;

                    CellInSG = SeaweedOutputWS.ActiveWorksheet.Cells["E1"];
                    CellInSG.Value = SGChlorophyllCaption;

                    CellInSG = SeaweedOutputWS.ActiveWorksheet.Cells["F1"];
                    CellInSG.Value = SGDINCaption;

                    CellInSG = SeaweedOutputWS.ActiveWorksheet.Cells["G1"];
                    CellInSG.Value = SGDOCaption;

                    CellInSG = SeaweedOutputWS.ActiveWorksheet.Cells["H1"];
                    CellInSG.Value = SGGPPCaption;

                    CellInSG = SeaweedOutputWS.ActiveWorksheet.Cells["I1"];
                    CellInSG.Value = SGNPPCaption;

                    CellInSG = SeaweedOutputWS.ActiveWorksheet.Cells["J1"];
                    CellInSG.Value = MBRespirationCaption;

                    CellInSG = SeaweedOutputWS.ActiveWorksheet.Cells["K1"];
                    CellInSG.Value = SGDINUptakeCaption;

                    CellInSG = SeaweedOutputWS.ActiveWorksheet.Cells["L1"];
                    CellInSG.Value = SGO2ProductionCaption;

                    CellInSG = SeaweedOutputWS.ActiveWorksheet.Cells["B2"];
                    CellInSG.Value = "(g TFW)";

                    CellInSG = SeaweedOutputWS.ActiveWorksheet.Cells["C2"];
                    CellInSG.Value = "(cm)";

                    CellInSG = SeaweedOutputWS.ActiveWorksheet.Cells["D2"];
                    CellInSG.Value = "(kg " + SGLiveWeightCaption + ')';

                    CellInSG = SeaweedOutputWS.ActiveWorksheet.Cells["E2"];
                    CellInSG.Value = "(ug L-1)";

                    CellInSG = SeaweedOutputWS.ActiveWorksheet.Cells["F2"];
                    CellInSG.Value = "(umol L-1)";

                    CellInSG = SeaweedOutputWS.ActiveWorksheet.Cells["G2"];
                    CellInSG.Value = "(mg L-1)";

                    CellInSG = SeaweedOutputWS.ActiveWorksheet.Cells["H2"];
                    CellInSG.Value = "(g C d-1)";

                    CellInSG = SeaweedOutputWS.ActiveWorksheet.Cells["I2"];
                    CellInSG.Value = "(g C d-1)";

                    CellInSG = SeaweedOutputWS.ActiveWorksheet.Cells["J2"];
                    CellInSG.Value = "(g C d-1)";

                    CellInSG = SeaweedOutputWS.ActiveWorksheet.Cells["K2"];
                    CellInSG.Value = "(g N d-1)";

                    CellInSG = SeaweedOutputWS.ActiveWorksheet.Cells["L2"];
                    CellInSG.Value = "(g O2 d-1)";

                    SeaweedOutputWS.ActiveWorksheet.WindowInfo.SplitRows = 2;
                    SeaweedOutputWS.ActiveWorksheet.WindowInfo.SplitColumns = 1;
                    SeaweedOutputWS.ActiveWorksheet.WindowInfo.FreezePanes = true;

                    SeaweedOutputWS.ActiveWorksheet.Cells["A:L"].Columns.AutoFit(); // format columns


                }

            }
            finally
            {
                SeaweedOutputWS.ReleaseLock();
            }
        }


        private void UpdateDepositFeederOutputSheets() // for the deposit feeder model
        // generate sheet for each box output window
        {
            // Spreadsheet control objects
            SpreadsheetGear.IWorkbook Workbooksg = null;
            int i;
            int j;
            SpreadsheetGear.IWorksheet Worksheetsg = null;
            DepositFeederOutputWS.GetLock();
            try
            {

                Workbooksg = DepositFeederOutputWS.ActiveWorkbook;

                //make sure workbook has no additional worksheets by removing all but the first default sheet
                for (i = Workbooksg.Worksheets.Count - 1; i > 0; i--)
                {
                    Workbooksg.Worksheets[i].Delete();
                }

                //change default sheet name
                Worksheetsg = Workbooksg.Worksheets[0];
                Worksheetsg.Name = SGOutputSheet1Caption;


                //create unique sheets - START at second sheet (first is default)
                for (j = 1; j <= NumberOfBoxes; j++)
                {
                    //add worksheets based on box number
                    Worksheetsg = Workbooksg.Worksheets.Add(); //this adds a sheet for each box

                    Worksheetsg.Name = DepositFeederSpeciesSheetName + " (" + SGBoxCaption + " " + Convert.ToString(j) + ')';
                }
            }
            finally
            {
                DepositFeederOutputWS.ReleaseLock();
            }
        }
        #endregion
    }
}
