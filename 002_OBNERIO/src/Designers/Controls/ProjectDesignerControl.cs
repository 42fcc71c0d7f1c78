/*
 * Shows a project's item tree (the project root, folders, programs and scripts) in a tree list,
 * and lets the user add, delete, rename, drag and build items while keeping the ProjectItem model
 * and the tree nodes in step. Setting Project rebuilds every node from the root item downward,
 * hooks the root's Changed and items Added events, and restores the two toolbar toggles from the
 * project's external settings. The toolbar handlers mostly edit the model, and items_Added then
 * appends the matching node; drag-and-drop sets ignoreItemsChange and rebuilds its nodes by hand.
 * Opening, removal, selection, property-grid selection and compile results are passed to the host
 * through events, and Project must be set before Load runs.
 */
using RENVOTEC.Crawler.API.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList;
using ScintillaNET;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using RENVOTEC.Crawler.API.Utils;
using RENVOTEC.Crawler.API.Properties;

namespace RENVOTEC.Crawler.API.Designers.Controls
{
    public partial class ProjectDesignerControl : UserControl
    {
        public static bool ctrlDown, altDown, shiftDown = false;
        public static bool EnableDebug = false;
        /// <summary>
        /// The current project, null until Project is set; the add, delete, build, load and
        /// settings handlers read it directly, so they rely on a project having been assigned.
        /// </summary>
        internal Project project = null;
        /// <summary>
        /// Mirrors project != null and is set only in the Project setter.
        /// </summary>
        internal bool hasProject = false;
        /// <summary>
        /// True only while a drop is being handled, so that items_Added does not append a second
        /// node for the item the drop handler re-adds itself.
        /// </summary>
        private bool ignoreItemsChange = false;
        /// <summary>
        /// Checked by ShowingEditor; while false, every in-place edit is cancelled.
        /// </summary>
        private bool enableNodeEdit = true;
        /// <summary>
        /// Backing field for EnableEdit, which also copies the value into the tree's Editable
        /// option.
        /// </summary>
        private bool enableEdit = true;

        public ProjectDesignerControl()
        {
            InitializeComponent();
            // These styles give double-buffered painting that redraws fully on resize, and they
            // let the control take focus as a tab stop.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.Selectable, true);
            TabStop = true;
            // Update the settings with the properties
            UpdateStyles();
        }

