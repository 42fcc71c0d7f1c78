// Typed DataSet of node categories and node types for the node browser tree (stands in for the designer-generated NodesDataSet).
using System;
using System.Data;

namespace RENVOTEC.Crawler.API.Data
{
    public class NodesDataSet : DataSet
    {
        public NodesDataSet()
        {
            DataSetName = "NodesDataSet";
            Tables.Add(Categories = new CategoriesDataTable());
            Tables.Add(Nodes = new NodesDataTable());
        }

        public CategoriesDataTable Categories { get; }

        public NodesDataTable Nodes { get; }

        /// <summary>
        /// Categories has no key, so two rows with the same name can coexist.
        /// </summary>
        public class CategoriesDataTable : DataTable
        {
            internal CategoriesDataTable() : base("Categories")
            {
                Columns.Add("Name", typeof(string));
            }

            /// <summary>
            /// The row is already in the table when it is returned, so it can be passed straight to
            /// AddNodesRow as categoryRow.
            /// </summary>
            public CategoriesRow AddCategoriesRow(string name)
            {
                CategoriesRow row = (CategoriesRow)NewRow();
                row.Name = name;
                Rows.Add(row);
                return row;
            }

            protected override Type GetRowType() => typeof(CategoriesRow);

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new CategoriesRow(builder);
        }

        public class NodesDataTable : DataTable
        {
            internal NodesDataTable() : base("Nodes")
            {
                // IDs are assigned from 0 upward when a row is created, so a parent row's ID is
                // known before its children are added.
                DataColumn id = Columns.Add("ID", typeof(int));
                id.AutoIncrement = true;
                id.AllowDBNull = false;
                PrimaryKey = new[] { id };
                // ParentID holds the ID of the parent node row, or DBNull for a root node.
                Columns.Add("ParentID", typeof(int));
                Columns.Add("Name", typeof(string));
                Columns.Add("ImageIndex", typeof(int));
                Columns.Add("NodeInfo", typeof(object));
                Columns.Add("Type", typeof(int));
                Columns.Add("Category", typeof(string));
            }

            /// <summary>
            /// Links are stored by value: the parent as its ID and the category as its name, each
            /// DBNull when the argument is null. Example: the first two rows get IDs 0 and 1.
            /// Passing the first row as parentRow for the second gives the second row ParentID 0. A
            /// null nodeInfo is stored as DBNull.
            /// </summary>
            public NodesRow AddNodesRow(NodesRow parentRow, string name, int imageIndex, object nodeInfo, int type, CategoriesRow categoryRow)
            {
                DataRow row = NewRow();
                row["ParentID"] = parentRow == null ? DBNull.Value : (object)parentRow.ID;
                row["Name"] = name;
                row["ImageIndex"] = imageIndex;
                row["NodeInfo"] = nodeInfo ?? DBNull.Value;
                row["Type"] = type;
                // Only the name is copied, so renaming the category row later does not change
                // nodes that were already added.
                row["Category"] = categoryRow == null ? DBNull.Value : (object)categoryRow.Name;
                Rows.Add(row);
                return (NodesRow)row;
            }

            protected override Type GetRowType() => typeof(NodesRow);

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new NodesRow(builder);
        }

        public class CategoriesRow : DataRow
        {
            internal CategoriesRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string Name
            {
                get => this["Name"] as string;
                set => this["Name"] = value;
            }
        }

        public class NodesRow : DataRow
        {
            internal NodesRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>
            /// Only ID is typed. The other columns are read through the row indexer.
            /// </summary>
            public int ID => (int)this["ID"];
        }
    }
}
