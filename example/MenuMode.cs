using System;
using System.Collections.Generic;
using System.Linq;
using LORVAVEX.PROCNASA.Classes;

namespace BlackListsNET.Example
{
    /// <summary>
    /// The host main window's call: menu PATH USER PASSWORD KEY [P1 P2 …]
    /// The host has signed the user in and set GLOBAL.CONFIG (as in the job mode, from the settings file in
    /// PATH); the chosen menu entry then creates BlackListsMenuOption with its option key and parameters and
    /// calls PerformOption, which opens the satellite's screens modally. KEY is the option key as the
    /// hidden-string stand-in gives it (its id, e.g. -136592375); P1… are the menu entry's parameters.
    /// </summary>
    internal static class MenuMode
    {
        public static int Run(string[] args)
        {
            if (args.Length < 4)
            {
                Console.WriteLine("usage: BlackListsNET.Example.exe menu PATH USER PASSWORD KEY [P1 P2 ...]");
                return 2;
            }
            JobMode.SetupHost(args[0], args[1]);
            if (!CLS_USUARIO.ExistUsuario_(args[1], args[2]))
            {
                Console.WriteLine("Sign-in refused for " + args[1]);
                return 1;
            }
            BlackListsMenuOption option = new BlackListsMenuOption(args[3]);
            option.ParameterList = new List<string>(args.Skip(4));
            try
            {
                option.PerformOption();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error: " + ex);
                return 1;
            }
            Console.WriteLine("OK: " + args[3]);
            return 0;
        }
    }
}
