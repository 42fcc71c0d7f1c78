/*
 * A control for testing regular expressions. Any edit to the expression, the Multi-line box or the
 * source text runs the expression again over the whole source, refills the match list, and then
 * raises Run. An expression that does not parse shows its error message in the list instead of
 * matches.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace RENVOTEC.Crawler.Forms
{
    /// <summary>
    /// A Regex Tools tab: runs its expression over its source text and lists the matches.
    /// </summary>
    public class RegexToolControl : UserControl
    {
        internal TextEdit exprTextEdit = new TextEdit { Dock = DockStyle.Fill };
        internal CheckEdit multilineCheckEdit = new CheckEdit { Dock = DockStyle.Right, Text = "Multi-line", Width = 90 };
        internal RichTextBox srcRichTextBox = new RichTextBox { Dock = DockStyle.Fill };
        internal ListBox matchesListBox = new ListBox { Dock = DockStyle.Right, Width = 250 };

        /// <summary>Raised after the expression ran over the source and the matches are shown.</summary>
        public event EventHandler Run;

        public RegexToolControl()
        {
            var exprPanel = new Panel { Dock = DockStyle.Top, Height = 24 };
            exprPanel.Controls.Add(exprTextEdit);
            exprPanel.Controls.Add(multilineCheckEdit);
            // Docked controls are laid out from the last one added to the first. So the expression
            // panel takes the top strip first, then the list takes the right edge, the splitter
            // sits next to the list, and the text box fills the rest.
            Controls.Add(srcRichTextBox);
            Controls.Add(new Splitter { Dock = DockStyle.Right });
            Controls.Add(matchesListBox);
            Controls.Add(exprPanel);
            exprTextEdit.TextChanged += (s, e) => DoRun();
            multilineCheckEdit.CheckedChanged += (s, e) => DoRun();
            srcRichTextBox.TextChanged += (s, e) => DoRun();
        }

        void DoRun()
        {
            // The list is cleared before anything else, so an empty expression or a parse error
            // leaves no old matches behind.
            matchesListBox.Items.Clear();
            try
            {
                var options = multilineCheckEdit.Checked ? RegexOptions.Multiline : RegexOptions.None;
                // An empty expression is skipped because it would match at every position: a
                // 5-character source would give 6 empty matches. Each match is listed as its index
                // and its text, for example "3: foo".
                if (exprTextEdit.Text.Length > 0)
                    foreach (Match m in Regex.Matches(srcRichTextBox.Text, exprTextEdit.Text, options))
                        matchesListBox.Items.Add(m.Index + ": " + m.Value);
            }
            catch (ArgumentException ex)
            {
                // Regex.Matches throws ArgumentException for a pattern that does not parse, and
                // that message takes the place of the matches.
                matchesListBox.Items.Add(ex.Message);
            }
            // Run is raised on every pass, including after an error or with an empty expression.
            if (Run != null)
                Run(this, EventArgs.Empty);
        }
    }
}
