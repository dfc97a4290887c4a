/*
 * Simulates one finfish culture box by box, one day at a time. BeginFinfishDay turns the day's
 * temperature and each box's fish weight into per-fish rates for feed, waste, faeces, ammonia,
 * oxygen, respiration and growth, and stores them in shared arrays. FinfishHour adds those rates,
 * times the start-of-day fish count, to the water-quality step accumulators. GrowFinfish adds them
 * to the run totals and applies growth to weight, and EndFinfishDay writes each box's row and
 * chart point. InitialiseFinfish must run first to set the group and allocate the arrays, and
 * WriteFinfishResults turns the totals into economics and a mass balance.
 */
using System;
using System.Windows.Forms;
using SpreadsheetGear;

namespace FARM
{
    public partial class Form1 : Form
    {
        // Finfish groups, indexed salmon, bream, sea bass, tilapia
        private static readonly double[] FinfishOptimumTemperature = { 14, 24, 22, 28 };      // °C
        /// <summary>
        /// Each array is indexed by the group number from GetFinfishGroup, so all three arrays must
        /// keep the same four-entry order.
        /// </summary>
        private static readonly double[] FinfishTemperatureWidth = { 8, 8, 8, 7 };           // °C
        private static readonly double[] FinfishBasalRespiration = { 0.006, 0.008, 0.008, 0.008 };   // g C d-1 g^-0.8
        /// <summary>
        /// The ration grows with weight^0.67: a 100 g fish at full temperature limitation eats 0.08
        /// × 100^0.67 ≈ 0.08 × 21.9 ≈ 1.75 g feed DW a day.
        /// </summary>
        private const double FinfishMaximumRation = 0.08;       // g feed DW d-1 g^-0.67
        private const double RationExponent = 0.67;
        private const double FinfishRespirationExponent = 0.8;
        private const double FeedDigestibility = 0.85;
        private const double FeedCarbonFraction = 0.5;          // of feed DW
        private const double FeedNitrogenFraction = 0.07;       // of feed DW
        private const double FishCarbonFraction = 0.12;         // of fish FW
        private const double FishNitrogenFraction = 0.028;      // of fish FW
        private const double FeedWasteFraction = 0.05;          // of the feed supplied
        private const double FeedingRespiration = 0.15;         // share of the absorbed C
        private const double SwimmingRespiration = 0.1;         // per unit of swimming speed
        private const double FinfishConditionFactor = 1.2;
        private const double FinfishMinimumWeightFraction = 0.5;    // of the seed weight
        // Weiss (1970) oxygen solubility, ml L-1, and ml to mg of O2
        private const double WeissA1 = -173.4292, WeissA2 = 249.6339, WeissA3 = 143.3483, WeissA4 = -21.8492;
        private const double WeissB1 = -0.033096, WeissB2 = 0.014259, WeissB3 = -0.0017;
        private const double OxygenMillilitreToMilligram = 1.42905;

        /// <summary>
        /// Set once per run in InitialiseFinfish and used as the index into the group arrays above.
        /// </summary>
        private int FinfishGroup;
        private CultureState FinfishCulture;
        // Today's rates per individual (g d-1): feed supplied, eaten, waste feed, faeces (DW), NH4 (N), O2, respiration (C), growth (FW)
        private double[] FinfishSupplied, FinfishEaten, FinfishWaste, FinfishFaeces, FinfishAmmonia, FinfishOxygen, FinfishRespiration, FinfishGrowth;
        private double[] FinfishDayCount;       // fish in each box at the start of the day
        private double[] FinfishBoxFeed;        // g feed DW supplied to each box over the run
        // Population totals over the run (g)
        private double FinfishTotalSupplied, FinfishTotalEaten, FinfishTotalWaste, FinfishTotalFaeces, FinfishTotalAmmonia, FinfishTotalRespiration;

        /// <summary>
        /// Any code not listed falls through to index 1, so an unknown model code runs with bream
        /// parameters rather than failing.
        /// </summary>
        private static int GetFinfishGroup(int modelCode)
        {
            switch (modelCode)
            {
                case 2011:
                case 2012:
                    return 0;
                case 2020:
                    return 2;
                case 2040:
                case 2041:
                    return 3;
                default:
                    return 1;       // bream 2031, 2033
            }
        }

