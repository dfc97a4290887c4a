/*
 * Model runs started through the form's RunModel handler, each checked against the output views,
 * summary sheets, chart and indicator controls. Tests set inputs as a user would, through
 * NumericUpDowns, check boxes, track bars and the input sheets, or they write private fields
 * directly with Ui.Set. Output box sheets hold one day per row, starting at row 2, so a run of d
 * days fills rows 2 to d + 1 and leaves row d + 2 blank. Summary sheets keep one row per box, rows
 * 2 to 6, with row 7 holding the total. Runs with shellfish, finfish and seaweed are combined to
 * check that one culture's waste feeds another.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using SpreadsheetGear;
using SpreadsheetGear.Windows.Forms;
using Xunit;
using static FARM.Tests.Ui;

namespace FARM.Tests
{
    // Model runs through RunModel
    public class RunTests
    {
        /// <summary>
        /// SetDensity writes column 1 of these sheets, one row per box from row 2.
        /// </summary>
        private const int Finfish = 3, Seaweed = 4;     // density sheets of VirtualInputWS

        private static double Cell(IWorksheet sheet, int row, int column)
        {
            return Convert.ToDouble(sheet.Cells[row, column].Value);
        }

        private static void Run(Form1 form)
        {
            // A null sender is passed. The same call stops a run in progress, which
            // StopEndsTheRunEarly relies on.
            Ui.Call(form, "RunModel", null, EventArgs.Empty);
        }

        private static void SetNumber(Form1 form, string control, decimal value)
        {
            Ui.Get<NumericUpDown>(form, control).Value = value;
        }

        private static void SetDensity(Form1 form, int densitySheet, double density)
        {
            IWorksheet sheet = Sheet(form, "VirtualInputWS", densitySheet);
            // Rows 2 to NumberOfBoxes + 1; with 2 boxes that is rows 2 and 3. Cells are written
            // straight to the sheet and no edit handler is called, unlike SetDriverColumn.
            for (int box = 0; box < Ui.Get<int>(form, "NumberOfBoxes"); box++)
            {
                sheet.Cells[box + 2, 1].Value = density;
            }
        }

        // Sets a driver column on every row of the Drivers sheet, as a user typing into it would
        private static void SetDriverColumn(Form1 form, int column, double value)
        {
            WorkbookView input = Ui.Get<WorkbookView>(form, "InputWS");
            input.ActiveSheet = input.ActiveWorkbook.Worksheets[0];
            // Walks down from FirstDataRow until the first row whose first column shows no text,
            // so only rows with a day are changed. If the first row is blank, nothing is written.
            for (int row = Ui.Get<int>(form, "FirstDataRow"); input.ActiveWorksheet.Cells[row, 0].Text != ""; row++)
            {
                input.ActiveWorksheet.Cells[row, column].Value = value;
            }
            // One Enter key-up after all the writes tells the form of the whole column change at
            // once.
            Ui.Call(form, "InputWSKeyUp", input, new KeyEventArgs(Keys.Enter));
        }

        // Shows a tab page as a user clicking on it would, so that its controls can be seen
        private static void ShowTab(Form1 form, string page)
        {
            Ui.Get<TabControl>(form, "TCFARM").SelectedTab = Ui.Get<TabPage>(form, page);
        }

        private static double ColumnSum(IWorksheet sheet, int column, int rows)
        {
            double sum = 0;
            // Rows 2 to rows + 1. With rows = 5 on a summary sheet, this sums the five box rows 2
            // to 6, the rows whose total sits in row 7.
            for (int row = 2; row < rows + 2; row++)
            {
                sum += Cell(sheet, row, column);
            }
            return sum;
        }

        [Fact]
        public void ShellfishRunFillsBoxSheetsSummaryChartAndASSETS()
        {
            Ui.Run(form =>
            {
                Ui.Call(form, "ToggleShellfish", form, EventArgs.Empty);
                Run(form);

                int days = Ui.Get<int>(form, "ShellfishRunTime");
                int start = Ui.Get<int>(form, "ShellfishStartTime");
                for (int box = 1; box <= 5; box++)
                {
                    IWorksheet sheet = Sheet(form, "ShellfishOutputWS", box);
                    Assert.Equal((double)start, Cell(sheet, 2, 0));
                    // The last row's day wraps within 1 to 365. For example, start 100 and 540
                    // days give (100 + 540 - 2) % 365 + 1 = 274 at row 541.
                    Assert.Equal((double)((start + days - 2) % 365 + 1), Cell(sheet, days + 1, 0));
                    Assert.Equal("", sheet.Cells[days + 2, 0].Text);
                    // Needs a run of at least 299 days, so that row 300 is filled.
                    Assert.True(Cell(sheet, 300, 1) > 2 * Cell(sheet, 2, 1));
                    Assert.True(Cell(sheet, days + 1, 3) > 0);
                }
                for (int box = 1; box < 5; box++)
                {
                    // At row 200, column 4 must fall from each box to the next one.
                    Assert.True(Cell(Sheet(form, "ShellfishOutputWS", box + 1), 200, 4) < Cell(Sheet(form, "ShellfishOutputWS", box), 200, 4));
                }

                IWorksheet summary = Sheet(form, "ShellfishSummaryWS", 0);
                foreach (int column in new[] { 1, 2, 4, 5, 6 })
                {
                    // Precision 9 compares to nine decimal places, so the total row must match the
                    // box rows' sum up to rounding.
                    Assert.Equal(ColumnSum(summary, column, 5), Cell(summary, 7, column), 9);
                }
                // The total row's column 3 is its column 2 divided by its column 1.
                Assert.Equal(Cell(summary, 7, 2) / Cell(summary, 7, 1), Cell(summary, 7, 3), 9);

                // The tab page is shown first because a WinForms control reports Visible as false
                // while its parent page is hidden.
                ShowTab(form, "TabShellfishMassBalance");
                IWorksheet assets = Sheet(form, "ShellfishSummaryWS", 1);
                Assert.Equal((double)Ui.Get<int>(form, "ASSETSIN"), Cell(assets, 4, 1));
                Assert.Equal(Ui.Get<double>(form, "P90ChlOut"), Cell(assets, 2, 3));
                foreach (string box in new[] { "ChlInShellfish", "ChlOutShellfish", "DOInShellfish", "DOOutShellfish", "ASSETSInShellfish", "ASSETSOutShellfish" })
                {
                    PictureBox picture = Ui.Get<PictureBox>(form, box);
                    Assert.True(picture.Visible);
                    // Each indicator picture is painted in one of these five colours.
                    Assert.Contains(picture.BackColor, new[] { Color.Red, Color.Orange, Color.Yellow, Color.Green, Color.Navy });
                }
                Assert.True(Cell(Sheet(form, "ShellfishSummaryWS", 2), 1, 1) > Cell(Sheet(form, "ShellfishSummaryWS", 2), 1, 2));

                Chart chart = Ui.Get<Chart>(form, "WSShellfishChart");
                // The chart must have five series, one point per day each, and the progress bar
                // ends at the number of days run.
                Assert.Equal(5, chart.Series.Count);
                Assert.Equal(days, chart.Series[0].Points.Count);
                Assert.True(Ui.Get<Label>(form, "LBLMB").Visible);
                Assert.Contains("t N", Ui.Get<Label>(form, "LBLMB").Text);
                Assert.NotEqual("", Ui.Get<TextBox>(form, "EBShellfishFinalWeight").Text);
                Assert.Equal(days, Ui.Get<ProgressBar>(form, "PBShellfishProgress").Value);
            });
        }

        [Fact]
        public void DriverChecksRefuseEmptyColumnsAndMalformedRowsAndRunNothing()
        {
            Ui.Run(form =>
            {
                Ui.Call(form, "ToggleShellfish", form, EventArgs.Empty);
                IWorksheet drivers = Sheet(form, "InputWS", 0);
                int first = Ui.Get<int>(form, "FirstDataRow");

                // A text entry in a numeric driver column. The message gives the row as first + 2,
                // one more than the zero-based index first + 1.
                drivers.Cells[first + 1, 3].Value = "n/a";
                Func<string> message = Ui.CloseNextMessageBox();
                Run(form);
                Assert.Contains(Ui.Get<string>(form, "FARMLoadError2S") + " " + (first + 2), message());

                // The "n/a" entry is left in place, so the message now lists both bad rows, first
                // + 2 and first + 5. This is why Contains is used rather than Equal.
                drivers.Cells[first + 4, 0].Value = 100.0;      // not after the row before (day 105)
                message = Ui.CloseNextMessageBox();
                Run(form);
                Assert.Contains(Ui.Get<string>(form, "FARMLoadError2P") + " " + (first + 2) + ", " + (first + 5), message());

                // Clearing column 2 over 12 rows must bring the empty-column error,
                // FARMLoadError3.
                for (int row = first; row < first + 12; row++)
                {
                    drivers.Cells[row, 2].Value = null;
                }
                message = Ui.CloseNextMessageBox();
                Run(form);
                Assert.Contains(Ui.Get<string>(form, "FARMLoadError3"), message());

                // After the three refused runs, no run is marked active, the first output row is
                // blank and the progress bar is still at 0.
                Assert.False(Ui.Get<bool>(form, "ModelRunning"));
                Assert.Equal("", Sheet(form, "ShellfishOutputWS", 1).Cells[2, 0].Text);
                Assert.Equal(0, Ui.Get<ProgressBar>(form, "PBShellfishProgress").Value);
            });
        }

        [Fact]
        public void TwoWayTideTurnsTheDepletionAroundOnTheEbb()
        {
            Ui.Run(form =>
            {
                Ui.Call(form, "ToggleShellfish", form, EventArgs.Empty);
                SetNumber(form, "NUDNumberOfBoxes", 2);
                SetNumber(form, "NUDShellfishRunTime", 5);
                Ui.Get<CheckBox>(form, "CBTwoWayTide").Checked = true;
                Ui.Get<CheckBox>(form, "CBWildSpecies").Checked = true;     // filter feeders in every box, all the time
                Run(form);

                int start = Ui.Get<int>(form, "StartTime");
                int flood = -1, ebb = -1;
                // Scans the first day hour by hour and keeps the first hour with positive velocity
                // and the first with negative velocity. GetVelocity takes the time as a day plus a
                // fraction, for example hour 6 is start + 0.25. An hour stays -1 if no such
                // velocity is found.
                for (int hour = 0; hour < 24; hour++)
                {
                    double velocity = (double)Ui.Call(form, "GetVelocity", start + hour / 24.0);
                    if (velocity > 0 && flood < 0)
                    {
                        flood = hour;
                    }
                    if (velocity < 0 && ebb < 0)
                    {
                        ebb = hour;
                    }
                }
                Ui.Call(form, "RunHour", 0, flood);
                // The test keeps this one array reference and reads it again after the later
                // RunHour calls.
                double[] chlorophyll = Ui.Get<double[]>(form, "BoxChlorophyll");
                // On the flood, box 1 ends lower than box 0; on the ebb, the order reverses.
                Assert.True(chlorophyll[1] < chlorophyll[0]);
                Ui.Call(form, "RunHour", 0, ebb);
                Assert.True(chlorophyll[0] < chlorophyll[1]);

                // With the one-way tide, even the ebb hour leaves box 1 lower than box 0.
                Ui.Get<CheckBox>(form, "CBTwoWayTide").Checked = false;
                Ui.Call(form, "RunHour", 0, ebb);
                Assert.True(chlorophyll[1] < chlorophyll[0]);
            });
        }

        [Fact]
        public void CultureOutOfTheWaterClearsNothing()
        {
            Ui.Run(form =>
            {
                Ui.Call(form, "ToggleShellfish", form, EventArgs.Empty);
                SetNumber(form, "NUDNumberOfBoxes", 2);
                SetNumber(form, "NUDShellfishRunTime", 20);
                Ui.Set(form, "UseIntertidalCulture", true);

                Ui.Set(form, "CultureHeightAboveDatum", 1000.0);        // above every tide
                Run(form);
                IWorksheet first = Sheet(form, "ShellfishOutputWS", 1), second = Sheet(form, "ShellfishOutputWS", 2);
                // Rows 2 to 21 are the 20 days run. Column 4 must be equal to twelve decimals in
                // both boxes, so the first box takes nothing out on its way to the second.
                for (int row = 2; row < 22; row++)
                {
                    Assert.Equal(Cell(first, row, 4), Cell(second, row, 4), 12);
                }
                // With the culture above every tide, column 1 falls between day 1 and row 20;
                // under water, it rises.
                Assert.True(Cell(first, 20, 1) < Cell(first, 2, 1));

                Ui.Set(form, "CultureHeightAboveDatum", -1000.0);       // always under water
                Run(form);
                // Both sheets are fetched again after the second run rather than reusing the
                // earlier references.
                first = Sheet(form, "ShellfishOutputWS", 1);
                second = Sheet(form, "ShellfishOutputWS", 2);
                Assert.True(Cell(second, 10, 4) < Cell(first, 10, 4));
                Assert.True(Cell(first, 20, 1) > Cell(first, 2, 1));
            });
        }

        [Fact]
        public void HarvestHappensOnTheDayTheWeightReachesTheHarvestWeight()
        {
            Ui.Run(form =>
            {
                Ui.Call(form, "ToggleShellfish", form, EventArgs.Empty);
                SetNumber(form, "NUDNumberOfBoxes", 2);
                SetNumber(form, "NUDShellfishHarvestWeight", 10);
                Run(form);

                IWorksheet sheet = Sheet(form, "ShellfishOutputWS", 1);
                int row = 2;
                // Column 3 stays 0 on every day before column 1 first reaches the harvest weight
                // of 10; the loop stops on that day's row.
                while (Cell(sheet, row, 1) < 10)
                {
                    Assert.Equal(0.0, Cell(sheet, row, 3));
                    row++;
                }
                Assert.True(row > 2 && row < 500);
                // Here row - 1 days of mortality have passed. For example, row 101 gives 0.8^(100
                // / 540) ≈ 0.9595, about 119,940 of the 125,000 seed.
                double survivors = 125000 * Math.Pow(0.8, (row - 1) / 540.0);       // 20 % mortality over 540 days
                // The harvest in column 3 is survivors times weight divided by 1000, to six
                // decimals. Both columns are 0 on the next row.
                Assert.Equal(survivors * Cell(sheet, row, 1) / 1000, Cell(sheet, row, 3), 6);
                Assert.Equal(0.0, Cell(sheet, row + 1, 1));
                Assert.Equal(0.0, Cell(sheet, row + 1, 3));
                // Box 1's summary row, row 2, holds the day's harvest divided by 1000 again.
                Assert.Equal(Cell(sheet, row, 3) / 1000, Cell(Sheet(form, "ShellfishSummaryWS", 0), 2, 2), 9);
            });
        }

        [Fact]
        public void SurvivalModeTurnsTheCyclePercentageAround()
        {
            Ui.Run(form =>
            {
                Ui.Call(form, "ToggleShellfish", form, EventArgs.Empty);
                SetNumber(form, "NUDNumberOfBoxes", 2);
                SetNumber(form, "NUDShellfishRunTime", 30);
                SetNumber(form, "NUDShellfishMortality", 20);
                Func<double> harvested = () =>      // share of the seed in the harvest on the cycle's last day
                {
                    IWorksheet sheet = Sheet(form, "ShellfishOutputWS", 1);
                    // Row 31 is the 30th and last day. This reverses the harvest formula, weight ×
                    // survivors / 1000, to give survivors as a share of the 125,000 seed.
                    return Cell(sheet, 31, 3) * 1000 / Cell(sheet, 31, 1) / 125000;
                };

                Run(form);
                // 20 % mortality leaves 0.8 by the cycle's end. After the flip, the control reads
                // 80 and, read now as survival, still gives 0.8. Setting 30 then gives 0.3.
                Assert.Equal(0.8, harvested(), 9);
                Ui.Call(form, "FlipShellfishMortality", form, EventArgs.Empty);
                Assert.Equal(80m, Ui.Get<NumericUpDown>(form, "NUDShellfishMortality").Value);
                Run(form);
                Assert.Equal(0.8, harvested(), 9);
                SetNumber(form, "NUDShellfishMortality", 30);
                Run(form);
                Assert.Equal(0.3, harvested(), 9);
            });
        }

        [Fact]
        public void StopEndsTheRunEarly()
        {
            Ui.Run(form =>
            {
                Ui.Call(form, "ToggleShellfish", form, EventArgs.Empty);
                // This is the WinForms timer. Its Tick runs on the UI thread only while messages
                // are pumped, so it fires inside the Run on the next line only if the run lets
                // messages through. Stopping it first keeps it to one tick.
                Timer stop = new Timer { Interval = 1 };
                bool boxesCouldChange = true;
                stop.Tick += (s, e) =>
                {
                    stop.Stop();
                    // Captured mid-run: the box count and the driver-file button must both be
                    // disabled while the model runs.
                    boxesCouldChange = Ui.Get<NumericUpDown>(form, "NUDNumberOfBoxes").Enabled || Ui.Get<Button>(form, "OpenDrivers").Enabled;
                    Run(form);      // the Run button reads Stop while the model runs
                };
                stop.Start();
                Run(form);

                // The progress bar's value is the number of days done. Row days + 1 must be filled
                // and row days + 2 blank, and the range 1 to run time - 1 proves the run ended
                // early.
                int days = Ui.Get<ProgressBar>(form, "PBShellfishProgress").Value;
                Assert.InRange(days, 1, Ui.Get<int>(form, "ShellfishRunTime") - 1);
                Assert.NotEqual("", Sheet(form, "ShellfishOutputWS", 1).Cells[days + 1, 0].Text);
                Assert.Equal("", Sheet(form, "ShellfishOutputWS", 1).Cells[days + 2, 0].Text);
                Assert.False(Ui.Get<bool>(form, "ModelRunning"));
                // The button's caption is back to the RunFARMButton text, and both controls are
                // enabled again.
                Assert.Equal(Ui.Get<string>(form, "RunFARMButton"), Ui.Get<Button>(form, "RunFARMModel").Text);
                Assert.True(Ui.Get<NumericUpDown>(form, "NUDNumberOfBoxes").Enabled && Ui.Get<Button>(form, "OpenDrivers").Enabled);
                Assert.False(boxesCouldChange);         // boxes changed mid-run, on the form or by a model file, would outrun the run's arrays
            });
        }

        [Fact]
        public void FinfishRunFillsBoxSheetsAndBalancesTheFeed()
        {
            Ui.Run(form =>
            {
                Ui.Call(form, "ToggleFinfish", form, EventArgs.Empty);
                Run(form);

                int days = Ui.Get<int>(form, "FinfishRunTime");
                double seed = Ui.Get<double>(form, "FinfishInitialWeight");
                for (int box = 1; box <= 5; box++)
                {
                    IWorksheet sheet = Sheet(form, "FinfishOutputWS", box);
                    Assert.Equal("", sheet.Cells[days + 2, 0].Text);
                    // The last day's column 1 must be more than twice the initial weight.
                    Assert.True(Cell(sheet, days + 1, 1) > 2 * seed);
                    Assert.True(Cell(sheet, days + 1, 3) > 0);
                    for (int row = 2; row < days + 2; row++)
                    {
                        // On each day, column 4 equals column 5 plus column 6, and column 14 stays
                        // between 50 and 150.
                        Assert.Equal(Cell(sheet, row, 5) + Cell(sheet, row, 6), Cell(sheet, row, 4), 12);
                        Assert.InRange(Cell(sheet, row, 14), 50, 150);
                    }
                }
                IWorksheet summary = Sheet(form, "FinfishSummaryWS", 0);
                for (int row = 2; row <= 7; row++)
                {
                    // Applies to every box row and to the total row 7. For example, a column 1 of
                    // 10 with columns 3 and 2 of 8 and 3 gives 10 / (8 - 3) = 2 in column 5.
                    Assert.Equal(Cell(summary, row, 1) / (Cell(summary, row, 3) - Cell(summary, row, 2)), Cell(summary, row, 5), 9);
                }
                Assert.Equal(ColumnSum(summary, 1, 5), Cell(summary, 7, 1), 9);
                ShowTab(form, "TabFinfishMassBalance");
                Assert.True(Ui.Get<Label>(form, "LBLMBFishFoodSupply").Visible);
                Assert.True(Ui.Get<PictureBox>(form, "ASSETSOutFinfish").Visible);
            });
        }

        [Fact]
        public void NonFeedingDaysHaveNoFeedAndNoGrowthFromFeed()
        {
            Ui.Run(form =>
            {
                Ui.Call(form, "ToggleFinfish", form, EventArgs.Empty);
                SetNumber(form, "NUDNumberOfBoxes", 2);
                SetNumber(form, "NUDFinfishNonFeedingDays", 20);
                Run(form);

                IWorksheet sheet = Sheet(form, "FinfishOutputWS", 1);
                int fasting = 0;
                // Starts at row 3 so that each counted day can be compared with the row before it.
                for (int row = 3; row < Ui.Get<int>(form, "FinfishRunTime") + 2; row++)
                {
                    // A day counts as fasting when column 4 is exactly 0. On those days columns 5
                    // and 6 are 0 and column 1 does not rise; exactly 20 such days must match
                    // NUDFinfishNonFeedingDays.
                    if (Cell(sheet, row, 4) == 0)
                    {
                        fasting++;
                        Assert.Equal(0.0, Cell(sheet, row, 5));
                        Assert.Equal(0.0, Cell(sheet, row, 6));
                        Assert.True(Cell(sheet, row, 1) <= Cell(sheet, row - 1, 1));
                    }
                }
                Assert.Equal(20, fasting);
            });
        }

        [Fact]
        public void LowerSettleableShareLeavesMoreFishWasteInTheWater()
        {
            Ui.Run(form =>
            {
                Ui.Call(form, "ToggleFinfish", form, EventArgs.Empty);
                SetNumber(form, "NUDNumberOfBoxes", 2);
                SetNumber(form, "NUDFinfishRunTime", 200);
                SetDensity(form, Finfish, 20);

                // The track bar is the settleable percentage: at 30, the labels read 30 %
                // settleable and 70 % suspended.
                Ui.Get<TrackBar>(form, "TBFinfishPOM").Value = 90;
                Run(form);
                // Column 11 summed over the 200 days in box 2, downstream of the cages, must grow
                // when less of the waste settles.
                double mostlySettling = ColumnSum(Sheet(form, "FinfishOutputWS", 2), 11, 200);
                Ui.Get<TrackBar>(form, "TBFinfishPOM").Value = 30;
                Assert.Equal("70 %", Ui.Get<Label>(form, "LBLFinfishSuspendedFraction").Text);
                Assert.Equal("30 %", Ui.Get<Label>(form, "LBLFinfishSettleableFraction").Text);
                Run(form);
                Assert.True(ColumnSum(Sheet(form, "FinfishOutputWS", 2), 11, 200) > mostlySettling);
                IWorksheet biodeposition = Sheet(form, "FinfishSummaryWS", 2);
                // The biodeposition sheet's row 1 splits its column 1 into the settleable share in
                // column 2, 0.3 at the setting of 30.
                Assert.Equal(0.3, Cell(biodeposition, 1, 2) / Cell(biodeposition, 1, 1), 9);
            });
        }

        [Fact]
        public void FishWasteFeedsTheShellfish()
        {
            Ui.Run(form =>
            {
                SetNumber(form, "NUDNumberOfBoxes", 2);
                // Small spring and neap values are set before any culture is switched on, so every
                // later run in this test uses them.
                SetNumber(form, "NUDSpring", 0.01m);
                SetNumber(form, "NUDNeap", 0.01m);
                Ui.Call(form, "ToggleShellfish", form, EventArgs.Empty);
                Run(form);
                double alone = Cell(Sheet(form, "ShellfishOutputWS", 2), 400, 1);

                Ui.Call(form, "ToggleFinfish", form, EventArgs.Empty);
                SetDensity(form, Finfish, 20);
                Run(form);
                // Box 2's column 1 on row 400 must be higher once finfish are added. The finfish
                // sheet must also reach row 400, so both runs cover the same days.
                Assert.True(Cell(Sheet(form, "ShellfishOutputWS", 2), 400, 1) > alone);
                Assert.NotEqual("", Sheet(form, "FinfishOutputWS", 2).Cells[400, 0].Text);
            });
        }

        [Fact]
        public void SeaweedRunFillsBoxSheetsAndGrows()
        {
            Ui.Run(form =>
            {
                Ui.Call(form, "ToggleSeaweeds", form, EventArgs.Empty);
                Run(form);

                int days = Ui.Get<int>(form, "SeaweedRunTime");
                for (int box = 1; box <= 5; box++)
                {
                    IWorksheet sheet = Sheet(form, "SeaweedOutputWS", box);
                    Assert.Equal((double)Ui.Get<int>(form, "SeaweedStartTime"), Cell(sheet, 2, 0));
                    Assert.Equal("", sheet.Cells[days + 2, 0].Text);
                    Assert.True(Cell(sheet, 40, 1) > 5 * Cell(sheet, 2, 1));
                    Assert.True(ColumnSum(sheet, 3, days) > 0);
                    Assert.True(Cell(sheet, 40, 7) > Cell(sheet, 40, 8));
                }
                IWorksheet summary = Sheet(form, "SeaweedSummaryWS", 0);
                Assert.Equal(ColumnSum(summary, 2, 5), Cell(summary, 7, 2), 9);
                ShowTab(form, "TabSeaweedMassBalance");
                Assert.True(Ui.Get<Label>(form, "LBLMBIndicatorValues").Visible);
                Assert.True(Ui.Get<PictureBox>(form, "ChlInSeaweed").Visible);
                Assert.NotEqual("", Ui.Get<TextBox>(form, "EBFinalFrondLength").Text);
            });
        }

        [Fact]
        public void KelpUptakeNeverExceedsTheDINFlowingIn()
        {
            Ui.Run(form =>
            {
                Ui.Call(form, "ToggleSeaweeds", form, EventArgs.Empty);
                SetNumber(form, "NUDNumberOfBoxes", 3);
                SetDensity(form, Seaweed, 5000);
                SetDriverColumn(form, 7, 5);            // DIN 5 µmol L-1 all year
                // With both peak velocities at 0, only dispersion carries the water, at the rate
                // the comment on the next line gives.
                Ui.Set(form, "SpringPeakVelocity", 0.0);
                Ui.Set(form, "NeapPeakVelocity", 0.0);  // only dispersion: 864 m d-1 through 50 m × 2 m
                Run(form);

                // 864 × 50 × 2 / 71.4 ≈ 1210.08 per µmol L-1. With 5 µmol L-1 of DIN, box 1 gets
                // about 6050 flowing in.
                double flow = 864 * 50 * 2 / 71.4;      // g N d-1 flowing in per µmol L-1 of DIN
                double largestShare = 0;
                for (int row = 2; row < Ui.Get<int>(form, "SeaweedRunTime") + 2; row++)
                {
                    double inflow = 5 * flow;
                    for (int box = 1; box <= 3; box++)
                    {
                        IWorksheet sheet = Sheet(form, "SeaweedOutputWS", box);
                        // A box may take up at most what flows into it, with a tolerance of 1e-9
                        // for rounding. The next box's inflow is this box's column 5 times the
                        // same flow.
                        Assert.True(Cell(sheet, row, 10) <= inflow * (1 + 1e-9));
                        Assert.True(Cell(sheet, row, 5) >= 0);
                        if (box == 1)
                        {
                            largestShare = Math.Max(largestShare, Cell(sheet, row, 10) / inflow);
                        }
                        inflow = Cell(sheet, row, 5) * flow;
                    }
                }
                // On at least one day, box 1 must take up more than 45 % of its inflow.
                Assert.True(largestShare > 0.45);       // the demand is far above the supply
            });
        }

        [Fact]
        public void ShallowerSecchiDepthSlowsKelpGrowth()
        {
            Ui.Run(form =>
            {
                Ui.Call(form, "ToggleSeaweeds", form, EventArgs.Empty);
                SetNumber(form, "NUDNumberOfBoxes", 2);
                Run(form);
                double clear = Cell(Sheet(form, "SeaweedOutputWS", 1), 40, 1);
                // A Secchi depth of 1 m in driver column 9 on every row must lower column 1 of box
                // 1 at row 40.
                SetDriverColumn(form, 9, 1);            // Secchi depth 1 m
                Run(form);
                Assert.True(Cell(Sheet(form, "SeaweedOutputWS", 1), 40, 1) < clear);
            });
        }

        [Fact]
        public void SouthernHemisphereShiftsTheLightSeason()
        {
            Ui.Run(form =>
            {
                SetNumber(form, "NUDLatDeg", 40);
                // Checks the light on two days, 172 and 355: 500 on day 172, to six decimals, and
                // below 110 on day 355.
                Assert.Equal(500, (double)Ui.Call(form, "SeaweedSurfaceLight", 172), 6);
                Assert.True((double)Ui.Call(form, "SeaweedSurfaceLight", 355) < 110);

                // Clicking the direction label makes the latitude negative. The bright and dark
                // days then swap ends of the year.
                Ui.Call(form, "FlipDirection", Ui.Get<Label>(form, "LBLLatDir"), EventArgs.Empty);
                Assert.True(Ui.Get<double>(form, "Latitude") < 0);
                Assert.True((double)Ui.Call(form, "SeaweedSurfaceLight", 354) > 499.9);
                Assert.True((double)Ui.Call(form, "SeaweedSurfaceLight", 172) < 110);
            });
        }

        [Fact]
        public void FishAndShellfishExcretionFeedsTheKelp()
        {
            Ui.Run(form =>
            {
                SetNumber(form, "NUDNumberOfBoxes", 2);
                SetNumber(form, "NUDSpring", 0.01m);
                SetNumber(form, "NUDNeap", 0.01m);
                Ui.Call(form, "ToggleSeaweeds", form, EventArgs.Empty);
                Func<IWorksheet> kelp = () => Sheet(form, "SeaweedOutputWS", 2);
                int days = 60;      // before any harvest
                Run(form);
                // Rows 2 to 61 of box 2's column 10 are summed. Each later run adds a culture and
                // must raise this uptake.
                double aloneUptake = ColumnSum(kelp(), 10, days), aloneWeight = Cell(kelp(), 40, 1);

                Ui.Call(form, "ToggleFinfish", form, EventArgs.Empty);
                SetDensity(form, Finfish, 20);
                Run(form);
                double withFishUptake = ColumnSum(kelp(), 10, days);
                Assert.True(withFishUptake > aloneUptake);
                Assert.True(Cell(kelp(), 40, 1) > aloneWeight);

                Ui.Call(form, "ToggleShellfish", form, EventArgs.Empty);
                Run(form);
                Assert.True(ColumnSum(kelp(), 10, days) > withFishUptake);
            });
        }
    }
}
