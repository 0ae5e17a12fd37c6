// Stand-in for SQL Server: one client connection. Holds the SQLite connection of the current database (temp
// tables live in it, so they are per connection), the variables, SET options and the transaction count, and
// runs T-SQL batches, RPC requests and bulk loads on SQLite, answering through a TdsWriter.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Data.Sqlite;
using SQLitePCL;

namespace SqlServerStandIn
{
    /// <summary>An error that goes back to the client as an ERROR token (SqlClient raises it as SqlException).</summary>
    public sealed class SqlError : Exception
    {
        public int Number; public byte Class, State;
        public SqlError(int number, string message, byte cls = 16, byte state = 1) : base(message) { Number = number; Class = cls; State = state; }
    }

    public sealed partial class Session : IRewriteContext, IDisposable
    {
        readonly Settings settings;
        readonly string loginDatabase;
        public string Database { get; private set; }
        SqliteConnection conn;
        sqlite3 Db => conn.Handle;
        HashSet<string> schemas = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        int tranCount;
        bool noCount, fmtOnly;
        long lastRowCount;
        TdsWriter w;
        int procDepth;
        List<ResultSet> capture;          // INSERT ... EXEC collects result sets here instead of sending them
        string bulkTable;
        internal Scope scope = new Scope();

        internal sealed class Variable { public string Type; public object Value; public bool Table; }
        internal sealed class Scope { public Dictionary<string, Variable> Vars = new Dictionary<string, Variable>(StringComparer.OrdinalIgnoreCase); }

        public Session(Settings settings, string database)
        {
            this.settings = settings;
            loginDatabase = database;
            Open(database);
        }

