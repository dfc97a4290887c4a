/*
 * Simulates a kelp culture in each box. BeginSeaweedDay sets the day's temperature-and-light
 * limitation from surface light, water clarity and temperature, and clears the day tallies. For
 * each box and step, SeaweedHour computes one plant's GPP, respiration and NPP at the box's DIN
 * and adds the population's DIN and oxygen exchange to the step accumulators. GrowSeaweed then
 * applies that step's NPP, scaled by the share of DIN the box could supply. Because the step rates
 * live in shared fields, GrowSeaweed must follow SeaweedHour for the same box. EndSeaweedDay rolls
 * the tallies into run totals and writes rows, and WriteSeaweedResults reports economics, mass
 * balance and indicators.
 */
using System;
using System.Windows.Forms;
using SpreadsheetGear;

namespace FARM
{
    public partial class Form1 : Form
    {
        // Winged kelp, code 3011
        private const double SeaweedOptimumTemperature = 10, SeaweedTemperatureWidth = 6;    // °C
        private const double SeaweedMaximumGrowth = 0.15;           // d-1
        private const double SeaweedLightSaturation = 200;          // µE m-2 s-1
        private const double SeaweedDINHalfSaturation = 2;          // µmol L-1
        private const double SeaweedRespirationRate = 0.02;         // d-1 at 10 °C
        private const double SeaweedExudationFraction = 0.1;        // of GPP
        private const double SeaweedDryFraction = 0.12;             // DW per FW
        private const double SeaweedCarbonFraction = 0.3;           // C per DW
        private const double SeaweedNitrogenFraction = 0.025;       // N per DW
        /// <summary>
        /// For example, a 100 g frond gives 6 × 100^0.55 ≈ 6 × 12.6 ≈ 75.5 cm.
        /// </summary>
        private const double FrondLengthCoefficient = 6, FrondLengthExponent = 0.55;    // L (cm) = 6·W^0.55
        /// <summary>
        /// Surface light swings over the year between 100 and 500 µE m-2 s-1.
        /// </summary>
        private const double MeanSurfaceLight = 300, SurfaceLightAmplitude = 200;       // µE m-2 s-1
        private const int SummerSolsticeDay = 172;
        private const int SouthernHemisphereShift = 182;            // days
        private const double SecchiAttenuation = 1.7;               // k = 1.7 / Secchi depth
        private const double SeaweedCultureDepth = 1;               // m

        private CultureState SeaweedCulture;
        /// <summary>
        /// Set once a day in BeginSeaweedDay and read in every SeaweedHour call.
        /// </summary>
        private double SeaweedDayLimitation;        // temperature × light limitation of the day
        // This step's rates of a plant in the box being stepped (g C d-1)
        private double SeaweedStepGPP, SeaweedStepRespiration, SeaweedStepNPP;
        // The day's population rates in each box (g d-1): GPP, NPP, respiration (C), DIN uptake (N), O2 production
        private double[] SeaweedDayGPP, SeaweedDayNPP, SeaweedDayRespiration, SeaweedDayUptake, SeaweedDayOxygen;
        // Population totals over the run (g)
        private double SeaweedTotalGPP, SeaweedTotalNPP, SeaweedTotalRespiration, SeaweedTotalExudation, SeaweedTotalUptake, SeaweedTotalOxygen, SeaweedDeadNitrogen;

        private static double FrondLength(double weight)
        {
            return FrondLengthCoefficient * Math.Pow(weight, FrondLengthExponent);
        }

        // Light at the surface on a day of the year; south of the equator the season is shifted
        private double SeaweedSurfaceLight(int dayOfYear)
        {
            // South of the equator the day is moved back 182 days, so peak light falls near day
            // 354. Because the cosine is periodic, a negative day here is harmless.
            int day = (Latitude < 0) ? dayOfYear - SouthernHemisphereShift : dayOfYear;
            // On day 172 in the north the cosine is 1, giving the 500 µE maximum. Half a year
            // later it gives the 100 µE minimum.
            return MeanSurfaceLight + SurfaceLightAmplitude * Math.Cos(2 * Math.PI * (day - SummerSolsticeDay) / DaysPerYear);
        }

