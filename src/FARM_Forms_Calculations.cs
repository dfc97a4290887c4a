/*
 * Builds and resets parts of the main form. It lays out the caption rows of the seaweed and
 * deposit-feeder summary workbooks, and shows or hides controls and tab pages to match the farm
 * geography and the chosen culture. When a species combo box changes, it loads that species' model
 * code, hint and harvest weight. The species handlers look the selected name up in a model array,
 * copy the matching entry into form fields and rename the second sheet of the matching output
 * workbook. RunModel checks the drivers, picks run codes from the keys held down, locks the layout
 * controls and calls InitialiseFARM, RunFARM and EndFARM in that order. ModelRunning blocks a
 * second run, and ProcessKeyDown checks it before closing on Ctrl+Q.
 */
using System;
using System.Windows.Forms;
using SpreadsheetGear;
using System.Diagnostics;



using System.Windows.Forms.DataVisualization.Charting;

namespace FARM
{
    public partial class Form1 : Form 
    {
        //************************************************************
        private void SetSeaweedSummary()
        {
            IRange aRange;
            IWorksheet aWorksheet;
            IWorkbook aWorkbook = null;

            aWorksheet = null;
            aRange = null;

            // Every workbook access below runs between GetLock and ReleaseLock; the finally block
            // releases the lock even if a sheet delete or cell write throws, so the view is not
            // left locked.
            SeaweedSummaryWS.GetLock();
            try
            {
                aWorkbook = SeaweedSummaryWS.ActiveWorkbook;

                // Sheets are deleted from the last down to index 1, so removing one never shifts
                // an index still to be visited; sheet 0 is kept and reused as the per-box summary.
                for (int i = aWorkbook.Worksheets.Count - 1; i > 0; i--)
                {
                    aWorkbook.Worksheets[i].Delete();
                }

                aWorksheet = aWorkbook.Worksheets[0];
                aWorksheet.Name = SGSummarySheet1Caption;
                SeaweedSummaryWS.ActiveSheet = aWorksheet;

                // Sheet 0 is reused rather than recreated, so clearing all its cells wipes the
                // captions and results left by an earlier call.
                SeaweedSummaryWS.ActiveWorksheet.Cells.Clear();

                // **************************************************************
                aRange = SeaweedSummaryWS.ActiveWorksheet.Cells["A1"];
                // Row 1 holds the column captions, row 2 the units, and the numbered box rows
                // start at row 3.
                aRange.Value = SGSectionCaption;
                aRange = SeaweedSummaryWS.ActiveWorksheet.Cells["B1"];
                aRange.Value = SGSeedCaption;
                aRange = SeaweedSummaryWS.ActiveWorksheet.Cells["C1"];
                aRange.Value = SGTPPCaption;
                aRange = SeaweedSummaryWS.ActiveWorksheet.Cells["D1"];
                aRange.Value = SGAPPCaption;
                aRange = SeaweedSummaryWS.ActiveWorksheet.Cells["E1"];
                aRange.Value = SGRevenueCaption;
                aRange = SeaweedSummaryWS.ActiveWorksheet.Cells["F1"];
                aRange.Value = SGCostCaption;
                aRange = SeaweedSummaryWS.ActiveWorksheet.Cells["G1"];
                aRange.Value = SGProfitCaption;
                
                aRange = SeaweedSummaryWS.ActiveWorksheet.Cells["H1"];
                aRange.Value = SGIndividualWeightCaption;
                aRange = SeaweedSummaryWS.ActiveWorksheet.Cells["I1"];
                aRange.Value = SGLengthCaption;
                aRange = SeaweedSummaryWS.ActiveWorksheet.Cells["J1"];

                aRange = SeaweedSummaryWS.ActiveWorksheet.Cells["D2"];
                aRange.Value = "(-)";

                // The mass unit depends on geography: kg onshore, ton offshore. If FarmGeography
                // matches neither, the string stays null, and the concatenation below yields "()"
                // because C# treats a null string operand of + as empty.
                string AnOutputString = null;
                if (FarmGeography == (int) EnumarationFarmGeography.fgOnshore)
                {
                    AnOutputString = " kg";
                }
                else if (FarmGeography == (int) EnumarationFarmGeography.fgOffshore)
                {
                    AnOutputString = " ton";
                }

                aRange = SeaweedSummaryWS.ActiveWorksheet.Cells["B2"];
                aRange.Value = "(" + AnOutputString + ")";
                aRange = SeaweedSummaryWS.ActiveWorksheet.Cells["C2"];
                aRange.Value = "(" + AnOutputString + ")";

                // Money units follow the same split as the mass unit, plain $ onshore and k$
                // offshore; for any other geography E2 to G2 stay blank.
                if (FarmGeography == (int) EnumarationFarmGeography.fgOnshore)
                {
                    aRange = SeaweedSummaryWS.ActiveWorksheet.Cells["E2"];
                    aRange.Value = "(TVP " + "$" + ")";
                    aRange = SeaweedSummaryWS.ActiveWorksheet.Cells["F2"];
                    aRange.Value = "(" + "$" + ")";
                    aRange = SeaweedSummaryWS.ActiveWorksheet.Cells["G2"];
                    aRange.Value = "(" + "$" + ")";
                }
                else if (FarmGeography == (int) EnumarationFarmGeography.fgOffshore)
                {
                    aRange = SeaweedSummaryWS.ActiveWorksheet.Cells["E2"];
                    aRange.Value = "(TVP k" + "$" + ")";
                    aRange = SeaweedSummaryWS.ActiveWorksheet.Cells["F2"];
                    aRange.Value = "(k" + "$" + ")";
                    aRange = SeaweedSummaryWS.ActiveWorksheet.Cells["G2"];
                    aRange.Value = "(k" + "$" + ")";
                }

                aRange = SeaweedSummaryWS.ActiveWorksheet.Cells["H2"];
                aRange.Value = "(g TFW)";
                aRange = SeaweedSummaryWS.ActiveWorksheet.Cells["I2"];
                aRange.Value = "(cm)";
                aRange = SeaweedSummaryWS.ActiveWorksheet.Cells["J2"];

                // Cells[row, column] is zero-based, so row index 2 is sheet row 3 in column A, and
                // each box gets its 1-based number. With NumberOfBoxes = 3, A3 to A5 hold 1, 2 and
                // 3 and A6 holds Total. With zero boxes the loop is skipped and Total lands in A3.
                for (int i = 2; i < NumberOfBoxes + 2; i++)
                {
                    aRange = SeaweedSummaryWS.ActiveWorksheet.Cells[i, 0];
                    aRange.Value = i - 1;
                }

                aRange = SeaweedSummaryWS.ActiveWorksheet.Cells[NumberOfBoxes + 2, 0];
                aRange.Value = "Total";
                // Columns are fitted only after all captions and numbers are written. Splitting at
                // two rows with frozen panes keeps the caption and unit rows on screen while
                // scrolling.
                SeaweedSummaryWS.ActiveWorksheet.Cells["A:J"].Columns.AutoFit();
                SeaweedSummaryWS.ActiveWorksheet.WindowInfo.SplitRows = 2;
                SeaweedSummaryWS.ActiveWorksheet.WindowInfo.FreezePanes = true;
                // **************************************************************

                aWorkbook.Worksheets.Add();

                // Only sheet 0 was left after the deletions, so the workbook now holds two sheets,
                // and the one at index 1 is named and filled next.
                aWorksheet = aWorkbook.Worksheets[1];
                // The new sheet is made active before the caption helper is called, and the helper
                // is given the workbook view rather than a sheet.
                SeaweedSummaryWS.ActiveSheet = aWorksheet;

                aWorksheet.Name = SGSummarySheet2Caption;

                SeaweedSummaryWS.ActiveWorksheet.Cells.Clear();
                // **************************************************************
                FillSummaryASSETSCaptions(SeaweedSummaryWS);
                // **************************************************************
                SeaweedSummaryWS.ActiveWorksheet.Cells["A:D"].Columns.AutoFit();
                // **************************************************************

                aWorksheet = aWorkbook.Worksheets[0];
                // Sheet 0 is made active again so the view opens on the per-box summary.
                SeaweedSummaryWS.ActiveSheet = aWorksheet;
            }
            finally
            {
                SeaweedSummaryWS.ReleaseLock();
            }
        }
    #region Seaweed outputs
        /// <summary>
        /// Hides the six seaweed In/Out result controls: Chl, DO and ASSETS.
        /// </summary>
        private void ClearSeaweedOutputs()
        {
            ChlInSeaweed.Visible = false;
            ChlOutSeaweed.Visible = false;
            DOInSeaweed.Visible = false;
            DOOutSeaweed.Visible = false;
            ASSETSInSeaweed.Visible = false;
            ASSETSOutSeaweed.Visible = false;
        }
    #endregion
    
