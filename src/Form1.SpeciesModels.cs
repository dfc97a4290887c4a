/*
 * Builds single-entry model catalogues for shrimp, seaweed and deposit feeders and fills each
 * species combo box from its catalogue. It also picks each group's default model by a fixed code
 * and lays out the virtual input and save-table workbooks. Each FillXModelNames call must precede
 * the matching FillXModelComboBox, which reads the array it creates. The SetDefault methods copy
 * the matching entry's species sheet name and harvest weight into the form fields and the
 * harvest-weight control. Both workbook builders leave six sheets named from the same six captions
 * and cleared.
 */
using System.Windows.Forms;

namespace FARM
{
   public partial class Form1 : Form
   {
      /// <summary>
      /// Every entry is blanked first, and only indices with a switch case are filled. Raising
      /// MaxShrimpModelNames without adding a case produces blank entries, which the combo box
      /// skips.
      /// </summary>
      private void FillShrimpModelNames()
      {
         MaxShrimpModelNames = 1;

         CLIFARMShrimpModelArray = new CLIFARMShrimpModels[MaxShrimpModelNames];

         for (int i = 0; i < MaxShrimpModelNames; ++i)
         {
            CLIFARMShrimpModelArray[i] = new CLIFARMShrimpModels();

            CLIFARMShrimpModelArray[i].CBModelName = "";
            CLIFARMShrimpModelArray[i].CBModelEnglishName = "";
            CLIFARMShrimpModelArray[i].CBSpeciesName = "";
            CLIFARMShrimpModelArray[i].CBSpeciesSheetName = "";
            CLIFARMShrimpModelArray[i].CBHintName = "";
            // Code -9999 stays on any unfilled entry, and it differs from the code
            // SetDefaultShrimpModel looks for, so such an entry is never chosen as the default.
            CLIFARMShrimpModelArray[i].CBModelCode = -9999;
            CLIFARMShrimpModelArray[i].CBHarvestWeight = -1.0E+6;

            switch (i)
            {
               case 0:
                  CLIFARMShrimpModelArray[i].CBModelName = SGWhiteShrimpCaption;
                  CLIFARMShrimpModelArray[i].CBModelEnglishName = "White shrimp";
                  CLIFARMShrimpModelArray[i].CBSpeciesName = SGWhiteShrimpCaption;
                  CLIFARMShrimpModelArray[i].CBSpeciesSheetName = SGWhiteShrimpCaption;
                  CLIFARMShrimpModelArray[i].CBHintName = SGWhiteShrimpCaption + " (Litopenaeus vannamei)";
                  // SetDefaultShrimpModel looks for code 10003, so this entry supplies the default
                  // sheet name and the 12.0 harvest weight.
                  CLIFARMShrimpModelArray[i].CBModelCode = 10003;
                  CLIFARMShrimpModelArray[i].CBHarvestWeight = 12.0;
                  break;
            }
         }
      }

      private void FillShrimpModelComboBox()
      {
         var i = 0;
         string CBItemName = null;
         string CBHint = null;

      // Clearing first means a refill replaces the list rather than adding duplicates.
      CBShrimpSpecies.Items.Clear();
      CBShrimpSpecies.Text = "";

      for( i = 0; i < MaxShrimpModelNames; ++i)
      {
         // Entries with an empty name are skipped, so only filled catalogue entries are listed.
         if( CLIFARMShrimpModelArray[i].CBModelName != "" )
     {
       CBShrimpSpecies.Items.Add( CLIFARMShrimpModelArray[i].CBModelName );
     }
      }
      // This reads the first listed item; if no entry has a name, the list is empty and the Items
      // indexer throws.
      CBItemName = CBShrimpSpecies.Items[ 0 ].ToString();

      for( i = 0; i < MaxShrimpModelNames; ++i)
      {
         // Finds the catalogue index of the first listed name; with duplicate names the break
         // keeps the lowest index. That index becomes ShrimpSpeciesItemIndex and supplies the
         // tooltip hint.
         if( CBItemName == CLIFARMShrimpModelArray[i].CBModelName )
     {
       ShrimpSpeciesItemIndex = i;
       CBHint = CLIFARMShrimpModelArray[i].CBHintName;
       break;
     }
      }
      
      GenericToolTip.SetToolTip( CBShrimpSpecies, CBHint );
      }

