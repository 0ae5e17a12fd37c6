using System;
using System.Collections.Generic;
using System.Data;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.WinForms.Common;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer
{
    /// <summary>
    /// Business rules of the investigation statuses (book EstatusInvestigacion) and of giving a
    /// status to the taxpayers selected in a grid.
    /// </summary>
    public class CLS_EstatusInvestigacionBAL
    {
        #region Constants
        public const string BookName = CLS_EstatusInvestigacionDAL.BookName;
        public const string TemplateVersion = "1.0.0.0";
        /// <summary>
        /// Column of the result grids that shows the status.
        /// </summary>
        private const string ColumnEstatus = "EstatusInvestigacion";
        #endregion

        #region Variables
        private CLS_EstatusInvestigacionDAL clsEstatusInvestigacionDAL = new CLS_EstatusInvestigacionDAL();
        #endregion

        #region Properties
        public string ConnectionString
        {
            get { return clsEstatusInvestigacionDAL.ConnectionString; }
            set { clsEstatusInvestigacionDAL.ConnectionString = value; }
        }
        #endregion

        #region Metodos
        /// <summary>
        /// Statuses a user can choose (Id, Estatus, Descripcion).
        /// </summary>
        public DataTable ListaEstatusInvestigacion()
        {
            return clsEstatusInvestigacionDAL.GetAll();
        }

        /// <summary>
        /// Writes the catalogue's statuses when the catalogue is empty.
        /// </summary>
        public void InstallDefaultValues()
        {
            DataTable dt = clsEstatusInvestigacionDAL.GetAll();
            if (dt != null && dt.Rows.Count == 0)
            {
                string[,] defaults = new string[,]
                {
                    { "SIN INVESTIGAR", "El contribuyente no se ha investigado" },
                    { "EN INVESTIGACION", "Se investiga la relación con el contribuyente" },
                    { "ACLARADO", "El contribuyente aclaró su situación" },
                    { "CONFIRMADO", "Se confirmó la situación publicada por la autoridad" }
                };
                for (int i = 0; i < defaults.GetLength(0); i++)
                {
                    clsEstatusInvestigacionDAL.Insert(new CLS_EstatusInvestigacionInfo { Estatus = defaults[i, 0], Descripcion = defaults[i, 1] });
                }
            }
        }

        private static string ValueOf(DataRow row, string Column)
        {
            return row.Table.Columns.Contains(Column) && row[Column] != DBNull.Value ? row[Column].ToString() : string.Empty;
        }

        /// <summary>
        /// Gives the status to the list entries selected in the grid (their ListaID for article
        /// 69, their ID for 69-B) and shows it in the status column of dt, whose rows the grid
        /// displays. Returns dt.
        /// </summary>
        public DataTable CambiarEstatusInvestigacion(GridCheckBoxRowSelector TempGridCheckMark, string Estatus, CLS_Enums_Info.ArticleType CurrentArticle, DataTable dt)
        {
            List<string> ids = new List<string>();
            for (int i = 0; i < TempGridCheckMark.SelectedCount; i++)
            {
                DataRow row = (TempGridCheckMark.GetSelectedRow(i) as DataRowView).Row;
                string id = CurrentArticle == CLS_Enums_Info.ArticleType.Articulo69 ? ValueOf(row, "ListaID") : ValueOf(row, "ID");
                if (!string.IsNullOrEmpty(id))
                {
                    ids.Add(id);
                }
                if (row.Table.Columns.Contains(ColumnEstatus))
                {
                    row[ColumnEstatus] = Estatus;
                }
            }
            if (ids.Count > 0)
            {
                if (CurrentArticle == CLS_Enums_Info.ArticleType.Articulo69)
                {
                    CLS_Articulo69BAL articulo69 = new CLS_Articulo69BAL();
                    foreach (string id in ids)
                    {
                        articulo69.CambiarEstatusInvestigacion(id, Estatus);
                    }
                }
                else
                {
                    new CLS_Articulo69B_BAL().CambiarEstatusInvestigacion(string.Join(",", ids), Estatus);
                }
            }
            return dt;
        }

        /// <summary>
        /// Gives the status to every 69-B list entry of the RFCs selected in the grid.
        /// </summary>
        public void CambiarEstatusInvestigacionGeneral(GridCheckBoxRowSelector TempGridCheckMark, string Estatus)
        {
            List<string> rfcs = new List<string>();
            for (int i = 0; i < TempGridCheckMark.SelectedCount; i++)
            {
                DataRow row = (TempGridCheckMark.GetSelectedRow(i) as DataRowView).Row;
                string rfc = ValueOf(row, "RFC");
                if (!string.IsNullOrEmpty(rfc) && !rfcs.Contains(rfc))
                {
                    rfcs.Add(rfc);
                }
            }
            if (rfcs.Count > 0)
            {
                new CLS_Articulo69B_BAL().CambiarEstatusInvestigacionSATGeneral(string.Join(",", rfcs), Estatus);
            }
        }

        /// <summary>
        /// Obtiene la estructura del Libro EstatusInvestigacion
        /// </summary>
        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            List<string> list = new List<string>()
            {
                CLS_BookFieldsBuilder.Header(CLS_EstatusInvestigacionInfo.FielNames.Estatus, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Header(CLS_EstatusInvestigacionInfo.FielNames.Descripcion, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Large)
            };
            return CLS_BookFieldsBuilder.BookStructure(AssemblyName, BookName, "Estatus de investigación", TemplateVersion, list);
        }
        #endregion
    }
}
