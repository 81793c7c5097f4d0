// Stand-in for SQL Server (not the real server): starts TdsServer on 127.0.0.1 with the schema
// loaded into an in-memory SQLite database. Usage: mono SqlServerStandIn.exe --port N --schema FILE
using System;
using System.Threading;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 1433;
            string schema = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--schema") schema = args[i + 1];
            }
            if (schema == null)
            {
                Console.Error.WriteLine("usage: SqlServerStandIn.exe --port N --schema FILE");
                return 2;
            }
            TdsServer server = new TdsServer(port, new SqliteDatabase(schema));
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
