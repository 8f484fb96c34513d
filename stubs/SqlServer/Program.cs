// Stand-in for Microsoft SQL Server: listens on a loopback port and speaks the part of the TDS
// protocol (7.4) that System.Data.SqlClient uses - prelogin without encryption, login, SQL batches,
// RPC calls of sp_executesql, transaction manager requests - and hands each statement to SQLite,
// one database file (<name>.db) per database in the data folder.
// Usage: SqlServerStandIn [port=14330] [data folder=./data] [database script.sql]...
// Each database named with a script is made from that T-SQL script when its file is missing.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

public static class Program
{
    public static void Main(string[] args)
    {
        // The default port is 14330, not SQL Server's usual 1433, so connection strings must name
        // it.
        int port = args.Length > 0 ? int.Parse(args[0]) : 14330;
        string dir = Path.GetFullPath(args.Length > 1 ? args[1] : "data");
        Directory.CreateDirectory(dir);
        for (int i = 2; i + 1 < args.Length; i += 2)
            if (!File.Exists(Path.Combine(dir, args[i].ToLowerInvariant() + ".db")))
                new Session(null, dir).Create(args[i], File.ReadAllText(args[i + 1]));
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}, data in {dir}");
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => new Session(client, dir).Serve()) { IsBackground = true }.Start();
        }
    }
}

/// <summary>An error told to the client as SQL Server would tell it.</summary>
public class SqlError(int number, string message) : Exception(message)
{
    public int Number { get; } = number;
}

public partial class Session(TcpClient client, string dir)
{
    static readonly bool Trace = Environment.GetEnvironmentVariable("SQLSTANDIN_TRACE") == "1";
    static readonly byte[] Collation = [0x09, 0x04, 0xD0, 0x00, 0x34];
    readonly NetworkStream ns = client?.GetStream();
    readonly MemoryStream o = new();
    SqliteConnection db;
    string cur, loginDb;
    bool inTran, inProc;
    long tranId;
    List<SqliteParameter> prms = [];

    public void Serve()
    {
        try
        {
            while (Read() is var (type, status, msg) && msg != null)
            {
                o.SetLength(0);
                if ((status & 0x18) != 0 && type != 6) Reset((status & 0x10) == 0);
                switch (type)
                {
                    case 18: Prelogin(); break;
                    case 16: Login(msg); break;
                    case 1: Batch(msg); break;
                    case 3: Rpc(msg); break;
                    case 14: Tm(msg); break;
                    default: Done(0xFD, 0x20, 0); break;
                }
                Send();
            }
        }
        catch (Exception e) when (e is IOException or SocketException) { }
        catch (Exception e) { Console.Error.WriteLine(e); }
        finally { db?.Dispose(); client.Close(); }
    }

    (int, int, byte[]) Read()
    {
        var all = new MemoryStream();
        int type = 0, status = -1;
        var h = new byte[8];
        while (true)
        {
            if (!ReadAll(h)) return (0, 0, null);
            var body = new byte[((h[2] << 8) | h[3]) - 8];
            if (!ReadAll(body)) return (0, 0, null);
            type = h[0];
            if (status < 0) status = h[1];
            all.Write(body);
            if ((h[1] & 1) != 0) return (type, status, all.ToArray());
        }
    }

    bool ReadAll(byte[] b)
    {
        for (int n = 0, r; n < b.Length; n += r)
            if ((r = ns.Read(b, n, b.Length - n)) <= 0) return false;
        return true;
    }

