// Typed DataSet of script compiler errors shown in the errors grid (stands in for the designer-generated ErrorsDataSet).
using System;
using System.Data;

namespace RENVOTEC.Crawler.API.Data
{
    public class ErrorsDataSet : DataSet
    {
        public ErrorsDataSet()
        {
            DataSetName = "ErrorsDataSet";
            Tables.Add(Errors = new ErrorsDataTable());
        }

        public ErrorsDataTable Errors { get; }

        public class ErrorsDataTable : DataTable
        {
            /// <summary>
            /// ID is an auto-incremented primary key starting at 0. Each row made by NewErrorsRow
            /// therefore gets the next number without the caller setting it.
            /// </summary>
            internal ErrorsDataTable() : base("Errors")
            {
                DataColumn id = Columns.Add("ID", typeof(int));
                id.AutoIncrement = true;
                id.AllowDBNull = false;
                PrimaryKey = new[] { id };
                Columns.Add("Number", typeof(string));
                Columns.Add("Error", typeof(string));
                Columns.Add("Script", typeof(string));
                Columns.Add("Line", typeof(int));
                Columns.Add("Col", typeof(int));
                // These two columns are typed object, so any value fits. Their row properties
                // store null as DBNull and read DBNull back as null.
                Columns.Add("ProjectItem", typeof(object));
                Columns.Add("CompilerError", typeof(object));
            }

            /// <summary>
            /// The cast holds because NewRow creates rows through NewRowFromBuilder. The new row
            /// stays detached until AddErrorsRow adds it.
            /// </summary>
            public ErrorsRow NewErrorsRow() => (ErrorsRow)NewRow();

            public void AddErrorsRow(ErrorsRow row) => Rows.Add(row);

            protected override Type GetRowType() => typeof(ErrorsRow);

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new ErrorsRow(builder);
        }

        public class ErrorsRow : DataRow
        {
            internal ErrorsRow(DataRowBuilder builder) : base(builder)
            {
            }

            public int ID => (int)this["ID"];

            /// <summary>
            /// The string columns read DBNull as null through "as".
            /// </summary>
            public string Number
            {
                get => this["Number"] as string;
                set => this["Number"] = value;
            }

            public string Error
            {
                get => this["Error"] as string;
                set => this["Error"] = value;
            }

            public string Script
            {
                get => this["Script"] as string;
                set => this["Script"] = value;
            }

            /// <summary>
            /// Line and Col use a plain cast, so reading one that was never set throws
            /// InvalidCastException on DBNull.
            /// </summary>
            public int Line
            {
                get => (int)this["Line"];
                set => this["Line"] = value;
            }

            public int Col
            {
                get => (int)this["Col"];
                set => this["Col"] = value;
            }

            /// <summary>
            /// Unlike Line and Col, these two properties turn DBNull into null.
            /// </summary>
            public object ProjectItem
            {
                get => IsNull("ProjectItem") ? null : this["ProjectItem"];
                set => this["ProjectItem"] = value ?? DBNull.Value;
            }

            public object CompilerError
            {
                get => IsNull("CompilerError") ? null : this["CompilerError"];
                set => this["CompilerError"] = value ?? DBNull.Value;
            }
        }
    }
}
