/*
 * Lists node types from PluginManager, grouped by category, in a tree list that the user filters
 * by typing and then picks from. UpdateNodesTree fills nodesDataSet and, on its first call, binds
 * the tree list to a DataView sorted by Category then Name. The filter box stays focused while its
 * key handler moves focus in the tree, and rows whose Type column is 0 are never left focused.
 * Enter or a double click copies the focused row's NodeInfo into selNodeInfo and raises
 * DoNodeSelect. Escape, or focus leaving both the filter box and the tree, hides the control and
 * raises DoHide.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Data;
using RENVOTEC.Crawler.API.Data;
using RENVOTEC.Crawler.API.Model;
using RENVOTEC.Crawler.API.Designers.Controls;

namespace RENVOTEC.Crawler.API.Designers.Controls
{
    /// <summary>
    /// User Control for node type selection.
    /// </summary>
    public partial class NodeTypePickUserControl : UserControl
    {
        /// <summary>
        /// Built by the first UpdateNodesTree call, which Load makes; the filter handlers write its
        /// RowFilter and read its Count, so they rely on that call having run.
        /// </summary>
        DataView nodesDataView;

        public NodeTypePickUserControl() { InitializeComponent(); }

        /// <summary>
        /// This event is raised when this control is about to hide.
        /// </summary>
        public event EventHandler DoHide;


        /// <summary>
        /// Hiding only while Visible means DoHide is raised once, even when both Leave handlers
        /// fire as focus moves away.
        /// </summary>
        internal void OnDoHide()
        {
            if (Visible)
            {
                Hide();
                if (DoHide != null)
                {
                    DoHide(this, EventArgs.Empty);
                }
            }
        }


        /// <summary>
        /// This event is raised when node will be selected.
        /// </summary>
        public event EventHandler DoNodeSelect;

        /// <summary>
        /// The NodeInfo is read from the hidden colNodeInfo column before the event is raised, so
        /// handlers can read SelectedNodeType; with no focused row they get null.
        /// </summary>
        internal void OnDoNodeSelect()
        {
            if (nodesTreeList.FocusedNode == null)
            {
                selNodeInfo = null;
            }
            else
            {
                selNodeInfo = (NodeInfo)nodesTreeList.FocusedNode.GetValue(colNodeInfo);
            }
            if (DoNodeSelect != null)
            {
                DoNodeSelect(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// updates nodes tree
        /// </summary>
        public void UpdateNodesTree()
        {
            // Skips the PluginManager lookups while the control is shown in the forms designer.
            if (DesignMode) return;

            // Clearing first means a repeated call refills the tables rather than adding the same
            // rows twice.
            nodesDataSet.Clear();

            PluginManager pm = PluginManager.Current;
            int imgIdx;
            NodesDataSet.CategoriesRow cr;
            SortedDictionary<string, NodeInfo> nTypes;
            NodeInfo ni;
            NodesDataSet.NodesRow nr;

            foreach (string catg in pm.GetCategoryNames())
            {
                cr = nodesDataSet.Categories.AddCategoriesRow(catg);
                nTypes = pm.GetCategoryTypes(catg);
                foreach (string nName in nTypes.Keys)
                {
                    ni = nTypes[nName];
                    // Add returns the image's index in the collection, and the row stores that
                    // index for the tree list's SelectImageList.
                    imgIdx = nodesImageCollection.Images.Add(ni.Icon.Image, ni.Icon.ImageName);
                    
                    nr = nodesDataSet.Nodes.AddNodesRow(null, ni.Name, imgIdx, ni, 1, cr);
                }
            }
            // The view and the binding are made only once; later calls refill the same Nodes table
            // the view already wraps.
            if (nodesDataView == null)
            {
                nodesDataView = new DataView(nodesDataSet.Nodes);
                nodesDataView.Sort = "Category, Name";
                nodesDataView.RowFilter = "";
                nodesTreeList.DataSource = nodesDataView;
                
                nodesTreeList.ExpandAll();
                
            }

            // Focusing row 0 may leave it at once: AfterFocusNode moves on when that row's Type is
            // 0.
            if (nodesTreeList.Nodes.Count > 0)
            {
                nodesTreeList.ExpandAll();
                nodesTreeList.FocusedNode = nodesTreeList.Nodes[0];
            }
        }
        /// <summary>
        /// Gets the selected item.
        /// </summary>
        /// <value>The selected node type.</value>
        [Browsable(false)]
        public NodeInfo SelectedNodeType { get { return selNodeInfo; } }
        NodeInfo selNodeInfo = null;

        /// <summary>
        /// Escapes text for a DataView LIKE pattern: wildcard and bracket characters are wrapped in
        /// brackets and quotes are doubled, so "a*b's" becomes "a[*]b''s".
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '[' || c == ']' || c == '*' || c == '%')
                {
                    sb.Append('[').Append(c).Append(']');
                }
                else if (c == '\'')
                {
                    sb.Append("''");
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        #region Event Handlers
        private void NodeTypePickUserControl_Load(object sender, EventArgs e)
        {
            UpdateNodesTree();
        }


        private void filterTextEdit_Leave(object sender, EventArgs e)
        {
            if (!Visible) return;
            if (!nodesTreeList.Focused)
            {
                OnDoHide();
            }
        }

        private void filterTextEdit_TextChanged(object sender, EventArgs e)
        {
            // Typing "Get" gives Name LIKE '%Get%', which matches names containing it anywhere;
            // empty text gives '%%', which matches every row.
            nodesDataView.RowFilter = "Name LIKE '%" + EscapeLikeValue(filterTextEdit.Text ?? "") + "%'";
            nodesTreeList.ExpandAll();
            nodesTreeList.MoveFirst();
        }

        private void filterTextEdit_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter selects only when the filtered view still has rows.
                if (nodesDataView.Count > 0)
                {
                    OnDoNodeSelect();
                    return;
                }
            }
            else if (e.KeyCode == Keys.Down)
            {
                // When the next visible row has Type 0, focus jumps two rows to land past it;
                // Handled keeps the key from moving the text caret.
                int rowType = -1;
                if (nodesTreeList.FocusedNode != null && nodesTreeList.FocusedNode.NextVisibleNode != null) rowType = Convert.ToInt32(nodesTreeList.FocusedNode.NextVisibleNode.GetValue(colType));
                if (rowType == 0)
                {
                    nodesTreeList.FocusedNode = nodesTreeList.FocusedNode.NextVisibleNode.NextVisibleNode;
                }
                else
                {
                    nodesTreeList.MoveNextVisible();
                }
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Up)
            {
                int rowType = -1;
                // Same skip as the Down branch, going upward past a Type 0 row.
                if (nodesTreeList.FocusedNode != null && nodesTreeList.FocusedNode.PrevVisibleNode != null) rowType = Convert.ToInt32(nodesTreeList.FocusedNode.PrevVisibleNode.GetValue(colType));
                if (rowType == 0)
                {
                    nodesTreeList.FocusedNode = nodesTreeList.FocusedNode.PrevVisibleNode.PrevVisibleNode;
                }
                else
                {
                    nodesTreeList.MovePrevVisible();
                }
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                OnDoHide();
            }
            else if (e.KeyCode == Keys.Next)
            {
                // Keys.Next is Page Down and Keys.Prior is Page Up; they jump to the last or first
                // row.
                nodesTreeList.MoveLastVisible();
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Prior)
            {
                nodesTreeList.MoveFirst();
                e.Handled = true;
            }
        }

        private void nodesTreeList_Leave(object sender, EventArgs e)
        {
            if (!Visible) return;
            // Focus moving into the filter box keeps the picker open; leaving both parts closes
            // it.
            if (!filterTextEdit.Focused)
            {
                OnDoHide();
            }
        }
        private void nodesTreeList_MouseDown(object sender, MouseEventArgs e)
        {
            DevExpress.XtraTreeList.TreeListHitInfo hi = nodesTreeList.CalcHitInfo(e.Location);
            if (hi.HitInfoType == DevExpress.XtraTreeList.HitInfoType.Cell)
            {
                nodesTreeList.FocusedNode = hi.Node;
                // One click focuses the row and sends focus back to the filter box with its text
                // selected, so further typing replaces the filter; a double click picks the row.
                if (e.Clicks == 1)
                {
                    filterTextEdit.Focus();
                    filterTextEdit.SelectAll();
                }
                else if (e.Clicks > 1)
                {
                    OnDoNodeSelect();
                }
            }
        }
        /// <summary>
        /// Resets the state of the control.
        /// </summary>
        public void Reset()
        {
            selNodeInfo = null;
            // Setting Text raises TextChanged, which resets RowFilter to match all rows.
            filterTextEdit.Text = "";
            nodesTreeList.MoveFirst();
        }

        private void nodesTreeList_BeforeFocusNode(object sender, DevExpress.XtraTreeList.BeforeFocusNodeEventArgs e)
        {
            int rowType = Convert.ToInt32(e.Node.GetValue(colType));
            if (rowType == 0)
            {
                // Rows with Type 0 refuse focus, and AfterFocusNode moves focus to the next
                // visible row if one of them gets it anyway.
                e.CanFocus = false;
            }
        }

        private void nodesTreeList_AfterFocusNode(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            int rowType = Convert.ToInt32(e.Node.GetValue(colType));
            if (rowType == 0)
            {
                nodesTreeList.FocusedNode = e.Node.NextVisibleNode;
            }
        }

        private void nodesTreeList_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
        }
        #endregion
    }
}
