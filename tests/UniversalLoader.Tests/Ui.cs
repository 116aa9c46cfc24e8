using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UniversalLoader.Tests
{
    /// <summary>
    /// Reaches the form's designer fields and waits with the message loop running, as the window does.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// A private field of the form, such as a designer control or the update buffer.
        /// </summary>
        public static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
        }

        /// <summary>
        /// Answers the next file dialog with the given path, as a person who types the file name and
        /// presses Open or Save; a dialog still open ten seconds later is closed.
        /// </summary>
        public static void AnswerFileDialog(string path)
        {
            Stopwatch clock = null;
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += (sender, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().ToArray().FirstOrDefault(form => form.Modal);
                if (dialog == null)
                {
                    if (clock != null)
                    {
                        timer.Dispose();
                    }
                    return;
                }
                if (clock == null)
                {
                    clock = Stopwatch.StartNew();
                    dialog.Controls.OfType<ComboBox>().First(box => box.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                    ((Button)dialog.AcceptButton).PerformClick();
                }
                else if (clock.Elapsed.TotalSeconds > 10)
                {
                    timer.Dispose();
                    dialog.Close();
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Pumps the message loop until the condition holds, failing after the given seconds.
        /// </summary>
        public static void WaitFor(Func<bool> condition, string what, int seconds = 15)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!condition())
            {
                if (clock.Elapsed.TotalSeconds > seconds)
                {
                    throw new TimeoutException("Timed out waiting for " + what);
                }
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }
    }
}
