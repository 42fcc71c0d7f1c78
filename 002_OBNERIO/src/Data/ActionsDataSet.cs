// Typed DataSet of crawler actions and their meta data, with table adapters reading the configured database (stands in for the designer-generated ActionsDataSet).
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using RENVOTEC.Crawler.API.Properties;

namespace RENVOTEC.Crawler.API.Data
{
    /// <summary>
    /// Three DataTables with fixed columns. ActionMeta rows refer to Actions through ActionID, and
    /// ActionMetaData rows refer to ActionMeta through ActionMetaID. These links are only column
    /// values: the dataset adds no relation or primary key.
    /// </summary>
    public class ActionsDataSet : DataSet
    {
        public ActionsDataSet()
        {
            DataSetName = "ActionsDataSet";
            Tables.Add(Actions = new ActionsDataTable());
            Tables.Add(ActionMeta = new ActionMetaDataTable());
            Tables.Add(ActionMetaData = new ActionMetaDataDataTable());
        }

        public ActionsDataTable Actions { get; }

        public ActionMetaDataTable ActionMeta { get; }

        public ActionMetaDataDataTable ActionMetaData { get; }

        public class ActionsDataTable : DataTable
        {
            internal ActionsDataTable() : base("Actions")
            {
                Columns.Add("ID", typeof(int));
                Columns.Add("Name", typeof(string));
            }
        }

        public class ActionMetaDataTable : DataTable
        {
            internal ActionMetaDataTable() : base("ActionMeta")
            {
                Columns.Add("ID", typeof(int));
                Columns.Add("ActionID", typeof(int));
                Columns.Add("ActionType", typeof(int));
                Columns.Add("Name", typeof(string));
                Columns.Add("Value", typeof(string));
            }
        }

        public class ActionMetaDataDataTable : DataTable
        {
            internal ActionMetaDataDataTable() : base("ActionMetaData")
            {
                Columns.Add("ID", typeof(int));
                Columns.Add("ActionMetaID", typeof(int));
                Columns.Add("Data", typeof(string));
            }
        }
    }
}

namespace RENVOTEC.Crawler.API.Data.ActionsDataSetTableAdapters
{
    public class ActionsTableAdapter : Component
    {
        /// <summary>
        /// Each adapter hands its table to AdapterDb.Fill. A null action type means the query has
        /// no WHERE clause.
        /// </summary>
        public int Fill(ActionsDataSet.ActionsDataTable dataTable) => AdapterDb.Fill(dataTable, null);
    }

    public class ActionMetaTableAdapter : Component
    {
        public int Fill(ActionsDataSet.ActionMetaDataTable dataTable) => AdapterDb.Fill(dataTable, null);

        /// <summary>
        /// Loads only the ActionMeta rows whose ActionType equals the given value. The value goes
        /// in as a command parameter; it is not written into the SQL text.
        /// </summary>
        public int FillByActionType(ActionsDataSet.ActionMetaDataTable dataTable, int actionType) => AdapterDb.Fill(dataTable, actionType);
    }

    public class ActionMetaDataTableAdapter : Component
    {
        public int Fill(ActionsDataSet.ActionMetaDataDataTable dataTable) => AdapterDb.Fill(dataTable, null);
    }

    internal static class AdapterDb
    {
        // SELECT of the table's columns; with an action type only the rows of that type.
        internal static string SelectSql(DataTable table, bool byActionType)
        {
            // For ActionMetaData this gives "SELECT ID, ActionMetaID, Data FROM ActionMetaData".
            // For ActionMeta with a type, " WHERE ActionType = @ActionType" is appended. Column
            // and table names come from the DataTable unquoted, so the database must use the same
            // names.
            string[] cols = new string[table.Columns.Count];
            for (int i = 0; i < cols.Length; i++)
            {
                cols[i] = table.Columns[i].ColumnName;
            }
            return "SELECT " + string.Join(", ", cols) + " FROM " + table.TableName + (byActionType ? " WHERE ActionType = @ActionType" : "");
        }

        // Clears the table and loads it from the database named by the application settings.
        internal static int Fill(DataTable table, int? actionType)
        {
            // The provider and the connection string are read again on each call, so a changed
            // setting applies to the next Fill.
            DbProviderFactory factory = DbProviderFactories.GetFactory(Settings.Default.renvotec_crawler_ProviderName);
            using (DbConnection connection = factory.CreateConnection())
            using (DbCommand command = connection.CreateCommand())
            using (DbDataAdapter adapter = factory.CreateDataAdapter())
            {
                // The connection string is set before Open. The connection, command and adapter
                // are disposed when the using block ends, even if Fill throws.
                connection.ConnectionString = Settings.Default.renvotec_crawler_ConnectionString;
                command.CommandText = SelectSql(table, actionType.HasValue);
                if (actionType.HasValue)
                {
                    DbParameter parameter = command.CreateParameter();
                    parameter.ParameterName = "@ActionType";
                    parameter.DbType = DbType.Int32;
                    parameter.Value = actionType.Value;
                    command.Parameters.Add(parameter);
                }
                adapter.SelectCommand = command;
                // Clearing first makes a repeated Fill replace the rows. Without it, rows would be
                // added again, since the table has no key to merge on. If Open or Fill then fails,
                // the table is left empty.
                table.Clear();
                connection.Open();
                // Returns the row count that DbDataAdapter.Fill reports.
                return adapter.Fill(table);
            }
        }
    }
}
