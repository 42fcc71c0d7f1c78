/*
 * Hosts the application's main MDI window: a bar manager for menus and toolbars, dockable panels
 * for a node palette, explorer, properties, output, errors and regex tools, and a tabbed MDI area
 * where project editor forms open. On load it fills the node palette from the plugin manager's
 * categories, keeps a copy of the designer dock layout, restores the saved layout, then reopens
 * the last project file or starts a new project, and finally rebuilds the regex tool tabs from an
 * XML file. Menu enable states follow the active MDI child through the tab-change handler, and
 * open, save and save-as work through ProjectXtraForm and EditXtraForm. Window bounds, window
 * state and two view toggles are tracked in fields and written to the settings file on closing,
 * together with the dock layout. Every key event the form previews also copies the modifier keys
 * into static fields of ProjectDesignerControl.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.Utils;
using DevExpress.Skins;
using RENVOTEC.Crawler.API;
using RENVOTEC.Crawler.API.Data;
using RENVOTEC.Crawler.API.Designers.Controls;
using RENVOTEC.Crawler.API.Model;
using RENVOTEC.Crawler.Forms.Edit;

namespace RENVOTEC.Crawler.Forms {
    /// <summary>
    /// Main MDI container; project editors open as its children, and the other forms reach its
    /// internal panels and controls directly.
    /// </summary>
    public class MainXtraForm : DevExpress.XtraEditors.XtraForm {
        /// <summary>
        /// Created once, on the first UpdateNodesTree call, as a Name-sorted view over the Nodes
        /// table and bound to the tree; the filter box sets its RowFilter, and FormClosing sets it
        /// back to null.
        /// </summary>
        private System.Data.DataView nodesDataView;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar mainMenuBar;
        private DevExpress.XtraBars.Bar bar2;
        private DevExpress.XtraBars.Bar statusBar;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarSubItem fileBarSubItem;
        private DevExpress.XtraBars.BarButtonItem exitBarButtonItem;
        private DevExpress.XtraTabbedMdi.XtraTabbedMdiManager xtraTabbedMdiManager;
        private DevExpress.XtraBars.BarSubItem helpBarSubItem;
        private DevExpress.XtraBars.BarButtonItem aboutBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem actionsDesignerBarButtonItem;
        private DevExpress.XtraBars.BarSubItem editBarSubItem;
        private DevExpress.XtraBars.BarSubItem fileNewBarSubItem;
        private DevExpress.XtraBars.BarButtonItem fileNewProgramBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem fileOpenBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem fileSaveBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem editCutBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem editCopyBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem editPasteBarButtonItem;
        private DevExpress.XtraBars.BarSubItem viewBarSubItem;
        private DevExpress.XtraBars.BarSubItem toolsBarSubItem;
        private DevExpress.XtraBars.BarButtonItem toolsOptionsBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem newProjectBarButtonItem;
        private DevExpress.XtraBars.BarSubItem editProjectBarSubItem;
        private DevExpress.XtraBars.BarButtonItem editProjectPreferencesBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem projectBarButtonItem;
        private DevExpress.XtraBars.BarSubItem editProjectAddBarSubItem;
        private DevExpress.XtraBars.BarButtonItem editProjectAddProgramBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem editProjectAddActionBarButtonItem;
        private DevExpress.XtraBars.BarSubItem barSubItem1;
        private DevExpress.XtraBars.BarButtonItem fileCloseBarButtonItem;
        private DevExpress.XtraBars.BarSubItem editProjectToolbarBarSubItem;
        private DevExpress.XtraBars.BarButtonItem deleteBarButtonItem;
        private DevExpress.XtraBars.PopupMenu projectPopupMenu;
        private DevExpress.XtraBars.Docking.DockManager dockManager;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController;
        internal DevExpress.XtraBars.Docking.DockPanel explorerDockPanel;
        internal DevExpress.XtraEditors.LabelControl emptyLabelControl;
        private DevExpress.XtraBars.BarButtonItem viewExplorerBarButtonItem;
        private System.Windows.Forms.SaveFileDialog saveProjectFileDialog;
        private DevExpress.XtraBars.BarButtonItem saveAsBarButtonItem;
        private System.Windows.Forms.OpenFileDialog projectOpenFileDialog;
        private DevExpress.XtraBars.Docking.DockPanel nodesDockPanel;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer1;
        internal DevExpress.XtraEditors.LabelControl emptyNodesLabelControl;
        private DevExpress.Utils.ImageCollection nodesImageCollection;
        private DevExpress.XtraBars.BarButtonItem viewNodesBarButtonItem;
        private NodesDataSet nodesDataSet;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colNodeInfo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colImageIndex;
        private DevExpress.XtraEditors.GroupControl nodeFilterGroupControl;
        private DevExpress.XtraEditors.TextEdit nodeFilterTextEdit;
        internal System.Windows.Forms.Panel nodesTreePanel;
        internal TreeListEx nodesTreeList;
        private DevExpress.XtraBars.BarButtonItem viewDebugInfoBarButtonItem;
        private DevExpress.XtraBars.Docking.DockPanel panelContainer1;
        private DevExpress.XtraBars.Docking.DockPanel propertiesDockPanel;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer2;
        internal DevExpress.XtraVerticalGrid.PropertyGridControl nodePropertyGridControl;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer3;
        private System.Windows.Forms.Panel outputPanel;
        internal System.Windows.Forms.RichTextBox outputRichTextBox;
        private System.Windows.Forms.Timer splashCloseTimer;
        private DevExpress.XtraBars.BarStaticItem timeBarStaticItem;
        private System.Windows.Forms.Timer timeUpdateTimer;
        private DevExpress.XtraBars.BarButtonItem viewResetLayoutBarButtonItem;
        private DevExpress.XtraBars.Docking.DockPanel panelContainer2;
        internal DevExpress.XtraBars.Docking.DockPanel errorsDockPanel;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer4;
        internal ErrorsUserControl errorsUserControl;
        internal DevExpress.XtraBars.Docking.DockPanel outputDockPanel;
        private DevExpress.XtraBars.Docking.DockPanel regexToolsDockPanel;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer5;
        private DevExpress.XtraBars.BarButtonItem viewRegexToolsBarButtonItem;
        private DevExpress.XtraTab.XtraTabControl regexXtraTabControl;
        /// <summary>
        /// Path that Load hands to the open handler; a non-empty value makes that handler skip the
        /// file dialog, and the handler resets it to empty after every open attempt.
        /// </summary>
        private string fileToOpen = "";
        /// <summary>
        /// Holds the timers, managers and image collection created with it, so Dispose can release
        /// them all together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public MainXtraForm() {
            // Builds every control and wires all the handlers; the plugin tree, layout and project
            // are loaded later, in Load.
            InitializeComponent();
        }

        private void exitBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            // Close raises FormClosing, which saves settings and the dock layout before the form
            // goes away.
            Close();
        }

        private void aboutBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            DevExpress.XtraEditors.XtraMessageBox.Show("RENVOTEC Crawler\n\n\tVersion: 0.1 Alpha\n\tDeveloped by: \tSample Studio Ltd.\n\t\t\t\t\t\t\t\tSample City\n\n\tContact:\t\t\t  info@samplestudio.example\n\tWeb:\t\t\t\t   www.samplestudio.example", "RENVOTEC Crawler", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        // log
        public void Log(String msg, String type = "info") {
            // Appends one entry as two styled runs, a timestamp and type header and then the
            // message; for example Log("done") at 3:04:05.6 pm appends "03:04:05.6 (info) > done",
            // because "hh" is a 12-hour clock with no AM/PM marker.
            outputRichTextBox.SuspendLayout();
            // The newline goes before an entry rather than after it, so the first entry does not
            // start the box with an empty line.
            if (outputRichTextBox.TextLength > 0) outputRichTextBox.AppendText("\n");
            int iStart = outputRichTextBox.TextLength;
            String logType = DateTime.Now.ToString("hh:mm:ss.f") + " (" + type + ")";
            outputRichTextBox.AppendText(logType);
            // iStart was taken before the append, so this selection covers exactly the header text
            // that was just added, and only that is styled with the panel font and the highlight
            // colour.
            outputRichTextBox.SelectionStart = iStart;
            outputRichTextBox.SelectionLength = logType.Length;
            outputRichTextBox.SelectionFont = outputPanel.Font;
            outputRichTextBox.SelectionColor = System.Drawing.Color.PaleGoldenrod;
            // Moved to the new end so the message run is styled on its own and does not take on
            // the header style.
            iStart = outputRichTextBox.TextLength;
            String logMsg = " > " + msg;
            outputRichTextBox.AppendText(logMsg);
            outputRichTextBox.SelectionStart = iStart;
            outputRichTextBox.SelectionLength = outputRichTextBox.TextLength - iStart;
            // Puts the message back to the box's own font and colour; without this it would
            // inherit the styling of the selection applied just before.
            outputRichTextBox.SelectionFont = outputRichTextBox.Font;
            outputRichTextBox.SelectionColor = outputRichTextBox.ForeColor;
            outputRichTextBox.SelectionLength = 0;
            // Collapses the selection and puts the caret on the last character; the message run
            // always holds at least " > ", so the position is never negative, and ScrollToCaret
            // keeps the newest entry in view.
            outputRichTextBox.SelectionStart = outputRichTextBox.TextLength - 1;
            outputRichTextBox.ScrollToCaret();
            outputRichTextBox.ResumeLayout();
        }

        public void UpdateNodesTree() {
            // Rebuilds a two-level list: one row per category with no parent, no image (-1) and no
            // NodeInfo, and under it one row per type in that category, each with its icon
            // appended to the image collection and its index stored on the row.
            nodesDataSet.Clear();
            PluginManager plugMan = Program.plugMan;
            foreach (string cat in plugMan.GetCategoryNames()) {
                NodesDataSet.CategoriesRow catRow = nodesDataSet.Categories.AddCategoriesRow(cat);
                int catIndex = -1;
                // The 0 passed here and the 1 passed for type rows below are the Type values that
                // the tree handlers and the filter read to tell a category from a node.
                NodesDataSet.NodesRow catNodeRow = nodesDataSet.Nodes.AddNodesRow((NodesDataSet.NodesRow)null, cat, catIndex, null, 0, catRow);
                // A SortedDictionary, so the types of a category are added in key order.
                SortedDictionary<string, NodeInfo> cats = plugMan.GetCategoryTypes(cat);
                foreach (string name in cats.Keys) {
                    NodeInfo ni = cats[name];
                    // Images.Add returns the index of the new image; that index is stored on the
                    // row so the tree can draw this type's icon from the collection.
                    int index = nodesImageCollection.Images.Add(ni.Icon.Image, ni.Icon.ImageName);
                    NodesDataSet.NodesRow nodeRow = nodesDataSet.Nodes.AddNodesRow(catNodeRow, ni.Name, index, ni, 1, catRow);
                }
            }
            // The view and the binding are made only once; later calls clear and refill the same
            // table, which the existing view already wraps.
            if (nodesDataView == null) {
                nodesDataView = new System.Data.DataView(nodesDataSet.Nodes);
                nodesDataView.Sort = "Name";
                nodesTreeList.DataSource = nodesDataView;
                nodesTreeList.ExpandAll();
            }
            if (nodesTreeList.Nodes.Count > 0) {
                nodesTreeList.ExpandAll();
                // Focuses the first type under the first category, because BeforeFocusNode would
                // move focus away from a category row anyway.
                nodesTreeList.FocusedNode = nodesTreeList.Nodes[0].Nodes[0];
            }
        }


        /// <summary>
        /// A category row that has children never takes focus: it is expanded and focus moves on to
        /// its first child; a category with no children can still be focused normally.
        /// </summary>
        private void nodesTreeList_BeforeFocusNode(object sender, DevExpress.XtraTreeList.BeforeFocusNodeEventArgs e) {
            if (e.Node != null) {
                byte tag = Convert.ToByte(e.Node.GetValue(colType));
                if (tag == 0) {	//category
                    if (e.Node.Nodes.Count > 0) {
                        e.CanFocus = false;
                        e.Node.ExpandAll();
                        nodesTreeList.FocusedNode = e.Node.Nodes[0];
                    }
                }
            }
        }

        /// <summary>
        /// Only node rows (Type 1) can be dragged out of the palette; category rows stay where they
        /// are.
        /// </summary>
        private void nodesTreeList_BeforeDragNode(object sender, DevExpress.XtraTreeList.BeforeDragNodeEventArgs e) {
            byte tag = Convert.ToByte(e.Node.GetValue(colType));
            if (tag == 1) {	//node
                e.CanDrag = true;
            }
            else {
                e.CanDrag = false;
            }
        }

        /// <summary>
        /// The tree accepts no drops at all, so dragging a node over the palette itself shows the
        /// no-drop cursor.
        /// </summary>
        private void nodesTreeList_DragOver(object sender, System.Windows.Forms.DragEventArgs e) {
            // Indicate that the item cannot be dropped here.
            e.Effect = System.Windows.Forms.DragDropEffects.None;
        }

        private void nodesTreeList_CalcNodeDragImageIndex(object sender, DevExpress.XtraTreeList.CalcNodeDragImageIndexEventArgs e) {
            // -1 shows no drop-position indicator image while a node is being dragged.
            e.ImageIndex = -1;
        }

        private void viewDebugInfoBarButtonItem_DownChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            // The static flag is read by the designer controls; then only the Program tabs of the
            // active project form are invalidated, so they repaint with or without the debug info.
            ProjectDesignerControl.EnableDebug = viewDebugInfoBarButtonItem.Down;
            if (this.ActiveMdiChild is ProjectXtraForm) {
                ProjectXtraForm pef = (ProjectXtraForm)this.ActiveMdiChild;
                foreach (XtraTabPage tab in pef.pagesXtraTabControl.TabPages) {
                    if (tab.Tag is ProjectItem) {
                        ProjectItem pi = (ProjectItem)tab.Tag;
                        if (pi.Type == ProjectItem.ProjectItemType.Program) {
                            tab.Invalidate(true);
                        }
                    }
                }
            }
        }

        private void outputDockPanel_CustomButtonClick(object sender, DevExpress.XtraBars.Docking2010.ButtonEventArgs e) {
            // The header button is matched by its caption, so renaming the "Clear" button in the
            // designer would stop this from working.
            if (e.Button.Properties.Caption == "Clear") {
                outputRichTextBox.Text = "";
            }
        }

        private void MainXtraForm_Activated(object sender, EventArgs e) {
            // The splash screen is closed by a timer once the main form has been activated; the
            // Enabled check keeps later activations within the timer interval of 2000 ms from
            // restarting the countdown.
            if (Program.splashForm != null) {
                if (!splashCloseTimer.Enabled) {
                    splashCloseTimer.Enabled = true;
                }
            }
        }

        private void splashCloseTimer_Tick(object sender, EventArgs e) {
            // Runs once: the splash is disposed and its static reference cleared, so later
            // Activated events do nothing, and the timer is stopped.
            Program.splashForm.Dispose();
            Program.splashForm = null;
            splashCloseTimer.Enabled = false;
        }

        private void nodesTreeList_CustomDrawNodeImages(object sender, DevExpress.XtraTreeList.CustomDrawNodeImagesEventArgs e) {
            // Node rows draw their own icon into a 24x24 box at the select-image position; the
            // source rectangle is the collection's full ImageSize, 24x24 as set in the designer,
            // so the icon is drawn at 1:1 scale. Category rows keep the default drawing.
            byte tag = Convert.ToByte(e.Node.GetValue(colType));
            if (tag == 1) {
                e.Handled = true;
                System.Drawing.Rectangle size = e.SelectRect;
                size.Width = 24;
                size.Height = 24;
                e.Graphics.DrawImage(nodesImageCollection.Images[e.SelectImageIndex], size, new System.Drawing.Rectangle(new System.Drawing.Point(), nodesImageCollection.ImageSize), System.Drawing.GraphicsUnit.Pixel);
            }
        }

        private void nodesTreeList_CalcNodeHeight(object sender, DevExpress.XtraTreeList.CalcNodeHeightEventArgs e) {
            byte tag = Convert.ToByte(e.Node.GetValue(colType));
            if (tag == 1) {
                // Both row kinds are 24 px high, matching the drawn icon size; AutoNodeHeight is
                // off in the designer, so this handler alone sets the height.
                e.NodeHeight = 24;
            }
            else {
                e.NodeHeight = 24;
            }
        }

        /// <summary>
        /// Shared by every Name cell: no wrapping, left aligned and vertically centred in the cell.
        /// It is disposed in FormClosing.
        /// </summary>
        private System.Drawing.StringFormat nodesCatStringFormat = new System.Drawing.StringFormat(System.Drawing.StringFormatFlags.NoWrap) {
            Alignment = System.Drawing.StringAlignment.Near,
            LineAlignment = System.Drawing.StringAlignment.Center,
        };

        /// <summary>
        /// Category names are drawn in the tree's header-panel font, which the designer sets to
        /// 11.25 pt bold, and node names in the cell's own font, both in white; other columns keep
        /// the default drawing.
        /// </summary>
        private void nodesTreeList_CustomDrawNodeCell(object sender, DevExpress.XtraTreeList.CustomDrawNodeCellEventArgs e) {
            if (e.Column == this.colName) {
                byte tag = Convert.ToByte(e.Node.GetValue(colType));
                if (tag == 0) {	//category
                    e.Handled = true;
                    e.Graphics.DrawString(e.CellText, this.nodesTreeList.Appearance.HeaderPanel.Font, System.Drawing.Brushes.White, e.Bounds, nodesCatStringFormat);
                }
                else if (tag == 1) {	//node
                    e.Handled = true;
                    e.Graphics.DrawString(e.CellText, e.Appearance.Font, System.Drawing.Brushes.White, e.Bounds, nodesCatStringFormat);
                }
            }
        }

        private void nodeFilterTextEdit_TextChanged(object sender, EventArgs e) {
            // Keeps every row whose Name contains the typed text, plus all category rows (Type =
            // 0), so that matching nodes still have their parent; typing get gives "Name LIKE
            // '%get%' OR Type = 0", and an empty box gives '%%', which matches every row.
            nodesDataView.RowFilter = "Name LIKE '%" + EscapeLikeValue(nodeFilterTextEdit.Text) + "%' OR Type = 0";
            nodesTreeList.ExpandAll();
        }

        /// <summary>
        /// Makes user text literal inside a DataView LIKE pattern: each [, ], * and % is wrapped in
        /// brackets and each single quote is doubled, so the quoted string stays closed; for
        /// example 50%'s becomes 50[%]''s, and null gives an empty string.
        /// </summary>
        private static string EscapeLikeValue(string value) {
            if (value == null) return "";
            System.Text.StringBuilder sb = new System.Text.StringBuilder(value.Length);
            foreach (char ch in value) {
                if (ch == '[' || ch == ']' || ch == '*' || ch == '%') sb.Append('[').Append(ch).Append(']');
                else if (ch == '\'') sb.Append("''");
                else sb.Append(ch);
            }
            return sb.ToString();
        }

        private void MainXtraForm_Load(object sender, EventArgs e) {
            // The node palette is filled before the layout is restored and before a project opens.
            UpdateNodesTree();
            saveProjectFileDialog.InitialDirectory = Program.projectsPath;
            // The designer's dock layout is saved once, only while the file is missing, so that
            // Reset Layout can go back to it; it is written relative to the current directory,
            // while main_layout.xml sits under Program.exePath.
            if (!System.IO.File.Exists("main_default_layout.xml")) dockManager.SaveToXml("main_default_layout.xml");
            if (System.IO.File.Exists(Program.exePath + "main_layout.xml")) {
                dockManager.RestoreFromXml(Program.exePath + "main_layout.xml");
            }
            // When the last project file exists, fileToOpen is set before the click so the open
            // handler skips its dialog; otherwise a new project is started.
            string lastProj = Program.exePath + "current_project.pxcproj";
            if (System.IO.File.Exists(lastProj)) {
                fileToOpen = lastProj;
                fileOpenBarButtonItem.PerformClick();
            }
            else {
                newProjectBarButtonItem.PerformClick();
            }
            // Regex tool tabs are rebuilt last, from regex_tools.xml if it exists.
            RestoreRegexTools();
        }

        private void xtraTabbedMdiManager_SelectedPageChanged(object sender, EventArgs e) {
             // The enable states are worked out again on every MDI tab change: the project items
             // need a ProjectXtraForm child, and Close needs any child.
             editProjectBarSubItem.Enabled = (this.ActiveMdiChild != null && this.ActiveMdiChild is ProjectXtraForm);
            editProjectToolbarBarSubItem.Enabled = editProjectBarSubItem.Enabled;
            editProjectPreferencesBarButtonItem.Enabled = editProjectBarSubItem.Enabled;
            fileCloseBarButtonItem.Enabled = (this.ActiveMdiChild != null);
            // Save starts disabled and is turned on only when the child is an EditXtraForm that
            // reports CanSave; Save As then follows whatever Save ended up as.
            fileSaveBarButtonItem.Enabled = false;
            if (this.ActiveMdiChild is EditXtraForm) {
                EditXtraForm ef = (EditXtraForm)this.ActiveMdiChild;
                fileSaveBarButtonItem.Enabled = ef.CanSave;
                deleteBarButtonItem.Enabled = ef.CanDelete;
            }
            saveAsBarButtonItem.Enabled = fileSaveBarButtonItem.Enabled;
        }

        private void MainXtraForm_KeyDown(object sender, KeyEventArgs e) {
            // Escape closes the main window only when no modifier is held; KeyPreview is on, so
            // the form sees the key before the focused control does.
            if (!e.Control && !e.Alt && !e.Shift) {
                if (this.ActiveControl != null) {
                    Control active = this.ActiveControl; // the focused control lies inside the MDI child and its user controls
                    while (active is ContainerControl && ((ContainerControl)active).ActiveControl != null) active = ((ContainerControl)active).ActiveControl;
                    if (!active.Name.StartsWith("filter") && !active.Name.StartsWith("nodeFilter")) { //disallow closing the form while the node filter is active
                        // Reached only when the innermost focused control's name does not start
                        // with "filter" or "nodeFilter".
                        if (e.KeyCode == Keys.Escape) {
                            Close();
                        }
                    }
                }
                else if (e.KeyCode == Keys.Escape) {
                    Close();
                }
            }
            // Modifier state is copied on every key down and key up, whatever else happened above,
            // so the designer controls can read which modifiers are currently held.
            ProjectDesignerControl.ctrlDown = e.Control;
            ProjectDesignerControl.altDown = e.Alt;
            ProjectDesignerControl.shiftDown = e.Shift;
        }

        private void MainXtraForm_KeyUp(object sender, KeyEventArgs e) {
            ProjectDesignerControl.ctrlDown = e.Control;
            ProjectDesignerControl.altDown = e.Alt;
            ProjectDesignerControl.shiftDown = e.Shift;
        }

        private void explorerDockPanel_VisibilityChanged(object sender, DevExpress.XtraBars.Docking.VisibilityChangedEventArgs e) {
            // Panel visibility and the View check button are kept in sync both ways; the button
            // handlers change visibility only when the two differ, which stops the two handlers
            // from triggering each other again and again.
            viewExplorerBarButtonItem.Down = explorerDockPanel.Visible;
        }
        private void nodesDockPanel_VisibilityChanged(object sender, DevExpress.XtraBars.Docking.VisibilityChangedEventArgs e) {
            viewNodesBarButtonItem.Down = nodesDockPanel.Visible;
        }

        private void viewExplorerBarButtonItem_DownChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            if (viewExplorerBarButtonItem.Down != explorerDockPanel.Visible) explorerDockPanel.Visible = viewExplorerBarButtonItem.Down;
        }

        private void viewNodesBarButtonItem_DownChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            if (viewNodesBarButtonItem.Down != nodesDockPanel.Visible) nodesDockPanel.Visible = viewNodesBarButtonItem.Down;
        }

        private void viewRegexToolsBarButtonItem_DownChanged(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            if (viewRegexToolsBarButtonItem.Down != regexToolsDockPanel.Visible) {
                regexToolsDockPanel.Visible = viewRegexToolsBarButtonItem.Down;
            }
        }

        private void newProjectBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            // A new project form is shown and then its own add-program button is clicked, so every
            // new project starts with one program.
            ProjectXtraForm pf = new ProjectXtraForm();
            pf.MdiParent = this;
            pf.PopupMenu = projectPopupMenu;
            pf.Show();
            pf.projectDesignerControl.addProgramBarButtonItem.PerformClick();
        }

        private void fileCloseBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            // The Close button is enabled only while an MDI child exists; the child is disposed
            // directly.
            this.ActiveMdiChild.Dispose();
        }

        private void fileOpenBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            // Uses the preset path from Load when there is one; otherwise asks the user, and a
            // cancelled dialog leaves the path empty, so nothing opens.
            string filePath = fileToOpen;
            if (filePath.Length == 0) {
                if (projectOpenFileDialog.ShowDialog(this) == DialogResult.OK) {
                    filePath = projectOpenFileDialog.FileName;
                }
            }
            if (filePath.Length > 0) {
                Project p = Project.LoadFromFile(filePath);
                ProjectXtraForm pf = new ProjectXtraForm(p);
                // Only a file chosen in the dialog becomes the form's save path; the project
                // reopened at startup keeps an empty filePath, so its first Save follows the
                // unsaved-project path in the save handler.
                if (fileToOpen.Length == 0) pf.filePath = filePath;
                pf.MdiParent = this;
                pf.PopupMenu = projectPopupMenu;
                pf.Show();
                filePath = "";
            }
            // Cleared so that the next Open from the menu shows the dialog again.
            fileToOpen = "";
        }

        private void fileSaveBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            // Only project forms are saved. With no known path, the suggested name is the project
            // name plus ".pxcproj"; a name starting with "_" is saved straight into
            // Program.projectsPath without a dialog (a project _scratch goes to
            // projectsPath\_scratch.pxcproj), and any other name asks for a location. A known path
            // is overwritten in place.
            EditXtraForm f = (EditXtraForm)this.ActiveMdiChild;
            if (this.ActiveMdiChild is ProjectXtraForm) {
                if (f.filePath.Length == 0) {
                    ProjectXtraForm ef = (ProjectXtraForm)f;
                    saveProjectFileDialog.FileName = ef.project.Name + ".pxcproj";
                    if (saveProjectFileDialog.FileName.StartsWith("_")) {
                        f.DoSave(System.IO.Path.Combine(Program.projectsPath, saveProjectFileDialog.FileName));
                    }
                    else {
                        if (saveProjectFileDialog.ShowDialog(this) == DialogResult.OK) {
                            f.DoSave(saveProjectFileDialog.FileName);
                        }
                    }
                }
                else {
                    f.DoSave(f.filePath);
                }
            }
        }

        private void saveAsBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            // Always asks for a location, even when the project already has a path.
            EditXtraForm f = (EditXtraForm)this.ActiveMdiChild;
            if (this.ActiveMdiChild is ProjectXtraForm) {
                if (saveProjectFileDialog.ShowDialog(this) == DialogResult.OK) {
                    f.DoSave(saveProjectFileDialog.FileName);
                }
            }
        }

        /// <summary>
        /// The getter reads the panel, but the setter goes through the check button, so DownChanged
        /// is what shows or hides the panel. The name is one of those FormClosing hands to
        /// Program.sett.
        /// </summary>
        public bool ViewRegexTools {
            get { return regexToolsDockPanel.Visible; }
            set { viewRegexToolsBarButtonItem.Down = value; }
        }

        public bool ViewDebugInfo {
            get { return viewDebugInfoBarButtonItem.Down; }
            set { viewDebugInfoBarButtonItem.Down = value; }
        }

        private System.Drawing.Point settLocation = new System.Drawing.Point();
        private System.Drawing.Size settSize = new System.Drawing.Size();
        private FormWindowState settWindowState = FormWindowState.Normal;

        /// <summary>
        /// The setters apply the value to the form at once and record it; the getters return the
        /// values that OnMove and OnSizeChanged keep up to date, and these are what FormClosing
        /// persists.
        /// </summary>
        public System.Drawing.Point SettLocation {
            get { return settLocation; }
            set {
                settLocation = value;
                this.Location = value;
            }
        }
        public System.Drawing.Size SettSize {
            get { return settSize; }
            set {
                settSize = value;
                this.Size = value;
            }
        }
        public FormWindowState SettWindowState {
            get { return settWindowState; }
            set {
                settWindowState = value;
                this.WindowState = value;
            }
        }

        private void MainXtraForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
            // The strings must match the public property names of this class, since the settings
            // store saves the control's properties by these names.
            Program.sett.SaveControl(this, new string[] { "SettLocation", "SettSize", "SettWindowState", "ViewDebugInfo", "ViewRegexTools" } );
            Program.sett.Save(Program.exePath + "settings.xml");
            dockManager.SaveLayoutToXml(Program.exePath + "main_layout.xml");

            // The StringFormat and the view are released here; the tree's DataSource is cleared
            // first so it never keeps a reference to a disposed view.
            if (nodesCatStringFormat != null) {
                nodesCatStringFormat.Dispose();
                nodesCatStringFormat = null;
            }
            if (nodesDataView != null) {
                nodesTreeList.DataSource = null;
                if (nodesDataView.IsInitialized) {
                    nodesDataView.Dispose();
                }
                nodesDataView = null;
            }
        }

        protected override void OnMove(EventArgs e) {
            base.OnMove(e);
            // The location is recorded only in the Normal state, so maximised or minimised bounds
            // never replace the restore bounds, and Minimized is never recorded, so the next start
            // does not open minimised.
            if (this.WindowState == FormWindowState.Normal) settLocation = this.Location;
            if (this.WindowState != FormWindowState.Minimized) settWindowState = this.WindowState;
        }

        protected override void OnSizeChanged(EventArgs e) {
            base.OnSizeChanged(e);
            // Same rules as OnMove: the size is recorded only in the Normal state, and a minimised
            // state is ignored.
            if (this.WindowState == FormWindowState.Normal) settSize = this.Size;
            if (this.WindowState != FormWindowState.Minimized) settWindowState = this.WindowState;
        }

        protected override void WndProc(ref Message m) {
            // Handles WM_COPYDATA from another process; the payload is read as text, split on ';',
            // and its first field is compared with "add". Result 1 tells the sender the message
            // was handled, and every other message goes on to the base class.
            if (m.Msg == RENVOTEC.Crawler.API.Utils.Win32.WM_COPYDATA) {
                RENVOTEC.Crawler.API.Utils.Win32.COPYDATASTRUCT cds = (RENVOTEC.Crawler.API.Utils.Win32.COPYDATASTRUCT)m.GetLParam(typeof(RENVOTEC.Crawler.API.Utils.Win32.COPYDATASTRUCT));
                unsafe {
                    // cbData counts bytes and a char is 2 bytes, so for example 26 bytes gives 13
                    // UTF-16 characters, such as "add;type;link".
                    string input = new string((char*)(void*)cds.lpData, 0, (cds.cbData / sizeof(char)));
                    string[] msg = input.Split(';');
                    if (msg.Length > 0) {
                        if (msg[0] == "add") {
                            string elType = msg[1];
                            string elPermalink = msg[2];
                        }
                    }
                }
                m.Result = new IntPtr(1);
            }
            else {
                base.WndProc(ref m);
            }
        }

        private void timeUpdateTimer_Tick(object sender, EventArgs e) {
            // Updated once a second by the 1000 ms timer; "hh" gives 12-hour time.
            timeBarStaticItem.Caption = DateTime.Now.ToString("hh:mm:ss");
        }

        private void outputDockPanel_Click(object sender, EventArgs e) {

        }

        private void viewResetLayoutBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e) {
            // Loads the file that Load saved from the designer layout, from the same relative
            // path.
            dockManager.RestoreFromXml("main_default_layout.xml");
        }

        private void errorsUserControl_ErrorRowClick(object sender, ErrorsDataSet.ErrorsRow eRow) {
            // Finds the open project form whose project owns the error's item; if that project is
            // not open, nothing happens.
            ProjectItem errItem = (ProjectItem)eRow.ProjectItem;
            System.CodeDom.Compiler.CompilerError cErr = (System.CodeDom.Compiler.CompilerError)eRow.CompilerError;
            ProjectXtraForm editForm = null;
            foreach (Form f in this.MdiChildren) {
                if (f is ProjectXtraForm) {
                    ProjectXtraForm pef = (ProjectXtraForm)f;
                    if (pef.project == errItem.Project) {
                        editForm = pef;
                        break;
                    }
                }
            }
            if (editForm != null) {
                editForm.Activate();
                // Activates the form and opens the item through the form's own open handler, which
                // selects the item's tab.
                editForm.projectDesignerControl_OpenItem(editForm, new ProjectItemEventArgs(errItem));
                if (editForm.pagesXtraTabControl.SelectedTabPage != null) {
                    ProjectItem pitem = (ProjectItem)editForm.pagesXtraTabControl.SelectedTabPage.Tag;
                    if (pitem.Type == ProjectItem.ProjectItemType.Script) {
                        CodeEditorControl cec = (CodeEditorControl)editForm.pagesXtraTabControl.SelectedTabPage.Controls[0];
                        cec.Focus();
                        // CompilerError lines are 1-based, so one is subtracted before the line is
                        // passed to the editor; the marker is added only when the selected tab is
                        // a Script item.
                        cec.AddErrorLine(cErr.Line - 1, cErr.Column, cErr.ErrorText, true);
                    }

                }
                // Focus is requested again after the marker is added, so the script editor ends up
                // with the focus.
                if (editForm.pagesXtraTabControl.SelectedTabPage != null) {
                    var pitem = (ProjectItem)editForm.pagesXtraTabControl.SelectedTabPage.Tag;
                    if (pitem.Type == ProjectItem.ProjectItemType.Script) {
                        editForm.pagesXtraTabControl.SelectedTabPage.Controls[0].Focus();
                    }
                }
            }
        }

        private void regexToolsDockPanel_CustomButtonClick(object sender, DevExpress.XtraBars.Docking2010.ButtonEventArgs e) {
            // The new tab is selected, its Run event is hooked, and all tabs are saved, so the
            // file always lists every open tool.
            if (e.Button.Properties.Caption == "Add") {
                //add a new tab
                DevExpress.XtraTab.XtraTabPage newTab = new DevExpress.XtraTab.XtraTabPage();
                newTab.Text = "RegEx Tool";
                RegexToolControl rtCont = new RegexToolControl() { Dock = System.Windows.Forms.DockStyle.Fill };
                newTab.Controls.Add(rtCont);
                this.regexXtraTabControl.TabPages.Add(newTab);
                this.regexXtraTabControl.SelectedTabPage = newTab;  //move to it that new page
                rtCont.Run += new EventHandler(rtCont_Run);
                SaveRegexTools();
            }
            else if (e.Button.Properties.Caption == "Remove") {
                //remove current tab
                if (this.regexXtraTabControl.SelectedTabPage != null) {
                    DevExpress.XtraTab.XtraTabPage delTab = this.regexXtraTabControl.SelectedTabPage;
                    this.regexXtraTabControl.TabPages.Remove(delTab);
                    delTab.Dispose();
                    SaveRegexTools(); // as Add does, else the removed tab comes back at the next start
                }
            }
        }

        private void rtCont_Run(object sender, EventArgs e) {
            // Saves on every run, so the file keeps the expression and source text that were last
            // run.
            SaveRegexTools();
        }

        /// <summary>
        /// Rewrites regex_tools.xml in the current directory from every tab, one regex_tool element
        /// per tab with multi_line, expr and src attributes; each tab's first control must be a
        /// RegexToolControl, which holds for the tabs built by the Add handler and by
        /// RestoreRegexTools.
        /// </summary>
        public void SaveRegexTools() {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", "yes"));
            System.Xml.XmlElement xNode = doc.CreateElement("regex_tools");
            doc.AppendChild(xNode);
            foreach (DevExpress.XtraTab.XtraTabPage t in this.regexXtraTabControl.TabPages) {
                RegexToolControl rtCont = (RegexToolControl)t.Controls[0];
                System.Xml.XmlElement el = RENVOTEC.Crawler.API.Utils.Misc.CreateAppendXmlElement(xNode, "regex_tool", "");
                el.SetAttribute("multi_line", rtCont.multilineCheckEdit.Checked.ToString());
                // Text is HtmlEncoded on save and HtmlDecoded in RestoreRegexTools, so the two
                // must stay paired.
                el.SetAttribute("expr", System.Net.WebUtility.HtmlEncode(rtCont.exprTextEdit.Text));
                el.SetAttribute("src", System.Net.WebUtility.HtmlEncode(rtCont.srcRichTextBox.Text));
            }
            doc.Save("regex_tools.xml");
        }

        public void RestoreRegexTools() {
            if (System.IO.File.Exists("regex_tools.xml")) {
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                // A null resolver stops the loader from fetching any external DTD or entity the
                // file refers to.
                doc.XmlResolver = null;
                doc.Load("regex_tools.xml");
                System.Xml.XmlElement xNode = doc["regex_tools"];
                // One tab is built per child element, in file order, so the tabs come back in the
                // order they were saved.
                foreach (System.Xml.XmlElement xChild in xNode.ChildNodes) {
                    DevExpress.XtraTab.XtraTabPage newTab = new DevExpress.XtraTab.XtraTabPage();
                    newTab.Text = "RegEx Tool";
                    RegexToolControl rtCont = new RegexToolControl() { Dock = System.Windows.Forms.DockStyle.Fill };
                    newTab.Controls.Add(rtCont);
                    rtCont.exprTextEdit.Text = System.Net.WebUtility.HtmlDecode(xChild.GetAttribute("expr"));
                    rtCont.srcRichTextBox.Text = System.Net.WebUtility.HtmlDecode(xChild.GetAttribute("src"));
                    // bool.Parse accepts the True/False text that SaveRegexTools writes from
                    // Checked.ToString().
                    rtCont.multilineCheckEdit.Checked = bool.Parse(RENVOTEC.Crawler.API.Utils.Null.StringFromDBNull(xChild.GetAttribute("multi_line"), "False", true));
                    this.regexXtraTabControl.TabPages.Add(newTab);
                    // Each tab is selected as it is added, so the last restored tab ends up
                    // selected.
                    this.regexXtraTabControl.SelectedTabPage = newTab;  //move to it that new page
                    rtCont.Run += new EventHandler(rtCont_Run);
                }
            }
        }

        protected override void Dispose(bool disposing) {
            // components owns the timers, managers, image collection and popup menu created with
            // it, so they are disposed together with the form.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds every control and wires each event handler used above, so a renamed handler must
        /// be renamed here too; the dock panel IDs set here are what the saved layout files are
        /// matched against.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainXtraForm));
            colType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            defaultLookAndFeel = new DevExpress.LookAndFeel.DefaultLookAndFeel(components);
            barManager = new DevExpress.XtraBars.BarManager(components);
            mainMenuBar = new DevExpress.XtraBars.Bar();
            barSubItem1 = new DevExpress.XtraBars.BarSubItem();
            newProjectBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            fileOpenBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            fileSaveBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            fileCloseBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            editProjectToolbarBarSubItem = new DevExpress.XtraBars.BarSubItem();
            editProjectAddBarSubItem = new DevExpress.XtraBars.BarSubItem();
            editProjectAddProgramBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            editProjectPreferencesBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            bar2 = new DevExpress.XtraBars.Bar();
            fileBarSubItem = new DevExpress.XtraBars.BarSubItem();
            fileNewBarSubItem = new DevExpress.XtraBars.BarSubItem();
            saveAsBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            exitBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            editBarSubItem = new DevExpress.XtraBars.BarSubItem();
            editProjectBarSubItem = new DevExpress.XtraBars.BarSubItem();
            editCutBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            editCopyBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            editPasteBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            viewBarSubItem = new DevExpress.XtraBars.BarSubItem();
            viewExplorerBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            viewNodesBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            viewRegexToolsBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            viewDebugInfoBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            viewResetLayoutBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            toolsBarSubItem = new DevExpress.XtraBars.BarSubItem();
            toolsOptionsBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            helpBarSubItem = new DevExpress.XtraBars.BarSubItem();
            aboutBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            statusBar = new DevExpress.XtraBars.Bar();
            timeBarStaticItem = new DevExpress.XtraBars.BarStaticItem();
            barAndDockingController = new DevExpress.XtraBars.BarAndDockingController(components);
            barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            dockManager = new DevExpress.XtraBars.Docking.DockManager(components);
            nodesDockPanel = new DevExpress.XtraBars.Docking.DockPanel();
            controlContainer1 = new DevExpress.XtraBars.Docking.ControlContainer();
            nodesTreePanel = new System.Windows.Forms.Panel();
            nodesTreeList = new TreeListEx();
            colNodeInfo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            colImageIndex = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            nodesImageCollection = new DevExpress.Utils.ImageCollection(components);
            nodeFilterGroupControl = new DevExpress.XtraEditors.GroupControl();
            nodeFilterTextEdit = new DevExpress.XtraEditors.TextEdit();
            emptyNodesLabelControl = new DevExpress.XtraEditors.LabelControl();
            panelContainer1 = new DevExpress.XtraBars.Docking.DockPanel();
            explorerDockPanel = new DevExpress.XtraBars.Docking.DockPanel();
            dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            emptyLabelControl = new DevExpress.XtraEditors.LabelControl();
            propertiesDockPanel = new DevExpress.XtraBars.Docking.DockPanel();
            controlContainer2 = new DevExpress.XtraBars.Docking.ControlContainer();
            nodePropertyGridControl = new DevExpress.XtraVerticalGrid.PropertyGridControl();
            panelContainer2 = new DevExpress.XtraBars.Docking.DockPanel();
            regexToolsDockPanel = new DevExpress.XtraBars.Docking.DockPanel();
            controlContainer5 = new DevExpress.XtraBars.Docking.ControlContainer();
            outputDockPanel = new DevExpress.XtraBars.Docking.DockPanel();
            controlContainer3 = new DevExpress.XtraBars.Docking.ControlContainer();
            outputPanel = new System.Windows.Forms.Panel();
            outputRichTextBox = new System.Windows.Forms.RichTextBox();
            errorsDockPanel = new DevExpress.XtraBars.Docking.DockPanel();
            controlContainer4 = new DevExpress.XtraBars.Docking.ControlContainer();
            errorsUserControl = new ErrorsUserControl();
            actionsDesignerBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            fileNewProgramBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            projectBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            editProjectAddActionBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            deleteBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            nodesDataSet = new NodesDataSet();
            xtraTabbedMdiManager = new DevExpress.XtraTabbedMdi.XtraTabbedMdiManager(components);
            projectPopupMenu = new DevExpress.XtraBars.PopupMenu(components);
            saveProjectFileDialog = new System.Windows.Forms.SaveFileDialog();
            projectOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            splashCloseTimer = new System.Windows.Forms.Timer(components);
            timeUpdateTimer = new System.Windows.Forms.Timer(components);
            regexXtraTabControl = new DevExpress.XtraTab.XtraTabControl();
            ((System.ComponentModel.ISupportInitialize)(barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(barAndDockingController)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dockManager)).BeginInit();
            nodesDockPanel.SuspendLayout();
            controlContainer1.SuspendLayout();
            nodesTreePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(nodesTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(nodesImageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(nodeFilterGroupControl)).BeginInit();
            nodeFilterGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(nodeFilterTextEdit.Properties)).BeginInit();
            panelContainer1.SuspendLayout();
            explorerDockPanel.SuspendLayout();
            dockPanel1_Container.SuspendLayout();
            propertiesDockPanel.SuspendLayout();
            controlContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(nodePropertyGridControl)).BeginInit();
            panelContainer2.SuspendLayout();
            regexToolsDockPanel.SuspendLayout();
            controlContainer5.SuspendLayout();
            outputDockPanel.SuspendLayout();
            controlContainer3.SuspendLayout();
            outputPanel.SuspendLayout();
            errorsDockPanel.SuspendLayout();
            controlContainer4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(nodesDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(xtraTabbedMdiManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(projectPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(regexXtraTabControl)).BeginInit();
            SuspendLayout();
            // colType
            colType.FieldName = "Type";
            colType.Name = "colType";
            colType.Width = 37;
            // colName
            colName.FieldName = "Name";
            colName.MinWidth = 81;
            colName.Name = "colName";
            colName.Visible = true;
            colName.VisibleIndex = 0;
            colName.Width = 36;
            // defaultLookAndFeel
            defaultLookAndFeel.LookAndFeel.SkinName = "DevExpress Dark Style";
            // barManager
            barManager.AllowMoveBarOnToolbar = false;
            barManager.AllowQuickCustomization = false;
            barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
                mainMenuBar,
                bar2,
                statusBar});
            barManager.Controller = barAndDockingController;
            barManager.DockControls.Add(barDockControlTop);
            barManager.DockControls.Add(barDockControlBottom);
            barManager.DockControls.Add(barDockControlLeft);
            barManager.DockControls.Add(barDockControlRight);
            barManager.DockManager = dockManager;
            barManager.Form = this;
            barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
                fileBarSubItem,
                exitBarButtonItem,
                helpBarSubItem,
                aboutBarButtonItem,
                actionsDesignerBarButtonItem,
                editBarSubItem,
                fileOpenBarButtonItem,
                fileNewBarSubItem,
                fileNewProgramBarButtonItem,
                fileSaveBarButtonItem,
                viewBarSubItem,
                editCutBarButtonItem,
                editCopyBarButtonItem,
                editPasteBarButtonItem,
                toolsBarSubItem,
                toolsOptionsBarButtonItem,
                newProjectBarButtonItem,
                projectBarButtonItem,
                editProjectBarSubItem,
                editProjectPreferencesBarButtonItem,
                editProjectAddBarSubItem,
                editProjectAddProgramBarButtonItem,
                editProjectAddActionBarButtonItem,
                barSubItem1,
                fileCloseBarButtonItem,
                editProjectToolbarBarSubItem,
                deleteBarButtonItem,
                viewExplorerBarButtonItem,
                saveAsBarButtonItem,
                viewNodesBarButtonItem,
                viewDebugInfoBarButtonItem,
                timeBarStaticItem,
                viewResetLayoutBarButtonItem,
                viewRegexToolsBarButtonItem});
            barManager.MainMenu = bar2;
            barManager.MaxItemId = 42;
            barManager.StatusBar = statusBar;
            // mainMenuBar
            mainMenuBar.BarName = "Tools";
            mainMenuBar.DockCol = 0;
            mainMenuBar.DockRow = 1;
            mainMenuBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            mainMenuBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                new DevExpress.XtraBars.LinkPersistInfo(barSubItem1),
                new DevExpress.XtraBars.LinkPersistInfo(fileOpenBarButtonItem),
                new DevExpress.XtraBars.LinkPersistInfo(fileSaveBarButtonItem, true),
                new DevExpress.XtraBars.LinkPersistInfo(fileCloseBarButtonItem, true),
                new DevExpress.XtraBars.LinkPersistInfo(editProjectToolbarBarSubItem, true)});
            mainMenuBar.OptionsBar.DrawDragBorder = false;
            mainMenuBar.OptionsBar.Hidden = true;
            mainMenuBar.OptionsBar.UseWholeRow = true;
            mainMenuBar.Text = "Tools";
            // barSubItem1
            barSubItem1.Caption = "New";
            barSubItem1.Glyph = global::RENVOTEC.Crawler.Properties.Resources.new2;
            barSubItem1.Id = 29;
            barSubItem1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                new DevExpress.XtraBars.LinkPersistInfo(newProjectBarButtonItem)});
            barSubItem1.Name = "barSubItem1";
            barSubItem1.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            // newProjectBarButtonItem
            newProjectBarButtonItem.Caption = "Project";
            newProjectBarButtonItem.Glyph = global::RENVOTEC.Crawler.Properties.Resources.project_folder;
            newProjectBarButtonItem.Id = 21;
            newProjectBarButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N));
            newProjectBarButtonItem.Name = "newProjectBarButtonItem";
            newProjectBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(newProjectBarButtonItem_ItemClick);
            // fileOpenBarButtonItem
            fileOpenBarButtonItem.Caption = "Open";
            fileOpenBarButtonItem.Glyph = global::RENVOTEC.Crawler.Properties.Resources.open;
            fileOpenBarButtonItem.Id = 9;
            fileOpenBarButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O));
            fileOpenBarButtonItem.Name = "fileOpenBarButtonItem";
            fileOpenBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(fileOpenBarButtonItem_ItemClick);
            // fileSaveBarButtonItem
            fileSaveBarButtonItem.Caption = "Save";
            fileSaveBarButtonItem.Enabled = false;
            fileSaveBarButtonItem.Glyph = global::RENVOTEC.Crawler.Properties.Resources.save;
            fileSaveBarButtonItem.Id = 13;
            fileSaveBarButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S));
            fileSaveBarButtonItem.Name = "fileSaveBarButtonItem";
            fileSaveBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(fileSaveBarButtonItem_ItemClick);
            // fileCloseBarButtonItem
            fileCloseBarButtonItem.Caption = "Close";
            fileCloseBarButtonItem.Enabled = false;
            fileCloseBarButtonItem.Glyph = global::RENVOTEC.Crawler.Properties.Resources.close;
            fileCloseBarButtonItem.Id = 30;
            fileCloseBarButtonItem.Name = "fileCloseBarButtonItem";
            fileCloseBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(fileCloseBarButtonItem_ItemClick);
            // editProjectToolbarBarSubItem
            editProjectToolbarBarSubItem.Caption = "Edit Project";
            editProjectToolbarBarSubItem.Enabled = false;
            editProjectToolbarBarSubItem.Glyph = global::RENVOTEC.Crawler.Properties.Resources.project_folder;
            editProjectToolbarBarSubItem.Id = 31;
            editProjectToolbarBarSubItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                new DevExpress.XtraBars.LinkPersistInfo(editProjectAddBarSubItem),
                new DevExpress.XtraBars.LinkPersistInfo(editProjectPreferencesBarButtonItem, true)});
            editProjectToolbarBarSubItem.Name = "editProjectToolbarBarSubItem";
            editProjectToolbarBarSubItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            // editProjectAddBarSubItem
            editProjectAddBarSubItem.Caption = "Add";
            editProjectAddBarSubItem.Glyph = global::RENVOTEC.Crawler.Properties.Resources.add2;
            editProjectAddBarSubItem.Id = 26;
            editProjectAddBarSubItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                new DevExpress.XtraBars.LinkPersistInfo(editProjectAddProgramBarButtonItem)});
            editProjectAddBarSubItem.Name = "editProjectAddBarSubItem";
            // editProjectAddProgramBarButtonItem
            editProjectAddProgramBarButtonItem.Caption = "Program";
            editProjectAddProgramBarButtonItem.Glyph = global::RENVOTEC.Crawler.Properties.Resources.program2;
            editProjectAddProgramBarButtonItem.Id = 27;
            editProjectAddProgramBarButtonItem.Name = "editProjectAddProgramBarButtonItem";
            // editProjectPreferencesBarButtonItem
            editProjectPreferencesBarButtonItem.Caption = "Preferences";
            editProjectPreferencesBarButtonItem.Glyph = global::RENVOTEC.Crawler.Properties.Resources.preferences;
            editProjectPreferencesBarButtonItem.Id = 25;
            editProjectPreferencesBarButtonItem.Name = "editProjectPreferencesBarButtonItem";
            // bar2
            bar2.BarName = "Main menu";
            bar2.DockCol = 0;
            bar2.DockRow = 0;
            bar2.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            bar2.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                new DevExpress.XtraBars.LinkPersistInfo(fileBarSubItem),
                new DevExpress.XtraBars.LinkPersistInfo(editBarSubItem),
                new DevExpress.XtraBars.LinkPersistInfo(viewBarSubItem),
                new DevExpress.XtraBars.LinkPersistInfo(toolsBarSubItem),
                new DevExpress.XtraBars.LinkPersistInfo(helpBarSubItem)});
            bar2.OptionsBar.DrawDragBorder = false;
            bar2.OptionsBar.MultiLine = true;
            bar2.OptionsBar.UseWholeRow = true;
            bar2.Text = "Main menu";
            // fileBarSubItem
            fileBarSubItem.Caption = "FILE";
            fileBarSubItem.Id = 0;
            fileBarSubItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                new DevExpress.XtraBars.LinkPersistInfo(fileNewBarSubItem),
                new DevExpress.XtraBars.LinkPersistInfo(fileOpenBarButtonItem),
                new DevExpress.XtraBars.LinkPersistInfo(fileSaveBarButtonItem, true),
                new DevExpress.XtraBars.LinkPersistInfo(saveAsBarButtonItem),
                new DevExpress.XtraBars.LinkPersistInfo(fileCloseBarButtonItem, true),
                new DevExpress.XtraBars.LinkPersistInfo(exitBarButtonItem, true)});
            fileBarSubItem.Name = "fileBarSubItem";
            // fileNewBarSubItem
            fileNewBarSubItem.Caption = "New";
            fileNewBarSubItem.Glyph = global::RENVOTEC.Crawler.Properties.Resources.new2;
            fileNewBarSubItem.Id = 11;
            fileNewBarSubItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                new DevExpress.XtraBars.LinkPersistInfo(newProjectBarButtonItem)});
            fileNewBarSubItem.Name = "fileNewBarSubItem";
            // saveAsBarButtonItem
            saveAsBarButtonItem.Caption = "Save As...";
            saveAsBarButtonItem.Enabled = false;
            saveAsBarButtonItem.Glyph = global::RENVOTEC.Crawler.Properties.Resources.save;
            saveAsBarButtonItem.Id = 34;
            saveAsBarButtonItem.Name = "saveAsBarButtonItem";
            saveAsBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(saveAsBarButtonItem_ItemClick);
            // exitBarButtonItem
            exitBarButtonItem.Caption = "Exit";
            exitBarButtonItem.Glyph = global::RENVOTEC.Crawler.Properties.Resources.exit;
            exitBarButtonItem.Id = 1;
            exitBarButtonItem.Name = "exitBarButtonItem";
            exitBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(exitBarButtonItem_ItemClick);
            // editBarSubItem
            editBarSubItem.Caption = "EDIT";
            editBarSubItem.Id = 6;
            editBarSubItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                new DevExpress.XtraBars.LinkPersistInfo(editProjectBarSubItem, true),
                new DevExpress.XtraBars.LinkPersistInfo(editCutBarButtonItem, true),
                new DevExpress.XtraBars.LinkPersistInfo(editCopyBarButtonItem),
                new DevExpress.XtraBars.LinkPersistInfo(editPasteBarButtonItem)});
            editBarSubItem.Name = "editBarSubItem";
            // editProjectBarSubItem
            editProjectBarSubItem.Caption = "Project";
            editProjectBarSubItem.Enabled = false;
            editProjectBarSubItem.Glyph = global::RENVOTEC.Crawler.Properties.Resources.project_folder;
            editProjectBarSubItem.Id = 24;
            editProjectBarSubItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                new DevExpress.XtraBars.LinkPersistInfo(editProjectAddBarSubItem),
                new DevExpress.XtraBars.LinkPersistInfo(editProjectPreferencesBarButtonItem, true)});
            editProjectBarSubItem.Name = "editProjectBarSubItem";
            // editCutBarButtonItem
            editCutBarButtonItem.Caption = "Cut";
            editCutBarButtonItem.Enabled = false;
            editCutBarButtonItem.Glyph = global::RENVOTEC.Crawler.Properties.Resources.Cut;
            editCutBarButtonItem.Id = 16;
            editCutBarButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X));
            editCutBarButtonItem.Name = "editCutBarButtonItem";
            // editCopyBarButtonItem
            editCopyBarButtonItem.Caption = "Copy";
            editCopyBarButtonItem.Enabled = false;
            editCopyBarButtonItem.Glyph = global::RENVOTEC.Crawler.Properties.Resources.Copy;
            editCopyBarButtonItem.Id = 17;
            editCopyBarButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C));
            editCopyBarButtonItem.Name = "editCopyBarButtonItem";
            // editPasteBarButtonItem
            editPasteBarButtonItem.Caption = "Paste";
            editPasteBarButtonItem.Enabled = false;
            editPasteBarButtonItem.Glyph = global::RENVOTEC.Crawler.Properties.Resources.Paste3;
            editPasteBarButtonItem.Id = 18;
            editPasteBarButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V));
            editPasteBarButtonItem.Name = "editPasteBarButtonItem";
            // viewBarSubItem
            viewBarSubItem.Caption = "VIEW";
            viewBarSubItem.Id = 14;
            viewBarSubItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                new DevExpress.XtraBars.LinkPersistInfo(viewExplorerBarButtonItem, true),
                new DevExpress.XtraBars.LinkPersistInfo(viewNodesBarButtonItem),
                new DevExpress.XtraBars.LinkPersistInfo(viewRegexToolsBarButtonItem),
                new DevExpress.XtraBars.LinkPersistInfo(viewDebugInfoBarButtonItem),
                new DevExpress.XtraBars.LinkPersistInfo(viewResetLayoutBarButtonItem, true)});
            viewBarSubItem.Name = "viewBarSubItem";
            // viewExplorerBarButtonItem
            viewExplorerBarButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            viewExplorerBarButtonItem.Caption = "Explorer";
            viewExplorerBarButtonItem.Down = true;
            viewExplorerBarButtonItem.Id = 33;
            viewExplorerBarButtonItem.Name = "viewExplorerBarButtonItem";
            viewExplorerBarButtonItem.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(viewExplorerBarButtonItem_DownChanged);
            // viewNodesBarButtonItem
            viewNodesBarButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            viewNodesBarButtonItem.Caption = "Nodes";
            viewNodesBarButtonItem.Down = true;
            viewNodesBarButtonItem.Id = 36;
            viewNodesBarButtonItem.Name = "viewNodesBarButtonItem";
            viewNodesBarButtonItem.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(viewNodesBarButtonItem_DownChanged);
            // viewRegexToolsBarButtonItem
            viewRegexToolsBarButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            viewRegexToolsBarButtonItem.Caption = "Regex Tools";
            viewRegexToolsBarButtonItem.Down = true;
            viewRegexToolsBarButtonItem.Id = 41;
            viewRegexToolsBarButtonItem.Name = "viewRegexToolsBarButtonItem";
            viewRegexToolsBarButtonItem.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(viewRegexToolsBarButtonItem_DownChanged);
            // viewDebugInfoBarButtonItem
            viewDebugInfoBarButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            viewDebugInfoBarButtonItem.Caption = "Debug Info";
            viewDebugInfoBarButtonItem.Id = 38;
            viewDebugInfoBarButtonItem.Name = "viewDebugInfoBarButtonItem";
            viewDebugInfoBarButtonItem.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(viewDebugInfoBarButtonItem_DownChanged);
            // viewResetLayoutBarButtonItem
            viewResetLayoutBarButtonItem.Caption = "Reset Layout";
            viewResetLayoutBarButtonItem.Id = 40;
            viewResetLayoutBarButtonItem.Name = "viewResetLayoutBarButtonItem";
            viewResetLayoutBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(viewResetLayoutBarButtonItem_ItemClick);
            // toolsBarSubItem
            toolsBarSubItem.Caption = "TOOLS";
            toolsBarSubItem.Id = 19;
            toolsBarSubItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                new DevExpress.XtraBars.LinkPersistInfo(toolsOptionsBarButtonItem)});
            toolsBarSubItem.Name = "toolsBarSubItem";
            // toolsOptionsBarButtonItem
            toolsOptionsBarButtonItem.Caption = "Options";
            toolsOptionsBarButtonItem.Glyph = global::RENVOTEC.Crawler.Properties.Resources.options2;
            toolsOptionsBarButtonItem.Id = 20;
            toolsOptionsBarButtonItem.Name = "toolsOptionsBarButtonItem";
            // helpBarSubItem
            helpBarSubItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            helpBarSubItem.Caption = "HELP";
            helpBarSubItem.Id = 2;
            helpBarSubItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                new DevExpress.XtraBars.LinkPersistInfo(aboutBarButtonItem)});
            helpBarSubItem.Name = "helpBarSubItem";
            // aboutBarButtonItem
            aboutBarButtonItem.Caption = "About";
            aboutBarButtonItem.Id = 3;
            aboutBarButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F1));
            aboutBarButtonItem.Name = "aboutBarButtonItem";
            aboutBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(aboutBarButtonItem_ItemClick);
            // statusBar
            statusBar.BarName = "Status bar";
            statusBar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            statusBar.DockCol = 0;
            statusBar.DockRow = 0;
            statusBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            statusBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                new DevExpress.XtraBars.LinkPersistInfo(timeBarStaticItem)});
            statusBar.OptionsBar.AllowQuickCustomization = false;
            statusBar.OptionsBar.DrawDragBorder = false;
            statusBar.OptionsBar.DrawSizeGrip = true;
            statusBar.OptionsBar.UseWholeRow = true;
            statusBar.Text = "Status bar";
            // timeBarStaticItem
            timeBarStaticItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            timeBarStaticItem.Id = 39;
            timeBarStaticItem.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            timeBarStaticItem.ItemAppearance.Normal.Options.UseFont = true;
            timeBarStaticItem.Name = "timeBarStaticItem";
            timeBarStaticItem.TextAlignment = System.Drawing.StringAlignment.Near;
            timeBarStaticItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // barAndDockingController
            barAndDockingController.AppearancesDocking.HideContainer.BackColor = System.Drawing.Color.LightGray;
            barAndDockingController.AppearancesDocking.HideContainer.Options.UseBackColor = true;
            barAndDockingController.PropertiesBar.AllowLinkLighting = false;
            barAndDockingController.PropertiesBar.DefaultGlyphSize = new System.Drawing.Size(16, 16);
            barAndDockingController.PropertiesBar.DefaultLargeGlyphSize = new System.Drawing.Size(32, 32);
            // barDockControlTop
            barDockControlTop.CausesValidation = false;
            barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            barDockControlTop.Location = new System.Drawing.Point(0, 0);
            barDockControlTop.Size = new System.Drawing.Size(1086, 55);
            // barDockControlBottom
            barDockControlBottom.CausesValidation = false;
            barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            barDockControlBottom.Location = new System.Drawing.Point(0, 637);
            barDockControlBottom.Size = new System.Drawing.Size(1086, 23);
            // barDockControlLeft
            barDockControlLeft.CausesValidation = false;
            barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            barDockControlLeft.Location = new System.Drawing.Point(0, 55);
            barDockControlLeft.Size = new System.Drawing.Size(0, 582);
            // barDockControlRight
            barDockControlRight.CausesValidation = false;
            barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            barDockControlRight.Location = new System.Drawing.Point(1086, 55);
            barDockControlRight.Size = new System.Drawing.Size(0, 582);
            // dockManager
            dockManager.Controller = barAndDockingController;
            dockManager.Form = this;
            dockManager.MenuManager = barManager;
            dockManager.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
                nodesDockPanel,
                panelContainer1,
                panelContainer2});
            dockManager.TopZIndexControls.AddRange(new string[] {
                "DevExpress.XtraBars.BarDockControl",
                "DevExpress.XtraBars.StandaloneBarDockControl",
                "System.Windows.Forms.StatusBar",
                "System.Windows.Forms.MenuStrip",
                "System.Windows.Forms.StatusStrip",
                "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
                "DevExpress.XtraBars.Ribbon.RibbonControl",
                "DevExpress.XtraBars.Navigation.OfficeNavigationBar",
                "DevExpress.XtraBars.Navigation.TileNavPane"});
            // nodesDockPanel
            nodesDockPanel.Controls.Add(controlContainer1);
            nodesDockPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            nodesDockPanel.ID = new System.Guid("ab8705a3-dbf9-4457-b280-619cdaeeaaa1");
            nodesDockPanel.Image = global::RENVOTEC.Crawler.Properties.Resources.node;
            nodesDockPanel.Location = new System.Drawing.Point(0, 55);
            nodesDockPanel.Name = "nodesDockPanel";
            nodesDockPanel.OriginalSize = new System.Drawing.Size(179, 200);
            nodesDockPanel.Size = new System.Drawing.Size(179, 582);
            nodesDockPanel.Text = "Nodes";
            nodesDockPanel.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(nodesDockPanel_VisibilityChanged);
            // controlContainer1
            controlContainer1.Controls.Add(nodesTreePanel);
            controlContainer1.Controls.Add(emptyNodesLabelControl);
            controlContainer1.Location = new System.Drawing.Point(4, 24);
            controlContainer1.Name = "controlContainer1";
            controlContainer1.Size = new System.Drawing.Size(171, 554);
            controlContainer1.TabIndex = 0;
            // nodesTreePanel
            nodesTreePanel.Controls.Add(nodesTreeList);
            nodesTreePanel.Controls.Add(nodeFilterGroupControl);
            nodesTreePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            nodesTreePanel.Location = new System.Drawing.Point(0, 0);
            nodesTreePanel.Name = "nodesTreePanel";
            nodesTreePanel.Size = new System.Drawing.Size(171, 554);
            nodesTreePanel.TabIndex = 10;
            nodesTreePanel.Visible = false;
            // nodesTreeList
            nodesTreeList.Appearance.FilterPanel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            nodesTreeList.Appearance.FilterPanel.Options.UseFont = true;
            nodesTreeList.Appearance.FilterPanel.Options.UseTextOptions = true;
            nodesTreeList.Appearance.FilterPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            nodesTreeList.Appearance.HeaderPanel.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            nodesTreeList.Appearance.HeaderPanel.Options.UseFont = true;
            nodesTreeList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            nodesTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
                colName,
                colNodeInfo,
                colType,
                colImageIndex});
            nodesTreeList.Cursor = System.Windows.Forms.Cursors.Default;
            nodesTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            nodesTreeList.Location = new System.Drawing.Point(0, 28);
            nodesTreeList.Name = "nodesTreeList";
            nodesTreeList.OptionsBehavior.AllowIncrementalSearch = true;
            nodesTreeList.OptionsBehavior.AllowQuickHideColumns = false;
            nodesTreeList.OptionsBehavior.AutoChangeParent = false;
            nodesTreeList.OptionsBehavior.AutoNodeHeight = false;
            nodesTreeList.OptionsBehavior.AutoPopulateColumns = false;
            nodesTreeList.OptionsBehavior.DragNodes = true;
            nodesTreeList.OptionsBehavior.Editable = false;
            nodesTreeList.OptionsBehavior.EnableFiltering = true;
            nodesTreeList.OptionsFilter.FilterMode = DevExpress.XtraTreeList.FilterMode.Smart;
            nodesTreeList.OptionsFind.FindFilterColumns = "Name";
            nodesTreeList.OptionsView.ShowColumns = false;
            nodesTreeList.OptionsView.ShowFilterPanelMode = DevExpress.XtraTreeList.ShowFilterPanelMode.Never;
            nodesTreeList.OptionsView.ShowFocusedFrame = false;
            nodesTreeList.OptionsView.ShowHorzLines = false;
            nodesTreeList.OptionsView.ShowIndicator = false;
            nodesTreeList.OptionsView.ShowRoot = false;
            nodesTreeList.OptionsView.ShowVertLines = false;
            nodesTreeList.PreviewFieldName = "Name";
            nodesTreeList.SelectImageList = nodesImageCollection;
            nodesTreeList.Size = new System.Drawing.Size(171, 526);
            nodesTreeList.TabIndex = 13;
            nodesTreeList.BeforeDragNode += new DevExpress.XtraTreeList.BeforeDragNodeEventHandler(nodesTreeList_BeforeDragNode);
            nodesTreeList.BeforeFocusNode += new DevExpress.XtraTreeList.BeforeFocusNodeEventHandler(nodesTreeList_BeforeFocusNode);
            nodesTreeList.CalcNodeDragImageIndex += new DevExpress.XtraTreeList.CalcNodeDragImageIndexEventHandler(nodesTreeList_CalcNodeDragImageIndex);
            nodesTreeList.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(nodesTreeList_CustomDrawNodeCell);
            nodesTreeList.CustomDrawNodeImages += new DevExpress.XtraTreeList.CustomDrawNodeImagesEventHandler(nodesTreeList_CustomDrawNodeImages);
            nodesTreeList.DragOver += new System.Windows.Forms.DragEventHandler(nodesTreeList_DragOver);
            // colNodeInfo
            colNodeInfo.FieldName = "NodeInfo";
            colNodeInfo.Name = "colNodeInfo";
            colNodeInfo.Width = 37;
            // colImageIndex
            colImageIndex.Caption = "Image";
            colImageIndex.FieldName = "ImageIndex";
            colImageIndex.Name = "colImageIndex";
            // nodesImageCollection
            nodesImageCollection.ImageSize = new System.Drawing.Size(24, 24);
            nodesImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("nodesImageCollection.ImageStream")));
            nodesImageCollection.Images.SetKeyName(0, "category");
            // nodeFilterGroupControl
            nodeFilterGroupControl.Controls.Add(nodeFilterTextEdit);
            nodeFilterGroupControl.Dock = System.Windows.Forms.DockStyle.Top;
            nodeFilterGroupControl.Location = new System.Drawing.Point(0, 0);
            nodeFilterGroupControl.Name = "nodeFilterGroupControl";
            nodeFilterGroupControl.Padding = new System.Windows.Forms.Padding(1);
            nodeFilterGroupControl.ShowCaption = false;
            nodeFilterGroupControl.Size = new System.Drawing.Size(171, 28);
            nodeFilterGroupControl.TabIndex = 12;
            nodeFilterGroupControl.Text = "groupControl1";
            // nodeFilterTextEdit
            nodeFilterTextEdit.Dock = System.Windows.Forms.DockStyle.Top;
            nodeFilterTextEdit.EditValue = "";
            nodeFilterTextEdit.Location = new System.Drawing.Point(3, 3);
            nodeFilterTextEdit.MenuManager = barManager;
            nodeFilterTextEdit.Name = "nodeFilterTextEdit";
            nodeFilterTextEdit.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            nodeFilterTextEdit.Properties.Appearance.Options.UseFont = true;
            nodeFilterTextEdit.Size = new System.Drawing.Size(165, 22);
            nodeFilterTextEdit.TabIndex = 0;
            nodeFilterTextEdit.ToolTip = "Find Nodes...";
            nodeFilterTextEdit.TextChanged += new System.EventHandler(nodeFilterTextEdit_TextChanged);
            // emptyNodesLabelControl
            emptyNodesLabelControl.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            emptyNodesLabelControl.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            emptyNodesLabelControl.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            emptyNodesLabelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            emptyNodesLabelControl.LineLocation = DevExpress.XtraEditors.LineLocation.Bottom;
            emptyNodesLabelControl.Location = new System.Drawing.Point(0, 0);
            emptyNodesLabelControl.Name = "emptyNodesLabelControl";
            emptyNodesLabelControl.Size = new System.Drawing.Size(171, 554);
            emptyNodesLabelControl.TabIndex = 9;
            emptyNodesLabelControl.Text = "Select Project...";
            // panelContainer1
            panelContainer1.Controls.Add(explorerDockPanel);
            panelContainer1.Controls.Add(propertiesDockPanel);
            panelContainer1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            panelContainer1.ID = new System.Guid("b54fee88-a652-4126-9452-9c0212379bdf");
            panelContainer1.Location = new System.Drawing.Point(887, 55);
            panelContainer1.Name = "panelContainer1";
            panelContainer1.OriginalSize = new System.Drawing.Size(199, 200);
            panelContainer1.Size = new System.Drawing.Size(199, 582);
            panelContainer1.Text = "panelContainer1";
            // explorerDockPanel
            explorerDockPanel.Controls.Add(dockPanel1_Container);
            explorerDockPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            explorerDockPanel.ID = new System.Guid("2c41e5ac-def3-4073-8390-4c5bf2bad6b4");
            explorerDockPanel.Image = ((System.Drawing.Image)(resources.GetObject("explorerDockPanel.Image")));
            explorerDockPanel.Location = new System.Drawing.Point(0, 0);
            explorerDockPanel.Name = "explorerDockPanel";
            explorerDockPanel.OriginalSize = new System.Drawing.Size(199, 247);
            explorerDockPanel.Size = new System.Drawing.Size(199, 248);
            explorerDockPanel.Text = "Explorer";
            explorerDockPanel.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(explorerDockPanel_VisibilityChanged);
            // dockPanel1_Container
            dockPanel1_Container.Controls.Add(emptyLabelControl);
            dockPanel1_Container.Location = new System.Drawing.Point(4, 24);
            dockPanel1_Container.Name = "dockPanel1_Container";
            dockPanel1_Container.Size = new System.Drawing.Size(191, 220);
            dockPanel1_Container.TabIndex = 0;
            // emptyLabelControl
            emptyLabelControl.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            emptyLabelControl.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            emptyLabelControl.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            emptyLabelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            emptyLabelControl.LineLocation = DevExpress.XtraEditors.LineLocation.Bottom;
            emptyLabelControl.Location = new System.Drawing.Point(0, 0);
            emptyLabelControl.Name = "emptyLabelControl";
            emptyLabelControl.Size = new System.Drawing.Size(191, 220);
            emptyLabelControl.TabIndex = 6;
            emptyLabelControl.Text = "Select Project...";
            // propertiesDockPanel
            propertiesDockPanel.Controls.Add(controlContainer2);
            propertiesDockPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            propertiesDockPanel.FloatVertical = true;
            propertiesDockPanel.ID = new System.Guid("635822d7-554d-4a1c-9710-610552da0a16");
            propertiesDockPanel.Image = global::RENVOTEC.Crawler.Properties.Resources.preferences;
            propertiesDockPanel.Location = new System.Drawing.Point(0, 248);
            propertiesDockPanel.Name = "propertiesDockPanel";
            propertiesDockPanel.OriginalSize = new System.Drawing.Size(199, 332);
            propertiesDockPanel.Size = new System.Drawing.Size(199, 334);
            propertiesDockPanel.Text = "Properties";
            // controlContainer2
            controlContainer2.Controls.Add(nodePropertyGridControl);
            controlContainer2.Location = new System.Drawing.Point(4, 24);
            controlContainer2.Name = "controlContainer2";
            controlContainer2.Size = new System.Drawing.Size(191, 306);
            controlContainer2.TabIndex = 0;
            // nodePropertyGridControl
            nodePropertyGridControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            nodePropertyGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            nodePropertyGridControl.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            nodePropertyGridControl.Location = new System.Drawing.Point(0, 0);
            nodePropertyGridControl.Name = "nodePropertyGridControl";
            nodePropertyGridControl.Size = new System.Drawing.Size(191, 306);
            nodePropertyGridControl.TabIndex = 0;
            // panelContainer2
            panelContainer2.ActiveChild = regexToolsDockPanel;
            panelContainer2.Controls.Add(outputDockPanel);
            panelContainer2.Controls.Add(errorsDockPanel);
            panelContainer2.Controls.Add(regexToolsDockPanel);
            panelContainer2.Dock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
            panelContainer2.FloatVertical = true;
            panelContainer2.ID = new System.Guid("fc41b8ed-9991-4ad1-84d1-7adb6725ec87");
            panelContainer2.Location = new System.Drawing.Point(179, 404);
            panelContainer2.Name = "panelContainer2";
            panelContainer2.OriginalSize = new System.Drawing.Size(200, 233);
            panelContainer2.Size = new System.Drawing.Size(708, 233);
            panelContainer2.Tabbed = true;
            panelContainer2.Text = "panelContainer2";
            // regexToolsDockPanel
            regexToolsDockPanel.Controls.Add(controlContainer5);
            regexToolsDockPanel.CustomHeaderButtons.AddRange(new DevExpress.XtraBars.Docking2010.IButton[] {
                new DevExpress.XtraBars.Docking.CustomHeaderButton("Add", DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton),
                new DevExpress.XtraBars.Docking.CustomHeaderButton("Remove", DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton)});
            regexToolsDockPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            regexToolsDockPanel.ID = new System.Guid("32399abe-6363-4bec-9f89-351f73d64e54");
            regexToolsDockPanel.Location = new System.Drawing.Point(4, 24);
            regexToolsDockPanel.Name = "regexToolsDockPanel";
            regexToolsDockPanel.OriginalSize = new System.Drawing.Size(200, 200);
            regexToolsDockPanel.Size = new System.Drawing.Size(700, 177);
            regexToolsDockPanel.Text = "Regex Tools";
            regexToolsDockPanel.CustomButtonClick += new DevExpress.XtraBars.Docking2010.ButtonEventHandler(regexToolsDockPanel_CustomButtonClick);
            // controlContainer5
            controlContainer5.Controls.Add(regexXtraTabControl);
            controlContainer5.Location = new System.Drawing.Point(0, 0);
            controlContainer5.Name = "controlContainer5";
            controlContainer5.Size = new System.Drawing.Size(700, 177);
            controlContainer5.TabIndex = 0;
            // outputDockPanel
            outputDockPanel.Controls.Add(controlContainer3);
            serializableAppearanceObject1.ForeColor = System.Drawing.Color.White;
            serializableAppearanceObject1.Options.UseForeColor = true;
            outputDockPanel.CustomHeaderButtons.AddRange(new DevExpress.XtraBars.Docking2010.IButton[] {
                new DevExpress.XtraBars.Docking.CustomHeaderButton("Clear", null, -1, DevExpress.XtraBars.Docking2010.HorizontalImageLocation.Default, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "", true, -1, true, null, true, false, true, serializableAppearanceObject1, null, null, -1)});
            outputDockPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            outputDockPanel.FloatVertical = true;
            outputDockPanel.ID = new System.Guid("24a48054-dad4-4c47-a27a-3b1fe8152126");
            outputDockPanel.Image = ((System.Drawing.Image)(resources.GetObject("outputDockPanel.Image")));
            outputDockPanel.Location = new System.Drawing.Point(4, 24);
            outputDockPanel.Name = "outputDockPanel";
            outputDockPanel.OriginalSize = new System.Drawing.Size(700, 95);
            outputDockPanel.Size = new System.Drawing.Size(700, 177);
            outputDockPanel.Text = "Output";
            outputDockPanel.CustomButtonClick += new DevExpress.XtraBars.Docking2010.ButtonEventHandler(outputDockPanel_CustomButtonClick);
            outputDockPanel.Click += new System.EventHandler(outputDockPanel_Click);
            // controlContainer3
            controlContainer3.Controls.Add(outputPanel);
            controlContainer3.Location = new System.Drawing.Point(0, 0);
            controlContainer3.Name = "controlContainer3";
            controlContainer3.Size = new System.Drawing.Size(700, 177);
            controlContainer3.TabIndex = 0;
            // outputPanel
            outputPanel.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            outputPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            outputPanel.Controls.Add(outputRichTextBox);
            outputPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            outputPanel.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            outputPanel.Location = new System.Drawing.Point(0, 0);
            outputPanel.Name = "outputPanel";
            outputPanel.Padding = new System.Windows.Forms.Padding(5, 2, 5, 2);
            outputPanel.Size = new System.Drawing.Size(700, 177);
            outputPanel.TabIndex = 1;
            // outputRichTextBox
            outputRichTextBox.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            outputRichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            outputRichTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            outputRichTextBox.Font = new System.Drawing.Font("Consolas", 7.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            outputRichTextBox.ForeColor = System.Drawing.Color.White;
            outputRichTextBox.Location = new System.Drawing.Point(5, 2);
            outputRichTextBox.Name = "outputRichTextBox";
            outputRichTextBox.ReadOnly = true;
            outputRichTextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            outputRichTextBox.Size = new System.Drawing.Size(688, 171);
            outputRichTextBox.TabIndex = 0;
            outputRichTextBox.Text = "";
            outputRichTextBox.WordWrap = false;
            // errorsDockPanel
            errorsDockPanel.Controls.Add(controlContainer4);
            errorsDockPanel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            errorsDockPanel.ID = new System.Guid("028d6a46-7394-4f26-b45b-ae0236694662");
            errorsDockPanel.Image = ((System.Drawing.Image)(resources.GetObject("errorsDockPanel.Image")));
            errorsDockPanel.Location = new System.Drawing.Point(4, 24);
            errorsDockPanel.Name = "errorsDockPanel";
            errorsDockPanel.OriginalSize = new System.Drawing.Size(700, 95);
            errorsDockPanel.Size = new System.Drawing.Size(700, 177);
            errorsDockPanel.Text = "Errors";
            // controlContainer4
            controlContainer4.Controls.Add(errorsUserControl);
            controlContainer4.Location = new System.Drawing.Point(0, 0);
            controlContainer4.Name = "controlContainer4";
            controlContainer4.Size = new System.Drawing.Size(700, 177);
            controlContainer4.TabIndex = 0;
            // errorsUserControl
            errorsUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            errorsUserControl.Location = new System.Drawing.Point(0, 0);
            errorsUserControl.Name = "errorsUserControl";
            errorsUserControl.Size = new System.Drawing.Size(700, 177);
            errorsUserControl.TabIndex = 0;
            errorsUserControl.ErrorRowClick += new ErrorsUserControl.ErrorRowClickHandler(errorsUserControl_ErrorRowClick);
            // actionsDesignerBarButtonItem
            actionsDesignerBarButtonItem.Caption = "Action Designer";
            actionsDesignerBarButtonItem.Id = 5;
            actionsDesignerBarButtonItem.Name = "actionsDesignerBarButtonItem";
            // fileNewProgramBarButtonItem
            fileNewProgramBarButtonItem.Caption = "Program";
            fileNewProgramBarButtonItem.Id = 12;
            fileNewProgramBarButtonItem.Name = "fileNewProgramBarButtonItem";
            // projectBarButtonItem
            projectBarButtonItem.Caption = "Project";
            projectBarButtonItem.Id = 23;
            projectBarButtonItem.Name = "projectBarButtonItem";
            // editProjectAddActionBarButtonItem
            editProjectAddActionBarButtonItem.Caption = "Node";
            editProjectAddActionBarButtonItem.Glyph = global::RENVOTEC.Crawler.Properties.Resources.node;
            editProjectAddActionBarButtonItem.Id = 28;
            editProjectAddActionBarButtonItem.Name = "editProjectAddActionBarButtonItem";
            // deleteBarButtonItem
            deleteBarButtonItem.Caption = "Delete";
            deleteBarButtonItem.Glyph = global::RENVOTEC.Crawler.Properties.Resources.delete_6;
            deleteBarButtonItem.Id = 32;
            deleteBarButtonItem.Name = "deleteBarButtonItem";
            // nodesDataSet
            nodesDataSet.DataSetName = "NodesDataSet";
            nodesDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // xtraTabbedMdiManager
            xtraTabbedMdiManager.Appearance.BackColor = System.Drawing.Color.FromArgb(88, 88, 88);
            xtraTabbedMdiManager.Appearance.Options.UseBackColor = true;
            xtraTabbedMdiManager.AppearancePage.PageClient.BackColor = System.Drawing.Color.FromArgb(64, 64, 64);
            xtraTabbedMdiManager.AppearancePage.PageClient.Options.UseBackColor = true;
            xtraTabbedMdiManager.Controller = barAndDockingController;
            xtraTabbedMdiManager.MdiParent = this;
            xtraTabbedMdiManager.UseFormIconAsPageImage = DevExpress.Utils.DefaultBoolean.True;
            xtraTabbedMdiManager.SelectedPageChanged += new System.EventHandler(xtraTabbedMdiManager_SelectedPageChanged);
            // projectPopupMenu
            projectPopupMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
                new DevExpress.XtraBars.LinkPersistInfo(editCutBarButtonItem),
                new DevExpress.XtraBars.LinkPersistInfo(editCopyBarButtonItem),
                new DevExpress.XtraBars.LinkPersistInfo(editPasteBarButtonItem),
                new DevExpress.XtraBars.LinkPersistInfo(editProjectAddBarSubItem, true),
                new DevExpress.XtraBars.LinkPersistInfo(deleteBarButtonItem)});
            projectPopupMenu.Manager = barManager;
            projectPopupMenu.Name = "projectPopupMenu";
            // saveProjectFileDialog
            saveProjectFileDialog.Filter = "RENVOTEC Crowler Projects (*.pxcproj)|*.pxcproj|All FIles (*.*)|*.*";
            saveProjectFileDialog.Title = "Save project to file...";
            // projectOpenFileDialog
            projectOpenFileDialog.Filter = "RENVOTEC Crowler Projects (*.pxcproj)|*.pxcproj|All FIles (*.*)|*.*";
            projectOpenFileDialog.Title = "Open project from file...";
            // splashCloseTimer
            splashCloseTimer.Interval = 2000;
            splashCloseTimer.Tick += new System.EventHandler(splashCloseTimer_Tick);
            // timeUpdateTimer
            timeUpdateTimer.Enabled = true;
            timeUpdateTimer.Interval = 1000;
            timeUpdateTimer.Tick += new System.EventHandler(timeUpdateTimer_Tick);
            // regexXtraTabControl
            regexXtraTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            regexXtraTabControl.Location = new System.Drawing.Point(0, 0);
            regexXtraTabControl.Name = "regexXtraTabControl";
            regexXtraTabControl.Size = new System.Drawing.Size(700, 177);
            regexXtraTabControl.TabIndex = 8;
            // MainXtraForm
            AllowDrop = true;
            Appearance.BackColor = System.Drawing.Color.FromArgb(88, 88, 88);
            Appearance.Options.UseBackColor = true;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1086, 660);
            Controls.Add(panelContainer2);
            Controls.Add(panelContainer1);
            Controls.Add(nodesDockPanel);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            IsMdiContainer = true;
            KeyPreview = true;
            Name = "MainXtraForm";
            StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            Text = "RENVOTEC Crawler";
            Activated += new System.EventHandler(MainXtraForm_Activated);
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(MainXtraForm_FormClosing);
            Load += new System.EventHandler(MainXtraForm_Load);
            KeyDown += new System.Windows.Forms.KeyEventHandler(MainXtraForm_KeyDown);
            KeyUp += new System.Windows.Forms.KeyEventHandler(MainXtraForm_KeyUp);
            ((System.ComponentModel.ISupportInitialize)(barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(barAndDockingController)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dockManager)).EndInit();
            nodesDockPanel.ResumeLayout(false);
            controlContainer1.ResumeLayout(false);
            nodesTreePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(nodesTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nodesImageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(nodeFilterGroupControl)).EndInit();
            nodeFilterGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(nodeFilterTextEdit.Properties)).EndInit();
            panelContainer1.ResumeLayout(false);
            explorerDockPanel.ResumeLayout(false);
            dockPanel1_Container.ResumeLayout(false);
            propertiesDockPanel.ResumeLayout(false);
            controlContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(nodePropertyGridControl)).EndInit();
            panelContainer2.ResumeLayout(false);
            regexToolsDockPanel.ResumeLayout(false);
            controlContainer5.ResumeLayout(false);
            outputDockPanel.ResumeLayout(false);
            controlContainer3.ResumeLayout(false);
            outputPanel.ResumeLayout(false);
            errorsDockPanel.ResumeLayout(false);
            controlContainer4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(nodesDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(xtraTabbedMdiManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(projectPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(regexXtraTabControl)).EndInit();
            ResumeLayout(false);
        }
    }
}
