// Stand-in for DevExpress.XtraVerticalGrid.PropertyGridControl (DevExpress 14.1) on the Windows Forms PropertyGrid.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraVerticalGrid
{
    public class PropertyGridControl : PropertyGrid, ISupportInitialize
    {
        public PropertyGridControl()
        {
            Rows = new VGridRows(this);
            ToolbarVisible = false;
            HelpVisible = false;
        }

        public BorderStyles BorderStyle { get; set; }
        public VGridRows Rows { get; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class VGridRows
    {
        readonly PropertyGridControl owner;

        internal VGridRows(PropertyGridControl owner)
        {
            this.owner = owner;
        }

        /// <summary>Empties the grid.</summary>
        public void Clear()
        {
            // Clear only drops the selected object in this stub, whereas DevExpress removes the
            // grid's rows.
            owner.SelectedObject = null;
        }
    }
}
