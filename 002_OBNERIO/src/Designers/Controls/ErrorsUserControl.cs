/*
 * Shows compiler errors in a read-only DevExpress grid bound to the Errors table of a typed data
 * set. Callers empty the list with ErrorsClear and fill it with ErrorsAdd, one row per
 * CompilerError and its project item, and the grid picks up each row through its data binding. A
 * left double click on a row raises ErrorRowClick with the typed row, which carries the stored
 * ProjectItem and CompilerError. The grid layout is read from and written to an XML file in the
 * current working directory.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using RENVOTEC.Crawler.API.Data;
using RENVOTEC.Crawler.API.Model;

namespace RENVOTEC.Crawler.API.Designers.Controls
{
    /// <summary>
    /// Error view ...
    /// </summary>
    public class ErrorsUserControl : UserControl
    {
        private DevExpress.XtraGrid.GridControl errGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView errGridView;
        /// <summary>
        /// Backing store for the grid: errGridControl binds to its Errors table, so rows added or
        /// cleared here show up in the grid without further calls.
        /// </summary>
        private RENVOTEC.Crawler.API.Data.ErrorsDataSet errorsDataSet;
        private DevExpress.XtraGrid.Columns.GridColumn colID;
        private DevExpress.XtraGrid.Columns.GridColumn colNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colError;
        private DevExpress.XtraGrid.Columns.GridColumn colScript;
        private DevExpress.XtraGrid.Columns.GridColumn colLine;
        /// <summary>
        /// The ID, ProjectItem and CompilerError columns are never made visible; they keep the
        /// row's objects reachable for ErrorRowClick handlers without showing them.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn colProjectItem;
        private DevExpress.XtraGrid.Columns.GridColumn colCompilerError;
        private DevExpress.XtraGrid.Columns.GridColumn colCol;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Constructors...

        /// <summary>
        /// Error view ...
        /// </summary>
        public ErrorsUserControl()
        {
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Clears the errors
        /// </summary>
        public void ErrorsClear()
        {
            // Clears every table of the data set, not only Errors, which empties the grid.
            this.errorsDataSet.Clear();
        }

        /// <summary>
        /// Adds an error
        /// </summary>
        /// <param name="pItem">The item with the error</param>
        /// <param name="cError">The error</param>
        public void ErrorsAdd(ProjectItem pItem, CompilerError cError)
        {
            // new error
            ErrorsDataSet.ErrorsRow errorRow = errorsDataSet.Errors.NewErrorsRow();
            errorRow.Error = cError.ErrorText;
            errorRow.Line = cError.Line - 1;
            errorRow.ProjectItem = pItem;
            errorRow.Script = pItem.name;
            errorRow.Col = cError.Column;
            errorRow.Number = cError.ErrorNumber;
            errorRow.CompilerError = cError;

            // add the error
            errorsDataSet.Errors.AddErrorsRow(errorRow);
        }

        #region Events...

        /// <summary>
        /// Restores the layout of the grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ErrorsUserControl_Load(object sender, EventArgs e)
        {
            // The relative file name resolves against the current working directory; when the file
            // is absent, the designer layout is kept.
            if (File.Exists("errors_grid_layout.xml"))
                errGridView.RestoreLayoutFromXml("errors_grid_layout.xml");
        }

        /// <summary>
        /// Saves the layout of the grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ErrorsUserControl_ControlRemoved(object sender, ControlEventArgs e)
        {
            // Runs whenever a child control is removed from this control and writes the current
            // layout for the next Load to restore.
            errGridView.SaveLayoutToXml("errors_grid_layout.xml");
        }

        #region ErrorRowClickHandler...

        /// <summary>
        /// Handles a row of an error
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eRow"></param>
        public delegate void ErrorRowClickHandler(object sender, ErrorsDataSet.ErrorsRow eRow);

        /// <summary>
        /// Occurs on a double click on a row of an error
        /// </summary>
        public event ErrorRowClickHandler ErrorRowClick;

        /// <summary>
        /// Raises the ErrorRowClick event
        /// </summary>
        /// <param name="eRow"></param>
        private void OnErrorRowClick(ErrorsDataSet.ErrorsRow eRow)
        {
            // Copied to a local so that a handler removed after the null check cannot make the
            // call fail.
            ErrorRowClickHandler handler = ErrorRowClick;
            if (handler != null)
            {
                handler(this, eRow);
            }
        }

        #endregion

        #region Events GridView

        /// <summary>
        /// Click on a row of the grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void errGridView_RowClick(object sender, RowClickEventArgs e)
        {
            // check which button was pressed
            if (e.Button == MouseButtons.Left && e.Clicks >= 2)
            {
                // Only a left double click gets here; because the grid is bound through a DataSet,
                // each row object is a DataRowView whose Row is the typed ErrorsRow.
                DataRowView dataRow = (DataRowView)errGridView.GetRow(e.RowHandle);
                ErrorsDataSet.ErrorsRow eRow = (ErrorsDataSet.ErrorsRow)dataRow.Row;

                OnErrorRowClick(eRow);
            }
        }

        #endregion

        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose, not from the finalizer;
            // base.Dispose then releases the grid and the other child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.errGridControl = new DevExpress.XtraGrid.GridControl();
            this.errorsDataSet = new RENVOTEC.Crawler.API.Data.ErrorsDataSet();
            this.errGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colError = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colScript = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colLine = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colProjectItem = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCompilerError = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCol = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.errGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorsDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // errGridControl
            // 
            this.errGridControl.Cursor = System.Windows.Forms.Cursors.Default;
            this.errGridControl.DataMember = "Errors";
            this.errGridControl.DataSource = this.errorsDataSet;
            this.errGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.errGridControl.Location = new System.Drawing.Point(0, 0);
            this.errGridControl.MainView = this.errGridView;
            this.errGridControl.Name = "errGridControl";
            this.errGridControl.Size = new System.Drawing.Size(576, 313);
            this.errGridControl.TabIndex = 0;
            this.errGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.errGridView});
            // 
            // errorsDataSet
            // 
            this.errorsDataSet.DataSetName = "ErrorsDataSet";
            this.errorsDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
            // 
            // errGridView
            // 
            this.errGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colID,
            this.colNumber,
            this.colError,
            this.colScript,
            this.colLine,
            this.colProjectItem,
            this.colCompilerError,
            this.colCol});
            this.errGridView.GridControl = this.errGridControl;
            this.errGridView.Name = "errGridView";
            this.errGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.errGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.errGridView.OptionsBehavior.Editable = false;
            this.errGridView.OptionsBehavior.ReadOnly = true;
            this.errGridView.OptionsCustomization.AllowColumnMoving = false;
            this.errGridView.OptionsCustomization.AllowColumnResizing = false;
            this.errGridView.OptionsCustomization.AllowFilter = false;
            this.errGridView.OptionsCustomization.AllowGroup = false;
            this.errGridView.OptionsCustomization.AllowQuickHideColumns = false;
            this.errGridView.OptionsFilter.AllowColumnMRUFilterList = false;
            this.errGridView.OptionsFilter.AllowFilterEditor = false;
            this.errGridView.OptionsFilter.AllowFilterIncrementalSearch = false;
            this.errGridView.OptionsFilter.AllowMRUFilterList = false;
            this.errGridView.OptionsFilter.AllowMultiSelectInCheckedFilterPopup = false;
            this.errGridView.OptionsFilter.FilterEditorUseMenuForOperandsAndOperators = false;
            this.errGridView.OptionsFilter.ShowAllTableValuesInCheckedFilterPopup = false;
            this.errGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.errGridView.OptionsView.ColumnAutoWidth = false;
            this.errGridView.OptionsView.ShowDetailButtons = false;
            this.errGridView.OptionsView.ShowGroupPanel = false;
            this.errGridView.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.errGridView_RowClick);
            // 
            // colID
            // 
            this.colID.FieldName = "ID";
            this.colID.Name = "colID";
            // 
            // colError
            // 
            this.colError.FieldName = "Error";
            this.colError.Name = "colError";
            this.colError.Visible = true;
            this.colError.VisibleIndex = 1;
            this.colError.Width = 350;
            // 
            // colScript
            // 
            this.colScript.FieldName = "Script";
            this.colScript.Name = "colScript";
            this.colScript.Visible = true;
            this.colScript.VisibleIndex = 2;
            // 
            // colLine
            // 
            this.colLine.FieldName = "Line";
            this.colLine.Name = "colLine";
            this.colLine.Visible = true;
            this.colLine.VisibleIndex = 3;
            this.colLine.Width = 50;
            // 
            // colProjectItem
            // 
            this.colProjectItem.FieldName = "ProjectItem";
            this.colProjectItem.Name = "colProjectItem";
            // 
            // colCompilerError
            // 
            this.colCompilerError.FieldName = "CompilerError";
            this.colCompilerError.Name = "colCompilerError";
            // 
            // colCol
            // 
            this.colCol.Caption = "Column";
            this.colCol.FieldName = "Col";
            this.colCol.Name = "colCol";
            this.colCol.Visible = true;
            this.colCol.VisibleIndex = 4;
            this.colCol.Width = 50;
            // 
            // colNumber
            // 
            this.colNumber.FieldName = "Number";
            this.colNumber.Name = "colNumber";
            this.colNumber.Visible = true;
            this.colNumber.VisibleIndex = 0;
            this.colNumber.Width = 50;
            // 
            // ErrorsUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.errGridControl);
            this.Name = "ErrorsUserControl";
            this.Size = new System.Drawing.Size(576, 313);
            this.Load += new System.EventHandler(this.ErrorsUserControl_Load);
            this.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.ErrorsUserControl_ControlRemoved);
            ((System.ComponentModel.ISupportInitialize)(this.errGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorsDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errGridView)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