        /// <summary>
        /// Hidden from the property grid and from designer serialization, because the project is
        /// assigned at run time.
        /// </summary>
        [Browsable(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Project Project
        {
            get { return project; }
            // Clears every node and, for a non-null project, rebuilds the tree inside
            // BeginUnboundLoad/EndUnboundLoad; assigning null leaves an empty tree.
            set
            {
                project = value;
                hasProject = (project == null) ? false : true;

                explorerTreeList.BeginUnboundLoad();
                explorerTreeList.Nodes.Clear();
                if (hasProject)
                {
                    // The cell value is the ProjectItem itself, and the Tag holds the same item,
                    // so every handler can cast node.Tag back to ProjectItem.
                    var rootNode = explorerTreeList.AppendNode(new object[] { project.rootProjectItem }, null);
                    rootNode.Tag = project.rootProjectItem;
                    project.RootProjectItem.Changed += RootProjectItemOnChanged;
                    project.RootProjectItem.items.Added += items_Added;
                    // The root can hold children, so Add starts out enabled.
                    addBarSubItem.Enabled = true;
                    UpdateNode(rootNode);
                    SetNodeImage(rootNode);
                    rootNode.Expanded = true;
                    rootNode.ExpandAll();

                    // Both values are read as strings from the "ProjectDesigner" section, and a
                    // missing key yields "True", so both toggles default to on; bool.Parse throws
                    // on any stored text other than true or false.
                    if (project.externalSettings != null)
                    {                        
                        // read both first: checking Edit raises CheckedChanged, which writes both values back
                        bool propertyGrid = bool.Parse(project.externalSettings.GetSett("ProjectDesigner", "EnablePropertyGrid", "True"));
                        // The checkbox and EnableEdit are assigned together, so the tree's
                        // Editable option matches the checkbox from the start.
                        EnableEdit = enableEditBarCheckItem.Checked = bool.Parse(project.externalSettings.GetSett("ProjectDesigner", "EditEnable", "True"));
                        enablePropertyGridBarCheckItem.Checked = propertyGrid;
                    }
                }
                explorerTreeList.EndUnboundLoad();
            }
        }

        /// <summary>
        /// Read by HiddenEditor through the checkbox; the double-click handler can still switch
        /// Editable on for a folder rename.
        /// </summary>
        [Category("Behavior")]
        public bool EnableEdit
        {
            get { return enableEdit; }
            set { enableEdit = value; explorerTreeList.OptionsBehavior.Editable = enableEdit; }
        }

        /// <summary>
        /// Exposes the inner tree list to the host as a plain Control.
        /// </summary>
        public Control ExplorerControl
        {
            get { return explorerTreeList; }
        }

        /// <summary>
        /// Casts the focused node's Tag; when no node is focused, FocusedNode is null and this
        /// throws.
        /// </summary>
        public ProjectItem SelectedItem
        {
            get { return (ProjectItem)explorerTreeList.FocusedNode.Tag; }
        }

        /// <summary>
        /// Picks the image by key from the designer's collection ("folder", "program", "script" or
        /// "project") and uses the same index for the selected state; any other type keeps the
        /// node's current image.
        /// </summary>
        private void SetNodeImage(TreeListNode node)
        {
            ProjectItem item = (ProjectItem)node.Tag;
            switch (item.type)
            {
                case ProjectItem.ProjectItemType.Folder:
                    node.ImageIndex = explorerImageCollection.Images.IndexOf(explorerImageCollection.Images["folder"]);
                    node.SelectImageIndex = node.ImageIndex;
                    break;

                case ProjectItem.ProjectItemType.Program:
                    node.ImageIndex = explorerImageCollection.Images.IndexOf(explorerImageCollection.Images["program"]);
                    node.SelectImageIndex = node.ImageIndex;
                    break;

                case ProjectItem.ProjectItemType.Script:
                    node.ImageIndex = explorerImageCollection.Images.IndexOf(explorerImageCollection.Images["script"]);
                    node.SelectImageIndex = node.ImageIndex;
                    break;

                case ProjectItem.ProjectItemType.Project:
                    node.ImageIndex = explorerImageCollection.Images.IndexOf(explorerImageCollection.Images["project"]);
                    node.SelectImageIndex = node.ImageIndex;
                    break;
            }
        }

        /// <summary>
        /// Drops the node's existing children, then appends one tagged node per child item in list
        /// order and recurses, so a root holding Folder A, which holds Script B, becomes root → A →
        /// B.
        /// </summary>
        private void UpdateNode(TreeListNode parentNode)
        {
            parentNode.Nodes.Clear();
            ProjectItem item = (ProjectItem)parentNode.Tag;
            TreeListNode cNode;
            foreach (ProjectItem pi in item.items)
            {
                cNode = explorerTreeList.AppendNode(new object[] { pi }, parentNode, pi);
                cNode.Tag = pi;
                SetNodeImage(cNode);
                UpdateNode(cNode);
            }
        }

        /// <summary>
        /// Depth-first search that compares Tag by reference, returning the first match or null.
        /// </summary>
        private TreeListNode FindNode(TreeListNode parentNode, ProjectItem pi)
        {
            if (parentNode.Tag == pi) return parentNode;

            foreach (TreeListNode node in parentNode.Nodes)
            {
                TreeListNode find = FindNode(node, pi);
                if (find != null) return find;
            }
            return null;
        }

        /// <summary>
        /// Searches from the first top-level node, which is the project root, so it needs the tree
        /// to hold that node.
        /// </summary>
        private TreeListNode FindNode(ProjectItem pi)
        {
            return FindNode(explorerTreeList.Nodes[0], pi);
        }

        /// <summary>
        /// Only a change to the root item updates the tree, by writing its new name into column 0;
        /// changes reported for other items find their node but alter nothing.
        /// </summary>
        private void RootProjectItemOnChanged(object sender, ListEx<ProjectItem>.ListExItemEventArgs<ProjectItem> listExItemEventArgs)
        {
            var node = FindNode(listExItemEventArgs.Item);
            if (node == explorerTreeList.Nodes[0])
            {
                node.SetValue(0, listExItemEventArgs.Item.name);
            }
        }

        /// <summary>
        /// The third AppendNode argument sets the new node's Tag. Focusing the node raises
        /// FocusedNodeChanged and AfterFocusNode, so the toolbar state and the host's selection
        /// follow the added item.
        /// </summary>
        private void items_Added(object sender, ListEx<ProjectItem>.ListExItemEventArgs<ProjectItem> e)
        {
            // Skipped during a drop, whose handler builds the moved subtree itself.
            if (ignoreItemsChange) return;
            explorerTreeList.BeginUnboundLoad();
            TreeListNode parent = FindNode(e.Item.parent);            
            TreeListNode cNode = explorerTreeList.AppendNode(new object[] { e.Item }, parent, e.Item);
            SetNodeImage(cNode);
            explorerTreeList.EndUnboundLoad();
            explorerTreeList.FocusedNode = cNode;
        }

        /// <summary>
        /// Reached only when Add is enabled, that is, on a folder or the root. FindNode can locate
        /// the new script only if a node was appended for it before Add returned, after which
        /// OpenItem asks the host to open it.
        /// </summary>
        private void addScriptBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var parentNode = explorerTreeList.FocusedNode;
            ProjectItem parent = ((ProjectItem)parentNode.Tag);
            ProjectItem pi = new ProjectItem();
            pi.Type = ProjectItem.ProjectItemType.Script;
            pi.Name = "New Script";
            pi.projectObjectID = project.GetNewProgramID();
            parent.Items.Add(pi);
            OnOpenItem(pi);
            explorerTreeList.FocusedNode = FindNode(pi);            
        }

        /// <summary>
        /// Like the script case, but the folder is neither opened nor explicitly focused; all three
        /// kinds of item take their projectObjectID from GetNewProgramID.
        /// </summary>
        private void addFolderBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var parentNode = explorerTreeList.FocusedNode;
            ProjectItem parent = (ProjectItem)parentNode.Tag;
            ProjectItem pi = new ProjectItem();
            pi.Type = ProjectItem.ProjectItemType.Folder;
            pi.Name = "New Folder";
            pi.projectObjectID = project.GetNewProgramID();
            parent.Items.Add(pi);            
        }

