/*
 * Builds empty summary workbooks for the shellfish, finfish and shrimp groups, and hides each
 * group's outcome labels. Each Set...Summary method locks its workbook view and deletes every
 * sheet but the first. On that first sheet it writes column captions, a unit row, numbered section
 * rows and a Total row. It then adds a second sheet laid out by FillSummaryASSETSCaptions and a
 * third laid out by FillSummaryBiodepositionCaptions. Captions come from the form's SG...Caption
 * fields, and mass and money units depend on FarmGeography. The two fill helpers write into the
 * view's active worksheet, so each caller activates the target sheet before calling them, then
 * reselects the first sheet and releases the lock.
 */
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing.Drawing2D;

using Microsoft.VisualBasic;

using SpreadsheetGear;

namespace FARM
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Writes a small caption grid into the view's active worksheet: column captions in B1 to
        /// D1 and row captions in A2 to A5, leaving B2:D5 empty. It writes to whatever sheet is
        /// active, so the caller must make the target sheet active first; each Set...Summary method
        /// does this for the sheet at index 1 before calling it.
        /// </summary>
        private void FillSummaryASSETSCaptions(SpreadsheetGear.Windows.Forms.WorkbookView ws)
        {
            SpreadsheetGear.IRange rng = null;
            rng = ws.ActiveWorksheet.Cells["B1"];
            rng.Value = SGInflowCaption;

            rng = ws.ActiveWorksheet.Cells["C1"];
            rng.Value = SGFARMCaption;

            rng = ws.ActiveWorksheet.Cells["D1"];
            rng.Value = SGOutFlowCaption;

            rng = ws.ActiveWorksheet.Cells["A2"];
            rng.Value = SGP90AmmoniaCaption;

            rng = ws.ActiveWorksheet.Cells["A3"];
            rng.Value = SGP90ChlorophyllCaption;

            rng = ws.ActiveWorksheet.Cells["A4"];
            rng.Value = SGP10DOCaption;

            rng = ws.ActiveWorksheet.Cells["A5"];
            rng.Value = SGASSETSCaption;
            rng = ws.ActiveWorksheet.Cells["A6"];
        }

        /// <summary>
        /// Writes a title into A1 and two column captions into B1 and C1 of the view's active
        /// worksheet, then row captions in two blocks. The first block fills A2 to A5 and A7 to
        /// A10. A12 holds its own heading, and A13 to A16 and A18 to A21 repeat the first block's
        /// eight captions eleven rows lower. Rows 6, 11 and 17 stay empty as spacers. As with the
        /// ASSETS helper, the caller must make the target sheet active before the call.
        /// </summary>
        private void FillSummaryBiodepositionCaptions(SpreadsheetGear.Windows.Forms.WorkbookView ws)
        {
            SpreadsheetGear.IRange rng = null;
            rng = ws.ActiveWorksheet.Cells["A1"];
            rng.Value = SGSummarySheet3Caption;

            rng = ws.ActiveWorksheet.Cells["B1"];
            rng.Value = SGPrecautionaryCaption;

            rng = ws.ActiveWorksheet.Cells["C1"];
            rng.Value = SGWithDispersionCaption;

            rng = ws.ActiveWorksheet.Cells["A2"];
            rng.Value = SGTotalTonCarbonCaption;

            rng = ws.ActiveWorksheet.Cells["A3"];
            rng.Value = SGAnnualizedTonCCaption;


            rng = ws.ActiveWorksheet.Cells["A4"];
            rng.Value = SGAnnualizedPerAreaCaption;

            rng = ws.ActiveWorksheet.Cells["A5"];
            rng.Value = SGOrganicEnrichmentCaption;


            rng = ws.ActiveWorksheet.Cells["A7"];
            rng.Value = SGTotalTonDWCaption;

            rng = ws.ActiveWorksheet.Cells["A8"];
            rng.Value = SGAnnualizedTonDWCaption;

            rng = ws.ActiveWorksheet.Cells["A9"];
            rng.Value = SGAnnualizedTonAreaCaption;

            rng = ws.ActiveWorksheet.Cells["A10"];
            rng.Value = SGSedimentationCaption;

            // The second block starts here, and its row offsets match the first block: A13 pairs
            // with A2 and A21 with A10. A row in one block therefore maps to the other by adding
            // 11.
            rng = ws.ActiveWorksheet.Cells["A12"];
            rng.Value = SGTotalNaturalSedCaption;

            rng = ws.ActiveWorksheet.Cells["A13"];
            rng.Value = SGTotalTonCarbonCaption;

            rng = ws.ActiveWorksheet.Cells["A14"];
            rng.Value = SGAnnualizedTonCCaption;


            rng = ws.ActiveWorksheet.Cells["A15"];
            rng.Value = SGAnnualizedPerAreaCaption;

            rng = ws.ActiveWorksheet.Cells["A16"];
            rng.Value = SGOrganicEnrichmentCaption;

            rng = ws.ActiveWorksheet.Cells["A18"];
            rng.Value = SGTotalTonDWCaption;

            rng = ws.ActiveWorksheet.Cells["A19"];
            rng.Value = SGAnnualizedTonDWCaption;

            rng = ws.ActiveWorksheet.Cells["A20"];
            rng.Value = SGAnnualizedTonAreaCaption;

            rng = ws.ActiveWorksheet.Cells["A21"];
            rng.Value = SGSedimentationCaption;
        }

        /// <summary>
        /// Generates empty shellfish summary sheet
        /// </summary>
        private void SetShellfishSummary()
        {
            IRange rng = null;
            SpreadsheetGear.IWorksheet ws = null;
            SpreadsheetGear.IWorkbook wb = null;
            ws = null;
            rng = null;
            string unit = null;
            // Holds the view's lock over every workbook change below. The finally block releases
            // it even if a caption write throws, so the view is not left locked.
            ShellfishSummaryWS.GetLock();
            try
            {
                wb = ShellfishSummaryWS.ActiveWorkbook;
                // Deletes every sheet above index 0, counting down so the indices still to visit
                // stay valid as sheets are removed; with three sheets it deletes index 2, then 1.
                // Sheet 0 is kept and reused, so the workbook keeps at least one sheet throughout.
                for (int i = wb.Worksheets.Count - 1; i > 0; i += -1)
                    wb.Worksheets[i].Delete();

                ws = wb.Worksheets[0];
                ws.Name = SGSummarySheet1Caption;
                ShellfishSummaryWS.ActiveSheet = ws;
                // Clearing the reused first sheet removes values and formatting left from an
                // earlier build before the new captions go in.
                ShellfishSummaryWS.ActiveWorksheet.Cells.Clear();

                // Row 1 receives the column captions A1 to J1, and row 2 receives the matching
                // unit strings.
                rng = ShellfishSummaryWS.ActiveWorksheet.Cells["A1"];
                rng.Value = SGSectionCaption;

                rng = ShellfishSummaryWS.ActiveWorksheet.Cells["B1"];
                rng.Value = SGSeedCaption;

                rng = ShellfishSummaryWS.ActiveWorksheet.Cells["C1"];
                rng.Value = SGTPPCaption;

                rng = ShellfishSummaryWS.ActiveWorksheet.Cells["D1"];
                rng.Value = SGAPPCaption;


                rng = ShellfishSummaryWS.ActiveWorksheet.Cells["E1"];
                rng.Value = SGRevenueCaption;

                rng = ShellfishSummaryWS.ActiveWorksheet.Cells["F1"];
                rng.Value = SGCostCaption;

                rng = ShellfishSummaryWS.ActiveWorksheet.Cells["G1"];
                rng.Value = SGProfitCaption;

                rng = ShellfishSummaryWS.ActiveWorksheet.Cells["H1"];
                rng.Value = SGHarvestCaption;

                rng = ShellfishSummaryWS.ActiveWorksheet.Cells["I1"];
                rng.Value = SGIndividualWeightCaption;

                rng = ShellfishSummaryWS.ActiveWorksheet.Cells["J1"];
                rng.Value = SGLengthCaption;

                rng = ShellfishSummaryWS.ActiveWorksheet.Cells["K1"];
                

                // The unit row mixes fixed strings (D2 and H2 to J2) with strings chosen from
                // FarmGeography (B2, C2 and E2 to G2).
                rng = ShellfishSummaryWS.ActiveWorksheet.Cells["D2"];
                rng.Value = "(-)";

                // FarmGeography 0 selects " kg" and 1 selects " ton". The leading space stays
                // inside the parentheses, so B2 reads "( kg)" or "( ton)". Any other value leaves
                // unit null, and the concatenation then yields "()".
                if (FarmGeography == 0)
                {
                    unit = " kg";
                }
                else if (FarmGeography == 1)
                {
                    unit = " ton";
                }

                rng = ShellfishSummaryWS.ActiveWorksheet.Cells["B2"];
                rng.Value = "(" + unit + ")";

                rng = ShellfishSummaryWS.ActiveWorksheet.Cells["C2"];
                rng.Value = "(" + unit + ")";
                // The money columns follow the same switch: geography 0 writes plain "$" units and
                // geography 1 writes "k$". Only the revenue column E2 carries the "TVP" prefix.
                // For any other geography value, E2 to G2 stay empty.
                if (FarmGeography == 0)
                {
                    rng = ShellfishSummaryWS.ActiveWorksheet.Cells["E2"];
                    rng.Value = "(TVP " + "$" + ")";

                    rng = ShellfishSummaryWS.ActiveWorksheet.Cells["F2"];
                    rng.Value = "(" + "$" + ")";

                    rng = ShellfishSummaryWS.ActiveWorksheet.Cells["G2"];
                    rng.Value = "(" + "$" + ")";
                }
                else if (FarmGeography == 1)
                {
                    rng = ShellfishSummaryWS.ActiveWorksheet.Cells["E2"];
                    rng.Value = "(TVP k" + "$" + ")";

                    rng = ShellfishSummaryWS.ActiveWorksheet.Cells["F2"];
                    rng.Value = "(k" + "$" + ")";

                    rng = ShellfishSummaryWS.ActiveWorksheet.Cells["G2"];
                    rng.Value = "(k" + "$" + ")";
                }

                // H2 to J2 use the same units whatever the geography.
                rng = ShellfishSummaryWS.ActiveWorksheet.Cells["H2"];
                rng.Value = "(kg m-2)";

                rng = ShellfishSummaryWS.ActiveWorksheet.Cells["I2"];
                rng.Value = "(g TFW)";

                rng = ShellfishSummaryWS.ActiveWorksheet.Cells["J2"];
                rng.Value = "(cm)";



                // Cells[row, column] is zero-based here, so row index 2 is sheet row 3, just under
                // the two header rows. Each section gets the number i - 1: with NumberOfBoxes = 3,
                // rows 3, 4 and 5 read 1, 2 and 3, and the Total label lands in row 6. With
                // NumberOfBoxes = 0 the loop is skipped and Total sits in row 3.
                for (int i = 2; i < NumberOfBoxes + 2; i++)
                {
                    rng = ShellfishSummaryWS.ActiveWorksheet.Cells[i, 0];
                    rng.Value = i - 1;

                }

                // The index NumberOfBoxes + 2 is the first row after the loop's last index, so the
                // Total label directly follows the numbered sections.
                rng = ShellfishSummaryWS.ActiveWorksheet.Cells[NumberOfBoxes + 2, 0];
                rng.Value = "Total";
               
                // Autofit runs after every caption is written, so column widths fit the text.
                // Splitting at two rows and freezing keeps the caption and unit rows in view while
                // the section rows scroll.
                ShellfishSummaryWS.ActiveWorksheet.Cells["A:J"].Columns.AutoFit();
                ShellfishSummaryWS.ActiveWorksheet.WindowInfo.SplitRows = 2;
                ShellfishSummaryWS.ActiveWorksheet.WindowInfo.FreezePanes = true;

                // ASSETS summary page
                wb.Worksheets.Add();
                // The sheet at index 1 is made active before the caption helper runs, because the
                // helper writes only into the view's active worksheet.
                ws = wb.Worksheets[1];
                ShellfishSummaryWS.ActiveSheet = ws;
                ws.Name = SGSummarySheet2Caption;
                ShellfishSummaryWS.ActiveWorksheet.Cells.Clear();
                FillSummaryASSETSCaptions(ShellfishSummaryWS);
                // Only columns A to D are fitted, because the ASSETS helper writes nothing further
                // right.
                ShellfishSummaryWS.ActiveWorksheet.Cells["A:D"].Columns.AutoFit();

                // Biodeposition summary page
                wb.Worksheets.Add();
                // The third sheet follows the same pattern: index 2 becomes active, is named and
                // cleared, then filled by the biodeposition helper.
                ws = wb.Worksheets[2];
                ShellfishSummaryWS.ActiveSheet = ws;
                ws.Name = SGSummarySheet3Caption;
                ShellfishSummaryWS.ActiveWorksheet.Cells.Clear();
                FillSummaryBiodepositionCaptions(ShellfishSummaryWS);
                ShellfishSummaryWS.ActiveWorksheet.Cells["A:C"].Columns.AutoFit();
                // Freezing a single row keeps the A1 to C1 caption row in view.
                ShellfishSummaryWS.ActiveWorksheet.WindowInfo.SplitRows = 1;
                ShellfishSummaryWS.ActiveWorksheet.WindowInfo.FreezePanes = true;

                // Reselecting the first sheet leaves the view on the production table once the
                // lock is released.
                ws = wb.Worksheets[0];
                ShellfishSummaryWS.ActiveSheet = ws;



            }
            finally
            {
                ShellfishSummaryWS.ReleaseLock();
            }


        }

        /// <summary>
        /// Clear Shellfish Outputs
        /// </summary>
        private void ClearShellfishOutputs()
        {
            // Empties the final weight and shell length boxes and hides seven outcome labels. The
            // finfish and shrimp versions below hide only their six ChlIn/ChlOut, DOIn/DOOut and
            // ASSETSIn/ASSETSOut labels and touch no text boxes.
            EBShellfishFinalWeight.Text = "";
            EBShellfishFinalShellLength.Text = "";

            LBLTotalPhytoCUptake.Visible = false;
            ChlInShellfish.Visible = false;
            ChlOutShellfish.Visible = false;
            DOInShellfish.Visible = false;
            DOOutShellfish.Visible = false;
            ASSETSInShellfish.Visible = false;
            ASSETSOutShellfish.Visible = false;

        }

        /// <summary>
        /// Builds the finfish workbook in the same three-sheet sequence as SetShellfishSummary,
        /// under FinfishSummaryWS's lock. The first sheet differs: it has fourteen columns, A to N,
        /// adding feed, FCR and separate feed, seed, energy and total cost columns. Its unit row
        /// has three mass columns, B to D, and six money columns, G to L.
        /// </summary>
        private void SetFinfishSummary()
        {
            IRange rng = null;
            SpreadsheetGear.IWorksheet ws = null;
            SpreadsheetGear.IWorkbook wb = null;
            ws = null;
            rng = null;
            string unit = null;
            FinfishSummaryWS.GetLock();
            try
            {
                wb = FinfishSummaryWS.ActiveWorkbook;
                for (int i = wb.Worksheets.Count - 1; i > 0; i += -1)
                    wb.Worksheets[i].Delete();

                // Production and Economic Results page
                ws = wb.Worksheets[0];
                ws.Name = SGSummarySheet1Caption;
                FinfishSummaryWS.ActiveSheet = ws;
                FinfishSummaryWS.ActiveWorksheet.Cells.Clear();

                rng = FinfishSummaryWS.ActiveWorksheet.Cells["A1"];
                rng.Value = SGSectionCaption;

                rng = FinfishSummaryWS.ActiveWorksheet.Cells["B1"];
                rng.Value = SGFeedCaption;

                rng = FinfishSummaryWS.ActiveWorksheet.Cells["C1"];
                rng.Value = SGSeedCaption;

                rng = FinfishSummaryWS.ActiveWorksheet.Cells["D1"];
                rng.Value = SGTPPCaption;

                rng = FinfishSummaryWS.ActiveWorksheet.Cells["E1"];
                rng.Value = SGAPPCaption;

                rng = FinfishSummaryWS.ActiveWorksheet.Cells["F1"];
                rng.Value = SGFCRCaption;

                rng = FinfishSummaryWS.ActiveWorksheet.Cells["G1"];
                rng.Value = SGRevenueCaption;

                rng = FinfishSummaryWS.ActiveWorksheet.Cells["H1"];
                rng.Value = SGFeedCostCaption;

                rng = FinfishSummaryWS.ActiveWorksheet.Cells["I1"];
                rng.Value = SGSeedCostCaption;

                rng = FinfishSummaryWS.ActiveWorksheet.Cells["J1"];
                rng.Value = SGEnergyCostCaption;

                rng = FinfishSummaryWS.ActiveWorksheet.Cells["K1"];
                rng.Value = SGTotalCostCaption;

                rng = FinfishSummaryWS.ActiveWorksheet.Cells["L1"];
                rng.Value = SGProfitCaption;


                rng = FinfishSummaryWS.ActiveWorksheet.Cells["M1"];
                rng.Value = SGIndividualWeightCaption;

                rng = FinfishSummaryWS.ActiveWorksheet.Cells["N1"];
                rng.Value = SGLengthCaption;

                // E2 and F2 get the fixed unit "(-)", while B2 to D2 take the geography mass unit
                // chosen below.
                rng = FinfishSummaryWS.ActiveWorksheet.Cells["E2"];
                rng.Value = "(-)";

                rng = FinfishSummaryWS.ActiveWorksheet.Cells["F2"];
                rng.Value = "(-)";

                if (FarmGeography == 0)
                {
                    unit = " kg";
                }
                else if (FarmGeography == 1)
                {
                    unit = " ton";
                }
                rng = FinfishSummaryWS.ActiveWorksheet.Cells["B2"];
                rng.Value = "(" + unit + ")";

                rng = FinfishSummaryWS.ActiveWorksheet.Cells["C2"];
                rng.Value = "(" + unit + ")";

                rng = FinfishSummaryWS.ActiveWorksheet.Cells["D2"];
                rng.Value = "(" + unit + ")";

                // All six money columns, G2 to L2, switch together between "$" for geography 0 and
                // "k$" for geography 1, with "TVP" only on G2.
                if (FarmGeography == 0)
                {
                    rng = FinfishSummaryWS.ActiveWorksheet.Cells["G2"];
                    rng.Value = "(TVP " + "$" + ")";

                    rng = FinfishSummaryWS.ActiveWorksheet.Cells["H2"];
                    rng.Value = "(" + "$" + ")";

                    rng = FinfishSummaryWS.ActiveWorksheet.Cells["I2"];
                    rng.Value = "(" + "$" + ")";

                    rng = FinfishSummaryWS.ActiveWorksheet.Cells["J2"];
                    rng.Value = "(" + "$" + ")";


                    rng = FinfishSummaryWS.ActiveWorksheet.Cells["K2"];
                    rng.Value = "(" + "$" + ")";

                    rng = FinfishSummaryWS.ActiveWorksheet.Cells["L2"];
                    rng.Value = "(" + "$" + ")";

                }
                else if (FarmGeography == 1)
                {
                    rng = FinfishSummaryWS.ActiveWorksheet.Cells["G2"];
                    rng.Value = "(TVP k" + "$" + ")";

                    rng = FinfishSummaryWS.ActiveWorksheet.Cells["H2"];
                    rng.Value = "(k" + "$" + ")";

                    rng = FinfishSummaryWS.ActiveWorksheet.Cells["I2"];
                    rng.Value = "(k" + "$" + ")";

                    rng = FinfishSummaryWS.ActiveWorksheet.Cells["J2"];
                    rng.Value = "(k" + "$" + ")";

                    rng = FinfishSummaryWS.ActiveWorksheet.Cells["K2"];
                    rng.Value = "(k" + "$" + ")";

                    rng = FinfishSummaryWS.ActiveWorksheet.Cells["L2"];
                    rng.Value = "(k" + "$" + ")";

                }

                rng = FinfishSummaryWS.ActiveWorksheet.Cells["M2"];
                rng.Value = "(g FW)";

                rng = FinfishSummaryWS.ActiveWorksheet.Cells["N2"];
                rng.Value = "(cm)";



                // Section numbering matches the shellfish sheet: section k sits at row index k +
                // 1, which is sheet row k + 2, and Total follows at index NumberOfBoxes + 2.
                for (int i = 2; i < NumberOfBoxes + 2; i++)
                {
                    rng = FinfishSummaryWS.ActiveWorksheet.Cells[i, 0];
                    rng.Value = i - 1;

                }

                rng = FinfishSummaryWS.ActiveWorksheet.Cells[NumberOfBoxes + 2, 0];
                rng.Value = "Total";
                

                // The autofit range A:N matches the fourteen caption columns, and the two-row
                // freeze matches the shellfish sheet.
                FinfishSummaryWS.ActiveWorksheet.Cells["A:N"].Columns.AutoFit();
                FinfishSummaryWS.ActiveWorksheet.WindowInfo.SplitRows = 2;
                FinfishSummaryWS.ActiveWorksheet.WindowInfo.FreezePanes = true;

                // ASSETS summary page
                wb.Worksheets.Add();
                ws = wb.Worksheets[1];
                FinfishSummaryWS.ActiveSheet = ws;
                ws.Name = SGSummarySheet2Caption;
                FinfishSummaryWS.ActiveWorksheet.Cells.Clear();
                FillSummaryASSETSCaptions(FinfishSummaryWS);
                FinfishSummaryWS.ActiveWorksheet.Cells["A:D"].Columns.AutoFit();

                // Biodeposition summary page
                wb.Worksheets.Add();
                ws = wb.Worksheets[2];
                FinfishSummaryWS.ActiveSheet = ws;
                ws.Name = SGSummarySheet3Caption;
                FinfishSummaryWS.ActiveWorksheet.Cells.Clear();
                FillSummaryBiodepositionCaptions(FinfishSummaryWS);
                FinfishSummaryWS.ActiveWorksheet.Cells["A:C"].Columns.AutoFit();
                FinfishSummaryWS.ActiveWorksheet.WindowInfo.SplitRows = 1;
                FinfishSummaryWS.ActiveWorksheet.WindowInfo.FreezePanes = true;

                ws = wb.Worksheets[0];
                FinfishSummaryWS.ActiveSheet = ws;



            }
            finally
            {
                FinfishSummaryWS.ReleaseLock();
            }


        }

        /// <summary>
        /// Clear Finfish Outputs
        /// </summary>
        private void ClearFinfishOutputs()
        {
            ChlInFinfish.Visible = false;
            ChlOutFinfish.Visible = false;
            DOInFinfish.Visible = false;
            DOOutFinfish.Visible = false;
            ASSETSInFinfish.Visible = false;
            ASSETSOutFinfish.Visible = false;

        }
        
        // Generates the Excel-like spreadsheets with all characteristics
        /// <summary>
        /// Generates empty shrimp summary sheet
        /// </summary>
        private void SetShrimpSummary()
        {
            IRange rng = null;
            SpreadsheetGear.IWorksheet ws = null;
            SpreadsheetGear.IWorkbook wb = null;
            ws = null;
            rng = null;
            string unit = null;
            // The shrimp sheet repeats the finfish layout column for column, under
            // ShrimpSummaryWS's lock. Only column N differs, with SGTotalLengthCaption in N1 and
            // "(mm)" in N2.
            ShrimpSummaryWS.GetLock();
            try
            {
                wb = ShrimpSummaryWS.ActiveWorkbook;
                // As in the other builders, sheets are deleted from the end down to index 1, so a
                // rebuild replaces the earlier pages instead of stacking new ones beside them.
                for (int i = wb.Worksheets.Count - 1; i > 0; i += -1)
                    wb.Worksheets[i].Delete();

                ws = wb.Worksheets[0];
                ws.Name = SGSummarySheet1Caption;
                ShrimpSummaryWS.ActiveSheet = ws;
                ShrimpSummaryWS.ActiveWorksheet.Cells.Clear();

                rng = ShrimpSummaryWS.ActiveWorksheet.Cells["A1"];
                rng.Value = SGSectionCaption;

                rng = ShrimpSummaryWS.ActiveWorksheet.Cells["B1"];
                rng.Value = SGFeedCaption;

                rng = ShrimpSummaryWS.ActiveWorksheet.Cells["C1"];
                rng.Value = SGSeedCaption;

                rng = ShrimpSummaryWS.ActiveWorksheet.Cells["D1"];
                rng.Value = SGTPPCaption;

                rng = ShrimpSummaryWS.ActiveWorksheet.Cells["E1"];
                rng.Value = SGAPPCaption;

                rng = ShrimpSummaryWS.ActiveWorksheet.Cells["F1"];
                rng.Value = SGFCRCaption;

                rng = ShrimpSummaryWS.ActiveWorksheet.Cells["G1"];
                rng.Value = SGRevenueCaption;

                rng = ShrimpSummaryWS.ActiveWorksheet.Cells["H1"];
                rng.Value = SGFeedCostCaption;

                rng = ShrimpSummaryWS.ActiveWorksheet.Cells["I1"];
                rng.Value = SGSeedCostCaption;

                rng = ShrimpSummaryWS.ActiveWorksheet.Cells["J1"];
                rng.Value = SGEnergyCostCaption;

                rng = ShrimpSummaryWS.ActiveWorksheet.Cells["K1"];
                rng.Value = SGTotalCostCaption;

                rng = ShrimpSummaryWS.ActiveWorksheet.Cells["L1"];
                rng.Value = SGProfitCaption;


                rng = ShrimpSummaryWS.ActiveWorksheet.Cells["M1"];
                rng.Value = SGIndividualWeightCaption;

                rng = ShrimpSummaryWS.ActiveWorksheet.Cells["N1"];
                rng.Value = SGTotalLengthCaption;

                rng = ShrimpSummaryWS.ActiveWorksheet.Cells["E2"];
                rng.Value = "(-)";

                rng = ShrimpSummaryWS.ActiveWorksheet.Cells["F2"];
                rng.Value = "(-)";

                if (FarmGeography == 0)
                {
                    unit = " kg";
                }
                else if (FarmGeography == 1)
                {
                    unit = " ton";
                }
                rng = ShrimpSummaryWS.ActiveWorksheet.Cells["B2"];
                rng.Value = "(" + unit + ")";

                rng = ShrimpSummaryWS.ActiveWorksheet.Cells["C2"];
                rng.Value = "(" + unit + ")";

                rng = ShrimpSummaryWS.ActiveWorksheet.Cells["D2"];
                rng.Value = "(" + unit + ")";

                if (FarmGeography == 0)
                {
                    rng = ShrimpSummaryWS.ActiveWorksheet.Cells["G2"];
                    rng.Value = "(TVP " + "$" + ")";

                    rng = ShrimpSummaryWS.ActiveWorksheet.Cells["H2"];
                    rng.Value = "(" + "$" + ")";

                    rng = ShrimpSummaryWS.ActiveWorksheet.Cells["I2"];
                    rng.Value = "(" + "$" + ")";

                    rng = ShrimpSummaryWS.ActiveWorksheet.Cells["J2"];
                    rng.Value = "(" + "$" + ")";


                    rng = ShrimpSummaryWS.ActiveWorksheet.Cells["K2"];
                    rng.Value = "(" + "$" + ")";

                    rng = ShrimpSummaryWS.ActiveWorksheet.Cells["L2"];
                    rng.Value = "(" + "$" + ")";

                }
                else if (FarmGeography == 1)
                {
                    rng = ShrimpSummaryWS.ActiveWorksheet.Cells["G2"];
                    rng.Value = "(TVP k" + "$" + ")";

                    rng = ShrimpSummaryWS.ActiveWorksheet.Cells["H2"];
                    rng.Value = "(k" + "$" + ")";

                    rng = ShrimpSummaryWS.ActiveWorksheet.Cells["I2"];
                    rng.Value = "(k" + "$" + ")";

                    rng = ShrimpSummaryWS.ActiveWorksheet.Cells["J2"];
                    rng.Value = "(k" + "$" + ")";

                    rng = ShrimpSummaryWS.ActiveWorksheet.Cells["K2"];
                    rng.Value = "(k" + "$" + ")";

                    rng = ShrimpSummaryWS.ActiveWorksheet.Cells["L2"];
                    rng.Value = "(k" + "$" + ")";

                }

                rng = ShrimpSummaryWS.ActiveWorksheet.Cells["M2"];
                rng.Value = "(g FW)";

                rng = ShrimpSummaryWS.ActiveWorksheet.Cells["N2"];
                rng.Value = "(mm)";



                for (int i = 2; i < NumberOfBoxes + 2; i++)
                {
                    rng = ShrimpSummaryWS.ActiveWorksheet.Cells[i, 0];
                    rng.Value = i - 1;

                }

                rng = ShrimpSummaryWS.ActiveWorksheet.Cells[NumberOfBoxes + 2, 0];
                rng.Value = "Total";
                

                ShrimpSummaryWS.ActiveWorksheet.Cells["A:N"].Columns.AutoFit();
                ShrimpSummaryWS.ActiveWorksheet.WindowInfo.SplitRows = 2;
                ShrimpSummaryWS.ActiveWorksheet.WindowInfo.FreezePanes = true;

                // ASSETS summary page
                wb.Worksheets.Add();
                // Pages two and three are built exactly as for shellfish and finfish, so all three
                // workbooks share the same ASSETS and biodeposition layouts.
                ws = wb.Worksheets[1];
                ShrimpSummaryWS.ActiveSheet = ws;
                ws.Name = SGSummarySheet2Caption;
                ShrimpSummaryWS.ActiveWorksheet.Cells.Clear();
                FillSummaryASSETSCaptions(ShrimpSummaryWS);
                ShrimpSummaryWS.ActiveWorksheet.Cells["A:D"].Columns.AutoFit();

                // Biodeposition summary page
                wb.Worksheets.Add();
                ws = wb.Worksheets[2];
                ShrimpSummaryWS.ActiveSheet = ws;
                ws.Name = SGSummarySheet3Caption;
                ShrimpSummaryWS.ActiveWorksheet.Cells.Clear();
                FillSummaryBiodepositionCaptions(ShrimpSummaryWS);
                ShrimpSummaryWS.ActiveWorksheet.Cells["A:C"].Columns.AutoFit();
                ShrimpSummaryWS.ActiveWorksheet.WindowInfo.SplitRows = 1;
                ShrimpSummaryWS.ActiveWorksheet.WindowInfo.FreezePanes = true;

                ws = wb.Worksheets[0];
                ShrimpSummaryWS.ActiveSheet = ws;



            }
            finally
            {
                ShrimpSummaryWS.ReleaseLock();
            }


        }

        /// <summary>
        /// Clear Shrimp Outputs
        /// </summary>
        private void ClearShrimpOutputs()
        {
            ChlInShrimp.Visible = false;
            ChlOutShrimp.Visible = false;
            DOInShrimp.Visible = false;
            DOOutShrimp.Visible = false;
            ASSETSInShrimp.Visible = false;
            ASSETSOutShrimp.Visible = false;

        }
    }
}
