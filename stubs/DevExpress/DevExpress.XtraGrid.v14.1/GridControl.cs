// Stand-in for DevExpress.XtraGrid (DevExpress 14.1): GridControl on DataGridView; its GridView describes the columns and options.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// Shows a grid view on a read-only, full-row-select DataGridView. The view's visible columns
    /// become text-box columns bound by FieldName, and mouse presses on a row raise the view's
    /// RowClick.
    /// </summary>
    public class GridControl : DataGridView, ISupportInitialize
    {
        BaseView mainView;

        public GridControl()
        {
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            ReadOnly = true;
            MultiSelect = false;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        }

        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                mainView = value;
                if (value == null) return;
                value.GridControl = this;
                value.Apply();
            }
        }

        public List<BaseView> ViewCollection { get; } = new List<BaseView>();

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
            if (mainView != null) mainView.Apply();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            int row = HitTest(e.X, e.Y).RowIndex;
            GridView view = mainView as GridView;
            if (row >= 0 && view != null) view.OnRowClick(new RowClickEventArgs(e, row));
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        string caption;

        public string Name { get; set; }
        public string FieldName { get; set; } = "";
        /// <summary>
        /// Visible and VisibleIndex are independent here, while in the library setting one changes
        /// the other. This stub shows a column only when Visible is true.
        /// </summary>
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; } = -1;
        public int Width { get; set; } = 75;

        public string Caption
        {
            get { return caption ?? FieldName; }
            set { caption = value; }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public GridControl GridControl { get; set; }

        internal virtual void Apply()
        {
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            Apply();
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);

    public class RowClickEventArgs : MouseEventArgs
    {
        public RowClickEventArgs(MouseEventArgs e, int rowHandle) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
        {
            RowHandle = rowHandle;
        }

        public int RowHandle { get; }
    }

    public class GridOptionsBehavior
    {
        public DefaultBoolean AllowAddRows { get; set; }
        public DefaultBoolean AllowDeleteRows { get; set; }
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
    }

    public class GridOptionsCustomization
    {
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowColumnResizing { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
    }

    public class GridOptionsFilter
    {
        public bool AllowColumnMRUFilterList { get; set; } = true;
        public bool AllowFilterEditor { get; set; } = true;
        public bool AllowFilterIncrementalSearch { get; set; } = true;
        public bool AllowMRUFilterList { get; set; } = true;
        public bool AllowMultiSelectInCheckedFilterPopup { get; set; } = true;
        public bool FilterEditorUseMenuForOperandsAndOperators { get; set; } = true;
        public bool ShowAllTableValuesInCheckedFilterPopup { get; set; } = true;
    }

    public class GridOptionsSelection
    {
        public bool EnableAppearanceFocusedCell { get; set; } = true;
    }

    public class GridOptionsView
    {
        public bool ColumnAutoWidth { get; set; } = true;
        public bool ShowDetailButtons { get; set; } = true;
        public bool ShowGroupPanel { get; set; } = true;
    }

    public class GridView : BaseView
    {
        public List<GridColumn> Columns { get; } = new List<GridColumn>();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsFilter OptionsFilter { get; } = new GridOptionsFilter();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();

        public event RowClickEventHandler RowClick;

        internal void OnRowClick(RowClickEventArgs e)
        {
            if (RowClick != null) RowClick(this, e);
        }

        /// <summary>The bound item of the row (a DataRowView for a DataTable).</summary>
        public object GetRow(int rowHandle)
        {
            // A handle here is the DataGridView row index, so negative handles, which the library
            // uses for group rows, give null.
            GridControl g = GridControl;
            return g != null && rowHandle >= 0 && rowHandle < g.Rows.Count ? g.Rows[rowHandle].DataBoundItem : null;
        }

        /// <summary>Builds the grid's columns: the visible ones in VisibleIndex order, and applies the options.</summary>
        internal override void Apply()
        {
            GridControl g = GridControl;
            if (g == null || g.MainView != this) return;
            // Only these behavior, customization and view options reach the grid. The filter,
            // grouping, group panel and selection options have no effect here, unlike in the
            // library.
            g.AllowUserToAddRows = OptionsBehavior.AllowAddRows == DefaultBoolean.True;
            g.AllowUserToDeleteRows = OptionsBehavior.AllowDeleteRows == DefaultBoolean.True;
            g.ReadOnly = !OptionsBehavior.Editable || OptionsBehavior.ReadOnly;
            g.AllowUserToOrderColumns = OptionsCustomization.AllowColumnMoving;
            g.AllowUserToResizeColumns = OptionsCustomization.AllowColumnResizing;
            g.AutoSizeColumnsMode = OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            g.Columns.Clear();
            List<GridColumn> cols = Columns.FindAll(c => c.Visible);
            cols.Sort((a, b) => a.VisibleIndex != b.VisibleIndex ? a.VisibleIndex.CompareTo(b.VisibleIndex) : Columns.IndexOf(a).CompareTo(Columns.IndexOf(b)));
            foreach (GridColumn c in cols)
            {
                g.Columns.Add(new DataGridViewTextBoxColumn
                {
                    Name = c.Name ?? c.FieldName, DataPropertyName = c.FieldName, HeaderText = c.Caption, Width = c.Width, Tag = c
                });
            }
        }

        void ReadBack()
        {
            if (GridControl == null || GridControl.MainView != this) return;
            foreach (DataGridViewColumn dc in GridControl.Columns)
            {
                GridColumn c = (GridColumn)dc.Tag;
                c.Width = dc.Width;
                c.VisibleIndex = dc.DisplayIndex;
            }
        }

        public void SaveLayoutToXml(string xmlFile)
        {
            ReadBack();
            // The XML is this stub's own form: one Column element per column with four attributes,
            // not the library's layout format. Layouts saved by the library are therefore not read
            // back.
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("GridLayout");
            doc.AppendChild(root);
            foreach (GridColumn c in Columns)
            {
                XmlElement e = doc.CreateElement("Column");
                e.SetAttribute("Name", c.Name ?? c.FieldName);
                e.SetAttribute("Visible", c.Visible.ToString());
                e.SetAttribute("VisibleIndex", c.VisibleIndex.ToString());
                e.SetAttribute("Width", c.Width.ToString());
                root.AppendChild(e);
            }
            doc.Save(xmlFile);
        }

        public void RestoreLayoutFromXml(string xmlFile)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(xmlFile);
            foreach (XmlElement e in doc.DocumentElement.SelectNodes("Column"))
            {
                GridColumn c = Columns.Find(x => (x.Name ?? x.FieldName) == e.GetAttribute("Name"));
                if (c == null) continue;
                c.Visible = bool.Parse(e.GetAttribute("Visible"));
                c.VisibleIndex = int.Parse(e.GetAttribute("VisibleIndex"));
                c.Width = int.Parse(e.GetAttribute("Width"));
            }
            Apply();
        }
    }
}
