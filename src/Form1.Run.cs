/*
 * Runs a farm-scale culture simulation on this form: it checks and reads the daily driver sheet
 * into 365-day arrays and reads stocking densities for each box. Each run day then goes BeginDay,
 * 24 RunHour steps and EndDay, in that order. In each hour the water passes through a line of
 * boxes in the direction of the current, and the cultures in a box remove particles and change its
 * DIN and DO. Per-box CultureState objects carry counts, weights and harvests from day to day.
 * WaterDaySums and ASSETSDailyValues gather the water results, which WriteRunResults turns into
 * percentiles and summary sheets after the loop.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using SpreadsheetGear;
using SpreadsheetGear.Windows.Forms;

namespace FARM
{
    public partial class Form1 : Form
    {
        // Time, boxes and water
        private const int DaysPerYear = 365;
        private const int HoursPerDay = 24;
        private const int DriverColumns = 9;                    // B–J after the day in A
        private const double NoDriverValue = -1000000;          // a day without data; InterpolateDrivers fills it
        /// <summary>
        /// Added to the current speed in RunHour, so a farm 100 m wide and 10 m deep still has 864
        /// 000 m3 d-1 of flow at slack water, and the dilution divisors stay above zero.
        /// </summary>
        private const double DispersionVelocity = 864;          // m d-1 (0.01 m s-1): slack water still exchanges
        /// <summary>
        /// Used both ways in RunHour: g N m-3 × 71.4 gives µmol L-1, and µmol L-1 × flow / 71.4
        /// gives g N d-1.
        /// </summary>
        private const double MicromolesPerGramNitrogen = 71.4;  // DIN: µmol L-1 per g N m-3
        private const double OxygenPerCarbon = 32.0 / 12.0;     // g O2 per g C respired or fixed
        /// <summary>
        /// Keeps 1 − mortality/100 in CreateCulture above zero, so the logarithm there stays
        /// finite.
        /// </summary>
        private const double MaximumCycleMortality = 99.9;      // %

        // Biodeposition summary
        private const double NaturalSettlingVelocity = 1;       // m d-1, the drivers' POM
        private const double DepositCarbonFraction = 0.3;       // DW = C / 0.3
        /// <summary>
        /// A deposit of 1200 g DW m-2 y-1 counts as 1 mm y-1 of sediment in WriteDepositionRows.
        /// </summary>
        private const double SedimentDryWeightPerMillimetre = 1200; // g DW m-2 per mm
        /// <summary>
        /// Below 100 g C m-2 y-1 the enrichment is "low", from 100 up to 500 it is "moderate", and
        /// from 500 on it is "high".
        /// </summary>
        private const double LowEnrichment = 100;               // g C m-2 y-1
        private const double HighEnrichment = 500;              // g C m-2 y-1
        private const double PopulationEquivalentNitrogen = 12; // g N d-1 per person

        // Water variables kept for each box
        private const int WaterChlorophyll = 0, WaterPOM = 1, WaterTPM = 2, WaterDO = 3, WaterDIN = 4, WaterVariables = 5;

        // A module's population in every box: stocking, numbers, weight and harvest
        private class CultureState
        {
            /// <summary>
            /// StartTime is compared with the run's StartTime + t, RunTime is the cycle length in
            /// days, and DaysRun is the number of cycle days completed, used to put deposits on a
            /// yearly basis.
            /// </summary>
            public int StartTime, RunTime, DaysRun;
            public int Today = -1;                      // day of the cycle, -1 when the cycle is not on
            /// <summary>
            /// DailyMortality is an instantaneous daily rate. NaturalDeposition adds up g DW over
            /// the cycle's days.
            /// </summary>
            public double InitialWeight, HarvestWeight, DailyMortality, NaturalDeposition;
            /// <summary>
            /// One entry per box. DayHarvestKg and DayDead are cleared at the start of every day.
            /// </summary>
            public double[] Density, Area, InitialCount, Count, Weight, FinalWeight, HarvestKg, DayHarvestKg, DayDead;
            /// <summary>
            /// Holds −1 until the box is harvested, then the cycle day of the harvest; only
            /// CreateCulture sets it back to −1.
            /// </summary>
            public int[] HarvestDay;
            public IWorksheet[] Sheets;
            public Series[] Lines;

            public bool InWater(int box)
            {
                // On the harvest day and after it a box is out of the water, so from then on the
                // hourly loop no longer runs that module for the box.
                return Today >= 0 && HarvestDay[box] < 0;
            }

            // After its harvest day a box is empty
            public bool IsEmpty(int box)
            {
                // On the harvest day itself HarvestDay equals Today, so the box is neither in the
                // water nor empty; outside the cycle (Today −1) no box counts as empty.
                return HarvestDay[box] >= 0 && HarvestDay[box] < Today;
            }
        }

        // Concentrations in each box at the last step: Chl µg L-1, POM, TPM and DO mg L-1, DIN µmol L-1
        private double[] BoxChlorophyll, BoxPOM, BoxTPM, BoxDO, BoxDIN;
        // Sums of the day's hourly values [variable, box]; the box index NumberOfBoxes holds the outflow
        private double[,] WaterDaySums;
        // Daily values for the ASSETS percentiles [DIN, Chl, DO; inflow, FARM, outflow]
        private List<double>[,] ASSETSDailyValues;
        // What the organisms in the box being stepped do to its water (per day: m3, g, g N, g O2)
        private double StepClearance, StepParticulateInput, StepDINSource, StepDINSink, StepDOSource, StepDOSink;

        /// <summary>
        /// Goes down the Drivers sheet from FirstDataRow until the day cell is blank. The day must
        /// be a whole number from 1 to 365 and larger than the last valid day, and all nine driver
        /// columns must be numbers. Bad rows are listed in a message box and the method returns
        /// false.
        /// </summary>
        private bool ValidateDriverFormat()
        {
            List<int> wrongRows = new List<int>();
            InputWS.GetLock();
            try
            {
                IWorksheet drivers = InputWS.ActiveWorkbook.Worksheets[0];
                double previousDay = 0;
                for (int row = FirstDataRow; drivers.Cells[row, 0].Text != ""; row++)
                {
                    double day, value;
                    // With days 1, 3, 2 the row with 2 fails, because it is not larger than 3.
                    bool dayIsValid = TryReadNumber(drivers.Cells[row, 0], out day) && day == Math.Floor(day)
                        && day >= 1 && day <= DaysPerYear && day > previousDay;
                    bool rowIsValid = dayIsValid;
                    for (int column = 1; column <= DriverColumns; column++)
                    {
                        rowIsValid = TryReadNumber(drivers.Cells[row, column], out value) && rowIsValid;
                    }
                    if (dayIsValid)
                    {
                        // Only valid days move previousDay on, so with days 1, 400, 2 just the 400
                        // row fails and 2 is still accepted after 1.
                        previousDay = day;
                    }
                    if (!rowIsValid)
                    {
                        // Adds one to the zero-based row index, giving the row number the
                        // spreadsheet shows.
                        wrongRows.Add(row + 1);
                    }
                }
            }
            finally
            {
                InputWS.ReleaseLock();
            }
            if (wrongRows.Count == 0)
            {
                return true;
            }
            // The singular text is for one bad row and the plural text for several; the row
            // numbers follow, separated by commas.
            string message = (wrongRows.Count == 1 ? FARMLoadError2S : FARMLoadError2P) + " " + string.Join(", ", wrongRows);
            MessageBox.Show(message, FARMMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return false;
        }

        /// <summary>
        /// Sets up a run in order: POM fractions, farm geometry, drivers, the densities of the
        /// modules in use, IMTA periods, box concentrations, then the cultures. The boxes need the
        /// drivers in place and the cultures need the densities.
        /// </summary>
        private unsafe void InitialiseFARM()
        {
            UpdatePOMFraction(TBShellfishPOM, EventArgs.Empty);
            UpdatePOMFraction(TBFinfishPOM, EventArgs.Empty);

            // The hour length matches the 24 RunHour steps per day.
            DeltaT = 1;     // h
            FarmSurfaceArea = FarmWidth * FarmLength;
            FarmVolume = FarmSurfaceArea * FarmDepth;
            // A farm 1000 m × 100 m × 10 m holds 1 000 000 m3, so with 10 boxes each box holds 100
            // 000 m3.
            BoxVolume = FarmVolume / NumberOfBoxes;

            ReadDrivers();
            if (ShellfishModelState != 0)
            {
                ReadDensities(2, ShellfishDensityArray, ShellfishHabitatArray);
            }
            if (FinfishModelState != 0)
            {
                ReadDensities(3, FinfishDensityArray, FinfishHabitatArray);
            }
            if (SeaweedModelState != 0)
            {
                ReadDensities(4, SeaweedDensityArray, SeaweedHabitatArray);
            }
            CalculateIMTAPeriods();

            // Every box starts at the inflow values of the first run day.
            int driver = DriverIndex(0);
            BoxChlorophyll = NewBoxValues(Chlorophyll[driver]);
            BoxPOM = NewBoxValues(POM[driver]);
            BoxTPM = NewBoxValues(TPM[driver]);
            BoxDO = NewBoxValues(DissolvedOxygen[driver]);
            BoxDIN = NewBoxValues(DIN[driver]);
            // The extra column, NumberOfBoxes, holds the outflow leaving the last box.
            WaterDaySums = new double[WaterVariables, NumberOfBoxes + 1];
            ASSETSDailyValues = new List<double>[3, 3];
            for (int variable = 0; variable < 3; variable++)
            {
                for (int place = 0; place < 3; place++)
                {
                    ASSETSDailyValues[variable, place] = new List<double>();
                }
            }

            // Set to null so that a module now switched off is skipped by every null check in the
            // day loop.
            ShellfishCulture = null;
            FinfishCulture = null;
            SeaweedCulture = null;
            if (ShellfishModelState != 0)
            {
                InitialiseShellfish();
            }
            if (FinfishModelState != 0)
            {
                InitialiseFinfish();
            }
            if (SeaweedModelState != 0)
            {
                InitialiseSeaweed();
            }
        }

        private void RunFARM()
        {
            // Each day needs BeginDay before its hours and EndDay after them. WriteRunResults runs
            // even when the loop breaks early.
            for (int t = 0; t < RunTime; t++)
            {
                BeginDay(t);
                for (int hour = 0; hour < HoursPerDay; hour++)
                {
                    RunHour(t, hour);
                }
                EndDay(t);

                // Lets the form handle pending events between days, and the loop ends after the
                // current day once ModelRunning is false.
                Application.DoEvents();
                if (!ModelRunning)
                {
                    break;
                }
            }
            WriteRunResults();
        }

        #region Days and hours
        // Index of run day t in the driver arrays (day of year − 1)
        private int DriverIndex(int t)
        {
            // StartTime is a 1-based day of year. With StartTime 360 and t 10, (369 % 365) gives
            // index 4, which is day 5. The second modulo keeps the index non-negative: with
            // StartTime 0 and t 0, −1 becomes 364.
            return ((StartTime + t - 1) % DaysPerYear + DaysPerYear) % DaysPerYear;
        }

        /// <summary>
        /// Clears the water sums, moves each culture to its cycle day, stocks shellfish on their
        /// cycle day 0, and starts the finfish and seaweed days.
        /// </summary>
        private unsafe void BeginDay(int t)
        {
            int driver = DriverIndex(t);
            // Without this clear, DailyWater would average across days.
            Array.Clear(WaterDaySums, 0, WaterDaySums.Length);
            StartCultureDay(ShellfishCulture, t);
            StartCultureDay(FinfishCulture, t);
            StartCultureDay(SeaweedCulture, t);
            // This runs after StartCultureDay has set the day-0 counts, which stocking then uses.
            if (ShellfishCulture != null && ShellfishCulture.Today == 0)
            {
                StockShellfish();
            }
            if (FinfishCulture != null)
            {
                BeginFinfishDay(WaterTemperature[driver]);
            }
            if (SeaweedCulture != null)
            {
                BeginSeaweedDay(driver);
            }
        }

        // One hour: the water flows through the boxes in flow order; each box takes its organisms' rates at last step's concentrations
        private unsafe void RunHour(int t, int hour)
        {
            int driver = DriverIndex(t);
            // Time in fractional days; with StartTime 100, t 2 and hour 6 it is 102.25.
            double time = StartTime + t + (double)hour / HoursPerDay;
            double velocity = GetVelocity(time);
            // Flow through the farm's cross-section. Flood and ebb both bring water in, so only
            // the speed counts.
            double flow = (Math.Abs(velocity) + DispersionVelocity) * FarmWidth * FarmDepth;    // m3 d-1
            // Without intertidal culture the organisms are always immersed; otherwise they are
            // immersed when the tide is at or above the culture height.
            bool immersed = !UseIntertidalCulture || GetTideHeight(time) >= CultureHeightAboveDatum;
            double temperature = WaterTemperature[driver];
            double wildClearance = WildSpeciesClearance(temperature);

            double chlorophyllIn = Chlorophyll[driver];
            double pomIn = POM[driver];
            double tpmIn = TPM[driver];
            double oxygenIn = DissolvedOxygen[driver];
            double dinIn = DIN[driver];
            for (int step = 0; step < NumberOfBoxes; step++)
            {
                // For a negative velocity the boxes are visited from last to first, so each box
                // always gets the water of the box upstream of it.
                int box = (velocity >= 0) ? step : NumberOfBoxes - 1 - step;
                StepClearance = wildClearance;
                StepParticulateInput = 0;
                StepDINSource = 0;
                StepDINSink = 0;
                StepDOSource = 0;
                StepDOSink = 0;
                if (ShellfishCulture != null && ShellfishCulture.InWater(box))
                {
                    ShellfishHour(box, temperature, Salinity[driver], immersed);
                }
                if (FinfishCulture != null && FinfishCulture.InWater(box))
                {
                    FinfishHour(box);
                }
                bool seaweedInBox = SeaweedCulture != null && SeaweedCulture.InWater(box);
                if (seaweedInBox)
                {
                    SeaweedHour(box, temperature);
                }

                // Inflow mass mixed into flow plus clearance: with flow 9000, clearance 1000 and 2
                // µg L-1 coming in, the box holds 1.8.
                double dilution = flow + StepClearance;
                // Chlorophyll has no source here; it is only cleared.
                BoxChlorophyll[box] = flow * chlorophyllIn / dilution;
                // Particulate input is added to POM and TPM alike.
                BoxPOM[box] = (flow * pomIn + StepParticulateInput) / dilution;
                BoxTPM[box] = (flow * tpmIn + StepParticulateInput) / dilution;

                // Mass of DIN reaching the box per day.
                double dinInflow = flow * dinIn / MicromolesPerGramNitrogen;      // g N d-1
                double uptakeShare = 1;
                // Uptake cannot exceed the DIN coming in. With an inflow of 50 g N d-1 and a
                // demand of 200, uptakeShare is 0.25 and the sink becomes 50.
                if (StepDINSink > dinInflow)
                {
                    uptakeShare = dinInflow / StepDINSink;
                    StepDINSink = dinInflow;
                }
                // Turns the net g N d-1 per m3 d-1 back into µmol L-1. Max stops the value going
                // below zero.
                BoxDIN[box] = Math.Max(0, dinIn + (StepDINSource - StepDINSink) / flow * MicromolesPerGramNitrogen);
                // mg L-1 equals g m-3, so flow × oxygenIn is the oxygen mass coming in, and that
                // limits the sink.
                BoxDO[box] = Math.Max(0, oxygenIn + (StepDOSource - Math.Min(StepDOSink, flow * oxygenIn)) / flow);
                if (seaweedInBox)
                {
                    // Runs after the DIN cap, so seaweed growth gets the share of its demand that
                    // was met.
                    GrowSeaweed(box, uptakeShare);
                }

                // What leaves this box is the inflow of the next box.
                chlorophyllIn = BoxChlorophyll[box];
                pomIn = BoxPOM[box];
                tpmIn = BoxTPM[box];
                oxygenIn = BoxDO[box];
                dinIn = BoxDIN[box];
                AddWaterHour(box, chlorophyllIn, pomIn, tpmIn, oxygenIn, dinIn);
            }
            // The last box visited gives the outflow values.
            AddWaterHour(NumberOfBoxes, chlorophyllIn, pomIn, tpmIn, oxygenIn, dinIn);
        }

        private void AddWaterHour(int box, double chlorophyll, double pom, double tpm, double oxygen, double din)
        {
            WaterDaySums[WaterChlorophyll, box] += chlorophyll;
            WaterDaySums[WaterPOM, box] += pom;
            WaterDaySums[WaterTPM, box] += tpm;
            WaterDaySums[WaterDO, box] += oxygen;
            WaterDaySums[WaterDIN, box] += din;
        }

        // Daily mean of a water variable in a box (box NumberOfBoxes: the outflow)
        private double DailyWater(int variable, int box)
        {
            // Each hour adds once per box, so dividing by 24 gives the day's mean.
            return WaterDaySums[variable, box] / HoursPerDay;
        }

        /// <summary>
        /// Records the day's ASSETS values, ends the culture days and writes each active module's
        /// day.
        /// </summary>
        private unsafe void EndDay(int t)
        {
            int driver = DriverIndex(t);
            // Driver index 0…364 becomes day of year 1…365.
            int dayOfYear = driver + 1;
            AddASSETSDay(0, DIN[driver], WaterDIN);
            AddASSETSDay(1, Chlorophyll[driver], WaterChlorophyll);
            AddASSETSDay(2, DissolvedOxygen[driver], WaterDO);

            if (FinfishCulture != null)
            {
                // Runs before EndCultureDay, so any weight it sets is the one the harvest test
                // compares.
                GrowFinfish();
            }
            EndCultureDay(ShellfishCulture, POM[driver]);
            EndCultureDay(FinfishCulture, POM[driver]);
            EndCultureDay(SeaweedCulture, POM[driver]);
            // Runs only during the cycle and after EndCultureDay, so the day's deaths and harvest
            // are already known.
            if (ShellfishCulture != null && ShellfishCulture.Today >= 0)
            {
                EndShellfishDay(t, dayOfYear);
            }
            if (FinfishCulture != null && FinfishCulture.Today >= 0)
            {
                EndFinfishDay(t, dayOfYear, WaterTemperature[driver], Salinity[driver]);
            }
            if (SeaweedCulture != null && SeaweedCulture.Today >= 0)
            {
                EndSeaweedDay(t, dayOfYear);
            }
        }

        /// <summary>
        /// The FARM list gets every box's daily mean, so its percentile covers both boxes and days.
        /// </summary>
        private void AddASSETSDay(int variable, double inflow, int waterVariable)
        {
            ASSETSDailyValues[variable, 0].Add(inflow);
            for (int box = 0; box < NumberOfBoxes; box++)
            {
                ASSETSDailyValues[variable, 1].Add(DailyWater(waterVariable, box));
            }
            ASSETSDailyValues[variable, 2].Add(DailyWater(waterVariable, NumberOfBoxes));
        }
        #endregion

        #region Cultures
        /// <summary>
        /// Builds a module's per-box state from the density and habitat arrays. It makes one output
        /// sheet link and one chart line per box, and turns the cycle's mortality or survival
        /// percentage into a daily rate.
        /// </summary>
        private unsafe CultureState CreateCulture(int startTime, int runTime, double initialWeight, double harvestWeight,
            double cyclePercentage, bool percentageIsMortality, double* density, double* habitat, WorkbookView output, Chart chart)
        {
            // A survival of 80 % becomes a mortality of 20 %; the result is then held between 0
            // and 99.9.
            double mortality = percentageIsMortality ? cyclePercentage : 100 - cyclePercentage;
            mortality = Math.Min(Math.Max(mortality, 0), MaximumCycleMortality);

            int boxes = NumberOfBoxes;
            CultureState culture = new CultureState();
            culture.StartTime = startTime;
            culture.RunTime = runTime;
            culture.InitialWeight = initialWeight;
            culture.HarvestWeight = harvestWeight;
            // For 20 % over 100 days the rate is −ln(0.8)/100 ≈ 0.00223 d-1, and e^(−0.223) leaves
            // 80 % alive. Max(runTime, 1) stops a division by zero.
            culture.DailyMortality = -Math.Log(1 - mortality / 100) / Math.Max(runTime, 1);
            culture.Density = new double[boxes];
            culture.Area = new double[boxes];
            culture.InitialCount = new double[boxes];
            culture.Count = new double[boxes];
            culture.Weight = new double[boxes];
            culture.FinalWeight = new double[boxes];
            culture.HarvestKg = new double[boxes];
            culture.DayHarvestKg = new double[boxes];
            culture.DayDead = new double[boxes];
            culture.HarvestDay = new int[boxes];
            culture.Sheets = new IWorksheet[boxes];
            culture.Lines = new Series[boxes];

            // Old series are removed so the chart has just this run's line for each box.
            chart.Series.Clear();
            output.GetLock();
            try
            {
                for (int box = 0; box < boxes; box++)
                {
                    culture.Density[box] = density[box];
                    culture.Area[box] = habitat[box];
                    culture.Weight[box] = initialWeight;
                    culture.FinalWeight[box] = initialWeight;
                    culture.HarvestDay[box] = -1;
                    // Box sheets start at FirstOutputSheet in the output workbook.
                    culture.Sheets[box] = output.ActiveWorkbook.Worksheets[box + FirstOutputSheet];
                    culture.Lines[box] = chart.Series.Add(SGBoxCaption + " " + (box + 1));
                    culture.Lines[box].ChartType = SeriesChartType.Line;
                }
            }
            finally
            {
                output.ReleaseLock();
            }
            return culture;
        }

        private void StartCultureDay(CultureState culture, int t)
        {
            if (culture == null)
            {
                return;
            }
            // With the run's StartTime 100, the culture's StartTime 120 and t 25, the cycle day is
            // 5; outside 0…RunTime−1 Today is −1.
            int cycleDay = StartTime + t - culture.StartTime;
            culture.Today = (cycleDay >= 0 && cycleDay < culture.RunTime) ? cycleDay : -1;
            for (int box = 0; box < NumberOfBoxes; box++)
            {
                if (culture.Today == 0)
                {
                    // ind m-2 × m2: 50 × 200 gives 10 000 individuals.
                    culture.InitialCount[box] = culture.Density[box] * culture.Area[box];
                    culture.Count[box] = culture.InitialCount[box];
                    culture.Weight[box] = culture.InitialWeight;
                }
                // Cleared for every box every day, even outside the cycle.
                culture.DayHarvestKg[box] = 0;
                culture.DayDead[box] = 0;
            }
        }

        // Mortality, then the harvest when the weight has reached the harvest weight or on the cycle's last day
        private void EndCultureDay(CultureState culture, double driverPOM)
        {
            if (culture == null || culture.Today < 0)
            {
                return;
            }
            culture.DaysRun = culture.Today + 1;
            // POM in g m-3 × 1 m d-1 × the farm area gives the g per day settling without the
            // farm.
            culture.NaturalDeposition += driverPOM * NaturalSettlingVelocity * FarmWidth * FarmLength;    // g DW
            for (int box = 0; box < NumberOfBoxes; box++)
            {
                if (!culture.InWater(box))
                {
                    continue;
                }
                // With 10 000 individuals and 0.00223 d-1, about 22.3 die today.
                culture.DayDead[box] = culture.Count[box] * (1 - Math.Exp(-culture.DailyMortality));
                culture.Count[box] -= culture.DayDead[box];
                if (culture.Weight[box] >= culture.HarvestWeight || culture.Today == culture.RunTime - 1)
                {
                    // Count × weight / 1000: 8000 individuals at 50 give 400 kg.
                    culture.DayHarvestKg[box] = culture.Count[box] * culture.Weight[box] / 1000;
                    culture.HarvestKg[box] += culture.DayHarvestKg[box];
                    culture.FinalWeight[box] = culture.Weight[box];
                    // A count of zero and a harvest day take the box out of the water from now on.
                    culture.Count[box] = 0;
                    culture.HarvestDay[box] = culture.Today;
                }
            }
        }

        // Boxes not harvested when the run stopped keep their last weight as the final one
        private void CloseCulture(CultureState culture)
        {
            // Harvested boxes keep the weight recorded at their harvest.
            for (int box = 0; box < NumberOfBoxes; box++)
            {
                if (culture.HarvestDay[box] < 0)
                {
                    culture.FinalWeight[box] = culture.Weight[box];
                }
            }
        }

        private double Total(double[] values)
        {
            // Adds up only the first NumberOfBoxes entries.
            double sum = 0;
            for (int box = 0; box < NumberOfBoxes; box++)
            {
                sum += values[box];
            }
            return sum;
        }

        private double SeedKg(CultureState culture)
        {
            // Stocked biomass in kg, from the day-0 counts.
            return Total(culture.InitialCount) * culture.InitialWeight / 1000;
        }

        private void WriteDayRow(IWorksheet sheet, int row, int dayOfYear, params double[] values)
        {
            // The day goes in column A and the values from column B onward.
            sheet.Cells[row, 0].Value = dayOfYear;
            for (int column = 0; column < values.Length; column++)
            {
                sheet.Cells[row, column + 1].Value = values[column];
            }
        }
        #endregion

        #region Drivers, densities and water
        private static bool TryReadNumber(IRange cell, out double number)
        {
            // Takes a numeric cell as it is or parses a string with invariant culture; any other
            // cell content gives false and 0, and so do NaN and infinity.
            object value = cell.Value;
            if (value is double)
            {
                number = (double)value;
            }
            else if (!(value is string) || !double.TryParse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                number = 0;
                return false;
            }
            return !double.IsNaN(number) && !double.IsInfinity(number);
        }

        private static unsafe double* NewDriverArray()
        {
            // Unmanaged room for one value per day of the year. ReadDrivers allocates these only
            // while JulianDay is null and reuses them afterwards.
            return (double*)System.Runtime.InteropServices.Marshal.AllocHGlobal(DaysPerYear * sizeof(double));
        }

        // The Drivers sheet (VirtualInputWS sheet 0): day d in A, B–J to their arrays at d − 1, then the year interpolated
        private unsafe void ReadDrivers()
        {
            if (JulianDay == null)
            {
                JulianDay = NewDriverArray();
                WaterTemperature = NewDriverArray();
                Salinity = NewDriverArray();
                Chlorophyll = NewDriverArray();
                POM = NewDriverArray();
                TPM = NewDriverArray();
                DissolvedOxygen = NewDriverArray();
                DIN = NewDriverArray();
                WindSpeed = NewDriverArray();
                Secchi = NewDriverArray();
            }
            // The order matches the sheet, so column c goes to drivers[c] and column A goes to
            // JulianDay.
            double*[] drivers = { JulianDay, WaterTemperature, Salinity, Chlorophyll, POM, TPM, DissolvedOxygen, DIN, WindSpeed, Secchi };
            for (int variable = 0; variable < drivers.Length; variable++)
            {
                for (int i = 0; i < DaysPerYear; i++)
                {
                    // Days with no row keep this marker for InterpolateDrivers to fill.
                    drivers[variable][i] = NoDriverValue;
                }
            }

            VirtualInputWS.GetLock();
            try
            {
                IWorksheet sheet = VirtualInputWS.ActiveWorkbook.Worksheets[0];
                double day;
                // Reading stops at the first row whose day is not a number from 1 to 365. A day of
                // 12.7 goes to index 11, and a repeated day overwrites the earlier row.
                for (int row = FirstDataRow; TryReadNumber(sheet.Cells[row, 0], out day) && day >= 1 && day <= DaysPerYear; row++)
                {
                    int index = (int)day - 1;
                    JulianDay[index] = day;
                    for (int column = 1; column <= DriverColumns; column++)
                    {
                        double value;
                        // An unreadable cell leaves that day marked as missing.
                        if (TryReadNumber(sheet.Cells[row, column], out value))
                        {
                            drivers[column][index] = value;
                        }
                    }
                }
            }
            finally
            {
                VirtualInputWS.ReleaseLock();
            }
            for (int variable = 0; variable < drivers.Length; variable++)
            {
                InterpolateDrivers(drivers[variable]);
            }
        }

        // A density sheet (VirtualInputWS sheet 2, 3 or 4), rows 2 … NumberOfBoxes + 1: B density (ind m-2), C area (m2)
        private unsafe void ReadDensities(int sheetIndex, double* density, double* habitat)
        {
            VirtualInputWS.GetLock();
            try
            {
                IWorksheet sheet = VirtualInputWS.ActiveWorkbook.Worksheets[sheetIndex];
                for (int box = 0; box < NumberOfBoxes; box++)
                {
                    double value;
                    // A negative or unreadable value becomes 0, so that box is not stocked.
                    density[box] = TryReadNumber(sheet.Cells[box + 2, 1], out value) ? Math.Max(value, 0) : 0;
                    habitat[box] = TryReadNumber(sheet.Cells[box + 2, 2], out value) ? Math.Max(value, 0) : 0;
                }
            }
            finally
            {
                VirtualInputWS.ReleaseLock();
            }
        }

        private double[] NewBoxValues(double value)
        {
            double[] values = new double[NumberOfBoxes];
            for (int box = 0; box < NumberOfBoxes; box++)
            {
                values[box] = value;
            }
            return values;
        }

        // Wild filter feeders in each box (m3 d-1), with the mussel's temperature response
        private double WildSpeciesClearance(double temperature)
        {
            // Only code 1 has wild filter feeders; every other code clears nothing.
            if (WildSpeciesCode != 1)
            {
                return 0;
            }
            double boxArea = FarmWidth * FarmLength / NumberOfBoxes;
            // Density × box area × rate × 24 / 1000: with 10 ind m-2, 10 000 m2 and a rate of 2,
            // that is 4800 m3 d-1 at the optimum temperature.
            return WildSpeciesDensity * boxArea * WildSpeciesFiltrationRate * HoursPerDay / 1000
                * TemperatureLimitation(temperature, ShellfishOptimumTemperature[MusselGroup], ShellfishTemperatureWidth[MusselGroup]);
        }

        private static double TemperatureLimitation(double temperature, double optimum, double width)
        {
            // The limitation is 1 at the optimum and e^−1 ≈ 0.37 one width away.
            double deviation = (temperature - optimum) / width;
            return Math.Exp(-deviation * deviation);
        }
        #endregion

        #region Results
        private void WriteRunResults()
        {
            double[,] percentiles = new double[3, 3];
            for (int variable = 0; variable < 3; variable++)
            {
                for (int place = 0; place < 3; place++)
                {
                    // DIN and chlorophyll take the 90th percentile and DO takes the 10th, its low
                    // tail.
                    percentiles[variable, place] = Percentile(ASSETSDailyValues[variable, place], variable == 2 ? 0.1 : 0.9);
                }
            }
            P90DINIn = percentiles[0, 0];
            P90DINOut = percentiles[0, 2];
            P90ChlIn = percentiles[1, 0];
            P90ChlOut = percentiles[1, 2];
            P10DOIn = percentiles[2, 0];
            P10DOOut = percentiles[2, 2];
            // Runs after the P90 and P10 fields are set, and before the summaries write the
            // grades.
            SetASSETSGrades();

            if (ShellfishCulture != null)
            {
                WriteASSETSSummary(ShellfishSummaryWS, percentiles);
                WriteShellfishResults();
            }
            if (FinfishCulture != null)
            {
                WriteASSETSSummary(FinfishSummaryWS, percentiles);
                WriteFinfishResults();
            }
            if (SeaweedCulture != null)
            {
                WriteASSETSSummary(SeaweedSummaryWS, percentiles);
                WriteSeaweedResults();
            }
        }

        private static double Percentile(List<double> values, double fraction)
        {
            if (values.Count == 0)
            {
                return 0;
            }
            double[] sorted = values.ToArray();
            Array.Sort(sorted);
            // Linear interpolation between ranks: [1, 2, 3, 4, 5] at 0.9 gives rank 3.6, so the
            // result is 4 + 0.6 × 1 = 4.6. An empty list gives 0.
            double rank = fraction * (sorted.Length - 1);
            int below = (int)Math.Floor(rank);
            int above = Math.Min(below + 1, sorted.Length - 1);
            return sorted[below] + (sorted[above] - sorted[below]) * (rank - below);
        }

        // Summary sheet 2: P90 DIN, P90 chlorophyll and P10 DO for inflow, FARM and outflow, then the ASSETS grades
        private void WriteASSETSSummary(WorkbookView summary, double[,] percentiles)
        {
            summary.GetLock();
            try
            {
                IWorksheet sheet = summary.ActiveWorkbook.Worksheets[1];
                for (int variable = 0; variable < 3; variable++)
                {
                    for (int place = 0; place < 3; place++)
                    {
                        // Variables go in rows 1–3 and inflow, FARM and outflow in columns B–D
                        // (zero-based indices).
                        sheet.Cells[variable + 1, place + 1].Value = percentiles[variable, place];
                    }
                }
                sheet.Cells[4, 1].Value = ASSETSIN;
                sheet.Cells[4, 3].Value = ASSETSOUT;
            }
            finally
            {
                summary.ReleaseLock();
            }
        }

        // Summary sheet 3: the farm's biodeposits (B all of them, C the settleable share) and the natural sedimentation
        private void WriteBiodepositionSummary(WorkbookView summary, double depositCarbon, double settleableFraction, CultureState culture)
        {
            summary.GetLock();
            try
            {
                IWorksheet sheet = summary.ActiveWorkbook.Worksheets[2];
                // Natural POM deposition is dry weight, so it is converted to carbon at 30 %.
                double naturalCarbon = culture.NaturalDeposition * DepositCarbonFraction;
                WriteDepositionRows(sheet, 1, 1, depositCarbon, culture.DaysRun);
                WriteDepositionRows(sheet, 1, 2, depositCarbon * settleableFraction, culture.DaysRun);
                WriteDepositionRows(sheet, 12, 1, naturalCarbon, culture.DaysRun);
                // Natural settling has no settleable share, so both columns get the same value.
                WriteDepositionRows(sheet, 12, 2, naturalCarbon, culture.DaysRun);
            }
            finally
            {
                summary.ReleaseLock();
            }
        }

        // Total t C, t C y-1, g C m-2 y-1, enrichment; then t DW, t DW y-1, g DW m-2 y-1, sedimentation mm y-1
        private void WriteDepositionRows(IWorksheet sheet, int firstRow, int column, double carbonGrams, int days)
        {
            // A cycle of 146 days gives a factor of 2.5; a cycle of 0 days gives 0.
            double perYear = (days > 0) ? (double)DaysPerYear / days : 0;
            double area = FarmWidth * FarmLength;
            // 2 × 10^6 g C over 146 days on 10 000 m2 is 500 g C m-2 y-1, which is "high".
            double carbonPerArea = carbonGrams * perYear / area;
            double dryWeightGrams = carbonGrams / DepositCarbonFraction;
            sheet.Cells[firstRow, column].Value = carbonGrams / 1e6;
            sheet.Cells[firstRow + 1, column].Value = carbonGrams * perYear / 1e6;
            sheet.Cells[firstRow + 2, column].Value = carbonPerArea;
            sheet.Cells[firstRow + 3, column].Value = (carbonPerArea < LowEnrichment) ? "low" : (carbonPerArea < HighEnrichment) ? "moderate" : "high";
            sheet.Cells[firstRow + 5, column].Value = dryWeightGrams / 1e6;
            sheet.Cells[firstRow + 6, column].Value = dryWeightGrams * perYear / 1e6;
            sheet.Cells[firstRow + 7, column].Value = dryWeightGrams * perYear / area;
            // Divides the yearly dry weight per m2 by 1200 g per mm.
            sheet.Cells[firstRow + 8, column].Value = dryWeightGrams * perYear / area / SedimentDryWeightPerMillimetre;
        }

        // Summary sheet 1, columns B onwards, for a box (row 2 + box) or the total (row NumberOfBoxes + 2)
        private void WriteSummaryRow(WorkbookView summary, int row, params double[] values)
        {
            summary.GetLock();
            try
            {
                IWorksheet sheet = summary.ActiveWorkbook.Worksheets[0];
                for (int column = 0; column < values.Length; column++)
                {
                    sheet.Cells[row, column + 1].Value = values[column];
                }
            }
            finally
            {
                summary.ReleaseLock();
            }
        }

        private void ShowModelSpecs(TextBox timestep, TextBox boxVolume, TextBox farmVolume, TextBox timesteps, int runTime)
        {
            timestep.Text = DeltaT.ToString(CultureInfo.CurrentCulture) + " h";
            boxVolume.Text = BoxVolume.ToString("N0", CultureInfo.CurrentCulture) + " m3";
            farmVolume.Text = FarmVolume.ToString("N0", CultureInfo.CurrentCulture) + " m3";
            // Uses long so that run days × 24 cannot overflow int.
            timesteps.Text = ((long)runTime * HoursPerDay).ToString(CultureInfo.CurrentCulture);
        }

        private static string FormatResult(double value)
        {
            // Values of 1000 or more are grouped with no decimals; smaller ones keep four
            // significant digits, so 3.14159 shows as 3.142.
            return (Math.Abs(value) >= 1000) ? value.ToString("N0", CultureInfo.CurrentCulture) : value.ToString("G4", CultureInfo.CurrentCulture);
        }

        private static void ShowMassBalanceValue(Label label, string caption, double value, string unit)
        {
            label.Text = caption + ": " + FormatResult(value) + " " + unit;
        }
        #endregion
    }
}
