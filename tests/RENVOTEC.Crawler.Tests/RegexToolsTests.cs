// Tests of the Regex Tools panel: Add/Remove tabs, matching with and without the multi-line option, saved and restored at start.
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraTab;
using RENVOTEC.Crawler.Forms;
using Xunit;

namespace RENVOTEC.Crawler.Tests
{
    public class RegexToolsTests
    {
        /// <summary>
        /// Finds the header button by caption and invokes the form's non-public click handler
        /// through Win.Call, passing the panel and the button as a click would. Single fails if no
        /// button, or more than one, has that caption.
        /// </summary>
        static void Press(MainXtraForm form, string caption)
        {
            var panel = App.Get<DockPanel>(form, "regexToolsDockPanel");
            IButton button = panel.CustomHeaderButtons.Single(b => b.Properties.Caption == caption);
            Win.Call(form, "regexToolsDockPanel_CustomButtonClick", panel, new ButtonEventArgs(button));
        }

        static XtraTabControl Tabs(MainXtraForm form)
        {
            return App.Get<XtraTabControl>(form, "regexXtraTabControl");
        }

        [Fact]
        public void ToolsMatchTheirTextAndTheTabsComeBackAtTheNextStart()
        {
            App.Clean();
            // The second Win.Run must find what the first one left, so the tabs and their contents
            // have to be saved and restored between the two windows.
            Win.Run(form =>
            {
                Press(form, "Add");
                Press(form, "Add");
                Press(form, "Add");
                Assert.Equal(3, Tabs(form).TabPages.Count);
                // After three adds the selected tab is the one checked below and expected back at
                // the next start.
                var tool = (RegexToolControl)Tabs(form).SelectedTabPage.Controls[0];
                tool.exprTextEdit.Text = @"^b\w+";
                tool.srcRichTextBox.Text = "abc\nbcd";
                // Without the multi-line option, ^ matches only at the start of the text, and
                // "abc" does not fit ^b\w+.
                Assert.Empty(tool.matchesListBox.Items);
                tool.multilineCheckEdit.Checked = true;
                // With the option on, ^ also matches after the newline: "bcd" starts at index 4
                // (three letters plus the newline), listed as "4: bcd".
                Assert.Equal(new[] { "4: bcd" }, tool.matchesListBox.Items.Cast<string>());
                tool.exprTextEdit.Text = "(b";
                // An expression that does not parse gives a single entry containing that
                // expression instead of matches.
                Assert.Contains("(b", tool.matchesListBox.Items.Cast<string>().Single());
                // Set back so that the state saved for the second run holds a valid expression.
                tool.exprTextEdit.Text = @"^b\w+";

                // removing the selected middle tab, the focus in its box, shows the page of the tab selected next, and a click there focuses
                Tabs(form).SelectedTabPage = Tabs(form).TabPages[1];
                ((RegexToolControl)Tabs(form).TabPages[1].Controls[0]).exprTextEdit.Focus();
                Press(form, "Remove");
                Application.DoEvents();
                // With the middle tab removed, the last tab, the one holding tool, must be
                // selected, and its page must be shown.
                Assert.Same(tool.Parent, Tabs(form).SelectedTabPage);
                Assert.True(tool.Visible);
                tool.srcRichTextBox.Select();
                Assert.True(tool.srcRichTextBox.Focused);
                Tabs(form).SelectedTabPage = Tabs(form).TabPages[0];
                Press(form, "Remove");
                // Only the tool's tab is left, the one the second run expects.
                Assert.Single(Tabs(form).TabPages);
            });
            Win.Run(form =>
            {
                var tool = (RegexToolControl)Tabs(form).TabPages.Single().Controls[0];
                Assert.Equal(@"^b\w+", tool.exprTextEdit.Text);
                Assert.Equal("abc\nbcd", tool.srcRichTextBox.Text);
                Assert.True(tool.multilineCheckEdit.Checked);
                // The matches are computed again from the restored expression, text and option.
                Assert.Equal(new[] { "4: bcd" }, tool.matchesListBox.Items.Cast<string>());
            });
            App.Clean();
        }
    }
}
