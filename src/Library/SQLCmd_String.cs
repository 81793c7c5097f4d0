namespace SolvoRio.Library_Resources
{
    /// <summary>
    /// The adapter's SQL text, filled by a declaration-type class in Set_MSSQLString.
    /// </summary>
    public static class SQLCmd_String
    {
        public static string Insert_SQLString = "";
        public static string Update_SQLString = "";
        public static string Delete_SQLString = "";
    }
}