        //************************************************************
        private void SetDepositFeederSummary()
        {
            IRange aRange;
            IWorksheet aWorksheet;
            IWorkbook aWorkbook = null;

            aWorksheet = null;
            aRange = null;

            // Follows the same lock pattern and sheet reset as SetSeaweedSummary; only the extra
            // harvest column, the units and the second sheet's captions differ.
            DepositFeederSummaryWS.GetLock();
            try
            {
                aWorkbook = DepositFeederSummaryWS.ActiveWorkbook;

                for (int i = aWorkbook.Worksheets.Count - 1; i > 0; i--)
                {
                    aWorkbook.Worksheets[i].Delete();
                }

                aWorksheet = aWorkbook.Worksheets[0];
                aWorksheet.Name = SGSummarySheet1Caption;
                DepositFeederSummaryWS.ActiveSheet = aWorksheet;

                DepositFeederSummaryWS.ActiveWorksheet.Cells.Clear();

                // **************************************************************
                aRange = DepositFeederSummaryWS.ActiveWorksheet.Cells["A1"];
                aRange.Value = SGSectionCaption;
                aRange = DepositFeederSummaryWS.ActiveWorksheet.Cells["B1"];
                aRange.Value = SGSeedCaption;
                aRange = DepositFeederSummaryWS.ActiveWorksheet.Cells["C1"];
                aRange.Value = SGTPPCaption;
                aRange = DepositFeederSummaryWS.ActiveWorksheet.Cells["D1"];
                aRange.Value = SGAPPCaption;
                aRange = DepositFeederSummaryWS.ActiveWorksheet.Cells["E1"];
                aRange.Value = SGRevenueCaption;
                aRange = DepositFeederSummaryWS.ActiveWorksheet.Cells["F1"];
                aRange.Value = SGCostCaption;
                aRange = DepositFeederSummaryWS.ActiveWorksheet.Cells["G1"];
                aRange.Value = SGProfitCaption;
                
                aRange = DepositFeederSummaryWS.ActiveWorksheet.Cells["H1"];
                aRange.Value = SGHarvestCaption;
                aRange = DepositFeederSummaryWS.ActiveWorksheet.Cells["I1"];
                aRange.Value = SGIndividualWeightCaption;
                aRange = DepositFeederSummaryWS.ActiveWorksheet.Cells["J1"];
                aRange.Value = SGLengthCaption;
                aRange = DepositFeederSummaryWS.ActiveWorksheet.Cells["K1"];

                aRange = DepositFeederSummaryWS.ActiveWorksheet.Cells["D2"];
                aRange.Value = "(-)";

                // Both geographies use kg here, and the money units below are plain $ in both
                // branches. The unit row therefore changes only when FarmGeography matches
                // neither: B2 and C2 become "()" and E2 to G2 stay blank.
                string AnOutputString = null;
                if (FarmGeography == (int) EnumarationFarmGeography.fgOnshore)
                {
                    AnOutputString = " kg";
                }
                else if (FarmGeography == (int) EnumarationFarmGeography.fgOffshore)
                {
                    AnOutputString = " kg";
                }

                aRange = DepositFeederSummaryWS.ActiveWorksheet.Cells["B2"];
                aRange.Value = "(" + AnOutputString + ")";
                aRange = DepositFeederSummaryWS.ActiveWorksheet.Cells["C2"];
                aRange.Value = "(" + AnOutputString + ")";

                if (FarmGeography == (int) EnumarationFarmGeography.fgOnshore)
                {
                    aRange = DepositFeederSummaryWS.ActiveWorksheet.Cells["E2"];
                    aRange.Value = "(TVP " + "$" + ")";
                    aRange = DepositFeederSummaryWS.ActiveWorksheet.Cells["F2"];
                    aRange.Value = "(" + "$" + ")";
                    aRange = DepositFeederSummaryWS.ActiveWorksheet.Cells["G2"];
                    aRange.Value = "(" + "$" + ")";
                }
                else if (FarmGeography == (int) EnumarationFarmGeography.fgOffshore)
                {
                    aRange = DepositFeederSummaryWS.ActiveWorksheet.Cells["E2"];
                    aRange.Value = "(TVP " + "$" + ")";
                    aRange = DepositFeederSummaryWS.ActiveWorksheet.Cells["F2"];
                    aRange.Value = "(" + "$" + ")";
                    aRange = DepositFeederSummaryWS.ActiveWorksheet.Cells["G2"];
                    aRange.Value = "(" + "$" + ")";
                }

                // These are the units for the harvest, weight and length columns; H2 is an areal
                // unit to match the harvest caption.
                aRange = DepositFeederSummaryWS.ActiveWorksheet.Cells["H2"];
                aRange.Value = "(kg m-2)";
                aRange = DepositFeederSummaryWS.ActiveWorksheet.Cells["I2"];
                aRange.Value = "(g TFW)";
                aRange = DepositFeederSummaryWS.ActiveWorksheet.Cells["J2"];
                aRange.Value = "(cm)";

                // Box numbering follows the seaweed sheet: row index i gets box i - 1, and Total
                // goes one row below the last box.
                for (int i = 2; i < NumberOfBoxes + 2; i++)
                {
                    aRange = DepositFeederSummaryWS.ActiveWorksheet.Cells[i, 0];
                    aRange.Value = i - 1;
                }

                aRange = DepositFeederSummaryWS.ActiveWorksheet.Cells[NumberOfBoxes + 2, 0];
                aRange.Value = "Total";
                DepositFeederSummaryWS.ActiveWorksheet.Cells["A:J"].Columns.AutoFit();
                DepositFeederSummaryWS.ActiveWorksheet.WindowInfo.SplitRows = 2;
                DepositFeederSummaryWS.ActiveWorksheet.WindowInfo.FreezePanes = true;
                // **************************************************************

                aWorkbook.Worksheets.Add();

                aWorksheet = aWorkbook.Worksheets[1];
                DepositFeederSummaryWS.ActiveSheet = aWorksheet;

                // The second sheet takes the third summary caption and biodeposition captions,
                // instead of the ASSETS captions used for seaweed.
                aWorksheet.Name = SGSummarySheet3Caption;

                DepositFeederSummaryWS.ActiveWorksheet.Cells.Clear();
                // **************************************************************
                FillSummaryBiodepositionCaptions(DepositFeederSummaryWS);
                // **************************************************************
                DepositFeederSummaryWS.ActiveWorksheet.Cells["A:C"].Columns.AutoFit();
                // Only the caption row is frozen on this sheet, whereas the first sheet freezes
                // two rows.
                DepositFeederSummaryWS.ActiveWorksheet.WindowInfo.SplitRows = 1;
                DepositFeederSummaryWS.ActiveWorksheet.WindowInfo.FreezePanes = true;
                // **************************************************************

                aWorksheet = aWorkbook.Worksheets[0];
                DepositFeederSummaryWS.ActiveSheet = aWorksheet;
            }
            finally
            {
                DepositFeederSummaryWS.ReleaseLock();
            }
        }
    #region Deposit feeder outputs
        private void ClearDepositFeederOutputs()
        {
        }
    #endregion
    
