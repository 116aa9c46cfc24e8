/*
 * Drives the Load HEX and Save Update File menu items through real file dialogs and checks what
 * the form reports or writes. Record builds Intel HEX lines, and each test writes them to a
 * temporary file. Ui.AnswerFileDialog arms a timer that will fill in and accept the next dialog.
 * Only then is the menu item clicked, because the click blocks inside the modal dialog until the
 * timer answers it.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace UniversalLoader.Tests
{
    /// <summary>
    /// Jobs 7 and 8: Program > Load HEX... and Program > Save Update File..., through the real dialogs.
    /// </summary>
    public class FileTests
    {
        private static string Record(int address, int type, byte[] data)
        {
            // The record bytes are the count, the address high and low bytes, the type, then the
            // data. The checksum is the low byte of the negated sum, so Record(0, 1, empty) sums
            // to 1 and ends in FF.
            byte[] record = new byte[] { (byte)data.Length, (byte)(address >> 8), (byte)address, (byte)type }.Concat(data).ToArray();
            return ":" + string.Concat(record.Select(b => b.ToString("X2"))) + ((byte)-record.Sum(b => b)).ToString("X2") + "\r\n";
        }

        [Fact]
        public void LoadHexConvertsTheFirstSegmentOfTheChosenFile()
        {
            // 128 bytes, a multiple of 64, so an extra zero frame follows; the record after the
            // type 04 record lies in another segment and is left out.
            byte[] data = Enumerable.Repeat((byte)0x5A, 16).ToArray();
            string hex = string.Concat(Enumerable.Range(0, 8).Select(i => Record(i * 16, 0, data)))
                + Record(0, 4, new byte[] { 0x00, 0x01 }) + Record(0x100, 0, data) + Record(0, 1, new byte[0]);
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".hex");
            File.WriteAllText(path, hex);

            using (var form = new TCP_Server_Client_Bootloader.UniversalLoader())
            {
                form.Show();
                RichTextBox info = Ui.Field<RichTextBox>(form, "infotxt");
                info.Text = "";
                Ui.AnswerFileDialog(path);
                Ui.Field<ToolStripMenuItem>(form, "hexToolStripMenuItem").PerformClick();
                // Two 64-byte frames plus the extra zero frame give 3 × 68 = 204.
                Assert.Equal("\rFile Size: 128\rConverting to update...\rUpdate Size: 204", info.Text);

                // 64000 bytes, within the 16-bit range, whose 1001 frames outgrow 64 KB.
                File.WriteAllText(path, string.Concat(Enumerable.Range(0, 4000).Select(i => Record(i * 16, 0, data))));
                info.Text = "";
                Ui.AnswerFileDialog(path);
                Ui.Field<ToolStripMenuItem>(form, "hexToolStripMenuItem").PerformClick();
                // 4000 records of 16 bytes make 64000 bytes, which is 1000 frames plus the extra
                // one, so 1001 × 68 = 68068.
                Assert.Equal("\rFile Size: 64000\rConverting to update...\rUpdate Size: 68068", info.Text);
            }
            File.Delete(path);
        }

        [Fact]
        public void SaveUpdateFileWritesEachFrameFollowedByAColon()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".update");
            using (var form = new TCP_Server_Client_Bootloader.UniversalLoader())
            {
                form.Show();
                Ui.AnswerFileDialog(path);
                Ui.Field<ToolStripMenuItem>(form, "updateFileToolStripMenuItem").PerformClick();

                byte[] frames = Ui.Field<byte[]>(form, "binarydata");
                // Each byte becomes two upper-case hex digits, and a colon follows every 68th
                // byte. The 272 bytes made at start give 544 digits and four colons.
                string expected = string.Concat(frames.Select((b, i) => b.ToString("X2") + (i % 68 == 67 ? ":" : "")));
                Assert.Equal(expected, File.ReadAllText(path));
            }
            File.Delete(path);
        }
    }
}
