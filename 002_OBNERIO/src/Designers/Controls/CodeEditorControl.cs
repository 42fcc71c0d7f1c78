/*
 * A C# script editor control: it keeps the edited text in a ScintillaNET editor, saves it into the
 * project item, starts project builds and marks compiler errors with a box indicator and a red
 * tooltip. Error positions are stored in errLines by AddErrorLine and read back by the
 * indicator-click and selection handlers, which share selIndPos, selErrLine and selPoint to decide
 * whether the hint stays visible. Each text insertion reparses the brace structure into rootScrEl,
 * resolves the base class named after the first "class ... :" through the script's using lines,
 * and restarts a one-second timer that logs once typing pauses.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using RENVOTEC.Crawler.API.Model;
using RENVOTEC.Crawler.API.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace RENVOTEC.Crawler.API.Designers.Controls
{
    public partial class CodeEditorControl : XtraUserControl
    {
        /// <summary>
        /// Absolute editor character range of one reported error, running from the error column to
        /// the end of its line.
        /// </summary>
        class ErrorLine
        {
            public int start;
            public int end;

            public string errorText;

            /// <summary>
            /// Both ends are inclusive, so with start 10 and end 20 the positions 10 and 20 match,
            /// while 9 and 21 do not.
            /// </summary>
            public bool Contains(int pos)
            {
                if (pos < start) return false;
                if (pos > end) return false;
                return true;
            }
        }

        internal Project project;
        internal ProjectItem projectItem;
        string scriptsPath;
        List<ErrorLine> errLines = new List<ErrorLine>();
        /// <summary>
        /// -1 means no error hint is pinned; otherwise it holds the position of the clicked
        /// indicator or the error, and SelectionChanged then re-shows selErrLine at selPoint.
        /// </summary>
        int selIndPos = -1;
        System.Drawing.Point selPoint = new System.Drawing.Point();
        ErrorLine selErrLine = null;

        Type classType;
        List<string> usings = new List<string>();
        /// <summary>
        /// Root of the brace tree; Parse gives it start 0 and end equal to the whole text length.
        /// </summary>
        ScriptElement rootScrEl = new ScriptElement("", 0, 0);

        public class ScriptElement : IDisposable
        {
            public int start = 0;
            public int end = 0;
            public string script = "";
            public ScriptElement parent = null; 

            public List<ScriptElement> elements = new List<ScriptElement>();

            public ScriptElement(string fullScript, int start, int end)
            {
                if (end < fullScript.Length)
                {
                    script = fullScript.Substring(start, end + start);
                }
            }

            public void Parse(string scr)
            {
                // Children from the previous parse are disposed and dropped, so every call
                // rebuilds the tree from scratch.
                elements.ForEach(element => element.Dispose());
                elements.Clear();

                int offsetStart = 0;
                int offsetEnd = end;
                // A child's regex indices are relative to its own body, so its absolute start is
                // added to turn them into editor positions.
                if (parent != null)
                {
                    offsetStart = start;
                    offsetEnd = parent.end;
                }
                else
                {
                    start = 0;
                    offsetEnd = end = scr.Length;
                }

                // Group 1 takes the text on the line before an opening brace and group 2 the body
                // up to the last closing brace, since Singleline lets the greedy .* cross lines.
                Regex regex = new Regex(@"[\n\r]{0,}([^\n\r]*)[\n\r]{0,}[\n\r]{0,}\{[\n\r]{0,}(.*)\}",
                    RegexOptions.Singleline);

                MatchCollection matches = regex.Matches(scr);
                foreach (Match match in matches)
                {
                    if (match.Groups.Count == 3)
                    {
                        ScriptElement e = new ScriptElement(scr, 0, scr.Length);
                        // For "a{b}" group 2 is "b" at index 2, so the child spans 2 to 3 and its
                        // own Parse of "b" finds no further braces.
                        e.start = match.Groups[2].Index + offsetStart;
                        e.end = match.Groups[2].Index + match.Groups[2].Length + offsetStart;
                        e.script = match.Groups[2].Value;
                        e.parent = this;
                        e.Parse(e.script);
                        elements.Add(e);
                    }
                }
            }

            public void Dispose()
            {
                elements.ForEach(element => element.Dispose());
            }

            /// <summary>
            /// Returns this element only when both its bounds are positive and pos to pos+len falls
            /// before end; otherwise it searches the children depth-first and returns the first hit
            /// or null. The root starts at 0, so only child elements can match themselves.
            /// </summary>
            public ScriptElement FindScrElement(int pos, int len)
            {
                if (start > 0 && end > 0 && pos >= start && pos + len < end)
                {
                    return this;
                }
                else
                {
                    ScriptElement scrEl = null;
                    foreach(ScriptElement element in elements)
                    {
                        scrEl = element.FindScrElement(pos, len);
                        if (scrEl != null) return scrEl;
                    }
                    return scrEl;
                }
            }
        }

        /// <summary>
        /// Tries the bare name first and then each namespace from the script's using lines in
        /// order, returning the first type found or null.
        /// </summary>
        Type FindType(string name)
        {
            Type type = Type.GetType(name);
            if (type == null)
            {
                foreach (string us in usings)
                {
                    type = Type.GetType(us + "." + name);
                    if (type != null) return type;
                }
            }
            return type;
        }

        public CodeEditorControl()
        {
            Init();
        }

        public CodeEditorControl(Project proj, ProjectItem projItem)
        {
            project = proj;
            projectItem = projItem;

            Init();

            // The text is set only after Init, because codeScintilla does not exist until
            // InitializeComponent has run.
            codeScintilla.Text = projItem.data;
        }

        void Init()
        {
            InitializeComponent();
        }

        private void CodeEditorControl_Load(object sender, EventArgs e)
        {
            string path = Application.ExecutablePath;
            int pos = path.LastIndexOf(Path.DirectorySeparatorChar);
            // Cuts the executable name off its path, keeping the trailing separator so "Scripts"
            // is appended inside the application folder.
            path = path.Substring(0, pos) + Path.DirectorySeparatorChar;

            scriptsPath = path + "Scripts";
            DirectoryInfo appDir = new DirectoryInfo(scriptsPath);
            foreach (FileInfo fi in appDir.GetFiles("*.cs"))
            {
                // The caption drops the three-character ".cs" suffix, and the tag keeps the full
                // path for the click handler.
                BarItem item = new BarButtonItem(barManager, fi.Name.Substring(0, fi.Name.Length - 3));
                item.Tag = fi.FullName;
                libraryBarSubItem.AddItem(item);
                item.ItemClick += ScrBarItemOnItemClick; 
            }

            codeScintilla.AutoComplete.List.Clear();
            codeScintilla.AutoComplete.ListSeparator = ';';
            codeScintilla.AutoComplete.List.Add("Test 1"); 
            codeScintilla.AutoComplete.List.Add("Test 2"); 
            codeScintilla.AutoComplete.List.Add("Test 3"); 
        }

        private void ScrBarItemOnItemClick(object sender, ItemClickEventArgs e)
        {
            string fileName = e.Item.Tag.ToString();
            // The library file replaces the editor text; projectItem.data is not touched until
            // Save is clicked.
            codeScintilla.Text = File.ReadAllText(fileName);
        }

        private void saveBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            projectItem.data = codeScintilla.Text;
        }

        private void buildBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.ParentForm.Cursor = Cursors.WaitCursor;
            // Saving first makes the compiler build the text currently in the editor rather than
            // the last saved copy.
            saveBarButtonItem.PerformClick();
            project.Compiler.BuildProject();
            this.ParentForm.Cursor = Cursors.Default;
        }

        /// <summary>
        /// line is the editor's zero-based line index and col a one-based column. Indicator 2 is
        /// configured as a translucent dark red box. If the line does not exist, nothing is
        /// recorded and the caret stays where it was.
        /// </summary>
        public void AddErrorLine(int line, int col, string errorText, bool showText = false)
        {
            codeScintilla.GetRange(0, 0).SetIndicator(0);
            codeScintilla.Indicators[2].Style = ScintillaNET.IndicatorStyle.Box;
            codeScintilla.Indicators[2].Color = System.Drawing.Color.DarkRed;
            codeScintilla.Indicators[2].Alpha = 100;
            codeScintilla.Indicators[2].OutlineAlpha = 200;

            var ln = codeScintilla.Lines[line];
            if (ln != null)
            {
                errLines.Add(new ErrorLine { start = ln.StartPosition + col - 1, end = ln.EndPosition, errorText = errorText });
                string trimmed = ln.Text.TrimStart(new char[] { ' ', '\t' });
                // Skips leading spaces and tabs so the box starts at the first visible character;
                // for "    foo();" the length is 10 and the trimmed length 6, so the box starts 4
                // characters into the line.
                int start = ln.Length - trimmed.Length;
                var range = codeScintilla.GetRange(ln.StartPosition + start, ln.EndPosition);
                range.SetIndicator(2);
            }
            else return; // no such line in the editor (an error of no line, or the script has changed)

            // The caret goes to the error column, and with showText the hint is placed at that
            // caret's screen point.
            codeScintilla.Selection.Start = ln.StartPosition + col - 1;
            codeScintilla.Selection.Length = 0;

            if (showText)
            {
                System.Drawing.Point point = new System.Drawing.Point(codeScintilla.PointXFromPosition(codeScintilla.Caret.Position),
                    codeScintilla.PointYFromPosition(codeScintilla.Caret.Position));
                point = codeScintilla.PointToScreen(point);
                selPoint = point;
                errorToolTipController.ShowHint(errorText, "Script Error", point);
                // Pins the error just added, so the selection change that the caret move can cause
                // shows this hint again instead of hiding it.
                selErrLine = errLines[errLines.Count - 1];
                selIndPos = selErrLine.start;
            }
        }

        public void ClearErrorLines()
        {
            codeScintilla.GetRange().ClearIndicator(2);
            errLines.Clear();
            errorToolTipController.HideHint();
        }

        private void clearErrorsBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            ClearErrorLines();
            errorToolTipController.HideHint();
        }

        private void codeScintilla_IndicatorClick(object sender, ScintillaNET.ScintillaMouseEventArgs e)
        {
            // Pins the clicked position; MouseUp releases it by resetting selIndPos to -1.
            selIndPos = e.Position;

            bool found = false;
            foreach (ErrorLine err in errLines)
            {
                if (err.Contains(e.Position))
                {
                    found = true;
                    selErrLine = err;
                    // Scintilla returns client coordinates, which are converted to screen
                    // coordinates for the tooltip and kept so the hint can reappear in the same
                    // place.
                    System.Drawing.Point p = new System.Drawing.Point(codeScintilla.PointXFromPosition(e.Position),
                        codeScintilla.PointYFromPosition(e.Position));
                    selPoint = codeScintilla.PointToScreen(p);
                    errorToolTipController.ShowHint(err.errorText, selPoint);
                    break;
                }
            }
        }

        private void codeScintilla_SelectionChanged(object sender, EventArgs e)
        {
            // With no pin, the hint stays only while the selection start or end lies inside some
            // error range.
            if (selIndPos == -1)
            {
                bool found = false;
                foreach (ErrorLine err in errLines)
                {
                    if (err.Contains(codeScintilla.Selection.Start) || err.Contains(codeScintilla.Selection.End))
                    {
                        found = true;
                        break;
                    }
                }
                if (!found) errorToolTipController.HideHint();
            }
            else
            {
                if (selErrLine != null)
                {
                    errorToolTipController.ShowHint(selErrLine.errorText, "Script Error", selPoint);
                }
            }
        }

        private void codeScintilla_MouseUp(object sender, MouseEventArgs e)
        {
            selIndPos = -1;
        }

        private void codeScintilla_TextInserted(object sender, ScintillaNET.TextModifiedEventArgs e)
        {
            // Runs on every insertion, so the brace tree and the class lookup always follow the
            // current text.
            rootScrEl.Parse(this.codeScintilla.Text);
 

            // find classtype
            Regex regex = new Regex(@"[\s\n]class[^\:]*\:\s{0,}(\w*)", RegexOptions.Multiline);
            MatchCollection matches = regex.Matches(codeScintilla.Text);
            // Cleared first, so a script without a "class ... :" declaration leaves classType
            // null.
            classType = null;
            if (matches.Count > 0)
            {
                Match match = matches[0];
                if (match.Groups.Count == 2)
                {
                    // The captured word is the first name after the colon, meaning the first base
                    // type or interface of the first class found.
                    string className = match.Groups[1].Value;

                    Regex usingRegex = new Regex(@"using\s{1,}([^\n]*)\;", RegexOptions.Multiline);
                    // The using list is rebuilt from the current text each time, so namespaces
                    // that were removed no longer take part in FindType.
                    usings.Clear();
                    MatchCollection usingMatches = usingRegex.Matches(codeScintilla.Text);
                    foreach (Match usingMatch in usingMatches)
                    {
                        if (usingMatch.Groups.Count == 2)
                        {
                            usings.Add(usingMatch.Groups[1].Value);
                        }
                    }
                    
                    classType = FindType(className);
                }
            }

            codeChangeTimer.Enabled = true;
            // Stopping and then starting resets the countdown, so a Tick comes only after 1000 ms
            // with no further insertion.
            codeChangeTimer.Stop();
            codeChangeTimer.Start();
        }

        private void codeChangeTimer_Tick(object sender, EventArgs e)
        {
            // Disabling the timer makes each pause in typing produce a single log entry.
            codeChangeTimer.Enabled = false;

            project.Log("Code changed...", "info", null);
        }
    }
}
