/*
 * Checks FF7FieldManager and FF7UpdateManager against sparse disc images built by MadeIso. Each
 * test works in its own temporary folder, which is deleted in finally. A field is loaded from the
 * image by name, its messages are edited and saved back, and a fresh manager reloads it. The test
 * also reads the directory record, the second table and FIELD.BIN's index straight from the image
 * to see that they agree. A field grown past one sector is moved to the image's end, and an
 * oversized field is refused before anything is written.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using soldier;
using Xunit;

namespace Evlano.Tests
{
    // FrmMain sends FF7UpdateManager's log to its own list: StartTests' form is disposed after
    // its test, so these tests run apart from it and send the log nowhere.
    public class IsoTests
    {
        public IsoTests()
        {
            // xUnit builds a new instance for every test, so the log is silenced before each one.
            FF7UpdateManager.WriteLogPrototype = delegate { };
        }

        [Fact]
        public void FieldSavedInImageLoadsBackWithTheEditedMessage()
        {
            FF7FieldManager manager = new FF7FieldManager(@"data\AsciiTable.xml");
            string dir = MadeField.NewFolder();
            try
            {
                // TEST.DAT takes sector 52000 and index entry 0; the loads below name it without
                // its extension.
                string iso = MadeIso.Make(Path.Combine(dir, "game.bin"), "TEST.DAT", MadeField.Sample(manager.Resources).Build());
                manager.LoadFromISO_ScriptOnly(iso, "TEST", false);
                List<string> messages = manager.GetMessages(false);
                // Replaces the third message, Bye., with a slightly longer one; the packed field
                // still fits where it was, so the save leaves it in place.
                messages[2] = "See you.{END}";
                manager.SetMessages(messages);
                manager.SaveInISO_ScriptOnly(iso);
                Assert.False(manager.FileMovedISO);
                // Saving writes game.frg beside the image; the oversize test checks that it stays
                // absent.
                Assert.True(File.Exists(Path.Combine(dir, "game.frg")));

                FF7FieldManager again = new FF7FieldManager(@"data\AsciiTable.xml");
                again.LoadFromISO_ScriptOnly(iso, "TEST", false);
                Assert.Equal("See you.{END}", again.GetMessages(false)[2]);
                Assert.Equal("Hello there!{END}", again.GetMessages(false)[0]);
                // The image keeps its length when nothing is moved.
                Assert.Equal(MadeIso.EndFat, new FileInfo(iso).Length);
                // the second table keeps FIELD.BIN's whole size, as the directory record does
                byte[] second = new byte[4];
                // 0x4F698 is four bytes into the table Make writes at 0x4F694, so it reads the
                // size stored after the sector.
                using (FileStream fs = File.OpenRead(iso)) { fs.Seek(0x4F698, SeekOrigin.Begin); fs.Read(second, 0, 4); }
                Assert.Equal(MadeIso.Record(iso, "FIELD.BIN")[1], System.BitConverter.ToUInt32(second, 0));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void FieldThatGrowsIsMovedAndFieldBinIndexFollows()
        {
            FF7FieldManager manager = new FF7FieldManager(@"data\AsciiTable.xml");
            string dir = MadeField.NewFolder();
            try
            {
                string iso = MadeIso.Make(Path.Combine(dir, "game.bin"), "TEST.DAT", MadeField.Sample(manager.Resources).Build());
                manager.LoadFromISO_ScriptOnly(iso, "TEST", false);
                List<string> messages = manager.GetMessages(false);
                // letters that do not repeat, so the compressed field passes one sector
                StringBuilder text = new StringBuilder();
                // A fixed-seed linear congruential generator gives the same 3000 letters on every
                // run, so the sizes checked below are repeatable.
                uint seed = 7;
                for (int i = 0; i < 3000; i++)
                {
                    seed = seed * 1103515245 + 12345;
                    // Bits 16 and up of the seed, taken modulo 26, pick a letter from a to z.
                    text.Append((char)('a' + (seed >> 16) % 26));
                }
                messages[0] = text + "{END}";
                manager.SetMessages(messages);
                manager.SaveInISO_ScriptOnly(iso);

                Assert.True(manager.FileMovedISO);
                uint[] record = MadeIso.Record(iso, "TEST.DAT");
                // 129291792 / 2352 = 54971, the first sector past the old image, where the moved
                // field must start.
                uint end = (uint)(MadeIso.EndFat / MadeIso.SectorSize);
                Assert.Equal(end, record[0]);
                Assert.True(record[1] > 2048);
                // Index entry 0 must carry the same sector and size as the directory record.
                Assert.Equal(record, MadeIso.IndexEntry(iso, 0));
                // The image grows by two sectors, to 54973 * 2352 bytes.
                Assert.Equal((end + 2) * (long)MadeIso.SectorSize, new FileInfo(iso).Length);

                // the image is read again through FIELD.BIN's recorded size
                manager.SaveInISO_ScriptOnly(iso);
                // Saved again with the same text, the field now fits where it was moved.
                Assert.False(manager.FileMovedISO);
                FF7FieldManager again = new FF7FieldManager(@"data\AsciiTable.xml");
                again.LoadFromISO_ScriptOnly(iso, "TEST", false);
                // messages is the same list given to SetMessages, so index 0 still holds the
                // random text.
                Assert.Equal(messages[0], again.GetMessages(false)[0]);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void FieldTooBigForTheGameIsNotWrittenInTheImage()
        {
            FF7FieldManager manager = new FF7FieldManager(@"data\AsciiTable.xml");
            string dir = MadeField.NewFolder();
            try
            {
                MadeField field = MadeField.Sample(manager.Resources);
                // The 80000 zero bytes make this field too big; the image itself is built from a
                // fresh sample without them.
                field.Sections.Add(new byte[80000]);
                string iso = MadeIso.Make(Path.Combine(dir, "game.bin"), "TEST.DAT", MadeField.Sample(manager.Resources).Build());
                // UpdateFieldFile is given the oversized TEST.DAT written beside the image and
                // must throw.
                Assert.Throws<FF7Exception>(() => new FF7UpdateManager(iso).UpdateFieldFile(field.Write(Path.Combine(dir, "TEST.DAT"))));
                // No game.frg shows that the refusal came before any write.
                Assert.False(File.Exists(Path.Combine(dir, "game.frg")));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ExtractFromIsoWritesTheFileBytes()
        {
            FF7FieldManager manager = new FF7FieldManager(@"data\AsciiTable.xml");
            string dir = MadeField.NewFolder();
            try
            {
                byte[] dat = MadeField.Sample(manager.Resources).Build();
                string iso = MadeIso.Make(Path.Combine(dir, "game.bin"), "TEST.DAT", dat);
                string file = Path.Combine(dir, "out.dat");
                manager.ExtractFromISO(iso, "TEST.DAT", file);
                // Equal bytes show the extract stops at the recorded size, not at the end of the
                // sector.
                Assert.Equal(dat, File.ReadAllBytes(file));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