      private void FillSeaweedModelNames()
      {
         // Same scheme as the shrimp catalogue: one entry, with every other index left blank.
         MaxSeaweedModelNames = 1;

         CLIFARMSeaweedModelArray = new CLIFARMSeaweedModels[MaxSeaweedModelNames];

         for (int i = 0; i < MaxSeaweedModelNames; ++i)
         {
            CLIFARMSeaweedModelArray[i] = new CLIFARMSeaweedModels();

            CLIFARMSeaweedModelArray[i].CBModelName = "";
            CLIFARMSeaweedModelArray[i].CBModelEnglishName = "";
            CLIFARMSeaweedModelArray[i].CBSpeciesName = "";
            CLIFARMSeaweedModelArray[i].CBSpeciesSheetName = "";
            CLIFARMSeaweedModelArray[i].CBHintName = "";
            CLIFARMSeaweedModelArray[i].CBModelCode = -9999;
            CLIFARMSeaweedModelArray[i].CBHarvestWeight = -1.0E+6;

            switch (i)
            {
               case 0:
                  CLIFARMSeaweedModelArray[i].CBModelName = SGWingedKelpCaption;
                  CLIFARMSeaweedModelArray[i].CBModelEnglishName = "Winged kelp";
                  CLIFARMSeaweedModelArray[i].CBSpeciesName = SGWingedKelpCaption;
                  CLIFARMSeaweedModelArray[i].CBSpeciesSheetName = SGWingedKelpCaption;
                  CLIFARMSeaweedModelArray[i].CBHintName = SGWingedKelpCaption + " (Alaria esculenta)";
                  // SetDefaultSeaweedModel looks for code 3011, so this entry gives the default
                  // sheet name and the 250.0 harvest weight.
                  CLIFARMSeaweedModelArray[i].CBModelCode = 3011;
                  CLIFARMSeaweedModelArray[i].CBHarvestWeight = 250.0;
                  break;
            }
         }
      }

      private void FillSeaweedModelComboBox()
      {
         var i = 0;
         string CBItemName = null;
         string CBHint = null;

      CBSeaweedSpecies.Items.Clear();
      CBSeaweedSpecies.Text = "";

      for( i = 0; i < MaxSeaweedModelNames; ++i)
      {
         if( CLIFARMSeaweedModelArray[i].CBModelName != "" )
     {
       CBSeaweedSpecies.Items.Add( CLIFARMSeaweedModelArray[i].CBModelName );
     }
      }
      // As for shrimp, an empty list makes this throw; the hint comes from the first entry whose
      // name matches.
      CBItemName = CBSeaweedSpecies.Items[ 0 ].ToString();

      for( i = 0; i < MaxSeaweedModelNames; ++i)
      {
         if( CBItemName == CLIFARMSeaweedModelArray[i].CBModelName )
     {
       SeaweedSpeciesItemIndex = i;
       CBHint = CLIFARMSeaweedModelArray[i].CBHintName;
       break;
     }
      }
      
      GenericToolTip.SetToolTip( CBSeaweedSpecies, CBHint );
      }

