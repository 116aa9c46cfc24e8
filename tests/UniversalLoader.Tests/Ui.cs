using System;
using System.Diagnostics;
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