    void Send()
    {
        var data = o.ToArray();
        int off = 0;
        byte id = 1;
        do
        {
            int n = Math.Min(4096 - 8, data.Length - off);
            byte[] h = [4, (byte)(off + n >= data.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 51, id++, 0];
            ns.Write(h);
            ns.Write(data, off, n);
            off += n;
        } while (off < data.Length);
    }

    // ---- writing tokens ----
    void W1(int v) => o.WriteByte((byte)v);
    void W2(int v) { W1(v); W1(v >> 8); }
    void W4(int v) => o.Write(BitConverter.GetBytes(v));
    void W8(long v) => o.Write(BitConverter.GetBytes(v));
    void WS(string s) => o.Write(Encoding.Unicode.GetBytes(s));
    void WB(string s) { W1(s.Length); WS(s); }

    void Env(int type, string nv, string ov) { W1(0xE3); W2(3 + 2 * (nv.Length + ov.Length)); W1(type); WB(nv); WB(ov); }

    void EnvBytes(int type, byte[] nv, byte[] ov)
    {
        W1(0xE3); W2(3 + nv.Length + ov.Length); W1(type);
        W1(nv.Length); o.Write(nv); W1(ov.Length); o.Write(ov);
    }

    void Msg(int token, int number, int cls, string text)
    {
        const string server = "STANDIN";
        W1(token); W2(4 + 1 + 1 + 2 + 2 * text.Length + 1 + 2 * server.Length + 1 + 4);
        // Every message goes out with line number 1 and no procedure name, whereas SQL Server
        // reports the procedure and the batch line that raised it.
        W4(number); W1(1); W1(cls); W2(text.Length); WS(text); WB(server); W1(0); W4(1);
    }

    void Done(int token, int status, long rows) { W1(token); W2(status); W2(0); W8(rows); }

    // ---- requests ----
    void Prelogin()
    {
        // VERSION, ENCRYPTION (2 = not supported), INSTOPT, THREADID, MARS; then the terminator
        byte[][] opts = [[11, 0, 12, 0x38, 0, 0], [2], [0], [], [0]];
        int off = opts.Length * 5 + 1;
        for (int i = 0; i < opts.Length; i++)
        {
            W1(i); W1(off >> 8); W1(off); W1(opts[i].Length >> 8); W1(opts[i].Length);
            off += opts[i].Length;
        }
        W1(0xFF);
        foreach (var op in opts) o.Write(op);
    }

    void Login(byte[] m)
    {
        // Only the database name decides the login: the user name and password are never checked
        // here, while SQL Server rejects a login whose credentials it does not accept.
        int ib = BitConverter.ToUInt16(m, 68), cch = BitConverter.ToUInt16(m, 70);
        string name = cch > 0 ? Encoding.Unicode.GetString(m, ib, cch * 2) : "master";
        try
        {
            Open(name);
        }
        catch (SqlError e)
        {
            Msg(0xAA, e.Number, 11, e.Message);
            Msg(0xAA, 18456, 14, "Login failed for user '" + User(m) + "'.");
            Done(0xFD, 0x02, 0);
            return;
        }
        loginDb = cur;
        Env(1, cur, "master");
        Msg(0xAB, 5701, 0, $"Changed database context to '{cur}'.");
        EnvBytes(7, Collation, []);
        const string prog = "Microsoft SQL Server";
        W1(0xAD); W2(1 + 4 + 1 + 2 * prog.Length + 4); W1(1);
        o.Write([0x74, 0, 0, 4]); WB(prog); o.Write([11, 0, 12, 0x38]);
        // The packet size is announced as 4096 whatever the login asked for, and Send cuts replies
        // to match; SQL Server grants the size the client requests within its limits.
        Env(4, "4096", "4096");
        Done(0xFD, 0, 0);
    }

    /// <summary>Makes a database from a T-SQL script, as a setup would with sqlcmd.</summary>
    public void Create(string name, string script)
    {
        Open("master");
        Execute("create database " + name);
        Open(name);
        foreach (var node in new Parser(Tsql.Lex(script)).All()) Run(node);
        db.Dispose();
    }

    static string User(byte[] m) => Encoding.Unicode.GetString(m, BitConverter.ToUInt16(m, 40), BitConverter.ToUInt16(m, 42) * 2);

    void Reset(bool endTran)
    {
        if (endTran && inTran) EndTran(false, false);
        if (cur != loginDb) Open(loginDb);
        EnvBytes(18, [], []);
    }

    void Batch(byte[] m)
    {
        int p = BitConverter.ToInt32(m, 0);
        inProc = false;
        prms = [];
        Execute(Encoding.Unicode.GetString(m, p, m.Length - p));
    }

    void Rpc(byte[] m)
    {
        int p = BitConverter.ToInt32(m, 0);
        int len = BitConverter.ToUInt16(m, p);
        p += 2;
        string proc = "sp_executesql";
        if (len == 0xFFFF) { if (BitConverter.ToUInt16(m, p) != 10) proc = "#" + BitConverter.ToUInt16(m, p); p += 2; }
        else { proc = Encoding.Unicode.GetString(m, p, len * 2); p += len * 2; }
        p += 2;
        var args = new List<(string, object)>();
        inProc = true;
        try
        {
            while (p < m.Length && m[p] is not (0x80 or 0xFF))
            {
                string name = Encoding.Unicode.GetString(m, p + 1, m[p] * 2);
                p += 1 + m[p] * 2 + 1;
                args.Add((name, Value(m, ref p)));
            }
            // Any RPC other than sp_executesql with arguments fails with error 2812, so calling
            // stored procedures by name does not work as on SQL Server, which runs them.
            if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || args.Count == 0)
                throw new SqlError(2812, $"Could not find stored procedure '{proc}'.");
        }
        catch (SqlError e)
        {
            Msg(0xAA, e.Number, 16, e.Message);
            W1(0x79); W4(0);
            Done(0xFE, 0x02, 0);
            return;
        }
        prms = args.Skip(2).Select(a => new SqliteParameter(a.Item1, a.Item2 ?? DBNull.Value)).ToList();
        Execute((string)args[0].Item2);
    }

