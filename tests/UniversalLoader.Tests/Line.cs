using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Threading;

namespace UniversalLoader.Tests
{
    /// <summary>
    /// A serial cable: a socat pseudo-terminal pair, the program's end at the given path or in the
    /// temporary folder.
    /// </summary>
    internal sealed class Line : IDisposable
    {
        private readonly Process socat;

        public Line(string programEnd = null)
        {
            ProgramEnd = programEnd ?? Path.Combine(Path.GetTempPath(), "program-" + Guid.NewGuid().ToString("N"));
            DeviceEnd = Path.Combine(Path.GetTempPath(), "device-" + Guid.NewGuid().ToString("N"));
            socat = Process.Start("socat", "pty,raw,echo=0,link=" + ProgramEnd + " pty,raw,echo=0,link=" + DeviceEnd);
            for (int i = 0; i < 100 && !(File.Exists(ProgramEnd) && File.Exists(DeviceEnd)); i++)
            {
                Thread.Sleep(50);
            }
        }

        public string ProgramEnd { get; private set; }

        public string DeviceEnd { get; private set; }

        /// <summary>
        /// Opens the device's end as the bootloader would, with bounded reads.
        /// </summary>
        public SerialPort OpenDevice()
        {
            SerialPort device = new SerialPort(DeviceEnd, 9600);
            device.ReadTimeout = 5000;
            device.Open();
            return device;
        }

        public void Dispose()
        {
            socat.Kill();
            socat.WaitForExit();
            File.Delete(ProgramEnd);
            File.Delete(DeviceEnd);
        }
    }
}
