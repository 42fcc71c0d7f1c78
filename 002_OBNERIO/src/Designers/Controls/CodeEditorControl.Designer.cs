using System;
using System.Windows.Forms;
using ScintillaNET;

namespace RENVOTEC.Crawler.API.Designers.Controls
{
    partial class CodeEditorControl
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
            if (disposing && (components != null))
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CodeEditorControl));
            this.codeScintilla = new ScintillaNET.Scintilla();
            this.codeGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.toolBar = new DevExpress.XtraBars.Bar();
            this.saveBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.libraryBarSubItem = new DevExpress.XtraBars.BarSubItem();
            this.buildBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.clearErrorsBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.errorToolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.imageCollection = new DevExpress.Utils.ImageCollection(this.components);
            this.codeChangeTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.codeScintilla)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.codeGroupControl)).BeginInit();
            this.codeGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).BeginInit();
            this.SuspendLayout();
            // 
            // codeScintilla
            // 
            this.codeScintilla.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.codeScintilla.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.codeScintilla.Caption = "";
            this.codeScintilla.ConfigurationManager.Language = "cs";
            this.codeScintilla.Dock = System.Windows.Forms.DockStyle.Fill;
            this.codeScintilla.Folding.IsEnabled = false;
            this.codeScintilla.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(235)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.codeScintilla.Location = new System.Drawing.Point(3, 3);
            this.codeScintilla.Margins.FoldMarginColor = System.Drawing.Color.Empty;
            this.codeScintilla.Margins.FoldMarginHighlightColor = System.Drawing.Color.Empty;
            this.codeScintilla.Margins.Margin0.Width = 20;
            this.codeScintilla.Margins.Margin2.IsClickable = false;
            this.codeScintilla.Margins.Margin2.IsFoldMargin = false;
            this.codeScintilla.Name = "codeScintilla";
            this.codeScintilla.Scrolling.HorizontalScrollTracking = false;
            this.codeScintilla.Scrolling.HorizontalScrollWidth = 600;
            this.codeScintilla.Size = new System.Drawing.Size(666, 448);
            this.codeScintilla.Styles.Bits = 5;
            this.codeScintilla.Styles.BraceBad.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.codeScintilla.Styles.BraceBad.FontName = "\0\0\0\0\0\0";
            this.codeScintilla.Styles.BraceLight.FontName = "\0\0\0\0\0\0";
            this.codeScintilla.Styles.CallTip.FontName = "\0\0\0\0\0\0";
            this.codeScintilla.Styles.ControlChar.FontName = "\0\0\0\0\0\0";
            this.codeScintilla.Styles.Default.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.codeScintilla.Styles.Default.FontName = "Verdan";
            this.codeScintilla.Styles.IndentGuide.FontName = "\0\0\0\0\0\0";
            this.codeScintilla.Styles.LastPredefined.FontName = "\0\0\0\0\0\0";
            this.codeScintilla.Styles.LineNumber.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(44)))), ((int)(((byte)(44)))));
            this.codeScintilla.Styles.LineNumber.FontName = "\0\0\0\0\0\0";
            this.codeScintilla.Styles.LineNumber.ForeColor = System.Drawing.Color.White;
            this.codeScintilla.Styles.LineNumber.IsChangeable = false;
            this.codeScintilla.Styles.Max.FontName = "Verdan";
            this.codeScintilla.TabIndex = 0;
            this.codeScintilla.IndicatorClick += new EventHandler<ScintillaMouseEventArgs>(codeScintilla_IndicatorClick);
            this.codeScintilla.SelectionChanged += new EventHandler(codeScintilla_SelectionChanged);
            this.codeScintilla.TextInserted += new EventHandler<TextModifiedEventArgs>(codeScintilla_TextInserted);
            this.codeScintilla.MouseUp += new MouseEventHandler(codeScintilla_MouseUp);
            // 
            // codeGroupControl
            // 
            this.codeGroupControl.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.codeGroupControl.Appearance.Options.UseBackColor = true;
            this.codeGroupControl.Controls.Add(this.codeScintilla);
            this.codeGroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.codeGroupControl.Location = new System.Drawing.Point(0, 31);
            this.codeGroupControl.Name = "codeGroupControl";
            this.codeGroupControl.Padding = new System.Windows.Forms.Padding(1);
            this.codeGroupControl.ShowCaption = false;
            this.codeGroupControl.Size = new System.Drawing.Size(672, 454);
            this.codeGroupControl.TabIndex = 1;
            this.codeGroupControl.Text = "Code";
            // 
            // barManager
            // 
            this.barManager.AllowCustomization = false;
            this.barManager.AllowMoveBarOnToolbar = false;
            this.barManager.AllowQuickCustomization = false;
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.toolBar});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.buildBarButtonItem,
            this.saveBarButtonItem,
            this.libraryBarSubItem,
            this.clearErrorsBarButtonItem});
            this.barManager.MaxItemId = 5;
            // 
            // toolBar
            // 
            this.toolBar.BarName = "Tools";
            this.toolBar.DockCol = 0;
            this.toolBar.DockRow = 0;
            this.toolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.toolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.saveBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.libraryBarSubItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.buildBarButtonItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.clearErrorsBarButtonItem)});
            this.toolBar.OptionsBar.DrawDragBorder = false;
            this.toolBar.OptionsBar.UseWholeRow = true;
            this.toolBar.Text = "Tools";
            // 
            // saveBarButtonItem
            // 
            this.saveBarButtonItem.Caption = "Save";
            this.saveBarButtonItem.Glyph = global::RENVOTEC.Crawler.API.Properties.Resources.save;
            this.saveBarButtonItem.Id = 1;
            this.saveBarButtonItem.Name = "saveBarButtonItem";
            this.saveBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveBarButtonItem_ItemClick);
            // 
            // libraryBarSubItem
            // 
            this.libraryBarSubItem.Caption = "Library";
            this.libraryBarSubItem.Glyph = global::RENVOTEC.Crawler.API.Properties.Resources.library;
            this.libraryBarSubItem.Id = 2;
            this.libraryBarSubItem.Name = "libraryBarSubItem";
            this.libraryBarSubItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionInMenu;
            // 
            // buildBarButtonItem
            // 
            this.buildBarButtonItem.Caption = "Build";
            this.buildBarButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("buildBarButtonItem.Glyph")));
            this.buildBarButtonItem.Id = 0;
            this.buildBarButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F5);
            this.buildBarButtonItem.Name = "buildBarButtonItem";
            this.buildBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.buildBarButtonItem_ItemClick);
            // 
            // clearErrorsBarButtonItem
            // 
            this.clearErrorsBarButtonItem.Caption = "Clear Errors";
            this.clearErrorsBarButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("clearErrorsBarButtonItem.Glyph")));
            this.clearErrorsBarButtonItem.Id = 4;
            this.clearErrorsBarButtonItem.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F4);
            this.clearErrorsBarButtonItem.Name = "clearErrorsBarButtonItem";
            this.clearErrorsBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.clearErrorsBarButtonItem_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(672, 31);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 485);
            this.barDockControlBottom.Size = new System.Drawing.Size(672, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 31);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 454);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(672, 31);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 454);
            // 
            // errorToolTipController
            // 
            this.errorToolTipController.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(10)))), ((int)(((byte)(10)))));
            this.errorToolTipController.Appearance.ForeColor = System.Drawing.Color.White;
            this.errorToolTipController.Appearance.Options.UseBackColor = true;
            this.errorToolTipController.Appearance.Options.UseForeColor = true;
            this.errorToolTipController.AppearanceTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.errorToolTipController.AppearanceTitle.Options.UseForeColor = true;
            this.errorToolTipController.CloseOnClick = DevExpress.Utils.DefaultBoolean.True;
            this.errorToolTipController.ImageIndex = 0;
            this.errorToolTipController.ImageList = this.imageCollection;
            this.errorToolTipController.Rounded = true;
            this.errorToolTipController.ShowBeak = true;
            this.errorToolTipController.ToolTipLocation = DevExpress.Utils.ToolTipLocation.TopCenter;
            this.errorToolTipController.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
            // 
            // imageCollection
            // 
            this.imageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection.ImageStream")));
            this.imageCollection.Images.SetKeyName(0, "error3.png");
            // 
            // codeChangeTimer
            // 
            this.codeChangeTimer.Interval = 1000;
            this.codeChangeTimer.Tick += new System.EventHandler(this.codeChangeTimer_Tick);
            // 
            // CodeEditorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.codeGroupControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "CodeEditorControl";
            this.Size = new System.Drawing.Size(672, 485);
            this.Load += new System.EventHandler(this.CodeEditorControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.codeScintilla)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.codeGroupControl)).EndInit();
            this.codeGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl codeGroupControl;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar toolBar;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem buildBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem saveBarButtonItem;
        private DevExpress.XtraBars.BarSubItem libraryBarSubItem;
        public Scintilla codeScintilla;
        private DevExpress.XtraBars.BarButtonItem clearErrorsBarButtonItem;
        private DevExpress.Utils.ToolTipController errorToolTipController;
        private DevExpress.Utils.ImageCollection imageCollection;
        private System.Windows.Forms.Timer codeChangeTimer;
    }
}
