/*
 * Edits the main window's settings in a modal dialog. On load it copies each setting from the
 * owner, which must be a FrmMain, into the fields. The browse and font buttons change only those
 * fields and the font held here. OK copies everything back and closes with an OK result, so
 * cancelling leaves the owner untouched.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Evlano
{
    /// <summary>
    /// Shows the owner's settings when it opens and writes them back to the owner on OK only.
    /// FrmMain then applies and saves them itself.
    /// </summary>
    public partial class FrmOptions : Form
    {
        #region Attribute
        /// <summary>
        /// Font picked so far. It starts as the owner's message font and reaches the owner only on
        /// OK.
        /// </summary>
        private Font _font;
        #endregion

        #region Constructor
        public FrmOptions()
        {
            InitializeComponent();
        }
        #endregion

        #region Event
        private void FrmOptions_Load(object sender, EventArgs e)
        {
            // The cast throws unless the dialog was shown with a FrmMain as its owner, for example
            // through ShowDialog(owner).
            FrmMain frmMain = (FrmMain)this.Owner;

            this.txtIso.Text = frmMain.IsoFile;
            this.txtAsciiTable.Text = frmMain.AsciiTablePath;
            this.chkColoration.Checked = frmMain.Coloration;
            this.chkWordSelect.Checked = frmMain.WordSelect;
            this.chkHorizResize.Checked = frmMain.HorizResize;
            this.chkVertResize.Checked = frmMain.VertResize;
            this.chkOnlyUsedMessages.Checked = frmMain.OnlyUsedMessages;
            this.SetFont(frmMain.MsgFont);
        }
        private void btnIso_Click(object sender, EventArgs e)
        {
            if (this.dlgIso.ShowDialog(this) == DialogResult.OK) this.txtIso.Text = this.dlgIso.FileName;
        }
        private void btnAsciiTable_Click(object sender, EventArgs e)
        {
            if (this.dlgAsciiTable.ShowDialog(this) == DialogResult.OK) this.txtAsciiTable.Text = this.dlgAsciiTable.FileName;
        }
        private void btnFont_Click(object sender, EventArgs e)
        {
            // Opens the font dialog on the font chosen so far instead of its default one.
            this.dlgFont.Font = this._font;
            if (this.dlgFont.ShowDialog(this) == DialogResult.OK) this.SetFont(this.dlgFont.Font);
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            FrmMain frmMain = (FrmMain)this.Owner;

            frmMain.IsoFile = this.txtIso.Text;
            frmMain.AsciiTablePath = this.txtAsciiTable.Text;
            frmMain.Coloration = this.chkColoration.Checked;
            frmMain.WordSelect = this.chkWordSelect.Checked;
            frmMain.HorizResize = this.chkHorizResize.Checked;
            frmMain.VertResize = this.chkVertResize.Checked;
            frmMain.OnlyUsedMessages = this.chkOnlyUsedMessages.Checked;
            frmMain.MsgFont = this._font;

            // Setting the result closes the modal dialog and tells the caller that new values were
            // written.
            this.DialogResult = DialogResult.OK;
        }
        #endregion

        #region Private method
        private void SetFont(Font pFont)
        {
            this._font = pFont;
            // The label shows name, size and style, e.g. "Arial, 9pt, Bold".
            this.lblFont.Text = String.Format("{0}, {1}pt, {2}", pFont.Name, pFont.Size, pFont.Style);
        }
        #endregion
    }
}
