// Stand-in for SQL Server (TDS): a small TDS 7.4 server that the site's SqlClient connects to; every
// statement is handed on to PostgreSQL through Npgsql (see PgRunner.cs, Tds.cs).
// Usage: dotnet SqlServerStandIn.dll [port]   (default 1433, listens on 127.0.0.1)
// Env STANDIN_PG: PostgreSQL base connection string (default Host=127.0.0.1;Port=5432;Username=postgres);
// the LOGIN7 Initial Catalog picks the PostgreSQL database.
using System.Net;
using System.Net.Sockets;
using System.Text;
using Npgsql;

namespace SqlServerStandIn;

/// <summary>
/// Accepts TDS connections on the loopback address only and serves each on its own long-running
/// task, passing every batch and RPC call to PostgreSQL. Unlike SQL Server, it never offers
/// encryption and never checks a password, so it cannot be reached from another machine.
/// </summary>
static class Program
{
    public static string PgBase = "Host=127.0.0.1;Port=5432;Username=postgres";
    static int nextId;

    static async Task Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
        PgBase = Environment.GetEnvironmentVariable("STANDIN_PG") is { Length: > 0 } e ? e : PgBase;
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Log($"SQL Server stand-in listening on 127.0.0.1:{port}, PostgreSQL: {PgBase}");
        while (true)
        {
            var client = await listener.AcceptTcpClientAsync();
            int id = Interlocked.Increment(ref nextId);
            _ = Task.Factory.StartNew(() => new Session(client, id).Run(), TaskCreationOptions.LongRunning);
        }
    }

    public static void Log(string s) => Console.WriteLine($"{DateTime.Now:HH:mm:ss.fff} {s}");
}

/// <summary>One client connection: TDS packets in, TDS tokens out. A PostgreSQL connection is taken from Npgsql's
/// pool for each request and given back, so that connections the site leaves open hold no PostgreSQL process.</summary>
sealed class Session
{
    const byte PktBatch = 1, PktRpc = 3, PktReply = 4, PktLogin7 = 16, PktPrelogin = 18;
    readonly TcpClient client;
    readonly int id;
    Stream net;
    int packetSize = 4096;
    byte packetId = 1;
    string db = "";
    string pgConn;

    public Session(TcpClient client, int id) { this.client = client; this.id = id; }

    void Log(string s) => Program.Log($"[#{id} {db}] {s}");

    public void Run()
    {
        try
        {
            client.NoDelay = true;
            net = client.GetStream();
            while (true)
            {
                var (type, data) = ReadMessage();
                if (data == null) break;
                switch (type)
                {
                    case PktPrelogin: Send(Prelogin()); break;
                    case PktLogin7: Send(Login(data)); break;
                    case PktBatch: Send(Batch(data)); break;
                    case PktRpc: Send(Rpc(data)); break;
                    // Attention packets, which SQL Server uses to cancel a running request, land
                    // here with an error like every type other than the four above; a long query
                    // is not stopped.
                    default:
                        Log($"unsupported packet type {type}");
                        var e = new TdsWriter();
                        e.Error(50000, 16, $"Unsupported TDS packet type {type}");
                        e.Done(TdsWriter.DoneTok, TdsWriter.DoneError, 0, 0);
                        Send(e.ToArray());
                        break;
                }
            }
        }
        catch (Exception ex) when (ex is IOException or SocketException or ObjectDisposedException) { }
        catch (Exception ex) { Log("connection failed: " + ex); }
        finally { client.Dispose(); }
    }

    // ---- packets ----

    bool ReadExact(byte[] buf, int off, int n)
    {
        while (n > 0)
        {
            int r = net.Read(buf, off, n);
            if (r <= 0) return false;
            off += r; n -= r;
        }
        return true;
    }

