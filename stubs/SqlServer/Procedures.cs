// Stand-in for SQL Server: stored procedures, functions and views. CREATE/ALTER PROCEDURE and FUNCTION keep their
// text in the table __standin_procs of the database's SQLite file; EXEC and RPC calls run the body with the
// parameters bound (declared defaults applied, OUTPUT parameters returned). Also sp_executesql, the few system
// procedures that SqlClient and the product call, and bulk loads (INSERT BULK + BULK_LOAD rows).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SQLitePCL;

namespace SqlServerStandIn
{
    public sealed partial class Session
    {
        internal sealed class Param { public string Name, Type; public List<Tok> Default; public bool Output; }
        internal sealed class Routine { public string Name, Kind, ReturnType; public List<Param> Params = new List<Param>(); public List<Stmt> Body; public List<Tok> ReturnExpr; }
        sealed class Arg { public string Name; public object Value; public string OutVar; public bool Output; public bool Default; }

        #region definitions
        /// <summary>Reads a CREATE/ALTER PROCEDURE or FUNCTION text: name, parameters, body.</summary>
        internal Routine ParseRoutine(List<Tok> t)
        {
            int i = 1;
            if (t[0].Is("CREATE") && t[1].Is("OR") && t[2].Is("ALTER")) i = 3;
            var r = new Routine { Kind = t[i].Is("FUNCTION") ? "FN" : "P" };
            r.Name = Unquote(TableName(t, i + 1, out int p));
            if (p < t.Count && t[p].Is(";") && p + 1 < t.Count && t[p + 1].Kind == TokKind.Number) p += 2;
            bool parens = p < t.Count && t[p].Is("(");
            int end = parens ? SqlRewriter.Close(t, p) : p;
            if (!parens) while (end < t.Count && !t[end].Is("AS") && !t[end].Is("WITH") && !t[end].Is("RETURNS")) end++;
            foreach (var item in Args(t.GetRange(parens ? p + 1 : p, end - (parens ? p + 1 : p)), 0, false))
            {
                if (item.Count == 0 || item[0].Kind != TokKind.Var) throw new SqlError(102, "Incorrect syntax near '" + (item.Count > 0 ? item[0].Text : ",") + "'.", 15);
                var prm = new Param { Name = item[0].Text };
                int k = 1;
                if (k < item.Count && item[k].Is("AS")) k++;
                var type = new List<Tok>();
                while (k < item.Count && !item[k].Is("=") && !item[k].Is("OUT") && !item[k].Is("OUTPUT") && !item[k].Is("READONLY") && !item[k].Is("VARYING")) type.Add(item[k++]);
                prm.Type = string.Concat(type.Select(x => x.Kind == TokKind.Raw ? x.Text : x.Text));
                if (k < item.Count && item[k].Is("VARYING")) k++;
                if (k < item.Count && item[k].Is("="))
                {
                    k++;
                    prm.Default = new List<Tok>();
                    while (k < item.Count && !item[k].Is("OUT") && !item[k].Is("OUTPUT") && !item[k].Is("READONLY")) prm.Default.Add(item[k++]);
                }
                prm.Output = item.Skip(k).Any(x => x.Is("OUT") || x.Is("OUTPUT"));
                r.Params.Add(prm);
            }
            int q = parens ? end + 1 : end;
            if (q < t.Count && t[q].Is("RETURNS"))
            {
                int start = ++q;
                while (q < t.Count && !t[q].Is("AS") && !t[q].Is("WITH") && !t[q].Is("BEGIN") && !t[q].Is("RETURN")) { if (t[q].Is("(")) q = SqlRewriter.Close(t, q); q++; }
                r.ReturnType = string.Concat(t.GetRange(start, q - start).Select(x => x.Text));
                if (r.ReturnType.Equals("TABLE", StringComparison.OrdinalIgnoreCase)) r.Kind = "IF";
            }
            // WITH options such as RECOMPILE, SCHEMABINDING or EXECUTE AS are skipped up to the AS
            // and have no effect in this stub, whereas SQL Server applies them to the routine.
            while (q < t.Count && t[q].Is("WITH")) { q++; while (q < t.Count && !t[q].Is("AS")) q++; }
            if (q < t.Count && t[q].Is("AS")) q++;
            else if (!(q < t.Count && (t[q].Is("BEGIN") || t[q].Is("RETURN")))) throw new SqlError(156, "Incorrect syntax near the keyword '" + (q < t.Count ? t[q].Text : "end of batch") + "'.", 15);
            var body = t.Skip(q).ToList();
            if (r.Kind == "IF")
            {
                if (body.Count > 0 && body[0].Is("RETURN")) body.RemoveAt(0);
                r.ReturnExpr = body.Where(x => !x.Is(";")).ToList();
                r.Body = new List<Stmt>();
            }
            else r.Body = new Parser(body).All();
            return r;
        }

