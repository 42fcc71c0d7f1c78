// Tests of the project explorer: add folder/program/script, rename, delete, drag into a folder, close a tab (middle-click), open by double-click, project name.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList.Nodes;
using RENVOTEC.Crawler.API.Designers.Controls;
using RENVOTEC.Crawler.API.Model;
using RENVOTEC.Crawler.Forms;
using RENVOTEC.Crawler.Forms.Edit;
using Xunit;
using ItemType = RENVOTEC.Crawler.API.Model.ProjectItem.ProjectItemType;

namespace RENVOTEC.Crawler.Tests
{
    /// <summary>
    /// Each test starts the main window on a clean app state and works on the explorer of the
    /// project a fresh start opens, calling the explorer's handlers, such as
    /// explorerTreeList_DragOver, with event arguments it builds itself.
    /// </summary>
    public class ExplorerTests
    {
        /// <summary>Runs a session on the explorer of the project that a fresh start opens.</summary>
        static void Explore(Action<ProjectXtraForm, ProjectDesignerControl, TreeListEx> session)
        {
            // Clean runs before the window starts and again after Run returns.
            App.Clean();
            Win.Run(form =>
            {
                var pf = (ProjectXtraForm)form.ActiveMdiChild;
                // The explorer tree is a private field of the project designer and is fetched by
                // its name.
                session(pf, pf.projectDesignerControl, App.Get<TreeListEx>(pf.projectDesignerControl, "explorerTreeList"));
            });
            App.Clean();
        }

        /// <summary>
        /// Searches depth first from the root row for the row whose Tag is the given item, compared
        /// by reference; the result is null when no row holds the item.
        /// </summary>
        static TreeListNode Node(TreeListEx tree, ProjectItem item)
        {
            Func<TreeListNode, TreeListNode> find = null;
            find = n => n.Tag == item ? n : n.Nodes.Select(find).FirstOrDefault(f => f != null);
            return find(tree.Nodes[0]);
        }

        /// <summary>
        /// Scans the tree's pixel rows from the top at x 60 for the first one that hits node, and
        /// returns a screen point 4 pixels below it, inside the row; throws when no visible row
        /// hits the node.
        /// </summary>
        static Point ScreenPoint(TreeListEx tree, TreeListNode node)
        {
            for (int y = 0; y < tree.Height; y++)
                if (tree.CalcHitInfo(new Point(60, y)).Node == node) return tree.PointToScreen(new Point(60, y + 4));
            throw new InvalidOperationException("node not shown");
        }

        static XtraTabPage SelectedPage(ProjectXtraForm pf)
        {
            return pf.pagesXtraTabControl.SelectedTabPage;
        }

        [Fact]
        public void AddItemsPutFolderProgramAndScriptIntoTheFocusedContainer()
        {
            Explore((pf, explorer, tree) =>
            {
                ProjectItem root = pf.project.RootProjectItem;
                // The new folder becomes the focused row, so the items added next go into it.
                Win.Click(explorer, "addFolderBarButtonItem");
                ProjectItem folder = root.Items.Last();
                Assert.Equal(ItemType.Folder, folder.Type);
                Assert.Same(folder, tree.FocusedNode.Tag);

                // The program lands in the focused folder and joins the project's programs under
                // the item's name; it opens in a tab tagged with the item.
                Win.Click(explorer, "addProgramBarButtonItem");
                ProjectItem program = folder.Items.Single();
                Assert.Equal(ItemType.Program, program.Type);
                Assert.Contains((API.Model.Program)program.ProjectObject, pf.project.Programs);
                Assert.Equal(program.Name, ((API.Model.Program)program.ProjectObject).Name);
                Assert.Same(program, SelectedPage(pf).Tag);

                Win.Click(explorer, "addScriptBarButtonItem");
                ProjectItem script = folder.Items.Last();
                Assert.Equal(ItemType.Script, script.Type);
                Assert.IsType<CodeEditorControl>(SelectedPage(pf).Controls[0]);

                // With a program focused, the add menu is disabled and the add-program command
                // adds nothing, so the folder still holds only the program and the script.
                tree.FocusedNode = Node(tree, program);
                Assert.False(App.Get<BarItem>(explorer, "addBarSubItem").Enabled);
                Win.Click(explorer, "addProgramBarButtonItem");
                Assert.Equal(2, folder.Items.Count);
                Assert.Empty(program.Items);
            });
        }