        //************************************************************
        private void SetTypeOfCulture()
        {
            // The offshore and onshore branches set the same controls to opposite states. The
            // exceptions are the shellfish, seaweed and deposit-feeder mass-balance screens, which
            // are shown in both. A geography matching neither branch leaves every control as it
            // was.
            if (FarmGeography == (int) EnumarationFarmGeography.fgOffshore)
            {
                LBLFinfishNonFeedingDays.Visible = true;
                NUDFinfishNonFeedingDays.Visible = true;
                
                GBEnvironmentOffshore.Visible = true;

                GBCultureStructures.Visible = true;
                CBIntertidal.Visible = true;
                LBLCultureHeight.Visible = true;
                NUDCultureHeight.Visible = true;

                GBEnvironmentOnshore.Visible = false;

                // Geography picks which finfish mass-balance screen and which shrimp mass-balance
                // screen is visible; the other one of each pair is hidden.
                OnshoreFinfishMassBalanceScreen.Visible = false;
                ShellfishMBScreen.Visible = true;
                OffshoreFinfishMassBalanceScreen.Visible = true;

                OnshoreShrimpMBScreen.Visible = false;
                OffshoreShrimpMBScreen.Visible = true;

                // Seaweed mass balance
                SeaweedMBNitrogenScreen.Visible = true;

                // Deposit feeder
                DepositFeederMassBalanceScreen.Visible = true;
            }
            else if (FarmGeography == (int) EnumarationFarmGeography.fgOnshore)
            {
                LBLFinfishNonFeedingDays.Visible = false;
                NUDFinfishNonFeedingDays.Visible = false;

                GBEnvironmentOffshore.Visible = false;

                GBCultureStructures.Visible = false;
                CBIntertidal.Visible = false;
                LBLCultureHeight.Visible = false;
                NUDCultureHeight.Visible = false;

                GBEnvironmentOnshore.Visible = true;

                ShellfishMBScreen.Visible = true;
                OffshoreFinfishMassBalanceScreen.Visible = false;
                OnshoreFinfishMassBalanceScreen.Visible = true;

                OffshoreShrimpMBScreen.Visible = false;
                OnshoreShrimpMBScreen.Visible = true;

                // Seaweed mass balance
                SeaweedMBNitrogenScreen.Visible = true;

                // Deposit feeder
                DepositFeederMassBalanceScreen.Visible = true;
            }
        }
#region Tabs
        //************************************************************
        private void ManageTabs()
        {
            // Always shows the mussel tab set, whatever culture is selected elsewhere on the form.
            ShowActiveTabs((int) EnumarationCulture.ctMussels);
        }

