// Stand-in for DevExpress.Utils appearance types (DevExpress 14.1): plain settings that the owning
// Windows Forms control reads through the Changed event and applies where it has the same property.
using System;
using System.Drawing;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }

    public enum HorzAlignment { Default, Near, Center, Far }

    public class TextOptions
    {
        HorzAlignment hAlignment;
        internal AppearanceObject owner;

        public HorzAlignment HAlignment
        {
            get { return hAlignment; }
            set { hAlignment = value; if (owner != null) owner.OnChanged(); }
        }
    }

    /// <summary>
    /// These Use flags are stored only, so a set color or font applies here whenever it is set.
    /// DevExpress applies one only while its Use flag is on.
    /// </summary>
    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class AppearanceObject
    {
        Color backColor = Color.Empty, foreColor = Color.Empty, borderColor = Color.Empty;
        Font font;

        public AppearanceObject()
        {
            TextOptions = new TextOptions { owner = this };
        }

        /// <summary>Raised when a value changes, so that the owner can apply it.</summary>
        public event EventHandler Changed;

        internal void OnChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }

        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; }

        public Color BackColor { get { return backColor; } set { backColor = value; OnChanged(); } }
        public Color ForeColor { get { return foreColor; } set { foreColor = value; OnChanged(); } }
        public Color BorderColor { get { return borderColor; } set { borderColor = value; OnChanged(); } }
        public Font Font { get { return font; } set { font = value; OnChanged(); } }

        /// <summary>Copies the set colors and font onto a Windows Forms control.</summary>
        public void ApplyTo(System.Windows.Forms.Control control)
        {
            if (!backColor.IsEmpty) control.BackColor = backColor;
            if (!foreColor.IsEmpty) control.ForeColor = foreColor;
            if (font != null) control.Font = font;
        }
    }

    public class SerializableAppearanceObject : AppearanceObject
    {
    }
}

namespace DevExpress.Utils.Menu
{
    /// <summary>What a bar manager offers to editors that show menus.</summary>
    public interface IDXMenuManager
    {
    }
}
