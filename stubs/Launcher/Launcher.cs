// Stand-in for the .NET Framework's serial receive event. Mono's SerialPort never raises
// DataReceived: its internal OnDataReceived has no caller. This launcher loads the program's
// assembly, starts a background thread that raises the event for each open SerialPort held by the
// open forms whenever bytes are waiting, then runs the program's own entry point.
using System;
using System.Collections;
using System.IO.Ports;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Launcher
{
    /// <summary>
    /// Runs the program with a thread that raises SerialPort.DataReceived, as the Framework does.
    /// </summary>
    public static class Launcher
    {
        private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        private static Thread pump;

        [STAThread]
        private static void Main()
        {
            Assembly program = typeof(TCP_Server_Client_Bootloader.UniversalLoader).Assembly;
            StartPump();
            program.EntryPoint.Invoke(null, null);
        }

        /// <summary>
        /// Starts the background thread that raises DataReceived, once per process.
        /// </summary>
        public static void StartPump()
        {
            if (pump != null)
            {
                return;
            }
            pump = new Thread(Pump);
            pump.IsBackground = true;
            pump.Start();
        }

        private static void Pump()
        {
            MethodInfo raise = typeof(SerialPort).GetMethod("OnDataReceived", AnyInstance, null, new[] { typeof(SerialDataReceivedEventArgs) }, null);
            object args = Activator.CreateInstance(typeof(SerialDataReceivedEventArgs), AnyInstance, null, new object[] { SerialData.Chars }, null);
            while (true)
            {
                Thread.Sleep(10);
                try
                {
                    Form[] forms = new Form[Application.OpenForms.Count];
                    ((ICollection)Application.OpenForms).CopyTo(forms, 0);
                    foreach (Form form in forms)
                    {
                        foreach (FieldInfo field in form.GetType().GetFields(AnyInstance))
                        {
                            SerialPort port = field.GetValue(form) as SerialPort;
                            if (port != null && port.IsOpen && port.BytesToRead > 0)
                            {
                                raise.Invoke(port, new[] { args });
                            }
                        }
                    }
                }
                catch (Exception error)
                {
                    // A port closed or a form opened while it was being looked at: try again.
                    Console.Error.WriteLine(error);
                }
            }
        }
    }
}