        //************************************************************
        private void HideAllTabs()
        {
            //********************************************************
            TCFARM.TabPages.Remove(TabShrimpOutputs);
            TCFARM.TabPages.Remove(TabShellfishOutputs);
            TCFARM.TabPages.Remove(TabFinfishOutputs);
            TCFARM.TabPages.Remove(TabSeaweedOutputs);
            TCFARM.TabPages.Remove(TabDepositFeederOutputs);
            //********************************************************
            TCFARM.TabPages.Remove(TabShrimpMassBalance);
            TCFARM.TabPages.Remove(TabShellfishMassBalance);
            TCFARM.TabPages.Remove(TabFinfishMassBalance);
            TCFARM.TabPages.Remove(TabSeaweedMassBalance);
            TCFARM.TabPages.Remove(TabDepositFeederMassBalance);
            //********************************************************
        }

        //************************************************************
        private void ShowActiveTabs(int ACultureCode)
        {
            // Starts from no culture tabs, so pages from an earlier choice never linger. The
            // removed TabPage objects still live on as form fields, which lets the cases below add
            // them back. Added pages go to the end of TCFARM, outputs first and then mass balance.
            HideAllTabs();
            // Only mussels, tilapia, shrimp, GracilariaBlack and deposit feeder add tabs. Every
            // other listed code, and any code without a case, leaves all culture tabs hidden.
            switch (ACultureCode)
            {
                //**********************************************
                case (int) EnumarationCulture.ctMussels:
                {
                    TCFARM.TabPages.Add(TabShellfishOutputs);
                    TCFARM.TabPages.Add(TabShellfishMassBalance);
                    break;
                }
                //**********************************************
                case (int) EnumarationCulture.ctTilapia:
                {
                    TCFARM.TabPages.Add(TabFinfishOutputs);
                    TCFARM.TabPages.Add(TabFinfishMassBalance);
                    break;
                }
                //**********************************************
                case (int) EnumarationCulture.ctOysters:
                {
                    break;
                }
                //**********************************************
                case (int) EnumarationCulture.ctShrimp:
                {
                    TCFARM.TabPages.Add(TabShrimpOutputs);
                    TCFARM.TabPages.Add(TabShrimpMassBalance);
                    break;
                }
                //**********************************************
                case (int) EnumarationCulture.ctSeaBass:
                {
                    break;
                }
                //**********************************************
                case (int) EnumarationCulture.ctLitopenaeus:
                {
                    break;
                }
                //**********************************************
                case (int) EnumarationCulture.ctAshShrimp:
                {
                    break;
                }
                //**********************************************
                case (int) EnumarationCulture.ctGracilariaBlack:
                {
                    TCFARM.TabPages.Add(TabSeaweedOutputs);
                    TCFARM.TabPages.Add(TabSeaweedMassBalance);
                    break;
                }
                //**********************************************
                case (int) EnumarationCulture.ctGracilariaHilton:
                {
                    break;
                }
                //**********************************************
                case (int) EnumarationCulture.ctChlorellaBreadtown:
                {
                    break;
                }
                //**********************************************
                case (int) EnumarationCulture.ctChlorellaHolton:
                {
                    break;
                }
                //**********************************************
                case (int) EnumarationCulture.ctChlorellaTamiya:
                {
                    break;
                }
                //**********************************************
                case (int) EnumarationCulture.ctUlva:
                {
                    break;
                }
                //**********************************************
                case (int) EnumarationCulture.ctDepositFeeder:
                {
                    TCFARM.TabPages.Add(TabDepositFeederOutputs);
                    TCFARM.TabPages.Add(TabDepositFeederMassBalance);
                    break;
                }
                //**********************************************
            }
        }
#endregion