      private void FillDepositFeederModelNames()
      {
         // Same scheme again, with one deposit-feeder entry.
         MaxDepositFeederModelNames = 1;

         CLIFARMDepositFeederModelArray = new CLIFARMDepositFeederModels[MaxDepositFeederModelNames];

         for (int i = 0; i < MaxDepositFeederModelNames; ++i)
         {
            CLIFARMDepositFeederModelArray[i] = new CLIFARMDepositFeederModels();

            CLIFARMDepositFeederModelArray[i].CBModelName = "";
            CLIFARMDepositFeederModelArray[i].CBModelEnglishName = "";
            CLIFARMDepositFeederModelArray[i].CBSpeciesName = "";
            CLIFARMDepositFeederModelArray[i].CBSpeciesSheetName = "";
            CLIFARMDepositFeederModelArray[i].CBHintName = "";
            CLIFARMDepositFeederModelArray[i].CBModelCode = -9999;
            CLIFARMDepositFeederModelArray[i].CBHarvestWeight = -1.0E+6;

            switch (i)
            {
               case 0:
                  CLIFARMDepositFeederModelArray[i].CBModelName = SGCaliforniaSeaCucumberCaption;
                  CLIFARMDepositFeederModelArray[i].CBModelEnglishName = "California sea cucumber";
                  CLIFARMDepositFeederModelArray[i].CBSpeciesName = SGCaliforniaSeaCucumberCaption;
                  CLIFARMDepositFeederModelArray[i].CBSpeciesSheetName = SGCaliforniaSeaCucumberCaption;
                  CLIFARMDepositFeederModelArray[i].CBHintName = SGCaliforniaSeaCucumberCaption + " (Parastichopus californicus)";
                  // Code 4001 is the one SetDefaultDepositFeederModel matches, taking its 200.0
                  // harvest weight.
                  CLIFARMDepositFeederModelArray[i].CBModelCode = 4001;
                  CLIFARMDepositFeederModelArray[i].CBHarvestWeight = 200.0;
                  break;
            }
         }
      }

      private void FillDepositFeederModelComboBox()
      {
         var i = 0;
         string CBItemName = null;
         string CBHint = null;

      CBDepositFeederSpecies.Items.Clear();
      CBDepositFeederSpecies.Text = "";

      for( i = 0; i < MaxDepositFeederModelNames; ++i)
      {
         if( CLIFARMDepositFeederModelArray[i].CBModelName != "" )
     {
       CBDepositFeederSpecies.Items.Add( CLIFARMDepositFeederModelArray[i].CBModelName );
     }
      }
      // Needs at least one named entry. The index of the first matching name becomes
      // DepositFeederSpeciesItemIndex.
      CBItemName = CBDepositFeederSpecies.Items[ 0 ].ToString();

      for( i = 0; i < MaxDepositFeederModelNames; ++i)
      {
         if( CBItemName == CLIFARMDepositFeederModelArray[i].CBModelName )
     {
       DepositFeederSpeciesItemIndex = i;
       CBHint = CLIFARMDepositFeederModelArray[i].CBHintName;
       break;
     }
      }
      
      GenericToolTip.SetToolTip( CBDepositFeederSpecies, CBHint );
      }

      private void SetDefaultShellfishModel()
      {
         ShellfishModelCode = 1010;

         // The loop has no break, so if several entries share code 1010 the last one wins. With no
         // match, the sheet name and harvest weight keep their earlier values and the control is
         // left untouched.
         for (int i = 0; i < MaxShellfishModelNames; ++i)
         {
            if (CLIFARMShellfishModelArray[i].CBModelCode == ShellfishModelCode)
            {
               ShellfishSpeciesSheetName = CLIFARMShellfishModelArray[i].CBSpeciesSheetName;
               ShellfishHarvestWeight = CLIFARMShellfishModelArray[i].CBHarvestWeight;
               // Setting Value outside the control's Minimum–Maximum range throws
               // ArgumentOutOfRangeException, and a changed Value raises ValueChanged.
               NUDShellfishHarvestWeight.Value = (decimal)ShellfishHarvestWeight;
            }
         }
      }

