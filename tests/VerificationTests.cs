using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Process;
using LORVAVEX.PROCNASA;
using LORVAVEX.PROCNASA.BackgroundTask;
using LORVAVEX.PROCNASA.BusinessLayer;
using LORVAVEX.PROCNASA.Classes;
using Xunit;

namespace BlackListsNET.Tests
{
    /// <summary>
    /// A database of its own on the SQL Server stand-in (127.0.0.1,14330) with the host schema
    /// (sql/), the verification-log book and an empty general-settings book
    /// (ConfiguracionLN), created as the installer creates them.
    /// </summary>
    public class VerificationDatabase
    {
        public const string ConnectionString = "Data Source=127.0.0.1,14330;Initial Catalog=BLN_VERIFICATION_TESTS;User ID=sa;Password=BlackLists.2026";

        public VerificationDatabase()
        {
            UseSettings();
            TestHost.RunSchema(ConnectionString);
            foreach (CLS_BookStructure structure in new CLS_BookStructure[] { new CLS_HistorialVerificacionArticulo69BAL().GetBookStructure("BlackListsNET"), new CLS_ConfiguracionLNBAL().GetBookStructure("BlackListsNET") })
            {
                bool changed = false;
                new CLS_BookStructureDAL { ConnectionString = ConnectionString }.VerifyBookStruct(structure.Book, structure.Template, ref changed);
            }
        }

