// Stand-in for SQL Server: splits T-SQL into tokens and rewrites a statement into the SQLite text that does the
// same: names ([x], dbo., db.., schema.table, #temp), table hints, TOP, T-SQL functions, CONVERT/CAST, string +,
// "alias = expr", system views (sys.*, INFORMATION_SCHEMA.*) and OBJECT_ID().
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    public enum TokKind { Word, QuotedId, String, Number, Var, Symbol, Raw }

    public sealed class Tok
    {
        public TokKind Kind; public string Text;
        public string Up => Kind == TokKind.Word ? Text.ToUpperInvariant() : Kind == TokKind.Symbol ? Text : "";
        public Tok(TokKind k, string t) { Kind = k; Text = t; }
        public bool Is(string upper) => (Kind == TokKind.Word || Kind == TokKind.Symbol) && string.Equals(Text, upper, StringComparison.OrdinalIgnoreCase);
        public bool IsName => Kind == TokKind.Word || Kind == TokKind.QuotedId;
        public override string ToString() => Render();
        public string Render()
        {
            switch (Kind)
            {
                case TokKind.QuotedId: return "\"" + Text.Replace("\"", "\"\"") + "\"";
                case TokKind.String: return "'" + Text.Replace("'", "''") + "'";
                default: return Text;
            }
        }
        public static Tok Sym(string s) => new Tok(TokKind.Symbol, s);
        public static Tok Raw(string s) => new Tok(TokKind.Raw, s);
        public static Tok Str(string s) => new Tok(TokKind.String, s);
        public static Tok Id(string s) => new Tok(TokKind.QuotedId, s);
    }

    public interface IRewriteContext
    {
        bool IsSchema(string name);
        int TranCount { get; }
        object VariableValue(string name); // value of a declared variable or parameter (null if unknown)
        bool IsTableVariable(string name);
        string VariableType(string name);
        string DatabaseSchema(string database); // SQLite schema of another database named in a 3-part name (null: the current one)
    }

    public static class SqlRewriter
    {
        #region tokenizer
        public static List<Tok> Tokenize(string sql)
        {
            var list = new List<Tok>();
            int i = 0, n = sql.Length;
            while (i < n)
            {
                char ch = sql[i];
                if (char.IsWhiteSpace(ch)) { i++; continue; }
                if (ch == '-' && i + 1 < n && sql[i + 1] == '-') { while (i < n && sql[i] != '\n') i++; continue; }
                if (ch == '/' && i + 1 < n && sql[i + 1] == '*')
                {
                    int depth = 0;
                    while (i < n)
                    {
                        if (sql[i] == '/' && i + 1 < n && sql[i + 1] == '*') { depth++; i += 2; }
                        else if (sql[i] == '*' && i + 1 < n && sql[i + 1] == '/') { depth--; i += 2; if (depth == 0) break; }
                        else i++;
                    }
                    continue;
                }
                if ((ch == 'N' || ch == 'n') && i + 1 < n && sql[i + 1] == '\'') { i++; ch = '\''; }
                if (ch == '\'')
                {
                    var sb = new StringBuilder(); i++;
                    while (i < n)
                    {
                        if (sql[i] == '\'') { if (i + 1 < n && sql[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } i++; break; }
                        sb.Append(sql[i++]);
                    }
                    list.Add(new Tok(TokKind.String, sb.ToString()));
                    continue;
                }
                if (ch == '[' || ch == '"')
                {
                    char close = ch == '[' ? ']' : '"';
                    var sb = new StringBuilder(); i++;
                    while (i < n)
                    {
                        if (sql[i] == close) { if (i + 1 < n && sql[i + 1] == close) { sb.Append(close); i += 2; continue; } i++; break; }
                        sb.Append(sql[i++]);
                    }
                    list.Add(new Tok(TokKind.QuotedId, sb.ToString()));
                    continue;
                }
                if (ch == '0' && i + 1 < n && (sql[i + 1] == 'x' || sql[i + 1] == 'X'))
                {
                    int s = i; i += 2;
                    while (i < n && Uri.IsHexDigit(sql[i])) i++;
                    string hex = sql.Substring(s + 2, i - s - 2);
                    list.Add(Tok.Raw("X'" + (hex.Length % 2 == 1 ? "0" : "") + hex + "'"));
                    continue;
                }
                if (char.IsDigit(ch) || (ch == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
                {
                    int s = i;
                    while (i < n && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                    if (i < n && (sql[i] == 'e' || sql[i] == 'E') && i + 1 < n && (char.IsDigit(sql[i + 1]) || sql[i + 1] == '-' || sql[i + 1] == '+'))
                    { i += 2; while (i < n && char.IsDigit(sql[i])) i++; }
                    list.Add(new Tok(TokKind.Number, sql.Substring(s, i - s)));
                    continue;
                }
                if (ch == '@' || ch == '#' || IsIdStart(ch))
                {
                    int s = i; i++;
                    while (i < n && (IsIdPart(sql[i]) || ((ch == '@' || ch == '#') && (sql[i] == '@' || sql[i] == '#')))) i++;
                    string w = sql.Substring(s, i - s);
                    list.Add(ch == '@' ? new Tok(TokKind.Var, w) : ch == '#' ? Tok.Id(w) : new Tok(TokKind.Word, w));
                    continue;
                }
                string two = i + 1 < n ? sql.Substring(i, 2) : "";
                if (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "!<" || two == "!>" || two == "||" || two == "+=" || two == "-=" || two == "*=" || two == "/=" || two == "::")
                { list.Add(Tok.Sym(two)); i += 2; continue; }
                list.Add(Tok.Sym(ch.ToString())); i++;
            }
            return list;
        }
        static bool IsIdStart(char c) => char.IsLetter(c) || c == '_';
        static bool IsIdPart(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '$';

        public static string Render(IEnumerable<Tok> toks) => string.Join(" ", toks.Select(t => t.Render()));

        public static int Close(List<Tok> t, int open)
        {
            int depth = 0;
            for (int i = open; i < t.Count; i++)
            {
                if (t[i].Is("(")) depth++;
                else if (t[i].Is(")")) { depth--; if (depth == 0) return i; }
            }
            return t.Count - 1;
        }
        #endregion

        #region names
        /// <summary>Reads a multi-part name at i (a.b.c, db..t, [x].[y]) and returns its parts and the index after it.</summary>
        public static List<string> NameParts(List<Tok> t, int i, out int end)
        {
            var parts = new List<string>();
            end = i;
            if (i >= t.Count) return parts;
            if (t[i].IsName) { parts.Add(t[i].Text); end = i + 1; }
            else if (t[i].Is(".")) parts.Add("");
            else return parts;
            while (end < t.Count && t[end].Is("."))
            {
                if (end + 1 < t.Count && t[end + 1].IsName) { parts.Add(t[end + 1].Text); end += 2; }
                else if (end + 1 < t.Count && t[end + 1].Is(".")) { parts.Add(""); end += 1; }
                else break;
            }
            return parts;
        }

        /// <summary>Drops server, database and dbo parts; joins a known schema with its table ("LN.TB_ART_69").</summary>
        public static List<string> ResolveParts(List<string> parts, IRewriteContext ctx)
        {
            int k = -1;
            for (int j = 0; j < parts.Count - 1; j++) if (parts[j] == "" || parts[j].Equals("dbo", StringComparison.OrdinalIgnoreCase)) k = j;
            var p = parts.Skip(k + 1).ToList();
            for (int j = 0; j < p.Count - 1; j++)
                if (ctx != null && ctx.IsSchema(p[j]))
                {
                    var r = new List<string> { p[j] + "." + p[j + 1] };
                    r.AddRange(p.Skip(j + 2));
                    return r;
                }
            return p;
        }

        /// <summary>The database part of db.dbo.table / db..table / server.db.dbo.table.column, or null.</summary>
        public static string DatabasePart(List<string> parts)
        {
            int k = -1;
            for (int j = 0; j < parts.Count - 1; j++) if (parts[j] == "" || parts[j].Equals("dbo", StringComparison.OrdinalIgnoreCase)) k = j;
            return k >= 1 && parts[k - 1] != "" ? parts[k - 1] : null;
        }

        /// <summary>The SQLite table name that a T-SQL object name ('dbo.X', '[LN].[X]', 'tempdb..#t') stands for.</summary>
        public static string ObjectName(string text, IRewriteContext ctx)
        {
            var t = Tokenize(text);
            var parts = ResolveParts(NameParts(t, 0, out _), ctx);
            return parts.Count == 0 ? text : string.Join(".", parts);
        }

        const string UserTables = "type='table' AND name NOT LIKE 'sqlite%' AND name NOT LIKE '\\_\\_standin%' ESCAPE '\\'";
        /// <summary>
        /// Every catalog column reports master, and sys.databases has the single row master with ID
        /// 1. SQL Server lists its actual databases and reports the current catalog.
        /// </summary>
        static readonly Dictionary<string, string> SystemViews = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["sys.tables"] = "(SELECT substr(name, instr(name, '.') + 1) AS name, rowid AS object_id, 'U' AS type, 'USER_TABLE' AS type_desc, 1 AS schema_id FROM sqlite_master WHERE " + UserTables + ")",
            ["sys.objects"] = "(SELECT substr(name, instr(name, '.') + 1) AS name, rowid AS object_id, rowid AS id, 'U' AS type, 'U' AS xtype, 'USER_TABLE' AS type_desc, 1 AS schema_id, 0 AS parent_object_id FROM sqlite_master WHERE " + UserTables +
                              " UNION ALL SELECT name, rowid, rowid, 'V', 'V', 'VIEW', 1, 0 FROM sqlite_master WHERE type='view'" +
                              " UNION ALL SELECT name, 1000000+rowid, 1000000+rowid, kind, kind, CASE kind WHEN 'P' THEN 'SQL_STORED_PROCEDURE' ELSE 'SQL_SCALAR_FUNCTION' END, 1, 0 FROM __standin_procs)",
            ["sys.procedures"] = "(SELECT name, 1000000+rowid AS object_id, 'P' AS type, 1 AS schema_id FROM __standin_procs WHERE kind='P')",
            ["sys.columns"] = "(SELECT p.name AS name, m.rowid AS object_id, p.cid+1 AS column_id, CASE p.\"notnull\" WHEN 1 THEN 0 ELSE 1 END AS is_nullable FROM sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type='table')",
            ["sys.schemas"] = "(SELECT 'dbo' AS name, 1 AS schema_id UNION ALL SELECT name, rowid+1 FROM __standin_schemas)",
            ["sys.indexes"] = "(SELECT i.name AS name, t.rowid AS object_id FROM sqlite_master i JOIN sqlite_master t ON t.name=i.tbl_name AND t.type='table' WHERE i.type='index')",
            ["sys.databases"] = "(SELECT 'master' AS name, 1 AS database_id)",
            ["sysobjects"] = "(SELECT substr(name, instr(name, '.') + 1) AS name, rowid AS id, 'U' AS xtype, 'U' AS type FROM sqlite_master WHERE " + UserTables + " UNION ALL SELECT name, 1000000+rowid, kind, kind FROM __standin_procs)",
            ["syscolumns"] = "(SELECT p.name AS name, m.rowid AS id, p.cid+1 AS colid FROM sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type='table')",
            ["INFORMATION_SCHEMA.TABLES"] = "(SELECT 'master' AS TABLE_CATALOG, CASE WHEN instr(name,'.')>0 THEN substr(name,1,instr(name,'.')-1) ELSE 'dbo' END AS TABLE_SCHEMA, substr(name,instr(name,'.')+1) AS TABLE_NAME, CASE type WHEN 'view' THEN 'VIEW' ELSE 'BASE TABLE' END AS TABLE_TYPE FROM sqlite_master WHERE (" + UserTables + ") OR type='view')",
            ["INFORMATION_SCHEMA.COLUMNS"] = "(SELECT 'master' AS TABLE_CATALOG, CASE WHEN instr(m.name,'.')>0 THEN substr(m.name,1,instr(m.name,'.')-1) ELSE 'dbo' END AS TABLE_SCHEMA, substr(m.name,instr(m.name,'.')+1) AS TABLE_NAME, p.name AS COLUMN_NAME, p.cid+1 AS ORDINAL_POSITION, lower(CASE WHEN instr(p.type,'(')>0 THEN substr(p.type,1,instr(p.type,'(')-1) ELSE p.type END) AS DATA_TYPE, CASE p.\"notnull\" WHEN 1 THEN 'NO' ELSE 'YES' END AS IS_NULLABLE, p.dflt_value AS COLUMN_DEFAULT FROM sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type='table')",
            ["INFORMATION_SCHEMA.ROUTINES"] = "(SELECT 'master' AS ROUTINE_CATALOG, 'dbo' AS ROUTINE_SCHEMA, name AS ROUTINE_NAME, name AS SPECIFIC_NAME, 'dbo' AS SPECIFIC_SCHEMA, CASE kind WHEN 'P' THEN 'PROCEDURE' ELSE 'FUNCTION' END AS ROUTINE_TYPE, definition AS ROUTINE_DEFINITION FROM __standin_procs)",
            ["INFORMATION_SCHEMA.SCHEMATA"] = "(SELECT 'dbo' AS SCHEMA_NAME UNION ALL SELECT name FROM __standin_schemas)",
        };

        public static string ObjectIdQuery(string name) =>
            "(SELECT oid FROM (SELECT rowid AS oid, name FROM sqlite_master WHERE type IN ('table','view') UNION ALL SELECT -rowid, name FROM sqlite_temp_master WHERE type='table' UNION ALL SELECT 1000000+rowid, name FROM __standin_procs) WHERE name = '" +
            name.Replace("'", "''") + "' COLLATE NOCASE LIMIT 1)";

        /// <summary>OBJECT_ID('name'): a table of another database (a 3-part name) is looked up in that attached database.</summary>
        public static string ObjectIdQuery(string text, IRewriteContext ctx)
        {
            string db = DatabasePart(NameParts(Tokenize(text), 0, out _)), schema = db == null ? null : ctx?.DatabaseSchema(db), name = ObjectName(text, ctx);
            if (schema == null) return ObjectIdQuery(name);
            return "(SELECT rowid FROM " + Tok.Id(schema).Render() + ".sqlite_master WHERE type IN ('table','view') AND name = '" + name.Replace("'", "''") + "' COLLATE NOCASE LIMIT 1)";
        }
        #endregion

        #region rewrite
        static readonly HashSet<string> Hints = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "NOLOCK", "READUNCOMMITTED", "UPDLOCK", "HOLDLOCK", "ROWLOCK", "PAGLOCK", "TABLOCK", "TABLOCKX", "READPAST", "XLOCK", "NOWAIT", "INDEX", "READCOMMITTED", "REPEATABLEREAD", "SERIALIZABLE", "FORCESEEK", "NOEXPAND" };
        /// <summary>
        /// SUBSTRING maps straight onto SQLite's substr, which counts a negative start from the end
        /// of the string. SQL Server counts it as positions before the first character, so
        /// SUBSTRING('abc', -1, 3) gives a there but c here.
        /// </summary>
        static readonly Dictionary<string, string> FunctionNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["ISNULL"] = "IFNULL", ["LEFT"] = "SQL_LEFT", ["RIGHT"] = "SQL_RIGHT", ["SUBSTRING"] = "substr", ["COUNT_BIG"] = "count",
            ["CEILING"] = "SQL_CEILING", ["FLOOR"] = "SQL_FLOOR", ["POWER"] = "SQL_POWER", ["STR"] = "SQL_STR", ["REPLACE"] = "SQL_REPLACE",
        };
        static readonly HashSet<string> DatePartFunctions = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "DATEDIFF", "DATEADD", "DATEPART", "DATENAME", "DATEDIFF_BIG" };
        static readonly HashSet<string> StringFunctions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "SQL_LEFT", "SQL_RIGHT", "substr", "UPPER", "LOWER", "LTRIM", "RTRIM", "TRIM", "SQL_REPLACE", "REPLICATE", "SPACE", "SQL_STR", "CONCAT", "QUOTENAME", "FORMAT", "NEWID", "CHAR", "NCHAR", "STUFF" };

        /// <summary>Rewrites one statement's tokens (in place) into tokens that SQLite runs.</summary>
        public static List<Tok> Rewrite(List<Tok> src, IRewriteContext ctx)
        {
            var t = new List<Tok>(src);
            Names(t, ctx);
            for (int i = 0; i < t.Count; i++)
            {
                var k = t[i];
                bool call = i + 1 < t.Count && t[i + 1].Is("(");
                // table hints: WITH (NOLOCK ...) and (NOLOCK)
                if (k.Is("WITH") && call && i + 2 < t.Count && t[i + 2].Kind == TokKind.Word && Hints.Contains(t[i + 2].Text))
                { t.RemoveRange(i, Close(t, i + 1) - i + 1); i--; continue; }
                // Both hint forms, WITH (NOLOCK ...) and a bare (NOLOCK), are deleted along with
                // their parentheses. Hints such as UPDLOCK, HOLDLOCK or INDEX therefore change no
                // locking or index choice here, whereas SQL Server applies them.
                if (k.Is("(") && i + 1 < t.Count && t[i + 1].Kind == TokKind.Word && Hints.Contains(t[i + 1].Text))
                { t.RemoveRange(i, Close(t, i) - i + 1); i--; continue; }
                if (k.Kind == TokKind.Var)
                {
                    if (ctx.IsTableVariable(k.Text)) { t[i] = Tok.Id(k.Text); continue; }
                    string up = k.Text.ToUpperInvariant();
                    // @@ERROR and @@FETCH_STATUS always become 0 and @@SPID always becomes 51. A
                    // failed statement or a fetch past the last row is not reported through them,
                    // and every session shows the same ID. SQL Server returns the last error
                    // number, -1 after a fetch past the end, and a per-session ID.
                    if (up == "@@IDENTITY") t[i] = Tok.Raw("last_insert_rowid()");
                    else if (up == "@@ROWCOUNT") t[i] = new Tok(TokKind.Var, "@__rowcount");
                    else if (up == "@@TRANCOUNT") t[i] = Tok.Raw(ctx.TranCount.ToString());
                    else if (up == "@@ERROR" || up == "@@FETCH_STATUS") t[i] = Tok.Raw("0");
                    else if (up == "@@SPID") t[i] = Tok.Raw("51");
                    else if (up == "@@VERSION") t[i] = Tok.Str("Microsoft SQL Server 2016 (stand-in on SQLite)");
                    else if (up == "@@SERVERNAME") t[i] = Tok.Str("SQLSTANDIN");
                    continue;
                }
                // The COLLATE keyword and the collation name after it are dropped. The comparison
                // then uses whatever collation SQLite applies to the operands (BINARY by default,
                // which is case-sensitive) instead of the named SQL Server collation.
                if (k.Kind == TokKind.Word && k.Up == "COLLATE" && i + 1 < t.Count) { t.RemoveRange(i, 2); i--; continue; }
                if (k.Kind == TokKind.Word && (k.Up == "CURRENT_TIMESTAMP")) { t[i] = Tok.Raw("GETDATE()"); continue; }
                if (k.Kind == TokKind.Word && k.Up == "MAX" && i >= 2 && t[i - 1].Is("(") && i + 1 < t.Count && t[i + 1].Is(")")) { t[i] = Tok.Raw("-1"); continue; }
                if (k.Kind != TokKind.Word || !call) continue;
                string name = k.Up;
                // SCOPE_IDENTITY() and IDENT_CURRENT('t') both become SQLite's last_insert_rowid()
                // for the connection, and the table name given to IDENT_CURRENT is discarded. SQL
                // Server's IDENT_CURRENT returns the last identity generated for that table in any
                // session.
                if (name == "SCOPE_IDENTITY" || name == "IDENT_CURRENT") { t.RemoveRange(i, Close(t, i + 1) - i + 1); t.Insert(i, Tok.Raw("last_insert_rowid()")); continue; }
                // Close removes every argument, so an object-type argument as in OBJECT_ID('X',
                // 'U') is ignored and any table, view or procedure of that name matches. SQL
                // Server returns NULL when the object's type differs.
                if (name == "OBJECT_ID" && i + 2 < t.Count && t[i + 2].Kind == TokKind.String)
                {
                    string obj = t[i + 2].Text;
                    t.RemoveRange(i, Close(t, i + 1) - i + 1); t.Insert(i, Tok.Raw(ObjectIdQuery(obj, ctx))); continue;
                }
                if (name == "OBJECT_ID") { t[i] = Tok.Raw("SQL_OBJECT_ID"); continue; }
                if (FunctionNames.TryGetValue(name, out var mapped)) { t[i] = Tok.Raw(mapped); continue; }
                if (DatePartFunctions.Contains(name) && i + 2 < t.Count && t[i + 2].IsName) { t[i + 2] = Tok.Str(t[i + 2].Text); continue; }
                if (name == "CONVERT" || name == "TRY_CONVERT")
                {
                    // CONVERT(type, x [, style]) -> SQL_CONVERT('type', x [, style])
                    int close = Close(t, i + 1), comma = TopLevel(t, i + 2, close, ",");
                    if (comma < 0) continue;
                    string type = string.Concat(src.Count > 0 ? t.GetRange(i + 2, comma - i - 2).Select(x => x.Kind == TokKind.Raw && x.Text == "-1" ? "MAX" : x.Text) : new string[0]);
                    t.RemoveRange(i + 2, comma - i - 2);
                    t.Insert(i + 2, Tok.Str(type));
                    t[i] = Tok.Raw(name == "CONVERT" ? "SQL_CONVERT" : "SQL_TRY_CONVERT");
                    continue;
                }
                if (name == "CAST" || name == "TRY_CAST")
                {
                    // CAST(x AS type) -> SQL_CONVERT('type', x)
                    int close = Close(t, i + 1), aS = TopLevel(t, i + 2, close, "AS");
                    if (aS < 0) continue;
                    string type = string.Concat(t.GetRange(aS + 1, close - aS - 1).Select(x => x.Kind == TokKind.Raw && x.Text == "-1" ? "MAX" : x.Text));
                    var expr = t.GetRange(i + 2, aS - i - 2);
                    t.RemoveRange(i + 2, close - i - 2);
                    t.InsertRange(i + 2, new[] { Tok.Str(type), Tok.Sym(",") }.Concat(expr));
                    t[i] = Tok.Raw(name == "CAST" ? "SQL_CONVERT" : "SQL_TRY_CONVERT");
                    continue;
                }
            }
            Top(t);
            ForXmlPath(t);
            OffsetFetch(t);
            AliasEquals(t);
            Concatenation(t, ctx);
            return t;
        }

        static readonly HashSet<string> Keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        { "FROM", "JOIN", "WHERE", "ON", "AND", "OR", "NOT", "IN", "EXISTS", "SELECT", "AS", "INTO", "UPDATE", "TABLE", "VALUES", "SET", "BY", "HAVING", "UNION", "ALL", "WITH", "CASE", "WHEN", "THEN", "ELSE", "END", "IS", "NULL", "LIKE", "BETWEEN", "DISTINCT", "TOP", "ORDER", "GROUP", "INNER", "LEFT", "RIGHT", "OUTER", "CROSS", "APPLY", "EXEC", "EXECUTE", "RETURN", "IF", "BEGIN", "DELETE", "INSERT", "DECLARE", "OUTPUT", "OVER", "PARTITION" };
        public static bool IsKeyword(Tok t) => t.Kind == TokKind.Word && Keywords.Contains(t.Text);

        public static int TopLevel(List<Tok> t, int from, int to, string what)
        {
            int depth = 0;
            for (int i = from; i < to && i < t.Count; i++)
            {
                if (t[i].Is("(")) depth++;
                else if (t[i].Is(")")) depth--;
                else if (depth == 0 && t[i].Is(what)) return i;
            }
            return -1;
        }

        static void Names(List<Tok> t, IRewriteContext ctx)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].IsName && !(t[i].Is(".") && i + 1 < t.Count && t[i + 1].Is(".") && (i == 0 || !t[i - 1].IsName))) continue;
                if (t[i].Kind == TokKind.Word && i + 1 < t.Count && !t[i + 1].Is(".")) continue;
                var parts = NameParts(t, i, out int end);
                if (parts.Count < 2) continue;
                string joined = string.Join(".", parts);
                if (SystemViews.TryGetValue(ResolveParts(parts, null).Count == 2 ? string.Join(".", ResolveParts(parts, null)) : joined, out var view) ||
                    SystemViews.TryGetValue(parts[parts.Count - 1], out view) && parts.Count >= 2 && parts[parts.Count - 2] == "")
                {
                    t.RemoveRange(i, end - i); t.Insert(i, Tok.Raw(view)); continue;
                }
                var res = ResolveParts(parts, ctx);
                var repl = new List<Tok>();
                string db = DatabasePart(parts), schema = db == null ? null : ctx?.DatabaseSchema(db);
                if (schema != null) { repl.Add(Tok.Id(schema)); repl.Add(Tok.Sym(".")); }
                for (int j = 0; j < res.Count; j++)
                {
                    if (j > 0) repl.Add(Tok.Sym("."));
                    bool word = j == res.Count - 1 && t[end - 1].Kind == TokKind.Word && res[j] == t[end - 1].Text && end < t.Count && t[end].Is("(");
                    repl.Add(word ? new Tok(TokKind.Word, res[j]) : Tok.Id(res[j]));
                }
                t.RemoveRange(i, end - i); t.InsertRange(i, repl);
                i += repl.Count - 1;
            }
            for (int i = 0; i < t.Count; i++)
                if (t[i].Kind == TokKind.Word && SystemViews.TryGetValue(t[i].Text, out var v) && !t[i].Text.Contains('.')) t[i] = Tok.Raw(v);
        }

        /// <summary>SELECT [DISTINCT] TOP n ... -> SELECT [DISTINCT] ... LIMIT n (at the end of that SELECT).</summary>
        static void Top(List<Tok> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].Is("TOP") || i == 0) continue;
                int sel = i - 1;
                if (t[sel].Is("DISTINCT") || t[sel].Is("ALL")) sel--;
                if (sel < 0 || !(t[sel].Is("SELECT") || t[sel].Is("DELETE") || t[sel].Is("UPDATE"))) continue;
                int valEnd;
                List<Tok> limit;
                if (t[i + 1].Is("(")) { valEnd = Close(t, i + 1); limit = t.GetRange(i + 1, valEnd - i); }
                else { valEnd = i + 1; limit = new List<Tok> { t[i + 1] }; }
                int removeTo = valEnd;
                bool percent = false;
                if (removeTo + 1 < t.Count && t[removeTo + 1].Is("PERCENT")) { removeTo++; percent = true; }
                if (removeTo + 2 < t.Count && t[removeTo + 1].Is("WITH") && t[removeTo + 2].Is("TIES")) removeTo += 2;
                t.RemoveRange(i, removeTo - i + 1);
                // TOP ... PERCENT, and TOP in DELETE or UPDATE, are removed without adding any
                // LIMIT, so every qualifying row is returned or changed. WITH TIES is dropped,
                // leaving a plain LIMIT n. SQL Server limits the rows to the given share or count
                // and keeps rows tied with the last one.
                if (percent || !t[sel].Is("SELECT")) continue;
                int depth = 0, at = t.Count;
                for (int j = i; j < t.Count; j++)
                {
                    if (t[j].Is("(")) depth++;
                    else if (t[j].Is(")")) { if (depth == 0) { at = j; break; } depth--; }
                    else if (depth == 0 && (t[j].Is("UNION") || t[j].Is("EXCEPT") || t[j].Is("INTERSECT") || t[j].Is(";"))) { at = j; break; }
                }
                t.Insert(at, Tok.Raw("LIMIT " + Render(limit)));
            }
        }

        /// <summary>(SELECT x FROM … FOR XML PATH('')[, TYPE])[.value(…)] -> (SELECT group_concat(x, '') FROM …): string aggregation.</summary>
        static void ForXmlPath(List<Tok> t)
        {
            for (int i = 0; i + 3 < t.Count; i++)
            {
                if (!(t[i].Is("FOR") && t[i + 1].Is("XML") && t[i + 2].Is("PATH") && t[i + 3].Is("("))) continue;
                int close = Close(t, i + 3);
                string element = close == i + 5 && t[i + 4].Kind == TokKind.String ? t[i + 4].Text : null;
                if (element != "") continue; // only PATH(''): plain concatenation
                int end = close + 1;
                if (end + 1 < t.Count && t[end].Is(",") && t[end + 1].Is("TYPE")) end += 2;
                t.RemoveRange(i, end - i);
                // the SELECT of this level: go back to the start of the enclosing parenthesis
                int depth = 0, sel = -1;
                for (int j = i - 1; j >= 0; j--)
                {
                    if (t[j].Is(")")) depth++;
                    else if (t[j].Is("(")) { if (depth == 0) break; depth--; }
                    else if (depth == 0 && t[j].Is("SELECT")) sel = j;
                }
                if (sel < 0) continue;
                int from = TopLevel(t, sel + 1, i, "FROM");
                int listEnd = from > 0 ? from : i;
                int first = sel + 1;
                if (t[first].Is("DISTINCT") || t[first].Is("ALL")) first++;
                // drop a column alias of the item ("AS [text()]" or "AS x")
                if (listEnd - 2 > first && t[listEnd - 2].Is("AS")) { t.RemoveRange(listEnd - 2, 2); listEnd -= 2; i -= 2; }
                t.Insert(listEnd, Tok.Raw(", '')"));
                t.Insert(first, Tok.Raw("group_concat("));
                i += 2;
                // (subquery).value('.', 'type') -> (subquery)
                int after = i;
                while (after < t.Count && !t[after].Is(")")) after++;
                if (after + 2 < t.Count && t[after + 1].Is(".") && t[after + 2].Text.Equals("value", StringComparison.OrdinalIgnoreCase) && after + 3 < t.Count && t[after + 3].Is("("))
                    t.RemoveRange(after + 1, Close(t, after + 3) - after);
            }
        }

        /// <summary>ORDER BY … OFFSET n ROWS [FETCH NEXT m ROWS ONLY] -> LIMIT m OFFSET n.</summary>
        static void OffsetFetch(List<Tok> t)
        {
            for (int i = 0; i + 2 < t.Count; i++)
            {
                if (!(t[i].Is("OFFSET") && (t[i + 2].Is("ROWS") || t[i + 2].Is("ROW")))) continue;
                var offset = t[i + 1];
                int end = i + 3;
                string limit = "-1";
                if (end + 4 < t.Count && t[end].Is("FETCH") && (t[end + 3].Is("ROWS") || t[end + 3].Is("ROW")) && t[end + 4].Is("ONLY")) { limit = t[end + 2].Render(); end += 5; }
                t.RemoveRange(i, end - i);
                t.Insert(i, Tok.Raw("LIMIT " + limit + " OFFSET " + offset.Render()));
            }
        }

        /// <summary>SELECT Alias = expr -> SELECT expr AS Alias (in every select list).</summary>
        static void AliasEquals(List<Tok> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].Is("SELECT")) continue;
                int j = i + 1;
                if (j < t.Count && (t[j].Is("DISTINCT") || t[j].Is("ALL"))) j++;
                int depth = 0, itemStart = j;
                for (; j <= t.Count; j++)
                {
                    bool end = j == t.Count;
                    if (!end && t[j].Is("(")) { depth++; continue; }
                    if (!end && t[j].Is(")")) { if (depth == 0) end = true; else { depth--; continue; } }
                    if (!end && depth > 0) continue;
                    if (!end && (t[j].Is("FROM") || t[j].Is("INTO") || t[j].Is("WHERE") || t[j].Is("UNION") || t[j].Is("GROUP") || t[j].Is("ORDER") || t[j].Is(";") || t[j].Is("EXCEPT") || t[j].Is("INTERSECT") || t[j].Raw().StartsWith("LIMIT"))) end = true;
                    if (end || t[j].Is(","))
                    {
                        if (j - itemStart >= 3 && (t[itemStart].IsName || t[itemStart].Kind == TokKind.String) && t[itemStart + 1].Is("=") && !IsKeyword(t[itemStart]))
                        {
                            var alias = t[itemStart].Kind == TokKind.String ? Tok.Id(t[itemStart].Text) : t[itemStart];
                            t.RemoveRange(itemStart, 2);
                            j -= 2;
                            t.Insert(j, Tok.Raw("AS")); t.Insert(j + 1, alias); j += 2;
                        }
                        if (end) break;
                        itemStart = j + 1;
                    }
                }
            }
        }

        /// <summary>The items of the outer select list of rewritten tokens (up to a "*", whose columns are unknown).</summary>
        public static List<List<Tok>> SelectItems(List<Tok> t) => SelectItems(t, out _, out _);

        /// <summary>The select list's items; listStart/listEnd bound its tokens (listEnd is -1 when a "*" cut it short).</summary>
        public static List<List<Tok>> SelectItems(List<Tok> t, out int listStart, out int listEnd)
        {
            var items = new List<List<Tok>>();
            listStart = listEnd = -1;
            int depth = 0, sel = -1;
            for (int i = 0; i < t.Count; i++)
            {
                if (t[i].Is("(")) depth++;
                else if (t[i].Is(")")) depth--;
                else if (depth == 0 && t[i].Is("SELECT")) { sel = i; break; }
            }
            if (sel < 0) return items;
            int j = sel + 1;
            if (j < t.Count && (t[j].Is("DISTINCT") || t[j].Is("ALL"))) j++;
            listStart = j;
            var item = new List<Tok>();
            depth = 0;
            for (; j <= t.Count; j++)
            {
                bool end = j == t.Count || depth == 0 && (t[j].Is("FROM") || t[j].Is("INTO") || t[j].Is("WHERE") || t[j].Is("GROUP") || t[j].Is("ORDER") || t[j].Is("UNION") || t[j].Is(";") || t[j].Raw().StartsWith("LIMIT"));
                if (end || depth == 0 && t[j].Is(","))
                {
                    if (item.Count > 0 && item[item.Count - 1].Is("*")) break;
                    items.Add(item);
                    item = new List<Tok>();
                    if (end) { listEnd = j; break; }
                    continue;
                }
                if (t[j].Is("(")) depth++;
                if (t[j].Is(")")) depth--;
                item.Add(t[j]);
            }
            return items;
        }

        /// <summary>SUM/MAX/MIN/AVG of a plain column: the function and the column's tokens, else null.</summary>
        public static (string fn, List<Tok> column)? Aggregate(List<Tok> item)
        {
            if (item.Count < 4 || !(item[0].Kind == TokKind.Word || item[0].Kind == TokKind.Raw) || !item[1].Is("(")) return null;
            string fn = item[0].Text.ToUpperInvariant();
            if (fn != "SUM" && fn != "MAX" && fn != "MIN" && fn != "AVG") return null;
            int close = Close(item, 1);
            bool alone = close == item.Count - 1 || close == item.Count - 2 && item[close + 1].IsName || close == item.Count - 3 && item[close + 1].Is("AS");
            var inner = item.GetRange(2, close - 2).Where(x => !x.Is("DISTINCT")).ToList();
            if (!alone || inner.Count == 0 || !inner.All(x => x.IsName || x.Is("."))) return null;
            return (fn, inner);
        }

        /// <summary>The declared type that a select item surely has (CONVERT/CAST target, GETDATE, COUNT), else null.</summary>
        public static List<string> ResultTypeHints(List<Tok> t, IRewriteContext ctx) =>
            SelectItems(t).Select(item => item.Count > 0 && item[0].Kind == TokKind.Var && (item.Count == 1 || item.Count == 3 && item[1].Is("AS") || item.Count == 2 && item[1].IsName) ? ctx.VariableType(item[0].Text) : Hint(item)).ToList();

        /// <summary>Whether a select item is an expression without alias (SQL Server gives it no column name).</summary>
        public static List<bool> UnnamedItems(List<Tok> t) => SelectItems(t).Select(item =>
        {
            int n = item.Count;
            if (n == 0) return false;
            if (item.All(x => x.IsName || x.Is("."))) return false;
            if (n >= 2 && item[n - 2].Is("AS")) return false;
            if (n >= 2 && (item[n - 1].IsName || item[n - 1].Kind == TokKind.String) && !IsKeyword(item[n - 1]) && !item[n - 2].Is(".") &&
                (item[n - 2].Is(")") || item[n - 2].Kind != TokKind.Symbol)) return false;
            return true;
        }).ToList();

        static string Hint(List<Tok> item)
        {
            int k0 = item.Count > 0 && item[0].Is("-") ? 1 : 0;
            if (item.Count > k0 && item[k0].Kind == TokKind.Number && item[k0].Text.Contains('.') && !item[k0].Text.ToUpperInvariant().Contains('E') &&
                (item.Count == k0 + 1 || item.Count == k0 + 2 && item[k0 + 1].IsName || item.Count == k0 + 3 && item[k0 + 1].Is("AS")))
                return "DECIMAL(38," + (item[k0].Text.Length - item[k0].Text.IndexOf('.') - 1) + ")";
            if (item.Count < 3) return null;
            int close = item[1].Is("(") ? Close(item, 1) : -1;
            if (close < 0) return null;
            bool alone = close == item.Count - 1 || (close == item.Count - 2) || (close == item.Count - 3 && item[close + 1].Is("AS"));
            if (!alone) return null;
            string f = item[0].Text.ToUpperInvariant();
            if ((f == "SQL_CONVERT" || f == "SQL_TRY_CONVERT") && item[2].Kind == TokKind.String) return item[2].Text;
            if (f == "GETDATE" || f == "SYSDATETIME" || f == "GETUTCDATE" || f == "DATEADD") return "DATETIME";
            if (f == "COUNT") return "INT";
            return null;
        }

        static string Raw(this Tok t) => t.Kind == TokKind.Raw ? t.Text : "";

        /// <summary>'a' + x -> 'a' || x where an operand of the + chain is surely a string.</summary>
        static void Concatenation(List<Tok> t, IRewriteContext ctx)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].Is("+")) continue;
                var plusses = new List<int>();
                bool stringy = false;
                // walk left over operands
                int p = i;
                while (true)
                {
                    int s = OperandStart(t, p - 1);
                    if (s < 0) break;
                    stringy |= IsStringOperand(t, s, p - 1, ctx);
                    plusses.Add(p);
                    if (s - 1 >= 0 && t[s - 1].Is("+")) p = s - 1; else break;
                }
                p = i;
                while (true)
                {
                    int e = OperandEnd(t, p + 1);
                    if (e < 0) break;
                    stringy |= IsStringOperand(t, p + 1, e, ctx);
                    if (!plusses.Contains(p)) plusses.Add(p);
                    if (e + 1 < t.Count && t[e + 1].Is("+")) p = e + 1; else break;
                }
                // A + becomes || only when some operand in its chain is provably a string: a
                // literal, a string-valued variable, a string function, or a CONVERT to a char
                // type. Between two character columns it stays +, which SQLite evaluates as
                // numeric addition, whereas SQL Server concatenates by the operands' declared
                // types.
                if (stringy) foreach (var q in plusses) t[q] = Tok.Sym("||");
            }
        }
        static int OperandStart(List<Tok> t, int e)
        {
            if (e < 0) return -1;
            if (t[e].Is(")"))
            {
                int depth = 0;
                for (int j = e; j >= 0; j--)
                {
                    if (t[j].Is(")")) depth++;
                    else if (t[j].Is("(")) { depth--; if (depth == 0) return j > 0 && (t[j - 1].Kind == TokKind.Word || t[j - 1].Kind == TokKind.Raw) && !IsKeyword(t[j - 1]) ? j - 1 : j; }
                }
                return -1;
            }
            if (t[e].Kind == TokKind.Symbol) return -1;
            if (IsKeyword(t[e])) return -1;
            int s = e;
            while (s - 2 >= 0 && t[s - 1].Is(".") && t[s - 2].IsName) s -= 2;
            return s;
        }
        static int OperandEnd(List<Tok> t, int s)
        {
            if (s >= t.Count) return -1;
            if (t[s].Is("(")) return Close(t, s);
            if (t[s].Is("-") && s + 1 < t.Count) return OperandEnd(t, s + 1);
            if (t[s].Kind == TokKind.Symbol || IsKeyword(t[s])) return -1;
            if (s + 1 < t.Count && t[s + 1].Is("(") && (t[s].Kind == TokKind.Word || t[s].Kind == TokKind.Raw)) return Close(t, s + 1);
            int e = s;
            while (e + 2 < t.Count && t[e + 1].Is(".") && t[e + 2].IsName) e += 2;
            return e;
        }
        static bool IsStringOperand(List<Tok> t, int s, int e, IRewriteContext ctx)
        {
            var f = t[s];
            if (f.Kind == TokKind.String && s == e) return true;
            if (f.Kind == TokKind.Var && s == e) return ctx.VariableValue(f.Text) is string;
            if ((f.Kind == TokKind.Word || f.Kind == TokKind.Raw) && s + 1 <= e && t[s + 1].Is("("))
            {
                if (StringFunctions.Contains(f.Text)) return true;
                if ((f.Text == "SQL_CONVERT" || f.Text == "SQL_TRY_CONVERT") && s + 2 <= e && t[s + 2].Kind == TokKind.String)
                    return t[s + 2].Text.ToUpperInvariant().Contains("CHAR");
                if (f.Text.Equals("IFNULL", StringComparison.OrdinalIgnoreCase) || f.Text.Equals("COALESCE", StringComparison.OrdinalIgnoreCase))
                    for (int j = s + 2; j < e; j++) if (t[j].Kind == TokKind.String) return true;
            }
            if (f.Is("(") && s + 1 < e) return IsStringOperand(t, s + 1, OperandEnd(t, s + 1), ctx);
            return false;
        }
        #endregion
    }
}
