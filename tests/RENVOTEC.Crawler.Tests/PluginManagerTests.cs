/*
 * Checks that a PluginManager built over a plugin folder sorts the node types it finds into
 * categories, and that more namespaces and single types can be registered beside them. It also
 * checks that a manager loaded into a project's AppDomain resolves the same types. Each test
 * builds its own PluginManager and restores PluginManager.Current in a finally block. The tests
 * expect a newly built manager to take over that shared Current, which the rest of the program
 * reads.
 */
using System;
using System.IO;
using System.Linq;
using RENVOTEC.Crawler.API;
using RENVOTEC.Crawler.API.Model;
using Xunit;

namespace RENVOTEC.Crawler.Tests
{
    public class PluginManagerTests
    {
        /// <summary>
        /// Its attribute names only the category "Uncategorized", yet the first test looks it up
        /// under "General" after registration.
        /// </summary>
        [NodeInfo("Uncategorized")]
        public class PlainNode : Node
        {
        }

        [Fact]
        public void InitializeRegistersThePluginNodeTypesByCategoryAndNamespacesAndTypesJoinThem()
        {
            // Captured before the new manager is built, so that the finally block can hand Current
            // back to the program's own manager.
            var main = App.Dir != null ? Program.plugMan : null;
            var pm = new PluginManager(App.Dir + "Plugins");
            try
            {
                pm.Initialize();
                // The expected order is alphabetical, and a dotted subcategory such as
                // "Values.Lists" is listed as a name of its own next to its parent.
                Assert.Equal(new[] { "Chrome", "Events", "General", "List", "Utils", "Values", "Values.Lists", "Values.Strings" }, pm.GetCategoryNames());
                var values = pm.GetCategoryTypes("Values");
                NodeInfo info = values["RENVOTEC.Crawler.API.Plugins.Values.AsStringNode"];
                Assert.Equal("AsString", info.Name);
                // FindNodeInfo searches every category by full type name and must return the very
                // NodeInfo held in the category, not an equal copy. GetCategoryTypes likewise
                // hands out the dictionary stored in NodeTypes.
                Assert.Same(info, pm.FindNodeInfo(info.NodeType.FullName));
                Assert.Same(values, pm.NodeTypes["Values"]);
                Assert.Contains("RENVOTEC.Crawler.API.Plugins.ListTestNode", pm.GetCategoryTypes("General").Keys); // no category: General
                // An unknown category gives an empty dictionary rather than null, while an unknown
                // type name gives null.
                Assert.Empty(pm.GetCategoryTypes("None"));
                Assert.Null(pm.FindNodeInfo("None"));

                // The namespace's node types are expected under the category "Core", where
                // ProgramNode is the single entry.
                pm.RegisterNamespace("RENVOTEC.Crawler.API.Model.Core");
                Assert.Equal(typeof(API.Model.Core.ProgramNode), pm.GetCategoryTypes("Core").Values.Single().NodeType);
                // Node carries no NodeInfo attribute, so registering it must add nothing.
                // Registering PlainNode twice must not fail on the duplicate key.
                pm.RegisterNodeType(typeof(Node)); // no NodeInfo: not a node type
                pm.RegisterNodeType(typeof(PlainNode));
                pm.RegisterNodeType(typeof(PlainNode));
                Assert.Equal(typeof(PlainNode), pm.GetCategoryTypes("General")[typeof(PlainNode).FullName].NodeType);
                Assert.Null(pm.FindNodeInfo(typeof(Node).FullName));
                // PlainNode's attribute gives no icon, yet its registered NodeInfo must still
                // carry an image.
                Assert.NotNull(pm.FindNodeInfo(typeof(PlainNode).FullName).icon.Image);
            }
            finally
            {
                PluginManager.Current = main;
            }
        }

        [Fact]
        public void InitializeDomainLoadsThePluginIntoAProjectDomainAndKeepsTheRegisteredTypes()
        {
            // The program's own manager supplies the reference NodeInfo, whose identity must
            // survive the project domain being created and disposed.
            var info = (App.Dir != null ? PluginManager.Current : null).FindNodeInfo("RENVOTEC.Crawler.API.Plugins.Values.AsStringNode");
            Type type = info.NodeType;
            using (var project = new Project()) // ProjectDomain.Init calls InitializeDomain
            {
                // The plugin's assembly, found by its simple name, must be among the assemblies
                // loaded into the project's AppDomain.
                Assert.Contains(project.domain.domain.GetAssemblies(), a => a.GetName().Name == type.Assembly.GetName().Name);

                string dir = Path.Combine(App.Dir, "PluginsNoPdb"); // the plugin without its .pdb
                Directory.CreateDirectory(dir);
                // Overwrite is true, so a folder left over from an earlier run does not make the
                // copy throw.
                File.Copy(Path.Combine(App.Dir, "Plugins", "RENVOTEC.Crawler.API.Plugins.dll"), Path.Combine(dir, "RENVOTEC.Crawler.API.Plugins.dll"), true);
                var main = PluginManager.Current;
                var pm = new PluginManager(dir);
                try
                {
                    // Loading into the project's domain must still find the node type when no
                    // symbol file sits beside the plugin.
                    pm.InitializeDomain(project.domain);
                    Assert.NotNull(pm.FindNodeInfo(type.FullName));
                }
                finally
                {
                    PluginManager.Current = main;
                    // Deleted recursively after Current is restored, so the copied folder goes
                    // away even when an assertion failed.
                    Directory.Delete(dir, true);
                }
            }
            // After the project and its domain are disposed, the main manager must still hand out
            // the same NodeInfo and the same Type object it held before.
            Assert.Same(info, PluginManager.Current.FindNodeInfo(type.FullName));
            Assert.Same(type, info.NodeType);
        }
    }
}
