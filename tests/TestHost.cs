using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using LORVAVEX.PROCNASA.DataAccess;

namespace BlackListsNET.Tests
{
    /// <summary>
    /// The example's host settings (example/MINETRA.xml and Data/procnasa.xml) copied into a folder
    /// of their own with the example's MINETRA database renamed, so that a test class works in a
    /// database of its own and leaves the example's database as the example made it.
    /// </summary>
    internal static class TestHost
    {
        /// <summary>
        /// The repository: the folder above this source file's folder (tests/).
        /// </summary>
        public static readonly string Root = FindRoot();

        /// <summary>
        /// The host's schema scripts (sql/).
        /// </summary>
        public static readonly string SqlDir = Path.Combine(Root, "sql");

        private static string FindRoot([CallerFilePath] string sourceFile = "")
        {
            return Path.GetDirectoryName(Path.GetDirectoryName(sourceFile));
        }

        /// <summary>
        /// Runs the named host scripts, or all of them in name order as the example's schema mode
        /// does, against the database.
        /// </summary>
        public static void RunSchema(string connectionString, params string[] scripts)
        {
            if (scripts.Length == 0)
            {
                scripts = Directory.GetFiles(SqlDir, "*.sql").Select(Path.GetFileName).OrderBy(name => name, StringComparer.Ordinal).ToArray();
            }
            foreach (string script in scripts)
            {
                SqlHelper.ExecuteNonQuery(File.ReadAllText(Path.Combine(SqlDir, script)), connectionString);
            }
        }

        /// <summary>
        /// The folder of the settings whose databases are all <paramref name="database"/>.
        /// </summary>
        public static string SettingsFor(string database)
        {
            string folder = Path.Combine(Path.GetTempPath(), "bln-settings-" + database);
            Directory.CreateDirectory(Path.Combine(folder, "Data"));
            foreach (string file in new[] { "MINETRA.xml", Path.Combine("Data", "procnasa.xml") })
            {
                string text = File.ReadAllText(Path.Combine(Root, "example", file));
                File.WriteAllText(Path.Combine(folder, file), text.Replace("Initial Catalog=MINETRA;", "Initial Catalog=" + database + ";").Replace(">MINETRA</Db", ">" + database + "</Db"));
            }
            return folder;
        }
    }
}
