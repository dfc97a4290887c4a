/*
 * Loads the application's starting inputs. SetupGeneralData pulls each numeric control's value
 * through UpdateNUD and reads the farm size, box count and option check boxes. It then applies
 * each group's default species model, refreshes its output sheets, selects the species in its
 * combo box and finally rebuilds the save-table workbook. SetupGrowthDrivers writes a default
 * twelve-month driver table into the first virtual input sheet and copies it on, and
 * ShowRateByVolume explains the flow rate as a share of the farm volume.
 */
using System;
using System.Windows.Forms;

namespace FARM
{
    public partial class Form1 : Form
    {
        // Default driver year: one row a month at its mid-month day of year (temperate coastal bay)
        // day, temperature, salinity, chlorophyll, POM, TPM, DO, DIN, wind speed, Secchi depth
        private static readonly double[,] DefaultDrivers =
        {
            { 15, 8, 33, 1.5, 1.5, 15, 9.0, 15, 8, 5 },
            { 46, 7, 33, 2.0, 1.8, 14, 9.0, 14, 8, 5 },
            { 74, 8, 33, 4.0, 2.4, 12, 8.8, 10, 7, 4 },
            { 105, 10, 33, 6.0, 3.0, 10, 8.5, 5, 6, 3 },
            { 135, 13, 33, 5.0, 2.8, 9, 8.0, 3, 5, 3 },
            { 166, 16, 33, 4.0, 2.6, 8, 7.5, 2, 4, 4 },
            { 196, 18, 33, 3.5, 2.5, 8, 7.0, 2, 4, 5 },
            { 227, 19, 33, 3.0, 2.4, 8, 7.0, 2, 4, 6 },
            { 258, 17, 33, 4.0, 2.5, 9, 7.3, 4, 5, 5 },
            { 288, 14, 33, 3.0, 2.2, 11, 7.8, 8, 6, 5 },
            { 319, 11, 33, 2.0, 1.8, 13, 8.4, 12, 7, 5 },
            { 349, 9, 33, 1.5, 1.6, 15, 8.8, 14, 8, 6 }
        };

        private void SetupGeneralData()
        {
            // Only controls listed here are loaded at setup, so a new numeric input has to be
            // added to this array.
            NumericUpDown[] nuds = { NUDLatDeg, NUDLatMin, NUDLongDeg, NUDLongMin, NUDDepth, NUDCultureHeight,
                NUDSpring, NUDNeap, NUDSTR, NUDNTR, NUDZ0, NUDWildSpeciesDensity, NUDWildSpeciesFiltrationRate,
                NUDShellfishSeedCost, NUDShellfishSalePrice, NUDShellfishRunTime, NUDShellfishStart, NUDShellfishSeedWeight, NUDShellfishHarvestWeight, NUDShellfishMortality,
                NUDFinfishSeedCost, NUDFinfishFeedCost, NUDFinfishSalePrice, NUDFinfishRunTime, NUDFinfishStart, NUDFinfishSeedWeight, NUDFinfishHarvestWeight, NUDFinfishMortality, NUDFinfishSwimmingSpeed, NUDFinfishNonFeedingDays,
                NUDShrimpSeedCost, NUDShrimpFeedCost, NUDShrimpSalePrice, NUDShrimpRunTime, NUDShrimpStart, NUDShrimpSeedWeight, NUDShrimpHarvestWeight, NUDShrimpMortality,
                NUDSeaweedSeedCost, NUDSeaweedSalePrice, NUDSeaweedRunTime, NUDSeaweedStart, NUDSeaweedSeedWeight, NUDSeaweedHarvestWeight, NUDSeaweedMortality,
                NUDDepositFeederSeedCost, NUDDepositFeederSalePrice, NUDDepositFeederRunTime, NUDDepositFeederStart, NUDDepositFeederSeedWeight, NUDDepositFeederHarvestWeight, NUDDepositFeederMortality,
                NUDEnergyCost, NUDFlowRate, NUDStartFlow };

            // UpdateNUD keeps each field from its control once the application is built: take the starting values the same way
            FARMAppBuilt = true;
            foreach (NumericUpDown nud in nuds)
            {
                UpdateNUD(nud, EventArgs.Empty);
            }
            // The true setting lasts only for the loop above.
            FARMAppBuilt = false;
            // These fields are read straight from their controls rather than through UpdateNUD.
            FarmWidth = (double)NUDWidth.Value;
            FarmLength = (double)NUDLength.Value;
            NumberOfBoxes = (int)NUDNumberOfBoxes.Value;
            UseSemiDiurnalTide = CBTide.Checked;
            TwoWayTide = CBTwoWayTide.Checked;
            UseIntertidalCulture = CBIntertidal.Checked;
            UseSeaweedFouling = CBSeaweedFouling.Checked;
            // WriteShellfishResults multiplies net nitrogen removal by this cost, so 2 t N gives
            // 20 k$.
            SewageTreatmentCost = 10.0;     // USD per kg N

            // Each SetDefault call sets the species sheet name that its combo box is given below,
            // so these calls must come before the SelectedItem assignments.
            SetDefaultShrimpModel();
            SetDefaultShellfishModel();
            SetDefaultFinfishModel();
            SetDefaultSeaweedModel();
            SetDefaultDepositFeederModel();

            UpdateShrimpOutputSheets();
            UpdateShellfishOutputSheets();
            UpdateFinfishOutputSheets();
            UpdateSeaweedOutputSheets();
            UpdateDepositFeederOutputSheets();

            CBShrimpSpecies.SelectedItem = ShrimpSpeciesSheetName;
            CBShellfishSpecies.SelectedItem = ShellfishSpeciesSheetName;
            CBFinfishSpecies.SelectedItem = FinfishSpeciesSheetName;
            CBSeaweedSpecies.SelectedItem = SeaweedSpeciesSheetName;
            CBDepositFeederSpecies.SelectedItem = DepositFeederSpeciesSheetName;

            // Leaves the save workbook as six cleared, named sheets.
            BuildSaveTableBook();
        }

