// Stand-in for DevExpress.XtraLayout (DevExpress 14.1): a panel that stacks its items' controls vertically, each after its label text.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraLayout.Utils
{
    /// <summary>
    /// Lays a root group out as a single column. Each item's control spans the width after its
    /// label, and nested groups indent inside a drawn frame with an optional caption.
    /// </summary>
    public struct Padding
    {
        public Padding(int left, int right, int top, int bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        public int Left { get; }
        public int Right { get; }
        public int Top { get; }
        public int Bottom { get; }
    }
}

namespace DevExpress.XtraLayout
{
    public class BaseLayoutItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public string Text { get; set; } = "";
        public string CustomizationFormText { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public Size TextSize { get; set; }
        public bool TextVisible { get; set; } = true;
        public bool AllowHotTrack { get; set; } = true;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class LayoutControlItem : BaseLayoutItem
    {
        public Control Control { get; set; }
    }

    public class EmptySpaceItem : BaseLayoutItem
    {
    }

    public class LayoutControlGroup : BaseLayoutItem
    {
        public List<BaseLayoutItem> Items { get; } = new List<BaseLayoutItem>();
        public bool GroupBordersVisible { get; set; } = true;
        public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
        public Utils.Padding Padding { get; set; } = new Utils.Padding(5, 5, 5, 5);
    }

    public class LayoutControl : Panel, ISupportInitialize
    {
        readonly List<KeyValuePair<string, Rectangle>> texts = new List<KeyValuePair<string, Rectangle>>();
        readonly List<Rectangle> frames = new List<Rectangle>();
        LayoutControlGroup root;

        public LayoutControl()
        {
            DoubleBuffered = true;
        }

        public bool AllowCustomizationMenu { get; set; } = true;

        public LayoutControlGroup Root
        {
            get { return root; }
            set { root = value; PerformLayout(); }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            texts.Clear();
            frames.Clear();
            if (root != null) Arrange(root, 0, 0, ClientSize.Width);
            Invalidate();
        }

        /// <summary>Places the group's items from top to bottom; returns the height used.</summary>
        int Arrange(LayoutControlGroup g, int left, int top, int width)
        {
            bool border = g.GroupBordersVisible;
            int x = left + g.Padding.Left, y = top + g.Padding.Top, w = width - g.Padding.Left - g.Padding.Right;
            if (border)
            {
                int h = g.TextVisible ? Font.Height + 6 : 4;
                if (g.TextVisible) texts.Add(new KeyValuePair<string, Rectangle>(g.Text, new Rectangle(x + 2, y, w - 4, h)));
                x += 4;
                y += h;
                w -= 8;
            }
            // Item Location, Size and EmptySpaceItem take no part here, so items are stacked top
            // to bottom, whereas the library places items in rows and columns by their sizes.
            foreach (BaseLayoutItem item in g.Items)
            {
                LayoutControlItem li = item as LayoutControlItem;
                if (item is LayoutControlGroup) y += Arrange((LayoutControlGroup)item, x, y, w) + 2;
                else if (li != null && li.Control != null)
                {
                    int h = li.Control.Height;
                    int tw = li.TextVisible && li.Text.Length > 0 ? System.Math.Max(li.TextSize.Width, TextRenderer.MeasureText(li.Text, Font).Width) + 6 : 0;
                    if (tw > 0) texts.Add(new KeyValuePair<string, Rectangle>(li.Text, new Rectangle(x, y, tw, h)));
                    li.Control.SetBounds(x + tw, y, System.Math.Max(10, w - tw), h);
                    y += h + 4;
                }
            }
            y += g.Padding.Bottom + (border ? 2 : 0);
            if (border) frames.Add(new Rectangle(left + g.Padding.Left, top + g.Padding.Top, width - g.Padding.Left - g.Padding.Right, y - top - g.Padding.Top - g.Padding.Bottom));
            return y - top;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (Rectangle r in frames) ControlPaint.DrawBorder(e.Graphics, r, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            foreach (KeyValuePair<string, Rectangle> t in texts)
                TextRenderer.DrawText(e.Graphics, t.Key, Font, t.Value, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }
}
