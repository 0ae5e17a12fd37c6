// Stand-in for SQL Server: reads the parts of a client request ([MS-TDS] 2.2.6): ALL_HEADERS, RPC parameters,
// the TYPE_INFO of a parameter or of a bulk-load column, and their values.
using System;
using System.Collections.Generic;
using System.Text;

namespace SqlServerStandIn
{
    public sealed class TdsReader
    {
        readonly byte[] data;
        public int Pos;
        public TdsReader(byte[] data, int pos = 0) { this.data = data; Pos = pos; }
        public bool AtEnd => Pos >= data.Length;

        #region primitives
        public byte Byte() => data[Pos++];
        public ushort U16() { var v = BitConverter.ToUInt16(data, Pos); Pos += 2; return v; }
        public int I32() { var v = BitConverter.ToInt32(data, Pos); Pos += 4; return v; }
        public long I64() { var v = BitConverter.ToInt64(data, Pos); Pos += 8; return v; }
        public byte[] Bytes(int n) { var b = new byte[n]; Array.Copy(data, Pos, b, 0, n); Pos += n; return b; }
        public string Ucs2(int chars) { var s = Encoding.Unicode.GetString(data, Pos, chars * 2); Pos += chars * 2; return s; }
        public string BVarChar() => Ucs2(Byte());
        public void SkipAllHeaders() { int total = BitConverter.ToInt32(data, Pos); Pos += total; }
        #endregion

        /// <summary>TYPE_INFO: the wire type and its length/precision/scale, as a ColumnInfo (Tag keeps the wire type).</summary>
        public sealed class WireType
        {
            public byte Type; public int MaxLen; public ColumnInfo Column = new ColumnInfo();
            public bool Plp => (Type == 0xE7 || Type == 0xA7 || Type == 0xA5 || Type == 0xAD || Type == 0xAF || Type == 0xEF) && MaxLen == 0xFFFF;
        }

        public WireType TypeInfo()
        {
            var w = new WireType { Type = Byte() };
            var c = w.Column;
            switch (w.Type)
            {
                case 0x30: c.Kind = SqlKind.TinyInt; w.MaxLen = 1; break;   // fixed types
                case 0x34: c.Kind = SqlKind.SmallInt; w.MaxLen = 2; break;
                case 0x38: c.Kind = SqlKind.Int; w.MaxLen = 4; break;
                case 0x7F: c.Kind = SqlKind.BigInt; w.MaxLen = 8; break;
                case 0x32: c.Kind = SqlKind.Bit; w.MaxLen = 1; break;
                case 0x3E: c.Kind = SqlKind.Float; w.MaxLen = 8; break;
                case 0x3B: c.Kind = SqlKind.Real; w.MaxLen = 4; break;
                case 0x3D: c.Kind = SqlKind.DateTime; w.MaxLen = 8; break;
                case 0x3C: c.Kind = SqlKind.Money; w.MaxLen = 8; break;
                case 0x26: w.MaxLen = Byte(); c.Kind = w.MaxLen == 8 ? SqlKind.BigInt : w.MaxLen == 2 ? SqlKind.SmallInt : w.MaxLen == 1 ? SqlKind.TinyInt : SqlKind.Int; break;
                case 0x68: w.MaxLen = Byte(); c.Kind = SqlKind.Bit; break;
                case 0x6D: w.MaxLen = Byte(); c.Kind = w.MaxLen == 4 ? SqlKind.Real : SqlKind.Float; break;
                case 0x6E: w.MaxLen = Byte(); c.Kind = SqlKind.Money; break;
                case 0x6F: w.MaxLen = Byte(); c.Kind = SqlKind.DateTime; break;
                case 0x6A: case 0x6C: w.MaxLen = Byte(); c.Precision = Byte(); c.Scale = Byte(); c.Kind = SqlKind.Decimal; break;
                case 0x24: w.MaxLen = Byte(); c.Kind = SqlKind.Guid; break;
                case 0x28: c.Kind = SqlKind.Date; break;
                // The time, datetime2 and datetimeoffset types all become SqlKind.DateTime here,
                // whereas SQL Server keeps them as three separate types.
                case 0x29: case 0x2A: case 0x2B: c.Scale = Byte(); c.Kind = SqlKind.DateTime; break; // time, datetime2, datetimeoffset
                case 0xE7: case 0xA7: case 0xEF: case 0xAF:
                    w.MaxLen = U16(); Bytes(5); c.Kind = SqlKind.NVarChar;
                    c.Length = w.MaxLen == 0xFFFF ? -1 : (w.Type == 0xE7 || w.Type == 0xEF ? w.MaxLen / 2 : w.MaxLen);
                    break;
                case 0xA5: case 0xAD: w.MaxLen = U16(); c.Kind = SqlKind.VarBinary; c.Length = w.MaxLen == 0xFFFF ? -1 : w.MaxLen; break;
                default: throw new NotSupportedException("The stand-in does not read the TDS type 0x" + w.Type.ToString("X2") + ".");
            }
            return w;
        }

