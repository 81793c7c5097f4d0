// Stand-in for SQL Server (not the real server): the part that does the data work. The SQL that
// arrives over TDS runs as it is on an in-memory SQLite database (Mono.Data.Sqlite); result columns
// are typed from the schema's declared SQL Server types.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    public enum ColumnKind { String, Int, Decimal, DateTime, Bit }

    public class ResultColumn
    {
        public string Name;
        public ColumnKind Kind;
        public byte Scale;
    }

    /// <summary>What one batch gave back: a result set (Columns not null) or a count of rows touched.</summary>
    public class BatchResult
    {
        public List<ResultColumn> Columns;
        public List<object[]> Rows = new List<object[]>();
        public int RowsAffected;
    }

    public class SqliteDatabase
    {
        const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
        readonly SqliteConnection connection;
        readonly object gate = new object();

        public SqliteDatabase(string schemaPath)
        {
            // The data lives only in this in-memory SQLite database and is gone when the process
            // ends, unlike SQL Server, which keeps it on disk.
            connection = new SqliteConnection("Data Source=:memory:");
            connection.Open();
            foreach (string statement in File.ReadAllText(schemaPath).Split(';'))
            {
                if (statement.Trim().Length == 0) continue;
                using (SqliteCommand cmd = new SqliteCommand(ToSqlite(statement), connection))
                    cmd.ExecuteNonQuery();
            }
        }

        /// <summary>SQLite numbers an INTEGER PRIMARY KEY itself, as SQL Server does an IDENTITY(1,1) column.</summary>
        static string ToSqlite(string ddl)
        {
            return Regex.Replace(ddl, @"\bINT\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)", "INTEGER", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Runs the SQL; each @name in it takes the parameter of that name, without regard to case.
        /// </summary>
        public BatchResult Execute(string sql, IDictionary<string, object> parameters)
        {
            lock (gate)
            {
                // The SQL is handed to SQLite untranslated, so T-SQL that SQLite lacks, such as
                // SELECT TOP, fails here though SQL Server runs it.
                using (SqliteCommand cmd = new SqliteCommand(sql, connection))
                {
                    HashSet<string> bound = new HashSet<string>();
                    foreach (Match m in Regex.Matches(sql, @"@\w+"))
                    {
                        if (!bound.Add(m.Value)) continue;
                        object value;
                        if (parameters == null || !parameters.TryGetValue(m.Value, out value))
                            throw new ArgumentException("Must declare the scalar variable \"" + m.Value + "\".");
                        cmd.Parameters.Add(new SqliteParameter(m.Value, ToSqliteValue(value)));
                    }
                    using (SqliteDataReader reader = cmd.ExecuteReader())
                    {
                        BatchResult result = new BatchResult();
                        if (reader.FieldCount == 0)
                        {
                            result.RowsAffected = reader.RecordsAffected;
                            return result;
                        }
                        result.Columns = new List<ResultColumn>();
                        for (int i = 0; i < reader.FieldCount; i++)
                            result.Columns.Add(Describe(reader.GetName(i), reader.GetDataTypeName(i)));
                        while (reader.Read())
                        {
                            object[] row = new object[reader.FieldCount];
                            for (int i = 0; i < row.Length; i++)
                                row[i] = FromSqlite(reader.GetValue(i), result.Columns[i]);
                            result.Rows.Add(row);
                        }
                        result.RowsAffected = result.Rows.Count;
                        return result;
                    }
                }
            }
        }

        static object ToSqliteValue(object value)
        {
            if (value == null) return DBNull.Value;
            if (value is DateTime) return ((DateTime)value).ToString(DateFormat, CultureInfo.InvariantCulture);
            if (value is decimal) return (double)(decimal)value;
            if (value is bool) return (bool)value ? 1L : 0L;
            return value;
        }

        /// <summary>The column's kind from its declared type; an expression (COUNT) has none and is an int.</summary>
        static ResultColumn Describe(string name, string declared)
        {
            // Expression columns are always reported as int here, whereas SQL Server types each
            // expression by its operands, for example a SUM of a decimal column as decimal.
            ResultColumn column = new ResultColumn { Name = name, Kind = ColumnKind.Int };
            string type = (declared ?? "").ToUpperInvariant();
            if (type.Contains("CHAR") || type.Contains("TEXT")) column.Kind = ColumnKind.String;
            else if (type.StartsWith("DECIMAL") || type.StartsWith("NUMERIC") || type.Contains("MONEY"))
            {
                column.Kind = ColumnKind.Decimal;
                Match scale = Regex.Match(type, @",\s*(\d+)\s*\)");
                column.Scale = scale.Success ? byte.Parse(scale.Groups[1].Value) : (byte)0;
            }
            else if (type.Contains("DATE")) column.Kind = ColumnKind.DateTime;
            else if (type == "BIT") column.Kind = ColumnKind.Bit;
            return column;
        }

        static object FromSqlite(object value, ResultColumn column)
        {
            if (value == null || value is DBNull) return null;
            switch (column.Kind)
            {
                case ColumnKind.String: return Convert.ToString(value, CultureInfo.InvariantCulture);
                case ColumnKind.Int: return Convert.ToInt32(value, CultureInfo.InvariantCulture);
                case ColumnKind.Decimal: return Math.Round(Convert.ToDecimal(value, CultureInfo.InvariantCulture), column.Scale);
                case ColumnKind.Bit: return Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0;
                default:
                    if (value is DateTime) return value;
                    return DateTime.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            }
        }
    }
}
