/*
 * Each test opens its own connection through Open and checks how SqlClient round-trips against a
 * SQL Server endpoint: typed reads of rows written by parameterized command and by bulk copy, a
 * server error raised as SqlException, and a stored procedure with output and return values. Each
 * test drops and recreates the objects it uses, so reruns on the same database start from the same
 * rows.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Xunit;

namespace BlackListsNET.Tests
{
    /// <summary>The SQL Server stand-in (stubs/SqlServer, started by .ci/run) as Mono's own SqlClient sees it.</summary>
    public class SqlServerStandInTests
    {
        const string ConnectionString = "Data Source=127.0.0.1,14330;Initial Catalog=StandInTests;User ID=sa;Password=BlackLists.2026";

        /// <summary>
        /// Returns an already opened connection; the caller owns it and disposes it through using.
        /// </summary>
        static SqlConnection Open()
        {
            var c = new SqlConnection(ConnectionString);
            c.Open();
            return c;
        }

        [Fact]
        public void RowsWrittenByCommandAndBulkCopyComeBackTyped()
        {
            using (var c = Open())
            {
                // Dropping first lets the test rerun on the same database, and the fresh
                // IDENTITY(1,1) is why the first row read back has Id 1.
                new SqlCommand("IF OBJECT_ID('dbo.Lista') IS NOT NULL DROP TABLE dbo.Lista; " +
                               "CREATE TABLE [dbo].[Lista] (Id INT IDENTITY(1,1) PRIMARY KEY, RFC NVARCHAR(13) NOT NULL, Monto DECIMAL(18,2), Activo BIT, Fecha DATETIME)", c).ExecuteNonQuery();
                var insert = new SqlCommand("INSERT INTO dbo.Lista (RFC, Monto, Activo, Fecha) VALUES (@rfc, @monto, @activo, @fecha)", c);
                insert.Parameters.AddWithValue("@rfc", "AAA010101AAA");
                insert.Parameters.AddWithValue("@monto", 12.5m);
                insert.Parameters.AddWithValue("@activo", true);
                insert.Parameters.AddWithValue("@fecha", new DateTime(2024, 2, 29, 10, 30, 0));
                // ExecuteNonQuery returns the rows affected, so 1 confirms a single insert.
                Assert.Equal(1, insert.ExecuteNonQuery());

                // The untyped RFC column holds strings, while Monto is typed decimal so 7.25m
                // arrives as a decimal; the DBNull row checks that a null passes through bulk
                // copy.
                var source = new DataTable();
                source.Columns.Add("RFC");
                source.Columns.Add("Monto", typeof(decimal));
                source.Rows.Add("BBB020202BBB", 7.25m);
                source.Rows.Add("CCC030303CCC", DBNull.Value);
                using (var bulk = new SqlBulkCopy(c) { DestinationTableName = "dbo.Lista" })
                {
                    // Only RFC and Monto are mapped, so Activo and Fecha are NULL in both bulk
                    // rows.
                    bulk.ColumnMappings.Add("RFC", "RFC");
                    bulk.ColumnMappings.Add("Monto", "Monto");
                    bulk.WriteToServer(source);
                }

                // The @skip filter matches every row here, so the statement checks a parameter,
                // TOP, bracketed names and the NOLOCK hint without dropping any row.
                var select = new SqlCommand("SELECT TOP 10 Id, RFC, Monto, Activo, Fecha FROM [dbo].[Lista] WITH (NOLOCK) WHERE RFC <> @skip ORDER BY Id", c);
                select.Parameters.AddWithValue("@skip", "none");
                var table = new DataTable();
                new SqlDataAdapter(select).Fill(table);

                // Fill takes column types from the result metadata: INT to int, NVARCHAR to
                // string, DECIMAL to decimal, BIT to bool, DATETIME to DateTime.
                Assert.Equal(new[] { typeof(int), typeof(string), typeof(decimal), typeof(bool), typeof(DateTime) },
                             new[] { table.Columns[0].DataType, table.Columns[1].DataType, table.Columns[2].DataType, table.Columns[3].DataType, table.Columns[4].DataType });
                // One command row plus two bulk rows gives 3.
                Assert.Equal(3, table.Rows.Count);
                Assert.Equal(new object[] { 1, "AAA010101AAA", 12.5m, true, new DateTime(2024, 2, 29, 10, 30, 0) }, table.Rows[0].ItemArray);
                Assert.Equal(7.25m, table.Rows[1]["Monto"]);
                Assert.Equal(DBNull.Value, table.Rows[2]["Monto"]);
            }
        }

        [Fact]
        public void BadStatementRaisesSqlExceptionWithTheServerMessage()
        {
            using (var c = Open())
            {
                // 208 is SQL Server's error number for an invalid object name; the message names
                // the table without its schema.
                var e = Assert.Throws<SqlException>(() => new SqlCommand("SELECT * FROM dbo.NoSuchTable", c).ExecuteNonQuery());
                Assert.Equal(208, e.Number);
                Assert.Equal("Invalid object name 'NoSuchTable'.", e.Errors[0].Message);
            }
        }

        [Fact]
        public void StoredProcedureCreatedThroughItRunsWithParameters()
        {
            using (var c = Open())
            {
                new SqlCommand("IF OBJECT_ID('dbo.Movimientos') IS NOT NULL DROP TABLE dbo.Movimientos; " +
                               "CREATE TABLE dbo.Movimientos (Cliente NVARCHAR(20), Importe FLOAT); " +
                               "INSERT INTO dbo.Movimientos VALUES ('A', 10), ('A', 5.5), ('B', 1)", c).ExecuteNonQuery();
                // CREATE PROCEDURE must start its own batch, so the drop is sent as a separate
                // command.
                new SqlCommand("IF OBJECT_ID('dbo.usp_TotalCliente') IS NOT NULL DROP PROCEDURE dbo.usp_TotalCliente", c).ExecuteNonQuery();
                // For client 'A' with the default @Minimo of 0 the sum is 10 + 5.5 = 15.5, so
                // @Total is not null, two rows are selected and the procedure returns 0.
                new SqlCommand(@"CREATE PROCEDURE dbo.usp_TotalCliente @Cliente NVARCHAR(20), @Minimo FLOAT = 0, @Total FLOAT OUTPUT
AS
BEGIN
    SET NOCOUNT ON
    SELECT @Total = SUM(Importe) FROM dbo.Movimientos WHERE Cliente = @Cliente AND Importe > @Minimo
    IF @Total IS NULL
        RETURN 1
    SELECT Cliente, Importe FROM dbo.Movimientos WHERE Cliente = @Cliente ORDER BY Importe
    RETURN 0
END", c).ExecuteNonQuery();

                // @Minimo is not added, so the procedure's default of 0 applies.
                var call = new SqlCommand("usp_TotalCliente", c) { CommandType = CommandType.StoredProcedure };
                call.Parameters.AddWithValue("@Cliente", "A");
                var total = call.Parameters.Add("@Total", SqlDbType.Float);
                total.Direction = ParameterDirection.Output;
                var status = call.Parameters.Add("@RETURN_VALUE", SqlDbType.Int);
                status.Direction = ParameterDirection.ReturnValue;
                var rows = new DataTable();
                // Fill reads the result set and closes its reader, after which the output and
                // return values are set.
                new SqlDataAdapter(call).Fill(rows);

                Assert.Equal(2, rows.Rows.Count);
                // Ascending order by Importe puts 5.5 before 10.
                Assert.Equal(5.5, rows.Rows[0]["Importe"]);
                Assert.Equal(15.5, total.Value);
                Assert.Equal(0, status.Value);
            }
        }
    }
}
