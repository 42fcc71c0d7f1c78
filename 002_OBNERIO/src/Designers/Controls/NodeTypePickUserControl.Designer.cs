namespace RENVOTEC.Crawler.API.Designers.Controls
{
    partial class NodeTypePickUserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NodeTypePickUserControl));
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.filterTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.nodesImageCollection = new DevExpress.Utils.ImageCollection(this.components);
            this.nodesDataSet = new RENVOTEC.Crawler.API.Data.NodesDataSet();
            this.nodeTypePickGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.nodesTreeList = new TreeListEx();
            this.colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colNodeInfo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colImageIndex = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colCategory = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.colID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.filterTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nodesImageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nodesDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nodeTypePickGroupControl)).BeginInit();
            this.nodeTypePickGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nodesTreeList)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Appearance.BackColor = System.Drawing.Color.Gray;
            this.panelControl1.Appearance.BorderColor = System.Drawing.Color.DimGray;
            this.panelControl1.Appearance.Options.UseBackColor = true;
            this.panelControl1.Appearance.Options.UseBorderColor = true;
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.panelControl1.Controls.Add(this.filterTextEdit);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(5, 5);
            this.panelControl1.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.panelControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Padding = new System.Windows.Forms.Padding(2);
            this.panelControl1.Size = new System.Drawing.Size(764, 35);
            this.panelControl1.TabIndex = 3;
            // 
            // filterTextEdit
            // 
            this.filterTextEdit.Dock = System.Windows.Forms.DockStyle.Top;
            this.filterTextEdit.EditValue = "";
            this.filterTextEdit.Location = new System.Drawing.Point(5, 5);
            this.filterTextEdit.Name = "filterTextEdit";
            this.filterTextEdit.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.filterTextEdit.Properties.Appearance.Options.UseFont = true;
            this.filterTextEdit.Size = new System.Drawing.Size(754, 26);
            this.filterTextEdit.TabIndex = 15;
            this.filterTextEdit.TextChanged += new System.EventHandler(this.filterTextEdit_TextChanged);
            this.filterTextEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.filterTextEdit_KeyDown);
            this.filterTextEdit.Leave += new System.EventHandler(this.filterTextEdit_Leave);
            // 
            // nodesImageCollection
            // 
            this.nodesImageCollection.ImageSize = new System.Drawing.Size(24, 24);
            this.nodesImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("nodesImageCollection.ImageStream")));
            this.nodesImageCollection.Images.SetKeyName(0, "category");
            // 
            // nodesDataSet
            // 
            this.nodesDataSet.DataSetName = "NodesDataSet";
            this.nodesDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // nodeTypePickGroupControl
            // 
            this.nodeTypePickGroupControl.Appearance.BackColor = System.Drawing.Color.DarkGray;
            this.nodeTypePickGroupControl.Appearance.BorderColor = System.Drawing.Color.Black;
            this.nodeTypePickGroupControl.Appearance.Options.UseBackColor = true;
            this.nodeTypePickGroupControl.Appearance.Options.UseBorderColor = true;
            this.nodeTypePickGroupControl.Controls.Add(this.nodesTreeList);
            this.nodeTypePickGroupControl.Controls.Add(this.panelControl1);
            this.nodeTypePickGroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nodeTypePickGroupControl.Location = new System.Drawing.Point(0, 0);
            this.nodeTypePickGroupControl.LookAndFeel.SkinName = "Office 2013 Dark Gray";
            this.nodeTypePickGroupControl.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.nodeTypePickGroupControl.LookAndFeel.UseDefaultLookAndFeel = false;
            this.nodeTypePickGroupControl.Name = "nodeTypePickGroupControl";
            this.nodeTypePickGroupControl.Padding = new System.Windows.Forms.Padding(2);
            this.nodeTypePickGroupControl.ShowCaption = false;
            this.nodeTypePickGroupControl.Size = new System.Drawing.Size(774, 384);
            this.nodeTypePickGroupControl.TabIndex = 15;
            this.nodeTypePickGroupControl.Text = "groupControl1";
            // 
            // nodesTreeList
            // 
            this.nodesTreeList.Appearance.FilterPanel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.nodesTreeList.Appearance.FilterPanel.Options.UseFont = true;
            this.nodesTreeList.Appearance.FilterPanel.Options.UseTextOptions = true;
            this.nodesTreeList.Appearance.FilterPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.nodesTreeList.Appearance.FocusedCell.BackColor = System.Drawing.Color.Maroon;
            this.nodesTreeList.Appearance.FocusedCell.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.nodesTreeList.Appearance.FocusedCell.Options.UseBackColor = true;
            this.nodesTreeList.Appearance.FocusedCell.Options.UseForeColor = true;
            this.nodesTreeList.Appearance.FocusedRow.BackColor = System.Drawing.Color.Maroon;
            this.nodesTreeList.Appearance.FocusedRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.nodesTreeList.Appearance.FocusedRow.Options.UseBackColor = true;
            this.nodesTreeList.Appearance.FocusedRow.Options.UseForeColor = true;
            this.nodesTreeList.Appearance.HeaderPanel.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.nodesTreeList.Appearance.HeaderPanel.Options.UseFont = true;
            this.nodesTreeList.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.Maroon;
            this.nodesTreeList.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.nodesTreeList.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.nodesTreeList.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.nodesTreeList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.nodesTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colName,
            this.colNodeInfo,
            this.colType,
            this.colImageIndex,
            this.colCategory,
            this.colID});
            this.nodesTreeList.Cursor = System.Windows.Forms.Cursors.Default;
            this.nodesTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nodesTreeList.Location = new System.Drawing.Point(5, 40);
            this.nodesTreeList.Name = "nodesTreeList";
            this.nodesTreeList.OptionsBehavior.AllowExpandOnDblClick = false;
            this.nodesTreeList.OptionsBehavior.AllowIncrementalSearch = true;
            this.nodesTreeList.OptionsBehavior.AllowQuickHideColumns = false;
            this.nodesTreeList.OptionsBehavior.AutoChangeParent = false;
            this.nodesTreeList.OptionsBehavior.AutoNodeHeight = false;
            this.nodesTreeList.OptionsBehavior.AutoPopulateColumns = false;
            this.nodesTreeList.OptionsBehavior.Editable = false;
            this.nodesTreeList.OptionsBehavior.EnableFiltering = true;
            this.nodesTreeList.OptionsFilter.FilterMode = DevExpress.XtraTreeList.FilterMode.Smart;
            this.nodesTreeList.OptionsFind.FindFilterColumns = "Name";
            this.nodesTreeList.OptionsMenu.EnableColumnMenu = false;
            this.nodesTreeList.OptionsMenu.EnableFooterMenu = false;
            this.nodesTreeList.OptionsMenu.ShowAutoFilterRowItem = false;
            this.nodesTreeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.nodesTreeList.OptionsView.ShowButtons = false;
            this.nodesTreeList.OptionsView.ShowColumns = false;
            this.nodesTreeList.OptionsView.ShowFilterPanelMode = DevExpress.XtraTreeList.ShowFilterPanelMode.Never;
            this.nodesTreeList.OptionsView.ShowFocusedFrame = false;
            this.nodesTreeList.OptionsView.ShowIndicator = false;
            this.nodesTreeList.OptionsView.ShowRoot = false;
            this.nodesTreeList.PreviewFieldName = "Name";
            this.nodesTreeList.SelectImageList = this.nodesImageCollection;
            this.nodesTreeList.Size = new System.Drawing.Size(764, 339);
            this.nodesTreeList.TabIndex = 14;
            this.nodesTreeList.BeforeFocusNode += new DevExpress.XtraTreeList.BeforeFocusNodeEventHandler(this.nodesTreeList_BeforeFocusNode);
            this.nodesTreeList.AfterFocusNode += new DevExpress.XtraTreeList.NodeEventHandler(this.nodesTreeList_AfterFocusNode);
            this.nodesTreeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.nodesTreeList_FocusedNodeChanged);
            this.nodesTreeList.Leave += new System.EventHandler(this.nodesTreeList_Leave);
            this.nodesTreeList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.nodesTreeList_MouseDown);
            // 
            // colName
            // 
            this.colName.AppearanceCell.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.colName.AppearanceCell.Options.UseFont = true;
            this.colName.FieldName = "Name";
            this.colName.MinWidth = 81;
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            this.colName.Width = 81;
            // 
            // colNodeInfo
            // 
            this.colNodeInfo.FieldName = "NodeInfo";
            this.colNodeInfo.Name = "colNodeInfo";
            this.colNodeInfo.Width = 37;
            // 
            // colType
            // 
            this.colType.FieldName = "Type";
            this.colType.Name = "colType";
            this.colType.Width = 37;
            // 
            // colImageIndex
            // 
            this.colImageIndex.Caption = "Image";
            this.colImageIndex.FieldName = "ImageIndex";
            this.colImageIndex.Name = "colImageIndex";
            // 
            // colCategory
            // 
            this.colCategory.AppearanceCell.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.colCategory.AppearanceCell.Options.UseFont = true;
            this.colCategory.Caption = "Category";
            this.colCategory.FieldName = "Category";
            this.colCategory.MinWidth = 30;
            this.colCategory.Name = "colCategory";
            this.colCategory.Visible = true;
            this.colCategory.VisibleIndex = 1;
            this.colCategory.Width = 30;
            // 
            // colID
            // 
            this.colID.Caption = "treeListColumn1";
            this.colID.FieldName = "ID";
            this.colID.Name = "colID";
            // 
            // NodeTypePickUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.nodeTypePickGroupControl);
            this.Name = "NodeTypePickUserControl";
            this.Size = new System.Drawing.Size(774, 384);
            this.Load += new System.EventHandler(this.NodeTypePickUserControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.filterTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nodesImageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nodesDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nodeTypePickGroupControl)).EndInit();
            this.nodeTypePickGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nodesTreeList)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.Utils.ImageCollection nodesImageCollection;
        internal DevExpress.XtraEditors.TextEdit filterTextEdit;
        private RENVOTEC.Crawler.API.Data.NodesDataSet nodesDataSet;
        internal DevExpress.XtraEditors.GroupControl nodeTypePickGroupControl;
        internal TreeListEx nodesTreeList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colNodeInfo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colImageIndex;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colCategory;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colID;
    }
}
