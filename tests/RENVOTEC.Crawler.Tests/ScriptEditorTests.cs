/*
 * Runs the code editor inside the real main window. A helper opens a new script from the explorer
 * before each test. The tests insert a library script, build with errors and warnings, follow an
 * error back to its line, and build a project that has no scripts. Non-public handlers and
 * protected mouse methods are invoked through reflection to act as clicks.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using RENVOTEC.Crawler.API.Designers.Controls;
using RENVOTEC.Crawler.API.Model;
using RENVOTEC.Crawler.Forms;
using RENVOTEC.Crawler.Forms.Edit;
using ScintillaNET;
using Xunit;

namespace RENVOTEC.Crawler.Tests
{
    public class ScriptEditorTests
    {
        static void Click(object owner, string bar) => App.Get<BarItem>(owner, bar).PerformClick();

        /// <summary>
        /// Finds a non-public instance method by name and invokes it. An overloaded name makes
        /// GetMethod throw, and a missing one makes the Invoke call fail on null.
        /// </summary>
        static object Call(object obj, string method, params object[] args) =>
            obj.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(obj, args);

        /// <summary>Runs the test on a main window whose project has a new script (explorer Add > Script) open in the code editor.</summary>
        static void WithNewScript(Action<MainXtraForm, ProjectXtraForm, ProjectItem, CodeEditorControl> test)
        {
            App.Clean();
            var form = new MainXtraForm();
            try
            {
                Program.mainForm = form;
                form.Show();
                Application.DoEvents();
                var pf = (ProjectXtraForm)form.ActiveMdiChild;
                var tree = App.Get<TreeList>(pf.projectDesignerControl, "explorerTreeList");
                // The root node is focused so that the script is added directly under the project.
                tree.FocusedNode = tree.Nodes[0];
                Click(pf.projectDesignerControl, "addScriptBarButtonItem");
                Application.DoEvents();
                // The new script's tab is selected after the add. Its Tag holds the ProjectItem
                // and its first control is the code editor.
                var item = (ProjectItem)pf.pagesXtraTabControl.SelectedTabPage.Tag;
                test(form, pf, item, (CodeEditorControl)pf.pagesXtraTabControl.SelectedTabPage.Controls[0]);
            }
            finally
            {
                // Closed in finally, so a failing test leaves no window open for the next one.
                form.Close();
                App.Clean();
            }
        }

        static Scintilla Editor(CodeEditorControl cec) => App.Get<Scintilla>(cec, "codeScintilla");

        [Fact]
        public void LibraryScriptIsInsertedEditedAndSavedIntoTheItem()
        {
            WithNewScript((form, pf, item, cec) =>
            {
                // Picks the library entry named LogScript among the submenu's links; Single fails
                // if there is none.
                var lib = App.Get<BarSubItem>(cec, "libraryBarSubItem").LinksPersistInfo.Single(l => l.Item.Caption == "LogScript");
                lib.Item.PerformClick();
                Scintilla sc = Editor(cec);
                // The editor must hold the file's text exactly as stored under Scripts.
                Assert.Equal(File.ReadAllText(App.Dir + "Scripts/LogScript.cs"), sc.Text);
                sc.AppendText("// edited");
                // Editing alone leaves the item's data empty; only the save item copies the editor
                // text into it.
                Assert.Equal("", item.data);
                Click(cec, "saveBarButtonItem");
                // The saved text ends with the library file's last "}\n" and then the appended
                // line.
                Assert.EndsWith("}\n// edited", item.data);
            });
        }

        [Fact]
        public void BuildErrorsAreListedAndMarkedAndAnErrorOpensItsScriptAtTheLine()
        {
            WithNewScript((form, pf, item, cec) =>
            {
                Scintilla sc = Editor(cec);
                // The third line assigns a string to an int, which must give error CS0029.
                sc.Text = "public class A\n{\n    int x = \"a\";\n}\n";
                Click(cec, "buildBarButtonItem"); // F5: saves, then builds the project
                var grid = App.Get<DataGridView>(form.errorsUserControl, "errGridControl");
                DataGridViewCellCollection row = Assert.Single(grid.Rows.Cast<DataGridViewRow>()).Cells;
                Assert.Equal(new object[] { "CS0029", "New Script", 2, 13 },
                    new[] { row["colNumber"].Value, row["colScript"].Value, row["colLine"].Value, row["colCol"].Value });
                // The failed build stores no assembly; the array is empty, not null.
                Assert.Empty(pf.project.assemblyData);

                // a click on the marked error shows it
                Control hint = ClickAt(cec, sc.Lines[2].StartPosition + 13);
                Assert.True(hint.Visible);
                Assert.Equal("Cannot implicitly convert type `string' to `int'", App.Get<string>(hint, "text"));

                // with the script's tab closed, a double-click on the error opens it at the error
                pf.pagesXtraTabControl.TabPages.Remove(pf.pagesXtraTabControl.SelectedTabPage);
                // A click count of 2 on row 0 acts as a double-click on the error.
                Call(form.errorsUserControl, "errGridView_RowClick", null,
                    new RowClickEventArgs(new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0), 0));
                Application.DoEvents();
                Assert.Same(item, pf.pagesXtraTabControl.SelectedTabPage.Tag);
                cec = (CodeEditorControl)pf.pagesXtraTabControl.SelectedTabPage.Controls[0];
                sc = Editor(cec);
                // The selection starts at offset 12 in the line, the literal's opening quote, one
                // less than the listed column.
                Assert.Equal(sc.Lines[2].StartPosition + 12, sc.SelectionStart);

                Click(cec, "clearErrorsBarButtonItem"); // F4
                // Once the errors are cleared, a click at the same spot no longer shows the hint.
                Assert.False(ClickAt(cec, sc.Lines[2].StartPosition + 13).Visible);

                // the explorer's Build with the mended script: no errors, the assembly is in the project
                sc.Text = "public class A\n{\n}\n";
                Click(cec, "saveBarButtonItem");
                // This time the build comes from the project designer's Build item, not the
                // editor's.
                Click(pf.projectDesignerControl, "buildBarButtonItem");
                Assert.Empty(grid.Rows);
                Assert.NotEmpty(pf.project.assemblyData);

                // a warning is listed, but the build is clean: its assembly is stored
                byte[] clean = pf.project.assemblyData;
                sc.Text = "public class A\n{\n    void M() { int x; }\n}\n";
                Click(cec, "buildBarButtonItem");
                // The warning is listed, but as the only row.
                Assert.Equal("CS0168", Assert.Single(grid.Rows.Cast<DataGridViewRow>()).Cells["colNumber"].Value);
                // Despite the warning, a new assembly array replaces the clean one.
                Assert.NotSame(clean, pf.project.assemblyData);

                // with the warning's line gone from the script, a double-click on it still opens the script
                sc.Text = "public class A { }";
                // The text is now one line, so the listed line no longer exists; the double-click
                // must still bring the script's tab forward.
                Call(form.errorsUserControl, "errGridView_RowClick", null,
                    new RowClickEventArgs(new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0), 0));
                Assert.Same(item, pf.pagesXtraTabControl.SelectedTabPage.Tag);
            });
        }

        [Fact]
        public void BuildOfAProjectWithNoScriptEndsAndReloadsTheProjectDomain()
        {
            App.Clean();
            Win.Run(form =>
            {
                var pf = (ProjectXtraForm)form.ActiveMdiChild;
                Click(pf.projectDesignerControl, "buildBarButtonItem"); // mcs: an error of no file, "No files to compile were specified"
                // The build reports no rows in the grid and stores no assembly.
                Assert.Empty(App.Get<DataGridView>(form.errorsUserControl, "errGridControl").Rows);
                Assert.Empty(pf.project.assemblyData);
                // The project's AppDomain must exist again after the failed build.
                Assert.NotNull(pf.project.domain.domain);
            });
            App.Clean();
        }

        /// <summary>Presses the mouse in the editor over the character at pos; returns the error hint window.</summary>
        static Control ClickAt(CodeEditorControl cec, int pos)
        {
            Scintilla sc = Editor(cec);
            // Converts the character index to client coordinates; the +2 below moves the press
            // inside that character's cell.
            var p = sc.GetPositionFromCharIndex(pos);
            // OnMouseDown is protected on Control, so it is invoked through reflection to deliver
            // a press without real input.
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(sc, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X + 2, p.Y + 2, 0) });
            // The hint window is read from the tooltip controller's non-public "window" member,
            // whether it is shown or not.
            return App.Get<Control>(App.Get<ToolTipController>(cec, "errorToolTipController"), "window");
        }
    }
}
