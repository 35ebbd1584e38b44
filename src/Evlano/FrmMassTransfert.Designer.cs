namespace Evlano
{
    partial class FrmMassTransfert
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblIni = new System.Windows.Forms.Label();
            this.txtIni = new System.Windows.Forms.TextBox();
            this.btnIni = new System.Windows.Forms.Button();
            this.lblNew = new System.Windows.Forms.Label();
            this.txtNew = new System.Windows.Forms.TextBox();
            this.btnNew = new System.Windows.Forms.Button();
            this.lblRes = new System.Windows.Forms.Label();
            this.txtRes = new System.Windows.Forms.TextBox();
            this.btnRes = new System.Windows.Forms.Button();
            this.btnRebuild = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lbLog = new System.Windows.Forms.ListBox();
            this.fbdPath = new System.Windows.Forms.FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // lblIni
            // 
            this.lblIni.AutoSize = true;
            this.lblIni.Location = new System.Drawing.Point(12, 15);
            this.lblIni.Name = "lblIni";
            this.lblIni.Text = "Original DAT files:";
            // 
            // txtIni
            // 
            this.txtIni.Location = new System.Drawing.Point(200, 12);
            this.txtIni.Name = "txtIni";
            this.txtIni.Size = new System.Drawing.Size(330, 20);
            this.txtIni.TabIndex = 0;
            this.txtIni.TextChanged += new System.EventHandler(this.txtIni_TextChanged);
            // 
            // btnIni
            // 
            this.btnIni.Location = new System.Drawing.Point(536, 10);
            this.btnIni.Name = "btnIni";
            this.btnIni.Size = new System.Drawing.Size(30, 23);
            this.btnIni.TabIndex = 1;
            this.btnIni.Text = "...";
            this.btnIni.Click += new System.EventHandler(this.btnIni_Click);
            // 
            // lblNew
            // 
            this.lblNew.AutoSize = true;
            this.lblNew.Location = new System.Drawing.Point(12, 44);
            this.lblNew.Name = "lblNew";
            this.lblNew.Text = "DAT files with the new messages:";
            // 
            // txtNew
            // 
            this.txtNew.Location = new System.Drawing.Point(200, 41);
            this.txtNew.Name = "txtNew";
            this.txtNew.Size = new System.Drawing.Size(330, 20);
            this.txtNew.TabIndex = 2;
            this.txtNew.TextChanged += new System.EventHandler(this.txtNew_TextChanged);
            // 
            // btnNew
            // 
            this.btnNew.Location = new System.Drawing.Point(536, 39);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(30, 23);
            this.btnNew.TabIndex = 3;
            this.btnNew.Text = "...";
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // lblRes
            // 
            this.lblRes.AutoSize = true;
            this.lblRes.Location = new System.Drawing.Point(12, 73);
            this.lblRes.Name = "lblRes";
            this.lblRes.Text = "Rebuilt DAT files:";
            // 
            // txtRes
            // 
            this.txtRes.Location = new System.Drawing.Point(200, 70);
            this.txtRes.Name = "txtRes";
            this.txtRes.Size = new System.Drawing.Size(330, 20);
            this.txtRes.TabIndex = 4;
            this.txtRes.TextChanged += new System.EventHandler(this.txtRes_TextChanged);
            // 
            // btnRes
            // 
            this.btnRes.Location = new System.Drawing.Point(536, 68);
            this.btnRes.Name = "btnRes";
            this.btnRes.Size = new System.Drawing.Size(30, 23);
            this.btnRes.TabIndex = 5;
            this.btnRes.Text = "...";
            this.btnRes.Click += new System.EventHandler(this.btnRes_Click);
            // 
            // btnRebuild
            // 
            this.btnRebuild.Location = new System.Drawing.Point(12, 102);
            this.btnRebuild.Name = "btnRebuild";
            this.btnRebuild.Size = new System.Drawing.Size(100, 23);
            this.btnRebuild.TabIndex = 6;
            this.btnRebuild.Text = "Rebuild";
            this.btnRebuild.Click += new System.EventHandler(this.btnRebuild_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(466, 102);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 23);
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = "Close";
            // 
            // lbLog
            // 
            this.lbLog.HorizontalScrollbar = true;
            this.lbLog.Location = new System.Drawing.Point(12, 134);
            this.lbLog.Name = "lbLog";
            this.lbLog.Size = new System.Drawing.Size(554, 212);
            this.lbLog.TabIndex = 8;
            // 
            // FrmMassTransfert
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(578, 358);
            this.Controls.Add(this.lblIni);
            this.Controls.Add(this.txtIni);
            this.Controls.Add(this.btnIni);
            this.Controls.Add(this.lblNew);
            this.Controls.Add(this.txtNew);
            this.Controls.Add(this.btnNew);
            this.Controls.Add(this.lblRes);
            this.Controls.Add(this.txtRes);
            this.Controls.Add(this.btnRes);
            this.Controls.Add(this.btnRebuild);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lbLog);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmMassTransfert";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Rebuild DAT files";
            this.Load += new System.EventHandler(this.FrmMassTransfert_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblIni;
        private System.Windows.Forms.TextBox txtIni;
        private System.Windows.Forms.Button btnIni;
        private System.Windows.Forms.Label lblNew;
        private System.Windows.Forms.TextBox txtNew;
        private System.Windows.Forms.Button btnNew;
        private System.Windows.Forms.Label lblRes;
        private System.Windows.Forms.TextBox txtRes;
        private System.Windows.Forms.Button btnRes;
        private System.Windows.Forms.Button btnRebuild;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.ListBox lbLog;
        private System.Windows.Forms.FolderBrowserDialog fbdPath;
    }
}
