namespace RENVOTEC.Crawler.Forms.Edit
{
    partial class ProjectXtraForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectXtraForm));
            this.projectXtraTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.generalLayoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.nameTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.generalLayoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.projectDesignerControl = new RENVOTEC.Crawler.API.Designers.Controls.ProjectDesignerControl();
            ((System.ComponentModel.ISupportInitialize)(this.pagesXtraTabControl)).BeginInit();
            this.pagesXtraTabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).BeginInit();
            this.projectXtraTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.generalLayoutControl)).BeginInit();
            this.generalLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.generalLayoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // pagesXtraTabControl
            // 
            this.pagesXtraTabControl.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(55)))), ((int)(((byte)(55)))), ((int)(((byte)(55)))));
            this.pagesXtraTabControl.Appearance.ForeColor = System.Drawing.Color.Black;
            this.pagesXtraTabControl.Appearance.Options.UseBackColor = true;
            this.pagesXtraTabControl.Appearance.Options.UseForeColor = true;
            this.pagesXtraTabControl.AppearancePage.Header.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pagesXtraTabControl.AppearancePage.Header.Options.UseFont = true;
            this.pagesXtraTabControl.AppearancePage.PageClient.BorderColor = System.Drawing.Color.Black;
            this.pagesXtraTabControl.AppearancePage.PageClient.Options.UseBorderColor = true;
            this.pagesXtraTabControl.LookAndFeel.SkinName = "DevExpress Dark Style";
            this.pagesXtraTabControl.SelectedTabPage = this.projectXtraTabPage;
            this.pagesXtraTabControl.Size = new System.Drawing.Size(837, 614);
            this.pagesXtraTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.projectXtraTabPage});
            this.pagesXtraTabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.pagesXtraTabControl_SelectedPageChanged);
            this.pagesXtraTabControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pagesXtraTabControl_MouseDown);
            // 
            // imageCollection
            // 
            this.imageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection.ImageStream")));
            this.imageCollection.Images.SetKeyName(0, "project");
            this.imageCollection.Images.SetKeyName(1, "preferences");
            this.imageCollection.Images.SetKeyName(2, "program");
            this.imageCollection.Images.SetKeyName(3, "script");
            // 
            // projectXtraTabPage
            // 
            this.projectXtraTabPage.Controls.Add(this.generalLayoutControl);
            this.projectXtraTabPage.ImageIndex = 1;
            this.projectXtraTabPage.ImagePadding = new System.Windows.Forms.Padding(-2, 0, 2, 0);
            this.projectXtraTabPage.Name = "projectXtraTabPage";
            this.projectXtraTabPage.Size = new System.Drawing.Size(831, 583);
            this.projectXtraTabPage.Text = "Project";
            // 
            // generalLayoutControl
            // 
            this.generalLayoutControl.AllowCustomizationMenu = false;
            this.generalLayoutControl.Controls.Add(this.nameTextEdit);
            this.generalLayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.generalLayoutControl.Location = new System.Drawing.Point(0, 0);
            this.generalLayoutControl.Name = "generalLayoutControl";
            this.generalLayoutControl.Root = this.generalLayoutControlGroup;
            this.generalLayoutControl.Size = new System.Drawing.Size(831, 583);
            this.generalLayoutControl.TabIndex = 0;
            this.generalLayoutControl.Text = "layoutControl1";
            // 
            // nameTextEdit
            // 
            this.nameTextEdit.Location = new System.Drawing.Point(46, 30);
            this.nameTextEdit.Name = "nameTextEdit";
            this.nameTextEdit.Size = new System.Drawing.Size(777, 20);
            this.nameTextEdit.StyleController = this.generalLayoutControl;
            this.nameTextEdit.TabIndex = 4;
            this.nameTextEdit.TextChanged += new System.EventHandler(this.nameTextEdit_TextChanged);
            // 
            // generalLayoutControlGroup
            // 
            this.generalLayoutControlGroup.CustomizationFormText = "generalLayoutControlGroup";
            this.generalLayoutControlGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.generalLayoutControlGroup.GroupBordersVisible = false;
            this.generalLayoutControlGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup1,
            this.emptySpaceItem1});
            this.generalLayoutControlGroup.Location = new System.Drawing.Point(0, 0);
            this.generalLayoutControlGroup.Name = "generalLayoutControlGroup";
            this.generalLayoutControlGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 1, 4, 4);
            this.generalLayoutControlGroup.Size = new System.Drawing.Size(831, 583);
            this.generalLayoutControlGroup.Text = "generalLayoutControlGroup";
            this.generalLayoutControlGroup.TextVisible = false;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "Basic Information";
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.layoutControlGroup1.Size = new System.Drawing.Size(825, 53);
            this.layoutControlGroup1.Text = "Basic Information";
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.nameTextEdit;
            this.layoutControlItem1.CustomizationFormText = "Name:";
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(815, 24);
            this.layoutControlItem1.Text = "Name:";
            this.layoutControlItem1.TextSize = new System.Drawing.Size(31, 13);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.CustomizationFormText = "emptySpaceItem1";
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 53);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(825, 522);
            this.emptySpaceItem1.Text = "emptySpaceItem1";
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // projectDesignerControl
            // 
            this.projectDesignerControl.AllowDrop = true;
            this.projectDesignerControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.projectDesignerControl.Dock = System.Windows.Forms.DockStyle.Right;
            this.projectDesignerControl.EnableEdit = true;
            this.projectDesignerControl.Location = new System.Drawing.Point(631, 0);
            this.projectDesignerControl.Name = "projectDesignerControl";
            this.projectDesignerControl.Size = new System.Drawing.Size(196, 608);
            this.projectDesignerControl.TabIndex = 3;
            this.projectDesignerControl.OpenItem += new RENVOTEC.Crawler.API.Model.ProjectItemEventHandler(this.projectDesignerControl_OpenItem);
            this.projectDesignerControl.RemoveItem += new RENVOTEC.Crawler.API.Model.ProjectItemEventHandler(this.projectDesignerControl_RemoveItem);
            this.projectDesignerControl.CompileResult += new RENVOTEC.Crawler.API.Model.ProjectCompilerResultEventHandler(this.projectDesignerControl_CompileResult);
            this.projectDesignerControl.SelectionChanged += new System.EventHandler(this.projectDesignerControl_SelectionChanged);
            this.projectDesignerControl.DoSelectItemInPropertyGrid += new System.EventHandler(this.projectDesignerControl_DoSelectItemInPropertyGrid);
            // 
            // ProjectXtraForm
            // 
            this.AllowDrop = true;
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(827, 608);
            this.Controls.Add(this.projectDesignerControl);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ProjectXtraForm";
            this.Text = "Project";
            this.Activated += new System.EventHandler(this.ProjectXtraForm_Activated);
            this.Deactivate += new System.EventHandler(this.ProjectXtraForm_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProjectXtraForm_FormClosing);
            this.Load += new System.EventHandler(this.ProjectXtraForm_Load);
            this.Controls.SetChildIndex(this.projectDesignerControl, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pagesXtraTabControl)).EndInit();
            this.pagesXtraTabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).EndInit();
            this.projectXtraTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.generalLayoutControl)).EndInit();
            this.generalLayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.generalLayoutControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        internal API.Designers.Controls.ProjectDesignerControl projectDesignerControl;
        private DevExpress.XtraTab.XtraTabPage projectXtraTabPage;
        private DevExpress.XtraLayout.LayoutControl generalLayoutControl;
        private DevExpress.XtraEditors.TextEdit nameTextEdit;
        private DevExpress.XtraLayout.LayoutControlGroup generalLayoutControlGroup;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;





    }
}
