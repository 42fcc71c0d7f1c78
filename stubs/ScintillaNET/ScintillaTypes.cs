// Stand-in for the ScintillaNET 2.x helper types: lines, ranges, selection, indicators, styles and the designer settings.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ScintillaNET
{
    public enum IndicatorStyle
    {
        Plain, Box
    }

    /// <summary>
    /// This stub's event arguments carry no data, unlike ScintillaNET, whose text-modified
    /// arguments describe the change that was made.
    /// </summary>
    public class TextModifiedEventArgs : EventArgs
    {
    }

    public class ScintillaMouseEventArgs : EventArgs
    {
        public ScintillaMouseEventArgs(int position)
        {
            Position = position;
        }

        public int Position { get; }
    }

    public class Line
    {
        internal Line(int start, string text)
        {
            StartPosition = start;
            Text = text;
        }

        public int StartPosition { get; }
        public string Text { get; }
        public int Length => Text.Length;
        public int EndPosition => StartPosition + Text.Length;
    }

    public class LineCollection
    {
        readonly Scintilla owner;

        internal LineCollection(Scintilla owner)
        {
            this.owner = owner;
        }

        // Line i of the text without its line ending, or null when there is no such line.
        public Line this[int index]
        {
            get
            {
                if (index < 0) return null;
                string text = owner.Text;
                int start = 0;
                for (int i = 0; i < index; i++)
                {
                    int nl = text.IndexOf('\n', start);
                    if (nl < 0) return null;
                    start = nl + 1;
                }
                int end = text.IndexOf('\n', start);
                if (end < 0) end = text.Length;
                if (end > start && text[end - 1] == '\r') end--;
                return new Line(start, text.Substring(start, end - start));
            }
        }
    }

    public class Range
    {
        readonly Scintilla owner;
        readonly int start, end;

        internal Range(Scintilla owner, int start, int end)
        {
            this.owner = owner;
            this.start = start;
            this.end = end;
        }

        public void SetIndicator(int indicator)
        {
            owner.SetIndicator(start, end, indicator);
        }

        public void ClearIndicator(int indicator)
        {
            owner.ClearIndicator(start, end, indicator);
        }
    }

    public class Selection
    {
        readonly Scintilla owner;

        internal Selection(Scintilla owner)
        {
            this.owner = owner;
        }

        public int Start
        {
            get { return owner.SelectionStart; }
            set { owner.SelectionStart = value; }
        }

        public int Length
        {
            get { return owner.SelectionLength; }
            set { owner.SelectionLength = value; }
        }

        public int End => Start + Length;
    }

    public class Caret
    {
        readonly Scintilla owner;

        internal Caret(Scintilla owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// In this stub the caret is always the selection start. In Scintilla the caret is the
        /// current position, which sits at the selection's end when text is selected forwards.
        /// </summary>
        public int Position => owner.SelectionStart;
    }

    public class Indicator
    {
        public IndicatorStyle Style { get; set; }
        public Color Color { get; set; } = Color.Red;
        public int Alpha { get; set; } = 64;
        public int OutlineAlpha { get; set; } = 255;
    }

    public class IndicatorCollection
    {
        readonly Dictionary<int, Indicator> items = new Dictionary<int, Indicator>();

        public Indicator this[int index]
        {
            get
            {
                Indicator ind;
                if (!items.TryGetValue(index, out ind)) items[index] = ind = new Indicator();
                return ind;
            }
        }
    }

    public class Style
    {
        internal Action Changed;
        Color backColor, foreColor;
        string fontName = "";

        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; Changed?.Invoke(); }
        }

        public Color ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; Changed?.Invoke(); }
        }

        public string FontName
        {
            get { return fontName; }
            set { fontName = value; Changed?.Invoke(); }
        }

        public bool IsChangeable { get; set; } = true;
    }

    public class StyleCollection
    {
        public int Bits { get; set; } = 5;
        public Style BraceBad { get; } = new Style();
        public Style BraceLight { get; } = new Style();
        public Style CallTip { get; } = new Style();
        public Style ControlChar { get; } = new Style();
        public Style Default { get; } = new Style();
        public Style IndentGuide { get; } = new Style();
        public Style LastPredefined { get; } = new Style();
        public Style LineNumber { get; } = new Style();
        public Style Max { get; } = new Style();
    }

    public class Margin
    {
        public int Width { get; set; }
        public bool IsClickable { get; set; }
        public bool IsFoldMargin { get; set; }
    }

    public class MarginCollection
    {
        public Color FoldMarginColor { get; set; }
        public Color FoldMarginHighlightColor { get; set; }
        public Margin Margin0 { get; } = new Margin();
        public Margin Margin2 { get; } = new Margin();
    }

    public class Scrolling
    {
        public bool HorizontalScrollTracking { get; set; } = true;
        public int HorizontalScrollWidth { get; set; } = 2000;
    }

    public class Folding
    {
        public bool IsEnabled { get; set; } = true;
    }

    public class ConfigurationManager
    {
        public string Language { get; set; } = "";
    }

    public class AutoComplete
    {
        public List<string> List { get; } = new List<string>();
        public char ListSeparator { get; set; } = ' ';
    }
}
