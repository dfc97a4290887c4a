/*
 * Simulates a shellfish culture hour by hour across the farm boxes, then reports it daily and at
 * the end of the run. InitialiseShellfish picks the species group, resets the run totals and
 * builds the culture state. StockShellfish seeds fouling in every box. ShellfishHour grows each
 * box's animals from that box's water and adds their fluxes to the shared step totals and the run
 * totals. EndShellfishDay writes one sheet row and one chart point per box, and
 * WriteShellfishResults turns the run totals into the summary sheet and the mass-balance labels.
 */
using System;
using System.Windows.Forms;
using SpreadsheetGear;

namespace FARM
{
    public partial class Form1 : Form
    {
        // Shellfish groups, indexed oyster, mussel, clam
        private const int OysterGroup = 0, MusselGroup = 1, ClamGroup = 2;
        /// <summary>
        /// Each per-group array holds three entries in the order of the group constants above, so a
        /// new group means extending every one of them. The tissue fraction turns total fresh
        /// weight into dry tissue: a 50 g oyster has 50 × 0.02 = 1 g DW.
        /// </summary>
        private static readonly double[] ShellfishTissueFraction = { 0.02, 0.035, 0.03 };     // g tissue DW per g TFW
        private static readonly double[] ShellfishOptimumTemperature = { 22, 16, 20 };         // °C
        private static readonly double[] ShellfishTemperatureWidth = { 10, 8, 9 };            // °C
        private static readonly double[] ShellfishMinimumSalinity = { 10, 12, 15 };
        /// <summary>
        /// Clearance scales with dry weight to ClearanceExponent: a 1 g DW oyster clears at most
        /// 5.0 L h-1, and a 2 g DW oyster about 5.0 × 2^0.58 ≈ 7.5 L h-1.
        /// </summary>
        private static readonly double[] ShellfishMaximumClearance = { 5.0, 4.0, 2.5 };      // L h-1 (g DW)^-0.58
        /// <summary>
        /// Above this TPM, clearance falls as threshold/TPM and rejection rises as 1 −
        /// threshold/TPM. At 30 mg L-1 an oyster clears half its maximum and rejects half of what
        /// it filters.
        /// </summary>
        private static readonly double[] ShellfishTPMThreshold = { 15, 10, 12 };              // mg L-1
        private static readonly double[] ShellfishLengthCoefficient = { 0.09, 0.10, 0.16 };   // W = aL·L³, L in cm
        private const double ShellfishAbsorptionEfficiency = 0.6;
        private const double ShellfishMaximumAbsorption = 0.4;      // mg C h-1 (g DW)^-0.75
        private const double ShellfishBasalRespiration = 0.05;      // mg C h-1 (g DW)^-0.75
        private const double ShellfishActivityRespiration = 0.2;    // share of the absorbed C
        /// <summary>
        /// Basal respiration is scaled by exp(0.07 × (T − 15)), which gives 1 at 15 °C and about
        /// 2.01 at 25 °C.
        /// </summary>
        private const double ShellfishRespirationReference = 15;    // °C
        private const double RespirationTemperatureCoefficient = 0.07;  // °C-1
        private const double ClearanceExponent = 0.58;
        private const double MetabolicExponent = 0.75;
        /// <summary>
        /// Detritus enters ingestion at full weight but counts for only a fifth in the food limit
        /// on absorption.
        /// </summary>
        private const double DetritusQuality = 0.2;
        private const double PhytoplanktonCarbonPerChlorophyll = 50;    // µg C per µg Chl
        private const double PhytoplanktonMatterPerChlorophyll = 0.125; // mg organic matter per µg Chl
        private const double DetritusCarbonFraction = 0.4;
        /// <summary>
        /// The cap is reached at ten times the TPM threshold, so at least a tenth of filtered
        /// matter is ingested whenever clearance is above zero.
        /// </summary>
        private const double MaximumRejection = 0.9;
        private const double TissueCarbonFraction = 0.4;            // g C per g DW
        private const double CarbonPerNitrogen = 5.68;
        /// <summary>
        /// A 5 g seed never falls below 0.5 g, however long respiration exceeds absorption.
        /// </summary>
        private const double ShellfishMinimumWeightFraction = 0.1;  // of the seed weight
        // Seaweed fouling on intertidal culture (g DW m-2)
        private const double FoulingInitialBiomass = 1;
        /// <summary>
        /// Fouling grows logistically toward FoulingCapacity at this daily rate, which
        /// ShellfishHour applies in hourly slices.
        /// </summary>
        private const double FoulingGrowthRate = 0.05;               // d-1
        private const double FoulingCapacity = 500;
        /// <summary>
        /// At 250 g DW m-2 fouling halves clearance; at the 500 capacity clearance falls to a
        /// third.
        /// </summary>
        private const double FoulingHalfClearance = 250;
        private const double FoulingOptimumTemperature = 10, FoulingTemperatureWidth = 6;