    #region Model Events
        //************************************************************
        //************************************************************
        //************************************************************
    #region Shellfish species
        private void DefineShellfishSpecies(object sender, EventArgs e)
        {
            double AWeight = 0;
            string ACBHintName = null;
            // The index is reset before the lookup, so it stays -9999 when the selected name
            // matches no model entry.
            ShellfishSpeciesItemIndex = -9999;

            int AIndex = CBShellfishSpecies.SelectedIndex;
            // SelectedIndex is negative when nothing is selected. The handler then returns at once
            // and leaves every species field and control unchanged.
            if (AIndex == -9999 || AIndex < 0)
            {
                return;
            }
            else
            {
                string ACBItemName = CBShellfishSpecies.SelectedItem.ToString();

                // This is a linear search by display name, and the first entry whose CBModelName
                // equals the item text wins. With no match, the hint stays null and the weight 0,
                // while ShellfishModelCode and ShellfishSpeciesSheetName keep their previous
                // values.
                for (int i = 0; i < MaxShellfishModelNames; i++)
                {
                    if (ACBItemName == CLIFARMShellfishModelArray[i].CBModelName)
                    {
                        ShellfishSpeciesItemIndex = i;

                        ACBHintName = CLIFARMShellfishModelArray[ShellfishSpeciesItemIndex].CBHintName;

                        ShellfishModelCode = CLIFARMShellfishModelArray[ShellfishSpeciesItemIndex].CBModelCode;
                        ShellfishSpeciesSheetName = CLIFARMShellfishModelArray[ShellfishSpeciesItemIndex].CBModelName;
                        AWeight = CLIFARMShellfishModelArray[ShellfishSpeciesItemIndex].CBHarvestWeight;
                        break;
                    }
                }

                // For the listed model codes, the intertidal check box is enabled only for
                // structures 0, 3 and 4, and its tick is reloaded from UseIntertidalCulture. Other
                // codes leave CBIntertidal.Enabled as it was.
                switch (ShellfishModelCode)
                {
                    //******************************
                    case 2:
                    case 4:
                    case 7:
                    case 8:
                    case 101:
                    case 104:
                    case 106:
                    case 1010:
                    case 1014:
                    case 1017:
                    case 1018:
                    case 1030:
                    case 1031:
                    case 1040:
                    {
                        if ((CultureStructure == 0) ||          // bottom culture, trestles and other structures, as DefineCultureStructure allows
                            (CultureStructure == 3) || 
                            (CultureStructure == 4))
                        {
                            CBIntertidal.Enabled = true;
                            CBIntertidal.Checked = UseIntertidalCulture;
                        }
                        else
                        {
                            CBIntertidal.Enabled = false;
                        }
                        break;
                    }
                    //******************************
                    default:
                    {
                        break;
                    }
                    //******************************
                }

                // The intertidal inputs follow the check box's tick while it is enabled; otherwise
                // they are disabled, since Enabled is false in that branch.
                if (CBIntertidal.Enabled)
                {
                    ToggleAllIntertidalBoxes(CBIntertidal.Checked);
                }
                else
                {
                    ToggleAllIntertidalBoxes(CBIntertidal.Enabled);
                }

                GenericToolTip.SetToolTip(CBShellfishSpecies, ACBHintName);

                // The decimal cast and the NumericUpDown assignment throw if the weight cannot be
                // represented or lies outside the control's Minimum to Maximum range, so the
                // model-array weights must fit that range. The control and ShellfishHarvestWeight
                // end up holding the same weight.
                NUDShellfishHarvestWeight.Value = (decimal)AWeight;
                ShellfishHarvestWeight = AWeight;
                ShellfishOutputWS.GetLock();

                try
                {
                    IWorkbook aWorkbook = ShellfishOutputWS.ActiveWorkbook;

                    // Worksheets[1] is renamed to the species name, so the shellfish output
                    // workbook must already hold at least two sheets.
                    IWorksheet aWorksheet = aWorkbook.Worksheets[1];
                    aWorksheet.Name = ShellfishSpeciesSheetName;
                }
                finally
                {
                    ShellfishOutputWS.ReleaseLock();
                }
            }
            // This line runs only when a species is selected, because the empty-selection path
            // returns above.
            EBShellfishSeedLength.Text = "-";
        }
    #endregion
#region Other species

