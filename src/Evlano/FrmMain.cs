/*
 * Edits the text messages of field .DAT files in a Windows Forms window. Opening a folder lists
 * its .DAT files in tvFiles by category. Selecting a file loads its messages through _ff7Manager
 * into rtbDialogs, and saving splits the text back into messages for the manager to write to the
 * .DAT file or into an ISO. In the editor each message sits under a header line made of a
 * three-digit number and a dash run: SetEditor writes that layout and GetMessagesFromRichTextBox
 * parses it, so the two must keep agreeing. Control codes are text looked up in the manager's
 * AsciiTableExtract by numeric key, and the same keys are stored in the Tag values of menu items
 * and buttons. Colouring runs at two levels: ApplyOptions rewrites the whole RTF while _bigColor
 * is set, and at other times the TextChanged handler recolours only the edited line.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using soldier;
using System.Configuration;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

namespace Evlano
{
    public partial class FrmMain : Form
    {
        #region Constant
        /// <summary>
        /// Dash run that follows the number on each header line. ColorationRtf paints it with \cf2,
        /// and SetEditor and the split pattern in GetMessagesFromRichTextBox spell out the same run
        /// literally, so all three must stay identical.
        /// </summary>
        private const string SEPARATOR = "------------------------------------------------";
        /// <summary>
        /// Win32 scroll-bar selectors passed as nBar to GetScrollPos and SetScrollPos: 0 picks the
        /// horizontal bar, 1 the vertical.
        /// </summary>
        private const int SB_HORZ = 0x0;
        private const int SB_VERT = 0x1;
        /// <summary>
        /// Scroll messages posted by the scroll-position setters so the control moves its content
        /// to the new bar position; SB_THUMBPOSITION goes in the low word of wParam and the
        /// position in the high word.
        /// </summary>
        private const int WM_HSCROLL = 0x0114;
        private const int WM_VSCROLL = 0x0115;
        private const int SB_THUMBPOSITION = 4;
        #endregion

        #region Attribute
        /// <summary>
        /// Null when the constructor could not build it from the ASCII table path;
        /// tvFiles_AfterSelect tries again before loading a file.
        /// </summary>
        private soldier.FF7FieldManager _ff7Manager;
        /// <summary>
        /// Full path of the .DAT file last loaded into the editor, taken from the tree node's Name.
        /// </summary>
        private string _currentFile;
        /// <summary>
        /// Set while the whole editor text or RTF is reassigned, so rtbDialogs_TextChanged skips
        /// its per-line recolouring during bulk updates.
        /// </summary>
        private bool _bigColor;
        /// <summary>
        /// An empty string means no ISO has been chosen; btnSaveInIso_Click then shows an alert
        /// instead of saving.
        /// </summary>
        private string _isoFile;
        private bool _coloration;
        private bool _wordSelect;
        private bool _horizRedim;
        private bool _vertRedim;
        private bool _usedMessagesOnly;
        /// <summary>
        /// Editor font, parsed from the Font setting in the constructor and applied to rtbDialogs
        /// by ApplyOptions.
        /// </summary>
        private Font _font;
        private string _asciiPath;
        /// <summary>
        /// Folder last opened with btnOpen_Click; the next browse starts there, and SaveOptions
        /// persists it.
        /// </summary>
        private string _lastFieldPath;
        /// <summary>
        /// Tree node whose file is in the editor, reselected when the user cancels leaving a
        /// modified file.
        /// </summary>
        private TreeNode _previousSelectedNode;
        /// <summary>
        /// Three folder paths read in the constructor from DatPathIni, DatPathNew and DatPathRes,
        /// and written back by every SaveOptions call.
        /// </summary>
        public string _datIni, _datNew, _datRes;
        #endregion

        #region DLLImport
        /// <summary>
        /// GetScrollPos is declared with an int window handle, so callers cast the control's
        /// Handle; the other two imports take IntPtr.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int GetScrollPos(int hWnd, int nBar);
        [DllImport("user32.dll")]
        private static extern int SetScrollPos(IntPtr hWnd, int nBar, int nPos, bool bRedraw);
        /// <summary>
        /// PostMessage queues the message without waiting for the control to handle it, so the
        /// scroll takes effect once the message loop processes it.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool PostMessageA(IntPtr hWnd, int nBar, int wParam, int lParam);
        #endregion

        #region Properties
        /// <summary>
        /// Read-only access to the field manager; null if the constructor failed to create it.
        /// </summary>
        public FF7FieldManager FieldManager
        {
            get { return _ff7Manager; }
        }
        /// <summary>
        /// These option accessors only store the value. Nothing is reapplied to the editor until
        /// ApplyOptions, SetEditor or a reload runs, and nothing is persisted until SaveOptions
        /// runs.
        /// </summary>
        public string IsoFile
        {
            get { return _isoFile; }
            set { _isoFile = value; }
        }
        public bool Coloration
        {
            get { return _coloration; }
            set { _coloration = value; }
        }
        public bool WordSelect
        {
            get { return _wordSelect; }
            set { _wordSelect = value; }
        }
        public bool HorizResize
        {
            get { return _horizRedim; }
            set { _horizRedim = value; }
        }
        public bool VertResize
        {
            get { return _vertRedim; }
            set { _vertRedim = value; }
        }
        public bool OnlyUsedMessages
        {
            get { return _usedMessagesOnly; }
            set { _usedMessagesOnly = value; }
        }
        public System.Drawing.Font MsgFont
        {
            get { return _font; }
            set { _font = value; }
        }
        public string AsciiTablePath
        {
            get { return _asciiPath; }
            set { _asciiPath = value; }
        }
        #endregion

        #region Private method
        /// <summary>
        /// Applies the font, then either strips the colour table or recolours the whole text, and
        /// finally puts the caret and vertical scroll back. SetEditor and the Ctrl+F-key insertion
        /// call it after replacing the text.
        /// </summary>
        private void ApplyOptions()
        {
            int iCursor = rtbDialogs.SelectionStart;

            // Read before the RTF is reassigned so the view can be restored afterwards.
            int iPosH = this.VScrollPos;
            rtbDialogs.Font = this._font;

            if (!this._coloration)
            {
                // With colouring off, the {\colortbl ...} group, from its opening brace to the
                // first '}', is cut out of the RTF, dropping the colour definitions that the \cfN
                // codes refer to.
                int iColorBegin = rtbDialogs.Rtf.IndexOf(@"{\colortbl");

                if (iColorBegin >= 0)
                {
                    int iColorEnd = iColorBegin;
                    while (rtbDialogs.Rtf[iColorEnd] != '}') iColorEnd++;
                    // String.Replace removes every occurrence of the table text, not only the one
                    // found at iColorBegin.
                    rtbDialogs.Rtf = rtbDialogs.Rtf.Replace(rtbDialogs.Rtf.Substring(iColorBegin, iColorEnd - iColorBegin + 1), "");
                }
            }
            else
            {
                string sRtf;

                // InitializeColorTable places red, green and blue at indexes 1 to 3. The \cf0 to
                // \cf3 codes from an earlier pass are then stripped so words are not wrapped a
                // second time.
                sRtf = this.InitializeColorTable();
                sRtf = sRtf.Replace(@"\cf0 ", "");
                sRtf = sRtf.Replace(@"\cf1 ", "");
                sRtf = sRtf.Replace(@"\cf2 ", "");
                sRtf = sRtf.Replace(@"\cf3 ", "");

                // The table text for key 255 is coloured red (\cf1). Braces are escaped because
                // inside RTF a literal '{' or '}' is written \{ or \}, and the search must match
                // that form.
                string[] legend = { 
                    _ff7Manager.Resources.AsciiTableExtract[(ushort)255].Replace("{", @"\{").Replace("}", @"\}")
                };
                sRtf = ColorationRtf(legend, @"\cf1 ", sRtf);

                // Header dash runs are coloured green (\cf2).
                string[] sep = { SEPARATOR };
                sRtf = ColorationRtf(sep, @"\cf2 ", sRtf);

                // Keys 224, 231, 232 and 65244 are coloured blue (\cf3), the same keys
                // ColorationLine paints blue.
                string[] words = { 
                    _ff7Manager.Resources.AsciiTableExtract[(ushort)224].Replace("{", @"\{").Replace("}", @"\}"),
                    _ff7Manager.Resources.AsciiTableExtract[(ushort)231].Replace("{", @"\{").Replace("}", @"\}"),
                    _ff7Manager.Resources.AsciiTableExtract[(ushort)232].Replace("{", @"\{").Replace("}", @"\}"),
                    _ff7Manager.Resources.AsciiTableExtract[(ushort)65244].Replace("{", @"\{").Replace("}", @"\}"),
                };
                sRtf = ColorationRtf(words, @"\cf3 ", sRtf);

                // The flag is raised only around the Rtf assignment, so rtbDialogs_TextChanged
                // does not recolour a single line during it.
                this._bigColor = true;
                rtbDialogs.Rtf = sRtf;
                this._bigColor = false;
            }

            // Caret and scroll are restored last, after all text reassignment is done.
            rtbDialogs.SelectionStart = iCursor;
            this.VScrollPos = iPosH;
        }
        /// <summary>
        /// Recolours only the line that contains pSelection. It walks back to the line's first
        /// character and forward to its '\n' to find the line bounds, resets the line to black,
        /// highlights the control words, and then puts the caret back with no selection. Returns the
        /// offset where the line ends.
        /// </summary>
        private int ColorationLine(int pSelection)
        {
            int iCursor;
            int iStart = pSelection;

            // Example: in "ab\ncd" with pSelection 4, the backward walk stops at 3, just after the
            // '\n', and the forward walk stops at 5, the text end, so the line spans 3 to 5.
            for (iCursor = iStart; (iCursor > 0) && (rtbDialogs.Text[iCursor - 1] != '\n'); iCursor--) ;
            int iBegin = iCursor;
            for (iCursor = iStart; (iCursor < rtbDialogs.TextLength) && (rtbDialogs.Text[iCursor] != '\n'); iCursor++) ;
            int iEnd = iCursor;

            // The line is reset to black before painting so text that is no longer a control word
            // loses its old colour.
            rtbDialogs.SelectionStart = iBegin;
            rtbDialogs.SelectionLength = iEnd - iBegin;
            rtbDialogs.SelectionColor = System.Drawing.Color.Black;

            // Four keys are painted blue and key 255 red, on white, matching the \cf3 and \cf1
            // colours ApplyOptions uses. Each MakeColoration call moves the selection, which is
            // why the caret is restored afterwards.
            MakeColoration(iBegin, iEnd, _ff7Manager.Resources.AsciiTableExtract[(ushort)224], Color.Blue, Color.White);
            MakeColoration(iBegin, iEnd, _ff7Manager.Resources.AsciiTableExtract[(ushort)231], Color.Blue, Color.White);
            MakeColoration(iBegin, iEnd, _ff7Manager.Resources.AsciiTableExtract[(ushort)232], Color.Blue, Color.White);
            MakeColoration(iBegin, iEnd, _ff7Manager.Resources.AsciiTableExtract[(ushort)65244], Color.Blue, Color.White);
            MakeColoration(iBegin, iEnd, _ff7Manager.Resources.AsciiTableExtract[(ushort)255], Color.Red, Color.White);

            rtbDialogs.SelectionStart = iStart;
            rtbDialogs.SelectionLength = 0;

            return iEnd;
        }
        /// <summary>
        /// Wraps every occurrence of the given words in pRtf with pColor before it and \cf0 after
        /// it, scanning left to right. Each round takes the earliest match of any word at or after
        /// iBegin; on a tie the word listed first wins, because the test is strictly less than. The
        /// loop ends when no word is found, since i then stays equal to the string length.
        /// </summary>
        private string ColorationRtf(string[] pWords, string pColor, string pRtf)
        {
            int iBegin = 0;
            int iWordTest = -1;
            int i;

            do
            {
                i = pRtf.Length;
                for (int iTmp = 0; iTmp < pWords.Length; iTmp++)
                {
                    // Empty words and a lone newline are skipped; an empty word would match at
                    // every position.
                    if (pWords[iTmp].Length > 0 && pWords[iTmp] != "\n")
                    {
                        int iTmpStart = pRtf.IndexOf(pWords[iTmp], iBegin);

                        if (iTmpStart >= 0 && iTmpStart < i)
                        {
                            i = iTmpStart;
                            iWordTest = iTmp;
                        }
                    }
                }

                if (i >= 0 && i < pRtf.Length)
                {
                    // The \cf0 after the word is inserted first, so position i still points at the
                    // word when pColor goes in before it.
                    pRtf = pRtf.Insert(i + pWords[iWordTest].Length, @"\cf0 ");
                    // Example: with pColor "\cf2 " (5 characters), a 10-character word found at
                    // 100 gives iBegin 115, the start of the \cf0 just inserted.
                    pRtf = pRtf.Insert(i, pColor);

                    // The next search starts past this match and its colour code, so the same
                    // occurrence is not wrapped twice.
                    iBegin = i + pColor.Length + pWords[iWordTest].Length;
                }
            }
            while (i >= 0 && i < pRtf.Length);

            return pRtf;
        }
        //Retourne une table des messages de champ à partir d'une RichTextBox
        private List<string> GetMessagesFromRichTextBox(RichTextBox pRtb)
        {
            // Under Mono the text ends with a newline after the last message, which is not part of it.
            string Script = Regex.Replace(pRtb.Text, @"\n\z", "");
            // Each header is an optional newline, three hex digits, the dash run and an optional
            // newline, and the split consumes it whole. Example: "000---\nHello\n001---\nBye"
            // splits into "", "Hello" and "Bye".
            List<string> dialogs = new List<string>(Regex.Split(Script, @"\n{0,1}[0-9A-Fa-f]{3}------------------------------------------------\n{0,1}"));

            // The first piece is whatever stood before the first header (empty when the text
            // starts with one). Removing it makes index i hold message i. Split returns at least
            // one piece even for empty text; with no headers the result is an empty list.
            dialogs.RemoveAt(0);

            return dialogs;
        }
        /// <summary>
        /// Returns the editor's RTF with a colour table holding, after the automatic entry, red,
        /// green and blue, so \cf1, \cf2 and \cf3 name them. An existing table is replaced rather
        /// than a second one added.
        /// </summary>
        private string InitializeColorTable()
        {
            string rtf = rtbDialogs.Rtf;
            // Mono's Rtf leaves the last '}' of some text runs unescaped, and the text read back
            // would lose them: every '}' between \pard and the closing one is text.
            int iBody = rtf.IndexOf(@"\pard");
            int iLast = rtf.LastIndexOf('}');
            if (iBody >= 0) rtf = rtf.Substring(0, iBody) + Regex.Replace(rtf.Substring(iBody, iLast - iBody), @"(?<!\\)\}", @"\}") + rtf.Substring(iLast);
            // "colortbl;" is matched after its leading "{\", so the removal runs from there to the
            // table's closing '}'. The inserted text ends with its own '}', which keeps the outer
            // brace pair balanced.
            int iColorPos = rtf.IndexOf("colortbl;");

            if (iColorPos != -1)
            {
                int iColorEnd = rtf.IndexOf('}', iColorPos);
                rtf = rtf.Remove(iColorPos, iColorEnd - iColorPos + 1);
                // The \cf1 to \cf3 codes written by ColorationRtf depend on these three entries
                // staying in this order.
                rtf = rtf.Insert(iColorPos, @"colortbl;\red255\green0\blue0;\red0\green200\blue0;\red0\green0\blue255;}");
            }
            else
            {
                // Without a table, a full group is inserted before the first '{' after \rtf. If
                // there is no such brace, it goes one character before the first '}'.
                int iRtfStart = rtf.IndexOf(@"\rtf");
                int iBracketPos = rtf.IndexOf('{', iRtfStart);

                if (iBracketPos == -1)
                {
                    iBracketPos = rtf.IndexOf('}', iRtfStart) - 1;
                }
                rtf = rtf.Insert(iBracketPos, @"{\colortbl;\red255\green0\blue0;\red0\green200\blue0;\red0\green0\blue255;}");
            }

            return rtf;
        }
        /// <summary>
        /// Colours each occurrence of pStr that starts within pLineStart to pLineEnd. Find returns
        /// -1 when nothing is found, which ends the loop.
        /// </summary>
        private void MakeColoration(int pLineStart, int pLineEnd, string pStr, Color pColor, Color pBackColor)
        {
            int iTemp;

            iTemp = rtbDialogs.Find(pStr, pLineStart, pLineEnd, RichTextBoxFinds.None);
            while (iTemp >= pLineStart && iTemp <= pLineEnd)
            {
                rtbDialogs.SelectionStart = iTemp;
                rtbDialogs.SelectionLength = pStr.Length;
                rtbDialogs.SelectionColor = pColor;
                rtbDialogs.SelectionBackColor = pBackColor;

                // Later searches have no end bound, so the range test in the loop condition stops
                // at the line end. Starting one past the previous hit also finds overlapping
                // occurrences.
                iTemp = rtbDialogs.Find(pStr, ++iTemp, RichTextBoxFinds.None);
            }
        }
        /// <summary>
        /// Splits the editor text into messages and passes them to the manager with the two resize
        /// options. Returns how many messages there were, or -1 after showing the error; only
        /// FF7Exception is caught.
        /// </summary>
        private int SaveMessages()
        {
            List<string> dialogs;

            try
            {
                dialogs = this.GetMessagesFromRichTextBox(rtbDialogs);
                this._ff7Manager.SetMessages(dialogs, this._vertRedim, this._horizRedim);
                return dialogs.Count;
            }
            catch (FF7Exception ex2)
            {
                MessageBox.Show(ex2.Message, "An error occured!");
            }
            return -1;
        }
        /// <summary>
        /// An empty pFile saves over the file the manager loaded and reports its FileNameDAT; any
        /// other value saves to that path.
        /// </summary>
        private void Save(string pFile)
        {
            int numberOfMsg;

            numberOfMsg = SaveMessages();
            // -1: the messages were refused (no field loaded) and the error is already shown.
            if (numberOfMsg < 0) return;

            try
            {
                if (pFile.Length > 0)
                {
                    this._ff7Manager.SaveScriptInFile(pFile);
                }
                else
                {
                    this._ff7Manager.SaveScriptInFile();
                    pFile = _ff7Manager.FileNameDAT;
                }
                // Cleared only after a successful write, so the close and file-switch prompts
                // still appear if saving failed.
                rtbDialogs.Modified = false;
                this.tssLBusy.Text = String.Format("Saved {0} message(s) in [{1}]", numberOfMsg, pFile);
            }
            catch (FF7Exception ex)
            {
                MessageBox.Show(ex.Message, "An error occured!");
                this.tssLBusy.Text = "";
            }
        }
        /// <summary>
        /// Writes every option back to the application config file. Removing each key first means
        /// Add never meets a key that is already present. CheckWinSize and EventSizeTable are
        /// removed without being added back; the constructor writes CheckWinSize again with its
        /// default at the next start.
        /// </summary>
        private void SaveOptions()
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

            config.AppSettings.Settings.Remove("ISO");
            config.AppSettings.Settings.Remove("AsciiTable");
            config.AppSettings.Settings.Remove("EventSizeTable");
            config.AppSettings.Settings.Remove("Coloration");
            config.AppSettings.Settings.Remove("WordSelection");
            config.AppSettings.Settings.Remove("HorizontalResize");
            config.AppSettings.Settings.Remove("VerticalResize");
            config.AppSettings.Settings.Remove("OnlyUsedMessages");
            config.AppSettings.Settings.Remove("CheckWinSize");
            config.AppSettings.Settings.Remove("Font");
            config.AppSettings.Settings.Remove("LastFieldPath");
            config.AppSettings.Settings.Remove("DatPathIni");
            config.AppSettings.Settings.Remove("DatPathNew");
            config.AppSettings.Settings.Remove("DatPathRes");
            config.AppSettings.Settings.Add("ISO", this._isoFile);
            config.AppSettings.Settings.Add("AsciiTable", this._asciiPath);
            config.AppSettings.Settings.Add("Coloration", this._coloration.ToString());
            config.AppSettings.Settings.Add("WordSelection", this._wordSelect.ToString());
            config.AppSettings.Settings.Add("HorizontalResize", this._horizRedim.ToString());
            config.AppSettings.Settings.Add("VerticalResize", this._vertRedim.ToString());
            config.AppSettings.Settings.Add("OnlyUsedMessages", this._usedMessagesOnly.ToString());
            // Written in the Font TypeConverter's invariant form ("Family, 10pt, style=Bold"),
            // which the constructor parses back the same way in every culture.
            config.AppSettings.Settings.Add("Font", TypeDescriptor.GetConverter(typeof(Font)).ConvertToInvariantString(this._font));
            config.AppSettings.Settings.Add("LastFieldPath", this._lastFieldPath);
            config.AppSettings.Settings.Add("DatPathIni", _datIni);
            config.AppSettings.Settings.Add("DatPathNew", _datNew);
            config.AppSettings.Settings.Add("DatPathRes", _datRes);
            // Saving in Modified mode writes only changed settings. RefreshSection makes later
            // ConfigurationManager.AppSettings reads return the new values instead of cached ones.
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
        }
        /// <summary>
        /// Fills the editor with a header line for each message, followed by the message text,
        /// after replacing the bracketed codes [0xD2] to [0xDB] with named tags such as {GRAY}.
        /// Example: two messages give four lines: header 000, message 0, header 001, message 1. A
        /// message containing newlines simply spans several lines, because only headers mark the
        /// bounds when the text is split back. pDials is changed in place, so the caller's list
        /// receives the tags too.
        /// </summary>
        private void SetEditor(List<string> pDials)
        {
            List<string> _dials = new List<string>();
            int i;

            for (i = 0; i < pDials.Count; i++)
            {
                // Numbered in decimal, padded to three digits; the split pattern accepts decimal
                // digits as hex digits.
                _dials.Add(String.Format("{0:D3}------------------------------------------------", i));
                pDials[i] = pDials[i].Replace("[0xD2]", "{GRAY}");
                pDials[i] = pDials[i].Replace("[0xD3]", "{BLUE}");
                pDials[i] = pDials[i].Replace("[0xD4]", "{RED}");
                pDials[i] = pDials[i].Replace("[0xD5]", "{PURPLE}");
                pDials[i] = pDials[i].Replace("[0xD6]", "{GREEN}");
                pDials[i] = pDials[i].Replace("[0xD7]", "{CYAN}");
                pDials[i] = pDials[i].Replace("[0xD8]", "{YELLOW}");
                pDials[i] = pDials[i].Replace("[0xD9]", "{WHITE}");
                pDials[i] = pDials[i].Replace("[0xDA]", "{BLINK_GRAY}");
                pDials[i] = pDials[i].Replace("[0xDB]", "{MULTICOLOR}");
                _dials.Add(pDials[i]);
            }

            // _bigColor keeps the Lines assignment from triggering per-line recolouring;
            // ApplyOptions then colours everything at once.
            this._bigColor = true;
            int iPosC = rtbDialogs.SelectionStart;
            rtbDialogs.Lines = _dials.ToArray();
            this.ApplyOptions();
            rtbDialogs.SelectionStart = iPosC;
            this._bigColor = false;
        }
        /// <summary>
        /// Adds a log line, extends the last one or replaces it, then scrolls the log, copies the
        /// message to the status bar and repaints at once, so messages show even while the caller
        /// keeps the UI thread busy. With pLine false the list must already hold an item: pReplace
        /// true overwrites the last item, false appends the new text to it.
        /// </summary>
        private void WriteLog(string pMessage, bool pLine, bool pReplace)
        {
            try
            {
                // The timestamp is DateTime.Now's default text plus the milliseconds padded to
                // three digits; for example, 7 ms gives ".007".
                string log = String.Format("{0}.{1:000} : {2}", DateTime.Now, DateTime.Now.Millisecond, pMessage);
                if (pLine)
                {
                    this.lbLog.Items.Add(log);
                }
                else
                {
                    if (pReplace)
                    {
                        this.lbLog.Items[this.lbLog.Items.Count - 1] = log;
                    }
                    else
                    {
                        // Items holds objects, so += concatenates through string conversion and
                        // stores a string.
                        this.lbLog.Items[this.lbLog.Items.Count - 1] += log;
                    }
                }

                // Ten times the item count is passed as the scroll position, for example 30 for
                // three items.
                this.VScrollPosLog = this.lbLog.Items.Count * 10;
                this.tssLBusy.Text = pMessage;
                this.Refresh();
                this.tssLBusy.Invalidate();
            }
            catch (InvalidOperationException)
            {
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Makes sure every setting exists, reads the settings into fields, then builds the field
        /// manager and wires up menu texts, Tag keys and log hooks.
        /// </summary>
        public FrmMain()
        {
            //Initialisation de la form
            InitializeComponent();

            //Verifie la presence des parametres, mis s'ils sont absent
            Configuration configObj = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // Presence is checked through ConfigurationManager.AppSettings, but defaults are added
            // to configObj. After Save, RefreshSection lets the reads below see the newly added
            // defaults.
            if (ConfigurationManager.AppSettings["ISO"] == null) configObj.AppSettings.Settings.Add("ISO", "");
            if (ConfigurationManager.AppSettings["Coloration"] == null) configObj.AppSettings.Settings.Add("Coloration", "true");
            if (ConfigurationManager.AppSettings["WordSelection"] == null) configObj.AppSettings.Settings.Add("WordSelection", "false");
            if (ConfigurationManager.AppSettings["HorizontalResize"] == null) configObj.AppSettings.Settings.Add("HorizontalResize", "true");
            if (ConfigurationManager.AppSettings["VerticalResize"] == null) configObj.AppSettings.Settings.Add("VerticalResize", "true");
            if (ConfigurationManager.AppSettings["OnlyUsedMessages"] == null) configObj.AppSettings.Settings.Add("OnlyUsedMessages", "false");
            if (ConfigurationManager.AppSettings["CheckWinSize"] == null) configObj.AppSettings.Settings.Add("CheckWinSize", "true");
            // The default font is in the invariant form that the converter below parses.
            if (ConfigurationManager.AppSettings["Font"] == null) configObj.AppSettings.Settings.Add("Font", "Consolas, 10pt");
            if (ConfigurationManager.AppSettings["AsciiTable"] == null) configObj.AppSettings.Settings.Add("AsciiTable", Application.StartupPath + @"\data\AsciiTable.xml");
            if (ConfigurationManager.AppSettings["LastFieldPath"] == null) configObj.AppSettings.Settings.Add("LastFieldPath", Application.StartupPath);
            if (ConfigurationManager.AppSettings["DatPathIni"] == null) configObj.AppSettings.Settings.Add("DatPathIni", Application.StartupPath);
            if (ConfigurationManager.AppSettings["DatPathNew"] == null) configObj.AppSettings.Settings.Add("DatPathNew", Application.StartupPath);
            if (ConfigurationManager.AppSettings["DatPathRes"] == null) configObj.AppSettings.Settings.Add("DatPathRes", Application.StartupPath);
            configObj.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");

            //Lecture des paramètres
            this._isoFile = ConfigurationManager.AppSettings["ISO"];
            // Convert.ToBoolean accepts "true" or "false" in any letter case and throws
            // FormatException on other text.
            this._coloration = Convert.ToBoolean(ConfigurationManager.AppSettings["Coloration"]);
            this._wordSelect = Convert.ToBoolean(ConfigurationManager.AppSettings["WordSelection"]);
            this._horizRedim = Convert.ToBoolean(ConfigurationManager.AppSettings["HorizontalResize"]);
            this._vertRedim = Convert.ToBoolean(ConfigurationManager.AppSettings["VerticalResize"]);
            this._usedMessagesOnly = Convert.ToBoolean(ConfigurationManager.AppSettings["OnlyUsedMessages"]);
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(Font));
            this._font = (Font)converter.ConvertFromInvariantString(ConfigurationManager.AppSettings["Font"]);
            this._asciiPath = ConfigurationManager.AppSettings["AsciiTable"];
            this._lastFieldPath = ConfigurationManager.AppSettings["LastFieldPath"];
            this._datIni = ConfigurationManager.AppSettings["DatPathIni"];
            this._datNew = ConfigurationManager.AppSettings["DatPathNew"];
            this._datRes = ConfigurationManager.AppSettings["DatPathRes"];

            //Initialisation du ff7Manager. Désactivation de btnOpen si le fichier xml d'ascii n'est pas trouvé
            try
            {
                // A failure here leaves _ff7Manager null and returns early. In that case the size
                // names, menu texts, Tag keys and log hooks below are not set.
                this._ff7Manager = new FF7FieldManager(_asciiPath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "An error occured!");
                this.btnOpen.Enabled = false;
                openToolStripMenuItem.Enabled = false;
                return;
            }

            //Affectation des noms de tailles d'écran
            try
            {
                // Every listed character ID is given the same nine-'M' string.
                this._ff7Manager.SetFieldSizeName(dialsCharactersID.Cloud, "MMMMMMMMM");
                this._ff7Manager.SetFieldSizeName(dialsCharactersID.Barret, "MMMMMMMMM");
                this._ff7Manager.SetFieldSizeName(dialsCharactersID.Tifa, "MMMMMMMMM");
                this._ff7Manager.SetFieldSizeName(dialsCharactersID.Aerith, "MMMMMMMMM");
                this._ff7Manager.SetFieldSizeName(dialsCharactersID.Red13, "MMMMMMMMM");
                this._ff7Manager.SetFieldSizeName(dialsCharactersID.Yuffie, "MMMMMMMMM");
                this._ff7Manager.SetFieldSizeName(dialsCharactersID.CaitSith, "MMMMMMMMM");
                this._ff7Manager.SetFieldSizeName(dialsCharactersID.Vincent, "MMMMMMMMM");
                this._ff7Manager.SetFieldSizeName(dialsCharactersID.Cid, "MMMMMMMMM");
            }
            catch (Exception ex)
            {
                this._ff7Manager.WriteLineLog("An error occured during [Set names screen size] operation!");
                this._ff7Manager.WriteLineLog(ex.Message);
                this._ff7Manager.WriteLineLog(ex.StackTrace);
                MessageBox.Show(ex.Message, "An error occured!");
                return;
            }

            //Init control texte
            this.choiceToolStripMenuItem.Text = _ff7Manager.Resources.AsciiTableExtract[(ushort)224];
            // Menu captions come from the ASCII table, so each one reads exactly like the code it
            // inserts.
            this.eolToolStripMenuItem.Text = _ff7Manager.Resources.AsciiTableExtract[(ushort)231];
            this.newpageToolStripMenuItem.Text = _ff7Manager.Resources.AsciiTableExtract[(ushort)232];
            this.party1ToolStripMenuItem.Text = _ff7Manager.Resources.AsciiTableExtract[(ushort)243];
            this.party2ToolStripMenuItem.Text = _ff7Manager.Resources.AsciiTableExtract[(ushort)244];
            this.party3ToolStripMenuItem.Text = _ff7Manager.Resources.AsciiTableExtract[(ushort)245];
            this.circleToolStripMenuItem.Text = _ff7Manager.Resources.AsciiTableExtract[(ushort)246];
            this.triangleToolStripMenuItem.Text = _ff7Manager.Resources.AsciiTableExtract[(ushort)247];
            this.squareToolStripMenuItem.Text = _ff7Manager.Resources.AsciiTableExtract[(ushort)248];
            this.crossToolStripMenuItem.Text = _ff7Manager.Resources.AsciiTableExtract[(ushort)249];
            this.pauseToolStripMenuItem.Text = _ff7Manager.Resources.AsciiTableExtract[(ushort)65244];
            this.timerToolStripMenuItem.Text = _ff7Manager.Resources.AsciiTableExtract[(ushort)65245];
            this.var1ToolStripMenuItem.Text = _ff7Manager.Resources.AsciiTableExtract[(ushort)65246];
            this.var2ToolStripMenuItem.Text = _ff7Manager.Resources.AsciiTableExtract[(ushort)65247];
            this.var3ToolStripMenuItem.Text = _ff7Manager.Resources.AsciiTableExtract[(ushort)65249];
            this.scrollingToolStripMenuItem.Text = _ff7Manager.Resources.AsciiTableExtract[(ushort)65248];
            this.spacedToolStripMenuItem.Text = _ff7Manager.Resources.AsciiTableExtract[(ushort)65257];
            this.stopToolStripMenuItem.Text = _ff7Manager.Resources.AsciiTableExtract[(ushort)255];

            // Each Tag holds the table key its control inserts, and the click handlers read it
            // back with Convert.ToUInt16. Keys 234 to 242 go to the character buttons. Keys 65234
            // to 65243 go to the colour buttons in the order gray, blue, red, purple, green, cyan,
            // yellow, white, blink, multicolor.
            this.choiceToolStripMenuItem.Tag = 224;
            this.eolToolStripMenuItem.Tag = 231;
            this.newpageToolStripMenuItem.Tag = 232;
            this.btnCmdClad.Tag = 234;
            this.btnCmdBarret.Tag = 235;
            this.btnCmdTifa.Tag = 236;
            this.btnCmdAeris.Tag = 237;
            this.btnCmdNanaki.Tag = 238;
            this.btnCmdYuf.Tag = 239;
            this.btnCmdCait.Tag = 240;
            this.btnCmdVincent.Tag = 241;
            this.btnCmdCid.Tag = 242;
            this.party1ToolStripMenuItem.Tag = 243;
            this.party2ToolStripMenuItem.Tag = 244;
            this.party3ToolStripMenuItem.Tag = 245;
            this.circleToolStripMenuItem.Tag = 246;
            this.triangleToolStripMenuItem.Tag = 247;
            this.squareToolStripMenuItem.Tag = 248;
            this.crossToolStripMenuItem.Tag = 249;
            this.btnCmdGray.Tag = 65234;
            this.btnCmdBlue.Tag = 65235;
            this.btnCmdRed.Tag = 65236;
            this.btnCmdPurple.Tag = 65237;
            this.btnCmdGreen.Tag = 65238;
            this.btnCmdCyan.Tag = 65239;
            this.btnCmdYellow.Tag = 65240;
            this.btnCmdWhite.Tag = 65241;
            this.btnCmdBlink.Tag = 65242;
            this.btnCmdMulticolor.Tag = 65243;
            this.pauseToolStripMenuItem.Tag = 65244;
            this.timerToolStripMenuItem.Tag = 65245;
            this.var1ToolStripMenuItem.Tag = 65246;
            this.var2ToolStripMenuItem.Tag = 65247;
            // var3 takes key 65249 and scrolling takes 65248, matching the captions set above.
            this.var3ToolStripMenuItem.Tag = 65249;
            this.scrollingToolStripMenuItem.Tag = 65248;
            this.spacedToolStripMenuItem.Tag = 65257;
            this.stopToolStripMenuItem.Tag = 255;

            //Affectation de la fonction d'écriture des logs des gestionnaire fieldscript et update
            FF7FieldManager.WriteLogPrototype = delegate(string pMessage, bool pLine, bool pReplace)
            {
                // Log calls from the field manager are routed through WriteLog into lbLog and the
                // status bar.
                WriteLog(pMessage, pLine, pReplace);
            };
            // The update manager is routed the same way. Both hooks are static fields of their
            // types, so they call whichever FrmMain assigned them last.
            FF7UpdateManager.WriteLogPrototype = delegate(string pMessage, bool pLine, bool pReplace)
            {
                WriteLog(pMessage, pLine, pReplace);
            };
        }

        #endregion

        #region Event

        private void frmMain_Load(object sender, EventArgs e)
        {
            this.rtbDialogs.AutoWordSelection = this._wordSelect;
        }
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a non-empty, modified editor triggers the prompt, whose text comes from the
            // Hack7Settings/Text config section with the loaded file name inserted. Cancel keeps
            // the form open, Yes saves to the loaded file first, and No closes without saving; the
            // default button is Cancel.
            if (rtbDialogs.TextLength > 0 && rtbDialogs.Modified)
            {
                NameValueCollection nvc = (NameValueCollection)ConfigurationManager.GetSection(@"Hack7Settings/Text");
                DialogResult result = MessageBox.Show(
                    String.Format(nvc["Ask_FileModified_Text"],_ff7Manager.FileNameDAT),
                    nvc["Ask_FileModified_Caption"],
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Warning, MessageBoxDefaultButton.Button3);
                switch (result)
                {
                    case DialogResult.Cancel:
                        e.Cancel = true;
                        break;
                    case DialogResult.Yes:
                        this.btnSave_Click(sender, e);
                        break;
                }
            }
        }
        
        private void btnOpen_Click(object sender, EventArgs e)
        {
            fbdField.SelectedPath = this._lastFieldPath;
            DialogResult dResult = fbdField.ShowDialog();

            if (dResult != DialogResult.OK) return;

            //Récupere les infos du fichier XML
            XmlDocument xmlDoc = new XmlDocument();
            // A null XmlResolver stops the loader from fetching external DTDs or entities.
            // dat_files.xml in the application's data folder maps file names to categories.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(Application.StartupPath + @"\data\dat_files.xml");

            this.tvFiles.Nodes.Clear();

            //Alimente la TreeView
            XmlNodeList xmlNodes = xmlDoc.GetElementsByTagName("category");
            // SortedList orders categories by name. Add throws ArgumentException on a duplicate,
            // so category names must be unique and none may be "Others".
            SortedList<string, string> sort = new SortedList<string, string>();
            //Ajoute les catégories dans l'arbre d'affichage
            foreach (XmlNode node in xmlNodes)
            {
                sort.Add(node.Attributes["name"].Value, node.Attributes["name"].Value);
            }
            //Ajout de la catégorie "Others"
            sort.Add("Others", "Others");
            foreach (KeyValuePair<string, string> pair in sort)
            {
                tvFiles.Nodes.Add(pair.Key, pair.Value);
            }

            //Remplit l'arbre
            {
                FileInfo fi;
                List<string> tmpFiles = new List<string>();
                
                // Each file node's Name holds the full path and its Text the bare name;
                // tvFiles_AfterSelect loads from Name.
                tmpFiles.AddRange(Directory.GetFiles(fbdField.SelectedPath, "*.DAT"));

                //Utilisation de la ProgressBar
                tspbBusy.Minimum = 0;
                tspbBusy.Maximum = tmpFiles.Count;
                tspbBusy.Step = 1;
                tspbBusy.Value = 0;
                tspbBusy.Visible = true;

                foreach (string f in tmpFiles)
                {
                    string fname;

                    fi = new FileInfo(f);
                    fname = fi.Name.Replace(".DAT", "");
                    TreeNode tNode = new TreeNode();
                    tNode.Text = fname;
                    tNode.Name = f;

                    //Récupère la categorie
                    XmlNode node = fname.IndexOf('\'') < 0 ? xmlDoc.SelectSingleNode(@"//file[@name='" + fname.ToLower() + "']") : null;
                    // Names containing an apostrophe skip the XPath lookup, since the quote would
                    // end the string literal in the query, and so fall into "Others". The lookup
                    // uses the lower-cased name.
                    if (node != null)
                    {
                        this.tvFiles.Nodes[node.ParentNode.Attributes["name"].Value].Nodes.Add(tNode);
                    }
                    else
                    {
                        // Files with no category entry go to "Others".
                        this.tvFiles.Nodes["Others"].Nodes.Add(tNode);
                    }

                    tspbBusy.PerformStep();
                }

                //Sauvegarde dans le fichier de configuration
                this._lastFieldPath = fbdField.SelectedPath;
                this.SaveOptions();
                this.tssLBusy.Text = "";
            }
        }
        private void tvFiles_AfterSelect(object sender, TreeViewEventArgs e)
        {
            //Charge uniquement les fichiers, évite l'erreur lors de la sélection d'une catégorie
            if (tvFiles.SelectedNode.Level != 1) return;

            if (this.rtbDialogs.TextLength > 0 && this.rtbDialogs.Modified)
            {
                NameValueCollection nvc = (NameValueCollection)ConfigurationManager.GetSection(@"Hack7Settings/Text");
                DialogResult result = MessageBox.Show(
                    String.Format(nvc["Ask_FileModified_Text"],_ff7Manager.FileNameDAT),
                    nvc["Ask_FileModified_Caption"],
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Warning, MessageBoxDefaultButton.Button3);
                switch (result)
                {
                    case DialogResult.Cancel:
                        // The handler is detached while the old node is reselected, so restoring
                        // it does not run this method again and prompt a second time.
                        this.tvFiles.AfterSelect -= new TreeViewEventHandler(this.tvFiles_AfterSelect);
                        this.tvFiles.SelectedNode = _previousSelectedNode;
                        this.tvFiles.AfterSelect += new TreeViewEventHandler(this.tvFiles_AfterSelect);
                        return;
                    // Yes saves before LoadScriptFromFile below, while the manager still holds the
                    // previous file's script.
                    case DialogResult.Yes:
                        this.btnSave_Click(sender, e);
                        break;
                }
            }
            // Stored only after the prompt is settled, so Cancel returns to the file still in the
            // editor.
            _previousSelectedNode = tvFiles.SelectedNode;
            
            //Utilisation de la ProgressBar
            this.tspbBusy.Minimum = 0;
            // Two steps: one after the messages load, one after the background is drawn.
            this.tspbBusy.Maximum = 2;
            this.tspbBusy.Step = 1;
            this.tspbBusy.Value = 0;

            //Chargement du fichier XML d'ascii
            if (_ff7Manager == null)
            {
                try
                {
                    // Retried here in case the constructor could not build the manager.
                    this._ff7Manager = new FF7FieldManager(_asciiPath);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "An error occured!");
                    this.btnOpen.Enabled = false;
                    this.openToolStripMenuItem.Enabled = false;
                    return;
                }
            }

            //Chargement du Script
            List<string> dials;

            try
            {
                this._ff7Manager.LoadScriptFromFile(tvFiles.SelectedNode.Name, false);

                FileInfo fi = new FileInfo(tvFiles.SelectedNode.Name);
                // File attributes are reset to Normal, which clears read-only among others.
                fi.Attributes = FileAttributes.Normal;

                // _usedMessagesOnly is passed through to GetMessages; the filtering happens inside
                // the manager.
                dials = this._ff7Manager.GetMessages(_usedMessagesOnly);
            }
            catch (FF7Exception ex)
            {
                MessageBox.Show(ex.Message, "An error occured!");
                return;
            }

            this.SetEditor(dials);
            this.tspbBusy.PerformStep();

            //Chargement et affichage du background
            Image oldImage = this.pbField.Image;
            // The background is read from the file with the same path ending in .MIM. When that
            // file is missing, a blank bitmap the size of the box is shown. Replace is
            // case-sensitive and swaps only ".DAT".
            if (File.Exists(tvFiles.SelectedNode.Name.Replace(".DAT",".MIM")))
            {
                this._ff7Manager.LoadInformationsMIM(tvFiles.SelectedNode.Name.Replace(".DAT", ".MIM"));
                Bitmap bmp = this._ff7Manager.MakeImage();
                this.pbField.Image = bmp;
                this.pbField.SizeMode = PictureBoxSizeMode.StretchImage;
            }
            else
            {
                this.pbField.Image = new Bitmap(pbField.Width, pbField.Height);
            }
            // The old image is disposed only after the box holds the new one.
            if (oldImage != null) oldImage.Dispose();
            this.tspbBusy.PerformStep();

            // The editing controls start disabled in the designer and are switched on here, after
            // the first file loads.
            this.gbCommands.Enabled = true;

            this.rtbDialogs.Modified = false;

            this.btnSave.Enabled = true;
            this.btnSaveIn.Enabled = true;
            this.btnSaveInIso.Enabled = true;
            this.rtbDialogs.Enabled = true;
            this.tcDialogs.Enabled = true;
            this.saveAsToolStripMenuItem.Enabled = true;
            this.saveToolStripMenuItem.Enabled = true;
            this.saveInISOToolStripMenuItem.Enabled = true;
            this.pbField.Enabled = true;
            this._currentFile = tvFiles.SelectedNode.Name;
            this.rtbDialogs.Focus();

            this.tssLBusy.Text = String.Format("Loaded {0} message(s) from [{1}]", dials.Count, tvFiles.SelectedNode.Name);
        }
        private void btnSave_Click(object sender, EventArgs e)
        {
            this.Save("");
        }
        private void btnSaveIn_Click(object sender, EventArgs e)
        {
            DialogResult dResult = this.saveField.ShowDialog();

            if (dResult != DialogResult.OK) return;

            this.Save(this.saveField.FileName);
        }
        private void btnSaveInIso_Click(object sender, EventArgs e)
        {
            NameValueCollection nvc;

            // An empty _isoFile means no ISO has been chosen; the alert text comes from the
            // Hack7Settings/Text section.
            if (_isoFile.Length == 0)
            {
                nvc = (NameValueCollection)ConfigurationManager.GetSection(@"Hack7Settings/Text");
                MessageBox.Show(nvc["Alert_NoIsoSelected_Text"], nvc["Alert_NoIsoSelected_Caption"],
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }

            this.tssLBusy.Text = "Working, please wait...";

            //Utilisation de la ProgressBar
            this.tspbBusy.Minimum = 0;
            this.tspbBusy.Maximum = 2;
            this.tspbBusy.Step = 1;
            this.tspbBusy.Value = 0;
            this.tspbBusy.Visible = true;
            // Refresh repaints now, so the status text and progress bar show before the blocking
            // save.
            this.Refresh();

            // -1: the messages were refused (no field loaded) and the error is already shown.
            if (this.SaveMessages() < 0)
            {
                this.tspbBusy.Visible = false;
                this.tssLBusy.Text = "";
                return;
            }
            this.tspbBusy.PerformStep();
            try
            {
                // Writes only the script into the ISO at _isoFile; FileMovedISO then says whether
                // the file was moved, which is shown as "(MOVED)".
                this._ff7Manager.SaveInISO_ScriptOnly(_isoFile);
                this.tssLBusy.Text = "Messages updated in: " + _isoFile;
                if (this._ff7Manager.FileMovedISO) this.tssLBusy.Text += " (MOVED)";
            }
            catch (FF7Exception ex)
            {
                _ff7Manager.WriteLineLog(ex.Message);
                MessageBox.Show(ex.Message, "An error occured!");
                this.tssLBusy.Text = "";
            }
            finally
            {
                // finally completes and hides the progress bar whether the write succeeded or
                // failed.
                this.tspbBusy.PerformStep();
                this.tspbBusy.Visible = false;
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            DialogResult dResult = this.dlgOpenTxt.ShowDialog();

            if (dResult != DialogResult.OK) return;

            // Lines are loaded as read, without SetEditor's tag replacement or ApplyOptions. The
            // file must therefore already hold the header-and-message layout that Export writes
            // and the split expects.
            rtbDialogs.Lines = File.ReadAllLines(this.dlgOpenTxt.FileName);
            this.tssLBusy.Text = "Dialogs imported from: " + this.dlgOpenTxt.FileName;
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            DialogResult dResult = this.dlgSaveTxt.ShowDialog();

            if (dResult != DialogResult.OK) return;

            // Writes the editor lines as shown, headers included, so Import can read them back.
            File.WriteAllLines(this.dlgSaveTxt.FileName, rtbDialogs.Lines);
            this.tssLBusy.Text = "Dialogs exported in: " + this.dlgSaveTxt.FileName;
        }
        private void btnOptions_Click(object sender, EventArgs e)
        {
            // The Modified flag is remembered and put back at the end, so rebuilding the editor
            // text does not decide whether a save prompt appears.
            bool isModified = this.rtbDialogs.Modified;
            FrmOptions frmOptions = new FrmOptions();
            DialogResult dr = frmOptions.ShowDialog(this);

            if (dr == DialogResult.OK)
            {
                //Active btn_Open
                this.btnOpen.Enabled = true;
                openToolStripMenuItem.Enabled = true;

                //Modifie les champs si besoin
                if(rtbDialogs.Enabled)
                {
                    // Edits are pushed into the manager first, so rebuilding the editor from
                    // GetMessages keeps them.
                    if (rtbDialogs.Modified) SaveMessages();
                    // A table that cannot be read is handled as at the start: Open stays off
                    // until a good one is set, and the old table stays loaded.
                    try
                    {
                        // Reloads the FIELD table from _asciiPath; the messages are then
                        // re-rendered so control codes show in the new table's text.
                        _ff7Manager.Resources.Reload(eAsciiTable.FIELD, _asciiPath);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "An error occured!");
                        this.btnOpen.Enabled = false;
                        openToolStripMenuItem.Enabled = false;
                        return;
                    }
                    try
                    {
                        SetEditor(_ff7Manager.GetMessages(_usedMessagesOnly));
                    }
                    catch (FF7Exception ex)
                    {
                        MessageBox.Show(ex.Message, "An error occured!");
                    }
                }

                this.SaveOptions();
                rtbDialogs.Modified = isModified;
            }
            this.rtbDialogs.Focus();
        }
        private void rtbDialogs_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl with no other modifier, plus F1 to F8, inserts the table text for keys 231,
            // 232, 65244, 65245, 65246, 65247, 65248 and 65249 in that order. Any other key falls
            // to default and inserts nothing.
            if (e.Modifiers == Keys.Control)
            {
                string toInsert;

                switch (e.KeyCode)
                {
                    case Keys.F1: toInsert = _ff7Manager.Resources.AsciiTableExtract[(ushort)231]; break;
                    case Keys.F2: toInsert = _ff7Manager.Resources.AsciiTableExtract[(ushort)232]; break;
                    case Keys.F3: toInsert = _ff7Manager.Resources.AsciiTableExtract[(ushort)65244]; break;
                    case Keys.F4: toInsert = _ff7Manager.Resources.AsciiTableExtract[(ushort)65245]; break;
                    case Keys.F5: toInsert = _ff7Manager.Resources.AsciiTableExtract[(ushort)65246]; break;
                    case Keys.F6: toInsert = _ff7Manager.Resources.AsciiTableExtract[(ushort)65247]; break;
                    case Keys.F7: toInsert = _ff7Manager.Resources.AsciiTableExtract[(ushort)65248]; break;
                    case Keys.F8: toInsert = _ff7Manager.Resources.AsciiTableExtract[(ushort)65249]; break;
                    default: toInsert = ""; break;
                }

                if (toInsert.Length > 0)
                {
                    int iPosC = rtbDialogs.SelectionStart;
                    int iPosH = this.VScrollPos;

                    // The text is rebuilt with the code inserted at the caret, which drops all RTF
                    // formatting. The saved caret and scroll are restored, and ApplyOptions
                    // recolours the whole text.
                    rtbDialogs.Text = rtbDialogs.Text.Insert(rtbDialogs.SelectionStart, toInsert);

                    rtbDialogs.SelectionStart = iPosC;
                    this.VScrollPos = iPosH;
                    this.ApplyOptions();
                }
            }
        }
        private void rtbDialogs_TextChanged(object sender, EventArgs e)
        {
            // The line being edited is recoloured, except while the whole text is reassigned.
            if (this._coloration && !this._bigColor) this.ColorationLine(rtbDialogs.SelectionStart);
        }

        #region Designer

        #region Property
        /// <summary>
        /// The getter reads the bar position. The setter moves the bar and posts a scroll message
        /// so the content follows. Example: value 5 gives wParam 4 + 0x10000 * 5 = 327684, with
        /// high word 5 and low word SB_THUMBPOSITION.
        /// </summary>
        internal int HScrollPos
        {
            private get { return GetScrollPos((int)rtbDialogs.Handle, SB_HORZ); }
            set
            {
                SetScrollPos(rtbDialogs.Handle, SB_HORZ, value, true);
                PostMessageA(rtbDialogs.Handle, WM_HSCROLL, SB_THUMBPOSITION + 0x10000 * value, 0);
            }
        }
        /// <summary>
        /// ApplyOptions and the Ctrl+F-key handler use this to keep the editor view steady across
        /// text replacement.
        /// </summary>
        internal int VScrollPos
        {
            private get { return GetScrollPos((int)rtbDialogs.Handle, SB_VERT); }
            set
            {
                SetScrollPos(rtbDialogs.Handle, SB_VERT, value, true);
                PostMessageA(rtbDialogs.Handle, WM_VSCROLL, SB_THUMBPOSITION + 0x10000 * value, 0);
            }
        }
        /// <summary>
        /// Same pattern on lbLog; WriteLog sets the vertical position.
        /// </summary>
        internal int HScrollPosLog
        {
            private get { return GetScrollPos((int)lbLog.Handle, SB_HORZ); }
            set
            {
                SetScrollPos(lbLog.Handle, SB_HORZ, value, true);
                PostMessageA(lbLog.Handle, WM_HSCROLL, SB_THUMBPOSITION + 0x10000 * value, 0);
            }
        }
        internal int VScrollPosLog
        {
            private get { return GetScrollPos((int)lbLog.Handle, SB_VERT); }
            set
            {
                SetScrollPos(lbLog.Handle, SB_VERT, value, true);
                PostMessageA(lbLog.Handle, WM_VSCROLL, SB_THUMBPOSITION + 0x10000 * value, 0);
            }
        } 
        #endregion

        /// <summary>
        /// Menu items forward to the matching buttons' handlers, so both routes share one code
        /// path.
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.btnOpen_Click(sender, e);
        }
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.btnSave_Click(sender, e);
        }
        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.btnSaveIn_Click(sender, e);
        }
        private void saveInISOToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.btnSaveInIso_Click(sender, e);
        }
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.btnOptions_Click(sender, e);
        }
        /// <summary>
        /// Edit commands act only when the editor is enabled, which happens once a file has loaded.
        /// </summary>
        private void searchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (rtbDialogs.Enabled) rtbDialogs.FindDialog.Show();
        }
        private void cancelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (rtbDialogs.Enabled) rtbDialogs.Undo();
        }
        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (rtbDialogs.Enabled) rtbDialogs.Cut();
        }
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (rtbDialogs.Enabled) rtbDialogs.Copy();
        }
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Pasted as plain text: the RTF Mono puts on the clipboard drops the text's '}'.
            if (rtbDialogs.Enabled) rtbDialogs.Paste(DataFormats.GetFormat(DataFormats.Text));
        }
        /// <summary>
        /// Cut and Copy are enabled only when text is selected; Paste and Add command keep their
        /// state.
        /// </summary>
        private void cmsMsg_Opening(object sender, CancelEventArgs e)
        {
            this.cutToolStripMenuItem1.Enabled = false;
            this.copyToolStripMenuItem1.Enabled = false;
            if (this.rtbDialogs.SelectionLength > 0)
            {
                this.cutToolStripMenuItem1.Enabled = true;
                this.copyToolStripMenuItem1.Enabled = true;
            }
        }
        /// <summary>
        /// Shared by every Add command item. The item's Tag gives the table key, and the selection
        /// is replaced by that code followed by the selected text, so the code lands just before
        /// it.
        /// </summary>
        private void choiceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.rtbDialogs.SelectedText = _ff7Manager.Resources.AsciiTableExtract[Convert.ToUInt16(((ToolStripMenuItem)sender).Tag)] + this.rtbDialogs.SelectedText;
        }

        /// <summary>
        /// SaveOptions runs after the dialog closes, writing the three public DatPath fields along
        /// with the other settings.
        /// </summary>
        private void massFileTransfertToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FrmMassTransfert frmMassTransfert = new FrmMassTransfert();

            frmMassTransfert.ShowDialog(this);
            SaveOptions();
        }

        private void wINDOWBINToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FrmWindow frmWindow = new FrmWindow();

            frmWindow.ShowDialog(this);
        }

        /// <summary>
        /// Opens the background only when the selected file has a .MIM next to it, in a window
        /// sized to the image.
        /// </summary>
        private void pbField_Click(object sender, EventArgs e)
        {
            if (!File.Exists(tvFiles.SelectedNode.Name.Replace(".DAT", ".MIM")))
            {
                return;
            }
            Size s;
            FrmBackground frmBackground;

            s = new Size(this.pbField.Image.Width, this.pbField.Image.Height);
            frmBackground = new FrmBackground(this.pbField.Image);
            frmBackground.Size = s;
            frmBackground.ShowDialog();
        }

        /// <summary>
        /// With a selection, any colour but white wraps it in the colour code plus a closing white
        /// code, which is btnCmdWhite's key. White, or no selection, just puts the code before the
        /// selected text. Example: selecting "Hi" and clicking red gives the red code, "Hi", then
        /// the white code.
        /// </summary>
        private void InsertColors(object sender, EventArgs e)
        {
            if (this.rtbDialogs.SelectedText.Length > 0 && sender != this.btnCmdWhite)
            {
                this.rtbDialogs.SelectedText = 
                    _ff7Manager.Resources.AsciiTableExtract[Convert.ToUInt16(((Control)sender).Tag)] +
                    this.rtbDialogs.SelectedText +
                    _ff7Manager.Resources.AsciiTableExtract[Convert.ToUInt16(this.btnCmdWhite.Tag)];
            }
            else
            {
                this.rtbDialogs.SelectedText =
                    _ff7Manager.Resources.AsciiTableExtract[Convert.ToUInt16(((Control)sender).Tag)] +
                    this.rtbDialogs.SelectedText;
            }
        }
        /// <summary>
        /// Character buttons put their table text before the selected text, which follows it
        /// unchanged.
        /// </summary>
        private void InsertCharacters(object sender, EventArgs e)
        {
            this.rtbDialogs.SelectedText = 
                _ff7Manager.Resources.AsciiTableExtract[Convert.ToUInt16(((Control)sender).Tag)] +
                this.rtbDialogs.SelectedText;
        }
        #endregion

        #endregion
    }
}
