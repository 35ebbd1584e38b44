using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using soldier;

namespace Evlano
{
    /// <summary>
    /// Rebuilds the field files of the original folder with the messages of the same files in the
    /// new folder, into the result folder. The three folders are the owner's (FrmMain saves them
    /// with its settings once the dialog closes).
    /// </summary>
    public partial class FrmMassTransfert : Form
    {
        public FrmMassTransfert()
        {
            InitializeComponent();
        }

        private FrmMain Main
        {
            get { return (FrmMain)this.Owner; }
        }

        private void FrmMassTransfert_Load(object sender, EventArgs e)
        {
            this.txtIni.Text = Main._datIni;
            this.txtNew.Text = Main._datNew;
            this.txtRes.Text = Main._datRes;
        }

        private void txtIni_TextChanged(object sender, EventArgs e)
        {
            Main._datIni = this.txtIni.Text;
        }

        private void txtNew_TextChanged(object sender, EventArgs e)
        {
            Main._datNew = this.txtNew.Text;
        }

        private void txtRes_TextChanged(object sender, EventArgs e)
        {
            Main._datRes = this.txtRes.Text;
        }

        private void Browse(TextBox pPath)
        {
            this.fbdPath.SelectedPath = pPath.Text;
            if (this.fbdPath.ShowDialog(this) == DialogResult.OK)
            {
                pPath.Text = this.fbdPath.SelectedPath;
            }
        }

        private void btnIni_Click(object sender, EventArgs e)
        {
            Browse(this.txtIni);
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            Browse(this.txtNew);
        }

        private void btnRes_Click(object sender, EventArgs e)
        {
            Browse(this.txtRes);
        }

        /// <summary>
        /// Each file of the original folder that the new folder also holds is loaded, given the new
        /// file's messages and saved under its name in the result folder. A manager of its own
        /// leaves FrmMain's loaded file alone; a file that fails is logged and the others go on.
        /// </summary>
        private void btnRebuild_Click(object sender, EventArgs e)
        {
            FrmMain main = Main;
            this.lbLog.Items.Clear();
            try
            {
                FF7FieldManager manager = new FF7FieldManager(main.AsciiTablePath);
                // The names' widths are those FrmMain gave the editor's manager.
                foreach (dialsCharactersID id in Enum.GetValues(typeof(dialsCharactersID)))
                    manager.Resources.SizeTable[(Int32)id] = main.FieldManager.Resources.SizeTable[(Int32)id];
                foreach (string original in Directory.GetFiles(main._datIni, "*.DAT"))
                {
                    string name = Path.GetFileName(original);
                    string newFile = Path.Combine(main._datNew, name);
                    if (!File.Exists(newFile))
                    {
                        continue;
                    }
                    try
                    {
                        List<string> msgs = manager.GetMessagesFromDat(newFile);
                        manager.LoadScriptFromFile(original, false);
                        manager.GetMessages(false);
                        manager.SetMessages(msgs, main.VertResize, main.HorizResize);
                        // The sizes are measured on the encoded messages, as the game shows them.
                        foreach (string tooBig in manager.IdentifyTooBigWindows(msgs.ConvertAll(manager.Resources.EncodeString)))
                        {
                            this.lbLog.Items.Add(tooBig);
                        }
                        manager.SaveScriptInFile(Path.Combine(main._datRes, name));
                        this.lbLog.Items.Add(String.Format("{0}: rebuilt with {1} message(s).", name, msgs.Count));
                    }
                    catch (Exception ex)
                    {
                        this.lbLog.Items.Add(String.Format("{0}: failed! ({1})", name, ex.Message));
                    }
                }
                this.lbLog.Items.Add("Done.");
            }
            catch (Exception ex)
            {
                this.lbLog.Items.Add(ex.Message);
            }
        }
    }
}
