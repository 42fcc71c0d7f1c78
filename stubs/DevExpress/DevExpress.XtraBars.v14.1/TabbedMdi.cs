// Stand-in for DevExpress.XtraTabbedMdi.XtraTabbedMdiManager (DevExpress 14.1): MDI children shown as tabs above the MDI client.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;

namespace DevExpress.XtraTabbedMdi
{
    public class TabbedMdiPageAppearance
    {
        public AppearanceObject PageClient { get; } = new AppearanceObject();
    }

    /// <summary>Shows each MDI child of MdiParent as a tab; the child fills the MDI client without a border.</summary>
    public class XtraTabbedMdiManager : Component, ISupportInitialize
    {
        /// <summary>
        /// Page headers are plain ToolStrip buttons docked above the MDI client in this stub, while
        /// DevExpress paints its own skinned tab headers.
        /// </summary>
        readonly ToolStrip tabs = new ToolStrip();
        readonly Dictionary<Form, ToolStripButton> pages = new Dictionary<Form, ToolStripButton>();
        Form parent;
        MdiClient client;

        public XtraTabbedMdiManager()
        {
            tabs.GripStyle = ToolStripGripStyle.Hidden;
            tabs.Dock = DockStyle.Top;
            tabs.Visible = false;
        }

        public XtraTabbedMdiManager(IContainer container) : this()
        {
            container?.Add(this);
        }

        public event EventHandler SelectedPageChanged;

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public TabbedMdiPageAppearance AppearancePage { get; } = new TabbedMdiPageAppearance();
        /// <summary>
        /// Controller is only stored in this stub, while in DevExpress the manager takes its look
        /// and feel from the assigned BarAndDockingController.
        /// </summary>
        public BarAndDockingController Controller { get; set; }
        public DefaultBoolean UseFormIconAsPageImage { get; set; } = DefaultBoolean.Default;

        public Form MdiParent
        {
            get { return parent; }
            set
            {
                parent = value;
                if (parent == null) return;
                parent.Load += (s, e) => Attach();
                parent.MdiChildActivate += (s, e) => OnChildActivate();
                if (parent.IsHandleCreated) Attach();
            }
        }

        public void BeginInit() { }
        public void EndInit() { }

        void Attach()
        {
            if (client != null) return;
            foreach (Control c in parent.Controls)
                if (c is MdiClient m) client = m;
            if (client == null) return;
            parent.Controls.Add(tabs);
            tabs.BringToFront();
            client.BringToFront();
            if (Appearance.Options.UseBackColor) tabs.BackColor = Appearance.BackColor;
            if (AppearancePage.PageClient.Options.UseBackColor) client.BackColor = AppearancePage.PageClient.BackColor;
            client.ControlAdded += (s, e) => AddPage(e.Control as Form);
            client.Resize += (s, e) => { foreach (Form f in pages.Keys) Fit(f); };
            foreach (Form f in parent.MdiChildren) AddPage(f);
        }

        void Fit(Form f)
        {
            f.Bounds = new Rectangle(Point.Empty, client.ClientSize);
        }

        void AddPage(Form f)
        {
            if (f == null || pages.ContainsKey(f)) return;
            ToolStripButton tab = new ToolStripButton(f.Text);
            if (UseFormIconAsPageImage == DefaultBoolean.True && f.Icon != null) tab.Image = f.Icon.ToBitmap();
            tab.Click += (s, e) => Select(f);
            f.TextChanged += (s, e) => tab.Text = f.Text;
            f.Load += (s, e) => Deactivating(f);
            f.Disposed += (s, e) => RemovePage(f);
            f.FormClosed += (s, e) => RemovePage(f);
            f.FormBorderStyle = FormBorderStyle.None;
            f.WindowState = FormWindowState.Normal;
            pages[f] = tab;
            tabs.Items.Add(tab);
            tabs.Visible = true;
            Fit(f);
            f.Load += (s, e) => Fit(f);
        }

        void Select(Form f)
        {
            if (parent.ActiveMdiChild == f) return;
            Deactivating(f);
            f.Activate();
            Activating(f);
        }

        void Deactivating(Form f)
        {
            Form old = parent.ActiveMdiChild;
            if (old != null && old != f && !old.IsDisposed) Raise(old, false);
        }

        void Activating(Form f)
        {
            if (f != null && parent.ActiveMdiChild == f) Raise(f, true);
        }

        // Mono's MDI client does not raise the children's Deactivate/Activated on every switch; its own raisers
        // (which fire each event only once per change) are called here. Windows raises them itself.
        static void Raise(Form f, bool activated)
        {
            object wm = typeof(Form).GetField("window_manager", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f);
            BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            wm?.GetType().GetMethod(activated ? "RaiseActivated" : "RaiseDeactivate", all)?.Invoke(wm, null);
        }

        void RemovePage(Form f)
        {
            if (!pages.TryGetValue(f, out ToolStripButton tab)) return;
            pages.Remove(f);
            tab.Dispose();
            tabs.Visible = pages.Count > 0;
            if (parent.IsDisposed || parent.Disposing) return;
            parent.BeginInvoke((MethodInvoker)delegate
            {
                Form next = parent.ActiveMdiChild;
                if (next == null || !pages.ContainsKey(next))
                {
                    next = null;
                    foreach (Form other in pages.Keys) next = other;
                }
                if (next != null && next != parent.ActiveMdiChild) Select(next);
                else
                {
                    Activating(next);
                    OnChildActivate();
                }
            });
        }

        void OnChildActivate()
        {
            Attach();
            if (client == null) return;
            Form active = parent.ActiveMdiChild;
            AddPage(active);
            Activating(active);
            if (active != null) Fit(active);
            foreach (KeyValuePair<Form, ToolStripButton> page in pages) page.Value.Checked = page.Key == active;
            SelectedPageChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
