/*
 * Adds find support to a WinForms TreeView. Ctrl+F or the Find menu item opens a FindDialog, F3
 * asks it for the next match, and its SearchRequested event starts a depth-first walk of the
 * nodes. The walk begins after the selected node, wraps to the top once, and stops at the node
 * that was selected when the first search began, so repeated searches cycle through the matches. A
 * match is selected and scrolled into view.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace SearchableControls
{
    public class SearchableTreeView : TreeView, ISearchable
    {
        public delegate bool NodeSearchDelegate(TreeNode node, Regex regularExpression);
        /// <summary>
        /// Progress of one walk: NotStarted until the start node is passed, Started while nodes are
        /// tested, then MatchMade or HitEndNode, which end it.
        /// </summary>
        private enum TreeSearchState
        {
            NotStarted,
            Started,
            MatchMade,
            HitEndNode
        }

        #region Designer Information
        private IContainer components;

        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem findToolStripMenuItem;
        private FindDialog findDialog1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.findToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.findDialog1 = new SearchableControls.FindDialog();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.findToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.contextMenuStrip.ShowImageMargin = false;
            this.contextMenuStrip.Size = new System.Drawing.Size(81, 26);
            // 
            // findToolStripMenuItem
            // 
            this.findToolStripMenuItem.Name = "findToolStripMenuItem";
            this.findToolStripMenuItem.Size = new System.Drawing.Size(80, 22);
            this.findToolStripMenuItem.Text = "&Find";
            // 
            // findDialog1
            // 
            this.findDialog1.ParentControl = this;
            this.findDialog1.ReplaceAvailable = false;
            this.findDialog1.SearchRegularExpression = null;
            this.findDialog1.SearchRequested += new SearchableControls.SearchEventHandler(this.findDialog1_SearchRequested);
            // 
            // this
            // 
            this.ContextMenuStrip = this.contextMenuStrip;
            this.LineColor = System.Drawing.Color.Black;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SearchableTreeView_KeyDown);
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Called for each tested node; it must not be null while a search runs.
        /// </summary>
        private NodeSearchDelegate nodeSearcher;
        /// <summary>
        /// Comparison routine for tree nodes. Defaults to a simple comparison against the Text property.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public NodeSearchDelegate NodeSearcher { get { return nodeSearcher; } set { nodeSearcher = value; } }

        /// <summary>
        /// Constructor, sets up the components.
        /// </summary>
        public SearchableTreeView()
            : base()
        {
            // Must come first, because the menu item wired below is created inside
            // InitializeComponent.
            InitializeComponent();
            nodeSearcher = new NodeSearchDelegate(DefaultNodeSearch);
            findToolStripMenuItem.Click += new EventHandler(findToolStripMenuItem_Click);
        }

        private void findToolStripMenuItem_Click(object sender, EventArgs e)
        {
            findDialog1.Show();
        }

        protected void SearchableTreeView_KeyDown(object sender, KeyEventArgs e)
        {
            // SuppressKeyPress keeps the handled shortcut from also being processed as an ordinary
            // key by the tree.
            if (e.KeyCode == Keys.F && e.Modifiers == Keys.Control)
            {
                findDialog1.Show();
                e.SuppressKeyPress = true;
            }
            else if (e.KeyCode == Keys.F3 && e.Modifiers == 0)
            {
                findDialog1.FindNext();
                e.SuppressKeyPress = true;
            }
        }

        private bool DefaultNodeSearch(TreeNode treeNode, Regex regularExpression)
        {
            return regularExpression.IsMatch(treeNode.Text);
        }

        /// <summary>
        /// Walks the nodes pre-order, parent before children, and shares state through the ref
        /// argument. Each nested call sees the same progress, and a MatchMade or HitEndNode result
        /// unwinds every level.
        /// </summary>
        private void SubSearch(Regex regularExpression,
            TreeNodeCollection treeNodeCollection, TreeNode startAfterNode, TreeNode stopAtNode, ref TreeSearchState state)
        {
            foreach (TreeNode treeNode in treeNodeCollection)
            {
                if (state == TreeSearchState.Started)
                {
                    // The stop node is checked before matching, so the node selected at the first
                    // search is never reported again as a match.
                    if (treeNode == stopAtNode)
                    {
                        state = TreeSearchState.HitEndNode;
                        return;
                    }
                    if (nodeSearcher(treeNode, regularExpression))
                    {
                        if (HideSelection)
                        {
                            // HideSelection is cleared so the match stays highlighted while the
                            // dialog has focus; RestoreHideSelection sets it back when the dialog
                            // deactivates.
                            findDialog1.Deactivate += new EventHandler(RestoreHideSelection);
                            HideSelection = false;
                        }
                        SelectedNode = treeNode;
                        SelectedNode.EnsureVisible();
                        state = TreeSearchState.MatchMade;
                        return;
                    }
                }
                // Set after the test above, so the start node itself is skipped but its children,
                // searched next, are tested.
                if (startAfterNode == treeNode)
                {
                    state = TreeSearchState.Started;
                }
                SubSearch(regularExpression, treeNode.Nodes, startAfterNode, stopAtNode, ref state);
                if (state == TreeSearchState.HitEndNode)
                {
                    return;
                }
                if (state == TreeSearchState.MatchMade)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// The node selected when the first search began, used as the stop point of every later
        /// search.
        /// </summary>
        private TreeNode originalSelectionStart;

        private void findDialog1_SearchRequested(object sender, SearchEventArgs e)
        {
            if (e.FirstSearch)
            {
                originalSelectionStart = this.SelectedNode;
            }
            // Example: nodes A, B with child B1, then C, with B selected at the start. The first
            // pass tests B1 and C; if neither matches, the second pass tests A and then stops at
            // B. If no node is selected, the first pass never starts and the second pass covers
            // every node.
            TreeNode startNode = this.SelectedNode;
            TreeSearchState state = TreeSearchState.NotStarted;
            SubSearch(e.SearchRegularExpression, this.Nodes, startNode, originalSelectionStart, ref state);
            if (state == TreeSearchState.MatchMade)
            {
                e.Successful = true;
                return;
            }
            else if (state != TreeSearchState.HitEndNode)
            {
                // Reached only when the first pass ended without meeting the stop node, so
                // matching restarts from the top in the Started state.
                e.RestartedFromDocumentTop = true;
                state = TreeSearchState.Started;
                SubSearch(e.SearchRegularExpression, this.Nodes, null, originalSelectionStart, ref state);
                if (state == TreeSearchState.MatchMade)
                {
                    e.Successful = true;
                }
            }
        }

        private void RestoreHideSelection(object sender, EventArgs e)
        {
            // Removing a new delegate works because delegates compare equal by target and method;
            // the handler unhooks itself so it runs once per match.
            findDialog1.Deactivate -= new EventHandler(RestoreHideSelection);
            HideSelection = true;
        }

        public FindDialog FindDialog
        {
            get { return findDialog1; }
        }
    }
}
