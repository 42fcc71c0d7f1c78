using System;
using System.IO;
using System.Windows.Forms;
using RENVOTEC.Crawler.API;
using RENVOTEC.Crawler.API.Model;
using RENVOTEC.Crawler.API.Utils;
using RENVOTEC.Crawler.Forms;

namespace RENVOTEC.Crawler
{
    /// <summary>
    /// Starts the program: settings, plugins, compiler references and the main window.
    /// </summary>
    static class Program
    {
        internal static MainXtraForm mainForm;
        internal static PluginManager plugMan;
        internal static Sett sett;
        internal static Form splashForm;
        internal static string exePath;
        internal static string projectsPath;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            projectsPath = Path.GetDirectoryName(Application.ExecutablePath);
            exePath = projectsPath + Path.DirectorySeparatorChar;

            sett = new Sett();
            sett.Load(exePath + "settings.xml");

            plugMan = new PluginManager(exePath + "Plugins");
            plugMan.ReferencesPath = exePath;
            plugMan.Initialize();
            plugMan.RegisterNamespace("RENVOTEC.Crawler.API.Model.Core"); // the API's own node types, for the Nodes panel
            ProjectCompiler.ReferencesPath = exePath;

            mainForm = new MainXtraForm();
            sett.LoadControl(mainForm);
            Application.Run(mainForm);
        }
    }
}
