using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace SolvoRio.Library.DBComponents
{
    /// <summary>
    /// The connection every adapter command is given, and the two reads the library makes through
    /// it. Errors show a message box and return false.
    /// </summary>
    public class DBMethods
    {
        public SqlConnection MSSQLConnection;

        public DBMethods()
        {
            MSSQLConnection = new SqlConnection(DBPara.ConnectionString);
        }

        /// <summary>
        /// Runs the query and fills the DataSet table of that name, replacing the rows it held.
        /// </summary>
        public bool GetTableRecords(string tableName, string sql, ref DataSet ds)
        {
            try
            {
                SqlDataAdapter adapter = new SqlDataAdapter(sql, MSSQLConnection);
                if (ds.Tables.Contains(tableName))
                    ds.Tables[tableName].Clear();
                adapter.Fill(ds, tableName);
                return true;
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Source + "\n" + error.Message, "Get Table Records");
                return false;
            }
        }

        /// <summary>
        /// True when the query's first row has a first value that is neither null nor zero.
        /// </summary>
        public bool FetchRecord(string sql)
        {
            try
            {
                using (SqlCommand cmd = new SqlCommand(sql, MSSQLConnection))
                {
                    MSSQLConnection.Open();
                    try
                    {
                        object value = cmd.ExecuteScalar();
                        return value != null && value != DBNull.Value && Convert.ToDecimal(value) != 0;
                    }
                    finally
                    {
                        MSSQLConnection.Close();
                    }
                }
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Source + "\n" + error.Message, "Fetch Record");
                return false;
            }
        }
    }
}
