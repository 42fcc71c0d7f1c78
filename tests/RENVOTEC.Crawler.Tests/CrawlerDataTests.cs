/*
 * Checks that PluginManager.DataLoad fills the tables of its actionsDS data set from the database
 * named by the connection string setting, both with and without a filter. It also checks that
 * SetConnectionString switches the source database. Rows are seeded with plain SQL first, in a
 * second database as well, so each load has a known result.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using RENVOTEC.Crawler.API;
using RENVOTEC.Crawler.API.Data;
using RENVOTEC.Crawler.API.Properties;
using RENVOTEC.Crawler.API.Utils;
using Xunit;

namespace RENVOTEC.Crawler.Tests
{
    /// <summary>Crawler data read from the local PostgreSQL that .ci/postgres makes (App.config names it).</summary>
    public class CrawlerDataTests
    {
        /// <summary>
        /// Opens a connection through the provider factory named in the settings and runs one SQL
        /// batch; the connection and the command are disposed even if the SQL fails.
        /// </summary>
        static void Exec(string connectionString, string sql)
        {
            DbProviderFactory factory = DbProviderFactories.GetFactory(Settings.Default.renvotec_crawler_ProviderName);
            using (DbConnection connection = factory.CreateConnection())
            using (DbCommand command = connection.CreateCommand())
            {
                connection.ConnectionString = connectionString;
                connection.Open();
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        [Fact]
        public void DataLoadFillsActionsAndActionMetaFromTheDatabaseTheSettingNames()
        {
            PluginManager pm = App.PluginManager;
            string db1 = Settings.Default.renvotec_crawler_ConnectionString;
            // The second database name comes from a text replacement, so it differs from the first
            // only when the setting contains Database=renvotec_crawler.
            string db2 = db1.Replace("Database=renvotec_crawler", "Database=renvotec_crawler2");
            // Each table is emptied before the inserts, so the counts below hold on every run.
            Exec(db1, "DELETE FROM Actions; DELETE FROM ActionMeta; INSERT INTO Actions VALUES (1, 'open'), (2, 'click');"
                + " INSERT INTO ActionMeta VALUES (1, 1, 1, 'url', 'a'), (2, 2, 2, 'id', 'b'), (3, 2, 2, 'class', 'c');"
                + " DELETE FROM ActionMetaData; INSERT INTO ActionMetaData VALUES (1, 2, 'x');");
            Exec(db2, "DELETE FROM Actions; INSERT INTO Actions VALUES (7, 'scroll');");

            pm.DataLoad(CrawlerDataType.Actions);
            Assert.Equal(new[] { "click", "open" }, pm.actionsDS.Actions.Select().Select(r => (string)r["Name"]).OrderBy(n => n));

            // The filter is passed by ref; ActionType 2 keeps only the two meta rows of the click
            // action, whose values are b and c.
            var byType = new Dictionary<string, string> { { "ActionType", "2" } };
            pm.DataLoad(CrawlerDataType.ActionMeta, ref byType);
            Assert.Equal(new[] { "b", "c" }, pm.actionsDS.ActionMeta.Select().Select(r => (string)r["Value"]).OrderBy(v => v));
            // A load without the filter leaves three rows, not five, so the rows from the filtered
            // load are not added on top of them.
            pm.DataLoad(CrawlerDataType.ActionMeta);
            Assert.Equal(3, pm.actionsDS.ActionMeta.Rows.Count);
            pm.DataLoad(CrawlerDataType.ActionMetaData);
            Assert.Equal("x", Assert.Single(pm.actionsDS.ActionMetaData.Select())["Data"]);
            DateTime def = new DateTime(2020, 1, 2);
            // NullDateTime returns the given default for DBNull, for a string that is not a date
            // and for an int alike.
            Assert.Equal(new[] { def, def, def }, new[] { Null.NullDateTime(DBNull.Value, def), Null.NullDateTime("no date", def), Null.NullDateTime(5, def) });

            // The connection string is static, so it is restored in the finally block; otherwise
            // it would stay on the second database.
            PluginManager.SetConnectionString(db2);
            try
            {
                pm.DataLoad(CrawlerDataType.Actions);
                Assert.Equal("scroll", Assert.Single(pm.actionsDS.Actions.Select())["Name"]);
            }
            finally
            {
                PluginManager.SetConnectionString(db1);
            }
        }
    }
}
