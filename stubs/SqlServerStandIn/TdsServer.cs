// Stand-in for SQL Server (not the real server): speaks the part of TDS 7.4 that System.Data.SqlClient
// uses here (PRELOGIN without encryption, LOGIN7, SQL batches and sp_executesql RPCs) on 127.0.0.1,
// and hands the SQL to SqliteDatabase, which keeps the data in SQLite.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    public class TdsServer : IDisposable
    {
        readonly TcpListener listener;
        readonly SqliteDatabase database;

        /// <summary>Listens on 127.0.0.1 at the port (0 takes a free one).</summary>
        public TdsServer(int port, SqliteDatabase database)
        {
            this.database = database;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        public void Dispose() { listener.Stop(); }

        void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (SocketException) { return; }
                catch (ObjectDisposedException) { return; }
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        void Serve(TcpClient client)
        {
            using (client)
            {
                try { new TdsSession(client.GetStream(), database).Run(); }
                catch (IOException) { }
            }
        }
    }

    /// <summary>One client connection: reads request messages and writes the token streams that answer them.</summary>
    class TdsSession
    {
        const int PacketSize = 4096;
        const byte PreLogin = 0x12, Login7 = 0x10, SqlBatch = 0x01, Rpc = 0x03, Attention = 0x06, Reply = 0x04;
        const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
        /// <summary>
        /// Every string column is sent with this one collation, whereas SQL Server sends each
        /// column's own.
        /// </summary>
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS, code page 1252
        static readonly Encoding CodePage = Encoding.GetEncoding(1252);

        readonly Stream stream;
        readonly SqliteDatabase database;

        public TdsSession(Stream stream, SqliteDatabase database)
        {
            this.stream = stream;
            this.database = database;
        }

        public void Run()
        {
            while (true)
            {
                byte type;
                byte[] message = ReadMessage(out type);
                TdsWriter reply = new TdsWriter();
                switch (type)
                {
                    case PreLogin: WritePreLoginReply(reply); break;
                    case Login7: WriteLoginReply(reply); break;
                    case SqlBatch: RunBatch(message, reply); break;
                    case Rpc: RunRpc(message, reply); break;
                    // An attention only gets a DONE with the attention flag; SQL Server cancels
                    // the running batch, but here each batch has already finished before the next
                    // message is read.
                    case Attention: WriteDone(reply, 0xFD, DoneAttention, 0, 0); break;
                    default: WriteError(reply, "Request type " + type + " is not supported."); WriteDone(reply, 0xFD, DoneError, 0, 0); break;
                }
                Send(reply.ToArray());
            }
        }

        byte[] ReadMessage(out byte type)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            do
            {
                ReadExactly(header, 8);
                int length = (header[2] << 8) | header[3];
                byte[] body = new byte[length - 8];
                ReadExactly(body, body.Length);
                message.Write(body, 0, body.Length);
            } while ((header[1] & 0x01) == 0);
            type = header[0];
            return message.ToArray();
        }

        void ReadExactly(byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0) throw new EndOfStreamException();
                read += n;
            }
        }

        void Send(byte[] payload)
        {
            int offset = 0;
            byte packetId = 1;
            do
            {
                int chunk = Math.Min(PacketSize - 8, payload.Length - offset);
                bool last = offset + chunk == payload.Length;
                int length = chunk + 8;
                byte[] header = { Reply, (byte)(last ? 1 : 0), (byte)(length >> 8), (byte)length, 0, 0, packetId++, 0 };
                stream.Write(header, 0, 8);
                stream.Write(payload, offset, chunk);
                offset += chunk;
            } while (offset < payload.Length);
            stream.Flush();
        }

        // PRELOGIN: VERSION, ENCRYPTION (NOT_SUP, so the login and all after it go in clear), INSTOPT, MARS off.
        static void WritePreLoginReply(TdsWriter w)
        {
            byte[][] options = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[] { 0 } };
            byte[] tokens = { 0x00, 0x01, 0x02, 0x04 };
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                w.Byte(tokens[i]);
                w.Byte((byte)(offset >> 8)); w.Byte((byte)offset);
                w.Byte(0); w.Byte((byte)options[i].Length);
                offset += options[i].Length;
            }
            w.Byte(0xFF);
            foreach (byte[] option in options) w.Bytes(option);
        }

        // Any login is taken: LOGINACK for TDS 7.4, the database, collation and packet size, then DONE.
        static void WriteLoginReply(TdsWriter w)
        {
            TdsWriter ack = new TdsWriter();
            ack.Byte(1);
            ack.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            ack.BVarChar("Microsoft SQL Server");
            ack.Bytes(new byte[] { 15, 0, 0x07, 0xD0 });
            w.Token(0xAD, ack);

            TdsWriter env = new TdsWriter();
            // The database is always reported as cds, whatever the login asked for, while SQL
            // Server switches to the database named in the login.
            env.Byte(1); env.BVarChar("cds"); env.BVarChar("master");
            w.Token(0xE3, env);

            env = new TdsWriter();
            env.Byte(7); env.Byte((byte)Collation.Length); env.Bytes(Collation); env.Byte(0);
            w.Token(0xE3, env);

            env = new TdsWriter();
            env.Byte(4); env.BVarChar(PacketSize.ToString()); env.BVarChar(PacketSize.ToString());
            w.Token(0xE3, env);

            WriteDone(w, 0xFD, 0, 0, 0);
        }

        void RunBatch(byte[] message, TdsWriter w)
        {
            TdsReader r = new TdsReader(message);
            r.SkipAllHeaders();
            string sql = Encoding.Unicode.GetString(message, r.Position, message.Length - r.Position);
            Execute(sql, null, w, 0xFD, 0);
        }

        // sp_executesql: @stmt, @params (the declarations, not needed here), then the values by name.
        void RunRpc(byte[] message, TdsWriter w)
        {
            TdsReader r = new TdsReader(message);
            r.SkipAllHeaders();
            ushort nameLength = r.UShort();
            string procedure = nameLength == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : "?") : r.Chars(nameLength);
            r.UShort();
            Dictionary<string, object> parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            List<object> positional = new List<object>();
            while (!r.AtEnd && r.Peek() != 0x80 && r.Peek() != 0xFF)
            {
                string name = r.Chars(r.Byte());
                // The status byte is skipped, so output parameters are never sent back, unlike SQL
                // Server, which returns them in RETURNVALUE tokens.
                r.Byte();
                object value = r.TypedValue(CodePage);
                if (name.Length > 0) parameters[name] = value;
                positional.Add(value);
            }
            // Only sp_executesql is run; any other procedure gets the not-found error, where SQL
            // Server would run it if it exists.
            if (!procedure.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || positional.Count == 0)
            {
                WriteError(w, "Could not find stored procedure '" + procedure + "'.");
                WriteDone(w, 0xFE, DoneError, 0, 0);
                return;
            }
            string sql = parameters.ContainsKey("@stmt") ? (string)parameters["@stmt"] : (string)positional[0];
            bool ok = Execute(sql, parameters, w, 0xFF, DoneMore);
            w.Byte(0x79); w.Int(ok ? 0 : -6);
            WriteDone(w, 0xFE, ok ? (ushort)0 : DoneError, 0, 0);
        }

        /// <summary>Runs one batch; writes its result set or row count and a DONE of the given token (DONE or DONEINPROC).</summary>
        bool Execute(string sql, IDictionary<string, object> parameters, TdsWriter w, byte doneToken, ushort more)
        {
            ushort command = CommandOf(sql);
            BatchResult result;
            try
            {
                result = database.Execute(sql, parameters);
            }
            catch (Exception error)
            {
                WriteError(w, error.Message);
                WriteDone(w, doneToken, (ushort)(DoneError | more), command, 0);
                return false;
            }
            if (result.Columns != null) WriteResultSet(w, result);
            WriteDone(w, doneToken, (ushort)(DoneCount | more), command, result.RowsAffected);
            return true;
        }

        static ushort CommandOf(string sql)
        {
            string verb = sql.TrimStart().Split(' ', '\t', '\r', '\n')[0].ToUpperInvariant();
            switch (verb)
            {
                case "SELECT": return 0xC1;
                case "INSERT": return 0xC3;
                case "DELETE": return 0xC4;
                case "UPDATE": return 0xC5;
                default: return 0;
            }
        }

        static void WriteResultSet(TdsWriter w, BatchResult result)
        {
            w.Byte(0x81);
            w.UShort(result.Columns.Count);
            foreach (ResultColumn column in result.Columns)
            {
                w.Int(0);          // user type
                // Every column is flagged nullable, strings go as NVARCHAR of 8000 bytes and
                // decimals with precision 38, while SQL Server reports each column's declared
                // type, size and nullability.
                w.UShort(0x0001);  // nullable
                switch (column.Kind)
                {
                    case ColumnKind.String: w.Byte(0xE7); w.UShort(8000); w.Bytes(Collation); break;
                    case ColumnKind.Int: w.Byte(0x26); w.Byte(4); break;
                    case ColumnKind.Decimal: w.Byte(0x6A); w.Byte(17); w.Byte(38); w.Byte(column.Scale); break;
                    case ColumnKind.DateTime: w.Byte(0x6F); w.Byte(8); break;
                    default: w.Byte(0x68); w.Byte(1); break;   // Bit
                }
                w.BVarChar(column.Name);
            }
            foreach (object[] row in result.Rows)
            {
                w.Byte(0xD1);
                for (int i = 0; i < row.Length; i++)
                    WriteValue(w, result.Columns[i], row[i]);
            }
        }

        static void WriteValue(TdsWriter w, ResultColumn column, object value)
        {
            if (value == null)
            {
                if (column.Kind == ColumnKind.String) w.UShort(0xFFFF); else w.Byte(0);
                return;
            }
            switch (column.Kind)
            {
                case ColumnKind.String:
                    byte[] text = Encoding.Unicode.GetBytes((string)value);
                    w.UShort(Math.Min(text.Length, 8000)); w.Bytes(text, Math.Min(text.Length, 8000));
                    break;
                case ColumnKind.Int: w.Byte(4); w.Int((int)value); break;
                case ColumnKind.Decimal:
                    decimal d = Math.Round((decimal)value, column.Scale);
                    int[] bits = decimal.GetBits(decimal.Truncate(Math.Abs(d) * Pow10(column.Scale)));
                    w.Byte(17); w.Byte((byte)(d < 0 ? 0 : 1));
                    w.Int(bits[0]); w.Int(bits[1]); w.Int(bits[2]); w.Int(0);
                    break;
                case ColumnKind.DateTime:
                    DateTime t = (DateTime)value;
                    w.Byte(8);
                    w.Int((t.Date - new DateTime(1900, 1, 1)).Days);
                    w.Int((int)Math.Round(t.TimeOfDay.Ticks / (TimeSpan.TicksPerMillisecond * 10m / 3m)));
                    break;
                default: w.Byte(1); w.Byte((byte)((bool)value ? 1 : 0)); break;   // Bit
            }
        }

        static decimal Pow10(int n)
        {
            decimal p = 1;
            for (int i = 0; i < n; i++) p *= 10;
            return p;
        }

        static void WriteError(TdsWriter w, string text)
        {
            TdsWriter e = new TdsWriter();
            // Every error carries number 50000, state 1 and class 16, whereas SQL Server sends the
            // number, state and severity of the actual error.
            e.Int(50000); e.Byte(1); e.Byte(16);
            e.UShort(text.Length); e.Bytes(Encoding.Unicode.GetBytes(text));
            e.BVarChar("standin"); e.BVarChar(""); e.Int(1);
            w.Token(0xAA, e);
        }

        static void WriteDone(TdsWriter w, byte token, ushort status, ushort command, long rows)
        {
            w.Byte(token); w.UShort(status); w.UShort(command); w.Long(rows);
        }
    }
}
