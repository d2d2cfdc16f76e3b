// Stand-in for SQL Server (TDS) handing statements to PostgreSQL: runs one statement text on Npgsql
// with untyped parameters and writes its results as TDS tokens; T-SQL compatibility (compat script,
// TOP n rewrite, LIKE without case).
using System.Globalization;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStandIn;

static class PgRunner
{
    // T-SQL functions and operators PostgreSQL lacks; run once per database when it is first opened.
    const string CompatSql = """
        CREATE OR REPLACE FUNCTION isnull(anycompatible, anycompatible) RETURNS anycompatible
            LANGUAGE sql IMMUTABLE AS 'SELECT coalesce($1, $2)';
        DO $$ BEGIN
            IF NOT EXISTS (SELECT 1 FROM pg_operator
                           WHERE oprname = '+' AND oprleft = 'text'::regtype AND oprright = 'text'::regtype) THEN
                CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat);
            END IF;
        END $$;
        """;

    static readonly HashSet<string> compatDone = [];
    static readonly Regex TopRx = new(@"^(\s*select\s+)top\s+(\d+)\s+(.*?)[\s;]*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
    static readonly Regex LikeRx = new(@"('(?:[^']|'')*')|\blike\b", RegexOptions.IgnoreCase);
    static readonly Regex EmptyIntRx = new(@"invalid input syntax for type (integer|bigint|smallint): """"");

    public static void EnsureCompat(NpgsqlConnection pg, string db, Action<string> log)
    {
        lock (compatDone)
        {
            if (compatDone.Contains(db)) return;
            using (var cmd = new NpgsqlCommand(CompatSql, pg)) cmd.ExecuteNonQuery();
            compatDone.Add(db);
            log("compat script (isnull, text + text) applied");
        }
    }

    /// <summary>SELECT TOP n ... → SELECT ... LIMIT n (LIMIT goes after ORDER BY); LIKE → ILIKE outside string
    /// literals, as SQL Server's default collation ignores case.</summary>
    public static string Rewrite(string sql)
    {
        var m = TopRx.Match(sql);
        if (m.Success) sql = $"{m.Groups[1].Value}{m.Groups[3].Value} LIMIT {m.Groups[2].Value}";
        return LikeRx.Replace(sql, l => l.Groups[1].Success ? l.Value : "ILIKE");
    }

    /// <summary>"@pinid " → "pinid".</summary>
    public static string ParamName(string n) => n.Trim().TrimStart('@').Trim().ToLowerInvariant();

    public static string Short(string s)
    {
        s = Regex.Replace(s, @"\s+", " ").Trim();
        return s.Length > 400 ? s[..400] + "..." : s;
    }

    /// <summary>Runs sql (one or more statements) and writes its results; errors become a TDS ERROR token.</summary>
    public static void Run(NpgsqlConnection pg, string sql, List<(string name, string value)> prms, TdsWriter w, bool inProc, bool last, Action<string> log)
    {
        sql = Rewrite(sql);
        try
        {
            byte[] tokens;
            try { tokens = Execute(pg, sql, prms, inProc); }
            catch (PostgresException ex) when (ex.SqlState == "22P02" && EmptyIntRx.IsMatch(ex.MessageText) && prms.Any(p => p.value == ""))
            {
                // SQL Server converts '' to 0 for integer types; PostgreSQL refuses it. Retry that way.
                log("retrying with '' as 0 for integer: " + ex.MessageText);
                tokens = Execute(pg, sql, prms.Select(p => (p.name, p.value == "" ? "0" : p.value)).ToList(), inProc);
            }
            w.Bytes(tokens);
            if (inProc)
            {
                w.ReturnStatus(0);
                w.Done(TdsWriter.DoneProcTok, last ? 0 : TdsWriter.DoneMore, 0, 0);
            }
        }
        catch (Exception ex)
        {
            string msg = ex is PostgresException pe ? pe.MessageText : ex.Message;
            log("ERROR: " + msg);
            w.Error(50000, 16, msg);
            if (inProc) w.ReturnStatus(-6);
            w.Done(inProc ? TdsWriter.DoneProcTok : TdsWriter.DoneTok, TdsWriter.DoneError | (last || !inProc ? 0 : TdsWriter.DoneMore), 0, 0);
        }
    }

#pragma warning disable CS0618 // NpgsqlDataReader.Statements: per-statement type and row count of a multi-statement text
    static byte[] Execute(NpgsqlConnection pg, string sql, List<(string name, string value)> prms, bool inProc)
    {
        var w = new TdsWriter();
        byte doneTok = inProc ? TdsWriter.DoneInProcTok : TdsWriter.DoneTok;
        using var cmd = new NpgsqlCommand(sql, pg);
        foreach (var (name, value) in prms)
            if (!cmd.Parameters.Contains(name))
                cmd.Parameters.Add(new NpgsqlParameter(name, NpgsqlDbType.Unknown) { Value = (object)value ?? DBNull.Value });
        using var r = cmd.ExecuteReader();
        var stmts = r.Statements; // kept: the reader refuses it once closed
        int total = stmts.Count, emitted = 0;
        // statements without a result set: a DONE each, with the row count of INSERT/UPDATE/DELETE/MERGE
        void DoneFor(int i, long rows = -1)
        {
            var st = stmts[i];
            int more = inProc || i < total - 1 ? TdsWriter.DoneMore : 0;
            int cmdCode = st.StatementType switch
            {
                StatementType.Insert => TdsWriter.CmdInsert,
                StatementType.Update or StatementType.Merge => TdsWriter.CmdUpdate,
                StatementType.Delete => TdsWriter.CmdDelete,
                StatementType.Select => TdsWriter.CmdSelect,
                _ => rows >= 0 ? TdsWriter.CmdSelect : 0,
            };
            if (rows < 0 && cmdCode != 0 && cmdCode != TdsWriter.CmdSelect) rows = st.RecordsAffected;
            w.Done(doneTok, more | (rows >= 0 ? TdsWriter.DoneCount : 0), cmdCode, Math.Max(rows, 0));
        }
        do
        {
            if (r.FieldCount == 0) continue;
            int idx = stmts.Count(s => s.StatementType != StatementType.Unknown); // statements completed so far
            for (; emitted < idx && emitted < total; emitted++) DoneFor(emitted);
            var rows = new List<object[]>();
            while (r.Read())
            {
                var vals = new object[r.FieldCount];
                r.GetValues(vals);
                rows.Add(vals);
            }
            var cols = Columns(r, rows);
            w.ColMetadata(cols);
            foreach (var row in rows)
            {
                for (int i = 0; i < cols.Length; i++)
                    if (cols[i].Kind == Kind.NVarChar && row[i] is not (string or DBNull))
                        row[i] = Convert.ToString(row[i], CultureInfo.InvariantCulture);
                w.Row(cols, row);
            }
            if (emitted < total) DoneFor(emitted++, rows.Count);
            else w.Done(doneTok, TdsWriter.DoneCount | (inProc ? TdsWriter.DoneMore : 0), TdsWriter.CmdSelect, rows.Count);
        } while (r.NextResult());
        r.Close();
        for (; emitted < total; emitted++) DoneFor(emitted);
        if (total == 0 && !inProc) w.Done(doneTok, 0, 0, 0);
        return w.ToArray();
    }
#pragma warning restore CS0618

    /// <summary>
    /// TDS column types from PostgreSQL's: int2/int4/int8 → INTN 2/4/8; numeric → DECIMALN(38, scale), the scale
    /// from the type modifier, else (unconstrained numeric, e.g. sum()) the largest scale among the values but at
    /// least 2; timestamp → DATETIME2N(7); char(n)/varchar(n) with n ≤ 4000 → NVARCHAR(n)
    /// (values as PostgreSQL sends them, char(n) space-padded); text and everything else → NVARCHAR(MAX), as text.
    /// </summary>
    static Col[] Columns(NpgsqlDataReader r, List<object[]> rows)
    {
        var cols = new Col[r.FieldCount];
        for (int i = 0; i < cols.Length; i++)
        {
            var c = cols[i] = new Col { Name = r.GetName(i), Kind = Kind.NVarChar, Len = -1 };
            var t = r.GetFieldType(i);
            var mod = Regex.Match(r.GetDataTypeName(i), @"\((\d+)(?:,\s*(\d+))?\)");
            if (t == typeof(short)) { c.Kind = Kind.Int; c.Len = 2; }
            else if (t == typeof(int)) { c.Kind = Kind.Int; c.Len = 4; }
            else if (t == typeof(long)) { c.Kind = Kind.Int; c.Len = 8; }
            else if (t == typeof(DateTime)) c.Kind = Kind.DateTime2;
            else if (t == typeof(decimal))
            {
                c.Kind = Kind.Dec;
                int scale = mod.Success && mod.Groups[2].Success ? int.Parse(mod.Groups[2].Value) : -1;
                if (scale < 0)
                {
                    scale = 2;
                    foreach (var row in rows) if (row[i] is decimal d) scale = Math.Max(scale, d.Scale);
                }
                c.Scale = (byte)Math.Min(scale, 28);
            }
            else if (t == typeof(string) && mod.Success && int.TryParse(mod.Groups[1].Value, out int n) && n <= 4000
                     && rows.All(row => row[i] is not string s || s.Length <= n))
                c.Len = n * 2;
        }
        return cols;
    }
}