        [Fact]
        public void EditingANameRenamesItemAndTabButNeitherTheRootNorToBlank()
        {
            Explore((pf, explorer, tree) =>
            {
                ProjectItem program = pf.project.RootProjectItem.Items[0];
                // The handler is first called with the row focused at start and cancels; only with
                // the program focused does it allow editing.
                Assert.True(tree.OptionsBehavior.Editable);
                var showing = new CancelEventArgs();
                Win.Call(explorer, "explorerTreeList_ShowingEditor", tree, showing);
                Assert.True(showing.Cancel);

                tree.FocusedNode = Node(tree, program);
                showing = new CancelEventArgs();
                Win.Call(explorer, "explorerTreeList_ShowingEditor", tree, showing);
                Assert.False(showing.Cancel);
                // Validating a new name renames the item and its open tab together.
                var edit = new BaseContainerValidateEditorEventArgs("Crawl");
                Win.Call(explorer, "explorerTreeList_ValidatingEditor", tree, edit);
                Assert.Equal("Crawl", program.Name);
                Assert.Equal("Crawl", SelectedPage(pf).Text);
                // A whitespace-only name is rejected: Valid becomes false and the old name stays.
                edit = new BaseContainerValidateEditorEventArgs("  ");
                Win.Call(explorer, "explorerTreeList_ValidatingEditor", tree, edit);
                Assert.False(edit.Valid);
                Assert.Equal("Crawl", program.Name);

                tree.FocusedNode = tree.Nodes[0];
                Win.Click(explorer, "addFolderBarButtonItem");
                ProjectItem folder = pf.project.RootProjectItem.Items.Last();
                // ShowEditor opens the in-place text box on the new folder's row, and the test
                // types into it directly.
                tree.ShowEditor();
                tree.Controls.OfType<TextBox>().Single().Text = "Pages";
                Win.Click(explorer, "addFolderBarButtonItem"); // the focus moves on: the editor closes, keeping its text
                Assert.Equal("Pages", folder.Name);
                Assert.Equal("New Folder", folder.Items.Single().Name);

                // The check item switches editing in the tree off.
                Win.Click(explorer, "enableEditBarCheckItem");
                Assert.False(tree.OptionsBehavior.Editable);
            });
        }

        [Fact]
        public void DeleteAsksAndRemovesTheItemWithItsProgramAndTab()
        {
            Explore((pf, explorer, tree) =>
            {
                ProjectItem program = pf.project.RootProjectItem.Items[0];
                var prog = (API.Model.Program)program.ProjectObject;
                Win.Click(explorer, "addProgramBarButtonItem");
                ProjectItem later = pf.project.RootProjectItem.Items[1];
                tree.FocusedNode = Node(tree, program);
                // With No as the answer, the delete leaves the item in place.
                Win.Answer(DialogResult.No);
                Win.Click(explorer, "deleteBarButtonItem");
                Assert.Contains(program, pf.project.RootProjectItem.Items);

                Win.Answer(DialogResult.Yes);
                Win.Click(explorer, "deleteBarButtonItem"); // while the later program's tab is selected
                // Removing the program item also removes its program from the project and closes
                // its tab, while the later program's tab stays selected.
                Assert.Same(later, pf.project.RootProjectItem.Items.Single());
                Assert.DoesNotContain(prog, pf.project.Programs);
                Assert.DoesNotContain(pf.pagesXtraTabControl.TabPages, page => page.Tag == program);
                Assert.Same(later, SelectedPage(pf).Tag);

                Win.Answer(DialogResult.Yes);
                Win.Click(explorer, "deleteBarButtonItem"); // the focus went to the sibling
                // With the last item gone, the root row has the focus and the delete button is
                // disabled.
                Assert.Empty(pf.project.RootProjectItem.Items);
                Assert.Empty(tree.Nodes[0].Nodes);
                Assert.Same(tree.Nodes[0], tree.FocusedNode);
                Assert.False(App.Get<BarItem>(explorer, "deleteBarButtonItem").Enabled);
            });
        }

