// Stand-in for DevExpress.Utils.ToolTipController (DevExpress 14.1): shows a hint in a small borderless top-most window.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum ToolTipStyle { Default, Windows7 }

    public enum ToolTipType { Default, SuperTip }

    public enum ToolTipLocation { Default, TopCenter }

    public class ToolTipController : Component
    {
        HintWindow window;

        public ToolTipController()
        {
        }

        public ToolTipController(IContainer container)
        {
            if (container != null) container.Add(this);
        }

        public bool AllowHtmlText { get; set; }
        /// <summary>
        /// ShowShadow, Rounded, ShowBeak and ToolTipStyle are stored but never read here, so every
        /// hint is a plain rectangle. DevExpress draws the shadow, rounded corners and beak.
        /// </summary>
        public bool ShowShadow { get; set; } = true;
        public bool Rounded { get; set; }
        public bool ShowBeak { get; set; }
        public ToolTipStyle ToolTipStyle { get; set; }
        public ToolTipType ToolTipType { get; set; }
        public ToolTipLocation ToolTipLocation { get; set; }
        public DefaultBoolean CloseOnClick { get; set; } = DefaultBoolean.Default;
        public object ImageList { get; set; }
        public int ImageIndex { get; set; } = -1;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceTitle { get; } = new AppearanceObject();

        public void ShowHint(string toolTip, Point screenPoint)
        {
            ShowHint(toolTip, null, screenPoint);
        }

        public void ShowHint(string toolTip, string title, Point screenPoint)
        {
            if (window == null || window.IsDisposed) window = new HintWindow(this);
            window.ShowAt(Plain(title), Plain(toolTip), screenPoint);
        }

        public void HideHint()
        {
            if (window != null && !window.IsDisposed) window.Hide();
        }

        string Plain(string s)
        {
            if (s == null) return "";
            // With AllowHtmlText set, tags are stripped and the text is shown plain, where
            // DevExpress renders their formatting.
            return AllowHtmlText ? Regex.Replace(s, "</?[a-zA-Z][^<>]*>", "") : s;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && window != null) window.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>A parentless pop-up control: shown without activation, so the focus stays where it is.</summary>
        class HintWindow : Control
        {
            readonly ToolTipController owner;
            string title = "", text = "";
            Image image;
            Font textFont, titleFont;
            Point point;

            public HintWindow(ToolTipController owner)
            {
                this.owner = owner;
                Visible = false;
                DoubleBuffered = true;
                textFont = owner.Appearance.Font ?? Font;
                titleFont = owner.AppearanceTitle.Font ?? new Font(textFont, FontStyle.Bold);
            }

            protected override CreateParams CreateParams
            {
                get
                {
                    CreateParams cp = base.CreateParams;
                    cp.Style = unchecked((int)0x80000000); // WS_POPUP
                    cp.ExStyle = 0x88; // WS_EX_TOOLWINDOW | WS_EX_TOPMOST
                    cp.Parent = IntPtr.Zero;
                    return cp;
                }
            }

            public void ShowAt(string title, string text, Point pt)
            {
                if (Visible && title == this.title && text == this.text && pt == point) return;
                point = pt;
                this.title = title;
                this.text = text;
                ImageCollection ic = owner.ImageList as ImageCollection;
                image = ic != null && title.Length > 0 ? ic.Images[owner.ImageIndex] : null;
                Color back = owner.Appearance.BackColor;
                BackColor = back.IsEmpty ? SystemColors.Info : back;
                Size ts = title.Length > 0 ? TextRenderer.MeasureText(title, titleFont) : Size.Empty;
                Size xs = text.Length > 0 ? TextRenderer.MeasureText(text, textFont) : Size.Empty;
                int iw = image != null ? image.Width + 4 : 0;
                Size size = new Size(Math.Max(ts.Width + iw, xs.Width) + 12, Math.Max(ts.Height, iw > 0 ? image.Height : 0) + xs.Height + 10);
                Point p = owner.ToolTipLocation == ToolTipLocation.TopCenter
                    ? new Point(pt.X - size.Width / 2, pt.Y - size.Height - 6) : new Point(pt.X + 10, pt.Y + 18);
                Rectangle area = Screen.GetWorkingArea(pt);
                p.X = Math.Max(area.Left, Math.Min(p.X, area.Right - size.Width));
                p.Y = Math.Max(area.Top, Math.Min(p.Y, area.Bottom - size.Height));
                if (!IsHandleCreated) CreateHandle();
                Bounds = new Rectangle(p, size);
                Visible = true;
                Invalidate();
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                Color fore = owner.Appearance.ForeColor.IsEmpty ? SystemColors.InfoText : owner.Appearance.ForeColor;
                Color titleFore = owner.AppearanceTitle.ForeColor.IsEmpty ? fore : owner.AppearanceTitle.ForeColor;
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDarkDark, ButtonBorderStyle.Solid);
                int y = 5, x = 6;
                if (image != null) e.Graphics.DrawImage(image, x, y);
                if (title.Length > 0)
                {
                    Size ts = TextRenderer.MeasureText(title, titleFont);
                    TextRenderer.DrawText(e.Graphics, title, titleFont, new Point(x + (image != null ? image.Width + 4 : 0), y), titleFore);
                    y += Math.Max(ts.Height, image != null ? image.Height : 0);
                }
                TextRenderer.DrawText(e.Graphics, text, textFont, new Point(x, y), fore);
            }

            protected override void OnMouseDown(MouseEventArgs e)
            {
                base.OnMouseDown(e);
                if (owner.CloseOnClick == DefaultBoolean.True) Hide();
            }
        }
    }
}
