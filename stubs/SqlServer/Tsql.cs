// Stand-in for Microsoft SQL Server: the T-SQL side. Splits a batch into statements (IF/BEGIN/END
// included), rewrites the T-SQL forms the web module uses that SQLite lacks, runs them, and gives
// SQLite's errors the numbers and texts SQL Server uses.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

public enum K { Word, Id, Str, Num, Sym }

/// <summary>A token; Id is a [bracketed] or "quoted" name, Str a string literal's value.</summary>
public record Tok(K Kind, string Text)
{
    public bool Is(string w) => Kind == K.Word && Text.Equals(w, StringComparison.OrdinalIgnoreCase);
    public bool IsSym(string s) => Kind == K.Sym && Text == s;
    public bool IsName => Kind is K.Word or K.Id;
    public override string ToString() => Kind switch
    {
        K.Id => "\"" + Text.Replace("\"", "\"\"") + "\"",
        K.Str => "'" + Text.Replace("'", "''") + "'",
        _ => Text,
    };
}

public abstract record Node;
public record Simple(List<Tok> T) : Node;
public record If(List<Tok> Cond, Node Then, Node Else) : Node;
public record Block(List<Node> Body) : Node;

/// <summary>Splits tokens into statements; T-SQL needs no ';' between them.</summary>
public class Parser(List<Tok> t)
{
    static readonly HashSet<string> Starts = new(StringComparer.OrdinalIgnoreCase)
    { "select", "insert", "update", "delete", "create", "drop", "alter", "if", "begin", "end", "else" };
    int p;

    public List<Node> All()
    {
        var list = new List<Node>();
        while (Skip()) list.Add(Stmt());
        return list;
    }

    bool Skip()
    {
        while (p < t.Count && t[p].IsSym(";")) p++;
        return p < t.Count;
    }

    Node Stmt()
    {
        if (t[p].Is("if"))
        {
            p++;
            var cond = Collect(true);
            if (!Skip()) throw new SqlError(102, "Incorrect syntax near 'IF'.");
            var then = Stmt();
            int save = p;
            if (Skip() && t[p].Is("else")) { p++; Skip(); return new If(cond, then, Stmt()); }
            p = save;
            return new If(cond, then, null);
        }
        if (t[p].Is("begin"))
        {
            p++;
            var body = new List<Node>();
            while (Skip() && !t[p].Is("end")) body.Add(Stmt());
            p++;
            return new Block(body);
        }
        return new Simple(Collect(false));
    }

    List<Tok> Collect(bool cond)
    {
        var r = new List<Tok>();
        int depth = 0, cases = 0;
        for (; p < t.Count; p++)
        {
            var k = t[p];
            if (depth == 0 && cases == 0)
            {
                if (k.IsSym(";")) break;
                if (k.Kind == K.Word && Starts.Contains(k.Text) && (cond || r.Count > 0 && Boundary(r, k))) break;
            }
            if (k.IsSym("(")) depth++;
            else if (k.IsSym(")")) depth--;
            else if (k.Is("case")) cases++;
            else if (k.Is("end") && cases > 0) cases--;
            r.Add(k);
        }
        return r;
    }

    bool Boundary(List<Tok> r, Tok k)
    {
        var prev = r[^1];
        switch (k.Text.ToLowerInvariant())
        {
            case "select":
                if (prev.Is("union") || prev.Is("all") || prev.Is("as") || prev.Is("except") || prev.Is("intersect")) return false;
                return !(r[0].Is("insert") && !r.Any(x => x.Is("values") || x.Is("select")));
            case "drop": return !(p + 1 < t.Count && t[p + 1].Is("column"));
            case "update": case "delete": return !prev.Is("on");
            default: return true;
        }
    }
}

