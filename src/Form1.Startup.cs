/*
 * Builds the main window's starting state. AdjustFARM hides and repositions the module panels, tab
 * switches, environment boxes and mass balance worksheets, shows the default set, places the
 * splash screen and calls SetupApplication, which fills the summaries, model tables and species
 * combo boxes, input and culture settings, and hides every mass balance caption. The shellfish and
 * finfish model tables are arrays built by index, and each must be filled before its combo box,
 * which lists the non-empty names and maps the first one back to an array index and tooltip.
 * FARMAppBuilt is false from the start of AdjustFARM until SetupApplication ends, and
 * FarmGeography decides the title and whether the extra finfish and shrimp captions may appear.
 */
namespace FARM {
    using System;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;
    
    public partial class Form1 : System.Windows.Forms.Form {
        
        /// <summary>
        /// Event handler that closes this form; sender and e are not used.
        /// </summary>
        private void CloseApp(object sender, System.EventArgs e) {
            this.Close();
        }
        
        /// <summary>
        /// Event handler that rebuilds the whole interface: it hides and places every module
        /// control, turns the default set back on, positions the splash screen, and finishes with
        /// ManageScreens and then SetupApplication. FARMAppBuilt stays false from here until
        /// SetupApplication has filled every table and control.
        /// </summary>
        private void AdjustFARM(object sender, System.EventArgs e) {
            this.PBIDREEM.Visible = false;
            this.ConvertDrivers.Visible = true;
            // Geography is fixed at 1 just before the test, so the title comes from FARMFormName;
            // a value of 0 would pick PondFormName instead, and any other value would leave
            // FarmFormTitle unchanged.
            this.FarmGeography = 1;
            if ((this.FarmGeography == 0)) {
                this.FarmFormTitle = this.PondFormName;
            }
            else {
                if ((this.FarmGeography == 1)) {
                    this.FarmFormTitle = this.FARMFormName;
                }
            }
            this.Text = this.FarmFormTitle;
            // Cleared before any layout work; SetupApplication sets it back to true as its last
            // data step.
            this.FARMAppBuilt = false;
            // Hide the tab switches
            this.TabSwitchShellfish.Visible = false;
            this.TabSwitchFinfish.Visible = false;
            this.TabSwitchShrimp.Visible = false;
            this.TabSwitchSeaweed.Visible = false;
            this.TabSwitchDepositFeeder.Visible = false;
            // The five module panels all get the same rectangle at (483, 244), 729 by 234, so they
            // sit on top of one another and only visibility decides which one is seen.
            this.PanelShellfish.SetBounds(483, 244, 729, 234);
            this.PanelShellfish.Visible = false;
            // Hide module interface panels
            this.PanelFinfish.SetBounds(483, 244, 729, 234);
            this.PanelFinfish.Visible = false;
            this.PanelShrimp.SetBounds(483, 244, 729, 234);
            this.PanelShrimp.Visible = false;
            this.PanelSeaweed.SetBounds(483, 244, 729, 234);
            this.PanelSeaweed.Visible = false;
            this.PanelDepositFeeder.SetBounds(483, 244, 729, 234);
            this.PanelDepositFeeder.Visible = false;
            // The offshore and onshore environment boxes share the rectangle at (16, 250), 461 by
            // 228; both start hidden and only the offshore box is shown again further down.
            this.GBEnvironmentOffshore.Visible = false;
            this.GBEnvironmentOffshore.SetBounds(16, 250, 461, 228);
            this.GBEnvironmentOnshore.Visible = false;
            this.GBEnvironmentOnshore.SetBounds(16, 250, 461, 228);
            // Hide module mass balance worksheets
            this.ShellfishMBScreen.Visible = false;
            // The worksheets are hidden before they are resized. The offshore finfish sheet starts
            // at x = 410 and is 793 wide, while the onshore finfish, both shrimp and the seaweed
            // sheets use the wider rectangle at x = 240, 963 wide; shellfish and deposit feeder
            // sheets share (431, 15), 779 by 456.
            this.ShellfishMBScreen.SetBounds(431, 15, 779, 456);
            this.OffshoreFinfishMassBalanceScreen.Visible = false;
            this.OnshoreFinfishMassBalanceScreen.Visible = false;
            this.OffshoreFinfishMassBalanceScreen.SetBounds(410, 18, 793, 446);
            this.OnshoreFinfishMassBalanceScreen.SetBounds(240, 18, 963, 446);
            this.OffshoreShrimpMBScreen.Visible = false;
            this.OnshoreShrimpMBScreen.Visible = false;
            this.OffshoreShrimpMBScreen.SetBounds(240, 18, 963, 446);
            this.OnshoreShrimpMBScreen.SetBounds(240, 18, 963, 446);
            this.SeaweedMBNitrogenScreen.Visible = false;
            this.SeaweedMBNitrogenScreen.SetBounds(240, 18, 963, 446);
            this.DepositFeederMassBalanceScreen.Visible = false;
            this.DepositFeederMassBalanceScreen.SetBounds(431, 15, 779, 456);
            // Finally show module mass balance worksheets
            this.GBEnvironmentOffshore.Visible = true;
            this.GBCultureStructures.Visible = true;
            this.ShellfishMBScreen.Visible = true;
            this.OffshoreFinfishMassBalanceScreen.Visible = true;
            this.OffshoreShrimpMBScreen.Visible = true;
            this.SeaweedMBNitrogenScreen.Visible = true;
            this.DepositFeederMassBalanceScreen.Visible = true;
            // Three culture flags are combined into one bit set. Traced through ShowTabSwitches
            // with a width of 120 and a gap of 28, the shellfish switch lands at x = 12, the
            // finfish switch at 148 + 12 = 160, and the seaweed switch at 296 + 12 = 308 when the
            // shrimp test does not match.
            this.ShowTabSwitches((int) (EnumarationCulture.ctMussels | EnumarationCulture.ctTilapia | EnumarationCulture.ctGracilariaBlack));
            // Build the CLI-FARM Splash Screen
            this.PanelSplashScreen.Visible = false;
            this.SplashScreen.Visible = false;
            this.PanelSplashScreen.SetBounds(12, 65, 1231, 508);
            // The scroll control takes the panel's current width and height, so it fills the panel
            // exactly from its top-left corner.
            this.SplashScreenScroll.SetBounds(0, 0, this.PanelSplashScreen.Width, this.PanelSplashScreen.Height);
            this.PanelSplashScreen.Visible = true;
            // Placing the scroll control one panel width to the left (x = -1231, y = 1) puts it
            // wholly outside the visible area of the panel. This number matches the width passed
            // to SetBounds above, so both must change together.
            int tPanelWidth = 1231;
            this.SplashScreenScroll.Location = new System.Drawing.Point(-tPanelWidth, 1);
            // ManageScreens runs while FARMAppBuilt is still false; SetupApplication follows and
            // sets it to true.
            this.ManageScreens();
            this.SetupApplication();
        }
        
