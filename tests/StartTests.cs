/*
 * Drives the main form end to end without user input. Each test passes a lambda to Ui.Run, which
 * builds a new form, so no state carries between tests. The lambda reads the form's private fields
 * with Ui.Get and calls its private handlers with Ui.Call. The tests check the start screen, the
 * off/on/live cycle of the module switches, the rules tying species and structures to intertidal
 * culture, where open grid edits are stored in the virtual input workbook, and how the farm layout
 * rewrites the density sheets.
 */
using System;
using System.Windows.Forms;
using SpreadsheetGear;
using SpreadsheetGear.Windows.Forms;
using Xunit;

namespace FARM.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsSplashScreenSwitchesAndDefaultDrivers()
        {
            Ui.Run(form =>
            {
                // At start only the splash panel and the shellfish, finfish and seaweed switches
                // show, and Run stays disabled until a module is switched on.
                Assert.True(Ui.Get<Panel>(form, "PanelSplashScreen").Visible);
                Assert.True(Ui.Get<Button>(form, "TabSwitchShellfish").Visible);
                Assert.True(Ui.Get<Button>(form, "TabSwitchFinfish").Visible);
                Assert.True(Ui.Get<Button>(form, "TabSwitchSeaweed").Visible);
                Assert.False(Ui.Get<Button>(form, "TabSwitchShrimp").Visible);
                Assert.False(Ui.Get<Button>(form, "TabSwitchDepositFeeder").Visible);
                Assert.False(Ui.Get<Button>(form, "RunFARMModel").Enabled);

                // The drivers are worksheet 0 of the visible input workbook, and FirstDataRow
                // locates their data.
                IWorksheet drivers = Ui.Get<WorkbookView>(form, "InputWS").ActiveWorkbook.Worksheets[0];
                int first = Ui.Get<int>(form, "FirstDataRow");
                // The "Day" header sits two rows above the data: twelve rows run from day 15 at
                // first to day 349 at first+11, and row first+12 is empty.
                Assert.Equal("Day", drivers.Cells[first - 2, 0].Text);
                Assert.Equal(15.0, drivers.Cells[first, 0].Value);
                Assert.Equal(349.0, drivers.Cells[first + 11, 0].Value);
                Assert.Equal("", drivers.Cells[first + 12, 0].Text);
                // Columns 1 to 9 of the seventh data row, first+6, hold numbers rather than text
                // or blanks.
                for (int column = 1; column <= 9; column++)
                {
                    Assert.IsType<double>(drivers.Cells[first + 6, column].Value);
                }
            });
        }

        [Fact]
        public void SwitchesTurnModulesLiveOnAndOff()
        {
            Ui.Run(form =>
            {
                Button shellfish = Ui.Get<Button>(form, "TabSwitchShellfish");
                Button finfish = Ui.Get<Button>(form, "TabSwitchFinfish");
                TabControl tabs = Ui.Get<TabControl>(form, "TCFARM");

                // Pressing an off switch makes that module live (state 2); it also shows its panel
                // and output tabs, hides the splash and enables Run.
                Ui.Call(form, "ToggleShellfish", shellfish, EventArgs.Empty);
                Assert.True(Ui.Get<Panel>(form, "PanelShellfish").Visible);
                Assert.True(tabs.TabPages.Contains(Ui.Get<TabPage>(form, "TabShellfishOutputs")));
                Assert.True(tabs.TabPages.Contains(Ui.Get<TabPage>(form, "TabShellfishMassBalance")));
                Assert.True(Ui.Get<Button>(form, "RunFARMModel").Enabled);
                Assert.False(Ui.Get<Panel>(form, "PanelSplashScreen").Visible);
                Assert.Equal("Shellfish live", shellfish.Text);

                // Making a second module live demotes the live one to "on" (state 1).
                Ui.Call(form, "ToggleFinfish", finfish, EventArgs.Empty);
                Assert.Equal("Finfish live", finfish.Text);
                Assert.Equal("Shellfish on", shellfish.Text);
                Assert.Equal(1, Ui.Get<int>(form, "ShellfishModelState"));

                // Pressing an "on" switch makes it live again, and pressing a live switch turns it
                // off (state 0).
                Ui.Call(form, "ToggleShellfish", shellfish, EventArgs.Empty);
                Assert.Equal("Shellfish live", shellfish.Text);
                Assert.Equal(2, Ui.Get<int>(form, "ShellfishModelState"));

                Ui.Call(form, "ToggleShellfish", shellfish, EventArgs.Empty);
                Assert.Equal("Shellfish off", shellfish.Text);
                Assert.Equal(0, Ui.Get<int>(form, "ShellfishModelState"));
            });
        }

        [Fact]
        public void ChoosingAnOysterKeepsTheStructuresRuleForIntertidalCulture()
        {
            Ui.Run(form =>
            {
                ComboBox species = Ui.Get<ComboBox>(form, "CBShellfishSpecies");
                CheckBox intertidal = Ui.Get<CheckBox>(form, "CBIntertidal");
                Ui.Call(form, "ToggleShellfish", form, EventArgs.Empty);
                // With trestles chosen and intertidal checked, Eastern oyster leaves intertidal
                // enabled and checked and the culture height editable.
                Ui.Get<RadioButton>(form, "RBTrestles").Checked = true;
                intertidal.Checked = true;
                species.SelectedItem = "Eastern oyster";
                Assert.True(intertidal.Enabled && intertidal.Checked);
                Assert.True(Ui.Get<NumericUpDown>(form, "NUDCultureHeight").Enabled);

                // On longlines, picking Pacific oyster both disables and unchecks intertidal.
                Ui.Get<RadioButton>(form, "RBLonglines").Checked = true;
                species.SelectedItem = "Pacific oyster";
                Assert.False(intertidal.Enabled || intertidal.Checked);
            });
        }

        // Types into a cell of the sheet shown and leaves the edit open, as a user does before clicking elsewhere
        private static DataGridView Type(WorkbookView view, int row, int column, string text)
        {
            // The first child control of the WorkbookView is taken as its grid.
            DataGridView grid = (DataGridView)view.Controls[0];
            grid.CurrentCell = grid[column, row];
            grid.BeginEdit(false);
            grid.EditingControl.Text = text;
            // Marking the cell dirty makes the later EndEdit commit the typed text.
            grid.NotifyCurrentCellDirty(true);
            return grid;
        }

        [Fact]
        public void AnEditLeftOpenInTheGridIsKeptOnItsOwnSheet()
        {
            Ui.Run(form =>
            {
                WorkbookView input = Ui.Get<WorkbookView>(form, "InputWS");
                IWorkbook model = Ui.Get<WorkbookView>(form, "VirtualInputWS").ActiveWorkbook;
                Ui.Call(form, "ToggleShellfish", form, EventArgs.Empty);
                // With shellfish live, sheet 1 of the input view stores into model sheet 2.
                input.ActiveSheet = input.ActiveWorkbook.Worksheets[1];
                Type(input, 4, 2, "2,500").EndEdit();   // a number typed with its thousands separator, as a spreadsheet takes it
                Type(input, 3, 1, "66").EndEdit();      // a click on the finfish switch takes the focus: the edit ends, then the click runs
                // After finfish becomes live, the same shown sheet maps to model sheet 3, as the
                // 77 below shows.
                Ui.Call(form, "ToggleFinfish", form, EventArgs.Empty);
                // DoEvents runs the queued handlers before the model is checked.
                Application.DoEvents();
                Assert.Equal(66.0, model.Worksheets[2].Cells[3, 1].Value);
                Assert.Equal(2500.0, model.Worksheets[2].Cells[4, 2].Value);

                // The drivers cell is captured here so it can be shown to be untouched later.
                object temperature = model.Worksheets[0].Cells[3, 1].Value;
                input.ActiveSheet = input.ActiveWorkbook.Worksheets[1];
                DataGridView grid = Type(input, 3, 1, "77");
                ((ToolStrip)input.Controls[1]).Items[0].PerformClick();        // the Drivers sheet button takes no focus
                // The toolbar button has already switched to the Drivers sheet before this commit,
                // yet 77 lands in model sheet 3 where it was typed and not in drivers sheet 0.
                grid.EndEdit();
                Application.DoEvents();
                Assert.Equal(77.0, model.Worksheets[3].Cells[3, 1].Value);
                Assert.Equal(temperature, model.Worksheets[0].Cells[3, 1].Value);

                // The cell holds 1000/3 = 333.333…; retyping the shown text "333.3333333"
                // unchanged must keep the full value rather than the rounded one.
                input.ActiveWorkbook.Worksheets[0].Cells[4, 1].Value = 1000.0 / 3;
                grid = Type(input, 4, 1, "333.3333333");   // a cell opened and left as it shows keeps its full value
                grid.EndEdit();
                Assert.Equal(1000.0 / 3, model.Worksheets[0].Cells[4, 1].Value);
            });
        }

        [Fact]
        public void IntertidalCultureSwitchesLiveFinfishOff()
        {
            Ui.Run(form =>
            {
                // Shellfish is live on trestles, then finfish becomes live, which leaves shellfish
                // on.
                Ui.Call(form, "ToggleShellfish", form, EventArgs.Empty);
                Ui.Get<RadioButton>(form, "RBTrestles").Checked = true;
                Ui.Call(form, "ToggleFinfish", form, EventArgs.Empty);
                // Checking intertidal turns finfish off and makes shellfish live again. It also
                // hides the finfish panel and outputs tab and disables the finfish switch.
                Ui.Get<CheckBox>(form, "CBIntertidal").Checked = true;

                Assert.Equal(0, Ui.Get<int>(form, "FinfishModelState"));
                Assert.Equal(2, Ui.Get<int>(form, "ShellfishModelState"));
                Assert.False(Ui.Get<Panel>(form, "PanelFinfish").Visible);
                Assert.False(Ui.Get<TabControl>(form, "TCFARM").TabPages.Contains(Ui.Get<TabPage>(form, "TabFinfishOutputs")));
                Assert.False(Ui.Get<Button>(form, "TabSwitchFinfish").Enabled);
            });
        }

        [Fact]
        public void FarmLayoutRewritesEachDensitySheet()
        {
            Ui.Run(form =>
            {
                // With 3 boxes and width 60, rows 2 to 4 of each of sheets 1 to 5 get a label
                // ending " 1" to " 3" and 60 × 50 / 3 = 1000 in column 2.
                Ui.Get<NumericUpDown>(form, "NUDNumberOfBoxes").Value = 3;
                Ui.Get<NumericUpDown>(form, "NUDWidth").Value = 60;
                IWorkbook densities = Ui.Get<WorkbookView>(form, "VirtualInputWS").ActiveWorkbook;
                for (int sheet = 1; sheet < 6; sheet++)
                {
                    IWorksheet ws = densities.Worksheets[sheet];
                    for (int box = 1; box <= 3; box++)
                    {
                        Assert.EndsWith(" " + box, ws.Cells[box + 1, 0].Text);
                        Assert.Equal(60.0 * 50.0 / 3, (double)ws.Cells[box + 1, 2].Value, 6);
                    }
                    // Row 5 stays blank, so no box beyond the third is written.
                    Assert.Equal("", ws.Cells[5, 0].Text);
                }
            });
        }
    }
}
