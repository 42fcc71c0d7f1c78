/*
 * Edits one Project: a tab control shows pages opened from the project designer control, which the
 * constructors move into the main form's explorer dock panel and which is shown or hidden as this
 * form is activated or deactivated. Each opened page keeps its ProjectItem in Tag; Program items
 * get a ProgramDesignerControl and Script items a CodeEditorControl as Controls[0], and later
 * handlers cast that control back by checking the Tag's type. Node selection in program designers
 * feeds the main form's property grid, and compile errors are listed in the errors panel and
 * marked in open script editors. Saving and closing both reset program designers' scroll positions
 * before writing the project file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;

using RENVOTEC.Crawler.API.Model;
using RENVOTEC.Crawler.API.Designers;
using RENVOTEC.Crawler.API.Designers.Controls;
using DevExpress.XtraLayout;

using RENVOTEC.Crawler.API.Utils;
using DevExpress.Utils;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraTab.ViewInfo;
using System.CodeDom.Compiler;

namespace RENVOTEC.Crawler.Forms.Edit
{
    public partial class ProjectXtraForm : EditXtraForm
    {
        /// <summary>
        /// The project being edited, shared by every handler; renaming, saving and closing all act
        /// on this instance.
        /// </summary>
        internal Project project;
        /// <summary>
        /// After construction this is the same object as projectDesignerControl, but it lives in
        /// the main form's explorer dock panel, so disposing this form's controls does not reach it
        /// and Dispose frees it explicitly.
        /// </summary>
        internal Control explorerControl;

        /// <summary>
        /// Creates a new empty Project, then runs the same setup as the constructor taking an
        /// existing project.
        /// </summary>
        public ProjectXtraForm()
        {
            InitializeComponent();

            project = new Project();
            Text = project.Name;

            nameTextEdit.Text = project.Name;
            
            InitProject(); // before Project is set: its setter reads the explorer's checks from the settings
            projectDesignerControl.Project = project;
            explorerControl = projectDesignerControl;
            // Stays hidden until the Activated handler shows it.
            projectDesignerControl.Visible = false;

            // The control is removed from this form before being added to the main form's explorer
            // panel, so from here on it belongs to the main window's control tree.
            explorerControl.Parent.Controls.Remove(explorerControl);
            Program.mainForm.explorerDockPanel.Controls.Add(explorerControl);
            explorerControl.Dock = DockStyle.Fill;
            explorerControl.Visible = false;
            Program.mainForm.nodesTreePanel.Visible = false;

            // Lets open Program tabs follow renames of their items.
            project.RootProjectItem.Changed += new ListEx<ProjectItem>.ListExItemEventHandler(RootProjectItem_Changed);
        }

        public ProjectXtraForm(Project project)
        {
            InitializeComponent();

            this.project = project;
            Text = project.Name;

            nameTextEdit.Text = project.Name;
            InitProject(); // before Project is set: its setter reads the explorer's checks from the settings
            projectDesignerControl.Project = project;
            explorerControl = projectDesignerControl;
            projectDesignerControl.Visible = false;

            explorerControl.Parent.Controls.Remove(explorerControl);
            Program.mainForm.explorerDockPanel.Controls.Add(explorerControl);
            explorerControl.Dock = DockStyle.Fill;
            explorerControl.Visible = false;
            Program.mainForm.nodesTreePanel.Visible = false;

            project.RootProjectItem.Changed += new ListEx<ProjectItem>.ListExItemEventHandler(RootProjectItem_Changed);
        }

        /// <summary>
        /// Routes the project's log messages to the main form's log; settings are attached only at
        /// run time, not in the designer.
        /// </summary>
        private void InitProject()
        {
            project.LogMessage += new ProjectLogMessageEventHandler(project_LogMessage);
            if (!DesignMode)
                project.ExternalSettings = Program.sett;
        }

        /// <summary>
        /// Only Program items rename their tab; if a Program item "A" is renamed to "B" while open,
        /// its tab text becomes "B", while Script tab titles are left unchanged.
        /// </summary>
        private void RootProjectItem_Changed(object sender, ListEx<ProjectItem>.ListExItemEventArgs<ProjectItem> e)
        {
            if (e.Item.ProjectObject is API.Model.Program)
            {
                XtraTabPage page = FindTabPage(e.Item);
                if (page != null)
                {
                    page.Text = e.Item.Name;
                }
            }
        }
        /// <summary>
        /// The explorer is disposed first because it sits outside this form. If this form is the
        /// main form's active MDI child, the main window falls back to its empty label with the
        /// nodes tree hidden.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            explorerControl.Dispose();
            if (Program.mainForm.ActiveMdiChild == this)
            {
                Program.mainForm.emptyLabelControl.Visible = true;
                Program.mainForm.nodesTreePanel.Visible = false;
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Public

        /// <summary>
        /// Projects can always be saved.
        /// </summary>
        public override bool CanSave
        {
            get
            {
                return true;
            }
        }
        
        /// <summary>
        /// The order matters: scroll positions are reset before the file is written and restored
        /// after base.DoSave finishes.
        /// </summary>
        public override void DoSave(string filePath)
        {
            OnBeforeSave();

            project.SaveToFile(filePath);

            base.DoSave(filePath);

            OnAfterSave();
        }

        /// <summary>
        /// Shows or hides the Project preferences tab page.
        /// </summary>
        public bool PreferencesVisible
        {
            get
            {
                return projectXtraTabPage.Visible;
            }
            set
            {
                projectXtraTabPage.Visible = value;
            }
        }
        #endregion
        #region Private

        /// <summary>
        /// For each open Program tab, remembers the designer's scroll position in oldScrollPos and
        /// scrolls it back to the origin.
        /// </summary>
        private void OnBeforeSave()
        {
            foreach (XtraTabPage page in pagesXtraTabControl.TabPages)
            {
                if (page.Tag is ProjectItem)
                {
                    ProjectItem pi = (ProjectItem)page.Tag;
                    if (pi.Type == ProjectItem.ProjectItemType.Program)
                    {
                        ProgramDesignerControl pdCont = (ProgramDesignerControl)page.Controls[0];

                        pdCont.programNodesControl.oldScrollPos = pdCont.programNodesControl.AutoScrollPosition;
                        pdCont.programNodesControl.AutoScrollPosition = new Point(0, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Restores the positions saved by OnBeforeSave. AutoScrollPosition reads back negative
        /// offsets but is set with positive ones, so the stored values are negated: a stored (-120,
        /// -40) is set as (120, 40). The designer is then repainted with its children.
        /// </summary>
        private void OnAfterSave()
        {
            foreach (XtraTabPage page in pagesXtraTabControl.TabPages)
            {
                if (page.Tag is ProjectItem)
                {
                    ProjectItem pi = (ProjectItem)page.Tag;
                    if (pi.Type == ProjectItem.ProjectItemType.Program)
                    {
                        ProgramDesignerControl pdCont = (ProgramDesignerControl)page.Controls[0];

                        pdCont.programNodesControl.AutoScrollPosition = new Point(-pdCont.programNodesControl.oldScrollPos.X, -pdCont.programNodesControl.oldScrollPos.Y);
                        pdCont.Invalidate(true);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the open tab whose Tag is this very item, or null when the item has no tab; the
        /// search is linear over the tabs.
        /// </summary>
        private XtraTabPage FindTabPage(ProjectItem pi)
        {
            foreach (XtraTabPage page in pagesXtraTabControl.TabPages)
            {
                if (pi == page.Tag)
                    return page;
            }

            return null;
        }

        #endregion
        #region Event Handlers

        private void project_LogMessage(object sender, ProjectLogMessageEventArgs e)
        {
            Program.mainForm.Log(e.Message, e.Type);
        }

        /// <summary>
        /// Runs on every keystroke, keeping the project name and the window caption equal to the
        /// text box.
        /// </summary>
        private void nameTextEdit_TextChanged(object sender, EventArgs e)
        {
            project.Name = nameTextEdit.Text;
            this.Text = nameTextEdit.Text;
        }

        /// <summary>
        /// Shows this project's explorer and nodes tree in the main window while this form is
        /// active.
        /// </summary>
        private void ProjectXtraForm_Activated(object sender, EventArgs e)
        {
            explorerControl.Visible = true;
            Program.mainForm.emptyLabelControl.Visible = false;
            Program.mainForm.nodesTreePanel.Visible = true;
        }

        /// <summary>
        /// Hides this project's explorer; the empty label is left for Dispose or another form to
        /// handle.
        /// </summary>
        private void ProjectXtraForm_Deactivate(object sender, EventArgs e)
        {
            explorerControl.Visible = false;
            Program.mainForm.nodesTreePanel.Visible = false;
        }

        /// <summary>
        /// A middle click on a tab header closes that tab. The Project tab is only removed, not
        /// disposed, so opening the root item can add it back; other tabs are disposed.
        /// </summary>
        private void pagesXtraTabControl_MouseDown(object sender, MouseEventArgs e)
        {
            // Get the hit information 
            XtraTabHitInfo hitInfo = pagesXtraTabControl.CalcHitInfo(e.Location);

            // Perform the required action if a tab header is clicked with the middle mouse button 
            if (hitInfo.HitTest == XtraTabHitTest.PageHeader)
                if (e.Button == MouseButtons.Middle) // remove the page 
                    if (hitInfo.Page == projectXtraTabPage)
                        pagesXtraTabControl.TabPages.Remove(hitInfo.Page);
                    else
                    {
                        // The page is removed from the tab control before it is disposed.
                        pagesXtraTabControl.TabPages.Remove(hitInfo.Page);
                        hitInfo.Page.Dispose();
                    }
        }

        /// <summary>
        /// Opening the root item re-adds and selects the Project tab. Folders and references open
        /// nothing. Any other item reuses its existing tab or gets a new one; types other than
        /// Program and Script get an empty page.
        /// </summary>
        internal void projectDesignerControl_OpenItem(object sender, ProjectItemEventArgs e)
        {
            if (e.Item == project.RootProjectItem)
            {
                if (!pagesXtraTabControl.TabPages.Contains(projectXtraTabPage))
                    pagesXtraTabControl.TabPages.Add(projectXtraTabPage);
                pagesXtraTabControl.SelectedTabPage = projectXtraTabPage;
            }
            else
                if (e.Item.Type != ProjectItem.ProjectItemType.Folder && e.Item.Type != ProjectItem.ProjectItemType.Reference)
                {
                    XtraTabPage page = FindTabPage(e.Item);
                    if (page == null)
                    {
                        page = new XtraTabPage();
                        page.Text = e.Item.Name;
                        page.Tag = e.Item;

                        if (e.Item.Type == ProjectItem.ProjectItemType.Program)
                        {
                            // The designer must be the page's first control, since save, selection
                            // and compile handlers read it as Controls[0].
                            ProgramDesignerControl pdCont = new ProgramDesignerControl((API.Model.Program)e.Item.ProjectObject);
                            pdCont.Dock = DockStyle.Fill;
                            page.Controls.Add(pdCont);

                            page.Image = imageCollection.Images["program"];
                            // Pushes this designer's node selection to the property grid.
                            pdCont.SelectionChanged += new EventHandler(pdCont_SelectionChanged);
                        }
                        else
                            if (e.Item.Type == ProjectItem.ProjectItemType.Script)
                            {
                                CodeEditorControl cpCont = new CodeEditorControl(project, e.Item);
                                cpCont.Dock = DockStyle.Fill;
                                page.Controls.Add(cpCont);

                                page.Image = imageCollection.Images["script"];
                            }

                        pagesXtraTabControl.TabPages.Add(page);
                    }
                    pagesXtraTabControl.SelectedTabPage = page;
                }
        }
        /// <summary>
        /// Shows the selected nodes in the property grid; with no selection the grid's rows are
        /// cleared as well.
        /// </summary>
        private void pdCont_SelectionChanged(object sender, EventArgs e)
        {
            ProgramDesignerControl pdCont = (ProgramDesignerControl)sender;

            Program.mainForm.nodePropertyGridControl.SelectedObjects = pdCont.SelectedNodes.ToArray();
            if (pdCont.SelectedNodes.Count == 0)
            {
                Program.mainForm.nodePropertyGridControl.Rows.Clear();
            }
        }

        /// <summary>
        /// Closes and disposes the tab of a removed item, if it is open.
        /// </summary>
        private void projectDesignerControl_RemoveItem(object sender, ProjectItemEventArgs e)
        {
            XtraTabPage page = FindTabPage(e.Item);
            if (page != null)
            {
                pagesXtraTabControl.TabPages.Remove(page);
                page.Dispose();
            }
        }

        /// <summary>
        /// Switching to a Program tab shows its selected nodes again; switching to a Script tab
        /// leaves the grid unchanged; when no page is left selected, the grid is emptied and
        /// refreshed.
        /// </summary>
        private void pagesXtraTabControl_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            if (e.Page != null)
            {
                if (e.Page.Tag is ProjectItem)
                {
                    if (((ProjectItem)e.Page.Tag).Type == ProjectItem.ProjectItemType.Program)
                    {
                        ProgramDesignerControl pdCont = (ProgramDesignerControl)e.Page.Controls[0];
                        Program.mainForm.nodePropertyGridControl.SelectedObjects = pdCont.SelectedNodes.ToArray();
                    }
                }
            }
            else
            {
                Program.mainForm.nodePropertyGridControl.SelectedObject = null;
                Program.mainForm.nodePropertyGridControl.Refresh();
            }
        }

        /// <summary>
        /// The form starts with no pages; the Project tab is kept in its field and added back when
        /// the root item is opened.
        /// </summary>
        private void ProjectXtraForm_Load(object sender, EventArgs e)
        {
            pagesXtraTabControl.TabPages.Remove(projectXtraTabPage);
        }

        #endregion

        /// <summary>
        /// Every close saves the project to current_project.pxcproj, appended directly to
        /// Program.exePath, which therefore must end with a directory separator, and then disposes
        /// the project. Scroll positions are reset but not restored, since the form is going away.
        /// </summary>
        private void ProjectXtraForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            OnBeforeSave();
            project.SaveToFile(Program.exePath + "current_project.pxcproj");
            project.Dispose();
        }

        /// <summary>
        /// Shows the designer's selected item in the property grid.
        /// </summary>
        private void projectDesignerControl_DoSelectItemInPropertyGrid(object sender, EventArgs e)
        {
            Program.mainForm.nodePropertyGridControl.SelectedObject = projectDesignerControl.SelectedItem;
        }

        private void projectDesignerControl_SelectionChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Old results are cleared first: the errors list and the error marks in every open script
        /// editor. With no errors, the output panel is focused if visible and made the active tab
        /// of its container when that container is tabbed. Otherwise each error is listed and
        /// marked in its script's tab.
        /// </summary>
        private void projectDesignerControl_CompileResult(object sender, ProjectCompilerResultEventArgs e)
        {
            Program.mainForm.errorsUserControl.ErrorsClear();
            foreach (XtraTabPage page in pagesXtraTabControl.TabPages)
            {
                ProjectItem p = page.Tag as ProjectItem;
                if (p != null && p.Type == ProjectItem.ProjectItemType.Script)
                {
                    CodeEditorControl cec = (CodeEditorControl)page.Controls[0];
                    cec.ClearErrorLines();
                }
            }
            if (e.CompilerResults.Errors.Count == 0)
            {
                if (Program.mainForm.outputDockPanel.Visible)
                {
                    Program.mainForm.outputDockPanel.Focus();
                    Program.mainForm.outputDockPanel.Select();
                    if (Program.mainForm.outputDockPanel.Parent != null)
                    {
                        DockPanel dp = (DockPanel)Program.mainForm.outputDockPanel.Parent;
                        if (dp.Tabbed)
                        {
                            dp.ActiveChild = Program.mainForm.outputDockPanel;
                        }
                    }
                }
            }
            else
            {
                foreach (CompilerError ce in e.CompilerResults.Errors)
                {
                    // The compiler error's FileName holds an index into e.ProjectItems, with 0 as
                    // the fallback; for example "2" selects e.ProjectItems[2].
                    int pID = Conv.StringToInt(ce.FileName, 0);
                    if (pID >= e.ProjectItems.Count) continue; // the project has no script (mcs: no files to compile)
                    ProjectItem pi = e.ProjectItems[pID];

                    Program.mainForm.errorsUserControl.ErrorsAdd(pi, ce);

                    foreach (XtraTabPage page in pagesXtraTabControl.TabPages)
                    {
                        ProjectItem p = page.Tag as ProjectItem;
                        if (p != null && p.Type == ProjectItem.ProjectItemType.Script)
                        {
                            if (p == pi)
                            {
                                CodeEditorControl cec = (CodeEditorControl)page.Controls[0];
                                cec.AddErrorLine(ce.Line - 1, ce.Column, ce.ErrorText, false);

                                break;
                            }
                        }
                    }
                }
                // After the errors are added, the errors panel is shown.
                Program.mainForm.errorsDockPanel.Show();
                Program.mainForm.outputDockPanel.Focus();
            }
        }
    }
}