        void CreateRoutine(List<Tok> t, string text)
        {
            int i = 1;
            bool orAlter = t[0].Is("CREATE") && t[1].Is("OR") && t[2].Is("ALTER");
            if (orAlter) i = 3;
            bool alter = t[0].Is("ALTER");
            // Triggers are refused here with an error of the stub's own, while SQL Server accepts
            // CREATE TRIGGER and later fires the trigger on the table's inserts, updates or
            // deletes.
            if (t[i].Is("TRIGGER")) throw new SqlError(40006, "CREATE TRIGGER is not supported by the SQL Server stand-in.");
            if (t[i].Is("VIEW"))
            {
                string view = TableName(t, i + 1, out int end);
                int aS = SqlRewriter.TopLevel(t, end, t.Count, "AS");
                if (aS < 0) throw new SqlError(156, "Incorrect syntax near the keyword 'VIEW'.", 15);
                string cols = t[end].Is("(") ? SqlRewriter.Render(t.GetRange(end, aS - end)) : "";
                string select = SqlRewriter.Render(SqlRewriter.Rewrite(t.Skip(aS + 1).Where(x => !x.Is(";")).ToList(), this));
                Run((alter || orAlter ? "DROP VIEW IF EXISTS " + view + "; " : "") + "CREATE VIEW " + view + " " + cols + " AS " + select, null, out _);
                SendDone();
                return;
            }
            var r = ParseRoutine(t);
            bool exists = FindRoutine(r.Name) != null;
            if (!alter && !orAlter && exists) throw new SqlError(2714, "There is already an object named '" + r.Name + "' in the database.");
            if (alter && !exists) throw new SqlError(208, "Invalid object name '" + r.Name + "'.");
            Run("INSERT OR REPLACE INTO __standin_procs (name, kind, definition) VALUES (@n, @k, @d)",
                new Dictionary<string, object> { ["@n"] = r.Name, ["@k"] = r.Kind, ["@d"] = text.Trim() }, out _);
            routines.Remove(r.Name);
            if (r.Kind == "FN") SqlFunctions.RegisterUserFunction(conn, this, r.Name);
            SendDone();
        }

        readonly Dictionary<string, (string text, Routine r)> routines = new Dictionary<string, (string, Routine)>(StringComparer.OrdinalIgnoreCase);

        internal Routine FindRoutine(string name)
        {
            var rs = Run("SELECT definition FROM __standin_procs WHERE name = @n", new Dictionary<string, object> { ["@n"] = name }, out _);
            if (rs == null || rs.Rows.Count == 0) return null;
            string text = (string)rs.Rows[0][0];
            if (routines.TryGetValue(name, out var cached) && cached.text == text) return cached.r;
            var r = ParseRoutine(SqlRewriter.Tokenize(text));
            routines[name] = (text, r);
            return r;
        }

        internal IEnumerable<string> FunctionNames() =>
            Query("SELECT name FROM __standin_procs WHERE kind = 'FN'").Rows.Select(r => (string)r[0]);
        #endregion

        #region calls
        /// <summary>Runs a procedure or function body with its arguments; returns the RETURN value.</summary>
        int Call(Routine r, List<Arg> args, out Dictionary<string, object> outputs)
        {
            var saved = scope;
            bool savedNoCount = noCount;
            var s = new Scope();
            int positional = 0;
            foreach (var prm in r.Params)
            {
                var a = args.FirstOrDefault(x => x.Name != null && x.Name.Equals(prm.Name, StringComparison.OrdinalIgnoreCase));
                if (a == null && positional < args.Count && args[positional].Name == null) a = args[positional++];
                object value;
                if (a != null && !a.Default) value = a.Value;
                else if (prm.Default != null) { scope = s; value = Evaluate(prm.Default); scope = saved; }
                else throw new SqlError(201, "Procedure or function '" + r.Name + "' expects parameter '" + prm.Name + "', which was not supplied.", 16, 4);
                s.Vars[prm.Name] = new Variable { Type = prm.Type, Value = Coerce(value, prm.Type) };
            }
            foreach (var a in args.Where(x => x.Name != null))
                if (!r.Params.Any(p => p.Name.Equals(a.Name, StringComparison.OrdinalIgnoreCase)))
                    throw new SqlError(8145, a.Name + " is not a parameter for procedure " + r.Name + ".", 16, 2);
            scope = s;
            procDepth++;
            int ret = 0;
            try { foreach (var st in r.Body) Run(st); }
            catch (ReturnSignal rs) { ret = rs.Value; }
            finally
            {
                procDepth--;
                outputs = r.Params.Where(p => p.Output).ToDictionary(p => p.Name, p => s.Vars[p.Name].Value, StringComparer.OrdinalIgnoreCase);
                scope = saved;
                noCount = savedNoCount;
            }
            return ret;
        }

