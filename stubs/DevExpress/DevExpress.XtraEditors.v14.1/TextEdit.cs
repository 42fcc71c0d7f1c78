// Stand-in for the DevExpress.XtraEditors text editors (DevExpress 14.1): TextEdit, MemoEdit and SpinEdit on TextBox, CheckEdit on CheckBox.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class TextEdit : TextBox
    {
        readonly RepositoryItemTextEdit properties;
        ToolTip toolTip;

        public TextEdit()
        {
            properties = CreateProperties();
            properties.owner = this;
            properties.Appearance.Changed += delegate { ApplyProperties(); };
        }

        internal virtual RepositoryItemTextEdit CreateProperties()
        {
            return new RepositoryItemTextEdit();
        }

        public RepositoryItemTextEdit Properties
        {
            get { return properties; }
        }

        /// <summary>
        /// The stub keeps only the Text. Any value set comes back as its string, and null comes
        /// back as an empty string. DevExpress instead keeps and returns the object that was
        /// assigned.
        /// </summary>
        public virtual object EditValue
        {
            get { return Text; }
            set { Text = Convert.ToString(value); }
        }

        /// <summary>One value with the appearance's back colour, as in DevExpress (which applies it).</summary>
        public override Color BackColor
        {
            get { return base.BackColor; }
            set { if (properties != null && value != properties.Appearance.BackColor) properties.Appearance.BackColor = value; else base.BackColor = value; }
        }

        /// <summary>The component (e.g. a LayoutControl) that supplies the look; only stored.</summary>
        public object StyleController { get; set; }
        /// <summary>
        /// MenuManager is only stored in this stub, unlike DevExpress, which uses it to build the
        /// editor's context menu.
        /// </summary>
        public IDXMenuManager MenuManager { get; set; }

        public string ToolTip
        {
            get { return toolTip == null ? null : toolTip.GetToolTip(this); }
            set
            {
                if (toolTip == null) toolTip = new ToolTip();
                toolTip.SetToolTip(this, value);
            }
        }

        internal virtual void ApplyProperties()
        {
            AppearanceObject a = properties.Appearance;
            a.ApplyTo(this);
            HorzAlignment h = a.TextOptions.HAlignment;
            TextAlign = h == HorzAlignment.Center ? HorizontalAlignment.Center : h == HorzAlignment.Far ? HorizontalAlignment.Right : HorizontalAlignment.Left;
            BorderStyles b = properties.BorderStyle;
            BorderStyle = b == BorderStyles.NoBorder ? BorderStyle.None
                : b == BorderStyles.Default || b == BorderStyles.Style3D ? BorderStyle.Fixed3D : BorderStyle.FixedSingle;
            if (!Multiline) AutoSize = properties.AutoHeight;
        }

        protected override bool IsInputKey(Keys keyData)
        {
            Keys k = keyData & Keys.KeyCode;
            return k == Keys.Up || k == Keys.Down || k == Keys.PageUp || k == Keys.PageDown || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled && e.KeyCode == Keys.Return && !Multiline && properties.ValidateOnEnterKey)
            {
                CancelEventArgs c = new CancelEventArgs();
                OnValidating(c);
                if (!c.Cancel) OnValidated(EventArgs.Empty);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && toolTip != null) toolTip.Dispose();
            base.Dispose(disposing);
        }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            Multiline = true;
            AcceptsReturn = true;
            ApplyProperties();
        }

        internal override RepositoryItemTextEdit CreateProperties()
        {
            return new RepositoryItemMemoEdit();
        }

        public new RepositoryItemMemoEdit Properties
        {
            get { return (RepositoryItemMemoEdit)base.Properties; }
        }

        internal override void ApplyProperties()
        {
            base.ApplyProperties();
            WordWrap = Properties.WordWrap;
            ScrollBars = Properties.ScrollBars;
        }
    }

    public class SpinEdit : TextEdit
    {
        decimal val;

        public SpinEdit()
        {
            Text = "0";
        }

        internal override RepositoryItemTextEdit CreateProperties()
        {
            return new RepositoryItemSpinEdit();
        }

        public new RepositoryItemSpinEdit Properties
        {
            get { return (RepositoryItemSpinEdit)base.Properties; }
        }

        public event EventHandler ValueChanged;
        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;

        public decimal Value
        {
            get { return val; }
            set
            {
                if (!Properties.IsFloatValue) value = Math.Round(value);
                if (value != val)
                {
                    ChangingEventArgs e = new ChangingEventArgs(val, value);
                    if (EditValueChanging != null) EditValueChanging(this, e);
                    if (!e.Cancel)
                    {
                        val = value;
                        if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
                        if (EditValueChanged != null) EditValueChanged(this, EventArgs.Empty);
                    }
                }
                ShowValue();
            }
        }

        public override object EditValue
        {
            get { return val; }
            set { Value = value == null || value is DBNull ? 0 : Convert.ToDecimal(value); }
        }

        void ShowValue()
        {
            FormatInfo f = Focused ? Properties.EditFormat : Properties.DisplayFormat;
            string s = f.FormatType != FormatType.None ? f.GetDisplayText(val) : val.ToString(Properties.IsFloatValue ? "G" : "0");
            if (Text != s) Text = s;
        }

        void Commit()
        {
            decimal d;
            if (decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out d)) Value = d;
            else ShowValue();
        }

        internal override void ApplyProperties()
        {
            base.ApplyProperties();
            ShowValue();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            ShowValue();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled) return;
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                Commit();
                Value += e.KeyCode == Keys.Up ? 1 : -1;
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Return) Commit();
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && "-+.,".IndexOf(e.KeyChar) < 0) e.Handled = true;
            base.OnKeyPress(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (Focused && e.Delta != 0) Value += Math.Sign(e.Delta);
        }

        protected override void OnLeave(EventArgs e)
        {
            Commit();
            base.OnLeave(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            ShowValue();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            ShowValue();
        }
    }

    public class CheckEdit : CheckBox
    {
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Combo }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; set; }
    }

    public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

    public class ChangingEventArgs : CancelEventArgs
    {
        public ChangingEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; }
        public object NewValue { get; set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>The Properties of a TextEdit: every change is applied to the owning editor.</summary>
    public class RepositoryItemTextEdit : ISupportInitialize
    {
        internal TextEdit owner;
        BorderStyles borderStyle;
        bool autoHeight = true;

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        /// <summary>
        /// LookAndFeel is only stored in this stub and is never applied to the owning editor,
        /// unlike DevExpress, where it picks the editor's skin.
        /// </summary>
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public bool ValidateOnEnterKey { get; set; }

        public bool AutoHeight
        {
            get { return autoHeight; }
            set { autoHeight = value; Update(); }
        }

        public BorderStyles BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; Update(); }
        }

        protected void Update()
        {
            if (owner != null) owner.ApplyProperties();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            Update();
        }
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        bool wordWrap = true;
        ScrollBars scrollBars = ScrollBars.Vertical;

        public bool WordWrap
        {
            get { return wordWrap; }
            set { wordWrap = value; Update(); }
        }

        public ScrollBars ScrollBars
        {
            get { return scrollBars; }
            set { scrollBars = value; Update(); }
        }
    }

    public class RepositoryItemSpinEdit : RepositoryItemTextEdit
    {
        bool isFloatValue = true;

        public bool IsFloatValue
        {
            get { return isFloatValue; }
            set { isFloatValue = value; Update(); }
        }

        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public MaskProperties Mask { get; } = new MaskProperties();
        /// <summary>
        /// Buttons is only a list in this stub, so no spin or other buttons are drawn. Only the
        /// arrow keys and the mouse wheel step the value, while DevExpress shows the spin buttons
        /// beside the text.
        /// </summary>
        public List<EditorButton> Buttons { get; } = new List<EditorButton>();
    }

    public class MaskProperties
    {
        /// <summary>
        /// EditMask is only stored in this stub and never restricts input, unlike DevExpress, which
        /// applies the mask to what the user types.
        /// </summary>
        public string EditMask { get; set; } = "";
    }
}
