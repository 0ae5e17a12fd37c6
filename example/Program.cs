using System;

namespace BlackListsNET.Example
{
    /// <summary>
    /// The host's part of the three calls: "job" (the job server's ExecuteOption), "menu" (the main window's
    /// BlackListsMenuOption) and "install" (the installer's CHKBlackListsNET).
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            string mode = args.Length > 0 ? args[0] : string.Empty;
            string[] rest = args.Length > 0 ? System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Skip(args, 1)) : args;
            switch (mode)
            {
                case "job": return JobMode.Run(rest);
                case "schema": return SchemaMode.Run(rest);
                case "menu": return MenuMode.Run(rest);
                case "install": return InstallMode.Run(rest);
                default:
                    Console.WriteLine("usage: BlackListsNET.Example.exe job|menu|install …");
                    return 2;
            }
        }
    }
}
