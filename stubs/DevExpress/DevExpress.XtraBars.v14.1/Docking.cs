// Stand-in for DevExpress.XtraBars.Docking dock manager and dock panels (DevExpress 14.1), built on Panel and ToolStrip.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking2010;

namespace DevExpress.XtraBars.Docking2010
{
    public enum ButtonStyle { PushButton }

    public enum HorizontalImageLocation { Default }

    public interface IButton
    {
        ButtonProperties Properties { get; }
    }

    public class ButtonProperties
    {
        public string Caption { get; set; }
        public Image Image { get; set; }
        public string ToolTip { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public AppearanceObject Appearance { get; set; }
    }

    public delegate void ButtonEventHandler(object sender, ButtonEventArgs e);

    public class ButtonEventArgs : EventArgs
    {
        public ButtonEventArgs(IButton button)
        {
            Button = button;
        }

        public IButton Button { get; }
    }
}

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle { Float, Top, Bottom, Left, Right, Fill }

    public delegate void VisibilityChangedEventHandler(object sender, VisibilityChangedEventArgs e);

    public class VisibilityChangedEventArgs : EventArgs
    {
        public VisibilityChangedEventArgs(DockPanel panel)
        {
            Panel = panel;
        }

        public DockPanel Panel { get; }
    }

    public class CustomHeaderButton : IButton
    {
        /// <summary>
        /// This stub ignores the style argument, unlike DevExpress, which keeps it as the button's
        /// style.
        /// </summary>
        public CustomHeaderButton(string caption, ButtonStyle style)
        {
            Properties.Caption = caption;
        }

        /// <summary>
        /// This stub ignores imageIndex, style, visibleIndex, superTip, isChecked, tag, groupIndex
        /// and imageListIndex. DevExpress keeps them on the button.
        /// </summary>
        public CustomHeaderButton(string caption, Image image, int imageIndex, HorizontalImageLocation imageLocation, ButtonStyle style,
            string toolTip, bool useCaption, int visibleIndex, bool enabled, object superTip, bool visible, bool isChecked, bool useImage,
            AppearanceObject appearance, object tag, object groupIndex, int imageListIndex)
        {
            Properties.Caption = useCaption ? caption : "";
            Properties.Image = useImage ? image : null;
            Properties.ToolTip = toolTip;
            Properties.Enabled = enabled;
            Properties.Visible = visible;
            Properties.Appearance = appearance;
        }

        public ButtonProperties Properties { get; } = new ButtonProperties();
    }

    /// <summary>The content area of a dock panel.</summary>
    public class ControlContainer : Panel
    {
    }

    /// <summary>
    /// A panel docked at an edge of the form with a header (caption, custom buttons, close button). A panel that holds
    /// other dock panels shows them one above the other (split) or, when Tabbed, as tabs.
    /// </summary>
    public class DockPanel : Panel
    {
        readonly ToolStrip header = new ToolStrip(), tabs = new ToolStrip();
        readonly ToolStripLabel caption = new ToolStripLabel();
        readonly ToolStripButton tab = new ToolStripButton();
        readonly Grip grip;
        internal readonly List<DockPanel> panels = new List<DockPanel>();
        Control content;
        DockPanel active;
        DockingStyle dock = DockingStyle.Left;
        bool shown = true, tabbed, raw;
        Image image;

        public DockPanel()
        {
            CustomHeaderButtons = new OwnedCollection<IButton>(BuildHeader);
            header.GripStyle = tabs.GripStyle = ToolStripGripStyle.Hidden;
            header.CanOverflow = false;
            header.Dock = DockStyle.Top;
            tabs.Dock = DockStyle.Bottom;
            tabs.Visible = false;
            caption.Font = new Font(header.Font, FontStyle.Bold);
            caption.Click += (s, e) => OnClick(e);
            tab.Click += (s, e) => Show();
            grip = new Grip(this);
            raw = true;
            Controls.Add(header);
            Controls.Add(tabs);
            Controls.Add(grip);
            raw = false;
            BuildHeader();
            Arrange();
        }

        public event VisibilityChangedEventHandler VisibilityChanged;
        public event ButtonEventHandler CustomButtonClick;

        public Guid ID { get; set; } = Guid.NewGuid();
        public Size OriginalSize { get; set; }
        public bool FloatVertical { get; set; }
        public OwnedCollection<IButton> CustomHeaderButtons { get; }

        public Image Image
        {
            get { return image; }
            set { image = value; caption.Image = tab.Image = value; }
        }

        public new DockingStyle Dock
        {
            get { return dock; }
            set { dock = value; ArrangeOwner(); }
        }

        public bool Tabbed
        {
            get { return tabbed; }
            set { tabbed = value; Arrange(); }
        }

        /// <summary>The selected tab of a tabbed panel (the first visible child when none was chosen).</summary>
        public DockPanel ActiveChild
        {
            get { return active != null && active.shown && panels.Contains(active) ? active : panels.Find(p => p.shown); }
            set { active = value; Arrange(); }
        }

