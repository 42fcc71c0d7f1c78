// Stand-in for DevExpress.XtraBars bar manager, bars, items and popup menus (DevExpress 14.1), built on ToolStrip/MenuStrip/StatusStrip.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Left, Top, Right, Bottom }

    public enum BarCanDockStyle { All, Bottom }

    public enum BarItemPaintStyle { Standard, CaptionInMenu }

    public enum BarItemLinkAlignment { Default, Right }

    /// <summary>
    /// Only Always and Never exist in this stub; DevExpress also has OnlyInCustomizing and
    /// OnlyInRuntime.
    /// </summary>
    public enum BarItemVisibility { Always, Never }

    /// <summary>
    /// Only Default and Check exist in this stub; DevExpress also has drop-down button styles.
    /// </summary>
    public enum BarButtonStyle { Default, Check }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; }
    }

    /// <summary>A list that tells its owner when items are added (used by bars, menus and dock panels).</summary>
    public class OwnedCollection<T> : Collection<T>
    {
        readonly Action changed;

        internal OwnedCollection(Action changed)
        {
            this.changed = changed;
        }

        public void AddRange(T[] items)
        {
            foreach (T item in items) Items.Add(item);
            changed?.Invoke();
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            changed?.Invoke();
        }
    }

    public class BarShortcut
    {
        public BarShortcut(Keys key)
        {
            Key = key;
        }

        public Keys Key { get; }

        public override string ToString()
        {
            Keys code = Key & Keys.KeyCode;
            string s = code >= Keys.D0 && code <= Keys.D9 ? ((int)(code - Keys.D0)).ToString() : code.ToString();
            if ((Key & Keys.Shift) != 0) s = "Shift+" + s;
            if ((Key & Keys.Alt) != 0) s = "Alt+" + s;
            if ((Key & Keys.Control) != 0) s = "Ctrl+" + s;
            return s;
        }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) : this(item, false)
        {
        }

        public LinkPersistInfo(BarItem item, bool beginGroup)
        {
            Item = item;
            BeginGroup = beginGroup;
        }

        public BarItem Item { get; }
        public bool BeginGroup { get; }

        /// <summary>Replaces the links in a tool strip collection with links to the given items.</summary>
        internal static void Fill(ToolStripItemCollection target, IList<LinkPersistInfo> links, bool inMenu)
        {
            Clear(target);
            foreach (LinkPersistInfo info in links)
            {
                if (info.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                target.Add(info.Item.CreateLink(inMenu));
            }
        }

        internal static void Clear(ToolStripItemCollection target)
        {
            while (target.Count > 0)
            {
                ToolStripItem link = target[0];
                target.RemoveAt(0);
                BarItem item = link.Tag as BarItem;
                if (item != null) item.links.Remove(link);
                if (link is ToolStripDropDownItem dd) Clear(dd.DropDownItems);
                link.Dispose();
            }
        }
    }

    public class BarItemAppearances
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();
    }

    public class BarItem : Component
    {
        internal readonly List<ToolStripItem> links = new List<ToolStripItem>();
        string caption = "";
        Image glyph;
        bool enabled = true;
        BarItemLinkAlignment alignment;
        BarItemVisibility visibility;
        BarShortcut shortcut;

        public event ItemClickEventHandler ItemClick;

        public BarManager Manager { get; internal set; }
        public int Id { get; set; }
        public string Name { get; set; }
        public object Tag { get; set; }

        public string Caption { get { return caption; } set { caption = value ?? ""; Refresh(); } }
        public Image Glyph { get { return glyph; } set { glyph = value; Refresh(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; Refresh(); } }
        public BarItemLinkAlignment Alignment { get { return alignment; } set { alignment = value; Refresh(); } }
        /// <summary>
        /// PaintStyle is only stored in this stub: UpdateLink always gives toolbar links
        /// ImageAndText. In DevExpress, CaptionInMenu shows just the glyph on a toolbar and the
        /// caption in menus.
        /// </summary>
        public BarItemPaintStyle PaintStyle { get; set; }
        public BarItemVisibility Visibility { get { return visibility; } set { visibility = value; Refresh(); } }
        public BarShortcut ItemShortcut { get { return shortcut; } set { shortcut = value; Refresh(); } }

        /// <summary>Acts as a click on the item: toggles a check item and raises ItemClick.</summary>
        public void PerformClick()
        {
            OnToggle();
            ItemClick?.Invoke(this, new ItemClickEventArgs(this));
        }

        internal virtual void OnToggle()
        {
        }

        internal virtual bool IsDown { get { return false; } }

        internal virtual ToolStripItem CreateLinkItem(bool inMenu)
        {
            if (inMenu) return new ToolStripMenuItem();
            return new ToolStripButton();
        }

        internal ToolStripItem CreateLink(bool inMenu)
        {
            ToolStripItem link = CreateLinkItem(inMenu);
            link.Tag = this;
            link.Click += (s, e) =>
            {
                if (enabled && !(this is BarSubItem)) PerformClick();
            };
            links.Add(link);
            UpdateLink(link);
            return link;
        }

        internal void Refresh()
        {
            foreach (ToolStripItem link in links) UpdateLink(link);
        }

        internal virtual void UpdateLink(ToolStripItem link)
        {
            link.Text = caption;
            link.Image = glyph;
            link.Enabled = enabled;
            link.Visible = visibility != BarItemVisibility.Never;
            link.Alignment = alignment == BarItemLinkAlignment.Right ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left;
            if (link is ToolStripMenuItem mi)
            {
                mi.Checked = IsDown;
                mi.ShortcutKeyDisplayString = shortcut == null ? null : shortcut.ToString();
                mi.ShowShortcutKeys = shortcut != null;
            }
            else
            {
                if (link is ToolStripButton b) b.Checked = IsDown;
                link.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                link.ToolTipText = shortcut == null ? caption : caption + " (" + shortcut + ")";
            }
        }

        internal void Raise(ItemClickEventHandler handler)
        {
            handler?.Invoke(this, new ItemClickEventArgs(this));
        }
    }

    public class BarButtonItem : BarItem
    {
        bool down;

        public BarButtonItem()
        {
        }

        public BarButtonItem(BarManager manager, string caption)
        {
            Caption = caption;
            if (manager != null) manager.Items.Add(this);
        }

        public event ItemClickEventHandler DownChanged;

        public BarButtonStyle ButtonStyle { get; set; }

        public bool Down
        {
            get { return down; }
            set
            {
                if (down == value) return;
                down = value;
                Refresh();
                Raise(DownChanged);
            }
        }

        internal override bool IsDown { get { return down; } }

        internal override void OnToggle()
        {
            if (ButtonStyle == BarButtonStyle.Check) Down = !down;
        }
    }

    public class BarCheckItem : BarItem
    {
        bool check;

        public event ItemClickEventHandler CheckedChanged;
        public event ItemClickEventHandler DownChanged;

        public bool Checked
        {
            get { return check; }
            set
            {
                if (check == value) return;
                check = value;
                Refresh();
                Raise(CheckedChanged);
                Raise(DownChanged);
            }
        }

        public bool Down { get { return Checked; } set { Checked = value; } }

        internal override bool IsDown { get { return check; } }

        internal override void OnToggle()
        {
            Checked = !check;
        }
    }

    public class BarStaticItem : BarItem
    {
        public BarStaticItem()
        {
            ItemAppearance.Normal.Changed += (s, e) => Refresh();
        }

        public BarItemAppearances ItemAppearance { get; } = new BarItemAppearances();
        /// <summary>
        /// TextAlignment is only stored in this stub and never reaches the status label. In
        /// DevExpress it aligns the item's text.
        /// </summary>
        public StringAlignment TextAlignment { get; set; }

        internal override ToolStripItem CreateLinkItem(bool inMenu)
        {
            if (inMenu) return new ToolStripMenuItem();
            return new ToolStripStatusLabel();
        }

        internal override void UpdateLink(ToolStripItem link)
        {
            base.UpdateLink(link);
            if (ItemAppearance.Normal.Font != null) link.Font = ItemAppearance.Normal.Font;
        }
    }

    public class BarSubItem : BarItem
    {
        public BarSubItem()
        {
            LinksPersistInfo = new OwnedCollection<LinkPersistInfo>(FillLinks);
        }

        public OwnedCollection<LinkPersistInfo> LinksPersistInfo { get; }

        public void AddItem(BarItem item)
        {
            LinksPersistInfo.Add(new LinkPersistInfo(item));
        }

        internal override ToolStripItem CreateLinkItem(bool inMenu)
        {
            ToolStripDropDownItem link = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
            LinkPersistInfo.Fill(link.DropDownItems, LinksPersistInfo, true);
            return link;
        }

        void FillLinks()
        {
            foreach (ToolStripItem link in links.ToArray())
                LinkPersistInfo.Fill(((ToolStripDropDownItem)link).DropDownItems, LinksPersistInfo, true);
        }
    }

    public class BarOptions
    {
        readonly Bar bar;
        bool hidden, sizeGrip;

        internal BarOptions(Bar bar)
        {
            this.bar = bar;
        }

        /// <summary>
        /// AllowQuickCustomization, DrawDragBorder, MultiLine and UseWholeRow are only stored in
        /// this stub, and UpdateBars never reads them. In DevExpress they change how a bar is drawn
        /// and laid out, such as wrapping links onto more lines or stretching the bar across its
        /// whole row.
        /// </summary>
        public bool AllowQuickCustomization { get; set; }
        public bool DrawDragBorder { get; set; }
        public bool MultiLine { get; set; }
        public bool UseWholeRow { get; set; }
        public bool Hidden { get { return hidden; } set { hidden = value; bar.Manager?.UpdateBars(); } }
        public bool DrawSizeGrip { get { return sizeGrip; } set { sizeGrip = value; bar.Manager?.UpdateBars(); } }
    }

    public class Bar
    {
        internal ToolStrip strip;

        public Bar()
        {
            OptionsBar = new BarOptions(this);
            LinksPersistInfo = new OwnedCollection<LinkPersistInfo>(FillLinks);
        }

        public BarManager Manager { get; internal set; }
        public string BarName { get; set; }
        public string Text { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public BarCanDockStyle CanDockStyle { get; set; }
        public BarOptions OptionsBar { get; }
        public OwnedCollection<LinkPersistInfo> LinksPersistInfo { get; }

        void FillLinks()
        {
            if (strip != null) LinkPersistInfo.Fill(strip.Items, LinksPersistInfo, strip is MenuStrip);
        }

        /// <summary>Makes the strip of the kind this bar is (main menu, status bar or tool bar).</summary>
        internal ToolStrip GetStrip()
        {
            bool menu = Manager.MainMenu == this, status = Manager.StatusBar == this;
            if (strip == null || (strip is MenuStrip) != menu || (strip is StatusStrip) != status)
            {
                if (strip != null)
                {
                    LinkPersistInfo.Clear(strip.Items);
                    strip.Dispose();
                }
                strip = menu ? new MenuStrip() : status ? new StatusStrip() : new ToolStrip();
                strip.GripStyle = ToolStripGripStyle.Hidden;
                strip.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
                strip.SizeChanged += (s, e) => (strip.Parent as BarDockControl)?.FitToBars();
                FillLinks();
            }
            if (strip is StatusStrip ss) ss.SizingGrip = OptionsBar.DrawSizeGrip;
            strip.Visible = !OptionsBar.Hidden;
            return strip;
        }
    }

    /// <summary>The area at one edge of the form that holds the bars docked there; it sizes to its bars.</summary>
    public class BarDockControl : Panel
    {
        internal void FitToBars()
        {
            bool vertical = Dock == DockStyle.Left || Dock == DockStyle.Right;
            int size = 0;
            foreach (Control c in Controls)
            {
                Bar bar = c.Tag as Bar;
                if (bar != null && !bar.OptionsBar.Hidden) size += vertical ? c.Width : c.Height;
            }
            if (vertical) Width = size;
            else Height = size;
            Visible = size > 0;
        }
    }

    public class BarAndDockingController : Component, ISupportInitialize
    {
        public BarAndDockingController()
        {
        }

        public BarAndDockingController(IContainer container)
        {
            container?.Add(this);
        }

        public DockingAppearances AppearancesDocking { get; } = new DockingAppearances();
        public BarProperties PropertiesBar { get; } = new BarProperties();

        public void BeginInit() { }
        public void EndInit() { }
    }

    public class DockingAppearances
    {
        public AppearanceObject HideContainer { get; } = new AppearanceObject();
    }

    public class BarProperties
    {
        public bool AllowLinkLighting { get; set; }
        public Size DefaultGlyphSize { get; set; }
        public Size DefaultLargeGlyphSize { get; set; }
    }

    public class BarManager : Component, ISupportInitialize, DevExpress.Utils.Menu.IDXMenuManager
    {
        static readonly List<BarManager> managers = new List<BarManager>();
        static ShortcutFilter filter;
        bool initializing;
        Bar mainMenu, statusBar;
        Control form;

        public BarManager()
        {
            Bars = new OwnedCollection<Bar>(() => UpdateBars());
            Items = new OwnedCollection<BarItem>(() => { foreach (BarItem i in Items) i.Manager = this; });
            DockControls = new OwnedCollection<BarDockControl>(() => UpdateBars());
            lock (managers) managers.Add(this);
            if (filter == null)
            {
                filter = new ShortcutFilter();
                Application.AddMessageFilter(filter);
            }
        }

        public BarManager(IContainer container) : this()
        {
            container?.Add(this);
        }

        public bool AllowCustomization { get; set; }
        public bool AllowMoveBarOnToolbar { get; set; }
        public bool AllowQuickCustomization { get; set; }
        public int MaxItemId { get; set; }
        public BarAndDockingController Controller { get; set; }
        public Docking.DockManager DockManager { get; set; }
        public OwnedCollection<Bar> Bars { get; }
        public OwnedCollection<BarItem> Items { get; }
        public OwnedCollection<BarDockControl> DockControls { get; }

        /// <summary>The form or user control the bars belong to; its focus decides where shortcuts go.</summary>
        public Control Form { get { return form; } set { form = value; UpdateBars(); } }
        public Bar MainMenu { get { return mainMenu; } set { mainMenu = value; UpdateBars(); } }
        public Bar StatusBar { get { return statusBar; } set { statusBar = value; UpdateBars(); } }

        public void BeginInit()
        {
            initializing = true;
        }

        public void EndInit()
        {
            initializing = false;
            UpdateBars();
        }

        /// <summary>Puts each bar's strip into the dock control of its edge, ordered by row.</summary>
        internal void UpdateBars()
        {
            if (initializing) return;
            List<Bar> bars = new List<Bar>(Bars);
            bars.Sort((a, b) => b.DockRow != a.DockRow ? b.DockRow - a.DockRow : b.DockCol - a.DockCol);
            foreach (Bar bar in bars)
            {
                bar.Manager = this;
                ToolStrip strip = bar.GetStrip();
                strip.Tag = bar;
                BarDockControl target = null;
                foreach (BarDockControl dc in DockControls)
                    if (dc.Dock.ToString() == bar.DockStyle.ToString()) target = dc;
                bool vertical = bar.DockStyle == BarDockStyle.Left || bar.DockStyle == BarDockStyle.Right;
                strip.Dock = vertical ? DockStyle.Left : DockStyle.Top;
                if (vertical) strip.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
                if (target != null)
                {
                    target.Controls.Add(strip);
                    strip.SendToBack();
                }
            }
            foreach (BarDockControl dc in DockControls) dc.FitToBars();
        }

        internal BarItem FindShortcut(Keys keys)
        {
            foreach (BarItem item in Items)
                if (item.ItemShortcut != null && item.ItemShortcut.Key == keys && item.Enabled) return item;
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            lock (managers) managers.Remove(this);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Reads key presses before any control does: the innermost manager whose Form contains the focus
        /// (or whose Form is the active window, or a shown form when nothing has the focus) and has an enabled item with that shortcut clicks the item.
        /// </summary>
        class ShortcutFilter : IMessageFilter
        {
            public bool PreFilterMessage(ref Message m)
            {
                if (m.Msg != 0x100 && m.Msg != 0x104) return false;
                Keys code = (Keys)(int)m.WParam & Keys.KeyCode;
                if (code == Keys.ControlKey || code == Keys.ShiftKey || code == Keys.Menu) return false;
                Keys keys = code | Control.ModifierKeys;
                Control focus = Control.FromChildHandle(m.HWnd);
                BarItem best = null;
                int bestDepth = -1;
                BarManager[] all;
                lock (managers) all = managers.ToArray();
                foreach (BarManager manager in all)
                {
                    Control f = manager.form;
                    if (f == null || f.IsDisposed)
                    {
                        if (f != null) lock (managers) managers.Remove(manager);
                        continue;
                    }
                    int depth = -1;
                    if (focus != null && (f == focus || f.Contains(focus)))
                        for (Control c = f; c != null; c = c.Parent) depth++;
                    else if (f is Form && (System.Windows.Forms.Form.ActiveForm == f || focus == null && f.Visible)) depth = 0; // no focus at all (no window manager): a shown form
                    if (depth <= bestDepth) continue;
                    BarItem item = manager.FindShortcut(keys);
                    if (item != null)
                    {
                        best = item;
                        bestDepth = depth;
                    }
                }
                if (best == null) return false;
                try
                {
                    best.PerformClick();
                }
                catch (Exception ex)
                {
                    Application.OnThreadException(ex);
                }
                return true;
            }
        }
    }

    public class PopupMenu : Component, ISupportInitialize
    {
        readonly ContextMenuStrip menu = new ContextMenuStrip();

        public PopupMenu()
        {
            LinksPersistInfo = new OwnedCollection<LinkPersistInfo>(() => LinkPersistInfo.Fill(menu.Items, LinksPersistInfo, true));
        }

        public PopupMenu(IContainer container) : this()
        {
            container?.Add(this);
        }

        public BarManager Manager { get; set; }
        public string Name { get; set; }
        public OwnedCollection<LinkPersistInfo> LinksPersistInfo { get; }

        /// <summary>Shows the menu at a point in screen coordinates.</summary>
        public void ShowPopup(Point point)
        {
            foreach (ToolStripItem link in menu.Items) (link.Tag as BarItem)?.UpdateLink(link);
            menu.Show(point);
        }

        public void BeginInit() { }
        public void EndInit() { }

        protected override void Dispose(bool disposing)
        {
            if (disposing) menu.Dispose();
            base.Dispose(disposing);
        }
    }
}