        /// <summary>
        /// Inverts the condition-factor relation W = K·L³/100 to give length in cm. For example,
        /// 100 g gives (100 × 100 / 1.2)^(1/3) ≈ 20.3 cm.
        /// </summary>
        private static double FinfishLength(double weight)
        {
            return Math.Pow(100 * weight / FinfishConditionFactor, 1.0 / 3);
        }

        /// <summary>
        /// Temperature is taken in °C and scaled to kelvin/100 before the log-solubility
        /// polynomial. The result in ml L-1 is converted to mg L-1, and EndFinfishDay divides by it
        /// for percent saturation. A salinity of 0 gives the freshwater value.
        /// </summary>
        private static double OxygenSaturation(double temperature, double salinity)
        {
            double kelvin = (temperature + 273.15) / 100;
            double logSolubility = WeissA1 + WeissA2 / kelvin + WeissA3 * Math.Log(kelvin) + WeissA4 * kelvin
                + salinity * (WeissB1 + WeissB2 * kelvin + WeissB3 * kelvin * kelvin);
            return Math.Exp(logSolubility) * OxygenMillilitreToMilligram;
        }

        private unsafe void InitialiseFinfish()
        {
            // The group must be set before BeginFinfishDay indexes the parameter arrays with it.
            FinfishGroup = GetFinfishGroup(FinfishModelCode);
            WriteFinfishOutputHeaders();
            SetFinfishSummary();
            ClearFinfishOutputs();
            FinfishCulture = CreateCulture(FinfishStartTime, FinfishRunTime, FinfishInitialWeight, FinfishHarvestWeight,
                FinfishPercentageCycleMortality, EnableFinfishMortality, FinfishDensityArray, FinfishHabitatArray, FinfishOutputWS, WSFinfishChart);
            int boxes = NumberOfBoxes;
            FinfishSupplied = new double[boxes];
            FinfishEaten = new double[boxes];
            FinfishWaste = new double[boxes];
            FinfishFaeces = new double[boxes];
            FinfishAmmonia = new double[boxes];
            FinfishOxygen = new double[boxes];
            FinfishRespiration = new double[boxes];
            FinfishGrowth = new double[boxes];
            FinfishDayCount = new double[boxes];
            FinfishBoxFeed = new double[boxes];
            // Totals are reset here so that a second run does not add onto the first.
            FinfishTotalSupplied = 0;
            FinfishTotalEaten = 0;
            FinfishTotalWaste = 0;
            FinfishTotalFaeces = 0;
            FinfishTotalAmmonia = 0;
            FinfishTotalRespiration = 0;

            PBFinfishProgress.Value = 0;
            // The maximum is at least 1, so a zero-day run still has a valid progress range.
            PBFinfishProgress.Maximum = Math.Max(FinfishRunTime, 1);
            ShowModelSpecs(EBFinfishTimestep, EBFinfishBoxVolume, EBFinfishFarmVolume, EBTotalFinfishTimesteps, FinfishRunTime);
            GBFinfishModelSpecs.Visible = true;
        }

        // The non-feeding days are spread evenly over the cycle
        private bool IsNonFeedingDay(int cycleDay)
        {
            // Rounded to a whole number of days. A value of zero or less, or a zero run length,
            // disables the non-feeding days.
            long days = (long)Math.Round(FinfishNonFeedingDays);
            if (days <= 0 || FinfishRunTime <= 0)
            {
                return false;
            }
            // The test is true when floor((d+1)·n/T) steps above floor(d·n/T), which happens on n
            // evenly spaced days. For n = 3 and T = 10 those are days 3, 6 and 9. If n is at least
            // T, every day is non-feeding. The long arithmetic keeps the product from overflowing
            // int.
            return (cycleDay + 1) * days / FinfishRunTime > cycleDay * days / FinfishRunTime;
        }

