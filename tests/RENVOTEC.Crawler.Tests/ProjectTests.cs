/*
 * Drives projects the way the user does: programs and scripts are added through the explorer's bar
 * items, and nodes are created from the plugin registry and wired as the designer wires them. One
 * test builds a project several times and checks which compiler results replace the stored
 * assembly and what reaches the log. The other saves a project, loads it and compares programs,
 * nodes, wires, scripts and the built assembly. It then renames pins in the saved file to check
 * that such wires are dropped on load.
 */
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevExpress.XtraBars;
using DevExpress.XtraTreeList;
using RENVOTEC.Crawler.API;
using RENVOTEC.Crawler.API.Designers.Controls;
using RENVOTEC.Crawler.API.Model;
using Xunit;
using ApiProgram = RENVOTEC.Crawler.API.Model.Program;

namespace RENVOTEC.Crawler.Tests
{
    public class ProjectTests
    {
        /// <summary>
        /// The smallest valid script, a ProgramScript subclass with the constructor that takes the
        /// Program; the tests replace S1 with S2 to get a second, distinct class.
        /// </summary>
        internal const string Script = "using RENVOTEC.Crawler.API.Model;\npublic class S1 : ProgramScript\n{\n    public S1(Program p) : base(p) { }\n}\n";

        /// <summary>Adds programs and scripts through the explorer's Add menu, as the user does.</summary>
        internal static ProjectItem Add(ProjectDesignerControl pdc, string bar)
        {
            var tree = App.Get<TreeList>(pdc, "explorerTreeList");
            // The root node is focused so that the Add item places the new item directly under the
            // project root.
            tree.FocusedNode = tree.Nodes[0];
            // The count taken before the click is the index of the new item, which assumes the
            // item is appended at the end of the root's items.
            int n = pdc.Project.RootProjectItem.Items.Count;
            App.Get<BarItem>(pdc, bar).PerformClick();
            return pdc.Project.RootProjectItem.Items[n];
        }

        internal static Node AddNode(ApiProgram prog, string type, int x)
        {
            // type is given relative to RENVOTEC.Crawler.API, for example
            // "Plugins.Values.AsStringNode". The node type must have a public constructor taking a
            // Program, or GetConstructor returns null and the call fails.
            var info = PluginManager.Current.FindNodeInfo("RENVOTEC.Crawler.API." + type);
            var n = (Node)info.NodeType.GetConstructor(new[] { typeof(ApiProgram) }).Invoke(new object[] { prog });
            // IDs come from the program, so nodes added in order get 0, 1, 2…; the wire check and
            // the nodes[2] lookup in the round-trip test rely on this.
            n.id = prog.GetNewNodeID();
            // Only x varies between nodes; y is fixed at 20. The saved and loaded bounds are
            // compared later.
            n.designerData.bounds.Location = new System.Drawing.Point(x, 20);
            prog.nodes.Add(n.id, n);
            return n;
        }

        /// <summary>Wires src.srcProp to dst.dstProp as ProgramDesignerControl does on the mouse-up over a pin.</summary>
        internal static void Wire(ApiProgram prog, Node src, string srcProp, Node dst, string dstProp)
        {
            var c = new NodeConnectionProperty(prog, src, dst, src.GetType().GetProperty(srcProp), dst.GetType().GetProperty(dstProp));
            c.id = prog.GetNewConnectionID();
            prog.connections.Add(c.id, c);
            // A source pin can feed several wires, which are kept per property in a dictionary
            // sorted by connection ID and created on the pin's first wire.
            if (!src.outPropConns.ContainsKey(srcProp)) src.outPropConns.Add(srcProp, new SortedDictionary<int, NodeConnectionProperty>());
            src.outPropConns[srcProp].Add(c.id, c);
            // A target pin takes a single wire, so any wire already on it is disconnected before
            // the new one is stored.
            dst.DisconnectInProperty(dstProp);
            dst.inPropConns.Add(dstProp, c);
            dst.OnInputPinConnected(dstProp);
            // Update runs last, once both nodes and the program hold the new connection.
            c.Update();
        }