        private unsafe void InitialiseSeaweed()
        {
            WriteSeaweedOutputHeaders();
            SetSeaweedSummary();
            ClearSeaweedOutputs();
            SeaweedCulture = CreateCulture(SeaweedStartTime, SeaweedRunTime, SeaweedInitialWeight, SeaweedHarvestWeight,
                SeaweedPercentageCycleMortality, EnableSeaweedMortality, SeaweedDensityArray, SeaweedHabitatArray, SeaweedOutputWS, WSSeaweedChart);
            int boxes = NumberOfBoxes;
            SeaweedDayGPP = new double[boxes];
            SeaweedDayNPP = new double[boxes];
            SeaweedDayRespiration = new double[boxes];
            SeaweedDayUptake = new double[boxes];
            SeaweedDayOxygen = new double[boxes];
            SeaweedTotalGPP = 0;
            SeaweedTotalNPP = 0;
            SeaweedTotalRespiration = 0;
            SeaweedTotalExudation = 0;
            SeaweedTotalUptake = 0;
            SeaweedTotalOxygen = 0;
            SeaweedDeadNitrogen = 0;

            PBSeaweedProgress.Value = 0;
            PBSeaweedProgress.Maximum = Math.Max(SeaweedRunTime, 1);
            ShowModelSpecs(EBSeaweedTimestep, EBSeaweedBoxVolume, EBSeaweedFarmVolume, EBTotalSeaweedTimesteps, SeaweedRunTime);
            GBSeaweedModelSpecs.Visible = true;
            // Shows the seed's frond length from the same weight–length relation used for the
            // outputs.
            EBSeaweedSeedLength.Text = FrondLength(SeaweedInitialWeight).ToString("0.00");
        }

        private unsafe void BeginSeaweedDay(int driver)
        {
            // The day of year is driver + 1. Light is attenuated to the culture depth with k = 1.7
            // / Secchi depth. For example, a Secchi depth of 5 m gives k = 0.34, and 500 µE
            // becomes about 356 µE at 1 m.
            double light = SeaweedSurfaceLight(driver + 1) * Math.Exp(-SecchiAttenuation / Secchi[driver] * SeaweedCultureDepth);
            // This curve peaks at 1 when light equals saturation and falls off on either side. For
            // 356 µE, 1.78 × e^(−0.78) ≈ 0.82.
            double lightLimitation = light / SeaweedLightSaturation * Math.Exp(1 - light / SeaweedLightSaturation);
            SeaweedDayLimitation = TemperatureLimitation(WaterTemperature[driver], SeaweedOptimumTemperature, SeaweedTemperatureWidth) * lightLimitation;
            // The day tallies are cleared because GrowSeaweed adds into them step by step.
            Array.Clear(SeaweedDayGPP, 0, NumberOfBoxes);
            Array.Clear(SeaweedDayNPP, 0, NumberOfBoxes);
            Array.Clear(SeaweedDayRespiration, 0, NumberOfBoxes);
            Array.Clear(SeaweedDayUptake, 0, NumberOfBoxes);
            Array.Clear(SeaweedDayOxygen, 0, NumberOfBoxes);
        }

        // A plant's production at the box's DIN, and the population's DIN uptake and O2 production in the box water (g d-1)
        private void SeaweedHour(int box, double temperature)
        {
            // Plant carbon is fresh weight × dry fraction × carbon fraction, e.g. 100 g FW × 0.12
            // × 0.3 = 3.6 g C.
            double plantCarbon = SeaweedCulture.Weight[box] * SeaweedDryFraction * SeaweedCarbonFraction;
            // Half-saturation uptake: a DIN of 2 µmol L-1 gives 0.5, and a DIN of 0 gives 0.
            double nitrogenLimitation = BoxDIN[box] / (BoxDIN[box] + SeaweedDINHalfSaturation);
            // For example, 0.15 × 0.82 × 0.5 × 3.6 ≈ 0.22 g C d-1 when temperature is at the
            // optimum.
            SeaweedStepGPP = SeaweedMaximumGrowth * SeaweedDayLimitation * nitrogenLimitation * plantCarbon;
            SeaweedStepRespiration = SeaweedRespirationRate
                * Math.Exp(RespirationTemperatureCoefficient * (temperature - SeaweedOptimumTemperature)) * plantCarbon;
            // A tenth of GPP is exuded, and the rest minus respiration is net production. This can
            // be negative in poor light.
            SeaweedStepNPP = SeaweedStepGPP * (1 - SeaweedExudationFraction) - SeaweedStepRespiration;

            double count = SeaweedCulture.Count[box];
            // DIN is asked for only when NPP is positive, at an N:C ratio of 0.025 / 0.3, or 1/12.
            StepDINSink += count * Math.Max(0, SeaweedStepNPP) * SeaweedNitrogenFraction / SeaweedCarbonFraction;
            double oxygen = count * (SeaweedStepGPP - SeaweedStepRespiration) * OxygenPerCarbon;
            // Net oxygen goes to the source when positive and to the sink when negative, so each
            // accumulator only ever gains non-negative amounts.
            if (oxygen > 0)
            {
                StepDOSource += oxygen;
            }
            else
            {
                StepDOSink -= oxygen;
            }
        }

