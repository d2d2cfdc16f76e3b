// Stand-in for SQL Server (TDS) handing statements to PostgreSQL: the TDS token writer (responses)
// and the reader of RPC parameter values (decoded to invariant text, sent to PostgreSQL untyped).
using System.Buffers.Binary;
using System.Globalization;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn;

/// <summary>Kinds of result columns, each sent as one TDS type (see ColMetadata).</summary>
enum Kind { Int, Dec, DateTime2, NVarChar }

sealed class Col
{
    public string Name;
    public Kind Kind;
    public int Len;      // Int: bytes; NVarChar: max bytes, -1 = NVARCHAR(MAX)
    public byte Scale;   // Dec
}

sealed class TdsWriter
{
    public const byte DoneTok = 0xFD, DoneProcTok = 0xFE, DoneInProcTok = 0xFF;
    public const int DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10;
    public const int CmdSelect = 0xC1, CmdInsert = 0xC3, CmdDelete = 0xC4, CmdUpdate = 0xC5;
    /// <summary>SQL_Latin1_General_CP1_CI_AS: LCID 0x0409, ignore case/kana/width, sort id 52.</summary>
    public static readonly byte[] Collation = [0x09, 0x04, 0xD0, 0x00, 0x34];

    readonly MemoryStream ms = new();
    public byte[] ToArray() => ms.ToArray();
    public void U8(int v) => ms.WriteByte((byte)v);
    public void U16(int v) { U8(v); U8(v >> 8); }
    public void I32(int v) { Span<byte> b = stackalloc byte[4]; BinaryPrimitives.WriteInt32LittleEndian(b, v); ms.Write(b); }
    public void I64(long v) { Span<byte> b = stackalloc byte[8]; BinaryPrimitives.WriteInt64LittleEndian(b, v); ms.Write(b); }
    public void Bytes(ReadOnlySpan<byte> b) => ms.Write(b);
    public void BVarchar(string s) { U8(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void UsVarchar(string s) { U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

    /// <summary>A token with a 2-byte length before its body.</summary>
    void Token(byte tok, Action<TdsWriter> body)
    {
        var b = new TdsWriter(); body(b);
        var bytes = b.ToArray();
        U8(tok); U16(bytes.Length); Bytes(bytes);
    }

    public void Done(byte tok, int status, int curCmd, long count) { U8(tok); U16(status); U16(curCmd); I64(count); }
    public void ReturnStatus(int v) { U8(0x79); I32(v); }

    public void Error(int number, byte cls, string msg, string proc = "")
    {
        if (msg.Length > 4000) msg = msg[..4000];
        Token(0xAA, b => { b.I32(number); b.U8(1); b.U8(cls); b.UsVarchar(msg); b.BVarchar("SqlServerStandIn"); b.BVarchar(proc); b.I32(1); });
    }

    public void EnvChange(int type, string nv, string ov) => Token(0xE3, b => { b.U8(type); b.BVarchar(nv); b.BVarchar(ov); });
    public void EnvChangeBytes(int type, byte[] nv, byte[] ov) => Token(0xE3, b => { b.U8(type); b.U8(nv.Length); b.Bytes(nv); b.U8(ov.Length); b.Bytes(ov); });

    /// <summary>
    /// The product name and the version 16.0.1000 are fixed, so clients see this version whichever
    /// PostgreSQL server answers.
    /// </summary>
    public void LoginAck() => Token(0xAD, b =>
    {
        b.U8(1);                              // interface: SQL_TSQL
        b.Bytes([0x74, 0x00, 0x00, 0x04]);    // TDS 7.4, high byte first
        b.BVarchar("Microsoft SQL Server");
        b.Bytes([16, 0, 0x03, 0xE8]);         // 16.0.1000
    });

    public void ColMetadata(Col[] cols)
    {
        U8(0x81); U16(cols.Length);
        foreach (var c in cols)
        {
            I32(0);       // user type
            // Every column is marked nullable, even where the PostgreSQL column is NOT NULL; SQL
            // Server marks NOT NULL columns as such.
            U16(0x0001);  // nullable
            // Only these four wire types are ever sent, so values such as bit, float,
            // uniqueidentifier or varbinary reach the client as NVARCHAR text, where SQL Server
            // would send them in their own types.
            switch (c.Kind)
            {
                case Kind.Int: U8(0x26); U8(c.Len); break;
                case Kind.Dec: U8(0x6A); U8(17); U8(38); U8(c.Scale); break;
                case Kind.DateTime2: U8(0x2A); U8(7); break;
                case Kind.NVarChar: U8(0xE7); U16(c.Len < 0 ? 0xFFFF : c.Len); Bytes(Collation); break;
            }
            BVarchar(c.Name.Length > 128 ? c.Name[..128] : c.Name);
        }
    }

    public void Row(Col[] cols, object[] vals)
    {
        U8(0xD1);
        for (int i = 0; i < cols.Length; i++)
        {
            var c = cols[i];
            object v = vals[i] is DBNull ? null : vals[i];
            switch (c.Kind)
            {
                case Kind.NVarChar:
                    if (c.Len < 0) Plp(v == null ? null : Encoding.Unicode.GetBytes((string)v));
                    else if (v == null) U16(0xFFFF);
                    else { var b = Encoding.Unicode.GetBytes((string)v); U16(b.Length); Bytes(b); }
                    break;
                default:
                    if (v == null) { U8(0); break; }
                    switch (c.Kind)
                    {
                        case Kind.Int:
                            long l = Convert.ToInt64(v);
                            U8(c.Len);
                            if (c.Len == 2) U16((int)l); else if (c.Len == 4) I32((int)l); else I64(l);
                            break;
                        case Kind.Dec: Decimal((decimal)v, c.Scale); break;
                        case Kind.DateTime2:
                            var dt = (DateTime)v;
                            U8(8);
                            long t = dt.TimeOfDay.Ticks;  // 100 ns units = scale 7
                            for (int k = 0; k < 5; k++) U8((int)(t >> (8 * k)));
                            Days((int)(dt.Date.Ticks / TimeSpan.TicksPerDay));
                            break;
                    }
                    break;
            }
        }
    }

    void Days(int d) { U8(d); U8(d >> 8); U8(d >> 16); }

    /// <summary>PLP value: total length, one chunk, terminator (or the PLP NULL).</summary>
    void Plp(byte[] b)
    {
        if (b == null) { I64(-1); return; }
        I64(b.Length);
        if (b.Length > 0) { I32(b.Length); Bytes(b); }
        I32(0);
    }

    /// <summary>DECIMALN value of precision 38: sign byte then the 16-byte unscaled integer.</summary>
    void Decimal(decimal d, int scale)
    {
        int[] bits = decimal.GetBits(d);
        int sc = (bits[3] >> 16) & 0xFF;
        var m = new BigInteger((uint)bits[0]) | new BigInteger((uint)bits[1]) << 32 | new BigInteger((uint)bits[2]) << 64;
        if (scale > sc) m *= BigInteger.Pow(10, scale - sc);
        else if (scale < sc) { var div = BigInteger.Pow(10, sc - scale); m = (m + div / 2) / div; }
        U8(17);
        U8(bits[3] < 0 && !m.IsZero ? 0 : 1);
        var mb = new byte[16];
        m.ToByteArray(isUnsigned: true).AsSpan().CopyTo(mb);
        Bytes(mb);
    }
}

/// <summary>Reads RPC parameters; every value comes back as invariant text (null for NULL).</summary>
sealed class TdsReader(byte[] d, int p)
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    public bool End => p >= d.Length;
    public int Peek() => d[p];
    public int U8() => d[p++];
    public int U16() { int v = BinaryPrimitives.ReadUInt16LittleEndian(d.AsSpan(p)); p += 2; return v; }
    int I32() { int v = BinaryPrimitives.ReadInt32LittleEndian(d.AsSpan(p)); p += 4; return v; }
    long I64() { long v = BinaryPrimitives.ReadInt64LittleEndian(d.AsSpan(p)); p += 8; return v; }
    byte[] Take(int n) { var b = d.AsSpan(p, n).ToArray(); p += n; return b; }
    public string Utf16(int chars) { var s = Encoding.Unicode.GetString(d, p, chars * 2); p += chars * 2; return s; }

    /// <summary>TYPE_INFO then the value of one parameter: the site sends INTN, NUMERICN and NVARCHAR.</summary>
    public string Value()
    {
        int type = U8();
        switch (type)
        {
            case 0x26: // INTN: max length, then length (0 = NULL) and value
                {
                    U8();
                    int n = U8();
                    if (n == 0) return null;
                    var b = Take(n);
                    return n == 1 ? b[0].ToString(Inv) : n == 2 ? BitConverter.ToInt16(b).ToString(Inv)
                         : n == 4 ? BitConverter.ToInt32(b).ToString(Inv) : BitConverter.ToInt64(b).ToString(Inv);
                }
            case 0x6C: // NUMERICN, as SqlClient sends a decimal
                {
                    U8(); U8(); int scale = U8();
                    int n = U8();
                    if (n == 0) return null;
                    bool pos = U8() == 1;
                    var digits = new BigInteger(Take(n - 1), isUnsigned: true).ToString(Inv).PadLeft(scale + 1, '0');
                    string s = scale == 0 ? digits : digits[..^scale] + "." + digits[^scale..];
                    return pos ? s : "-" + s;
                }
            case 0xE7: // NVARCHAR
                {
                    int max = U16();
                    Take(5); // collation
                    byte[] b;
                    if (max == 0xFFFF) b = ReadPlp();
                    else { int n = U16(); b = n == 0xFFFF ? null : Take(n); }
                    return b == null ? null : Encoding.Unicode.GetString(b);
                }
            default:
                // A parameter of any other type, such as bit, float, datetime or varbinary, fails
                // the whole RPC request through ParseRpc's error reply; SQL Server accepts all of
                // these.
                throw new NotSupportedException($"parameter TDS type 0x{type:X2} is not supported by the stand-in");
        }
    }

    byte[] ReadPlp()
    {
        long total = I64();
        if (total == -1) return null;
        var ms = new MemoryStream();
        for (int n = I32(); n != 0; n = I32()) ms.Write(Take(n));
        return ms.ToArray();
    }
}
