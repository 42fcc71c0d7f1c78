// Stand-in for DevExpress.XtraTreeList.Nodes (DevExpress 14.1): a TreeList node, kept in a Windows Forms TreeNode.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Columns;

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        internal readonly TreeNode node = new TreeNode();
        internal object[] values;
        internal DataRow row;
        internal int id;
        int imageIndex = -1, selectImageIndex = -1;

        internal TreeListNode(TreeList tree, object[] values, DataRow row)
        {
            TreeList = tree;
            this.values = values;
            this.row = row;
            node.Tag = this;
            if (row != null) imageIndex = selectImageIndex = Convert.ToInt32(GetValue("ImageIndex") ?? -1);
            UpdateText();
        }

        public TreeList TreeList { get; }

        public object Tag { get; set; }

        public int ImageIndex { get { return imageIndex; } set { imageIndex = value; TreeList.Invalidate(); } }

        public int SelectImageIndex { get { return selectImageIndex; } set { selectImageIndex = value; TreeList.Invalidate(); } }

        public TreeListNodes Nodes { get { return new TreeListNodes(TreeList, node.Nodes); } }

        public TreeListNode ParentNode { get { return Of(node.Parent); } }

        public bool Expanded
        {
            get { return node.IsExpanded; }
            set { if (value) node.Expand(); else node.Collapse(); }
        }

        public void ExpandAll()
        {
            node.ExpandAll();
        }

        /// <summary>The node below this one when the tree is scrolled through (children of expanded nodes included).</summary>
        public TreeListNode NextVisibleNode
        {
            get
            {
                if (node.IsExpanded && node.Nodes.Count > 0) return Of(node.Nodes[0]);
                for (TreeNode n = node; n != null; n = n.Parent)
                {
                    if (n.NextNode != null) return Of(n.NextNode);
                }
                return null;
            }
        }

        public TreeListNode PrevVisibleNode
        {
            get
            {
                TreeNode n = node.PrevNode;
                if (n == null) return Of(node.Parent);
                while (n.IsExpanded && n.Nodes.Count > 0) n = n.Nodes[n.Nodes.Count - 1];
                return Of(n);
            }
        }

        /// <summary>The value of a column (given as TreeListColumn, column index or field name).</summary>
        public object GetValue(object column)
        {
            TreeListColumn c = Column(column);
            if (row != null)
            {
                string f = c != null ? c.FieldName : column as string;
                bool ok = f != null && row.RowState != DataRowState.Detached && row.RowState != DataRowState.Deleted && row.Table.Columns.Contains(f);
                return ok && !(row[f] is DBNull) ? row[f] : null;
            }
            int i = c != null ? c.AbsoluteIndex : column is int n ? n : -1;
            return values != null && i >= 0 && i < values.Length ? values[i] : null;
        }

        public void SetValue(object column, object value)
        {
            TreeListColumn c = Column(column);
            if (row != null)
            {
                row[c != null ? c.FieldName : (string)column] = value ?? DBNull.Value;
                return;
            }
            int i = c != null ? c.AbsoluteIndex : (int)column;
            if (values == null || values.Length <= i) Array.Resize(ref values, i + 1);
            values[i] = value;
            UpdateText();
        }

        TreeListColumn Column(object column)
        {
            if (column is int i) return i >= 0 && i < TreeList.Columns.Count ? TreeList.Columns[i] : null;
            return column as TreeListColumn ?? (column is string s ? TreeList.Columns[s] : null);
        }

        internal void UpdateText()
        {
            TreeListColumn c = TreeList.TextColumn;
            object v = c != null ? GetValue(c) : values != null && values.Length > 0 ? values[0] : null;
            node.Text = v == null ? "" : v.ToString();
        }

        internal static TreeListNode Of(TreeNode node)
        {
            return node == null ? null : node.Tag as TreeListNode;
        }
    }

    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        readonly TreeList tree;
        readonly TreeNodeCollection items;

        internal TreeListNodes(TreeList tree, TreeNodeCollection items)
        {
            this.tree = tree;
            this.items = items;
        }

        public int Count { get { return items.Count; } }

        public TreeListNode this[int index] { get { return TreeListNode.Of(items[index]); } }

        public void Clear()
        {
            tree.Quiet(items.Clear);
            tree.ValidateFocus();
        }

        public void Remove(TreeListNode node)
        {
            if (items.Contains(node.node)) tree.RemoveNode(node.node);
        }

        public IEnumerator<TreeListNode> GetEnumerator()
        {
            foreach (TreeNode n in items) yield return TreeListNode.Of(n);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