        /// <summary>
        /// Shows and places the tab switches whose bits are set in ASwitchCode, always in the order
        /// shellfish, finfish, shrimp, seaweed, deposit feeder. Each switch shown takes the next
        /// free slot at x = 12 + 148 × slot, y = 12, size 120 by 23. Switches whose bit is clear
        /// are left exactly as they were, not hidden.
        /// </summary>
        private void ShowTabSwitches(int ASwitchCode) {
            int tVisibleSwitches = 0;
            int tSOffsetX = 12;
            int tSwitchWidth = 120;
            int tSwitchGap = 28;
            // A code of 0 shows nothing and returns at once.
            if ((ASwitchCode == 0)) {
                return;
            }
            // The running count of switches already shown sets each slot, so an absent culture
            // leaves no gap: for a code holding only the finfish flag and no shellfish bit, the
            // finfish switch goes to x = 12.
            if ((ASwitchCode & (int) EnumarationCulture.ctMussels) != 0) {
                this.TabSwitchShellfish.SetBounds((((tSwitchWidth + tSwitchGap) 
                                * tVisibleSwitches) + tSOffsetX), 12, tSwitchWidth, 23);
                this.TabSwitchShellfish.Visible = true;
                tVisibleSwitches = (tVisibleSwitches + 1);
            }
            if ((ASwitchCode & (int) EnumarationCulture.ctTilapia) != 0) {
                this.TabSwitchFinfish.SetBounds((((tSwitchWidth + tSwitchGap) 
                                * tVisibleSwitches) + tSOffsetX), 12, tSwitchWidth, 23);
                this.TabSwitchFinfish.Visible = true;
                tVisibleSwitches = (tVisibleSwitches + 1);
            }
            if ((ASwitchCode & (int) EnumarationCulture.ctShrimp) != 0) {
                this.TabSwitchShrimp.SetBounds((((tSwitchWidth + tSwitchGap) 
                                * tVisibleSwitches) + tSOffsetX), 12, tSwitchWidth, 23);
                this.TabSwitchShrimp.Visible = true;
                tVisibleSwitches = (tVisibleSwitches + 1);
            }
            if ((ASwitchCode & (int) EnumarationCulture.ctGracilariaBlack) != 0) {
                this.TabSwitchSeaweed.SetBounds((((tSwitchWidth + tSwitchGap) 
                                * tVisibleSwitches) + tSOffsetX), 12, tSwitchWidth, 23);
                this.TabSwitchSeaweed.Visible = true;
                tVisibleSwitches = (tVisibleSwitches + 1);
            }
            // The deposit feeder switch is the last one placed, so the count is not increased
            // after it.
            if ((ASwitchCode & (int) EnumarationCulture.ctDepositFeeder) != 0) {
                this.TabSwitchDepositFeeder.SetBounds((((tSwitchWidth + tSwitchGap) 
                                * tVisibleSwitches) + tSOffsetX), 12, tSwitchWidth, 23);
                this.TabSwitchDepositFeeder.Visible = true;
            }
        }
        
        /// <summary>
        /// Gives all fourteen shellfish mass balance labels the same visibility; no geography test
        /// applies here.
        /// </summary>
        private void ShowShellfishMassBalanceCaptions(bool IsVisible) {
            this.LBLTotalPhytoCUptake.Visible = IsVisible;
            this.LBLTotalDetritalCUptake.Visible = IsVisible;
            this.LBLPhytoNU.Visible = IsVisible;
            this.LBLPOMNU.Visible = IsVisible;
            this.LBLDINR.Visible = IsVisible;
            this.LBLPOMNR.Visible = IsVisible;
            this.LBLPOMMNR.Visible = IsVisible;
            this.LBLMB.Visible = IsVisible;
            this.LBLPEQ.Visible = IsVisible;
            this.LBLShellfishFarmingIncome.Visible = IsVisible;
            this.LBLShellfishNutrientIncome.Visible = IsVisible;
            this.LBLShellfishTotalIncome.Visible = IsVisible;
            this.LBLShellfishDensity.Visible = IsVisible;
            this.LBLShellfishCultivationPeriod.Visible = IsVisible;
        }
        