        /// <summary>
        /// Uses the same lookup as DefineShellfishSpecies, without the intertidal step. It copies
        /// the matched entry's code, sheet name, hint and harvest weight, then renames the second
        /// sheet of the finfish output workbook.
        /// </summary>
        private void DefineFinfishSpecies(object sender, EventArgs e)
        {
            double AWeight = 0;
            string ACBHintName = null;
            FinfishSpeciesItemIndex = -9999;

            int AIndex = CBFinfishSpecies.SelectedIndex;
            if (AIndex == -9999 || AIndex < 0)
            {
                return;
            }
            else
            {
                string ACBItemName = CBFinfishSpecies.SelectedItem.ToString();

                for (int i = 0; i < MaxFinfishModelNames; i++)
                {
                    if (ACBItemName == CLIFARMFinfishModelArray[i].CBModelName)
                    {
                        FinfishSpeciesItemIndex = i;

                        ACBHintName = CLIFARMFinfishModelArray[FinfishSpeciesItemIndex].CBHintName;

                        FinfishModelCode = CLIFARMFinfishModelArray[FinfishSpeciesItemIndex].CBModelCode;
                        FinfishSpeciesSheetName = CLIFARMFinfishModelArray[FinfishSpeciesItemIndex].CBModelName;
                        AWeight = CLIFARMFinfishModelArray[FinfishSpeciesItemIndex].CBHarvestWeight;
                        break;
                    }
                }

                GenericToolTip.SetToolTip(CBFinfishSpecies, ACBHintName);

                NUDFinfishHarvestWeight.Value = (decimal)AWeight;
                FinfishHarvestWeight = AWeight;
                FinfishOutputWS.GetLock();

                try
                {
                    IWorkbook aWorkbook = FinfishOutputWS.ActiveWorkbook;

                    IWorksheet aWorksheet = aWorkbook.Worksheets[1];
                    aWorksheet.Name = FinfishSpeciesSheetName;
                }
                finally
                {
                    FinfishOutputWS.ReleaseLock();
                }
            }
        }

