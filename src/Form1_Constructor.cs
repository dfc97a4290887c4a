    /*
     * Builds the main form and puts it in its starting state. The UI culture is set to en-US
     * first, then the designer controls are created and InitializeFields runs. Next, many
     * localized strings are read from the assembly's embedded "<assembly name>.Form1" resources
     * into string fields, and a few of them are applied to controls. Default model switches and
     * constants are set last. A try/finally with a completion flag disposes the half-built form if
     * any step throws, and the exception still reaches the caller. DisposeComponents separately
     * releases the designer's component container when one exists.
     */
    using System;
    using System.Text;
    using System.Windows.Forms;
    using System.Data;
    using System.Globalization;
    using System.Threading;
    using System.Xml.Serialization;
    using SpreadsheetGear;

    namespace FARM
    {
        public partial class Form1 : Form
        {
            /// <summary>
            /// The steps must run in this order: culture, then controls, then resource strings,
            /// then control texts, then defaults. Each later step depends on an earlier one, so
            /// moving a step up the list can break resource lookup or hit null controls.
            /// </summary>
            public Form1()
            {
                // Stays false unless the last statement of the try block runs, so the finally
                // block can tell a full construction from a failed one.
                bool Constructed = false;
                // There is no catch, so any exception thrown here still propagates out of the
                // constructor after the finally block has run.
                try
                {                  
                    //Launch in US culture for English
                	CultureInfo newCulture = CultureInfo.CreateSpecificCulture("en-US");
                	// Only CurrentUICulture changes, and CurrentCulture is left alone, so number
                	// and date formatting still follows the thread's existing culture. This must
                	// come before the GetString calls below, because GetString without a culture
                	// argument looks up resources for CurrentUICulture and falls back to the
                	// neutral resources.
                	Thread.CurrentThread.CurrentUICulture = newCulture;

                    // Creates the designer controls. It must run before the control Text
                    // assignments further down, which would otherwise dereference null fields.
                    InitializeComponent();
                    InitializeFields();
                    System.Reflection.Assembly thisExe;
                    // This is the assembly that contains this form's code, and its embedded
                    // resources supply every string loaded below.
                    thisExe = System.Reflection.Assembly.GetExecutingAssembly();

                    // The base name is the assembly's simple name plus ".Form1", and it has to
                    // match the manifest name of the embedded resource file. If no matching
                    // resource set exists, the first GetString call throws
                    // MissingManifestResourceException, and the finally block then disposes the
                    // form.
                    System.Resources.ResourceManager resources = new System.Resources.ResourceManager(thisExe.GetName().Name + ".Form1", thisExe);

          			// A key that is absent from the resources makes GetString return null instead
          			// of throwing, so a misspelled key shows up later as missing text, not as an
          			// error here.
          			RunFARMButton = resources.GetString("RUNFARMBUTTON");
					StopFARMButton = resources.GetString("STOPFARMBUTTON");
					ShrimpButton = resources.GetString("SHRIMPBUTTON");
					ShellfishButton = resources.GetString("SHELLFISHBUTTON");
					FinfishButton = resources.GetString("FINFISHBUTTON");
					SeaweedButton = resources.GetString("SEAWEEDBUTTON");
					DepositFeederButton = resources.GetString("DEPOSITFEEDERBUTTON");
					SpeciesOffButton = resources.GetString("SPECIESOFFBUTTON");
					SpeciesOnButton = resources.GetString("SPECIESONBUTTON");
					SpeciesLiveButton = resources.GetString("SPECIESLIVEBUTTON");
					NorthCaption = resources.GetString("NORTH");
					SouthCaption = resources.GetString("SOUTH");
					EastCaption = resources.GetString("EAST");
					WestCaption = resources.GetString("WEST");
					PercentAirCaption = resources.GetString("PERCENTAIRCAPTION");
					TidalRegimeSDCaption = resources.GetString("TIDALREGIMESD");
					TidalRegimeDCaption = resources.GetString("TIDALREGIMED");
					MortalityCaption = resources.GetString("MORTALITYCAPTION");
					SurvivalCaption = resources.GetString("SURVIVALCAPTION");
					// Most of the SG and MB strings from here on are only stored in fields, and
					// none of them is applied to a control in this constructor.
					SGInputSheet1Caption = resources.GetString("SGINPUTSHEET1CAPTION");
					SGInputSheet2Caption = resources.GetString("SGINPUTSHEET2CAPTION");
					SGInputSheet3Caption = resources.GetString("SGINPUTSHEET3CAPTION");
					SGInputSheet4Caption = resources.GetString("SGINPUTSHEET4CAPTION");
					SGInputSheet5Caption = resources.GetString("SGINPUTSHEET5CAPTION");
					SGInputSheet6Caption = resources.GetString("SGINPUTSHEET6CAPTION");
					SGDayCaption = resources.GetString("SGDAYCAPTION");
					SGTemperatureCaption = resources.GetString("SGTEMPERATURECAPTION");
					SGSalinityCaption = resources.GetString("SGSALINITYCAPTION");
					SGChlorophyllCaption = resources.GetString("SGCHLOROPHYLLCAPTION");
					SGPOMCaption = resources.GetString("SGPOMCAPTION");
					SGTPMCaption = resources.GetString("SGTPMCAPTION");
					SGDOCaption = resources.GetString("SGDOCAPTION");
					SGDINCaption = resources.GetString("SGDINCAPTION");
					SGWindSpeedCaption = resources.GetString("SGWINDSPEEDCAPTION");
					// Field names and resource keys do not always match, as here, where the field
					// says SecchiDisk and the key says SECCHIDEPTH. When editing resources, go by
					// the key string, not by the field name.
					SGSecchiDiskCaption = resources.GetString("SGSECCHIDEPTHCAPTION");
					SGPondDataCaption = resources.GetString("SGPONDDATACAPTION");
					SGFarmDataCaption = resources.GetString("SGFARMDATACAPTION");
					SGCultivationDensityCaption = resources.GetString("SGCULTIVATIONDENSITYCAPTION");
					SGDensityUnitsCaption = resources.GetString("SGDENSITYUNITSCAPTION");
					SGPondNumberCaption = resources.GetString("SGPONDNUMBERCAPTION");
					SGFarmNumberCaption = resources.GetString("SGFARMNUMBERCAPTION");
					SGAreaCaption = resources.GetString("SGAREACAPTION");
					SGBoxCaption = resources.GetString("SGBOXCAPTION");
					SGOutputSheet1Caption = resources.GetString("SGOUTPUTSHEET1CAPTION");
					SGLiveWeightCaption = resources.GetString("SGLIVEWEIGHTCAPTION");
					SGLengthCaption = resources.GetString("SGLENGTHCAPTION");
					SGHarvestCaption = resources.GetString("SGHARVESTCAPTION");
					SGTotalPOMCaption = resources.GetString("SGTOTALPOMCAPTION");
					SGSeaweedFoulingCaption = resources.GetString("SGSEAWEEDFOULINGCAPTION");
					SGWeightCaption = resources.GetString("SGWEIGHTCAPTION");
					SGFeedSuppliedCaption = resources.GetString("SGFEEDSUPPLIEDCAPTION");
					SGFoodEatenCaption = resources.GetString("SGFOODEATENCAPTION");
					SGWasteFeedCaption = resources.GetString("SGWASTEFEEDCAPTION");
					SGFishFaecesCaption = resources.GetString("SGFISHFAECESCAPTION");
					SGNH4ExcretionCaption = resources.GetString("SGNH4EXCRETIONCAPTION");
					SGDOConsumptionCaption = resources.GetString("SGDOCONSUMPTIONCAPTION");
					SGDOSaturationCaption = resources.GetString("SGDOSATURATIONCAPTION");
					SGCarapaceLengthCaption = resources.GetString("SGCARAPACELENGTHCAPTION");
					SGTotalLengthCaption = resources.GetString("SGTOTALLENGTHCAPTION");
					SGFoodUptakeCaption = resources.GetString("SGFOODUPTAKECAPTION");
					SGShrimpFaecesCaption = resources.GetString("SGSHRIMPFAECESCAPTION");
					SGFrondLengthCaption = resources.GetString("SGFRONDLENGTHCAPTION");
					SGFreshWeightCaption = resources.GetString("SGFRESHWEIGHTCAPTION");
					SGGPPCaption = resources.GetString("SGGPPCAPTION");
					SGNPPCaption = resources.GetString("SGNPPCAPTION");
					SGDINUptakeCaption = resources.GetString("SGDINUPTAKECAPTION");
					SGO2ProductionCaption = resources.GetString("SGO2PRODUCTIONCAPTION");
					SGTotalPOMLoadCaption = resources.GetString("SGTOTALPOMLOADCAPTION");
					SGBackgroundPOMLoadCaption = resources.GetString("SGBACKGROUNDPOMLOADCAPTION");
					SGAquaCulturePOMLoadCaption = resources.GetString("SGAQUACULTUREPOMLOADCAPTION");
					SGPOMIngestionCaption = resources.GetString("SGPOMINGESTIONCAPTION");
					SGFaecesCaption = resources.GetString("SGFAECESCAPTION");
					SGWetWeightCaption = resources.GetString("SGWETWEIGHTCAPTION");
					SGPacificOysterCaption = resources.GetString("SGPACIFICOYSTERCAPTION");
					SGEasternOysterCaption = resources.GetString("SGEASTERNOYSTERCAPTION");
					SGPearlOysterCaption = resources.GetString("SGPEARLOYSTERCAPTION");
					SGEuropeanOysterCaption = resources.GetString("SGEUROPEANOYSTERCAPTION");
					SGBlueMusselCaption = resources.GetString("SGBLUEMUSSELCAPTION");
					SGMedMusselCaption = resources.GetString("SGMEDMUSSELCAPTION");
					SGGoodClamCaption = resources.GetString("SGGOODCLAMCAPTION");
					SGManilaClamCaption = resources.GetString("SGMANILACLAMCAPTION");
					SGGeoduckClamCaption = resources.GetString("SGGEODUCKCLAMCAPTION");
					SGGiltheadCaption = resources.GetString("SGGILTHEADCAPTION");
					SGAtlanticSalmonCaption = resources.GetString("SGATLANTICSALMONCAPTION");
					// The keys for this line and the next are shortened forms that differ from
					// their field names.
					SGEuropeanSeaBassCaption = resources.GetString("SGEUSEABASSCAPTION");
					SGNileTilapiaCaption = resources.GetString("SGTILAPIACAPTION");
					SGWhiteShrimpCaption = resources.GetString("SGWHITESHRIMPCAPTION");
					SGWingedKelpCaption = resources.GetString("SGWINGEDKELPCAPTION");
					SGCaliforniaSeaCucumberCaption = resources.GetString("SGCALCUCUMBERCAPTION");
					SGSummarySheet1Caption = resources.GetString("SGSUMMARYSHEET1CAPTION");
					SGSummarySheet2Caption = resources.GetString("SGSUMMARYSHEET2CAPTION");
					SGSummarySheet3Caption = resources.GetString("SGSUMMARYSHEET3CAPTION");
					SGSectionCaption = resources.GetString("SGSECTIONCAPTION");
					SGSeedCaption = resources.GetString("SGSEEDCAPTION");
					SGTPPCaption = resources.GetString("SGTPPCAPTION");
					SGAPPCaption = resources.GetString("SGAPPCAPTION");
					SGRevenueCaption = resources.GetString("SGREVENUECAPTION");
					SGCostCaption = resources.GetString("SGCOSTCAPTION");
					SGProfitCaption = resources.GetString("SGPROFITCAPTION");
					SGIndividualWeightCaption = resources.GetString("SGINDIVIDUALWEIGHTCAPTION");
					SGFeedCaption = resources.GetString("SGFEEDCAPTION");
					SGFCRCaption = resources.GetString("SGFCRCAPTION");
					SGFeedCostCaption = resources.GetString("SGFEEDCOSTCAPTION");
					SGSeedCostCaption = resources.GetString("SGSEEDCOSTCAPTION");
					SGEnergyCostCaption  = resources.GetString("SGENERGYCOSTCAPTION");
					SGTotalCostCaption  = resources.GetString("SGTOTALCOSTCAPTION");
					SGInflowCaption = resources.GetString("SGINFLOWCAPTION");
					SGFARMCaption = resources.GetString("SGFARMCAPTION");
					SGOutFlowCaption = resources.GetString("SGOUTFLOWCAPTION");
					SGP90AmmoniaCaption = resources.GetString("SGP90AMMONIACAPTION");
					SGP90ChlorophyllCaption = resources.GetString("SGP90CHLCAPTION");
					SGP10DOCaption = resources.GetString("SGP10DOCAPTION");
					SGASSETSCaption = resources.GetString("SGASSETSCAPTION");
					SGPrecautionaryCaption = resources.GetString("SGPRECAUTIONARYCAPTION");
					SGWithDispersionCaption = resources.GetString("SGWITHDISPERSIONCAPTION");
					SGTotalTonCarbonCaption = resources.GetString("SGTOTALTONCARBONCAPTION");
					SGAnnualizedTonCCaption = resources.GetString("SGANNUALIZEDTONCCAPTION");
					SGAnnualizedPerAreaCaption = resources.GetString("SGANUALIZEDPERAREACAPTION");
					SGOrganicEnrichmentCaption = resources.GetString("SGORGANICENRICHMENTCAPTION");
					SGTotalTonDWCaption = resources.GetString("SGTOTALTONDWCAPTION");
					SGAnnualizedTonDWCaption = resources.GetString("SGANNUALIZEDTONDWCAPTION");
					SGAnnualizedTonAreaCaption = resources.GetString("SGANNUALIZEDTONAREACAPTION");
					SGSedimentationCaption = resources.GetString("SGSEDIMENTATIONCAPTION");
					SGTotalNaturalSedCaption = resources.GetString("SGTOTALNATURALSEDCAPTION");
					// These file, form-name, save-prompt and error strings are kept for use
					// elsewhere in the class and are not shown on any control here.
					DefaultFileName = resources.GetString("DEFAULTFILENAME");
					PondFormName = resources.GetString("PONDFORMNAME");
					FARMFormName = resources.GetString("FARMFORMNAME");
					FARMSaveOnExit = resources.GetString("FARMSAVEONEXIT");
					GlobalUndefinedCaption = resources.GetString("GLOBALUNDEFINEDCAPTION");
					FARMSaveShellfishOutputs = resources.GetString("FARMSAVESHELLFISHOUTPUTS");
					FARMSaveFinfishOutputs = resources.GetString("FARMSAVEFINFISHOUTPUTS");					
					FARMSaveShrimpOutputs = resources.GetString("FARMSAVESHRIMPOUTPUTS");
					FARMSaveSeaweedOutputs = resources.GetString("FARMSAVESEAWEEDOUTPUTS");
					FARMSaveDepositFeederOutputs = resources.GetString("FARMSAVEDEPOSITFEEDEROUTPUTS");
					WebSiteButton =  resources.GetString("WEBSITEBUTTON");
					FARMMessage =  resources.GetString("FARMMESSAGE");
					FARMLoadError1 =  resources.GetString("FARMLOADERROR1");
					FARMLoadError2S =  resources.GetString("FARMLOADERROR2S");
					FARMLoadError2P =  resources.GetString("FARMLOADERROR2P");
					FARMLoadError3 =  resources.GetString("FARMLOADERROR3");
					FARMTideReadError =  resources.GetString("FARMTIDEREADERROR");
					FARMExcelError =  resources.GetString("FARMEXCELERROR");
					FarmTypeUndefined =  resources.GetString("FARMTYPEUNDEFINED");
					FarmTypeOnshore =  resources.GetString("FARMTYPEONSHORE");
					FarmTypeOffshore =  resources.GetString("FARMTYPEOFFSHORE");
					MBFoodSupplyCaption = resources.GetString("MBFOODSUPPLYCAPTION");
					MBFoodEatenCaption = resources.GetString("MBFOODEATENCAPTION");
					MBFaecesCaption = resources.GetString("MBFAECESCAPTION");
					// The field drops the MB prefix that its resource key carries, unlike its
					// neighbours.
					FoodWasteCaption = resources.GetString("MBFOODWASTECAPTION");
					MBFCREconomicCaption = resources.GetString("MBFCRECONOMICCAPTION");
					MBFCRBiologicalCaption = resources.GetString("MBFCRBIOLOGICALCAPTION");
					MBFishProductionCaption = resources.GetString("MBFISHPRODUCTIONCAPTION");
					MBShrimpProductionCaption = resources.GetString("MBSHRIMPPRODUCTIONCAPTION");
					MBExcretionCaption = resources.GetString("MBEXCRETIONCAPTION");
					MBRespirationCaption = resources.GetString("MBRESPIRATIONCAPTION");
					MBSeaweedExudationCaption = resources.GetString("MBEXUDATIONCAPTION");
					MBSeaweedNPPCaption = resources.GetString("MBSEAWEEDNPPCAPTION");
					MBSeaweedOxygenCaption = resources.GetString("MBSEAWEEDOXYGENCAPTION");
					MBSeaweedNetNUptakeCaption = resources.GetString("MBNETNUPTAKECAPTION");
					MBNitrogenUptakeCaption = resources.GetString("MBNITROGENUPTAKECAPTION");
					MBSeaweedIndicatorsCaption = resources.GetString("MBSEAWEEDKEYINDICATORSCAPTION");
					MBIndicatorTitle1Caption = resources.GetString("MBINDICATORTITLE1CAPTION");
					MBIndicatorTitle2Caption = resources.GetString("MBINDICATORTITLE2CAPTION");
					MBIndicatorTitle3Caption = resources.GetString("MBINDICATORTITLE3CAPTION");
					MBIndicatorTitle4Caption = resources.GetString("MBINDICATORTITLE4CAPTION");
					MBIndicatorTitle5Caption = resources.GetString("MBINDICATORTITLE5CAPTION");
					MBGrossUptakeCaption = resources.GetString("MBGROSSUPTAKECAPTION");
					MBNetUptakeCaption = resources.GetString("MBNETUPTAKECAPTION");
					MBAlgalGrowthCaption = resources.GetString("MBALGALGROWTHCAPTION");
					MBNDissolutionCaption = resources.GetString("MBNDISSOLUTIONCAPTION");
					MBSedimentPOMCaption = resources.GetString("MBSEDIMENTPOMCAPTION");
					MBNRegenerationCaption = resources.GetString("MBNREGENERATIONCAPTION");
					MBASSETSChlCaption = resources.GetString("MBASSETSCHLCAPTION");
					MBASSETSDOCaption = resources.GetString("MBASSETSDOCAPTION");
					MBASSETSScoreCaption = resources.GetString("MBASSETSSCORECAPTION");
					MBOutflowCaption = resources.GetString("MBOUTFLOWCAPTION");
					MBOutflowNH4Caption = resources.GetString("MBOUTFLOWNH4CAPTION");
					MBOutflowNpartCaption = resources.GetString("MBOUTFLOWNPARTCAPTION");
					MBOutflowChlCaption = resources.GetString("MBOUTFLOWCHLCAPTION");
					MBWaterExchangeCaption = resources.GetString("MBWATEREXCHANGECAPTION");
					MBSedimentLoadCaption = resources.GetString("MBSEDIMENTLOADCAPTION");
					MBWasteFeedLoadCaption = resources.GetString("MBWASTEFEEDLOADCAPTION");
					MBDissolvedNutrientsCaption = resources.GetString("MBDISSOLVEDNUTRIENTSCAPTION");
					MBDaysCaption = resources.GetString("MBDAYSCAPTION");
					MBDepositFeederPOMTitleCaption = resources.GetString("MBDEPOSITFEEDERPOMTITLECAPTION");
					MBPopulationEquivalentsCaption = resources.GetString("MBPOPULATIONEQUIVALENTSCAPTION");
					MBDepositFeederPONIngestionCaption = resources.GetString("MBDEPOSITFEEDERPONINGESTIONCAPTION");
					MBNRemovalCaption = resources.GetString("MBNREMOVALCAPTION");
					MBSimpleMortalityCaption = resources.GetString("MBSIMPLEMORTALITYCAPTION");
					MBMassBalanceCaption = resources.GetString("MBMASSBALANCECAPTION");
					MBParametersCaption = resources.GetString("MBPARAMETERSCAPTION");
					MBDensityCaption = resources.GetString("MBDENSITYCAPTION");
					MBCultivationCaption = resources.GetString("MBCULTIVATIONCAPTION");
					MBIncomeCaption = resources.GetString("MBINCOMECAPTION");
					MBDepositFeederFarmingIncomeCaption = resources.GetString("MBDEPOSITFEEDERFARMINGINCOMECAPTION");
					MBNutrientTreatmentIncomeCaption = resources.GetString("MBNUTRIENTTREATMENTINCOMECAPTION");
					MBTotalIncomeCaption = resources.GetString("MBTOTALINCOMECAPTION");
					MBGrossPOCLoadPerSquareMeterCaption = resources.GetString("MBGROSSPOCLOADPERSQUAREMETERCAPTION");
					MBPOCRemovalPerSquareMeterCaption = resources.GetString("MBPOCREMOVALPERSQUAREMETERCAPTION");
					// The key contains POC while the field name does not.
					MBNetLoadPerSquareMeterCaption = resources.GetString("MBNETPOCLOADPERSQUAREMETERCAPTION");
					MBSedimentLoadCapitalCaption = resources.GetString("MBSEDIMENTLOADCAPITALCAPTION");


					// From here on, stored strings are written into controls, which exist by now
					// because InitializeComponent has run.
					RunFARMModel.Text = RunFARMButton;
					// Each species tab switch starts labelled with its species caption followed by
					// the off caption. For example, with captions A and B the text becomes "A B".
					// A null caption counts as an empty string in the concatenation, leaving a
					// stray space.
					TabSwitchShellfish.Text = ShellfishButton + " " + SpeciesOffButton;
					TabSwitchFinfish.Text = FinfishButton + " " + SpeciesOffButton;
					TabSwitchShrimp.Text = ShrimpButton + " " + SpeciesOffButton;
					TabSwitchSeaweed.Text = SeaweedButton + " " + SpeciesOffButton;
					TabSwitchDepositFeeder.Text = DepositFeederButton + " " + SpeciesOffButton;
					// These two labels must agree with LatNorth = true and LongEast = false, set
					// further down. Change both places together.
					LBLLatDir.Text = NorthCaption;
                    LBLLongDir.Text = WestCaption;
					
               		LBLPercentAir.Text = PercentAirCaption;
			        // The tide combo box starts showing the TIDALREGIMESD caption.
			        CBTide.Text = TidalRegimeSDCaption;

					// The += appends to whatever text the designer assigned, giving for example
					// "Seed cost (USD)" if the designer text were "Seed cost". The currency code
					// is fixed here and is not read from the resources.
					LBLShellfishSeedCost.Text += " (" + "USD" + ")"; 
					LBLShellfishSalePrice.Text += " (" + "USD" + ")";
                    // Unlike the cost labels, each mortality label's designer text is fully
                    // replaced, not extended.
                    LBLShellfishMortality.Text = MortalityCaption;
                    LBLFinfishFeedCost.Text += " (" + "USD" + ")";
                    LBLFinfishSeedCost.Text += " (" + "USD" + ")";
                    LBLFinfishSalePrice.Text += " (" + "USD" + ")";
                    LBLFinfishMortality.Text = MortalityCaption;
                    LBLShrimpFeedCost.Text += " (" + "USD" + ")";
                    LBLShrimpSeedCost.Text += " (" + "USD" + ")";
                    LBLShrimpSalePrice.Text += " (" + "USD" + ")";
                    LBLShrimpMortality.Text = MortalityCaption;					
                    LBLSeaweedSeedCost.Text += " (" + "USD" + ")";
                    LBLSeaweedSalePrice.Text += " (" + "USD" + ")";
                    LBLSeaweedMortality.Text = MortalityCaption;
                    LBLDepositFeederSeedCost.Text += " (" + "USD" + ")";
                    LBLDepositFeederSalePrice.Text += " (" + "USD" + ")";
                    LBLDepositFeederMortality.Text = MortalityCaption;

                    LastFileLoaded = "";
     
                    // The run-state flags start as never-run and not running.
                    EnableFullUse = true;
                    ModelZeroRuns = true;
                    ModelRunning = false;
                    // The hemisphere defaults match the direction labels set above.
                    LatNorth = true;
                    LongEast = false;
                    // Model Enable/Disable
                    EnablePrimaryProduction = true;
                    // Primary production starts switched on, and the dissolved-oxygen effect on
                    // growth starts switched off.
                    EnableDOGrowthEffect = false;

                    // Shrimp and fish both start in on-demand feeding mode.
                    FeedShrimpOnDemand = true;
                    FeedFishOnDemand = true;

                    // Mortality starts enabled for all five species groups, matching the five
                    // mortality labels set above.
                    EnableShrimpMortality = true;
                    EnableShellfishMortality = true;
                    EnableFinfishMortality = true;
                    EnableSeaweedMortality = true;
                    EnableDepositFeederMortality = true;
					
					//Excel sheet start
					FirstDataRow = 3;       //Excel cell A3
					// The row cap takes whatever DaysPerYear holds at this point, so that field
					// must already be set by the time this line runs.
					MaxInputDataRows = DaysPerYear; //Maximum number of daily rows per input file
										
					//Min farm and box sizes
					MinimumFarmWidth = 1.0;
					// The minimum dimensions are doubles. Width and length start at 1.0 and depth
					// at 0.1.
					MinimumFarmLength = 1.0;
					MinimumFarmDepth = 0.1;
					// Even the box count is held as a double, set to 1.0.
					MinimumNumberOfBoxes = 1.0;


                    //Codes for which species modules are activated
                    ShellfishCode = 0;
                    // The five species codes (0, 100, 1000, 10000 and 20000) are all different
                    // values. Any new code should differ from these as well.
                    FinfishCode = 1000;
                    ShrimpCode = 100;
                    SeaweedCode = 10000;
                    DepositFeederCode = 20000;

					//Shrimp module version
					ShrimpModelCode = 10001;
					
                    // Both feed-optimization fields start at the same value, -9999.
                    ShrimpFeedOptimization = -9999;
                    FishFeedOptimization = -9999;

                    // This must stay the final statement of the try block, or a failure after it
                    // would go unnoticed by the finally block.
                    Constructed = true;
                }
                finally
                {
                    // True only when an earlier statement threw, because the flag is set just
                    // before the try block ends.
                    if (!Constructed)
                    {
                        // Calls the Form base class's Dispose(bool) directly, skipping any
                        // override in this class, to release the window handle and the controls
                        // already created. The original exception then continues to the code that
                        // tried to construct the form.
                        base.Dispose(true);
                    }
                }
            }

            /// <summary>
            /// Releases the designer-created component container and everything registered in it.
            /// </summary>
            private void DisposeComponents()
            {
                // The null check makes this a no-op when no container was ever created.
                if (components != null)
                {
                    components.Dispose();
                }
            }
        }
    }
