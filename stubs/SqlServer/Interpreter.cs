// Stand-in for SQL Server: splits a T-SQL batch into statements (T-SQL needs no semicolons) and runs them:
// control flow (IF/ELSE, WHILE, BEGIN…END, TRY/CATCH, RETURN), variables (DECLARE, SET, SELECT @v =), SET options,
// transactions, USE, DDL, and DML through SqlRewriter on SQLite.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    public sealed partial class Session
    {
        #region statements
        internal abstract class Stmt { }
        internal sealed class Simple : Stmt { public List<Tok> T; public override string ToString() => SqlRewriter.Render(T); }
        internal sealed class Block : Stmt { public List<Stmt> Body = new List<Stmt>(); }
        internal sealed class If : Stmt { public List<Tok> Cond; public Stmt Then, Else; }
        internal sealed class While : Stmt { public List<Tok> Cond; public Stmt Body; }
        internal sealed class Try : Stmt { public Block Body, Catch; }

        sealed class ReturnSignal : Exception { public int Value; public ReturnSignal(int v) { Value = v; } }
        sealed class LoopSignal : Exception { public bool Break; public LoopSignal(bool b) { Break = b; } }

        static readonly HashSet<string> Starters = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SELECT", "INSERT", "UPDATE", "DELETE", "CREATE", "DROP", "ALTER", "DECLARE", "SET", "IF", "ELSE", "BEGIN", "END", "RETURN", "EXEC", "EXECUTE",
            "TRUNCATE", "USE", "WHILE", "PRINT", "WITH", "MERGE", "RAISERROR", "THROW", "COMMIT", "ROLLBACK", "DBCC", "GOTO", "BREAK", "CONTINUE",
        };

        internal sealed class Parser
        {
            readonly List<Tok> t; int p;
            public Parser(List<Tok> tokens) { t = tokens; }
            bool At(string s) => p < t.Count && t[p].Kind == TokKind.Word && t[p].Is(s);

            public List<Stmt> All()
            {
                var list = new List<Stmt>();
                while (true)
                {
                    while (p < t.Count && t[p].Is(";")) p++;
                    if (p >= t.Count) return list;
                    if (At("END") || At("ELSE")) throw new SqlError(156, "Incorrect syntax near the keyword '" + t[p].Text.ToUpperInvariant() + "'.", 15);
                    list.Add(Statement());
                }
            }

            Stmt Statement()
            {
                while (p < t.Count && t[p].Is(";")) p++;
                if (p >= t.Count) throw new SqlError(102, "Incorrect syntax near the end of the batch.", 15);
                if (At("BEGIN"))
                {
                    var next = p + 1 < t.Count ? t[p + 1] : null;
                    if (next != null && (next.Is("TRAN") || next.Is("TRANSACTION") || next.Is("DISTRIBUTED"))) return SimpleStmt();
                    if (next != null && next.Is("TRY"))
                    {
                        p += 2;
                        var body = BlockUntil("TRY");
                        if (!(At("BEGIN") && p + 1 < t.Count && t[p + 1].Is("CATCH"))) throw new SqlError(102, "Incorrect syntax: BEGIN TRY without BEGIN CATCH.", 15);
                        p += 2;
                        return new Try { Body = body, Catch = BlockUntil("CATCH") };
                    }
                    p++;
                    return BlockUntil(null);
                }
                if (At("IF"))
                {
                    p++;
                    var s = new If { Cond = Collect(true) };
                    s.Then = Statement();
                    while (p < t.Count && t[p].Is(";")) p++;
                    if (At("ELSE")) { p++; s.Else = Statement(); }
                    return s;
                }
                if (At("WHILE"))
                {
                    p++;
                    var s = new While { Cond = Collect(true) };
                    s.Body = Statement();
                    return s;
                }
                if ((At("CREATE") || At("ALTER")) && IsRoutine(t, p))
                {
                    var s = new Simple { T = t.GetRange(p, t.Count - p) };
                    p = t.Count;
                    return s;
                }
                return SimpleStmt();
            }

            Block BlockUntil(string endWord)
            {
                var b = new Block();
                while (true)
                {
                    while (p < t.Count && t[p].Is(";")) p++;
                    if (p >= t.Count) throw new SqlError(102, "Incorrect syntax: missing END.", 15);
                    if (At("END")) { p++; if (endWord != null && p < t.Count && t[p].Is(endWord)) p++; return b; }
                    b.Body.Add(Statement());
                }
            }

            Simple SimpleStmt()
            {
                int start = p;
                p++;
                Collect(false, start);
                return new Simple { T = t.GetRange(start, p - start) };
            }

            /// <summary>Advances over the tokens of one statement (or an IF/WHILE condition) up to the next statement start.</summary>
            List<Tok> Collect(bool condition, int start = -1)
            {
                int from = p, depth = 0, caseDepth = 0;
                string first = start >= 0 ? t[start].Up : "";
                string main = first;
                bool selectOrValuesSeen = false, setSeen = false;
                if (first == "SELECT") selectOrValuesSeen = true;
                for (; p < t.Count; p++)
                {
                    var k = t[p];
                    if (k.Is("(")) { depth++; continue; }
                    if (k.Is(")")) { depth--; continue; }
                    if (depth > 0) continue;
                    if (k.Is(";")) { if (!condition) { p++; } break; }
                    if (k.Kind != TokKind.Word) continue;
                    string u = k.Up;
                    if (u == "CASE") { caseDepth++; continue; }
                    if (u == "END" && caseDepth > 0) { caseDepth--; continue; }
                    if (u == "ELSE" && caseDepth > 0) continue;
                    if (u == "VALUES") selectOrValuesSeen = true;
                    if (!Starters.Contains(u)) continue;
                    if (p > 0 && t[p - 1].Is(".")) continue;
                    var prev = p > 0 ? t[p - 1] : null;
                    if (condition) break;
                    // the exceptions: words that start statements but belong to the current one
                    if (prev != null && prev.Is("ON") && (u == "DELETE" || u == "UPDATE")) continue;
                    if (prev != null && (prev.Is("FOR") || prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT"))) continue;
                    if (u == "WITH" && p + 1 < t.Count && (t[p + 1].Is("(") || t[p + 1].Is("TIES") || t[p + 1].Is("NOCHECK") || t[p + 1].Is("CHECK") || t[p + 1].Is("RECOMPILE") || t[p + 1].Is("ENCRYPTION") || t[p + 1].Is("EXECUTE"))) continue;
                    if (main == "WITH" && (u == "SELECT" || u == "INSERT" || u == "UPDATE" || u == "DELETE" || u == "MERGE")) { main = u; if (u == "SELECT") selectOrValuesSeen = true; continue; }
                    if (main == "INSERT" && !selectOrValuesSeen && (u == "SELECT" || u == "EXEC" || u == "EXECUTE" || u == "WITH")) { selectOrValuesSeen = true; continue; }
                    if (main == "UPDATE" && u == "SET" && !setSeen) { setSeen = true; continue; }
                    if (main == "ALTER" && (u == "DROP" || u == "ALTER" || u == "SET" || u == "WITH")) continue;
                    if (main == "DECLARE" && u == "SELECT" && prev != null && prev.Is("FOR")) continue;
                    if ((main == "COMMIT" || main == "ROLLBACK") && (u == "TRAN" || u == "TRANSACTION")) continue;
                    break;
                }
                return t.GetRange(from, p - from);
            }
        }

        static bool IsRoutine(List<Tok> t, int p)
        {
            int q = p + 1;
            if (q + 1 < t.Count && t[q].Is("OR") && t[q + 1].Is("ALTER")) q += 2;
            return q < t.Count && (t[q].Is("PROC") || t[q].Is("PROCEDURE") || t[q].Is("FUNCTION") || t[q].Is("TRIGGER") || t[q].Is("VIEW"));
        }
        #endregion

        #region batches
        static readonly Regex GoLine = new Regex(@"^\s*GO\s*(\d+)?\s*;?\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);

        /// <summary>Runs a SQL batch (parts split at GO lines) and answers through the writer.</summary>
        public void ExecuteBatch(string sql, TdsWriter writer)
        {
            Begin(writer);
            try
            {
                // SQL Server itself never sees GO, because client tools such as sqlcmd split
                // batches at it. Here the text is split at GO lines and the count after GO is
                // dropped, so the part before "GO 3" runs once, where sqlcmd would run it three
                // times.
                foreach (var part in GoLine.Split(sql).Where((s, i) => i % 2 == 0 || !Regex.IsMatch(s, @"^\d+$")))
                {
                    if (string.IsNullOrWhiteSpace(part)) continue;
                    scope = new Scope();
                    try { RunText(part); }
                    catch (ReturnSignal) { }
                }
            }
            catch (SqlError e) { Fail(e); }
        }

        /// <summary>Each request starts outside any procedure, whatever the last one left.</summary>
        void Begin(TdsWriter writer)
        {
            w = writer;
            procDepth = 0;
            capture = null;
        }

        void Fail(SqlError e)
        {
            TdsServer.Log("  -> error " + e.Number + ": " + e.Message);
            w.Error(e.Number, e.State, e.Class, e.Message);
            w.Done(DoneToken, TdsWriter.DoneError, 0);
        }

        /// <summary>Runs T-SQL text in the current scope.</summary>
        internal void RunText(string text)
        {
            var toks = SqlRewriter.Tokenize(text);
            if (toks.Count == 0) return;
            if ((toks[0].Is("CREATE") || toks[0].Is("ALTER")) && IsRoutine(toks, 0)) { CreateRoutine(toks, text); return; }
            // a batch that starts with a procedure's name runs that procedure (as SQL Server does)
            if (toks[0].Kind == TokKind.QuotedId || toks[0].Kind == TokKind.Word && !Starters.Contains(toks[0].Text) || toks[0].Is(".") && toks.Count > 1 && toks[1].Is("."))
                toks.Insert(0, new Tok(TokKind.Word, "EXEC"));
            foreach (var s in new Parser(toks).All()) Run(s);
        }

        void Run(Stmt s)
        {
            switch (s)
            {
                case Block b: foreach (var x in b.Body) Run(x); break;
                case If i:
                    if (Condition(i.Cond)) Run(i.Then);
                    else if (i.Else != null) Run(i.Else);
                    break;
                case While wl:
                    for (int guard = 0; Condition(wl.Cond); guard++)
                    {
                        // SQL Server sets no limit on WHILE iterations. This stub raises error
                        // 50000 once a loop passes a million rounds, so a condition that never
                        // turns false ends the batch with an error instead of hanging.
                        if (guard > 1000000) throw new SqlError(50000, "WHILE loop ran more than a million times in the stand-in.");
                        try { Run(wl.Body); }
                        catch (LoopSignal l) { if (l.Break) break; }
                    }
                    break;
                case Try tr:
                    try { Run(tr.Body); }
                    catch (SqlError e)
                    {
                        lastError = e;
                        Run(tr.Catch);
                    }
                    break;
                case Simple sm:
                    if (Trace) TdsServer.Log("  " + Short(sm.ToString()));
                    RunSimple(sm.T);
                    break;
            }
        }

        internal static bool Trace = Environment.GetEnvironmentVariable("SQLSTANDIN_TRACE") is "1" or "2";
        static string Short(string s) => s.Length > 200 ? s.Substring(0, 200) + "…" : s;
        SqlError lastError;
        internal SqlError LastError => lastError;

        bool Condition(List<Tok> cond)
        {
            var t = SqlRewriter.Rewrite(cond, this);
            var rs = Run("SELECT CASE WHEN " + SqlRewriter.Render(t) + " THEN 1 ELSE 0 END", null, out _);
            return rs != null && rs.Rows.Count > 0 && Convert.ToInt64(rs.Rows[0][0]) == 1;
        }

        /// <summary>The value of a T-SQL expression (evaluated by SQLite).</summary>
        internal object Evaluate(List<Tok> expr)
        {
            if (expr.Count == 1 && expr[0].Kind == TokKind.String) return expr[0].Text;
            var rs = Run("SELECT " + SqlRewriter.Render(SqlRewriter.Rewrite(expr, this)), null, out _);
            return rs != null && rs.Rows.Count > 0 ? RawValue(rs.Rows[0][0]) : null;
        }

        /// <summary>Back from a typed result value to the form SQLite keeps.</summary>
        static object RawValue(object v) => v is bool b ? (b ? 1L : 0L) : v is DateTime || v is decimal || v is Guid ? ToSqlite(v) : v;
        #endregion

        #region simple statements
        void RunSimple(List<Tok> t)
        {
            string first = t[0].Up;
            switch (first)
            {
                case "SELECT": Select(t); return;
                case "WITH":
                    {
                        var rw = SqlRewriter.Rewrite(t, this);
                        var rs = Run(SqlRewriter.Render(rw), null, out long ch, fmtOnly, Hints(rw), SqlRewriter.UnnamedItems(rw));
                        if (rs != null) SendResult(rs); else SendCount(ch);
                        return;
                    }
                case "INSERT": Insert(t); return;
                case "UPDATE": Update(t); return;
                case "DELETE": Delete(t); return;
                // MERGE, which SQL Server runs, is refused here with error 40002.
                case "MERGE": throw new SqlError(40002, "MERGE is not supported by the SQL Server stand-in.");
                case "DECLARE": Declare(t); return;
                case "SET": Set(t); return;
                case "CREATE": Create(t); return;
                case "DROP": Drop(t); return;
                case "ALTER": Alter(t); return;
                case "TRUNCATE":
                    {
                        var name = TableName(t, 2, out _);
                        Run("DELETE FROM " + name + "; DELETE FROM sqlite_sequence WHERE name = '" + Unquote(name).Replace("'", "''") + "'", null, out _);
                        SendDone();
                        return;
                    }
                case "EXEC": case "EXECUTE": Exec(t); return;
                case "USE":
                    {
                        string db = t.Count > 1 ? t[1].Text : "";
                        if (db == "") throw new SqlError(102, "Incorrect syntax near 'USE'.", 15);
                        string old = Database;
                        if (tranCount > 0) throw new SqlError(3902, "The stand-in cannot change database inside a transaction.");
                        Open(db);
                        if (capture == null) { w.EnvChange(1, Database, old); w.Error(5701, 1, 0, "Changed database context to '" + Database + "'.", info: true); }
                        return;
                    }
                case "BEGIN":
                    if (tranCount++ == 0) Exec("BEGIN");
                    return;
                case "COMMIT":
                    if (tranCount == 0) throw new SqlError(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
                    if (--tranCount == 0) Exec("COMMIT");
                    return;
                case "ROLLBACK":
                    if (tranCount == 0) throw new SqlError(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
                    // Every ROLLBACK here undoes the whole transaction and sets the count to zero.
                    // That includes ROLLBACK TRANSACTION with a savepoint name, which in SQL
                    // Server rolls back only to that savepoint.
                    tranCount = 0; Exec("ROLLBACK");
                    return;
                case "PRINT":
                    {
                        var v = Evaluate(t.Skip(1).ToList());
                        if (capture == null) w.Error(0, 1, 0, Convert.ToString(v, CultureInfo.InvariantCulture) ?? "", info: true);
                        return;
                    }
                case "RAISERROR":
                    {
                        var args = Args(t, 1);
                        // The first argument is taken only as message text, so RAISERROR(50001,
                        // 16, 1) reports "50001". SQL Server would look message 50001 up in
                        // sys.messages.
                        string msg = Convert.ToString(args.Count > 0 ? Evaluate(args[0]) : "", CultureInfo.InvariantCulture);
                        int sev = args.Count > 1 ? Convert.ToInt32(Evaluate(args[1])) : 16, state = args.Count > 2 ? Convert.ToInt32(Evaluate(args[2])) : 1;
                        // Only %s, %d and %i are filled, left to right, one argument each, and no
                        // width or precision is read. SQL Server's RAISERROR also handles other
                        // specifiers such as %u and %x, and width and precision fields.
                        for (int i = 3; i < args.Count; i++) { var re = new Regex("%[sdi]"); msg = re.Replace(msg, Convert.ToString(Evaluate(args[i]), CultureInfo.InvariantCulture), 1); }
                        if (sev <= 10) { if (capture == null) w.Error(50000, (byte)state, (byte)sev, msg, info: true); return; }
                        // Any severity above 18 is lowered to 18, and no WITH LOG is required. SQL
                        // Server demands WITH LOG for severity 19 and up, and ends the connection
                        // from 20.
                        throw new SqlError(50000, msg, (byte)Math.Min(sev, 18), (byte)state);
                    }
                case "THROW":
                    {
                        // A bare THROW rethrows the last error caught by any TRY/CATCH in this
                        // session, even after that CATCH block has ended. SQL Server gives error
                        // 10704 for a bare THROW anywhere outside a CATCH block.
                        if (t.Count == 1) throw lastError ?? new SqlError(10704, "To rethrow an error, a THROW statement must be used inside a CATCH block.");
                        var args = Args(t, 1, false);
                        throw new SqlError(Convert.ToInt32(Evaluate(args[0])), Convert.ToString(Evaluate(args[1]), CultureInfo.InvariantCulture), 16, (byte)Convert.ToInt32(Evaluate(args[2])));
                    }
                case "RETURN":
                    throw new ReturnSignal(t.Count > 1 && !t[1].Is(";") ? Convert.ToInt32(Evaluate(t.Skip(1).Where(x => !x.Is(";")).ToList())) : 0);
                case "BREAK": throw new LoopSignal(true);
                case "CONTINUE": throw new LoopSignal(false);
                case "DBCC":
                    // Of the DBCC commands only CHECKIDENT with a parenthesised argument list
                    // acts. It sets sqlite_sequence to the reseed value, or to 0 when none is
                    // given, so DBCC CHECKIDENT('t') restarts numbering where SQL Server only
                    // reports or corrects the identity. Every other DBCC command is silently
                    // ignored.
                    if (t.Count > 3 && t[1].Is("CHECKIDENT"))
                    {
                        var args = Args(t, 2);
                        string table = Unquote(SqlRewriter.Render(SqlRewriter.Rewrite(SqlRewriter.Tokenize(args[0][0].Text), this)));
                        long seed = args.Count > 2 ? Convert.ToInt64(Evaluate(args[2])) : 0;
                        Run("UPDATE sqlite_sequence SET seq = @s WHERE name = @n", new Dictionary<string, object> { ["@s"] = seed, ["@n"] = table }, out _);
                    }
                    return;
                // GOTO and labels, which SQL Server supports, are refused with error 40003.
                case "GOTO": throw new SqlError(40003, "GOTO is not supported by the SQL Server stand-in.");
                default: throw new SqlError(102, "Incorrect syntax near '" + t[0].Text + "'.", 15);
            }
        }

        static string Unquote(string s) => s.Length > 1 && s[0] == '"' && s[s.Length - 1] == '"' ? s.Substring(1, s.Length - 2).Replace("\"\"", "\"") : s;

        /// <summary>The SQLite name (quoted) of the table named at t[i]; end is the index after the name.</summary>
        string TableName(List<Tok> t, int i, out int end)
        {
            if (i < t.Count && t[i].Kind == TokKind.Var && IsTableVariable(t[i].Text)) { end = i + 1; return Tok.Id(t[i].Text).Render(); }
            var raw = SqlRewriter.NameParts(t, i, out end);
            var parts = SqlRewriter.ResolveParts(raw, this);
            if (parts.Count == 0) throw new SqlError(102, "Incorrect syntax near '" + (i < t.Count ? t[i].Text : "") + "'.", 15);
            if (parts.Count == 1 && parts[0].StartsWith("@") && IsTableVariable(parts[0])) return Tok.Id(parts[0]).Render();
            string db = SqlRewriter.DatabasePart(raw), schema = db == null ? null : DatabaseSchema(db);
            return (schema == null ? "" : Tok.Id(schema).Render() + ".") + Tok.Id(string.Join(".", parts)).Render();
        }

        /// <summary>Splits "(a, b, c)" or "a, b, c" at top-level commas, starting at index i.</summary>
        internal static List<List<Tok>> Args(List<Tok> t, int i, bool parens = true)
        {
            int end = t.Count;
            if (parens && i < t.Count && t[i].Is("(")) { end = SqlRewriter.Close(t, i); i++; }
            var list = new List<List<Tok>>();
            var cur = new List<Tok>();
            int depth = 0;
            for (; i < end; i++)
            {
                if (t[i].Is(";") && depth == 0) break;
                if (t[i].Is("(")) depth++;
                if (t[i].Is(")")) depth--;
                if (depth == 0 && t[i].Is(",")) { list.Add(cur); cur = new List<Tok>(); continue; }
                cur.Add(t[i]);
            }
            if (cur.Count > 0) list.Add(cur);
            return list;
        }

        void Select(List<Tok> t)
        {
            // SELECT @a = expr, @b = expr [FROM ...]: assignment
            int i = 1;
            if (i < t.Count && (t[i].Is("DISTINCT") || t[i].Is("ALL"))) i++;
            if (i < t.Count && t[i].Is("TOP")) i += t[i + 1].Is("(") ? SqlRewriter.Close(t, i + 1) - i + 1 : 2;
            if (i + 1 < t.Count && t[i].Kind == TokKind.Var && (t[i + 1].Is("=") || t[i + 1].Is("+=")) && !t[i].Text.StartsWith("@@"))
            {
                var targets = new List<(string name, bool add)>();
                var sel = new List<Tok>(t.GetRange(0, i));
                int depth = 0, j = i; bool itemStart = true;
                for (; j < t.Count; j++)
                {
                    var k = t[j];
                    if (k.Is("(")) depth++;
                    if (k.Is(")")) depth--;
                    if (depth == 0 && (k.Is("FROM") || k.Is("WHERE") || k.Is("ORDER") || k.Is("GROUP") || k.Is(";"))) break;
                    if (itemStart && k.Kind == TokKind.Var && j + 1 < t.Count && (t[j + 1].Is("=") || t[j + 1].Is("+=")))
                    { targets.Add((k.Text, t[j + 1].Is("+="))); if (t[j + 1].Is("+=")) { sel.Add(k); sel.Add(Tok.Sym("+")); } j++; itemStart = false; continue; }
                    itemStart = depth == 0 && k.Is(",");
                    sel.Add(k);
                }
                sel.AddRange(t.Skip(j));
                var rs = Run(SqlRewriter.Render(SqlRewriter.Rewrite(sel, this)), null, out _);
                if (rs != null && rs.Rows.Count > 0)
                {
                    var row = rs.Rows[rs.Rows.Count - 1];
                    for (int k = 0; k < targets.Count && k < row.Length; k++) Assign(targets[k].name, RawValue(row[k]));
                }
                lastRowCount = rs?.Rows.Count ?? 0;
                return;
            }
            // SELECT ... INTO table FROM ...: create the table with the declared types, then fill it
            int into = SqlRewriter.TopLevel(t, 1, t.Count, "INTO");
            if (into > 0)
            {
                var table = TableName(t, into + 1, out int end);
                bool temp = Unquote(table).StartsWith("#");
                var query = SqlRewriter.Rewrite(t.Take(into).Concat(t.Skip(end)).ToList(), this);
                string q = SqlRewriter.Render(query);
                var meta = Run(q, null, out _, metadataOnly: true);
                var decl = DeclaredTypes(q);
                var cols = meta.Columns.Select((c, k) => Tok.Id(c.Name).Render() + (decl[k] != null ? " " + decl[k] : "")).ToList();
                // Each new column gets the type SQLite declares for that result column. A computed
                // column has no declared type and is created untyped, whereas SQL Server derives a
                // type for every column of SELECT INTO.
                Run("CREATE " + (temp ? "TEMP " : "") + "TABLE " + table + " (" + string.Join(", ", cols) + ")", null, out _);
                Run("INSERT INTO " + table + " " + q, null, out long n);
                SendCount(n);
                return;
            }
            var rw = SqlRewriter.Rewrite(t, this);
            var result = Run(SqlRewriter.Render(rw), null, out _, fmtOnly, Hints(rw), SqlRewriter.UnnamedItems(rw));
            if (result != null) SendResult(result); else SendDone();
        }

        string[] DeclaredTypes(string sql)
        {
            SQLitePCL.raw.sqlite3_prepare_v2(Db, sql, out var stmt, out _);
            try
            {
                int n = SQLitePCL.raw.sqlite3_column_count(stmt);
                var r = new string[n];
                for (int i = 0; i < n; i++) r[i] = SQLitePCL.raw.sqlite3_column_decltype(stmt, i).utf8_to_string();
                return r;
            }
            finally { SQLitePCL.raw.sqlite3_finalize(stmt); }
        }

        void Assign(string name, object value)
        {
            if (!scope.Vars.TryGetValue(name, out var v)) throw new SqlError(137, "Must declare the scalar variable \"" + name + "\".", 15, 2);
            v.Value = Coerce(value, v.Type);
        }

        /// <summary>A value converted as T-SQL converts it into a variable of the declared type.</summary>
        internal static object Coerce(object value, string type)
        {
            if (value == null || type == null) return value;
            var c = FromDecl(type);
            if (c == null) return value;
            switch (c.Kind)
            {
                case SqlKind.NVarChar:
                    // SQL Server converts a float to a string with at most six significant digits
                    // by default. Here a double is written with round-trip precision, so a third
                    // comes out as 0.3333333333333333.
                    var s = value is double d ? d.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
                    return c.Length > 0 && s.Length > c.Length ? s.Substring(0, c.Length) : s;
                case SqlKind.Date: case SqlKind.DateTime:
                    return TryDate(value, out var dt) ? ToSqlite(dt, c.Kind) : throw new SqlError(241, "Conversion failed when converting date and/or time from character string.");
                case SqlKind.Float: case SqlKind.Real: case SqlKind.Decimal: case SqlKind.Money:
                    if (!TryConvert(value, new ColumnInfo { Kind = SqlKind.Float }, out var f)) throw new SqlError(8114, "Error converting data type varchar to numeric.");
                    // Decimal and money values are kept as doubles, rounded away from zero to the
                    // declared scale (4 places for money). They therefore carry binary
                    // floating-point error that SQL Server's exact decimal and money types do not.
                    return c.Kind == SqlKind.Decimal ? Math.Round((double)f, c.Scale, MidpointRounding.AwayFromZero) : c.Kind == SqlKind.Money ? Math.Round((double)f, 4, MidpointRounding.AwayFromZero) : f;
                // Guid and binary values are returned as given. A badly formed string is not
                // refused, as SQL Server refuses it for uniqueidentifier.
                case SqlKind.Guid: case SqlKind.VarBinary: return value;
                default:
                    if (value is double dd) return c.Kind == SqlKind.Bit ? (dd != 0 ? 1L : 0L) : (long)Math.Truncate(dd);
                    if (TryConvert(value, c, out var r)) return RawValue(r);
                    throw new SqlError(245, "Conversion failed when converting the varchar value '" + value + "' to data type " + type.ToLowerInvariant() + ".");
            }
        }

        void Declare(List<Tok> t)
        {
            foreach (var item in Args(t, 1, false))
            {
                if (item.Count < 2 || item[0].Kind != TokKind.Var) throw new SqlError(102, "Incorrect syntax near 'DECLARE'.", 15);
                int k = 1;
                if (item[k].Is("AS")) k++;
                if (item[k].Is("TABLE"))
                {
                    string name = item[0].Text;
                    scope.Vars[name] = new Variable { Type = "TABLE", Table = true };
                    Run("DROP TABLE IF EXISTS temp." + Tok.Id(name).Render(), null, out _);
                    Run("CREATE TEMP TABLE " + Tok.Id(name).Render() + " " + SqlRewriter.Render(CreateTableDefs(item.Skip(k + 1).ToList())), null, out _);
                    continue;
                }
                // Cursors, which SQL Server supports, are refused with error 40004.
                if (item[k].Is("CURSOR")) throw new SqlError(40004, "Cursors are not supported by the SQL Server stand-in.");
                int eq = item.FindIndex(k, x => x.Is("="));
                string type = string.Concat(item.Skip(k).Take((eq < 0 ? item.Count : eq) - k).Select(x => x.Text));
                var v = new Variable { Type = type };
                scope.Vars[item[0].Text] = v;
                if (eq > 0) v.Value = Coerce(Evaluate(item.Skip(eq + 1).ToList()), type);
            }
        }

        void Set(List<Tok> t)
        {
            if (t.Count >= 3 && t[1].Kind == TokKind.Var)
            {
                string op = t[2].Text;
                var expr = t.Skip(3).Where(x => !x.Is(";")).ToList();
                if (op == "=") { Assign(t[1].Text, Evaluate(expr)); return; }
                if (op.Length == 2 && op[1] == '=' && "+-*/".Contains(op[0]))
                {
                    var full = new List<Tok> { t[1], Tok.Sym(op.Substring(0, 1)), Tok.Sym("(") }; full.AddRange(expr); full.Add(Tok.Sym(")"));
                    Assign(t[1].Text, Evaluate(full));
                    return;
                }
                throw new SqlError(102, "Incorrect syntax near '" + op + "'.", 15);
            }
            string option = t.Count > 1 ? t[1].Up : "";
            bool on = t.Count > 2 && t[t.Count - 1].Is("ON") || t.Count > 3 && t[t.Count - 2].Is("ON") && t[t.Count - 1].Is(";");
            if (option == "NOCOUNT") noCount = on;
            else if (option == "FMTONLY") fmtOnly = on;
            // other SET options (ANSI_NULLS, QUOTED_IDENTIFIER, DATEFORMAT, IDENTITY_INSERT, XACT_ABORT …) change nothing here
        }
        #endregion
    }
}
