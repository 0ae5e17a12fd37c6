using System;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer;

namespace BlackListsNET.Example
{
    /// <summary>
    /// The host installer's call: install [PATH [LOGIN]]
    /// PATH is the folder of the host's settings file (MINETRA.xml, default "example"), LOGIN the
    /// signed-in user (default ADMIN). It sets GLOBAL.CONFIG and GLOBAL.gUsuario as the host does,
    /// reads the module's identity and books from CHKBlackListsNET, runs
    /// ExecuteAssemblyBookStructure and prints what comes back.
    /// </summary>
    internal static class InstallMode
    {
        public static int Run(string[] args)
        {
            string path = args.Length > 0 ? args[0] : "example";
            string login = args.Length > 1 ? args[1] : "ADMIN";

            JobMode.SetupHost(path, login);
            CHKBlackListsNET installer = new CHKBlackListsNET();
            string call = "GetAssemblyName";
            try
            {
                Console.WriteLine("Assembly: " + installer.GetAssemblyName());
                call = "GetAssemblyDescription";
                Console.WriteLine("Description: " + installer.GetAssemblyDescription());
                call = "GetDefaultBookStruct";
                foreach (CLS_BookStructure book in installer.GetDefaultBookStruct())
                {
                    Console.WriteLine("Book: {0} ({1} fields)", book.Book.Name, book.Template == null || book.Template.Fields == null ? 0 : book.Template.Fields.Count);
                }
                call = "ExecuteAssemblyBookStructure";
                Console.WriteLine("ExecuteAssemblyBookStructure: " + installer.ExecuteAssemblyBookStructure());
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine("{0} failed: {1}", call, ex.Message);
                return 1;
            }
        }
    }
}
