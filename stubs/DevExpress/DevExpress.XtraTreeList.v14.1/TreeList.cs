// Stand-in for DevExpress.XtraTreeList.TreeList (DevExpress 14.1): an owner-drawn Windows Forms TreeView with unbound or DataView-bound nodes.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    /// <summary>
    /// Imitates the tree list with an owner-drawn TreeView. Nodes come from AppendNode or from a
    /// DataView linked by ID and ParentID. The TreeView selection is mirrored into FocusedNode
    /// through Quiet and ValidateFocus, and extra columns are drawn as cells across each row.
    /// </summary>
    public class TreeList : TreeView, ISupportInitialize
    {
        /// <summary>
        /// The key and parent field names are fixed here, while the library makes them settable as
        /// KeyFieldName and ParentFieldName with these names as defaults.
        /// </summary>
        const string KeyField = "ID", ParentField = "ParentID";
        readonly Timer editTimer = new Timer();
        object dataSource;
        DataView view;
        ImageCollection selectImageList;
        TreeListNode focused, downNode;
        BorderStyles borderStyle;
        Color back = Color.Empty, fore = Color.Empty;
        int nextId, unboundLoads;
        bool inSelect;

        public TreeList()
        {
            DrawMode = TreeViewDrawMode.OwnerDrawAll;
            ShowLines = false;
            FullRowSelect = true;
            HideSelection = false;
            back = fore = Color.Empty;
            Columns = new TreeListColumnCollection(this);
            OptionsBehavior = new TreeListOptionsBehavior(this);
            OptionsView = new TreeListOptionsView(this);
            foreach (AppearanceObject a in new[] { Appearance.Row, Appearance.FocusedRow, Appearance.HideSelectionRow })
            {
                a.Changed += (s, e) => { SyncLayout(); Invalidate(); };
            }
            editTimer.Interval = SystemInformation.DoubleClickTime;
            editTimer.Tick += (s, e) => { editTimer.Stop(); ShowEditor(); };
        }

        public event BeforeFocusNodeEventHandler BeforeFocusNode;
        public event NodeEventHandler AfterFocusNode;
        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event BeforeDragNodeEventHandler BeforeDragNode;
        public event CalcNodeDragImageIndexEventHandler CalcNodeDragImageIndex;
        public new event BeforeCollapseEventHandler BeforeCollapse;
        public event CancelEventHandler ShowingEditor;
        public event BaseContainerValidateEditorEventHandler ValidatingEditor;
        public event EventHandler HiddenEditor;
        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;
        public event CustomDrawNodeImagesEventHandler CustomDrawNodeImages;
        public event CalcNodeHeightEventHandler CalcNodeHeight;

        public TreeListColumnCollection Columns { get; }
        public TreeListOptionsBehavior OptionsBehavior { get; }
        public TreeListOptionsView OptionsView { get; }
        public TreeListOptionsFilter OptionsFilter { get; } = new TreeListOptionsFilter();
        public TreeListOptionsFind OptionsFind { get; } = new TreeListOptionsFind();
        public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();
        public int FixedLineWidth { get; set; }
        /// <summary>
        /// Stored only; no preview text is drawn here, while the library can show the field's text
        /// under each node.
        /// </summary>
        public string PreviewFieldName { get; set; }

        public new BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None
                    : value == BorderStyles.Style3D || value == BorderStyles.Default ? System.Windows.Forms.BorderStyle.Fixed3D : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        /// <summary>Unless set, the colours follow the container (as the shared look-and-feel does), text contrasting with the background.</summary>
        public override Color BackColor
        {
            get { return !back.IsEmpty ? back : Parent != null ? Parent.BackColor : SystemColors.Window; }
            set { back = value; Invalidate(); }
        }

        public override Color ForeColor
        {
            get { return !fore.IsEmpty ? fore : BackColor.GetBrightness() < 0.5f ? Color.White : Color.Black; }
            set { fore = value; Invalidate(); }
        }

        /// <summary>Node images (ImageIndex/SelectImageIndex index into it).</summary>
        public ImageCollection SelectImageList
        {
            get { return selectImageList; }
            set { selectImageList = value; SyncLayout(); Invalidate(); }
        }

        public new TreeListNodes Nodes { get { return new TreeListNodes(this, base.Nodes); } }

        internal TreeListColumn TextColumn
        {
            get
            {
                List<TreeListColumn> v = Columns.VisibleColumns;
                return v.Count > 0 ? v[0] : Columns.Count > 0 ? Columns[0] : null;
            }
        }

        public void BeginInit() { }

        public void EndInit()
        {
            ForEach(base.Nodes, n => n.UpdateText());
            SyncLayout();
        }

        // ---- unbound nodes

        public TreeListNode AppendNode(object[] values, TreeListNode parentNode, object tag = null)
        {
            TreeListNode n = new TreeListNode(this, values, null) { Tag = tag, id = nextId++ };
            (parentNode != null ? parentNode.node.Nodes : base.Nodes).Add(n.node);
            if (focused == null && unboundLoads == 0) FocusedNode = n; // the first node gets the focus (after a load: EndUnboundLoad)
            return n;
        }

        /// <summary>Appends under the node with the given id (ids count the appended nodes from 0; -1 = root).</summary>
        public TreeListNode AppendNode(object[] values, int parentNodeId)
        {
            TreeListNode parent = null;
            ForEach(base.Nodes, n => { if (n.id == parentNodeId && n.row == null) parent = n; });
            return AppendNode(values, parent);
        }

        public void BeginUnboundLoad()
        {
            unboundLoads++;
            BeginUpdate();
        }

        public void EndUnboundLoad()
        {
            unboundLoads--;
            EndUpdate();
            SyncLayout();
            ValidateFocus();
            if (focused == null && unboundLoads == 0 && base.Nodes.Count > 0) FocusedNode = TreeListNode.Of(base.Nodes[0]);
        }

        public void DeleteNode(TreeListNode node)
        {
            if (node != null) RemoveNode(node.node);
        }

        public int GetNodeIndex(TreeListNode node)
        {
            return node.node.Index;
        }

        public void SetNodeIndex(TreeListNode node, int index)
        {
            TreeNodeCollection items = node.node.Parent != null ? node.node.Parent.Nodes : base.Nodes;
            if (node.node.Index == index) return;
            node.node.Remove();
            items.Insert(Math.Max(0, Math.Min(index, items.Count)), node.node);
        }

        static void ForEach(TreeNodeCollection items, Action<TreeListNode> action)
        {
            foreach (TreeNode t in items)
            {
                action(TreeListNode.Of(t));
                ForEach(t.Nodes, action);
            }
        }

        // ---- bound nodes

        /// <summary>A DataView (or DataTable): rows become nodes by ID / ParentID, in the view's order; changes rebuild the tree.</summary>
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                if (view != null) view.ListChanged -= OnListChanged;
                dataSource = value;
                view = value is DataTable t ? t.DefaultView : value as DataView;
                if (view != null) view.ListChanged += OnListChanged;
                Rebuild();
            }
        }

        void OnListChanged(object sender, ListChangedEventArgs e)
        {
            Rebuild();
        }

        void Rebuild()
        {
            object key = focused != null ? focused.GetValue(KeyField) : null;
            BeginUpdate();
            Quiet(base.Nodes.Clear);
            TreeListNode refocus = null;
            if (view != null)
            {
                bool hasKey = view.Table.Columns.Contains(KeyField), hasParent = view.Table.Columns.Contains(ParentField);
                Dictionary<object, TreeListNode> byKey = new Dictionary<object, TreeListNode>();
                List<TreeListNode> list = new List<TreeListNode>();
                foreach (DataRowView rv in view)
                {
                    TreeListNode n = new TreeListNode(this, null, rv.Row);
                    list.Add(n);
                    object k = hasKey ? rv.Row[KeyField] : null;
                    if (k != null && !(k is DBNull)) byKey[k] = n;
                    if (k != null && k.Equals(key)) refocus = n;
                }
                foreach (TreeListNode n in list)
                {
                    object p = hasParent ? n.row[ParentField] : null;
                    TreeListNode parent;
                    if (p == null || p is DBNull || !byKey.TryGetValue(p, out parent)) parent = null;
                    (parent != null ? parent.node.Nodes : base.Nodes).Add(n.node);
                }
            }
            EndUpdate();
            SyncLayout();
            ValidateFocus(refocus != null ? refocus.node : null);
        }

        /// <summary>Row height from the fonts, the images and CalcNodeHeight; an empty ImageList with the images' size makes room for them.</summary>
        void SyncLayout()
        {
            Size size = selectImageList != null ? selectImageList.ImageSize : Size.Empty;
            if (size.IsEmpty) ImageList = null;
            else if (ImageList == null || ImageList.ImageSize != size) ImageList = new ImageList { ImageSize = size };
            int h = RowFont.Height;
            foreach (TreeListColumn c in Columns.VisibleColumns)
            {
                if (c.AppearanceCell.Font != null) h = Math.Max(h, c.AppearanceCell.Font.Height);
            }
            h += 4;
            // All TreeView rows share one height, so the largest height any handler returns
            // applies to every row; the library sizes each node separately.
            if (CalcNodeHeight != null)
            {
                int h0 = h;
                ForEach(base.Nodes, n =>
                {
                    CalcNodeHeightEventArgs a = new CalcNodeHeightEventArgs(n, h0);
                    CalcNodeHeight(this, a);
                    h = Math.Max(h, a.NodeHeight);
                });
            }
            if (ItemHeight != h) ItemHeight = h;
        }

        Font RowFont { get { return Appearance.Row.Font ?? Font; } }

        // ---- focus

        public TreeListNode FocusedNode
        {
            get { return focused; }
            set
            {
                if (value == focused || value != null && !AllowFocus(value)) return;
                Quiet(() => SelectedNode = value != null ? value.node : null);
                SetFocused(value);
            }
        }

        bool AllowFocus(TreeListNode node)
        {
            if (node == null || BeforeFocusNode == null) return node != null;
            BeforeFocusNodeEventArgs a = new BeforeFocusNodeEventArgs(focused, node);
            BeforeFocusNode(this, a);
            return a.CanFocus;
        }

        void SetFocused(TreeListNode node)
        {
            if (node == focused) return;
            if (focused != null && focused.node.IsEditing) focused.node.EndEdit(false); // the editor closes, keeping its text, before the focus moves
            TreeListNode old = focused;
            focused = node;
            Invalidate();
            if (FocusedNodeChanged != null) FocusedNodeChanged(this, new FocusedNodeChangedEventArgs(old, node));
            if (node != null && node == focused && AfterFocusNode != null) AfterFocusNode(this, new NodeEventArgs(node));
        }

        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            base.OnBeforeSelect(e);
            if (!inSelect && !e.Cancel && TreeListNode.Of(e.Node) != focused) e.Cancel = !AllowFocus(TreeListNode.Of(e.Node));
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            if (!inSelect) SetFocused(TreeListNode.Of(e.Node));
        }

        /// <summary>Removes a node; a focus inside it moves to a sibling or the parent.</summary>
        internal void RemoveNode(TreeNode t)
        {
            TreeNode next = t.NextNode ?? t.PrevNode ?? t.Parent;
            Quiet(t.Remove);
            ValidateFocus(next);
        }

        /// <summary>Runs a change of the nodes without focus events from the TreeView (ValidateFocus follows).</summary>
        internal void Quiet(Action change)
        {
            bool old = inSelect;
            inSelect = true;
            try
            {
                change();
            }
            finally
            {
                inSelect = old;
            }
        }

        /// <summary>Moves the focus away from a node that left the tree.</summary>
        internal void ValidateFocus(TreeNode next = null)
        {
            if (focused == null || Attached(focused.node)) return;
            if (next != null && Attached(next)) FocusedNode = TreeListNode.Of(next);
            if (focused != null && !Attached(focused.node))
            {
                SelectedNode = null;
                SetFocused(null);
            }
        }

        bool Attached(TreeNode t)
        {
            while (t.Parent != null) t = t.Parent;
            return base.Nodes.Contains(t);
        }

        public void MoveFirst()
        {
            if (base.Nodes.Count > 0) FocusedNode = TreeListNode.Of(base.Nodes[0]);
        }

        public void MoveNextVisible()
        {
            if (focused != null && focused.NextVisibleNode != null) FocusedNode = focused.NextVisibleNode;
        }

        public void MovePrevVisible()
        {
            if (focused != null && focused.PrevVisibleNode != null) FocusedNode = focused.PrevVisibleNode;
        }

        public void MoveLastVisible()
        {
            if (base.Nodes.Count == 0) return;
            TreeNode n = base.Nodes[base.Nodes.Count - 1];
            while (n.IsExpanded && n.Nodes.Count > 0) n = n.Nodes[n.Nodes.Count - 1];
            FocusedNode = TreeListNode.Of(n);
        }

        // ---- mouse, hit test, drag

        public TreeListHitInfo CalcHitInfo(Point pt)
        {
            TreeListHitInfo hi = new TreeListHitInfo();
            TreeNode t = ClientRectangle.Contains(pt) ? GetNodeAt(pt) : null;
            if (t == null || pt.Y < t.Bounds.Top || pt.Y >= t.Bounds.Bottom) return hi;
            hi.Node = TreeListNode.Of(t);
            bool button = ShowPlusMinus && t.Nodes.Count > 0 && (ShowRootLines || t.Parent != null);
            hi.HitInfoType = button && pt.X < ImageLeft(t) && pt.X >= ImageLeft(t) - Indent ? HitInfoType.Button : HitInfoType.Cell;
            return hi;
        }

        int ImageLeft(TreeNode t)
        {
            return t.Bounds.X - (ImageList != null ? ImageList.ImageSize.Width + 3 : 0);
        }

        /// <summary>A press takes the focus and focuses its row's node first (a press on the focused node of an Editable tree opens the editor after the double-click time).</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            editTimer.Stop();
            Focus();
            TreeListHitInfo hi = CalcHitInfo(e.Location);
            bool wasFocused = hi.Node != null && hi.Node == focused;
            downNode = hi.Node;
            if (hi.HitInfoType == HitInfoType.Cell && e.Button != MouseButtons.Middle) FocusedNode = hi.Node;
            base.OnMouseDown(e);
            if (wasFocused && e.Clicks == 1 && e.Button == MouseButtons.Left && OptionsBehavior.Editable && hi.HitInfoType == HitInfoType.Cell) editTimer.Start();
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            editTimer.Stop();
            base.OnItemDrag(e);
            TreeListNode n = downNode ?? TreeListNode.Of(e.Item as TreeNode);
            if (!OptionsBehavior.DragNodes || n == null || e.Button != MouseButtons.Left) return;
            BeforeDragNodeEventArgs a = new BeforeDragNodeEventArgs(n);
            if (BeforeDragNode != null) BeforeDragNode(this, a);
            if (a.CanDrag) DoDragDrop(new DataObject(n), DragDropEffects.Move | DragDropEffects.Copy);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            if (CalcNodeDragImageIndex != null && e.Data.GetDataPresent(typeof(TreeListNode)))
            {
                // The image index a handler sets is never read here, so no drop indicator is
                // drawn, unlike in the library.
                CalcNodeDragImageIndex(this, new CalcNodeDragImageIndexEventArgs(CalcHitInfo(PointToClient(new Point(e.X, e.Y))).Node, -1));
            }
            base.OnDragOver(e);
        }

        protected override void OnBeforeCollapse(TreeViewCancelEventArgs e)
        {
            base.OnBeforeCollapse(e);
            BeforeCollapseEventArgs a = new BeforeCollapseEventArgs(TreeListNode.Of(e.Node));
            if (BeforeCollapse != null && a.Node != null) BeforeCollapse(this, a);
            e.Cancel |= !a.CanCollapse;
        }

        // ---- in-place editor (the TreeView label editor)

        /// <summary>Opens the editor on the focused node when Editable and ShowingEditor allows it.</summary>
        public void ShowEditor()
        {
            // Editing here uses the TreeView label editor on the node's text, which is the first
            // visible column, while the library opens an in-place editor in the focused cell of
            // any column.
            if (focused == null || !OptionsBehavior.Editable) return;
            CancelEventArgs a = new CancelEventArgs();
            if (ShowingEditor != null) ShowingEditor(this, a);
            if (a.Cancel) return;
            LabelEdit = true;
            focused.node.BeginEdit();
            Font font = TextColumn != null && TextColumn.AppearanceCell.Font != null ? TextColumn.AppearanceCell.Font : RowFont;
            foreach (Control c in Controls)
            {
                if (c is TextBox) c.Font = font;
            }
        }

        protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
        {
            base.OnAfterLabelEdit(e);
            LabelEdit = false;
            TreeListNode n = TreeListNode.Of(e.Node);
            if (e.Label != null && n != null)
            {
                BaseContainerValidateEditorEventArgs a = new BaseContainerValidateEditorEventArgs(e.Label);
                if (ValidatingEditor != null) ValidatingEditor(this, a);
                e.CancelEdit = true;
                if (a.Valid) n.SetValue(TextColumn != null ? TextColumn.AbsoluteIndex : 0, a.Value);
            }
            if (HiddenEditor != null) HiddenEditor(this, EventArgs.Empty);
        }

        // ---- drawing

        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            base.OnDrawNode(e);
            TreeListNode n = TreeListNode.Of(e.Node);
            if (n == null || e.Bounds.Height <= 0) return;
            Graphics g = e.Graphics;
            Rectangle row = new Rectangle(0, e.Bounds.Y, ClientSize.Width, e.Bounds.Height);
            bool sel = n == focused;
            AppearanceObject fa = Focused || !sel ? Appearance.FocusedRow : Appearance.HideSelectionRow;
            Color bc = !sel ? BackColor : !fa.BackColor.IsEmpty ? fa.BackColor : SystemColors.Highlight;
            Color fc = !sel ? (Appearance.Row.ForeColor.IsEmpty ? ForeColor : Appearance.Row.ForeColor) : !fa.ForeColor.IsEmpty ? fa.ForeColor : SystemColors.HighlightText;
            using (SolidBrush b = new SolidBrush(bc)) g.FillRectangle(b, row);
            int x = ImageLeft(e.Node), mid = row.Y + row.Height / 2;
            if (ShowPlusMinus && e.Node.Nodes.Count > 0 && (ShowRootLines || e.Node.Parent != null))
            {
                Rectangle r = new Rectangle(x - Indent + 5, mid - 4, 8, 8);
                using (Pen p = new Pen(fc))
                {
                    g.DrawRectangle(p, r);
                    g.DrawLine(p, r.X + 2, mid, r.Right - 2, mid);
                    if (!e.Node.IsExpanded) g.DrawLine(p, r.X + 4, r.Y + 2, r.X + 4, r.Bottom - 2);
                }
            }
            if (ImageList != null)
            {
                Size s = ImageList.ImageSize;
                Rectangle ir = new Rectangle(x, mid - s.Height / 2, s.Width, s.Height);
                CustomDrawNodeImagesEventArgs a = new CustomDrawNodeImagesEventArgs(g, n, ir, sel ? n.SelectImageIndex : n.ImageIndex);
                if (CustomDrawNodeImages != null) CustomDrawNodeImages(this, a);
                Image img = a.Handled || a.SelectImageIndex < 0 ? null : selectImageList.Images[a.SelectImageIndex];
                if (img != null) g.DrawImage(img, ir);
            }
            List<TreeListColumn> cols = Columns.VisibleColumns;
            if (cols.Count == 0) cols.Add(TextColumn);
            int left = e.Node.Bounds.X, total = 0;
            foreach (TreeListColumn c in cols) total += c != null ? Math.Max(1, c.Width) : 1;
            for (int i = 0; i < cols.Count; i++)
            {
                TreeListColumn c = cols[i];
                int w = i == cols.Count - 1 ? row.Right - left : (row.Right - e.Node.Bounds.X) * Math.Max(1, c.Width) / total;
                Rectangle cr = new Rectangle(left, row.Y, Math.Max(0, w), row.Height);
                left += w;
                object v = i == 0 || c == null ? null : n.GetValue(c);
                string text = i == 0 ? e.Node.Text : v == null ? "" : v.ToString();
                AppearanceObject ap = new AppearanceObject();
                ap.Font = c != null && c.AppearanceCell.Font != null ? c.AppearanceCell.Font : RowFont;
                ap.ForeColor = fc;
                ap.BackColor = bc;
                CustomDrawNodeCellEventArgs a = new CustomDrawNodeCellEventArgs(g, n, c, cr, text, ap);
                if (CustomDrawNodeCell != null) CustomDrawNodeCell(this, a);
                if (!a.Handled)
                {
                    TextRenderer.DrawText(g, a.CellText, ap.Font, cr, fc, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
                }
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            SyncLayout();
        }
    }
}