        /// <summary>
        /// The first sixteen finfish labels follow IsVisible directly. The nine water exchange,
        /// outflow, dissolved and regenerated nitrogen labels are shown only when FarmGeography is
        /// 0, but are hidden whenever IsVisible is false.
        /// </summary>
        private void ShowFinfishMassBalanceCaptions(bool IsVisible) {
            this.LBLMBFishFoodSupply.Visible = IsVisible;
            this.LBLMBFishFoodEaten.Visible = IsVisible;
            this.LBLMBFishProduction.Visible = IsVisible;
            this.LBLMBFishFoodWaste.Visible = IsVisible;
            this.LBLMBFishFaeces.Visible = IsVisible;
            this.LBLMBFishExcretion.Visible = IsVisible;
            this.LBLMBFishRespiration.Visible = IsVisible;
            this.LBLMBFishPOMInSediment.Visible = IsVisible;
            this.LBLMBFishSedimentHeight.Visible = IsVisible;
            this.LBLMBFCREconomicFish.Visible = IsVisible;
            this.LBLMBFCRBiologicalFish.Visible = IsVisible;
            this.LBLMBASSETSChlFinfish.Visible = IsVisible;
            this.LBLMBASSETSDOFinfish.Visible = IsVisible;
            this.LBLMBASSETSScoreFinfish.Visible = IsVisible;
            this.LBLMBFishFaecesLoad.Visible = IsVisible;
            this.LBLMBFishWasteFeedLoad.Visible = IsVisible;
            // When showing with a geography other than 0, the nine labels keep whatever visibility
            // they already had, so they stay hidden only if an earlier call hid them.
            if (IsVisible) {
                if ((this.FarmGeography == 0)) {
                    this.LBLMBFishNDissolution.Visible = IsVisible;
                    this.LBLMBFishNPP.Visible = IsVisible;
                    this.LBLMBWaterExchangeFinfish.Visible = IsVisible;
                    this.LBLMBFinfishOutflow.Visible = IsVisible;
                    this.LBLMBDINOutFinfish.Visible = IsVisible;
                    this.LBLMBNpartOutFinfish.Visible = IsVisible;
                    this.LBLMBChlOutFinfish.Visible = IsVisible;
                    this.LBLMBFishRegeneratedNitrogen.Visible = IsVisible;
                    this.LBLMBDissolvedNFinfish.Visible = IsVisible;
                }
            }
            else {
                this.LBLMBFishNDissolution.Visible = IsVisible;
                this.LBLMBFishNPP.Visible = IsVisible;
                this.LBLMBWaterExchangeFinfish.Visible = IsVisible;
                this.LBLMBFinfishOutflow.Visible = IsVisible;
                this.LBLMBDINOutFinfish.Visible = IsVisible;
                this.LBLMBNpartOutFinfish.Visible = IsVisible;
                this.LBLMBChlOutFinfish.Visible = IsVisible;
                this.LBLMBFishRegeneratedNitrogen.Visible = IsVisible;
                this.LBLMBDissolvedNFinfish.Visible = IsVisible;
            }
        }
        
        /// <summary>
        /// Twelve shrimp labels follow IsVisible directly; the primary production and outflow
        /// labels (four of them) depend on geography the same way as in the finfish method.
        /// </summary>
        private void ShowShrimpMassBalanceCaptions(bool IsVisible) {
            this.LBLMBShrimpFoodSupply.Visible = IsVisible;
            this.LBLMBShrimpFoodEaten.Visible = IsVisible;
            this.LBLMBShrimpProduction.Visible = IsVisible;
            this.LBLMBShrimpFoodWaste.Visible = IsVisible;
            this.LBLMBShrimpFaeces.Visible = IsVisible;
            this.LBLMBShrimpExcretion.Visible = IsVisible;
            this.LBLMBShrimpPOMInSediment.Visible = IsVisible;
            this.LBLMBShrimpSedimentHeight.Visible = IsVisible;
            this.LBLMBFCRShrimpFeed.Visible = IsVisible;
            this.LBLMBFCRShrimpFood.Visible = IsVisible;
            this.LBLMBShrimpRegeneratedNitrogen.Visible = IsVisible;
            this.LBLMBShrimpNitrogenDissolution.Visible = IsVisible;
            // Showing with FarmGeography other than 0 leaves those four labels unchanged; hiding
            // always hides them.
            if (IsVisible) {
                if ((this.FarmGeography == 0)) {
                    this.LBLMBShrimpNPP.Visible = IsVisible;
                    this.LBLMBDINOutShrimp.Visible = IsVisible;
                    this.LBLMBNpartOutShrimp.Visible = IsVisible;
                    this.LBLMBChlOutShrimp.Visible = IsVisible;
                }
            }
            else {
                this.LBLMBShrimpNPP.Visible = IsVisible;
                this.LBLMBDINOutShrimp.Visible = IsVisible;
                this.LBLMBNpartOutShrimp.Visible = IsVisible;
                this.LBLMBChlOutShrimp.Visible = IsVisible;
            }
        }
        