public static class Tsql
{
    public static List<Tok> Lex(string s)
    {
        var t = new List<Tok>();
        int i = 0, n = s.Length;
        while (i < n)
        {
            char c = s[i];
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; continue; }
            if (c == '/' && i + 1 < n && s[i + 1] == '*') { int e = s.IndexOf("*/", i + 2, StringComparison.Ordinal); i = e < 0 ? n : e + 2; continue; }
            if (c is 'N' or 'n' && i + 1 < n && s[i + 1] == '\'') { i++; c = '\''; }
            if (c is '\'' or '[' or '"')
            {
                char close = c == '[' ? ']' : c;
                var sb = new StringBuilder();
                for (i++; i < n; i++)
                {
                    if (s[i] == close)
                    {
                        if (i + 1 < n && s[i + 1] == close) { sb.Append(close); i++; continue; }
                        i++;
                        break;
                    }
                    sb.Append(s[i]);
                }
                t.Add(new(c == '\'' ? K.Str : K.Id, sb.ToString()));
                continue;
            }
            int b = i;
            if (char.IsDigit(c) || c == '.' && i + 1 < n && char.IsDigit(s[i + 1]))
            {
                while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '.' || (s[i] is '+' or '-' && s[i - 1] is 'e' or 'E' && !s[b..i].Contains('x')))) i++;
                t.Add(new(K.Num, s[b..i]));
                continue;
            }
            if (char.IsLetter(c) || c is '_' or '@' or '#')
            {
                while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] is '_' or '@' or '#' or '$')) i++;
                t.Add(new(K.Word, s[b..i]));
                continue;
            }
            string two = i + 1 < n ? s.Substring(i, 2) : "";
            if (two is "<=" or ">=" or "<>" or "!=" or "||" or "!<" or "!>") { t.Add(new(K.Sym, two)); i += 2; continue; }
            t.Add(new(K.Sym, c.ToString()));
            i++;
        }
        return t;
    }

    public static string Join(IEnumerable<Tok> t) => string.Join(" ", t);

    /// <summary>
    /// Times keep whole milliseconds here, while SQL Server's datetime rounds to .000, .003 or .007
    /// of a second.
    /// </summary>
    public static string Format(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);

    /// <summary>The value kind of a declared column type; null where SQLite gave no useful type.</summary>
    public static string Kind(string decl)
    {
        string d = (decl ?? "").Split('(')[0].Trim().ToLowerInvariant();
        if (d.Contains("char") || d.Contains("text") && d != "text" || d is "xml" or "sysname") return "str";
        return d switch
        {
            "int" or "smallint" or "tinyint" => "int",
            "bigint" => "bigint",
            "bit" => "bit",
            "float" or "real" or "double" or "decimal" or "numeric" or "money" or "smallmoney" => "float",
            "datetime" or "smalldatetime" or "date" or "datetime2" => "datetime",
            "uniqueidentifier" => "guid",
            "image" or "varbinary" or "binary" => "bin",
            _ => null,
        };
    }

    /// <summary>Converts a value to a column kind the way SQL Server's implicit conversion does.</summary>
    public static object Convert(object v, string kind)
    {
        if (v is null or DBNull) return null;
        var inv = CultureInfo.InvariantCulture;
        string s = v is string x ? x.Trim() : null;
        string src = v is string ? "nvarchar" : v is double ? "float" : "int";
        switch (kind)
        {
            // No range check is made: int, smallint and tinyint take any 64-bit value here, where
            // SQL Server fails with an overflow error for a value outside the target type's range.
            case "int": case "bigint": case "bit":
                if (s != null && kind == "bit" && bool.TryParse(s, out var bo)) return bo ? 1L : 0L;
                long l;
                if (v is long ll) l = ll;
                else if (v is double d) l = (long)Math.Truncate(d);
                else if (s == "") l = 0;
                else if (!long.TryParse(s, NumberStyles.AllowLeadingSign, inv, out l))
                    throw new SqlError(245, $"Conversion failed when converting the {src} value '{v}' to data type {(kind == "bigint" ? "bigint" : kind)}.");
                return kind == "bit" ? (l != 0 ? 1L : 0L) : l;
            case "float":
                if (v is long or double) return System.Convert.ToDouble(v, inv);
                if (s == "") return 0.0;
                if (double.TryParse(s, NumberStyles.Float, inv, out var f)) return f;
                throw new SqlError(8114, $"Error converting data type {src} to float.");
            case "datetime":
                if (s == null) return Format(new DateTime(1900, 1, 1).AddDays(System.Convert.ToDouble(v, inv)));
                if (s == "") return "1900-01-01 00:00:00.000";
                if (DateTime.TryParse(s, inv, DateTimeStyles.AllowWhiteSpaces, out var dt))
                {
                    if (dt.Year < 1753) throw new SqlError(242, $"The conversion of a {src} data type to a datetime data type resulted in an out-of-range value.");
                    return Format(dt);
                }
                throw new SqlError(241, "Syntax error converting datetime from character string.");
            case "guid":
                if (v is byte[] g && g.Length == 16) return new Guid(g).ToString().ToUpperInvariant();
                if (Guid.TryParse(s, out var gu)) return gu.ToString().ToUpperInvariant();
                throw new SqlError(8169, "Conversion failed when converting from a character string to uniqueidentifier.");
            case "bin": return v as byte[] ?? Encoding.Unicode.GetBytes(v.ToString());
            default: return v is double d2 ? d2.ToString("R", inv) : v is byte[] ? v : v.ToString();
        }
    }

    public static void Functions(SqliteConnection c)
    {
        // GETDATE and NEWID give text here, not SQL Server's datetime and uniqueidentifier values.
        c.CreateFunction("getdate", () => Format(DateTime.Now));
        c.CreateFunction("newid", () => Guid.NewGuid().ToString().ToUpperInvariant());
        // T-SQL CONVERT(type, value)
        c.CreateFunction("convert", (string t, object v) => Convert(v, Kind(t) ?? "str"), true);
    }

    /// <summary>SQL Server's error number and text for an error from SQLite or from the rewriting.</summary>
    public static (int, string) MapError(Exception e)
    {
        if (e is SqlError se) return (se.Number, se.Message);
        string m = e is SqliteException ? Regex.Replace(e.Message, @"^SQLite Error \d+: '(.*)'\.$", "$1", RegexOptions.Singleline) : e.Message;
        Match x;
        if ((x = Regex.Match(m, @"no such table: (?:\w+\.)?(.+)")).Success) return (208, $"Invalid object name '{x.Groups[1].Value}'.");
        if ((x = Regex.Match(m, @"(?:no such column: |has no column named )""?([^""]+)""?")).Success) return (207, $"Invalid column name '{x.Groups[1].Value.Split('.')[^1]}'.");
        // Every UNIQUE failure is reported as a primary key violation named PK_ plus the table,
        // whereas SQL Server names the constraint that failed, says UNIQUE KEY for a unique
        // constraint and uses error 2601 for a unique index.
        if ((x = Regex.Match(m, @"UNIQUE constraint failed: (\w+)\.")).Success) return (2627, $"Violation of PRIMARY KEY constraint 'PK_{x.Groups[1].Value}'. Cannot insert duplicate key in object 'dbo.{x.Groups[1].Value}'.");
        if ((x = Regex.Match(m, @"(?:table|view|index) ""?([^"" ]+)""? already exists")).Success) return (2714, $"There is already an object named '{x.Groups[1].Value}' in the database.");
        if ((x = Regex.Match(m, @"near ""(.*)"": syntax error")).Success) return (102, $"Incorrect syntax near '{x.Groups[1].Value}'.");
        if (m.Contains("database is locked")) return (1222, "Lock request time out period exceeded.");
        // Any other error keeps SQLite's text under number 50000, rather than a SQL Server error
        // number.
        return (50000, m);
    }
}