        /// <summary>Value of a user scalar function (called from SQLite through SqlFunctions).</summary>
        internal object CallFunction(string name, object[] args)
        {
            var r = FindRoutine(name) ?? throw new SqlError(4121, "Cannot find either column \"dbo\" or the user-defined function \"" + name + "\".");
            var saved = scope;
            var s = new Scope();
            for (int i = 0; i < r.Params.Count; i++)
                s.Vars[r.Params[i].Name] = new Variable { Type = r.Params[i].Type, Value = Coerce(i < args.Length ? (args[i] is DBNull ? null : args[i]) : null, r.Params[i].Type) };
            scope = s;
            try
            {
                foreach (var st in r.Body)
                {
                    if (st is Simple sm && sm.T[0].Is("RETURN")) return Evaluate(sm.T.Skip(1).Where(x => !x.Is(";")).ToList());
                    var value = RunFunctionStatement(st);
                    if (value.returned) return value.value;
                }
                return null;
            }
            finally { scope = saved; }
        }

        (bool returned, object value) RunFunctionStatement(Stmt st)
        {
            switch (st)
            {
                case Block b:
                    foreach (var x in b.Body) { var v = RunFunctionStatement(x); if (v.returned) return v; }
                    return (false, null);
                case If i:
                    if (Condition(i.Cond)) return RunFunctionStatement(i.Then);
                    return i.Else != null ? RunFunctionStatement(i.Else) : (false, null);
                case Simple sm when sm.T[0].Is("RETURN"):
                    return (true, Evaluate(sm.T.Skip(1).Where(x => !x.Is(";")).ToList()));
                default:
                    var saved = capture; capture = new List<ResultSet>();
                    // Result sets made inside a function body are captured and dropped. SQL Server
                    // rejects a function that contains a data-returning SELECT when the function
                    // is created, so it never runs such a body.
                    try { Run(st); } finally { capture = saved; }
                    return (false, null);
            }
        }

        void Exec(List<Tok> t)
        {
            int i = 1;
            string retVar = null;
            if (i + 1 < t.Count && t[i].Kind == TokKind.Var && t[i + 1].Is("=")) { retVar = t[i].Text; i += 2; }
            if (i < t.Count && t[i].Is("("))
            {
                // EXEC (@sql) / EXEC ('…' + …): dynamic SQL in a scope of its own
                int close = SqlRewriter.Close(t, i);
                var sql = Convert.ToString(Evaluate(t.GetRange(i + 1, close - i - 1)), CultureInfo.InvariantCulture);
                var saved = scope; scope = new Scope();
                try { RunText(sql ?? ""); }
                finally { scope = saved; }
                return;
            }
            var parts = SqlRewriter.ResolveParts(SqlRewriter.NameParts(t, i, out int end), this);
            string name = string.Join(".", parts);
            var args = new List<Arg>();
            foreach (var item in Args(t, end, false))
            {
                var a = new Arg();
                var it = item;
                if (it.Count > 2 && it[0].Kind == TokKind.Var && it[1].Is("=")) { a.Name = it[0].Text; it = it.Skip(2).ToList(); }
                if (it.Count > 1 && (it[it.Count - 1].Is("OUTPUT") || it[it.Count - 1].Is("OUT"))) { a.Output = true; it = it.Take(it.Count - 1).ToList(); if (it.Count == 1 && it[0].Kind == TokKind.Var) a.OutVar = it[0].Text; }
                if (it.Count == 1 && it[0].Is("DEFAULT")) a.Default = true;
                else a.Value = Evaluate(it);
                args.Add(a);
            }
            int ret = CallByName(name, args, out var outputs, inBatch: true);
            foreach (var a in args.Where(x => x.OutVar != null))
            {
                var key = a.Name ?? FindRoutine(name)?.Params.ElementAtOrDefault(args.IndexOf(a))?.Name;
                if (key != null && outputs.TryGetValue(key, out var v)) Assign(a.OutVar, v);
            }
            if (retVar != null) Assign(retVar, (long)ret);
        }

