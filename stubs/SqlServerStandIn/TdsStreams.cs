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
                case 0x1F: return null;
                case 0x30: return (int)Byte();
                case 0x32: return Byte() != 0;
                case 0x34: return (int)BitConverter.ToInt16(Bytes(2), 0);
                case 0x38: return Int();
                case 0x7F: return Long();
                case 0x3E: return BitConverter.ToDouble(Bytes(8), 0);
                case 0x3D: return DateTimeValue();
                case 0x26: case 0x68: case 0x6D: case 0x6F:   // INTN, BITN, FLTN, DATETIMN
                {
                    Byte();
                    int length = Byte();
                    if (length == 0) return null;
                    if (type == 0x68) return Byte() != 0;
                    if (type == 0x6F) return DateTimeValue();
                    if (type == 0x6D) return length == 4 ? BitConverter.ToSingle(Bytes(4), 0) : BitConverter.ToDouble(Bytes(8), 0);
                    if (length == 1) return (int)Byte();
                    if (length == 2) return (int)BitConverter.ToInt16(Bytes(2), 0);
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
                case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD:
                {
                    bool unicode = type == 0xE7 || type == 0xEF, text = unicode || type == 0xA7 || type == 0xAF;
                    ushort max = UShort();
                    if (text) Bytes(5);
                    byte[] value = max == 0xFFFF ? PartlyLengthPrefixed() : ShortLengthPrefixed();
                    if (value == null || !text) return value;
                    return unicode ? Encoding.Unicode.GetString(value) : codePage.GetString(value);
                }
                case 0x23: case 0x63: case 0x22:                // TEXT, NTEXT, IMAGE
                {
                    Int();
                    if (type != 0x22) Bytes(5);
                    int length = Int();
                    if (length < 0) return null;
                    byte[] value = Bytes(length);
                    if (type == 0x22) return value;
                    return type == 0x63 ? Encoding.Unicode.GetString(value) : codePage.GetString(value);
                }
                default:
                    throw new NotSupportedException("TDS type 0x" + type.ToString("X2") + " is not supported.");
            }
        }

        byte[] ShortLengthPrefixed()
        {
            ushort length = UShort();
            return length == 0xFFFF ? null : Bytes(length);
        }

        /// <summary>PLP: a total length (all ones for NULL), then chunks each with its length, ended by an empty one.</summary>
        byte[] PartlyLengthPrefixed()
        {
            if (Long() == -1) return null;
            MemoryStream value = new MemoryStream();
            int chunk;
            while ((chunk = Int()) != 0) value.Write(Bytes(chunk), 0, chunk);
            return value.ToArray();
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