        /// <summary>
        /// Set in InitialiseShellfish from the model code; it indexes every per-group array.
        /// </summary>
        private int ShellfishGroup;
        private CultureState ShellfishCulture;
        /// <summary>
        /// Fouling biomass per box. A new array is all zeros, and zero biomass never grows because
        /// growth is proportional to it, so StockShellfish has to seed it.
        /// </summary>
        private double[] ShellfishFouling;
        // Population totals over the run (g)
        private double ShellfishPhytoplanktonCarbon, ShellfishDetritalCarbon, ShellfishExcretedNitrogen, ShellfishBiodepositCarbon, ShellfishDeadNitrogen;

        /// <summary>
        /// The listed codes map to mussel or clam; any other code, including an unknown one, falls
        /// to the oyster group rather than failing.
        /// </summary>
        private static int GetShellfishGroup(int modelCode)
        {
            switch (modelCode)
            {
                case 1020:
                case 1025:
                case 1:
                    return MusselGroup;
                case 1030:
                case 1031:
                case 1040:
                    return ClamGroup;
                default:
                    return OysterGroup;     // 1010, 1014, 1017, 1018, 2
            }
        }

        /// <summary>
        /// Inverts W = aL·L³. For a 9 g oyster, 9 / 0.09 = 100, whose cube root is 4.64 cm; a
        /// weight of 0 gives length 0.
        /// </summary>
        private double ShellfishLength(double weight)
        {
            return Math.Pow(weight / ShellfishLengthCoefficient[ShellfishGroup], 1.0 / 3);
        }

        private unsafe void InitialiseShellfish()
        {
            // The group is set first because the seed length shown at the end is derived through
            // it.
            ShellfishGroup = GetShellfishGroup(ShellfishModelCode);
            WriteShellfishOutputHeaders();
            SetShellfishSummary();
            ClearShellfishOutputs();
            ShellfishCulture = CreateCulture(ShellfishStartTime, ShellfishRunTime, ShellfishInitialWeight, ShellfishHarvestWeight,
                ShellfishPercentageCycleMortality, EnableShellfishMortality, ShellfishDensityArray, ShellfishHabitatArray, ShellfishOutputWS, WSShellfishChart);
            ShellfishFouling = new double[NumberOfBoxes];
            // The run totals are zeroed so that a second run does not add to the first.
            ShellfishPhytoplanktonCarbon = 0;
            ShellfishDetritalCarbon = 0;
            ShellfishExcretedNitrogen = 0;
            ShellfishBiodepositCarbon = 0;
            ShellfishDeadNitrogen = 0;

            PBShellfishProgress.Value = 0;
            // The maximum is kept at least 1 so that a zero run time still leaves the bar a valid
            // range; EndShellfishDay clamps Value to it.
            PBShellfishProgress.Maximum = Math.Max(ShellfishRunTime, 1);
            ShowModelSpecs(EBShellfishTimestep, EBShellfishBoxVolume, EBShellfishFarmVolume, EBTotalShellfishTimesteps, ShellfishRunTime);
            GBShellfishModelSpecs.Visible = true;
            EBShellfishSeedLength.Text = ShellfishLength(ShellfishInitialWeight).ToString("0.00");
        }

        private void StockShellfish()
        {
            for (int box = 0; box < NumberOfBoxes; box++)
            {
                // This must follow InitialiseShellfish, which allocates the array. Each stocking
                // restarts every box from FoulingInitialBiomass.
                ShellfishFouling[box] = FoulingInitialBiomass;
            }
        }

