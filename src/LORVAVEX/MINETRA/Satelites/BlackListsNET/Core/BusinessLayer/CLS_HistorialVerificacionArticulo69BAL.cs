using System;
using System.Collections.Generic;
using System.Data;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using F = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_HistorialVerificacionArticulo69Info.FieldNames;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer
{
    /// <summary>
    /// Business rules of the verification history (book HistorialVerificacionArticulo69).
    /// CLS_VerificationBAL.GuardarBitacoraVerificacion writes Articulo as "Artículo 69",
    /// "Artículo 69-B" or the ArticleType name of the DOF and notification runs.
    /// </summary>
    public class CLS_HistorialVerificacionArticulo69BAL
    {
        #region Constants
        public const string BookName = CLS_HistorialVerificacionArticulo69DAL.BookName;
        public const string TemplateVersion = "1.0.0.0";
        #endregion

        #region Variables
        private CLS_HistorialVerificacionArticulo69DAL clsHistorialDAL = new CLS_HistorialVerificacionArticulo69DAL();
        #endregion

        #region Properties
        public string ConnectionString
        {
            get { return clsHistorialDAL.ConnectionString; }
            set { clsHistorialDAL.ConnectionString = value; }
        }
        #endregion

        #region Metodos
        /// <summary>
        /// Texts stored in Articulo for an article type; null for Ninguno (every article).
        /// </summary>
        private static string[] ArticulosOf(CLS_Enums_Info.ArticleType Article)
        {
            switch (Article)
            {
                case CLS_Enums_Info.ArticleType.Articulo69: return new string[] { "Artículo 69" };
                case CLS_Enums_Info.ArticleType.Articulo69B: return new string[] { "Artículo 69-B", CLS_Enums_Info.ArticleType.DOF69B.ToString(), CLS_Enums_Info.ArticleType.NOTIFICACIONES69B.ToString() };
                case CLS_Enums_Info.ArticleType.Ninguno: return null;
                default: return new string[] { Article.ToString() };
            }
        }

        /// <summary>
        /// Returns the entry, or null when it does not exist.
        /// </summary>
        public CLS_HistorialVerificacionArticulo69Info GetEntityObject(int Id)
        {
            try
            {
                CLS_HistorialVerificacionArticulo69Info info = clsHistorialDAL.GetEntityObject(Id);
                if (info != null && info.Id > 0)
                {
                    return info;
                }
                return null;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// An Id of 0 inserts a new entry and returns its Id; any other Id updates the entry and
        /// returns that Id.
        /// </summary>
        public int Save(CLS_HistorialVerificacionArticulo69Info Historial)
        {
            try
            {
                if (Historial != null)
                {
                    if (Historial.Id == 0)
                    {
                        return clsHistorialDAL.Insert(Historial);
                    }
                    clsHistorialDAL.Update(Historial);
                    return Historial.Id;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return 0;
        }

        public List<CLS_HistorialVerificacionArticulo69Info> GetEntityObjectByClave(string ClaveVerificacion)
        {
            return clsHistorialDAL.GetEntityObjectByClave(ClaveVerificacion);
        }

        /// <summary>
        /// Latest verification of the article, "69" or "69B"; null when there is none.
        /// </summary>
        public CLS_HistorialVerificacionArticulo69Info GetLasHistorial(string Articulo)
        {
            return clsHistorialDAL.GetLastByArticulo(ArticulosOf(Articulo == "69" ? CLS_Enums_Info.ArticleType.Articulo69 : CLS_Enums_Info.ArticleType.Articulo69B), null);
        }

        /// <summary>
        /// Latest general (list) or individual (single RFC) verification of the article; null when
        /// there is none.
        /// </summary>
        public CLS_HistorialVerificacionArticulo69Info GetLastHistorial(CLS_Enums_Info.ArticleType Article, CLS_Enums_Info.GeneralOrIndividual GralOrInd)
        {
            string[] articulos = ArticulosOf(Article);
            if (articulos == null)
            {
                return null;
            }
            return clsHistorialDAL.GetLastByArticulo(articulos, GralOrInd == CLS_Enums_Info.GeneralOrIndividual.Individual);
        }

        /// <summary>
        /// History kept in the database of a company (branch), with its name and RFC. Cargar
        /// loads only the runs of the article and gives null when the company has no history
        /// book; NoCargar loads every run.
        /// </summary>
        public DataTable GetHistorialSucursales(string Connection, string NombreEmpresa, string RfcEmpresa, CLS_Enums_Info.ArticleType Article, CLS_Enums_Info.LoadDefault Load)
        {
            return clsHistorialDAL.GetHistorial(Connection, NombreEmpresa, RfcEmpresa, Load == CLS_Enums_Info.LoadDefault.Cargar ? ArticulosOf(Article) : null);
        }

        /// <summary>
        /// Widens the message column of the book's table.
        /// </summary>
        public void AlaterBookHistorial()
        {
            clsHistorialDAL.AlterBook();
        }

        /// <summary>
        /// Obtiene la estructura del Libro HistorialVerificacionArticulo69
        /// </summary>
        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            List<string> list = new List<string>()
            {
                CLS_BookFieldsBuilder.Header(F.FechaVerificacion, CLS_TemplateDatatypes.Date_DATATYPE, CLS_TemplateDatatypes.None)
            };
            foreach (string numeric in new string[] { F.TotalVericacion, F.CantidadEncontrados, F.CantidadRFCProveedores, F.ProveedoresDuplicados, F.ClientesDuplicados, F.RegProveedoresDuplicados, F.RegClientesDuplicados, F.RegistrosDuplicados,
                F.TotalComprobantesProveedores_GDA, F.TotalComprobantesProveedores_AUD, F.CantidadRFCClientes, F.TotalComprobantesClientes_GDA, F.TotalComprobantesClientes_AUD, F.TotalComprobantes_GDA, F.TotalComprobantes_AUD, F.Origen, F.CantidadRFC_SN_Registrar })
            {
                list.Add(CLS_BookFieldsBuilder.Header(numeric, CLS_TemplateDatatypes.Numeric_DATATYPE, CLS_TemplateDatatypes.None));
            }
            foreach (string money in new string[] { F.MontoTotalProveedores_GDA, F.MontoTotalProveedores_AUD, F.MontoTotalClientes_GDA, F.MontoTotalClientes_AUD, F.MontoTotalComprobantes_GDA, F.MontoTotalComprobantes_AUD })
            {
                list.Add(CLS_BookFieldsBuilder.Header(money, CLS_TemplateDatatypes.Money_DATATYPE, CLS_TemplateDatatypes.None));
            }
            list.Add(CLS_BookFieldsBuilder.Header(F.Articulo, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default));
            list.Add(CLS_BookFieldsBuilder.Header(F.Message, CLS_TemplateDatatypes.Text_DATATYPE, CLS_TemplateDatatypes.None));
            list.Add(CLS_BookFieldsBuilder.Header(F.Accion, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default));
            list.Add(CLS_BookFieldsBuilder.Header(F.ClaveVerificacion, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default));
            return CLS_BookFieldsBuilder.BookStructure(AssemblyName, BookName, "Historial de verificación de Listas Negras", TemplateVersion, list);
        }
        #endregion
    }
}