        // Growth over the hour; uptakeShare < 1 when the box could not supply all the DIN asked for
        private void GrowSeaweed(int box, double uptakeShare)
        {
            double count = SeaweedCulture.Count[box];
            // Only positive production is cut by the DIN share. A net loss is applied in full.
            double netProduction = (SeaweedStepNPP > 0) ? SeaweedStepNPP * uptakeShare : SeaweedStepNPP;
            double uptake = Math.Max(0, netProduction) * SeaweedNitrogenFraction / SeaweedCarbonFraction;
            double oxygen = (SeaweedStepGPP - SeaweedStepRespiration) * OxygenPerCarbon;
            // The daily rate is divided by HoursPerDay to get one step, then converted from carbon
            // to fresh weight. For example, with 24 hours, 0.12 g C d-1 becomes 0.005 g C, or
            // about 0.14 g FW.
            SeaweedCulture.Weight[box] += netProduction / HoursPerDay / (SeaweedDryFraction * SeaweedCarbonFraction);

            SeaweedDayGPP[box] += count * SeaweedStepGPP / HoursPerDay;
            SeaweedDayNPP[box] += count * netProduction / HoursPerDay;
            SeaweedDayRespiration[box] += count * SeaweedStepRespiration / HoursPerDay;
            SeaweedDayUptake[box] += count * uptake / HoursPerDay;
            SeaweedDayOxygen[box] += count * oxygen / HoursPerDay;
            // Exudation uses the unscaled GPP, so it is not reduced by a short DIN supply.
            SeaweedTotalExudation += count * SeaweedStepGPP * SeaweedExudationFraction / HoursPerDay;
        }

        private void EndSeaweedDay(int t, int dayOfYear)
        {
            CultureState culture = SeaweedCulture;
            int row = 2 + t - SeaweedRowOffset;
            SeaweedOutputWS.GetLock();
            try
            {
                for (int box = 0; box < NumberOfBoxes; box++)
                {
                    // Nitrogen in plants that died today is valued at their current weight, and it
                    // is later subtracted from the gross uptake.
                    SeaweedDeadNitrogen += culture.DayDead[box] * culture.Weight[box] * SeaweedDryFraction * SeaweedNitrogenFraction;
                    SeaweedTotalGPP += SeaweedDayGPP[box];
                    SeaweedTotalNPP += SeaweedDayNPP[box];
                    SeaweedTotalRespiration += SeaweedDayRespiration[box];
                    SeaweedTotalUptake += SeaweedDayUptake[box];
                    SeaweedTotalOxygen += SeaweedDayOxygen[box];
                    bool empty = culture.IsEmpty(box);
                    double weight = empty ? 0 : culture.Weight[box];
                    // Uses the same row mapping, empty-box zeros and lock pattern as the finfish
                    // output.
                    WriteDayRow(culture.Sheets[box], row, dayOfYear, weight, empty ? 0 : FrondLength(weight), culture.DayHarvestKg[box],
                        DailyWater(WaterChlorophyll, box), DailyWater(WaterDIN, box), DailyWater(WaterDO, box),
                        SeaweedDayGPP[box], SeaweedDayNPP[box], SeaweedDayRespiration[box], SeaweedDayUptake[box], SeaweedDayOxygen[box]);
                    if (!empty)
                    {
                        culture.Lines[box].Points.AddXY(StartTime + t, weight);
                    }
                }
            }
            finally
            {
                SeaweedOutputWS.ReleaseLock();
            }
            PBSeaweedProgress.Value = Math.Min(culture.DaysRun, PBSeaweedProgress.Maximum);
        }

