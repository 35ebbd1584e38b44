/*
 * Loads a window.bin into FF7WindowManager, either from a file or from a disk image, and lets the
 * user work with three of its sections. Sections 0 and 1 are exported as raw bytes to a file and
 * replaced from a chosen file. Section 2 holds one width byte per character and is edited in the
 * grid. Each insert or width save writes back at once, to the file or to the image depending on
 * which radio button is checked. The path buttons decide what __win currently holds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using soldier;

namespace Evlano {
    public class FrmWindow : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The designer container is disposed only on an explicit Dispose call, not when disposing
        /// is false.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent() {
            this.btnPathFile = new System.Windows.Forms.Button();
            this.tbPathFile = new System.Windows.Forms.TextBox();
            this.btnExtractWin0 = new System.Windows.Forms.Button();
            this.btnExtractWin1 = new System.Windows.Forms.Button();
            this.btnEditWin2 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnPathIso = new System.Windows.Forms.Button();
            this.tbPathIso = new System.Windows.Forms.TextBox();
            this.rbPathIso = new System.Windows.Forms.RadioButton();
            this.rbPathFile = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.sfdPath = new System.Windows.Forms.SaveFileDialog();
            this.ofdPath = new System.Windows.Forms.OpenFileDialog();
            this.btnClose = new System.Windows.Forms.Button();
            this.dgvWin2 = new System.Windows.Forms.DataGridView();
            this.colAscii = new
            System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSize = new
            System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnInsertWin0 = new System.Windows.Forms.Button();
            this.btnInsertWin1 = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnSaveWin2 = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvWin2)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnPathFile
            // 
            this.btnPathFile.Location = new System.Drawing.Point(358, 16);
            this.btnPathFile.Name = "btnPathFile";
            this.btnPathFile.Size = new System.Drawing.Size(28, 23);
            this.btnPathFile.TabIndex = 8;
            this.btnPathFile.Text = "...";
            this.btnPathFile.UseVisualStyleBackColor = true;
            this.btnPathFile.Click += new System.EventHandler(this.btnPathFile_Click);
            // 
            // tbPathFile
            // 
            this.tbPathFile.Enabled = false;
            this.tbPathFile.Location = new System.Drawing.Point(151, 18);
            this.tbPathFile.Name = "tbPathFile";
            this.tbPathFile.Size = new System.Drawing.Size(201, 20);
            this.tbPathFile.TabIndex = 9;
            // 
            // btnExtractWin0
            // 
            this.btnExtractWin0.Location = new System.Drawing.Point(11, 19);
            this.btnExtractWin0.Name = "btnExtractWin0";
            this.btnExtractWin0.Size = new System.Drawing.Size(100, 34);
            this.btnExtractWin0.TabIndex = 10;
            this.btnExtractWin0.Text = "Extract graphics";
            this.btnExtractWin0.UseVisualStyleBackColor = true;
            this.btnExtractWin0.Click += new System.EventHandler(this.btnExtractWin0_Click);
            // 
            // btnExtractWin1
            // 
            this.btnExtractWin1.Location = new System.Drawing.Point(11, 59);
            this.btnExtractWin1.Name = "btnExtractWin1";
            this.btnExtractWin1.Size = new System.Drawing.Size(100, 34);
            this.btnExtractWin1.TabIndex = 11;
            this.btnExtractWin1.Text = "Extract font";
            this.btnExtractWin1.UseVisualStyleBackColor = true;
            this.btnExtractWin1.Click += new System.EventHandler(this.btnExtractWin1_Click);
            // 
            // btnEditWin2
            // 
            this.btnEditWin2.Enabled = false;
            this.btnEditWin2.Location = new System.Drawing.Point(174, 206);
            this.btnEditWin2.Name = "btnEditWin2";
            this.btnEditWin2.Size = new System.Drawing.Size(100, 34);
            this.btnEditWin2.TabIndex = 12;
            this.btnEditWin2.Text = "Edit font width";
            this.btnEditWin2.UseVisualStyleBackColor = true;
            this.btnEditWin2.Click += new System.EventHandler(this.btnEditWin2_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)
            (((System.Windows.Forms.AnchorStyles.Top
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.btnPathIso);
            this.groupBox1.Controls.Add(this.tbPathIso);
            this.groupBox1.Controls.Add(this.rbPathIso);
            this.groupBox1.Controls.Add(this.rbPathFile);
            this.groupBox1.Controls.Add(this.btnPathFile);
            this.groupBox1.Controls.Add(this.tbPathFile);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(397, 78);
            this.groupBox1.TabIndex = 13;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Input";
            // 
            // btnPathIso
            // 
            this.btnPathIso.Location = new System.Drawing.Point(358, 44);
            this.btnPathIso.Name = "btnPathIso";
            this.btnPathIso.Size = new System.Drawing.Size(28, 23);
            this.btnPathIso.TabIndex = 13;
            this.btnPathIso.Text = "...";
            this.btnPathIso.UseVisualStyleBackColor = true;
            this.btnPathIso.Click += new System.EventHandler(this.btnPathIso_Click);
            // 
            // tbPathIso
            // 
            this.tbPathIso.Enabled = false;
            this.tbPathIso.Location = new System.Drawing.Point(117, 46);
            this.tbPathIso.Name = "tbPathIso";
            this.tbPathIso.Size = new System.Drawing.Size(235, 20);
            this.tbPathIso.TabIndex = 12;
            // 
            // rbPathIso
            // 
            this.rbPathIso.AutoSize = true;
            this.rbPathIso.Location = new System.Drawing.Point(7, 47);
            this.rbPathIso.Name = "rbPathIso";
            this.rbPathIso.Size = new System.Drawing.Size(104, 17);
            this.rbPathIso.TabIndex = 11;
            this.rbPathIso.TabStop = true;
            this.rbPathIso.Text = "Path to the ISO :";
            this.rbPathIso.UseVisualStyleBackColor = true;
            // 
            // rbPathFile
            // 
            this.rbPathFile.AutoSize = true;
            this.rbPathFile.Location = new System.Drawing.Point(6, 19);
            this.rbPathFile.Name = "rbPathFile";
            this.rbPathFile.Size = new System.Drawing.Size(139, 17);
            this.rbPathFile.TabIndex = 10;
            this.rbPathFile.TabStop = true;
            this.rbPathFile.Text = "Path to the window.bin :";
            this.rbPathFile.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)
            (((System.Windows.Forms.AnchorStyles.Top
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.btnExtractWin0);
            this.groupBox2.Controls.Add(this.btnExtractWin1);
            this.groupBox2.Enabled = false;
            this.groupBox2.Location = new System.Drawing.Point(12, 96);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(121, 104);
            this.groupBox2.TabIndex = 14;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Extracting";
            // 
            // sfdPath
            // 
            this.sfdPath.Filter = "TIM files|*.tim";
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)
            ((System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(334, 286);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 15;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // dgvWin2
            // 
            this.dgvWin2.AllowUserToAddRows = false;
            this.dgvWin2.AllowUserToDeleteRows = false;
            this.dgvWin2.AllowUserToResizeRows = false;
            this.dgvWin2.ColumnHeadersHeightSizeMode =
            System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvWin2.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colAscii,
            this.colSize});
            this.dgvWin2.Location = new System.Drawing.Point(280, 96);
            this.dgvWin2.Name = "dgvWin2";
            this.dgvWin2.RowHeadersVisible = false;
            this.dgvWin2.Size = new System.Drawing.Size(129, 184);
            this.dgvWin2.TabIndex = 16;
            // 
            // colAscii
            // 
            this.colAscii.AutoSizeMode =
            System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colAscii.HeaderText = "Ascii";
            this.colAscii.Name = "colAscii";
            this.colAscii.ReadOnly = true;
            this.colAscii.Resizable =
            System.Windows.Forms.DataGridViewTriState.False;
            // 
            // colSize
            // 
            this.colSize.AutoSizeMode =
            System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colSize.HeaderText = "Size";
            this.colSize.Name = "colSize";
            this.colSize.Resizable =
            System.Windows.Forms.DataGridViewTriState.False;
            // 
            // btnInsertWin0
            // 
            this.btnInsertWin0.Location = new System.Drawing.Point(11, 19);
            this.btnInsertWin0.Name = "btnInsertWin0";
            this.btnInsertWin0.Size = new System.Drawing.Size(100, 34);
            this.btnInsertWin0.TabIndex = 17;
            this.btnInsertWin0.Text = "Insert graphics";
            this.btnInsertWin0.UseVisualStyleBackColor = true;
            this.btnInsertWin0.Click += new System.EventHandler(this.btnInsertWin0_Click);
            // 
            // btnInsertWin1
            // 
            this.btnInsertWin1.Location = new System.Drawing.Point(11, 59);
            this.btnInsertWin1.Name = "btnInsertWin1";
            this.btnInsertWin1.Size = new System.Drawing.Size(100, 34);
            this.btnInsertWin1.TabIndex = 18;
            this.btnInsertWin1.Text = "Insert font";
            this.btnInsertWin1.UseVisualStyleBackColor = true;
            this.btnInsertWin1.Click += new System.EventHandler(this.btnInsertWin1_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)
            (((System.Windows.Forms.AnchorStyles.Top
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.btnInsertWin0);
            this.groupBox3.Controls.Add(this.btnInsertWin1);
            this.groupBox3.Enabled = false;
            this.groupBox3.Location = new System.Drawing.Point(139, 96);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(121, 104);
            this.groupBox3.TabIndex = 20;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Inserting";
            // 
            // btnSaveWin2
            // 
            this.btnSaveWin2.Enabled = false;
            this.btnSaveWin2.Location = new System.Drawing.Point(174, 246);
            this.btnSaveWin2.Name = "btnSaveWin2";
            this.btnSaveWin2.Size = new System.Drawing.Size(100, 34);
            this.btnSaveWin2.TabIndex = 21;
            this.btnSaveWin2.Text = "Save font width";
            this.btnSaveWin2.UseVisualStyleBackColor = true;
            this.btnSaveWin2.Click += new System.EventHandler(this.btnSaveWin2_Click);
            // 
            // FrmWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(421, 320);
            this.ControlBox = false;
            this.Controls.Add(this.btnSaveWin2);
            this.Controls.Add(this.dgvWin2);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.btnEditWin2);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "FrmWindow";
            this.ShowInTaskbar = false;
            this.StartPosition =
            System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Manage window.bin";
            this.Shown += new System.EventHandler(this.FrmWindow_Shown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvWin2)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
        private Button btnPathFile;
        private TextBox tbPathFile;
        private Button btnExtractWin0;
        private Button btnExtractWin1;
        private Button btnEditWin2;
        private GroupBox groupBox1;
        private TextBox tbPathIso;
        private RadioButton rbPathIso;
        private RadioButton rbPathFile;
        private Button btnPathIso;
        private GroupBox groupBox2;
        private SaveFileDialog sfdPath;
        private OpenFileDialog ofdPath;
        private Button btnClose;
        private DataGridView dgvWin2;
        private DataGridViewTextBoxColumn colAscii;
        private DataGridViewTextBoxColumn colSize;
        private Button btnInsertWin1;
        private Button btnInsertWin0;
        private GroupBox groupBox3;
        private Button btnSaveWin2;
        /// <summary>
        /// Created in FrmWindow_Shown and reused by every later load, so every handler works on
        /// whichever file or image was loaded last.
        /// </summary>
        private FF7WindowManager __win;

        public FrmWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Owner is cast to FrmMain, so the form must be shown with a FrmMain owner; with no owner,
        /// reading AsciiTablePath throws.
        /// </summary>
        private void FrmWindow_Shown(object sender, EventArgs e) {
            __win = new FF7WindowManager(((FrmMain)Owner).AsciiTablePath);
        }

        /// <summary>
        /// Checking rbPathFile here sends later saves through SaveFile.
        /// </summary>
        private void btnPathFile_Click(object sender, EventArgs e) {
            ofdPath.Filter = "window.bin|window.bin|Any file|*";
            DialogResult result = ofdPath.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK) {
                tbPathFile.Text = ofdPath.FileName;
                rbPathFile.Checked = true;
            }
            // Disable every action first and enable them only when a path is set; cancelling the
            // dialog keeps the previous path and reloads it. The grid's widths belong to the
            // previous load, so it is cleared.
            dgvWin2.Rows.Clear();
            groupBox2.Enabled = false;
            groupBox3.Enabled = false;
            btnEditWin2.Enabled = false;
            btnSaveWin2.Enabled = false;
            if (tbPathFile.Text.Length > 0) {
                groupBox2.Enabled = true;
                groupBox3.Enabled = true;
                btnEditWin2.Enabled = true;
                btnSaveWin2.Enabled = true;
                __win.Load(tbPathFile.Text);
            }
        }

        /// <summary>
        /// Works the same way as the window.bin picker, but loads through LoadFromIso. Cancelling
        /// reloads the previous image without changing which radio button is checked, so saves may
        /// still target the file path.
        /// </summary>
        private void btnPathIso_Click(object sender, EventArgs e) {
            ofdPath.Filter = "Disk image files|*.bin;*.iso|All the files|*";
            DialogResult result = ofdPath.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK) {
                tbPathIso.Text = ofdPath.FileName;
                rbPathIso.Checked = true;
            }
            dgvWin2.Rows.Clear();
            groupBox2.Enabled = false;
            groupBox3.Enabled = false;
            btnEditWin2.Enabled = false;
            btnSaveWin2.Enabled = false;
            if (tbPathIso.Text.Length > 0) {
                groupBox2.Enabled = true;
                groupBox3.Enabled = true;
                btnEditWin2.Enabled = true;
                btnSaveWin2.Enabled = true;
                __win.LoadFromIso(tbPathIso.Text);
            }
        }

        private void btnClose_Click(object sender, EventArgs e) {
            Close();
        }

        /// <summary>
        /// The bytes of section 0 are written unchanged; the .tim filter only narrows the dialog
        /// and does no conversion.
        /// </summary>
        private void btnExtractWin0_Click(object sender, EventArgs e) {
            DialogResult result = sfdPath.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK) {
                File.WriteAllBytes(sfdPath.FileName, __win.Sections[0]);
            }
        }

        /// <summary>
        /// Works the same way as the graphics export, but for section 1.
        /// </summary>
        private void btnExtractWin1_Click(object sender, EventArgs e) {
            DialogResult result = sfdPath.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK) {
                File.WriteAllBytes(sfdPath.FileName, __win.Sections[1]);
            }
        }

        /// <summary>
        /// The chosen file replaces section 0 byte for byte without any check, then is saved
        /// straight away.
        /// </summary>
        private void btnInsertWin0_Click(object sender, EventArgs e) {
            ofdPath.Filter = "TIM files|*.tim";
            DialogResult result = ofdPath.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK) {
                __win.Sections[0] = File.ReadAllBytes(ofdPath.FileName);
                if (rbPathFile.Checked) {
                    __win.SaveFile();
                } else {
                    __win.SaveFileInIso();
                }
            }
        }

        private void btnInsertWin1_Click(object sender, EventArgs e) {
            ofdPath.Filter = "TIM files|*.tim";
            DialogResult result = ofdPath.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK) {
                // The font is read before section 1 is replaced, so its other fields keep their
                // old values. Only picData is taken from a fresh GetFont on the new bytes, and
                // SetFont writes the merged font back before the save.
                StrFont font = __win.GetFont();
                __win.Sections[1] = File.ReadAllBytes(ofdPath.FileName);
                font.picData = __win.GetFont().picData;
                __win.SetFont(font);
                if (rbPathFile.Checked) {
                    __win.SaveFile();
                } else {
                    __win.SaveFileInIso();
                }
            }
        }

        /// <summary>
        /// Adds one row per byte of section 2, pairing byte i with the owner's
        /// AsciiTableExtract[i]. The table must be at least as long as the section, or indexing it
        /// throws.
        /// </summary>
        private void btnEditWin2_Click(object sender, EventArgs e) {
            dgvWin2.Rows.Clear();
            for (ushort i = 0; i < __win.Sections[2].Length; i++) {
                dgvWin2.Rows.Add(new object[] {
                    ((FrmMain)Owner).FieldManager.Resources.AsciiTableExtract[i],
                    __win.Sections[2][i]
                });
            }
            btnSaveWin2.Enabled = true;
        }

        private void btnSaveWin2_Click(object sender, EventArgs e) {
            // Parsed values go into a clone, so a rejected row leaves Sections[2] unchanged. An
            // empty cell is also rejected, because Convert.ToString of null gives an empty string
            // that byte.TryParse refuses. For example, typing 300 in any row stops the loop before
            // the assignment below.
            byte[] widths = (byte[])__win.Sections[2].Clone();
            for (ushort i = 0; i < dgvWin2.RowCount; i++) {
                // Text outside 0–255 is refused before any width is taken, so nothing changes in
                // memory and nothing is saved.
                if (!byte.TryParse(Convert.ToString(dgvWin2.Rows[i].Cells[1].Value), out widths[i])) {
                    MessageBox.Show(String.Format("The width of '{0}' must be a number from 0 to 255.", dgvWin2.Rows[i].Cells[0].Value), "An error occured!");
                    return;
                }
            }
            // The validated copy replaces the section only after every row has parsed, and is then
            // saved to the target chosen by the radio buttons, as the insert buttons do.
            __win.Sections[2] = widths;
            if (rbPathFile.Checked) {
                __win.SaveFile();
            } else {
                __win.SaveFileInIso();
            }
        }
    }
}
