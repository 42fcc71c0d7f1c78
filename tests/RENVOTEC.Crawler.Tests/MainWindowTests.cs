// Tests of the main window: start with saved settings, projects (new, save, open, close), output, VIEW toggles, node filter, exit.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraEditors;
using RENVOTEC.Crawler.API.Designers.Controls;
using RENVOTEC.Crawler.API.Utils;
using RENVOTEC.Crawler.Forms;
using RENVOTEC.Crawler.Forms.Edit;
using Xunit;

namespace RENVOTEC.Crawler.Tests
{
    /// <summary>Starts the main window as Program.Main does and drives it as the user does.</summary>
    static class Win
    {
        /// <summary>
        /// Builds the window in the order the summary describes: it is published in
        /// Program.mainForm and given the current Program.sett before it is shown. A test that
        /// replaces Program.sett beforehand therefore decides which saved settings the window
        /// starts with.
        /// </summary>
        internal static MainXtraForm Start()
        {
            var form = new MainXtraForm();
            Program.mainForm = form;
            Program.sett.LoadControl(form);
            form.Show();
            // Processes the messages queued by Show, such as load and layout, so the window is up
            // before the test touches it.
            Application.DoEvents();
            return form;
        }

        /// <summary>Runs a session of a started main window, which is closed (as the user closes it) even when the session fails.</summary>
        internal static void Run(Action<MainXtraForm> session)
        {
            MainXtraForm form = Start();
            try
            {
                session(form);
            }
            finally
            {
                // Closing goes through the form's own close path. The first test relies on that
                // path to write settings.xml. Because it sits in finally, a failing assertion
                // still leaves no window open for the next test.
                form.Close();
            }
        }

        /// <summary>
        /// Finds a bar item by name on the owner, which is either the main form or a designer
        /// control, and fires its click as a user would. DoEvents then runs anything the handler
        /// posted before the test asserts.
        /// </summary>
        internal static void Click(object owner, string item)
        {
            App.Get<BarItem>(owner, item).PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// Reaches private instance handlers such as KeyDown or WndProc through reflection. A wrong
        /// name makes GetMethod return null and the Invoke call throw. Invoke copies by-ref
        /// parameters back into args, which is what the WndProc test reads.
        /// </summary>
        internal static object Call(object obj, string method, params object[] args)
        {
            return obj.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(obj, args);
        }

        /// <summary>
        /// Holds the title of the dialog that Answer last handled, so a test can check which dialog
        /// appeared after its click returned.
        /// </summary>
        internal static string LastDialog;

        /// <summary>Answers the next modal dialog (message box or file dialog) from a timer: OK presses its accept button.</summary>
        internal static void Answer(DialogResult result)
        {
            // Must be called before the click that opens the dialog, because a modal dialog blocks
            // that click until it closes. The timer ticks on the UI thread inside the dialog's
            // message loop and polls every 50 ms.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Until a modal form is open, the tick returns and polling goes on.
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (dialog == null) return;
                // Disposing the timer on the first dialog found limits each Answer call to
                // handling one dialog.
                timer.Dispose();
                LastDialog = dialog.Text;
                // For OK with an accept button, pressing that button runs the dialog's own OK
                // handling. Otherwise, setting DialogResult on the modal form closes it with that
                // result.
                if (result == DialogResult.OK && dialog.AcceptButton != null) dialog.AcceptButton.PerformClick();
                else dialog.DialogResult = result;
            };
            timer.Start();
        }
    }