        readonly Dictionary<int, (string sql, string decl)> prepared = new Dictionary<int, (string, string)>();

        /// <summary>sp_executesql: runs the text with the declared parameters bound to the values (by name, else by position).</summary>
        void RunSql(string stmt, string decl, List<Arg> values, Dictionary<string, object> outputs)
        {
            var declared = new List<Param>();
            if (!string.IsNullOrWhiteSpace(decl))
                declared = ParseRoutine(SqlRewriter.Tokenize("CREATE PROCEDURE __x " + decl + " AS RETURN")).Params;
            var saved = scope;
            var s = new Scope();
            for (int k = 0; k < declared.Count; k++)
            {
                var p = declared[k];
                var a = values.FirstOrDefault(x => p.Name.Equals(x.Name, StringComparison.OrdinalIgnoreCase)) ?? (k < values.Count && values[k].Name == null ? values[k] : null);
                s.Vars[p.Name] = new Variable { Type = p.Type, Value = a == null ? null : Coerce(a.Value, p.Type) };
            }
            scope = s; procDepth++;
            try { RunText(stmt ?? ""); }
            catch (ReturnSignal) { }
            finally
            {
                procDepth--; scope = saved;
                foreach (var p in declared.Where(x => x.Output)) outputs[p.Name] = s.Vars[p.Name].Value;
            }
        }

