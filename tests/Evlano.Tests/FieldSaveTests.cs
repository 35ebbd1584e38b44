/*
 * Saves fields through FF7FieldManager and through the FrmMain editor and checks what reaches
 * disk. An edited message is stored while every script keeps its bytes, and an unchanged load and
 * save reproduces the decompressed field exactly, including through the editor's Save button. A
 * save after a failed load writes nothing and shows four message boxes. Resized windows are
 * expected to follow their message text. ScriptBytes snapshots script data so it can be compared
 * after a reload.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using soldier;
using Xunit;

namespace Evlano.Tests
{
    public class FieldSaveTests
    {
        /// <summary>
        /// Flattens script data in entity order, then script order, copying each list with ToArray
        /// so the snapshot does not share storage with the lists.
        /// </summary>
        private static List<byte[]> ScriptBytes(FF7FieldManager pManager)
        {
            List<byte[]> scripts = new List<byte[]>();
            foreach (FF7Entity entity in pManager.Entities)
                foreach (List<byte> script in entity.ScriptData) scripts.Add(script.ToArray());
            return scripts;
        }

        [Fact]
        public void EditedMessageIsSavedAndTheRestKept()
        {
            FF7FieldManager manager = new FF7FieldManager(@"data\AsciiTable.xml");
            string dir = MadeField.NewFolder();
            try
            {
                string file = MadeField.Sample(manager.Resources).Write(Path.Combine(dir, "TEST.DAT"));
                manager.LoadScriptFromFile(file, false);
                List<string> messages = manager.GetMessages(false);
                List<byte[]> scripts = ScriptBytes(manager);

                // Shorter than before, so the data area moves back.
                messages[0] = "Hi{END}";
                manager.SetMessages(messages, false, false);
                // Saving with no path is expected to write back to file, which is reloaded below.
                manager.SaveScriptInFile();

                manager.LoadScriptFromFile(file, false);
                Assert.Equal(new[] { "Hi{END}", "{RED}Danger{WHITE}, {CLOUD}!\nRun{END}", "Bye.{END}" }, manager.GetMessages(false));
                // Even though the data area moved, every script must come back byte for byte.
                Assert.Equal(scripts, ScriptBytes(manager));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void UnchangedSaveGivesTheSameBytes()
        {
            FF7FieldManager manager = new FF7FieldManager(@"data\AsciiTable.xml");
            string dir = MadeField.NewFolder();
            try
            {
                MadeField field = MadeField.Sample(manager.Resources);
                // The messages end off a 4-byte boundary, so zeros pad them up to the data area.
                string file = field.Write(Path.Combine(dir, "TEST.DAT"));
                manager.LoadScriptFromFile(file, false);
                // The messages are unchanged and both resize flags are off, so nothing should
                // differ from the original.
                manager.SetMessages(manager.GetMessages(false), false, false);
                manager.SaveScriptInFile(Path.Combine(dir, "COPY.DAT"));

                byte[] saved = FF7FieldManager.Decompress(File.ReadAllBytes(Path.Combine(dir, "COPY.DAT"))).ToArray();
                Assert.Equal(field.Decompressed(), saved);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void EditorSaveOfAnUnchangedFieldKeepsItsBytes()
        {
            string dir = MadeField.NewFolder();
            MadeField.KeepingSettings(delegate
            {
                using (FrmMain form = new FrmMain())
                {
                    // The form is shown and its pending messages are processed before it is used.
                    form.Show();
                    Application.DoEvents();
                    // The sample's windows are not the size the editor would give them.
                    form.VertResize = form.HorizResize = false;
                    MadeField field = MadeField.Sample(form.FieldManager.Resources);
                    string file = field.Write(Path.Combine(dir, "TEST.DAT"));
                    OptionsTests.LoadField(form, file);
                    OptionsTests.Find<Button>(form, "btnSave").PerformClick();
                    // Clicked twice, so the bytes left by the first save must also survive a
                    // second one.
                    OptionsTests.Find<Button>(form, "btnSave").PerformClick();
                    Assert.Equal(field.Decompressed(), FF7FieldManager.Decompress(File.ReadAllBytes(file)).ToArray());
                }
            });
            // Outside any try, so the folder is removed only when the delegate returns without
            // throwing.
            Directory.Delete(dir, true);
        }

        [Fact]
        public void SaveAfterAFieldFailedToLoadIsRefusedAndTheProgramGoesOn()
        {
            string dir = MadeField.NewFolder();
            MadeField.KeepingSettings(delegate
            {
                using (FrmMain form = new FrmMain())
                {
                    form.Show();
                    Application.DoEvents();
                    byte[] packed = MadeField.Sample(form.FieldManager.Resources).Build();
                    File.WriteAllBytes(Path.Combine(dir, "TEST.DAT"), packed);
                    byte[] damaged = packed.Take(packed.Length / 2).ToArray();
                    File.WriteAllBytes(Path.Combine(dir, "BAD.DAT"), damaged);
                    OptionsTests.LoadField(form, Path.Combine(dir, "TEST.DAT"));

                    // The load's error, then those of the save, the save in the image and the
                    // options' re-reading of the messages.
                    form.IsoFile = MadeIso.Make(Path.Combine(dir, "DISC.BIN"), "TEST.DAT", packed);
                    // Gathers the texts of the message boxes shown while the delegate runs.
                    List<string> shown = OptionsTests.ClosingBoxes(delegate
                    {
                        OptionsTests.LoadField(form, Path.Combine(dir, "BAD.DAT"));
                        OptionsTests.Find<Button>(form, "btnSave").PerformClick();
                        OptionsTests.Find<Button>(form, "btnSaveInIso").PerformClick();
                        OptionsTests.RunOptions(form, dialog => OptionsTests.Find<Button>(dialog, "btnOK").PerformClick());
                    });
                    // Four boxes, one for each action in the comment above.
                    Assert.Equal(4, shown.Count);
                    // Neither file on disk was touched by the refused saves.
                    Assert.Equal(damaged, File.ReadAllBytes(Path.Combine(dir, "BAD.DAT")));
                    Assert.Equal(packed, File.ReadAllBytes(Path.Combine(dir, "TEST.DAT")));
                }
            });
            Directory.Delete(dir, true);
        }

        [Fact]
        public void EmptiedMessageIsSavedWithItsWindowResized()
        {
            FF7FieldManager manager = new FF7FieldManager(@"data\AsciiTable.xml");
            string dir = MadeField.NewFolder();
            try
            {
                string file = MadeField.Sample(manager.Resources).Write(Path.Combine(dir, "TEST.DAT"));
                manager.LoadScriptFromFile(file, false);
                List<string> messages = manager.GetMessages(false);
                // The message is emptied without an {END}. The test has no assertion, so it passes
                // as long as resizing and saving throw nothing.
                messages[0] = "";
                manager.SetMessages(messages, true, true);
                manager.SaveScriptInFile();
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void LongerMessageGetsABiggerWindow()
        {
            FF7FieldManager manager = new FF7FieldManager(@"data\AsciiTable.xml");
            string dir = MadeField.NewFolder();
            try
            {
                string file = MadeField.Sample(manager.Resources).Write(Path.Combine(dir, "TEST.DAT"));
                manager.LoadScriptFromFile(file, false);
                List<string> messages = manager.GetMessages(false);
                messages[1] = "One\nTwo\nThree\nFour with a much longer line than the window had room for{END}";
                manager.SetMessages(messages, true, true);
                manager.SaveScriptInFile();

                manager.LoadScriptFromFile(file, false);
                // The first event of entity 1's second script is the window that FieldLoadTests
                // also finds there.
                FF7EventObject window = manager.Entities[1].Scripts[1][0];
                Assert.Equal(eventOpCodes.EVT_WINDOW, window.OpCode);
                // Four lines at 16 each plus 9 gives a height of 73. The width must exceed 200 to
                // fit the long fourth line.
                Assert.Equal(4 * 16 + 9, (int)window.Params["Height"]);
                Assert.True(window.Params["Width"] > 200);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
