using System.Windows.Forms;
using Xunit;

namespace UniversalLoader.Tests
{
    /// <summary>
    /// Job 1: the window converts the embedded image into the update at start.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void StartShowsSizesAndFramesTheEmbeddedImage()
        {
            using (var form = new TCP_Server_Client_Bootloader.UniversalLoader())
            {
                string info = Ui.Field<RichTextBox>(form, "infotxt").Text;
                Assert.Contains("File Size: 200", info);
                Assert.Contains("Update Size: 272", info);

                // The placeholder holds the bytes 1..200; each frame is 64 data bytes, the block's
                // byte address and the sum XOR that address, both big-endian, the last one padded.
                byte[] frames = Ui.Field<byte[]>(form, "binarydata");
                Assert.Equal(272, frames.Length);
                for (int block = 0; block < 4; block++)
                {
                    int sum = 0;
                    for (int i = 0; i < 64; i++)
                    {
                        int position = block * 64 + i;
                        byte expected = (byte)(position < 200 ? position + 1 : 0);
                        Assert.Equal(expected, frames[block * 68 + i]);
                        sum += expected;
                    }
                    int address = block * 64;
                    int checksum = (sum & 0xFFFF) ^ address;
                    Assert.Equal(new byte[] { (byte)(address >> 8), (byte)address, (byte)(checksum >> 8), (byte)checksum },
                        new[] { frames[block * 68 + 64], frames[block * 68 + 65], frames[block * 68 + 66], frames[block * 68 + 67] });
                }
            }
        }
    }
}
