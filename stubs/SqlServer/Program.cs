// Stand-in for SQL Server: SQL Server cannot run here, so this small server speaks SQL Server's wire protocol
// (TDS 7.4, [MS-TDS]) on 127.0.0.1 and runs what it receives on SQLite (Microsoft.Data.Sqlite), one SQLite file
// per database name. Usage: dotnet SqlServerStandIn.dll [settings.json]  (see start.sh / stop.sh).
using System;
using System.IO;
using System.Text.Json;

namespace SqlServerStandIn
{
    public sealed class Settings
    {
        public int Port { get; set; } = 14330;
        public string User { get; set; } = "sa";
        public string Password { get; set; } = "";
        public string DataFolder { get; set; } = "data";
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            string path = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "settings.json");
            var settings = JsonSerializer.Deserialize<Settings>(File.ReadAllText(path), new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
            if (!Path.IsPathRooted(settings.DataFolder))
                settings.DataFolder = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(path)), settings.DataFolder);
            Directory.CreateDirectory(settings.DataFolder);
            SQLitePCL.Batteries_V2.Init();
            new TdsServer(settings).Run();
            return 0;
        }
    }
}
