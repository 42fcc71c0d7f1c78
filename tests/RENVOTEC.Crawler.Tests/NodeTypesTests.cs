/*
 * Drives node types in the program designer as a user does, and checks how values travel along
 * wires. Canvas either builds a one-program project in a designer on its own shown form or wraps a
 * designer already open in the main window. Place double-clicks the canvas and picks a type in the
 * node picker. Wire sets the source pin and simulates a mouse move and release over an input pin.
 * The static Set and Get reach node properties by reflection. Each test places and wires nodes,
 * then sets values at the sources and reads what arrives downstream.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RENVOTEC.Crawler.API;
using RENVOTEC.Crawler.API.Designers.Controls;
using RENVOTEC.Crawler.API.Model;
using RENVOTEC.Crawler.Forms;
using RENVOTEC.Crawler.Forms.Edit;
using Xunit;
using ModelProgram = RENVOTEC.Crawler.API.Model.Program;

namespace RENVOTEC.Crawler.Tests
{
    /// <summary>
    /// A program open in its designer on a shown form; nodes are placed with the picker and wired pin to pin, as a user does.
    /// </summary>
    sealed class Canvas : IDisposable
    {
        /// <summary>
        /// Place looks a type up under the name as given first, then with this prefix.
        /// "Values.StringNode" then finds the type under the plugins namespace.
        /// </summary>
        const string Ns = "RENVOTEC.Crawler.API.Plugins.";
        /// <summary>
        /// Stays null when Canvas wraps a designer passed in. Dispose then leaves that window to
        /// its owner, and Reopen, which adds to this form, needs a Canvas that built its own form.
        /// </summary>
        readonly Form form;
        internal ProgramDesignerControl designer;
        /// <summary>
        /// Counts the nodes placed at default positions and lays them out three to a row.
        /// </summary>
        int slot;

        internal Canvas(ProgramDesignerControl designer = null)
        {
            if (designer == null)
            {
                string dir = App.Dir; // sets the program up
                var project = new Project();
                var program = new ModelProgram(project) { id = project.GetNewProgramID() };
                project.programs.Add(program);
                designer = new ProgramDesignerControl(program) { Dock = DockStyle.Fill };
                // A large shown form gives the designer real bounds, so node controls and pins
                // have positions that mouse events can hit.
                form = new Form { Size = new Size(1000, 1000) };
                form.Controls.Add(designer);
                form.Show();
                Application.DoEvents();
            }
            this.designer = designer;
        }

        /// <summary>Double-clicks the canvas, picks the type in the node picker and returns the placed node.</summary>
        internal Node Place(string type, int x = 0, int y = 0)
        {
            // If both lookups fail, info stays null and Place throws at info.Name.
            NodeInfo info = PluginManager.Current.FindNodeInfo(type) ?? PluginManager.Current.FindNodeInfo(Ns + type);
            // A given x above zero is used with y. Otherwise the slot chooses the cell: slot 4
            // gives column 4 % 3 = 1 and row 4 / 3 = 1, that is (460, 190). A zero x ignores y.
            Point at = x > 0 ? new Point(x, y) : new Point(160 + slot % 3 * 300, 70 + slot / 3 * 120);
            slot++;
            // Raises the private double-click handler with a left-button double-click at the
            // point, which opens the node picker there.
            typeof(ProgramDesignerControl).GetMethod("programNodesControl_MouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(designer, new object[] { designer.programNodesControl, new MouseEventArgs(MouseButtons.Left, 2, at.X, at.Y, 0) });
            var pick = designer.nodeTypePickUserControl;
            // The filter can leave several types sharing a matching name, so focus steps down
            // until the focused row holds this same NodeInfo object.
            pick.filterTextEdit.Text = info.Name;
            while (pick.nodesTreeList.FocusedNode.GetValue("NodeInfo") != info)
                pick.nodesTreeList.MoveNextVisible();
            pick.OnDoNodeSelect(); // Enter in the filter
            // A placed node is left as the only selection, so Single both returns it and fails if
            // the selection holds anything else.
            return designer.SelectedNodes.Single();
        }

        /// <summary>Drags a wire from an output pin and releases it on an input pin; false when the designer refuses it.</summary>
        internal bool Wire(Node source, string output, Node target, string input)
        {
            var tc = (NodeDesignerControl)target.Designer.Control;
            // Setting connSourcePin stands for a drag that started on the named output pin.
            designer.connSourcePin = ((NodeDesignerControl)source.Designer.Control).FindOutDesignerPin(output);
            Rectangle r = tc.FindInDesignerPin(input).pinRect;
            // The input pin's rectangle is relative to its node control, so the control's Left and
            // Top are added to reach canvas coordinates. A control at (160, 70) with pinRect (0,
            // 20, 10, 10) gives (165, 95).
            var e = new MouseEventArgs(MouseButtons.Left, 1, tc.Left + r.X + r.Width / 2, tc.Top + r.Y + r.Height / 2, 0);
            // Moving before releasing lets the designer find the pin under the pointer, as it
            // would during a drag. The release then completes the connection.
            designer.NodesControlMouseMove(e);
            designer.NodesControlMouseUp(e);
            // Clearing the source pin keeps later mouse events from continuing this drag.
            designer.connSourcePin = null;
            // True only when the target's input now records this source. A refused wire, or an
            // input still fed by another node, gives false.
            return target.inPropConns.ContainsKey(input) && target.inPropConns[input].source == source;
        }

        /// <summary>Closes the program's designer and opens it again, as its tab is.</summary>
        internal void Reopen()
        {
            ModelProgram program = designer.program;
            // Disposing the designer and building a new one from the same program rebuilds every
            // node control from the model. Pin types are then read as the designer computes them
            // on opening.
            designer.Dispose();
            designer = new ProgramDesignerControl(program) { Dock = DockStyle.Fill };
            form.Controls.Add(designer);
        }

        public void Dispose()
        {
            if (form != null)
            {
                form.Close();
                form.Dispose();
            }
        }

        /// <summary>Sets a property as the Properties panel (or a wire) does.</summary>
        internal static void Set(Node n, string name, object value)
        {
            PropertyInfo p = n.GetType().GetProperty(name);
            // Enum properties are given as names and parsed. Any other value is assigned as it is,
            // so it must already have the property's type, for example 2.5f for a float. The
            // setter is what pushes the value along the node's wires.
            p.SetValue(n, p.PropertyType.IsEnum ? Enum.Parse(p.PropertyType, (string)value) : value);
        }

        internal static object Get(Node n, string name)
        {
            return n.GetType().GetProperty(name).GetValue(n);
        }
    }

    public class NodeTypesTests
    {
        /// <summary>
        /// Compares the main window's node list with the plugin manager's categories and places
        /// every type in the window's own designer.
        /// </summary>
        [Fact]
        public void EveryNodeTypeIsListedUnderItsCategoryAndIsPlacedWithItsPins()
        {
            App.Clean();
            using (var form = new MainXtraForm())
            {
                Program.mainForm = form;
                form.Show();
                Application.DoEvents();
                try
                {
                    var listed = form.nodesTreeList.Nodes.SelectMany(c => c.Nodes.Select(n => (NodeInfo)n.GetValue("NodeInfo"))
                        .Select(i => (string)c.GetValue("Name") + "/" + i.NodeType.FullName)).ToList();
                    var types = PluginManager.Current.GetCategoryNames().SelectMany(c => PluginManager.Current.GetCategoryTypes(c).Values
                        .Select(i => c + "/" + i.NodeType.FullName)).ToList();
                    Assert.Equal(30, types.Count); // jobs 13 to 17
                    // Sorting both "category/full name" lists makes the order irrelevant, but a
                    // missing, extra or duplicated entry still fails.
                    Assert.Equal(types.OrderBy(s => s), listed.OrderBy(s => s));
                    Assert.Contains("Core/RENVOTEC.Crawler.API.Model.Core.ProgramNode", listed);

                    var pf = (ProjectXtraForm)form.ActiveMdiChild;
                    // Wraps the designer already open in the main window, so this Canvas owns no
                    // form and its Dispose closes nothing.
                    var canvas = new Canvas((ProgramDesignerControl)pf.pagesXtraTabControl.SelectedTabPage.Controls[0]);
                    foreach (string t in types)
                    {
                        // Strips the category before the slash, so the full type name is found by
                        // the first lookup.
                        Node n = canvas.Place(t.Substring(t.IndexOf('/') + 1));
                        var c = (NodeDesignerControl)n.Designer.Control;
                        Assert.Same(canvas.designer.programNodesControl, c.Parent);
                        var pins = c.pinsInput.Concat(c.pinsOutput).ToList();
                        if (n.Name != "List Item") // the vendor's List Item has no pin
                            Assert.NotEmpty(pins);
                        // Pin positions and inner control bounds are both relative to the node
                        // control, so they are compared directly.
                        Assert.All(pins, p => // no inner control (a value editor, the browser) covers a pin
                            Assert.DoesNotContain(c.Controls.Cast<Control>(), inner => inner.Bounds.Contains(p.pos)));
                    }
                }
                finally
                {
                    form.Close(); // before Dispose, which fails on a window that was not closed
                }
            }
            App.Clean();
        }

        /// <summary>
        /// Wires an integer through AsString and String into Text. It checks colours on wiring,
        /// that values pass down on each Set, and that a second wire into the same input replaces
        /// the first.
        /// </summary>
        [Fact]
        public void NumbersFlowThroughAsStringIntoStringAndText()
        {
            using (var c = new Canvas())
            {
                Node integer = c.Place("Values.NumberIntNode"), single = c.Place("Values.NumberFloatNode");
                Node asString = c.Place("Values.AsStringNode"), str = c.Place("Values.StringNode"), text = c.Place("Values.TextNodeBase");
                Assert.True(c.Wire(integer, "Value", asString, "Value"));
                Assert.True(c.Wire(asString, "ValueString", str, "Value"));
                Assert.True(c.Wire(str, "Value", text, "Value"));
                var memo = App.Get<TextBox>(App.Get<object>(text, "valControl"), "valueMemoEdit"); // a wired value shows light on grey
                Assert.Equal(Color.White, memo.ForeColor);
                Assert.NotEqual(Color.White, memo.BackColor);
                // Text already shows "0" before any Set, so the integer's default value is pushed
                // through the chain when it is wired.
                Assert.Equal("0", Canvas.Get(text, "Value"));
                Canvas.Set(integer, "Value", 42);
                Assert.Equal("42", Canvas.Get(str, "Value"));
                Assert.Equal("42", Canvas.Get(text, "Value"));

                Assert.True(c.Wire(single, "Value", asString, "Value")); // replaces the wire from the integer
                Canvas.Set(single, "Value", 2.5f);
                Assert.Equal("2.5", Canvas.Get(text, "Value"));
                Canvas.Set(integer, "Value", 7);
                // After the float's wire replaced the integer's, changing the integer no longer
                // reaches AsString.
                Assert.Equal("2.5", Canvas.Get(asString, "ValueString"));
                // A null input to AsString arrives downstream as an empty string.
                Canvas.Set(asString, "Value", null);
                Assert.Equal("", Canvas.Get(str, "Value"));

                Node number = c.Place("Values.NumberIntNode");
                Assert.True(c.Wire(integer, "Value", number, "Value"));
                var spin = App.Get<TextBox>(App.Get<object>(number, "valControl"), "valueSpinEdit");
                Assert.Equal(Color.White, spin.ForeColor);
                Ui.Unwire(text, "Value", output: false); // an unwired value shows dark on white again
                Ui.Unwire(number, "Value", output: false);
                Assert.Equal(Color.White, memo.BackColor);
                Assert.NotEqual(Color.White, memo.ForeColor);
                Assert.Equal(Color.White, spin.BackColor);
                Assert.NotEqual(Color.White, spin.ForeColor);
            }
        }

        /// <summary>
        /// Uses two boolean change events, one wired to Up and one to Down, on a counter from Min 0
        /// to Max 2.
        /// </summary>
        [Fact]
        public void CounterCountsRisingEdgesUpAndDownAndWraps()
        {
            using (var c = new Canvas())
            {
                Node up = c.Place("Events.ChangeBooleanValue"), down = c.Place("Events.ChangeBooleanValue");
                Node counter = c.Place("Values.CounterNode");
                Assert.True(c.Wire(up, "OnChange", counter, "Up"));
                Assert.True(c.Wire(down, "OnChange", counter, "Down"));
                Canvas.Set(counter, "Max", 2);
                Action<Node, bool> pulse = (n, v) => Canvas.Set(n, "Value", v);
                pulse(up, true);
                pulse(up, true); // TrueOnly: no second rising edge
                Assert.Equal(1, Canvas.Get(counter, "Current"));
                pulse(up, false);
                pulse(up, true);
                pulse(up, false);
                pulse(up, true);
                Assert.Equal(0, Canvas.Get(counter, "Current")); // 1, 2, wrap to Min
                // Counting down from Min wraps to Max.
                pulse(down, true);
                Assert.Equal(2, Canvas.Get(counter, "Current")); // wrap to Max
                pulse(down, false);
                pulse(down, true);
                Assert.Equal(1, Canvas.Get(counter, "Current"));
                // With TrueOnly off, the change of up from true to false also fires, so the
                // counter goes from 1 to 2.
                Canvas.Set(up, "TrueOnly", false);
                pulse(up, false);
                Assert.Equal(2, Canvas.Get(counter, "Current"));
                // Reset returns Current to Min. After Min is raised to 1, Reset gives 1.
                Canvas.Set(counter, "Reset", true);
                Assert.Equal(0, Canvas.Get(counter, "Current"));
                Canvas.Set(counter, "Min", 1);
                Canvas.Set(counter, "Reset", true);
                Assert.Equal(1, Canvas.Get(counter, "Current"));
                // Down was true, so the false does not fire and the true is a new rising edge.
                // Counting down from Min 1 then wraps to Max 2.
                pulse(down, false);
                pulse(down, true);
                Assert.Equal(2, Canvas.Get(counter, "Current")); // wrap from Min to Max
            }
        }

        /// <summary>
        /// The toggle's result selects Value1 while off and Value2 while on, and String shows the
        /// switch's selected value.
        /// </summary>
        [Fact]
        public void ToggleDrivesSwitchBetweenItsTwoValues()
        {
            using (var c = new Canvas())
            {
                Node toggle = c.Place("Utils.ToggleNode"), sw = c.Place("Values.SwitchStringNode"), str = c.Place("Values.StringNode");
                Assert.True(c.Wire(toggle, "Result", sw, "Toggle"));
                Assert.True(c.Wire(sw, "Result", str, "Value"));
                Canvas.Set(sw, "Value1", "off");
                Assert.Equal("off", Canvas.Get(str, "Value"));
                // Value2 is not selected yet, so String stays at "off".
                Canvas.Set(sw, "Value2", "on");
                Assert.Equal("off", Canvas.Get(str, "Value"));
                // Every true pushed into Value flips the toggle and a false leaves it, as the
                // pushes at 519 and 520 show. Reset forces off and Set forces on.
                Func<string, bool, string> push = (pin, v) => { Canvas.Set(toggle, pin, v); return (string)Canvas.Get(str, "Value"); };
                Assert.Equal("on", push("Value", true));
                Assert.Equal("on", push("Value", false));
                Assert.Equal("off", push("Reset", true));
                Assert.Equal("on", push("Value", true)); // a toggle after Reset turns it on
                Assert.Equal("off", push("Value", true));
                Assert.Equal("on", push("Set", true));
                Assert.Equal("on", push("Value", false));
                Assert.Equal("off", push("Value", true)); // a toggle after Set turns it off
                // Changing the selected value shows at once, with no push from the toggle.
                Canvas.Set(sw, "Value1", "OFF");
                Assert.Equal("OFF", Canvas.Get(str, "Value"));
            }
        }

        /// <summary>
        /// Chains a source string through split, element selection by index and AsString into two
        /// replacers, and traces each index and source change to the result.
        /// </summary>
        [Fact]
        public void SplitGetAndSplitReplaceFollowTheSource()
        {
            using (var c = new Canvas())
            {
                Node src = c.Place("Values.StringNode"), split = c.Place("Values.Strings.StringSplitNode"), index = c.Place("Values.NumberIntNode");
                Node get = c.Place("Values.Lists.GetElementNode"), asString = c.Place("Values.AsStringNode");
                Node replace = c.Place("Values.Strings.StringReplaceNode"), plain = c.Place("Values.Strings.StringReplaceNode");
                Canvas.Set(split, "By", ",");
                Canvas.Set(replace, "Search", "b");
                Canvas.Set(replace, "Replace", "B");
                Assert.True(c.Wire(src, "Value", split, "Value"));
                Assert.True(c.Wire(split, "Values", get, "List"));
                Assert.True(c.Wire(index, "Value", get, "Index"));
                Assert.True(c.Wire(get, "Element", asString, "Value"));
                Assert.True(c.Wire(asString, "ValueString", replace, "Source"));
                // With an empty Search, this replacer returns its source unchanged.
                Assert.True(c.Wire(asString, "ValueString", plain, "Source")); // its Search is still empty
                Canvas.Set(src, "Value", "a,b,c");
                Assert.Equal(new[] { "a", "b", "c" }, Canvas.Get(split, "Values"));
                // The default index 0 picks "a", which contains no "b".
                Assert.Equal("a", Canvas.Get(replace, "Result"));
                Assert.Equal("a", Canvas.Get(plain, "Result"));
                Canvas.Set(index, "Value", 1);
                Assert.Equal("B", Canvas.Get(replace, "Result"));
                // Split by "," gives "xbx;y" and "zb". Index 1 picks "zb", which becomes "zB".
                Canvas.Set(src, "Value", "xbx;y,zb");
                Assert.Equal("zB", Canvas.Get(replace, "Result"));
                Canvas.Set(index, "Value", 2); // wraps to 0
                Assert.Equal(0, Canvas.Get(get, "Index"));
                Assert.Equal("xBx;y", Canvas.Get(replace, "Result"));
                // With two elements, index 5 becomes 5 % 2 = 1 and picks "zb" again.
                Canvas.Set(index, "Value", 5);
                Assert.Equal("zB", Canvas.Get(replace, "Result"));
                // A negative index gives no element, and AsString turns that null into an empty
                // source.
                Canvas.Set(index, "Value", -1);
                Assert.Null(Canvas.Get(get, "Element"));
                Assert.Equal("", Canvas.Get(replace, "Result"));
                Canvas.Set(index, "Value", 0);
                // Splitting an empty string gives one empty element, not an empty list.
                Canvas.Set(src, "Value", "");
                Assert.Equal(new[] { "" }, Canvas.Get(split, "Values"));
                Assert.Equal("", Canvas.Get(replace, "Result"));
                Canvas.Set(replace, "Source", null); // as a wire from a missing attribute gives
                Assert.Null(Canvas.Get(replace, "Result"));
            }
        }

        [Fact]
        public void SetPutsItsItemIntoTheWiredListAndGetReadsIt()
        {
            using (var c = new Canvas())
            {
                // ListTestNode has no category prefix and is found by the first lookup.
                Node lists = c.Place("ListTestNode"), number = c.Place("Values.NumberIntNode");
                Node set = c.Place("Values.Lists.SetElementNode"), get = c.Place("Values.Lists.GetElementNode");
                Assert.True(c.Wire(lists, "IntTest", set, "List"));
                // The setter's item type follows the element type of the list wired into it.
                Assert.Equal(typeof(int), Canvas.Get(set, "ListItemType"));
                Assert.True(c.Wire(set, "List", get, "List"));
                Assert.True(c.Wire(number, "Value", set, "Item"));
                Canvas.Set(get, "Index", 5);
                var list = (IList)Canvas.Get(set, "List");
                Assert.Equal(new[] { 3, 5, 6, 3, 1, 0 }, list.Cast<int>());
                // Get receives the very list that Set changes in place, so writes through Set are
                // seen by Get without a copy.
                Assert.Same(list, Canvas.Get(get, "List"));
                Canvas.Set(number, "Value", 7);
                Assert.Equal(new[] { 3, 5, 6, 3, 1, 7 }, list.Cast<int>()); // the new item replaces the old one
                Assert.Equal(7, Canvas.Get(get, "Element"));
                Assert.False(c.Wire(lists, "StrList", number, "Value")); // a list is no integer
                Node split = c.Place("Values.Strings.StringSplitNode"), setArray = c.Place("Values.Lists.SetElementNode");
                Assert.True(c.Wire(split, "Values", setArray, "List"));
                // A string array from the split gives string as the item type.
                Assert.Equal(typeof(string), Canvas.Get(setArray, "ListItemType"));
                c.Reopen();
                // After reopening, Element takes its pin type from the wired list's item type, int
                // here. A non-generic ArrayList gives object.
                Assert.Equal(typeof(int), ((NodeDesignerControl)get.Designer.Control).FindOutDesignerPin("Element").PinType);
                Canvas.Set(get, "List", new ArrayList { 4, 5 }); // as a wire from a non-generic list gives
                c.Reopen();
                Assert.Equal(typeof(object), ((NodeDesignerControl)get.Designer.Control).FindOutDesignerPin("Element").PinType);
            }
        }

        /// <summary>
        /// Feeds a switch, a float and a string into the four change event types and counts their
        /// OnChange pulses with counters from Min 0 to Max 100.
        /// </summary>
        [Fact]
        public void ChangeNodesFireOncePerChange()
        {
            using (var c = new Canvas())
            {
                Node sw = c.Place("Values.SwitchIntNode"), single = c.Place("Values.NumberFloatNode"), str = c.Place("Values.StringNode");
                Node[] change = { c.Place("Events.ChangeValueNode"), c.Place("Events.ChangeIntNode"), c.Place("Events.ChangeFloatNode"), c.Place("Events.ChangeStringNode") };
                Node[] count = change.Select(ch => c.Place("Values.CounterNode")).ToArray();
                for (int i = 0; i < 4; i++)
                {
                    Assert.True(c.Wire(change[i], "OnChange", count[i], "Up")); // counts the push on wiring, from Max 0 to Min 0
                    Canvas.Set(count[i], "Max", 100);
                }
                Assert.True(c.Wire(sw, "Result", change[0], "Value"));
                Assert.True(c.Wire(sw, "Result", change[1], "Value"));
                Assert.True(c.Wire(single, "Value", change[2], "Value"));
                Assert.True(c.Wire(str, "Value", change[3], "Value"));
                Func<int[]> fired = () => count.Select(n => (int)Canvas.Get(n, "Current")).ToArray();
                Assert.Equal(new[] { 1, 0, 0, 1 }, fired()); // the first values on wiring: 0 is new to Value, "test" to String

                Canvas.Set(sw, "Value1", 5); // the switch pushes its result twice
                Canvas.Set(single, "Value", 0.5f);
                Canvas.Set(str, "Value", "x");
                Canvas.Set(str, "Value", "x");
                // Each change node fired once for its new value. The switch's double push counted
                // once, and the repeated "x" did not fire again.
                Assert.Equal(new[] { 2, 1, 1, 2 }, fired());
                // Value2 is not selected, so only the Toggle fires. It moves the switch to 6, and
                // both value change nodes count. The repeated 0.5 and the new "y" add 0 and 1.
                Canvas.Set(sw, "Value2", 6);
                Canvas.Set(sw, "Toggle", true);
                Canvas.Set(single, "Value", 0.5f);
                Canvas.Set(str, "Value", "y");
                Assert.Equal(new[] { 3, 2, 1, 3 }, fired());
                foreach (string v in new[] { null, null, "y" }) // as a wire from a missing attribute gives
                    Canvas.Set(change[3], "Value", v);
                // The first null differs from "y" and fires, the second null repeats it and does
                // not, and "y" fires again. That takes the count from 3 to 5.
                Assert.Equal(new[] { 3, 2, 1, 5 }, fired());
            }
        }
    }
}