    public class MainWindowTests
    {
        /// <summary>
        /// Runs two sessions. The first changes position, size, panels and project state, and the
        /// close at its end writes them. The second starts from the written file and checks that
        /// each change came back.
        /// </summary>
        [Fact]
        public void ClosingSavesSettingsLayoutAndProjectThatTheNextStartApplies()
        {
            App.Clean();
            try
            {
                // A fresh Sett means the first window starts without saved settings, so the
                // changes below reach settings.xml only through the close at the end of Win.Run.
                Program.sett = new Sett();
                Win.Run(form =>
                {
                    form.Location = new Point(40, 30);
                    form.Size = new Size(900, 600);
                    // Each click toggles a view. Debug info starts off and regex tools start
                    // visible, as the other view test shows. After these two clicks, debug is on
                    // and regex tools are off, which is what the second session expects.
                    Win.Click(form, "viewDebugInfoBarButtonItem");
                    Win.Click(form, "viewRegexToolsBarButtonItem");
                    App.Get<DockPanel>(form, "nodesDockPanel").Visible = false;
                    var pf = (ProjectXtraForm)form.ActiveMdiChild;
                    App.Get<TextEdit>(pf, "nameTextEdit").Text = "Reopened";
                    Win.Click(pf.projectDesignerControl, "enablePropertyGridBarCheckItem");
                });
                // Reading the written file into a new Sett repeats what a fresh start does before
                // Win.Start applies it to the window.
                Program.sett = new Sett();
                Program.sett.Load(App.Dir + "settings.xml");
                Win.Run(form =>
                {
                    Assert.Equal(new Point(40, 30), form.Location);
                    Assert.Equal(new Size(900, 600), form.Size);
                    Assert.True(form.ViewDebugInfo && ProjectDesignerControl.EnableDebug);
                    Assert.False(form.ViewRegexTools);
                    Assert.False(App.Get<DockPanel>(form, "nodesDockPanel").Visible);
                    Assert.False(App.Get<BarButtonItem>(form, "viewNodesBarButtonItem").Down);
                    var pf = (ProjectXtraForm)form.ActiveMdiChild;
                    Assert.Equal("Reopened", pf.project.Name);
                    Assert.True(App.Get<BarCheckItem>(pf.projectDesignerControl, "enableEditBarCheckItem").Checked);
                    Assert.False(App.Get<BarCheckItem>(pf.projectDesignerControl, "enablePropertyGridBarCheckItem").Checked);
                    Assert.False(App.Get<BarItem>(pf.projectDesignerControl, "deleteBarButtonItem").Enabled);
                });
            }
            finally
            {
                // EnableDebug is static, so it outlives the window. It is reset here so later
                // tests do not start with debug drawing on.
                ProjectDesignerControl.EnableDebug = false;
                Program.sett = new Sett();
                App.Clean();
            }
        }