        /// <summary>A value of the given wire type, as long/double/decimal/bool/DateTime/string/byte[]/Guid, or null.</summary>
        public object Value(WireType w)
        {
            int len;
            switch (w.Type)
            {
                case 0x30: case 0x34: case 0x38: case 0x7F: case 0x32: case 0x3E: case 0x3B: case 0x3D: case 0x3C:
                    return Fixed(w.Type, w.MaxLen);
                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F:
                    len = Byte();
                    if (len == 0) return null;
                    byte t = w.Type == 0x26 ? (len == 8 ? (byte)0x7F : len == 4 ? (byte)0x38 : len == 2 ? (byte)0x34 : (byte)0x30)
                           : w.Type == 0x68 ? (byte)0x32 : w.Type == 0x6D ? (len == 8 ? (byte)0x3E : (byte)0x3B)
                           : w.Type == 0x6E ? (byte)0x3C : (byte)0x3D;
                    if (w.Type == 0x6E && len == 4) return (decimal)I32() / 10000m;
                    if (w.Type == 0x6F && len == 4) { int d = U16(), m = U16(); return new DateTime(1900, 1, 1).AddDays(d).AddMinutes(m); }
                    return Fixed(t, len);
                case 0x6A: case 0x6C:
                    len = Byte();
                    if (len == 0) return null;
                    bool positive = Byte() == 1;
                    var mag = new System.Numerics.BigInteger(Bytes(len - 1), isUnsigned: true);
                    decimal dec = (decimal)mag;
                    for (int i = 0; i < w.Column.Scale; i++) dec /= 10m;
                    return positive ? dec : -dec;
                case 0x24:
                    len = Byte();
                    return len == 0 ? null : (object)new Guid(Bytes(16));
                case 0x28:
                    len = Byte();
                    if (len == 0) return null;
                    return DateTime.MinValue.AddDays(Days3());
                case 0x29: case 0x2A: case 0x2B:
                    len = Byte();
                    if (len == 0) return null;
                    int tlen = len - (w.Type == 0x29 ? 0 : 3) - (w.Type == 0x2B ? 2 : 0);
                    var tb = Bytes(tlen); long units = 0;
                    for (int i = tlen - 1; i >= 0; i--) units = (units << 8) | tb[i];
                    var time = TimeSpan.FromTicks(units * (long)Math.Pow(10, 7 - w.Column.Scale));
                    // A time value comes back as a DateTime on the first day, not as a separate
                    // time of day as in SQL Server.
                    if (w.Type == 0x29) return DateTime.MinValue + time;
                    var day = DateTime.MinValue.AddDays(Days3()) + time;
                    // The result is the time shifted by the offset, and the offset itself is then
                    // dropped, whereas SQL Server keeps a datetimeoffset with its offset.
                    if (w.Type == 0x2B) { short off = (short)U16(); day = day.AddMinutes(off); }
                    return day;
                case 0xE7: case 0xA7: case 0xEF: case 0xAF: case 0xA5: case 0xAD:
                    byte[] raw;
                    if (w.Plp) raw = Plp();
                    else { len = U16(); raw = len == 0xFFFF ? null : Bytes(len); }
                    if (raw == null) return null;
                    if (w.Type == 0xA5 || w.Type == 0xAD) return raw;
                    // The char and varchar bytes are read as Latin-1 whatever the collation,
                    // because the five collation bytes were skipped. SQL Server uses the code page
                    // of the collation instead.
                    return w.Type == 0xE7 || w.Type == 0xEF ? Encoding.Unicode.GetString(raw) : Encoding.Latin1.GetString(raw);
            }
            throw new NotSupportedException("type 0x" + w.Type.ToString("X2"));
        }

        int Days3() { int b0 = Byte(), b1 = Byte(), b2 = Byte(); return b0 | (b1 << 8) | (b2 << 16); }

        object Fixed(byte type, int len)
        {
            switch (type)
            {
                case 0x30: return (long)Byte();
                case 0x34: return (long)(short)U16();
                case 0x38: return (long)I32();
                case 0x7F: return I64();
                case 0x32: return Byte() != 0;
                case 0x3E: { var d = BitConverter.ToDouble(data, Pos); Pos += 8; return d; }
                case 0x3B: { var f = BitConverter.ToSingle(data, Pos); Pos += 4; return (double)f; }
                case 0x3C: { long hi = (uint)I32(); long lo = (uint)I32(); return (decimal)((hi << 32) | lo) / 10000m; }
                case 0x3D: { int days = I32(); uint ticks = (uint)I32(); return new DateTime(1900, 1, 1).AddDays(days).AddMilliseconds(Math.Round(ticks / 0.3)); }
            }
            throw new NotSupportedException();
        }

        byte[] Plp()
        {
            long total = I64();
            if (total == -1) return null;
            var list = new List<byte>();
            while (true)
            {
                int chunk = I32();
                if (chunk == 0) break;
                list.AddRange(Bytes(chunk));
            }
            return list.ToArray();
        }
    }
}
