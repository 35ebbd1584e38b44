namespace Evlano
{
    partial class FrmOptions
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblIso;
        private System.Windows.Forms.TextBox txtIso;
        private System.Windows.Forms.Button btnIso;
        private System.Windows.Forms.Label lblAsciiTable;
        private System.Windows.Forms.TextBox txtAsciiTable;
        private System.Windows.Forms.Button btnAsciiTable;
        private System.Windows.Forms.CheckBox chkColoration;
        private System.Windows.Forms.CheckBox chkWordSelect;
        private System.Windows.Forms.CheckBox chkHorizResize;
        private System.Windows.Forms.CheckBox chkVertResize;
        private System.Windows.Forms.CheckBox chkOnlyUsedMessages;
        private System.Windows.Forms.Label lblFont;
        private System.Windows.Forms.Button btnFont;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.OpenFileDialog dlgIso;
        private System.Windows.Forms.OpenFileDialog dlgAsciiTable;
        private System.Windows.Forms.FontDialog dlgFont;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblIso = new System.Windows.Forms.Label();
            this.txtIso = new System.Windows.Forms.TextBox();
            this.btnIso = new System.Windows.Forms.Button();
            this.lblAsciiTable = new System.Windows.Forms.Label();
            this.txtAsciiTable = new System.Windows.Forms.TextBox();
            this.btnAsciiTable = new System.Windows.Forms.Button();
            this.chkColoration = new System.Windows.Forms.CheckBox();
            this.chkWordSelect = new System.Windows.Forms.CheckBox();
            this.chkHorizResize = new System.Windows.Forms.CheckBox();
            this.chkVertResize = new System.Windows.Forms.CheckBox();
            this.chkOnlyUsedMessages = new System.Windows.Forms.CheckBox();
            this.lblFont = new System.Windows.Forms.Label();
            this.btnFont = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.dlgIso = new System.Windows.Forms.OpenFileDialog();
            this.dlgAsciiTable = new System.Windows.Forms.OpenFileDialog();
            this.dlgFont = new System.Windows.Forms.FontDialog();
            this.SuspendLayout();
            // 
            // lblIso
            // 
            this.lblIso.AutoSize = true;
            this.lblIso.Location = new System.Drawing.Point(12, 15);
            this.lblIso.Name = "lblIso";
            this.lblIso.Size = new System.Drawing.Size(63, 13);
            this.lblIso.TabIndex = 0;
            this.lblIso.Text = "Disc image:";
            // 
            // txtIso
            // 
            this.txtIso.Location = new System.Drawing.Point(90, 12);
            this.txtIso.Name = "txtIso";
            this.txtIso.Size = new System.Drawing.Size(250, 20);
            this.txtIso.TabIndex = 1;
            // 
            // btnIso
            // 
            this.btnIso.Location = new System.Drawing.Point(346, 10);
            this.btnIso.Name = "btnIso";
            this.btnIso.Size = new System.Drawing.Size(30, 23);
            this.btnIso.TabIndex = 2;
            this.btnIso.Text = "...";
            this.btnIso.UseVisualStyleBackColor = true;
            this.btnIso.Click += new System.EventHandler(this.btnIso_Click);
            // 
            // lblAsciiTable
            // 
            this.lblAsciiTable.AutoSize = true;
            this.lblAsciiTable.Location = new System.Drawing.Point(12, 44);
            this.lblAsciiTable.Name = "lblAsciiTable";
            this.lblAsciiTable.Size = new System.Drawing.Size(56, 13);
            this.lblAsciiTable.TabIndex = 3;
            this.lblAsciiTable.Text = "Text table:";
            // 
            // txtAsciiTable
            // 
            this.txtAsciiTable.Location = new System.Drawing.Point(90, 41);
            this.txtAsciiTable.Name = "txtAsciiTable";
            this.txtAsciiTable.Size = new System.Drawing.Size(250, 20);
            this.txtAsciiTable.TabIndex = 4;
            // 
            // btnAsciiTable
            // 
            this.btnAsciiTable.Location = new System.Drawing.Point(346, 39);
            this.btnAsciiTable.Name = "btnAsciiTable";
            this.btnAsciiTable.Size = new System.Drawing.Size(30, 23);
            this.btnAsciiTable.TabIndex = 5;
            this.btnAsciiTable.Text = "...";
            this.btnAsciiTable.UseVisualStyleBackColor = true;
            this.btnAsciiTable.Click += new System.EventHandler(this.btnAsciiTable_Click);
            // 
            // chkColoration
            // 
            this.chkColoration.AutoSize = true;
            this.chkColoration.Location = new System.Drawing.Point(15, 75);
            this.chkColoration.Name = "chkColoration";
            this.chkColoration.Size = new System.Drawing.Size(110, 17);
            this.chkColoration.TabIndex = 6;
            this.chkColoration.Text = "Colour the messages";
            this.chkColoration.UseVisualStyleBackColor = true;
            // 
            // chkWordSelect
            // 
            this.chkWordSelect.AutoSize = true;
            this.chkWordSelect.Location = new System.Drawing.Point(15, 98);
            this.chkWordSelect.Name = "chkWordSelect";
            this.chkWordSelect.Size = new System.Drawing.Size(130, 17);
            this.chkWordSelect.TabIndex = 7;
            this.chkWordSelect.Text = "Select whole words";
            this.chkWordSelect.UseVisualStyleBackColor = true;
            // 
            // chkHorizResize
            // 
            this.chkHorizResize.AutoSize = true;
            this.chkHorizResize.Location = new System.Drawing.Point(15, 121);
            this.chkHorizResize.Name = "chkHorizResize";
            this.chkHorizResize.Size = new System.Drawing.Size(170, 17);
            this.chkHorizResize.TabIndex = 8;
            this.chkHorizResize.Text = "Resize the windows horizontally";
            this.chkHorizResize.UseVisualStyleBackColor = true;
            // 
            // chkVertResize
            // 
            this.chkVertResize.AutoSize = true;
            this.chkVertResize.Location = new System.Drawing.Point(15, 144);
            this.chkVertResize.Name = "chkVertResize";
            this.chkVertResize.Size = new System.Drawing.Size(160, 17);
            this.chkVertResize.TabIndex = 9;
            this.chkVertResize.Text = "Resize the windows vertically";
            this.chkVertResize.UseVisualStyleBackColor = true;
            // 
            // chkOnlyUsedMessages
            // 
            this.chkOnlyUsedMessages.AutoSize = true;
            this.chkOnlyUsedMessages.Location = new System.Drawing.Point(15, 167);
            this.chkOnlyUsedMessages.Name = "chkOnlyUsedMessages";
            this.chkOnlyUsedMessages.Size = new System.Drawing.Size(160, 17);
            this.chkOnlyUsedMessages.TabIndex = 10;
            this.chkOnlyUsedMessages.Text = "Only the messages used by the scripts";
            this.chkOnlyUsedMessages.UseVisualStyleBackColor = true;
            // 
            // lblFont
            // 
            this.lblFont.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblFont.Location = new System.Drawing.Point(12, 195);
            this.lblFont.Name = "lblFont";
            this.lblFont.Size = new System.Drawing.Size(328, 23);
            this.lblFont.TabIndex = 11;
            this.lblFont.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnFont
            // 
            this.btnFont.Location = new System.Drawing.Point(346, 195);
            this.btnFont.Name = "btnFont";
            this.btnFont.Size = new System.Drawing.Size(30, 23);
            this.btnFont.TabIndex = 12;
            this.btnFont.Text = "...";
            this.btnFont.UseVisualStyleBackColor = true;
            this.btnFont.Click += new System.EventHandler(this.btnFont_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(220, 232);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 13;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(301, 232);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 14;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // dlgIso
            // 
            this.dlgIso.Filter = "Disc image (*.bin;*.img;*.iso)|*.bin;*.img;*.iso|All files (*.*)|*.*";
            // 
            // dlgAsciiTable
            // 
            this.dlgAsciiTable.Filter = "Text table (*.xml)|*.xml";
            // 
            // FrmOptions
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(388, 267);
            this.Controls.Add(this.lblIso);
            this.Controls.Add(this.txtIso);
            this.Controls.Add(this.btnIso);
            this.Controls.Add(this.lblAsciiTable);
            this.Controls.Add(this.txtAsciiTable);
            this.Controls.Add(this.btnAsciiTable);
            this.Controls.Add(this.chkColoration);
            this.Controls.Add(this.chkWordSelect);
            this.Controls.Add(this.chkHorizResize);
            this.Controls.Add(this.chkVertResize);
            this.Controls.Add(this.chkOnlyUsedMessages);
            this.Controls.Add(this.lblFont);
            this.Controls.Add(this.btnFont);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmOptions";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.Load += new System.EventHandler(this.FrmOptions_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