        /// <summary>
        /// With no focused node, Delete is disabled and Add keeps its last state; otherwise Add is
        /// enabled only on folders and the root. The non-short-circuit | gives the same result as
        /// || for these two comparisons.
        /// </summary>
        private void explorerTreeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            if (e.Node == null) deleteBarButtonItem.Enabled = false;
            else
            {
                ProjectItem pi = (ProjectItem)e.Node.Tag;
                if (pi != null)
                {
                    addBarSubItem.Enabled = ((pi.type == ProjectItem.ProjectItemType.Folder) | (pi.type == ProjectItem.ProjectItemType.Project)) ? true : false;
                }
                else
                {                    
                    addBarSubItem.Enabled = false;
                    
                }
                // Compared by reference with the root item, so Delete is enabled on every other
                // node, including one with a null Tag.
                deleteBarButtonItem.Enabled = (pi == project.rootProjectItem) ? false : true;
            }
        }

        /// <summary>
        /// A blank or whitespace-only name is marked invalid. An accepted name is stored untrimmed,
        /// so "  Data " keeps its spaces.
        /// </summary>
        private void explorerTreeList_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            if (e.Value.ToString().Trim().Length == 0)
            {
                e.Valid = false; return;
            }
            ProjectItem pi = (ProjectItem)explorerTreeList.FocusedNode.Tag;
            pi.Name = e.Value.ToString();
        }

        /// <summary>
        /// The project root can never be renamed. Other nodes also need the tree's Editable option
        /// on, which EnableEdit and the double-click handler control.
        /// </summary>
        private void explorerTreeList_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!enableNodeEdit)
            {
                e.Cancel = true; return;
            }
            if (explorerTreeList.FocusedNode == explorerTreeList.Nodes[0]) e.Cancel = true;
        }

        /// <summary>
        /// Unlike the other add handlers, this one checks the focused item's type itself. It
        /// creates a Program bound to the project, registers it in project.programs, and links the
        /// new item to it by id and by reference; for example, id 7 gives the name "Program 7".
        /// Focus then returns to the parent node, not the new item.
        /// </summary>
        private void addProgramBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (explorerTreeList.FocusedNode.Tag is ProjectItem)
            {
                ProjectItem pi = (ProjectItem)explorerTreeList.FocusedNode.Tag;
                if (pi.type == ProjectItem.ProjectItemType.Folder || pi.type == ProjectItem.ProjectItemType.Project)
                {
                    var parentNode = explorerTreeList.FocusedNode;
                    ProjectItem parent = ((ProjectItem)parentNode.Tag);
                    ProjectItem newPi = new ProjectItem();
                    newPi.Type = ProjectItem.ProjectItemType.Program;
                    Program newPrg = new Program(project);
                    newPrg.id = project.GetNewProgramID();
                    project.programs.Add(newPrg);
                    newPi.projectObjectID = newPrg.id;
                    newPi.projectObject = newPrg;
                    newPi.Name = "Program " + newPrg.id; // once the item holds its program, which takes the name too
                    parent.Items.Add(newPi);
                    OnOpenItem(newPi);
                    explorerTreeList.FocusedNode = parentNode;
                }
            }
        }

        /// <summary>
        /// A left double-press opens the focused item without hit-testing the click position. On a
        /// folder cell, MouseDoubleClick also fires and starts a rename.
        /// </summary>
        private void explorerTreeList_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Clicks == 2)
            {
                if (e.Button == MouseButtons.Left)
                {
                    if (explorerTreeList.FocusedNode != null)
                    {
                        ProjectItem pi = (ProjectItem)explorerTreeList.FocusedNode.Tag;
                        OnOpenItem(pi);
                    }
                }
            }
        }

        /// <summary>
        /// The default button is No. After a Yes, the program or disposable object behind the item
        /// is released, the item leaves its parent's list, the focused node is deleted, and
        /// RemoveItem tells the host.
        /// </summary>
        private void deleteBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (DevExpress.XtraEditors.XtraMessageBox.Show("Are you sure you want to delete selected item?", "Project Explorer", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                ProjectItem pi = (ProjectItem)explorerTreeList.FocusedNode.Tag;
                if (pi.projectObject != null)
                {
                    if (pi.projectObject is Program)
                    {
                        project.programs.Remove((Program)pi.projectObject);
                        ((Program)(pi.projectObject)).Dispose();
                    }
                    if (pi.projectObject is IDisposable)
                    {
                        ((IDisposable)(pi.projectObject)).Dispose();
                    }
                }
                pi.parent.items.Remove(pi);
                explorerTreeList.DeleteNode(explorerTreeList.FocusedNode);
                OnRemoveItem(pi);
            }
        }

        /// <summary>
        /// Keeps the project root expanded at all times.
        /// </summary>
        private void explorerTreeList_BeforeCollapse(object sender, BeforeCollapseEventArgs e)
        {
            if (e.Node == explorerTreeList.Nodes[0])
            {
                e.CanCollapse = false; return;
            }
        }

        /// <summary>
        /// Raised after a script or program is added, and on a left double-press.
        /// </summary>
        public event ProjectItemEventHandler OpenItem;
        private void OnOpenItem(ProjectItem projectItem)
        {
            if (OpenItem != null) OpenItem(this, new ProjectItemEventArgs(projectItem));
        }

        /// <summary>
        /// Raised after the item is gone from both the model and the tree.
        /// </summary>
        public event ProjectItemEventHandler RemoveItem;
        private void OnRemoveItem(ProjectItem projectItem)
        {
            if (RemoveItem != null) RemoveItem(this, new ProjectItemEventArgs(projectItem));
        }

        /// <summary>
        /// Every node except the project root can be dragged.
        /// </summary>
        private void explorerTreeList_BeforeDragNode(object sender, BeforeDragNodeEventArgs e)
        {
            if (e.Node == explorerTreeList.Nodes[0]) e.CanDrag = false;
            else e.CanDrag = true;
        }

        /// <summary>
        /// Hit-tests the current mouse position. Move is allowed only onto a folder or the root
        /// that is neither the dragged node nor one of its descendants; for example, dragging
        /// Folder A onto its child B walks up from B, reaches A, and returns None.
        /// </summary>
        private DragDropEffects GetDragDropEffect(TreeList tl, TreeListNode dragNode)
        {
            TreeListNode targetNode;            
            Point mousePosition = tl.PointToClient(Control.MousePosition);
            TreeListHitInfo info = tl.CalcHitInfo(mousePosition);
            targetNode = info.Node;
            
            if (dragNode != null && targetNode != null && dragNode != targetNode)
            {                
                for (TreeListNode n = targetNode.ParentNode; n != null; n = n.ParentNode)
                    if (n == dragNode) return DragDropEffects.None; // not into its own subfolder
                ProjectItem pi = (ProjectItem)targetNode.Tag;
                if (pi.type == ProjectItem.ProjectItemType.Project || pi.type == ProjectItem.ProjectItemType.Folder)
                {
                    return DragDropEffects.Move;
                }
                return DragDropEffects.None;
            }
            return DragDropEffects.None;
        }

        /// <summary>
        /// In WinForms, DragDrop is raised only when this effect is not None, so this check limits
        /// drop targets to containers.
        /// </summary>
        private void explorerTreeList_DragOver(object sender, DragEventArgs e)
        {
            TreeListNode dragNode = e.Data.GetData(typeof(TreeListNode)) as TreeListNode;
            e.Effect = GetDragDropEffect(sender as TreeList, dragNode);
        }

        /// <summary>
        /// Moves the item in the model first, then replaces the old node with a new node for the
        /// same item under the target and refills it from the model with UpdateNode, so the moved
        /// subtree keeps its children.
        /// </summary>
        private void explorerTreeList_DragDrop(object sender, DragEventArgs e)
        {
            TreeListNode dragNode, targetNode;
            TreeList tl = sender as TreeList;
            Point p = tl.PointToClient(new Point(e.X, e.Y));
            dragNode = e.Data.GetData(typeof(TreeListNode)) as TreeListNode;
            TreeListHitInfo info = tl.CalcHitInfo(p);
            targetNode = info.Node;
            ProjectItem dragItem = (ProjectItem)dragNode.Tag;
            ProjectItem targetItem = (ProjectItem)targetNode.Tag;

            // Set before the model edits, so that the Add below does not also append a node
            // through items_Added.
            ignoreItemsChange = true;
            dragItem.parent.items.Remove(dragItem);            
            targetItem.items.Add(dragItem);
            explorerTreeList.BeginUpdate();
            tl.SetNodeIndex(dragNode, tl.GetNodeIndex(targetNode));
            dragNode.ParentNode.Nodes.Remove(dragNode);
            TreeListNode newNode = explorerTreeList.AppendNode(new object[] { dragNode.Tag }, targetNode,dragNode.Tag);
            newNode.Tag = dragNode.Tag;
            SetNodeImage(newNode);
            UpdateNode(newNode);
            explorerTreeList.EndUpdate();
            explorerTreeList.Update();
            e.Effect = DragDropEffects.None;
            ignoreItemsChange = false;
        }

        /// <summary>
        /// Uses the focused node as the dragged node; -1 hides the drag image, and otherwise index
        /// 2 is shown.
        /// </summary>
        private void explorerTreeList_CalcNodeDragImageIndex(object sender, CalcNodeDragImageIndexEventArgs e)
        {
            TreeList tl = sender as TreeList;
            if (GetDragDropEffect(tl, tl.FocusedNode) == DragDropEffects.None) e.ImageIndex = -1;
            else e.ImageIndex = 2;
        }

        /// <summary>
        /// Skipped in the designer. At run time, Project must already be set, because this
        /// subscribes to the project compiler's results.
        /// </summary>
        private void ProjectDesignerControl_Load(object sender, EventArgs e)
        {
            if (DesignMode) return;
            project.Compiler.CompileResult += ProjectCompileResult;
        }

        /// <summary>
        /// Re-raises each compiler result with this control as the sender.
        /// </summary>
        public event ProjectCompilerResultEventHandler CompileResult;
        private void OnCompileResult(ProjectCompilerResultEventArgs e)
        {
            if (CompileResult != null) CompileResult(this, e);
        }

        private void ProjectCompileResult(object sender, ProjectCompilerResultEventArgs e)
        {
            OnCompileResult(e);
        }

        private void barButtonItem1_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
        }

        /// <summary>
        /// Raised on every AfterFocusNode.
        /// </summary>
        public event EventHandler SelectionChanged;
        private void OnSelChanged()
        {
            if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Always reports the selection, and also asks the host to show the item in its property
        /// grid while the Property Grid toggle is down.
        /// </summary>
        private void explorerTreeList_AfterFocusNode(object sender, NodeEventArgs e)
        {
            OnSelChanged();
            if (enablePropertyGridBarCheckItem.Down)
            {
                OnDoSelectItemInPropertyGrid();
            }
        }

        public event EventHandler DoSelectItemInPropertyGrid;
        private void OnDoSelectItemInPropertyGrid()
        {
            if (DoSelectItemInPropertyGrid != null) DoSelectItemInPropertyGrid(this, EventArgs.Empty);
        }

        /// <summary>
        /// Each of the three toggle handlers writes both settings, so after any toggle the stored
        /// pair matches both checkboxes. These handlers also run while the Project setter restores
        /// the values, which is why the setter reads both values first.
        /// </summary>
        private void enablePropertyGridBarCheckItem_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if(project.externalSettings != null)
            {
                project.externalSettings.SetSett("ProjectDesigner", "EditEnable", enableEditBarCheckItem.Checked.ToString());
                project.externalSettings.SetSett("ProjectDesigner", "EnablePropertyGrid", enablePropertyGridBarCheckItem.Checked.ToString());
            }
        }

        /// <summary>
        /// Applies the checkbox to the tree through EnableEdit before saving.
        /// </summary>
        private void enableEditBarCheckItem_CheckedChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            EnableEdit = enableEditBarCheckItem.Checked;
            if (project.externalSettings != null)
            {
                project.externalSettings.SetSett("ProjectDesigner", "EditEnable", enableEditBarCheckItem.Checked.ToString());
                project.externalSettings.SetSett("ProjectDesigner", "EnablePropertyGrid", enablePropertyGridBarCheckItem.Checked.ToString());
            }
        }

        /// <summary>
        /// On a folder cell, switches Editable on and opens the editor even when Enable Edit is
        /// off; the folder is taken from the focused node, not from the hit position.
        /// </summary>
        private void explorerTreeList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            TreeListHitInfo info = explorerTreeList.CalcHitInfo(e.Location);
            if (info.HitInfoType == HitInfoType.Cell)
            {
                if (explorerTreeList.FocusedNode != null)
                {
                    ProjectItem pi = (ProjectItem)explorerTreeList.FocusedNode.Tag;
                    if (pi.type == ProjectItem.ProjectItemType.Folder)
                    {
                        explorerTreeList.OptionsBehavior.Editable = true;
                        explorerTreeList.ShowEditor();
                    }
                }
            }
        }

        /// <summary>
        /// Restores the read-only state after a double-click rename when Enable Edit is unchecked.
        /// </summary>
        private void explorerTreeList_HiddenEditor(object sender, EventArgs e)
        {
            if (!enableEditBarCheckItem.Checked)
            {
                explorerTreeList.OptionsBehavior.Editable = false;
            }
        }

        /// <summary>
        /// Saves the same two settings as the CheckedChanged handlers.
        /// </summary>
        private void enablePropertyGridBarCheckItem_DownChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (project.externalSettings != null)
            {
                project.externalSettings.SetSett("ProjectDesigner", "EditEnable", enableEditBarCheckItem.Checked.ToString());
                project.externalSettings.SetSett("ProjectDesigner", "EnablePropertyGrid", enablePropertyGridBarCheckItem.Checked.ToString());
            }
        }

        /// <summary>
        /// BuildProject runs on the UI thread between the two cursor changes, and its results come
        /// back through the compiler event subscribed in Load.
        /// </summary>
        private void buildBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            this.ParentForm.Cursor = Cursors.WaitCursor;
            project.Compiler.BuildProject();
            this.ParentForm.Cursor = Cursors.Default;
        }
    }
}
