/*
 * Gives the tests access to the form. Run builds, shows and disposes a form on its own STA thread
 * and rethrows any failure on the calling thread. Call, Get and Set reach private methods and
 * fields by reflection, and Sheet returns a worksheet of a named WorkbookView. CloseNextMessageBox
 * dismisses a message box from a timer. Test parallelization is disabled, so tests run one after
 * another.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FARM;
using SpreadsheetGear;
using SpreadsheetGear.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FARM.Tests
{
    // Windows Forms under Mono is not thread-safe: each test builds and drives its form on one STA thread of its own.
    internal static class Ui
    {
        public static void Run(Action<Form1> test)
        {
            Exception failure = null;
            Thread thread = new Thread(() =>
            {
                Form1 form = new Form1();
                try
                {
                    form.Show();        // Load: AdjustFARM builds the application as Module1.Main's Application.Run does
                    // DoEvents lets the messages queued by Show run before the test starts.
                    Application.DoEvents();
                    test(form);
                }
                catch (Exception e)
                {
                    // The failure is kept here because an exception cannot cross threads; it is
                    // rethrown after Join.
                    failure = e;
                }
                finally
                {
                    // The form is disposed on its own thread whether the test passed or failed.
                    form.Dispose();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null)
            {
                // The wrapper keeps the original exception as its inner exception and its message.
                throw new Exception(failure.Message, failure);
            }
        }

        public static object Call(Form1 form, string method, params object[] args)
        {
            MethodInfo info = typeof(Form1).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            try
            {
                return info.Invoke(form, args);
            }
            catch (TargetInvocationException e)
            {
                // Unwrapping lets a test see the handler's own exception rather than the
                // reflection wrapper.
                throw e.InnerException;
            }
        }

        public static IWorksheet Sheet(Form1 form, string view, int index)
        {
            return Get<WorkbookView>(form, view).ActiveWorkbook.Worksheets[index];
        }

        public static T Get<T>(Form1 form, string field)
        {
            // Only instance non-public fields are looked up.
            return (T)typeof(Form1).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        public static void Set(Form1 form, string field, object value)
        {
            typeof(Form1).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, value);
        }

        // Closes the next message box from a timer, so a test never waits on it; returns what it said.
        public static Func<string> CloseNextMessageBox()
        {
            string text = null;
            // A Forms timer ticks on the thread that creates it. Call this on the form's thread
            // before the code that shows the box, since the box blocks that thread.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form open in Application.OpenForms)
                {
                    // Any open form with a private msgbox_text field is treated as the message
                    // box.
                    FieldInfo message = open.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    if (message != null)
                    {
                        text = (string)message.GetValue(open);
                        timer.Stop();
                        open.Close();
                        return;
                    }
                }
            };
            timer.Start();
            // The returned function gives the box's text once a box has been closed, and null
            // before that.
            return () => text;
        }
    }
}