    /// <summary>Reads one typed RPC parameter value (TYPE_INFO then the value).</summary>
    static object Value(byte[] m, ref int p)
    {
        int t = m[p++];
        switch (t)
        {
            case 0x26:
                {
                    p++;
                    int n = m[p++];
                    p += n;
                    return n == 0 ? null : Fixed(m, p - n, n);
                }
            case 0xA7: case 0xE7:
                {
                    p += 7; // max length, collation
                    int n = BitConverter.ToUInt16(m, p);
                    p += 2;
                    if (n == 0xFFFF) return null;
                    var data = m[p..(p + n)];
                    p += n;
                    // A varchar value is read as Latin-1 whatever its collation says, where SQL
                    // Server uses the collation's code page.
                    return t == 0xE7 ? Encoding.Unicode.GetString(data) : Encoding.Latin1.GetString(data);
                }
            // Only parameters of the three types handled above are read; any other type, such as
            // datetime or decimal, fails the whole call with 8016, where SQL Server would accept
            // it.
            default: throw new SqlError(8016, $"The incoming tabular data stream (TDS) remote procedure call (RPC) protocol stream is incorrect: type 0x{t:X2} is not supported here.");
        }
    }

    static object Fixed(byte[] m, int p, int n) => n switch
    {
        1 => (long)m[p],
        2 => (long)BitConverter.ToInt16(m, p),
        4 => (long)BitConverter.ToInt32(m, p),
        _ => BitConverter.ToInt64(m, p),
    };

    void Tm(byte[] m)
    {
        int p = BitConverter.ToInt32(m, 0);
        try
        {
            switch (BitConverter.ToUInt16(m, p))
            {
                case 5: BeginTran(); break;
                case 7: EndTran(true, true); break;
                case 8: EndTran(false, true); break;
            }
            Done(0xFD, 0, 0);
        }
        catch (Exception e)
        {
            var (num, text) = Tsql.MapError(e);
            Msg(0xAA, num, 16, text);
            Done(0xFD, 0x02, 0);
        }
    }

    void BeginTran()
    {
        // A begin while a transaction is open is ignored and keeps no nesting count, unlike SQL
        // Server, where it raises @@TRANCOUNT and needs a matching commit.
        if (inTran) return;
        SyncAttached();
        inTran = true; // SQLite's write transaction starts at the first statement that writes (see Statement)
        EnvBytes(8, BitConverter.GetBytes(++tranId), []);
    }

