namespace SolvoRio.Library.DBComponents
{
    /// <summary>
    /// Settings the caller sets before it makes a DBMethods: the database type and the connection
    /// string. Only "MSSQL" writes through the adapters.
    /// </summary>
    public static class DBPara
    {
        public static string DBType = "MSSQL";
        public static string ConnectionString = "";
    }
}