        // The day's rates of an individual in each box: fed on demand, except on the non-feeding days
        private void BeginFinfishDay(double temperature)
        {
            CultureState culture = FinfishCulture;
            // With a negative day index the rate arrays are left as they were, which is all zeros
            // right after InitialiseFinfish.
            if (culture.Today < 0)
            {
                return;
            }
            int group = FinfishGroup;
            double fT = TemperatureLimitation(temperature, FinfishOptimumTemperature[group], FinfishTemperatureWidth[group]);
            bool fed = !IsNonFeedingDay(culture.Today);
            for (int box = 0; box < NumberOfBoxes; box++)
            {
                // The count is frozen at the start of the day. Boxes whose culture is not in the
                // water get 0, so FinfishHour adds nothing for them.
                FinfishDayCount[box] = culture.InWater(box) ? culture.Count[box] : 0;
                double weight = culture.Weight[box];
                // On a non-feeding day nothing is eaten, but basal respiration still runs, so
                // growth is negative.
                double eaten = fed ? FinfishMaximumRation * Math.Pow(weight, RationExponent) * fT : 0;
                double absorbedCarbon = FeedDigestibility * eaten * FeedCarbonFraction;
                // Basal respiration scales with weight^0.8, rises exponentially with the departure
                // from the group's optimum temperature, and is increased by swimming speed.
                // Feeding adds a further 15% of the absorbed carbon.
                double respiration = FinfishBasalRespiration[group] * Math.Pow(weight, FinfishRespirationExponent)
                    * Math.Exp(RespirationTemperatureCoefficient * (temperature - FinfishOptimumTemperature[group]))
                    * (1 + SwimmingRespiration * FinfishSwimmingSpeed) + FeedingRespiration * absorbedCarbon;
                // Net carbon is converted to fresh weight. Take a 100 g salmon at optimum
                // temperature with zero swimming speed: absorbed C = 0.85 × 1.75 × 0.5 ≈ 0.744 g,
                // respiration ≈ 0.239 + 0.112 ≈ 0.351 g C, and growth ≈ 0.393 / 0.12 ≈ 3.28 g FW
                // d-1.
                double growth = (absorbedCarbon - respiration) / FishCarbonFraction;
                FinfishEaten[box] = eaten;
                // Supply is grossed up so that waste is 5% of what is supplied. For example, 1.75
                // g eaten needs 1.75 / 0.95 ≈ 1.84 g supplied, leaving about 0.09 g of waste.
                FinfishSupplied[box] = eaten / (1 - FeedWasteFraction);
                FinfishWaste[box] = FinfishSupplied[box] - eaten;
                FinfishFaeces[box] = (1 - FeedDigestibility) * eaten;
                FinfishRespiration[box] = respiration;
                FinfishGrowth[box] = growth;
                // Ammonia is the absorbed nitrogen minus the nitrogen kept in new tissue, floored
                // at zero. In the example above that is 1.4875 × 0.07 − 0.028 × 3.28 ≈ 0.012 g N.
                FinfishAmmonia[box] = Math.Max(0, FeedDigestibility * eaten * FeedNitrogenFraction - FishNitrogenFraction * growth);
                FinfishOxygen[box] = respiration * OxygenPerCarbon;
            }
        }

        // The fish's suspended waste feed and faeces, NH4 and O2 use in the box water (g d-1)
        private void FinfishHour(int box)
        {
            // The day's per-fish rates are applied in every step. Only the suspended share of
            // waste feed and faeces loads the water column.
            double count = FinfishDayCount[box];
            StepParticulateInput += count * (FinfishWaste[box] + FinfishFaeces[box]) * POMFinfishSuspendedFraction;
            StepDINSource += count * FinfishAmmonia[box];
            StepDOSink += count * FinfishOxygen[box];
        }

        /// <summary>
        /// Adds a full day's rates, so it should be called once per simulated day, after
        /// BeginFinfishDay.
        /// </summary>
        private void GrowFinfish()
        {
            CultureState culture = FinfishCulture;
            for (int box = 0; box < NumberOfBoxes; box++)
            {
                // Boxes not in the water keep their weight and add nothing to the totals.
                if (!culture.InWater(box))
                {
                    continue;
                }
                double count = FinfishDayCount[box];
                FinfishBoxFeed[box] += count * FinfishSupplied[box];
                FinfishTotalSupplied += count * FinfishSupplied[box];
                FinfishTotalEaten += count * FinfishEaten[box];
                FinfishTotalWaste += count * FinfishWaste[box];
                FinfishTotalFaeces += count * FinfishFaeces[box];
                FinfishTotalAmmonia += count * FinfishAmmonia[box];
                FinfishTotalRespiration += count * FinfishRespiration[box];
                // Weight cannot fall below half the culture's initial weight. For example, a 10 g
                // seed is held at 5 g or more through non-feeding days.
                culture.Weight[box] = Math.Max(culture.Weight[box] + FinfishGrowth[box], FinfishMinimumWeightFraction * culture.InitialWeight);
            }
        }

