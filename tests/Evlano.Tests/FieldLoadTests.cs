/*
 * Checks that a MadeField sample loads through FF7FieldManager with its messages decoded to
 * brace-tagged text, with its two entities, and with every script's bytes as written. It also
 * checks that a file cut either in its compressed form or in its decompressed content is refused
 * with FF7Exception. Each test works in a fresh MadeField folder that finally deletes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using soldier;
using Xunit;

namespace Evlano.Tests
{
    public class FieldLoadTests
    {
        [Fact]
        public void MadeFieldLoadsAsFrmMainLoadsIt()
        {
            FF7FieldManager manager = new FF7FieldManager(@"data\AsciiTable.xml");
            string dir = MadeField.NewFolder();
            try
            {
                string file = MadeField.Sample(manager.Resources).Write(Path.Combine(dir, "TEST.DAT"));
                manager.LoadScriptFromFile(file, false);
                List<string> messages = manager.GetMessages(false);
                Assert.Equal(new[] { "Hello there!{END}", "{RED}Danger{WHITE}, {CLOUD}!\nRun{END}", "Bye.{END}" }, messages);
                Assert.Equal(2, manager.Entities.Count);
                Assert.Equal("door", manager.Entities[1].Name);
                Assert.Equal(eventOpCodes.EVT_WINDOW, manager.Entities[1].Scripts[1][0].OpCode);
                Assert.Equal(eventOpCodes.EVT_MESSAGE, manager.Entities[1].Scripts[1][1].OpCode);
                // Length is unsigned, hence 4u.
                Assert.Equal(4u, manager.Entities[1].Scripts[2].Length);
                MadeField field = MadeField.Sample(manager.Resources);
                // All 2 × 32 script slots are compared, and a slot the sample leaves null must
                // load as empty data.
                for (int e = 0; e < 2; e++)
                    for (int s = 0; s < 32; s++)
                        Assert.Equal(field.Scripts[e][s] ?? new byte[0], manager.Entities[e].ScriptData[s].ToArray());
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void TruncatedFileThrowsFF7Exception()
        {
            FF7FieldManager manager = new FF7FieldManager(@"data\AsciiTable.xml");
            string dir = MadeField.NewFolder();
            try
            {
                MadeField field = MadeField.Sample(manager.Resources);
                byte[] packed = field.Build();
                string cut = Path.Combine(dir, "CUT.DAT");
                // Keeps the first half of the compressed bytes.
                File.WriteAllBytes(cut, packed.Take(packed.Length / 2).ToArray());
                Assert.Throws<FF7Exception>(() => manager.LoadScriptFromFile(cut, false));

                // Well compressed, but the field inside stops in the middle of the scripts.
                byte[] raw = field.Decompressed();
                string shortFile = Path.Combine(dir, "SHORT.DAT");
                // The first 200 decompressed bytes are recompressed, so decompression succeeds and
                // the failure has to come from reading the field itself.
                File.WriteAllBytes(shortFile, MadeField.Compress(raw.Take(200).ToArray()));
                Assert.Throws<FF7Exception>(() => manager.LoadScriptFromFile(shortFile, false));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
