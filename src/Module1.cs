using System;
using System.Reflection;
using System.Windows.Forms;
using FARM;
#pragma warning disable 1591

static class Module1
{
	[STAThread]
	internal static int Main(string[] args)
	{
		Application.EnableVisualStyles();
		Application.SetCompatibleTextRenderingDefault(false);
		Application.Run(new Form1());
		return 0;
	}

	// user32's GetAsyncKeyState, for the keys FARM asks about (Ctrl and Alt): bit 0x8000 while the key is down
	internal static short GetAsyncKeyState(int vKey)
	{
		Keys modifier = (vKey == (int)Keys.ControlKey) ? Keys.Control : (vKey == (int)Keys.Menu) ? Keys.Alt : Keys.None;
		return (modifier != Keys.None && (Control.ModifierKeys & modifier) == modifier) ? unchecked((short)0x8000) : (short)0;
	}

	// user32's SendMessage: the message goes to the control's own window procedure
	internal static int SendMessage(IntPtr hWnd, uint Msg, uint wParam, int lParam)
	{
		Control control = Control.FromHandle(hWnd);
		if (control == null) return 0;
		object[] args = { Message.Create(hWnd, (int)Msg, new IntPtr(wParam), new IntPtr(lParam)) };
		typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, args);
		return ((Message)args[0]).Result.ToInt32();
	}
}
