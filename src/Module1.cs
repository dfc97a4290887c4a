using System;
using System.Windows.Forms;
using FARM;
#pragma warning disable 1591

static class Module1
{
	[STAThread]
	internal static int main(string[] args)
	{
		int exitCode = 0;
		Application.EnableVisualStyles();
		Application.SetCompatibleTextRenderingDefault(false);
		Application.Run((Form)new Form1());
		exitCode = 0;
		return exitCode;
	}
}