        /// <summary>
        /// All thirteen seaweed labels, including the title, value and unit columns, follow
        /// IsVisible together with no geography test.
        /// </summary>
        private void ShowSeaweedMassBalanceCaptions(bool IsVisible) {
            this.LBLMBSeaweedGPP.Visible = IsVisible;
            this.LBLMBSeaweedNetProduction.Visible = IsVisible;
            this.LBLMBSeaweedRespiration.Visible = IsVisible;
            this.LBLMBSeaweedExudation.Visible = IsVisible;
            this.LBLMBSeaweedOxygenProduction.Visible = IsVisible;
            this.LBLMBSeaweedNitrogenUptake.Visible = IsVisible;
            this.LBLMBSeaweedNetNitrogenUptake.Visible = IsVisible;
            this.LBLMBSeaweedKeyIndicators.Visible = IsVisible;
            this.LBLMBIndicatorTitles.Visible = IsVisible;
            this.LBLMBIndicatorValues.Visible = IsVisible;
            this.LBLMBIndicatorUnits.Visible = IsVisible;
            this.LBLMBNUptakeTitles.Visible = IsVisible;
            this.LBLMBNUptakeValues.Visible = IsVisible;
        }
        
        /// <summary>
        /// Each deposit feeder caption and its Value label are switched together, thirty-three
        /// labels in all, with no geography test.
        /// </summary>
        private void ShowDepositFeederMassBalanceCaptions(bool IsVisible) {
            this.LBLMBDepositFeederPOMTitle.Visible = IsVisible;
            this.LBLMBDepositFeederPOMIngestion.Visible = IsVisible;
            this.LBLMBDepositFeederPopulationEquivalents.Visible = IsVisible;
            this.LBLMBDepositFeederNRemovalTitle.Visible = IsVisible;
            this.LBLMBDepositFeederIngestion.Visible = IsVisible;
            this.LBLMBDepositFeederIngestionValue.Visible = IsVisible;
            this.LBLMBDepositFeederFaeces.Visible = IsVisible;
            this.LBLMBDepositFeederFaecesValue.Visible = IsVisible;
            this.LBLMBDepositFeederExcretion.Visible = IsVisible;
            this.LBLMBDepositFeederExcretionValue.Visible = IsVisible;
            this.LBLMBDepositFeederMortality.Visible = IsVisible;
            this.LBLMBDepositFeederMortalityValue.Visible = IsVisible;
            this.LBLMBDepositFeederMassBalance.Visible = IsVisible;
            this.LBLMBDepositFeederMassBalanceValue.Visible = IsVisible;
            this.LBLMBDepositFeederParametersTitle.Visible = IsVisible;
            this.LBLMBDepositFeederDensity.Visible = IsVisible;
            this.LBLMBDepositFeederDensityValue.Visible = IsVisible;
            this.LBLMBDepositFeederCultivationPeriod.Visible = IsVisible;
            this.LBLMBDepositFeederCultivationPeriodValue.Visible = IsVisible;
            this.LBLMBDepositFeederIncomeTitle.Visible = IsVisible;
            this.LBLMBDepositFeederFarmingIncome.Visible = IsVisible;
            this.LBLMBDepositFeederFarmingIncomeValue.Visible = IsVisible;
            this.LBLMBDepositFeederNutrientTreatmentIncome.Visible = IsVisible;
            this.LBLMBDepositFeederNutrientTreatmentIncomeValue.Visible = IsVisible;
            this.LBLMBDepositFeederTotalIncome.Visible = IsVisible;
            this.LBLMBDepositFeederTotalIncomeValue.Visible = IsVisible;
            this.LBLMBDepositFeederSedimentLoadTitle.Visible = IsVisible;
            this.LBLMBDepositFeederGrossPOCLoadPerSquareMetre.Visible = IsVisible;
            this.LBLMBDepositFeederGrossPOCLoadPerSquareMetreValue.Visible = IsVisible;
            this.LBLMBDepositFeederPOCRemovalPerSquareMetre.Visible = IsVisible;
            this.LBLMBDepositFeederPOCRemovalPerSquareMetreValue.Visible = IsVisible;
            this.LBLMBDepositFeederNetPOCLoadPerSquareMetre.Visible = IsVisible;
            this.LBLMBDepositFeederNetPOCLoadPerSquareMetreValue.Visible = IsVisible;
        }
        
        /// <summary>
        /// Fills every data table and input control in a fixed order, hides all mass balance
        /// captions, and marks the build finished.
        /// </summary>
        private void SetupApplication() {
            this.SetShrimpSummary();
            this.SetShellfishSummary();
            this.SetFinfishSummary();
            this.SetSeaweedSummary();
            this.SetDepositFeederSummary();
            // Each Fill…ModelNames call allocates the array that its Fill…ModelComboBox partner
            // reads; for shellfish and finfish, shown below, reversing a pair would make the combo
            // box loop read an array that does not exist yet.
            this.FillShrimpModelNames();
            this.FillShrimpModelComboBox();
            this.FillShellfishModelNames();
            this.FillShellfishModelComboBox();
            this.FillFinfishModelNames();
            this.FillFinfishModelComboBox();
            this.FillSeaweedModelNames();
            this.FillSeaweedModelComboBox();
            this.FillDepositFeederModelNames();
            this.FillDepositFeederModelComboBox();
            this.SetupGeneralData();
            this.BuildVirtualInputBook();
            this.SetupGrowthDrivers();
            // SetupCulturePractice is called directly with sender 0, empty event arguments and two
            // true flags rather than from a control event.
            this.SetupCulturePractice(0, System.EventArgs.Empty, true, true);
            this.SetTypeOfCulture();
            // All five caption groups start hidden; with false, each method hides every label it
            // manages whatever FarmGeography is.
            this.ShowShellfishMassBalanceCaptions(false);
            this.ShowFinfishMassBalanceCaptions(false);
            this.ShowShrimpMassBalanceCaptions(false);
            this.ShowSeaweedMassBalanceCaptions(false);
            this.ShowDepositFeederMassBalanceCaptions(false);
            // Cleared after all the set-up calls, so any value they leave in it is overridden.
            this.PromptFileSaveOnExit = false;
            // Set last, so it becomes true only once every step above has returned without an
            // exception.
            this.FARMAppBuilt = true;
            this.StartXPosition = 0;
            this.ScrollInProgress = false;
        }
        
