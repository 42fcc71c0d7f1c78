/*
 * Holds a project's programs, a tree of project items, a compiler, a separate application domain
 * and the compiled script assembly kept as bytes. The constructor creates and initializes the
 * domain first, then the compiler and the root item. The assembly bytes are mirrored to
 * PBIN_<guid>.dll and .pdb beside the executable by WriteAsmData and removed by DeleteAsmData.
 * Projects round-trip through XML: PutXml writes the name, Base64 assembly data, programs and item
 * tree, and SetXml reads them back, rewrites the assembly files and reloads the domain. Dispose
 * disposes the programs, then the domain, then deletes those files.
 */
using RENVOTEC.Crawler.API.Utils;
using System;
using System.IO;
using System.Text;
using System.Xml;
using Conv = RENVOTEC.Crawler.API.Utils.Conv;

namespace RENVOTEC.Crawler.API.Model
{
    [Serializable]
    public class Project : IDisposable
    {

        internal ProjectItem rootProjectItem = null;
        internal ProjectCompiler comp = null;
        internal Utils.Sett externalSettings = null;

        internal ProjectDomain domain = null;
        /// <summary>
        /// Last program ID handed out; GetNewProgramID increments before returning, so the first ID
        /// is 1.
        /// </summary>
        private int currentProgramID = 0;
        internal ListEx<Program> programs = new ListEx<Program>();

        internal string name = "New Project";
        private bool ignorProgramsListChange = false;

        internal int currDomainID = 0;
        /// <summary>
        /// Empty arrays mean nothing has been built; WriteAsmData and the domain's Init test Length
        /// &gt; 0 before using them.
        /// </summary>
        internal byte[] assemblyData = new byte[0];
        internal byte[] assemblyDebugData = new byte[0];
        /// <summary>
        /// Names the assembly files and the domain; BuildProject replaces it with a new value on
        /// every build.
        /// </summary>
        internal Guid guid = Guid.NewGuid();



        public Project()
        {
            // The domain exists before the compiler and root item; its Init only logs and writes
            // files, and with empty assembly bytes nothing is written.
            domain = new ProjectDomain(this);
            domain.Init();

            PluginManager.Current.RegisterNamespace("RENVOTEC.Crawler.API.Model.Core");


            comp = new ProjectCompiler(this);

            rootProjectItem = new ProjectItem();
            rootProjectItem.type = ProjectItem.ProjectItemType.Project;
            rootProjectItem.project = this;
            rootProjectItem.Name = this.name;
        }


        #region Disposable
        public virtual void Dispose()
        {
            // cleanup the programs from this machine
            while (programs.Count > 0)
            {
                // Each program is removed from the list before it is disposed, so the list never
                // holds a disposed program; the loop ends when the list is empty.
                Program prog = programs[0];
                programs.RemoveAt(0);
                prog.Dispose();
            }

            // now cleanup the domain
            if (domain != null)
            {
                domain.Dispose();
                // Cleared so a second Dispose skips the domain.
                domain = null;
            }
            DeleteAsmData();
        }

        #endregion

        #region ExternalSettings

        [System.ComponentModel.Browsable(false)]
        public Sett ExternalSettings
        {
            get { return externalSettings; }
            set { externalSettings = value; }
        }
        #endregion

        #region Compiles
        public ProjectCompiler Compiler
        {
            get { return comp; }
        }

        #endregion

        #region ProjectItems
        public ProjectItem RootProjectItem
        {
            get { return rootProjectItem; }
            set { rootProjectItem = value; }
        }
        #endregion


        #region Programs

        public ListEx<Program> Programs
        {
            get { return programs; }
        }

        #endregion