    void EndTran(bool commit, bool tell)
    {
        if (!inTran)
        {
            if (tell) throw new SqlError(3902, $"The {(commit ? "COMMIT" : "ROLLBACK")} TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            return;
        }
        inTran = false;
        if (!Autocommit) Sql(commit ? "COMMIT" : "ROLLBACK");
        if (tell) EnvBytes(commit ? 9 : 10, [], BitConverter.GetBytes(tranId));
    }

    bool Autocommit => db.Handle.IsInvalid || SQLitePCL.raw.sqlite3_get_autocommit(db.Handle) != 0;

    /// <summary>Runs a batch of T-SQL and writes its results, row counts and any error.</summary>
    void Execute(string text)
    {
        if (Trace) Console.Error.WriteLine($"[{cur}] {text}" + string.Concat(prms.Select(x => $" {x.ParameterName}={x.Value}")));
        int doneTok = inProc ? 0xFF : 0xFD;
        try
        {
            SyncAttached();
            foreach (var node in new Parser(Tsql.Lex(text)).All()) Run(node);
            if (inProc) { W1(0x79); W4(0); }
            Done(inProc ? 0xFE : 0xFD, 0, 0);
        }
        catch (Exception e)
        {
            var (num, msg) = Tsql.MapError(e);
            if (Trace || num == 50000) Console.Error.WriteLine($"  error {num}: {msg}");
            Msg(0xAA, num, 16, msg);
            if (inProc) { Done(doneTok, 0x03, 0); W1(0x79); W4(0); }
            Done(inProc ? 0xFE : 0xFD, 0x02, 0);
        }
    }

    /// <summary>Runs rewritten SQLite text and writes a result set or a row count.</summary>
    void Query(string sql, bool counted)
    {
        if (Trace) Console.Error.WriteLine("  -> " + sql);
        using var cmd = db.CreateCommand();
        cmd.CommandText = sql;
        foreach (var p in prms) cmd.Parameters.Add(new SqliteParameter(p.ParameterName, p.Value));
        using var r = cmd.ExecuteReader();
        int token = inProc ? 0xFF : 0xFD;
        if (r.FieldCount == 0)
        {
            Done(token, counted ? 0x11 : 0x01, counted ? Math.Max(0, r.RecordsAffected) : 0);
            return;
        }
        var rows = new List<object[]>();
        var decl = new string[r.FieldCount];
        for (int i = 0; i < decl.Length; i++) decl[i] = DeclType(r, i);
        while (r.Read())
        {
            var row = new object[r.FieldCount];
            r.GetValues(row);
            if (rows.Count == 0)
                for (int i = 0; i < decl.Length; i++) decl[i] = Tsql.Kind(decl[i]) != null ? decl[i] : DeclType(r, i);
            rows.Add(row);
        }
        // A result column whose name holds a space or a parenthesis is sent unnamed, so an alias
        // such as [a b] is lost, which SQL Server would keep.
        var cols = Enumerable.Range(0, r.FieldCount).Select(i => Column.Make(Regex.IsMatch(r.GetName(i), @"[( ]") ? "" : r.GetName(i), decl[i], rows, i)).ToArray();
        W1(0x81); W2(cols.Length);
        foreach (var c in cols)
        {
            W4(0); W2(1); W1(c.Tds);
            switch (c.Tds)
            {
                case 0xE7: W2(c.Max ? 0xFFFF : 8000); o.Write(Collation); break;
                case 0xA5: W2(c.Max ? 0xFFFF : 8000); break;
                default: W1(c.Size); break;
            }
            WB(c.Name);
        }
        foreach (var row in rows)
        {
            W1(0xD1);
            for (int i = 0; i < cols.Length; i++) WriteValue(cols[i], row[i]);
        }
        Done(token, 0x11, rows.Count);
    }

    static string DeclType(SqliteDataReader r, int i)
    {
        try { return r.GetDataTypeName(i); } catch (InvalidOperationException) { return null; }
    }

    void WriteValue(Column c, object v)
    {
        v = c.Convert(v);
        if (c.Tds is 0xE7 or 0xA5)
        {
            byte[] b = v == null ? null : v as byte[] ?? Encoding.Unicode.GetBytes((string)v);
            if (!c.Max) { W2(b == null ? 0xFFFF : b.Length); if (b != null) o.Write(b); return; }
            if (b == null) { W8(-1); return; }
            W8(b.Length);
            if (b.Length > 0) { W4(b.Length); o.Write(b); }
            W4(0);
            return;
        }
        if (v == null) { W1(0); return; }
        W1(c.Size);
        switch (v)
        {
            case long l when c.Size == 8: W8(l); break;
            case long l when c.Size == 4: W4((int)l); break;
            case long l: W1((int)l); break;
            case double d: o.Write(BitConverter.GetBytes(d)); break;
            case Guid g: o.Write(g.ToByteArray()); break;
            case DateTime t:
                W4((t.Date - new DateTime(1900, 1, 1)).Days);
                W4((int)Math.Round(t.TimeOfDay.TotalMilliseconds * 0.3));
                break;
        }
    }
}

/// <summary>A result column: its TDS type, chosen from the declared SQLite type or from the values.</summary>
public class Column
{
    public string Name;
    public byte Tds, Size;
    public bool Max;
    string kind;

