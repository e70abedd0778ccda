// Stand-in for SQL Server: the parts of the TDS protocol (7.4) that SqlClient uses.
using System.Buffers.Binary;
using System.Data;
using System.Net.Sockets;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

static class TdsPacket
{
    public const byte SqlBatch = 1, Rpc = 3, TabularResult = 4, Attention = 6, Login7 = 16, TransactionManager = 14, PreLogin = 18;
    public const byte StatusEom = 1, StatusResetConnection = 8;
}

/// <summary>One client request: its packet type, the reset flag and the whole payload.</summary>
record TdsMessage(byte Type, bool Reset, byte[] Data);

class TdsStream
{
    readonly NetworkStream stream;
    public int PacketSize = 4096;

    public TdsStream(NetworkStream stream) { this.stream = stream; }

    public TdsMessage Read()
    {
        var data = new MemoryStream();
        byte type = 0;
        bool reset = false, first = true;
        while (true)
        {
            byte[] header = ReadExactly(8);
            if (header == null) return null;
            int length = BinaryPrimitives.ReadUInt16BigEndian(header.AsSpan(2));
            byte[] body = ReadExactly(length - 8);
            if (body == null) return null;
            if (first) { type = header[0]; reset = (header[1] & TdsPacket.StatusResetConnection) != 0; first = false; }
            data.Write(body);
            if ((header[1] & TdsPacket.StatusEom) != 0) return new TdsMessage(type, reset, data.ToArray());
        }
    }

    byte[] ReadExactly(int count)
    {
        var buffer = new byte[count];
        int read = 0;
        while (read < count)
        {
            int n = stream.Read(buffer, read, count - read);
            if (n == 0) return null;
            read += n;
        }
        return buffer;
    }

    public void Write(byte type, byte[] payload)
    {
        int max = PacketSize - 8, offset = 0;
        byte packetId = 1;
        do
        {
            int n = Math.Min(max, payload.Length - offset);
            var header = new byte[8];
            header[0] = type;
            header[1] = (byte)(offset + n >= payload.Length ? TdsPacket.StatusEom : 0);
            BinaryPrimitives.WriteUInt16BigEndian(header.AsSpan(2), (ushort)(n + 8));
            header[6] = packetId++;
            stream.Write(header);
            stream.Write(payload, offset, n);
            offset += n;
        } while (offset < payload.Length);
        stream.Flush();
    }
}

/// <summary>Reads the little-endian fields of a request.</summary>
class TdsReader
{
    readonly byte[] data;
    public int Pos;

    public TdsReader(byte[] data, int pos = 0) { this.data = data; Pos = pos; }

    public bool AtEnd => Pos >= data.Length;
    public byte Byte() => data[Pos++];
    public ushort UShort() { var v = BinaryPrimitives.ReadUInt16LittleEndian(data.AsSpan(Pos)); Pos += 2; return v; }
    public int Int() { var v = BinaryPrimitives.ReadInt32LittleEndian(data.AsSpan(Pos)); Pos += 4; return v; }
    public uint UInt() { var v = BinaryPrimitives.ReadUInt32LittleEndian(data.AsSpan(Pos)); Pos += 4; return v; }
    public ulong ULong() { var v = BinaryPrimitives.ReadUInt64LittleEndian(data.AsSpan(Pos)); Pos += 8; return v; }
    public byte[] Bytes(int n) { var v = data.AsSpan(Pos, n).ToArray(); Pos += n; return v; }
    public string Unicode(int chars) { var v = Encoding.Unicode.GetString(data, Pos, chars * 2); Pos += chars * 2; return v; }
    public string BVarChar() => Unicode(Byte());
    public string UsVarChar() => Unicode(UShort());

    /// <summary>Skips the ALL_HEADERS block that starts SQL batch, RPC and transaction requests.</summary>
    public void SkipAllHeaders() { int total = BinaryPrimitives.ReadInt32LittleEndian(data.AsSpan(Pos)); Pos += total; }