    /// <summary>A whole message (packets up to EOM). data == null when the client has gone.</summary>
    (byte type, byte[] data) ReadMessage()
    {
        var ms = new MemoryStream();
        var hdr = new byte[8];
        while (true)
        {
            if (!ReadExact(hdr, 0, 8)) return (0, null);
            int len = hdr[2] << 8 | hdr[3];
            if (len < 8) return (0, null);
            var body = new byte[len - 8];
            if (!ReadExact(body, 0, body.Length)) return (0, null);
            ms.Write(body);
            if ((hdr[1] & 0x01) != 0) return (hdr[0], ms.ToArray());
        }
    }

    void Send(byte[] payload)
    {
        int max = packetSize - 8, off = 0;
        var outBuf = new MemoryStream();
        do
        {
            int n = Math.Min(max, payload.Length - off);
            bool last = off + n >= payload.Length;
            int len = n + 8;
            outBuf.Write([PktReply, (byte)(last ? 1 : 0), (byte)(len >> 8), (byte)len, 0, (byte)(50 + id % 1000), packetId++, 0]);
            outBuf.Write(payload, off, n);
            off += n;
        } while (off < payload.Length);
        net.Write(outBuf.GetBuffer(), 0, (int)outBuf.Length);
        net.Flush();
    }

    // ---- PRELOGIN / LOGIN7 ----

    static byte[] Prelogin()
    {
        // options: VERSION(0) 6 bytes, ENCRYPTION(1) = NOT_SUP(2), INSTOPT(2) = 0 (instance ok), MARS(4) = 0
        (byte tok, byte[] val)[] opts = [(0, [16, 0, 0x03, 0xE8, 0, 0]), (1, [2]), (2, [0]), (4, [0])];
        var w = new TdsWriter();
        int off = opts.Length * 5 + 1;
        foreach (var (tok, val) in opts)
        {
            w.U8(tok); w.U8(off >> 8); w.U8(off); w.U8(val.Length >> 8); w.U8(val.Length);
            off += val.Length;
        }
        w.U8(0xFF);
        foreach (var (_, val) in opts) w.Bytes(val);
        return w.ToArray();
    }

    byte[] Login(byte[] d)
    {
        int U16(int o) => d[o] | d[o + 1] << 8;
        string Str(int pos) => Encoding.Unicode.GetString(d, U16(pos), U16(pos + 2) * 2);
        int requested = BitConverter.ToInt32(d, 8);
        // The LOGIN7 password is never read, so any user name logs in, whereas SQL Server rejects
        // wrong credentials with error 18456.
        string user = Str(40), app = Str(48);
        db = Str(68);
        var w = new TdsWriter();
        try
        {
            var csb = new NpgsqlConnectionStringBuilder(Program.PgBase);
            if (db.Length > 0) csb.Database = db;
            pgConn = csb.ConnectionString;
            using var pg = OpenPg();
            if (db.Length == 0) db = pg.Database;
            PgRunner.EnsureCompat(pg, db, Log);
        }
        catch (Exception ex)
        {
            Log($"login of {user} to '{db}' failed: {ex.Message}");
            w.Error(4060, 11, $"Cannot open database \"{db}\" requested by the login. The login failed. ({ex.Message})");
            w.Done(TdsWriter.DoneTok, TdsWriter.DoneError, 0, 0);
            return w.ToArray();
        }
        packetSize = requested is >= 512 and <= 32767 ? requested : 4096;
        Log($"login user={user} app={app} packet size={packetSize}");
        w.EnvChange(1, db, "master");
        w.EnvChangeBytes(7, TdsWriter.Collation, []);
        w.EnvChange(2, "us_english", "");
        w.LoginAck();
        w.EnvChange(4, packetSize.ToString(), "4096");
        w.Done(TdsWriter.DoneTok, 0, 0, 0);
        return w.ToArray();
    }

    NpgsqlConnection OpenPg()
    {
        var pg = new NpgsqlConnection(pgConn);
        pg.Open();
        return pg;
    }

    // ---- SQLBatch / RPC ----