        private void WriteSeaweedResults()
        {
            CultureState culture = SeaweedCulture;
            CloseCulture(culture);
            int boxes = NumberOfBoxes;
            double meanWeight = 0, meanLength = 0;
            for (int box = 0; box < boxes; box++)
            {
                double length = FrondLength(culture.FinalWeight[box]);
                // The seed mass for each box is its initial count times the culture's initial
                // weight, in kg.
                WriteSeaweedSummaryRow(box + 2, culture.InitialCount[box] * culture.InitialWeight / 1000, culture.HarvestKg[box], culture.FinalWeight[box], length);
                meanWeight += culture.FinalWeight[box] / boxes;
                meanLength += length / boxes;
            }
            double seedKg = SeedKg(culture);
            double harvestKg = Total(culture.HarvestKg);
            WriteSeaweedSummaryRow(boxes + 2, seedKg, harvestKg, meanWeight, meanLength);

            EBSeaweedFinalWeight.Text = meanWeight.ToString("0.00");
            EBSeaweedFinalLength.Text = meanLength.ToString("0.00");
            EBFinalFrondLength.Text = meanLength.ToString("0.00");

            // Mass balance (t) and key indicators
            double netUptake = (SeaweedTotalUptake - SeaweedDeadNitrogen) / 1e6;
            // Net nitrogen in grams is divided by the nitrogen per population equivalent and by
            // the days run, giving the number of equivalents. It is 0 if no days ran.
            double equivalents = (culture.DaysRun > 0) ? netUptake * 1e6 / (PopulationEquivalentNitrogen * culture.DaysRun) : 0;
            ShowMassBalanceValue(LBLMBSeaweedGPP, "GPP", SeaweedTotalGPP / 1e6, "t C");
            ShowMassBalanceValue(LBLMBSeaweedNetProduction, MBSeaweedNPPCaption, SeaweedTotalNPP / 1e6, "t C");
            ShowMassBalanceValue(LBLMBSeaweedRespiration, MBRespirationCaption, SeaweedTotalRespiration / 1e6, "t C");
            ShowMassBalanceValue(LBLMBSeaweedExudation, MBSeaweedExudationCaption, SeaweedTotalExudation / 1e6, "t C");
            ShowMassBalanceValue(LBLMBSeaweedOxygenProduction, MBSeaweedOxygenCaption, SeaweedTotalOxygen / 1e6, "t O2");
            ShowMassBalanceValue(LBLMBSeaweedNitrogenUptake, MBNitrogenUptakeCaption, SeaweedTotalUptake / 1e6, "t N");
            ShowMassBalanceValue(LBLMBSeaweedNetNitrogenUptake, MBSeaweedNetNUptakeCaption, netUptake, "t N");
            LBLMBSeaweedKeyIndicators.Text = MBSeaweedIndicatorsCaption;
            LBLMBIndicatorTitles.Text = string.Join("\n", MBIndicatorTitle1Caption, MBIndicatorTitle2Caption, MBIndicatorTitle3Caption,
                MBIndicatorTitle4Caption, MBIndicatorTitle5Caption);
            // The values are kept in the same order as the titles and units joined on the
            // neighbouring lines.
            LBLMBIndicatorValues.Text = string.Join("\n", FormatResult(harvestKg / 1000), FormatResult((seedKg > 0) ? harvestKg / seedKg : 0),
                FormatResult(netUptake), FormatResult(equivalents), FormatResult(SeaweedTotalOxygen / 1e6));
            LBLMBIndicatorUnits.Text = string.Join("\n", "t", "-", "t N", "PEQ", "t O2");
            LBLMBNUptakeTitles.Text = MBGrossUptakeCaption + "\n" + MBNetUptakeCaption;
            LBLMBNUptakeValues.Text = FormatResult(SeaweedTotalUptake / 1e6) + " t N\n" + FormatResult(netUptake) + " t N";
            ShowSeaweedMassBalanceCaptions(true);
        }

        // Seed (t), TPP (t), APP, revenue, cost, profit (k$), weight (g), frond length (cm)
        private void WriteSeaweedSummaryRow(int row, double seedKg, double harvestKg, double weight, double length)
        {
            // The only cost is seed, and both money values are divided by 1000, matching the
            // header's k$.
            double revenue = harvestKg * SeaweedSalePrice / 1000;
            double cost = seedKg * SeaweedSeedCost / 1000;
            WriteSummaryRow(SeaweedSummaryWS, row, seedKg / 1000, harvestKg / 1000, (seedKg > 0) ? harvestKg / seedKg : 0,
                revenue, cost, revenue - cost, weight, length);
        }
    }
}
