/*
 * Keeps the general settings of the satellite in the ConfiguracionLN book: the XML and CSV
 * download folders, the project id and the web-services address. GetEntityObject reads the row
 * with the lowest Id and maps it through getEntityObject. Insert and Update both build their
 * values through HeaderValues and write through Functions, and both return 0 when the entry is
 * null or the book's table name is empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LORVAVEX.MINETRA.CoreFoundation.Common.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.GeneralConfig
{
    /// <summary>
    /// ConfiguracionLN Datalayer: one row holds the general settings.
    /// </summary>
    public class CLS_ConfiguracionLNDAL : CLS_BookDAL
    {
        #region Constants
        public const string BookName = "ConfiguracionLN";
        #endregion

        #region Business Methods
        public CLS_ConfiguracionLNDAL()
            : base(BookName)
        {
        }

        /// <summary>
        /// Returns the settings row with the lowest Id, or null when the book or the row is missing.
        /// </summary>
        public CLS_ConfiguracionLNInfo GetEntityObject()
        {
            // Without a WHERE clause, TOP 1 with ORDER BY Id picks the row with the lowest Id even
            // if several rows exist, so any later rows are ignored.
            DataTable dt = Query(ConnectionString, @"Select TOP 1 * From {0} Order By Id");
            if (dt != null && dt.Rows.Count > 0)
            {
                return getEntityObject(dt.Rows[0]);
            }
            return null;
        }

        private CLS_ConfiguracionLNInfo getEntityObject(DataRow row)
        {
            CLS_ConfiguracionLNInfo info = new CLS_ConfiguracionLNInfo();
            // Id and the two folder columns are read without Columns.Contains, so the table must
            // have them, or indexing the row throws.
            if (row[CLS_ConfiguracionLNInfo.FieldNames.Id] != Convert.DBNull)
            {
                info.Id = Convert.ToInt32(row[CLS_ConfiguracionLNInfo.FieldNames.Id]);
            }
            if (row[CLS_ConfiguracionLNInfo.FieldNames.DirDescargaXML] != Convert.DBNull)
            {
                info.DirDescargaXML = row[CLS_ConfiguracionLNInfo.FieldNames.DirDescargaXML].ToString();
            }
            if (row[CLS_ConfiguracionLNInfo.FieldNames.DirDescargaCSV] != Convert.DBNull)
            {
                info.DirDescargaCSV = row[CLS_ConfiguracionLNInfo.FieldNames.DirDescargaCSV].ToString();
            }
            // A blank IdProject is skipped as well as DBNull, so a stored '' leaves IdProject at
            // its default instead of failing in Convert.ToInt32.
            if (row[CLS_ConfiguracionLNInfo.FieldNames.IdProject] != Convert.DBNull && !String.IsNullOrEmpty(row[CLS_ConfiguracionLNInfo.FieldNames.IdProject].ToString()))
            {
                info.IdProject = Convert.ToInt32(row[CLS_ConfiguracionLNInfo.FieldNames.IdProject]);
            }
            // UrlWebServices is the only column checked for existence. A table without it leaves
            // the property unset.
            if (row.Table.Columns.Contains(CLS_ConfiguracionLNInfo.FieldNames.UrlWebServices) && row[CLS_ConfiguracionLNInfo.FieldNames.UrlWebServices] != Convert.DBNull)
            {
                info.UrlWebServices = row[CLS_ConfiguracionLNInfo.FieldNames.UrlWebServices].ToString();
            }
            return info;
        }

        /// <summary>
        /// Inserts the settings row and returns its Id, or 0 when the book does not exist.
        /// </summary>
        public Int32 Insert(CLS_ConfiguracionLNInfo ConfiguracionLN)
        {
            if (ConfiguracionLN != null && !String.IsNullOrEmpty(HeaderTableName()))
            {
                return Functions.InsertinBook(BookName, HeaderValues(ConfiguracionLN), null, ConnectionString);
            }
            return 0;
        }

        /// <summary>
        /// Updates the settings row ConfiguracionLN.Id and returns its Id, or 0 when the book or
        /// the row does not exist.
        /// </summary>
        public Int32 Update(CLS_ConfiguracionLNInfo ConfiguracionLN)
        {
            if (ConfiguracionLN != null && !String.IsNullOrEmpty(HeaderTableName()))
            {
                // ConfiguracionLN.Id picks the row to overwrite, and it is not among the values
                // written.
                return Functions.UpdateinBook(BookName, HeaderValues(ConfiguracionLN), null, ConfiguracionLN.Id, ConnectionString);
            }
            return 0;
        }

        private List<CLS_FieldValues> HeaderValues(CLS_ConfiguracionLNInfo ConfiguracionLN)
        {
            List<CLS_FieldValues> lstHeader = new List<CLS_FieldValues>();
            lstHeader.Add(new CLS_FieldValues(CLS_ConfiguracionLNInfo.FieldNames.DirDescargaXML, ConfiguracionLN.DirDescargaXML, ModEnums.FieldType.STRING));
            lstHeader.Add(new CLS_FieldValues(CLS_ConfiguracionLNInfo.FieldNames.DirDescargaCSV, ConfiguracionLN.DirDescargaCSV, ModEnums.FieldType.STRING));
            // The project id goes as trimmed text marked NUMERIC, unlike the three string
            // settings.
            lstHeader.Add(new CLS_FieldValues(CLS_ConfiguracionLNInfo.FieldNames.IdProject, ConfiguracionLN.IdProject.ToString().Trim(), ModEnums.FieldType.NUMERIC));
            lstHeader.Add(new CLS_FieldValues(CLS_ConfiguracionLNInfo.FieldNames.UrlWebServices, ConfiguracionLN.UrlWebServices, ModEnums.FieldType.STRING));
            return lstHeader;
        }
        #endregion
    }
}
