using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using Ionic.Zip;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.DOF;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Notificaciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;
using LORVAVEX.PROCNASA;
using LORVAVEX.PROCNASA.BusinessLayer;
using LORVAVEX.PROCNASA.Classes;
using LORVAVEX.PROCNASA.DataAccess;
using Xunit;

namespace BlackListsNET.Tests
{
    /// <summary>
    /// A database of its own on the SQL Server stand-in (127.0.0.1,14330), with the host schema
    /// (sql/) and the download-log book created as the installer creates it.
    /// </summary>
    public class BitacoraDatabase
    {
        /// <summary>
        /// The catalog is used by this fixture alone; its schema and books are built on it before
        /// any test of the classes using this fixture runs.
        /// </summary>
        public const string ConnectionString = "Data Source=127.0.0.1,14330;Initial Catalog=BLN_BITACORA_TESTS;User ID=sa;Password=BlackLists.2026";

        public BitacoraDatabase()
        {
            UseSettings();
            // With no script names, RunSchema runs every script under sql/ in ordinal name order.
            TestHost.RunSchema(ConnectionString);

            // Each structure pairs a book with its template, and VerifyBookStruct creates or
            // updates that book in this database. The value of changed is needed by the signature
            // but is not checked here.
            foreach (CLS_BookStructure structure in new CLS_BookStructure[] { new CLS_BitacoraControl_LN_BAL().GetBookStructure("BlackListsNET"), new CLS_ConfiguracionLNBAL().GetBookStructure("BlackListsNET") })
            {
                bool changed = false;
                new CLS_BookStructureDAL { ConnectionString = ConnectionString }.VerifyBookStruct(structure.Book, structure.Template, ref changed);
            }
        }

        /// <summary>
        /// Points the host's settings (static, shared by every test) at this database.
        /// </summary>
        public void UseSettings()
        {
            GLOBAL.CONFIG = new CLS_Config99("SOFTWARE\\MINETRA") { SystemConnectionString = ConnectionString, CONN_STRING_BOOK = ConnectionString, CONN_STRING_SIST = ConnectionString };
            GLOBAL.gUsuario = new CLS_USUARIO { Login = "TEST", Iniciales = "TST" };
        }