        /// <summary>Receives the project's events; a MarshalByRefObject as the program's forms are (a build rebuilds the AppDomain).</summary>
        class Sink : System.MarshalByRefObject
        {
            /// <summary>
            /// Entries read "type:message", with ":program name" appended when the event names a
            /// program, as in the expected "warn:run:&lt;name&gt;".
            /// </summary>
            internal List<string> log = new List<string>();
            /// <summary>
            /// Keeps only the most recent compile result, since each build replaces it.
            /// </summary>
            internal ProjectCompilerResultEventArgs result;
            internal void OnLog(object s, ProjectLogMessageEventArgs e) => log.Add(e.Type + ":" + e.Message + (e.Program == null ? "" : ":" + e.Program.Name));
            internal void OnResult(object s, ProjectCompilerResultEventArgs e) => result = e;
        }

        [Fact]
        public void BuildNamesTheScriptOfEachErrorAndStoresOnlyACleanAssembly()
        {
            string bin = App.Dir + "ProjectsBin"; // sets the program up
            using (var project = new Project())
            {
                // The designer control is needed only to add items as the user does, and is
                // disposed before any build.
                using (var pdc = new ProjectDesignerControl { Project = project })
                {
                    Add(pdc, "addProgramBarButtonItem");
                    Add(pdc, "addScriptBarButtonItem").data = Script;
                    Add(pdc, "addScriptBarButtonItem").data = Script.Replace("S1", "S2");
                }
                var sink = new Sink();
                project.LogMessage += sink.OnLog;
                project.Compiler.CompileResult += sink.OnResult;
                // One program and two valid scripts must build without errors and store assembly
                // bytes in the project.
                project.Compiler.BuildProject();
                byte[] good = project.assemblyData;
                Assert.NotEmpty(good);
                Assert.Empty(sink.result.CompilerResults.Errors);

                List<ProjectItem> scripts = project.GetProjectItemsOfType(ProjectItem.ProjectItemType.Script);
                // An unused local is only a warning, so the build counts as clean and a new
                // assembly must replace the stored one.
                scripts[1].data = "class B\n{\n    void M() { int x; }\n}"; // a warning leaves the build clean
                project.Compiler.BuildProject();
                var err = (CompilerError)Assert.Single(sink.result.CompilerResults.Errors);
                Assert.Equal("1:3:20", err.FileName + ":" + err.Line + ":" + err.Column); // FileName: the script's index
                // ProjectItems is indexed like the FileName, so index 1 leads back to the second
                // script item.
                Assert.Same(scripts[1], sink.result.ProjectItems[1]);
                Assert.NotSame(good, project.assemblyData);
                good = project.assemblyData;
                scripts[1].data = "class B\n{\n    string M() { return 1; }\n}"; // an error fails the build (and mcs writes no symbols)
                project.Compiler.BuildProject();
                Assert.True(sink.result.CompilerResults.Errors.HasErrors);
                // A failed build must leave the earlier assembly array in place, the same
                // instance.
                Assert.Same(good, project.assemblyData);
                Assert.Empty(Directory.GetFiles(bin)); // nor the builds' files

                // A program's log call must come out of the project's LogMessage with the program
                // attached.
                project.Programs[0].Log("run", "warn");
                // The first two build messages belong to the first build: its start and its
                // success.
                Assert.Equal(new[] { "info:Project build started...", "info:Project build succeded..." },
                    sink.log.Where(m => m.Contains("build")).Take(2));
                // Only the first two builds succeed, and the failed third adds no success message.
                Assert.Equal(2, sink.log.Count(m => m.Contains("succeded")));
                Assert.Equal("warn:run:" + project.Programs[0].Name, sink.log.Last());
            }
        }

        /// <summary>
        /// Reads a public property by name through reflection, since the plugin node types are only
        /// known at run time.
        /// </summary>
        static object Prop(Node n, string name) => n.GetType().GetProperty(name).GetValue(n);