        #region Name
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                // The root item's name mirrors the project name, so the root item must not be null
                // here.
                rootProjectItem.Name = name;
            }
        }

        public void WriteAsmData()
        {
            // Directory of the executable with a trailing separator, e.g. C:\App\Tool.exe gives
            // C:\App\.
            string pth = System.Windows.Forms.Application.ExecutablePath.Substring(0, System.Windows.Forms.Application.ExecutablePath.LastIndexOf(Path.DirectorySeparatorChar)) + Path.DirectorySeparatorChar;
            string fileName = pth + "PBIN_" + guid.ToString();

            // Old files are deleted first, so the existence checks below only skip a file whose
            // deletion was refused.
            DeleteAsmData();
            // With no built assembly, the call only clears the old files; the .pdb is written even
            // when the debug bytes are empty.
            if (this.assemblyData.Length > 0)
            {
                if (!System.IO.File.Exists(fileName + ".dll")) System.IO.File.WriteAllBytes(fileName + ".dll", this.assemblyData);
                if (!System.IO.File.Exists(fileName + ".pdb")) System.IO.File.WriteAllBytes(fileName + ".pdb", this.assemblyDebugData);
            }
        }

        public void DeleteAsmData()
        {
            string pth = System.Windows.Forms.Application.ExecutablePath.Substring(0, System.Windows.Forms.Application.ExecutablePath.LastIndexOf(Path.DirectorySeparatorChar)) + Path.DirectorySeparatorChar;
            string fileName = pth + "PBIN_" + guid.ToString();

            // An UnauthorizedAccessException on either file is ignored, so the second file is
            // still tried and the caller goes on; other exceptions propagate.
            try
            {
                if (System.IO.File.Exists(fileName + ".dll")) System.IO.File.Delete(fileName + ".dll");
            }
            catch (System.UnauthorizedAccessException e)
            {
            }

            try
            {
                if (System.IO.File.Exists(fileName + ".pdb")) System.IO.File.Delete(fileName + ".pdb");
            }
            catch (System.UnauthorizedAccessException e)
            {
            }
        }
        #endregion

        public int GetNewDomainID()
        {
            // Increments before returning, so the first ID is 1.
            currDomainID++;
            return currDomainID;
        }

        public Program FindProgramByID(int projID)
        {
            // Linear search returning the first program with that ID, or null when none matches.
            foreach (Program p in programs)
            {
                if (p.id == projID)
                    return p;
            }
            return null;
        }

        public System.Collections.Generic.List<ProjectItem> GetProjectItemsOfType(ProjectItem.ProjectItemType piType)
        {
            // The root path is its name with dots and spaces turned into underscores, e.g.
            // "My.Project 1" becomes "My_Project_1".
            rootProjectItem.path = rootProjectItem.name.Replace('.', '_').Replace(' ', '_');
            return GetProjectItemsOfType(rootProjectItem, piType);
        }

        private System.Collections.Generic.List<ProjectItem> GetProjectItemsOfType(ProjectItem parent, ProjectItem.ProjectItemType piType)
        {
            System.Collections.Generic.List<ProjectItem> items = new System.Collections.Generic.List<ProjectItem>();

            // Depth-first pre-order: a parent comes before its descendants, and this order fixes
            // the script indices the compiler relies on.
            if (parent.type == piType)
                items.Add(parent);
            foreach (ProjectItem pi in parent.items)
            {
                // Each child's path extends its parent's, e.g. root My_Project_1 with child "Util
                // scripts" gives My_Project_1.Util_scripts.
                pi.path = parent.path + "." + pi.name.Replace('.', '_').Replace(' ', '_');
                items.AddRange(GetProjectItemsOfType(pi, piType));
            }

            return items;
        }

        public int GetNewProgramID()
        {
            currentProgramID++;
            return currentProgramID;
        }

        #region Xml
        public string GetXml()
        {
            StringBuilder stm = new StringBuilder();
            TextWriter txtWtr = new StringWriter(stm, System.Globalization.CultureInfo.InvariantCulture);
            // Entitize writes line breaks inside text, such as script code, as character
            // references, so they survive reading back.
            System.Xml.XmlWriterSettings ws = new System.Xml.XmlWriterSettings() { Indent = true, Encoding = System.Text.Encoding.UTF8, NewLineHandling = System.Xml.NewLineHandling.Entitize };
            System.Xml.XmlWriter xw = XmlWriter.Create(txtWtr, ws);

            XmlDocument xmlDocument = new XmlDocument(); // at file level
            XmlDeclaration xmldecl = xmlDocument.CreateXmlDeclaration("1.0", "utf-8", "yes");
            xmlDocument.AppendChild(xmldecl);

            PutXml(xmlDocument);

            xmlDocument.WriteTo(xw);
            xw.Close();
            xw.Dispose();
            txtWtr.Dispose();

            return stm.ToString();
        }


        /// <summary>
        /// Disposing the StreamWriter at the end also closes the passed stream, so the caller
        /// cannot write to it afterwards.
        /// </summary>
        public void WriteXml(Stream str)
        {
            TextWriter txtWtr = new StreamWriter(str, System.Text.Encoding.UTF8);
            System.Xml.XmlWriterSettings ws = new System.Xml.XmlWriterSettings() { Indent = true, Encoding = System.Text.Encoding.UTF8, NewLineHandling = System.Xml.NewLineHandling.Entitize };
            System.Xml.XmlWriter xw = XmlWriter.Create(txtWtr, ws);

            XmlDocument xmlDocument = new XmlDocument(); // at file level
            XmlDeclaration xmldecl = xmlDocument.CreateXmlDeclaration("1.0", "utf-8", "yes");
            xmlDocument.AppendChild(xmldecl);

            PutXml(xmlDocument);

            xmlDocument.WriteTo(xw);
            xw.Close();
            xw.Dispose();
            txtWtr.Dispose();
        }

        #region " some Xml "
        internal void PutXml(XmlDocument xmlDocument)
        {
            // This document level
            XmlDocument xdoc = xmlDocument;
            // Element order is name, asm_data, asm_pdb_data, programs, then root_item.
            XmlElement projectElement = xdoc.CreateElement("project");
            xdoc.AppendChild(projectElement);

            Utils.Misc.CreateAppendXmlElement(projectElement, "name", name);

            string dll = Convert.ToBase64String(this.assemblyData);
            string pdb = Convert.ToBase64String(this.assemblyDebugData);
            Utils.Misc.CreateAppendXmlElement(projectElement, "asm_data", dll);
            Utils.Misc.CreateAppendXmlElement(projectElement, "asm_pdb_data", pdb);

            XmlElement programsElement = Utils.Misc.CreateAppendXmlElement(projectElement, "programs", "");
            projectElement.AppendChild(programsElement);
            foreach (Program p in this.programs)
            {
                p.PutXml(programsElement);
            }

            XmlElement rootItemElement = Utils.Misc.CreateAppendXmlElement(projectElement, "root_item", "");
            this.rootProjectItem.PutXml(rootItemElement);
        }

        internal void SetXml(XmlElement projEl)
        {
            name = Utils.Misc.GetChildElementXml(projEl, "name");

            // Reset so the loop below can raise it to the highest loaded ID; loaded IDs 3 and 7
            // make the next new ID 8.
            currentProgramID = 0;
            string gui = Utils.Misc.GetChildElementXml(projEl, "guid", guid.ToString());
            // The domain is unloaded before the assembly files are rewritten and is reloaded only
            // after programs and items are restored.
            domain.Unload();
            string dll = Utils.Misc.GetChildElementXml(projEl, "asm_data");
            string pdb = Utils.Misc.GetChildElementXml(projEl, "asm_pdb_data");
            // An empty Base64 string gives an empty array, which means no assembly will be loaded.
            this.assemblyData = Convert.FromBase64String(dll);
            this.assemblyDebugData = Convert.FromBase64String(pdb);
            WriteAsmData();

            XmlElement programsElement = projEl["programs"];
            // Every child of programs must be an element, since the loop casts each child node to
            // XmlElement.
            foreach (XmlElement pEl in programsElement.ChildNodes)
            {
                // Programs are appended to the existing list; LoadFromFile calls this on a fresh
                // project whose list is empty.
                Program newP = new Program(this);
                newP.SetXml(pEl);
                this.programs.Add(newP);
                if (currentProgramID < newP.id)
                    currentProgramID = newP.id;
            }

            XmlElement rootElement = projEl["root_item"];
            this.rootProjectItem.SetXml(rootElement);

            domain.Reload();
        }


        #endregion
        #endregion

        #region File
        public void SaveToFile(string filePath)
        {
            // The existing file is deleted first, then created anew for writing.
            if (File.Exists(filePath))
                File.Delete(filePath);
            using (FileStream str = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.Write))
            {
                WriteXml(str);
            }
        }
        public static Project LoadFromFile(string filePath)
        {
            // Returns null for a missing file; otherwise the root element must be named project,
            // or SetXml receives null.
            if (File.Exists(filePath))
            {
                // The new project already has an initialized domain; SetXml unloads it and builds
                // a new one after loading.
                Project proj = new Project();
                XmlDocument doc = new XmlDocument();
                using (FileStream str = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    using (TextReader txtRdr = new StreamReader(str, System.Text.Encoding.UTF8))
                    {
                        using (XmlReader xr = System.Xml.XmlReader.Create(txtRdr, new System.Xml.XmlReaderSettings()))
                        {
                            doc.Load(xr);
                        }
                    }
                }
                XmlElement projEl = doc["project"];
                proj.SetXml(projEl);

                return proj;
            }
            else
                return null;
        }
        #endregion

        public Program GetProgramByID(int programID)
        {
            // Same linear search as FindProgramByID: first match, or null.
            foreach (Program p in programs)
                if (p.id == programID)
                    return p;
            return null;
        }
        #region LogMessage

        public event ProjectLogMessageEventHandler LogMessage;
        /// <summary>
        /// Sends the message to the global log
        /// </summary>
        public void Log(string msg, string type = "info", Program prog = null)
        {
            // The project is both sender and args.Project, except that a given prog supplies its
            // own project to the args.
            if (LogMessage != null)
                LogMessage(this, new ProjectLogMessageEventArgs(prog, msg, type, this));
        }




        #endregion


    }

}
