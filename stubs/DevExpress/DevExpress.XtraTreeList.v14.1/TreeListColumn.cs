// Stand-in for DevExpress.XtraTreeList.Columns (DevExpress 14.1): the columns of a TreeList; the first visible one gives the node text.
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList.Data;

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn
    {
        public string Name { get; set; }
        public string FieldName { get; set; } = "";
        public string Caption { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; } = -1;
        public int Width { get; set; } = 50;
        public int MinWidth { get; set; }
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public ColumnSortMode SortMode { get; set; }
        public SortOrder SortOrder { get; set; }
        public string UnboundExpression { get; set; }
        public UnboundColumnType UnboundType { get; set; }

        /// <summary>The position of the column in TreeList.Columns (the index of its value in an unbound node).</summary>
        public int AbsoluteIndex { get; internal set; } = -1;

        public TreeList TreeList { get; internal set; }
    }

    public class TreeListColumnCollection : IEnumerable<TreeListColumn>
    {
        readonly TreeList tree;
        readonly List<TreeListColumn> list = new List<TreeListColumn>();

        internal TreeListColumnCollection(TreeList tree)
        {
            this.tree = tree;
        }

        public int Count { get { return list.Count; } }

        public TreeListColumn this[int index] { get { return list[index]; } }

        /// <summary>The column bound to the field, or null.</summary>
        public TreeListColumn this[string fieldName] { get { return list.Find(c => c.FieldName == fieldName); } }

        public void AddRange(TreeListColumn[] columns)
        {
            foreach (TreeListColumn c in columns)
            {
                c.TreeList = tree;
                c.AbsoluteIndex = list.Count;
                list.Add(c);
            }
        }

        /// <summary>Visible columns by VisibleIndex.</summary>
        internal List<TreeListColumn> VisibleColumns
        {
            get
            {
                // A column counts as visible only when Visible is true and VisibleIndex is at
                // least 0. Here these are two independent properties, while in DevExpress setting
                // either one updates the other.
                List<TreeListColumn> v = list.FindAll(c => c.Visible && c.VisibleIndex >= 0);
                v.Sort((a, b) => a.VisibleIndex.CompareTo(b.VisibleIndex));
                return v;
            }
        }

        public IEnumerator<TreeListColumn> GetEnumerator() { return list.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}

namespace DevExpress.XtraTreeList.Data
{
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}
