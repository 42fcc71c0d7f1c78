/*
 * Drives the program designer of the real main window by invoking the protected event methods of
 * its WinForms controls, so each test acts as a user would and then checks the model. Ui opens the
 * window on a clean app state, places nodes through the picker, and simulates clicks, drags,
 * wiring and key presses through reflection. Each test opens the window, works inside a try block
 * and closes the window in finally, which also resets the app. Answer presses a message box button
 * from a timer, because the confirmation dialog blocks the code that opened it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList.Nodes;
using RENVOTEC.Crawler.API.Designers.Controls;
using RENVOTEC.Crawler.API.Designers.Property;
using RENVOTEC.Crawler.API.Model;
using RENVOTEC.Crawler.Forms;
using RENVOTEC.Crawler.Forms.Edit;
using Xunit;

namespace RENVOTEC.Crawler.Tests
{
    /// <summary>Drives the program designer as the user does: raises the mouse and key events its controls get.</summary>
    static class Ui
    {
        /// <summary>
        /// Any visibility is included because handlers such as OnMouseDown are protected.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>
        /// Finds the Control method with this name whose single parameter accepts the type of e, so
        /// a MouseEventArgs selects the mouse overload, then invokes it on c.
        /// </summary>
        internal static void Raise(Control c, string handler, EventArgs e)
        {
            typeof(Control).GetMethod(handler, Any, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });
        }

        /// <summary>
        /// Mouse events carry no wheel delta; clicks defaults to one, and double-clicks pass two.
        /// </summary>
        internal static void Mouse(Control c, string handler, MouseButtons b, Point p, int clicks = 1)
        {
            Raise(c, handler, new MouseEventArgs(b, clicks, p.X, p.Y, 0));
        }

        /// <summary>A key press on the focused control: the forms' key preview first, then the control.</summary>
        internal static void Key(Control c, Keys k)
        {
            // Reading c.Handle creates the control's window handle if it does not exist yet, and
            // the message needs that handle as its target.
            var m = Message.Create(c.Handle, 0x100, (IntPtr)(int)k, IntPtr.Zero);
            typeof(Control).GetMethod("ProcessKeyMessage", Any).Invoke(c, new object[] { m });
        }

        /// <summary>Opens the main window as the program does; gives the designer of the new project's first program.</summary>
        internal static MainXtraForm Open(out ProgramDesignerControl pd)
        {
            // The app state is reset before the start, so each test gets a fresh project.
            App.Clean();
            MainXtraForm form = Win.Start();
            // The selected tab page of the active project window holds the program designer as its
            // first child control.
            pd = (ProgramDesignerControl)((ProjectXtraForm)form.ActiveMdiChild).pagesXtraTabControl.SelectedTabPage.Controls[0];
            return form;
        }

        internal static void Close(Form form)
        {
            // Close is skipped for a form that is already disposed; the app is reset in either
            // case.
            if (!form.IsDisposed)
                form.Close();
            App.Clean();
        }

        /// <summary>Places a node with the picker: double-click on the canvas, filter, Enter.</summary>
        internal static Node Place(ProgramDesignerControl pd, string filter, int x, int y)
        {
            // A double-click on the canvas opens the picker at that point, and Enter in the filter
            // box places the chosen type; the new node is then the only selected node.
            Mouse(pd.programNodesControl, "OnMouseDoubleClick", MouseButtons.Left, new Point(x, y), 2);
            pd.nodeTypePickUserControl.filterTextEdit.Text = filter;
            Key(pd.nodeTypePickUserControl.filterTextEdit, Keys.Return);
            return pd.SelectedNodes.Single();
        }

        internal static NodeDesignerControl Ctl(Node n)
        {
            // The cast throws if a node's designer control is not a NodeDesignerControl.
            return (NodeDesignerControl)n.Designer.Control;
        }

        internal static Point Mid(Node n)
        {
            return new Point(Ctl(n).Width / 2, Ctl(n).Height / 2);
        }

        internal static void Click(Node n, bool ctrl = false)
        {
            // The Ctrl state comes from a static flag rather than the keyboard, so the flag is set
            // around the click and cleared afterwards.
            ProjectDesignerControl.ctrlDown = ctrl;
            Mouse(Ctl(n), "OnMouseDown", MouseButtons.Left, Mid(n));
            Mouse(Ctl(n), "OnMouseUp", MouseButtons.Left, Mid(n));
            ProjectDesignerControl.ctrlDown = false;
        }

        /// <summary>A press, two moves (one pixel, then the rest) and a release of the pointer on a control.</summary>
        internal static void Drag(Control c, MouseButtons b, Point from, Point to)
        {
            Mouse(c, "OnMouseDown", b, from);
            Mouse(c, "OnMouseMove", b, new Point(from.X + 1, from.Y));
            Mouse(c, "OnMouseMove", b, to);
            Mouse(c, "OnMouseUp", b, to);
        }

        /// <summary>Drags a wire from an output pin to an input pin; the source node has the pointer captured.</summary>
        internal static void Wire(Node src, string output, Node dst, string input)
        {
            // Pin positions are in each node control's own coordinates.
            NodeDesignerControl s = Ctl(src), d = Ctl(dst);
            Point from = s.FindOutDesignerPin(output).pos, to = d.FindInDesignerPin(input).pos;
            // A move with no button pressed comes first, so the control knows which pin is under
            // the pointer before the press.
            Mouse(s, "OnMouseMove", MouseButtons.None, from);
            Mouse(s, "OnMouseDown", MouseButtons.Left, from);
            // Converts the target pin into the source control's coordinates by adding the offset
            // between the two controls, because the source keeps the pointer for the whole drag;
            // for example, a source at (100,80), a target at (100,200) and a pin at (5,10) give
            // (5,130).
            to = new Point(to.X + d.Left - s.Left, to.Y + d.Top - s.Top);
            Mouse(s, "OnMouseMove", MouseButtons.Left, to);
            // Both the event point and the real cursor are placed on the target pin before the
            // release.
            Cursor.Position = s.PointToScreen(to);
            Mouse(s, "OnMouseUp", MouseButtons.Left, to);
        }

        /// <summary>A right-click on a pin.</summary>
        internal static void Unwire(Node n, string pin, bool output)
        {
            NodeDesignerControl c = Ctl(n);
            Point p = (output ? c.FindOutDesignerPin(pin) : c.FindInDesignerPin(pin)).pos;
            // The move comes first so the control knows which pin is hovered when the right button
            // goes down.
            Mouse(c, "OnMouseMove", MouseButtons.None, p);
            Mouse(c, "OnMouseDown", MouseButtons.Right, p);
        }

    }

    public class DesignerTests
    {
        [Fact]
        public void NodesArePlacedWithThePickerAndFromTheNodesPanel()
        {
            var form = Ui.Open(out var pd);
            try
            {
                var canvas = pd.programNodesControl;
                var picker = pd.nodeTypePickUserControl;
                // With the filter Change (, the keys Down, Down, Up leave the entry one below the
                // first selected before Enter places it.
                Ui.Mouse(canvas, "OnMouseDoubleClick", MouseButtons.Left, new Point(300, 200), 2);
                Assert.True(picker.Visible);
                picker.filterTextEdit.Text = "Change (";
                foreach (Keys k in new[] { Keys.Down, Keys.Down, Keys.Up, Keys.Return })
                    Ui.Key(picker.filterTextEdit, k);
                NodeInfo info = picker.SelectedNodeType;
                Assert.Equal("Change (Float)", info.Name);
                Node n = pd.SelectedNodes.Single();
                Assert.IsType(info.nodeType, n);
                // The node is centred on the double-click point; for example, a default width of
                // 100 puts its left edge at 300 - 50 = 250.
                Assert.Equal(new Rectangle(300 - info.DefaultWidth / 2, 200 - info.DefaultHeight / 2, info.DefaultWidth, info.DefaultHeight), Ui.Ctl(n).Bounds);
                Assert.False(picker.Visible);
                Ui.Ctl(n).RefreshPins(); // the node keeps one state (saved with it) per input pin
                // The names are compared in order, so the pin states must follow the order of the
                // input pins.
                Assert.Equal(Ui.Ctl(n).pinsInput.Select(x => x.name), n.DesignerData.pinStates.Values.Select(x => x.Name));

                Ui.Mouse(canvas, "OnMouseDoubleClick", MouseButtons.Left, new Point(300, 200), 2);
                Ui.Key(picker.filterTextEdit, Keys.Escape); // hides the picker, does not close the window
                Assert.False(picker.Visible);
                Assert.False(form.IsDisposed);
                // There is still one node, because Escape placed nothing.
                Assert.Single(pd.program.nodes);

                var tree = form.nodesTreeList;
                Func<TreeListNodes, IEnumerable<TreeListNode>> all = null;
                // Flattens the tree depth first, each row followed by all its descendants; the
                // delegate is declared as null first so the lambda can call itself.
                all = nodes => nodes.SelectMany(t => new[] { t }.Concat(all(t.Nodes)));
                // Takes the first row whose NodeInfo column names the String type; rows without a
                // NodeInfo give null and are skipped.
                TreeListNode item = all(tree.Nodes).First(t => (t.GetValue(tree.Columns["NodeInfo"]) as NodeInfo)?.Name == "String");
                // DragEventArgs carries screen coordinates, so the canvas point is converted; a
                // dropped node is placed with its corner, not its centre, at (500,100).
                Point drop = canvas.PointToScreen(new Point(500, 100));
                Ui.Raise(canvas, "OnDragDrop", new DragEventArgs(new DataObject(item), 0, drop.X, drop.Y, DragDropEffects.All, DragDropEffects.Move));
                Node s = pd.SelectedNodes.Single();
                Assert.Equal("String", s.Name);
                Assert.Equal(new Point(500, 100), Ui.Ctl(s).Location);
                Assert.Equal(2, pd.program.nodes.Count);
                var c = (NodeContainerDesignerControl)Ui.Ctl(s); // its editor lies inside the node
                Padding p = c.ContainerPadding;
                // The editor fills the node minus the padding, so a node 200 wide with 5 on the
                // left and 5 on the right gets an editor 190 wide at x 5.
                Assert.Equal(new Rectangle(p.Left, p.Top, c.Width - p.Horizontal, c.Height - p.Vertical), c.DesignerContainer.Bounds);
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void NodesAreSelectedByClickCtrlClickAndRectangleAndShownInProperties()
        {
            var form = Ui.Open(out var pd);
            try
            {
                // Each Place leaves only the new node selected, so the first click starts from c
                // alone.
                Node a = Ui.Place(pd, "AsString", 100, 100), b = Ui.Place(pd, "SplitReplace", 300, 100), c = Ui.Place(pd, "AsString", 100, 300);
                var grid = form.nodePropertyGridControl;
                Ui.Click(a);
                Assert.Equal(new[] { a }, pd.SelectedNodes);
                Assert.Equal(new object[] { a }, grid.SelectedObjects);
                Ui.Click(b, ctrl: true);
                Assert.Equal(new object[] { a, b }, grid.SelectedObjects);
                Ui.Click(a, ctrl: true); // Ctrl+click on a selected node drops it
                Assert.Equal(new[] { b }, pd.SelectedNodes);
                // A left drag on empty canvas from (20,20) to (150,350) draws a selection
                // rectangle over the left column, where a and c were placed, but not over b at x
                // 300; the rectangle replaces the earlier selection.
                Ui.Drag(pd.programNodesControl, MouseButtons.Left, new Point(20, 20), new Point(150, 350));
                Assert.Equal(new[] { a, c }, pd.SelectedNodes);
                Assert.Equal(new object[] { a, c }, grid.SelectedObjects);
                // With nodes selected, the delete button is enabled.
                Assert.True(App.Get<BarItem>(pd, "deleteBarButtonItem").Enabled);
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void SelectedNodesMoveTogetherAndResizeByTheirBorderUnlessLocked()
        {
            var form = Ui.Open(out var pd);
            try
            {
                Node a = Ui.Place(pd, "AsString", 100, 100), b = Ui.Place(pd, "SplitReplace", 300, 100);
                // After b is placed, only b is selected; Ctrl+click adds a, so the two nodes move
                // together.
                Ui.Click(a, ctrl: true);
                NodeDesignerControl ca = Ui.Ctl(a), cb = Ui.Ctl(b);
                Rectangle ra = ca.Bounds, rb = cb.Bounds;
                // The move follows the screen cursor, not the event point: the event points stay
                // at b's middle while the cursor goes from (200,200) to (240,230), a shift of 40
                // and 30.
                Cursor.Position = new Point(200, 200);
                Ui.Mouse(cb, "OnMouseDown", MouseButtons.Left, Ui.Mid(b));
                Cursor.Position = new Point(240, 230);
                Ui.Mouse(cb, "OnMouseMove", MouseButtons.Left, Ui.Mid(b));
                Ui.Mouse(cb, "OnMouseUp", MouseButtons.Left, Ui.Mid(b));
                ra.Offset(40, 30);
                rb.Offset(40, 30);
                Assert.Equal(ra, ca.Bounds);
                Assert.Equal(rb, cb.Bounds);
                // The new bounds are also written back to the node's DesignerData.
                Assert.Equal(rb, b.DesignerData.bounds);

                Point edge = new Point(cb.Width - 6, cb.Height / 2); // the right border
                // A move with no button lets the control see the pointer on the border first, so
                // the press starts a resize instead of a move.
                Ui.Mouse(cb, "OnMouseMove", MouseButtons.None, edge);
                Ui.Mouse(cb, "OnMouseDown", MouseButtons.Left, edge);
                // The resize follows the cursor too: moving from x 240 to x 290 widens b by 50.
                Cursor.Position = new Point(290, 230);
                Ui.Mouse(cb, "OnMouseMove", MouseButtons.Left, edge);
                Ui.Mouse(cb, "OnMouseUp", MouseButtons.Left, edge);
                rb.Width += 50;
                Assert.Equal(rb, cb.Bounds);
                Assert.Equal(ra, ca.Bounds); // AsString is locked in size
            }
            finally { Ui.Close(form); }
        }

        /// <summary>
        /// Polls every open form every 100 ms for a button whose text, with the &amp; mnemonic
        /// markers removed, equals button, and clicks it; act opens a modal dialog whose message
        /// loop lets the timer fire. The timer stops when it clicks a match and is disposed
        /// afterwards, even if act throws.
        /// </summary>
        static void Answer(string button, Action act)
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // The open forms are copied to a list first, because the click closes a form and
                // would change Application.OpenForms during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    foreach (Button btn in f.Controls.OfType<Button>().Where(x => x.Text.Replace("&", "") == button))
                    {
                        timer.Stop();
                        btn.PerformClick();
                    }
            };
            timer.Start();
            try { act(); }
            finally { timer.Dispose(); }
        }

        [Fact]
        public void DeleteAsksFirstAndTakesTheNodesWiresAlong()
        {
            var form = Ui.Open(out var pd);
            try
            {
                Node a = Ui.Place(pd, "AsString", 100, 80), b = Ui.Place(pd, "AsString", 100, 200), c = Ui.Place(pd, "AsString", 100, 320);
                // a feeds b and b feeds c, which gives two connections.
                Ui.Wire(a, "ValueString", b, "Value");
                Ui.Wire(b, "ValueString", c, "Value");
                Ui.Click(b);
                Control cb = Ui.Ctl(b);
                // Delete asks for confirmation first; answering No keeps all three nodes and both
                // wires.
                Answer("No", () => Ui.Key(pd.programNodesControl, Keys.Delete));
                Assert.Equal(3, pd.program.nodes.Count);
                Assert.Equal(2, pd.program.connections.Count);
                Answer("Yes", () => Ui.Key(pd.programNodesControl, Keys.Delete));
                // Deleting b removes both of its wires from the program and from the neighbours'
                // pin maps, and removes its control from the canvas.
                Assert.Equal(new[] { a, c }, pd.program.nodes.Values);
                Assert.Empty(pd.program.connections);
                Assert.Empty(a.outPropConns.Values.SelectMany(w => w.Values));
                Assert.Empty(c.inPropConns);
                Assert.DoesNotContain(cb, pd.programNodesControl.Controls.Cast<Control>());
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void CutAndPasteKeepOnlyTheWiresBetweenPastedNodesUnderNewIds()
        {
            var form = Ui.Open(out var pd);
            try
            {
                // b sits 100 to the right of a and 120 below it, and the paste must keep that
                // offset.
                Node a = Ui.Place(pd, "AsString", 100, 80), b = Ui.Place(pd, "AsString", 200, 200), c = Ui.Place(pd, "AsString", 100, 320);
                Ui.Wire(a, "ValueString", b, "Value");
                Ui.Wire(b, "ValueString", c, "Value");
                Ui.Click(a);
                Ui.Click(b, ctrl: true);
                Win.Click(pd, "cutBarButtonItem"); // no question asked
                // Cutting a and b also drops the wire from b to c, because c is not cut.
                Assert.Equal(new[] { c }, pd.program.nodes.Values);
                Assert.Empty(pd.program.connections);
                Assert.Empty(c.inPropConns);

                // A click on empty canvas sets the paste point to (400,300).
                Ui.Mouse(pd.programNodesControl, "OnMouseDown", MouseButtons.Left, new Point(400, 300));
                Ui.Mouse(pd.programNodesControl, "OnMouseUp", MouseButtons.Left, new Point(400, 300));
                Win.Click(pd, "pasteBarButtonItem");
                Node a2 = pd.SelectedNodes[0], b2 = pd.SelectedNodes[1];
                // The pasted copies get the ids 3 and 4, not the ids of the cut nodes.
                Assert.Equal(new[] { 3, 4 }, new[] { a2.id, b2.id });
                Assert.Equal(new Point(400, 300), Ui.Ctl(a2).Location); // the copied group's corner at the paste point
                // Offsets inside the group are kept; both nodes are AsString and the same size, so
                // b2 lands 100 right of a2 and 120 below it, at (500,420).
                Assert.Equal(new Point(400 + 100, 300 + 120), Ui.Ctl(b2).Location);
                var wire = (NodeConnectionProperty)pd.program.connections.Values.Single();
                Assert.Equal(2, wire.id);
                Assert.Same(a2, wire.source);
                Assert.Same(b2, wire.target);
                // Only the wire from a to b comes back with the paste; the cut wire from b to c is
                // not restored, so c stays unconnected.
                Assert.Empty(c.inPropConns);
                // Setting a2's Value flows through the new wire, and b2 reads 7 as the string 7.
                Canvas.Set(a2, "Value", 7);
                Assert.Equal("7", Canvas.Get(b2, "ValueString"));
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void EditConnectionsDragsAWireHandle()
        {
            var form = Ui.Open(out var pd);
            try
            {
                Node a = Ui.Place(pd, "AsString", 100, 80), b = Ui.Place(pd, "AsString", 300, 300);
                Ui.Wire(a, "ValueString", b, "Value");
                // The check item turns on editMoveEnabled, which is what lets wire handles be
                // dragged.
                Win.Click(pd, "editEnabledBarCheckItem");
                Assert.True(pd.editMoveEnabled);
                pd.programNodesControl.Refresh(); // draws the handles of the selected node's wires
                var wire = (NodeConnectionProperty)pd.program.connections.Values.Single();
                // Aims 6 pixels inside the handle's rectangle from its corner; the drag then moves
                // the handle point by the same (30,-20) as the pointer.
                Point h = wire.sourceHandleRect.Location, old = wire.sourceHandlePoint;
                h.Offset(6, 6);
                Ui.Mouse(pd.programNodesControl, "OnMouseMove", MouseButtons.None, h);
                Ui.Drag(pd.programNodesControl, MouseButtons.Left, h, new Point(h.X + 30, h.Y - 20));
                Assert.Equal(new Point(old.X + 30, old.Y - 20), wire.sourceHandlePoint);
                // Dragging a handle leaves the selection as it was, with b, the last node placed,
                // as the only selected node.
                Assert.Same(b, pd.SelectedNodes.Single());
            }
            finally { Ui.Close(form); }
        }

        [Fact]
        public void RightDragScrollsTheCanvasAndHomeScrollsBack()
        {
            var form = Ui.Open(out var pd);
            try
            {
                var canvas = pd.programNodesControl;
                // Moving the pointer 100 left and 50 up scrolls the view by 100 and 50; WinForms
                // reports these scrolled distances in AutoScrollPosition as negative values.
                Ui.Drag(canvas, MouseButtons.Right, new Point(400, 300), new Point(300, 250));
                Assert.Equal(new Point(-100, -50), canvas.AutoScrollPosition);
                Ui.Key(canvas, Keys.Home);
                Assert.Equal(Point.Empty, canvas.AutoScrollPosition);
            }
            finally { Ui.Close(form); }
        }

        /// <summary>The editor service of the property grid: shows the dialog, picks the last program and presses OK.</summary>
        class EditorService : ITypeDescriptorContext, IWindowsFormsEditorService
        {
            /// <summary>
            /// Returned through ITypeDescriptorContext.Instance; the test sets it to the Program
            /// node.
            /// </summary>
            internal object instance;
            internal List<string> listed = new List<string>();

            /// <summary>
            /// The Shown handler records the listed program names, selects the last one and presses
            /// the accept button, so the modal ShowDialog returns without any user input.
            /// </summary>
            public DialogResult ShowDialog(Form dialog)
            {
                dialog.Shown += delegate
                {
                    var list = App.Get<ListBox>(dialog, "programsListBox");
                    listed.AddRange(list.Items.Cast<object>().Select(i => i.ToString()));
                    list.SelectedIndex = list.Items.Count - 1;
                    dialog.AcceptButton.PerformClick();
                };
                return dialog.ShowDialog();
            }

            /// <summary>
            /// Only the editor service is provided; a request for any other service gets null.
            /// </summary>
            public object GetService(Type t) { return t == typeof(IWindowsFormsEditorService) ? this : null; }
            public object Instance { get { return instance; } }
            public IContainer Container { get { return null; } }
            public PropertyDescriptor PropertyDescriptor { get { return null; } }
            /// <summary>
            /// Always allows the change; the remaining context members return empty values.
            /// </summary>
            public bool OnComponentChanging() { return true; }
            public void OnComponentChanged() { }
            public void CloseDropDown() { }
            public void DropDownControl(Control control) { }
        }

        [Fact]
        public void PropertiesPanelEditsTheNodeAndPicksTheProgramOfAProgramNode()
        {
            var form = Ui.Open(out var pd);
            try
            {
                Node r = Ui.Place(pd, "SplitReplace", 200, 200);
                var grid = form.nodePropertyGridControl;
                // Placing a node selects it, so the grid shows that node.
                Assert.Same(r, grid.SelectedObject);
                // Search is looked up among the siblings of the selected grid row; SetValue is
                // called by reflection with its by-ref error-text parameter.
                GridItem search = grid.SelectedGridItem.Parent.GridItems["Search"];
                search.GetType().GetMethod("SetValue", new[] { typeof(object), typeof(string).MakeByRefType() })
                    .Invoke(search, new object[] { "x", null });
                Assert.Equal("x", Canvas.Get(r, "Search"));

                Node pn = Ui.Place(pd, "Program", 200, 350);
                // A second program is added before the editor runs, so the dialog lists two
                // programs.
                Win.Click(((ProjectXtraForm)form.ActiveMdiChild).projectDesignerControl, "addProgramBarButtonItem");
                var service = new EditorService { instance = pn };
                // EditValue gets the service as both the context and the provider; because the
                // dialog picks the last program, the returned id is the second program's ID.
                object id = new ProgramIDPropertyEditor().EditValue(service, service, Canvas.Get(pn, "ProgramID"));
                Assert.Equal(new[] { "Program 1", "Program 2" }, service.listed);
                Assert.Equal(pd.program.project.Programs[1].ID, id);
            }
            finally { Ui.Close(form); }
        }
    }
}
