using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using LORVAVEX.PROCNASA;
using LORVAVEX.PROCNASA.DataAccess;
using Xunit;

namespace BlackListsNET.Tests
{
    /// <summary>
    /// The host installer's call, against the SQL Server stand-in started by .ci/run, with the
    /// host set up as the example does (schema mode, then JobMode.SetupHost). GLOBAL.CONFIG and
    /// SqlHelper.CHKConnections are static: these tests run in the GLOBAL.CONFIG collection.
    /// </summary>
    [Collection("GLOBAL.CONFIG")]
    public class InstallTests
    {
        #region Clases
        /// <summary>
        /// The host's installer for the books the other jobs read, built by the product's own
        /// GetBookStructure methods, run in one install transaction as CHKBlackListsNET runs it.
        /// </summary>
        private class BooksOfTheJobs : CLS_AssemblyStructure
        {
            /// <summary>
            /// The same assembly name is passed to every GetBookStructure call below.
            /// </summary>
            public override string GetAssemblyName()
            {
                return CHKBlackListsNET.m_AssemblyName;
            }

            /// <summary>
            /// Six structures, each built for that assembly name; the two Articulo69 BALs get CHK =
            /// true before they build theirs.
            /// </summary>
            public override List<CLS_BookStructure> GetDefaultBookStruct()
            {
                return new List<CLS_BookStructure>
                {
                    new CLS_BitacoraControl_LN_BAL().GetBookStructure(CHKBlackListsNET.m_AssemblyName),
                    new CLS_ConfiguracionLNBAL().GetBookStructure(CHKBlackListsNET.m_AssemblyName),
                    new CLS_Articulo69BAL { CHK = true }.GetBookStructure(CHKBlackListsNET.m_AssemblyName),
                    new CLS_Articulo69B_BAL { CHK = true }.GetBookStructure(CHKBlackListsNET.m_AssemblyName),
                    new CLS_HistorialVerificacionArticulo69BAL().GetBookStructure(CHKBlackListsNET.m_AssemblyName),
                    new CLS_EnviosConcentradoBAL().GetBookStructure(CHKBlackListsNET.m_AssemblyName)
                };
            }

            /// <summary>
            /// Opens CLS_CHKConnections before the base install. It commits after a normal return,
            /// or rolls back and rethrows the same exception on any failure. The rollback test
            /// checks that SqlHelper.CHKConnections is null afterwards.
            /// </summary>
            public override int ExecuteAssemblyBookStructure()
            {
                CLS_CHKConnections connections = new CLS_CHKConnections();
                connections.StartConnectionsAndTransactions();
                try
                {
                    int result = base.ExecuteAssemblyBookStructure();
                    connections.CloseWithCommit();
                    return result;
                }
                catch
                {
                    connections.CloseWithRollBack();
                    throw;
                }
            }
        }

        #endregion

        [Fact]
        public void TheJobsBooksBecomeRegisteredTablesAndASecondRunChangesNothing()
        {
            // SetupHost must run first because it creates GLOBAL.CONFIG, whose CONN_STRING_BOOK is
            // read below.
            SetupHost();
            BooksOfTheJobs installer = new BooksOfTheJobs();
            // Taken before the run, to list the books and fields the database must then hold.
            List<CLS_BookStructure> structures = installer.GetDefaultBookStruct();
            installer.ExecuteAssemblyBookStructure();
            string connection = GLOBAL.CONFIG.CONN_STRING_BOOK;
            // Compared with the snapshot after the second run, at the end of the test.
            string first = Snapshot(connection);

            foreach (CLS_BookStructure structure in structures)
            {
                DataRow book = FindBook(connection, structure.Book.Name);
                Assert.True(book != null, "book " + structure.Book.Name + " is not in the Book catalogue");
                HashSet<string> header = Columns(connection, book["HeaderTableName"].ToString());
                // A NULL DetailTableName gives an empty set, so any 'D' field fails the check
                // below instead of querying a table that is not there.
                HashSet<string> detail = book["DetailTableName"] == DBNull.Value ? new HashSet<string>() : Columns(connection, book["DetailTableName"].ToString());
                foreach (CLS_Template_Fields field in structure.Template.Fields)
                {
                    // Fields with SectionType 'D' must be detail columns, and every other section
                    // type is looked up in the header. Names match ignoring case, because Columns
                    // builds an OrdinalIgnoreCase set.
                    Assert.True((field.SectionType == 'D' ? detail : header).Contains(field.FieldName), structure.Book.Name + " lacks the column " + field.FieldName);
                }
            }
            // BitacoraControl_LN's detail table must also hold FK_Id, whether or not a template
            // field names it.
            Assert.Contains("FK_Id", Columns(connection, FindBook(connection, "BitacoraControl_LN")["DetailTableName"].ToString()));

            // A fresh installer on the installed database must return 0 and leave books, columns
            // and catalogue counts exactly as before.
            Assert.Equal(0, new BooksOfTheJobs().ExecuteAssemblyBookStructure());
            Assert.Equal(first, Snapshot(connection));
        }

