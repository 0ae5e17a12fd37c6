/*
 * Reads and writes QR code rows for comprobantes in a table whose name is looked up on every call
 * through CLS_MAESTRA.GetHeaderTableName with the BookName key. The connection string comes from
 * the global configuration when the instance is built, and it is the only state the class keeps.
 * QRCodeExists and DeleteQRCode format their values straight into SQL text and run it through
 * SqlHelper. Insert and Update open their own SqlConnection and pass values as command parameters.
 */
using LORVAVEX.PROCNASA.DataAccess;
using System;
using System.Text;
using System.Data.SqlClient;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using static LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info;
using GLOBAL = LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer
{
    public class CLS_QRCodeDAL
    {
        #region Atributos
        /// <summary>
        /// Stays null when the global connection string is empty and no caller sets
        /// ConnectionString.
        /// </summary>
        private string _ConnectionString;
        #endregion Atributos
        #region Constantes
        /// <summary>
        /// Key passed to GetHeaderTableName by every public method to find the QR code table.
        /// </summary>
        public const string BookName = "eFact_QRCode";
        public const string SPComprobanteQRCode = "usp_RPT_GetComprobanteQRCode";
        #endregion Constantes
        #region Constructor
        public CLS_QRCodeDAL()
        {
            // The global value is copied only when it is non-empty; otherwise callers must set
            // ConnectionString before any method runs.
            if (!string.IsNullOrEmpty(GLOBAL.CONFIG.SystemConnectionString))
            {
                this.ConnectionString = GLOBAL.CONFIG.SystemConnectionString;
            }
        }
        #endregion Constructor
        #region Propiedades

        public string ConnectionString { get => _ConnectionString; set => _ConnectionString = value; }

        #endregion Propiedades
        #region Metodos

        #region Metodos Publicos
        /// <summary>
        /// Returns true only when the query returns the value 1. When no row matches, ExecuteScalar
        /// gives null and the result is false. Any error is rethrown as a plain Exception carrying
        /// only the original message.
        /// </summary>
        public bool QRCodeExists(int ComprobanteId, int ComprobanteBookId, eCFDDirection Direction)
        {
            try
            {
                string tableName = new CLS_MAESTRA()
                { ConnectionString = this.ConnectionString }.GetHeaderTableName(BookName);
                // Direction is written as its integer value, so a Direction whose value is 2
                // produces "Direction = 2" in the query text.
                string sqlCommand = String.Format(@"SELECT TOP 1 1 FROM {0} (NOLOCK) WHERE Id = {1} AND BookId = {2} AND Direction = {3}",
                    tableName, ComprobanteId, ComprobanteBookId, Convert.ToInt32(Direction));
                object result = SqlHelper.ExecuteScalar(sqlCommand, this.ConnectionString);
                if (result != null && result != DBNull.Value && Convert.ToInt32(result) == 1)
                {
                    return true;
                }
                return false;
            }
            catch (Exception eX)
            {
                throw new Exception("Error al momento de consultar la tabla " + eX.Message);
            }
        }

        /// <summary>
        /// Picks the next Id as MAX(Id) + 1, inserts the row with that Id, and returns the Id in
        /// one batch. For example, if the highest Id is 41, the new row gets 42; on an empty table,
        /// ISNULL turns the missing maximum into 0, so the first Id is 1.
        /// </summary>
        public int Insert(CLS_QRCodeInfo QRCodeInfo)
        {
            StringBuilder sbSQL = new StringBuilder();
            SqlCommand Command;
            SqlConnection Connection = null;
            Command = null;
            string TableName;
            int insertedId = 0;
            try
            {
                if (QRCodeInfo == null)
                {
                    // This exception is caught by the outer catch, so the caller sees it behind
                    // the "Error al momento de ejecutar el insert" prefix.
                    throw new Exception("QRCodeInfo no puede ser nulo");
                }
                TableName = new CLS_MAESTRA()
                { ConnectionString = this.ConnectionString }.GetHeaderTableName(BookName);
                if (string.IsNullOrEmpty(TableName))
                {
                    throw new Exception("No se pudo consultar el metadato " + TableName);
                }
                // User_Entrada falls back to "SIST" when there is no current user or the user has
                // no initials.
                string Iniciales = "SIST";
                if (GLOBAL.gUsuario != null && !string.IsNullOrEmpty(GLOBAL.gUsuario.Iniciales))
                {
                    Iniciales = GLOBAL.gUsuario.Iniciales;
                }

                Connection = new SqlConnection(ConnectionString);
                Connection.Open();
                Command = new SqlCommand();
                Command.Connection = Connection;
                Command.CommandType = System.Data.CommandType.Text;
                // The table variable carries the computed Id from the first INSERT to the row
                // INSERT and to the final SELECT, so all three use the same number.
                sbSQL.AppendLine(@"DECLARE @inserted TABLE (");
                sbSQL.AppendLine(@"	                Id INT");
                sbSQL.AppendLine(@"	                );");
                sbSQL.AppendLine(string.Format(@"INSERT INTO @inserted (Id) SELECT ISNULL(MAX(Id),0) + 1 FROM {0} WITH(UPDLOCK,HOLDLOCK)", TableName));
                sbSQL.AppendLine(@"");
                sbSQL.AppendLine(@"INSERT INTO " + TableName + @" (Id, User_Entrada, Date_Entrada, BookId, ComprobanteId, [Direction], QRCode)");
                sbSQL.AppendLine(@"");
                sbSQL.AppendLine(@"SELECT OI.Id, @user, GETDATE(), @BookId, @ComprobanteId, @Direction, @QRCode");
                sbSQL.AppendLine(@"");
                sbSQL.AppendLine(@"  FROM @inserted AS OI");
                // This last result set is the value ExecuteScalar returns; the (int) cast expects
                // the Id column to come back as INT.
                sbSQL.AppendLine(@"SELECT Id FROM @inserted");
                Command.CommandText = sbSQL.ToString();
                Command.Parameters.AddWithValue("user", Iniciales);
                Command.Parameters.AddWithValue("BookId", QRCodeInfo.ComprobanteBookId);
                Command.Parameters.AddWithValue("ComprobanteId", QRCodeInfo.ComprobanteId);
                Command.Parameters.AddWithValue("Direction", Convert.ToInt32(QRCodeInfo.Direction));
                Command.Parameters.AddWithValue("QRCode", QRCodeInfo.QRCode);
                try
                {
                    insertedId = (int)Command.ExecuteScalar();
                }
                catch (Exception e1)
                {
                    // The message gets the full SQL text appended, and the outer catch then adds
                    // its own prefix, so the final message holds both.
                    throw new Exception(e1.Message + Environment.NewLine + "No se pudo ejecutar el comando: " + sbSQL.ToString());
                }
                return insertedId;
            }
            catch (Exception eX)
            {
                throw new Exception("Error al momento de ejecutar el insert: " + eX.Message);
            }
            finally
            {
                // Runs on success and on failure; the null checks cover a failure that happens
                // before the connection or command is created.
                Connection?.Close();
                Command?.Dispose();
                Connection?.Dispose();
            }
        }

        /// <summary>
        /// Only refreshes Date_Entrada on rows that match the comprobante, book and direction. It
        /// returns the number of rows affected, so 0 means no QR code row existed for that key.
        /// </summary>
        public int Update(CLS_QRCodeInfo QRCodeInfo)
        {
            SqlConnection Connection = null;
            SqlCommand Command = null;
            int result;
            try
            {
                string QRTableName = new CLS_MAESTRA() 
                { ConnectionString = this.ConnectionString }.GetHeaderTableName(BookName);
                if (string.IsNullOrEmpty(QRTableName))
                {
                    throw new Exception(string.Format(@"No se pudo consultar el metadato para eFact_QRCode - {0}", QRTableName));
                }
                Connection = new SqlConnection(ConnectionString);
                Connection.Open();
                Command = new SqlCommand();
                Command.Connection = Connection;
                Command.CommandType = System.Data.CommandType.Text;
                Command.CommandText = string.Format(@"UPDATE {0} 
				SET Date_Entrada = GETDATE()
				WHERE (ComprobanteId = @ComprobanteId)
				AND (BookId = @BookId)
				AND (Direction = @Direction)",
                    QRTableName);
                Command.Parameters.AddWithValue("BookId", QRCodeInfo.ComprobanteBookId);
                Command.Parameters.AddWithValue("ComprobanteId", QRCodeInfo.ComprobanteId);
                Command.Parameters.AddWithValue("Direction", QRCodeInfo.Direction);
                Command.Parameters.AddWithValue("QRCode", QRCodeInfo.QRCode);
                result = Command.ExecuteNonQuery();
            }
            catch (Exception eX)
            {
                throw new Exception("Errorr: " + eX.Message);
            }
            finally
            {
                // Releases the connection and command whether or not the update threw.
                Connection?.Close();
                Command?.Dispose();
                Connection?.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Deletes by Id and BookId, then runs DBCC CHECKIDENT with RESEED on the same table in the
        /// same batch. The result is 1 when the batch runs and 0 on any exception, and the
        /// exception itself is not passed on.
        /// </summary>
        public int DeleteQRCode(int BookId, int Id)
        {
            try
            {
                string QRTableName = new CLS_MAESTRA()
                { ConnectionString = this.ConnectionString }.GetHeaderTableName(CLS_QRCodeDAL.BookName);
                StringBuilder sbSQL = new StringBuilder();
                sbSQL.AppendLine(string.Format(@"DELETE FROM {0} WHERE Id = {1} AND BookId = {2}", QRTableName, Id, BookId));
                sbSQL.AppendLine(@"DBCC CHECKIDENT ('" + QRTableName + @"',RESEED) WITH NO_INFOMSGS");
                SqlHelper.ExecuteNonQuery(sbSQL.ToString(), this.ConnectionString);
                // Returns 1 even when no row matched the Id and BookId.
                return 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }
        #endregion Metodos Publicos
        #endregion Metodos
    }
}
