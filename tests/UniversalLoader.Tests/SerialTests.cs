/*
 * Drives the port, connection and update menu items over a socat pseudo-terminal pair, reading the
 * form's controls through Ui.Field. Open starts the launcher's pump before showing the form,
 * because the pump is what raises DataReceived here, and it finds ports by scanning the fields of
 * open forms. The device end is played either by the test itself, through a SerialPort with
 * five-second reads, or by Device.exe running as its own mono process. Ui.WaitFor pumps the
 * message loop, so the form's handlers can update the info box while a test waits.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace UniversalLoader.Tests
{
    /// <summary>
    /// Jobs 2 to 6: the port list, Connect, Disconnect, the bootloader handshake and Write Update,
    /// through the designer's menu items, over a pseudo-terminal pair.
    /// </summary>
    public class SerialTests
    {
        /// <summary>
        /// After its first call StartPump returns at once, so every test shares one pump thread.
        /// Show puts the form into Application.OpenForms, which is where the pump looks for open
        /// ports.
        /// </summary>
        private static TCP_Server_Client_Bootloader.UniversalLoader Open()
        {
            Launcher.Launcher.StartPump();
            var form = new TCP_Server_Client_Bootloader.UniversalLoader();
            form.Show();
            return form;
        }

        private static string Info(Form form)
        {
            return Ui.Field<RichTextBox>(form, "infotxt").Text;
        }

        /// <summary>
        /// The combo box text picks the port that the click will open. An empty text takes the Set
        /// Port! branch checked below.
        /// </summary>
        private static void Connect(Form form, string port)
        {
            Ui.Field<ToolStripComboBox>(form, "toolStripComboBox1").Text = port;
            Ui.Field<ToolStripMenuItem>(form, "connectToolStripMenuItem2").PerformClick();
        }

        [Fact]
        public void RefreshListsAPortMadeAfterStart()
        {
            // The process id makes the link path unique. Line is created after the form, so the
            // port does not yet exist when the form first fills its list.
            string port = "/dev/ttyUSB" + Process.GetCurrentProcess().Id;
            using (var form = Open())
            using (new Line(port))
            {
                ToolStripComboBox ports = Ui.Field<ToolStripComboBox>(form, "toolStripComboBox1");
                Assert.DoesNotContain(port, ports.Items.Cast<string>());
                // Clicking the combo box is what refreshes the list.
                ports.PerformClick();
                Assert.Contains(port, ports.Items.Cast<string>());
            }
        }

        [Fact]
        public void ConnectNeedsAPortThenOpensIt()
        {
            using (var form = Open())
            using (var line = new Line())
            {
                ToolStripMenuItem connect = Ui.Field<ToolStripMenuItem>(form, "connectToolStripMenuItem2");
                ToolStripMenuItem disconnect = Ui.Field<ToolStripMenuItem>(form, "disconnectToolStripMenuItem1");

                Connect(form, "");
                Assert.Equal("\r\nSet Port!", Info(form));
                Assert.True(connect.Enabled);
                Assert.False(disconnect.Enabled);

                Connect(form, line.ProgramEnd);
                Assert.Equal("\r\n" + line.ProgramEnd + " Ready", Info(form));
                Assert.True(Ui.Field<SerialPort>(form, "serialPort1").IsOpen);
                Assert.False(connect.Enabled);
                Assert.True(disconnect.Enabled);
            }
        }

        [Fact]
        public void DisconnectClosesThePort()
        {
            using (var form = Open())
            using (var line = new Line())
            {
                Connect(form, line.ProgramEnd);
                Ui.Field<ToolStripMenuItem>(form, "disconnectToolStripMenuItem1").PerformClick();
                Assert.Equal("\r\n" + line.ProgramEnd + " Closed", Info(form));
                Assert.False(Ui.Field<SerialPort>(form, "serialPort1").IsOpen);
                Assert.True(Ui.Field<ToolStripMenuItem>(form, "connectToolStripMenuItem2").Enabled);
                Assert.False(Ui.Field<ToolStripMenuItem>(form, "disconnectToolStripMenuItem1").Enabled);
            }
        }

        [Fact]
        public void HandshakeAnswersCAndEnablesWriteUpdateOnS()
        {
            using (var form = Open())
            using (var line = new Line())
            using (SerialPort device = line.OpenDevice())
            {
                ToolStripMenuItem writeUpdate = Ui.Field<ToolStripMenuItem>(form, "writeHEXToolStripMenuItem");
                Connect(form, line.ProgramEnd);
                // The device speaks first. The program answers with its own C, which the
                // five-second read below must see.
                device.Write("C");
                Ui.WaitFor(() => Info(form) == "Bootloader Ready", "Bootloader Ready");
                Assert.Equal('C', device.ReadByte());
                Assert.False(writeUpdate.Enabled);

                device.Write("S");
                Ui.WaitFor(() => Info(form) == "Ready to Program", "Ready to Program");
                Assert.True(writeUpdate.Enabled);
            }
        }

        [Fact]
        public void WriteUpdateSendsTheImageToTheDevice()
        {
            // GetTempFileName creates the file, so it is deleted here: the image file then appears
            // only when Device.exe writes it.
            string image = Path.GetTempFileName();
            File.Delete(image);
            string device = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Device.exe");
            using (var form = Open())
            using (var line = new Line())
            using (Process bootloader = Process.Start("mono", device + " " + line.DeviceEnd + " " + image))
            {
                try
                {
                    // The test writes nothing here, because Device.exe keeps sending C until the
                    // program answers and then sends S itself.
                    Connect(form, line.ProgramEnd);
                    Ui.WaitFor(() => Info(form) == "Ready to Program", "Ready to Program");
                    Ui.Field<ToolStripMenuItem>(form, "writeHEXToolStripMenuItem").PerformClick();
                    Ui.WaitFor(() => Info(form) == "Write Complete", "Write Complete");

                    // Device.exe sizes the file to the highest block address plus 64, so the 200
                    // embedded bytes arrive padded with 56 zeros to four 64-byte blocks.
                    byte[] expected = Enumerable.Range(1, 200).Select(i => (byte)i).Concat(new byte[56]).ToArray();
                    Assert.Equal(expected, File.ReadAllBytes(image));
                }
                finally
                {
                    // Device.exe loops forever reading frames, so it has to be killed.
                    bootloader.Kill();
                    File.Delete(image);
                }
            }
        }

        [Fact]
        public void WriteUpdateShowsTheDevicesError()
        {
            using (var form = Open())
            using (var line = new Line())
            using (SerialPort device = line.OpenDevice())
            {
                Connect(form, line.ProgramEnd);
                device.Write("S");
                Ui.WaitFor(() => Info(form) == "Ready to Program", "Ready to Program");
                Ui.Field<ToolStripMenuItem>(form, "writeHEXToolStripMenuItem").PerformClick();

                byte[] frame = new byte[136];
                // Read may return fewer bytes than asked for, so this loops until all 136 hex
                // characters of the first frame are in.
                for (int read = 0; read < frame.Length; )
                {
                    read += device.Read(frame, read, frame.Length - read);
                }
                Assert.StartsWith("4142", Encoding.ASCII.GetString(frame));
                // E is the device's answer to a bad checksum, as in Device.exe.
                device.Write("E");
                Ui.WaitFor(() => Info(form) == "Write Error", "Write Error");
            }
        }
    }
}