    /// <summary>Reads a TYPE_INFO and the value after it, as text for PostgreSQL (null for NULL).</summary>
    public string TypedValue()
    {
        byte type = Byte();
        switch (type)
        {
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24: // INTN BITN FLTN MONEYN DATETIMN GUID
            {
                Byte();
                int len = Byte();
                return len == 0 ? null : FixedValue(type, Bytes(len));
            }
            case 0x30: return Byte().ToString();                          // INT1
            case 0x32: return Byte() != 0 ? "1" : "0";                    // BIT
            case 0x34: return ((short)UShort()).ToString();               // INT2
            case 0x38: return Int().ToString();                           // INT4
            case 0x7F: return ((long)ULong()).ToString();                 // INT8
            case 0x3E: return BitConverter.Int64BitsToDouble((long)ULong()).ToString("R", Inv); // FLT8
            case 0x3D: return FixedValue(0x6F, Bytes(8));                 // DATETIME
            case 0x6A: case 0x6C:                                          // DECIMALN NUMERICN
            {
                Byte(); Byte(); byte scale = Byte();
                int len = Byte();
                if (len == 0) return null;
                bool positive = Byte() == 1;
                var magnitude = new BigInteger(Bytes(len - 1), isUnsigned: true);
                string digits = magnitude.ToString().PadLeft(scale + 1, '0');
                string text = scale == 0 ? digits : digits[..^scale] + "." + digits[^scale..];
                return positive ? text : "-" + text;
            }
            case 0x28:                                                     // DATEN
            {
                int len = Byte();
                return len == 0 ? null : Date(Bytes(3)).ToString("yyyy-MM-dd");
            }
            case 0x2A:                                                     // DATETIME2N
            {
                byte scale = Byte();
                int len = Byte();
                if (len == 0) return null;
                byte[] b = Bytes(len);
                var time = new byte[8];
                Array.Copy(b, time, len - 3);
                long ticks = BinaryPrimitives.ReadInt64LittleEndian(time) * (long)Math.Pow(10, 7 - scale);
                return Date(b[(len - 3)..]).AddTicks(ticks).ToString("yyyy-MM-dd HH:mm:ss.fffffff");
            }
            case 0xE7: case 0xEF: case 0xA7: case 0xAF:                    // NVARCHAR NCHAR VARCHAR CHAR
            {
                ushort max = UShort();
                Bytes(5);
                Encoding enc = type == 0xE7 || type == 0xEF ? Encoding.Unicode : Latin1;
                return VarLength(max, b => enc.GetString(b));
            }
            case 0xA5: case 0xAD:                                          // VARBINARY BINARY
            {
                ushort max = UShort();
                return VarLength(max, b => "\\x" + Convert.ToHexString(b));
            }
            case 0x63: case 0x23:                                          // NTEXT TEXT
            {
                Int(); Bytes(5);
                int n = Int();
                return n == -1 ? null : (type == 0x63 ? Encoding.Unicode : Latin1).GetString(Bytes(n));
            }
            default:
                // Any other parameter type throws here, while SQL Server accepts every type
                // defined by TDS.
                throw new NotSupportedException("Parameter type 0x" + type.ToString("X2") + " is not supported by the stand-in.");
        }
    }

    string VarLength(ushort max, Func<byte[], string> decode)
    {
        if (max != 0xFFFF)
        {
            ushort len = UShort();
            return len == 0xFFFF ? null : decode(Bytes(len));
        }
        ulong total = ULong();                                             // PLP
        if (total == ulong.MaxValue) return null;
        var all = new MemoryStream();
        for (uint chunk = UInt(); chunk != 0; chunk = UInt()) all.Write(Bytes((int)chunk));
        return decode(all.ToArray());
    }

