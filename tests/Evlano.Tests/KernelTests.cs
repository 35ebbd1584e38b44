/*
 * Tests FF7KernelManager on a kernel built by hand: 27 sections gzipped by MadeDisc.GzipSections,
 * two of them text packed with back-references. Each test loads it from a file or from a disc
 * image made by MadeDisc, reads CommandDescr and BattleText, sets a section and saves. A second
 * manager then loads the result to compare; sections left alone must come back unchanged. A text
 * section larger than MaxSize must be refused without creating an output file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using soldier;
using Xunit;

namespace Evlano.Tests
{
    public class KernelTests
    {
        /// <summary>
        /// What CommandDescr decodes to: the second message comes from the back-reference and the
        /// third is empty.
        /// </summary>
        private static readonly string[] Descr = { "Attack{END}", "Attack all{END}", "{END}", "Magic{END}" };
        /// <summary>
        /// What BattleText decodes to; the bytes EA FF FF read back as {CLOUD}.
        /// </summary>
        private static readonly string[] Battle = { "Casting {CLOUD}!{END}", "Casting twice{END}" };

        /// <summary>Offsets, then the messages (one char per byte) as given.</summary>
        private static byte[] Section(int[] pOffsets, string pBytes)
        {
            // Offsets are byte positions from the section's start, so the first one equals twice
            // their count: with one message it is 2.
            MemoryStream ms = new MemoryStream();
            foreach (int offset in pOffsets) ms.Write(BitConverter.GetBytes((ushort)offset), 0, 2);
            foreach (char c in pBytes) ms.WriteByte((byte)c);
            // An odd length is padded with 0xFF so the section stays even.
            if (ms.Length % 2 != 0) ms.WriteByte(0xFF);
            return ms.ToArray();
        }

        /// <summary>
        /// 27 sections: 0-8 data, CommandDescr and BattleText packed by hand (the second message of
        /// each starts with a back-reference to the first), the other text sections one message.
        /// </summary>
        private static byte[][] MadeSections(FF7ResourceManager pRes)
        {
            byte[][] sections = new byte[27][];
            for (int i = 0; i < 27; i++)
                sections[i] = Section(new[] { 2 }, pRes.EncodeString("Name" + i + "{END}"));
            // Sections 0 to 8 are then replaced by six data bytes that differ per section.
            for (int i = 0; i < 9; i++)
                sections[i] = new byte[] { (byte)i, 0x80, 0xFF, 0xF9, 0x10, (byte)(i * 7) };
            // "Attack" at 8; at 15 F9 46 copies 6 bytes from 15-6-1 = 8; the empty message points at
            // the end byte before it.
            sections[(int)kernelSections.CommandDescr] = Section(new[] { 8, 15, 21, 22 },
                pRes.EncodeString("Attack{END}") + "\xF9\x46" + pRes.EncodeString(" all{END}Magic{END}"));
            // Spell code EA with its two operand bytes; at 17 F9 8C copies 8 bytes from 17-12-1 = 4.
            sections[(int)kernelSections.BattleText] = Section(new[] { 4, 17 },
                pRes.EncodeString("Casting ") + "\xEA\xFF\xFF" + pRes.EncodeString("!{END}") + "\xF9\x8C" + pRes.EncodeString("twice{END}"));
            // The other text sections keep their single Name message, which the first test checks
            // on CommandName.
            return sections;
        }

        private static byte[] MadeKernel(FF7ResourceManager pRes)
        {
            int[] numbers = new int[27];
            // The numbers run from 0 to 8 for the data sections and stay at 9 for every text
            // section; each goes into its section's 6-byte header.
            for (int i = 0; i < 27; i++) numbers[i] = Math.Min(i, 9);
            return MadeDisc.GzipSections(MadeSections(pRes), numbers);
        }

        private static List<string> Changed()
        {
            // Five messages against four: the section grows, and the empty third message is kept.
            return new List<string> { "Attack{END}", "Attack twice{END}", "{END}", "Magic{END}", "Attain all{END}" };
        }

        [Fact]
        public void MadeKernelReadsAsMadeAndRoundTripsThroughSaveFileAs()
        {
            string dir = MadeField.NewFolder();
            try
            {
                FF7KernelManager kernel = new FF7KernelManager(@"data\AsciiTable.xml");
                string file = Path.Combine(dir, "KERNEL.BIN");
                File.WriteAllBytes(file, MadeKernel(kernel.ResourceManager));
                kernel.LoadKernel(file);
                // Reading these back shows the hand-made back-references expand into the whole
                // text.
                Assert.Equal(Descr, kernel.GetSection(kernelSections.CommandDescr));
                Assert.Equal(Battle, kernel.GetSection(kernelSections.BattleText));

                kernel.SetSection(Changed(), kernelSections.CommandDescr);
                // Saved to a new path; the loaded file is left as it was.
                kernel.SaveFileAs(Path.Combine(dir, "NEW.BIN"));

                FF7KernelManager again = new FF7KernelManager(@"data\AsciiTable.xml");
                again.LoadKernel(Path.Combine(dir, "NEW.BIN"));
                Assert.Equal(Changed(), again.GetSection(kernelSections.CommandDescr));
                Assert.Equal(Battle, again.GetSection(kernelSections.BattleText));
                // An unedited text section, section 17 here, comes back unchanged.
                Assert.Equal(new[] { "Name17{END}" }, again.GetSection(kernelSections.CommandName));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
        [Fact]
        public void BattleTextSetInAMadeImageReadsBackAsSet()
        {
            string dir = MadeField.NewFolder();
            try
            {
                FF7KernelManager kernel = new FF7KernelManager(@"data\AsciiTable.xml");
                string image = Path.Combine(dir, "disc.bin");
                // KERNEL.BIN sits at sector 621, with YAMADA.BIN's index at sector 620 and a
                // directory record for each.
                MadeDisc.Write(image, new[] { "KERNEL.BIN" }, new[] { MadeKernel(kernel.ResourceManager) });
                kernel.LoadKernelFromIso(image);
                Assert.Equal(Battle, kernel.GetSection(kernelSections.BattleText));
                // Five messages where there were two, so both the section and the file grow.
                List<string> battle = new List<string> { "Casting {CLOUD}!{END}", "Casting {TIFA} twice{END}", "Casting all{END}", "Learned {TIFA}{END}", "Done{END}" };
                kernel.SetSection(battle, kernelSections.BattleText);
                // Writes into the image the kernel was loaded from.
                kernel.SaveFileInIso();

                FF7KernelManager again = new FF7KernelManager(@"data\AsciiTable.xml");
                again.LoadKernelFromIso(image);
                Assert.Equal(battle, again.GetSection(kernelSections.BattleText));
                Assert.Equal(Descr, again.GetSection(kernelSections.CommandDescr));
                uint[] record = MadeDisc.Record(image, "KERNEL.BIN");
                // After the save, the directory record and YAMADA.BIN entry 0 must give the same
                // sector and size.
                Assert.Equal(record, MadeDisc.YamadaEntry(image, 0));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void TextSectionsLargerThanMaxSizeAreRefused()
        {
            string dir = MadeField.NewFolder();
            try
            {
                FF7KernelManager kernel = new FF7KernelManager(@"data\AsciiTable.xml");
                string file = Path.Combine(dir, "KERNEL.BIN");
                File.WriteAllBytes(file, MadeKernel(kernel.ResourceManager));
                kernel.LoadKernel(file);
                List<string> names = new List<string>();
                // Each name is 99 letters and an end byte, about 100 bytes plus a 2-byte offset.
                // So MaxSize / 100 + 1 names pass MaxSize: with a MaxSize of 1000, 11 names would
                // take about 1122 bytes.
                for (int i = 0; i < kernel.MaxSize / 100 + 1; i++) names.Add(new string('x', 99) + "{END}");
                kernel.SetSection(names, kernelSections.CommandName);
                Assert.Throws<FF7Exception>(() => kernel.SaveFileAs(Path.Combine(dir, "NEW.BIN")));
                // No NEW.BIN shows that the check runs before the file is created.
                Assert.False(File.Exists(Path.Combine(dir, "NEW.BIN")));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
