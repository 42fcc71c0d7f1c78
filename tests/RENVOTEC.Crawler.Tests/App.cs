/*
 * Puts the program's static state in place for the tests. The static constructor runs once, before
 * the first use of any member of App. It points the current directory, Program's paths, its
 * settings and its plugin manager at the folder the test assembly runs from. Clean deletes the
 * files a main-window run writes there, and Get reads a field by reflection.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using RENVOTEC.Crawler.API;
using RENVOTEC.Crawler.API.Model;
using RENVOTEC.Crawler.API.Utils;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RENVOTEC.Crawler.Tests
{
    /// <summary>
    /// Sets the program up as Program.Main does, in the output folder the tests run from.
    /// </summary>
    static class App
    {
        /// <summary>
        /// Dir ends with a separator, so file names can be appended directly, as in Dir + "Plugins"
        /// and Dir + f.
        /// </summary>
        internal static readonly string Dir = Path.GetDirectoryName(Application.ExecutablePath) + Path.DirectorySeparatorChar;

        static App()
        {
            Environment.CurrentDirectory = Dir;
            Program.exePath = Dir;
            Program.projectsPath = Path.GetDirectoryName(Application.ExecutablePath);
            Program.sett = new Sett();
            Program.plugMan = new PluginManager(Dir + "Plugins");
            Program.plugMan.ReferencesPath = Dir;
            Program.plugMan.Initialize();
            Program.plugMan.RegisterNamespace("RENVOTEC.Crawler.API.Model.Core");
            ProjectCompiler.ReferencesPath = Dir;
        }

        internal static PluginManager PluginManager
        {
            get { return Program.plugMan; }
        }

        /// <summary>Removes what a run of the main window leaves in the output folder.</summary>
        internal static void Clean()
        {
            foreach (string f in new[] { "settings.xml", "main_layout.xml", "main_default_layout.xml", "current_project.pxcproj", "regex_tools.xml" })
                File.Delete(Dir + f);
        }

        internal static T Get<T>(object obj, string field)
        {
            // If no instance field has that name, GetField gives null and the call throws
            // NullReferenceException. A value of the wrong type throws InvalidCastException.
            return (T)obj.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(obj);
        }
    }
}
