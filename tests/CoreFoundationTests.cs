using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using LORVAVEX.MINETRA.CoreFoundation.Common.DataLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.PROCNASA;
using LORVAVEX.PROCNASA.BusinessLayer;
using Xunit;

namespace BlackListsNET.Tests
{
    /// <summary>
    /// A database of its own on the SQL Server stand-in (127.0.0.1,14330) with the eBook host
    /// schema (003_LORVAVEX/sql/02_eBook.sql) and a book with a header and a detail table.
    /// </summary>
    public class CoreFoundationDatabase
    {
        public const string ConnectionString = "Data Source=127.0.0.1,14330;Initial Catalog=BLN_CORE_TESTS;User ID=sa;Password=BlackLists.2026";
        public const string BookName = "CoreTestBook";

        public CoreFoundationDatabase()
        {
            UseSettings();
            foreach (string batch in Regex.Split(File.ReadAllText(Path.Combine(FindSqlDir(), "02_eBook.sql")), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                if (batch.Trim().Length > 0)
                {
                    Execute(batch);
                }
            }
            Execute("IF OBJECT_ID('CoreTest', 'U') IS NULL CREATE TABLE CoreTest (Id INT IDENTITY(1,1) PRIMARY KEY, NUM_DOC INT NULL, Nombre NVARCHAR(50) NULL, Monto DECIMAL(18,4) NULL, Fecha DATETIME NULL)");
            Execute("IF OBJECT_ID('CoreTest_Detalle', 'U') IS NULL CREATE TABLE CoreTest_Detalle (Id INT IDENTITY(1,1) PRIMARY KEY, FK_Id INT NULL, Num_Doc INT NULL, Linea NVARCHAR(50) NULL)");
            Execute("IF NOT EXISTS (SELECT 1 FROM Book WHERE Name = '" + BookName + "') INSERT INTO Book (Name, Description, HeaderTableName, DetailTableName) VALUES ('" + BookName + "', 'Pruebas', 'CoreTest', 'CoreTest_Detalle')");
        }

        private static string FindSqlDir([CallerFilePath] string sourceFile = "")
        {
            return Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(sourceFile)), "003_LORVAVEX", "sql");
        }