        #region connection and database files
        void Open(string database)
        {
            conn?.Dispose();
            Database = database;
            var file = FileOf(database);
            attached.Clear();
            conn = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Pooling = false }.ToString());
            conn.Open();
            // A write that meets another connection's lock waits up to 15 seconds and then fails,
            // and Translate reports that as error 1222; SQL Server, by default, waits without
            // limit unless SET LOCK_TIMEOUT is given.
            Exec("PRAGMA busy_timeout=15000");
            Exec("PRAGMA journal_mode=WAL");
            Exec("CREATE TABLE IF NOT EXISTS __standin_procs (name TEXT PRIMARY KEY COLLATE NOCASE, kind TEXT, definition TEXT)");
            Exec("CREATE TABLE IF NOT EXISTS __standin_schemas (name TEXT PRIMARY KEY COLLATE NOCASE)");
            SqlFunctions.Register(conn, this);
            schemas = new HashSet<string>(Query("SELECT name FROM __standin_schemas").Rows.Select(r => (string)r[0]), StringComparer.OrdinalIgnoreCase);
            tranCount = 0;
        }

        public void Reset(TdsWriter writer)
        {
            Open(loginDatabase);
            noCount = fmtOnly = false;
            scope = new Scope();
        }

        public void Dispose() { conn?.Dispose(); }

        void Exec(string sql) { Run(sql, null, out _); }
        ResultSet Query(string sql) => Run(sql, null, out _);

        public bool IsSchema(string name) => schemas.Contains(name) && !name.Equals("dbo", StringComparison.OrdinalIgnoreCase);
        public int TranCount => tranCount;
        public object VariableValue(string name) => scope.Vars.TryGetValue(name, out var v) ? v.Value : null;
        public string VariableType(string name) => scope.Vars.TryGetValue(name, out var v) && !v.Table ? v.Type : null;
        public bool IsTableVariable(string name) => scope.Vars.TryGetValue(name, out var v) && v.Table;

        internal object ObjectId(string name)
        {
            var rs = Query("SELECT " + SqlRewriter.ObjectIdQuery(name, this));
            return rs.Rows[0][0];
        }

        internal object ColumnLength(string table, string column)
        {
            var rs = Run("SELECT type FROM pragma_table_info(@t) WHERE name = @c COLLATE NOCASE", new Dictionary<string, object> { ["@t"] = SqlRewriter.ObjectName(table, this), ["@c"] = column }, out _);
            if (rs == null || rs.Rows.Count == 0) return null;
            var c = FromDecl(rs.Rows[0][0] as string);
            if (c == null) return 8L;
            // Char and varchar columns reach here as NVarChar, so COL_LENGTH gives twice their
            // declared length, and decimal always gives 9; SQL Server gives the declared length
            // for varchar, and 5, 9, 13 or 17 bytes for decimal depending on its precision.
            switch (c.Kind)
            {
                case SqlKind.NVarChar: return c.Length < 0 ? -1L : c.Length * 2L;
                case SqlKind.VarBinary: return c.Length < 0 ? -1L : (long)c.Length;
                case SqlKind.Int: return 4L;
                case SqlKind.SmallInt: return 2L;
                case SqlKind.TinyInt: case SqlKind.Bit: return 1L;
                case SqlKind.Date: return 3L;
                case SqlKind.Decimal: return 9L;
                case SqlKind.Guid: return 16L;
                default: return 8L;
            }
        }

        readonly HashSet<string> attached = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Another database named in a 3-part name is the SQLite file of that name, attached under its name.</summary>
        public string DatabaseSchema(string database)
        {
            // tempdb, master, model and msdb are never attached, so a three-part name in one of
            // them reads the current database's file, whereas SQL Server reaches those system
            // databases themselves.
            if (database.Equals(Database, StringComparison.OrdinalIgnoreCase) || database is "tempdb" or "master" or "model" or "msdb") return null;
            if (attached.Add(database))
            {
                try { Run("ATTACH DATABASE @f AS " + Tok.Id(database).Render(), new Dictionary<string, object> { ["@f"] = FileOf(database) }, out _); }
                catch { attached.Remove(database); throw; }
            }
            return database;
        }

        /// <summary>
        /// Characters other than letters, digits, '_' and '-' become '_', so database names that
        /// differ only in such characters share one file, unlike SQL Server, where they are
        /// separate databases.
        /// </summary>
        string FileOf(string database) =>
            Path.Combine(settings.DataFolder, string.Concat(database.Select(c => char.IsLetterOrDigit(c) || c == '_' || c == '-' ? c : '_')) + ".sqlite");

        void AddSchema(string name)
        {
            if (name == "" || name.Equals("dbo", StringComparison.OrdinalIgnoreCase) || schemas.Contains(name)) return;
            Run("INSERT OR IGNORE INTO __standin_schemas (name) VALUES (@n)", new Dictionary<string, object> { ["@n"] = name }, out _);
            schemas.Add(name);
        }
        #endregion

        #region running SQLite statements
        /// <summary>Runs SQLite text (one or more statements); returns the last result set (or null) and the changes.</summary>
        internal ResultSet Run(string sql, Dictionary<string, object> extra, out long changes, bool metadataOnly = false, List<string> hints = null, List<bool> unnamed = null)
        {
            ResultSet last = null;
            changes = 0;
            string rest = sql;
            while (!string.IsNullOrWhiteSpace(rest))
            {
                int rc = raw.sqlite3_prepare_v2(Db, rest, out sqlite3_stmt stmt, out string tail);
                if (rc != raw.SQLITE_OK) throw Translate(raw.sqlite3_errmsg(Db).utf8_to_string(), rest);
                if (stmt == null || stmt.IsInvalid) { rest = tail; continue; }
                try
                {
                    Bind(stmt, extra);
                    int cols = raw.sqlite3_column_count(stmt);
                    ResultSet rs = null;
                    var decl = new string[cols];
                    if (cols > 0)
                    {
                        rs = new ResultSet();
                        for (int i = 0; i < cols; i++)
                        {
                            var c = new ColumnInfo { Name = raw.sqlite3_column_name(stmt, i).utf8_to_string() ?? "" };
                            if (unnamed != null && i < unnamed.Count && unnamed[i] && raw.sqlite3_column_origin_name(stmt, i).utf8_to_string() == null) c.Name = "";
                            decl[i] = raw.sqlite3_column_decltype(stmt, i).utf8_to_string();
                            string table = raw.sqlite3_column_table_name(stmt, i).utf8_to_string(), origin = raw.sqlite3_column_origin_name(stmt, i).utf8_to_string();
                            string dbName = raw.sqlite3_column_database_name(stmt, i).utf8_to_string();
                            if (table != null && origin != null &&
                                raw.sqlite3_table_column_metadata(Db, dbName, table, origin, out _, out _, out int notNull, out int pk, out int autoInc) == raw.SQLITE_OK)
                            { c.Nullable = notNull == 0 && pk == 0; c.Identity = autoInc != 0; }
                            rs.Columns.Add(c);
                        }
                    }
                    while (!metadataOnly)
                    {
                        rc = raw.sqlite3_step(stmt);
                        if (rc == raw.SQLITE_DONE) break;
                        if (rc != raw.SQLITE_ROW) throw Translate(raw.sqlite3_errmsg(Db).utf8_to_string(), rest);
                        var row = new object[cols];
                        for (int i = 0; i < cols; i++)
                        {
                            switch (raw.sqlite3_column_type(stmt, i))
                            {
                                case raw.SQLITE_INTEGER: row[i] = raw.sqlite3_column_int64(stmt, i); break;
                                case raw.SQLITE_FLOAT: row[i] = raw.sqlite3_column_double(stmt, i); break;
                                case raw.SQLITE_TEXT: row[i] = raw.sqlite3_column_text(stmt, i).utf8_to_string(); break;
                                case raw.SQLITE_BLOB: row[i] = raw.sqlite3_column_blob(stmt, i).ToArray(); break;
                                default: row[i] = null; break;
                            }
                        }
                        rs?.Rows.Add(row);
                    }
                    if (rs != null)
                    {
                        for (int i = 0; hints != null && i < decl.Length && i < hints.Count; i++) decl[i] ??= hints[i];
                        TypeColumns(rs, decl); last = rs;
                    }
                    changes = raw.sqlite3_changes(Db);
                }
                finally { raw.sqlite3_finalize(stmt); }
                rest = tail;
            }
            return last;
        }

        void Bind(sqlite3_stmt stmt, Dictionary<string, object> extra)
        {
            int n = raw.sqlite3_bind_parameter_count(stmt);
            for (int i = 1; i <= n; i++)
            {
                string name = raw.sqlite3_bind_parameter_name(stmt, i).utf8_to_string();
                if (name == null) continue;
                object v;
                if (extra != null && extra.TryGetValue(name, out v)) { }
                else if (name.Equals("@__rowcount", StringComparison.OrdinalIgnoreCase)) v = lastRowCount;
                else if (scope.Vars.TryGetValue(name, out var var)) v = var.Value;
                else throw new SqlError(137, "Must declare the scalar variable \"" + name + "\".", 15, 2);
                switch (v)
                {
                    case null: raw.sqlite3_bind_null(stmt, i); break;
                    case long l: raw.sqlite3_bind_int64(stmt, i, l); break;
                    case int l: raw.sqlite3_bind_int64(stmt, i, l); break;
                    case double d: raw.sqlite3_bind_double(stmt, i, d); break;
                    case byte[] b: raw.sqlite3_bind_blob(stmt, i, b); break;
                    default: raw.sqlite3_bind_text(stmt, i, Convert.ToString(ToSqlite(v), CultureInfo.InvariantCulture)); break;
                }
            }
        }

        /// <summary>A CLR value as SQLite stores it: long, double, text (dates as yyyy-MM-dd HH:mm:ss.fff) or blob.</summary>
        internal static object ToSqlite(object v, SqlKind? kind = null)
        {
            switch (v)
            {
                case null: case DBNull _: return null;
                case bool b: return b ? 1L : 0L;
                case int i: return (long)i;
                case short s: return (long)s;
                case byte by: return (long)by;
                case long l: return l;
                case float f: return (double)f;
                case double d: return d;
                // Decimal and money values go to SQLite as double, so digits beyond about fifteen
                // significant places are lost, which SQL Server's exact decimal storage keeps.
                case decimal m: return (double)m;
                case DateTime dt: return kind == SqlKind.Date ? dt.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : dt.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                case Guid g: return g.ToString().ToUpperInvariant();
                case byte[] b: return b;
                default: return Convert.ToString(v, CultureInfo.InvariantCulture);
            }
        }

        static SqlError Translate(string msg, string sql)
        {
            string After(string prefix) => msg.Substring(msg.IndexOf(prefix, StringComparison.Ordinal) + prefix.Length).Trim();
            if (msg.StartsWith("no such table:")) return new SqlError(208, "Invalid object name '" + After("no such table:").Replace("main.", "") + "'.");
            if (msg.StartsWith("no such column:")) return new SqlError(207, "Invalid column name '" + After("no such column:") + "'.");
            if (msg.StartsWith("no such function:")) return new SqlError(195, "'" + After("no such function:") + "' is not a recognized built-in function name.", 15, 10);
            if (msg.Contains("already exists")) return new SqlError(2714, "There is already an object named '" + msg.Split(' ')[1] + "' in the database.");
            // Every SQLite UNIQUE failure becomes 2627 and names only the columns; SQL Server
            // gives 2601 for a unique index, and its message names the constraint or index, the
            // object and the duplicate key value.
            if (msg.StartsWith("UNIQUE constraint failed:")) return new SqlError(2627, "Violation of PRIMARY KEY or UNIQUE KEY constraint. Cannot insert duplicate key (" + After("failed:") + ").", 14);
            if (msg.StartsWith("NOT NULL constraint failed:"))
            {
                var tc = After("failed:"); int dot = tc.LastIndexOf('.');
                return new SqlError(515, "Cannot insert the value NULL into column '" + tc.Substring(dot + 1) + "', table '" + tc.Substring(0, Math.Max(dot, 0)) + "'; column does not allow nulls. INSERT fails.");
            }
            if (msg.StartsWith("Conversion failed") || msg.StartsWith("Error converting")) return new SqlError(msg.StartsWith("Error") ? 8114 : 245, msg);
            if (msg.Contains("is not a recognized datepart")) return new SqlError(155, msg, 15);
            if (msg.Contains("is not a defined system type")) return new SqlError(243, msg);
            if (msg.StartsWith("database is locked") || msg.StartsWith("database table is locked")) return new SqlError(1222, "Lock request time out period exceeded.");
            if (msg == "incomplete input") return new SqlError(102, "Incorrect syntax near the end of the batch.", 15);
            if (msg.Contains("syntax error") && msg.StartsWith("near \""))
                return new SqlError(102, "Incorrect syntax near '" + msg.Substring(6, msg.IndexOf('"', 6) - 6) + "'.", 15);
            // Any SQLite error not matched above becomes number 50000 carrying SQLite's own text
            // and the start of the statement, so a client that checks for SQL Server's specific
            // error numbers will not find them here.
            return new SqlError(50000, "SQL Server stand-in (SQLite): " + msg + " [in: " + (sql.Length > 300 ? sql.Substring(0, 300) + "…" : sql.Trim()) + "]");
        }
        #endregion

        #region result typing
        /// <summary>Type hints for the select list of rewritten tokens: CONVERT/CAST targets, variables, and
        /// SUM/MAX/MIN/AVG of a column typed from that column's declared type (read by preparing a probe).</summary>
        internal List<string> Hints(List<Tok> rw)
        {
            var hints = SqlRewriter.ResultTypeHints(rw, this);
            var items = SqlRewriter.SelectItems(rw, out int start, out int end);
            var aggs = items.Select(SqlRewriter.Aggregate).ToList();
            if (end < 0 || !aggs.Any(a => a != null)) return hints;
            var probe = new List<Tok>(rw.Take(start));
            for (int i = 0; i < items.Count; i++)
            {
                if (i > 0) probe.Add(Tok.Sym(","));
                if (aggs[i] != null) probe.AddRange(aggs[i].Value.column); else probe.Add(Tok.Raw("NULL"));
            }
            probe.AddRange(rw.Skip(end));
            if (raw.sqlite3_prepare_v2(Db, SqlRewriter.Render(probe), out sqlite3_stmt stmt, out string _) != raw.SQLITE_OK) return hints;
            try
            {
                for (int i = 0; i < items.Count && i < hints.Count; i++)
                {
                    if (aggs[i] == null || hints[i] != null) continue;
                    var c = FromDecl(raw.sqlite3_column_decltype(stmt, i).utf8_to_string());
                    if (c == null) continue;
                    string fn = aggs[i].Value.fn;
                    // AVG of an integer column gets no hint in this chain, so it is typed from
                    // SQLite's double result as float; in SQL Server, AVG over int returns int.
                    if (fn == "MAX" || fn == "MIN") hints[i] = raw.sqlite3_column_decltype(stmt, i).utf8_to_string();
                    else if (c.Kind == SqlKind.Decimal) hints[i] = "DECIMAL(38," + c.Scale + ")";
                    else if (c.Kind == SqlKind.Money || c.Kind == SqlKind.Float) hints[i] = c.Kind.ToString();
                    else if (fn == "SUM" && (c.Kind == SqlKind.Int || c.Kind == SqlKind.SmallInt || c.Kind == SqlKind.TinyInt)) hints[i] = "INT";
                    else if (fn == "SUM" && c.Kind == SqlKind.BigInt) hints[i] = "BIGINT";
                }
            }
            finally { raw.sqlite3_finalize(stmt); }
            return hints;
        }

        /// <summary>Gives each column its SQL Server type: the declared type of its source column, else the values' type.</summary>
        internal static void TypeColumns(ResultSet rs, string[] decl)
        {
            for (int i = 0; i < rs.Columns.Count; i++)
            {
                var c = rs.Columns[i];
                var fromDecl = FromDecl(decl[i]);
                bool ok = fromDecl != null;
                if (ok)
                {
                    var converted = new object[rs.Rows.Count];
                    for (int r = 0; r < rs.Rows.Count && ok; r++) ok = TryConvert(rs.Rows[r][i], fromDecl, out converted[r]);
                    if (ok)
                    {
                        for (int r = 0; r < rs.Rows.Count; r++) rs.Rows[r][i] = converted[r];
                        Copy(fromDecl, c);
                    }
                }
                if (!ok) Copy(FromValues(rs, i), c);
                if (rs.Rows.Any(r => r[i] == null)) c.Nullable = true;
                if (c.Kind == SqlKind.Int && rs.Rows.Any(r => r[i] is long l && (l > int.MaxValue || l < int.MinValue))) c.Kind = SqlKind.BigInt;
                if (c.Kind == SqlKind.NVarChar && c.Length > 0)
                {
                    int max = rs.Rows.Select(r => (r[i] as string)?.Length ?? 0).DefaultIfEmpty(0).Max();
                    if (max > c.Length) c.Length = max > 4000 ? -1 : max;
                }
                if (c.Kind == SqlKind.VarBinary && c.Length > 0 && rs.Rows.Any(r => r[i] is byte[] b && b.Length > c.Length)) c.Length = -1;
            }
        }
        static void Copy(ColumnInfo from, ColumnInfo to) { to.Kind = from.Kind; to.Length = from.Length; to.Precision = from.Precision; to.Scale = from.Scale; }

        static ColumnInfo FromValues(ResultSet rs, int i)
        {
            var vals = rs.Rows.Select(r => r[i]).Where(v => v != null).ToList();
            var c = new ColumnInfo();
            if (vals.Count == 0) c.Kind = SqlKind.Int;
            else if (vals.All(v => v is long)) c.Kind = SqlKind.Int;
            else if (vals.All(v => v is long || v is double)) { c.Kind = SqlKind.Float; foreach (var r in rs.Rows) if (r[i] != null) r[i] = Convert.ToDouble(r[i]); }
            else if (vals.All(v => v is byte[])) { c.Kind = SqlKind.VarBinary; c.Length = -1; }
            else
            {
                c.Kind = SqlKind.NVarChar;
                foreach (var r in rs.Rows) if (r[i] != null && !(r[i] is string)) r[i] = r[i] is double d ? d.ToString("R", CultureInfo.InvariantCulture) : r[i] is byte[] b ? Convert.ToHexString(b) : Convert.ToString(r[i], CultureInfo.InvariantCulture);
                int max = rs.Rows.Select(r => (r[i] as string)?.Length ?? 0).DefaultIfEmpty(0).Max();
                c.Length = max > 4000 ? -1 : 4000;
            }
            return c;
        }

        /// <summary>The SQL Server type that a declared column type (as SQLite keeps it) stands for, or null.</summary>
        internal static ColumnInfo FromDecl(string decl)
        {
            if (string.IsNullOrWhiteSpace(decl)) return null;
            decl = decl.Replace(" ", "");
            int p = decl.IndexOf('(');
            string name = (p < 0 ? decl : decl.Substring(0, p)).ToUpperInvariant();
            var args = p < 0 ? new string[0] : decl.Substring(p + 1).TrimEnd(')').Split(',');
            int Arg(int k, int dflt) => args.Length > k && int.TryParse(args[k], out int v) ? v : args.Length > k && args[k].Equals("MAX", StringComparison.OrdinalIgnoreCase) ? -1 : dflt;
            var c = new ColumnInfo();
            switch (name)
            {
                case "INT": case "INTEGER": c.Kind = SqlKind.Int; break;
                case "BIGINT": c.Kind = SqlKind.BigInt; break;
                case "SMALLINT": c.Kind = SqlKind.SmallInt; break;
                case "TINYINT": c.Kind = SqlKind.TinyInt; break;
                case "BIT": case "BOOLEAN": c.Kind = SqlKind.Bit; break;
                case "FLOAT": case "DOUBLE": case "REAL": c.Kind = SqlKind.Float; break;
                case "DECIMAL": case "NUMERIC": c.Kind = SqlKind.Decimal; c.Precision = (byte)Arg(0, 18); c.Scale = (byte)Arg(1, 0); break;
                case "MONEY": case "SMALLMONEY": c.Kind = SqlKind.Money; break;
                case "DATETIME": case "DATETIME2": case "SMALLDATETIME": case "DATETIMEOFFSET": c.Kind = SqlKind.DateTime; break;
                case "DATE": c.Kind = SqlKind.Date; break;
                // Char, varchar and nchar all come back as nvarchar, datetimeoffset as datetime,
                // and time (below) as nvarchar(16); SQL Server sends each of these under its own
                // type.
                case "CHAR": case "VARCHAR": case "NCHAR": case "NVARCHAR": c.Kind = SqlKind.NVarChar; c.Length = Arg(0, name.EndsWith("CHAR") && args.Length == 0 ? 1 : -1); if (c.Length > 4000 || c.Length == 0) c.Length = -1; break;
                case "TEXT": case "NTEXT": case "XML": c.Kind = SqlKind.NVarChar; c.Length = -1; break;
                case "SYSNAME": c.Kind = SqlKind.NVarChar; c.Length = 128; break;
                case "TIME": c.Kind = SqlKind.NVarChar; c.Length = 16; break;
                case "UNIQUEIDENTIFIER": c.Kind = SqlKind.Guid; break;
                // Timestamp and rowversion become varbinary(max) here, since they carry no length
                // argument; in SQL Server they are binary(8) values that the server fills in
                // itself.
                case "VARBINARY": case "BINARY": case "IMAGE": case "BLOB": case "TIMESTAMP": case "ROWVERSION":
                    c.Kind = SqlKind.VarBinary; c.Length = Arg(0, name == "BINARY" ? 1 : -1); if (c.Length > 8000 || c.Length == 0) c.Length = -1; break;
                default: return null;
            }
            return c;
        }

        static readonly string[] DateFormats = { "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss", "yyyyMMdd", "yyyyMMdd HH:mm:ss", "dd/MM/yyyy", "dd/MM/yyyy HH:mm:ss", "yyyy/MM/dd", "yyyy/MM/dd HH:mm:ss" };
        internal static bool TryDate(object v, out DateTime d)
        {
            d = default;
            if (v is DateTime dt) { d = dt; return true; }
            if (v is double || v is long) { d = new DateTime(1900, 1, 1).AddDays(Convert.ToDouble(v)); return true; }
            var s = v as string;
            if (s == null) return false;
            s = s.Trim();
            return DateTime.TryParseExact(s, DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out d) ||
                   DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d);
        }

        /// <summary>Converts a SQLite value to the CLR value that a column of this type sends.</summary>
        internal static bool TryConvert(object v, ColumnInfo c, out object r)
        {
            r = null;
            if (v == null) return true;
            var inv = CultureInfo.InvariantCulture;
            switch (c.Kind)
            {
                case SqlKind.Int: case SqlKind.BigInt: case SqlKind.SmallInt: case SqlKind.TinyInt:
                    if (v is long) { r = v; return true; }
                    if (v is double d0 && d0 == Math.Floor(d0) && Math.Abs(d0) < 9e18) { r = (long)d0; return true; }
                    if (v is string s0 && long.TryParse(s0.Trim(), NumberStyles.Integer, inv, out long l0)) { r = l0; return true; }
                    return false;
                case SqlKind.Bit:
                    if (v is long l1) { r = l1 != 0; return true; }
                    if (v is double d1) { r = d1 != 0; return true; }
                    if (v is string s1) { s1 = s1.Trim(); if (s1 == "1" || s1.Equals("true", StringComparison.OrdinalIgnoreCase)) { r = true; return true; } if (s1 == "0" || s1.Equals("false", StringComparison.OrdinalIgnoreCase)) { r = false; return true; } }
                    return false;
                case SqlKind.Float: case SqlKind.Real:
                    if (v is long || v is double) { r = Convert.ToDouble(v); return true; }
                    if (v is string s2 && double.TryParse(s2, NumberStyles.Float, inv, out double d2)) { r = d2; return true; }
                    return false;
                case SqlKind.Decimal: case SqlKind.Money:
                    try
                    {
                        if (v is long || v is double) { r = Convert.ToDecimal(v); return true; }
                        if (v is string s3 && decimal.TryParse(s3, NumberStyles.Float, inv, out decimal m3)) { r = m3; return true; }
                    }
                    catch (OverflowException) { }
                    return false;
                case SqlKind.DateTime: case SqlKind.Date:
                    if (v is string && TryDate(v, out var dt)) { r = c.Kind == SqlKind.Date ? dt.Date : dt; return true; }
                    return false;
                case SqlKind.Guid:
                    if (v is string s4 && Guid.TryParse(s4, out var g)) { r = g; return true; }
                    if (v is byte[] b4 && b4.Length == 16) { r = new Guid(b4); return true; }
                    return false;
                case SqlKind.VarBinary:
                    if (v is byte[]) { r = v; return true; }
                    return false;
                default:
                    r = v is string ? v : v is double d5 ? d5.ToString("R", inv) : v is byte[] b5 ? Encoding.UTF8.GetString(b5) : Convert.ToString(v, inv);
                    return true;
            }
        }
        #endregion

        #region answering
        byte DoneToken => procDepth > 0 ? (byte)0xFF : (byte)0xFD;

        void SendResult(ResultSet rs)
        {
            lastRowCount = rs.Rows.Count;
            if (capture != null) { capture.Add(rs); return; }
            w.ResultSet(rs, !fmtOnly, DoneToken, !noCount);
        }

        void SendCount(long count)
        {
            lastRowCount = count;
            if (capture != null) return;
            w.Done(DoneToken, noCount ? (ushort)0 : TdsWriter.DoneCount, count, 0xC3);
        }

        void SendDone()
        {
            if (capture == null) w.Done(DoneToken, 0, 0, 0xC6);
        }
        #endregion
    }
}