        /// <summary>Whether the panel is part of the layout (a tab that is not selected still counts as visible).</summary>
        public new bool Visible
        {
            get { return shown; }
            set
            {
                if (shown == value) return;
                shown = value;
                DockPanel owner = Parent as DockPanel;
                if (value && owner != null && owner.tabbed) owner.active = this;
                ArrangeOwner();
                VisibilityChanged?.Invoke(this, new VisibilityChangedEventArgs(this));
            }
        }

        public new void Show()
        {
            Visible = true;
            if (Parent is DockPanel owner && owner.tabbed) owner.ActiveChild = this;
        }

        protected override ControlCollection CreateControlsInstance()
        {
            return new PanelControls(this);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            caption.Text = tab.Text = Text;
        }

        void ArrangeOwner()
        {
            if (Parent is DockPanel owner) owner.Arrange();
            else Arrange();
        }

        /// <summary>Routes Controls.Add: child panels and the control container go into the panel, other controls into its content.</summary>
        void AddControl(Control c, Action<Control> add)
        {
            if (c is DockPanel child)
            {
                add(c);
                if (!panels.Contains(child))
                {
                    panels.Add(child);
                    tabs.Items.Add(child.tab);
                }
                Arrange();
            }
            else if (raw || c is ControlContainer || content == null)
            {
                add(c);
                if (raw) return;
                content = c;
                c.Dock = DockStyle.Fill;
                c.BringToFront();
            }
            else content.Controls.Add(c);
        }

        void BuildHeader()
        {
            header.Items.Clear();
            caption.Text = Text;
            header.Items.Add(caption);
            ToolStripButton close = new ToolStripButton("\u00d7") { Alignment = ToolStripItemAlignment.Right, ToolTipText = "Close" };
            close.Click += (s, e) => Visible = false;
            header.Items.Add(close);
            for (int i = CustomHeaderButtons.Count - 1; i >= 0; i--)
            {
                IButton button = CustomHeaderButtons[i];
                ButtonProperties p = button.Properties;
                ToolStripButton b = new ToolStripButton(p.Caption, p.Image) { Alignment = ToolStripItemAlignment.Right };
                b.ToolTipText = p.ToolTip;
                b.Enabled = p.Enabled;
                b.Visible = p.Visible;
                if (p.Appearance != null && p.Appearance.Options.UseForeColor) b.ForeColor = p.Appearance.ForeColor;
                b.Click += (s, e) => CustomButtonClick?.Invoke(this, new ButtonEventArgs(button));
                header.Items.Add(b);
            }
        }

        /// <summary>Lays out the child panels (split or tabbed) and this panel's place in its owner.</summary>
        internal void Arrange()
        {
            header.Visible = panels.Count == 0;
            tabs.Visible = panels.Count > 0 && tabbed;
            DockPanel current = ActiveChild;
            foreach (DockPanel p in panels)
            {
                p.tab.Visible = p.shown;
                p.tab.Checked = p == current;
                p.BringToFront();
            }
            foreach (DockPanel p in panels) p.UpdateState();
            UpdateState();
        }

        void UpdateState()
        {
            DockPanel owner = Parent as DockPanel;
            DockStyle edge = DockStyle.None;
            if (owner == null)
            {
                // In this stub a Float panel is only undocked in place (DockStyle.None in its
                // parent), unlike DevExpress, which shows it in a floating window of its own.
                base.Dock = dock == DockingStyle.Fill ? DockStyle.Fill : dock == DockingStyle.Float ? DockStyle.None : (DockStyle)Enum.Parse(typeof(DockStyle), dock.ToString());
                edge = dock == DockingStyle.Left ? DockStyle.Right : dock == DockingStyle.Right ? DockStyle.Left
                    : dock == DockingStyle.Top ? DockStyle.Bottom : dock == DockingStyle.Bottom ? DockStyle.Top : DockStyle.None;
            }
            else if (owner.tabbed) base.Dock = DockStyle.Fill;
            else
            {
                bool stacked = owner.dock == DockingStyle.Left || owner.dock == DockingStyle.Right;
                bool last = owner.panels.FindLast(p => p.shown) == this;
                base.Dock = last ? DockStyle.Fill : stacked ? DockStyle.Top : DockStyle.Left;
                edge = last ? DockStyle.None : stacked ? DockStyle.Bottom : DockStyle.Right;
            }
            grip.Visible = edge != DockStyle.None;
            grip.Dock = edge;
            grip.Cursor = edge == DockStyle.Left || edge == DockStyle.Right ? Cursors.VSplit : Cursors.HSplit;
            bool visible = shown && (panels.Count == 0 || panels.Exists(p => p.shown));
            if (owner != null && owner.tabbed) visible &= owner.ActiveChild == this;
            base.Visible = visible;
        }

        class PanelControls : ControlCollection
        {
            readonly DockPanel panel;

            public PanelControls(DockPanel owner) : base(owner)
            {
                panel = owner;
            }

            public override void Add(Control value)
            {
                panel.AddControl(value, base.Add);
            }
        }

