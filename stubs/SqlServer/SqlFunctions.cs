// Stand-in for SQL Server: the T-SQL built-in functions that SQLite lacks, registered on each SQLite connection
// (GETDATE, LEN, LEFT/RIGHT, CHARINDEX, CONVERT/CAST, DATEDIFF/DATEADD/DATEPART, YEAR/MONTH/DAY, ISDATE, …), and
// the user's scalar functions (CREATE FUNCTION), which run through the session's interpreter.
using System;
using System.Globalization;
using System.Linq;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public static class SqlFunctions
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static bool IsNull(object v) => v == null || v is DBNull;
        static string Str(object v) => IsNull(v) ? null : v is double d ? d.ToString("R", Inv) : Convert.ToString(v, Inv);
        static string Stamp(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv);

        public static void Register(SqliteConnection c, Session s)
        {
            c.CreateFunction("GETDATE", () => Stamp(DateTime.Now));
            c.CreateFunction("SYSDATETIME", () => Stamp(DateTime.Now));
            c.CreateFunction("GETUTCDATE", () => Stamp(DateTime.UtcNow));
            c.CreateFunction("NEWID", () => Guid.NewGuid().ToString().ToUpperInvariant());
            c.CreateFunction("DB_NAME", () => s.Database);
            // SUSER_SNAME and SUSER_NAME always return the fixed text sa, and USER_NAME always
            // returns dbo, whoever runs the batch; SQL Server reports the actual current login and
            // database user.
            c.CreateFunction("SUSER_SNAME", () => "sa");
            c.CreateFunction("SUSER_NAME", () => "sa");
            c.CreateFunction("USER_NAME", () => "dbo");
            c.CreateFunction("HOST_NAME", () => Environment.MachineName);
            c.CreateFunction("ERROR_MESSAGE", () => s.LastError?.Message);
            c.CreateFunction("ERROR_NUMBER", () => (long?)s.LastError?.Number);
            c.CreateFunction("ERROR_SEVERITY", () => (long?)s.LastError?.Class);
            c.CreateFunction("ERROR_STATE", () => (long?)s.LastError?.State);
            c.CreateFunction("LEN", (object v) => IsNull(v) ? (long?)null : Str(v).TrimEnd(' ').Length);
            // Byte counts here are approximate. Any string counts two bytes per character and any
            // number counts 8, so DATALENGTH('abc') gives 6 and DATALENGTH(5) gives 8. SQL Server
            // gives 3 for a varchar literal and 4 for an int.
            c.CreateFunction("DATALENGTH", (object v) => IsNull(v) ? (long?)null : v is byte[] b ? b.Length : v is string t ? t.Length * 2 : 8);
            c.CreateFunction("SQL_LEFT", (object v, object n) => IsNull(v) || IsNull(n) ? null : Left(Str(v), Convert.ToInt32(n)));
            c.CreateFunction("SQL_RIGHT", (object v, object n) => IsNull(v) || IsNull(n) ? null : Right(Str(v), Convert.ToInt32(n)));
            c.CreateFunction("CHARINDEX", (object f, object v) => CharIndex(f, v, 1));
            c.CreateFunction("CHARINDEX", (object f, object v, object st) => CharIndex(f, v, IsNull(st) ? 1 : Convert.ToInt32(st)));
            c.CreateFunction("SPACE", (object n) => IsNull(n) ? null : new string(' ', Math.Max(0, Convert.ToInt32(n))));
            c.CreateFunction("REPLICATE", (object v, object n) => IsNull(v) || IsNull(n) ? null : string.Concat(Enumerable.Repeat(Str(v), Math.Max(0, Convert.ToInt32(n)))));
            c.CreateFunction("SQL_REPLACE", (object v, object a, object b) => IsNull(v) || IsNull(a) || IsNull(b) ? null : Str(a) == "" ? Str(v) : Str(v).Replace(Str(a), Str(b), StringComparison.OrdinalIgnoreCase));
            c.CreateFunction("STUFF", (object v, object st, object n, object r) => IsNull(v) ? null : Stuff(Str(v), Convert.ToInt32(st), Convert.ToInt32(n), Str(r) ?? ""));
            c.CreateFunction("QUOTENAME", (object v) => IsNull(v) ? null : "[" + Str(v).Replace("]", "]]") + "]");
            // The result is only padded to the requested length. SQL Server's STR returns
            // asterisks when the rounded number does not fit, so STR(123456, 3) gives *** there
            // but 123456 here, because PadLeft leaves a longer string unchanged.
            c.CreateFunction("SQL_STR", (object v) => IsNull(v) ? null : Convert.ToDouble(v).ToString("0", Inv).PadLeft(10));
            c.CreateFunction("SQL_STR", (object v, object n) => IsNull(v) ? null : Convert.ToDouble(v).ToString("0", Inv).PadLeft(Convert.ToInt32(n)));
            c.CreateFunction("SQL_STR", (object v, object n, object d) => IsNull(v) ? null : Convert.ToDouble(v).ToString("F" + Convert.ToInt32(d), Inv).PadLeft(Convert.ToInt32(n)));
            c.CreateFunction("SQL_CEILING", (object v) => IsNull(v) ? null : Num(Math.Ceiling(Convert.ToDouble(v)), v));
            c.CreateFunction("SQL_FLOOR", (object v) => IsNull(v) ? null : Num(Math.Floor(Convert.ToDouble(v)), v));
            c.CreateFunction("SQL_POWER", (object v, object p) => IsNull(v) || IsNull(p) ? null : Num(Math.Pow(Convert.ToDouble(v), Convert.ToDouble(p)), v));
            c.CreateFunction("ROUND", (object v, object n, object f) => IsNull(v) ? null : (object)(IsNull(f) || Convert.ToInt32(f) == 0 ? Math.Round(Convert.ToDouble(v), Convert.ToInt32(n), MidpointRounding.AwayFromZero) : Math.Truncate(Convert.ToDouble(v) * Math.Pow(10, Convert.ToInt32(n))) / Math.Pow(10, Convert.ToInt32(n))));
            // Only text that double.TryParse reads with NumberStyles.Float counts as numeric, such
            // as 1e5 or -2.5. SQL Server's ISNUMERIC also returns 1 for values like a lone $ or
            // 1,000, which give 0 here.
            c.CreateFunction("ISNUMERIC", (object v) => IsNull(v) ? 0L : v is long || v is double ? 1L : double.TryParse(Str(v), NumberStyles.Float, Inv, out _) ? 1L : 0L);
            c.CreateFunction("ISDATE", (object v) => !IsNull(v) && v is string && Session.TryDate(v, out _) ? 1L : 0L);
            c.CreateFunction("YEAR", (object v) => Part("year", v));
            c.CreateFunction("MONTH", (object v) => Part("month", v));
            c.CreateFunction("DAY", (object v) => Part("day", v));
            c.CreateFunction("DATEPART", (object p, object v) => Part(Str(p), v));
            c.CreateFunction("DATENAME", (object p, object v) => DateName(Str(p), v));
            c.CreateFunction("DATEDIFF", (object p, object a, object b) => DateDiff(Str(p), a, b));
            c.CreateFunction("DATEDIFF_BIG", (object p, object a, object b) => DateDiff(Str(p), a, b));
            c.CreateFunction("DATEADD", (object p, object n, object v) => DateAdd(Str(p), n, v));
            c.CreateFunction("EOMONTH", (object v) => !Session.TryDate(v, out var d) ? null : new DateTime(d.Year, d.Month, DateTime.DaysInMonth(d.Year, d.Month)).ToString("yyyy-MM-dd", Inv));
            c.CreateFunction("SQL_CONVERT", (object t, object v) => Convert_(Str(t), v, null, false));
            c.CreateFunction("SQL_CONVERT", (object t, object v, object st) => Convert_(Str(t), v, st, false));
            c.CreateFunction("SQL_TRY_CONVERT", (object t, object v) => Convert_(Str(t), v, null, true));
            c.CreateFunction("SQL_TRY_CONVERT", (object t, object v, object st) => Convert_(Str(t), v, st, true));
            c.CreateFunction("FORMAT", (object v, object f) => Format(v, Str(f)));
            c.CreateFunction("SQL_OBJECT_ID", (object n) => IsNull(n) ? null : s.ObjectId(Str(n)));
            c.CreateFunction("COL_LENGTH", (object t, object col) => IsNull(t) || IsNull(col) ? null : s.ColumnLength(Str(t), Str(col)));
            foreach (var f in s.FunctionNames()) RegisterUserFunction(c, s, f);
        }

        public static void RegisterUserFunction(SqliteConnection c, Session s, string name)
        {
            c.CreateFunction(name, (object[] args) => s.CallFunction(name, args), isDeterministic: false);
        }

        #region string helpers
        static string Left(string v, int n) => n <= 0 ? "" : v.Length <= n ? v : v.Substring(0, n);
        static string Right(string v, int n) => n <= 0 ? "" : v.Length <= n ? v : v.Substring(v.Length - n);
        static object CharIndex(object f, object v, int start)
        {
            if (IsNull(f) || IsNull(v)) return null;
            string s = Str(v), find = Str(f);
            if (start < 1) start = 1;
            if (start > s.Length) return 0L;
            return (long)(s.IndexOf(find, start - 1, StringComparison.OrdinalIgnoreCase) + 1);
        }
        static string Stuff(string v, int start, int len, string repl)
        {
            if (start < 1 || start > v.Length || len < 0) return null;
            len = Math.Min(len, v.Length - start + 1);
            return v.Substring(0, start - 1) + repl + v.Substring(start - 1 + len);
        }
        static object Num(double d, object like) => like is long ? (object)(long)d : d;
        /// <summary>
        /// Formatting always uses the invariant culture, and only the two-argument form is
        /// registered. SQL Server's FORMAT also accepts a culture argument and otherwise follows
        /// the session language, so culture-dependent patterns such as C for currency can render
        /// differently.
        /// </summary>
        static object Format(object v, string f)
        {
            if (IsNull(v) || f == null) return null;
            var es = CultureInfo.InvariantCulture;
            if (v is long l) return l.ToString(f, es);
            if (v is double d) return d.ToString(f, es);
            if (Session.TryDate(v, out var dt)) return dt.ToString(f, es);
            return Str(v);
        }
        #endregion

        #region dates
        static string Unit(string p)
        {
            switch ((p ?? "").ToLowerInvariant())
            {
                case "year": case "yy": case "yyyy": return "year";
                case "quarter": case "qq": case "q": return "quarter";
                case "month": case "mm": case "m": return "month";
                case "dayofyear": case "dy": case "y": return "dayofyear";
                case "day": case "dd": case "d": return "day";
                case "week": case "wk": case "ww": return "week";
                case "weekday": case "dw": case "w": return "weekday";
                case "hour": case "hh": return "hour";
                case "minute": case "mi": case "n": return "minute";
                case "second": case "ss": case "s": return "second";
                case "millisecond": case "ms": return "millisecond";
            }
            throw new InvalidOperationException("'" + p + "' is not a recognized datepart option.");
        }

        static object Part(string p, object v)
        {
            if (IsNull(v)) return null;
            if (!Session.TryDate(v, out var d)) throw new InvalidOperationException("Conversion failed when converting date and/or time from character string.");
            switch (Unit(p))
            {
                case "year": return (long)d.Year;
                case "quarter": return (long)((d.Month - 1) / 3 + 1);
                case "month": return (long)d.Month;
                case "dayofyear": return (long)d.DayOfYear;
                case "day": return (long)d.Day;
                case "week": return (long)((d.DayOfYear + (int)new DateTime(d.Year, 1, 1).DayOfWeek - 1) / 7 + 1);
                // Sunday is numbered 1 through Saturday 7, and no DATEFIRST setting is read. SQL
                // Server shifts this numbering with SET DATEFIRST; Sunday is 1 only under its US
                // English default.
                case "weekday": return (long)d.DayOfWeek + 1;
                case "hour": return (long)d.Hour;
                case "minute": return (long)d.Minute;
                case "second": return (long)d.Second;
                default: return (long)d.Millisecond;
            }
        }

        static object DateName(string p, object v)
        {
            if (IsNull(v) || !Session.TryDate(v, out var d)) return null;
            var en = CultureInfo.InvariantCulture;
            string u = Unit(p);
            return u == "month" ? d.ToString("MMMM", en) : u == "weekday" ? d.ToString("dddd", en) : Convert.ToString(Part(p, v), Inv);
        }

        static object DateDiff(string p, object a, object b)
        {
            if (IsNull(a) || IsNull(b)) return null;
            if (!Session.TryDate(a, out var x) || !Session.TryDate(b, out var y)) throw new InvalidOperationException("Conversion failed when converting date and/or time from character string.");
            switch (Unit(p))
            {
                case "year": return (long)(y.Year - x.Year);
                case "quarter": return (long)((y.Year - x.Year) * 4 + (y.Month - 1) / 3 - (x.Month - 1) / 3);
                case "month": return (long)((y.Year - x.Year) * 12 + y.Month - x.Month);
                case "day": case "dayofyear": case "weekday": return (long)(y.Date - x.Date).TotalDays;
                case "week": return (long)Math.Floor(((y.Date - x.Date).TotalDays + (int)x.DayOfWeek) / 7.0) - (((int)x.DayOfWeek) > 0 ? 0 : 0);
                case "hour": return (long)(new DateTime(y.Year, y.Month, y.Day, y.Hour, 0, 0) - new DateTime(x.Year, x.Month, x.Day, x.Hour, 0, 0)).TotalHours;
                case "minute": return (long)(Trunc(y, TimeSpan.TicksPerMinute) - Trunc(x, TimeSpan.TicksPerMinute)).TotalMinutes;
                case "second": return (long)(Trunc(y, TimeSpan.TicksPerSecond) - Trunc(x, TimeSpan.TicksPerSecond)).TotalSeconds;
                default: return (long)(y - x).TotalMilliseconds;
            }
        }
        static DateTime Trunc(DateTime d, long ticks) => new DateTime(d.Ticks / ticks * ticks);

        static object DateAdd(string p, object n, object v)
        {
            if (IsNull(v) || IsNull(n)) return null;
            if (!Session.TryDate(v, out var d)) throw new InvalidOperationException("Conversion failed when converting date and/or time from character string.");
            int k = Convert.ToInt32(Math.Truncate(Convert.ToDouble(n)));
            string u = Unit(p);
            switch (u)
            {
                case "year": d = d.AddYears(k); break;
                case "quarter": d = d.AddMonths(3 * k); break;
                case "month": d = d.AddMonths(k); break;
                case "day": case "dayofyear": case "weekday": d = d.AddDays(k); break;
                case "week": d = d.AddDays(7 * k); break;
                case "hour": d = d.AddHours(k); break;
                case "minute": d = d.AddMinutes(k); break;
                case "second": d = d.AddSeconds(k); break;
                default: d = d.AddMilliseconds(k); break;
            }
            bool dateOnly = v is string s && s.Trim().Length == 10 && u != "hour" && u != "minute" && u != "second" && u != "millisecond";
            return dateOnly ? d.ToString("yyyy-MM-dd", Inv) : Stamp(d);
        }
        #endregion

        #region CONVERT / CAST
        static string DateStyle(int style)
        {
            switch (style)
            {
                case 1: return "MM/dd/yy"; case 101: return "MM/dd/yyyy";
                case 2: return "yy.MM.dd"; case 102: return "yyyy.MM.dd";
                case 3: return "dd/MM/yy"; case 103: return "dd/MM/yyyy";
                case 4: return "dd.MM.yy"; case 104: return "dd.MM.yyyy";
                case 5: return "dd-MM-yy"; case 105: return "dd-MM-yyyy";
                case 106: return "dd MMM yyyy"; case 107: return "MMM dd, yyyy";
                case 8: case 108: return "HH:mm:ss";
                case 10: return "MM-dd-yy"; case 110: return "MM-dd-yyyy";
                case 11: return "yy/MM/dd"; case 111: return "yyyy/MM/dd";
                case 12: return "yyMMdd"; case 112: return "yyyyMMdd";
                case 20: case 120: return "yyyy-MM-dd HH:mm:ss";
                case 21: case 121: case 25: return "yyyy-MM-dd HH:mm:ss.fff";
                case 23: return "yyyy-MM-dd";
                case 126: return "yyyy-MM-ddTHH:mm:ss.fff";
                case 0: case 100: return "MMM d yyyy h:mmtt";
            }
            return null;
        }

        static object Convert_(string type, object v, object style, bool tryOnly)
        {
            if (IsNull(v)) return null;
            var c = Session.FromDecl(type);
            if (c == null) throw new InvalidOperationException("Type " + type + " is not a defined system type.");
            if (c.Kind == SqlKind.NVarChar && !type.Contains("(") && type.ToUpperInvariant().EndsWith("CHAR")) c.Length = 30;
            int st = IsNull(style) ? -1 : Convert.ToInt32(style);
            try
            {
                switch (c.Kind)
                {
                    case SqlKind.NVarChar:
                        {
                            string s;
                            string fmt = st >= 0 ? DateStyle(st) : null;
                            if (fmt != null && v is string && Session.TryDate(v, out var d)) s = d.ToString(fmt, CultureInfo.InvariantCulture);
                            else s = Str(v);
                            return c.Length > 0 && s.Length > c.Length ? s.Substring(0, c.Length) : s;
                        }
                    case SqlKind.Date: case SqlKind.DateTime:
                        {
                            DateTime d;
                            string fmt = st >= 0 ? DateStyle(st) : null;
                            if (!(fmt != null && v is string sv && DateTime.TryParseExact(sv.Trim(), fmt, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) && !Session.TryDate(v, out d))
                                throw new InvalidOperationException("Conversion failed when converting date and/or time from character string.");
                            return c.Kind == SqlKind.Date ? d.ToString("yyyy-MM-dd", Inv) : Stamp(d);
                        }
                    // No range check is made for the target type. CONVERT(tinyint, 300) or
                    // CONVERT(int, 3000000000) returns the number unchanged here, where SQL Server
                    // raises an arithmetic overflow error.
                    case SqlKind.Int: case SqlKind.BigInt: case SqlKind.SmallInt: case SqlKind.TinyInt:
                        if (v is double dd) return (long)Math.Truncate(dd);
                        if (v is long) return v;
                        if (long.TryParse(Str(v).Trim(), NumberStyles.Integer, Inv, out long l)) return l;
                        throw new InvalidOperationException("Conversion failed when converting the varchar value '" + Str(v) + "' to data type int.");
                    case SqlKind.Bit:
                        if (v is long || v is double) return Convert.ToDouble(v) != 0 ? 1L : 0L;
                        if (Session.TryConvert(v, c, out var b)) return (bool)b ? 1L : 0L;
                        throw new InvalidOperationException("Conversion failed when converting the varchar value '" + Str(v) + "' to data type bit.");
                    case SqlKind.Float: case SqlKind.Real: case SqlKind.Decimal: case SqlKind.Money:
                        {
                            double d;
                            if (v is long || v is double) d = Convert.ToDouble(v);
                            else if (!double.TryParse(Str(v).Trim(), NumberStyles.Float, Inv, out d)) throw new InvalidOperationException("Error converting data type varchar to numeric.");
                            if (c.Kind == SqlKind.Decimal) return Math.Round(d, c.Scale, MidpointRounding.AwayFromZero);
                            if (c.Kind == SqlKind.Money) return Math.Round(d, 4, MidpointRounding.AwayFromZero);
                            return d;
                        }
                    case SqlKind.VarBinary: return v is byte[] ? v : System.Text.Encoding.Unicode.GetBytes(Str(v));
                    default: return Str(v);
                }
            }
            catch (InvalidOperationException) when (tryOnly) { return null; }
        }
        #endregion
    }
}
