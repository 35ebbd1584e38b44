/*
 * Builds an original, a new and a result folder of field files, runs the mass rebuild dialog over
 * them, and checks the result file and the dialog's log. MakeFolders writes the sample field to
 * ini and a changed copy to new. Rebuild points the main form at the three folders and clicks
 * Rebuild in FrmMassTransfert. The first test reloads the result with its own FF7FieldManager; the
 * second adds a pair of unreadable files and checks that the good file is still rebuilt.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using soldier;
using Xunit;

namespace Evlano.Tests
{
    public class RebuildTests
    {
        /// <summary>
        /// Original, new and result folders under pDir: FIELD.DAT in both (the new one with other
        /// messages, one of them too wide, and without the door's third script).
        /// </summary>
        private static void MakeFolders(FF7ResourceManager pRes, string pDir)
        {
            // res starts empty, so any file found there afterwards was written by the rebuild.
            Directory.CreateDirectory(Path.Combine(pDir, "ini"));
            Directory.CreateDirectory(Path.Combine(pDir, "new"));
            Directory.CreateDirectory(Path.Combine(pDir, "res"));
            MadeField.Sample(pRes).Write(Path.Combine(pDir, "ini", "FIELD.DAT"));
            MadeField changed = MadeField.Sample(pRes);
            // Message 0 gets new text that the result must carry.
            changed.Messages[0] = pRes.EncodeString("Hi!{END}");
            // 40 M characters, which the log reports as too large yet the result still contains.
            changed.Messages[2] = pRes.EncodeString(new string('M', 40) + "{END}");
            // The second entity's third script is removed from the new file only.
            changed.Scripts[1][2] = null;
            changed.Write(Path.Combine(pDir, "new", "FIELD.DAT"));
        }

        /// <summary>Opens the dialog on pMain's folders and clicks Rebuild; returns the log.</summary>
        private static List<string> Rebuild(FrmMain pMain, string pDir)
        {
            // The folder paths are set on pMain before the dialog is created and shown with pMain
            // as its owner.
            pMain._datIni = Path.Combine(pDir, "ini");
            pMain._datNew = Path.Combine(pDir, "new");
            pMain._datRes = Path.Combine(pDir, "res");
            using (FrmMassTransfert dialog = new FrmMassTransfert())
            {
                dialog.Show(pMain);
                ((Button)dialog.Controls.Find("btnRebuild", true).Single()).PerformClick();
                // Each log entry must be a string, or the cast throws.
                return ((ListBox)dialog.Controls.Find("lbLog", true).Single()).Items.Cast<string>().ToList();
            }
        }

        [Fact]
        public void RebuildPutsTheNewMessagesInTheOriginalScripts()
        {
            string dir = MadeField.NewFolder();
            try
            {
                MadeField.KeepingSettings(delegate
                {
                using (FrmMain main = new FrmMain())
                {
                    MakeFolders(main.FieldManager.Resources, dir);
                    List<string> log = Rebuild(main, dir);

                    // A separate manager reads the result, so nothing loaded in main affects the
                    // check.
                    FF7FieldManager result = new FF7FieldManager(@"data\AsciiTable.xml");
                    result.LoadScriptFromFile(Path.Combine(dir, "res", "FIELD.DAT"), false);
                    List<string> messages = result.GetMessages(false);
                    Assert.Equal("Hi!{END}", messages[0]);
                    Assert.Equal(new string('M', 40) + "{END}", messages[2]);
                    // The new file has no third door script: the original's is kept.
                    Assert.Contains(result.Entities[1].Scripts[2], evt => evt.OpCode == eventOpCodes.EVT_MESSAGE);
                    // Message 2 is named in the log by its three-digit index.
                    Assert.Contains(log, l => l.Contains("Message 002 is too large"));
                    Assert.Contains(log, l => l.StartsWith("FIELD.DAT: rebuilt"));

                    // The window of the message naming {CLOUD} is as wide as the editor's Save makes it.
                    main.FieldManager.LoadScriptFromFile(Path.Combine(dir, "ini", "FIELD.DAT"), false);
                    main.FieldManager.GetMessages(false);
                    main.FieldManager.SetMessages(messages, true, true);
                    // Compares the Width parameter of the first event in the second entity's
                    // second script.
                    Assert.Equal(main.FieldManager.Entities[1].Scripts[1][0].Params["Width"], result.Entities[1].Scripts[1][0].Params["Width"]);
                }
                });
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void AFileThatFailsIsReportedAndTheOthersGoOn()
        {
            string dir = MadeField.NewFolder();
            try
            {
                MadeField.KeepingSettings(delegate
                {
                using (FrmMain main = new FrmMain())
                {
                    MakeFolders(main.FieldManager.Resources, dir);
                    // Three bytes in both ini and new, which cannot be read as a field.
                    File.WriteAllBytes(Path.Combine(dir, "ini", "BROKEN.DAT"), new byte[] { 1, 2, 3 });
                    File.WriteAllBytes(Path.Combine(dir, "new", "BROKEN.DAT"), new byte[] { 1, 2, 3 });
                    List<string> log = Rebuild(main, dir);

                    // The failure is logged under the file's own name.
                    Assert.Contains(log, l => l.StartsWith("BROKEN.DAT: failed!"));
                    // FIELD.DAT is still rebuilt beside the file that failed.
                    Assert.True(File.Exists(Path.Combine(dir, "res", "FIELD.DAT")));
                    // Nothing is written to res for the file that failed.
                    Assert.False(File.Exists(Path.Combine(dir, "res", "BROKEN.DAT")));
                }
                });
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
