/*
 * Programs a device over a serial port with a firmware image taken from Intel HEX text, either
 * embedded in the assembly or chosen by the user. The constructor and the Load HEX handler parse
 * data records into a 64 KB image, trim trailing zero bytes, and rebuild binarydata as 68-byte
 * frames of 64 data bytes plus a big-endian block address and checksum. The write handlers send
 * the second frame, and each 'K' reply makes ClientMessageHandler send the next one, with frame 0
 * sent last. Replies arrive on the serial port's event thread, so UI updates go through Invoke,
 * while bin_pointer, readend and blocksize are shared between that thread and the UI thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using System.IO.Ports;

namespace TCP_Server_Client_Bootloader
{
    /// <summary>
    /// Tool for programming 
    /// </summary>
    public partial class UniversalLoader : Form
    {
        private Socket _clientsocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        private Socket _serversocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        private List<Socket> _clientsockets = new List<Socket>();
        private UniversalLoader refer;
        /// <summary>
        /// SetWrite and SetRead build both timers as disabled 5-second one-shots. StartWrite and
        /// StartRead make them repeat, and the Stop methods return them to the one-shot disabled
        /// state.
        /// </summary>
        private System.Timers.Timer write;
        private System.Timers.Timer read;

        // number of commands to retry
        private uint retry_address;
        private ushort retry_len;

        // HEX offset
        private uint offset;
        /// <summary>
        /// End of the framed data in bytes. Once bin_pointer reaches it, the next 'K' reply sends
        /// the frame at address 0.
        /// </summary>
        private uint readend;
        /// <summary>
        /// Bytes per frame sent by each WriteUpdate call. The write handlers set it to 68 to match
        /// the frames the loaders build.
        /// </summary>
        private uint blocksize;

        private byte[] _buffer = new byte[1024];
        /// <summary>
        /// Receive buffer reused by every DataReceived event. Only its first byte is examined.
        /// </summary>
        private byte[] cbuffer = new byte[1024];
        /// <summary>
        /// After either loader runs, this holds the framed update rather than the raw image, so its
        /// length is a multiple of 68.
        /// </summary>
        private byte[] binarydata = null;
        /// <summary>
        /// Read position into binarydata. WriteUpdate sets it to the requested address and leaves
        /// it just past the frame it sent, which is where the next 'K' reply continues.
        /// </summary>
        private uint bin_pointer = 0;
        private uint binarylen = 0;
        private byte[] sendbuffer = new byte[1024];
        private uint binaryhash = 0;
        private string filename = "";
        private byte[] firmware = new byte[65536 * 4];
        public bool client = false;
        public bool server = false;
        public bool verify = true;
        public bool serial = false;
        public bool save_ready = false;
        public bool userdownload = false;
        public bool dashboardrx = false;

        private string updatefile = "";

        public bool torture = false;
        /// <summary>
        /// msgrxed counts replies handled. msgtxed counts SendData calls made from either thread.
        /// </summary>
        public uint msgrxed = 0;
        public uint msgtxed = 0;
        public uint uptime = 0;
        public uint downtime = 0;
        public uint settime = 0;
        public uint dashtime = 0;
        public uint uploads = 0;
        /// <summary>
        /// When true, WriteUpdate sends each byte as two uppercase ASCII hex digits, doubling the
        /// bytes on the wire.
        /// </summary>
        private bool hexed = false;

        private string embeddedhex = ""; // string copy of hex array


        /// <summary>
        /// Constructor for applicaiton
        /// Get list of COM ports
        /// 
        /// Access hard coded HEX program
        /// </summary>
        public UniversalLoader()
        {
            InitializeComponent();
            // Write Update stays disabled until the device reports 'S' in ClientMessageHandler.
            writeHEXToolStripMenuItem.Enabled = false;
            connectToolStripMenuItem2.Enabled = true;
            disconnectToolStripMenuItem1.Enabled = false;
            SetWrite();
            SetRead();
            toolStripComboBox1.Items.Clear();
            // Port names are read once here; clicking the combo box refreshes them.
            String[] ports = SerialPort.GetPortNames();
            toolStripComboBox1.Items.AddRange(ports);
            if (toolStripComboBox1.Items.Count > 0)
            {
                toolStripComboBox1.SelectedIndex = 0;
            }

            string resourceName = "UniversalLoader.GenStart_E.hex";

            // If no resource exists under this manifest name, the stream is null and the
            // StreamReader constructor throws, so the form is not created.
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            using (StreamReader reader = new StreamReader(stream))
            {
                embeddedhex = reader.ReadToEnd();
            }
            // Converts the embedded text so a write can start without loading a file. Load HEX
            // later replaces the result.
            LoadHex();
        }

        /// <summary>
        /// Setup read timer, used for waiting for response
        /// </summary>
        public void SetRead()
        {
            read = new System.Timers.Timer(5000);
            read.AutoReset = false;
            read.Enabled = false;
        }

        /// <summary>
        /// Setup the write timer, initialized to 5 seconds
        /// </summary>
        public void SetWrite()
        {
            write = new System.Timers.Timer(5000);
            write.AutoReset = false;
            write.Enabled = false;
        }

        /// <summary>
        /// Starts the asynchronous write method.
        /// </summary>
        public void StartWrite()
        {
            // With AutoReset true the timer fires every 5 seconds until StopWrite.
            write.AutoReset = true;
            write.Enabled = true;
        }

        /// <summary>
        /// Starts the asynchronous read method.
        /// </summary>
        public void StartRead()
        {
            read.AutoReset = true;
            read.Enabled = true;
        }

        /// <summary>
        /// Stops the asynchronous write method.
        /// </summary>
        public void StopWrite()
        {
            write.Stop();
            write.AutoReset = false;
            write.Enabled = false;
        }

        /// <summary>
        /// Stops the asynchronous read method.
        /// </summary>
        public void StopRead()
        {
            read.Stop();
            read.AutoReset = false;
            read.Enabled = false;
        }

        /// <summary>
        /// Display Error Message
        /// </summary>
        /// <param name="message"></param>
        private void ShowErrorDialog(string message)
        {
            MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void Form1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Runs on the serial event thread via SerialDataReady and acts only on buffer[0]. Controls
        /// are touched through Invoke because they belong to the UI thread.
        /// </summary>
        private void ClientMessageHandler(byte[] buffer)
        {
            // This local shadows the sendbuffer field and is the single 'C' byte echoed back to
            // the device.
            byte[] sendbuffer = { (byte)'C' };

            msgrxed++;
            switch (buffer[0])
            {
                case (byte)'K':
                    // With five frames (readend 340) and a start at 68, replies send the frames at
                    // 136, 204 and 272. When bin_pointer reaches 340, the next reply sends frame
                    // 0, after which bin_pointer is 68 again.
                    if (bin_pointer < readend)
                    {
                        // Each step adds blocksize to the bar, matching the Step the write
                        // handlers set.
                        progressBar1.Invoke(new Action(() => progressBar1.PerformStep()));
                        WriteUpdate(bin_pointer, (ushort)blocksize);
                    }
                    else
                    {
                        progressBar1.Invoke(new Action(() => progressBar1.PerformStep()));
                        WriteUpdate(0x0000, (ushort)blocksize);
                    }
                    break;

                case (byte)'F':
                    infotxt.Invoke(new Action(() => infotxt.Text = "Write Complete"));
                    break;

                case (byte)'E':
                    infotxt.Invoke(new Action(() => infotxt.Text = "Write Error"));
                    break;

                case (byte)'C':
                    infotxt.Invoke(new Action(() => infotxt.Text = "Bootloader Ready"));
                        SendData(sendbuffer, 1);
                    break;

                case (byte)'S':
                    infotxt.Invoke(new Action(() => infotxt.Text = "Ready to Program"));
                    // Write Update is enabled only once the device signals it is ready for frames.
                    menuStrip1.Invoke(new Action(() => writeHEXToolStripMenuItem.Enabled = true));
                    break;

                case (byte)'D':
                    break;
            }
        }

        /// <summary>
        /// Send data as a byte array
        /// Note: Does not end with NULL char
        /// </summary>
        /// <param name="buffer"></param>
        public void SendData(byte[] buffer, int length)
        {
            msgtxed++;
            // Writes synchronously from the start of buffer. Only length bytes are sent, even if
            // the array is longer.
            serialPort1.Write(buffer, 0, length);

        }

        /// <summary>
        /// Write one block of the update to the device, starting at the given address
        /// </summary>
        private void WriteUpdate(uint address, ushort len)
        {
            ushort index = 0;
            // Copies len bytes starting at address and sends them in one SendData call, leaving
            // bin_pointer at address + len. The caller must keep address + len within binarydata.
            bin_pointer = address;

            byte[] buffer;
            if(hexed)
            {
                // Hex mode needs two ASCII characters per byte, for example 0x3A becomes '3' and
                // 'A', so a 68-byte frame goes out as 136 bytes.
                buffer = new byte[len * 2];
            }
            else
            {
                buffer = new byte[len];
            }

            for (ushort i = 0; i < len; i++)
            {
                if (hexed)
                {
                    string hexOutput = binarydata[bin_pointer++].ToString("X2");
                    buffer[index++] = (byte)hexOutput[0];
                    buffer[index++] = (byte)hexOutput[1];
                }
                else
                    buffer[i] = binarydata[bin_pointer++];
            }
            SendData(buffer, buffer.Length);
        }

        /// <summary>
        /// Store hex string into binary array
        /// </summary>
        /// <param name="address">Address to program</param>
        /// <param name="len">Number of bytes to parse</param>
        /// <param name="hex">Input hex string</param>
        private void ParseStringToBinary(int address, int len, string hex)
        {
            // After its colon, a record holds the length in chars 0-1, the address in 2-5, the
            // type in 6-7 and data from char 8. Data byte k is therefore at chars 8+2k and 9+2k.
            // The trailing record checksum is not read, and address plus len must fit in
            // binarydata's 65535 bytes.
            int j = 0;
            for (int i = 0; i < len * 2; i+=2)
            {
                binarydata[address + j] = (byte)int.Parse(hex[i + 8].ToString() + hex[i + 9].ToString(), System.Globalization.NumberStyles.HexNumber);
                j++;
            }
        }

        private void LoadHex()
        {
            updatefile = "";

            ushort checksum = 0;
            ushort checksum_count = 0;
            ushort block_start = 0;
            // Starts at 0xFFFE, the last index of the 65535-byte image, for the trailing-zero
            // scan. It shadows the offset field.
            ushort offset = 0xFFFE;
            int eof = 0;
            byte last = 0;

            bool start = true;

            // The piece before the first colon sits at index 0, which the loop skips. Line breaks
            // stay at the end of each piece but are never parsed.
            string[] lines = embeddedhex.Split(':');
            binarydata = new byte[65535];

            for (ushort i = 1; i < lines.Length; i++)
            {
                // get length of block
                string templine = lines[i];
                ushort len = (ushort)UInt32.Parse(templine[0].ToString() + templine[1].ToString(), System.Globalization.NumberStyles.HexNumber);
                ushort pos = (ushort)UInt32.Parse(templine[2].ToString() + templine[3].ToString() + templine[4].ToString() + templine[5].ToString(), System.Globalization.NumberStyles.HexNumber);
                ushort tag = (ushort)UInt32.Parse(templine[6].ToString() + templine[7].ToString(), System.Globalization.NumberStyles.HexNumber);
                // After the first type 04 record, no later data record is stored, so only data
                // records before it reach the image. Other record types are skipped.
                if (tag == 0x04) start = false;
                if (tag == 0x00 && start)
                    ParseStringToBinary(pos, len, templine);
            }

            // Calculate the length of the binary array
            while (offset > 0 && last == 0)
            {
                // The loop stops after reading the first nonzero byte from the top, leaving offset
                // one below it. For example, a last nonzero byte at 0x0100 leaves offset 0x00FF,
                // and resizing to offset + 2 keeps 257 bytes. Trailing zero bytes of the program
                // are dropped along with the unused space, and an all-zero image keeps 2 bytes.
                last = binarydata[offset--];
            }

            // resize binary array
            Array.Resize<byte>(ref binarydata, offset + 2);
            binarylen = (uint)binarydata.Length;

            // Appends to whatever infotxt already shows.
            infotxt.Text += "File Size: " + binarylen;
            infotxt.Text += "\rConverting to update...";

            // Room for one frame per full or partial 64-byte block plus one more. For example, 257
            // bytes gives (4 + 1) * 68 = 340.
            byte[] updatebinary = new byte[(binarydata.Length / 64 + 1) * 68];
            offset = 0;

            for (; offset < binarydata.Length; offset++)
            {
                updatebinary[eof++] = binarydata[offset];
                // The sum wraps at 16 bits because checksum is a ushort.
                checksum += binarydata[offset];
                checksum_count++;
                if (checksum_count == 64)
                {
                    // Each full block is followed by its start address and then (sum XOR address),
                    // both big-endian. block_start advances by 64 each time: 0, 64, 128 and so on.
                    updatebinary[eof++] = (byte)(block_start >> 8);
                    updatebinary[eof++] = (byte)block_start;
                    checksum = (ushort)(checksum^block_start);
                    updatebinary[eof++] = (byte)(checksum >> 8);
                    updatebinary[eof++] = (byte)checksum;
                    checksum = 0;
                    checksum_count = 0;
                    block_start = (ushort)(offset+1);
                }
            }

            // Pads the last block with zeros, which don't change the sum, and adds its trailer.
            // When the image length is an exact multiple of 64, checksum_count is 0 here, so an
            // all-zero block with its trailer is still appended.
            if (checksum_count < 64)
            {
                while (checksum_count < 64)
                {
                    updatebinary[eof++] = 0x00;
                    checksum_count++;
                }
                updatebinary[eof++] = (byte)(block_start >> 8);
                updatebinary[eof++] = (byte)block_start;
                checksum = (ushort)(checksum ^ block_start);
                updatebinary[eof++] = (byte)(checksum >> 8);
                updatebinary[eof++] = (byte)checksum;
            }

            // Trims to the bytes written, then replaces binarydata with the frames, so binarylen
            // becomes the size the write handlers send.
            Array.Resize<byte>(ref updatebinary, eof);
            Array.Resize<byte>(ref binarydata, updatebinary.Length);
            Array.Copy(updatebinary, binarydata, updatebinary.Length);

            binarylen = (uint)binarydata.Length;
            infotxt.Text += "\rUpdate Size: " + binarylen;
        }

        /// <summary>
        /// Repeats LoadHex's conversion for a file the user picks, so both copies need the same
        /// changes to keep one frame layout. Cancelling the dialog leaves the previous binarydata
        /// in place.
        /// </summary>
        private void hexToolStripMenuItem_Click(object sender, EventArgs e)
        {
            updatefile = "";

            ushort checksum = 0;
            ushort checksum_count = 0;
            ushort block_start = 0;
            ushort offset = 0xFFFE;
            int eof = 0;
            byte last = 0;

            openFileDialog1.Filter = "HEX files (*.hex)|*.hex";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                bool start = true;
                // Keeps only the file name, not its path.
                filename = Path.GetFileName(openFileDialog1.FileName);
                string filetext = File.ReadAllText(openFileDialog1.FileName);

                string[] lines = filetext.Split(':');
                binarydata = new byte[65535];

                for (ushort i = 1; i < lines.Length; i++)
                {
                    // get length of block
                    string templine = lines[i];
                    ushort len = (ushort)UInt32.Parse(templine[0].ToString() + templine[1].ToString(), System.Globalization.NumberStyles.HexNumber);
                    ushort pos = (ushort)UInt32.Parse(templine[2].ToString() + templine[3].ToString() + templine[4].ToString() + templine[5].ToString(), System.Globalization.NumberStyles.HexNumber);
                    ushort tag = (ushort)UInt32.Parse(templine[6].ToString() + templine[7].ToString(), System.Globalization.NumberStyles.HexNumber);
                    if (tag == 0x04) start = false;
                    if (tag == 0x00 && start)
                        ParseStringToBinary(pos, len, templine);
                }

                // Calculate the length of the binary array
                while (offset > 0 && last == 0)
                {
                    last = binarydata[offset--];
                }

                // resize binary array
                Array.Resize<byte>(ref binarydata, offset + 2);
                binarylen = (uint)binarydata.Length;

                infotxt.Text += "\rFile Size: " + binarylen;
                infotxt.Text += "\rConverting to update...";

                byte[] updatebinary = new byte[(binarydata.Length / 64 + 1) * 68];
                offset = 0;

                for (; offset < binarydata.Length; offset++)
                {
                    updatebinary[eof++] = binarydata[offset];
                    checksum += binarydata[offset];
                    checksum_count++;
                    if (checksum_count == 64)
                    {
                        updatebinary[eof++] = (byte)(block_start >> 8);
                        updatebinary[eof++] = (byte)block_start;
                        checksum = (ushort)(checksum ^ block_start);
                        updatebinary[eof++] = (byte)(checksum >> 8);
                        updatebinary[eof++] = (byte)checksum;
                        checksum = 0;
                        checksum_count = 0;
                        block_start = (ushort)(offset + 1);
                    }
                }

                if (checksum_count < 64)
                {
                    while (checksum_count < 64)
                    {
                        updatebinary[eof++] = 0x00;
                        checksum_count++;
                    }
                    updatebinary[eof++] = (byte)(block_start >> 8);
                    updatebinary[eof++] = (byte)block_start;
                    checksum = (ushort)(checksum ^ block_start);
                    updatebinary[eof++] = (byte)(checksum >> 8);
                    updatebinary[eof++] = (byte)checksum;
                }

                Array.Resize<byte>(ref updatebinary, eof);
                Array.Resize<byte>(ref binarydata, updatebinary.Length);
                Array.Copy(updatebinary, binarydata, updatebinary.Length);

                // The result replaces the embedded image for later writes and for Save Update
                // File.
                binarylen = (uint)binarydata.Length;
                infotxt.Text += "\rUpdate Size: " + binarylen;
            }
        }

        /// <summary>
        /// Save the binary as an update file of hex text blocks
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void updateFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Rebuilt from binarydata on every click, before the dialog opens.
            updatefile = "";

            ushort frame_bytes = 0;

            // binarydata already holds the 68-byte frames that LoadHex built; this writes them as
            // hex text, with a colon after each frame.
            for (int i = 0; i < binarydata.Length; i++)
            {
                // For example, five frames (340 bytes) become 680 hex characters and five colons,
                // one after each frame including the last.
                updatefile += binarydata[i].ToString("X2");
                frame_bytes++;
                if (frame_bytes == 68)
                {
                    updatefile += ":";
                    frame_bytes = 0;
                }
            }

            saveFileDialog1.Filter = "Update files (*.update)|*.update";
            if (saveFileDialog1.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // File.Create overwrites any existing file. binarydata.Length is only the buffer size,
            // not the length written.
            FileStream fstream = File.Create(saveFileDialog1.FileName, binarydata.Length, FileOptions.None);
            StreamWriter sw = new StreamWriter(fstream);
            sw.Write(updatefile);
            // Closing the writer flushes it and closes the underlying FileStream.
            sw.Close();
        }

        /// <summary>
        /// Parse the hex string, and send the update to the Generation Pulse
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void writeToGenPulseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Starts at the offset field, which is 0 until a write handler sets it to 68; the
            // locals named offset in the loaders don't change it. hexed keeps its previous value.
            blocksize = 68;
            readend = binarylen;
            bin_pointer = 0;
            progressBar1.Visible = true;
            progressBar1.Minimum = (int)offset;
            progressBar1.Maximum = (int)(offset + binarylen);
            progressBar1.Value = (int)offset;
            progressBar1.Step = (int)blocksize;
            WriteUpdate(offset, (ushort)blocksize);
        }

        private void toolStripComboBox1_Click(object sender, EventArgs e)
        {

        }

        private void connectToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            try
            {
                if (toolStripComboBox1.Text == "")
                {
                    infotxt.Text = "\r\nSet Port!";
                }
                else
                {
                    serialPort1.PortName = toolStripComboBox1.Text;
                    // 9600 baud; all other port settings keep the SerialPort defaults. Unlike the
                    // _1 handler, this one leaves the Connect and Disconnect items unchanged.
                    serialPort1.BaudRate = 9600;
                    serialPort1.Open();
                    // Subscribed after Open. Each successful connect adds one handler, and
                    // Disconnect removes one.
                    serialPort1.DataReceived += new SerialDataReceivedEventHandler(SerialDataReady);
                    infotxt.Text = "\r\n" + toolStripComboBox1.Text + " Ready";
                    serial = true;
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                // Only UnauthorizedAccessException is caught; other exceptions from Open propagate
                // out of the handler.
                serial = false;
                infotxt.Text = "\r\nAccess Denied";
            }
        }

        private void SerialDataReady(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            // Demultiplex data received
            int rxed = serialPort1.Read(cbuffer, 0, cbuffer.Length);
            // Anything still queued after the read is discarded, so replies arriving together are
            // handled as one.
            serialPort1.DiscardInBuffer();
            // Bytes past rxed are left over from earlier reads, but ClientMessageHandler reads
            // only the first byte.
            ClientMessageHandler(cbuffer);
        }

        private void disconnectToolStripMenuItem1_Click(object sender, EventArgs e)
        {

        }

        private void writeUpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Sends raw frames, with the same start as the HEX write.
            hexed = false;
            blocksize = 68;
            // Starting at 68 sends the second frame first; frame 0 follows once bin_pointer
            // reaches readend.
            offset = 68;
            readend = binarylen;
            bin_pointer = 0;
            progressBar1.Visible = true;
            // The bar runs from offset to offset + binarylen, one blocksize step per acknowledged
            // frame.
            progressBar1.Minimum = (int)offset;
            progressBar1.Maximum = (int)(offset + binarylen);
            progressBar1.Value = (int)offset;
            progressBar1.Step = (int)blocksize;
            WriteUpdate(offset, (ushort)blocksize);
        }

        private void writeHEXToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same sequence as Write Binary, but each byte goes out as two hex characters.
            hexed = true;
            blocksize = 68;
            offset = 68;
            readend = binarylen;
            bin_pointer = 0;
            progressBar1.Visible = true;
            progressBar1.Minimum = (int)offset;
            progressBar1.Maximum = (int)(offset + binarylen);
            progressBar1.Value = (int)offset;
            progressBar1.Step = (int)blocksize;
            WriteUpdate(offset, (ushort)blocksize);
        }

        private void toolStripComboBox1_Click_1(object sender, EventArgs e)
        {
            // Re-reads the port names every time the combo box is clicked.
            toolStripComboBox1.Items.Clear();
            String[] ports = System.IO.Ports.SerialPort.GetPortNames();
            toolStripComboBox1.Items.AddRange(ports);
        }

        private void connectToolStripMenuItem2_Click_1(object sender, EventArgs e)
        {
            try
            {
                if (toolStripComboBox1.Text == "")
                {
                    infotxt.Text = "\r\nSet Port!";
                }
                else
                {
                    serialPort1.PortName = toolStripComboBox1.Text;
                    serialPort1.BaudRate = 9600;
                    serialPort1.Open();
                    serialPort1.DataReceived += new SerialDataReceivedEventHandler(SerialDataReady);
                    infotxt.Text = "\r\n" + toolStripComboBox1.Text + " Ready";
                    serial = true;
                    // Connect is disabled while the port is open, so this item can't reach a
                    // second Open, which SerialPort rejects on an open port.
                    connectToolStripMenuItem2.Enabled = false;
                    disconnectToolStripMenuItem1.Enabled = true;
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                serial = false;
                infotxt.Text = "\r\nAccess Denied";
            }
        }

        private void disconnectToolStripMenuItem1_Click_1(object sender, EventArgs e)
        {
            // Closes the port, then removes SerialDataReady. A new delegate for the same method
            // removes the earlier subscription because delegates compare by target and method.
            serialPort1.Close();
            serialPort1.DataReceived -= new SerialDataReceivedEventHandler(SerialDataReady);
            infotxt.Text = "\r\n" + toolStripComboBox1.Text + " Closed";
            connectToolStripMenuItem2.Enabled = true;
            disconnectToolStripMenuItem1.Enabled = false;
        }
    }
}
