using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace LORVAVEX.PROCNASA.BusinessLayer
{
    /// <summary>
    /// Client of Server0, the host's process server. A running task connects to it, says who it is,
    /// and answers the requests the server sends (status, pause, cancel …).
    /// The conversation is one line of text per message, fields separated by '|', each field
    /// URI-escaped:
    ///   client → server  HELLO|id|module|name|description
    ///   server → client  REQUEST|id|type          (type: a name of eRequestType)
    ///   client → server  RESPONSE|id|ok|description|data|date (date as yyyy-MM-ddTHH:mm:ss.fffZ)
    /// </summary>
    public class CLS_ServerZeroClient
    {
        #region "Tipos"
        public enum eRequestType
        {
            Status,
            Pause,
            Resume,
            Stop,
            Finish,
            Cancel,
            GetActividadCFDI,
            GetDisponibilidadCFDI,
            GetActEstadoCFDI,
            GetPercentageCFDI
        }

        public delegate void ServerConnectionHandler(ConnectionStatus Status);
        public delegate void ServerZeroRequestHandler(CLS_ServerZeroClient client, Request Request);

        /// <summary>
        /// Who the client is, as Server0 lists it.
        /// </summary>
        public class Client_Info
        {
            public string Id { get; set; }
            public string Module { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }
        }

        public class ConnectionStatus
        {
            public bool IsConnected { get; set; }
        }

        public class Request
        {
            public string Id { get; set; }
            public eRequestType ResquestType { get; set; }
        }

        /// <summary>
        /// The answer to a request (and the result a job hands back to the job server).
        /// </summary>
        public class Response
        {
            public Response()
            {
            }

            public Response(string Id)
            {
                this.Id = Id;
            }

            public string Id { get; set; }
            public bool OK { get; set; }
            public string Description { get; set; }
            public string Data { get; set; }
            public DateTime ResponseDate { get; set; }
        }
        #endregion

        #region "Variables"
        readonly Client_Info clientInfo;
        TcpClient tcpClient;
        StreamWriter writer;
        readonly object writeLock = new object();
        #endregion

        #region "Eventos"
        public event ServerConnectionHandler OnServerZeroConnection;
        public event ServerZeroRequestHandler OnResquest;
        #endregion

        public CLS_ServerZeroClient(Client_Info ClientInfo)
        {
            clientInfo = ClientInfo;
        }

        #region "Metodos"
        /// <summary>
        /// Connects to Server0, waiting at most TimeOut milliseconds, introduces the client and then
        /// listens for requests on a background thread. OnServerZeroConnection tells whether it
        /// connected.
        /// </summary>
        public void Connect(string Server, int Port, int TimeOut)
        {
            bool connected = false;
            try
            {
                tcpClient = new TcpClient();
                IAsyncResult result = tcpClient.BeginConnect(Server, Port, null, null);
                if (result.AsyncWaitHandle.WaitOne(TimeOut) && tcpClient.Connected)
                {
                    tcpClient.EndConnect(result);
                    NetworkStream stream = tcpClient.GetStream();
                    writer = new StreamWriter(stream, new UTF8Encoding(false));
                    writer.NewLine = "\n";
                    writer.AutoFlush = true;
                    Send("HELLO", clientInfo.Id, clientInfo.Module, clientInfo.Name, clientInfo.Description);
                    StreamReader reader = new StreamReader(stream, new UTF8Encoding(false));
                    Thread listener = new Thread(delegate () { Listen(reader); });
                    listener.IsBackground = true;
                    listener.Start();
                    connected = true;
                }
                else
                {
                    tcpClient.Close();
                }
            }
            catch (Exception)
            {
                connected = false;
            }
            ServerConnectionHandler handler = OnServerZeroConnection;
            if (handler != null)
            {
                handler(new ConnectionStatus() { IsConnected = connected });
            }
        }

        public void Disconnect()
        {
            if (tcpClient != null)
            {
                tcpClient.Close();
                tcpClient = null;
            }
            writer = null;
        }

        public void SendResponse(Response response)
        {
            Send("RESPONSE", response.Id, response.OK ? "true" : "false", response.Description, response.Data,
                 response.ResponseDate.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ"));
        }

        void Listen(StreamReader reader)
        {
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] fields = line.Split('|');
                    if (fields.Length >= 3 && fields[0] == "REQUEST")
                    {
                        Request request = new Request();
                        request.Id = Uri.UnescapeDataString(fields[1]);
                        request.ResquestType = (eRequestType)Enum.Parse(typeof(eRequestType), Uri.UnescapeDataString(fields[2]), true);
                        ServerZeroRequestHandler handler = OnResquest;
                        if (handler != null)
                        {
                            handler(this, request);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // The connection was closed (Disconnect or the server went away).
            }
        }

        void Send(string kind, params string[] fields)
        {
            StringBuilder line = new StringBuilder(kind);
            foreach (string field in fields)
            {
                line.Append('|').Append(Uri.EscapeDataString(field ?? string.Empty));
            }
            lock (writeLock)
            {
                if (writer != null)
                {
                    writer.WriteLine(line.ToString());
                }
            }
        }
        #endregion
    }
}
