// Stand-in for SQL Server: the TDS 7.4 listener ([MS-TDS]). Packets, PRELOGIN (no encryption), LOGIN7, and the
// dispatch of SQL batches, RPC requests, bulk loads, transaction requests and attention to a Session.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    /// <summary>
    /// Serves each connection on a background thread, one message at a time, and hands its requests
    /// to a Session. Unlike SQL Server, it keeps no shared server state beyond the settings, and it
    /// answers only the message types switched on in Serve.
    /// </summary>
    public sealed class TdsServer
    {
        readonly Settings settings;
        public TdsServer(Settings settings) { this.settings = settings; }

        public void Run()
        {
            // Only the loopback address is bound, so clients on other machines cannot connect,
            // unlike a SQL Server that listens on its network interfaces.
            var listener = new TcpListener(IPAddress.Loopback, settings.Port);
            listener.Start();
            Log("listening on 127.0.0.1:" + settings.Port + ", data in " + settings.DataFolder);
            while (true)
            {
                var client = listener.AcceptTcpClient();
                var t = new Thread(() => Serve(client)) { IsBackground = true };
                t.Start();
            }
        }

        public static void Log(string s) { lock (typeof(TdsServer)) Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + s); }

        #region packets
        sealed class Connection
        {
            public NetworkStream Stream; public byte PacketId = 1; public int PacketSize = 4096;

            public byte[] ReadMessage(out byte type, out byte status)
            {
                var ms = new MemoryStream();
                type = 0; status = 0;
                bool first = true;
                while (true)
                {
                    var h = ReadExact(8);
                    if (h == null) return null;
                    if (first) { type = h[0]; status = h[1]; first = false; }
                    else status |= (byte)(h[1] & 0x08);
                    int len = (h[2] << 8) | h[3];
                    var body = ReadExact(len - 8);
                    if (body == null) return null;
                    ms.Write(body, 0, body.Length);
                    if ((h[1] & 0x01) != 0) return ms.ToArray();
                }
            }

            byte[] ReadExact(int n)
            {
                var b = new byte[n]; int got = 0;
                while (got < n) { int r = Stream.Read(b, got, n - got); if (r <= 0) return null; got += r; }
                return b;
            }

            public void Send(byte type, byte[] payload)
            {
                // Packets are always cut at 4096 bytes, whatever size the login asked for and the
                // EnvChange reported back. SQL Server sends packets of the negotiated size.
                int max = 4096 - 8, pos = 0;
                do
                {
                    int n = Math.Min(max, payload.Length - pos);
                    bool last = pos + n >= payload.Length;
                    var p = new byte[n + 8];
                    p[0] = type; p[1] = (byte)(last ? 1 : 0); p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8);
                    p[6] = PacketId++; Array.Copy(payload, pos, p, 8, n);
                    Stream.Write(p, 0, p.Length);
                    pos += n;
                } while (pos < payload.Length);
            }
        }
        #endregion

        void Serve(TcpClient client)
        {
            Session session = null;
            var conn = new Connection { Stream = client.GetStream() };
            try
            {
                client.NoDelay = true;
                while (true)
                {
                    var msg = conn.ReadMessage(out byte type, out byte status);
                    if (msg == null) break;
                    var w = new TdsWriter();
                    switch (type)
                    {
                        case 0x12: conn.Send(4, PreLoginResponse()); continue;
                        case 0x10:
                            session = Login(msg, w);
                            conn.Send(4, w.ToArray());
                            if (session == null) return;
                            continue;
                        case 0x06:
                            // An attention is acknowledged with DONE_ATTN at once. Because a
                            // connection handles its messages one after another, no request is
                            // running to cancel, whereas SQL Server stops the current request.
                            w.Finish(TdsWriter.DoneAttn); conn.Send(4, w.ToArray()); continue;
                    }
                    if (session == null) break;
                    if ((status & 0x08) != 0) session.Reset(w);
                    try
                    {
                        var r = new TdsReader(msg);
                        switch (type)
                        {
                            case 0x01:
                                r.SkipAllHeaders();
                                session.ExecuteBatch(Encoding.Unicode.GetString(msg, r.Pos, msg.Length - r.Pos), w);
                                break;
                            case 0x03: Rpc(session, r, w); break;
                            case 0x07: BulkLoad(session, r, w); break;
                            case 0x0E: Transaction(session, r, w); break;
                            default: w.Error(40000, 1, 16, "The stand-in does not handle TDS message type " + type + "."); break;
                        }
                    }
                    catch (Exception e)
                    {
                        Log("error: " + e);
                        w.Error(50000, 1, 16, "SQL Server stand-in: " + e.Message);
                    }
                    w.Finish();
                    if (Environment.GetEnvironmentVariable("SQLSTANDIN_TRACE") == "2") Log("  <- " + Convert.ToHexString(w.ToArray()));
                    conn.Send(4, w.ToArray());
                }
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException) { }
            catch (Exception e) { Log("connection ended: " + e); }
            finally { session?.Dispose(); client.Close(); }
        }

        #region pre-login and login
        static byte[] PreLoginResponse()
        {
            // options: VERSION (6 bytes), ENCRYPTION (1: ENCRYPT_NOT_SUP), INSTOPT (1: 0), THREADID (0), MARS (1: 0)
            var opts = new List<(byte token, byte[] data)>
            {
                (0, new byte[] { 13, 0, 0x10, 0x00, 0, 0 }), (1, new byte[] { 2 }), (2, new byte[] { 0 }), (3, new byte[0]), (4, new byte[] { 0 }),
            };
            var ms = new MemoryStream();
            int offset = opts.Count * 5 + 1;
            foreach (var o in opts)
            {
                ms.WriteByte(o.token); ms.WriteByte((byte)(offset >> 8)); ms.WriteByte((byte)offset);
                ms.WriteByte((byte)(o.data.Length >> 8)); ms.WriteByte((byte)o.data.Length);
                offset += o.data.Length;
            }
            ms.WriteByte(0xFF);
            foreach (var o in opts) ms.Write(o.data, 0, o.data.Length);
            return ms.ToArray();
        }

        Session Login(byte[] msg, TdsWriter w)
        {
            string Field(int at, bool password = false)
            {
                int off = BitConverter.ToUInt16(msg, at), len = BitConverter.ToUInt16(msg, at + 2);
                var b = new byte[len * 2];
                Array.Copy(msg, off, b, 0, b.Length);
                if (password) for (int i = 0; i < b.Length; i++) { int x = b[i] ^ 0xA5; b[i] = (byte)(((x & 0x0F) << 4) | (x >> 4)); }
                return Encoding.Unicode.GetString(b);
            }
            int packetSize = BitConverter.ToInt32(msg, 8);
            string user = Field(40), password = Field(44, true), app = Field(48), database = Field(68);
            if (!string.Equals(user, settings.User, StringComparison.OrdinalIgnoreCase) || password != settings.Password)
            {
                Log("login refused for '" + user + "'");
                w.Error(18456, 1, 14, "Login failed for user '" + user + "'.");
                w.Finish();
                return null;
            }
            if (string.IsNullOrEmpty(database)) database = "master";
            var session = new Session(settings, database);
            w.LoginAck();
            w.EnvChange(1, session.Database, "master");
            w.Error(5701, 2, 0, "Changed database context to '" + session.Database + "'.", info: true);
            w.EnvChangeBytes(7, TdsWriter.Collation, new byte[0]);
            w.EnvChange(2, "us_english", "");
            w.EnvChange(4, packetSize > 0 ? packetSize.ToString() : "4096", "4096");
            w.Done(0xFD, 0, 0);
            w.Finish();
            Log("login " + user + " db=" + database + " app=" + app);
            return session;
        }
        #endregion

        #region RPC, bulk load, transactions
        static readonly Dictionary<int, string> ProcIds = new Dictionary<int, string>
        {
            { 1, "sp_cursor" }, { 10, "sp_executesql" }, { 11, "sp_prepare" }, { 12, "sp_execute" }, { 13, "sp_prepexec" }, { 15, "sp_unprepare" },
        };

        public sealed class RpcParam { public string Name; public bool Output; public ColumnInfo Type; public object Value; }

        static void Rpc(Session session, TdsReader r, TdsWriter w)
        {
            r.SkipAllHeaders();
            while (!r.AtEnd)
            {
                int nameLen = r.U16();
                string name = nameLen == 0xFFFF ? (ProcIds.TryGetValue(r.U16(), out var n) ? n : "sp_unknown") : r.Ucs2(nameLen);
                r.U16(); // option flags
                var ps = new List<RpcParam>();
                while (!r.AtEnd)
                {
                    byte peek = r.Byte();
                    if (peek == 0xFF || peek == 0x80) break;  // next RPC in the same request
                    r.Pos--;
                    var p = new RpcParam { Name = r.BVarChar() };
                    p.Output = (r.Byte() & 0x01) != 0;
                    var t = r.TypeInfo();
                    p.Type = t.Column; p.Value = r.Value(t);
                    ps.Add(p);
                }
                session.ExecuteRpc(name, ps, w);
                if (w.HadError) break;
            }
        }

        static void BulkLoad(Session session, TdsReader r, TdsWriter w)
        {
            if (r.Byte() != 0x81) throw new InvalidDataException("bulk load without COLMETADATA");
            int count = r.U16();
            var types = new List<TdsReader.WireType>();
            for (int i = 0; i < count; i++)
            {
                r.I32(); r.U16();
                var t = r.TypeInfo();
                t.Column.Name = r.BVarChar();
                types.Add(t);
            }
            var rows = new List<object[]>();
            while (!r.AtEnd)
            {
                byte token = r.Byte();
                if (token != 0xD1) break; // DONE
                var row = new object[count];
                for (int i = 0; i < count; i++) row[i] = r.Value(types[i]);
                rows.Add(row);
            }
            session.BulkInsert(types.ConvertAll(t => t.Column), rows, w);
        }

        static void Transaction(Session session, TdsReader r, TdsWriter w)
        {
            r.SkipAllHeaders();
            int request = r.U16();
            // The descriptor is always 1, and neither the isolation level nor the transaction name
            // in the request is read. SQL Server gives each transaction its own descriptor.
            var descriptor = BitConverter.GetBytes(1L);
            switch (request)
            {
                case 5: session.ExecuteBatch("BEGIN TRANSACTION", w); w.EnvChangeBytes(8, descriptor, new byte[0]); break;
                case 7: session.ExecuteBatch("COMMIT TRANSACTION", w); w.EnvChangeBytes(9, new byte[0], descriptor); break;
                case 8: session.ExecuteBatch("ROLLBACK TRANSACTION", w); w.EnvChangeBytes(10, new byte[0], descriptor); break;
                default: w.Error(40001, 1, 16, "The stand-in handles only begin, commit and rollback transaction requests."); break;
            }
        }
        #endregion
    }
}