        private void EndFinfishDay(int t, int dayOfYear, double temperature, double salinity)
        {
            CultureState culture = FinfishCulture;
            // FinfishRowOffset shifts the run day t onto sheet rows that start at row 2.
            int row = 2 + t - FinfishRowOffset;
            double saturation = OxygenSaturation(temperature, salinity);
            FinfishOutputWS.GetLock();
            try
            {
                for (int box = 0; box < NumberOfBoxes; box++)
                {
                    bool empty = culture.IsEmpty(box);
                    double weight = empty ? 0 : culture.Weight[box];
                    // Dividing the fish count by 1000 makes each per-fish g d-1 rate a box total
                    // in kg d-1.
                    double kilograms = FinfishDayCount[box] / 1000;
                    double oxygen = DailyWater(WaterDO, box);
                    // Empty boxes report zero weight and length, and they get no chart point
                    // below.
                    WriteDayRow(culture.Sheets[box], row, dayOfYear, weight, empty ? 0 : FinfishLength(weight), culture.DayHarvestKg[box],
                        kilograms * FinfishSupplied[box], kilograms * FinfishEaten[box], kilograms * FinfishWaste[box], kilograms * FinfishFaeces[box],
                        kilograms * FinfishAmmonia[box], kilograms * FinfishOxygen[box],
                        DailyWater(WaterChlorophyll, box), DailyWater(WaterPOM, box), DailyWater(WaterTPM, box),
                        oxygen, 100 * oxygen / saturation, DailyWater(WaterDIN, box));
                    if (!empty)
                    {
                        culture.Lines[box].Points.AddXY(StartTime + t, weight);
                    }
                }
            }
            finally
            {
                // The lock is released in finally so that an exception while writing does not
                // leave the sheet locked.
                FinfishOutputWS.ReleaseLock();
            }
            // The value is clamped so that a run longer than the maximum cannot push the progress
            // bar out of range.
            PBFinfishProgress.Value = Math.Min(culture.DaysRun, PBFinfishProgress.Maximum);
        }

