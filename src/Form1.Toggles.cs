/*
 * Handles group switching and several input controls on the form. Five groups (shellfish, finfish,
 * shrimp, seaweed and deposit feeders) each keep a ModelState of 0, 1 or 2 and a Code. A toggle
 * either raises its group to 2 after demoting another group at 2 down to 1, or, from 2, turns its
 * group off and re-toggles the groups still at 1. Toggles end in ManageScreens, which shows the
 * splash panel only while all states are 0. The other handlers turn a picked seeding date into a
 * day of the year, open a date picker from its picture box, set the aerator mode, copy check boxes
 * into flags and step the splash animation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FARM
{

	public partial class Form1 : Form
	{
		/// <summary>
		/// Holds one entry of a model list: display names, species and species-sheet names, a hint
		/// name, an integer model code and a harvest weight. The four classes below declare the
		/// same seven fields for the other groups.
		/// </summary>
		private class CLIFARMShrimpModels
		{
			public string CBModelName;
			public string CBModelEnglishName;
			public string CBSpeciesName;
			public string CBSpeciesSheetName;
			public string CBHintName;
			public int CBModelCode;
			public double CBHarvestWeight;
		}

		private class CLIFARMShellfishModels
		{
			public string CBModelName;
			public string CBModelEnglishName;
			public string CBSpeciesName;
			public string CBSpeciesSheetName;
			public string CBHintName;
			public int CBModelCode;
			public double CBHarvestWeight;
		}

		private class CLIFARMFinfishModels
		{
			public string CBModelName;
			public string CBModelEnglishName;
			public string CBSpeciesName;
			public string CBSpeciesSheetName;
			public string CBHintName;
			public int CBModelCode;
			public double CBHarvestWeight;
		}

		private class CLIFARMSeaweedModels
		{
			public string CBModelName;
			public string CBModelEnglishName;
			public string CBSpeciesName;
			public string CBSpeciesSheetName;
			public string CBHintName;
			public int CBModelCode;
			public double CBHarvestWeight;
		}

		private class CLIFARMDepositFeederModels
		{
			public string CBModelName;
			public string CBModelEnglishName;
			public string CBSpeciesName;
			public string CBSpeciesSheetName;
			public string CBHintName;
			public int CBModelCode;
			public double CBHarvestWeight;
		}

		//Form1 overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			// With disposing true, DisposeComponents runs first and base.Dispose(true) runs in
			// finally, so the base form is disposed even if DisposeComponents throws. With false,
			// only the base call runs.
			if (disposing)
			{
				try
				{
					this.DisposeComponents();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

		/// <summary>
		/// The first chain demotes the first other group it finds at state 2 down to 1 and calls
		/// its Show method with 1, so only the group being toggled can end at 2.
		/// </summary>
		private void ToggleShellfish(object sender, EventArgs e)
		{
			if (this.ShrimpModelState == 2)
			{
				this.ShrimpModelState = 1;
				this.ShowShrimp(1);
			}
			else
			{
				if (this.FinfishModelState == 2)
				{
					this.FinfishModelState = 1;
					this.ShowFinfish(1);
				}
				else
				{
					if (this.SeaweedModelState == 2)
					{
						this.SeaweedModelState = 1;
						this.ShowSeaweeds(1);
					}
					else
					{
						if (this.DepositFeederModelState == 2)
						{
							this.DepositFeederModelState = 1;
							this.ShowDepositFeeders(1);
						}
						
					}
				}
			}
			// From 0 or 1, the group is raised to 2 with ShellfishCode 1, then ShowShellfish(2)
			// and CopyVirtualToInputWS(2) run. Each group passes its own number to
			// CopyVirtualToInputWS: shrimp 1, shellfish 2, finfish 3, seaweed 4 and deposit
			// feeders 5.
			if (this.ShellfishModelState == 0 || this.ShellfishModelState == 1)
			{
				this.ShellfishModelState = 2;
				this.ShellfishCode = 1;
				if (this.ShrimpModelState == 2)
				{
					this.ShrimpModelState = 1;
					this.ShowShrimp(1);
				}
				else
				{
					if (this.FinfishModelState == 2)
					{
						this.FinfishModelState = 1;
						this.ShowFinfish(1);
					}
					else
					{
						if (this.SeaweedModelState == 2)
						{
							this.SeaweedModelState = 1;
							this.ShowSeaweeds(1);
						}
						else
						{
							if (this.DepositFeederModelState == 2)
							{
								this.DepositFeederModelState = 1;
								this.ShowDepositFeeders(1);
							}
							
						}
					}
				}
				this.ShowShellfish(2);
				this.CopyVirtualToInputWS(2);
			}
			else
			{
				// From 2, the group is switched off with state 0 and code 0. Each other group
				// still at 1 is then toggled in turn; each toggle raises its group to 2 and
				// demotes the previous one, so the last such group checked ends up at 2. For
				// example, with finfish and seaweed at 1, finfish is raised first, then seaweed's
				// toggle demotes finfish and seaweed ends at 2. These nested toggles find their
				// group at 1, so they never re-enter an off branch.
				this.ShellfishModelState = 0;
				this.ShellfishCode = 0;
				this.ShowShellfish(0);
				if (this.FinfishModelState == 1)
				{
					this.ToggleFinfish(0, EventArgs.Empty);
				}
				
				if (this.ShrimpModelState == 1)
				{
					this.ToggleShrimp(0, EventArgs.Empty);
				}
				
				if (this.SeaweedModelState == 1)
				{
					this.ToggleSeaweeds(0, EventArgs.Empty);
				}
				
				if (this.DepositFeederModelState == 1)
				{
					this.ToggleDepositFeeders(0, EventArgs.Empty);
				}
				
			}
			// ManageScreens runs after the states change, so the splash panel, tab control and run
			// button match the new sum.
			this.ManageScreens();
		}

		private void ToggleFinfish(object sender, EventArgs e)
		{
			// When UseIntertidalCulture is true, this toggle does nothing, not even ManageScreens.
			// A finfish group at 1 therefore stays at 1 even when another group's off branch calls
			// this method.
			if (!this.UseIntertidalCulture)
			{
				if (this.ShrimpModelState == 2)
				{
					this.ShrimpModelState = 1;
					this.ShowShrimp(1);
				}
				else
				{
					if (this.ShellfishModelState == 2)
					{
						this.ShellfishModelState = 1;
						this.ShowShellfish(1);
					}
					else
					{
						if (this.SeaweedModelState == 2)
						{
							this.SeaweedModelState = 1;
							this.ShowSeaweeds(1);
						}
						else
						{
							if (this.DepositFeederModelState == 2)
							{
								this.DepositFeederModelState = 1;
								this.ShowDepositFeeders(1);
							}
							
						}
					}
				}
				if (this.FinfishModelState == 0 || this.FinfishModelState == 1)
				{
					this.FinfishModelState = 2;
					// Finfish uses code 1001 when raised and 1000 when off, where shellfish uses 1
					// and 0.
					this.FinfishCode = 1001;
					if (this.ShrimpModelState == 2)
					{
						this.ShrimpModelState = 1;
						this.ShowShrimp(1);
					}
					else
					{
						if (this.ShellfishModelState == 2)
						{
							this.ShellfishModelState = 1;
							this.ShowShellfish(1);
						}
						else
						{
							if (this.SeaweedModelState == 2)
							{
								this.SeaweedModelState = 1;
								this.ShowSeaweeds(1);
							}
							else
							{
								if (this.DepositFeederModelState == 2)
								{
									this.DepositFeederModelState = 1;
									this.ShowDepositFeeders(1);
								}
								
							}
						}
					}
					this.ShowFinfish(2);
					this.CopyVirtualToInputWS(3);
				}
				else
				{
					this.FinfishModelState = 0;
					this.FinfishCode = 1000;
					this.ShowFinfish(0);
					if (this.ShellfishModelState == 1)
					{
						this.ToggleShellfish(0, EventArgs.Empty);
					}
					
					if (this.ShrimpModelState == 1)
					{
						this.ToggleShrimp(0, EventArgs.Empty);
					}
					
					if (this.SeaweedModelState == 1)
					{
						this.ToggleSeaweeds(0, EventArgs.Empty);
					}
					
					if (this.DepositFeederModelState == 1)
					{
						this.ToggleDepositFeeders(0, EventArgs.Empty);
					}
					
				}
				this.ManageScreens();
			}
		}

		private void ToggleShrimp(object sender, EventArgs e)
		{
			// Shrimp follows the finfish rules, including the UseIntertidalCulture guard, with
			// code 101 when raised, 100 when off, and CopyVirtualToInputWS(1).
			if (!this.UseIntertidalCulture)
			{
				if (this.FinfishModelState == 2)
				{
					this.FinfishModelState = 1;
					this.ShowFinfish(1);
				}
				else
				{
					if (this.ShellfishModelState == 2)
					{
						this.ShellfishModelState = 1;
						this.ShowShellfish(1);
					}
					else
					{
						if (this.SeaweedModelState == 2)
						{
							this.SeaweedModelState = 1;
							this.ShowSeaweeds(1);
						}
						else
						{
							if (this.DepositFeederModelState == 2)
							{
								this.DepositFeederModelState = 1;
								this.ShowDepositFeeders(1);
							}
							
						}
					}
				}
				if (this.ShrimpModelState == 0 || this.ShrimpModelState == 1)
				{
					this.ShrimpModelState = 2;
					this.ShrimpCode = 101;
					if (this.ShellfishModelState == 2)
					{
						this.ShellfishModelState = 1;
						this.ShowShellfish(1);
					}
					else
					{
						if (this.FinfishModelState == 2)
						{
							this.FinfishModelState = 1;
							this.ShowFinfish(1);
						}
						else
						{
							if (this.SeaweedModelState == 2)
							{
								this.SeaweedModelState = 1;
								this.ShowSeaweeds(1);
							}
							else
							{
								if (this.DepositFeederModelState == 2)
								{
									this.DepositFeederModelState = 1;
									this.ShowDepositFeeders(1);
								}
								
							}
						}
					}
					this.ShowShrimp(2);
					this.CopyVirtualToInputWS(1);
				}
				else
				{
					this.ShrimpModelState = 0;
					this.ShrimpCode = 100;
					this.ShowShrimp(0);
					if (this.ShellfishModelState == 1)
					{
						this.ToggleShellfish(0, EventArgs.Empty);
					}
					
					if (this.FinfishModelState == 1)
					{
						this.ToggleFinfish(0, EventArgs.Empty);
					}
					
					if (this.SeaweedModelState == 1)
					{
						this.ToggleSeaweeds(0, EventArgs.Empty);
					}
					
					if (this.DepositFeederModelState == 1)
					{
						this.ToggleDepositFeeders(0, EventArgs.Empty);
					}
					
				}
				this.ManageScreens();
			}
		}

		/// <summary>
		/// Seaweeds has no intertidal guard. Its codes are 10001 when raised and 10000 when off.
		/// </summary>
		private void ToggleSeaweeds(object sender, EventArgs e)
		{
			if (this.FinfishModelState == 2)
			{
				this.FinfishModelState = 1;
				this.ShowFinfish(1);
			}
			else
			{
				if (this.ShellfishModelState == 2)
				{
					this.ShellfishModelState = 1;
					this.ShowShellfish(1);
				}
				else
				{
					if (this.ShrimpModelState == 2)
					{
						this.ShrimpModelState = 1;
						this.ShowShrimp(1);
					}
					else
					{
						if (this.DepositFeederModelState == 2)
						{
							this.DepositFeederModelState = 1;
							this.ShowDepositFeeders(1);
						}
						
					}
				}
			}
			if (this.SeaweedModelState == 0 || this.SeaweedModelState == 1)
			{
				this.SeaweedModelState = 2;
				this.SeaweedCode = 10001;
				if (this.ShellfishModelState == 2)
				{
					this.ShellfishModelState = 1;
					this.ShowShellfish(1);
				}
				else
				{
					if (this.FinfishModelState == 2)
					{
						this.FinfishModelState = 1;
						this.ShowFinfish(1);
					}
					else
					{
						if (this.ShrimpModelState == 2)
						{
							this.ShrimpModelState = 1;
							this.ShowShrimp(1);
						}
						else
						{
							if (this.DepositFeederModelState == 2)
							{
								this.DepositFeederModelState = 1;
								this.ShowDepositFeeders(1);
							}
							
						}
					}
				}
				this.ShowSeaweeds(2);
				this.CopyVirtualToInputWS(4);
			}
			else
			{
				this.SeaweedModelState = 0;
				this.SeaweedCode = 10000;
				this.ShowSeaweeds(0);
				if (this.ShellfishModelState == 1)
				{
					this.ToggleShellfish(0, EventArgs.Empty);
				}
				
				if (this.FinfishModelState == 1)
				{
					this.ToggleFinfish(0, EventArgs.Empty);
				}
				
				if (this.ShrimpModelState == 1)
				{
					this.ToggleShrimp(0, EventArgs.Empty);
				}
				
				if (this.DepositFeederModelState == 1)
				{
					this.ToggleDepositFeeders(0, EventArgs.Empty);
				}
				
			}
			this.ManageScreens();
		}

		/// <summary>
		/// Deposit feeders have no intertidal guard, and use codes 20001 and 20000. The off branch
		/// re-toggles shellfish, finfish, shrimp and seaweed in that order, so seaweed wins when
		/// several are at 1.
		/// </summary>
		private void ToggleDepositFeeders(object sender, EventArgs e)
		{
			if (this.FinfishModelState == 2)
			{
				this.FinfishModelState = 1;
				this.ShowFinfish(1);
			}
			else
			{
				if (this.ShellfishModelState == 2)
				{
					this.ShellfishModelState = 1;
					this.ShowShellfish(1);
				}
				else
				{
					if (this.ShrimpModelState == 2)
					{
						this.ShrimpModelState = 1;
						this.ShowShrimp(1);
					}
					else
					{
						if (this.SeaweedModelState == 2)
						{
							this.SeaweedModelState = 1;
							this.ShowSeaweeds(1);
						}
						
					}
				}
			}
			if (this.DepositFeederModelState == 0 || this.DepositFeederModelState == 1)
			{
				this.DepositFeederModelState = 2;
				this.DepositFeederCode = 20001;
				if (this.ShellfishModelState == 2)
				{
					this.ShellfishModelState = 1;
					this.ShowShellfish(1);
				}
				else
				{
					if (this.FinfishModelState == 2)
					{
						this.FinfishModelState = 1;
						this.ShowFinfish(1);
					}
					else
					{
						if (this.ShrimpModelState == 2)
						{
							this.ShrimpModelState = 1;
							this.ShowShrimp(1);
						}
						else
						{
							if (this.SeaweedModelState == 2)
							{
								this.SeaweedModelState = 1;
								this.ShowSeaweeds(1);
							}
							
						}
					}
				}
				this.ShowDepositFeeders(2);
				this.CopyVirtualToInputWS(5);
			}
			else
			{
				this.DepositFeederModelState = 0;
				this.DepositFeederCode = 20000;
				this.ShowDepositFeeders(0);
				if (this.ShellfishModelState == 1)
				{
					this.ToggleShellfish(0, EventArgs.Empty);
				}
				
				if (this.FinfishModelState == 1)
				{
					this.ToggleFinfish(0, EventArgs.Empty);
				}
				
				if (this.ShrimpModelState == 1)
				{
					this.ToggleShrimp(0, EventArgs.Empty);
				}
				
				if (this.SeaweedModelState == 1)
				{
					this.ToggleSeaweeds(0, EventArgs.Empty);
				}
				
			}
			this.ManageScreens();
		}

		private void ManageScreens()
		{
			// The toggles only ever assign 0, 1 or 2, so the sum is 0 only when every group is
			// off. In that case the splash panel shows, the tab control hides and the run button
			// is disabled; any group at 1 or 2 reverses all three.
			int sum = this.ShellfishModelState + this.FinfishModelState + this.ShrimpModelState + this.SeaweedModelState + this.DepositFeederModelState;
			if (sum == 0)
			{
				this.PanelSplashScreen.Visible = true;
				this.TCFARM.Visible = false;
				this.RunFARMModel.Enabled = false;
			}
			else
			{
				this.PanelSplashScreen.Visible = false;
				this.TCFARM.Visible = true;
				this.RunFARMModel.Enabled = true;
			}
		}

		private void ShowShellfishInterfaceElements(bool state)
		{
			// GBCultureStructures follows state only when FarmGeography is 1. Geography 0 hides it
			// regardless of state, and any other value leaves it unchanged. The labels, spin boxes
			// and fouling check box below follow state directly.
			if (this.FarmGeography == 1)
			{
				this.GBCultureStructures.Visible = state;
			}
			else
			{
				if (this.FarmGeography == 0)
				{
					this.GBCultureStructures.Visible = false;
				}
				
			}
			this.LBLSTR.Visible = state;
			this.LBLNTR.Visible = state;
			this.LBLZ0.Visible = state;
			this.LBLCultureHeight.Visible = state;
			this.NUDSTR.Visible = state;
			this.NUDNTR.Visible = state;
			this.NUDZ0.Visible = state;
			this.NUDCultureHeight.Visible = state;
			this.CBSeaweedFouling.Visible = state;
		}

		/// <summary>
		/// Turns the date chosen in one of the five seeding pickers into a day of the year. It
		/// stores that day in the group's StartTime field and spin box, then swaps the picker back
		/// for its picture box. The sender must be one of the five pickers; the chain pairs it with
		/// its picture box.
		/// </summary>
		private void UpdateSeedingDay(object sender, EventArgs e)
		{
			PictureBox pictureBox = null;
			DateTimePicker dateTimePicker = null;
			if (object.ReferenceEquals(sender, this.DateTimePickerShellfish))
			{
				pictureBox = this.PBDateTimePickerShellfish;
				dateTimePicker = DateTimePickerShellfish;
			}
			else
			{
				if (object.ReferenceEquals(sender, this.DateTimePickerFinfish))
				{
					pictureBox = this.PBDateTimePickerFinfish;
					dateTimePicker = DateTimePickerFinfish;
				}
				else
				{
					if (object.ReferenceEquals(sender, this.DateTimePickerShrimp))
					{
						pictureBox = this.PBDateTimePickerShrimp;
						dateTimePicker = DateTimePickerShrimp;
					}
					else
					{
						if (object.ReferenceEquals(sender, this.DateTimePickerSeaweed))
						{
							pictureBox = this.PBDateTimePickerSeaweed;
							dateTimePicker = DateTimePickerSeaweed;
						}
						else
						{
							if (object.ReferenceEquals(sender, this.DateTimePickerDepositFeeder))
							{
								pictureBox = this.PBDateTimePickerDepositFeeder;
								dateTimePicker = DateTimePickerDepositFeeder;
							}
							
						}
					}
				}
			}
			DateTime date = dateTimePicker.Value;
			int day = date.Day;
			int month = date.Month;
			int year = date.Year;
			int leapFactor = 2;
			// Applies the Gregorian leap rule: a year divisible by 4 but not by 100, or divisible
			// by 400. A leap year uses factor 1, others factor 2.
			if (year % 4 == 0 && year % 100 != 0 || year % 100 == 0 && year % 400 == 0)
			{
				leapFactor = 1;
			}
			// Integer arithmetic gives the day number without a month table. month * 275 / 9 - 30
			// counts the days before the month as if February had 30 days, and (month + 9) / 12 is
			// 1 from March on, so the leap term removes the extra 2 or 1 days. For month 3, day 1
			// in a common year: 825 / 9 = 91, minus 2, plus 1, minus 30 = 60. In a leap year the
			// result is 61. Month 1, day 15 gives 30 - 0 + 15 - 30 = 15.
			int dayOfYear = (month * 275 / 9 - leapFactor * ((month + 9) / 12) + day - 30);
			if (object.ReferenceEquals(sender, this.DateTimePickerShellfish))
			{
				this.ShellfishStartTime = dayOfYear;
				this.NUDShellfishStart.Value = this.ShellfishStartTime;
			}
			else
			{
				if (object.ReferenceEquals(sender, this.DateTimePickerFinfish))
				{
					this.FinfishStartTime = dayOfYear;
					this.NUDFinfishStart.Value = this.FinfishStartTime;
				}
				else
				{
					if (object.ReferenceEquals(sender, this.DateTimePickerShrimp))
					{
						this.ShrimpStartTime = dayOfYear;
						this.NUDShrimpStart.Value = this.ShrimpStartTime;
					}
					else
					{
						if (object.ReferenceEquals(sender, this.DateTimePickerSeaweed))
						{
							this.SeaweedStartTime = dayOfYear;
							this.NUDSeaweedStart.Value = this.SeaweedStartTime;
						}
						else
						{
							if (object.ReferenceEquals(sender, this.DateTimePickerDepositFeeder))
							{
								this.DepositFeederStartTime = dayOfYear;
								this.NUDDepositFeederStart.Value = this.DepositFeederStartTime;
							}
							
						}
					}
				}
			}
			// Once the day is stored, the picker is hidden again and the picture box takes its
			// place.
			pictureBox.Visible = true;
			dateTimePicker.Visible = false;
		}

		/// <summary>
		/// Replaces a group's picture box with its date picker, then sends the picker two window
		/// messages through Module1.SendMessage at a point 10 pixels in from its right edge, at
		/// half its height. The sender must be one of the five picture boxes.
		/// </summary>
		private void ShowDateTimePicker(object sender, EventArgs e)
		{
			PictureBox pictureBox = null;
			DateTimePicker dateTimePicker = null;
			if (object.ReferenceEquals(sender, this.PBDateTimePickerShellfish))
			{
				pictureBox = this.PBDateTimePickerShellfish;
				dateTimePicker = this.DateTimePickerShellfish;
			}
			else
			{
				if (object.ReferenceEquals(sender, this.PBDateTimePickerFinfish))
				{
					pictureBox = this.PBDateTimePickerFinfish;
					dateTimePicker = this.DateTimePickerFinfish;
				}
				else
				{
					if (object.ReferenceEquals(sender, this.PBDateTimePickerShrimp))
					{
						pictureBox = this.PBDateTimePickerShrimp;
						dateTimePicker = this.DateTimePickerShrimp;
					}
					else
					{
						if (object.ReferenceEquals(sender, this.PBDateTimePickerSeaweed))
						{
							pictureBox = this.PBDateTimePickerSeaweed;
							dateTimePicker = this.DateTimePickerSeaweed;
						}
						else
						{
							if (object.ReferenceEquals(sender, this.PBDateTimePickerDepositFeeder))
							{
								pictureBox = this.PBDateTimePickerDepositFeeder;
								dateTimePicker = this.DateTimePickerDepositFeeder;
							}
							
						}
					}
				}
			}
			pictureBox.Visible = false;
			dateTimePicker.Visible = true;
			int x = dateTimePicker.Width - 10;
			int y = dateTimePicker.Height / 2;
			// Packs x into the low 16 bits and y into the high 16 bits. A 120 by 20 picker gives x
			// = 110 and y = 10, so position = 10 * 65536 + 110 = 655470.
			int position = x + y * 65536;
			IntPtr hwnd = dateTimePicker.Handle;

			Module1.SendMessage(hwnd, 513u, 1u, position);
			Module1.SendMessage(hwnd, 514u, 0u, position);
		}

		/// <summary>
		/// Sets a Fixed3D border on the picture box that raised the event, matched by reference
		/// among the shellfish, finfish, shrimp and seaweed boxes. SetNoBorder below sets the same
		/// box back to None.
		/// </summary>
		private void Set3DBorder(object sender, EventArgs e)
		{
			PictureBox pictureBox = null;
			if (object.ReferenceEquals(sender, this.PBDateTimePickerShellfish))
			{
				pictureBox = this.PBDateTimePickerShellfish;
			}
			else
			{
				if (object.ReferenceEquals(sender, this.PBDateTimePickerFinfish))
				{
					pictureBox = this.PBDateTimePickerFinfish;
				}
				else
				{
					if (object.ReferenceEquals(sender, this.PBDateTimePickerShrimp))
					{
						pictureBox = this.PBDateTimePickerShrimp;
					}
					else
					{
						if (object.ReferenceEquals(sender, this.PBDateTimePickerSeaweed))
						{
							pictureBox = this.PBDateTimePickerSeaweed;
						}
						
					}
				}
			}
			pictureBox.BorderStyle = BorderStyle.Fixed3D;
		}

		private void SetNoBorder(object sender, EventArgs e)
		{
			PictureBox pictureBox = null;
			if (object.ReferenceEquals(sender, this.PBDateTimePickerShellfish))
			{
				pictureBox = this.PBDateTimePickerShellfish;
			}
			else
			{
				if (object.ReferenceEquals(sender, this.PBDateTimePickerFinfish))
				{
					pictureBox = this.PBDateTimePickerFinfish;
				}
				else
				{
					if (object.ReferenceEquals(sender, this.PBDateTimePickerShrimp))
					{
						pictureBox = this.PBDateTimePickerShrimp;
					}
					else
					{
						if (object.ReferenceEquals(sender, this.PBDateTimePickerSeaweed))
						{
							pictureBox = this.PBDateTimePickerSeaweed;
						}
						
					}
				}
			}
			pictureBox.BorderStyle = BorderStyle.None;
		}

		/// <summary>
		/// The three radio buttons are kept exclusive by hand: the one that raised the event clears
		/// the other two. AeratorOperation becomes 100.0 for always, 0.0 for never, or TBAir's
		/// value for optimize. TBAir is read only at the moment optimize is chosen. PanelAerators
		/// is shown only while optimize is checked.
		/// </summary>
		private void ProcessAerators(object sender, EventArgs e)
		{
			if (object.ReferenceEquals(sender, this.RBUAAlways))
			{
				this.RBUAOptimize.Checked = false;
				this.RBUANever.Checked = false;
				this.AeratorOperation = 100.0;
			}
			else
			{
				if (object.ReferenceEquals(sender, this.RBUAOptimize))
				{
					this.RBUAAlways.Checked = false;
					this.RBUANever.Checked = false;
					this.AeratorOperation = this.TBAir.Value;
				}
				else
				{
					if (object.ReferenceEquals(sender, this.RBUANever))
					{
						this.RBUAAlways.Checked = false;
						this.RBUAOptimize.Checked = false;
						this.AeratorOperation = 0.0;
					}
					
				}
			}
			this.PanelAerators.Visible = this.RBUAOptimize.Checked;
		}

		/// <summary>
		/// Copies CBPrimaryProduction's checked state into EnablePrimaryProduction. ToggleDOGrowth
		/// below does the same for CBDOGrowth and EnableDOGrowthEffect.
		/// </summary>
		private void TogglePrimaryProduction(object sender, EventArgs e)
		{
			if (this.CBPrimaryProduction.Checked)
			{
				this.EnablePrimaryProduction = true;
			}
			else
			{
                this.EnablePrimaryProduction = false;
            }
        }

        private void ToggleDOGrowth(object sender, EventArgs e)
        {
            if (this.CBDOGrowth.Checked)
            {
                this.EnableDOGrowthEffect = true;
            }
            else
            {
                this.EnableDOGrowthEffect = false;
            }
        }

        private void ShowFlowRateHint(object sender, MouseEventArgs e)
		{
			ShowRateByVolume();
		}

		/// <summary>
		/// The key handler calls UpdateNUD before ShowRateByVolume; the mouse handler above calls
		/// only ShowRateByVolume.
		/// </summary>
		private void ShowKeyFlowRateHint(object sender, KeyEventArgs e)
		{
			UpdateNUD(sender, EventArgs.Empty);
			ShowRateByVolume();
		}

		private void GetMouseLocation(object sender, MouseEventArgs e)
		{
		}

        private void ScrollSplashScreen(object sender, MouseEventArgs e)
        {
        }

        private void FlipGeography(object sender, MouseEventArgs e)
		{
		}

		/// <summary>
		/// Each tick alternates the splash panel's position. With WallBounce true,
		/// SplashScreenScroll moves to BouncePosition and BouncePosition advances by
		/// BounceIncrement; otherwise it jumps to EndBounce. Y never changes. The timer stops only
		/// when BouncePosition equals EndBounce exactly. Starting at 0 with WallBounce true,
		/// increment 10 and end 30, X goes 0, 30, 10, 30, 20, 30, and the next tick disables the
		/// timer.
		/// </summary>
		private void BounceSplashScreen(object sender, EventArgs e)
		{
			if (BouncePosition != EndBounce)
			{
				if (this.WallBounce)
				{
					this.SplashScreenScroll.Location = new Point(this.BouncePosition, this.SplashScreenScroll.Location.Y);
					this.BouncePosition += this.BounceIncrement;
					this.WallBounce = false;
				}
				else
				{
					this.SplashScreenScroll.Location = new Point(this.EndBounce, this.SplashScreenScroll.Location.Y);
					this.WallBounce = true;
				}
				this.BounceTimer.Enabled = true;
			}
			else
			{
				this.BounceTimer.Enabled = false;
			}
		}

		private void ProcessScroll(object sender, EventArgs e)
		{
		}
	}
}
