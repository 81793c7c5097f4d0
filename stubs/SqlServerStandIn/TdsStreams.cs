// Stand-in for SQL Server (not the real server): byte readers and writers for the TDS messages.
using System;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
    class TdsWriter
    {
        readonly MemoryStream buffer = new MemoryStream();

        public int Length { get { return (int)buffer.Length; } }
        public byte[] ToArray() { return buffer.ToArray(); }
        public void Byte(byte b) { buffer.WriteByte(b); }
        public void Bytes(byte[] b) { buffer.Write(b, 0, b.Length); }
        public void Bytes(byte[] b, int count) { buffer.Write(b, 0, count); }
        public void UShort(int v) { Bytes(BitConverter.GetBytes((ushort)v)); }
        public void Int(int v) { Bytes(BitConverter.GetBytes(v)); }
        public void Long(long v) { Bytes(BitConverter.GetBytes(v)); }

        /// <summary>A token whose body is preceded by its length in two bytes.</summary>
        public void Token(byte type, TdsWriter body)
        {
            Byte(type);
            UShort(body.Length);
            Bytes(body.ToArray());
        }

        /// <summary>B_VARCHAR: a count of characters in one byte, then UCS-2.</summary>
        public void BVarChar(string s)
        {
            Byte((byte)s.Length);
            Bytes(Encoding.Unicode.GetBytes(s));
        }
    }

    class TdsReader
    {
        readonly byte[] data;
        public int Position;

        public TdsReader(byte[] data) { this.data = data; }

        public bool AtEnd { get { return Position >= data.Length; } }
        public byte Peek() { return data[Position]; }
        public byte Byte() { return data[Position++]; }
        public ushort UShort() { ushort v = BitConverter.ToUInt16(data, Position); Position += 2; return v; }
        public int Int() { int v = BitConverter.ToInt32(data, Position); Position += 4; return v; }
        public long Long() { long v = BitConverter.ToInt64(data, Position); Position += 8; return v; }
        public byte[] Bytes(int n) { byte[] b = new byte[n]; Array.Copy(data, Position, b, 0, n); Position += n; return b; }
        public string Chars(int count) { return Encoding.Unicode.GetString(Bytes(count * 2)); }

        /// <summary>ALL_HEADERS: a total length that counts itself.</summary>
        public void SkipAllHeaders()
        {
            int length = BitConverter.ToInt32(data, Position);
            Position += length;
        }

        /// <summary>TYPE_INFO then the value of one RPC parameter; null for a NULL value.</summary>
        public object TypedValue(Encoding codePage)
        {
            byte type = Byte();
            switch (type)
            {
                case 0x26: case 0x68: case 0x6F:                // INTN, BITN, DATETIMN
                {
                    Byte();
                    int length = Byte();
                    if (length == 0) return null;
                    if (type == 0x68) return Byte() != 0;
                    if (type == 0x6F) return DateTimeValue();
                    return length == 4 ? (object)Int() : Long();
                }
                case 0x6A: case 0x6C:                           // DECIMALN, NUMERICN
                {
                    Byte(); Byte();
                    byte scale = Byte();
                    int length = Byte();
                    if (length == 0) return null;
                    bool positive = Byte() == 1;
                    byte[] magnitude = new byte[16];
                    Array.Copy(Bytes(length - 1), magnitude, length - 1);
                    return new decimal(BitConverter.ToInt32(magnitude, 0), BitConverter.ToInt32(magnitude, 4),
                        BitConverter.ToInt32(magnitude, 8), !positive, scale);
                }
                case 0xAF: case 0xE7:                           // BIGCHAR, NVARCHAR
                {
                    UShort();
                    // Skips the five collation bytes and decodes with the codePage argument,
                    // whereas SQL Server reads such a value by the collation it is sent.
                    Bytes(5);
                    ushort length = UShort();
                    if (length == 0xFFFF) return null;
                    byte[] value = Bytes(length);
                    return type == 0xE7 ? Encoding.Unicode.GetString(value) : codePage.GetString(value);
                }
                case 0x23:                                      // TEXT
                {
                    Int();
                    Bytes(5);
                    int length = Int();
                    return length < 0 ? null : codePage.GetString(Bytes(length));
                }
                // Any other type throws NotSupportedException here, whereas SQL Server accepts
                // other RPC parameter types such as FLOATN or BIGVARBINARY.
                default:
                    throw new NotSupportedException("TDS type 0x" + type.ToString("X2") + " is not supported.");
            }
        }

        /// <summary>DATETIME: days since 1900-01-01, then three-hundredths of a second since midnight.</summary>
        DateTime DateTimeValue()
        {
            int days = Int();
            uint ticks = (uint)Int();
            return new DateTime(1900, 1, 1).AddDays(days).AddTicks((long)Math.Round(ticks * (TimeSpan.TicksPerMillisecond * 10m / 3m) / TimeSpan.TicksPerMillisecond) * TimeSpan.TicksPerMillisecond);
        }
    }
}