        /// <summary>
        /// Builds the eleven-entry shellfish model table, replacing any earlier
        /// CLIFARMShellfishModelArray and resetting MaxShellfishModelNames. Display, species and
        /// sheet names and hints come from the SG…Caption fields, while the English name, model
        /// code and harvest weight are fixed per index.
        /// </summary>
        private void FillShellfishModelNames() {
            this.MaxShellfishModelNames = 11;
            this.CLIFARMShellfishModelArray = new Form1.CLIFARMShellfishModels[this.MaxShellfishModelNames];
            // Fill shellfish model names
            for (int N = 0; (N < this.MaxShellfishModelNames); N = (N + 1)) {
                // Each entry is first reset to empty names, code -9999 and harvest weight -1E+06;
                // every index from 0 to 10 has a case below, so all eleven are then overwritten.
                this.CLIFARMShellfishModelArray[N] = new Form1.CLIFARMShellfishModels();
                // Setup model names
                this.CLIFARMShellfishModelArray[N].CBModelName = "";
                this.CLIFARMShellfishModelArray[N].CBModelEnglishName = "";
                this.CLIFARMShellfishModelArray[N].CBSpeciesName = "";
                this.CLIFARMShellfishModelArray[N].CBSpeciesSheetName = "";
                this.CLIFARMShellfishModelArray[N].CBHintName = "";
                this.CLIFARMShellfishModelArray[N].CBModelCode = -9999;
                this.CLIFARMShellfishModelArray[N].CBHarvestWeight = -1E+06;
                // The case number is the array position and so the order of the combo box items.
                // Entries 0 to 8 carry codes 1010 to 1040; entries 9 and 10 reuse the blue mussel
                // and Pacific oyster captions of entries 4 and 0 with codes 1 and 2, so their
                // display names repeat earlier ones.
                switch (N) {
                    case 0:
                        this.CLIFARMShellfishModelArray[N].CBModelName = this.SGPacificOysterCaption;
                        this.CLIFARMShellfishModelArray[N].CBModelEnglishName = "AquaShell Pacific oyster";
                        this.CLIFARMShellfishModelArray[N].CBSpeciesName = this.SGPacificOysterCaption;
                        this.CLIFARMShellfishModelArray[N].CBSpeciesSheetName = this.SGPacificOysterCaption;
                        this.CLIFARMShellfishModelArray[N].CBHintName = (this.SGPacificOysterCaption + " (Crassostrea gigas)");
                        this.CLIFARMShellfishModelArray[N].CBModelCode = 1010;
                        this.CLIFARMShellfishModelArray[N].CBHarvestWeight = 90;
                        break;
                    case 1:
                        this.CLIFARMShellfishModelArray[N].CBModelName = this.SGEasternOysterCaption;
                        this.CLIFARMShellfishModelArray[N].CBModelEnglishName = "AquaShell Eastern oyster";
                        this.CLIFARMShellfishModelArray[N].CBSpeciesName = this.SGEasternOysterCaption;
                        this.CLIFARMShellfishModelArray[N].CBSpeciesSheetName = this.SGEasternOysterCaption;
                        this.CLIFARMShellfishModelArray[N].CBHintName = (this.SGEasternOysterCaption + " (Crassostrea virginica)");
                        this.CLIFARMShellfishModelArray[N].CBModelCode = 1014;
                        this.CLIFARMShellfishModelArray[N].CBHarvestWeight = 90;
                        break;
                    case 2:
                        this.CLIFARMShellfishModelArray[N].CBModelName = this.SGPearlOysterCaption;
                        this.CLIFARMShellfishModelArray[N].CBModelEnglishName = "AquaShell Pearl oyster";
                        this.CLIFARMShellfishModelArray[N].CBSpeciesName = this.SGPearlOysterCaption;
                        this.CLIFARMShellfishModelArray[N].CBSpeciesSheetName = this.SGPearlOysterCaption;
                        this.CLIFARMShellfishModelArray[N].CBHintName = (this.SGPearlOysterCaption + " (Pinctada martensii)");
                        this.CLIFARMShellfishModelArray[N].CBModelCode = 1017;
                        this.CLIFARMShellfishModelArray[N].CBHarvestWeight = 90;
                        break;
                    case 3:
                        this.CLIFARMShellfishModelArray[N].CBModelName = this.SGEuropeanOysterCaption;
                        this.CLIFARMShellfishModelArray[N].CBModelEnglishName = "AquaShell Native oyster";
                        this.CLIFARMShellfishModelArray[N].CBSpeciesName = this.SGEuropeanOysterCaption;
                        this.CLIFARMShellfishModelArray[N].CBSpeciesSheetName = this.SGEuropeanOysterCaption;
                        this.CLIFARMShellfishModelArray[N].CBHintName = (this.SGEuropeanOysterCaption + " (Ostrea edulis)");
                        this.CLIFARMShellfishModelArray[N].CBModelCode = 1018;
                        this.CLIFARMShellfishModelArray[N].CBHarvestWeight = 90;
                        break;
                    case 4:
                        this.CLIFARMShellfishModelArray[N].CBModelName = this.SGBlueMusselCaption;
                        this.CLIFARMShellfishModelArray[N].CBModelEnglishName = "AquaShell Blue mussel";
                        this.CLIFARMShellfishModelArray[N].CBSpeciesName = this.SGBlueMusselCaption;
                        this.CLIFARMShellfishModelArray[N].CBSpeciesSheetName = this.SGBlueMusselCaption;
                        this.CLIFARMShellfishModelArray[N].CBHintName = (this.SGBlueMusselCaption + " (Mytilus edulis)");
                        this.CLIFARMShellfishModelArray[N].CBModelCode = 1020;
                        this.CLIFARMShellfishModelArray[N].CBHarvestWeight = 28;
                        break;
                    case 5:
                        this.CLIFARMShellfishModelArray[N].CBModelName = this.SGMedMusselCaption;
                        this.CLIFARMShellfishModelArray[N].CBModelEnglishName = "AquaShell Med mussel";
                        this.CLIFARMShellfishModelArray[N].CBSpeciesName = this.SGMedMusselCaption;
                        this.CLIFARMShellfishModelArray[N].CBSpeciesSheetName = this.SGMedMusselCaption;
                        this.CLIFARMShellfishModelArray[N].CBHintName = (this.SGMedMusselCaption + " (Mytilus galloprovincialis)");
                        this.CLIFARMShellfishModelArray[N].CBModelCode = 1025;
                        this.CLIFARMShellfishModelArray[N].CBHarvestWeight = 28;
                        break;
                    case 6:
                        this.CLIFARMShellfishModelArray[N].CBModelName = this.SGGoodClamCaption;
                        this.CLIFARMShellfishModelArray[N].CBModelEnglishName = "AquaShell good clam";
                        this.CLIFARMShellfishModelArray[N].CBSpeciesName = this.SGGoodClamCaption;
                        this.CLIFARMShellfishModelArray[N].CBSpeciesSheetName = this.SGGoodClamCaption;
                        this.CLIFARMShellfishModelArray[N].CBHintName = (this.SGGoodClamCaption + " (Tapes decussatus)");
                        this.CLIFARMShellfishModelArray[N].CBModelCode = 1030;
                        this.CLIFARMShellfishModelArray[N].CBHarvestWeight = 15;
                        break;
                    case 7:
                        this.CLIFARMShellfishModelArray[N].CBModelName = this.SGManilaClamCaption;
                        this.CLIFARMShellfishModelArray[N].CBModelEnglishName = "AquaShell Manila clam";
                        this.CLIFARMShellfishModelArray[N].CBSpeciesName = this.SGManilaClamCaption;
                        this.CLIFARMShellfishModelArray[N].CBSpeciesSheetName = this.SGManilaClamCaption;
                        this.CLIFARMShellfishModelArray[N].CBHintName = (this.SGManilaClamCaption + " (Tapes philippinarum)");
                        this.CLIFARMShellfishModelArray[N].CBModelCode = 1031;
                        this.CLIFARMShellfishModelArray[N].CBHarvestWeight = 15;
                        break;
                    case 8:
                        this.CLIFARMShellfishModelArray[N].CBModelName = this.SGGeoduckClamCaption;
                        this.CLIFARMShellfishModelArray[N].CBModelEnglishName = "AquaShell Geoduck clam";
                        this.CLIFARMShellfishModelArray[N].CBSpeciesName = this.SGGeoduckClamCaption;
                        this.CLIFARMShellfishModelArray[N].CBSpeciesSheetName = this.SGGeoduckClamCaption;
                        this.CLIFARMShellfishModelArray[N].CBHintName = (this.SGGeoduckClamCaption + " (Panopea generosa)");
                        this.CLIFARMShellfishModelArray[N].CBModelCode = 1040;
                        this.CLIFARMShellfishModelArray[N].CBHarvestWeight = 200;
                        break;
                    case 9:
                        this.CLIFARMShellfishModelArray[N].CBModelName = this.SGBlueMusselCaption;
                        this.CLIFARMShellfishModelArray[N].CBModelEnglishName = "Blue mussel";
                        this.CLIFARMShellfishModelArray[N].CBSpeciesName = this.SGBlueMusselCaption;
                        this.CLIFARMShellfishModelArray[N].CBSpeciesSheetName = this.SGBlueMusselCaption;
                        this.CLIFARMShellfishModelArray[N].CBHintName = (this.SGBlueMusselCaption + " (Mytilus edulis)");
                        this.CLIFARMShellfishModelArray[N].CBModelCode = 1;
                        this.CLIFARMShellfishModelArray[N].CBHarvestWeight = 28;
                        break;
                    case 10:
                        this.CLIFARMShellfishModelArray[N].CBModelName = this.SGPacificOysterCaption;
                        this.CLIFARMShellfishModelArray[N].CBModelEnglishName = "Pacific oyster";
                        this.CLIFARMShellfishModelArray[N].CBSpeciesName = this.SGPacificOysterCaption;
                        this.CLIFARMShellfishModelArray[N].CBSpeciesSheetName = this.SGPacificOysterCaption;
                        this.CLIFARMShellfishModelArray[N].CBHintName = (this.SGPacificOysterCaption + " (Crassostrea gigas)");
                        this.CLIFARMShellfishModelArray[N].CBModelCode = 2;
                        this.CLIFARMShellfishModelArray[N].CBHarvestWeight = 90;
                        break;
                    default:
                        break;
                }
            }
        }
        
