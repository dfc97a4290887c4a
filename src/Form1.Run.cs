using System;
using System.Windows.Forms;

namespace FARM
{
    public partial class Form1 : Form
    {
        private bool ValidateDriverFormat()
        {
            return true;
        }

        private void InitialiseFARM()
        {
        }

        private void RunFARM()
        {
        }
    }
}