        int CallByName(string name, List<Arg> args, out Dictionary<string, object> outputs, bool inBatch)
        {
            outputs = new Dictionary<string, object>();
            switch (name.ToLowerInvariant())
            {
                case "sp_executesql":
                    RunSql(Convert.ToString(args.Count > 0 ? args[0].Value : "", CultureInfo.InvariantCulture), args.Count > 1 ? args[1].Value as string : null, args.Skip(2).ToList(), outputs);
                    return 0;
                case "sp_prepexec": case "sp_prepare":
                    {
                        // @handle OUTPUT, @params, @stmt[, values…]: keep the statement under a new handle
                        int handle = prepared.Count + 1;
                        prepared[handle] = (Convert.ToString(args[2].Value, CultureInfo.InvariantCulture), args[1].Value as string);
                        if (name.Equals("sp_prepexec", StringComparison.OrdinalIgnoreCase)) RunSql(prepared[handle].sql, prepared[handle].decl, args.Skip(3).ToList(), outputs);
                        outputs[args[0].Name ?? ""] = (long)handle;
                        return 0;
                    }
                case "sp_execute":
                    {
                        if (!prepared.TryGetValue(Convert.ToInt32(args[0].Value), out var p))
                            throw new SqlError(8179, "Could not find prepared statement with handle " + args[0].Value + ".");
                        RunSql(p.sql, p.decl, args.Skip(1).ToList(), outputs);
                        return 0;
                    }
                case "sp_unprepare":
                    prepared.Remove(Convert.ToInt32(args[0].Value));
                    return 0;
                case "sp_tablecollations_100": case "sp_tablecollations_90": case "sp_tablecollations":
                    {
                        string table = SqlRewriter.ObjectName(Convert.ToString(args[0].Value, CultureInfo.InvariantCulture), this);
                        var cols = Query("SELECT cid + 1, name FROM pragma_table_info('" + table.Replace("'", "''") + "')");
                        var rs = new ResultSet();
                        rs.Columns.Add(new ColumnInfo { Name = "colid", Kind = SqlKind.Int });
                        rs.Columns.Add(new ColumnInfo { Name = "name", Kind = SqlKind.NVarChar, Length = 128 });
                        rs.Columns.Add(new ColumnInfo { Name = "tds_collation_100", Kind = SqlKind.VarBinary, Length = 5 });
                        rs.Columns.Add(new ColumnInfo { Name = "collation_name", Kind = SqlKind.NVarChar, Length = 128 });
                        // The collation columns are always null in this stub, for every column.
                        // SQL Server fills tds_collation_100 and collation_name for character
                        // columns.
                        foreach (var row in cols.Rows) rs.Rows.Add(new object[] { row[0], row[1], null, null });
                        SendResult(rs);
                        return 0;
                    }
                case "sp_columns":
                    {
                        // the 19 columns of SQL Server's sp_columns, one row per column of the table (in any schema)
                        string table = SqlRewriter.ObjectName(Convert.ToString(args[0].Value, CultureInfo.InvariantCulture), this);
                        var found = Run("SELECT name FROM sqlite_master WHERE type IN ('table','view') AND (name = @t OR name LIKE '%.' || @t) " +
                                        "UNION ALL SELECT name FROM sqlite_temp_master WHERE name = @t", new Dictionary<string, object> { ["@t"] = table }, out _);
                        var rs = new ResultSet();
                        var names = new[] { "TABLE_QUALIFIER", "TABLE_OWNER", "TABLE_NAME", "COLUMN_NAME", "DATA_TYPE", "TYPE_NAME", "PRECISION", "LENGTH", "SCALE", "RADIX", "NULLABLE",
                                            "REMARKS", "COLUMN_DEF", "SQL_DATA_TYPE", "SQL_DATETIME_SUB", "CHAR_OCTET_LENGTH", "ORDINAL_POSITION", "IS_NULLABLE", "SS_DATA_TYPE" };
                        foreach (var n in names)
                            rs.Columns.Add(new ColumnInfo { Name = n, Kind = n.Contains("NAME") || n == "TABLE_QUALIFIER" || n == "TABLE_OWNER" || n == "REMARKS" || n == "COLUMN_DEF" || n == "IS_NULLABLE" ? SqlKind.NVarChar : SqlKind.Int, Length = 128 });
                        foreach (var tableRow in found.Rows)
                        {
                            string full = (string)tableRow[0];
                            var cols = Run("SELECT cid + 1, name, type, \"notnull\", dflt_value FROM pragma_table_info(@t) ORDER BY cid", new Dictionary<string, object> { ["@t"] = full }, out _);
                            foreach (var c in cols.Rows)
                            {
                                var type = FromDecl(c[2] as string) ?? new ColumnInfo();
                                string typeName = ((c[2] as string) ?? "").Split('(')[0].Trim().ToLowerInvariant();
                                if (typeName == "integer") typeName = "int";
                                int length = type.Kind == SqlKind.NVarChar ? (type.Length < 0 ? 0 : type.Length) : type.Kind == SqlKind.Int ? 4 : 8;
                                bool nullable = Convert.ToInt64(c[3]) == 0;
                                int dot = full.IndexOf('.');
                                // DATA_TYPE, SQL_DATA_TYPE and SS_DATA_TYPE are fixed at 0, and
                                // PRECISION simply repeats LENGTH, which is 4 for int, 8 for other
                                // non-text types and the declared length for nvarchar. SQL Server
                                // reports ODBC type codes and real per-type precision in these
                                // columns.
                                rs.Rows.Add(new object[] { Database, dot > 0 ? full.Substring(0, dot) : "dbo", full.Substring(dot + 1), c[1], 0L, typeName, (long)length, (long)length, null, null,
                                                           nullable ? 1L : 0L, null, c[4], 0L, null, null, c[0], nullable ? "YES" : "NO", 0L });
                            }
                        }
                        SendResult(rs);
                        return 0;
                    }
                case "sp_rename":
                    {
                        string from = Convert.ToString(args[0].Value, CultureInfo.InvariantCulture), to = Convert.ToString(args[1].Value, CultureInfo.InvariantCulture);
                        bool column = args.Count > 2 && "COLUMN".Equals(Convert.ToString(args[2].Value), StringComparison.OrdinalIgnoreCase);
                        if (column)
                        {
                            int dot = from.LastIndexOf('.');
                            Run("ALTER TABLE " + Tok.Id(SqlRewriter.ObjectName(from.Substring(0, dot), this)).Render() + " RENAME COLUMN " + Tok.Id(from.Substring(dot + 1).Trim('[', ']')).Render() + " TO " + Tok.Id(to).Render(), null, out _);
                        }
                        else Run("ALTER TABLE " + Tok.Id(SqlRewriter.ObjectName(from, this)).Render() + " RENAME TO " + Tok.Id(SqlRewriter.ObjectName(to, this)).Render(), null, out _);
                        return 0;
                    }
                // These calls return 0 and do nothing here. In SQL Server, sp_reset_connection
                // resets the session's state, and sp_getapplock and sp_releaseapplock take and
                // release application locks that can block other sessions.
                case "sp_reset_connection": case "sp_getapplock": case "sp_releaseapplock":
                    return 0;
            }
            var routine = FindRoutine(name);
            if (routine == null || routine.Kind != "P") throw new SqlError(2812, "Could not find stored procedure '" + name + "'.", 16, 62);
            int ret = Call(routine, args, out outputs);
            if (inBatch && capture == null) { w.ReturnStatus(ret); w.Done(0xFE, 0, 0); }
            return ret;
        }