        [Fact]
        public void NewSaveSaveAsCloseAndOpenProjects()
        {
            App.Clean();
            // The first save of a project with no file path writes into Program.projectsPath under
            // the project name, so naming the project "_t1" produces this path.
            string path = Path.Combine(Program.projectsPath, "_t1.pxcproj"), other = Path.Combine(Path.GetTempPath(), "t1_other.pxcproj");
            File.Delete(other);
            Win.Run(form =>
            {
                // New adds a second MDI child beside the project that is open at start, which
                // gives the count of 2.
                Win.Click(form, "newProjectBarButtonItem");
                Assert.Equal(2, form.MdiChildren.Length);
                var pf = Assert.IsType<ProjectXtraForm>(form.ActiveMdiChild);
                Assert.IsType<ProgramDesignerControl>(pf.pagesXtraTabControl.SelectedTabPage.Controls[0]);
                Assert.True(App.Get<BarItem>(form, "fileSaveBarButtonItem").Enabled);
                App.Get<TextEdit>(pf, "nameTextEdit").Text = "_t1";
                Win.Click(form, "fileSaveBarButtonItem");
                Assert.True(File.Exists(path));
                Assert.Equal(path, pf.filePath);

                // Presetting the dialog's FileName and answering OK before the click picks the
                // temp path without any typing.
                App.Get<SaveFileDialog>(form, "saveProjectFileDialog").FileName = other;
                Win.Answer(DialogResult.OK);
                Win.Click(form, "saveAsBarButtonItem");
                Assert.Equal(other, pf.filePath);

                // The first close disposes the active project and the second closes the one open
                // at start. With no project left, Save and Close are disabled.
                Win.Click(form, "fileCloseBarButtonItem");
                Assert.True(pf.IsDisposed);
                Win.Click(form, "fileCloseBarButtonItem");
                Assert.Empty(form.MdiChildren);
                Assert.False(App.Get<BarItem>(form, "fileSaveBarButtonItem").Enabled || App.Get<BarItem>(form, "fileCloseBarButtonItem").Enabled);

                App.Get<OpenFileDialog>(form, "projectOpenFileDialog").FileName = other;
                Win.Answer(DialogResult.OK);
                Win.Click(form, "fileOpenBarButtonItem");
                pf = (ProjectXtraForm)form.ActiveMdiChild;
                Assert.Equal("_t1", pf.project.Name);
                Assert.Equal(other, pf.filePath);
                Assert.True(App.Get<BarItem>(form, "fileSaveBarButtonItem").Enabled);
            });
            File.Delete(path);
            File.Delete(other);
            App.Clean();
        }
        [Fact]
        public void OutputShowsProjectLogLinesAndClearEmptiesIt()
        {
            App.Clean();
            Win.Run(form =>
            {
                var pf = (ProjectXtraForm)form.ActiveMdiChild;
                // Clearing first means only this test's two log lines are counted.
                form.outputRichTextBox.Text = "";
                pf.project.Log("first");
                pf.project.Log("second", "error");
                string[] lines = form.outputRichTextBox.Lines;
                Assert.Equal(2, lines.Length);
                // The time is written to tenths of a second. The level appears in parentheses and
                // is "info" when Log is given only a message.
                Assert.Matches(@"^\d\d:\d\d:\d\d\.\d \(info\) > first$", lines[0]);
                Assert.EndsWith("(error) > second", lines[1]);
                DockPanel output = form.outputDockPanel;
                // Clear is the first custom header button of the output panel. Its handler is
                // private, so it is raised with the panel as sender.
                Win.Call(form, "outputDockPanel_CustomButtonClick", output, new ButtonEventArgs(output.CustomHeaderButtons[0]));
                Assert.Equal("", form.outputRichTextBox.Text);
            });
            App.Clean();
        }

        [Fact]
        public void ViewItemsTogglePanelsRedrawProgramsAndResetTheLayout()
        {
            App.Clean();
            Win.Run(form =>
            {
                var nodes = App.Get<DockPanel>(form, "nodesDockPanel");
                var regex = App.Get<DockPanel>(form, "regexToolsDockPanel");
                Win.Click(form, "viewExplorerBarButtonItem");
                Win.Click(form, "viewRegexToolsBarButtonItem");
                Assert.False(form.explorerDockPanel.Visible || regex.Visible);
                // Hiding the panel directly, not through the menu, also releases the view button,
                // so the button follows the panel's state.
                nodes.Visible = false;
                Assert.False(App.Get<BarButtonItem>(form, "viewNodesBarButtonItem").Down);
                Win.Click(form, "viewNodesBarButtonItem");
                Assert.True(nodes.Visible);
                // Reset brings back the panels hidden above and presses their buttons again.
                Win.Click(form, "viewResetLayoutBarButtonItem");
                Assert.True(form.explorerDockPanel.Visible && regex.Visible);
                Assert.True(App.Get<BarButtonItem>(form, "viewExplorerBarButtonItem").Down);

                var pf = (ProjectXtraForm)form.ActiveMdiChild;
                var designer = (ProgramDesignerControl)pf.pagesXtraTabControl.SelectedTabPage.Controls[0];
                // The Invalidated handler shows that toggling debug info repaints the program
                // canvas and does not only set the static flag.
                bool redrawn = false;
                designer.programNodesControl.Invalidated += (s, e) => redrawn = true;
                Win.Click(form, "viewDebugInfoBarButtonItem");
                Assert.True(ProjectDesignerControl.EnableDebug && redrawn);
                Win.Click(form, "viewDebugInfoBarButtonItem");
                Assert.False(ProjectDesignerControl.EnableDebug);
            });
            App.Clean();
        }

