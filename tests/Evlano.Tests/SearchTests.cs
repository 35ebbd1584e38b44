/*
 * Checks the FindNext cycle of SearchableRichTextBox on a six-line text: two matches of a
 * case-insensitive pattern, a wrap back to the top, then a pattern with no match. A handler added
 * to the find dialog keeps the last SearchEventArgs, so each step's flags can be asserted together
 * with the selection.
 */
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SearchableControls;
using Xunit;

namespace Evlano.Tests
{
    public class SearchTests
    {
        [Fact]
        public void FindNextSelectsEachMatchThenWrapsThenReportsNotFound()
        {
            using (Form form = new Form())
            {
                SearchableRichTextBox rtb = new SearchableRichTextBox();
                form.Controls.Add(rtb);
                form.Show();
                rtb.Text = "000---\nHello apple\n001---\nBye\n002---\nOne more Apple";
                // The search starts from the caret at index 0.
                rtb.Select(0, 0);

                SearchEventArgs last = null;
                // Added after the control's own handler, so it sees the result the control set.
                rtb.FindDialog.SearchRequested += delegate(object sender, SearchEventArgs e) { last = e; };

                rtb.FindDialog.SearchRegularExpression = new Regex("apple", RegexOptions.IgnoreCase);
                rtb.FindDialog.FindNext();
                Assert.True(last.FirstSearch);
                Assert.True(last.Successful);
                Assert.False(last.RestartedFromDocumentTop);
                // "000---\n" takes 7 characters and "Hello " 6 more, so the first apple starts at
                // 13.
                Assert.Equal(13, rtb.SelectionStart);
                Assert.Equal(5, rtb.SelectionLength);

                rtb.FindDialog.FindNext();
                Assert.False(last.FirstSearch);
                Assert.True(last.Successful);
                Assert.False(last.RestartedFromDocumentTop);
                // IgnoreCase lets the final Apple match; it sits at the end of the text.
                Assert.Equal(rtb.Text.Length - 5, rtb.SelectionStart);

                rtb.FindDialog.FindNext();
                Assert.True(last.Successful);
                // There is no match after the last one, so the search restarts from the top and
                // finds index 13 again.
                Assert.True(last.RestartedFromDocumentTop);
                Assert.Equal(13, rtb.SelectionStart);

                rtb.FindDialog.SearchRegularExpression = new Regex("pear");
                rtb.FindDialog.FindNext();
                Assert.False(last.Successful);
                // A failed search leaves the previous selection, start 13 and length 5, as it was.
                Assert.Equal(13, rtb.SelectionStart);
                Assert.Equal(5, rtb.SelectionLength);
            }
        }
    }
}