    static string FixedValue(byte type, byte[] b)
    {
        switch (type)
        {
            case 0x26: return b.Length switch { 1 => b[0].ToString(), 2 => BitConverter.ToInt16(b).ToString(), 4 => BitConverter.ToInt32(b).ToString(), _ => BitConverter.ToInt64(b).ToString() };
            case 0x68: return b[0] != 0 ? "1" : "0";
            case 0x6D: return (b.Length == 4 ? BitConverter.ToSingle(b) : BitConverter.ToDouble(b)).ToString("R", Inv);
            case 0x6E: return (b.Length == 4 ? BitConverter.ToInt32(b) / 10000m : (((long)BitConverter.ToInt32(b) << 32) | BitConverter.ToUInt32(b, 4)) / 10000m).ToString(Inv);
            case 0x24: return new Guid(b).ToString();
            default:
                DateTime d = b.Length == 4
                    ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(b)).AddMinutes(BitConverter.ToUInt16(b, 2))
                    : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(b)).AddMilliseconds(BitConverter.ToUInt32(b, 4) * 10 / 3.0);
                return d.ToString("yyyy-MM-dd HH:mm:ss.fff");
        }
    }

    static DateTime Date(byte[] b) => new DateTime(1, 1, 1).AddDays(b[0] | b[1] << 8 | b[2] << 16);

    public static readonly Encoding Latin1 = Encoding.Latin1;
    static readonly System.Globalization.CultureInfo Inv = System.Globalization.CultureInfo.InvariantCulture;
}

/// <summary>Builds the token stream of a response.</summary>
class TdsWriter
{
    readonly MemoryStream ms = new();
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS

    public const ushort DoneFinal = 0, DoneMore = 1, DoneError = 2, DoneCount = 0x10, DoneAttention = 0x20;
    public const ushort CmdSelect = 0xC1, CmdOther = 0xE0;

    public byte[] ToArray() => ms.ToArray();
    public int Length => (int)ms.Length;

    void B(byte v) => ms.WriteByte(v);
    void US(ushort v) { Span<byte> s = stackalloc byte[2]; BinaryPrimitives.WriteUInt16LittleEndian(s, v); ms.Write(s); }
    void I(int v) { Span<byte> s = stackalloc byte[4]; BinaryPrimitives.WriteInt32LittleEndian(s, v); ms.Write(s); }
    void UL(ulong v) { Span<byte> s = stackalloc byte[8]; BinaryPrimitives.WriteUInt64LittleEndian(s, v); ms.Write(s); }
    void Raw(byte[] b) => ms.Write(b);
    void BVarChar(string s) { B((byte)s.Length); Raw(Encoding.Unicode.GetBytes(s)); }
    void UsVarChar(string s) { US((ushort)s.Length); Raw(Encoding.Unicode.GetBytes(s)); }

    /// <summary>A token whose body is measured after it is written (ushort length).</summary>
    void Sized(byte token, Action body)
    {
        B(token);
        long lenPos = ms.Position;
        US(0);
        body();
        long end = ms.Position;
        ms.Position = lenPos;
        US((ushort)(end - lenPos - 2));
        ms.Position = end;
    }

    public void EnvChange(byte type, string newValue, string oldValue) => Sized(0xE3, () => { B(type); BVarChar(newValue); BVarChar(oldValue); });

    public void EnvChangeBytes(byte type, byte[] newValue, byte[] oldValue) =>
        Sized(0xE3, () => { B(type); B((byte)newValue.Length); Raw(newValue); B((byte)oldValue.Length); Raw(oldValue); });

    /// <summary>
    /// The login acknowledgement is fixed: it always sends the same interface and version bytes and
    /// the name "Microsoft SQL Server", whatever the client sent at login, while SQL Server reports
    /// its own version.
    /// </summary>
    public void LoginAck() => Sized(0xAD, () =>
    {
        B(1);
        Raw(new byte[] { 0x74, 0x00, 0x00, 0x04 });
        BVarChar("Microsoft SQL Server");
        Raw(new byte[] { 11, 0, 0, 0 });
    });