public partial class Session
{
    readonly HashSet<string> attached = new(StringComparer.OrdinalIgnoreCase);

    string DbPath(string name) => Path.Combine(dir, name.ToLowerInvariant() + ".db");

    void Open(string name)
    {
        if (!Regex.IsMatch(name, @"^\w+$") || !name.Equals("master", StringComparison.OrdinalIgnoreCase) && !File.Exists(DbPath(name)))
            throw new SqlError(4060, $"Cannot open database \"{name}\" requested by the login. The login failed.");
        if (inTran) EndTran(false, false);
        db?.Dispose();
        attached.Clear();
        db = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = DbPath(name), Pooling = false, DefaultTimeout = 60 }.ToString());
        db.Open();
        Tsql.Functions(db);
        Sql("PRAGMA journal_mode=WAL");
        cur = name.ToLowerInvariant();
    }

    void Sql(string sql)
    {
        using var c = db.CreateCommand();
        c.CommandText = sql;
        c.ExecuteNonQuery();
    }

    object Scalar(string sql)
    {
        using var c = db.CreateCommand();
        c.CommandText = sql;
        foreach (var p in prms) c.Parameters.Add(new SqliteParameter(p.ParameterName, p.Value));
        return c.ExecuteScalar();
    }

    IEnumerable<string> Databases() => Directory.GetFiles(dir, "*.db").Where(f => f.EndsWith(".db")).Select(f => Path.GetFileNameWithoutExtension(f).ToLowerInvariant()).Order();

    /// <summary>Attaches every other database file, so that db.dbo.table can name it (SQLite cannot attach inside a transaction).</summary>
    void SyncAttached()
    {
        if (inTran) return;
        foreach (var name in Databases())
            if (name != cur && !attached.Contains(name) && Regex.IsMatch(name, @"^\w+$"))
            {
                Sql($"ATTACH DATABASE '{DbPath(name).Replace("'", "''")}' AS \"{name}\"");
                Sql($"PRAGMA \"{name}\".journal_mode=WAL");
                attached.Add(name);
            }
    }

    void Run(Node n)
    {
        switch (n)
        {
            case Block b: foreach (var x in b.Body) Run(x); break;
            case If f:
                if (System.Convert.ToInt64(Scalar("SELECT CASE WHEN " + Tsql.Join(General(f.Cond)) + " THEN 1 ELSE 0 END")) == 1) Run(f.Then);
                else if (f.Else != null) Run(f.Else);
                break;
            case Simple s: Statement(s.T); break;
        }
    }

    void Statement(List<Tok> t)
    {
        int token = inProc ? 0xFF : 0xFD;
        string w = t[0].Text.ToLowerInvariant(), w2 = t.Count > 1 ? t[1].Text.ToLowerInvariant() : "";
        switch (w)
        {
            case "end": case "else": throw new SqlError(156, $"Incorrect syntax near the keyword '{w.ToUpperInvariant()}'.");
            case "create" when w2 == "database":
                // The new database's name is lowercased, and the sysdatabases list and the current
                // name use lowercase too, whereas SQL Server keeps a database name's case as
                // created.
                string name = t[2].Text.ToLowerInvariant();
                if (!Regex.IsMatch(name, @"^\w+$")) throw new SqlError(102, $"Incorrect syntax near '{name}'.");
                if (File.Exists(DbPath(name)) || name == "master") throw new SqlError(1801, $"Database '{name}' already exists. Choose a different database name.");
                using (var c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = DbPath(name), Pooling = false }.ToString()))
                {
                    c.Open();
                    using var cmd = c.CreateCommand();
                    cmd.CommandText = "PRAGMA journal_mode=WAL";
                    cmd.ExecuteNonQuery();
                }
                SyncAttached();
                Done(token, 0x01, 0);
                return;
            case "insert":
                if (!t[1].Is("into")) t.Insert(1, new Tok(K.Word, "INTO"));
                Literals(t, 2);
                break;
            case "delete":
                if (!t[1].Is("from")) t.Insert(1, new Tok(K.Word, "FROM"));
                break;
            case "update": Literals(t, 1); break;
            case "select": t = Select(t); break;
            case "create" when w2 == "table": t = CreateTable(t); break;
            case "alter" when w2 == "table":
                int a = Name(t, 2).Next;
                if (a < t.Count && t[a].Is("add") && !t[a + 1].Is("column")) t = [.. t[..(a + 1)], new Tok(K.Word, "COLUMN"), .. ColDef(t[(a + 1)..])];
                break;
        }
        // reads before a transaction's first write see committed data, as under READ COMMITTED
        if (inTran && !t[0].Is("select") && Autocommit) Sql("BEGIN IMMEDIATE");
        Query(Tsql.Join(General(t)), w is "insert" or "update" or "delete" or "select");
    }

    /// <summary>Reads a possibly qualified name at i: db.dbo.name, db..name, dbo.name or name.</summary>
    (string Db, string Name, int Next) Name(List<Tok> t, int i)
    {
        var parts = new List<string> { t[i].Text };
        int j = i + 1;
        while (j + 1 < t.Count && t[j].IsSym("."))
        {
            if (t[j + 1].IsSym(".")) { parts.Add(""); j++; continue; }
            if (!t[j + 1].IsName) break;
            parts.Add(t[j + 1].Text);
            j += 2;
        }
        if (parts.Count == 1) return (null, parts[0], j);
        if (parts.Count == 2) return parts[0].Equals("dbo", StringComparison.OrdinalIgnoreCase) ? (null, parts[1], j) : (null, null, i + 1);
        string dbn = parts[^3].ToLowerInvariant();
        return (dbn == cur ? null : dbn, parts[^1], j);
    }

    static List<Tok> TableRef(string dbn, string name) => dbn == null ? [new Tok(K.Id, name)] : [new Tok(K.Id, dbn), new Tok(K.Sym, "."), new Tok(K.Id, name)];

    /// <summary>The rewrites every statement gets: names, system tables and T-SQL functions.</summary>
    List<Tok> General(List<Tok> t)
    {
        var r = new List<Tok>();
        bool view = t.Count > 1 && t[0].Is("create") && t[1].Is("view");
        for (int i = 0; i < t.Count; i++)
        {
            var k = t[i];
            bool call = i + 1 < t.Count && t[i + 1].IsSym("(");
            if (k.IsName && !(i > 0 && t[i - 1].IsSym(".")) && (!call || i > 0 && (t[i - 1].Is("into") || t[i - 1].Is("table"))))
            {
                var (dbn, name, next) = Name(t, i);
                // SQLite looks an unqualified name up in every attached database; SQL Server only in the current one
                bool table = i > 0 && new[] { "from", "join", "into", "update", "table" }.Any(t[i - 1].Is) || next > i + 1;
                if (name != null && (table || k.Kind == K.Id || SysTable(name) != null))
                {
                    string sys = k.Is("master") && name.Equals("sysdatabases", StringComparison.OrdinalIgnoreCase)
                        ? "(SELECT " + string.Join(" UNION ALL SELECT ", Databases().Select((d, n) => $"'{d}' COLLATE NOCASE AS name, {n + 1} AS dbid")) + ")"
                        : SysTable(name)?.Replace("$S.", dbn == null ? "" : $"\"{dbn}\".").Replace("'$S'", dbn == null ? "'main'" : $"'{dbn}'");
                    r.AddRange(sys != null ? [new Tok(K.Sym, sys)] : TableRef(dbn ?? (table && !view ? "main" : null), name));
                    i = next - 1;
                    continue;
                }
            }
            if (k.Kind == K.Word && call)
            {
                int close = Close(t, i + 1);
                var args = Split(t, i + 2, close);
                switch (k.Text.ToLowerInvariant())
                {
                    case "isnull": r.Add(new Tok(K.Word, "ifnull")); continue;
                    case "convert" when args.Count >= 2 && args[0].Count > 0:
                        r.Add(k); r.Add(t[i + 1]);
                        r.Add(new Tok(K.Str, string.Concat(args[0].Select(x => x.Text))));
                        i += 1 + args[0].Count;
                        continue;
                    case "object_id" when args.Count == 1 && args[0].Count == 1 && (args[0][0].Kind == K.Str || args[0][0].Text.StartsWith('@')):
                        // the name as a string or as a parameter's value
                        var parts = Tsql.Lex(args[0][0].Kind == K.Str ? args[0][0].Text : System.Convert.ToString(prms.FirstOrDefault(x => x.ParameterName.Equals(args[0][0].Text, StringComparison.OrdinalIgnoreCase))?.Value));
                        var (odb, oname, _) = Name(parts, 0);
                        // OBJECT_ID here finds only tables and views and returns their
                        // sqlite_master rowid, not a SQL Server object id; procedures and other
                        // objects give NULL.
                        r.Add(new Tok(K.Sym, $"(SELECT rowid FROM {(odb == null ? "" : $"\"{odb}\".")}sqlite_master WHERE type IN ('table','view') AND name = '{oname?.Replace("'", "''")}' COLLATE NOCASE)"));
                        i = close;
                        continue;
                    case "objectproperty" when args.Count == 2 && args[1].Count == 1:
                        // Only IsUserTable and IsView are known; any other property matches no row
                        // type and gives 0, where SQL Server answers it or gives NULL.
                        string type = args[1][0].Text.ToLowerInvariant() switch { "isusertable" => "table", "isview" => "view", _ => "?" };
                        r.Add(new Tok(K.Sym, $"(SELECT count(*) FROM sqlite_master WHERE rowid = ({Tsql.Join(General(args[0]))}) AND type = '{type}')"));
                        i = close;
                        continue;
                }
            }
            // '+' beside a string literal always becomes concatenation, so '1' + 2 gives '12'
            // here, whereas SQL Server converts the string to a number and gives 3.
            if (k.IsSym("+") && (r.Count > 0 && r[^1].Kind == K.Str || i + 1 < t.Count && t[i + 1].Kind == K.Str))
            {
                r.Add(new Tok(K.Sym, "||"));
                continue;
            }
            r.Add(k);
        }
        return r;
    }

    /// <summary>
    /// In sysobjects, id is the sqlite_master rowid and uid is fixed at 0, where SQL Server gives
    /// dbo-owned objects uid 1; in syscolumns, xtype holds the declared type name as text rather
    /// than SQL Server's numeric type id.
    /// </summary>
    static string SysTable(string name) => name.ToLowerInvariant() switch
    {
        "sysobjects" => "(SELECT rowid AS id, name COLLATE NOCASE AS name, CASE type WHEN 'table' THEN 'U' WHEN 'view' THEN 'V' ELSE 'TR' END AS type, "
            + "CASE type WHEN 'table' THEN 'U' WHEN 'view' THEN 'V' ELSE 'TR' END AS xtype, 0 AS uid, 0 AS parent_obj FROM $S.sqlite_master WHERE type IN ('table','view') AND name NOT LIKE 'sqlite%')",
        "syscolumns" => "(SELECT m.rowid AS id, c.name COLLATE NOCASE AS name, c.cid + 1 AS colid, c.type AS xtype FROM $S.sqlite_master m JOIN pragma_table_info(m.name, '$S') c "
            + "WHERE m.type IN ('table','view'))",
        _ => null,
    };

    static int Close(List<Tok> t, int open)
    {
        int depth = 0;
        for (int i = open; i < t.Count; i++)
        {
            if (t[i].IsSym("(")) depth++;
            else if (t[i].IsSym(")") && --depth == 0) return i;
        }
        throw new SqlError(102, "Incorrect syntax near '('.");
    }

    /// <summary>The comma-separated parts of t[from..to) at depth 0.</summary>
    static List<List<Tok>> Split(List<Tok> t, int from, int to)
    {
        var parts = new List<List<Tok>> { new() };
        int depth = 0;
        for (int i = from; i < to; i++)
        {
            if (t[i].IsSym("(")) depth++;
            else if (t[i].IsSym(")")) depth--;
            if (depth == 0 && t[i].IsSym(",")) parts.Add([]);
            else parts[^1].Add(t[i]);
        }
        return parts;
    }

    /// <summary>SELECT ... INTO target FROM ... becomes CREATE TABLE target AS SELECT ...</summary>
    static List<Tok> Select(List<Tok> t)
    {
        int depth = 0;
        for (int i = 1; i < t.Count; i++)
        {
            if (t[i].IsSym("(")) depth++;
            else if (t[i].IsSym(")")) depth--;
            else if (depth == 0 && t[i].Is("into"))
            {
                int from = t.FindIndex(i, x => x.Is("from"));
                if (from < 0) from = t.Count;
                t = [new Tok(K.Word, "CREATE"), new Tok(K.Word, "TABLE"), .. t[(i + 1)..from], new Tok(K.Word, "AS"), .. t[..i], .. t[from..]];
                break;
            }
        }
        return t;
    }

    /// <summary>CREATE TABLE: plain type names, NOCASE text like SQL Server's default collation, no trailing comma or ON [PRIMARY].</summary>
    List<Tok> CreateTable(List<Tok> t)
    {
        int open = Name(t, 2).Next;
        if (open >= t.Count || !t[open].IsSym("(")) return t;
        int close = Close(t, open);
        var defs = Split(t, open + 1, close).Where(d => d.Count > 0)
            .Select(d => d[0].Is("primary") ? d : ColDef(d));
        var r = t[..(open + 1)];
        foreach (var d in defs) { if (r.Count > open + 1) r.Add(new Tok(K.Sym, ",")); r.AddRange(d); }
        r.Add(new Tok(K.Sym, ")"));
        return r;
    }

    static List<Tok> ColDef(List<Tok> d)
    {
        if (d.Count < 2) return d;
        var r = new List<Tok> { d[0], new(K.Word, d[1].Text) };
        int i = 2;
        if (i < d.Count && d[i].IsSym("("))
        {
            int c = Close(d, i);
            if (!d[i + 1].Is("max")) r.AddRange(d[i..(c + 1)]);
            i = c + 1;
        }
        // SQLite's NOCASE folds only ASCII letters, so unlike SQL Server's default
        // case-insensitive collation, non-ASCII letters still compare by case here.
        if (Tsql.Kind(d[1].Text) is "str" or "guid" || d[1].Text.Equals("text", StringComparison.OrdinalIgnoreCase)) r.Add(new Tok(K.Word, "COLLATE NOCASE"));
        for (; i < d.Count; i++)
        {
            if (d[i].Is("default") && i + 2 < d.Count && d[i + 1].Kind == K.Word && d[i + 2].IsSym("("))
            {
                int c = Close(d, i + 2);
                r.AddRange([d[i], new Tok(K.Sym, "("), .. d[(i + 1)..(c + 1)], new Tok(K.Sym, ")")]);
                i = c;
                continue;
            }
            r.Add(d[i]);
        }
        return r;
    }

    /// <summary>
    /// String literals given to typed columns in INSERT ... VALUES and UPDATE ... SET are converted as
    /// SQL Server converts them ('' to 0, 'true' to 1, dates to one form), failing with its errors.
    /// </summary>
    void Literals(List<Tok> t, int at)
    {
        var (dbn, name, i) = Name(t, at);
        if (name == null) return;
        var cols = new List<(string Name, string Kind)>();
        using (var c = db.CreateCommand())
        {
            c.CommandText = "SELECT name, type FROM pragma_table_info(@t, @s)";
            c.Parameters.AddWithValue("@t", name);
            c.Parameters.AddWithValue("@s", dbn ?? "main");
            using var rd = c.ExecuteReader();
            while (rd.Read()) cols.Add((rd.GetString(0), Tsql.Kind(rd.GetString(1))));
        }
        void Fix(string col, int pos)
        {
            var kind = cols.FirstOrDefault(x => x.Name.Equals(col, StringComparison.OrdinalIgnoreCase)).Kind;
            if (kind is null or "str" or "bin" || t[pos].Kind != K.Str) return;
            var v = Tsql.Convert(t[pos].Text, kind);
            t[pos] = v is string s ? new Tok(K.Str, s) : new Tok(K.Num, System.Convert.ToString(v, CultureInfo.InvariantCulture));
        }
        if (t[0].Is("insert"))
        {
            var names = cols.Select(x => x.Name).ToList();
            if (i < t.Count && t[i].IsSym("("))
            {
                int c = Close(t, i);
                names = Split(t, i + 1, c).Select(p => p.Count > 0 ? p[^1].Text : "").ToList();
                i = c + 1;
            }
            if (i >= t.Count || !t[i].Is("values")) return;
            for (i++; i < t.Count && t[i].IsSym("(");)
            {
                int c = Close(t, i), pos = i + 1, n = 0;
                foreach (var p in Split(t, i + 1, c))
                {
                    if (p.Count == 1 && n < names.Count) Fix(names[n], pos);
                    pos += p.Count + 1;
                    n++;
                }
                i = c + 1;
                if (i < t.Count && t[i].IsSym(",")) i++;
            }
            return;
        }
        while (i < t.Count && !t[i].Is("set")) i++;
        int depth = 0;
        for (int j = i + 1; j < t.Count; j++)
        {
            if (t[j].IsSym("(")) depth++;
            else if (t[j].IsSym(")")) depth--;
            else if (depth == 0 && (t[j].Is("where") || t[j].Is("from"))) break;
            else if (depth == 0 && t[j].IsSym("=") && j + 1 < t.Count && (j + 2 == t.Count || t[j + 2].IsSym(",") || t[j + 2].Is("where") || t[j + 2].Is("from")))
                Fix(t[j - 1].Text, j + 1);
        }
    }
}
