/*
 * Checks that a new FrmMain, built but never shown, has a field manager and takes its editor's
 * context-menu texts from the loaded character table.
 */
using System.Linq;
using System.Windows.Forms;
using Evlano;
using Xunit;

namespace Evlano.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Searches depth-first through nested drop-down items. Items that are not menu items, such
        /// as separators, are skipped, and null is returned when no item has the name.
        /// </summary>
        private static ToolStripMenuItem FindItem(ToolStripItemCollection pItems, string pName)
        {
            foreach (ToolStripItem item in pItems)
            {
                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                if (menuItem == null) continue;
                if (menuItem.Name == pName) return menuItem;
                ToolStripMenuItem found = FindItem(menuItem.DropDownItems, pName);
                if (found != null) return found;
            }
            return null;
        }

        [Fact]
        public void MainFormStartsWithTheTableTexts()
        {
            MadeField.KeepingSettings(delegate
            {
                using (FrmMain form = new FrmMain())
                {
                    Assert.NotNull(form.FieldManager);
                    // The Add command menu is the editor's context menu.
                    ToolStripItemCollection menu = form.Controls.Find("rtbDialogs", true).Single().ContextMenuStrip.Items;
                    Assert.Equal("{CHOICE}", FindItem(menu, "choiceToolStripMenuItem").Text);
                    // The pause item's text is compared with the table's entry at this key rather
                    // than with a fixed string.
                    Assert.Equal(form.FieldManager.Resources.AsciiTableExtract[65244], FindItem(menu, "pauseToolStripMenuItem").Text);
                }
            });
        }
    }
}
