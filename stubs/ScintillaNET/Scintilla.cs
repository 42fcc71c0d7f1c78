// Stand-in for ScintillaNET.Scintilla (ScintillaNET 2.x): an editable RichTextBox; indicators are drawn as boxes over the text.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace ScintillaNET
{
    public class Scintilla : RichTextBox, ISupportInitialize
    {
        class Mark
        {
            public int Start, End, Indicator;
        }

        readonly List<Mark> marks = new List<Mark>();
        string lastText = "";

        public Scintilla()
        {
            AcceptsTab = true;
            WordWrap = false;
            base.ForeColor = SystemColors.WindowText;
            Lines = new LineCollection(this);
            Selection = new Selection(this);
            Caret = new Caret(this);
            Styles.Default.Changed = ApplyDefaultStyle;
        }

        public event EventHandler<TextModifiedEventArgs> TextInserted;
        public event EventHandler<ScintillaMouseEventArgs> IndicatorClick;

        public string Caption { get; set; } = "";
        public ConfigurationManager ConfigurationManager { get; } = new ConfigurationManager();
        public Folding Folding { get; } = new Folding();
        public MarginCollection Margins { get; } = new MarginCollection();
        public Scrolling Scrolling { get; } = new Scrolling();
        public StyleCollection Styles { get; } = new StyleCollection();
        public AutoComplete AutoComplete { get; } = new AutoComplete();
        public IndicatorCollection Indicators { get; } = new IndicatorCollection();
        public new LineCollection Lines { get; }
        public Selection Selection { get; }
        public Caret Caret { get; }

        // Text comes from Styles.Default (as in Scintilla); the control's own ForeColor does not colour the text.
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set { }
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                marks.Clear();
                base.Text = value;
                ResetFormat();
            }
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }

        public Range GetRange()
        {
            return new Range(this, 0, TextLength);
        }

        public Range GetRange(int start, int end)
        {
            return new Range(this, start, end);
        }

        public int PointXFromPosition(int position)
        {
            return GetPositionFromCharIndex(position).X;
        }

        public int PointYFromPosition(int position)
        {
            return GetPositionFromCharIndex(position).Y;
        }

        internal void SetIndicator(int start, int end, int indicator)
        {
            start = Math.Max(0, start);
            end = Math.Min(TextLength, end);
            if (end > start)
            {
                // Each call adds a new mark without merging it with others, so filling the same
                // range twice draws it twice and stacks its alpha. In Scintilla, an indicator is a
                // per-character value, so filling a range again changes nothing.
                marks.Add(new Mark { Start = start, End = end, Indicator = indicator });
                Invalidate();
            }
        }

        internal void ClearIndicator(int start, int end, int indicator)
        {
            foreach (Mark m in marks.ToArray())
            {
                if (m.Indicator == indicator && m.Start < end && m.End > start)
                {
                    marks.Remove(m);
                    if (m.Start < start) marks.Add(new Mark { Start = m.Start, End = start, Indicator = indicator });
                    if (m.End > end) marks.Add(new Mark { Start = end, End = m.End, Indicator = indicator });
                }
            }
            Invalidate();
        }

        void ApplyDefaultStyle()
        {
            Style s = Styles.Default;
            if (!s.BackColor.IsEmpty) BackColor = s.BackColor;
            if (!s.ForeColor.IsEmpty) base.ForeColor = s.ForeColor;
            foreach (FontFamily family in new InstalledFontCollection().Families)
            {
                if (string.Equals(family.Name, s.FontName, StringComparison.OrdinalIgnoreCase)) Font = new Font(family, Font.Size);
            }
            ResetFormat();
        }

        // Gives the whole text the default style's colours and font (no formatting left from earlier text).
        void ResetFormat()
        {
            int start = SelectionStart;
            SelectAll();
            SelectionFont = Font;
            SelectionColor = base.ForeColor;
            SelectionBackColor = BackColor;
            Select(Math.Min(start, TextLength), 0);
            Invalidate();
        }

        // Marked ranges are drawn over the text after each paint, one rectangle per line piece.
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg != 0x000F || marks.Count == 0) return;
            string text = Text;
            using (Graphics g = CreateGraphics())
            {
                foreach (Mark mark in marks)
                {
                    Indicator ind = Indicators[mark.Indicator];
                    for (int a = mark.Start; a < mark.End; a++)
                    {
                        int b = text.IndexOfAny(new[] { '\r', '\n' }, a, mark.End - a);
                        if (b < 0) b = mark.End;
                        if (b == a) continue;
                        Point p1 = GetPositionFromCharIndex(a), p2 = GetPositionFromCharIndex(b);
                        Rectangle r = new Rectangle(p1.X, p1.Y, Math.Max(p2.X - p1.X, 1), Font.Height);
                        using (Pen pen = new Pen(Color.FromArgb(ind.OutlineAlpha, ind.Color)))
                        {
                            // Only Box is drawn as a filled, outlined rectangle. Every other
                            // indicator style is drawn as a plain underline, whereas Scintilla
                            // draws each style (squiggle, strike and so on) in its own way.
                            if (ind.Style == IndicatorStyle.Box)
                            {
                                using (Brush brush = new SolidBrush(Color.FromArgb(ind.Alpha, ind.Color))) g.FillRectangle(brush, r);
                                g.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height - 1);
                            }
                            else
                            {
                                g.DrawLine(pen, r.Left, r.Bottom - 1, r.Right, r.Bottom - 1);
                            }
                        }
                        a = b;
                    }
                }
            }
        }

        static int Shift(int pos, bool isEnd, int at, int removed, int inserted)
        {
            if (pos < at || (isEnd && pos == at)) return pos;
            return pos >= at + removed ? pos + inserted - removed : at;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            string text = base.Text;
            int max = Math.Min(text.Length, lastText.Length), p = 0, s = 0;
            while (p < max && text[p] == lastText[p]) p++;
            while (s < max - p && text[text.Length - 1 - s] == lastText[lastText.Length - 1 - s]) s++;
            int removed = lastText.Length - p - s, inserted = text.Length - p - s;
            lastText = text;
            foreach (Mark m in marks)
            {
                m.Start = Shift(m.Start, false, p, removed, inserted);
                m.End = Shift(m.End, true, p, removed, inserted);
            }
            marks.RemoveAll(m => m.End <= m.Start);
            if (marks.Count > 0) Invalidate();
            base.OnTextChanged(e);
            // The event is raised once per text change in which any characters were inserted,
            // including replacements. Its arguments are built without the position, length or text
            // of the insertion, which Scintilla's TextInserted supplies.
            if (inserted > 0) TextInserted?.Invoke(this, new TextModifiedEventArgs());
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && IndicatorClick != null)
            {
                int pos = GetCharIndexFromPosition(e.Location);
                if (marks.Exists(m => pos >= m.Start && pos < m.End)) IndicatorClick(this, new ScintillaMouseEventArgs(pos));
            }
            base.OnMouseDown(e);
        }
    }
}
