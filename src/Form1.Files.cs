using System;
using System.Windows.Forms;

namespace FARM
{
    public partial class Form1 : Form
    {
        private void LoadDataFile()
        {
        }

        private void LoadLegacyDataFile()
        {
        }

        private void SaveDataFile()
        {
        }
    }
}
