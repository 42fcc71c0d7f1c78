namespace RENVOTEC.Crawler.API.Designers.Controls
{
    partial class ProjectDesignerControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectDesignerControl));
            this.components = new System.ComponentModel.Container();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.editBar = new DevExpress.XtraBars.Bar();
            this.addBarSubItem = new DevExpress.XtraBars.BarSubItem();
            this.addFolderBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.addProgramBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.addScriptBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.deleteBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.buildBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.enableEditBarCheckItem = new DevExpress.XtraBars.BarCheckItem();
            this.enablePropertyGridBarCheckItem = new DevExpress.XtraBars.BarCheckItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.explorerTreeList = new TreeListEx();
            this.nameTreeListColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.explorerImageCollection = new DevExpress.Utils.ImageCollection(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.explorerTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.explorerImageCollection)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager
            // 
            this.barManager.AllowCustomization = false;
            this.barManager.AllowMoveBarOnToolbar = false;
            this.barManager.AllowQuickCustomization = false;
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.editBar});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.addBarSubItem,
            this.addFolderBarButtonItem,
            this.deleteBarButtonItem,
            this.addProgramBarButtonItem,
            this.addScriptBarButtonItem,
            this.enablePropertyGridBarCheckItem,
            this.enableEditBarCheckItem,
            this.buildBarButtonItem});
            this.barManager.MaxItemId = 11;
            // 
            // editBar
            // 
            this.editBar.BarName = "Tools";
            this.editBar.DockCol = 0;
            this.editBar.DockRow = 0;
            this.editBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.editBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.addBarSubItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.deleteBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.buildBarButtonItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.enableEditBarCheckItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.enablePropertyGridBarCheckItem)});
            this.editBar.OptionsBar.DrawDragBorder = false;
            this.editBar.OptionsBar.UseWholeRow = true;
            this.editBar.Text = "Tools";
            // 
            // addBarSubItem
            // 
            this.addBarSubItem.Caption = "Add";
            this.addBarSubItem.Glyph = global::RENVOTEC.Crawler.API.Properties.Resources.add2;
            this.addBarSubItem.Id = 0;
            this.addBarSubItem.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.addFolderBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.addProgramBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.addScriptBarButtonItem)});
            this.addBarSubItem.Name = "addBarSubItem";
            this.addBarSubItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            // 
            // addFolderBarButtonItem
            // 
            this.addFolderBarButtonItem.Caption = "Folder";
            this.addFolderBarButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("addFolderBarButtonItem.Glyph")));
            this.addFolderBarButtonItem.Id = 1;
            this.addFolderBarButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D1));
            this.addFolderBarButtonItem.Name = "addFolderBarButtonItem";
            this.addFolderBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.addFolderBarButtonItem_ItemClick);
            // 
            // addProgramBarButtonItem
            // 
            this.addProgramBarButtonItem.Caption = "Program";
            this.addProgramBarButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("addProgramBarButtonItem.Glyph")));
            this.addProgramBarButtonItem.Id = 3;
            this.addProgramBarButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D2));
            this.addProgramBarButtonItem.Name = "addProgramBarButtonItem";
            this.addProgramBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.addProgramBarButtonItem_ItemClick);
            // 
            // addScriptBarButtonItem
            // 
            this.addScriptBarButtonItem.Caption = "Script";
            this.addScriptBarButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("addScriptBarButtonItem.Glyph")));
            this.addScriptBarButtonItem.Id = 4;
            this.addScriptBarButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D3));
            this.addScriptBarButtonItem.Name = "addScriptBarButtonItem";
            this.addScriptBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.addScriptBarButtonItem_ItemClick);
            // 
            // deleteBarButtonItem
            // 
            this.deleteBarButtonItem.Caption = "Delete";
            this.deleteBarButtonItem.Glyph = global::RENVOTEC.Crawler.API.Properties.Resources.delete_6;
            this.deleteBarButtonItem.Id = 2;
            this.deleteBarButtonItem.Name = "deleteBarButtonItem";
            this.deleteBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.deleteBarButtonItem_ItemClick);
            // 
            // buildBarButtonItem
            // 
            this.buildBarButtonItem.Caption = "Build";
            this.buildBarButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("buildBarButtonItem.Glyph")));
            this.buildBarButtonItem.Id = 10;
            this.buildBarButtonItem.Name = "buildBarButtonItem";
            this.buildBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.buildBarButtonItem_ItemClick);
            // 
            // enableEditBarCheckItem
            // 
            this.enableEditBarCheckItem.Caption = "Enable Edit";
            this.enableEditBarCheckItem.Glyph = ((System.Drawing.Image)(resources.GetObject("enableEditBarCheckItem.Glyph")));
            this.enableEditBarCheckItem.Id = 9;
            this.enableEditBarCheckItem.Name = "enableEditBarCheckItem";
            this.enableEditBarCheckItem.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.enableEditBarCheckItem_CheckedChanged);
            // 
            // enablePropertyGridBarCheckItem
            // 
            this.enablePropertyGridBarCheckItem.Caption = "Property Grid";
            this.enablePropertyGridBarCheckItem.Checked = true;
            this.enablePropertyGridBarCheckItem.Glyph = ((System.Drawing.Image)(resources.GetObject("enablePropertyGridBarCheckItem.Glyph")));
            this.enablePropertyGridBarCheckItem.Id = 8;
            this.enablePropertyGridBarCheckItem.Name = "enablePropertyGridBarCheckItem";
            this.enablePropertyGridBarCheckItem.CheckedChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.enablePropertyGridBarCheckItem_CheckedChanged);
            this.enablePropertyGridBarCheckItem.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.enablePropertyGridBarCheckItem_DownChanged);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(767, 31);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 551);
            this.barDockControlBottom.Size = new System.Drawing.Size(767, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 31);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 520);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(767, 31);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 520);
            // 
            // explorerTreeList
            // 
            this.explorerTreeList.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.explorerTreeList.Appearance.Row.Options.UseFont = true;
            this.explorerTreeList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.explorerTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.nameTreeListColumn});
            this.explorerTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.explorerTreeList.FixedLineWidth = 1;
            this.explorerTreeList.Font = new System.Drawing.Font("Tahoma", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.explorerTreeList.Location = new System.Drawing.Point(0, 31);
            this.explorerTreeList.Name = "explorerTreeList";
            this.explorerTreeList.BeginUnboundLoad();
            this.explorerTreeList.AppendNode(new object[] {
            "Test"}, -1);
            this.explorerTreeList.AppendNode(new object[] {
            "Test"}, 0);
            this.explorerTreeList.EndUnboundLoad();
            this.explorerTreeList.OptionsBehavior.AllowQuickHideColumns = false;
            this.explorerTreeList.OptionsBehavior.DragNodes = true;
            this.explorerTreeList.OptionsBehavior.Editable = false;
            this.explorerTreeList.OptionsView.ShowColumns = false;
            this.explorerTreeList.OptionsView.ShowHorzLines = false;
            this.explorerTreeList.OptionsView.ShowIndicator = false;
            this.explorerTreeList.OptionsView.ShowRoot = false;
            this.explorerTreeList.OptionsView.ShowVertLines = false;
            this.explorerTreeList.SelectImageList = this.explorerImageCollection;
            this.explorerTreeList.Size = new System.Drawing.Size(767, 520);
            this.explorerTreeList.TabIndex = 0;
            this.explorerTreeList.BeforeCollapse += new DevExpress.XtraTreeList.BeforeCollapseEventHandler(this.explorerTreeList_BeforeCollapse);
            this.explorerTreeList.BeforeDragNode += new DevExpress.XtraTreeList.BeforeDragNodeEventHandler(this.explorerTreeList_BeforeDragNode);
            this.explorerTreeList.AfterFocusNode += new DevExpress.XtraTreeList.NodeEventHandler(this.explorerTreeList_AfterFocusNode);
            this.explorerTreeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.explorerTreeList_FocusedNodeChanged);
            this.explorerTreeList.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.explorerTreeList_ValidatingEditor);
            this.explorerTreeList.CalcNodeDragImageIndex += new DevExpress.XtraTreeList.CalcNodeDragImageIndexEventHandler(this.explorerTreeList_CalcNodeDragImageIndex);
            this.explorerTreeList.HiddenEditor += new System.EventHandler(this.explorerTreeList_HiddenEditor);
            this.explorerTreeList.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.explorerTreeList_ShowingEditor);
            this.explorerTreeList.DragDrop += new System.Windows.Forms.DragEventHandler(this.explorerTreeList_DragDrop);
            this.explorerTreeList.DragOver += new System.Windows.Forms.DragEventHandler(this.explorerTreeList_DragOver);
            this.explorerTreeList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.explorerTreeList_MouseDoubleClick);
            this.explorerTreeList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.explorerTreeList_MouseDown);
            // 
            // nameTreeListColumn
            // 
            this.nameTreeListColumn.Caption = "Name";
            this.nameTreeListColumn.FieldName = "Name";
            this.nameTreeListColumn.MinWidth = 69;
            this.nameTreeListColumn.Name = "nameTreeListColumn";
            this.nameTreeListColumn.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
            this.nameTreeListColumn.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.nameTreeListColumn.UnboundExpression = "[Name]";
            this.nameTreeListColumn.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
            this.nameTreeListColumn.Visible = true;
            this.nameTreeListColumn.VisibleIndex = 0;
            this.nameTreeListColumn.Width = 108;
            // 
            // explorerImageCollection
            // 
            this.explorerImageCollection.ImageSize = new System.Drawing.Size(24, 24);
            this.explorerImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("explorerImageCollection.ImageStream")));
            this.explorerImageCollection.Images.SetKeyName(0, "project");
            this.explorerImageCollection.Images.SetKeyName(1, "project2");
            this.explorerImageCollection.Images.SetKeyName(2, "folder");
            this.explorerImageCollection.Images.SetKeyName(3, "program");
            this.explorerImageCollection.Images.SetKeyName(4, "program2");
            this.explorerImageCollection.Images.SetKeyName(5, "script");
            this.explorerImageCollection.Images.SetKeyName(6, "script2");
            // 
            // ProjectDesignerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Controls.Add(this.explorerTreeList);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ProjectDesignerControl";
            this.Size = new System.Drawing.Size(767, 551);
            this.Load += new System.EventHandler(this.ProjectDesignerControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.explorerTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.explorerImageCollection)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar editBar;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private TreeListEx explorerTreeList;
        private DevExpress.XtraBars.BarSubItem addBarSubItem;
        private DevExpress.XtraBars.BarButtonItem addFolderBarButtonItem;
        private DevExpress.Utils.ImageCollection explorerImageCollection;
        private DevExpress.XtraTreeList.Columns.TreeListColumn nameTreeListColumn;
        private DevExpress.XtraBars.BarButtonItem deleteBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem addScriptBarButtonItem;
        public DevExpress.XtraBars.BarButtonItem addProgramBarButtonItem;
        private DevExpress.XtraBars.BarCheckItem enablePropertyGridBarCheckItem;
        private DevExpress.XtraBars.BarCheckItem enableEditBarCheckItem;
        private DevExpress.XtraBars.BarButtonItem buildBarButtonItem;
    }
}
