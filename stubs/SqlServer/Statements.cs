// Stand-in for SQL Server: the DML and DDL statements whose T-SQL form SQLite does not take as it is:
// INSERT … EXEC / OUTPUT, UPDATE … FROM, DELETE … FROM … JOIN, CREATE TABLE (IDENTITY, constraints, options),
// CREATE INDEX, DROP …, ALTER TABLE.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SqlServerStandIn
{
    public sealed partial class Session
    {
        static readonly HashSet<string> TableConstraintWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "CONSTRAINT", "PRIMARY", "UNIQUE", "FOREIGN", "CHECK", "INDEX" };
        /// <summary>
        /// These words are removed from column definitions and have no effect on the table made
        /// here, whereas SQL Server uses them to choose the index structure or the column storage.
        /// </summary>
        static readonly HashSet<string> DroppedWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "CLUSTERED", "NONCLUSTERED", "ROWGUIDCOL", "SPARSE", "FILESTREAM" };

        #region INSERT, UPDATE, DELETE
        void Insert(List<Tok> t)
        {
            if (t.Count > 2 && t[1].Is("BULK")) { InsertBulk(t); return; }
            int i = 1;
            if (i < t.Count && t[i].Is("INTO")) i++;
            string table = TableName(t, i, out int end);
            int exec = Math.Max(SqlRewriter.TopLevel(t, end, t.Count, "EXEC"), SqlRewriter.TopLevel(t, end, t.Count, "EXECUTE"));
            if (exec > 0)
            {
                // INSERT INTO t [(cols)] EXEC proc …: run the procedure, keep its rows
                string cols = t[end].Is("(") ? SqlRewriter.Render(SqlRewriter.Rewrite(t.GetRange(end, exec - end), this)) : "";
                var saved = capture;
                capture = new List<ResultSet>();
                List<ResultSet> sets;
                try { RunSimple(t.Skip(exec).ToList()); }
                finally { sets = capture; capture = saved; }
                long n = 0;
                foreach (var rs in sets)
                    foreach (var row in rs.Rows)
                    {
                        var ps = new Dictionary<string, object>();
                        for (int k = 0; k < row.Length; k++) ps["@__v" + k] = ToSqlite(row[k], rs.Columns[k].Kind);
                        Run("INSERT INTO " + table + " " + cols + " VALUES (" + string.Join(", ", ps.Keys) + ")", ps, out _);
                        n++;
                    }
                SendCount(n);
                return;
            }
            var rest = t.Skip(end).ToList();
            // OUTPUT inserted.x, … -> RETURNING x, …
            List<Tok> returning = null;
            int output = SqlRewriter.TopLevel(rest, 0, rest.Count, "OUTPUT");
            if (output >= 0)
            {
                int stop = output + 1;
                while (stop < rest.Count && !rest[stop].Is("VALUES") && !rest[stop].Is("SELECT") && !rest[stop].Is("DEFAULT")) stop++;
                returning = rest.GetRange(output + 1, stop - output - 1);
                rest.RemoveRange(output, stop - output);
                returning = returning.Where((x, k) => !(x.Is("INSERTED") || (x.Is(".") && k > 0 && returning[k - 1].Is("INSERTED")))).ToList();
            }
            var all = new List<Tok> { Tok.Raw("INSERT INTO " + table) };
            all.AddRange(rest.Where(x => !x.Is(";")));
            if (returning != null) { all.Add(Tok.Raw("RETURNING")); all.AddRange(returning); }
            var rsOut = Run(SqlRewriter.Render(SqlRewriter.Rewrite(all, this)), null, out long changes);
            if (returning != null && rsOut != null) SendResult(rsOut);
            else SendCount(changes);
        }

        /// <summary>In a FROM clause, the table that the alias (or table name) target stands for, and its alias.</summary>
        string FindTable(List<Tok> from, string target, out string alias)
        {
            alias = target;
            for (int i = 0; i < from.Count; i++)
            {
                if (!(from[i].Is("FROM") || from[i].Is("JOIN") || from[i].Is(","))) continue;
                var parts = SqlRewriter.NameParts(from, i + 1, out int end);
                if (parts.Count == 0) continue;
                string name = string.Join(".", SqlRewriter.ResolveParts(parts, this));
                string a = null;
                if (end < from.Count && from[end].Is("AS")) end++;
                if (end < from.Count && from[end].IsName && !SqlRewriter.IsKeyword(from[end]) && !from[end].Is("WITH")) a = from[end].Text;
                if ((a ?? name).Equals(target, StringComparison.OrdinalIgnoreCase) || name.Equals(target, StringComparison.OrdinalIgnoreCase))
                {
                    alias = a ?? target;
                    return Tok.Id(name).Render();
                }
            }
            return Tok.Id(target).Render();
        }

        void Update(List<Tok> t)
        {
            int i = 1;
            // UPDATE TOP (n) is refused here, whereas SQL Server accepts it and updates at most n
            // rows.
            if (t[i].Is("TOP")) throw new SqlError(40005, "UPDATE TOP is not supported by the SQL Server stand-in.");
            int end;
            string target = t[i].Kind == TokKind.Var ? t[(end = i + 1) - 1].Text : string.Join(".", SqlRewriter.ResolveParts(SqlRewriter.NameParts(t, i, out end), this));
            int set = SqlRewriter.TopLevel(t, end, t.Count, "SET");
            if (set < 0) throw new SqlError(102, "Incorrect syntax near '" + target + "'.", 15);
            int from = SqlRewriter.TopLevel(t, set, t.Count, "FROM"), where = SqlRewriter.TopLevel(t, set, t.Count, "WHERE");
            int setEnd = from > 0 ? from : where > 0 ? where : t.Count;
            // SET a.col = x -> col = x
            var items = Args(t.GetRange(set + 1, setEnd - set - 1).Where(x => !x.Is(";")).ToList(), 0, false);
            foreach (var it in items)
                while (it.Count > 3 && it[1].Is(".") && !it[0].Is("=") && !it[1].Is("=") && it.FindIndex(x => x.Is("=") || x.Is("+=") || x.Is("-=")) > 1) it.RemoveRange(0, 2);
            foreach (var it in items)
                if (it.Count > 2 && (it[1].Is("+=") || it[1].Is("-=")))
                {
                    var op = it[1].Text.Substring(0, 1);
                    var expr = it.Skip(2).ToList();
                    it.RemoveRange(1, it.Count - 1);
                    it.Add(Tok.Sym("=")); it.Add(it[0]); it.Add(Tok.Sym(op)); it.Add(Tok.Sym("(")); it.AddRange(expr); it.Add(Tok.Sym(")"));
                }
            List<Tok> whereClause = where > 0 ? t.Skip(where + 1).Where(x => !x.Is(";")).ToList() : new List<Tok> { Tok.Raw("1=1") };
            long changes;
            if (from < 0)
            {
                var all = new List<Tok> { Tok.Raw("UPDATE " + Tok.Id(target).Render() + " SET") };
                for (int k = 0; k < items.Count; k++) { if (k > 0) all.Add(Tok.Sym(",")); all.AddRange(items[k]); }
                if (where > 0) all.AddRange(t.Skip(where).Where(x => !x.Is(";")));
                Run(SqlRewriter.Render(SqlRewriter.Rewrite(all, this)), null, out changes);
            }
            else
            {
                // UPDATE x SET … FROM … WHERE … -> UPDATE table AS __u SET … FROM … WHERE x.rowid = __u.rowid AND (…)
                var fromClause = t.GetRange(from, (where > 0 ? where : t.Count) - from).Where(x => !x.Is(";")).ToList();
                string table = FindTable(fromClause, target, out string alias);
                string src = SqlRewriter.Render(SqlRewriter.Rewrite(fromClause, this)), cond = SqlRewriter.Render(SqlRewriter.Rewrite(whereClause, this));
                var sets = items.Select(it => SqlRewriter.Render(SqlRewriter.Rewrite(it, this)));
                Run("UPDATE " + table + " AS __u SET " + string.Join(", ", sets) + " " + src + " WHERE " + Tok.Id(alias).Render() + ".rowid = __u.rowid AND (" + cond + ")", null, out changes);
            }
            SendCount(changes);
        }

        void Delete(List<Tok> t)
        {
            int i = 1;
            // DELETE TOP (n) is refused here, whereas SQL Server accepts it and deletes at most n
            // rows.
            if (t[i].Is("TOP")) throw new SqlError(40005, "DELETE TOP is not supported by the SQL Server stand-in.");
            if (t[i].Is("FROM")) i++;
            int end;
            string target = t[i].Kind == TokKind.Var ? t[(end = i + 1) - 1].Text : string.Join(".", SqlRewriter.ResolveParts(SqlRewriter.NameParts(t, i, out end), this));
            int from = end < t.Count && t[end].Is("FROM") ? end : -1;
            int where = SqlRewriter.TopLevel(t, end, t.Count, "WHERE");
            long changes;
            if (from < 0)
            {
                var all = new List<Tok> { Tok.Raw("DELETE FROM " + Tok.Id(target).Render()) };
                if (where > 0) all.AddRange(t.Skip(where).Where(x => !x.Is(";")));
                Run(SqlRewriter.Render(SqlRewriter.Rewrite(all, this)), null, out changes);
            }
            else
            {
                var fromClause = t.GetRange(from, (where > 0 ? where : t.Count) - from).Where(x => !x.Is(";")).ToList();
                string table = FindTable(fromClause, target, out string alias);
                string cond = where > 0 ? " WHERE " + SqlRewriter.Render(SqlRewriter.Rewrite(t.Skip(where + 1).Where(x => !x.Is(";")).ToList(), this)) : "";
                Run("DELETE FROM " + table + " WHERE rowid IN (SELECT " + Tok.Id(alias).Render() + ".rowid " + SqlRewriter.Render(SqlRewriter.Rewrite(fromClause, this)) + cond + ")", null, out changes);
            }
            SendCount(changes);
        }
        #endregion

        #region CREATE, DROP, ALTER
        void Create(List<Tok> t)
        {
            int i = 1;
            bool unique = false;
            while (i < t.Count && (t[i].Is("UNIQUE") || t[i].Is("CLUSTERED") || t[i].Is("NONCLUSTERED"))) { unique |= t[i].Is("UNIQUE"); i++; }
            string what = i < t.Count ? t[i].Up : "";
            switch (what)
            {
                case "TABLE":
                    {
                        var raw = SqlRewriter.NameParts(t, i + 1, out _);
                        for (int k = raw.Count - 2; k >= 0 && k >= raw.Count - 2; k--) if (raw[k] != "" && !raw[k].Equals("dbo", StringComparison.OrdinalIgnoreCase) && raw.Count >= 2) AddSchema(raw[raw.Count - 2]);
                        string table = TableName(t, i + 1, out int end);
                        if (end >= t.Count || !t[end].Is("(")) throw new SqlError(102, "Incorrect syntax near '" + Unquote(table) + "'.", 15);
                        var defs = CreateTableDefs(t.GetRange(end, SqlRewriter.Close(t, end) - end + 1));
                        Run("CREATE " + (Unquote(table).StartsWith("#") ? "TEMP " : "") + "TABLE " + table + " " + SqlRewriter.Render(defs), null, out _);
                        SendDone();
                        return;
                    }
                case "INDEX":
                    {
                        string index = t[i + 1].Text;
                        if (!t[i + 2].Is("ON")) throw new SqlError(102, "Incorrect syntax near '" + index + "'.", 15);
                        string table = TableName(t, i + 3, out int end);
                        int close = SqlRewriter.Close(t, end);
                        var cols = SqlRewriter.Rewrite(t.GetRange(end, close - end + 1), this);
                        string name = Tok.Id(Unquote(table) + "_" + index).Render();
                        bool temp = Unquote(table).StartsWith("#") || IsTableVariable(Unquote(table));
                        Run("CREATE " + (unique ? "UNIQUE " : "") + "INDEX " + (temp ? "temp." : "") + name + " ON " + table + " " + SqlRewriter.Render(cols), null, out _);
                        SendDone();
                        return;
                    }
                case "SCHEMA": AddSchema(t[i + 1].Text); SendDone(); return;
                // CREATE DATABASE creates nothing here and still reports success, whereas SQL
                // Server creates a new database.
                case "DATABASE": SendDone(); return;
                // CREATE STATISTICS is accepted without effect here, whereas SQL Server builds the
                // statistics object.
                case "STATISTICS": SendDone(); return;
                case "PROC": case "PROCEDURE": case "FUNCTION": case "VIEW": case "TRIGGER":
                    throw new SqlError(111, "'CREATE " + what + "' must be the first statement in a query batch.", 15);
                // Any other object kind, such as a sequence, synonym or user-defined type, is
                // refused here, although SQL Server can create those.
                default: throw new SqlError(40006, "CREATE " + what + " is not supported by the SQL Server stand-in.");
            }
        }

        /// <summary>The "( column definitions )" of CREATE TABLE / DECLARE @t TABLE, made into SQLite's form.</summary>
        List<Tok> CreateTableDefs(List<Tok> group)
        {
            var defs = Args(group, 0);
            bool identity = defs.Any(d => d.Any(x => x.Is("IDENTITY")));
            string identityColumn = identity ? defs.First(d => d.Any(x => x.Is("IDENTITY")))[0].Text : null;
            var result = new List<Tok> { Tok.Sym("(") };
            foreach (var def0 in defs)
            {
                var d = SqlRewriter.Rewrite(def0, this).Where(x => !DroppedWords.Contains(x.Text) || x.Kind != TokKind.Word).ToList();
                for (int k = 0; k < d.Count; k++)
                {
                    // WITH (options), ON [PRIMARY], NOT FOR REPLICATION: no meaning here
                    if (d[k].Is("WITH") && k + 1 < d.Count && d[k + 1].Is("(")) { d.RemoveRange(k, SqlRewriter.Close(d, k + 1) - k + 1); k--; continue; }
                    if (d[k].Is("NOT") && k + 2 < d.Count && d[k + 1].Is("FOR") && d[k + 2].Is("REPLICATION")) { d.RemoveRange(k, 3); k--; continue; }
                    if (d[k].Is("ON") && k + 1 < d.Count && d[k + 1].IsName && !(k > 0 && (d[k - 1].Is("ON") || d[k - 1].Is("REFERENCES")))
                        && !(k + 1 < d.Count && (d[k + 1].Is("DELETE") || d[k + 1].Is("UPDATE") || d[k + 1].Is("CONFLICT")))) { d.RemoveRange(k, 2); k--; continue; }
                }
                if (d.Count == 0) continue;
                var outDef = new List<Tok>();
                if (TableConstraintWords.Contains(d[0].Text) && d[0].Kind == TokKind.Word)
                {
                    // An inline INDEX clause in a table definition is skipped here, so no index is
                    // built, whereas SQL Server creates that index with the table.
                    if (d[0].Is("INDEX")) continue;
                    int pk = d.FindIndex(x => x.Is("PRIMARY"));
                    if (pk >= 0 && identity)
                    {
                        int open = d.FindIndex(pk, x => x.Is("("));
                        var pkCols = Args(d, open).Select(a => a[0].Text).ToList();
                        if (pkCols.Count == 1 && pkCols[0].Equals(identityColumn, StringComparison.OrdinalIgnoreCase)) continue;
                        // When the table has an IDENTITY column, any other PRIMARY KEY becomes
                        // UNIQUE here, unlike SQL Server, which keeps it as the primary key.
                        d[pk] = Tok.Raw("UNIQUE"); d.RemoveAt(pk + 1);
                    }
                    outDef.AddRange(d);
                }
                else
                {
                    outDef.Add(d[0]);
                    int k = 1;
                    bool isId = d.Any(x => x.Is("IDENTITY"));
                    if (k < d.Count && d[k].Is("AS")) { outDef.AddRange(d.Skip(1)); }
                    else
                    {
                        string type = "";
                        if (k < d.Count && d[k].IsName && !IsConstraintWord(d[k]))
                        {
                            type = d[k].Text; k++;
                            if (k < d.Count && d[k].Is("(")) { int c = SqlRewriter.Close(d, k); type += "(" + string.Concat(d.GetRange(k + 1, c - k - 1).Select(x => x.Text)) + ")"; k = c + 1; }
                            if (k < d.Count && d[k].Is("VARYING")) k++;
                        }
                        var rest = d.Skip(k).ToList();
                        if (isId)
                        {
                            int id = rest.FindIndex(x => x.Is("IDENTITY"));
                            rest.RemoveRange(id, id + 1 < rest.Count && rest[id + 1].Is("(") ? SqlRewriter.Close(rest, id + 1) - id + 1 : 1);
                            for (int r = 0; r < rest.Count; r++)
                            {
                                if (rest[r].Is("PRIMARY") && r + 1 < rest.Count && rest[r + 1].Is("KEY")) { rest.RemoveRange(r, 2); r--; }
                                else if (rest[r].Is("NOT") && r + 1 < rest.Count && rest[r + 1].Is("NULL")) { rest.RemoveRange(r, 2); r--; }
                                else if (rest[r].Is("NULL") || (rest[r].Is("CONSTRAINT") && r + 1 < rest.Count && (r + 2 >= rest.Count || rest[r + 2].Is("PRIMARY")))) { rest.RemoveRange(r, rest[r].Is("NULL") ? 1 : 2); r--; }
                            }
                            // An IDENTITY column always becomes the SQLite primary key here, and
                            // any seed and increment are ignored. SQL Server honours both values
                            // and does not make the column a key unless one is declared.
                            outDef.Add(Tok.Raw("INTEGER PRIMARY KEY AUTOINCREMENT"));
                        }
                        else
                        {
                            if (type != "") outDef.Add(Tok.Raw(type));
                            var decl = FromDecl(type);
                            // Only NVarChar columns get case-insensitive comparison here. In SQL
                            // Server, the column or database collation decides this for every
                            // character type.
                            if (decl != null && decl.Kind == SqlKind.NVarChar) outDef.Add(Tok.Raw("COLLATE NOCASE"));
                            if (identity)
                            {
                                int pk = rest.FindIndex(x => x.Is("PRIMARY"));
                                if (pk >= 0 && pk + 1 < rest.Count && rest[pk + 1].Is("KEY")) { rest[pk] = Tok.Raw("UNIQUE"); rest.RemoveAt(pk + 1); }
                            }
                        }
                        for (int r = 0; r < rest.Count; r++)
                            if (rest[r].Is("DEFAULT") && r + 1 < rest.Count && !rest[r + 1].Is("(") && rest[r + 1].Kind != TokKind.String && rest[r + 1].Kind != TokKind.Number && !rest[r + 1].Is("-") && !rest[r + 1].Is("NULL"))
                            {
                                int e = r + 1;
                                if (e + 1 < rest.Count && rest[e + 1].Is("(")) e = SqlRewriter.Close(rest, e + 1);
                                rest.Insert(e + 1, Tok.Sym(")")); rest.Insert(r + 1, Tok.Sym("("));
                            }
                        outDef.AddRange(rest);
                    }
                }
                if (result.Count > 1) result.Add(Tok.Sym(","));
                result.AddRange(outDef);
            }
            result.Add(Tok.Sym(")"));
            return result;
        }

        static bool IsConstraintWord(Tok t) =>
            t.Is("NOT") || t.Is("NULL") || t.Is("PRIMARY") || t.Is("UNIQUE") || t.Is("DEFAULT") || t.Is("CONSTRAINT") || t.Is("IDENTITY") || t.Is("REFERENCES") || t.Is("CHECK") || t.Is("COLLATE");

        void Drop(List<Tok> t)
        {
            string what = t.Count > 1 ? t[1].Up : "";
            int i = 2;
            bool ifExists = i + 1 < t.Count && t[i].Is("IF") && t[i + 1].Is("EXISTS");
            if (ifExists) i += 2;
            switch (what)
            {
                case "TABLE": case "VIEW":
                    foreach (var item in Args(t, i, false))
                    {
                        string name = TableName(item, 0, out _);
                        try { Run("DROP " + what + (ifExists ? " IF EXISTS " : " ") + name, null, out _); }
                        catch (SqlError e) when (e.Number == 208 || e.Message.Contains("no such"))
                        { throw new SqlError(3701, "Cannot drop the " + what.ToLowerInvariant() + " '" + Unquote(name) + "', because it does not exist or you do not have permission.", 11); }
                    }
                    SendDone();
                    return;
                case "PROC": case "PROCEDURE": case "FUNCTION":
                    foreach (var item in Args(t, i, false))
                    {
                        string name = Unquote(TableName(item, 0, out _));
                        Run("DELETE FROM __standin_procs WHERE name = @n", new Dictionary<string, object> { ["@n"] = name }, out long n);
                        if (n == 0 && !ifExists)
                            throw new SqlError(3701, "Cannot drop the " + (what == "FUNCTION" ? "function" : "procedure") + " '" + name + "', because it does not exist or you do not have permission.", 11);
                    }
                    SendDone();
                    return;
                case "INDEX":
                    {
                        string index, table;
                        var parts = SqlRewriter.NameParts(t, i, out int end);
                        if (end < t.Count && t[end].Is("ON")) { index = parts[parts.Count - 1]; table = Unquote(TableName(t, end + 1, out _)); }
                        else { index = parts[parts.Count - 1]; table = string.Join(".", SqlRewriter.ResolveParts(parts.Take(parts.Count - 1).ToList(), this)); }
                        Run("DROP INDEX " + (ifExists ? "IF EXISTS " : "") + Tok.Id(table + "_" + index).Render(), null, out _);
                        SendDone();
                        return;
                    }
                case "SCHEMA":
                    // DROP SCHEMA succeeds here even if the schema does not exist or still holds
                    // objects, whereas SQL Server raises an error in both cases.
                    Run("DELETE FROM __standin_schemas WHERE name = @n", new Dictionary<string, object> { ["@n"] = t[i].Text }, out _);
                    schemas.Remove(t[i].Text);
                    SendDone();
                    return;
                default: throw new SqlError(40006, "DROP " + what + " is not supported by the SQL Server stand-in.");
            }
        }

        void Alter(List<Tok> t)
        {
            if (t.Count > 1 && (t[1].Is("PROC") || t[1].Is("PROCEDURE") || t[1].Is("FUNCTION") || t[1].Is("VIEW")))
                throw new SqlError(111, "'ALTER " + t[1].Text.ToUpperInvariant() + "' must be the first statement in a query batch.", 15);
            if (!(t.Count > 3 && t[1].Is("TABLE"))) throw new SqlError(40006, "ALTER " + (t.Count > 1 ? t[1].Text : "") + " is not supported by the SQL Server stand-in.");
            string table = TableName(t, 2, out int i);
            string verb = t[i].Up;
            if (verb == "ADD")
            {
                foreach (var def in Args(t, i + 1, false))
                {
                    // Adding a table constraint through ALTER TABLE is refused here, although SQL
                    // Server supports it.
                    if (def[0].Kind == TokKind.Word && TableConstraintWords.Contains(def[0].Text))
                        throw new SqlError(40007, "ALTER TABLE ADD CONSTRAINT is not supported by the SQL Server stand-in.");
                    var group = new List<Tok> { Tok.Sym("(") }; group.AddRange(def); group.Add(Tok.Sym(")"));
                    var d = CreateTableDefs(group);
                    Run("ALTER TABLE " + table + " ADD COLUMN " + SqlRewriter.Render(d.Skip(1).Take(d.Count - 2)), null, out _);
                }
            }
            else if (verb == "DROP" && t[i + 1].Is("COLUMN"))
            {
                foreach (var col in Args(t, i + 2, false)) Run("ALTER TABLE " + table + " DROP COLUMN " + Tok.Id(col[0].Text).Render(), null, out _);
            }
            else if (verb == "ALTER" && t[i + 1].Is("COLUMN")) AlterColumn(table, t.Skip(i + 2).Where(x => !x.Is(";")).ToList());
            else throw new SqlError(40006, "ALTER TABLE " + verb + " is not supported by the SQL Server stand-in.");
            SendDone();
        }

        /// <summary>ALTER TABLE t ALTER COLUMN c type: the table is made again with the new column definition.</summary>
        void AlterColumn(string table, List<Tok> def)
        {
            string name = Unquote(table);
            var rs = Run("SELECT sql FROM sqlite_master WHERE type='table' AND name=@n", new Dictionary<string, object> { ["@n"] = name }, out _);
            if (rs == null || rs.Rows.Count == 0) throw new SqlError(4902, "Cannot find the object \"" + name + "\" because it does not exist or you do not have permissions.");
            var toks = SqlRewriter.Tokenize((string)rs.Rows[0][0]);
            int open = toks.FindIndex(x => x.Is("("));
            var defs = Args(toks, open);
            int idx = defs.FindIndex(d => d[0].Text.Equals(def[0].Text, StringComparison.OrdinalIgnoreCase));
            if (idx < 0) throw new SqlError(4924, "ALTER TABLE ALTER COLUMN failed because column '" + def[0].Text + "' does not exist in table '" + name + "'.");
            var group = new List<Tok> { Tok.Sym("(") }; group.AddRange(def); group.Add(Tok.Sym(")"));
            var newDef = CreateTableDefs(group);
            var parts = defs.Select((d, k) => k == idx ? SqlRewriter.Render(newDef.Skip(1).Take(newDef.Count - 2)) : SqlRewriter.Render(d)).ToList();
            var indexes = Run("SELECT sql FROM sqlite_master WHERE type='index' AND tbl_name=@n AND sql IS NOT NULL", new Dictionary<string, object> { ["@n"] = name }, out _);
            string tmp = Tok.Id("__standin_alter_" + name).Render();
            Run("CREATE TABLE " + tmp + " (" + string.Join(", ", parts) + ")", null, out _);
            Run("INSERT INTO " + tmp + " SELECT * FROM " + table + "; DROP TABLE " + table + "; ALTER TABLE " + tmp + " RENAME TO " + table, null, out _);
            foreach (var row in indexes?.Rows ?? new List<object[]>()) Run((string)row[0], null, out _);
        }
        #endregion
    }
}
