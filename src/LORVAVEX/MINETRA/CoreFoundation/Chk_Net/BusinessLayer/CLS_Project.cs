/*
 * Reads the Projects table of the system database into project objects and finds one by id.
 * DeserializeProjects runs one query per call and builds a CLS_ProjectInfo from each row. Columns
 * that may be NULL become an empty string, or 0 for IdSerial. GetProjectFromSys calls
 * DeserializeProjects and scans the result, so every lookup reads the whole table again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects;
using LORVAVEX.PROCNASA;
using LORVAVEX.PROCNASA.DataAccess;

namespace LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer
{
    /// <summary>
    /// The projects registered on this system: the Projects table of the system database the
    /// current configuration points at (GLOBAL.CONFIG.SystemConnectionString).
    /// </summary>
    public class CLS_Project
    {
        #region "Metodos"
        /// <summary>
        /// The project with that id, or null when this system has no such project.
        /// </summary>
        public CLS_ProjectInfo GetProjectFromSys(int IdProject)
        {
            // A linear scan over the id-ordered list; if ids repeat, the first row with that id is
            // returned.
            foreach (CLS_ProjectInfo project in DeserializeProjects())
            {
                if (project.Id == IdProject)
                {
                    return project;
                }
            }
            return null;
        }

        /// <summary>
        /// Every project of the Projects table, in id order.
        /// </summary>
        public List<CLS_ProjectInfo> DeserializeProjects()
        {
            List<CLS_ProjectInfo> projects = new List<CLS_ProjectInfo>();
            // SELECT * gives every column, and each one is then read by name, so a column missing
            // from the table makes the row read throw rather than yield a default.
            DataTable dt = SqlHelper.ExecuteDatatable("SELECT * FROM Projects ORDER BY Id", GLOBAL.CONFIG.SystemConnectionString);
            foreach (DataRow row in dt.Rows)
            {
                CLS_ProjectInfo project = new CLS_ProjectInfo();
                project.Id = Convert.ToInt32(row["Id"]);
                // A NULL serial becomes 0, so a caller cannot tell a missing serial from a stored
                // 0.
                project.IdSerial = row["IdSerial"] == DBNull.Value ? 0 : Convert.ToInt32(row["IdSerial"]);
                project.ConfigurationName = Text(row, "ConfigurationName");
                project.LicenseObjectId = Text(row, "LicenseObjectId");
                project.LicenseSerial = Text(row, "LicenseSerial");
                project.EbookServer = Text(row, "EbookServer");
                project.EbookDatabase = Text(row, "EbookDatabase");
                project.EbookUser = Text(row, "EbookUser");
                project.EbookPassword = Text(row, "EbookPassword");
                project.EstuderServer = Text(row, "EstuderServer");
                project.EstuderDatabase = Text(row, "EstuderDatabase");
                project.EstuderUser = Text(row, "EstuderUser");
                project.EstuderPassword = Text(row, "EstuderPassword");
                project.PasswordServer = Text(row, "PasswordServer");
                project.PasswordDatabase = Text(row, "PasswordDatabase");
                project.PasswordUser = Text(row, "PasswordUser");
                project.PasswordPassword = Text(row, "PasswordPassword");
                projects.Add(project);
            }
            return projects;
        }

        static string Text(DataRow row, string column)
        {
            // Every column read this way becomes text: NULL is an empty string, never null, and
            // any other value is its ToString form.
            return row[column] == DBNull.Value ? string.Empty : row[column].ToString();
        }
        #endregion
    }
}
