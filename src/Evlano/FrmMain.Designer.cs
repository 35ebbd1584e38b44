namespace Evlano
{
    partial class FrmMain 
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox gbOptions;
        private System.Windows.Forms.OpenFileDialog openFile;
        private System.Windows.Forms.Button btnOptions;
        private System.Windows.Forms.StatusStrip ssField;
        private System.Windows.Forms.SaveFileDialog saveField;
        private System.Windows.Forms.OpenFileDialog dlgOpenTxt;
        private System.Windows.Forms.SaveFileDialog dlgSaveTxt;
        private System.Windows.Forms.GroupBox gbOpen;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.Button btnSaveIn;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnSaveInIso;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.ContextMenuStrip cmsMsg;
        private System.Windows.Forms.ToolStripProgressBar tspbBusy;
        private System.Windows.Forms.ToolStripStatusLabel tssLBusy;
        private System.Windows.Forms.MenuStrip msMain;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem preferencesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveInISOToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cancelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem searchToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private SearchableControls.SearchableRichTextBox rtbDialogs;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem addCommandToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem textualsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem flowControlToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem partyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem buttonsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem variablesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem choiceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem eolToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newpageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem party1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem party2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem party3ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem circleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem triangleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem squareToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem crossToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pauseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem timerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem var1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem var2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem var3ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem scrollingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem spacedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stopToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem massFileTransfertToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem wINDOWBINToolStripMenuItem;
        private System.Windows.Forms.GroupBox gbCommands;
        private System.Windows.Forms.TreeView tvFiles;
        private System.Windows.Forms.PictureBox pbField;
        private System.Windows.Forms.FolderBrowserDialog fbdField;
        private System.Windows.Forms.Button btnCmdGray;
        private System.Windows.Forms.Button btnCmdMulticolor;
        private System.Windows.Forms.Button btnCmdBlink;
        private System.Windows.Forms.Button btnCmdBlue;
        private System.Windows.Forms.Button btnCmdWhite;
        private System.Windows.Forms.Button btnCmdYellow;
        private System.Windows.Forms.Button btnCmdCyan;
        private System.Windows.Forms.Button btnCmdGreen;
        private System.Windows.Forms.Button btnCmdRed;
        private System.Windows.Forms.Button btnCmdPurple;
        private System.Windows.Forms.TabControl tcDialogs;
        private System.Windows.Forms.TabPage tpMessages;
        private System.Windows.Forms.TabPage tpLog;
        private System.Windows.Forms.Button btnCmdClad;
        private System.Windows.Forms.Button btnCmdYuf;
        private System.Windows.Forms.Button btnCmdCid;
        private System.Windows.Forms.Button btnCmdVincent;
        private System.Windows.Forms.Button btnCmdCait;
        private System.Windows.Forms.Button btnCmdBarret;
        private System.Windows.Forms.Button btnCmdTifa;
        private System.Windows.Forms.Button btnCmdAeris;
        private System.Windows.Forms.Button btnCmdNanaki;
        private System.Windows.Forms.ListBox lbLog;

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

        #region Code generated by the Windows Form Designer

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.cmsMsg = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cutToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.addCommandToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.textualsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.choiceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.flowControlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newpageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pauseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scrollingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.spacedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.partyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.party1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.party2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.party3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.circleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.triangleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.squareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.crossToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.variablesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.var1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.var2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.var3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gbOptions = new System.Windows.Forms.GroupBox();
            this.btnOptions = new System.Windows.Forms.Button();
            this.openFile = new System.Windows.Forms.OpenFileDialog();
            this.ssField = new System.Windows.Forms.StatusStrip();
            this.tspbBusy = new System.Windows.Forms.ToolStripProgressBar();
            this.tssLBusy = new System.Windows.Forms.ToolStripStatusLabel();
            this.saveField = new System.Windows.Forms.SaveFileDialog();
            this.dlgOpenTxt = new System.Windows.Forms.OpenFileDialog();
            this.dlgSaveTxt = new System.Windows.Forms.SaveFileDialog();
            this.gbOpen = new System.Windows.Forms.GroupBox();
            this.btnSaveInIso = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnOpen = new System.Windows.Forms.Button();
            this.btnSaveIn = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.msMain = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveInISOToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cancelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.searchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.massFileTransfertToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wINDOWBINToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.preferencesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.rtbDialogs = new SearchableControls.SearchableRichTextBox();
            this.gbCommands = new System.Windows.Forms.GroupBox();
            this.btnCmdYuf = new System.Windows.Forms.Button();
            this.btnCmdCid = new System.Windows.Forms.Button();
            this.btnCmdVincent = new System.Windows.Forms.Button();
            this.btnCmdCait = new System.Windows.Forms.Button();
            this.btnCmdBarret = new System.Windows.Forms.Button();
            this.btnCmdTifa = new System.Windows.Forms.Button();
            this.btnCmdAeris = new System.Windows.Forms.Button();
            this.btnCmdNanaki = new System.Windows.Forms.Button();
            this.btnCmdClad = new System.Windows.Forms.Button();
            this.btnCmdMulticolor = new System.Windows.Forms.Button();
            this.btnCmdBlink = new System.Windows.Forms.Button();
            this.btnCmdBlue = new System.Windows.Forms.Button();
            this.btnCmdWhite = new System.Windows.Forms.Button();
            this.btnCmdYellow = new System.Windows.Forms.Button();
            this.btnCmdCyan = new System.Windows.Forms.Button();
            this.btnCmdGreen = new System.Windows.Forms.Button();
            this.btnCmdRed = new System.Windows.Forms.Button();
            this.btnCmdPurple = new System.Windows.Forms.Button();
            this.btnCmdGray = new System.Windows.Forms.Button();
            this.tvFiles = new System.Windows.Forms.TreeView();
            this.fbdField = new System.Windows.Forms.FolderBrowserDialog();
            this.tcDialogs = new System.Windows.Forms.TabControl();
            this.tpMessages = new System.Windows.Forms.TabPage();
            this.tpLog = new System.Windows.Forms.TabPage();
            this.pbField = new System.Windows.Forms.PictureBox();
            this.lbLog = new System.Windows.Forms.ListBox();
            this.cmsMsg.SuspendLayout();
            this.gbOptions.SuspendLayout();
            this.ssField.SuspendLayout();
            this.gbOpen.SuspendLayout();
            this.msMain.SuspendLayout();
            this.gbCommands.SuspendLayout();
            this.tcDialogs.SuspendLayout();
            this.tpMessages.SuspendLayout();
            this.tpLog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbField)).BeginInit();
            this.SuspendLayout();
            // 
            // cmsMsg
            // 
            this.cmsMsg.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cutToolStripMenuItem1,
            this.copyToolStripMenuItem1,
            this.pasteToolStripMenuItem1,
            this.addCommandToolStripMenuItem});
            this.cmsMsg.Name = "cmsMsg";
            this.cmsMsg.Size = new System.Drawing.Size(165, 92);
            this.cmsMsg.Opening += new System.ComponentModel.CancelEventHandler(this.cmsMsg_Opening);
            // 
            // cutToolStripMenuItem1
            // 
            this.cutToolStripMenuItem1.Name = "cutToolStripMenuItem1";
            this.cutToolStripMenuItem1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control)));
            this.cutToolStripMenuItem1.Size = new System.Drawing.Size(164, 22);
            this.cutToolStripMenuItem1.Text = "Cut";
            this.cutToolStripMenuItem1.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem1
            // 
            this.copyToolStripMenuItem1.Name = "copyToolStripMenuItem1";
            this.copyToolStripMenuItem1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
            this.copyToolStripMenuItem1.Size = new System.Drawing.Size(164, 22);
            this.copyToolStripMenuItem1.Text = "Copy";
            this.copyToolStripMenuItem1.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem1
            // 
            this.pasteToolStripMenuItem1.Name = "pasteToolStripMenuItem1";
            this.pasteToolStripMenuItem1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control)));
            this.pasteToolStripMenuItem1.Size = new System.Drawing.Size(164, 22);
            this.pasteToolStripMenuItem1.Text = "Paste";
            this.pasteToolStripMenuItem1.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // addCommandToolStripMenuItem
            // 
            this.addCommandToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.textualsToolStripMenuItem,
            this.flowControlToolStripMenuItem,
            this.partyToolStripMenuItem,
            this.buttonsToolStripMenuItem,
            this.variablesToolStripMenuItem});
            this.addCommandToolStripMenuItem.Name = "addCommandToolStripMenuItem";
            this.addCommandToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.addCommandToolStripMenuItem.Text = "Add command...";
            // 
            // textualsToolStripMenuItem
            // 
            this.textualsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.choiceToolStripMenuItem});
            this.textualsToolStripMenuItem.Name = "textualsToolStripMenuItem";
            this.textualsToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.textualsToolStripMenuItem.Text = "Textual...";
            // 
            // choiceToolStripMenuItem
            // 
            this.choiceToolStripMenuItem.Name = "choiceToolStripMenuItem";
            this.choiceToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.choiceToolStripMenuItem.Text = "Choice";
            this.choiceToolStripMenuItem.Click += new System.EventHandler(this.choiceToolStripMenuItem_Click);
            // 
            // flowControlToolStripMenuItem
            // 
            this.flowControlToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.eolToolStripMenuItem,
            this.newpageToolStripMenuItem,
            this.pauseToolStripMenuItem,
            this.timerToolStripMenuItem,
            this.scrollingToolStripMenuItem,
            this.spacedToolStripMenuItem,
            this.stopToolStripMenuItem});
            this.flowControlToolStripMenuItem.Name = "flowControlToolStripMenuItem";
            this.flowControlToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.flowControlToolStripMenuItem.Text = "Flow control...";
            // 
            // eolToolStripMenuItem
            // 
            this.eolToolStripMenuItem.Name = "eolToolStripMenuItem";
            this.eolToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.eolToolStripMenuItem.Text = "eol";
            this.eolToolStripMenuItem.Click += new System.EventHandler(this.choiceToolStripMenuItem_Click);
            // 
            // newpageToolStripMenuItem
            // 
            this.newpageToolStripMenuItem.Name = "newpageToolStripMenuItem";
            this.newpageToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.newpageToolStripMenuItem.Text = "newpage";
            this.newpageToolStripMenuItem.Click += new System.EventHandler(this.choiceToolStripMenuItem_Click);
            // 
            // pauseToolStripMenuItem
            // 
            this.pauseToolStripMenuItem.Name = "pauseToolStripMenuItem";
            this.pauseToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.pauseToolStripMenuItem.Text = "pause";
            this.pauseToolStripMenuItem.Click += new System.EventHandler(this.choiceToolStripMenuItem_Click);
            // 
            // timerToolStripMenuItem
            // 
            this.timerToolStripMenuItem.Name = "timerToolStripMenuItem";
            this.timerToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.timerToolStripMenuItem.Text = "timer";
            this.timerToolStripMenuItem.Click += new System.EventHandler(this.choiceToolStripMenuItem_Click);
            // 
            // scrollingToolStripMenuItem
            // 
            this.scrollingToolStripMenuItem.Name = "scrollingToolStripMenuItem";
            this.scrollingToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.scrollingToolStripMenuItem.Text = "scrolling";
            this.scrollingToolStripMenuItem.Click += new System.EventHandler(this.choiceToolStripMenuItem_Click);
            // 
            // spacedToolStripMenuItem
            // 
            this.spacedToolStripMenuItem.Name = "spacedToolStripMenuItem";
            this.spacedToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.spacedToolStripMenuItem.Text = "spaced";
            this.spacedToolStripMenuItem.Click += new System.EventHandler(this.choiceToolStripMenuItem_Click);
            // 
            // stopToolStripMenuItem
            // 
            this.stopToolStripMenuItem.Name = "stopToolStripMenuItem";
            this.stopToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.stopToolStripMenuItem.Text = "stop";
            this.stopToolStripMenuItem.Click += new System.EventHandler(this.choiceToolStripMenuItem_Click);
            // 
            // partyToolStripMenuItem
            // 
            this.partyToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.party1ToolStripMenuItem,
            this.party2ToolStripMenuItem,
            this.party3ToolStripMenuItem});
            this.partyToolStripMenuItem.Name = "partyToolStripMenuItem";
            this.partyToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.partyToolStripMenuItem.Text = "Party...";
            // 
            // party1ToolStripMenuItem
            // 
            this.party1ToolStripMenuItem.Name = "party1ToolStripMenuItem";
            this.party1ToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.party1ToolStripMenuItem.Text = "party1";
            this.party1ToolStripMenuItem.Click += new System.EventHandler(this.choiceToolStripMenuItem_Click);
            // 
            // party2ToolStripMenuItem
            // 
            this.party2ToolStripMenuItem.Name = "party2ToolStripMenuItem";
            this.party2ToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.party2ToolStripMenuItem.Text = "party2";
            this.party2ToolStripMenuItem.Click += new System.EventHandler(this.choiceToolStripMenuItem_Click);
            // 
            // party3ToolStripMenuItem
            // 
            this.party3ToolStripMenuItem.Name = "party3ToolStripMenuItem";
            this.party3ToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.party3ToolStripMenuItem.Text = "party3";
            this.party3ToolStripMenuItem.Click += new System.EventHandler(this.choiceToolStripMenuItem_Click);
            // 
            // buttonsToolStripMenuItem
            // 
            this.buttonsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.circleToolStripMenuItem,
            this.triangleToolStripMenuItem,
            this.squareToolStripMenuItem,
            this.crossToolStripMenuItem});
            this.buttonsToolStripMenuItem.Name = "buttonsToolStripMenuItem";
            this.buttonsToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.buttonsToolStripMenuItem.Text = "Buttons...";
            // 
            // circleToolStripMenuItem
            // 
            this.circleToolStripMenuItem.Name = "circleToolStripMenuItem";
            this.circleToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.circleToolStripMenuItem.Text = "circle";
            this.circleToolStripMenuItem.Click += new System.EventHandler(this.choiceToolStripMenuItem_Click);
            // 
            // triangleToolStripMenuItem
            // 
            this.triangleToolStripMenuItem.Name = "triangleToolStripMenuItem";
            this.triangleToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.triangleToolStripMenuItem.Text = "triangle";
            this.triangleToolStripMenuItem.Click += new System.EventHandler(this.choiceToolStripMenuItem_Click);
            // 
            // squareToolStripMenuItem
            // 
            this.squareToolStripMenuItem.Name = "squareToolStripMenuItem";
            this.squareToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.squareToolStripMenuItem.Text = "square";
            this.squareToolStripMenuItem.Click += new System.EventHandler(this.choiceToolStripMenuItem_Click);
            // 
            // crossToolStripMenuItem
            // 
            this.crossToolStripMenuItem.Name = "crossToolStripMenuItem";
            this.crossToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.crossToolStripMenuItem.Text = "cross";
            this.crossToolStripMenuItem.Click += new System.EventHandler(this.choiceToolStripMenuItem_Click);
            // 
            // variablesToolStripMenuItem
            // 
            this.variablesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.var1ToolStripMenuItem,
            this.var2ToolStripMenuItem,
            this.var3ToolStripMenuItem});
            this.variablesToolStripMenuItem.Name = "variablesToolStripMenuItem";
            this.variablesToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.variablesToolStripMenuItem.Text = "Variables...";
            // 
            // var1ToolStripMenuItem
            // 
            this.var1ToolStripMenuItem.Name = "var1ToolStripMenuItem";
            this.var1ToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.var1ToolStripMenuItem.Text = "var1";
            this.var1ToolStripMenuItem.Click += new System.EventHandler(this.choiceToolStripMenuItem_Click);
            // 
            // var2ToolStripMenuItem
            // 
            this.var2ToolStripMenuItem.Name = "var2ToolStripMenuItem";
            this.var2ToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.var2ToolStripMenuItem.Text = "var2";
            this.var2ToolStripMenuItem.Click += new System.EventHandler(this.choiceToolStripMenuItem_Click);
            // 
            // var3ToolStripMenuItem
            // 
            this.var3ToolStripMenuItem.Name = "var3ToolStripMenuItem";
            this.var3ToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.var3ToolStripMenuItem.Text = "var3";
            this.var3ToolStripMenuItem.Click += new System.EventHandler(this.choiceToolStripMenuItem_Click);
            // 
            // gbOptions
            // 
            this.gbOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.gbOptions.Controls.Add(this.btnOptions);
            this.gbOptions.Location = new System.Drawing.Point(741, 27);
            this.gbOptions.Name = "gbOptions";
            this.gbOptions.Size = new System.Drawing.Size(58, 62);
            this.gbOptions.TabIndex = 4;
            this.gbOptions.TabStop = false;
            this.gbOptions.Text = "Options";
            // 
            // btnOptions
            // 
            this.btnOptions.Image = global::Evlano.Properties.Resources.cog_edit;
            this.btnOptions.Location = new System.Drawing.Point(6, 20);
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.Size = new System.Drawing.Size(40, 34);
            this.btnOptions.TabIndex = 0;
            this.btnOptions.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnOptions.UseVisualStyleBackColor = true;
            this.btnOptions.Click += new System.EventHandler(this.btnOptions_Click);
            // 
            // openFile
            // 
            this.openFile.Filter = "Fichiers DAT|*.DAT|Tous les fichiers|*.*";
            // 
            // ssField
            // 
            this.ssField.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tspbBusy,
            this.tssLBusy});
            this.ssField.Location = new System.Drawing.Point(0, 522);
            this.ssField.Name = "ssField";
            this.ssField.Size = new System.Drawing.Size(675, 22);
            this.ssField.TabIndex = 7;
            // 
            // tspbBusy
            // 
            this.tspbBusy.Name = "tspbBusy";
            this.tspbBusy.Size = new System.Drawing.Size(100, 16);
            this.tspbBusy.Visible = false;
            // 
            // tssLBusy
            // 
            this.tssLBusy.Name = "tssLBusy";
            this.tssLBusy.Size = new System.Drawing.Size(0, 17);
            // 
            // saveField
            // 
            this.saveField.Filter = "Fichiers DAT|*.DAT|Tous les fichiers|*.*";
            // 
            // dlgOpenTxt
            // 
            this.dlgOpenTxt.Filter = "Fichier Textes|*.txt|Tous les fichiers|*.*";
            this.dlgOpenTxt.Tag = "";
            // 
            // dlgSaveTxt
            // 
            this.dlgSaveTxt.Filter = "Fichier Textes|*.txt|Tous les fichiers|*.*";
            // 
            // gbOpen
            // 
            this.gbOpen.Controls.Add(this.btnExport);
            this.gbOpen.Controls.Add(this.btnImport);
            this.gbOpen.Controls.Add(this.btnSaveInIso);
            this.gbOpen.Controls.Add(this.btnOpen);
            this.gbOpen.Controls.Add(this.btnSaveIn);
            this.gbOpen.Controls.Add(this.btnSave);
            this.gbOpen.Location = new System.Drawing.Point(12, 28);
            this.gbOpen.Name = "gbOpen";
            this.gbOpen.Size = new System.Drawing.Size(488, 61);
            this.gbOpen.TabIndex = 1;
            this.gbOpen.TabStop = false;
            this.gbOpen.Text = "Files";
            // 
            // btnSaveInIso
            // 
            this.btnSaveInIso.Enabled = false;
            this.btnSaveInIso.Image = global::Evlano.Properties.Resources.cd_edit;
            this.btnSaveInIso.Location = new System.Drawing.Point(247, 19);
            this.btnSaveInIso.Name = "btnSaveInIso";
            this.btnSaveInIso.Size = new System.Drawing.Size(99, 34);
            this.btnSaveInIso.TabIndex = 9;
            this.btnSaveInIso.Text = "Save in ISO";
            this.btnSaveInIso.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSaveInIso.UseVisualStyleBackColor = true;
            this.btnSaveInIso.Click += new System.EventHandler(this.btnSaveInIso_Click);
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(352, 19);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(62, 34);
            this.btnImport.TabIndex = 10;
            this.btnImport.Text = "Import...";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(420, 19);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(62, 34);
            this.btnExport.TabIndex = 11;
            this.btnExport.Text = "Export...";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnOpen
            // 
            this.btnOpen.Image = global::Evlano.Properties.Resources.folder_page;
            this.btnOpen.Location = new System.Drawing.Point(6, 19);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(68, 34);
            this.btnOpen.TabIndex = 8;
            this.btnOpen.Text = "Open...";
            this.btnOpen.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnSaveIn
            // 
            this.btnSaveIn.Enabled = false;
            this.btnSaveIn.Image = global::Evlano.Properties.Resources.disk_multiple;
            this.btnSaveIn.Location = new System.Drawing.Point(151, 19);
            this.btnSaveIn.Name = "btnSaveIn";
            this.btnSaveIn.Size = new System.Drawing.Size(90, 34);
            this.btnSaveIn.TabIndex = 7;
            this.btnSaveIn.Text = "Save as...";
            this.btnSaveIn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSaveIn.UseVisualStyleBackColor = true;
            this.btnSaveIn.Click += new System.EventHandler(this.btnSaveIn_Click);
            // 
            // btnSave
            // 
            this.btnSave.Enabled = false;
            this.btnSave.Image = global::Evlano.Properties.Resources.disk;
            this.btnSave.Location = new System.Drawing.Point(80, 19);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(65, 34);
            this.btnSave.TabIndex = 6;
            this.btnSave.Text = "Save";
            this.btnSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // msMain
            // 
            this.msMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.preferencesToolStripMenuItem,
            this.toolStripMenuItem1});
            this.msMain.Location = new System.Drawing.Point(0, 0);
            this.msMain.Name = "msMain";
            this.msMain.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.msMain.Size = new System.Drawing.Size(675, 24);
            this.msMain.TabIndex = 9;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.saveInISOToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control)));
            this.openToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.openToolStripMenuItem.Text = "&Open FIELD directory...";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Enabled = false;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control)));
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Enabled = false;
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.I | System.Windows.Forms.Keys.Control)));
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.saveAsToolStripMenuItem.Text = "S&ave as...";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // saveInISOToolStripMenuItem
            // 
            this.saveInISOToolStripMenuItem.Enabled = false;
            this.saveInISOToolStripMenuItem.Name = "saveInISOToolStripMenuItem";
            this.saveInISOToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Control)));
            this.saveInISOToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.saveInISOToolStripMenuItem.Text = "Save in &ISO";
            this.saveInISOToolStripMenuItem.Click += new System.EventHandler(this.saveInISOToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.B | System.Windows.Forms.Keys.Control)));
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cancelToolStripMenuItem,
            this.toolStripSeparator2,
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.toolStripSeparator1,
            this.searchToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.editToolStripMenuItem.Text = "E&dit";
            // 
            // cancelToolStripMenuItem
            // 
            this.cancelToolStripMenuItem.Name = "cancelToolStripMenuItem";
            this.cancelToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control)));
            this.cancelToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.cancelToolStripMenuItem.Text = "Cancel";
            this.cancelToolStripMenuItem.Click += new System.EventHandler(this.cancelToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(153, 6);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control)));
            this.cutToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.cutToolStripMenuItem.Text = "Cut";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control)));
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(153, 6);
            // 
            // searchToolStripMenuItem
            // 
            this.searchToolStripMenuItem.Name = "searchToolStripMenuItem";
            this.searchToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control)));
            this.searchToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.searchToolStripMenuItem.Text = "Search";
            this.searchToolStripMenuItem.Click += new System.EventHandler(this.searchToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.massFileTransfertToolStripMenuItem,
            this.wINDOWBINToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.toolsToolStripMenuItem.Text = "&Tools";
            // 
            // massFileTransfertToolStripMenuItem
            // 
            this.massFileTransfertToolStripMenuItem.Name = "massFileTransfertToolStripMenuItem";
            this.massFileTransfertToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.massFileTransfertToolStripMenuItem.Text = "Rebuild DAT files...";
            this.massFileTransfertToolStripMenuItem.Click += new System.EventHandler(this.massFileTransfertToolStripMenuItem_Click);
            // 
            // wINDOWBINToolStripMenuItem
            // 
            this.wINDOWBINToolStripMenuItem.Name = "wINDOWBINToolStripMenuItem";
            this.wINDOWBINToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.wINDOWBINToolStripMenuItem.Text = "Manage window.bin...";
            this.wINDOWBINToolStripMenuItem.Click += new System.EventHandler(this.wINDOWBINToolStripMenuItem_Click);
            // 
            // preferencesToolStripMenuItem
            // 
            this.preferencesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.optionsToolStripMenuItem});
            this.preferencesToolStripMenuItem.Name = "preferencesToolStripMenuItem";
            this.preferencesToolStripMenuItem.Size = new System.Drawing.Size(58, 20);
            this.preferencesToolStripMenuItem.Text = "&Settings";
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control)));
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.optionsToolStripMenuItem.Text = "O&ptions...";
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(24, 20);
            this.toolStripMenuItem1.Text = "?";
            // 
            // rtbDialogs
            // 
            this.rtbDialogs.AcceptsTab = true;
            this.rtbDialogs.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbDialogs.ContextMenuStrip = this.cmsMsg;
            this.rtbDialogs.DetectUrls = false;
            this.rtbDialogs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbDialogs.Enabled = false;
            this.rtbDialogs.HideSelection = false;
            this.rtbDialogs.Location = new System.Drawing.Point(3, 3);
            this.rtbDialogs.Name = "rtbDialogs";
            this.rtbDialogs.Size = new System.Drawing.Size(446, 392);
            this.rtbDialogs.TabIndex = 10;
            this.rtbDialogs.Text = "";
            this.rtbDialogs.WordWrap = false;
            this.rtbDialogs.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rtbDialogs_KeyDown);
            this.rtbDialogs.TextChanged += new System.EventHandler(this.rtbDialogs_TextChanged);
            // 
            // gbCommands
            // 
            this.gbCommands.Controls.Add(this.btnCmdYuf);
            this.gbCommands.Controls.Add(this.btnCmdCid);
            this.gbCommands.Controls.Add(this.btnCmdVincent);
            this.gbCommands.Controls.Add(this.btnCmdCait);
            this.gbCommands.Controls.Add(this.btnCmdBarret);
            this.gbCommands.Controls.Add(this.btnCmdTifa);
            this.gbCommands.Controls.Add(this.btnCmdAeris);
            this.gbCommands.Controls.Add(this.btnCmdNanaki);
            this.gbCommands.Controls.Add(this.btnCmdClad);
            this.gbCommands.Controls.Add(this.btnCmdMulticolor);
            this.gbCommands.Controls.Add(this.btnCmdBlink);
            this.gbCommands.Controls.Add(this.btnCmdBlue);
            this.gbCommands.Controls.Add(this.btnCmdWhite);
            this.gbCommands.Controls.Add(this.btnCmdYellow);
            this.gbCommands.Controls.Add(this.btnCmdCyan);
            this.gbCommands.Controls.Add(this.btnCmdGreen);
            this.gbCommands.Controls.Add(this.btnCmdRed);
            this.gbCommands.Controls.Add(this.btnCmdPurple);
            this.gbCommands.Controls.Add(this.btnCmdGray);
            this.gbCommands.Enabled = false;
            this.gbCommands.Location = new System.Drawing.Point(506, 28);
            this.gbCommands.Name = "gbCommands";
            this.gbCommands.Size = new System.Drawing.Size(229, 61);
            this.gbCommands.TabIndex = 11;
            this.gbCommands.TabStop = false;
            this.gbCommands.Text = "Commands";
            // 
            // btnCmdYuf
            // 
            this.btnCmdYuf.BackColor = System.Drawing.Color.Gray;
            this.btnCmdYuf.BackgroundImage = global::Evlano.Properties.Resources.yuffie_s;
            this.btnCmdYuf.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCmdYuf.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCmdYuf.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCmdYuf.Location = new System.Drawing.Point(116, 41);
            this.btnCmdYuf.Name = "btnCmdYuf";
            this.btnCmdYuf.Size = new System.Drawing.Size(16, 16);
            this.btnCmdYuf.TabIndex = 18;
            this.btnCmdYuf.UseVisualStyleBackColor = false;
            this.btnCmdYuf.Click += new System.EventHandler(this.InsertCharacters);
            // 
            // btnCmdCid
            // 
            this.btnCmdCid.BackColor = System.Drawing.Color.Gray;
            this.btnCmdCid.BackgroundImage = global::Evlano.Properties.Resources.cid_s;
            this.btnCmdCid.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCmdCid.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCmdCid.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCmdCid.Location = new System.Drawing.Point(182, 41);
            this.btnCmdCid.Name = "btnCmdCid";
            this.btnCmdCid.Size = new System.Drawing.Size(16, 16);
            this.btnCmdCid.TabIndex = 17;
            this.btnCmdCid.UseVisualStyleBackColor = false;
            this.btnCmdCid.Click += new System.EventHandler(this.InsertCharacters);
            // 
            // btnCmdVincent
            // 
            this.btnCmdVincent.BackColor = System.Drawing.Color.Gray;
            this.btnCmdVincent.BackgroundImage = global::Evlano.Properties.Resources.vincent_s;
            this.btnCmdVincent.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCmdVincent.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCmdVincent.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCmdVincent.Location = new System.Drawing.Point(160, 41);
            this.btnCmdVincent.Name = "btnCmdVincent";
            this.btnCmdVincent.Size = new System.Drawing.Size(16, 16);
            this.btnCmdVincent.TabIndex = 16;
            this.btnCmdVincent.UseVisualStyleBackColor = false;
            this.btnCmdVincent.Click += new System.EventHandler(this.InsertCharacters);
            // 
            // btnCmdCait
            // 
            this.btnCmdCait.BackColor = System.Drawing.Color.Gray;
            this.btnCmdCait.BackgroundImage = global::Evlano.Properties.Resources.caitsith_s;
            this.btnCmdCait.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCmdCait.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCmdCait.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCmdCait.Location = new System.Drawing.Point(138, 41);
            this.btnCmdCait.Name = "btnCmdCait";
            this.btnCmdCait.Size = new System.Drawing.Size(16, 16);
            this.btnCmdCait.TabIndex = 15;
            this.btnCmdCait.UseVisualStyleBackColor = false;
            this.btnCmdCait.Click += new System.EventHandler(this.InsertCharacters);
            // 
            // btnCmdBarret
            // 
            this.btnCmdBarret.BackColor = System.Drawing.Color.Gray;
            this.btnCmdBarret.BackgroundImage = global::Evlano.Properties.Resources.barret_s;
            this.btnCmdBarret.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCmdBarret.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCmdBarret.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCmdBarret.Location = new System.Drawing.Point(28, 41);
            this.btnCmdBarret.Name = "btnCmdBarret";
            this.btnCmdBarret.Size = new System.Drawing.Size(16, 16);
            this.btnCmdBarret.TabIndex = 14;
            this.btnCmdBarret.UseVisualStyleBackColor = false;
            this.btnCmdBarret.Click += new System.EventHandler(this.InsertCharacters);
            // 
            // btnCmdTifa
            // 
            this.btnCmdTifa.BackColor = System.Drawing.Color.Gray;
            this.btnCmdTifa.BackgroundImage = global::Evlano.Properties.Resources.tifa_s;
            this.btnCmdTifa.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCmdTifa.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCmdTifa.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCmdTifa.Location = new System.Drawing.Point(50, 41);
            this.btnCmdTifa.Name = "btnCmdTifa";
            this.btnCmdTifa.Size = new System.Drawing.Size(16, 16);
            this.btnCmdTifa.TabIndex = 13;
            this.btnCmdTifa.UseVisualStyleBackColor = false;
            this.btnCmdTifa.Click += new System.EventHandler(this.InsertCharacters);
            // 
            // btnCmdAeris
            // 
            this.btnCmdAeris.BackColor = System.Drawing.Color.Gray;
            this.btnCmdAeris.BackgroundImage = global::Evlano.Properties.Resources.aeris_s;
            this.btnCmdAeris.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCmdAeris.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCmdAeris.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCmdAeris.Location = new System.Drawing.Point(72, 41);
            this.btnCmdAeris.Name = "btnCmdAeris";
            this.btnCmdAeris.Size = new System.Drawing.Size(16, 16);
            this.btnCmdAeris.TabIndex = 12;
            this.btnCmdAeris.UseVisualStyleBackColor = false;
            this.btnCmdAeris.Click += new System.EventHandler(this.InsertCharacters);
            // 
            // btnCmdNanaki
            // 
            this.btnCmdNanaki.BackColor = System.Drawing.Color.Gray;
            this.btnCmdNanaki.BackgroundImage = global::Evlano.Properties.Resources.red13_s;
            this.btnCmdNanaki.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCmdNanaki.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCmdNanaki.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCmdNanaki.Location = new System.Drawing.Point(94, 41);
            this.btnCmdNanaki.Name = "btnCmdNanaki";
            this.btnCmdNanaki.Size = new System.Drawing.Size(16, 16);
            this.btnCmdNanaki.TabIndex = 11;
            this.btnCmdNanaki.UseVisualStyleBackColor = false;
            this.btnCmdNanaki.Click += new System.EventHandler(this.InsertCharacters);
            // 
            // btnCmdClad
            // 
            this.btnCmdClad.BackColor = System.Drawing.Color.Gray;
            this.btnCmdClad.BackgroundImage = global::Evlano.Properties.Resources.clad_s;
            this.btnCmdClad.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCmdClad.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCmdClad.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCmdClad.Location = new System.Drawing.Point(6, 41);
            this.btnCmdClad.Name = "btnCmdClad";
            this.btnCmdClad.Size = new System.Drawing.Size(16, 16);
            this.btnCmdClad.TabIndex = 10;
            this.btnCmdClad.UseVisualStyleBackColor = false;
            this.btnCmdClad.Click += new System.EventHandler(this.InsertCharacters);
            // 
            // btnCmdMulticolor
            // 
            this.btnCmdMulticolor.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCmdMulticolor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCmdMulticolor.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCmdMulticolor.Image = global::Evlano.Properties.Resources.multi;
            this.btnCmdMulticolor.Location = new System.Drawing.Point(204, 19);
            this.btnCmdMulticolor.Name = "btnCmdMulticolor";
            this.btnCmdMulticolor.Size = new System.Drawing.Size(16, 16);
            this.btnCmdMulticolor.TabIndex = 9;
            this.btnCmdMulticolor.UseVisualStyleBackColor = true;
            this.btnCmdMulticolor.Click += new System.EventHandler(this.InsertColors);
            // 
            // btnCmdBlink
            // 
            this.btnCmdBlink.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCmdBlink.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCmdBlink.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCmdBlink.Image = global::Evlano.Properties.Resources.blink;
            this.btnCmdBlink.Location = new System.Drawing.Point(182, 19);
            this.btnCmdBlink.Name = "btnCmdBlink";
            this.btnCmdBlink.Size = new System.Drawing.Size(16, 16);
            this.btnCmdBlink.TabIndex = 8;
            this.btnCmdBlink.UseVisualStyleBackColor = true;
            this.btnCmdBlink.Click += new System.EventHandler(this.InsertColors);
            // 
            // btnCmdBlue
            // 
            this.btnCmdBlue.BackColor = System.Drawing.Color.Blue;
            this.btnCmdBlue.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCmdBlue.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCmdBlue.Location = new System.Drawing.Point(28, 19);
            this.btnCmdBlue.Name = "btnCmdBlue";
            this.btnCmdBlue.Size = new System.Drawing.Size(16, 16);
            this.btnCmdBlue.TabIndex = 7;
            this.btnCmdBlue.UseVisualStyleBackColor = false;
            this.btnCmdBlue.Click += new System.EventHandler(this.InsertColors);
            // 
            // btnCmdWhite
            // 
            this.btnCmdWhite.BackColor = System.Drawing.Color.White;
            this.btnCmdWhite.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCmdWhite.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCmdWhite.Location = new System.Drawing.Point(160, 19);
            this.btnCmdWhite.Name = "btnCmdWhite";
            this.btnCmdWhite.Size = new System.Drawing.Size(16, 16);
            this.btnCmdWhite.TabIndex = 6;
            this.btnCmdWhite.UseVisualStyleBackColor = false;
            this.btnCmdWhite.Click += new System.EventHandler(this.InsertColors);
            // 
            // btnCmdYellow
            // 
            this.btnCmdYellow.BackColor = System.Drawing.Color.Yellow;
            this.btnCmdYellow.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCmdYellow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCmdYellow.Location = new System.Drawing.Point(138, 19);
            this.btnCmdYellow.Name = "btnCmdYellow";
            this.btnCmdYellow.Size = new System.Drawing.Size(16, 16);
            this.btnCmdYellow.TabIndex = 5;
            this.btnCmdYellow.UseVisualStyleBackColor = false;
            this.btnCmdYellow.Click += new System.EventHandler(this.InsertColors);
            // 
            // btnCmdCyan
            // 
            this.btnCmdCyan.BackColor = System.Drawing.Color.Cyan;
            this.btnCmdCyan.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCmdCyan.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCmdCyan.Location = new System.Drawing.Point(116, 19);
            this.btnCmdCyan.Name = "btnCmdCyan";
            this.btnCmdCyan.Size = new System.Drawing.Size(16, 16);
            this.btnCmdCyan.TabIndex = 4;
            this.btnCmdCyan.UseVisualStyleBackColor = false;
            this.btnCmdCyan.Click += new System.EventHandler(this.InsertColors);
            // 
            // btnCmdGreen
            // 
            this.btnCmdGreen.BackColor = System.Drawing.Color.Lime;
            this.btnCmdGreen.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCmdGreen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCmdGreen.Location = new System.Drawing.Point(94, 19);
            this.btnCmdGreen.Name = "btnCmdGreen";
            this.btnCmdGreen.Size = new System.Drawing.Size(16, 16);
            this.btnCmdGreen.TabIndex = 3;
            this.btnCmdGreen.UseVisualStyleBackColor = false;
            this.btnCmdGreen.Click += new System.EventHandler(this.InsertColors);
            // 
            // btnCmdRed
            // 
            this.btnCmdRed.BackColor = System.Drawing.Color.Red;
            this.btnCmdRed.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCmdRed.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCmdRed.Location = new System.Drawing.Point(50, 19);
            this.btnCmdRed.Name = "btnCmdRed";
            this.btnCmdRed.Size = new System.Drawing.Size(16, 16);
            this.btnCmdRed.TabIndex = 2;
            this.btnCmdRed.UseVisualStyleBackColor = false;
            this.btnCmdRed.Click += new System.EventHandler(this.InsertColors);
            // 
            // btnCmdPurple
            // 
            this.btnCmdPurple.BackColor = System.Drawing.Color.Fuchsia;
            this.btnCmdPurple.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCmdPurple.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCmdPurple.Location = new System.Drawing.Point(72, 19);
            this.btnCmdPurple.Name = "btnCmdPurple";
            this.btnCmdPurple.Size = new System.Drawing.Size(16, 16);
            this.btnCmdPurple.TabIndex = 1;
            this.btnCmdPurple.UseVisualStyleBackColor = false;
            this.btnCmdPurple.Click += new System.EventHandler(this.InsertColors);
            // 
            // btnCmdGray
            // 
            this.btnCmdGray.BackColor = System.Drawing.Color.Gray;
            this.btnCmdGray.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnCmdGray.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCmdGray.Location = new System.Drawing.Point(6, 19);
            this.btnCmdGray.Name = "btnCmdGray";
            this.btnCmdGray.Size = new System.Drawing.Size(16, 16);
            this.btnCmdGray.TabIndex = 0;
            this.btnCmdGray.UseVisualStyleBackColor = false;
            this.btnCmdGray.Click += new System.EventHandler(this.InsertColors);
            // 
            // tvFiles
            // 
            this.tvFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tvFiles.FullRowSelect = true;
            this.tvFiles.HideSelection = false;
            this.tvFiles.Location = new System.Drawing.Point(12, 95);
            this.tvFiles.Name = "tvFiles";
            this.tvFiles.Size = new System.Drawing.Size(185, 233);
            this.tvFiles.TabIndex = 18;
            this.tvFiles.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvFiles_AfterSelect);
            // 
            // fbdField
            // 
            this.fbdField.RootFolder = System.Environment.SpecialFolder.MyComputer;
            this.fbdField.ShowNewFolderButton = false;
            // 
            // tcDialogs
            // 
            this.tcDialogs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcDialogs.Controls.Add(this.tpMessages);
            this.tcDialogs.Controls.Add(this.tpLog);
            this.tcDialogs.Location = new System.Drawing.Point(203, 95);
            this.tcDialogs.Name = "tcDialogs";
            this.tcDialogs.SelectedIndex = 0;
            this.tcDialogs.Size = new System.Drawing.Size(596, 424);
            this.tcDialogs.TabIndex = 25;
            // 
            // tpMessages
            // 
            this.tpMessages.Controls.Add(this.rtbDialogs);
            this.tpMessages.Location = new System.Drawing.Point(4, 22);
            this.tpMessages.Name = "tpMessages";
            this.tpMessages.Padding = new System.Windows.Forms.Padding(3);
            this.tpMessages.Size = new System.Drawing.Size(452, 398);
            this.tpMessages.TabIndex = 0;
            this.tpMessages.Text = "Messages";
            this.tpMessages.UseVisualStyleBackColor = true;
            // 
            // tpLog
            // 
            this.tpLog.Controls.Add(this.lbLog);
            this.tpLog.Location = new System.Drawing.Point(4, 22);
            this.tpLog.Name = "tpLog";
            this.tpLog.Padding = new System.Windows.Forms.Padding(3);
            this.tpLog.Size = new System.Drawing.Size(452, 398);
            this.tpLog.TabIndex = 1;
            this.tpLog.Text = "Log";
            this.tpLog.UseVisualStyleBackColor = true;
            // 
            // pbField
            // 
            this.pbField.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pbField.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbField.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbField.Enabled = false;
            this.pbField.Location = new System.Drawing.Point(12, 334);
            this.pbField.Name = "pbField";
            this.pbField.Size = new System.Drawing.Size(185, 185);
            this.pbField.TabIndex = 24;
            this.pbField.TabStop = false;
            this.pbField.Click += new System.EventHandler(this.pbField_Click);
            // 
            // lbLog
            // 
            this.lbLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbLog.FormattingEnabled = true;
            this.lbLog.Location = new System.Drawing.Point(3, 3);
            this.lbLog.Name = "lbLog";
            this.lbLog.Size = new System.Drawing.Size(446, 381);
            this.lbLog.TabIndex = 0;
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(811, 544);
            this.Controls.Add(this.tcDialogs);
            this.Controls.Add(this.pbField);
            this.Controls.Add(this.tvFiles);
            this.Controls.Add(this.gbCommands);
            this.Controls.Add(this.ssField);
            this.Controls.Add(this.msMain);
            this.Controls.Add(this.gbOpen);
            this.Controls.Add(this.gbOptions);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.msMain;
            this.Name = "FrmMain";
            this.Text = "Evlano v2.1.2";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.cmsMsg.ResumeLayout(false);
            this.gbOptions.ResumeLayout(false);
            this.ssField.ResumeLayout(false);
            this.ssField.PerformLayout();
            this.gbOpen.ResumeLayout(false);
            this.msMain.ResumeLayout(false);
            this.msMain.PerformLayout();
            this.gbCommands.ResumeLayout(false);
            this.tcDialogs.ResumeLayout(false);
            this.tpMessages.ResumeLayout(false);
            this.tpLog.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbField)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
