using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Bitacoras;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.DOF;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Notificaciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Bitacoras;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Download;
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
    /// (003_LORVAVEX/sql) and the download-log book created as the installer creates it.
    /// </summary>
    public class BitacoraDatabase
    {
        public const string ConnectionString = "Data Source=127.0.0.1,14330;Initial Catalog=BLN_BITACORA_TESTS;User ID=sa;Password=BlackLists.2026";

        public BitacoraDatabase()
        {
            UseSettings();

            string sqlDir = FindSqlDir();
            string[] scripts = Directory.GetFiles(sqlDir, "*.sql");
            Array.Sort(scripts, StringComparer.Ordinal);
            foreach (string script in scripts)
            {
                foreach (string batch in Regex.Split(File.ReadAllText(script), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                {
                    if (batch.Trim().Length > 0)
                    {
                        Execute(batch);
                    }
                }
            }

            // The host's book catalogue (DESIGN.md: table Book), as its schema script creates it,
            // for a database where that script has not run.
            Execute("IF OBJECT_ID('Book', 'U') IS NULL CREATE TABLE Book (Id INT IDENTITY(1,1) PRIMARY KEY, Name NVARCHAR(100) UNIQUE, Description NVARCHAR(255), HeaderTableName NVARCHAR(128), DetailTableName NVARCHAR(128), FolioActual INT NOT NULL DEFAULT 0)");

            foreach (CLS_BookStructure structure in new CLS_BookStructure[] { new CLS_BitacoraControl_LN_BAL().GetBookStructure("BlackListsNET"), new CLS_ConfiguracionLNBAL().GetBookStructure("BlackListsNET"), new CLS_BitacoraDOFBAL().GetBookStructure("BlackListsNET") })
            {
                bool changed = false;
                new CLS_BookStructureDAL { ConnectionString = ConnectionString }.VerifyBookStruct(structure.Book, structure.Template, ref changed);
            }
        }

        /// <summary>
        /// The repository's 003_LORVAVEX/sql, found from this source file's own path (the build
        /// output may live outside the repository).
        /// </summary>
        private static string FindSqlDir([CallerFilePath] string sourceFile = "")
        {
            return Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(sourceFile)), "003_LORVAVEX", "sql");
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
        public BitacoraTests(BitacoraDatabase database)
        {
            database.UseSettings();
        }

        private static DataRow Book(string name = "BitacoraControl_LN")
        {
            return BitacoraDatabase.Query("SELECT HeaderTableName, DetailTableName FROM Book WHERE Name = @Name", "@Name", name).Rows[0];
        }

        /// <summary>
        /// The download job's log entry: opened with a placeholder end date (OpenBitacora), closed
        /// with its outcome and one detail row per list (CloseBitacora).
        /// </summary>
        [Fact]
        public void DownloadLogIsOpenedAndClosedWithItsDetails()
        {
            CLS_BitacoraControl_LN_BAL bal = new CLS_BitacoraControl_LN_BAL();
            CLS_BitacoraControl_LN_Info info = new CLS_BitacoraControl_LN_Info
            {
                FHA_INICIO = DateTime.Now,
                FHA_FIN = new DateTime(1900, 1, 1),
                Evento = "Download",
                Articulo = Convert.ToInt32(CLS_DownloadInfo.ArticuloLN.Ambos),
                TipoAccion = Convert.ToInt32(CLS_DownloadInfo.TipoEventosLN.Descargar),
                NoControl = "20261214101010123",
                CorreoEnviado = false,
                Detalles = new List<CLS_BitacoraControl_LNDET_Info>()
            };
            info.Id = bal.Save(info);
            Assert.True(info.Id > 0);

            info.Mensaje = "OK";
            info.Estatus = CLS_Enums_Info.DownloadEstatus.OK.ToString();
            info.FHA_CAMBIO_SAT_69 = "2026-12-01";
            info.Detalles = new List<CLS_BitacoraControl_LNDET_Info>
            {
                new CLS_BitacoraControl_LNDET_Info { ArticuloLocal = "69B", TipoLocal = "DEFINITIVOS", TOT_DescargadosLocal = 10, TOT_EliminadosLocal = 2, GranTotalLocal = 8 }
            };
            info.FHA_FIN = DateTime.Now;
            bal.UpdateResul(info);

            DataRow book = Book();
            DataTable header = BitacoraDatabase.Query("SELECT * FROM " + book["HeaderTableName"] + " WHERE Id = @Id", "@Id", info.Id);
            Assert.Equal("OK", header.Rows[0]["Estatus"].ToString());
            Assert.Equal("Download", header.Rows[0]["Evento"].ToString());
            Assert.Equal("20261214101010123", header.Rows[0]["NoControl"].ToString());
            Assert.Equal("2026-12-01", header.Rows[0]["FHA_CAMBIO_SAT_69"].ToString());
            Assert.True(Convert.ToDateTime(header.Rows[0]["FHA_FIN"]).Year > 1900);

            DataTable detail = BitacoraDatabase.Query("SELECT * FROM " + book["DetailTableName"] + " WHERE FK_Id = @Id", "@Id", info.Id);
            Assert.Equal(1, detail.Rows.Count);
            Assert.Equal("DEFINITIVOS", detail.Rows[0]["TipoLocal"].ToString());
            Assert.Equal(8, Convert.ToInt32(detail.Rows[0]["GranTotalLocal"]));

            CLS_BitacoraControl_LN_Info read = bal.GetEntityObject(info.Id);
            Assert.Equal(10, read.Detalles[0].TOT_DescargadosLocal);
            Assert.False(read.CorreoEnviado);
        }

        /// <summary>
        /// The e-mail mark changes only that flag, and an unknown entry reads as missing.
        /// </summary>
        [Fact]
        public void MailSentMarkOnlyTouchesTheFlagAndUnknownEntriesAreNull()
        {
            CLS_BitacoraControl_LN_BAL bal = new CLS_BitacoraControl_LN_BAL();
            CLS_BitacoraControl_LN_Info info = new CLS_BitacoraControl_LN_Info
            {
                FHA_INICIO = DateTime.Now,
                FHA_FIN = new DateTime(1900, 1, 1),
                Evento = "Download",
                Estatus = CLS_Enums_Info.DownloadEstatus.Error.ToString(),
                Mensaje = "Sin conexión",
                NoControl = "20261214111111111",
                Detalles = new List<CLS_BitacoraControl_LNDET_Info>()
            };
            info.Id = bal.Save(info);
            Assert.Equal(info.Id, bal.GetIdLastBitacora());

            info.CorreoEnviado = true;
            info.Mensaje = "not saved by UpdateEnvioCorreo";
            bal.UpdateEnvioCorreo(info);

            CLS_BitacoraControl_LN_Info read = bal.GetEntityObject(info.Id);
            Assert.True(read.CorreoEnviado);
            Assert.Equal("Sin conexión", read.Mensaje);
            Assert.Null(bal.GetEntityObject(info.Id + 1000));
        }

        /// <summary>
        /// The installer's default settings are written once, point at this machine's services and
        /// keep the lists in the system database; the configuration screen's save then overwrites
        /// that one row.
        /// </summary>
        [Fact]
        public void DefaultSettingsAreWrittenOnceAndSavedInPlace()
        {
            CLS_ConfiguracionLNBAL bal = new CLS_ConfiguracionLNBAL();
            bal.InsertDefaultConfig();
            bal.InsertDefaultConfig();

            DataTable rows = BitacoraDatabase.Query("SELECT * FROM " + Book("ConfiguracionLN")["HeaderTableName"]);
            Assert.Equal(1, rows.Rows.Count);

            CLS_ConfiguracionLNInfo info = bal.GetGeneralConfigInfo();
            Assert.Equal(0, info.IdProject);
            Assert.StartsWith("http://127.0.0.1", info.UrlWebServices);
            Assert.EndsWith("XML" + Path.DirectorySeparatorChar, info.DirDescargaXML);

            CLS_ConfiguracionLNInfo edited = new CLS_ConfiguracionLNInfo { DirDescargaXML = "/tmp/bln/xml/", DirDescargaCSV = "/tmp/bln/csv/", IdProject = 7, UrlWebServices = "http://127.0.0.1:9999/" };
            try
            {
                bal.SaveGeneralConfigInfo(edited);
                Assert.Equal(info.Id, edited.Id);
                Assert.Equal(1, BitacoraDatabase.Query("SELECT * FROM " + Book("ConfiguracionLN")["HeaderTableName"]).Rows.Count);
                CLS_ConfiguracionLNInfo saved = bal.GetGeneralConfigInfo();
                Assert.Equal(7, saved.IdProject);
                Assert.Equal("/tmp/bln/csv/", saved.DirDescargaCSV);
                Assert.Equal("http://127.0.0.1:9999/", saved.UrlWebServices);
            }
            finally
            {
                bal.SaveGeneralConfigInfo(info);
            }
        }

        /// <summary>
        /// The DOF 69-B download's log entry: opened by OpenBitacoraDOF, closed by CloseBitacoraDOF
        /// with one detail row per list total, and read back as the DOF mail reads it.
        /// </summary>
        [Fact]
        public void DofDownloadLogKeepsItsTotals()
        {
            CLS_BitacoraDOFBAL bal = new CLS_BitacoraDOFBAL();
            CLS_BitacoraDOFInfo info = new CLS_BitacoraDOFInfo
            {
                FHA_INI = DateTime.Now,
                FHA_FIN = new DateTime(1900, 1, 1),
                Evento = "Download",
                Articulo = Convert.ToInt32(CLS_DownloadInfo.ArticuloLN.Articulo69B),
                TipoAccion = Convert.ToInt32(CLS_DownloadInfo.TipoEventosLN.Descargar),
                NoControl = "20261214121212121",
                Detalles = new List<CLS_BitacoraDOFDETInfo>()
            };
            info.Id = bal.Save(info);
            Assert.Equal(info.Id, bal.GetIdLastBitacora());

            info.Mensaje = "OK";
            info.Estatus = CLS_Enums_Info.DownloadEstatus.OK.ToString();
            info.Detalles = new List<CLS_BitacoraDOFDETInfo> { new CLS_BitacoraDOFDETInfo { ArticuloLocal = "69-B", TipoLocal = "DOF", TotalDescargados = 42 } };
            info.FHA_FIN = DateTime.Now;
            bal.UpdateResul(info);

            CLS_BitacoraDOFInfo read = bal.GetEntityObject(info.Id);
            Assert.Equal("OK", read.Estatus);
            Assert.Equal(Convert.ToInt32(CLS_DownloadInfo.ArticuloLN.Articulo69B), Convert.ToInt32(read.Articulo));
            Assert.Equal(1, read.Detalles.Count);
            Assert.Equal(42, read.Detalles[0].TotalDescargados);
            Assert.True(read.FHA_FIN.Year > 1900);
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
            return "[" + BitacoraDatabase.Query("SELECT HeaderTableName FROM Book WHERE Name = @Name", "@Name", book).Rows[0][0] + "]";
        }

        [Fact]
        public void SummaryProcedureCreatedByTheInstallMarksTheListsOfEachSupplier()
        {
            foreach (CLS_BookStructure structure in new CLS_BookStructure[] { new CLS_Articulo69B_BAL { CHK = true }.GetBookStructure("BlackListsNET"), new CLS_LN69BDOFBAL { CHK = true }.GetBookStructure("BlackListsNET", string.Empty), new CLS_LN69BNOTIFICACIONESBAL { CHK = true }.GetBookStructure("BlackListsNET", string.Empty), new CLS_BitacoraResumenLNBAL().GetBookStructure("BlackListsNET"), new CLS_SupplierBAL().GetBookStructure("BlackListsNET") })
            {
                bool changed = false;
                new CLS_BookStructureDAL { ConnectionString = BitacoraDatabase.ConnectionString }.VerifyBookStruct(structure.Book, structure.Template, ref changed);
            }
            string proveedores = Table("Proveedores");
            BitacoraDatabase.Execute("DELETE FROM " + proveedores + "; INSERT INTO " + proveedores + " (RFC) VALUES ('AAA010101AAA'); INSERT INTO " + proveedores + " (RFC) VALUES ('BBB010101BBB')");
            BitacoraDatabase.Execute("DELETE FROM " + Table(CLS_Articulo69B_BAL.BookName) + "; INSERT INTO " + Table(CLS_Articulo69B_BAL.BookName) + " (RFC) VALUES ('AAA010101AAA')");
            BitacoraDatabase.Execute("DELETE FROM " + Table(CLS_LN69BDOFBAL.BookName) + "; INSERT INTO " + Table(CLS_LN69BDOFBAL.BookName) + " (RFC) VALUES ('AAA010101AAA')");
            BitacoraDatabase.Execute("DELETE FROM " + Table(CLS_LN69BNOTIFICACIONESBAL.BookName));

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
                SqlHelper.CHKConnections = null;
            }

            using (SqlConnection connection = new SqlConnection(BitacoraDatabase.ConnectionString))
            {
                CLS_ResumenGenLNBAL bal = new CLS_ResumenGenLNBAL();
                bal.ExecuteNewSummary(CLS_Enums_Info.OriginType.Proveedores, connection);

                DataTable found = bal.LoadGridResumenA69B(CLS_Enums_Info.OriginType.Proveedores, CLS_Enums_Info.LoadType.CargarGrid, connection);
                Assert.Equal(1, found.Rows.Count);
                Assert.Equal("AAA010101AAA", found.Rows[0]["RFC"].ToString());
                Assert.Equal(CLS_ResumenGenLNBAL.TipoDOF, found.Rows[0]["TipoDOF"].ToString());
                Assert.Equal(2, bal.LoadGridResumenA69BTotal(CLS_Enums_Info.OriginType.Todos, CLS_Enums_Info.LoadType.CargarGrid, connection).Rows.Count);
                DataTable totals = bal.LoadGridResumenA69BTotalAV(CLS_Enums_Info.OriginType.Proveedores, CLS_Enums_Info.LoadType.CargarGrid, connection);
                Assert.Equal(2, Convert.ToInt32(totals.Rows[0]["TotalRFC"]));
                Assert.Equal(1, Convert.ToInt32(totals.Rows[0]["TotalSAT"]));
                Assert.Equal(1, Convert.ToInt32(totals.Rows[0]["TotalDOF"]));
                Assert.Equal(0, Convert.ToInt32(totals.Rows[0]["TotalNotificaciones"]));
            }
        }
    }
}