        /// <summary>The splitter on the inner edge of a panel: dragging it resizes the panel.</summary>
        class Grip : Control
        {
            readonly DockPanel panel;
            Point start;
            Size startSize;
            bool drag;

            public Grip(DockPanel panel)
            {
                this.panel = panel;
                Size = new Size(5, 5);
                BackColor = SystemColors.ControlDark;
                SetStyle(ControlStyles.Selectable, false);
            }

            protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
            {
                if (Dock == DockStyle.Left || Dock == DockStyle.Right) width = 5;
                if (Dock == DockStyle.Top || Dock == DockStyle.Bottom) height = 5;
                base.SetBoundsCore(x, y, width, height, specified);
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                drag = true;
                start = PointToScreen(e.Location);
                startSize = panel.Size;
            }

            protected override void OnMouseMove(MouseEventArgs e)
            {
                if (!drag) return;
                Point p = PointToScreen(e.Location);
                int dx = p.X - start.X, dy = p.Y - start.Y;
                if (Dock == DockStyle.Right) panel.Width = Math.Max(30, startSize.Width + dx);
                if (Dock == DockStyle.Left) panel.Width = Math.Max(30, startSize.Width - dx);
                if (Dock == DockStyle.Bottom) panel.Height = Math.Max(30, startSize.Height + dy);
                if (Dock == DockStyle.Top) panel.Height = Math.Max(30, startSize.Height - dy);
            }

            protected override void OnMouseUp(MouseEventArgs e)
            {
                drag = false;
            }
        }
    }

    public class DockManager : Component, ISupportInitialize
    {
        public DockManager()
        {
        }

        public DockManager(IContainer container)
        {
            container?.Add(this);
        }

        /// <summary>
        /// In this stub Form, Controller and MenuManager are only stored and have no effect. In
        /// DevExpress, Form is the container the root panels dock into.
        /// </summary>
        public Control Form { get; set; }
        public BarAndDockingController Controller { get; set; }
        public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get; set; }
        public OwnedCollection<DockPanel> RootPanels { get; } = new OwnedCollection<DockPanel>(null);
        public OwnedCollection<string> TopZIndexControls { get; } = new OwnedCollection<string>(null);

        public void BeginInit() { }

        public void EndInit()
        {
            foreach (DockPanel p in RootPanels) p.Arrange();
        }

        List<DockPanel> AllPanels()
        {
            List<DockPanel> all = new List<DockPanel>(RootPanels);
            for (int i = 0; i < all.Count; i++) all.AddRange(all[i].panels);
            return all;
        }

        public void SaveToXml(string path)
        {
            SaveLayoutToXml(path);
        }

        /// <summary>Writes each panel's state (by ID: visible, dock, size, active tab) to an XML file.</summary>
        public void SaveLayoutToXml(string path)
        {
            // The layout is written in this stub's own format, not in DevExpress's serialized
            // layout format, so files written by one cannot be restored by the other.
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("DockLayout");
            doc.AppendChild(root);
            foreach (DockPanel p in AllPanels())
            {
                XmlElement e = doc.CreateElement("Panel");
                e.SetAttribute("ID", p.ID.ToString());
                e.SetAttribute("Visible", p.Visible.ToString());
                e.SetAttribute("Dock", p.Dock.ToString());
                e.SetAttribute("Width", p.Width.ToString());
                e.SetAttribute("Height", p.Height.ToString());
                if (p.panels.Count > 0 && p.ActiveChild != null) e.SetAttribute("Active", p.ActiveChild.ID.ToString());
                root.AppendChild(e);
            }
            doc.Save(path);
        }

        /// <summary>Applies a layout written by SaveLayoutToXml; panels whose visibility changes raise VisibilityChanged.</summary>
        public void RestoreFromXml(string path)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(path);
            Dictionary<string, XmlElement> saved = new Dictionary<string, XmlElement>();
            foreach (XmlElement e in doc.DocumentElement.GetElementsByTagName("Panel")) saved[e.GetAttribute("ID")] = e;
            List<DockPanel> all = AllPanels();
            foreach (DockPanel p in all)
            {
                if (!saved.TryGetValue(p.ID.ToString(), out XmlElement e)) continue;
                p.Dock = (DockingStyle)Enum.Parse(typeof(DockingStyle), e.GetAttribute("Dock"));
                p.Size = new Size(int.Parse(e.GetAttribute("Width")), int.Parse(e.GetAttribute("Height")));
            }
            foreach (DockPanel p in all)
                if (saved.TryGetValue(p.ID.ToString(), out XmlElement e) && p.panels.Count == 0) p.Visible = bool.Parse(e.GetAttribute("Visible"));
            foreach (DockPanel p in all)
            {
                if (!saved.TryGetValue(p.ID.ToString(), out XmlElement e) || e.GetAttribute("Active") == "") continue;
                DockPanel child = p.panels.Find(c => c.ID.ToString() == e.GetAttribute("Active"));
                if (child != null) p.ActiveChild = child;
            }
        }
    }
}
