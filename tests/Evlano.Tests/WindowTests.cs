/*
 * Tests window file handling: FF7WindowManager loading, changing and saving the font picture and
 * width sections; FrmWindow saving widths; and saving into a made disc image. Files are built from
 * fixed sections with MadeDisc.GzipSections. Every check reloads them with a fresh manager, so
 * only what was written to disk counts.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using soldier;
using Xunit;

namespace Evlano.Tests
{
    public class WindowTests
    {
        /// <summary>
        /// 64 bytes with values 0, 3, 6 up to 189, used as section 0, which must come back
        /// unchanged.
        /// </summary>
        private static readonly byte[] Graphics = Enumerable.Range(0, 64).Select(i => (byte)(i * 3)).ToArray();
        /// <summary>
        /// 16 widths cycling from 4 to 8: index 3 is 7 and index 5 is 4, so the 9 and 12 written
        /// later differ from them.
        /// </summary>
        private static readonly byte[] Widths = Enumerable.Range(0, 16).Select(i => (byte)(4 + i % 5)).ToArray();

        /// <summary>A TIM: 8-byte header, CLUT block (16 colours), picture block of 64 bytes.</summary>
        private static byte[] Tim(byte pClut, byte pPicture)
        {
            MemoryStream ms = new MemoryStream();
            ms.Write(new byte[] { 0x10, 0, 0, 0, 0x08, 0, 0, 0 }, 0, 8);
            ms.Write(new byte[] { 44, 0, 0, 0, 0, 0, 0xE0, 0x01, 16, 0, 1, 0 }, 0, 12);
            // 32 bytes counting up from pClut, so two TIMs differ in this block only when pClut
            // differs.
            for (int i = 0; i < 32; i++) ms.WriteByte((byte)(pClut + i));
            ms.Write(new byte[] { 76, 0, 0, 0, 0x80, 0x03, 0, 0, 16, 0, 4, 0 }, 0, 12);
            // 64 bytes counting up from pPicture, which end the result; 0xC0 + 63 is 255, so no
            // value used here wraps.
            for (int i = 0; i < 64; i++) ms.WriteByte((byte)(pPicture + i));
            return ms.ToArray();
        }

        private static byte[] MadeWindow()
        {
            // A copy of Widths is passed, so the shared array stays the expected value whatever is
            // done with the section.
            return MadeDisc.GzipSections(new[] { Graphics, Tim(0x10, 0x40), (byte[])Widths.Clone() }, new[] { 0, 0, 1 });
        }

        [Fact]
        public void FontAndWidthsChangedAsFrmWindowDoesReadBack()
        {
            string dir = MadeField.NewFolder();
            try
            {
                string file = Path.Combine(dir, "window.bin");
                File.WriteAllBytes(file, MadeWindow());
                FF7WindowManager win = new FF7WindowManager(@"data\AsciiTable.xml");
                win.Load(file);
                // Insert font: the old font's header and CLUT, the new file's picture.
                StrFont font = win.GetFont();
                // Replacing section 1 makes the next GetFont return the new picture.
                win.Sections[1] = Tim(0xA0, 0xC0);
                font.picData = win.GetFont().picData;
                win.SetFont(font);
                win.SaveFile();
                // Save font width
                win.Sections[2][3] = 9;
                win.Sections[2][5] = 12;
                win.SaveFile();

                FF7WindowManager again = new FF7WindowManager(@"data\AsciiTable.xml");
                again.Load(file);
                // The old CLUT 0x10 with the new picture 0xC0: what a font insert keeps from each.
                byte[] expected = Tim(0x10, 0xC0);
                Assert.Equal(expected, again.Sections[1]);
                Assert.Equal(expected.Skip(expected.Length - 64), again.GetFont().picData);
                byte[] widths = (byte[])Widths.Clone();
                widths[3] = 9;
                widths[5] = 12;
                Assert.Equal(widths, again.Sections[2]);
                // The graphics section is untouched by both saves.
                Assert.Equal(Graphics, again.Sections[0]);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void FrmWindowSavesOnlyTheLoadedFilesWidthsAndRefusesAWidthThatIsNoByte()
        {
            string dir = MadeField.NewFolder();
            MadeField.KeepingSettings(delegate
            {
                string first = Path.Combine(dir, "first.bin"), second = Path.Combine(dir, "second.bin");
                // All 16 widths in the second file are 6, unlike the first file's 4-to-8 cycle.
                byte[] widths = Enumerable.Repeat((byte)6, 16).ToArray();
                File.WriteAllBytes(first, MadeWindow());
                File.WriteAllBytes(second, MadeDisc.GzipSections(new[] { Graphics, Tim(0x10, 0x40), widths }, new[] { 0, 0, 1 }));
                // A fresh manager reads the second file on each call, so only saved widths are
                // seen.
                Func<byte[]> saved = delegate { FF7WindowManager win = new FF7WindowManager(@"data\AsciiTable.xml"); win.Load(second); return win.Sections[2]; };
                using (FrmMain main = new FrmMain())
                using (FrmWindow form = new FrmWindow())
                {
                    main.Show();
                    form.Show(main);
                    Application.DoEvents();
                    Action<string> load = delegate(string pFile)
                    {
                        // The file dialog is cancelled, so the path in the box is loaded.
                        OptionsTests.Find<TextBox>(form, "tbPathFile").Text = pFile;
                        // Any box the click raises is closed, so the click returns.
                        OptionsTests.ClosingBoxes(() => OptionsTests.Find<Button>(form, "btnPathFile").PerformClick());
                        OptionsTests.Find<RadioButton>(form, "rbPathFile").Checked = true;
                    };
                    DataGridView grid = OptionsTests.Find<DataGridView>(form, "dgvWin2");
                    Button edit = OptionsTests.Find<Button>(form, "btnEditWin2"), save = OptionsTests.Find<Button>(form, "btnSaveWin2");

                    // Widths shown for the first file, then the second loaded and saved unedited.
                    load(first);
                    // The grid now holds the first file's widths.
                    edit.PerformClick();
                    load(second);
                    // Saving unedited after loading the second file must write that file's own
                    // widths, not the ones left in the grid from the first.
                    save.PerformClick();
                    Assert.Equal(widths, saved());

                    // A width past 255 after a good one: nothing is taken, nothing saved.
                    edit.PerformClick();
                    // Row 0 gets a valid width, and the next line gives row 1 the value 256, one
                    // past the byte maximum of 255.
                    grid.Rows[0].Cells[1].Value = "9";
                    grid.Rows[1].Cells[1].Value = "256";
                    // Exactly one box must come up when saving.
                    Assert.Single(OptionsTests.ClosingBoxes(() => save.PerformClick()));
                    edit.PerformClick();
                    // Editing again shows row 0 still at 6, so the good value entered before the
                    // bad one was not kept either.
                    Assert.Equal("6", grid.Rows[0].Cells[1].Value.ToString());
                    Assert.Equal(widths, saved());
                }
            });
            Directory.Delete(dir, true);
        }

        [Fact]
        public void WindowSavedInAMadeImageMovesAndYamadaFollows()
        {
            string dir = MadeField.NewFolder();
            try
            {
                string image = Path.Combine(dir, "disc.bin");
                // A made image holding a 100-byte KERNEL.BIN and the window file.
                MadeDisc.Write(image, new[] { "KERNEL.BIN", "WINDOW.BIN" }, new[] { new byte[100], MadeWindow() });
                // WINDOW.BIN's record before any save, kept to compare with the record after the
                // move.
                uint[] before = MadeDisc.Record(image, "WINDOW.BIN");
                FF7WindowManager win = new FF7WindowManager(@"data\AsciiTable.xml");
                win.LoadFromIso(image);
                Assert.Equal(Widths, win.Sections[2]);
                // Graphics that no longer fit in the old sector, then new widths.
                byte[] graphics = new byte[3000];
                new Random(1).NextBytes(graphics);
                win.Sections[0] = graphics;
                win.SaveFileInIso();
                win.Sections[2][0] = 7;
                // This second save comes after the move, so it must write at the new place.
                win.SaveFileInIso();

                FF7WindowManager again = new FF7WindowManager(@"data\AsciiTable.xml");
                again.LoadFromIso(image);
                Assert.Equal(7, again.Sections[2][0]);
                Assert.Equal(graphics, again.Sections[0]);
                uint[] after = MadeDisc.Record(image, "WINDOW.BIN");
                // The first value of WINDOW.BIN's record changes, showing that the file moved.
                Assert.NotEqual(before[0], after[0]);
                // Yamada entry 1 must match the new WINDOW.BIN record.
                Assert.Equal(after, MadeDisc.YamadaEntry(image, 1));
                // Entry 0 must still match KERNEL.BIN's record, which did not move.
                Assert.Equal(MadeDisc.Record(image, "KERNEL.BIN"), MadeDisc.YamadaEntry(image, 0));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
