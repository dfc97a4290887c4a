/*
 * Form event handlers and helpers for the farm model, all working through shared form fields. They
 * write per-box output headers for the deposit-feeder sheets and grade inflow and outflow water
 * quality into the colour-coded ASSETS boxes. They also give tidal velocity and height as
 * functions of time, handle the mortality/survival, hemisphere, culture-structure and checkbox
 * toggles, and check and gap-fill daily driver series. Every spreadsheet access is wrapped in the
 * control's GetLock/ReleaseLock pair, released in a finally block. DefineCultureStructure always
 * ends by running ProcessCB for the intertidal checkbox, and ProcessCB's flags are what
 * GetVelocity and GetTideHeight read.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Linq;
using SpreadsheetGear;

namespace FARM
{
    public partial class Form1 : Form
    {
        #region Output Procedures

        /// <summary>
        /// Clears each box's output sheet and writes column captions in row 1 and units in row 2
        /// across columns A to K. It works on sheets FirstOutputSheet to FirstOutputSheet +
        /// NumberOfBoxes - 1; for example, with NumberOfBoxes 3 it rewrites sheets 1, 2 and 3 and
        /// leaves sheet 0 alone.
        /// </summary>
        private void WriteDepositFeederOutputHeaders()        // Proceed to fill DepositFeederOutputWS with data
        {
            // refresh numbers of output sheets in case battering mode was changed
            ShowDepositFeederMassBalanceCaptions(false);
            // The loop below indexes workbook.Worksheets up to NumberOfBoxes, so those sheets must
            // exist by the time it starts.
            UpdateDepositFeederOutputSheets();

            // FirstOutputSheet is a form field, so any other code that reads it sees 1 after this
            // runs.
            FirstOutputSheet = 1;
            SpreadsheetGear.IWorkbook workbook = null;
            SpreadsheetGear.IWorksheet worksheet = null;
            SpreadsheetGear.IRange range = null;
            int i;

            // The lock is held for the whole fill, and the finally block releases it even if a
            // cell write throws.
            DepositFeederOutputWS.GetLock();
            try
            {
                workbook = DepositFeederOutputWS.ActiveWorkbook;

                for (i = FirstOutputSheet; i < (NumberOfBoxes + FirstOutputSheet); ++i)
                {
                    worksheet = workbook.Worksheets[i];
                    // Making this box's sheet active is what points every later ActiveWorksheet
                    // reference in the loop at it.
                    DepositFeederOutputWS.ActiveSheet = worksheet;
                    // Clearing wipes any earlier run's data rows as well as the old headers, so
                    // each sheet starts empty apart from what follows.
                    DepositFeederOutputWS.ActiveWorksheet.Cells.Clear();

                    // Headers
                    range = DepositFeederOutputWS.ActiveWorksheet.Cells["A1"];
                    range.Value = SGDayCaption;
                    range = DepositFeederOutputWS.ActiveWorksheet.Cells["B1"];
                    range.Value = SGLiveWeightCaption;
                    range = DepositFeederOutputWS.ActiveWorksheet.Cells["C1"];
                    range.Value = SGLengthCaption;
                    range = DepositFeederOutputWS.ActiveWorksheet.Cells["D1"];
                    range.Value = SGHarvestCaption;
                    range = DepositFeederOutputWS.ActiveWorksheet.Cells["E1"];
                    range.Value = SGTotalPOMLoadCaption;
                    range = DepositFeederOutputWS.ActiveWorksheet.Cells["F1"];
                    range.Value = SGBackgroundPOMLoadCaption;
                    range = DepositFeederOutputWS.ActiveWorksheet.Cells["G1"];
                    range.Value = SGAquaCulturePOMLoadCaption;
                    range = DepositFeederOutputWS.ActiveWorksheet.Cells["H1"];
                    range.Value = SGPOMIngestionCaption;
                    range = DepositFeederOutputWS.ActiveWorksheet.Cells["I1"];
                    range.Value = SGFaecesCaption;
                    range = DepositFeederOutputWS.ActiveWorksheet.Cells["J1"];
                    range.Value = SGNH4ExcretionCaption;
                    range = DepositFeederOutputWS.ActiveWorksheet.Cells["K1"];
                    range.Value = SGDOConsumptionCaption;

                    // units
                    range = DepositFeederOutputWS.ActiveWorksheet.Cells["B2"];
                    // Column A (day) gets no unit cell; units start at column B.
                    range.Value = "(g " + SGWetWeightCaption + ")";
                    range = DepositFeederOutputWS.ActiveWorksheet.Cells["C2"];
                    range.Value = "(cm)";
                    range = DepositFeederOutputWS.ActiveWorksheet.Cells["D2"];
                    range.Value = "(kg " + SGLiveWeightCaption + ")";
                    range = DepositFeederOutputWS.ActiveWorksheet.Cells["E2"];
                    range.Value = "(g POM m-2 d-1)";
                    range = DepositFeederOutputWS.ActiveWorksheet.Cells["F2"];
                    range.Value = "(g POM m-2 d-1)";
                    range = DepositFeederOutputWS.ActiveWorksheet.Cells["G2"];
                    range.Value = "(g POM m-2 d-1)";
                    range = DepositFeederOutputWS.ActiveWorksheet.Cells["H2"];
                    range.Value = "(kg POM d-1)";
                    range = DepositFeederOutputWS.ActiveWorksheet.Cells["I2"];
                    range.Value = "(kg POM d-1)";
                    range = DepositFeederOutputWS.ActiveWorksheet.Cells["J2"];
                    range.Value = "(kg N d-1)";
                    range = DepositFeederOutputWS.ActiveWorksheet.Cells["K2"];
                    range.Value = "(kg O2 d-1)";

                    // Splitting after two rows and one column, with frozen panes, keeps the
                    // caption and unit rows and the day column in view while scrolling.
                    DepositFeederOutputWS.ActiveWorksheet.WindowInfo.SplitRows = 2;
                    DepositFeederOutputWS.ActiveWorksheet.WindowInfo.SplitColumns = 1;
                    DepositFeederOutputWS.ActiveWorksheet.WindowInfo.FreezePanes = true;
                    // AutoFit runs after every caption is written, so column widths follow the
                    // longest header text.
                    DepositFeederOutputWS.ActiveWorksheet.Cells["A:K"].Columns.AutoFit();
                }
            }
            finally
            {
                DepositFeederOutputWS.ReleaseLock();
            }
        }

        #endregion

        #region ASSETS Outputs
        /// <summary>
        /// Each of the four percentile inputs falls into one of five bands, and that band sets a
        /// 1–5 grade on its four picture boxes and a score of 0.25, 0.5 or 1. The chlorophyll-style
        /// and DO-style scores then combine through a 3×3 table into ASSETSIN and ASSETSOUT. For
        /// the P90 inputs, higher values give lower grades; for the P10 inputs, higher values give
        /// higher grades.
        /// </summary>
        private void SetASSETSGrades()          // fill in "ASSETS" criteria
        {
            // Chl in
            double chlInScore = 0;
            // All scores start at 0, so a NaN input matches no band below. Its score stays 0,
            // which counts as the lowest score band in the combination, and its boxes are neither
            // recoloured nor made visible.
            double chlOutScore = 0;
            double doInScore = 0;
            double doOutScore = 0;

            // Bands: up to 5 gives grade 5 and score 0.25; over 5 to 10 gives 4 and 0.5; over 10
            // to 20 gives 3 and 0.5; over 20 to 60 gives 2 and 1; over 60 gives 1 and 1. For
            // example, P90ChlIn 12 gives grade 3 and score 0.5.
            if (P90ChlIn <= 5)
            {
                chlInScore = 0.25;
                SetASSETSColours(ChlInShrimp, 5);
                SetASSETSColours(ChlInShellfish, 5);
                SetASSETSColours(ChlInFinfish, 5);
                SetASSETSColours(ChlInSeaweed, 5);
            }
            else if (P90ChlIn > 5 && P90ChlIn <= 10)
            {
                chlInScore = 0.5;
                SetASSETSColours(ChlInShrimp, 4);
                SetASSETSColours(ChlInShellfish, 4);
                SetASSETSColours(ChlInFinfish, 4);
                SetASSETSColours(ChlInSeaweed, 4);
            }
            else if (P90ChlIn > 10 && P90ChlIn <= 20)
            {
                // Bands 4 and 3 share the score 0.5, so they differ only in colour and give the
                // same ASSETSIN.
                chlInScore = 0.5;
                SetASSETSColours(ChlInShrimp, 3);
                SetASSETSColours(ChlInShellfish, 3);
                SetASSETSColours(ChlInFinfish, 3);
                SetASSETSColours(ChlInSeaweed, 3);
            }
            else if (P90ChlIn > 20 && P90ChlIn <= 60)
            {
                chlInScore = 1;
                SetASSETSColours(ChlInShrimp, 2);
                SetASSETSColours(ChlInShellfish, 2);
                SetASSETSColours(ChlInFinfish, 2);
                SetASSETSColours(ChlInSeaweed, 2);
            }
            else if (P90ChlIn > 60)
            {
                chlInScore = 1;
                SetASSETSColours(ChlInShrimp, 1);
                SetASSETSColours(ChlInShellfish, 1);
                SetASSETSColours(ChlInFinfish, 1);
                SetASSETSColours(ChlInSeaweed, 1);
            }

            // Chl out
            if (P90ChlOut <= 5)
            {
                chlOutScore = 0.25;
                SetASSETSColours(ChlOutShrimp, 5);
                SetASSETSColours(ChlOutShellfish, 5);
                SetASSETSColours(ChlOutFinfish, 5);
                SetASSETSColours(ChlOutSeaweed, 5);
            }
            else if (P90ChlOut > 5 && P90ChlOut <= 10)
            {
                chlOutScore = 0.5;
                SetASSETSColours(ChlOutShrimp, 4);
                SetASSETSColours(ChlOutShellfish, 4);
                SetASSETSColours(ChlOutFinfish, 4);
                SetASSETSColours(ChlOutSeaweed, 4);
            }
            else if (P90ChlOut > 10 && P90ChlOut <= 20)
            {
                chlOutScore = 0.5;
                SetASSETSColours(ChlOutShrimp, 3);
                SetASSETSColours(ChlOutShellfish, 3);
                SetASSETSColours(ChlOutFinfish, 3);
                SetASSETSColours(ChlOutSeaweed, 3);
            }
            else if (P90ChlOut > 20 && P90ChlOut <= 60)
            {
                chlOutScore = 1;
                SetASSETSColours(ChlOutShrimp, 2);
                SetASSETSColours(ChlOutShellfish, 2);
                SetASSETSColours(ChlOutFinfish, 2);
                SetASSETSColours(ChlOutSeaweed, 2);
            }
            else if (P90ChlOut > 60)
            {
                chlOutScore = 1;
                SetASSETSColours(ChlOutShrimp, 1);
                SetASSETSColours(ChlOutShellfish, 1);
                SetASSETSColours(ChlOutFinfish, 1);
                SetASSETSColours(ChlOutSeaweed, 1);
            }

            // DO in
            if (P10DOIn == 0)
            {
                doInScore = 1;
                SetASSETSColours(DOInShrimp, 1);
                SetASSETSColours(DOInShellfish, 1);
                SetASSETSColours(DOInFinfish, 1);
                SetASSETSColours(DOInSeaweed, 1);
            }
            else if (P10DOIn > 0 && P10DOIn <= 2)
            {
                doInScore = 1;
                SetASSETSColours(DOInShrimp, 2);
                SetASSETSColours(DOInShellfish, 2);
                SetASSETSColours(DOInFinfish, 2);
                SetASSETSColours(DOInSeaweed, 2);
            }
            else if (P10DOIn > 2 && P10DOIn <= 5)
            {
                doInScore = 0.5;
                SetASSETSColours(DOInShrimp, 3);
                SetASSETSColours(DOInShellfish, 3);
                SetASSETSColours(DOInFinfish, 3);
                SetASSETSColours(DOInSeaweed, 3);
            }
            else if (P10DOIn > 5 && P10DOIn <= 8)
            {
                doInScore = 0.25;
                SetASSETSColours(DOInShrimp, 4);
                SetASSETSColours(DOInShellfish, 4);
                SetASSETSColours(DOInFinfish, 4);
                SetASSETSColours(DOInSeaweed, 4);
            }
            else if (P10DOIn > 8)
            {
                doInScore = 0.25;
                SetASSETSColours(DOInShrimp, 5);
                SetASSETSColours(DOInShellfish, 5);
                SetASSETSColours(DOInFinfish, 5);
                SetASSETSColours(DOInSeaweed, 5);
            }

            // DO Out
            if (P10DOOut == 0)
            {
                doOutScore = 1;
                SetASSETSColours(DOOutShrimp, 1);
                SetASSETSColours(DOOutShellfish, 1);
                SetASSETSColours(DOOutFinfish, 1);
                SetASSETSColours(DOOutSeaweed, 1);
            }
            else if (P10DOOut > 0 && P10DOOut <= 2)
            {
                doOutScore = 1;
                SetASSETSColours(DOOutShrimp, 2);
                SetASSETSColours(DOOutShellfish, 2);
                SetASSETSColours(DOOutFinfish, 2);
                SetASSETSColours(DOOutSeaweed, 2);
            }
            else if (P10DOOut > 2 && P10DOOut <= 5)
            {
                doOutScore = 0.5;
                SetASSETSColours(DOOutShrimp, 3);
                SetASSETSColours(DOOutShellfish, 3);
                SetASSETSColours(DOOutFinfish, 3);
                SetASSETSColours(DOOutSeaweed, 3);
            }
            else if (P10DOOut > 5 && P10DOOut <= 8)
            {
                doOutScore = 0.25;
                SetASSETSColours(DOOutShrimp, 4);
                SetASSETSColours(DOOutShellfish, 4);
                SetASSETSColours(DOOutFinfish, 4);
                SetASSETSColours(DOOutSeaweed, 4);
            }
            else if (P10DOOut > 8)
            {
                doOutScore = 0.25;
                SetASSETSColours(DOOutShrimp, 5);
                SetASSETSColours(DOOutShellfish, 5);
                SetASSETSColours(DOOutFinfish, 5);
                SetASSETSColours(DOOutSeaweed, 5);
            }

            // ASSETS In
            if (chlInScore <= 0.3)
            {
                if (doInScore <= 0.3)
                {
                    ASSETSIN = 5;
                }
                else if (doInScore > 0.3 && doInScore <= 0.6)
                {
                    ASSETSIN = 4;
                }
                else
                {
                    ASSETSIN = 2;
                }
            }
            else if (chlInScore > 0.3 && chlInScore <= 0.6)
            {
                if (doInScore <= 0.3)
                {
                    ASSETSIN = 4;
                }
                else if (doInScore > 0.3 && doInScore <= 0.6)
                {
                    ASSETSIN = 3;
                }
                else
                {
                    ASSETSIN = 1;
                }
            }
            else
            {
                if (doInScore <= 0.3)
                {
                    ASSETSIN = 3;
                }
                else if (doInScore > 0.3 && doInScore <= 0.6)
                {
                    ASSETSIN = 2;
                }
                else
                {
                    ASSETSIN = 1;
                }
            }
            // The combined grade is kept in the ASSETSIN field as well as shown on all four
            // culture boxes.
            SetASSETSColours(ASSETSInShrimp, ASSETSIN);
            SetASSETSColours(ASSETSInShellfish, ASSETSIN);
            SetASSETSColours(ASSETSInFinfish, ASSETSIN);
            SetASSETSColours(ASSETSInSeaweed, ASSETSIN);

            // ASSETS Out
            if (chlOutScore <= 0.3)
            {
                if (doOutScore <= 0.3)
                {
                    ASSETSOUT = 5;
                }
                else if (doOutScore > 0.3 && doOutScore <= 0.6)
                {
                    ASSETSOUT = 4;
                }
                else
                {
                    ASSETSOUT = 2;
                }
            }
            else if (chlOutScore > 0.3 && chlOutScore <= 0.6)
            {
                if (doOutScore <= 0.3)
                {
                    ASSETSOUT = 4;
                }
                else if (doOutScore > 0.3 && doOutScore <= 0.6)
                {
                    ASSETSOUT = 3;
                }
                else
                {
                    ASSETSOUT = 1;
                }
            }
            else
            {
                if (doOutScore <= 0.3)
                {
                    ASSETSOUT = 3;
                }
                else if (doOutScore > 0.3 && doOutScore <= 0.6)
                {
                    ASSETSOUT = 2;
                }
                else
                {
                    ASSETSOUT = 1;
                }
            }
            // ASSETSOUT is stored and painted on the four outflow boxes, as ASSETSIN was.
            SetASSETSColours(ASSETSOutShrimp, ASSETSOUT);
            SetASSETSColours(ASSETSOutShellfish, ASSETSOUT);
            SetASSETSColours(ASSETSOutFinfish, ASSETSOUT);
            SetASSETSColours(ASSETSOutSeaweed, ASSETSOUT);
        }

        /// <summary>
        /// The sender is cast to PictureBox, so any other object type throws InvalidCastException
        /// here. The box is made visible, and only the six finfish boxes are moved, according to
        /// FarmGeography. The back colour is then set from the grade. A grade outside 1–5 leaves
        /// the box visible but with its previous colour, and a FarmGeography other than 0 or 1
        /// leaves its position unchanged.
        /// </summary>
        private void SetASSETSColours(object sender, int AGrade)
        {
            PictureBox tmpPB = null;

            tmpPB = (PictureBox)sender;
            tmpPB.Visible = true;    // default pictureboxes are not visible

            // the following sets where to place each box on either inshore or offshore graphic
            // first those for the finfish information
            if (tmpPB == ChlInFinfish)
            {
                if (FarmGeography == 0)
                {
                    tmpPB.SetBounds(269, 59, 14, 16);
                }
                else if (FarmGeography == 1)
                {
                    tmpPB.SetBounds(483, 59, 14, 16);
                }
            }
            if (tmpPB == ChlOutFinfish)
            {
                if (FarmGeography == 0)
                {
                    tmpPB.SetBounds(315, 59, 14, 16);
                }
                else if (FarmGeography == 1)
                {
                    tmpPB.SetBounds(529, 59, 14, 16);
                }
            }
            if (tmpPB == DOInFinfish)
            {
                if (FarmGeography == 0)
                {
                    tmpPB.SetBounds(269, 79, 14, 16);
                }
                else if (FarmGeography == 1)
                {
                    tmpPB.SetBounds(483, 79, 14, 16);
                }
            }
            if (tmpPB == DOOutFinfish)
            {
                if (FarmGeography == 0)
                {
                    tmpPB.SetBounds(315, 79, 14, 16);
                }
                else if (FarmGeography == 1)
                {
                    tmpPB.SetBounds(529, 79, 14, 16);
                }
            }
            if (tmpPB == ASSETSInFinfish)
            {
                if (FarmGeography == 0)
                {
                    tmpPB.SetBounds(269, 99, 14, 16);
                }
                else if (FarmGeography == 1)
                {
                    tmpPB.SetBounds(483, 99, 14, 16);
                }
            }
            if (tmpPB == ASSETSOutFinfish)
            {
                if (FarmGeography == 0)
                {
                    tmpPB.SetBounds(315, 99, 14, 16);
                }
                else if (FarmGeography == 1)
                {
                    tmpPB.SetBounds(529, 99, 14, 16);
                }
            }

            // now sets the color
            if (AGrade == 1)        // red
            {
                tmpPB.BackColor = Color.Red;
            }
            else if (AGrade == 2)       // orange
            {
                tmpPB.BackColor = Color.Orange;
            }
            else if (AGrade == 3)       // yellow
            {
                tmpPB.BackColor = Color.Yellow;
            }
            else if (AGrade == 4)
            {
                tmpPB.BackColor = Color.Green;
            }
            else if (AGrade == 5)
            {
                tmpPB.BackColor = Color.Navy;
            }
        }

        #endregion

        /// <summary>
        /// Only restores the default mouse cursor.
        /// </summary>
        private void EndFARM()
        {
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Peak speed swings between SpringPeakVelocity and NeapPeakVelocity on a 29.5-unit cosine
        /// cycle, so the spring peak is at ATime 0 and the neap peak at 14.75. That amplitude is
        /// multiplied by a sine of the tidal period and scaled by HoursPerDay·3600. Example: spring
        /// 1, neap 0.5, ATime 0 gives amplitude 0.75 + 0.25 = 1.0 and a sine of 0, so the velocity
        /// is 0.
        /// </summary>
        private double GetVelocity(double ATime)
        {
            double result;
            double tmpSpringNeapDiff;
            double tmpSpringNeapPeriod = 29.5;
            tmpSpringNeapDiff = (SpringPeakVelocity + NeapPeakVelocity) / 2 + (SpringPeakVelocity - NeapPeakVelocity) / 2 * Math.Cos(ATime * 2 * Math.PI / tmpSpringNeapPeriod);
            // ATime is divided by this period and by 29.5 alike, so both are in ATime's units.
            double tmpTPeriod = 0.517361111111111;
            // Without the semi-diurnal flag set by CBTide, the period doubles, giving one cycle
            // where there were two.
            if (!UseSemiDiurnalTide)
            {
                tmpTPeriod = tmpTPeriod * 2;
            }
            result = tmpSpringNeapDiff * Math.Sin(ATime * 2 * Math.PI / tmpTPeriod) * HoursPerDay * 60 * 60;
            // With one-way tide the negative half of the sine is flipped, so the result is the
            // magnitude. The non-short-circuit & evaluates both bool operands but gives the same
            // result as &&.
            if ((result < 0) & TwoWayTide == false)
            {
                result = result * -1;
            }
            return result;
        }

        /// <summary>
        /// Amplitude is a quarter of the sum and difference of the ranges, so it swings between
        /// SpringTidalRange/2 and NeapTidalRange/2, that is half the current range either side of
        /// MeanHeightAboveDatum. It uses cosine where GetVelocity uses sine, so height peaks where
        /// velocity is zero. Example: spring 4, neap 2, ATime 0 gives amplitude 1.5 + 0.5 = 2, so
        /// the height is MeanHeightAboveDatum + 2.
        /// </summary>
        private double GetTideHeight(double ATime)
        {
            double tmpTPeriod = 0.517361111111111;
            double tmpSpringNeapDiff;
            double tmpSpringNeapPeriod = 29.5;
            tmpSpringNeapDiff = (SpringTidalRange + NeapTidalRange) / 4 + (SpringTidalRange - NeapTidalRange) / 4 * Math.Cos(ATime * 2 * Math.PI / tmpSpringNeapPeriod);
            if (!UseSemiDiurnalTide)
            {
                tmpTPeriod = tmpTPeriod * 2;
            }
            return (MeanHeightAboveDatum + tmpSpringNeapDiff * Math.Cos(ATime * 2 * Math.PI / tmpTPeriod));
        }

        #region Mortality Settings

        /// <summary>
        /// Switches the shellfish input between a mortality and a survival reading. The stored
        /// percentage is replaced by its complement so the same loss is kept; for example, 20 %
        /// mortality becomes 80 % survival, and flipping back restores 20. The label and numeric
        /// box are updated to match the flag.
        /// </summary>
        private void FlipShellfishMortality(System.Object sender, System.EventArgs e)
        {
            if (EnableShellfishMortality == true)
            {
                EnableShellfishMortality = false;
                LBLShellfishMortality.Text = SurvivalCaption;
                ShellfishPercentageCycleMortality = 100 - ShellfishPercentageCycleMortality;
                NUDShellfishMortality.Value = (decimal)ShellfishPercentageCycleMortality;
            }
            else
            {
                EnableShellfishMortality = true;
                LBLShellfishMortality.Text = MortalityCaption;
                ShellfishPercentageCycleMortality = 100 - ShellfishPercentageCycleMortality;
                NUDShellfishMortality.Value = (decimal)ShellfishPercentageCycleMortality;
            }
        }

        /// <summary>
        /// Same mortality/survival complement toggle as the shellfish handler, on the finfish
        /// fields and controls.
        /// </summary>
        private void FlipFinfishMortality(System.Object sender, System.EventArgs e)
        {
            if (EnableFinfishMortality == true)
            {
                EnableFinfishMortality = false;
                LBLFinfishMortality.Text = SurvivalCaption;
                FinfishPercentageCycleMortality = 100 - FinfishPercentageCycleMortality;
                NUDFinfishMortality.Value = (decimal)FinfishPercentageCycleMortality;
            }
            else
            {
                EnableFinfishMortality = true;
                LBLFinfishMortality.Text = MortalityCaption;
                FinfishPercentageCycleMortality = 100 - FinfishPercentageCycleMortality;
                NUDFinfishMortality.Value = (decimal)FinfishPercentageCycleMortality;
            }
        }

        /// <summary>
        /// Same complement toggle for shrimp.
        /// </summary>
        private void FlipShrimpMortality(System.Object sender, System.EventArgs e)
        {
            if (EnableShrimpMortality == true)
            {
                EnableShrimpMortality = false;
                LBLShrimpMortality.Text = SurvivalCaption;
                ShrimpPercentageCycleMortality = 100 - ShrimpPercentageCycleMortality;
                NUDShrimpMortality.Value = (decimal)ShrimpPercentageCycleMortality;
            }
            else
            {
                EnableShrimpMortality = true;
                LBLShrimpMortality.Text = MortalityCaption;
                ShrimpPercentageCycleMortality = 100 - ShrimpPercentageCycleMortality;
                NUDShrimpMortality.Value = (decimal)ShrimpPercentageCycleMortality;
            }
        }

        /// <summary>
        /// Same complement toggle for seaweed.
        /// </summary>
        private void FlipSeaweedMortality(System.Object sender, System.EventArgs e)
        {
            if (EnableSeaweedMortality == true)
            {
                EnableSeaweedMortality = false;
                LBLSeaweedMortality.Text = SurvivalCaption;
                SeaweedPercentageCycleMortality = 100 - SeaweedPercentageCycleMortality;
                NUDSeaweedMortality.Value = (decimal)SeaweedPercentageCycleMortality;
            }
            else
            {
                EnableSeaweedMortality = true;
                LBLSeaweedMortality.Text = MortalityCaption;
                SeaweedPercentageCycleMortality = 100 - SeaweedPercentageCycleMortality;
                NUDSeaweedMortality.Value = (decimal)SeaweedPercentageCycleMortality;
            }
        }

        /// <summary>
        /// Same complement toggle for deposit feeders.
        /// </summary>
        private void FlipDepositFeederMortality(System.Object sender, System.EventArgs e)
        {
            if (EnableDepositFeederMortality == true)
            {
                EnableDepositFeederMortality = false;
                LBLDepositFeederMortality.Text = SurvivalCaption;
                DepositFeederPercentageCycleMortality = 100 - DepositFeederPercentageCycleMortality;
                NUDDepositFeederMortality.Value = (decimal)DepositFeederPercentageCycleMortality;
            }
            else
            {
                EnableDepositFeederMortality = true;
                LBLDepositFeederMortality.Text = MortalityCaption;
                DepositFeederPercentageCycleMortality = 100 - DepositFeederPercentageCycleMortality;
                NUDDepositFeederMortality.Value = (decimal)DepositFeederPercentageCycleMortality;

            }
        }

        #endregion

        #region Hemisphere directions

        /// <summary>
        /// Each click rebuilds the decimal angle from degrees plus minutes divided by 60. It then
        /// negates the angle when switching to South or West, so Latitude and Longitude always
        /// carry the sign of the hemisphere now shown.
        /// </summary>
        private void FlipDirection(object sender, EventArgs e)       // flip hemisphere directions
        {
            if (sender == LBLLatDir)
            {
                Latitude = LatDeg + (LatMin / 60);
                if (LatNorth == true)
                {
                    LatNorth = false;
                    LBLLatDir.Text = SouthCaption;
                    // The sign is applied only on the switch to South; switching back to North
                    // keeps the freshly rebuilt positive value rather than negating the old one.
                    Latitude = -Latitude;
                }
                else
                {
                    LatNorth = true;
                    LBLLatDir.Text = NorthCaption;
                }
            }
            else if (sender == LBLLongDir)
            {
                Longitude = LongDeg + (LongMin / 60);
                if (LongEast == true)
                {
                    LongEast = false;
                    LBLLongDir.Text = WestCaption;
                    Longitude = -Longitude;
                }
                else
                {
                    LongEast = true;
                    LBLLongDir.Text = EastCaption;
                }
            }
        }


        #endregion

        /// <summary>
        /// Maps the checked radio button to a code: bottom 0, rafts 1, longlines 2, trestles 3,
        /// other 4. If none is checked, CultureStructure keeps its previous value. Codes 1 and 2
        /// enable the biodeposition group and force the intertidal box off and disabled; 0, 3 and 4
        /// do the reverse but leave the intertidal tick as it was.
        /// </summary>
        private void DefineCultureStructure(object sender, System.EventArgs e)
        {
            if (RBBottomCulture.Checked == true)
            {
                CultureStructure = 0;
            }
            else if (RBTrestles.Checked == true)
            {
                CultureStructure = 3;
            }
            else if (RBRafts.Checked == true)
            {
                CultureStructure = 1;
            }
            else if (RBLonglines.Checked == true)
            {
                CultureStructure = 2;
            }
            else if (RBOtherStructure.Checked == true)
            {
                CultureStructure = 4;
            }

            switch (CultureStructure)           // enable/disable biodeposition group if culture structure is suspended
            {
                case 0:
                case 3:
                case 4:
                    GBShellfishBiodeposition.Enabled = false;
                    CBIntertidal.Enabled = true;
                    break;
                case 1:
                case 2:
                    GBShellfishBiodeposition.Enabled = true;
                    CBIntertidal.Checked = false;
                    CBIntertidal.Enabled = false;
                    break;
            }
            // Calling ProcessCB directly reapplies the intertidal flag and its dependent controls
            // even when the checkbox state did not change.
            ProcessCB(CBIntertidal, System.EventArgs.Empty);        // fake a CB run through....
        }

        /// <summary>
        /// Dispatches on which checkbox raised the event and copies its state into the model flags
        /// and dependent controls. A sender that matches none of the five checkboxes does nothing.
        /// </summary>
        private void ProcessCB(object sender, System.EventArgs e)
        {
            if (sender == CBIntertidal)
            {
                // If finfish is live (state 2) when intertidal culture is turned on, ToggleFinfish
                // runs first. The block below then still forces finfish off and disables its tab
                // switch, so finfish cannot be turned on while intertidal is ticked.
                if (CBIntertidal.Checked && FinfishModelState == 2)
                {
                    ToggleFinfish(TabSwitchFinfish, System.EventArgs.Empty);        // switch live finfish off as its button does, handing live on
                }
                UseIntertidalCulture = CBIntertidal.Checked;

                LBLSTR.Enabled = UseIntertidalCulture;
                LBLNTR.Enabled = UseIntertidalCulture;
                LBLZ0.Enabled = UseIntertidalCulture;
                LBLCultureHeight.Enabled = UseIntertidalCulture;
                NUDSTR.Enabled = UseIntertidalCulture;
                NUDNTR.Enabled = UseIntertidalCulture;
                NUDZ0.Enabled = UseIntertidalCulture;
                NUDCultureHeight.Enabled = UseIntertidalCulture;
                CBSeaweedFouling.Enabled = UseIntertidalCulture;
                // Fouling is available only with intertidal culture, so turning intertidal off
                // also clears the fouling flag and its tick.
                if (CBSeaweedFouling.Enabled == false)
                {
                    UseSeaweedFouling = false;
                    CBSeaweedFouling.Checked = UseSeaweedFouling;
                }
                if (UseIntertidalCulture == true)
                {
                    FinfishModelState = 0;
                    // FinfishCode 1000 goes with the forced off state; the tab text and image are
                    // set to match.
                    FinfishCode = 1000;
                    TabSwitchFinfish.Text = "Finfish model off";
                    TabSwitchFinfish.ImageIndex = 0;
                    TabSwitchFinfish.Enabled = false;
                }
                else
                {
                    // Unticking intertidal only re-enables the switch; it does not restore the
                    // finfish state it forced off.
                    if (TabSwitchFinfish.Enabled == false) TabSwitchFinfish.Enabled = true;
                }
            }
            else if (sender == CBTide)
            {
                // GetVelocity and GetTideHeight read this flag; false doubles their tidal period.
                UseSemiDiurnalTide = CBTide.Checked;
                if (UseSemiDiurnalTide == true)
                {
                    CBTide.Text = TidalRegimeSDCaption;
                }
                else
                {
                    CBTide.Text = TidalRegimeDCaption;
                }
            }
            else if (sender == CBTwoWayTide)
            {
                // TwoWayTide decides in GetVelocity whether negative velocities are kept or turned
                // positive.
                if (CBTwoWayTide.Checked == true)
                {
                    TwoWayTide = true;
                }
                else
                {
                    TwoWayTide = false;
                }
            }
            else if (sender == CBSeaweedFouling)
            {
                UseSeaweedFouling = CBSeaweedFouling.Checked;
            }
            else if (sender == CBWildSpecies)
            {
                LBLWildSpeciesDensity.Enabled = CBWildSpecies.Checked;
                LBLWildSpeciesFiltrationRate.Enabled = CBWildSpecies.Checked;
                NUDWildSpeciesDensity.Enabled = CBWildSpecies.Checked;
                NUDWildSpeciesFiltrationRate.Enabled = CBWildSpecies.Checked;
                // The filtration rate and density are read from the numeric boxes only at the
                // moment of ticking. Unticking zeroes them together with WildSpeciesCode.
                if (CBWildSpecies.Checked == true)
                {
                    WildSpeciesCode = 1;
                    WildSpeciesFiltrationRate = (double)NUDWildSpeciesFiltrationRate.Value;
                    WildSpeciesDensity = (double)NUDWildSpeciesDensity.Value;
                }
                else
                {
                    WildSpeciesCode = 0;
                    WildSpeciesFiltrationRate = 0;
                    WildSpeciesDensity = 0;
                }
            }
        }


        /// <summary>
        /// Counts the run of non-empty cells in column 0 from FirstDataRow, stopping at the first
        /// blank or at MaxInputDataRows inclusive. It then requires each of columns 1 to
        /// DriverColumns to have at least one non-empty cell within that run. Example: column A
        /// filled for 10 rows gives endRow 10. If there is no data row, the inner loop never runs,
        /// so any DriverColumns of 1 or more returns false.
        /// </summary>
        private bool ValidateDriverData()             // verify driver data inside "input" excel workbook
        {
            int i, endRow, j;

            string Ftext;

            InputWS.GetLock();

            IRange range;

            try
            {
                SpreadsheetGear.IWorkbook workbook = InputWS.ActiveWorkbook;
                SpreadsheetGear.IWorksheet worksheet = workbook.Worksheets[0];

                InputWS.ActiveSheet = worksheet;

                endRow = 0;
                for (i = FirstDataRow; i <= MaxInputDataRows; i++)
                {
                    range = InputWS.ActiveWorksheet.Cells[i, 0];
                    Ftext = range.Text;
                    if (Ftext != "")
                    {
                        endRow++;
                    }
                    else
                    {
                        break;
                    }
                }

                for (j = 1; j <= DriverColumns; j++)
                {
                    bool textInColumn = false;
                    // Only rows inside the counted run are checked, so text below the first blank
                    // in column A does not count for a driver column.
                    for (i = FirstDataRow; i < FirstDataRow + endRow; i++)
                    {
                        range = InputWS.ActiveWorksheet.Cells[i, j];
                        Ftext = range.Text;
                        if (Ftext != "")
                        {
                            textInColumn = true;
                        }
                    }
                    if (textInColumn == false)
                    {
                        // Returning from inside try still runs the finally block, so the lock is
                        // released on this path too.
                        return false;
                    }
                }
                return true;
            }
            finally
            {
                InputWS.ReleaseLock();
            }
        }

        /// <summary>
        /// Counts the days among the first DaysPerYear entries whose value differs from
        /// NoDriverValue. The pointer is not bounds-checked, so it must address at least
        /// DaysPerYear doubles.
        /// </summary>
        private unsafe int GetDataPoints(double* AnArray)        // verifies how many days have data
        {
            int MyCount = 0;
            int i;
            for (i = 0; i < DaysPerYear; ++i)
            {
                if (AnArray[i] != NoDriverValue)
                {
                    MyCount = MyCount + 1;
                }
            }
            return MyCount;
        }

        /// <summary>
        /// Returns the first index at or after MyDay that holds data, or the sentinel -1000000 when
        /// none is left; MyDay at or beyond DaysPerYear gives the sentinel at once.
        /// </summary>
        private unsafe int FindNextDay(int MyDay, double* AnArray)
        {
            int i;

            for (i = MyDay; i < DaysPerYear; ++i)
            {
                if (AnArray[i] != NoDriverValue)
                {
                    return i;
                }
            }
            return -1000000;
        }

        /// <summary>
        /// Fills every NoDriverValue gap in place by straight-line interpolation between
        /// neighbouring data days, treating the year as cyclic so the gap after the last data day
        /// joins up with the first one. It expects at least one day with data. Example with
        /// DaysPerYear 365 and data only at day 10 (value 4) and day 20 (value 8): day 15 becomes
        /// 6, and the wrap span is 10 + 365 − 20 = 355, so day 21 becomes 8 − 4/355.
        /// </summary>
        private unsafe void InterpolateDrivers(double* AnArray)
        {
            int firstpt, secondpt;
            double dayspan, firstValue, secondValue;
            int i, intday;

            int MyCount = GetDataPoints(AnArray);
            firstpt = FindNextDay(0, AnArray);
            // intday keeps the first data day for the wrap-around step, because firstpt moves on
            // to the last data day.
            intday = firstpt;

            // With a single data point, every day is set to its value; the wrap step below then
            // recomputes the same constant, since both ends are equal.
            if (FindNextDay(firstpt + 1, AnArray) == -1000000)
            {
                for (i = 0; i < DaysPerYear; i++)
                {
                    if (i != firstpt)
                    {
                        AnArray[i] = AnArray[firstpt];
                    }
                }
            }
            else
            {
                // There are MyCount − 1 segments between consecutive data days; after the loop,
                // firstpt is on the last data day.
                for (i = 1; i < MyCount; i++)
                {
                    secondpt = FindNextDay(firstpt + 1, AnArray); // search forward for next data point time
                    dayspan = secondpt - firstpt;
                    firstValue = AnArray[firstpt];
                    secondValue = AnArray[secondpt];
                    int j;
                    for (j = firstpt + 1; j < secondpt; j++)
                    {
                        // j runs strictly between the two data days, so the known values
                        // themselves are never overwritten.
                        AnArray[j] = AnArray[firstpt] + (secondValue - firstValue) * (j - firstpt) / dayspan;
                    }
                    firstpt = secondpt;
                }
            }

            // now have to interpolate time from end of data to first data point
            secondpt = intday;
            // The span covers the days from the last data point to year end plus those from year
            // start to the first data point.
            dayspan = secondpt + DaysPerYear - firstpt;
            firstValue = AnArray[firstpt];
            secondValue = AnArray[secondpt];

            for (i = firstpt + 1; i < DaysPerYear; i++)
            {
                AnArray[i] = AnArray[firstpt] + (secondValue - firstValue) * (i - firstpt) / dayspan;
            }
            for (i = 0; i < secondpt; i++)
            {
                // Days before the first data point continue the same line, with their index
                // shifted by DaysPerYear so they count as following the year-end days.
                AnArray[i] = AnArray[firstpt] + (secondValue - firstValue) * (i + DaysPerYear - firstpt) / dayspan;
            }
        }

        /// <summary>
        /// Shows the value in a modal message box and blocks until OK is pressed.
        /// </summary>
        void Debugger(double bug)
        {
            string debugtxt = null;
            string debugbox = null;
            debugtxt = System.Convert.ToString(bug);
            debugbox = "FARM Debug";
            MessageBox.Show(debugtxt, debugbox, MessageBoxButtons.OK);
        }

        /// <summary>
        /// Integer overload with the same modal behaviour.
        /// </summary>
        void Debugger(int bug)
        {
            string debugtxt = null;
            string debugbox = null;
            debugtxt = System.Convert.ToString(bug);
            debugbox = "FARM Debug";
            MessageBox.Show(debugtxt, debugbox, MessageBoxButtons.OK);
        }

        #region Input sheet events

        /// <summary>
        /// Any mouse release on the input sheet mirrors it into the virtual workbook.
        /// </summary>
        private void InputWSMouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            CopyInputToVirtualWS();
        }

        /// <summary>
        /// Any key release likewise mirrors the sheet, so edits made by keyboard are copied too.
        /// </summary>
        private void InputWSKeyUp(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            CopyInputToVirtualWS();
        }

        #endregion


        /// <summary>
        /// Mirrors the active input sheet into VirtualInputWS. Input sheet 0 always maps to virtual
        /// sheet 0. Input sheet 1 maps to virtual sheets 1 to 5 according to the first live module
        /// (state 2), checked in the order shrimp, shellfish, finfish, seaweed, deposit feeder.
        /// </summary>
        private void CopyInputToVirtualWS()
        {
            SpreadsheetGear.IWorkbook ActiveInputWorkbook;
            SpreadsheetGear.IWorkbook VirtualInputWorkbook = null;
            SpreadsheetGear.IWorksheet ActiveInputWorksheet = null;
            SpreadsheetGear.IWorksheet VirtualInputWorksheet = null;

            // The locks are taken input then virtual and released in reverse order in the finally
            // block, including on the early return.
            InputWS.GetLock();
            VirtualInputWS.GetLock();
            try
            {
                ActiveInputWorkbook = InputWS.ActiveWorkbook;
                ActiveInputWorksheet = ActiveInputWorkbook.ActiveWorksheet;
                VirtualInputWorkbook = VirtualInputWS.ActiveWorkbook;

                if (ActiveInputWorksheet == ActiveInputWorkbook.Worksheets[0])
                {
                    VirtualInputWorksheet = VirtualInputWorkbook.Worksheets[0];
                    VirtualInputWS.ActiveSheet = VirtualInputWorksheet;
                }
                else if (ActiveInputWorksheet == ActiveInputWorkbook.Worksheets[1])
                {
                    // If several modules were live at once, the earliest in this chain would
                    // receive the copy.
                    if (ShrimpModelState == 2)
                    {
                        VirtualInputWorksheet = VirtualInputWorkbook.Worksheets[1];
                    }
                    else if (ShellfishModelState == 2)
                    {
                        VirtualInputWorksheet = VirtualInputWorkbook.Worksheets[2];
                    }
                    else if (FinfishModelState == 2)
                    {
                        VirtualInputWorksheet = VirtualInputWorkbook.Worksheets[3];
                    }
                    else if (SeaweedModelState == 2)
                    {
                        VirtualInputWorksheet = VirtualInputWorkbook.Worksheets[4];
                    }
                    else if (DepositFeederModelState == 2)
                    {
                        VirtualInputWorksheet = VirtualInputWorkbook.Worksheets[5];
                    }
                    else
                    {
                        return;         // no module is live: the density sheet shown is none of theirs
                    }
                    VirtualInputWS.ActiveSheet = VirtualInputWorksheet;
                }

                // Clearing first removes cells that the source no longer has; the copy then brings
                // over the cells and the sheet name.
                VirtualInputWorksheet.Cells.Clear();
                VirtualInputWorksheet.Name = ActiveInputWorksheet.Name;

                ActiveInputWorksheet.Cells.Copy(VirtualInputWorksheet.Cells);
            }
            finally
            {
                VirtualInputWS.ReleaseLock();
                InputWS.ReleaseLock();
            }
        }
    }
}