        [Fact]
        public void DraggingAnItemOntoAFolderMovesItThereButNotOntoAProgramOrItsOwnSubfolder()
        {
            Explore((pf, explorer, tree) =>
            {
                ProjectItem root = pf.project.RootProjectItem, program = root.Items[0];
                Win.Click(explorer, "addProgramBarButtonItem");
                Win.Click(explorer, "addFolderBarButtonItem");
                ProjectItem other = root.Items[1], folder = root.Items[2];
                TreeListNode dragged = Node(tree, program);
                // The drag data wraps the tree row of the dragged item.
                var data = new DataObject(dragged);
                // Puts both the event and Cursor.Position on the same screen point over the
                // target's row, then asks DragOver for the effect.
                Func<ProjectItem, DragEventArgs> over = target =>
                {
                    Point p = ScreenPoint(tree, Node(tree, target));
                    Cursor.Position = p;
                    var e = new DragEventArgs(data, 0, p.X, p.Y, DragDropEffects.All, DragDropEffects.Move);
                    Win.Call(explorer, "explorerTreeList_DragOver", tree, e);
                    return e;
                };
                // Another program and the dragged item itself refuse the drop, and a folder
                // accepts it as a move.
                Assert.Equal(DragDropEffects.None, over(other).Effect);
                Assert.Equal(DragDropEffects.None, over(program).Effect);
                DragEventArgs drop = over(folder);
                Assert.Equal(DragDropEffects.Move, drop.Effect);
                // The drop reuses the arguments that DragOver filled, and it moves both the item
                // and its row into the folder.
                Win.Call(explorer, "explorerTreeList_DragDrop", tree, drop);
                Assert.Same(program, folder.Items.Single());
                Assert.DoesNotContain(program, root.Items);
                Assert.Same(Node(tree, folder), Node(tree, program).ParentNode);

                tree.FocusedNode = Node(tree, folder);
                Win.Click(explorer, "addFolderBarButtonItem");
                data = new DataObject(Node(tree, folder)); // a folder, not into its own subfolder
                // The folder cannot be dropped onto its own new subfolder, so no item can become
                // its own ancestor.
                Assert.Equal(DragDropEffects.None, over(folder.Items.Last()).Effect);
            });
        }

        [Fact]
        public void DoubleClickOpensTheItemAndTheNameFieldRenamesProjectAndTab()
        {
            Explore((pf, explorer, tree) =>
            {
                ProjectItem program = pf.project.RootProjectItem.Items[0];
                Win.Click(explorer, "addScriptBarButtonItem");
                Win.Click(explorer, "addScriptBarButtonItem");
                XtraTabControl tabs = pf.pagesXtraTabControl;
                // With three tabs, the program and two scripts, the middle tab is selected and its
                // editor focused before that tab is closed.
                tabs.SelectedTabPage = tabs.TabPages[1];
                object next = tabs.TabPages[2].Tag;
                ((CodeEditorControl)SelectedPage(pf).Controls[0]).codeScintilla.Focus();
                Rectangle header = tabs.GetTabRect(1);
                // A middle-button press inside the tab header closes that tab; DoEvents runs the
                // queued messages so the next tab is shown before the checks.
                Win.Call(pf, "pagesXtraTabControl_MouseDown", tabs, new MouseEventArgs(MouseButtons.Middle, 1, header.X + 5, header.Y + 5, 0));
                Application.DoEvents();
                Assert.Same(next, SelectedPage(pf).Tag); // the tab after the closed one, shown, and its editor takes a click's focus
                var editor = ((CodeEditorControl)SelectedPage(pf).Controls[0]).codeScintilla;
                Assert.True(editor.Visible);
                editor.Select();
                Assert.True(editor.Focused);
                tree.FocusedNode = Node(tree, program);
                // Clicks set to 2 makes the press a double-click, which opens the focused item,
                // the program.
                Win.Call(explorer, "explorerTreeList_MouseDown", tree, new MouseEventArgs(MouseButtons.Left, 2, 60, 30, 0));
                Assert.Same(program, SelectedPage(pf).Tag);

                tree.FocusedNode = tree.Nodes[0];
                // Double-clicking the focused root opens the project page, whose name field sits
                // two parents up from the tab page.
                Win.Call(explorer, "explorerTreeList_MouseDown", tree, new MouseEventArgs(MouseButtons.Left, 2, 60, 5, 0));
                var name = App.Get<TextEdit>(pf, "nameTextEdit");
                Assert.Same(name.Parent.Parent, SelectedPage(pf));
                // Editing the name field renames the project, the window title and the root row
                // together.
                name.Text = "Shop";
                Assert.Equal("Shop", pf.project.Name);
                Assert.Equal("Shop", pf.Text);
                Assert.Equal("Shop", tree.Nodes[0].GetValue(0));
            });
        }
    }
}