        /// <summary>
        /// Refills CBShellfishSpecies from CLIFARMShellfishModelArray and picks the default
        /// species; FillShellfishModelNames must have run first, and MaxShellfishModelNames bounds
        /// both loops.
        /// </summary>
        private void FillShellfishModelComboBox() {
            string tTip;
            string tSpecModelName = null;
            tTip = null;
            // Clearing first lets this run again without duplicating items.
            this.CBShellfishSpecies.Items.Clear();
            this.CBShellfishSpecies.Text = "";
            for (int N = 0; (N < this.MaxShellfishModelNames); N = (N 
                        + 1)) {
                // Entries with an empty display name are skipped, so a combo item's position can
                // differ from its array index.
                if ((this.CLIFARMShellfishModelArray[N].CBModelName != "")) {
                    this.CBShellfishSpecies.Items.Add(this.CLIFARMShellfishModelArray[N].CBModelName);
                }
            }
            // Items[0] assumes at least one non-empty name was added; with an empty list this
            // index throws.
            tSpecModelName = this.CBShellfishSpecies.Items[0].ToString();
            // The default item is mapped back to the array by name, and the first match wins. For
            // example, Items[0] is entry 0's Pacific oyster caption, so ShellfishSpeciesItemIndex
            // becomes 0 and the Crassostrea gigas hint is used; entry 10 has the same name but
            // this search never reaches it.
            for (int N = 0; (N < this.MaxShellfishModelNames); N = (N + 1)) {
                if ((tSpecModelName == this.CLIFARMShellfishModelArray[N].CBModelName)) {
                    this.ShellfishSpeciesItemIndex = N;
                    tTip = this.CLIFARMShellfishModelArray[N].CBHintName;
                    break;
                }
            }
            // The tooltip shows the hint of the entry chosen as default.
            this.GenericToolTip.SetToolTip(this.CBShellfishSpecies, tTip);
        }
        