        /// <summary>
        /// Shrimp version of the same lookup. An unmatched name gives weight 0 and a null hint,
        /// while ShrimpModelCode and ShrimpSpeciesSheetName keep their old values.
        /// </summary>
        private void DefineShrimpSpecies(object sender, EventArgs e)
        {
            double AWeight = 0;
            string ACBHintName = null;
            ShrimpSpeciesItemIndex = -9999;
            //*********************************************************************************
            int AIndex = CBShrimpSpecies.SelectedIndex;
            if (AIndex == -9999 || AIndex < 0)
            {
                return;
            }
            else
            {
                string ACBItemName = CBShrimpSpecies.SelectedItem.ToString();
                for (int i = 0; i < MaxShrimpModelNames; i++)
                {
                    if (ACBItemName == CLIFARMShrimpModelArray[i].CBModelName)
                    {
                        ShrimpSpeciesItemIndex = i;
                        ACBHintName = CLIFARMShrimpModelArray[ShrimpSpeciesItemIndex].CBHintName;
                        //******************************************************************
                        ShrimpModelCode = CLIFARMShrimpModelArray[ShrimpSpeciesItemIndex].CBModelCode;
                        ShrimpSpeciesSheetName = CLIFARMShrimpModelArray[ShrimpSpeciesItemIndex].CBModelName;
                        AWeight = CLIFARMShrimpModelArray[ShrimpSpeciesItemIndex].CBHarvestWeight;

                        break;
                    }
                }

                GenericToolTip.SetToolTip(CBShrimpSpecies, ACBHintName);

                NUDShrimpHarvestWeight.Value = (decimal)AWeight;
                ShrimpHarvestWeight = AWeight;
                ShrimpOutputWS.GetLock();
                try
                {
                    IWorkbook aWorkbook = ShrimpOutputWS.ActiveWorkbook;

                    IWorksheet aWorksheet = aWorkbook.Worksheets[1];
                    aWorksheet.Name = ShrimpSpeciesSheetName;
                }
                finally
                {
                    ShrimpOutputWS.ReleaseLock();
                }
            }
        }

        private void DefineSeaweedSpecies(object sender, EventArgs e)
        {
        }

        private void DefineDepositFeederSpecies(object sender, EventArgs e)
        {
        }
        //************************************************************
        #endregion

    #region Intertidal culture
        //************************************************************
        //************************************************************
        private void ToggleAllIntertidalBoxes(bool ASwitch)
        {
            // One switch drives every intertidal input, the labels with their numeric boxes plus
            // the seaweed fouling check box, so they are always enabled or disabled together.
            LBLSTR.Enabled = ASwitch;
            LBLNTR.Enabled = ASwitch;
            LBLZ0.Enabled = ASwitch;
            LBLCultureHeight.Enabled = ASwitch;

            NUDSTR.Enabled = ASwitch;
            NUDNTR.Enabled = ASwitch;
            NUDZ0.Enabled = ASwitch;
            NUDCultureHeight.Enabled = ASwitch;

            CBSeaweedFouling.Enabled = ASwitch;
        }
    #endregion
    #endregion
    
        //************************************************************
        //************************************************************
        //************************************************************
#region Model run
        #region Run model event
        
