using System;
using System.IO;
using LORVAVEX.PROCNASA;
using LORVAVEX.PROCNASA.DataAccess;

namespace BlackListsNET.Example
{
    /// <summary>
    /// "The host's database exists": schema [PATH [SQLDIR]]
    /// Runs SQLDIR/NN_*.sql (default sql) in name order against the system database of
    /// the settings in PATH (default example), each file's batches split on lines holding only GO.
    /// </summary>
    internal static class SchemaMode
    {
        public static int Run(string[] args)
        {
            string path = args.Length > 0 ? args[0] : "example";
            string sqlDir = args.Length > 1 ? args[1] : "sql";

            JobMode.SetupHost(path, null);
            string[] files = Directory.GetFiles(sqlDir, "*.sql");
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string file in files)
            {
                string name = Path.GetFileName(file);
                if (name.Length < 3 || !char.IsDigit(name[0]) || !char.IsDigit(name[1]) || name[2] != '_')
                {
                    continue;
                }
                string sql = File.ReadAllText(file);
                try
                {
                    SqlHelper.ExecuteNonQuery(sql, GLOBAL.CONFIG.SystemConnectionString);
                    Console.WriteLine("{0}: {1} batches", name, SqlHelper.SplitBatches(sql).Count);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("{0}: {1}", name, ex.Message);
                    return 1;
                }
            }
            return 0;
        }
    }
}