        /// <summary>An RPC request: sp_executesql or a stored procedure by name, with typed parameters.</summary>
        public void ExecuteRpc(string name, List<TdsServer.RpcParam> ps, TdsWriter writer)
        {
            Begin(writer);
            try
            {
                name = SqlRewriter.ObjectName(name, this);
                if (Trace) TdsServer.Log("  rpc " + name + " " + string.Join(", ", ps.Select(p => p.Name + "=" + Short(Convert.ToString(p.Value, CultureInfo.InvariantCulture) ?? "NULL"))));
                var args = ps.Select(p => new Arg { Name = string.IsNullOrEmpty(p.Name) ? null : p.Name, Value = ToSqlite(p.Value, p.Type.Kind), Output = p.Output }).ToList();
                int ret = CallByName(name, args, out var outputs, inBatch: false);
                w.ReturnStatus(ret);
                for (int i = 0; i < ps.Count; i++)
                {
                    if (!ps[i].Output) continue;
                    outputs.TryGetValue(ps[i].Name ?? "", out var v);
                    TryConvert(v, ps[i].Type, out var typed);
                    w.ReturnValue(i, ps[i].Name, ps[i].Type, typed);
                }
                w.Done(0xFE, 0, 0);
            }
            catch (SqlError e) { Fail(e); }
        }
        #endregion

        #region bulk load
        /// <summary>INSERT BULK table (…): remembers the table for the BULK_LOAD message that follows.</summary>
        internal void InsertBulk(List<Tok> t)
        {
            bulkTable = TableName(t, 2, out _);
            var exists = Query("SELECT count(*) FROM (SELECT name FROM sqlite_master WHERE type='table' AND name=" + Tok.Str(Unquote(bulkTable)).Render() +
                               " UNION ALL SELECT name FROM sqlite_temp_master WHERE name=" + Tok.Str(Unquote(bulkTable)).Render() + ")");
            if (Convert.ToInt64(exists.Rows[0][0]) == 0) throw new SqlError(4701, "Cannot find the object \"" + Unquote(bulkTable) + "\" because it does not exist or you do not have permissions.");
            SendDone();
        }

        public void BulkInsert(List<ColumnInfo> cols, List<object[]> rows, TdsWriter writer)
        {
            Begin(writer);
            try
            {
                if (bulkTable == null) throw new SqlError(4804, "BULK_LOAD data without a preceding INSERT BULK statement.");
                string sql = "INSERT INTO " + bulkTable + " (" + string.Join(", ", cols.Select(c => Tok.Id(c.Name).Render())) + ") VALUES (" + string.Join(", ", cols.Select((c, i) => "?")) + ")";
                bool own = tranCount == 0;
                if (own) Exec("BEGIN");
                try
                {
                    if (raw.sqlite3_prepare_v2(Db, sql, out sqlite3_stmt stmt) != raw.SQLITE_OK) throw Translate(raw.sqlite3_errmsg(Db).utf8_to_string(), sql);
                    try
                    {
                        foreach (var row in rows)
                        {
                            raw.sqlite3_reset(stmt);
                            for (int i = 0; i < cols.Count; i++)
                            {
                                var v = ToSqlite(row[i], cols[i].Kind);
                                switch (v)
                                {
                                    case null: raw.sqlite3_bind_null(stmt, i + 1); break;
                                    case long l: raw.sqlite3_bind_int64(stmt, i + 1, l); break;
                                    case double d: raw.sqlite3_bind_double(stmt, i + 1, d); break;
                                    case byte[] b: raw.sqlite3_bind_blob(stmt, i + 1, b); break;
                                    default: raw.sqlite3_bind_text(stmt, i + 1, (string)v); break;
                                }
                            }
                            if (raw.sqlite3_step(stmt) != raw.SQLITE_DONE) throw Translate(raw.sqlite3_errmsg(Db).utf8_to_string(), sql);
                        }
                    }
                    finally { raw.sqlite3_finalize(stmt); }
                    if (own) Exec("COMMIT");
                }
                catch { if (own) Exec("ROLLBACK"); throw; }
                bulkTable = null;
                w.Done(0xFD, TdsWriter.DoneCount, rows.Count, 0xF0);
            }
            catch (SqlError e) { Fail(e); }
        }
        #endregion
    }
}
