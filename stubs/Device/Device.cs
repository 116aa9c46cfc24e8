// Stand-in for the device's bootloader, on the far end of the serial line (a pseudo-terminal).
// Usage: mono Device.exe PORT IMAGEFILE
// It sends 'C' once a second until it reads a 'C', then 'S'. Then it reads frames of 136 ASCII hex
// characters (64 data bytes, the block address and the checksum, both big-endian) and answers
// each with one byte: 'E' for a bad checksum, 'K' for a good frame, whose data it keeps at that
// address, and 'F' when the frame at address 0 comes after others, once it has written the
// assembled image to IMAGEFILE.
using System;
using System.IO;
using System.IO.Ports;
using System.Text;

namespace Device
{
    /// <summary>
    /// The bootloader's side of the handshake and of the update transfer.
    /// </summary>
    public static class Device
    {
        private static void Main(string[] args)
        {
            SerialPort port = new SerialPort(args[0], 9600);
            port.Open();

            port.ReadTimeout = 1000;
            while (true)
            {
                port.Write("C");
                try
                {
                    if (port.ReadByte() == 'C')
                    {
                        break;
                    }
                }
                catch (TimeoutException)
                {
                }
            }
            port.Write("S");
            port.ReadTimeout = SerialPort.InfiniteTimeout;

            byte[] image = new byte[65536];
            int end = 0;
            int frames = 0;
            byte[] text = new byte[136];
            byte[] frame = new byte[68];
            while (true)
            {
                for (int read = 0; read < text.Length; )
                {
                    read += port.Read(text, read, text.Length - read);
                }
                int sum = 0;
                for (int i = 0; i < frame.Length; i++)
                {
                    frame[i] = Convert.ToByte(Encoding.ASCII.GetString(text, i * 2, 2), 16);
                    sum += i < 64 ? frame[i] : 0;
                }
                int address = frame[64] << 8 | frame[65];
                int checksum = frame[66] << 8 | frame[67];
                if (((sum & 0xFFFF) ^ address) != checksum)
                {
                    port.Write("E");
                    continue;
                }
                Array.Copy(frame, 0, image, address, 64);
                end = Math.Max(end, address + 64);
                if (address == 0 && frames > 0)
                {
                    byte[] assembled = new byte[end];
                    Array.Copy(image, assembled, end);
                    File.WriteAllBytes(args[1], assembled);
                    port.Write("F");
                    frames = 0;
                    end = 0;
                    Array.Clear(image, 0, image.Length);
                }
                else
                {
                    frames++;
                    port.Write("K");
                }
            }
        }
    }
}