        [Fact]
        public void NodesFilterNarrowsTheListByName()
        {
            App.Clean();
            Win.Run(form =>
            {
                var filter = App.Get<TextEdit>(form, "nodeFilterTextEdit");
                // Flattens the tree's second level, the node types under each category, into their
                // names.
                Func<string[]> shown = () => form.nodesTreeList.Nodes.SelectMany(c => c.Nodes).Select(n => (string)n.GetValue("Name")).ToArray();
                int all = shown().Length;
                Assert.Contains("Program", shown()); // Core > Program from the API beside the plugin's types
                // The lowercase filter matches names that begin with "Change (", so matching
                // ignores case. Five types match.
                filter.Text = "chan";
                Assert.Equal(5, shown().Length);
                Assert.All(shown(), name => Assert.StartsWith("Change (", name));
                // Quote, percent and bracket characters match no name, and the list is left empty
                // without an error.
                filter.Text = "'%[";
                Assert.Empty(shown());
                filter.Text = "";
                Assert.Equal(all, shown().Length);
                filter.Select(); // Esc while typing in the filter keeps the window
                Win.Call(form, "MainXtraForm_KeyDown", form, new KeyEventArgs(Keys.Escape));
                Assert.False(form.IsDisposed);
            });
            App.Clean();
        }

        [Fact]
        public void AboutShowsItsBoxAndExitOrEscapeCloseTheWindow()
        {
            App.Clean();
            // Uses Start instead of Run because this test closes the window itself, once by Exit
            // and once by Escape.
            MainXtraForm form = Win.Start();
            // The About box is modal, so its answer must be queued before the click.
            Win.Answer(DialogResult.OK);
            Win.Click(form, "aboutBarButtonItem");
            Assert.Equal("RENVOTEC Crawler", Win.LastDialog);
            Win.Click(form, "exitBarButtonItem");
            Assert.True(form.IsDisposed);

            form = Win.Start();
            // KeyDown closes the window on plain Escape, but Escape combined with Control leaves
            // it open.
            Win.Call(form, "MainXtraForm_KeyDown", form, new KeyEventArgs(Keys.Escape | Keys.Control));
            Assert.False(form.IsDisposed);
            Win.Call(form, "MainXtraForm_KeyDown", form, new KeyEventArgs(Keys.Escape));
            Assert.True(form.IsDisposed);
            App.Clean();
        }

        [Fact]
        public void CopyDataMessageIsReadAndAnswered()
        {
            // The window is never shown. Reading Handle creates it so the message can be addressed
            // to it.
            using (var form = new MainXtraForm())
            {
                string text = "add;shop;http://example.com/p/1";
                // The string is copied to unmanaged memory as UTF-16, so cbData is the character
                // count times 2 with no terminator counted. For example, 31 characters give 62
                // bytes.
                IntPtr data = Marshal.StringToHGlobalUni(text);
                var cds = new Win32.COPYDATASTRUCT { cbData = text.Length * 2, lpData = data };
                // The structure itself is copied to unmanaged memory, and its address becomes
                // lParam of WM_COPYDATA.
                IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf(cds));
                Marshal.StructureToPtr(cds, lParam, false);
                object[] args = { Message.Create(form.Handle, Win32.WM_COPYDATA, IntPtr.Zero, lParam) };
                Win.Call(form, "WndProc", args);
                // A Result of 1 is the answer the handler gives to the sender for the message it
                // read.
                Assert.Equal(new IntPtr(1), ((Message)args[0]).Result);
                // AllocHGlobal and StringToHGlobalUni memory is not garbage collected, so both
                // blocks are freed after the call.
                Marshal.FreeHGlobal(lParam);
                Marshal.FreeHGlobal(data);
            }
        }
    }
}
