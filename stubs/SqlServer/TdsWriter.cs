// Stand-in for SQL Server: writes the TDS token stream ([MS-TDS] 2.2.7) that answers a request:
// COLMETADATA, ROW, DONE/DONEINPROC/DONEPROC, ERROR, ENVCHANGE, LOGINACK, RETURNSTATUS, RETURNVALUE.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
    /// <summary>SQL Server column types the stand-in sends.</summary>
    public enum SqlKind { Int, BigInt, SmallInt, TinyInt, Bit, Float, Real, Decimal, Money, DateTime, Date, NVarChar, VarBinary, Guid }

    /// <summary>A column (or parameter) with its SQL Server type.</summary>
    public sealed class ColumnInfo
    {
        public string Name = "";
        public SqlKind Kind = SqlKind.NVarChar;
        public int Length = -1;            // characters for NVARCHAR, bytes for VARBINARY; -1 = MAX
        public byte Precision = 38, Scale = 0;
        public bool Nullable = true, Identity;
        public override string ToString() => Name + " " + Kind;
    }

    /// <summary>One result set: columns and rows (values as CLR objects, DBNull.Value/null for NULL).</summary>
    public sealed class ResultSet
    {
        public List<ColumnInfo> Columns = new List<ColumnInfo>();
        public List<object[]> Rows = new List<object[]>();
    }

    public sealed class TdsWriter
    {
        public const ushort DoneMore = 1, DoneError = 2, DoneCount = 0x10, DoneAttn = 0x20;
        public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 }; // SQL_Latin1_General_CP1_CI_AS

        readonly MemoryStream buf = new MemoryStream();
        byte pendingToken, pendingCmd; ushort pendingStatus; long pendingCount; bool hasPending;
        public bool HadError;

        public byte[] ToArray() => buf.ToArray();
        public int Length => (int)buf.Length;

        #region primitives
        public void Byte(int b) { FlushPending(); buf.WriteByte((byte)b); }
        public void U16(int v) { Byte(v & 0xFF); Byte((v >> 8) & 0xFF); }
        public void I32(int v) { Bytes(BitConverter.GetBytes(v)); }
        public void I64(long v) { Bytes(BitConverter.GetBytes(v)); }
        public void Bytes(byte[] b) { FlushPending(); buf.Write(b, 0, b.Length); }
        public void BVarChar(string s) { s ??= ""; Byte(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        public void UsVarChar(string s) { s ??= ""; U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
        #endregion

        #region DONE handling: a DONE is held back until the next token shows whether MORE must be set
        /// <summary>A DONE token; cmd is the current command (0xC1 SELECT; the client counts rows affected only for others).</summary>
        public void Done(byte token, ushort status, long count, byte cmd = 0xC1)
        {
            FlushPending();
            pendingToken = token; pendingStatus = status; pendingCount = count; pendingCmd = cmd; hasPending = true;
        }
        void FlushPending()
        {
            if (!hasPending) return;
            hasPending = false;
            WriteDone(pendingToken, (ushort)(pendingStatus | DoneMore), pendingCount, pendingCmd);
        }
        void WriteDone(byte token, ushort status, long count, byte cmd = 0xC1)
        {
            buf.WriteByte(token);
            buf.WriteByte((byte)status); buf.WriteByte((byte)(status >> 8));
            buf.WriteByte(cmd); buf.WriteByte(0);
            buf.Write(BitConverter.GetBytes(count), 0, 8);
        }
        /// <summary>Ends the response: the last DONE goes out without MORE (a final DONE is added if none is pending).</summary>
        public void Finish(ushort extraStatus = 0)
        {
            if (hasPending)
            {
                hasPending = false;
                WriteDone(pendingToken, (ushort)(pendingStatus | extraStatus | (HadError ? DoneError : 0)), pendingCount, pendingCmd);
            }
            else WriteDone(0xFD, (ushort)(extraStatus | (HadError ? DoneError : 0)), 0);
        }
        #endregion

        #region tokens
        public void Error(int number, byte state, byte cls, string message, string proc = "", int line = 1, bool info = false)
        {
            if (!info) HadError = true;
            var body = new TdsWriter();
            body.I32(number); body.Byte(state); body.Byte(cls); body.UsVarChar(message);
            // The ERROR and INFO tokens always carry SQLSTANDIN as the server name here, while SQL
            // Server puts its own server name in that field.
            body.BVarChar("SQLSTANDIN"); body.BVarChar(proc); body.I32(line);
            Byte(info ? 0xAB : 0xAA); U16(body.Length); Bytes(body.ToArray());
        }

        public void EnvChange(int type, string newValue, string oldValue)
        {
            var body = new TdsWriter();
            body.Byte(type); body.BVarChar(newValue); body.BVarChar(oldValue);
            Byte(0xE3); U16(body.Length); Bytes(body.ToArray());
        }

        public void EnvChangeBytes(int type, byte[] newValue, byte[] oldValue)
        {
            var body = new TdsWriter();
            body.Byte(type); body.Byte(newValue.Length); body.Bytes(newValue); body.Byte(oldValue.Length); body.Bytes(oldValue);
            Byte(0xE3); U16(body.Length); Bytes(body.ToArray());
        }

        public void LoginAck()
        {
            var body = new TdsWriter();
            body.Byte(1); body.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }); // TDS 7.4
            // The version bytes are fixed here, while SQL Server reports its own version in
            // LOGINACK.
            body.BVarChar("Microsoft SQL Server"); body.Bytes(new byte[] { 13, 0, 0x10, 0x00 });
            Byte(0xAD); U16(body.Length); Bytes(body.ToArray());
        }

        public void ReturnStatus(int value) { Byte(0x79); I32(value); }

        public void ReturnValue(int ordinal, string name, ColumnInfo type, object value)
        {
            Byte(0xAC); U16(ordinal); BVarChar(name); Byte(1); I32(0); U16(0);
            TypeInfo(type); Value(type, value);
        }

        public void ColMetadata(List<ColumnInfo> cols)
        {
            Byte(0x81); U16(cols.Count);
            foreach (var c in cols)
            {
                I32(0);
                int flags = (c.Nullable ? 1 : 0) | (c.Identity ? 0x10 : 0x08); // identity, else read/write
                U16(flags);
                TypeInfo(c);
                BVarChar(c.Name);
            }
        }

        public void Row(List<ColumnInfo> cols, object[] row)
        {
            Byte(0xD1);
            for (int i = 0; i < cols.Count; i++) Value(cols[i], row[i]);
        }

        /// <summary>A NOT NULL column of a fixed-size type goes out as the fixed type (INT4, BIT, FLT8, DATETIME, MONEY), without length bytes.</summary>
        static bool Fixed(ColumnInfo c) => !c.Nullable && c.Kind <= SqlKind.Money && c.Kind != SqlKind.Decimal;

        public void TypeInfo(ColumnInfo c)
        {
            if (Fixed(c))
            {
                switch (c.Kind)
                {
                    case SqlKind.Int: Byte(0x38); return;
                    case SqlKind.BigInt: Byte(0x7F); return;
                    case SqlKind.SmallInt: Byte(0x34); return;
                    case SqlKind.TinyInt: Byte(0x30); return;
                    case SqlKind.Bit: Byte(0x32); return;
                    case SqlKind.Float: Byte(0x3E); return;
                    case SqlKind.Real: Byte(0x3B); return;
                    case SqlKind.Money: Byte(0x3C); return;
                }
            }
            if (c.Kind == SqlKind.DateTime && !c.Nullable) { Byte(0x3D); return; }
            switch (c.Kind)
            {
                case SqlKind.Int: Byte(0x26); Byte(4); break;
                case SqlKind.BigInt: Byte(0x26); Byte(8); break;
                case SqlKind.SmallInt: Byte(0x26); Byte(2); break;
                case SqlKind.TinyInt: Byte(0x26); Byte(1); break;
                case SqlKind.Bit: Byte(0x68); Byte(1); break;
                case SqlKind.Float: Byte(0x6D); Byte(8); break;
                case SqlKind.Real: Byte(0x6D); Byte(4); break;
                case SqlKind.Money: Byte(0x6E); Byte(8); break;
                case SqlKind.Decimal: Byte(0x6A); Byte(17); Byte(c.Precision); Byte(c.Scale); break;
                case SqlKind.DateTime: Byte(0x6F); Byte(8); break;
                case SqlKind.Date: Byte(0x28); break;
                case SqlKind.Guid: Byte(0x24); Byte(16); break;
                case SqlKind.VarBinary: Byte(0xA5); U16(c.Length < 0 || c.Length > 8000 ? 0xFFFF : c.Length); break;
                // Every NVARCHAR column carries this one collation, while SQL Server sends each
                // column's own collation.
                default: Byte(0xE7); U16(c.Length < 0 || c.Length > 4000 ? 0xFFFF : c.Length * 2); Bytes(Collation); break;
            }
        }

        public void Value(ColumnInfo c, object v)
        {
            bool isNull = v == null || v is DBNull;
            if ((Fixed(c) || (c.Kind == SqlKind.DateTime && !c.Nullable)) && !isNull)
            {
                var tmp = new TdsWriter();
                tmp.Value(new ColumnInfo { Kind = c.Kind, Nullable = true }, v);
                var b = tmp.ToArray();
                Bytes(b.AsSpan(1).ToArray());
                return;
            }
            switch (c.Kind)
            {
                case SqlKind.Int: case SqlKind.BigInt: case SqlKind.SmallInt: case SqlKind.TinyInt:
                    if (isNull) { Byte(0); break; }
                    long l = Convert.ToInt64(v);
                    if (c.Kind == SqlKind.BigInt) { Byte(8); I64(l); }
                    else if (c.Kind == SqlKind.Int) { Byte(4); I32((int)l); }
                    else if (c.Kind == SqlKind.SmallInt) { Byte(2); U16((int)l); }
                    else { Byte(1); Byte((int)l); }
                    break;
                case SqlKind.Bit:
                    if (isNull) Byte(0); else { Byte(1); Byte(Convert.ToBoolean(v) ? 1 : 0); }
                    break;
                case SqlKind.Float:
                    if (isNull) Byte(0); else { Byte(8); Bytes(BitConverter.GetBytes(Convert.ToDouble(v))); }
                    break;
                case SqlKind.Real:
                    if (isNull) Byte(0); else { Byte(4); Bytes(BitConverter.GetBytes(Convert.ToSingle(v))); }
                    break;
                case SqlKind.Money:
                    if (isNull) { Byte(0); break; }
                    long m = (long)Math.Round(Convert.ToDecimal(v) * 10000m);
                    Byte(8); I32((int)(m >> 32)); I32((int)m);
                    break;
                case SqlKind.Decimal:
                    if (isNull) { Byte(0); break; }
                    decimal d = Math.Round(Convert.ToDecimal(v), Math.Min((int)c.Scale, 28));
                    var bits = decimal.GetBits(d);
                    int sc = (bits[3] >> 16) & 0xFF;
                    var mag = ((System.Numerics.BigInteger)(uint)bits[2] << 64) | ((System.Numerics.BigInteger)(uint)bits[1] << 32) | (uint)bits[0];
                    for (int i = sc; i < c.Scale; i++) mag *= 10;
                    for (int i = sc; i > c.Scale; i--) mag /= 10;
                    var mb = mag.ToByteArray();
                    Byte(17); Byte(d < 0 ? 0 : 1);
                    var outb = new byte[16]; Array.Copy(mb, outb, Math.Min(16, mb.Length)); Bytes(outb);
                    break;
                case SqlKind.DateTime:
                    if (isNull) { Byte(0); break; }
                    var dt = (DateTime)v;
                    var days = (int)(dt.Date - new DateTime(1900, 1, 1)).TotalDays;
                    var ticks = (uint)Math.Round((dt - dt.Date).TotalMilliseconds * 0.3);
                    Byte(8); I32(days); I32((int)ticks);
                    break;
                case SqlKind.Date:
                    if (isNull) { Byte(0); break; }
                    int dd = (int)(((DateTime)v).Date - DateTime.MinValue).TotalDays;
                    Byte(3); Byte(dd & 0xFF); Byte((dd >> 8) & 0xFF); Byte((dd >> 16) & 0xFF);
                    break;
                case SqlKind.Guid:
                    if (isNull) Byte(0); else { Byte(16); Bytes(((Guid)v).ToByteArray()); }
                    break;
                case SqlKind.VarBinary:
                    VarBytes(c.Length < 0 || c.Length > 8000, isNull ? null : (byte[])v);
                    break;
                default:
                    VarBytes(c.Length < 0 || c.Length > 4000, isNull ? null : Encoding.Unicode.GetBytes(Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture)));
                    break;
            }
        }

        void VarBytes(bool plp, byte[] data)
        {
            if (!plp)
            {
                if (data == null) U16(0xFFFF); else { U16(data.Length); Bytes(data); }
                return;
            }
            if (data == null) { I64(-1); return; }
            I64(data.Length);
            if (data.Length > 0) { I32(data.Length); Bytes(data); }
            I32(0);
        }

        public void ResultSet(ResultSet rs, bool rowsToo, byte doneToken, bool countRows)
        {
            ColMetadata(rs.Columns);
            if (rowsToo) foreach (var r in rs.Rows) Row(rs.Columns, r);
            Done(doneToken, countRows ? DoneCount : (ushort)0, rowsToo ? rs.Rows.Count : 0);
        }
        #endregion
    }
}
