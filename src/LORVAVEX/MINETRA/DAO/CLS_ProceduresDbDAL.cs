/*
 * Reads and writes the procedures catalogue table ProceduresDb through SqlHelper, and turns each
 * row into a CLS_ProceduresDbInfo with the private GetEntityObject. The lookups by name or Id
 * return the first row found, or null when there is none. Save inserts or updates a row.
 * UpdateBaseStoredProcedure then copies the current text into the base column, both in the table
 * and on the object passed in. The connection string is read from GLOBAL.CONFIG when the object is
 * created and can be replaced afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
using LORVAVEX.PROCNASA;

namespace LORVAVEX.MINETRA.DAO
{
    /// <summary>
    /// The procedures catalogue (table ProceduresDb in the system database): SQL procedure texts
    /// the modules store by name and run later.
    /// </summary>
    public class CLS_ProceduresDbDAL
    {
        #region Propiedades
        /// <summary>
        /// This is null when GLOBAL.CONFIG is null, so callers must set it themselves in that case
        /// before calling any method.
        /// </summary>
        public string ConnectionString { get; set; } = GLOBAL.CONFIG == null ? null : GLOBAL.CONFIG.CONN_STRING_BOOK;
        #endregion

        #region Metodos
        /// <summary>
        /// The procedure stored under the name, or null.
        /// </summary>
        public CLS_ProceduresDbInfo GetProcedureByName(string Name)
        {
            DataTable dt = SqlHelper.ExecuteDatatable("SELECT Id, Name, Description, Code, StoredProcedure, BaseStoredProcedure FROM ProceduresDb WHERE Name = @Name", ConnectionString, "@Name", Name);
            // Only the first row is used. The query has no ORDER BY, so if several rows share the
            // name, which one comes first is not fixed.
            return dt.Rows.Count > 0 ? GetEntityObject(dt.Rows[0]) : null;
        }

        /// <summary>
        /// The procedure with the Id, or null.
        /// </summary>
        public CLS_ProceduresDbInfo GetProcedureById(int Id)
        {
            DataTable dt = SqlHelper.ExecuteDatatable("SELECT Id, Name, Description, Code, StoredProcedure, BaseStoredProcedure FROM ProceduresDb WHERE Id = @Id", ConnectionString, "@Id", Id);
            return dt.Rows.Count > 0 ? GetEntityObject(dt.Rows[0]) : null;
        }

        /// <summary>
        /// Every stored procedure, by name.
        /// </summary>
        public List<CLS_ProceduresDbInfo> GetProcedures()
        {
            List<CLS_ProceduresDbInfo> list = new List<CLS_ProceduresDbInfo>();
            foreach (DataRow row in SqlHelper.ExecuteDatatable("SELECT Id, Name, Description, Code, StoredProcedure, BaseStoredProcedure FROM ProceduresDb ORDER BY Name", ConnectionString).Rows)
            {
                list.Add(GetEntityObject(row));
            }
            return list;
        }

        /// <summary>
        /// Inserts the procedure (Id 0 or less) or updates the stored one; returns its Id.
        /// </summary>
        public int Save(CLS_ProceduresDbInfo Info)
        {
            if (Info.Id > 0)
            {
                // The update does not touch BaseStoredProcedure; only UpdateBaseStoredProcedure
                // writes that column.
                SqlHelper.ExecuteNonQuery("UPDATE ProceduresDb SET Name = @Name, Description = @Description, Code = @Code, StoredProcedure = @StoredProcedure WHERE Id = @Id", ConnectionString,
                    "@Name", Info.Name, "@Description", Info.Description, "@Code", Info.Code, "@StoredProcedure", Info.StoredProcedure, "@Id", Info.Id);
                return Info.Id;
            }
            SqlHelper.ExecuteNonQuery("INSERT INTO ProceduresDb (Name, Description, Code, StoredProcedure) VALUES (@Name, @Description, @Code, @StoredProcedure)", ConnectionString,
                "@Name", Info.Name, "@Description", Info.Description, "@Code", Info.Code, "@StoredProcedure", Info.StoredProcedure);
            // The new Id is read back by Name, so this relies on the name matching only the
            // inserted row.
            Info.Id = Convert.ToInt32(SqlHelper.ExecuteScalar("SELECT Id FROM ProceduresDb WHERE Name = @Name", ConnectionString, "@Name", Info.Name));
            return Info.Id;
        }

        /// <summary>
        /// Makes the procedure's current text its base text (what the module installed).
        /// </summary>
        public void UpdateBaseStoredProcedure(CLS_ProceduresDbInfo Info)
        {
            // The database copies its own stored text, so call Save first if Info holds unsaved
            // changes; the next line gives the object the same value.
            SqlHelper.ExecuteNonQuery("UPDATE ProceduresDb SET BaseStoredProcedure = StoredProcedure WHERE Id = @Id", ConnectionString, "@Id", Info.Id);
            Info.BaseStoredProcedure = Info.StoredProcedure;
        }

        private static CLS_ProceduresDbInfo GetEntityObject(DataRow row)
        {
            // Any DBNull in the optional text columns becomes null, while Name goes through
            // Convert.ToString, which turns DBNull into an empty string.
            return new CLS_ProceduresDbInfo
            {
                Id = Convert.ToInt32(row["Id"]),
                Name = Convert.ToString(row["Name"]),
                Description = row["Description"] == DBNull.Value ? null : row["Description"].ToString(),
                Code = row["Code"] == DBNull.Value ? null : row["Code"].ToString(),
                StoredProcedure = row["StoredProcedure"] == DBNull.Value ? null : row["StoredProcedure"].ToString(),
                BaseStoredProcedure = row["BaseStoredProcedure"] == DBNull.Value ? null : row["BaseStoredProcedure"].ToString()
            };
        }
        #endregion
    }
}
