using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SolvoRio.Library.DBComponents;
using SqlServerStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CustomsData.Tests
{
    /// <summary>The SQL Server stand-in with the schema, on a free port; DBPara points at it.</summary>
    public class StandIn : IDisposable
    {
        readonly TdsServer server;

        public StandIn()
        {
            server = new TdsServer(0, new SqliteDatabase(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql")));
            DBPara.DBType = "MSSQL";
            DBPara.ConnectionString = "Data Source=127.0.0.1," + server.Port + ";Initial Catalog=cds;User ID=cds;Password=cds";
        }

        public void Dispose() { server.Dispose(); }

        /// <summary>A DataSet holding each table, as a caller loads it.</summary>
        public static DataSet Load(DBMethods db, params string[] tables)
        {
            DataSet ds = new DataSet();
            foreach (string table in tables)
                Assert.True(db.GetTableRecords(table, "SELECT * FROM " + table, ref ds));
            return ds;
        }

        /// <summary>How many rows of the table match the condition, counted by the database.</summary>
        public static int Count(string table, string condition)
        {
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM " + table + " WHERE " + condition));
        }

        /// <summary>Runs SQL on the database, outside the library, to seed or check rows.</summary>
        public static object Scalar(string sql, params object[] values)
        {
            using (SqlConnection connection = new SqlConnection(DBPara.ConnectionString))
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                connection.Open();
                return command.ExecuteScalar();
            }
        }
    }

    [CollectionDefinition("database")]
    public class DatabaseCollection : ICollectionFixture<StandIn> { }

    public static class MessageBoxes
    {
        /// <summary>
        /// Runs the call; each message box it shows is closed by a WinForms timer on this thread,
        /// and the titles of those boxes are returned.
        /// </summary>
        public static List<string> Closed(Action call)
        {
            List<string> titles = new List<string>();
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        titles.Add(form.Text);
                        form.Close();
                    }
                };
                timer.Start();
                call();
            }
            return titles;
        }

        /// <summary>Runs the call and checks that it showed no message box.</summary>
        public static void None(Action call)
        {
            Assert.Empty(Closed(call));
        }
    }
}
