// Stand-in for DevExpress.XtraGrid.ColumnSortMode (DevExpress.Data 14.1).
namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode { Default, Value, DisplayText, Custom }
}
