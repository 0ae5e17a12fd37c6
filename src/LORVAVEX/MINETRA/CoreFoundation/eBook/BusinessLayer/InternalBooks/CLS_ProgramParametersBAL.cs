/*
 * Upserts one procedure parameter, keyed by its procedure Id and name, always against
 * GLOBAL.CONFIG.CONN_STRING_BOOK, and leaves the row's Id in Info.Id.
 */
using System;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
using LORVAVEX.PROCNASA;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks
{
    /// <summary>
    /// The parameters of the catalogued procedures (table ProgramParameters).
    /// </summary>
    public class CLS_ProgramParametersBAL
    {
        #region Metodos
        /// <summary>
        /// Stores the parameter of its procedure, or updates the one of the same name.
        /// </summary>
        public void Save(CLS_ProgramParametersInfo Info)
        {
            string connectionString = GLOBAL.CONFIG.CONN_STRING_BOOK;
            // Looks for an existing row with the same procedure and parameter name; a null result
            // from ExecuteScalar means there is none.
            object id = SqlHelper.ExecuteScalar("SELECT Id FROM ProgramParameters WHERE ProcedureId = @ProcedureId AND Name = @Name", connectionString,
                "@ProcedureId", Info.ProcedureId, "@Name", Info.Name);
            if (id == null)
            {
                SqlHelper.ExecuteNonQuery("INSERT INTO ProgramParameters (ProcedureId, Name, DataType, DefaultValue) VALUES (@ProcedureId, @Name, @DataType, @DefaultValue)", connectionString,
                    "@ProcedureId", Info.ProcedureId, "@Name", Info.Name, "@DataType", Info.DataType, "@DefaultValue", Info.DefaultValue);
                // After the insert, the Id is read back with the same key query, because the
                // INSERT returns nothing.
                Info.Id = Convert.ToInt32(SqlHelper.ExecuteScalar("SELECT Id FROM ProgramParameters WHERE ProcedureId = @ProcedureId AND Name = @Name", connectionString,
                    "@ProcedureId", Info.ProcedureId, "@Name", Info.Name));
            }
            else
            {
                Info.Id = Convert.ToInt32(id);
                // Only DataType and DefaultValue change; ProcedureId and Name are the lookup key
                // and keep their stored values.
                SqlHelper.ExecuteNonQuery("UPDATE ProgramParameters SET DataType = @DataType, DefaultValue = @DefaultValue WHERE Id = @Id", connectionString,
                    "@DataType", Info.DataType, "@DefaultValue", Info.DefaultValue, "@Id", Info.Id);
            }
        }
        #endregion
    }
}
