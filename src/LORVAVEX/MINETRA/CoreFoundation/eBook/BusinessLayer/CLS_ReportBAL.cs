/*
 * Reads, saves and exports report definitions, all through the one ConnectionString. GetReport
 * maps a single Reports row onto a CLS_ReportInfo. Save writes the report row and then rebuilds
 * its ReportQuestions rows. GetRPTFilePath fetches the report's attached template through
 * CLS_FileAttach and writes it to disk. The methods share no state besides the connection string
 * and can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.PROCNASA;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer
{
    /// <summary>
    /// The report catalogue of the system database (tables Reports and ReportQuestions): the SQL
    /// each report runs and its filter questions; the report's template file is its attachment
    /// (CLS_FileAttach, ProgramSec "CLS_Report", IdSec = report Id).
    /// </summary>
    public class CLS_ReportBAL
    {
        #region Constantes
        private const string AttachProgramSec = "CLS_Report";
        #endregion

        #region Propiedades
        /// <summary>
        /// The default is read once, when the object is built. If GLOBAL.CONFIG is null at that
        /// moment, it stays null until a caller sets it.
        /// </summary>
        public string ConnectionString { get; set; } = GLOBAL.CONFIG == null ? null : GLOBAL.CONFIG.CONN_STRING_BOOK;
        #endregion

        #region Metodos
        /// <summary>
        /// The report stored under the name, or null.
        /// </summary>
        public CLS_ReportInfo GetReport(string Name)
        {
            DataTable dt = SqlHelper.ExecuteDatatable("SELECT Id, Name, Description, ReportType, SQLStatement, ActualizarPorChk FROM Reports WHERE Name = @Name", ConnectionString, "@Name", Name);
            // When several rows share the name, only the first returned row is used; the query has
            // no ORDER BY.
            if (dt.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = dt.Rows[0];
            return new CLS_ReportInfo
            {
                Id = Convert.ToInt32(row["Id"]),
                Name = Convert.ToString(row["Name"]),
                Description = row["Description"] == DBNull.Value ? null : row["Description"].ToString(),
                ReportType = (CLS_ReportInfo.eReportType)Convert.ToInt32(row["ReportType"]),
                SQLStatement = row["SQLStatement"] == DBNull.Value ? null : row["SQLStatement"].ToString(),
                ActualizarPorChk = Convert.ToBoolean(row["ActualizarPorChk"])
            };
        }

        /// <summary>
        /// Inserts the report (Id 0 or less) or updates the stored one, and replaces its questions
        /// with the given ones, in their order. Returns the report's Id.
        /// </summary>
        public int Save(CLS_ReportInfo Info, List<CLS_ReportQuestionInfo> Questions)
        {
            // The Id chooses the path: 7 updates row 7, while 0 or -1 inserts a new row.
            if (Info.Id > 0)
            {
                // An update leaves ActualizarPorChk untouched; only an insert writes that column.
                SqlHelper.ExecuteNonQuery("UPDATE Reports SET Name = @Name, Description = @Description, ReportType = @ReportType, SQLStatement = @SQLStatement WHERE Id = @Id", ConnectionString,
                    "@Name", Info.Name, "@Description", Info.Description, "@ReportType", (int)Info.ReportType, "@SQLStatement", Info.SQLStatement, "@Id", Info.Id);
            }
            else
            {
                SqlHelper.ExecuteNonQuery("INSERT INTO Reports (Name, Description, ReportType, SQLStatement, ActualizarPorChk) VALUES (@Name, @Description, @ReportType, @SQLStatement, @ActualizarPorChk)", ConnectionString,
                    "@Name", Info.Name, "@Description", Info.Description, "@ReportType", (int)Info.ReportType, "@SQLStatement", Info.SQLStatement, "@ActualizarPorChk", Info.ActualizarPorChk);
                // The new Id is found again by Name, so this depends on the name picking out the
                // row just inserted.
                Info.Id = Convert.ToInt32(SqlHelper.ExecuteScalar("SELECT Id FROM Reports WHERE Name = @Name", ConnectionString, "@Name", Info.Name));
            }

            // All stored questions are deleted before the given ones are inserted. A null or empty
            // list leaves the report with no questions.
            SqlHelper.ExecuteNonQuery("DELETE FROM ReportQuestions WHERE ReportId = @ReportId", ConnectionString, "@ReportId", Info.Id);
            int order = 0;
            foreach (CLS_ReportQuestionInfo question in Questions ?? new List<CLS_ReportQuestionInfo>())
            {
                // The caller's question objects are changed here and carry the report's Id
                // afterwards.
                question.ReportId = Info.Id;
                // Orden comes from the list position, not from the question objects: three
                // questions get 1, 2 and 3.
                SqlHelper.ExecuteNonQuery("INSERT INTO ReportQuestions (ReportId, Orden, FilterName, FilterPrompt, FieldType, CompareOperator, Obligatorio) VALUES (@ReportId, @Orden, @FilterName, @FilterPrompt, @FieldType, @CompareOperator, @Obligatorio)", ConnectionString,
                    "@ReportId", Info.Id, "@Orden", ++order, "@FilterName", question.FilterName, "@FilterPrompt", question.FilterPrompt, "@FieldType", question.FieldType,
                    "@CompareOperator", question.CompareOperator, "@Obligatorio", question.Obligatorio);
            }
            return Info.Id;
        }

        /// <summary>
        /// Writes the report's template file (its latest attachment) into the folder and returns
        /// the file's path.
        /// </summary>
        public string GetRPTFilePath(string PathReport, int ReportId)
        {
            CLS_FileAttachInfo attachment = new CLS_FileAttach { ConnectionString = ConnectionString }.GetFileAttach(AttachProgramSec, ReportId, true);
            if (attachment == null || attachment.FileData == null)
            {
                throw new Exception("El reporte no tiene archivo de formato.");
            }
            // The folder must already exist. A file of the same name there is overwritten by
            // File.WriteAllBytes.
            string file = Path.Combine(PathReport, attachment.FileName);
            File.WriteAllBytes(file, attachment.FileData);
            return file;
        }
        #endregion
    }
}