      private void SetDefaultFinfishModel()
      {
         FinfishModelCode = 2031;

         // Same lookup for finfish code 2031; the last match wins, and a missing one changes
         // nothing.
         for (int i = 0; i < MaxFinfishModelNames; ++i)
         {
            if (CLIFARMFinfishModelArray[i].CBModelCode == FinfishModelCode)
            {
               FinfishSpeciesSheetName = CLIFARMFinfishModelArray[i].CBSpeciesSheetName;
               FinfishHarvestWeight = CLIFARMFinfishModelArray[i].CBHarvestWeight;
               NUDFinfishHarvestWeight.Value = (decimal)FinfishHarvestWeight;
            }
         }
      }

      private void SetDefaultShrimpModel()
      {
         ShrimpModelCode = 10003;

         // Matches the 10003 entry built by FillShrimpModelNames, so FillShrimpModelNames must run
         // first.
         for (int i = 0; i < MaxShrimpModelNames; ++i)
         {
            if (CLIFARMShrimpModelArray[i].CBModelCode == ShrimpModelCode)
            {
               ShrimpSpeciesSheetName = CLIFARMShrimpModelArray[i].CBSpeciesSheetName;
               ShrimpHarvestWeight = CLIFARMShrimpModelArray[i].CBHarvestWeight;
               NUDShrimpHarvestWeight.Value = (decimal)ShrimpHarvestWeight;
            }
         }
      }

      private void SetDefaultSeaweedModel()
      {
         SeaweedModelCode = 3011;

         // Matches the 3011 entry from FillSeaweedModelNames and copies its 250.0 harvest weight
         // into the control.
         for (int i = 0; i < MaxSeaweedModelNames; ++i)
         {
            if (CLIFARMSeaweedModelArray[i].CBModelCode == SeaweedModelCode)
            {
               SeaweedSpeciesSheetName = CLIFARMSeaweedModelArray[i].CBSpeciesSheetName;
               SeaweedHarvestWeight = CLIFARMSeaweedModelArray[i].CBHarvestWeight;
               NUDSeaweedHarvestWeight.Value = (decimal)SeaweedHarvestWeight;
            }
         }
      }

