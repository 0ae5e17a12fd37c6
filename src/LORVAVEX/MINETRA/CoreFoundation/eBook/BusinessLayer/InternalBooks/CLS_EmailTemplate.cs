using System;
using System.Data;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks
{
    /// <summary>
    /// The host's e-mail templates (table EmailTemplate of the system database), one per name.
    /// </summary>
    public class CLS_EmailTemplate
    {
        #region Propiedades
        /// <summary>
        /// When not set, the system database of GLOBAL.CONFIG.
        /// </summary>
        public string ConnectionString { get; set; }
        #endregion

        #region Metodos
        /// <summary>
        /// The template with that name, or null when there is none.
        /// </summary>
        public CLS_EmailTemplateInfo GetEmailTemplate(string Name)
        {
            DataTable table = SqlHelper.ExecuteDatatable("SELECT Name, EmailSender, DisplayName, Subject, Body FROM EmailTemplate WHERE Name = @Name",
                CLS_MAESTRA.GetConnectionString(ConnectionString), "@Name", Name);
            if (table.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = table.Rows[0];
            return new CLS_EmailTemplateInfo
            {
                Name = Convert.ToString(row["Name"]),
                EmailSender = row["EmailSender"] == DBNull.Value ? null : row["EmailSender"].ToString(),
                DisplayName = row["DisplayName"] == DBNull.Value ? null : row["DisplayName"].ToString(),
                Subject = row["Subject"] == DBNull.Value ? null : row["Subject"].ToString(),
                Body = row["Body"] == DBNull.Value ? null : row["Body"].ToString()
            };
        }

        /// <summary>
        /// Stores the template under its name: replaces the one of that name, or adds it.
        /// </summary>
        public void Save(CLS_EmailTemplateInfo Template)
        {
            string connectionString = CLS_MAESTRA.GetConnectionString(ConnectionString);
            object[] values = { "@Name", Template.Name, "@EmailSender", Template.EmailSender, "@DisplayName", Template.DisplayName, "@Subject", Template.Subject, "@Body", Template.Body };
            if (SqlHelper.ExecuteNonQuery("UPDATE EmailTemplate SET EmailSender = @EmailSender, DisplayName = @DisplayName, Subject = @Subject, Body = @Body WHERE Name = @Name", connectionString, values) == 0)
            {
                SqlHelper.ExecuteNonQuery("INSERT INTO EmailTemplate (Name, EmailSender, DisplayName, Subject, Body) VALUES (@Name, @EmailSender, @DisplayName, @Subject, @Body)", connectionString, values);
            }
        }
        #endregion
    }
}