        // One hour of the shellfish in a box: clearance, feeding, respiration and growth (per individual), their fluxes (× N)
        private void ShellfishHour(int box, double temperature, double salinity, bool immersed)
        {
            CultureState culture = ShellfishCulture;
            int group = ShellfishGroup;
            double tissueFraction = ShellfishTissueFraction[group];
            // A 50 g oyster gives 1 g DW; all the physiology below works in dry weight.
            double dryWeight = tissueFraction * culture.Weight[box];
            double count = culture.Count[box];
            double tpm = BoxTPM[box];
            double fT = TemperatureLimitation(temperature, ShellfishOptimumTemperature[group], ShellfishTemperatureWidth[group]);
            // A TPM of zero or below skips the division and leaves clearance unlimited by
            // particles.
            double fTPM = (tpm > 0) ? Math.Min(1, ShellfishTPMThreshold[group] / tpm) : 1;
            // For an oyster at 20 mg L-1, 1 − 15/20 = 0.25 rejected; below the threshold the Max
            // clamps it to 0.
            double rejection = (tpm > 0) ? Math.Min(MaximumRejection, Math.Max(0, 1 - ShellfishTPMThreshold[group] / tpm)) : 0;

            bool fouled = UseSeaweedFouling && UseIntertidalCulture;
            double clearance = 0;                                   // L h-1
            // While emersed, clearance stays 0, so ingestion and absorption are 0 but basal
            // respiration still draws weight down.
            if (immersed)
            {
                clearance = ShellfishMaximumClearance[group] * Math.Pow(dryWeight, ClearanceExponent) * fT
                    * Math.Min(1, salinity / ShellfishMinimumSalinity[group]) * fTPM;
                if (fouled)
                {
                    // Clearance is cut using the biomass before this hour's growth. Fouling grows
                    // only while immersed and only when both fouling and intertidal culture are
                    // on.
                    clearance /= 1 + ShellfishFouling[box] / FoulingHalfClearance;
                    double biomass = ShellfishFouling[box];
                    ShellfishFouling[box] += FoulingGrowthRate * TemperatureLimitation(temperature, FoulingOptimumTemperature, FoulingTemperatureWidth)
                        * biomass * (1 - biomass / FoulingCapacity) / HoursPerDay;
                }
            }

            // At 4 µg Chl L-1 this gives 4 × 50 / 1000 = 0.2 mg C L-1.
            double phytoplanktonCarbon = BoxChlorophyll[box] * PhytoplanktonCarbonPerChlorophyll / 1000;   // mg C L-1
            // The organic matter in phytoplankton is removed from POM first. With POM 2.6 and Chl
            // 4: 2.6 − 0.5 = 2.1, giving 0.84 mg C L-1; if chlorophyll accounts for all of the
            // POM, the result is floored at 0.
            double detritalCarbon = Math.Max(0, BoxPOM[box] - BoxChlorophyll[box] * PhytoplanktonMatterPerChlorophyll) * DetritusCarbonFraction;
            double usableCarbon = phytoplanktonCarbon + DetritusQuality * detritalCarbon;
            double phytoplanktonIngested = clearance * phytoplanktonCarbon * (1 - rejection);    // mg C h-1
            double detritusIngested = clearance * detritalCarbon * (1 - rejection);
            double rejected = clearance * (phytoplanktonCarbon + detritalCarbon) * rejection;
            double foodLimit = clearance * usableCarbon * ShellfishAbsorptionEfficiency * (1 - rejection);
            double animalLimit = ShellfishMaximumAbsorption * Math.Pow(dryWeight, MetabolicExponent) * fT;
            // This harmonic combination lies below both limits and is 0 when either is 0. With a
            // 1.104 food limit and a 0.4 animal limit: 1.104 × 0.4 / 1.504 ≈ 0.294 mg C h-1. The
            // guard avoids 0/0 when nothing is cleared and the animal limit is also 0.
            double absorbed = (foodLimit + animalLimit > 0) ? foodLimit * animalLimit / (foodLimit + animalLimit) : 0;
            // Faeces takes all ingested carbon not absorbed, including the unusable four fifths of
            // detritus.
            double faeces = phytoplanktonIngested + detritusIngested - absorbed;
            // At 15 °C a 1 g DW oyster absorbing 0.294 respires 0.05 + 0.2 × 0.294 ≈ 0.109 mg C
            // h-1.
            double respiration = ShellfishBasalRespiration * Math.Pow(dryWeight, MetabolicExponent)
                * Math.Exp(RespirationTemperatureCoefficient * (temperature - ShellfishRespirationReference))
                + ShellfishActivityRespiration * absorbed;

            // Hourly per-animal rates are multiplied by the count and by HoursPerDay to express
            // them per day. Empty boxes (count 0) add nothing but still update their weight.
            StepClearance += count * clearance * HoursPerDay / 1000;                              // m3 d-1
            StepDINSource += count * respiration / CarbonPerNitrogen * HoursPerDay / 1000;       // g N d-1
            StepDOSink += count * respiration * OxygenPerCarbon * HoursPerDay / 1000;            // g O2 d-1

            // Run totals add one hour's flux per call, converted from mg to g.
            ShellfishPhytoplanktonCarbon += count * phytoplanktonIngested / 1000;
            ShellfishDetritalCarbon += count * detritusIngested / 1000;
            ShellfishExcretedNitrogen += count * respiration / CarbonPerNitrogen / 1000;
            ShellfishBiodepositCarbon += count * (faeces + rejected) / 1000;

            // Net carbon in mg goes to g C and then to g DW. (0.294 − 0.109) / 1000 / 0.4 ≈
            // 0.00046 g DW per hour, or about 0.023 g of fresh weight for an oyster.
            dryWeight += (absorbed - respiration) / 1000 / TissueCarbonFraction;
            culture.Weight[box] = Math.Max(dryWeight / tissueFraction, ShellfishMinimumWeightFraction * culture.InitialWeight);
        }

