using System;
using LORVAVEX.PROCNASA;
using LORVAVEX.PROCNASA.BusinessLayer;
using LORVAVEX.PROCNASA.Classes;

namespace BlackListsNET.Example
{
    /// <summary>
    /// The job server's call: job PATH ID USER PASSWORD [OPTION [P1 P2 …]]
    /// PATH is the folder of the host's settings file (MINETRA.xml), ID the job's id ("-" for none,
    /// so that no Server0 connection is made). It sets GLOBAL.CONFIG as the host does, calls
    /// CLS_Execute.ExecuteOption(ID, "USER PASSWORD OPTION P1 …", PATH) and prints the Response.
    /// </summary>
    internal static class JobMode
    {
        public static int Run(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: BlackListsNET.Example.exe job PATH ID|- USER PASSWORD [OPTION [P1 P2 ...]]");
                return 2;
            }
            string path = args[0];
            string id = args[1] == "-" ? string.Empty : args[1];
            string jobArgs = string.Join(" ", args, 2, args.Length - 2);

            SetupHost(path, null);
            object result = new BlackListsNETCore.CLS_Execute().ExecuteOption(id, jobArgs, path);

            CLS_ServerZeroClient.Response response = result as CLS_ServerZeroClient.Response;
            if (response == null)
            {
                Console.WriteLine("Response: " + (result ?? "(null)"));
                return 1;
            }
            Console.WriteLine("OK: " + response.OK);
            Console.WriteLine("Description: " + response.Description);
            if (!string.IsNullOrEmpty(response.Data))
            {
                Console.WriteLine("Data: " + response.Data);
            }
            return response.OK ? 0 : 1;
        }

        /// <summary>
        /// What the host has done before it calls the satellite: its configuration read from the
        /// settings file in PATH into GLOBAL.CONFIG (with the CONN_STRING_* copies the host keeps)
        /// and, when a login is given, the signed-in user in GLOBAL.gUsuario.
        /// </summary>
        internal static void SetupHost(string path, string login)
        {
            GLOBAL.CONFIG = new CLS_Config99("SOFTWARE\\MINETRA", path);
            GLOBAL.CONFIG.Read();
            GLOBAL.CONFIG.CONN_STRING_SIST = GLOBAL.CONFIG.EstuderConnectionString;
            GLOBAL.CONFIG.CONN_STRING_PASS = GLOBAL.CONFIG.PassConnectionString;
            GLOBAL.CONFIG.CONN_STRING_BOOK = GLOBAL.CONFIG.SystemConnectionString;
            if (!string.IsNullOrEmpty(login))
            {
                GLOBAL.gUsuario = CLS_USUARIO.GetUsuaurioByLogin_(login);
            }
        }
    }
}