        private void SetupGrowthDrivers()
        {
            // Captions and units must keep the column order of DefaultDrivers, because column j of
            // each row lands under caption j and unit j.
            string[] captions = { SGDayCaption, SGTemperatureCaption, SGSalinityCaption, SGChlorophyllCaption, SGPOMCaption,
                SGTPMCaption, SGDOCaption, SGDINCaption, SGWindSpeedCaption, SGSecchiDiskCaption };
            string[] units = { "(d)", "(°C)", "(psu)", "(µg L-1)", "(mg L-1)", "(mg L-1)", "(mg L-1)", "(µmol L-1)", "(m s-1)", "(m)" };

            VirtualInputWS.GetLock();
            try
            {
                SpreadsheetGear.IWorksheet drivers = VirtualInputWS.ActiveWorkbook.Worksheets[0];
                VirtualInputWS.ActiveSheet = drivers;
                // Clearing first removes any old cells beyond the twelve default rows.
                drivers.Cells.Clear();
                for (int j = 0; j < captions.Length; j++)
                {
                    // Captions go two rows above FirstDataRow and units one row above, so
                    // FirstDataRow must be at least 2.
                    drivers.Cells[FirstDataRow - 2, j].Value = captions[j];
                    drivers.Cells[FirstDataRow - 1, j].Value = units[j];
                    for (int i = 0; i < DefaultDrivers.GetLength(0); i++)
                    {
                        drivers.Cells[FirstDataRow + i, j].Value = DefaultDrivers[i, j];
                    }
                }
            }
            finally
            {
                VirtualInputWS.ReleaseLock();
            }
            // The copy runs after the lock is released and reads sheet 0.
            CopyVirtualToInputWS(0);
        }

        private void ShowRateByVolume()
        {
            // A farm 100 m wide, 1000 m long and 10 m deep holds 1e6 m³, so a flow of 50000 shows
            // 5 %. A zero dimension gives an infinite or NaN percentage rather than an exception.
            double volume = FarmWidth * FarmLength * FarmDepth;
            FlowRateToolTip.SetToolTip(NUDFlowRate, string.Format("{0:0.##} % of the farm volume per day", 100.0 * FlowRate / volume));
        }
    }
}
