/*
 * Hosts project code in a separate AppDomain named after the project's guid. Init writes the
 * project's assembly files and creates the domain with shadow copying and the plugin manager's
 * references path as its base. It then loads a fixed set of host and UI libraries, lets the plugin
 * manager add plugins, and loads PBIN_<guid> if the project has compiled bytes. Unload tears the
 * domain down, and Reload is Unload followed by Init, which Project and ProjectCompiler call
 * around every change of the compiled assembly.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace RENVOTEC.Crawler.API.Model
{
    [Serializable]
    public class ProjectDomain : IDisposable
    {
        internal AppDomain domain = null;
        internal Project project;

        public ProjectDomain(Project proj)
        {
            project = proj;
        }


        #region Unload
        public void Unload()
        {
            System.Diagnostics.Debug.WriteLine("Domain Unload: " + project.name);
            // A second call does nothing, because domain is already null.
            if (domain != null)
                AppDomain.Unload(domain);
            domain = null;
        }

        public void Reload()
        {
            Unload();
            Init();
        }
        #endregion

        #region Init
        public bool Init()
        {

            project.Log("Project domain init...");
            project.WriteAsmData();

            AppDomainSetup domainSetup = new AppDomainSetup();
            domainSetup.ApplicationBase = PluginManager.Current.referencesPath;
            // With shadow copying the domain loads copies, so the PBIN files on disk can be
            // deleted or rewritten while loaded.
            domainSetup.ShadowCopyFiles = "true";


            string domainName = "PDom_" + project.guid.ToString();

            // Init does not unload a previous domain; Reload and Project.SetXml unload before
            // calling it.
            domain = AppDomain.CreateDomain(domainName, null, domainSetup);
            domain.AssemblyResolve += new ResolveEventHandler(asmResolve);
            domain.AssemblyLoad += new AssemblyLoadEventHandler(domain_AssemblyLoad);

            // These file names are relative, so they resolve against the process's current
            // directory.
            domain.Load(AssemblyName.GetAssemblyName("Skybound.Gecko.dll"));
            domain.Load(AssemblyName.GetAssemblyName("DevExpress.Data.v14.1.dll"));
            domain.Load(AssemblyName.GetAssemblyName("DevExpress.Printing.v14.1.Core.dll"));
            domain.Load(AssemblyName.GetAssemblyName("DevExpress.Utils.v14.1.dll"));
            domain.Load(AssemblyName.GetAssemblyName("DevExpress.XtraBars.v14.1.dll"));
            domain.Load(AssemblyName.GetAssemblyName("DevExpress.XtraEditors.v14.1.dll"));
            domain.Load(AssemblyName.GetAssemblyName("DevExpress.XtraGrid.v14.1.dll"));
            domain.Load(AssemblyName.GetAssemblyName("DevExpress.XtraLayout.v14.1.dll"));
            domain.Load(AssemblyName.GetAssemblyName("DevExpress.XtraPrinting.v14.1.dll"));
            domain.Load(AssemblyName.GetAssemblyName("DevExpress.XtraTreeList.v14.1.dll"));
            domain.Load(AssemblyName.GetAssemblyName("DevExpress.XtraVerticalGrid.v14.1.dll"));
            domain.Load(AssemblyName.GetAssemblyName("RENVOTEC.Crawler.API.dll"));
            domain.Load(AssemblyName.GetAssemblyName("ScintillaNET.dll"));

            #region " Load plugins "
            PluginManager.Current.InitializeDomain(this);
         #endregion

            if (project.assemblyData.Length > 0)
            {
                string fName = "PBIN_" + project.guid;
                AssemblyName prAsmName = AssemblyName.GetAssemblyName(fName + ".dll");
                prAsmName.Name = fName;
                // A missing project assembly is only logged, so Init still returns true.
                try
                {
                    domain.Load(prAsmName);
                }
                catch (System.IO.FileNotFoundException exc)
                {
                    project.Log("Assembly not found: " + fName + ".dll");
                }

            }

            return true;
        }

        private Assembly asmResolve(object sender, ResolveEventArgs args)
        {
            // Keeps the simple name: "ScintillaNET, Version=..." gives ScintillaNET, and "Foo.dll"
            // gives Foo.
            string assemblyName = args.Name.Contains(',') ? args.Name.Substring(0, args.Name.IndexOf(',')) : args.Name.Replace(".dll", "");
            // Satellite resource assemblies are not looked up; returning null leaves them
            // unresolved.
            if (assemblyName.EndsWith("resources")) return null;

            assemblyName += ".dll";
            string pth = Application.ExecutablePath.Substring(0, Application.ExecutablePath.LastIndexOf(Path.DirectorySeparatorChar)) + Path.DirectorySeparatorChar;
            string pltPath = pth + "Plugins" + Path.DirectorySeparatorChar;
            // The Plugins folder is searched before the executable's folder.
            if (File.Exists(pltPath + assemblyName))
            {
                return PluginManager.LoadAssembly(pltPath + assemblyName);
            }
            else if (File.Exists(pth + assemblyName))
                return PluginManager.LoadAssembly(pth + assemblyName);
            else
                return null;

        }

        void domain_AssemblyLoad(object sender, AssemblyLoadEventArgs args)
        {
            // Only project assemblies, whose names start with PBIN, are logged.
            if (args.LoadedAssembly.FullName.StartsWith("PBIN"))
            {
                project.Log("Assembly Loaded: " + args.LoadedAssembly.FullName);
            }
        }
        #endregion
        #region Disposable

        public void Dispose()
        {
            Unload();
        }

        #endregion
    }
}
