/*
 * BuildProject compiles every Script item of the project into one library with the CodeDOM C#
 * provider, passing each script's text as a separate source. It first unloads the project domain,
 * deletes the old assembly files and gives the project a new guid, so the build gets new file and
 * domain names. On success the built dll and symbols are read into the project's byte arrays and
 * rewritten beside the executable, and the output under ReferencesPath\ProjectsBin is deleted.
 * Error file names are mapped back to script indices, CompileResult is raised, and the domain is
 * reloaded whether or not the build succeeded.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Microsoft.CSharp;
using RENVOTEC.Crawler.API;
using RENVOTEC.Crawler.API.Model;
using RENVOTEC.Crawler.API.Utils;

namespace RENVOTEC.Crawler.API.Model
{
    [Serializable]
    public class ProjectCompiler
    {
        internal Project project;
        /// <summary>
        /// A domain of its own, set only by CreateDomain; BuildProject works with project.domain
        /// instead.
        /// </summary>
        private AppDomain appDomain = null;

        private CSharpCodeProvider codeProvider;

        public struct RefferenceAsmInfo
        {
            public string Name;
            public string Location;

            public RefferenceAsmInfo(string name, string loc)
            {
                Name = name;
                Location = loc;
            }
        }



        /// <summary>
        /// Static, so every compiler shares it; while empty, the reference and output paths below
        /// are relative to the current directory.
        /// </summary>
        internal static string referencesPath = "";

        public ProjectCompiler(Project proj)
        {
            project = proj;
        }

        public Project Project
        {
            get { return project; }
        }

        /// <summary>
        /// Path for dll references for compiler.
        /// Should be executable path
        /// </summary>
        public static string ReferencesPath
        {
            get { return referencesPath; }
            set
            {
                referencesPath = value;

                // Ends in exactly one separator: C:\App and C:\App\\ both become C:\App\.
                referencesPath = referencesPath.TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            }
        }

        private void CompileScript(string scrCode)
        {
        }

        /// <summary>
        /// Creates a separate appDomain for the project
        /// </summary>
        public void CreateDomain()
        {
            appDomain = AppDomain.CreateDomain("ProjectAppDomain");
        }

        public CompilerResults BuildProject()
        {
            project.Log("Project build started...");

            // The old domain and files go first, and the new guid gives the build fresh file and
            // domain names.
            project.domain.Unload();
            project.DeleteAsmData();
            project.guid = Guid.NewGuid();

            List<ProjectItem> projItems = project.GetProjectItemsOfType(ProjectItem.ProjectItemType.Script);


            string[] scriptsStr = new string[projItems.Count];
            int scriptIndex = 0;

            // startIndex is each script's character offset in all scripts joined in order; lengths
            // 120 and 80 give offsets 0 and 120.
            int startIndex = 0;
            foreach (ProjectItem pi in projItems)
            {
                scriptsStr[scriptIndex] = pi.data;
                pi.startIndex = startIndex;
                // Each script item must have non-null data.
                startIndex += pi.data.Length;
                scriptIndex++;
            }

            #region References
            List<ProjectCompiler.RefferenceAsmInfo> references = new List<RefferenceAsmInfo>();
            references.Add(new ProjectCompiler.RefferenceAsmInfo("Microsoft.CSharp", "Microsoft.CSharp.dll"));
            references.Add(new ProjectCompiler.RefferenceAsmInfo("System", "System.dll"));
            references.Add(new ProjectCompiler.RefferenceAsmInfo("System.Core", "System.Core.dll"));
            references.Add(new ProjectCompiler.RefferenceAsmInfo("System.Data", "System.Data.dll"));
            references.Add(new ProjectCompiler.RefferenceAsmInfo("System.Data.DataSetExtensions", "System.Data.DataSetExtensions.dll"));
            references.Add(new ProjectCompiler.RefferenceAsmInfo("System.Drawing", "System.Drawing.dll"));
            references.Add(new ProjectCompiler.RefferenceAsmInfo("System.Windows.Forms", "System.Windows.Forms.dll"));
            references.Add(new ProjectCompiler.RefferenceAsmInfo("System.Xml", "System.Xml.dll"));
            references.Add(new ProjectCompiler.RefferenceAsmInfo("System.Xml.Linq", "System.Xml.Linq.dll"));

            // Framework assemblies are given by file name only, while these are taken from
            // ReferencesPath.
            references.Add(new ProjectCompiler.RefferenceAsmInfo("Skybound.Gecko", referencesPath + "Skybound.Gecko.dll"));
            references.Add(new ProjectCompiler.RefferenceAsmInfo("ScintillaNET", referencesPath + "ScintillaNET.dll"));

            references.Add(new ProjectCompiler.RefferenceAsmInfo("RENVOTEC.Crawler.API", referencesPath + "RENVOTEC.Crawler.API.dll"));

            #endregion

            Dictionary<string, string> providerOptions = new Dictionary<string, string>();
            // Selects the C# compiler of the .NET 4.0 framework.
            providerOptions.Add("CompilerVersion", "v4.0");
            codeProvider = new CSharpCodeProvider(providerOptions);


            string outPath = referencesPath + "ProjectsBin";
            if (!System.IO.Directory.Exists(outPath))
                System.IO.Directory.CreateDirectory(outPath);

            string outAsmPath = outPath + System.IO.Path.DirectorySeparatorChar + "PBIN_" + project.guid.ToString() +  ".dll";
            string outDebugPath = outPath + System.IO.Path.DirectorySeparatorChar + "PBIN_" + project.guid.ToString() + ".pdb";

            // The output goes to disk with debug information so the dll and its symbols can be
            // read back as bytes.
            CompilerParameters cp = new CompilerParameters()
            {
                GenerateInMemory = false,
                GenerateExecutable = false,
                IncludeDebugInformation = true,
                TreatWarningsAsErrors = false,
                OutputAssembly = outAsmPath
            };

            foreach (RefferenceAsmInfo rai in references)
            {
                cp.ReferencedAssemblies.Add(rai.Location);
            }


            // Each string becomes its own temporary source file whose name ends in its array index
            // and .cs.
            CompilerResults cr = codeProvider.CompileAssemblyFromSource(cp, scriptsStr);


            List<ProjectItem> pisWithErrors = new List<ProjectItem>();
            string tmpItemName;
            string itemName;
            if (!System.IO.File.Exists(outDebugPath)) outDebugPath = outAsmPath + ".mdb"; // Mono's compiler writes mdb symbols
            // Only a build without errors replaces the project's assembly bytes; after a failed
            // build the project keeps its previous bytes in memory.
            if (!cr.Errors.HasErrors)
            {
                project.assemblyData = System.IO.File.ReadAllBytes(outAsmPath);
                project.assemblyDebugData = System.IO.File.ReadAllBytes(outDebugPath);
                project.WriteAsmData();

                project.Log("Project build succeded...");

            }
            if (cr.Errors.Count > 0) // errors, or the warnings of a clean build
            {


                foreach (CompilerError ce in cr.Errors)
                {
                    if (ce.FileName == "") continue; // of no script: no source at all, a missing reference
                    // Strips ".cs" and keeps the part after the last dot, e.g. C:\Temp\x1y2.2.cs
                    // gives "2", which indexes projItems in the order of scriptsStr.
                    tmpItemName = ce.FileName.Substring(0, ce.FileName.Length - 3);
                    itemName = tmpItemName.Substring(tmpItemName.LastIndexOf('.') + 1);
                    pisWithErrors.Add(projItems[Conv.StringToInt(itemName, 0)]);

                    // Handlers of CompileResult see the script index as the file name.
                    ce.FileName = itemName;

                }


            }

            OnCompileResult(cr, projItems);

            // Only the temporary build output is removed; the project keeps its bytes and the PBIN
            // files beside the executable.
            if (System.IO.File.Exists(outAsmPath)) System.IO.File.Delete(outAsmPath);
            if (System.IO.File.Exists(outDebugPath)) System.IO.File.Delete(outDebugPath);


            // Reload runs Init, which writes the assembly files under the new guid and loads them
            // into a fresh domain.
            project.domain.Reload();


            return cr;
        }


        #region CompileResult
        public event ProjectCompilerResultEventHandler CompileResult;
        private void OnCompileResult(CompilerResults cr, List<ProjectItem> pis)
        {
            if (CompileResult != null)
                CompileResult(this, new ProjectCompilerResultEventArgs(this, cr, pis));
        }
        #endregion
    }

    /// <summary>
    /// Read-only bundle of compiler, results and the script items in compile order, so error
    /// indices can be matched to items.
    /// </summary>
    public class ProjectCompilerResultEventArgs
    {
        private ProjectCompiler _compiler;
        private System.Collections.Generic.List<ProjectItem> _pis;
        private CompilerResults _cr;

        public ProjectCompiler Compiler
        {
            get { return _compiler; }
            private set { _compiler = value; }
        }

        public System.Collections.Generic.List<ProjectItem> ProjectItems
        {
            get { return _pis; }
            private set { _pis = value; }
        }



        public CompilerResults CompilerResults
        {
            get { return _cr; }
            private set { _cr = value; }
        }

        public ProjectCompilerResultEventArgs(ProjectCompiler pc, CompilerResults cr, System.Collections.Generic.List<ProjectItem> pis)
        {
            this.Compiler = pc;
            this.CompilerResults = cr;
            this.ProjectItems = pis;
        }

    }
}