        private void EndShellfishDay(int t, int dayOfYear)
        {
            CultureState culture = ShellfishCulture;
            int row = 2 + t - ShellfishRowOffset;
            ShellfishOutputWS.GetLock();
            try
            {
                for (int box = 0; box < NumberOfBoxes; box++)
                {
                    // Dead nitrogen uses the weight after the day's growth: 100 dead at 50 g give
                    // 5000 × 0.02 × 0.4 / 5.68 ≈ 7.04 g N.
                    ShellfishDeadNitrogen += culture.DayDead[box] * culture.Weight[box] * ShellfishTissueFraction[ShellfishGroup]
                        * TissueCarbonFraction / CarbonPerNitrogen;
                    // Empty boxes write 0 weight and 0 length, and they add no chart point, so the
                    // growth line has no drops to zero.
                    bool empty = culture.IsEmpty(box);
                    double weight = empty ? 0 : culture.Weight[box];
                    WriteDayRow(culture.Sheets[box], row, dayOfYear, weight, empty ? 0 : ShellfishLength(weight), culture.DayHarvestKg[box],
                        DailyWater(WaterChlorophyll, box), DailyWater(WaterPOM, box), DailyWater(WaterTPM, box),
                        DailyWater(WaterDO, box), DailyWater(WaterDIN, box));
                    if (UseSeaweedFouling)
                    {
                        // Column 9 is written only when fouling is modelled.
                        culture.Sheets[box].Cells[row, 9].Value = ShellfishFouling[box];
                    }
                    if (!empty)
                    {
                        culture.Lines[box].Points.AddXY(StartTime + t, weight);
                    }
                }
            }
            finally
            {
                // The lock is released even if a cell write throws.
                ShellfishOutputWS.ReleaseLock();
            }
            // Clamped because a ProgressBar throws when Value exceeds Maximum.
            PBShellfishProgress.Value = Math.Min(culture.DaysRun, PBShellfishProgress.Maximum);
        }