        private void WriteFinfishResults()
        {
            CultureState culture = FinfishCulture;
            // CloseCulture runs before any of the per-box final weights or harvests are read.
            CloseCulture(culture);
            int boxes = NumberOfBoxes;
            double meanWeight = 0, meanLength = 0;
            for (int box = 0; box < boxes; box++)
            {
                double length = FinfishLength(culture.FinalWeight[box]);
                WriteFinfishSummaryRow(box + 2, FinfishBoxFeed[box], culture.InitialCount[box], culture.HarvestKg[box], culture.FinalWeight[box], length);
                // The mean is taken over all boxes without weighting by fish numbers, and empty
                // boxes are included.
                meanWeight += culture.FinalWeight[box] / boxes;
                meanLength += length / boxes;
            }
            double seedKg = SeedKg(culture);
            double harvestKg = Total(culture.HarvestKg);
            // The totals row goes directly below the last box row.
            WriteFinfishSummaryRow(boxes + 2, FinfishTotalSupplied, Total(culture.InitialCount), harvestKg, meanWeight, meanLength);
            // Only waste feed and faeces are counted as deposits, and their carbon is taken at the
            // feed carbon fraction.
            double deposits = FinfishTotalWaste + FinfishTotalFaeces;         // g DW
            WriteBiodepositionSummary(FinfishSummaryWS, deposits * FeedCarbonFraction, POMFinfishSettleableFraction, culture);

            EBFinfishFinalWeight.Text = meanWeight.ToString("0.00");
            EBFinfishFinalLength.Text = meanLength.ToString("0.00");

            // Mass balance (t) for the offshore screen
            double production = (harvestKg - seedKg) / 1000;
            double area = FarmWidth * FarmLength;
            double days = Math.Max(culture.DaysRun, 1);
            // The run's settled carbon is scaled to a year by DaysPerYear / days and spread over
            // the farm area, with days held to at least 1. The sediment height line then converts
            // this carbon to dry weight and to millimetres.
            double settledCarbonPerArea = deposits * FeedCarbonFraction * POMFinfishSettleableFraction * DaysPerYear / days / area;
            ShowMassBalanceValue(LBLMBFishFoodSupply, MBFoodSupplyCaption, FinfishTotalSupplied / 1e6, "t DW");
            ShowMassBalanceValue(LBLMBFishFoodEaten, MBFoodEatenCaption, FinfishTotalEaten / 1e6, "t DW");
            ShowMassBalanceValue(LBLMBFishProduction, MBFishProductionCaption, production, "t");
            ShowMassBalanceValue(LBLMBFishFoodWaste, FoodWasteCaption, FinfishTotalWaste / 1e6, "t DW");
            ShowMassBalanceValue(LBLMBFishFaeces, MBFaecesCaption, FinfishTotalFaeces / 1e6, "t DW");
            ShowMassBalanceValue(LBLMBFishExcretion, MBExcretionCaption, FinfishTotalAmmonia / 1e6, "t N");
            ShowMassBalanceValue(LBLMBFishRespiration, MBRespirationCaption, FinfishTotalRespiration / 1e6, "t C");
            ShowMassBalanceValue(LBLMBFishPOMInSediment, MBSedimentPOMCaption, deposits * POMFinfishSettleableFraction / 1e6, "t DW");
            ShowMassBalanceValue(LBLMBFishSedimentHeight, "Sediment height",
                settledCarbonPerArea / DepositCarbonFraction / SedimentDryWeightPerMillimetre, "mm y-1");
            // Economic FCR uses the feed supplied and biological FCR uses the feed eaten. Both
            // show 0 when production is not positive.
            ShowMassBalanceValue(LBLMBFCREconomicFish, MBFCREconomicCaption, (production > 0) ? FinfishTotalSupplied / 1e6 / production : 0, "");
            ShowMassBalanceValue(LBLMBFCRBiologicalFish, MBFCRBiologicalCaption, (production > 0) ? FinfishTotalEaten / 1e6 / production : 0, "");
            LBLMBASSETSChlFinfish.Text = MBASSETSChlCaption + ": " + FormatResult(P90ChlIn) + " / " + FormatResult(P90ChlOut) + " µg L-1";
            LBLMBASSETSDOFinfish.Text = MBASSETSDOCaption + ": " + FormatResult(P10DOIn) + " / " + FormatResult(P10DOOut) + " mg L-1";
            LBLMBASSETSScoreFinfish.Text = MBASSETSScoreCaption + ": " + ASSETSIN + " / " + ASSETSOUT;
            // Loads are per m² of farm area per day of run.
            ShowMassBalanceValue(LBLMBFishFaecesLoad, "Faeces load", FinfishTotalFaeces / area / days, "g DW m-2 d-1");
            ShowMassBalanceValue(LBLMBFishWasteFeedLoad, MBWasteFeedLoadCaption, FinfishTotalWaste / area / days, "g DW m-2 d-1");
            ShowFinfishMassBalanceCaptions(true);
        }

        // Feed (t), seed (t), TPP (t), APP, FCR, revenue, feed, seed, energy and total cost, profit (k$), weight (g), length (cm)
        private void WriteFinfishSummaryRow(int row, double feedGrams, double seedCount, double harvestKg, double weight, double length)
        {
            // Seed mass comes from the count times the configured initial weight.
            double seedKg = seedCount * FinfishInitialWeight / 1000;
            double feedKg = feedGrams / 1000;
            double revenue = harvestKg * FinfishSalePrice / 1000;
            double feedCost = feedKg * FinfishFeedCost / 1000;
            double seedCost = seedCount * FinfishSeedCost / 1000;
            double energyCost = 0;
            double totalCost = feedCost + seedCost + energyCost;
            // APP is harvest / seed, and FCR is feed / (harvest − seed). For example, 1000 kg of
            // seed, 5000 kg harvested and 6000 kg of feed give APP 5 and FCR 1.5. Each is written
            // as 0 when its denominator is not positive.
            WriteSummaryRow(FinfishSummaryWS, row, feedKg / 1000, seedKg / 1000, harvestKg / 1000, (seedKg > 0) ? harvestKg / seedKg : 0,
                (harvestKg > seedKg) ? feedKg / (harvestKg - seedKg) : 0, revenue, feedCost, seedCost, energyCost, totalCost, revenue - totalCost,
                weight, length);
        }
    }
}