        /// <summary>
        /// The install is one transaction: when a step fails (here its last file step, kept from
        /// writing by a folder in the file's place) everything it wrote is undone and its
        /// connections let go.
        /// </summary>
        [Fact]
        public void AFailingInstallLeavesTheDatabaseAsItWas()
        {
            SetupHost();
            // A database of its own, so that no other test's books are in it.
            string connection = new System.Data.SqlClient.SqlConnectionStringBuilder(GLOBAL.CONFIG.CONN_STRING_BOOK) { InitialCatalog = "INSTALL_ROLLBACK" }.ConnectionString;
            // All four connection strings point at the new database, so each connection
            // GLOBAL.CONFIG names goes there.
            GLOBAL.CONFIG.SystemConnectionString = GLOBAL.CONFIG.CONN_STRING_BOOK = GLOBAL.CONFIG.CONN_STRING_SIST = GLOBAL.CONFIG.CONN_STRING_PASS = connection;
            // The scripts run in the order given, before the snapshot is taken.
            TestHost.RunSchema(connection, "01_System.sql", "02_eBook.sql", "03_Install.sql");
            string before = Snapshot(connection);
            // The old working directory is kept for the finally block, and the GUID gives each run
            // its own folder.
            string currentDirectory = Environment.CurrentDirectory, folder = Path.Combine(Path.GetTempPath(), "bln-install-" + Guid.NewGuid().ToString("N"));
            // A directory takes the file's name inside the folder that becomes the working
            // directory.
            Directory.CreateDirectory(Path.Combine(folder, "CuentaMinetraLogoBack.png"));
            Environment.CurrentDirectory = folder;
            try
            {
                // Here the product's CHKBlackListsNET installer runs, not BooksOfTheJobs.
                // Record.Exception catches its throw, so the assertions below still run.
                Exception failure = Record.Exception(() => new CHKBlackListsNET().ExecuteAssemblyBookStructure());

                Assert.NotNull(failure);
                Assert.Null(SqlHelper.CHKConnections);
                Assert.Equal(before, Snapshot(connection));
            }
            finally
            {
                // Restored before the delete, so the folder is no longer the process's working
                // directory when it is removed.
                Environment.CurrentDirectory = currentDirectory;
                Directory.Delete(folder, true);
            }
        }

        #region Metodos
        /// <summary>
        /// Reads every Book row and returns the first whose Name equals the given name exactly,
        /// with case counted. It returns null when no row matches.
        /// </summary>
        private static DataRow FindBook(string connection, string name)
        {
            foreach (DataRow row in SqlHelper.ExecuteDatatable("SELECT Name, HeaderTableName, DetailTableName FROM Book", connection).Rows)
            {
                if (row["Name"].ToString() == name)
                {
                    return row;
                }
            }
            return null;
        }

        /// <summary>
        /// WHERE 1 = 0 returns no rows but still the table's column schema. The bracketed name is
        /// used as given.
        /// </summary>
        private static HashSet<string> Columns(string connection, string table)
        {
            HashSet<string> columns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (DataColumn column in SqlHelper.ExecuteDatatable("SELECT * FROM [" + table + "] WHERE 1 = 0", connection).Columns)
            {
                columns.Add(column.ColumnName);
            }
            return columns;
        }

        /// <summary>
        /// The books, their tables' columns and the install catalogues' row counts.
        /// </summary>
        private static string Snapshot(string connection)
        {
            List<string> lines = new List<string>();
            // Ordered by Id, so two snapshots of the same data line up. Each book's four values
            // are joined with '|', and a NULL prints as empty.
            foreach (DataRow book in SqlHelper.ExecuteDatatable("SELECT Id, Name, HeaderTableName, DetailTableName FROM Book ORDER BY Id", connection).Rows)
            {
                lines.Add(string.Join("|", book.ItemArray));
                foreach (object table in new[] { book["HeaderTableName"], book["DetailTableName"] })
                {
                    // NULL, empty or missing table names are skipped, so a Book row pointing at an
                    // absent table adds no line instead of throwing.
                    if (table != DBNull.Value && !string.IsNullOrEmpty(table.ToString()) && Exists(connection, table.ToString()))
                    {
                        lines.Add("  " + table + ": " + string.Join(",", Columns(connection, table.ToString())));
                    }
                }
            }
            // Row counts of the install catalogues, so an added or removed row in any of them
            // changes the text.
            foreach (string table in new[] { "Template", "TemplateField", "AppExtAssemblyBookConfig", "ProceduresDb", "Reports", "ReportQuestions", "MENU", "RibbonGroup", "RibbonItem" })
            {
                lines.Add(table + " " + SqlHelper.ExecuteScalar("SELECT COUNT(*) FROM " + table, connection));
            }
            return string.Join(Environment.NewLine, lines);
        }

        /// <summary>
        /// Only a SqlException from the column query counts as a missing table; any other exception
        /// propagates.
        /// </summary>
        private static bool Exists(string connection, string table)
        {
            try
            {
                Columns(connection, table);
                return true;
            }
            catch (System.Data.SqlClient.SqlException)
            {
                return false;
            }
        }

        /// <summary>
        /// What the host has done before its installer runs: the example's schema mode (the host's
        /// database exists) and JobMode.SetupHost (GLOBAL.CONFIG and the signed-in user).
        /// </summary>
        private static void SetupHost()
        {
            // Loaded by name at run time, so the example assembly must be resolvable from the
            // test's output.
            Assembly example = Assembly.Load("BlackListsNET.Example");
            string settings = TestHost.SettingsFor("BLN_INSTALL_TESTS");
            // GetType with true throws if the type is missing. Run receives one string[] holding
            // the settings path and the SQL folder, and must return 0.
            Assert.Equal(0, (int)example.GetType("BlackListsNET.Example.SchemaMode", true).GetMethod("Run").Invoke(null, new object[] { new[] { settings, TestHost.SqlDir } }));
            // SetupHost is private and static, hence these binding flags; it signs in as ADMIN.
            example.GetType("BlackListsNET.Example.JobMode", true).GetMethod("SetupHost", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { settings, "ADMIN" });
        }
        #endregion
    }
}
