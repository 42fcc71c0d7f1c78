// Stand-in for the DevExpress.XtraTreeList option, appearance, hit-test and event types (DevExpress 14.1).
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public enum FilterMode { Default, Standard, Smart, Extended }

    public enum ShowFilterPanelMode { Default, ShowAlways, Never }

    /// <summary>
    /// Only None, Cell and Button are defined here, while DevExpress's HitInfoType names many more
    /// hit areas, such as column headers, the indicator and empty space.
    /// </summary>
    public enum HitInfoType { None, Cell, Button }

    public class TreeListHitInfo
    {
        public TreeListNode Node { get; internal set; }
        public HitInfoType HitInfoType { get; internal set; }
    }

    public class TreeListOptionsBehavior
    {
        readonly TreeList tree;
        bool dragNodes;

        internal TreeListOptionsBehavior(TreeList tree)
        {
            this.tree = tree;
        }

        /// <summary>Nodes can be dragged; the tree then also accepts drops (handled by DragOver/DragDrop).</summary>
        public bool DragNodes
        {
            get { return dragNodes; }
            set { dragNodes = value; if (value) tree.AllowDrop = true; }
        }

        public bool Editable { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; }
        public bool AllowIncrementalSearch { get; set; }
        public bool AutoChangeParent { get; set; }
        public bool AutoNodeHeight { get; set; }
        public bool AutoPopulateColumns { get; set; }
        public bool EnableFiltering { get; set; }
        public bool AllowExpandOnDblClick { get; set; } = true;
    }

    public class TreeListOptionsView
    {
        readonly TreeList tree;

        internal TreeListOptionsView(TreeList tree)
        {
            this.tree = tree;
        }

        public bool ShowRoot { get { return tree.ShowRootLines; } set { tree.ShowRootLines = value; } }
        public bool ShowButtons { get { return tree.ShowPlusMinus; } set { tree.ShowPlusMinus = value; } }
        /// <summary>
        /// ShowColumns and ShowIndicator start false in this stub, unlike DevExpress, where both
        /// default to true.
        /// </summary>
        public bool ShowColumns { get; set; }
        public bool ShowHorzLines { get; set; }
        public bool ShowVertLines { get; set; }
        public bool ShowIndicator { get; set; }
        public bool ShowFocusedFrame { get; set; }
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
    }

    public class TreeListOptionsFilter
    {
        public FilterMode FilterMode { get; set; }
    }

    public class TreeListOptionsFind
    {
        public string FindFilterColumns { get; set; }
    }

    public class TreeListOptionsMenu
    {
        public bool EnableColumnMenu { get; set; }
        public bool EnableFooterMenu { get; set; }
        public bool ShowAutoFilterRowItem { get; set; }
    }

    public class TreeListOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; }
    }

    public class TreeListAppearanceCollection
    {
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject FilterPanel { get; } = new AppearanceObject();
    }

    public delegate void NodeEventHandler(object sender, NodeEventArgs e);
    public delegate void BeforeFocusNodeEventHandler(object sender, BeforeFocusNodeEventArgs e);
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);
    public delegate void BeforeDragNodeEventHandler(object sender, BeforeDragNodeEventArgs e);
    public delegate void BeforeCollapseEventHandler(object sender, BeforeCollapseEventArgs e);
    public delegate void CalcNodeDragImageIndexEventHandler(object sender, CalcNodeDragImageIndexEventArgs e);
    public delegate void CalcNodeHeightEventHandler(object sender, CalcNodeHeightEventArgs e);
    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);
    public delegate void CustomDrawNodeImagesEventHandler(object sender, CustomDrawNodeImagesEventArgs e);

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node)
        {
            Node = node;
        }

        public TreeListNode Node { get; }
    }

    public class FocusedNodeChangedEventArgs : NodeEventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) : base(node)
        {
            OldNode = oldNode;
        }

        public TreeListNode OldNode { get; }
    }

    public class BeforeFocusNodeEventArgs : FocusedNodeChangedEventArgs
    {
        public BeforeFocusNodeEventArgs(TreeListNode oldNode, TreeListNode node) : base(oldNode, node) { }

        public bool CanFocus { get; set; } = true;
    }

    public class BeforeDragNodeEventArgs : NodeEventArgs
    {
        public BeforeDragNodeEventArgs(TreeListNode node) : base(node) { }

        public bool CanDrag { get; set; } = true;
    }

    public class BeforeCollapseEventArgs : NodeEventArgs
    {
        public BeforeCollapseEventArgs(TreeListNode node) : base(node) { }

        public bool CanCollapse { get; set; } = true;
    }

    public class CalcNodeDragImageIndexEventArgs : NodeEventArgs
    {
        public CalcNodeDragImageIndexEventArgs(TreeListNode node, int imageIndex) : base(node)
        {
            ImageIndex = imageIndex;
        }

        public int ImageIndex { get; set; }
    }

    public class CalcNodeHeightEventArgs : NodeEventArgs
    {
        public CalcNodeHeightEventArgs(TreeListNode node, int height) : base(node)
        {
            NodeHeight = height;
        }

        public int NodeHeight { get; set; }
    }

    public class CustomDrawNodeCellEventArgs : NodeEventArgs
    {
        public CustomDrawNodeCellEventArgs(Graphics g, TreeListNode node, TreeListColumn column, Rectangle bounds, string text, AppearanceObject appearance) : base(node)
        {
            Graphics = g;
            Column = column;
            Bounds = bounds;
            CellText = text;
            Appearance = appearance;
        }

        public Graphics Graphics { get; }
        public TreeListColumn Column { get; }
        public Rectangle Bounds { get; }
        public string CellText { get; set; }
        public AppearanceObject Appearance { get; }

        /// <summary>True when the handler drew the cell.</summary>
        public bool Handled { get; set; }
    }

    public class CustomDrawNodeImagesEventArgs : NodeEventArgs
    {
        public CustomDrawNodeImagesEventArgs(Graphics g, TreeListNode node, Rectangle selectRect, int selectImageIndex) : base(node)
        {
            Graphics = g;
            SelectRect = selectRect;
            SelectImageIndex = selectImageIndex;
        }

        public Graphics Graphics { get; }
        public Rectangle SelectRect { get; }
        public int SelectImageIndex { get; set; }

        /// <summary>True when the handler drew the image.</summary>
        public bool Handled { get; set; }
    }
}