        /// <summary>
        /// Builds the seven-entry finfish table in the same way as the shellfish table, replacing
        /// CLIFARMFinfishModelArray and resetting MaxFinfishModelNames; every index from 0 to 6 has
        /// a case.
        /// </summary>
        private void FillFinfishModelNames() {
            this.MaxFinfishModelNames = 7;
            this.CLIFARMFinfishModelArray = new Form1.CLIFARMFinfishModels[this.MaxFinfishModelNames];
            // Fill fish model names
            for (int N = 0; (N < this.MaxFinfishModelNames); N = (N + 1)) {
                this.CLIFARMFinfishModelArray[N] = new Form1.CLIFARMFinfishModels();
                // Setup model names
                this.CLIFARMFinfishModelArray[N].CBModelName = "";
                this.CLIFARMFinfishModelArray[N].CBModelEnglishName = "";
                this.CLIFARMFinfishModelArray[N].CBSpeciesName = "";
                this.CLIFARMFinfishModelArray[N].CBSpeciesSheetName = "";
                this.CLIFARMFinfishModelArray[N].CBHintName = "";
                this.CLIFARMFinfishModelArray[N].CBModelCode = -9999;
                this.CLIFARMFinfishModelArray[N].CBHarvestWeight = -1E+06;
                // The ZRV and FF variants (entries 1, 3 and 6) add a suffix to the caption for
                // their display name but keep the base species name, sheet name and hint, so their
                // combo names stay distinct while the species is shared. Harvest weights are 350
                // for bream and seabass, 5000 for salmon and 400 for tilapia.
                switch (N) {
                    case 0:
                        this.CLIFARMFinfishModelArray[N].CBModelName = this.SGGiltheadCaption;
                        this.CLIFARMFinfishModelArray[N].CBModelEnglishName = "Gilthead bream";
                        this.CLIFARMFinfishModelArray[N].CBSpeciesName = this.SGGiltheadCaption;
                        this.CLIFARMFinfishModelArray[N].CBSpeciesSheetName = this.SGGiltheadCaption;
                        this.CLIFARMFinfishModelArray[N].CBHintName = (this.SGGiltheadCaption + " (Sparus aurata)");
                        this.CLIFARMFinfishModelArray[N].CBModelCode = 2031;
                        this.CLIFARMFinfishModelArray[N].CBHarvestWeight = 350;
                        break;
                    case 1:
                        this.CLIFARMFinfishModelArray[N].CBModelName = (this.SGGiltheadCaption + " (ZRV)");
                        this.CLIFARMFinfishModelArray[N].CBModelEnglishName = "Gilthead bream (ZRV)";
                        this.CLIFARMFinfishModelArray[N].CBSpeciesName = this.SGGiltheadCaption;
                        this.CLIFARMFinfishModelArray[N].CBSpeciesSheetName = this.SGGiltheadCaption;
                        this.CLIFARMFinfishModelArray[N].CBHintName = (this.SGGiltheadCaption + " (Sparus aurata)");
                        this.CLIFARMFinfishModelArray[N].CBModelCode = 2033;
                        this.CLIFARMFinfishModelArray[N].CBHarvestWeight = 350;
                        break;
                    case 2:
                        this.CLIFARMFinfishModelArray[N].CBModelName = this.SGAtlanticSalmonCaption;
                        this.CLIFARMFinfishModelArray[N].CBModelEnglishName = "Atlantic salmon";
                        this.CLIFARMFinfishModelArray[N].CBSpeciesName = this.SGAtlanticSalmonCaption;
                        this.CLIFARMFinfishModelArray[N].CBSpeciesSheetName = this.SGAtlanticSalmonCaption;
                        this.CLIFARMFinfishModelArray[N].CBHintName = (this.SGAtlanticSalmonCaption + " (Salmo salar)");
                        this.CLIFARMFinfishModelArray[N].CBModelCode = 2011;
                        this.CLIFARMFinfishModelArray[N].CBHarvestWeight = 5000;
                        break;
                    case 3:
                        this.CLIFARMFinfishModelArray[N].CBModelName = (this.SGAtlanticSalmonCaption + " (ZRV)");
                        this.CLIFARMFinfishModelArray[N].CBModelEnglishName = "Atlantic salmon (ZRV)";
                        this.CLIFARMFinfishModelArray[N].CBSpeciesName = this.SGAtlanticSalmonCaption;
                        this.CLIFARMFinfishModelArray[N].CBSpeciesSheetName = this.SGAtlanticSalmonCaption;
                        this.CLIFARMFinfishModelArray[N].CBHintName = (this.SGAtlanticSalmonCaption + " (Salmo salar)");
                        this.CLIFARMFinfishModelArray[N].CBModelCode = 2012;
                        this.CLIFARMFinfishModelArray[N].CBHarvestWeight = 5000;
                        break;
                    case 4:
                        this.CLIFARMFinfishModelArray[N].CBModelName = this.SGEuropeanSeaBassCaption;
                        this.CLIFARMFinfishModelArray[N].CBModelEnglishName = "European seabass";
                        this.CLIFARMFinfishModelArray[N].CBSpeciesName = this.SGEuropeanSeaBassCaption;
                        this.CLIFARMFinfishModelArray[N].CBSpeciesSheetName = this.SGEuropeanSeaBassCaption;
                        this.CLIFARMFinfishModelArray[N].CBHintName = (this.SGEuropeanSeaBassCaption + " (Dicentrarchus labrax)");
                        this.CLIFARMFinfishModelArray[N].CBModelCode = 2020;
                        this.CLIFARMFinfishModelArray[N].CBHarvestWeight = 350;
                        break;
                    case 5:
                        this.CLIFARMFinfishModelArray[N].CBModelName = this.SGNileTilapiaCaption;
                        this.CLIFARMFinfishModelArray[N].CBModelEnglishName = "Tilapia";
                        this.CLIFARMFinfishModelArray[N].CBSpeciesName = this.SGNileTilapiaCaption;
                        this.CLIFARMFinfishModelArray[N].CBSpeciesSheetName = this.SGNileTilapiaCaption;
                        this.CLIFARMFinfishModelArray[N].CBHintName = (this.SGNileTilapiaCaption + " (Oreochromis niloticus)");
                        this.CLIFARMFinfishModelArray[N].CBModelCode = 2040;
                        this.CLIFARMFinfishModelArray[N].CBHarvestWeight = 400;
                        break;
                    case 6:
                        this.CLIFARMFinfishModelArray[N].CBModelName = (this.SGNileTilapiaCaption + " (FF)");
                        this.CLIFARMFinfishModelArray[N].CBModelEnglishName = "Tilapia filter feeder";
                        this.CLIFARMFinfishModelArray[N].CBSpeciesName = this.SGNileTilapiaCaption;
                        this.CLIFARMFinfishModelArray[N].CBSpeciesSheetName = this.SGNileTilapiaCaption;
                        this.CLIFARMFinfishModelArray[N].CBHintName = (this.SGNileTilapiaCaption + " (Oreochromis niloticus)");
                        this.CLIFARMFinfishModelArray[N].CBModelCode = 2041;
                        this.CLIFARMFinfishModelArray[N].CBHarvestWeight = 400;
                        break;
                    default:
                        break;
                }
            }
        }
        