        public static void Execute(string sql)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        public static DataTable Query(string sql, params object[] nameValues)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                for (int i = 0; i < nameValues.Length; i += 2)
                {
                    command.Parameters.AddWithValue((string)nameValues[i], nameValues[i + 1]);
                }
                DataTable dt = new DataTable();
                // SqlDataAdapter.Fill opens and closes a closed connection itself, which is why
                // Query, unlike Execute, never calls Open.
                new SqlDataAdapter(command).Fill(dt);
                return dt;
            }
        }
    }

    /// <summary>
    /// GLOBAL.CONFIG is static: the tests that set it run in one collection, one at a time.
    /// </summary>
    [Collection("GLOBAL.CONFIG")]
    public class BitacoraTests : IClassFixture<BitacoraDatabase>
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this constructor puts the settings back
        /// before every test, not just once per class.
        /// </summary>
        public BitacoraTests(BitacoraDatabase database)
        {
            database.UseSettings();
        }

        /// <summary>
        /// Returns the physical header table registered for the book; Rows[0] throws if the book
        /// has no row in Book.
        /// </summary>
        private static string Table(string book)
        {
            return BitacoraDatabase.Query("SELECT HeaderTableName FROM Book WHERE Name = @Name", "@Name", book).Rows[0][0].ToString();
        }

        /// <summary>
        /// The download job's log entry, through the job's own OpenBitacora and CloseBitacora: opened
        /// with the placeholder end date, closed (here on the job's error path) with its outcome.
        /// </summary>
        [Fact]
        public void DownloadLogIsOpenedAndClosedWithItsOutcome()
        {
            CLS_DownloadBL download = new CLS_DownloadBL();
            // Opening inserts the log row, whose FHA_FIN holds the placeholder year 1900 until the
            // entry is closed.
            download.OpenBitacora();
            string sql = "SELECT * FROM " + Table("BitacoraControl_LN") + " WHERE Id = @Id";
            Assert.Equal(1900, Convert.ToDateTime(BitacoraDatabase.Query(sql, "@Id", download.BitacoraInfo.Id).Rows[0]["FHA_FIN"]).Year);

            // The error text is held on the job and only reaches the row when CloseBitacora writes
            // Estatus, Mensaje and the real end date.
            download.AddError("Sin conexión");
            download.CloseBitacora();

            DataRow closed = BitacoraDatabase.Query(sql, "@Id", download.BitacoraInfo.Id).Rows[0];
            Assert.Equal(CLS_Enums_Info.DownloadEstatus.Error.ToString(), closed["Estatus"].ToString());
            Assert.Equal("Sin conexión", closed["Mensaje"].ToString());
            Assert.True(Convert.ToDateTime(closed["FHA_FIN"]).Year > 1900);

            // A failure that left no text (HasError set, no error added) is still closed as such.
            CLS_DownloadBL silent = new CLS_DownloadBL();
            silent.OpenBitacora();
            silent.HasError = true;
            silent.CloseBitacora();
            Assert.Equal(CLS_Enums_Info.DownloadEstatus.Error.ToString(), BitacoraDatabase.Query(sql, "@Id", silent.BitacoraInfo.Id).Rows[0]["Estatus"].ToString());
        }

        /// <summary>
        /// The download's ZIP is split by name: the 69-B CSV is the one whose name holds "69a" in
        /// any case, the 69 CSV is another entry, whichever comes first.
        /// </summary>
        [Fact]
        public void DownloadedZipGivesThe69And69BFiles()
        {
            // A GUID folder keeps each run's extracted files apart from those of earlier runs.
            string folder = Path.Combine(Path.GetTempPath(), "bln_zip_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string zipPath = Path.Combine(folder, "listas.zip");
            using (ZipFile zip = new ZipFile())
            {
                // The 69A entry is added first, so the assertions below show the split follows
                // names and not entry order; the contents are a bare header because only names
                // matter here.
                zip.AddEntry("Listado69A.csv", "RFC");
                zip.AddEntry("Listado69.csv", "RFC");
                zip.Save(zipPath);
            }
            // The only setting given is the CSV download folder, the folder the ZIP sits in.
            CLS_DownloadBL download = new CLS_DownloadBL { ConfigLNInfo = new CLS_ConfiguracionLNInfo { DirDescargaCSV = folder } };
            string csv69 = null, csv69B = null;
            bool result = false;
            // Both paths and the success flag come back through ref parameters; the nulls set
            // before the call are overwritten on success.
            download.ExtractZip(zipPath, ref csv69, ref csv69B, ref result);

            Assert.True(result);
            Assert.EndsWith("Listado69.csv", csv69);
            Assert.EndsWith("Listado69A.csv", csv69B);
        }

        /// <summary>
        /// The install's default settings are written once; the configuration screen's save
        /// overwrites that one row, the row the jobs read.
        /// </summary>
        [Fact]
        public void DefaultSettingsAreWrittenOnceAndSavedInPlace()
        {
            CLS_ConfiguracionLNBAL bal = new CLS_ConfiguracionLNBAL();
            // The second call must find the row and add nothing, so the count below stays 1.
            bal.InsertDefaultConfig();
            bal.InsertDefaultConfig();
            string sql = "SELECT * FROM " + Table("ConfiguracionLN");
            Assert.Equal(1, BitacoraDatabase.Query(sql).Rows.Count);

            CLS_ConfiguracionLNInfo info = bal.GetGeneralConfigInfo();
            // Saving a fresh object copied from the stored row must update that row in place: an
            // insert would make the count 2.
            bal.SaveGeneralConfigInfo(new CLS_ConfiguracionLNInfo { DirDescargaXML = info.DirDescargaXML, DirDescargaCSV = info.DirDescargaCSV, UrlWebServices = info.UrlWebServices, IdProject = info.IdProject });
            Assert.Equal(1, BitacoraDatabase.Query(sql).Rows.Count);
        }
    }

    /// <summary>
    /// The 69-B summary: its procedure is created during the install (on the install's
    /// transaction, as CHKBlackListsNET.ProceduresDefault does), then the verification rebuilds
    /// the suppliers' summary with it and the grids read it.
    /// </summary>
    [Collection("GLOBAL.CONFIG")]
    public class ResumenGeneral69BTests : IClassFixture<BitacoraDatabase>
    {
        public ResumenGeneral69BTests(BitacoraDatabase database)
        {
            database.UseSettings();
        }

        private static string Table(string book)
        {
            // Unlike BitacoraTests.Table, the name comes back in brackets so it can be joined
            // straight into the SQL below.
            return "[" + BitacoraDatabase.Query("SELECT HeaderTableName FROM Book WHERE Name = @Name", "@Name", book).Rows[0][0] + "]";
        }

        [Fact]
        public void SummaryProcedureCreatedByTheInstallMarksTheListsOfEachSupplier()
        {
            // Creates the five books the summary reads and writes: the 69-B list, its DOF and
            // notification lists, the summary log and the suppliers.
            foreach (CLS_BookStructure structure in new CLS_BookStructure[] { new CLS_Articulo69B_BAL { CHK = true }.GetBookStructure("BlackListsNET"), new CLS_LN69BDOFBAL { CHK = true }.GetBookStructure("BlackListsNET", string.Empty), new CLS_LN69BNOTIFICACIONESBAL { CHK = true }.GetBookStructure("BlackListsNET", string.Empty), new CLS_BitacoraResumenLNBAL().GetBookStructure("BlackListsNET"), new CLS_SupplierBAL().GetBookStructure("BlackListsNET") })
            {
                bool changed = false;
                new CLS_BookStructureDAL { ConnectionString = BitacoraDatabase.ConnectionString }.VerifyBookStruct(structure.Book, structure.Template, ref changed);
            }
            string proveedores = Table("Proveedores");
            // Two suppliers: AAA010101AAA is put on the 69-B and DOF lists, BBB010101BBB on none,
            // and the notification list is left empty, which gives the totals checked below:
            // TotalRFC 2, TotalSAT 1, TotalDOF 1, TotalNotificaciones 0.
            BitacoraDatabase.Execute("DELETE FROM " + proveedores + "; INSERT INTO " + proveedores + " (RFC) VALUES ('AAA010101AAA'); INSERT INTO " + proveedores + " (RFC) VALUES ('BBB010101BBB')");
            BitacoraDatabase.Execute("DELETE FROM " + Table(CLS_Articulo69B_BAL.BookName) + "; INSERT INTO " + Table(CLS_Articulo69B_BAL.BookName) + " (RFC) VALUES ('AAA010101AAA')");
            BitacoraDatabase.Execute("DELETE FROM " + Table(CLS_LN69BDOFBAL.BookName) + "; INSERT INTO " + Table(CLS_LN69BDOFBAL.BookName) + " (RFC) VALUES ('AAA010101AAA')");
            BitacoraDatabase.Execute("DELETE FROM " + Table(CLS_LN69BNOTIFICACIONESBAL.BookName));

            // The procedure is created inside the install's connections and transaction: commit on
            // success, rollback and rethrow on failure.
            CLS_CHKConnections install = new CLS_CHKConnections();
            install.StartConnectionsAndTransactions();
            try
            {
                new CLS_ResumenGenLNBAL().CreateStoredProcedureResumen69B();
                install.CloseWithCommit();
            }
            catch
            {
                install.CloseWithRollBack();
                throw;
            }
            finally
            {
                // Cleared whatever the outcome, so the install's connections are not left in
                // SqlHelper for the rest of the run.
                SqlHelper.CHKConnections = null;
            }

            using (SqlConnection connection = new SqlConnection(BitacoraDatabase.ConnectionString))
            {
                CLS_ResumenGenLNBAL bal = new CLS_ResumenGenLNBAL();
                // Rebuilds the summary for the supplier origin, using the procedure created above.
                bal.ExecuteNewSummary(CLS_Enums_Info.OriginType.Proveedores, connection);

                // Only AAA010101AAA is on a list, so the grid holds one row, marked with the DOF
                // type since that RFC is on the DOF list.
                DataTable found = bal.LoadGridResumenA69B(CLS_Enums_Info.OriginType.Proveedores, CLS_Enums_Info.LoadType.CargarGrid, connection);
                Assert.Equal(1, found.Rows.Count);
                Assert.Equal("AAA010101AAA", found.Rows[0]["RFC"].ToString());
                Assert.Equal(CLS_ResumenGenLNBAL.TipoDOF, found.Rows[0]["TipoDOF"].ToString());
                Assert.Equal(2, bal.LoadGridResumenA69BTotal(CLS_Enums_Info.OriginType.Todos, CLS_Enums_Info.LoadType.CargarGrid, connection).Rows.Count);
                // The totals row counts per supplier origin: 2 RFCs in Proveedores, 1 found on the
                // 69-B list, 1 on the DOF list and 0 in notifications.
                DataTable totals = bal.LoadGridResumenA69BTotalAV(CLS_Enums_Info.OriginType.Proveedores, CLS_Enums_Info.LoadType.CargarGrid, connection);
                Assert.Equal(2, Convert.ToInt32(totals.Rows[0]["TotalRFC"]));
                Assert.Equal(1, Convert.ToInt32(totals.Rows[0]["TotalSAT"]));
                Assert.Equal(1, Convert.ToInt32(totals.Rows[0]["TotalDOF"]));
                Assert.Equal(0, Convert.ToInt32(totals.Rows[0]["TotalNotificaciones"]));
            }
        }
    }
}
