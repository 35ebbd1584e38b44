/*
 * Provides a find window for a searchable control. The window is built on first Show and later
 * only hidden, so its text and status last between uses. Each search packs the current regular
 * expression and a first-search flag into SearchEventArgs and raises SearchRequested for the
 * control to search. It then reports a miss or a wrap to the top from what the handler set. A new
 * expression, set through the property or by typing different text, makes the next search a first
 * one again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SearchableControls
{
    /// <summary>
    /// The non-modal find window of a searchable control. Each "Find next" raises
    /// SearchRequested; the control does the search and the window tells how it went.
    /// </summary>
    public class FindDialog : Component
    {
        private Control parentControl;
        private bool replaceAvailable;
        private Regex searchRegularExpression;
        /// <summary>
        /// True until one search has been sent with the current expression.
        /// </summary>
        private bool firstSearch = true;
        private Form form;
        private TextBox txtFind;
        private Label lblStatus;

        public event SearchEventHandler SearchRequested;
        public event EventHandler Deactivate;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control ParentControl { get { return parentControl; } set { parentControl = value; } }

        public bool ReplaceAvailable { get { return replaceAvailable; } set { replaceAvailable = value; } }

        /// <summary>
        /// What the next search looks for; a new value makes the next search a first one.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Regex SearchRegularExpression
        {
            get { return searchRegularExpression; }
            set
            {
                searchRegularExpression = value;
                firstSearch = true;
            }
        }

        public void Show()
        {
            // A disposed window is rebuilt, so Show still works after the form was disposed.
            if (form == null || form.IsDisposed) CreateForm();
            if (!form.Visible)
            {
                Form owner = parentControl != null ? parentControl.FindForm() : null;
                // Making the parent's form the owner keeps the window above it and closes it along
                // with it.
                if (owner != null && owner != form.Owner) form.Owner = owner;
                form.Show();
            }
            form.Activate();
            txtFind.Focus();
            txtFind.SelectAll();
        }

        /// <summary>
        /// Repeats the last search, or opens the window when there is none yet.
        /// </summary>
        public void FindNext()
        {
            if (searchRegularExpression == null)
            {
                Show();
                return;
            }

            SearchEventArgs e = new SearchEventArgs(searchRegularExpression, firstSearch);
            // Cleared before raising the event, so only the first search with an expression is
            // flagged.
            firstSearch = false;
            if (SearchRequested != null) SearchRequested(this, e);

            string status = "";
            // A miss wins over a wrap; a plain hit clears the status.
            if (!e.Successful) status = "The text was not found.";
            else if (e.RestartedFromDocumentTop) status = "The search went round to the top.";
            // lblStatus is null until the window is built, for example when the expression was set
            // through the property before any Show.
            if (lblStatus != null) lblStatus.Text = status;
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            if (txtFind.Text.Length == 0) return;
            // The typed text is searched literally and case-insensitively. The expression is
            // rebuilt only when the text changed, so pressing the button again moves on instead of
            // starting over.
            if (searchRegularExpression == null || searchRegularExpression.ToString() != Regex.Escape(txtFind.Text))
            {
                SearchRegularExpression = new Regex(Regex.Escape(txtFind.Text), RegexOptions.IgnoreCase);
            }
            FindNext();
        }

        private void CreateForm()
        {
            form = new Form();
            txtFind = new TextBox();
            lblStatus = new Label();
            Button btnFind = new Button();
            Button btnClose = new Button();

            Label lblFind = new Label();
            lblFind.Text = "Find what:";
            lblFind.Location = new Point(8, 12);
            lblFind.AutoSize = true;
            txtFind.Location = new Point(80, 9);
            txtFind.Size = new Size(200, 20);
            lblStatus.Location = new Point(8, 40);
            lblStatus.Size = new Size(272, 20);
            btnFind.Text = "Find next";
            btnFind.Location = new Point(290, 8);
            btnFind.Size = new Size(80, 23);
            btnFind.Click += new EventHandler(btnFind_Click);
            btnClose.Text = "Close";
            btnClose.Location = new Point(290, 36);
            btnClose.Size = new Size(80, 23);
            // Close only hides, keeping the window for the next Show.
            btnClose.Click += delegate { form.Hide(); };

            form.Text = "Find";
            form.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterParent;
            form.ClientSize = new Size(380, 70);
            form.AcceptButton = btnFind;
            form.CancelButton = btnClose;
            form.Controls.AddRange(new Control[] { lblFind, txtFind, lblStatus, btnFind, btnClose });
            form.FormClosing += delegate(object sender, FormClosingEventArgs e)
            {
                // A user close becomes a hide so the form is not disposed; closes for other
                // reasons, such as the owner closing, proceed.
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    form.Hide();
                }
            };
            form.Deactivate += delegate(object sender, EventArgs e)
            {
                // Forwarded with the component as sender, not the form.
                if (Deactivate != null) Deactivate(this, e);
            };
        }

        protected override void Dispose(bool disposing)
        {
            // The window belongs to this component and is freed with it.
            if (disposing && form != null) form.Dispose();
            base.Dispose(disposing);
        }
    }
}
