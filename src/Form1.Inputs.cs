/*
 * Handles the input side of the form. It copies the six model sheets between the save-table,
 * virtual-input and input workbook views. It turns numeric up-down changes into model fields and
 * maps the biodeposition sliders to fractions. It also drives the five species tabs and the
 * dialogs for opening and saving models and outputs. Each species tab shows one of three states,
 * whose captions read off, on and live. SetSpeciesTabs and the Show methods apply these states to
 * panels and tabs. Every touch of a workbook view happens inside GetLock/ReleaseLock, with release
 * in a finally block.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using FARM;
using SpreadsheetGear;
using SpreadsheetGear.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace FARM
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        #region Copy worksheets between different workbooks
        /// <summary>
        /// Copies each of the first six sheets from the save table into the virtual workbook, both
        /// names and cells. The save-table lock is taken first and held around the virtual lock.
        /// The nested finally blocks release them in reverse order, even if a copy throws.
        /// </summary>
        private void CopySaveTableToVirtualWS()
        {
            IWorkbook wb = null;
            IWorkbook vwb = null;

            IWorksheet ws = null;
            IWorksheet vws = null;

            int i;

            SaveTableWS.GetLock();
            try
            {
                wb = SaveTableWS.ActiveWorkbook;
                VirtualInputWS.GetLock();
                try
                {
                    vwb = VirtualInputWS.ActiveWorkbook;

                    for (i = 0; i < 6; i++)
                    {
                        vws = vwb.Worksheets[i];
                        // Both views have their active sheet moved to each sheet in turn, so both
                        // end with sheet 5 active.
                        VirtualInputWS.ActiveSheet = vws;

                        ws = wb.Worksheets[i];
                        SaveTableWS.ActiveSheet = ws;
                        vws.Name = ws.Name;
                        ws.Cells.Copy(vws.Cells);
                    }

                }
                finally
                {
                    VirtualInputWS.ReleaseLock();
                }

            }
            finally
            {
                SaveTableWS.ReleaseLock();
            }

        }

        /// <summary>
        /// Copies cells of the first six sheets from the virtual workbook back into the save table.
        /// The locks nest in the same order as in CopySaveTableToVirtualWS.
        /// </summary>
        private void CopyVirtualWSToSaveTable()
        {
            IWorkbook wb = null;
            IWorkbook vwb = null;

            IWorksheet ws = null;
            IWorksheet vws = null;

            int i;

            SaveTableWS.GetLock();
            try
            {
                wb = SaveTableWS.ActiveWorkbook;
                VirtualInputWS.GetLock();
                try
                {
                    vwb = VirtualInputWS.ActiveWorkbook;

                    for (i = 0; i < 6; i++)
                    {
                        vws = vwb.Worksheets[i];
                        VirtualInputWS.ActiveSheet = vws;

                        ws = wb.Worksheets[i];
                        SaveTableWS.ActiveSheet = ws;
                        vws.Name = ws.Name;
                        vws.Cells.Copy(ws.Cells);
                    }

                }
                finally
                {
                    VirtualInputWS.ReleaseLock();
                }

            }
            finally
            {
                SaveTableWS.ReleaseLock();
            }

        }
        
        /// <summary>
        /// Copies one virtual sheet into the input view. ASheet 0 goes to input sheet 0. Any other
        /// index goes to input sheet 1, which all species share. For example, SetSpeciesTabs passes
        /// 2 for shellfish, so virtual sheet 2 replaces whatever input sheet 1 held, and its name
        /// too.
        /// </summary>
        private void CopyVirtualToInputWS(int ASheet)
        {
            IWorksheet iws = null;
            IWorksheet viws = null;

            IWorkbook iwb = null;
            IWorkbook viwb = null;

            // The input lock is taken before the virtual lock, and the finally block releases them
            // in the opposite order.
            InputWS.GetLock();
            VirtualInputWS.GetLock();
            try
            {
                iwb = InputWS.ActiveWorkbook;
                viwb = VirtualInputWS.ActiveWorkbook;

                if (ASheet == 0)
                {
                    viws = viwb.Worksheets[0];
                    VirtualInputWS.ActiveSheet = viws;

                    iws = iwb.Worksheets[0];
                    InputWS.ActiveSheet = iws;
                }
                else
                {
                    viws = viwb.Worksheets[ASheet];
                    VirtualInputWS.ActiveSheet = viws;

                    iws = iwb.Worksheets[1];
                    InputWS.ActiveSheet = iws;
                }
                // Clearing before the copy keeps cells from a previously shown, larger species
                // sheet from remaining on the target sheet.
                iws.Cells.Clear();

                iws.Name = viws.Name;
                viws.Cells.Copy(iws.Cells);
                // Only columns A to Z are autofitted. Any data in later columns keeps its widths.
                iws.Cells["A:Z"].Columns.AutoFit();

                // The input view always ends with sheet 0 active, even after a species sheet was
                // copied.
                iws = iwb.Worksheets[0];
                InputWS.ActiveSheet = iws;
            }
            finally
            {
                VirtualInputWS.ReleaseLock();
                InputWS.ReleaseLock();
            }
        }

        #endregion
        private void CalculateLatitude()
        {
            // Degrees plus minutes over 60, with a sign from the hemisphere. For example, 38
            // degrees 30 minutes south gives 38.5 and then -38.5.
            Latitude = LatDeg + (LatMin / 60.0);
            if (LatNorth == false) {
                Latitude = -Latitude;
            }
        }

        private void CalculateLongitude()
        {
            // Works the same way as latitude, with west made negative. For example, 9 degrees 15
            // minutes west gives -9.25.
            Longitude = LongDeg + (LongMin / 60.0);
            if (LongEast == false)
            {
                Longitude = -Longitude;
            }
        }

        /// <summary>
        /// Shared handler for the numeric up-down controls. It finds the control by reference
        /// equality with sender and copies its decimal Value into the matching field. Integer
        /// fields use an explicit cast, which drops any fraction. Nothing happens until
        /// FARMAppBuilt is true, so values set while the form is still being built are not copied.
        /// A sender not listed here changes no field.
        /// </summary>
        private void UpdateNUD(object sender, EventArgs e)
        {
            if (FARMAppBuilt == false)
            {
                return;
            }
            if (sender == NUDLatDeg)
            {
                LatDeg = (Int32)NUDLatDeg.Value;
                CalculateLatitude();

                // The red warning covers both latitude boxes but is checked only when the degree
                // box changes. Editing minutes alone leaves the colour as it was. For example, 70
                // degrees turns both red, and 69 degrees turns them back to the window text
                // colour.
                double highLatitudeLimit = 70.0;

                if (LatDeg >= highLatitudeLimit)
                {
                    NUDLatDeg.ForeColor = System.Drawing.Color.Red;
                    NUDLatMin.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    NUDLatDeg.ForeColor = System.Drawing.SystemColors.WindowText;
                    NUDLatMin.ForeColor = System.Drawing.SystemColors.WindowText;
                }

            }
            else if (sender == NUDLatMin)
            {
                // Changing minutes recomputes the signed latitude from the stored degrees and
                // hemisphere, so the fields stay consistent whichever box changes.
                LatMin = (double)NUDLatMin.Value;
                CalculateLatitude();
            }
            else if (sender == NUDLongDeg)
            {
                LongDeg = (Int32)NUDLongDeg.Value;
                CalculateLongitude();
            }
            else if (sender == NUDLongMin)
            {
                LongMin = (double)NUDLongMin.Value;
                CalculateLongitude();
            }
            else if (sender == NUDWidth)
            {
                FarmWidth = (double)NUDWidth.Value;
            }
            else if (sender == NUDLength)
            {
                FarmLength = (double)NUDLength.Value;
            }
            else if (sender == NUDNumberOfBoxes)
            {
                NumberOfBoxes = (Int32)NUDNumberOfBoxes.Value;
            }
            else if (sender == NUDDepth)
            {
                FarmDepth = (double)NUDDepth.Value;
            }
            else if (sender == NUDCultureHeight)
            {
                CultureHeightAboveDatum = (double)NUDCultureHeight.Value;
            }
            else if (sender == NUDSpring)
            {
                SpringPeakVelocity = (double)NUDSpring.Value;
            }
            else if (sender == NUDNeap)
            {
                NeapPeakVelocity = (double)NUDNeap.Value;
            }
            else if (sender == NUDSTR)
            {
                SpringTidalRange = (double)NUDSTR.Value;
            }
            else if (sender == NUDNTR)
            {
                NeapTidalRange = (double)NUDNTR.Value;
            }
            else if (sender == NUDZ0)
            {
                MeanHeightAboveDatum = (double)NUDZ0.Value;
            }
            else if (sender == NUDWildSpeciesDensity)
            {
                WildSpeciesDensity = (double)NUDWildSpeciesDensity.Value;
            }
            else if (sender == NUDWildSpeciesFiltrationRate)
            {
                WildSpeciesFiltrationRate = (double)NUDWildSpeciesFiltrationRate.Value;
            }
            else if (sender == NUDShellfishSeedCost)
            {
                ShellfishSeedCost = (double)NUDShellfishSeedCost.Value;
            }
            else if (sender == NUDShellfishSalePrice)
            {
                ShellfishSalePrice = (double)NUDShellfishSalePrice.Value;
            }
            else if (sender == NUDShellfishRunTime)
            {
                ShellfishRunTime = (Int32)NUDShellfishRunTime.Value;
            }
            else if (sender == NUDShellfishStart)
            {
                ShellfishStartTime = (Int32)NUDShellfishStart.Value;
            }
            else if (sender == NUDShellfishSeedWeight)
            {
                ShellfishInitialWeight = (double)NUDShellfishSeedWeight.Value;
            }
            else if (sender == NUDShellfishHarvestWeight)
            {
                ShellfishHarvestWeight = (double)NUDShellfishHarvestWeight.Value;
            }
            else if (sender == NUDShellfishMortality)
            {
                ShellfishPercentageCycleMortality = (double)NUDShellfishMortality.Value;
                // The percentage is copied unchanged into both mortality fields. The same pattern
                // repeats for each species below.
                ShellfishMortality = ShellfishPercentageCycleMortality;
            }
            else if (sender == NUDFinfishSeedCost)
            {
                FinfishSeedCost = (double)NUDFinfishSeedCost.Value;
                // The per-kg seed cost is recomputed when either the seed cost or the seed weight
                // changes. For example, a cost of 0.5 and a weight of 0.01 give 50. A seed weight
                // of 0 gives an infinite or NaN double rather than an exception.
                FinfishSeedCostPerKg = FinfishSeedCost / FinfishInitialWeight;
            }
            else if (sender == NUDFinfishFeedCost)
            {
                FinfishFeedCost = (double)NUDFinfishFeedCost.Value;
            }
            else if (sender == NUDFinfishSalePrice)
            {
                FinfishSalePrice = (double)NUDFinfishSalePrice.Value;
            }
            else if (sender == NUDFinfishRunTime)
            {
                FinfishRunTime = (Int32)NUDFinfishRunTime.Value;
            }
            else if (sender == NUDFinfishStart)
            {
                FinfishStartTime = (Int32)NUDFinfishStart.Value;
            }
            else if (sender == NUDFinfishSeedWeight)
            {
                FinfishInitialWeight = (double)NUDFinfishSeedWeight.Value;
                FinfishSeedCostPerKg = FinfishSeedCost / FinfishInitialWeight;
            }
            else if (sender == NUDFinfishHarvestWeight)
            {
                FinfishHarvestWeight = (double)NUDFinfishHarvestWeight.Value;
            }
            else if (sender == NUDFinfishMortality)
            {
                FinfishPercentageCycleMortality = (double)NUDFinfishMortality.Value;
                FinfishMortality = FinfishPercentageCycleMortality;
            }
            else if (sender == NUDFinfishSwimmingSpeed)
            {
                FinfishSwimmingSpeed = (double)NUDFinfishSwimmingSpeed.Value;
            }
            else if (sender == NUDFinfishNonFeedingDays)
            {
                FinfishNonFeedingDays = (double)NUDFinfishNonFeedingDays.Value;
            }
            else if (sender == NUDShrimpSeedCost)
            {
                ShrimpSeedCost = (double)NUDShrimpSeedCost.Value;
                ShrimpSeedCostPerKg = ShrimpSeedCost / ShrimpInitialWeight;
            }
            else if (sender == NUDShrimpFeedCost)
            {
                ShrimpFeedCost = (double)NUDShrimpFeedCost.Value;
            }
            else if (sender == NUDShrimpSalePrice)
            {
                ShrimpSalePrice = (double)NUDShrimpSalePrice.Value;
            }
            else if (sender == NUDShrimpRunTime)
            {
                ShrimpRunTime = (Int32)NUDShrimpRunTime.Value;
            }
            else if (sender == NUDShrimpStart)
            {
                ShrimpStartTime = (Int32)NUDShrimpStart.Value;
            }
            else if (sender == NUDShrimpSeedWeight)
            {
                ShrimpInitialWeight = (double)NUDShrimpSeedWeight.Value;
                ShrimpSeedCostPerKg = ShrimpSeedCost / ShrimpInitialWeight;
            }
            else if (sender == NUDShrimpHarvestWeight)
            {
                ShrimpHarvestWeight = (double)NUDShrimpHarvestWeight.Value;
            }
            else if (sender == NUDShrimpMortality)
            {
                ShrimpPercentageCycleMortality = (double)NUDShrimpMortality.Value;
                ShrimpMortality = ShrimpPercentageCycleMortality;
            }
            else if (sender == NUDSeaweedSeedCost)
            {
                SeaweedSeedCost = (double)NUDSeaweedSeedCost.Value;
            }
            else if (sender == NUDSeaweedSalePrice)
            {
                SeaweedSalePrice = (double)NUDSeaweedSalePrice.Value;
            }
            else if (sender == NUDSeaweedRunTime)
            {
                SeaweedRunTime = (Int32)NUDSeaweedRunTime.Value;
            }
            else if (sender == NUDSeaweedStart)
            {
                SeaweedStartTime = (Int32)NUDSeaweedStart.Value;
            }
            else if (sender == NUDSeaweedSeedWeight)
            {
                SeaweedInitialWeight = (double)NUDSeaweedSeedWeight.Value;
            }
            else if (sender == NUDSeaweedHarvestWeight)
            {
                SeaweedHarvestWeight = (double)NUDSeaweedHarvestWeight.Value;
            }
            else if (sender == NUDSeaweedMortality)
            {
                SeaweedPercentageCycleMortality = (double)NUDSeaweedMortality.Value;
                SeaweedMortality = SeaweedPercentageCycleMortality;
            }
            else if (sender == NUDDepositFeederSeedCost)
            {
                DepositFeederSeedCost = (double)NUDDepositFeederSeedCost.Value;
            }
            else if (sender == NUDDepositFeederSalePrice)
            {
                DepositFeederSalePrice = (double)NUDDepositFeederSalePrice.Value;
            }
            else if (sender == NUDDepositFeederRunTime)
            {
                DepositFeederRunTime = (Int32)NUDDepositFeederRunTime.Value;
            }
            else if (sender == NUDDepositFeederStart)
            {
                DepositFeederStartTime = (Int32)NUDDepositFeederStart.Value;
            }
            else if (sender == NUDDepositFeederSeedWeight)
            {
                DepositFeederInitialWeight = (double)NUDDepositFeederSeedWeight.Value;
            }
            else if (sender == NUDDepositFeederHarvestWeight)
            {
                DepositFeederHarvestWeight = (double)NUDDepositFeederHarvestWeight.Value;
            }
            else if (sender == NUDDepositFeederMortality)
            {
                DepositFeederPercentageCycleMortality = (double)NUDDepositFeederMortality.Value;
                DepositFeederMortality = DepositFeederPercentageCycleMortality;
            }
            else if (sender == NUDEnergyCost)
            {
                EnergyCost = (double)NUDEnergyCost.Value;
            }
            else if (sender == NUDFlowRate)
            {
                FlowRate = (double)NUDFlowRate.Value;
            }
            else if (sender == NUDStartFlow)
            {
                StartFlow = (Int32)NUDStartFlow.Value;
            }
            // Width, length and box count also refresh the culture practice after their field is
            // stored.
            if ((sender == NUDWidth) || (sender == NUDLength) || (sender == NUDNumberOfBoxes))
            {
                UpdateCulturePractice(sender, System.EventArgs.Empty, false, true);
            }
        }

        private void UpdatePOMFraction(object sender, EventArgs e)      // biodeposition sliders: settleable share = slider %, the rest stays suspended
        {
            if (sender == TBShellfishPOM)
                SetPOMFraction(TBShellfishPOM, out POMShellfishSettleableFraction, out POMShellfishSuspendedFraction, LBLShellfishSettleableFraction, LBLShellfishSuspendedFraction);
            else if (sender == TBFinfishPOM)
                SetPOMFraction(TBFinfishPOM, out POMFinfishSettleableFraction, out POMFinfishSuspendedFraction, LBLFinfishSettleableFraction, LBLFinfishSuspendedFraction);
            else if (sender == TBShrimpPOM)
                SetPOMFraction(TBShrimpPOM, out POMShrimpSettleableFraction, out POMShrimpSuspendedFraction, LBLShrimpSettleableFraction, LBLShrimpSuspendedFraction);
        }

        /// <summary>
        /// Turns the slider's whole-number percentage into two complementary fractions and label
        /// texts. For example, 30 gives a settleable share of 0.3 and a suspended share of 0.7,
        /// shown as "30 %" and "70 %". The two shares always add up to 1.
        /// </summary>
        private static void SetPOMFraction(TrackBar slider, out double settleable, out double suspended, Label settleableLabel, Label suspendedLabel)
        {
            settleable = slider.Value / 100.0;
            suspended = 1 - settleable;
            settleableLabel.Text = slider.Value + " %";
            suspendedLabel.Text = (100 - slider.Value) + " %";
        }

        /// <summary>
        /// Advances the shellfish state. First it demotes a live shrimp tab to on, or, if shrimp is
        /// not live, a live finfish tab; shrimp is checked first, so only one of them changes.
        /// Shellfish then goes from 0 to 2, from 1 to 2, and from anything else to 0. ShellfishCode
        /// follows, with 1 when live and 0 when off. Panels change only on the move from 0, which
        /// shows shellfish and hides finfish.
        /// </summary>
        private void ToggleShellfishTab()
        {
            if (ShrimpModelState == 2)
            {
                ShrimpModelState = 1;
            }
            else if (FinfishModelState == 2)
            {
                FinfishModelState = 1;
            }
            if (ShellfishModelState == 0)
            {
                ShellfishModelState = 2;
                ShellfishCode = 1;
                PanelShellfish.Visible = true;
                TabSwitchShellfish.ImageIndex = 2;
                PanelFinfish.Visible = false;
            }
            else if (ShellfishModelState == 1)
            {
                ShellfishModelState = 2;
                ShellfishCode = 1;
            }
            else
            {
                ShellfishModelState = 0;
                ShellfishCode = 0;
            }
        }

        private void ShowSaveOutputsDialog(object sender, EventArgs e)
        {
            // The filter offers only xlsx, and the default name gets that extension to match.
            saveOutputsDialog.Filter =
                "Excel (*.xlsx)|*.xlsx";
            // ACode stays 0 if the sender is none of the five save buttons.
            int ACode = 0;
            if (sender == SaveShellfishResults)
            {
                saveOutputsDialog.FileName = FARMSaveShellfishOutputs + ".xlsx";
                ACode = (int) EnumarationCulture.ctMussels;
            }
            else if (sender == SaveFinfishResults)
            {
                saveOutputsDialog.FileName = FARMSaveFinfishOutputs + ".xlsx";
                ACode = (int) EnumarationCulture.ctTilapia;
            }
            else if (sender == SaveShrimpResults)
            {
                saveOutputsDialog.FileName = FARMSaveShrimpOutputs + ".xlsx";
                ACode = (int) EnumarationCulture.ctShrimp;
            }
            else if (sender == SaveSeaweedResults)
            {
                saveOutputsDialog.FileName = FARMSaveSeaweedOutputs + ".xlsx";
                ACode = (int) EnumarationCulture.ctGracilariaBlack;
            }
            else if (sender == SaveDepositFeederResults)
            {
                saveOutputsDialog.FileName = FARMSaveDepositFeederOutputs + ".xlsx";
                ACode = (int) EnumarationCulture.ctDepositFeeder;
            }

            // The workbook is written only when the user confirms the dialog; cancelling saves
            // nothing.
            if (saveOutputsDialog.ShowDialog() == DialogResult.OK)
            {
                SaveOutputsFile(ACode);
            }
        }

        /// <summary>
        /// Maps the culture code to that species' output workbook view. It then writes that view's
        /// workbook as an OpenXML workbook to the path the user chose, holding the view's lock
        /// during the write.
        /// </summary>
        private void SaveOutputsFile(int ACultureCode)
        {
            WorkbookView wv = null;
            switch (ACultureCode)
            {
                case (int) EnumarationCulture.ctMussels: wv = ShellfishOutputWS; break;
                case (int) EnumarationCulture.ctTilapia: wv = FinfishOutputWS; break;
                case (int) EnumarationCulture.ctShrimp: wv = ShrimpOutputWS; break;
                case (int) EnumarationCulture.ctGracilariaBlack: wv = SeaweedOutputWS; break;
                case (int) EnumarationCulture.ctDepositFeeder: wv = DepositFeederOutputWS; break;
            }

            wv.GetLock();
            try
            {
                wv.ActiveWorkbook.SaveAs(saveOutputsDialog.FileName, SpreadsheetGear.FileFormat.OpenXMLWorkbook);
            }
            finally
            {
                wv.ReleaseLock();
            }
        }

        /// <summary>
        /// Opening a model has two routes. OpenDrivers accepts xlsx files and loads sheet names as
        /// stored. ConvertDrivers first asks for confirmation, then also accepts xls and loads with
        /// sheet renaming. Choosing No, or cancelling the file dialog, leaves the current model
        /// unchanged.
        /// </summary>
        private void ShowOpenDialog(object sender, EventArgs e)
        {
            if (sender == OpenDrivers)
            {
                openDriverDialog.Filter = "Excel (*.xlsx)|*.xlsx";
                if (openDriverDialog.ShowDialog() == DialogResult.OK)
                {
                    LoadDataFile();
                }
            }
            else if (sender == ConvertDrivers)
            {
                if (MessageBox.Show(
                    "Do you want to update your model to the current FARM format?" +
                    "\n\nThis will only work for model files with six worksheets or more." +
                    "\nIf you don't know, open the file in Excel, check, and then close it" +
                    " in Excel. If your file is older, click No, otherwise click Yes to" +
                    "\nimport your legacy file now." +
                    "\n\nUpdate the model as needed, then use the 'Save model' button to" +
                    "\nsave it in the current format. If your legacy file is in xls format," +
                    "\nyou can use the same name because the new format is 'xlsx'.",
                    "FARM Message",MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                // Legacy imports widen the filter to include xls, which the current-format route
                // does not offer.
                openDriverDialog.Filter = "Excel (*.xlsx;*.xls)|*.xlsx;*.xls";
                if (openDriverDialog.ShowDialog() == DialogResult.OK)
                {
                    LoadLegacyDataFile();
                }
            }

        }

        /// <summary>
        /// The suggested name is the last loaded or saved path with its extension removed. It falls
        /// back to DefaultFileName when nothing has been loaded, which is when LastFileLoaded is
        /// the empty string. Appending ".xlsx" turns an xls legacy path into the same name with the
        /// new extension.
        /// </summary>
        private void ShowSaveDialog(object sender, EventArgs e)
        {
            string defaultfile = null;
            if (LastFileLoaded == "")
            {
                defaultfile = DefaultFileName;
            }
            else
            {
                defaultfile = LastFileLoaded;
            }
            saveDriverDialog.Filter =
                "Excel (*.xlsx)|*.xlsx";
            saveDriverDialog.FileName = defaultfile + ".xlsx";
            if (saveDriverDialog.ShowDialog() == DialogResult.OK)
            {
                SaveDataFile();
            }
        }

        /// <summary>
        /// Applies all five species states in three passes: first every off tab, then every on tab,
        /// then every live tab. Off and on both hide the panel and differ only in caption and image
        /// index. A live tab shows its panel and copies its virtual sheet into input sheet 1. The
        /// sheet numbers are shrimp 1, shellfish 2, finfish 3, seaweed 4 and deposit feeder 5.
        /// </summary>
        private void SetSpeciesTabs()
        {
            if (ShellfishModelState == 0)
            {
                PanelShellfish.Visible = false;
                ShowShellfishInterfaceElements(false);
                TabSwitchShellfish.Text =  ShellfishButton + " " + SpeciesOffButton;
                TabSwitchShellfish.ImageIndex = 0;
            }
            if (FinfishModelState == 0)
            {
                PanelFinfish.Visible = false;
                TabSwitchFinfish.Text = FinfishButton + " " + SpeciesOffButton;
                TabSwitchFinfish.ImageIndex = 0;
            }
            if (ShrimpModelState == 0)
            {
                PanelShrimp.Visible = false;
                TabSwitchShrimp.Text = ShrimpButton + " " + SpeciesOffButton;
                TabSwitchShrimp.ImageIndex = 0;
            }
            if (SeaweedModelState == 0)
            {
                PanelSeaweed.Visible = false;
                TabSwitchSeaweed.Text = SeaweedButton + " " + SpeciesOffButton;
                TabSwitchSeaweed.ImageIndex = 0;
            }
            if (DepositFeederModelState == 0)
            {
                PanelDepositFeeder.Visible = false;
                TabSwitchDepositFeeder.Text = DepositFeederButton + " " + SpeciesOffButton;
                TabSwitchDepositFeeder.ImageIndex = 0;
            }

            if (ShellfishModelState == 1)
            {
                PanelShellfish.Visible = false;
                ShowShellfishInterfaceElements(false);
                TabSwitchShellfish.Text = ShellfishButton + " " + SpeciesOnButton;
                TabSwitchShellfish.ImageIndex = 1;
            }
            if (FinfishModelState == 1)
            {
                PanelFinfish.Visible = false;
                TabSwitchFinfish.Text = FinfishButton + " " + SpeciesOnButton;
                TabSwitchFinfish.ImageIndex = 1;
            }
            if (ShrimpModelState == 1)
            {
                PanelShrimp.Visible = false;
                TabSwitchShrimp.Text = ShrimpButton + " " + SpeciesOnButton;
                TabSwitchShrimp.ImageIndex = 1;
            }
            if (SeaweedModelState == 1)
            {
                PanelSeaweed.Visible = false;
                TabSwitchSeaweed.Text = SeaweedButton + " " + SpeciesOnButton;
                TabSwitchSeaweed.ImageIndex = 1;
            }
            if (DepositFeederModelState == 1)
            {
                PanelDepositFeeder.Visible = false;
                TabSwitchDepositFeeder.Text = DepositFeederButton + " " + SpeciesOnButton;
                TabSwitchDepositFeeder.ImageIndex = 1;
            }

            // If several species are live, each one in turn copies its sheet and calls
            // ShowActiveTabs. The later blocks run last, so deposit feeder, when live, decides
            // what input sheet 1 holds.
            if (ShellfishModelState == 2)
            {
                PanelShellfish.Visible = true;
                ShowShellfishInterfaceElements(true);
                ShowActiveTabs((int) EnumarationCulture.ctMussels);
                TabSwitchShellfish.Text = ShellfishButton + " " + SpeciesLiveButton;
                TabSwitchShellfish.ImageIndex = 2;
                CopyVirtualToInputWS(2);
            }
            if (FinfishModelState == 2)
            {
                PanelFinfish.Visible = true;
                ShowActiveTabs((int) EnumarationCulture.ctTilapia);
                TabSwitchFinfish.Text = FinfishButton + " " + SpeciesLiveButton;
                TabSwitchFinfish.ImageIndex = 2;
                CopyVirtualToInputWS(3);
            }
            if (ShrimpModelState == 2)
            {
                PanelShrimp.Visible = true;
                ShowActiveTabs((int) EnumarationCulture.ctShrimp);
                TabSwitchShrimp.Text = ShrimpButton + " " + SpeciesLiveButton;
                TabSwitchShrimp.ImageIndex = 2;
                CopyVirtualToInputWS(1);
            }
            if (SeaweedModelState == 2)
            {
                PanelSeaweed.Visible = true;
                ShowActiveTabs((int) EnumarationCulture.ctGracilariaBlack);
                TabSwitchSeaweed.Text = SeaweedButton + " " + SpeciesLiveButton;
                TabSwitchSeaweed.ImageIndex = 2;
                CopyVirtualToInputWS(4);
            }
            if (DepositFeederModelState == 2)
            {
                PanelDepositFeeder.Visible = true;
                ShowActiveTabs((int) EnumarationCulture.ctDepositFeeder);
                TabSwitchDepositFeeder.Text = DepositFeederButton + " " + SpeciesLiveButton;
                TabSwitchDepositFeeder.ImageIndex = 2;
                CopyVirtualToInputWS(5);
            }
        }
        
        /// <summary>
        /// Sets the shellfish panel, shellfish interface elements, caption and image for state 0, 1
        /// or 2. Any other value changes nothing. Unlike SetSpeciesTabs, no worksheet is copied
        /// here.
        /// </summary>
        private void ShowShellfish(int AShow)
        {
            switch (AShow)
            {
                case 2:
                {
                    PanelShellfish.Visible = true;
                    ShowShellfishInterfaceElements(true);
                    ShowActiveTabs((int) EnumarationCulture.ctMussels);
                    TabSwitchShellfish.Text = ShellfishButton + " " + SpeciesLiveButton;
                    TabSwitchShellfish.ImageIndex = 2;
                    break;
                }
                case 1:
                {
                    PanelShellfish.Visible = false;
                    ShowShellfishInterfaceElements(false);
                    TabSwitchShellfish.Text = ShellfishButton + " " + SpeciesOnButton;
                    TabSwitchShellfish.ImageIndex = 1;
                    break;
                }
            }
            if (AShow == 0)
            {
                PanelShellfish.Visible = false;
                ShowShellfishInterfaceElements(false);
                TabSwitchShellfish.Text = ShellfishButton + " " + SpeciesOffButton;
                TabSwitchShellfish.ImageIndex = 0;
            }
        }

        /// <summary>
        /// The live finfish state also hides the shellfish interface elements. When
        /// CultureStructure is 0, it checks the longlines option and runs DefineCultureStructure
        /// with an integer 0 as sender. States 0 and 1 hide only the finfish panel and leave the
        /// shellfish elements alone.
        /// </summary>
        private void ShowFinfish(int AShow)
        {
            switch (AShow)
            {
                case 2:
                {
                    PanelFinfish.Visible = true;
                    ShowShellfishInterfaceElements(false);
                    ShowActiveTabs((int) EnumarationCulture.ctTilapia);
                    TabSwitchFinfish.Text = FinfishButton + " " + SpeciesLiveButton;
                    TabSwitchFinfish.ImageIndex = 2;

                    if (CultureStructure == 0)
                    {
                        RBLonglines.Checked = true;
                        DefineCultureStructure(0, System.EventArgs.Empty); 
                    }

                    break;
                }
                case 1:
                {
                    PanelFinfish.Visible = false;
                    TabSwitchFinfish.Text = FinfishButton + " " + SpeciesOnButton;
                    TabSwitchFinfish.ImageIndex = 1;
                    break;
                }
            }
            if (AShow == 0)
            {
                PanelFinfish.Visible = false;
                TabSwitchFinfish.Text = FinfishButton + " " + SpeciesOffButton;
                TabSwitchFinfish.ImageIndex = 0;
            }
        }

        /// <summary>
        /// Live shrimp hides the shellfish interface elements. States 0 and 1 change only the
        /// shrimp panel, caption and image.
        /// </summary>
        private void ShowShrimp(int AShow)
        {
            switch (AShow)
            {
                case 2:
                {
                    PanelShrimp.Visible = true;
                    ShowShellfishInterfaceElements(false);
                    ShowActiveTabs((int) EnumarationCulture.ctShrimp);
                    TabSwitchShrimp.Text = ShrimpButton + " " + SpeciesLiveButton;
                    TabSwitchShrimp.ImageIndex = 2;
                    break;
                }
                case 1:
                {
                    PanelShrimp.Visible = false;
                    TabSwitchShrimp.Text = ShrimpButton + " " + SpeciesOnButton;
                    TabSwitchShrimp.ImageIndex = 1;
                    break;
                }
            }
            if (AShow == 0)
            {
                PanelShrimp.Visible = false;
                TabSwitchShrimp.Text = ShrimpButton + " " + SpeciesOffButton;
                TabSwitchShrimp.ImageIndex = 0;
            }
        }

        /// <summary>
        /// Unlike the other non-shellfish species, live seaweed shows the shellfish interface
        /// elements, as ShowShellfish does. States 0 and 1 hide them.
        /// </summary>
        private void ShowSeaweeds(int AShow)
        {
            switch (AShow)
            {
                case 2:
                {
                    PanelSeaweed.Visible = true;
                    ShowShellfishInterfaceElements(true);
                    ShowActiveTabs((int) EnumarationCulture.ctGracilariaBlack);
                    TabSwitchSeaweed.Text = SeaweedButton + " " + SpeciesLiveButton;
                    TabSwitchSeaweed.ImageIndex = 2;
                    break;
                }
                case 1:
                {
                    PanelSeaweed.Visible = false;
                    ShowShellfishInterfaceElements(false);
                    TabSwitchSeaweed.Text = SeaweedButton + " " + SpeciesOnButton;
                    TabSwitchSeaweed.ImageIndex = 1;
                    break;
                }
            }
            if (AShow == 0)
            {
                PanelSeaweed.Visible = false;
                ShowShellfishInterfaceElements(false);
                TabSwitchSeaweed.Text = SeaweedButton + " " + SpeciesOffButton;
                TabSwitchSeaweed.ImageIndex = 0;
            }
        }

        /// <summary>
        /// Deposit feeders hide the shellfish interface elements in each of states 0, 1 and 2.
        /// </summary>
        private void ShowDepositFeeders(int AShow)
        {
            switch (AShow)
            {
                case 2:
                {
                    PanelDepositFeeder.Visible = true;
                    ShowShellfishInterfaceElements(false);
                    ShowActiveTabs((int) EnumarationCulture.ctDepositFeeder);
                    TabSwitchDepositFeeder.Text = DepositFeederButton + " " + SpeciesLiveButton;
                    TabSwitchDepositFeeder.ImageIndex = 2;
                    break;
                }
                case 1:
                {
                    PanelDepositFeeder.Visible = false;
                    ShowShellfishInterfaceElements(false);
                    TabSwitchDepositFeeder.Text = DepositFeederButton + " " + SpeciesOnButton;
                    TabSwitchDepositFeeder.ImageIndex = 1;
                    break;
                }
            }
            if (AShow == 0)
            {
                PanelDepositFeeder.Visible = false;
                ShowShellfishInterfaceElements(false);
                TabSwitchDepositFeeder.Text = DepositFeederButton + " " + SpeciesOffButton;
                TabSwitchDepositFeeder.ImageIndex = 0;
            }
        }
    }
}