      private void SetDefaultDepositFeederModel()
      {
         DepositFeederModelCode = 4001;

         // Matches the 4001 entry from FillDepositFeederModelNames, with the same last-match and
         // no-match rules.
         for (int i = 0; i < MaxDepositFeederModelNames; ++i)
         {
            if (CLIFARMDepositFeederModelArray[i].CBModelCode == DepositFeederModelCode)
            {
               DepositFeederSpeciesSheetName = CLIFARMDepositFeederModelArray[i].CBSpeciesSheetName;
               DepositFeederHarvestWeight = CLIFARMDepositFeederModelArray[i].CBHarvestWeight;
               NUDDepositFeederHarvestWeight.Value = (decimal)DepositFeederHarvestWeight;
            }
         }
      }
      private void BuildVirtualInputBook()
      {
      SpreadsheetGear.IWorksheet activeSheet;
      SpreadsheetGear.IWorkbook virtualWB = null;
      activeSheet = null;

      VirtualInputWS.GetLock();
      try
      {
         virtualWB = VirtualInputWS.ActiveWorkbook;
         // Deleting from the last index down keeps the remaining indexes valid while sheets are
         // removed, and stops before sheet 0, which is reused.
         for (int sw = virtualWB.Worksheets.Count-1; sw > 0; --sw)
         {
             virtualWB.Worksheets[sw].Delete();
         }

         activeSheet = virtualWB.Worksheets[0];
          activeSheet.Name = SGInputSheet1Caption;
          VirtualInputWS.ActiveSheet = activeSheet;
          VirtualInputWS.ActiveWorksheet.Cells.Clear();

          // After each Add, the sheet at the next index is named and cleared, giving six sheets
          // indexed 0 to 5 in caption order, with the last one left active.
          virtualWB.Worksheets.Add();

          activeSheet = virtualWB.Worksheets[1];
          VirtualInputWS.ActiveSheet = activeSheet;
          activeSheet.Name = SGInputSheet2Caption;
          VirtualInputWS.ActiveWorksheet.Cells.Clear();

          virtualWB.Worksheets.Add();

          activeSheet = virtualWB.Worksheets[2];
          VirtualInputWS.ActiveSheet = activeSheet;
          activeSheet.Name = SGInputSheet3Caption;
          VirtualInputWS.ActiveWorksheet.Cells.Clear();

          virtualWB.Worksheets.Add();
          activeSheet = virtualWB.Worksheets[3];
          VirtualInputWS.ActiveSheet = activeSheet;
          activeSheet.Name = SGInputSheet4Caption;
          VirtualInputWS.ActiveWorksheet.Cells.Clear();

          virtualWB.Worksheets.Add();

          activeSheet = virtualWB.Worksheets[4];
          VirtualInputWS.ActiveSheet = activeSheet;
          activeSheet.Name = SGInputSheet5Caption;
          VirtualInputWS.ActiveWorksheet.Cells.Clear();

          virtualWB.Worksheets.Add();

          activeSheet = virtualWB.Worksheets[5];
          VirtualInputWS.ActiveSheet = activeSheet;
          activeSheet.Name = SGInputSheet6Caption;
          VirtualInputWS.ActiveWorksheet.Cells.Clear();
      }
      finally
      {
         // The lock is released even if a rename or delete throws.
         VirtualInputWS.ReleaseLock();
      }
      }
      private void BuildSaveTableBook()
      {
      SpreadsheetGear.IWorksheet activeSheet;
      SpreadsheetGear.IWorkbook saveWB = null;
      activeSheet = null;

      SaveTableWS.GetLock();
      try
      {
         saveWB = SaveTableWS.ActiveWorkbook;
         // Same layout as the virtual input book, built on SaveTableWS; SetupGeneralData calls
         // this last.
         for (int sw = saveWB.Worksheets.Count-1; sw > 0; --sw)
         {
             saveWB.Worksheets[sw].Delete();
         }

         activeSheet = saveWB.Worksheets[0];
          activeSheet.Name = SGInputSheet1Caption;
          SaveTableWS.ActiveSheet = activeSheet;
          SaveTableWS.ActiveWorksheet.Cells.Clear();

          saveWB.Worksheets.Add();

          activeSheet = saveWB.Worksheets[1];
          SaveTableWS.ActiveSheet = activeSheet;
          activeSheet.Name = SGInputSheet2Caption;
          SaveTableWS.ActiveWorksheet.Cells.Clear();

          saveWB.Worksheets.Add();

          activeSheet = saveWB.Worksheets[2];
          SaveTableWS.ActiveSheet = activeSheet;
          activeSheet.Name = SGInputSheet3Caption;
          SaveTableWS.ActiveWorksheet.Cells.Clear();

          saveWB.Worksheets.Add();
          activeSheet = saveWB.Worksheets[3];
          SaveTableWS.ActiveSheet = activeSheet;
          activeSheet.Name = SGInputSheet4Caption;
          SaveTableWS.ActiveWorksheet.Cells.Clear();

          saveWB.Worksheets.Add();

          activeSheet = saveWB.Worksheets[4];
          SaveTableWS.ActiveSheet = activeSheet;
          activeSheet.Name = SGInputSheet5Caption;
          SaveTableWS.ActiveWorksheet.Cells.Clear();

          saveWB.Worksheets.Add();

          activeSheet = saveWB.Worksheets[5];
          SaveTableWS.ActiveSheet = activeSheet;
          activeSheet.Name = SGInputSheet6Caption;
          SaveTableWS.ActiveWorksheet.Cells.Clear();
      }
      finally
      {
         // Released in finally so that a failure part way leaves the workbook unlocked.
         SaveTableWS.ReleaseLock();
      }
      }
   }
}