        private void RunModel(object sender, EventArgs e)
        {
            // A run starts only when ModelRunning is false. The else branch handles a call that
            // arrives while it is true, such as the run button being pressed again before the run
            // has returned.
            if (!ModelRunning)
            {
                // A data validation failure shows FARMLoadError3, while a format failure returns
                // here with no message. Both checks come before any control is changed, so a
                // rejected run leaves the form as it was.
                if (ValidateDriverData() == false)
                {
                    System.Windows.Forms.MessageBox.Show(FARMLoadError3, FARMMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                if (ValidateDriverFormat() == false)
                {
                    return;
                }

                // The tab switches and layout controls stay disabled for the whole run; the same
                // set is re-enabled after EndFARM.
                TabSwitchShellfish.Enabled = false;
                TabSwitchFinfish.Enabled = false;
                TabSwitchShrimp.Enabled = false;
                TabSwitchSeaweed.Enabled = false;
                TabSwitchDepositFeeder.Enabled = false;
                GBFarmLayout.Enabled = OpenDrivers.Enabled = ConvertDrivers.Enabled = false;      // the run's boxes and arrays keep the layout it started with, from the form or a file

                // The run button shows the stop text and image index 1 until the run ends.
                RunFARMModel.Text = StopFARMButton;
                RunFARMModel.ImageIndex = 1;

                // ModelRunning is set before InitialiseFARM, so any call to RunModel or
                // ProcessKeyDown made during the run sees a run in progress.
                ModelRunning = true;

                // Bit 32768 (0x8000) of each GetAsyncKeyState result is tested for keys 17 and 18.
                // Each code is left alone when it already equals its group's base value (100, 0,
                // 1000, 10000, 20000). Otherwise it becomes -9999 when both keys are held, base +
                // 2 when only key 17 is held, and base + 1 in every other case. Example:
                // ShrimpCode 101 becomes 102 with only key 17 held, and -9999 with both held.
                if (((Module1.GetAsyncKeyState(17) & 32768) == 32768) && ((Module1.GetAsyncKeyState(18) & 32768) == 32768))
                {
                    if (ShrimpCode != 100) ShrimpCode = -9999;
                    if (ShellfishCode != 0) ShellfishCode = -9999;
                    if (FinfishCode != 1000) FinfishCode = -9999;
                    if (SeaweedCode != 10000) SeaweedCode = -9999;
                    if (DepositFeederCode != 20000) DepositFeederCode = -9999;
                }
                else if ((Module1.GetAsyncKeyState(17) & 32768) == 32768)
                {
                    if (ShrimpCode != 100) ShrimpCode = 102;
                    if (ShellfishCode != 0) ShellfishCode = 2;
                    if (FinfishCode != 1000) FinfishCode = 1002;
                    if (SeaweedCode != 10000) SeaweedCode = 10002;
                    if (DepositFeederCode != 20000) DepositFeederCode = 20002;
                }
                else
                {
                    if (ShrimpCode != 100) ShrimpCode = 101;
                    if (ShellfishCode != 0) ShellfishCode = 1;
                    if (FinfishCode != 1000) FinfishCode = 1001;
                    if (SeaweedCode != 10000) SeaweedCode = 10001;
                    if (DepositFeederCode != 20000) DepositFeederCode = 20001;
                }

                // The three phases run in this order on this thread, and the controls are restored
                // only after EndFARM returns.
                InitialiseFARM();
                RunFARM();
                EndFARM();

                RunFARMModel.Text = RunFARMButton;
                RunFARMModel.ImageIndex = 0;

                // ModelZeroRuns is cleared here and again after the if/else, so it is false after
                // any call.
                ModelZeroRuns = false;
                ModelRunning = false;

                TabSwitchShellfish.Enabled = true;
                TabSwitchFinfish.Enabled = true;
                TabSwitchShrimp.Enabled = true;
                TabSwitchSeaweed.Enabled = true;
                TabSwitchDepositFeeder.Enabled = true;
                GBFarmLayout.Enabled = OpenDrivers.Enabled = ConvertDrivers.Enabled = true;
            }
            else
            {
                // Restores the run button and clears ModelRunning. Only four tab switches are
                // re-enabled here, so TabSwitchDepositFeeder and the layout controls keep their
                // current state.
                RunFARMModel.Text = RunFARMButton;
                RunFARMModel.ImageIndex = 0;

                ModelRunning = false;

                TabSwitchShellfish.Enabled = true;
                TabSwitchFinfish.Enabled = true;
                TabSwitchShrimp.Enabled = true;
                TabSwitchSeaweed.Enabled = true;
            }
            ModelZeroRuns = false;
        }
        #endregion
#endregion

        //************************************************************
        //************************************************************
        //************************************************************
        #region Process keystrokes
        private void ProcessKeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+Q closes the form, but the key is ignored while ModelRunning is true, so
            // closing never cuts off a run.
            if ((e.Control) && (e.KeyCode == Keys.Q))
            {
                if (ModelRunning) return;
                this.Close();
            }
        }
        #endregion
    }
}