        public static DataTable Query(string sql, params SqlParameter[] parameters)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                command.Parameters.AddRange(parameters);
                DataTable table = new DataTable();
                new SqlDataAdapter(command).Fill(table);
                return table;
            }
        }

        /// <summary>
        /// What the host sets before it calls the satellite: its configuration and user.
        /// </summary>
        public static void UseSettings(string connectionString = ConnectionString)
        {
            GLOBAL.CONFIG = new CLS_Config99("SOFTWARE\\MINETRA") { SystemConnectionString = connectionString, EstuderConnectionString = connectionString, CONN_STRING_BOOK = connectionString, CONN_STRING_SIST = connectionString };
            GLOBAL.gUsuario = new CLS_USUARIO { Login = "TEST", Iniciales = "TST" };
        }
    }

    /// <summary>
    /// Verification jobs driven through CLS_VerificationLNBL as the job server's CLS_Execute drives
    /// them (no form: the run is on the calling thread and leaves its summary in strResult) and as
    /// a form drives them (FORM: a thread of its own, reports through OnCallback).
    /// </summary>
    [Collection("GLOBAL.CONFIG")]
    public class VerificationTests : IClassFixture<VerificationDatabase>
    {
        public VerificationTests(VerificationDatabase database)
        {
            VerificationDatabase.UseSettings();
        }

        /// <summary>
        /// The text CLS_Execute.CreateResponse splits: id|ok|description|log id|…, ten fields.
        /// </summary>
        private static string[] ResponseFields(CLS_VerificationLNBL verification)
        {
            return verification.strResult.Replace("<ERROR>", string.Empty).Replace("</ERROR>", string.Empty).Split('|');
        }

        /// <summary>
        /// A general article-69 verification against the local tables stores its log record,
        /// then stops at its first step because the module's general settings are missing, and
        /// says so to the job server with the record's id.
        /// </summary>
        [Fact]
        public void GeneralVerificationStoresItsLogAndReportsMissingSettings()
        {
            CLS_VerificationLNBL verification = new CLS_VerificationLNBL(string.Empty)
            {
                VerifyType = CLS_Enums_Info.VerificationType.Local,
                ArtType = CLS_Enums_Info.ArticleType.Articulo69,
                StyleType = CLS_Enums_Info.GeneralOrIndividual.General,
                OriginType = CLS_Enums_Info.OriginType.Todos,
                OriginVer = CLS_Enums_Info.OriginVerification.Todos,
            };

            verification.Start();

            string[] fields = ResponseFields(verification);
            Assert.Equal(10, fields.Length);
            Assert.Equal("false", fields[1]);
            Assert.Contains("parametros generales", fields[2]);
            Assert.True(verification.BitacoraId > 0);
            Assert.Equal(verification.BitacoraId.ToString(), fields[3]);
            string table = VerificationDatabase.Query("SELECT HeaderTableName FROM Book WHERE Name = 'HistorialVerificacionArticulo69'").Rows[0][0].ToString();
            Assert.Equal(1, Convert.ToInt32(VerificationDatabase.Query("SELECT COUNT(*) FROM [" + table + "] WHERE Id = @Id", new SqlParameter("@Id", verification.BitacoraId)).Rows[0][0]));
        }

        private static List<string> Rfcs(string book)
        {
            string table = VerificationDatabase.Query("SELECT HeaderTableName FROM Book WHERE Name = @Name", new SqlParameter("@Name", book)).Rows[0][0].ToString();
            List<string> rfcs = new List<string>();
            foreach (DataRow row in VerificationDatabase.Query("SELECT RFC FROM [" + table + "] ORDER BY RFC").Rows)
            {
                rfcs.Add(row[0].ToString());
            }
            return rfcs;
        }

        /// <summary>
        /// The counterparts of the company's invoices (gMaestraSat; the company is the
        /// schema's AAA010101AAA) join the lists: issuers of received invoices the suppliers,
        /// receivers of issued invoices the clients, both the individual list (Otros), each RFC
        /// once, whatever its case, and nothing twice on a second run.
        /// </summary>
        [Fact]
        public void InvoiceCounterpartsJoinTheSupplierClientAndIndividualLists()
        {
            VerificationDatabase.Query("DELETE FROM gMaestraSat");
            VerificationDatabase.Query("INSERT INTO gMaestraSat (UUIDSAT, rfcemisorsat, rfcRECEPTORSAT, TotalSAT) VALUES ('U1', 'PRV010101AB1', 'AAA010101AAA', 100), ('U2', 'AAA010101AAA', 'CLI010101AB1', 200), ('U3', 'aaa010101aaa', 'cli010101ab1', 300), ('U4', 'XXX010101XX1', 'YYY010101YY1', 400)");
            VerificationDatabase.Query("DELETE FROM Otros; DELETE FROM Clientes; DELETE FROM Proveedores");

            CLS_VerificationLNBL verification = new CLS_VerificationLNBL(string.Empty);
            verification.UnificarComprobantesGM();
            verification.UnificarComprobantesGM();

            Assert.False(verification.HasError);
            Assert.Equal(new[] { "PRV010101AB1" }, Rfcs("Proveedores"));
            Assert.Equal(new[] { "CLI010101AB1" }, Rfcs("Clientes"));
            Assert.Equal(new[] { "CLI010101AB1", "PRV010101AB1" }, Rfcs("Otros"));
        }

        /// <summary>
        /// The new-RFC runs below meet a database that refuses their login, so they stop by error.
        /// </summary>
        private static void RefuseLogins()
        {
            VerificationDatabase.UseSettings(new SqlConnectionStringBuilder(VerificationDatabase.ConnectionString) { Password = "refused" }.ConnectionString);
        }

        /// <summary>
        /// The new-RFC check from the job server: a run that stops reports it as a failed response with its cause
        /// and its log id.
        /// </summary>
        [Fact]
        public void JobRunReportsItsStopToTheJobServer()
        {
            RefuseLogins();
            CLS_VerificationLNBL verification = new CLS_VerificationLNBL(string.Empty) { ArtType = CLS_Enums_Info.ArticleType.Articulo69 };

            verification.VerifyNewRFCAndStatus();

            Assert.StartsWith("<ERROR>", verification.strResult);
            string[] fields = ResponseFields(verification);
            Assert.Equal(10, fields.Length);
            Assert.Equal("false", fields[1]);
            Assert.StartsWith("Error: insertBitacoraProcesosBlackLists: ", fields[2]);
            Assert.Equal(verification.BitacoraId.ToString(), fields[3]);
        }

        /// <summary>
        /// The new-RFC check from a form (FORM): the run is on its own thread, and its stop reaches the form
        /// through OnCallback (closing step, error step, then the log id).
        /// </summary>
        [Fact]
        public void FormRunReportsItsStopThroughOnCallback()
        {
            RefuseLogins();
            CLS_LorvavexProcess_Info process = new CLS_LorvavexProcess_Info { PROCESSID = "1", MODULE = "BlackListsNet", NAME = "Test", FORM = true };
            CLS_VerificationLNBL verification = new CLS_VerificationLNBL(process, string.Empty) { ArtType = CLS_Enums_Info.ArticleType.Articulo69 };
            List<CLS_BackgroundResponseInfo> steps = new List<CLS_BackgroundResponseInfo>();
            ManualResetEvent ended = new ManualResetEvent(false);
            verification.OnCallback += (sender, e) =>
            {
                lock (steps)
                {
                    steps.Add(e);
                }
                if (e.StepCustom == GLOBAL.BACKGROUND_STEPS_TEXTS.CUSTOM)
                {
                    ended.Set();
                }
            };

            verification.VerifyNewRFCAndStatus();

            Assert.Null(verification.strResult);
            Assert.True(ended.WaitOne(30000));
            lock (steps)
            {
                Assert.Equal(new[] { CLS_BackgroundConstants.diq, CLS_BackgroundConstants.dje, GLOBAL.BACKGROUND_STEPS_TEXTS.CUSTOM }, steps.ConvertAll(step => step.StepCustom).ToArray());
                Assert.Equal(verification.BitacoraId, steps[2].IntValue);
            }
        }
    }
}