        /// <summary>
        /// Points the host's settings (static, shared by every test) at this database.
        /// </summary>
        public void UseSettings()
        {
            GLOBAL.CONFIG = new CLS_Config99("SOFTWARE\\MINETRA") { SystemConnectionString = ConnectionString, EstuderConnectionString = ConnectionString, CONN_STRING_BOOK = ConnectionString };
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

        public static DataTable Query(string sql, int id)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                command.Parameters.AddWithValue("@Id", id);
                DataTable table = new DataTable();
                new SqlDataAdapter(command).Fill(table);
                return table;
            }
        }
    }

    [Collection("GLOBAL.CONFIG")]
    public class CoreFoundationTests : IClassFixture<CoreFoundationDatabase>
    {
        public CoreFoundationTests(CoreFoundationDatabase database)
        {
            database.UseSettings();
        }

        /// <summary>
        /// A new document takes its book's next folio (the catalogue's FolioActual moves on) as
        /// NUM_DOC, its detail rows point at its header; an update replaces the detail rows.
        /// </summary>
        [Fact]
        public void InsertTakesTheBooksNextFolioAndUpdateReplacesTheDetail()
        {
            CLS_Book books = new CLS_Book { ConnectionString = CoreFoundationDatabase.ConnectionString };
            int folio = books.GetBook(CoreFoundationDatabase.BookName).ActualFolio;
            List<CLS_FieldValues> header = new List<CLS_FieldValues>
            {
                new CLS_FieldValues("Nombre", "uno"),
                new CLS_FieldValues("Monto", "12.5", ModEnums.FieldType.NUMERIC),
                new CLS_FieldValues("Fecha", "20261214 10:11:12", ModEnums.FieldType.DATETIME)
            };
            List<List<CLS_FieldValues>> details = new List<List<CLS_FieldValues>>
            {
                new List<CLS_FieldValues> { new CLS_FieldValues("Linea", "a", ModEnums.FieldType.TEXTO) },
                new List<CLS_FieldValues> { new CLS_FieldValues("Linea", "b", ModEnums.FieldType.String) }
            };

            int first = Functions.InsertinBook(CoreFoundationDatabase.BookName, header, null, null);
            int id = Functions.InsertinBook(CoreFoundationDatabase.BookName, header, details, CoreFoundationDatabase.ConnectionString);

            Assert.Equal(folio + 2, books.GetBook(CoreFoundationDatabase.BookName).ActualFolio);
            DataRow row = CoreFoundationDatabase.Query("SELECT * FROM CoreTest WHERE Id = @Id", id).Rows[0];
            Assert.Equal(folio + 2, Convert.ToInt32(row["NUM_DOC"]));
            Assert.Equal(folio + 1, Convert.ToInt32(CoreFoundationDatabase.Query("SELECT NUM_DOC FROM CoreTest WHERE Id = @Id", first).Rows[0][0]));
            Assert.Equal(12.5m, Convert.ToDecimal(row["Monto"]));
            Assert.Equal(new DateTime(2026, 12, 14, 10, 11, 12), Convert.ToDateTime(row["Fecha"]));
            DataTable rows = CoreFoundationDatabase.Query("SELECT Num_Doc, Linea FROM CoreTest_Detalle WHERE FK_Id = @Id ORDER BY Id", id);
            Assert.Equal(2, rows.Rows.Count);
            Assert.Equal("b", rows.Rows[1]["Linea"].ToString());
            Assert.Equal(folio + 2, Convert.ToInt32(rows.Rows[0]["Num_Doc"]));

            List<List<CLS_FieldValues>> newDetails = new List<List<CLS_FieldValues>> { new List<CLS_FieldValues> { new CLS_FieldValues("Linea", "c") } };
            Assert.Equal(id, Functions.UpdateinBook(CoreFoundationDatabase.BookName, new List<CLS_FieldValues> { new CLS_FieldValues("Nombre", "dos") }, newDetails, id, CoreFoundationDatabase.ConnectionString));
            Assert.Equal("dos", CoreFoundationDatabase.Query("SELECT Nombre FROM CoreTest WHERE Id = @Id", id).Rows[0][0].ToString());
            rows = CoreFoundationDatabase.Query("SELECT Linea FROM CoreTest_Detalle WHERE FK_Id = @Id", id);
            Assert.Equal(1, rows.Rows.Count);
            Assert.Equal("c", rows.Rows[0][0].ToString());
            Assert.Equal(0, Functions.UpdateinBook(CoreFoundationDatabase.BookName, header, null, -1, CoreFoundationDatabase.ConnectionString));
        }

        /// <summary>
        /// A book the catalogue does not know has no tables, and nothing can be written to it.
        /// </summary>
        [Fact]
        public void UnknownBookResolvesToNoTableAndCannotBeWritten()
        {
            CLS_MAESTRA maestra = new CLS_MAESTRA { ConnectionString = CoreFoundationDatabase.ConnectionString };
            Assert.Equal("CoreTest", maestra.GetHeaderTableName(CoreFoundationDatabase.BookName));
            Assert.Equal("CoreTest_Detalle", maestra.GetDetailTableName(CoreFoundationDatabase.BookName));
            Assert.Equal(string.Empty, maestra.GetHeaderTableName("NoSuchBook"));
            Assert.Null(new CLS_Book().GetBook("NoSuchBook"));
            Assert.Throws<Exception>(() => Functions.InsertinBook("NoSuchBook", new List<CLS_FieldValues> { new CLS_FieldValues("Nombre", "x") }, null, CoreFoundationDatabase.ConnectionString));
        }
    }
}
