// Typed DataSet behind settings.xml: named setting sets and their settings (stands in for the designer-generated SettDataSet).
using System;
using System.Data;

namespace RENVOTEC.Crawler.API.Data
{
    [Serializable]
    public class SettDataSet : DataSet
    {
        public SettDataSet()
        {
            InitClass();
        }

        // a project's settings travel with it when its AppDomain is rebuilt: the typed tables, then the serialized rows
        protected SettDataSet(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context, false)
        {
            // The tables and the relation must exist before GetSerializationData loads the rows.
            // That way the typed properties point to the same tables that receive the data. The
            // base constructor is called with false, so it does not build a schema of its own.
            InitClass();
            GetSerializationData(info, context);
        }

        void InitClass()
        {
            DataSetName = "SettDataSet";
            Tables.Add(SettingsSet = new SettingsSetDataTable());
            Tables.Add(Settings = new SettingsDataTable());
            // The Sett relation links Settings.SetID to SettingsSet.ID and also adds a foreign-key
            // constraint. A setting whose SetID names no existing set cannot be added, and
            // deleting a set deletes its settings too.
            Relations.Add("Sett", SettingsSet.Columns["ID"], Settings.Columns["SetID"]);
        }

        /// <summary>
        /// The setters are private because InitClass assigns these properties from both
        /// constructors.
        /// </summary>
        public SettingsSetDataTable SettingsSet { get; private set; }

        public SettingsDataTable Settings { get; private set; }

        public class SettingsSetDataTable : DataTable
        {
            internal SettingsSetDataTable() : base("SettingsSet")
            {
                // Set IDs are assigned from 0 upward when a row is created.
                DataColumn id = Columns.Add("ID", typeof(int));
                id.AutoIncrement = true;
                id.AllowDBNull = false;
                PrimaryKey = new[] { id };
                Columns.Add("Name", typeof(string));
            }

            public SettingsSetRow AddSettingsSetRow(string name)
            {
                DataRow row = NewRow();
                row["Name"] = name;
                Rows.Add(row);
                return (SettingsSetRow)row;
            }

            protected override Type GetRowType() => typeof(SettingsSetRow);

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new SettingsSetRow(builder);
        }

        public class SettingsDataTable : DataTable
        {
            internal SettingsDataTable() : base("Settings")
            {
                Columns.Add("Name", typeof(string));
                Columns.Add("Value", typeof(string));
                Columns.Add("DataValue", typeof(byte[]));
                Columns.Add("SetID", typeof(int));
            }

            /// <summary>
            /// The set's ID is copied into SetID, so the set must already be in its table.
            /// Otherwise the relation's constraint rejects the row at Rows.Add.
            /// </summary>
            public SettingsRow AddSettingsRow(string name, string value, SettingsSetRow set, byte[] data)
            {
                DataRow row = NewRow();
                row["Name"] = name;
                row["Value"] = value;
                row["SetID"] = set["ID"];
                row["DataValue"] = data;
                Rows.Add(row);
                return (SettingsRow)row;
            }

            protected override Type GetRowType() => typeof(SettingsRow);

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new SettingsRow(builder);
        }

        public class SettingsSetRow : DataRow
        {
            internal SettingsSetRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>
            /// GetChildRows follows the Sett relation and returns this set's settings; a set with
            /// no settings gives an empty array.
            /// </summary>
            public SettingsRow[] GetSettRows() => Array.ConvertAll(GetChildRows("Sett"), r => (SettingsRow)r);
        }

        public class SettingsRow : DataRow
        {
            internal SettingsRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string Name
            {
                get => this["Name"] as string;
                set => this["Name"] = value;
            }

            /// <summary>
            /// Value never returns null: DBNull reads as an empty string.
            /// </summary>
            public string Value
            {
                get => this["Value"] as string ?? "";
                set => this["Value"] = value;
            }

            /// <summary>
            /// DataValue never returns null either: DBNull reads as an empty array.
            /// </summary>
            public byte[] DataValue
            {
                get => this["DataValue"] as byte[] ?? new byte[0];
                set => this["DataValue"] = value;
            }
        }
    }
}
