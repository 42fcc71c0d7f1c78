using System;
using System.Collections;
using System.IO;
using System.Reflection;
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
            // the host's default for an exception in a UI handler, as .NET Framework has it (Mono would end Application.Run):
            // Quit (Abort) exits. Mono's dialog calls Application.Exit itself, which closes the open windows in the order they
            // opened: the main window first would dispose its MDI children, and Exit would then raise their FormClosing again on
            // the disposed forms (saving an empty project). As .NET closes the children before their parent, the main window goes last.
            Application.ThreadException += (s, e) =>
            {
                ArrayList forms = (ArrayList)typeof(ReadOnlyCollectionBase).GetProperty("InnerList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Application.OpenForms);
                forms.Remove(mainForm);
                forms.Add(mainForm);
                using (ThreadExceptionDialog dialog = new ThreadExceptionDialog(e.Exception))
                    if (dialog.ShowDialog() == DialogResult.Abort) Application.Exit();
            };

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