    public static Column Make(string name, string decl, List<object[]> rows, int i)
    {
        string kind = Tsql.Kind(decl);
        var vals = rows.Select(r => r[i]).Where(v => v is not DBNull).ToList();
        // Types come from SQLite's declared type or, failing that, the returned values, not from a
        // table definition, so the same query can report int, bigint or nvarchar as its rows
        // change.
        if (kind == null)
            kind = vals.Count == 0 || vals.Any(v => v is string) ? "str" : vals.Any(v => v is byte[]) ? "bin"
                : vals.Any(v => v is double) ? "float" : vals.All(v => (long)v is >= int.MinValue and <= int.MaxValue) ? "int" : "bigint";
        if (kind == "int" && vals.Any(v => v is long l && l is < int.MinValue or > int.MaxValue)) kind = "bigint";
        var c = new Column { Name = name, kind = kind };
        if (kind is not ("str" or "bin") && vals.Any(v => c.Try(v) == null)) c.kind = kind = "str";
        (c.Tds, c.Size) = kind switch
        {
            "int" => ((byte)0x26, (byte)4), "bigint" => ((byte)0x26, (byte)8), "bit" => ((byte)0x68, (byte)1),
            "float" => ((byte)0x6D, (byte)8), "datetime" => ((byte)0x6F, (byte)8), "guid" => ((byte)0x24, (byte)16),
            "bin" => ((byte)0xA5, (byte)0), _ => ((byte)0xE7, (byte)0),
        };
        c.Max = kind == "bin" ? vals.Any(v => v is byte[] b && b.Length > 8000) : kind == "str" && vals.Any(v => Text(v).Length > 4000);
        return c;
    }

    static string Text(object v) => v switch { byte[] b => System.Convert.ToHexString(b), double d => d.ToString("R", System.Globalization.CultureInfo.InvariantCulture), _ => v.ToString() };

    object Try(object v)
    {
        try { return Tsql.Convert(v, kind); } catch (SqlError) { return null; }
    }

    public object Convert(object v) => v is DBNull or null ? null : kind switch
    {
        "str" => Text(v),
        "bin" => v as byte[] ?? System.Text.Encoding.UTF8.GetBytes(v.ToString()),
        "datetime" => DateTime.Parse((string)Tsql.Convert(v, kind), System.Globalization.CultureInfo.InvariantCulture),
        "guid" => Guid.Parse((string)Tsql.Convert(v, kind)),
        _ => Tsql.Convert(v, kind),
    };
}