    public void Info(int number, string message) => Sized(0xAB, () => { I(number); B(1); B(0); UsVarChar(message); BVarChar("STANDIN"); BVarChar(""); I(1); });

    public void Error(string message) => Sized(0xAA, () => { I(50000); B(1); B(16); UsVarChar(message); BVarChar("STANDIN"); BVarChar(""); I(1); });

    public void Done(byte token, ushort status, ushort curCmd, long count) { B(token); US(status); US(curCmd); UL((ulong)Math.Max(0, count)); }

    public void ReturnStatus(int value) { B(0x79); I(value); }

    /// <summary>COLMETADATA and the ROW tokens of one result set.</summary>
    public void ResultSet(IList<string> names, IList<Type> types, IList<object[]> rows)
    {
        var cols = new ColumnKind[names.Count];
        // Column types are chosen from the values themselves, not from a table schema as SQL
        // Server does. For example, a long column whose values all fit in an int goes out as a
        // 4-byte integer, and text longer than 4000 characters or binary longer than 8000 bytes
        // goes out as a MAX type.
        for (int c = 0; c < cols.Length; c++) cols[c] = ColumnKind.Of(types[c], rows.Select(r => r[c]));
        B(0x81);
        US((ushort)cols.Length);
        for (int c = 0; c < cols.Length; c++)
        {
            I(0);
            // Every column is declared nullable, even where SQL Server would mark it NOT NULL.
            US(0x0009);                                 // nullable, updatable-unknown
            cols[c].WriteTypeInfo(this);
            BVarChar(names[c]);
        }
        foreach (var row in rows)
        {
            B(0xD1);
            for (int c = 0; c < cols.Length; c++) cols[c].WriteValue(this, row[c]);
        }
    }

    /// <summary>How one result column is sent: its TDS type and value encoding.</summary>
    class ColumnKind
    {
        enum K { Int2, Int4, Int8, Bit, Float, Decimal, DateTime, NVarChar, NVarCharMax, VarBinary, VarBinaryMax }
        K kind;
        byte scale;

        public static ColumnKind Of(Type t, IEnumerable<object> values)
        {
            var k = new ColumnKind();
            var present = values.Where(v => v != null && v != DBNull.Value).ToList();
            if (t == typeof(short)) k.kind = K.Int2;
            else if (t == typeof(int) || t == typeof(byte)) k.kind = K.Int4;
            else if (t == typeof(long)) k.kind = present.All(v => (long)v >= int.MinValue && (long)v <= int.MaxValue) ? K.Int4 : K.Int8;
            else if (t == typeof(bool)) k.kind = K.Bit;
            else if (t == typeof(float) || t == typeof(double)) k.kind = K.Float;
            else if (t == typeof(decimal)) { k.kind = K.Decimal; k.scale = (byte)Math.Min(38, present.Select(v => (int)((decimal.GetBits((decimal)v)[3] >> 16) & 0xFF)).DefaultIfEmpty(0).Max()); }
            else if (t == typeof(DateTime) || t == typeof(DateTimeOffset) || t == typeof(DateOnly)) k.kind = K.DateTime;
            else if (t == typeof(byte[])) k.kind = present.Any(v => ((byte[])v).Length > 8000) ? K.VarBinaryMax : K.VarBinary;
            else k.kind = present.Any(v => Text(v).Length > 4000) ? K.NVarCharMax : K.NVarChar;
            return k;
        }

        static string Text(object v) => v is string s ? s : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);