        private void WriteShellfishResults()
        {
            CultureState culture = ShellfishCulture;
            // CloseCulture runs before any of the culture's harvest, final-weight or day counts
            // are read.
            CloseCulture(culture);
            int boxes = NumberOfBoxes;
            double meanWeight = 0, meanLength = 0, meanDensity = 0;
            for (int box = 0; box < boxes; box++)
            {
                // Seed mass is the initial count × the initial weight in g, divided by 1000 to
                // give kg. The row divides again to give tonnes, and gives prices per kg as k$.
                double seedKg = culture.InitialCount[box] * culture.InitialWeight / 1000;
                double harvestKg = culture.HarvestKg[box];
                double length = ShellfishLength(culture.FinalWeight[box]);
                WriteSummaryRow(ShellfishSummaryWS, box + 2, seedKg / 1000, harvestKg / 1000, (seedKg > 0) ? harvestKg / seedKg : 0,
                    harvestKg * ShellfishSalePrice / 1000, seedKg * ShellfishSeedCost / 1000, (harvestKg * ShellfishSalePrice - seedKg * ShellfishSeedCost) / 1000,
                    (culture.Area[box] > 0) ? harvestKg / culture.Area[box] : 0, culture.FinalWeight[box], length);
                // These are plain averages over boxes, so empty boxes pull the means down.
                meanWeight += culture.FinalWeight[box] / boxes;
                meanLength += length / boxes;
                meanDensity += culture.Density[box] / boxes;
            }
            double totalSeedKg = SeedKg(culture);
            double totalHarvestKg = Total(culture.HarvestKg);
            double revenue = totalHarvestKg * ShellfishSalePrice / 1000;          // k$
            double totalArea = Total(culture.Area);
            // The totals row sits just below the last box row (box rows are 2 to boxes + 1).
            // Ratios and yield are guarded to 0 when seed or area is 0.
            WriteSummaryRow(ShellfishSummaryWS, boxes + 2, totalSeedKg / 1000, totalHarvestKg / 1000, (totalSeedKg > 0) ? totalHarvestKg / totalSeedKg : 0,
                revenue, totalSeedKg * ShellfishSeedCost / 1000, revenue - totalSeedKg * ShellfishSeedCost / 1000,
                (totalArea > 0) ? totalHarvestKg / totalArea : 0, meanWeight, meanLength);
            WriteBiodepositionSummary(ShellfishSummaryWS, ShellfishBiodepositCarbon, POMShellfishSettleableFraction, culture);

            EBShellfishFinalWeight.Text = meanWeight.ToString("0.00");
            EBShellfishFinalShellLength.Text = meanLength.ToString("0.00");
            EBFinalShellLength.Text = meanLength.ToString("0.00");

            // Mass balance (t)
            double phytoplanktonNitrogen = ShellfishPhytoplanktonCarbon / CarbonPerNitrogen / 1e6;
            // Carbon in g is divided by the C:N ratio and by 1e6 to give t N. Excreted nitrogen is
            // already in g N.
            double detritalNitrogen = ShellfishDetritalCarbon / CarbonPerNitrogen / 1e6;
            double excretedNitrogen = ShellfishExcretedNitrogen / 1e6;
            double biodepositNitrogen = ShellfishBiodepositCarbon / CarbonPerNitrogen / 1e6;
            double deadNitrogen = ShellfishDeadNitrogen / 1e6;
            double netRemoval = phytoplanktonNitrogen + detritalNitrogen - excretedNitrogen - biodepositNitrogen - deadNitrogen;
            // With net removal at 2 t N and a cost of 10 per kg, 2000 kg × 10 / 1000 = 20 k$.
            double nutrientIncome = netRemoval * 1000 * SewageTreatmentCost / 1000;     // k$
            ShowMassBalanceValue(LBLTotalPhytoCUptake, "Phytoplankton C uptake", ShellfishPhytoplanktonCarbon / 1e6, "t C");
            ShowMassBalanceValue(LBLTotalDetritalCUptake, "Detrital C uptake", ShellfishDetritalCarbon / 1e6, "t C");
            ShowMassBalanceValue(LBLPhytoNU, "Phytoplankton N uptake", phytoplanktonNitrogen, "t N");
            ShowMassBalanceValue(LBLPOMNU, "Detrital N uptake", detritalNitrogen, "t N");
            ShowMassBalanceValue(LBLDINR, MBExcretionCaption, excretedNitrogen, "t N");
            ShowMassBalanceValue(LBLPOMNR, "Faeces and pseudofaeces", biodepositNitrogen, "t N");
            ShowMassBalanceValue(LBLPOMMNR, MBSimpleMortalityCaption, deadNitrogen, "t N");
            ShowMassBalanceValue(LBLMB, MBNRemovalCaption, netRemoval, "t N");
            // Net removal in g N is spread over the population-equivalent nitrogen of each day of
            // the run; a run of zero days shows 0.
            ShowMassBalanceValue(LBLPEQ, MBPopulationEquivalentsCaption,
                (culture.DaysRun > 0) ? netRemoval * 1e6 / (PopulationEquivalentNitrogen * culture.DaysRun) : 0, "PEQ");
            ShowMassBalanceValue(LBLShellfishFarmingIncome, MBDepositFeederFarmingIncomeCaption, revenue, "k$");
            ShowMassBalanceValue(LBLShellfishNutrientIncome, MBNutrientTreatmentIncomeCaption, nutrientIncome, "k$");
            ShowMassBalanceValue(LBLShellfishTotalIncome, MBTotalIncomeCaption, revenue + nutrientIncome, "k$");
            ShowMassBalanceValue(LBLShellfishDensity, MBDensityCaption, meanDensity, "ind m-2");
            ShowMassBalanceValue(LBLShellfishCultivationPeriod, MBCultivationCaption, culture.DaysRun, MBDaysCaption);
            ShowShellfishMassBalanceCaptions(true);
        }
    }
}
