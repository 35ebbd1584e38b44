using System.Drawing;
using System.IO;
using soldier;
using Xunit;

namespace Evlano.Tests
{
    public class BackgroundTests
    {
        /// <summary>
        /// A tile map with two groups of first-layer tiles (8-bit on page 10, direct colour on
        /// page 11) and one sprite tile: red at (-16,-16), blue (palette 1) at (0,0), green
        /// (direct) at (16,-16), white (sprite) at (-16,0).
        /// </summary>
        internal static byte[] TileMap()
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write(new byte[16]);                                        // offsets of parts 2 to 5
            foreach (ushort v in new ushort[] { 0, 0, 2, 0, 2, 1, 0x7FFF }) w.Write(v);  // groups: (type, first, count)
            uint part2 = (uint)ms.Position;
            Tile(w, -16, -16, 0, 0);
            Tile(w, 0, 0, 16, 1 << 6);                                    // palette 1
            Tile(w, 16, -16, 0, 0);
            uint part3 = (uint)ms.Position;
            w.Write((ushort)(10 | 1 << 7));                               // page 10, 8-bit
            w.Write((ushort)(11 | 2 << 7));                               // page 11, direct colour
            uint part4 = (uint)ms.Position;
            Tile(w, -16, 0, 32, 0);
            uint part5 = (uint)ms.Position;
            w.Write((ushort)(10 | 1 << 7)); w.Write((ushort)0);
            ms.Position = 0;
            w.Write(part2); w.Write(part3); w.Write(part4); w.Write(part5);
            return ms.ToArray();
        }

        private static void Tile(BinaryWriter w, short pX, short pY, byte pSrcX, ushort pClut)
        {
            w.Write(pX); w.Write(pY); w.Write(pSrcX); w.Write((byte)0); w.Write(pClut);
        }

        /// <summary>
        /// Two palettes (0: 1 red, 2 white; 1: 1 blue) and an image of pages 10 and 11, 32 rows:
        /// page 10 holds index 1 in columns 0-31 and index 2 in 32-47, page 11 green pixels.
        /// </summary>
        internal static byte[] Mim()
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms);
            w.Write((uint)(12 + 2 * 512)); w.Write((ushort)0); w.Write((ushort)480); w.Write((ushort)256); w.Write((ushort)2);
            ushort[] pal = new ushort[512];
            pal[1] = 0x001F; pal[2] = 0x7FFF; pal[256 + 1] = 0x7C00;
            foreach (ushort c in pal) w.Write(c);
            w.Write((uint)(12 + 256 * 32)); w.Write((ushort)640); w.Write((ushort)0); w.Write((ushort)128); w.Write((ushort)32);
            for (int row = 0; row < 32; row++)
            {
                byte[] line = new byte[256];
                for (int x = 0; x < 48; x++) line[x] = (byte)(x < 32 ? 1 : 2);
                for (int x = 128; x < 160; x += 2) { line[x] = 0xE0; line[x + 1] = 0x03; }
                w.Write(line);
            }
            return MadeField.Compress(ms.ToArray());
        }

        /// <summary>Sample field whose third PSX section is TileMap(), with Mim() beside it.</summary>
        internal static string WritePair(FF7ResourceManager pRes, string pDir, string pName)
        {
            MadeField field = MadeField.Sample(pRes);
            field.Sections.Add(new byte[4]);
            field.Sections.Add(TileMap());
            File.WriteAllBytes(Path.Combine(pDir, pName + ".MIM"), Mim());
            return field.Write(Path.Combine(pDir, pName + ".DAT"));
        }

        [Fact]
        public void MadeFieldAndMimMakeTheBackgroundPicture()
        {
            FF7FieldManager manager = new FF7FieldManager(@"data\AsciiTable.xml");
            string dir = MadeField.NewFolder();
            try
            {
                string file = WritePair(manager.Resources, dir, "TEST");
                manager.LoadScriptFromFile(file, false);
                manager.GetMessages(false);
                manager.LoadInformationsMIM(file.Replace(".DAT", ".MIM"));
                Bitmap bmp = manager.MakeImage();

                Assert.Equal(new Size(48, 32), bmp.Size);
                Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), bmp.GetPixel(0, 0).ToArgb());
                Assert.Equal(Color.FromArgb(0, 0, 255).ToArgb(), bmp.GetPixel(31, 31).ToArgb());
                Assert.Equal(Color.FromArgb(0, 255, 0).ToArgb(), bmp.GetPixel(47, 15).ToArgb());
                Assert.Equal(Color.FromArgb(255, 255, 255).ToArgb(), bmp.GetPixel(0, 16).ToArgb());
                Assert.Equal(0, bmp.GetPixel(32, 16).A);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