        [Fact]
        public void SavedProjectLoadsWithTheSameProgramsNodesWiresAndBuilds()
        {
            string file = App.Dir + "roundtrip.pxcproj";
            var project = new Project { Name = "RT" };
            using (var pdc = new ProjectDesignerControl { Project = project })
            {
                Add(pdc, "addProgramBarButtonItem");
                Add(pdc, "addProgramBarButtonItem");
                Add(pdc, "addScriptBarButtonItem").data = Script;
            }
            ApiProgram p1 = project.Programs[0];
            Node asStr = AddNode(p1, "Plugins.Values.AsStringNode", 10);
            Node sw = AddNode(p1, "Plugins.Values.SwitchStringNode", 200);
            // ChangeBooleanValue goes in the second program; TrueOnly is set to false so that the
            // load has to carry that value over.
            Node change = AddNode(project.Programs[1], "Plugins.Events.ChangeBooleanValue", 30);
            change.GetType().GetProperty("TrueOnly").SetValue(change, false);
            ((API.Model.Core.ProgramNode)AddNode(p1, "Model.Core.ProgramNode", 400)).ProgramID = project.Programs[1].id;
            // Wired before Value is set; after the load the same wire is expected to pass new
            // values along.
            Wire(p1, asStr, "ValueString", sw, "Value1");
            asStr.GetType().GetProperty("Value").SetValue(asStr, "abc");
            project.SaveToFile(file);

            Project loaded = Project.LoadFromFile(file);
            // The whole XML must match first; the checks after it look at the rebuilt objects
            // themselves.
            Assert.Equal(project.GetXml(), loaded.GetXml());
            Assert.Equal("RT", loaded.Name);
            Assert.Equal(project.Programs.Select(p => p.id + p.Name), loaded.Programs.Select(p => p.id + p.Name));
            for (int i = 0; i < 2; i++)
            {
                var a = project.Programs[i].nodes.Values.ToList();
                var b = loaded.Programs[i].nodes.Values.ToList();
                // Each node is compared by type, ID, name and the string form of its bounds, per
                // program and in dictionary order.
                Assert.Equal(a.Select(n => n.GetType().FullName + n.id + n.Name + n.designerData.bounds),
                    b.Select(n => n.GetType().FullName + n.id + n.Name + n.designerData.bounds));
            }
            // The boxed false from the property must equal the saved false; a default value would
            // not pass.
            Assert.Equal(false, Prop(loaded.Programs[1].nodes[0], "TrueOnly"));
            var pn = (API.Model.Core.ProgramNode)loaded.Programs[0].nodes[2];
            Assert.Same(loaded.Programs[1], pn.myProgram); // ProgramID: found once its program is read
            ApiProgram l1 = loaded.Programs[0];
            var wire = (NodeConnectionProperty)Assert.Single(l1.connections.Values);
            // Source node 0, AsString, feeds its ValueString into Value1 of node 1, the Switch, as
            // wired before saving.
            Assert.Equal("0ValueString1Value1", "" + wire.source.id + wire.sourcePropInfo.Name + wire.target.id + wire.targetPropInfo.Name);
            // the wire is live again: a new value flows from AsString into the Switch
            l1.nodes[0].GetType().GetProperty("Value").SetValue(l1.nodes[0], "xyz");
            // The Switch's Result follows the new value, so the loaded wire works and is not just
            // present in the dictionaries.
            Assert.Equal("xyz", Prop(l1.nodes[1], "Result"));
            var items = loaded.GetProjectItemsOfType(ProjectItem.ProjectItemType.Script);
            Assert.Equal(Script, Assert.Single(items).data);
            // Root items keep the order they were added in: program, program, script. Item 1 must
            // point at the loaded second program, not a copy of it.
            Assert.Same(loaded.Programs[1], loaded.RootProjectItem.Items[1].ProjectObject);

            loaded.ExternalSettings = Program.sett; // as ProjectXtraForm does
            // The loaded project must build without errors and store an assembly.
            Assert.Empty(loaded.Compiler.BuildProject().Errors);
            Assert.NotEmpty(loaded.assemblyData);
            loaded.SaveToFile(file);
            using (Project again = Project.LoadFromFile(file))
                Assert.Equal(loaded.assemblyData, again.assemblyData);

            string saved = File.ReadAllText(file); // a wire to or from a property that its node no longer has is dropped
            // Each pass renames one end only: first the target pin, then the source pin, so both
            // ways of losing a property are covered.
            foreach (string pin in new[] { "targ_pname>Value1", "src_pname>ValueString" })
            {
                File.WriteAllText(file, saved.Replace(pin, pin + "Gone"));
                using (Project broken = Project.LoadFromFile(file))
                {
                    ApiProgram b1 = broken.Programs[0];
                    // The broken wire leaves no connection in the program and none on the Switch's
                    // inputs.
                    Assert.Empty(b1.connections);
                    Assert.Empty(b1.nodes[1].inPropConns);
                    b1.nodes[0].GetType().GetProperty("Value").SetValue(b1.nodes[0], "q");
                    // A new value no longer reaches the Switch's Result.
                    Assert.NotEqual("q", Prop(b1.nodes[1], "Result"));
                }
            }
            // Disposed by hand, since these projects outlive several using blocks; the file is
            // deleted last.
            project.Dispose();
            loaded.Dispose();
            File.Delete(file);
        }
    }
}
