/*
 * Describes one running process and where it sends its progress. The bool flags select the target:
 * a form, a Server0 listener at SERVER0IP:SERVER0PORT, or silent automatic mode. The uppercase
 * properties wrap the camel-case private fields with no checks.
 */
using System;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Process
{
    /// <summary>
    /// Identity of a running process (job) and how it reports: to a form, to Server0 at
    /// SERVER0IP:SERVER0PORT, or silently when ISAUTO.
    /// </summary>
    public class CLS_LorvavexProcess_Info
    {
        #region PROPIEDADES
        private int id;
        private string processId;
        private string module;
        private string name;
        private string description;
        private bool isAuto;
        /// <summary>
        /// Whether to report to Server0. It only makes sense together with server0Ip and
        /// server0Port.
        /// </summary>
        private bool server0;
        private bool form;
        private string server0Ip;
        /// <summary>
        /// Defaults to 0 when unset.
        /// </summary>
        private int server0Port;

        public int Id { get => id; set => id = value; }
        public string PROCESSID { get => processId; set => processId = value; }
        public string MODULE { get => module; set => module = value; }
        public string NAME { get => name; set => name = value; }
        public string DESCRIPTION { get => description; set => description = value; }
        /// <summary>
        /// Whether the process runs automatically without a user.
        /// </summary>
        public bool ISAUTO { get => isAuto; set => isAuto = value; }
        public bool SERVER0 { get => server0; set => server0 = value; }
        public bool FORM { get => form; set => form = value; }
        public string SERVER0IP { get => server0Ip; set => server0Ip = value; }
        public int SERVER0PORT { get => server0Port; set => server0Port = value; }
        #endregion
    }
}
