/*
 * Xunit tests cover round trips of message text, LZSS packing and unpacking, a hand-built LZSS
 * stream, and a table file that does not exist; the text test uses one static resource manager
 * loaded from a relative XML path.
 */
using System.IO;
using soldier;
using Xunit;

namespace Evlano.Tests
{
    public class ResourceTests
    {
        /// <summary>
        /// The table path is relative, so the tests need the data folder under the working
        /// directory.
        /// </summary>
        private static readonly FF7ResourceManager Res = new FF7ResourceManager(eAsciiTable.FIELD, @"data\AsciiTable.xml");

        [Fact]
        public void MessageBytesDecodeAndEncodeBack()
        {
            // "Hi", the red colour (FE D4), Cloud's name, an unknown byte, the end byte
            string codes = "\x28\x49\xFE\xD4\xEA\x5F\xFF";
            string text = Res.DecodeString(codes);
            Assert.Equal("Hi{RED}{CLOUD}[0x5F]{END}", text);
            // Encoding the decoded text must give back the exact input bytes, including the
            // unknown byte written as [0x5F].
            Assert.Equal(codes, Res.EncodeString(text));
        }

        [Fact]
        public void LzssRoundTripsThroughDecompress()
        {
            byte[] data = new byte[5000];
            // Most bytes are i / 50, giving runs of 50 equal values that compress well; every 37th
            // byte breaks a run.
            for (int i = 0; i < data.Length; i++) data[i] = (byte)((i % 37 == 0) ? i * 7 : i / 50);
            byte[] packed = MadeField.Compress(data);
            // 5000 bytes must pack into fewer than 2500.
            Assert.True(packed.Length < data.Length / 2);
            Assert.Equal(data, FF7FieldManager.Decompress(packed).ToArray());
        }

        [Fact]
        public void HandMadeLzssSampleDecodes()
        {
            // Flags 0x0F: four literals "ABCD", then a reference to ring offset 0xFEE ("ABCD"
            // written there first), length 2 + 3 = 5: "ABCDA".
            byte[] payload = { 0x0F, (byte)'A', (byte)'B', (byte)'C', (byte)'D', 0xEE, 0xF2 };
            MemoryStream output = new MemoryStream();
            // The returned count must match the nine bytes written.
            Assert.Equal(9, FF7ResourceManager.DecodeLZSS(payload, output));
            Assert.Equal("ABCDABCDA", System.Text.Encoding.ASCII.GetString(output.ToArray()));
        }

        [Fact]
        public void MissingTableFileThrows()
        {
            // Any exception type passes.
            Assert.ThrowsAny<System.Exception>(() => new FF7FieldManager(@"data\NoSuchTable.xml"));
        }
    }
}
