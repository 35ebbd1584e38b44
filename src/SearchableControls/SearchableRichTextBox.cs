using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SearchableControls
{
    /// <summary>
    /// A RichTextBox searched by its find dialog: from the caret to the end, then from the top
    /// back to where the search began.
    /// </summary>
    public class SearchableRichTextBox : RichTextBox, ISearchable
    {
        private FindDialog findDialog1;

        public SearchableRichTextBox()
            : base()
        {
            findDialog1 = new FindDialog();
            findDialog1.ParentControl = this;
            findDialog1.ReplaceAvailable = false;
            findDialog1.SearchRegularExpression = null;
            findDialog1.SearchRequested += new SearchEventHandler(findDialog1_SearchRequested);
        }

        private void findDialog1_SearchRequested(object sender, SearchEventArgs e)
        {
            // A new term may match the selection itself; a repeated one starts past it.
            int start = e.FirstSearch ? SelectionStart : SelectionStart + Math.Max(1, SelectionLength);
            string text = Text;
            Match match = start <= text.Length ? e.SearchRegularExpression.Match(text, start) : Match.Empty;

            if (!match.Success)
            {
                match = e.SearchRegularExpression.Match(text, 0);
                if (match.Success && match.Index >= start) match = Match.Empty;
                e.RestartedFromDocumentTop = true;
            }
            if (match.Success)
            {
                HideSelection = false;
                Select(match.Index, match.Length);
                ScrollToCaret();
                e.Successful = true;
            }
        }

        public FindDialog FindDialog
        {
            get { return findDialog1; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) findDialog1.Dispose();
            base.Dispose(disposing);
        }
    }
}
