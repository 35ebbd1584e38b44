using System;
using System.Text.RegularExpressions;

namespace SearchableControls
{
    public delegate void SearchEventHandler(object sender, SearchEventArgs e);

    /// <summary>
    /// One search: what to find and whether it is a new term, set by the dialog; whether it
    /// matched and whether it went round to the top, set by the searched control.
    /// </summary>
    public class SearchEventArgs : EventArgs
    {
        private Regex searchRegularExpression;
        private bool firstSearch;
        private bool successful;
        private bool restartedFromDocumentTop;

        public SearchEventArgs(Regex pSearchRegularExpression, bool pFirstSearch)
        {
            searchRegularExpression = pSearchRegularExpression;
            firstSearch = pFirstSearch;
        }

        public Regex SearchRegularExpression { get { return searchRegularExpression; } }
        public bool FirstSearch { get { return firstSearch; } }
        public bool Successful { get { return successful; } set { successful = value; } }
        public bool RestartedFromDocumentTop { get { return restartedFromDocumentTop; } set { restartedFromDocumentTop = value; } }
    }
}