    static int SkipAllHeaders(byte[] d)
    {
        // TDS 7.2+: ALL_HEADERS (total length includes itself) precedes batch text and RPC calls
        if (d.Length >= 4) { int total = BitConverter.ToInt32(d, 0); if (total >= 4 && total <= d.Length) return total; }
        return 0;
    }

    byte[] Batch(byte[] d)
    {
        int p = SkipAllHeaders(d);
        string sql = Encoding.Unicode.GetString(d, p, d.Length - p);
        var w = new TdsWriter();
        Log("batch: " + PgRunner.Short(sql));
        using (var pg = OpenPg()) PgRunner.Run(pg, sql, [], w, inProc: false, last: true, Log);
        return w.ToArray();
    }

    byte[] Rpc(byte[] d)
    {
        var r = new TdsReader(d, SkipAllHeaders(d));
        var calls = new List<(string name, List<(string name, string value)> prms)>();
        try { ParseRpc(r, calls); }
        catch (Exception ex)
        {
            Log("ERROR: bad RPC request: " + ex.Message);
            var e = new TdsWriter();
            e.Error(50000, 16, ex.Message);
            e.Done(TdsWriter.DoneProcTok, TdsWriter.DoneError, 0, 0);
            return e.ToArray();
        }
        var w = new TdsWriter();
        using var pg = OpenPg();
        for (int i = 0; i < calls.Count; i++)
        {
            var (name, prms) = calls[i];
            bool last = i == calls.Count - 1;
            string bare = name.Replace("[", "").Replace("]", "");
            if (bare.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase)) bare = bare[4..];
            if (bare.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                // @stmt, @params (declarations: ignored, values go untyped), then the named values
                string sql = prms.Count > 0 ? prms[0].value ?? "" : "";
                var values = prms.Skip(2).Select(x => (PgRunner.ParamName(x.name), x.value)).ToList();
                Log("rpc sp_executesql: " + PgRunner.Short(sql));
                PgRunner.Run(pg, sql, values, w, inProc: true, last, Log);
            }
            else
            {
                var values = new List<(string, string)>();
                var args = new List<string>();
                foreach (var (pn, v) in prms)
                {
                    string ph = "p" + values.Count, n = PgRunner.ParamName(pn);
                    args.Add(n.Length == 0 ? "@" + ph : $"\"{n.Replace("\"", "\"\"")}\" => @{ph}");
                    values.Add((ph, v));
                }
                string proc = System.Text.RegularExpressions.Regex.IsMatch(bare, @"^[A-Za-z_][A-Za-z0-9_.]*$") ? bare : "\"" + bare.Replace("\"", "\"\"") + "\"";
                // Any name other than sp_executesql becomes a PostgreSQL CALL with named
                // arguments, so it runs only if PostgreSQL has a procedure of that name, and it
                // returns no output parameters.
                string call = $"CALL {proc}({string.Join(", ", args)})";
                Log($"rpc {name}: {call}");
                PgRunner.Run(pg, call, values, w, inProc: true, last, Log);
            }
        }
        return w.ToArray();
    }

    static void ParseRpc(TdsReader r, List<(string name, List<(string name, string value)> prms)> calls)
    {
        while (!r.End)
        {
            string name;
            int nameLen = r.U16();
            if (nameLen == 0xFFFF) { r.U16(); name = "sp_executesql"; } // the only procedure SqlClient calls by id (10)
            else name = r.Utf16(nameLen);
            r.U16(); // option flags
            var prms = new List<(string, string)>();
            while (!r.End && r.Peek() != 0x80 && r.Peek() != 0xFF && r.Peek() != 0xFE)
            {
                string pname = r.Utf16(r.U8());
                r.U8(); // status flags (by-ref output parameters are not returned)
                prms.Add((pname, r.Value()));
            }
            calls.Add((name, prms));
            if (!r.End) r.U8(); // batch separator
        }
    }
}
