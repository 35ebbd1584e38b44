/*
 * Drives the main form and its Options dialog through real Windows Forms message loops, then
 * checks what changed in the form, the editor and the saved config. Modal dialogs are handled by
 * timers. RunOptions waits for the FrmOptions instance, lets a delegate set its controls and press
 * a button, then closes it. ClosingBoxes closes any other form that pops up and records its
 * caption. LoadField selects a tree node so the form loads a field file as a click in the tree
 * would, and each test asserts only after the dialog has returned.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Evlano;
using Xunit;

namespace Evlano.Tests
{
    public class OptionsTests
    {
        /// <summary>
        /// Searches every descendant of pParent by name. Single throws when there is no match or
        /// more than one, and the cast throws on another control type, so a renamed or retyped
        /// control fails the test at once.
        /// </summary>
        internal static T Find<T>(Control pParent, string pName) where T : Control
        {
            return (T)pParent.Controls.Find(pName, true).Single();
        }

        /// <summary>
        /// Clicks the Options button; while the modal dialog is up, a timer lets pDrive set its
        /// controls and click a button. The dialog is closed in any case, so nothing blocks;
        /// pDrive must not throw (no asserts inside it).
        /// </summary>
        internal static void RunOptions(FrmMain pForm, Action<FrmOptions> pDrive)
        {
            // A Windows Forms timer ticks through the UI thread's message loop. The modal loop
            // started by the Options click keeps pumping messages, so ticks arrive while
            // PerformClick below has not yet returned.
            using (Timer timer = new Timer())
            {
                timer.Interval = 100;
                timer.Tick += delegate
                {
                    FrmOptions dialog = Application.OpenForms.OfType<FrmOptions>().FirstOrDefault();
                    // The tick may come before the dialog is open; it then waits for the next
                    // tick, 100 ms later.
                    if (dialog == null) return;
                    // Stopped before pDrive runs, so a later tick cannot drive the same dialog a
                    // second time while it is still open.
                    timer.Stop();
                    // Closing in finally ends the modal loop even if pDrive pressed no button,
                    // which lets PerformClick return. A button that already closed the dialog
                    // leaves Visible false, so it is not closed twice.
                    try { pDrive(dialog); }
                    finally { if (dialog.Visible) dialog.Close(); }
                };
                timer.Start();
                // Returns only once the dialog has closed, so callers can assert right after
                // RunOptions.
                Find<Button>(pForm, "btnOptions").PerformClick();
            }
        }

        /// <summary>Runs pAct, closing the message boxes it shows; returns their captions.</summary>
        internal static List<string> ClosingBoxes(Action pAct)
        {
            // Captions are added in the order the boxes are closed. The list is returned only
            // after the timer is disposed, so no later tick can add to it.
            List<string> shown = new List<string>();
            using (Timer closer = new Timer())
            {
                closer.Interval = 100;
                closer.Tick += delegate
                {
                    // Any open form other than the application's three own windows counts as a
                    // box. Only the first one is closed per tick, so several boxes take several
                    // ticks. FrmOptions is excluded so that a nested RunOptions still drives its
                    // own dialog.
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is FrmMain) && !(f is FrmOptions) && !(f is FrmWindow));
                    if (box != null) { shown.Add(box.Text); box.Close(); }
                };
                closer.Start();
                // Boxes are closed only while pAct pumps messages, as the modal loops of its
                // dialogs and boxes do.
                pAct();
            }
            return shown;
        }

        /// <summary>Loads pFile into the editor as a click on it in the file tree does.</summary>
        internal static void LoadField(FrmMain pForm, string pFile)
        {
            TreeView tvFiles = Find<TreeView>(pForm, "tvFiles");
            // Adds a new Others root on each call. The child's key is the full path and its text
            // the name without extension, e.g. TEST for a path ending in TEST.DAT.
            TreeNode node = tvFiles.Nodes.Add("Others", "Others").Nodes.Add(pFile, Path.GetFileNameWithoutExtension(pFile));
            // Setting SelectedNode raises the tree's selection events, which load the file; no
            // mouse click is simulated.
            tvFiles.SelectedNode = node;
        }

        [Fact]
        public void OkWritesTheOwnerAppliesAndSavesWhatTheNextStartReads()
        {
            // A fresh folder for the field file and the ISO path; it is deleted after the settings
            // block.
            string dir = MadeField.NewFolder();
            MadeField.KeepingSettings(delegate
            {
                using (FrmMain form = new FrmMain())
                {
                    form.Show();
                    // Processes the messages queued by Show before any state is read.
                    Application.DoEvents();
                    // The start read the settings' font string (10 points) in this culture.
                    Assert.Equal(10f, form.MsgFont.SizeInPoints);
                    // The sample's scripts show its three messages; a fourth is shown by none.
                    MadeField field = MadeField.Sample(form.FieldManager.Resources);
                    // Encoded with the form's own table, so the extra message is stored like the
                    // sample's three, but no script refers to it.
                    field.Messages.Add(form.FieldManager.Resources.EncodeString("Unused.{END}"));
                    // Write returns the path it wrote, which is handed to LoadField.
                    LoadField(form, field.Write(Path.Combine(dir, "TEST.DAT")));
                    RichTextBox rtb = Find<RichTextBox>(form, "rtbDialogs");
                    // The font is chosen in a FontDialog; the dialog must carry the owner's font
                    // through to the saved settings.
                    form.MsgFont = new Font("DejaVu Sans Mono", 14f, FontStyle.Bold);

                    // Set inside the drive delegate and asserted afterwards, because pDrive must
                    // not assert.
                    bool shownColoration = false;
                    RunOptions(form, delegate(FrmOptions dialog)
                    {
                        // The dialog starts from the owner's current setting, which is on at this
                        // point.
                        shownColoration = Find<CheckBox>(dialog, "chkColoration").Checked;
                        Find<CheckBox>(dialog, "chkColoration").Checked = false;
                        Find<CheckBox>(dialog, "chkOnlyUsedMessages").Checked = true;
                        // The ISO file need not exist; only its path is stored.
                        Find<TextBox>(dialog, "txtIso").Text = Path.Combine(dir, "DISC.BIN");
                        Find<Button>(dialog, "btnOK").PerformClick();
                    });

                    // Confirms the dialog was filled from the owner before the delegate changed
                    // it.
                    Assert.True(shownColoration);
                    Assert.False(form.Coloration);
                    Assert.True(form.OnlyUsedMessages);
                    Assert.Equal(Path.Combine(dir, "DISC.BIN"), form.IsoFile);
                    // The messages are read again: only the three the scripts show, without
                    // colours, in the owner's font.
                    Assert.Contains("Bye.", rtb.Text);
                    // The fourth message is left out because only messages that some script shows
                    // are kept.
                    Assert.DoesNotContain("Unused.", rtb.Text);
                    // \cf1 is the RTF switch to the first colour-table entry; with colouring off,
                    // no text may use it.
                    Assert.DoesNotContain(@"\cf1", rtb.Rtf);
                    // The 14-point font set on the owner above reaches the editor, not the
                    // 10-point startup font.
                    Assert.Equal(14f, rtb.Font.Size);
                }

                // What the next start reads (Mono's RefreshSection does not reload the settings
                // in this process, so the file is read as the next start reads it).
                KeyValueConfigurationCollection saved = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings;
                Assert.Equal("False", saved["Coloration"].Value);
                Assert.Equal("True", saved["OnlyUsedMessages"].Value);
                Assert.Equal(Path.Combine(dir, "DISC.BIN"), saved["ISO"].Value);
                // The font is stored as one string: name, size with pt, then style.
                Assert.Equal("DejaVu Sans Mono, 14pt, style=Bold", saved["Font"].Value);
            });
            Directory.Delete(dir, true);
        }

        [Fact]
        public void CancelChangesNothing()
        {
            MadeField.KeepingSettings(delegate
            {
                // The exe config file whose whole text is compared before and after the dialog.
                string config = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
                using (FrmMain form = new FrmMain())
                {
                    form.Show();
                    Application.DoEvents();
                    bool coloration = form.Coloration;
                    // The snapshot is taken after startup, so only writes caused by the dialog can
                    // make the text differ.
                    string before = File.ReadAllText(config);

                    RunOptions(form, delegate(FrmOptions dialog)
                    {
                        // Set to the opposite of the current value, so an accepted change would
                        // show up in the check below.
                        Find<CheckBox>(dialog, "chkColoration").Checked = !coloration;
                        // A path no setup would hold, so finding it in IsoFile would prove the
                        // cancelled text was taken.
                        Find<TextBox>(dialog, "txtIso").Text = "nowhere.bin";
                        Find<Button>(dialog, "btnCancel").PerformClick();
                    });

                    Assert.Equal(coloration, form.Coloration);
                    Assert.NotEqual("nowhere.bin", form.IsoFile);
                    // Cancel must leave the file text unchanged, not only the in-memory
                    // properties.
                    Assert.Equal(before, File.ReadAllText(config));
                }
            });
        }

        [Fact]
        public void AMissingTableIsShownAsAtTheStartAndTheFieldStays()
        {
            string dir = MadeField.NewFolder();
            MadeField.KeepingSettings(delegate
            {
                using (FrmMain form = new FrmMain())
                {
                    form.Show();
                    Application.DoEvents();
                    // A field is loaded first so the test can check that it is still shown after
                    // the failed table load.
                    LoadField(form, MadeField.Sample(form.FieldManager.Resources).Write(Path.Combine(dir, "TEST.DAT")));
                    // ClosingBoxes wraps RunOptions so the error box raised while OK is handled,
                    // inside the dialog's modal loop, gets closed. The drive timer and the box
                    // timer run side by side.
                    List<string> shown = ClosingBoxes(delegate
                    {
                        RunOptions(form, delegate(FrmOptions dialog)
                        {
                            // none.xml is never created in the fresh folder.
                            Find<TextBox>(dialog, "txtAsciiTable").Text = Path.Combine(dir, "none.xml");
                            Find<Button>(dialog, "btnOK").PerformClick();
                        });
                    });

                    // Exactly one box with this caption is expected; a second box, or none, fails
                    // the test.
                    Assert.Equal(new[] { "An error occured!" }, shown);
                    // With no table loaded, the Open button is disabled.
                    Assert.False(Find<Button>(form, "btnOpen").Enabled);
                    // The field loaded earlier stays in the editor with its old text.
                    Assert.Contains("Bye.", Find<RichTextBox>(form, "rtbDialogs").Text);
                }
            });
            Directory.Delete(dir, true);
        }

        [Fact]
        public void WithColouringOnTheLineBeingEditedIsRecoloured()
        {
            string dir = MadeField.NewFolder();
            MadeField.KeepingSettings(delegate
            {
                using (FrmMain form = new FrmMain())
                {
                    form.Show();
                    Application.DoEvents();
                    // Set directly on the form, without the Options dialog.
                    form.Coloration = true;
                    LoadField(form, MadeField.Sample(form.FieldManager.Resources).Write(Path.Combine(dir, "TEST.DAT")));
                    RichTextBox rtb = Find<RichTextBox>(form, "rtbDialogs");
                    // Typed at the end of "Bye.{END}".
                    int end = rtb.Text.IndexOf("Bye.{END}") + 9;
                    // end is the index just past "Bye.{END}", which is 9 characters long, so the
                    // caret sits right after its closing brace.
                    rtb.Select(end, 0);
                    // Replacing an empty selection inserts the text as typing would; the colours
                    // checked below come from the editor's handling of this change.
                    rtb.SelectedText = " {PAUSE} ok";

                    // Selecting one character makes SelectionColor report that character's colour;
                    // each call moves the selection.
                    Func<int, int> colour = delegate(int i) { rtb.Select(i, 1); return rtb.SelectionColor.ToArgb(); };
                    // After inserting " {PAUSE} ok" at end, end is the space and end + 1 is the
                    // opening brace of {PAUSE}, which is shown blue.
                    Assert.Equal(Color.Blue.ToArgb(), colour(end + 1));
                    // end + 9 is the o of ok, plain text in black.
                    Assert.Equal(Color.Black.ToArgb(), colour(end + 9));
                    // end - 9 is the B of Bye, plain text in black.
                    Assert.Equal(Color.Black.ToArgb(), colour(end - 9));
                    // end - 5 is the brace that opens {END}, shown red.
                    Assert.Equal(Color.Red.ToArgb(), colour(end - 5));
                }
            });
            Directory.Delete(dir, true);
        }

        [Fact]
        public void WithColouringOnAShortTableEntryIsColouredOnce()
        {
            string dir = MadeField.NewFolder();
            MadeField.KeepingSettings(delegate
            {
                // A table that writes the end code as "[END]", no longer than a colour code.
                XmlDocument table = new XmlDocument();
                // Loaded relative to the working directory; only the copy saved below is changed.
                table.Load(@"data\AsciiTable.xml");
                ((XmlElement)table.SelectSingleNode("//table[@name='FIELD']/char[@code='255']")).SetAttribute("text", "[END]");
                string shortEnd = Path.Combine(dir, "ShortEnd.xml");
                table.Save(shortEnd);

                using (FrmMain form = new FrmMain())
                {
                    form.Show();
                    Application.DoEvents();
                    form.Coloration = true;
                    LoadField(form, MadeField.Sample(form.FieldManager.Resources).Write(Path.Combine(dir, "TEST.DAT")));
                    // OK with the new table makes the editor show the field through it, as the
                    // search for "Bye.[END]" below relies on.
                    RunOptions(form, delegate(FrmOptions dialog)
                    {
                        Find<TextBox>(dialog, "txtAsciiTable").Text = shortEnd;
                        Find<Button>(dialog, "btnOK").PerformClick();
                    });

                    RichTextBox rtb = Find<RichTextBox>(form, "rtbDialogs");
                    // The index of "Bye.[END]" plus 4 skips "Bye.", so the five selected
                    // characters are exactly [END].
                    rtb.Select(rtb.Text.IndexOf("Bye.[END]") + 4, 5);
                    // SelectionColor is Color.Empty when the selection holds more than one colour,
                    // so red here means all five characters are red.
                    Assert.Equal(Color.Red.ToArgb(), rtb.SelectionColor.ToArgb());
                }
            });
            Directory.Delete(dir, true);
        }

        [Fact]
        public void EditsMadeBeforeATableChangeAreEncodedWithTheOldTable()
        {
            string dir = MadeField.NewFolder();
            MadeField.KeepingSettings(delegate
            {
                // A table where 'a' and 'b' swap codes.
                XmlDocument table = new XmlDocument();
                table.Load(@"data\AsciiTable.xml");
                // The FIELD table's entries whose text is a and b. Swapping their texts makes each
                // code read as the other letter.
                XmlElement a = (XmlElement)table.SelectSingleNode("//table[@name='FIELD']/char[@text='a']");
                XmlElement b = (XmlElement)table.SelectSingleNode("//table[@name='FIELD']/char[@text='b']");
                a.SetAttribute("text", "b");
                b.SetAttribute("text", "a");
                string swapped = Path.Combine(dir, "Swapped.xml");
                table.Save(swapped);

                using (FrmMain form = new FrmMain())
                {
                    form.Show();
                    Application.DoEvents();
                    form.Coloration = false;
                    string file = MadeField.Sample(form.FieldManager.Resources).Write(Path.Combine(dir, "TEST.DAT"));
                    LoadField(form, file);
                    RichTextBox rtb = Find<RichTextBox>(form, "rtbDialogs");
                    rtb.Select(rtb.Text.IndexOf("there"), 5);
                    // Turns "Hello there!" into "Hello bab!" in the editor.
                    rtb.SelectedText = "bab";
                    // Marks the text as an unsaved edit when the table changes.
                    rtb.Modified = true;

                    RunOptions(form, delegate(FrmOptions dialog)
                    {
                        Find<TextBox>(dialog, "txtAsciiTable").Text = swapped;
                        Find<Button>(dialog, "btnOK").PerformClick();
                    });

                    // The edit was typed under the old table, like the rest of the field, so the
                    // new table reads it swapped as it reads "Danger".
                    Assert.Contains("Hello aba!", rtb.Text);
                    // Danger was never edited; its a, read with the new table, shows as b.
                    Assert.Contains("Dbnger", rtb.Text);
                }
            });
            Directory.Delete(dir, true);
        }
    }
}