        /// <summary>
        /// Repeats the shellfish combo box steps for CBFinfishSpecies: list the non-empty names,
        /// map Items[0] back to FinfishSpeciesItemIndex, and show that entry's hint as the tooltip.
        /// </summary>
        private void FillFinfishModelComboBox() {
            string tTip;
            string tSpecModelName = null;
            tTip = null;
            // Clearing first lets this run again without duplicating items.
            this.CBFinfishSpecies.Items.Clear();
            this.CBFinfishSpecies.Text = "";
            for (int N = 0; (N < this.MaxFinfishModelNames); N = (N 
                        + 1)) {
                if ((this.CLIFARMFinfishModelArray[N].CBModelName != "")) {
                    this.CBFinfishSpecies.Items.Add(this.CLIFARMFinfishModelArray[N].CBModelName);
                }
            }
            // Items[0] throws if no name was added. When the gilthead caption is not empty, it is
            // the default and FinfishSpeciesItemIndex becomes 0; the ZRV entry cannot match
            // because its name carries the suffix.
            tSpecModelName = this.CBFinfishSpecies.Items[0].ToString();
            for (int N = 0; (N < this.MaxFinfishModelNames); N = (N + 1)) {
                if ((tSpecModelName == this.CLIFARMFinfishModelArray[N].CBModelName)) {
                    this.FinfishSpeciesItemIndex = N;
                    tTip = this.CLIFARMFinfishModelArray[N].CBHintName;
                    break;
                }
            }
            this.GenericToolTip.SetToolTip(this.CBFinfishSpecies, tTip);
        }
    }
}
