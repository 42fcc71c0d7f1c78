// Stand-in for DevExpress.XtraTab (DevExpress 14.1): XtraTabControl on TabControl, XtraTabPage on TabPage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraTab.ViewInfo;

namespace DevExpress.XtraTab
{
    /// <summary>
    /// Wraps the Windows Forms tab control. Pages are TabPage objects, and each page's Image, or
    /// its index into an ImageCollection, is copied into one internal ImageList. Selection changes
    /// raise SelectedPageChanged with the previous and the new page.
    /// </summary>
    public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);

    public class TabPageChangedEventArgs : EventArgs
    {
        public TabPageChangedEventArgs(XtraTabPage prevPage, XtraTabPage page)
        {
            PrevPage = prevPage;
            Page = page;
        }

        public XtraTabPage PrevPage { get; }
        public XtraTabPage Page { get; }
    }

    public class PageAppearance
    {
        public AppearanceObject Header { get; } = new AppearanceObject();
        public AppearanceObject PageClient { get; } = new AppearanceObject();
    }

    public class XtraTabPage : TabPage
    {
        Image image;
        int imageIndex = -1;

        public Image Image
        {
            get { return image; }
            set { image = value; UpdateImages(); }
        }

        /// <summary>Index into the tab control's Images.</summary>
        public new int ImageIndex
        {
            get { return imageIndex; }
            set { imageIndex = value; UpdateImages(); }
        }

        public Padding ImagePadding { get; set; }

        /// <summary>Repaints the page and, when asked, every control on it at any depth (Mono's reaches only the direct children).</summary>
        public new void Invalidate(bool invalidateChildren)
        {
            base.Invalidate(invalidateChildren);
            if (invalidateChildren) InvalidateAll(this);
        }

        static void InvalidateAll(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                c.Invalidate();
                InvalidateAll(c);
            }
        }

        void UpdateImages()
        {
            XtraTabControl owner = Parent as XtraTabControl;
            if (owner != null) owner.UpdateImages();
        }
    }

    public class XtraTabPageCollection : IEnumerable<XtraTabPage>
    {
        readonly XtraTabControl owner;

        internal XtraTabPageCollection(XtraTabControl owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return owner.BasePages.Count; }
        }

        public XtraTabPage this[int index]
        {
            get { return (XtraTabPage)owner.BasePages[index]; }
        }

        public void Add(XtraTabPage page)
        {
            owner.BasePages.Add(page);
        }

        public void AddRange(XtraTabPage[] pages)
        {
            foreach (XtraTabPage page in pages) Add(page);
        }

        public void Remove(XtraTabPage page)
        {
            owner.BasePages.Remove(page);
            owner.CheckSelection();
        }

        public bool Contains(XtraTabPage page)
        {
            return owner.BasePages.Contains(page);
        }

        public IEnumerator<XtraTabPage> GetEnumerator()
        {
            return owner.BasePages.Cast<XtraTabPage>().ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class XtraTabControl : TabControl, ISupportInitialize
    {
        readonly ImageList imageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
        XtraTabPage lastPage, pendingPage;
        object images;

        public XtraTabControl()
        {
            TabPages = new XtraTabPageCollection(this);
            ImageList = imageList;
            Appearance.Changed += delegate { Appearance.ApplyTo(this); };
        }

        public new AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// AppearancePage and LookAndFeel are only held here. In the library they style the tab
        /// headers and page bodies; here nothing reads them.
        /// </summary>
        public PageAppearance AppearancePage { get; } = new PageAppearance();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public new XtraTabPageCollection TabPages { get; }

        internal TabPageCollection BasePages
        {
            get { return base.TabPages; }
        }

        /// <summary>The ImageCollection that XtraTabPage.ImageIndex refers to.</summary>
        public object Images
        {
            get { return images; }
            set { images = value; UpdateImages(); }
        }

        public XtraTabPage SelectedTabPage
        {
            get
            {
                int i = SelectedIndex;
                return i >= 0 && i < Controls.Count ? Controls[i] as XtraTabPage : null;
            }
            set
            {
                pendingPage = value != null && value.Parent != this ? value : null;
                if (pendingPage == null) SelectedTab = value;
            }
        }

        public event TabPageChangedEventHandler SelectedPageChanged;

        /// <summary>
        /// Only page headers are reported, and any other point gives None, while the library also
        /// names other parts of the control it hits.
        /// </summary>
        public XtraTabHitInfo CalcHitInfo(Point point)
        {
            XtraTabHitInfo hi = new XtraTabHitInfo();
            for (int i = 0; i < TabCount; i++)
            {
                if (GetTabRect(i).Contains(point))
                {
                    hi.HitTest = XtraTabHitTest.PageHeader;
                    hi.Page = TabPages[i];
                }
            }
            return hi;
        }

        internal void UpdateImages()
        {
            // Only an ImageCollection in Images supplies images here. The library also accepts an
            // ImageList there, which this stub ignores.
            ImageCollection ic = images as ImageCollection;
            imageList.Images.Clear();
            foreach (XtraTabPage page in TabPages)
            {
                Image img = page.Image ?? (ic != null ? ic.Images[page.ImageIndex] : null);
                if (img != null) imageList.Images.Add(img);
                ((TabPage)page).ImageIndex = img != null ? imageList.Images.Count - 1 : -1;
            }
        }

        internal void CheckSelection()
        {
            XtraTabPage page = SelectedTabPage;
            if (page == lastPage) return;
            XtraTabPage prev = lastPage;
            lastPage = page;
            if (SelectedPageChanged != null) SelectedPageChanged(this, new TabPageChangedEventArgs(prev, page));
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            CheckSelection();
        }

        protected override void OnEnter(EventArgs e)
        {
            if (SelectedIndex < TabCount) base.OnEnter(e); // Mono moves the focus here from a removed page before it mends the selected index
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            UpdateImages();
            if (e.Control == pendingPage) SelectedTabPage = pendingPage;
            CheckSelection();
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            // after Mono's TabControl has mended its selected index (a page image set before it reads a page that is gone);
            // when the selected page before the last is removed, Mono keeps the index and never shows the page now standing there,
            // nor focuses the tab control as its selection does: a window whose focus left with the page takes no click's focus
            if (IsHandleCreated) BeginInvoke((MethodInvoker)delegate
            {
                UpdateImages();
                CheckSelection();
                if (SelectedTabPage != null) ((Control)SelectedTabPage).Visible = true;
                if (TopLevelControl != null && !TopLevelControl.ContainsFocus) Focus();
            });
            else UpdateImages();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}

namespace DevExpress.XtraTab.ViewInfo
{
    public enum XtraTabHitTest { None, PageHeader }

    public class XtraTabHitInfo
    {
        public XtraTabHitTest HitTest { get; internal set; }
        public XtraTabPage Page { get; internal set; }
    }
}