        public void WriteTypeInfo(TdsWriter w)
        {
            switch (kind)
            {
                case K.Int2: w.B(0x26); w.B(2); break;
                case K.Int4: w.B(0x26); w.B(4); break;
                case K.Int8: w.B(0x26); w.B(8); break;
                case K.Bit: w.B(0x68); w.B(1); break;
                case K.Float: w.B(0x6D); w.B(8); break;
                // Decimals are always declared with precision 38, and the scale is the largest
                // scale among the values, not the column's declared precision and scale.
                case K.Decimal: w.B(0x6A); w.B(17); w.B(38); w.B(scale); break;
                // Every date type, including DateTimeOffset and DateOnly, is sent as legacy
                // DATETIME. The offset is dropped and dates before 1753-01-01 are raised to that
                // day, while SQL Server sends date, datetime2 and datetimeoffset as their own
                // types.
                case K.DateTime: w.B(0x6F); w.B(8); break;
                case K.NVarChar: w.B(0xE7); w.US(8000); w.Raw(Collation); break;
                case K.NVarCharMax: w.B(0xE7); w.US(0xFFFF); w.Raw(Collation); break;
                case K.VarBinary: w.B(0xA5); w.US(8000); break;
                case K.VarBinaryMax: w.B(0xA5); w.US(0xFFFF); break;
            }
        }

        public void WriteValue(TdsWriter w, object v)
        {
            bool isNull = v == null || v == DBNull.Value;
            switch (kind)
            {
                case K.Int2: if (isNull) w.B(0); else { w.B(2); w.US((ushort)Convert.ToInt16(v)); } break;
                case K.Int4: if (isNull) w.B(0); else { w.B(4); w.I(Convert.ToInt32(v)); } break;
                case K.Int8: if (isNull) w.B(0); else { w.B(8); w.UL((ulong)Convert.ToInt64(v)); } break;
                case K.Bit: if (isNull) w.B(0); else { w.B(1); w.B((byte)((bool)v ? 1 : 0)); } break;
                case K.Float: if (isNull) w.B(0); else { w.B(8); w.UL((ulong)BitConverter.DoubleToInt64Bits(Convert.ToDouble(v))); } break;
                case K.Decimal:
                    if (isNull) { w.B(0); break; }
                    decimal d = (decimal)v;
                    var unscaled = new BigInteger(Math.Abs(d) * (decimal)Math.Pow(10, scale));
                    w.B(17); w.B((byte)(d < 0 ? 0 : 1));
                    var mag = new byte[16];
                    unscaled.TryWriteBytes(mag, out _, isUnsigned: true);
                    w.Raw(mag);
                    break;
                case K.DateTime:
                    if (isNull) { w.B(0); break; }
                    DateTime dt = v switch { DateTimeOffset o => o.DateTime, DateOnly o => o.ToDateTime(TimeOnly.MinValue), _ => (DateTime)v };
                    if (dt < new DateTime(1753, 1, 1)) dt = new DateTime(1753, 1, 1);
                    var span = dt - new DateTime(1900, 1, 1);
                    int days = (int)Math.Floor(span.TotalDays);
                    w.B(8); w.I(days); w.I((int)Math.Round((span - TimeSpan.FromDays(days)).Ticks / (TimeSpan.TicksPerSecond / 300.0)));
                    break;
                case K.NVarChar:
                    if (isNull) w.US(0xFFFF); else { var b = Encoding.Unicode.GetBytes(Text(v)); w.US((ushort)b.Length); w.Raw(b); }
                    break;
                case K.VarBinary:
                    if (isNull) w.US(0xFFFF); else { var b = (byte[])v; w.US((ushort)b.Length); w.Raw(b); }
                    break;
                case K.NVarCharMax: case K.VarBinaryMax:
                    if (isNull) { w.UL(ulong.MaxValue); break; }
                    var bytes = kind == K.VarBinaryMax ? (byte[])v : Encoding.Unicode.GetBytes(Text(v));
                    w.UL((ulong)bytes.Length);
                    if (bytes.Length > 0) { w.I(bytes.Length); w.Raw(bytes); }
                    w.I(0);
                    break;
            }
        }
    }
}
