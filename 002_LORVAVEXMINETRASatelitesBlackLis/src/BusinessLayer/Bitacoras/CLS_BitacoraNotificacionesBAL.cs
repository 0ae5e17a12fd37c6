using System;
using System.Collections.Generic;
using System.Data;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Bitacoras;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Bitacoras;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Bitacoras
{
    /// <summary>
    /// Business rules of the 69-B notifications download log (book BitacoraNotificaciones).
    /// </summary>
    public class CLS_BitacoraNotificacionesBAL
    {
        #region Constants
        public const string BookName = CLS_BitacoraNotificacionesDAL.BookName;
        public const string TemplateVersion = "1.0.0.0";
        #endregion

        #region Variables
        private CLS_BitacoraNotificacionesDAL clsBitacoraNotificacionesDAL = new CLS_BitacoraNotificacionesDAL();
        #endregion

        #region Properties
        public string ConnectionString
        {
            get { return clsBitacoraNotificacionesDAL.ConnectionString; }
            set { clsBitacoraNotificacionesDAL.ConnectionString = value; }
        }
        #endregion

        #region Metodos
        /// <summary>
        /// Returns the log entry, or null when it does not exist.
        /// </summary>
        public CLS_BitacoraNotificacionesInfo GetEntityObject(int Id)
        {
            try
            {
                CLS_BitacoraNotificacionesInfo info = clsBitacoraNotificacionesDAL.GetEntityObject(Id);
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
        /// An Id of 0 inserts a new entry and returns its Id; any other Id updates the entry.
        /// </summary>
        public int Save(CLS_BitacoraNotificacionesInfo BitacoraNotificaciones)
        {
            try
            {
                if (BitacoraNotificaciones != null)
                {
                    if (BitacoraNotificaciones.Id == 0)
                    {
                        return clsBitacoraNotificacionesDAL.Insert(BitacoraNotificaciones);
                    }
                    else
                    {
                        return clsBitacoraNotificacionesDAL.Update(BitacoraNotificaciones);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return 0;
        }

        public int UpdateResul(CLS_BitacoraNotificacionesInfo BitacoraNotificaciones)
        {
            return clsBitacoraNotificacionesDAL.UpdateResul(BitacoraNotificaciones);
        }

        public int UpdateEnvioCorreo(CLS_BitacoraNotificacionesInfo BitacoraNotificaciones)
        {
            return clsBitacoraNotificacionesDAL.UpdateEnvioCorreo(BitacoraNotificaciones);
        }

        public int GetIdLastBitacora()
        {
            return clsBitacoraNotificacionesDAL.GetIdLastBitacora();
        }

        /// <summary>
        /// Totals of the imported notifications list (TIPO, EDOS, TOTAL_DESCARGADOS, TOTAL_EN_SISTEMA).
        /// </summary>
        public DataTable ResultNot()
        {
            try
            {
                return clsBitacoraNotificacionesDAL.ResultNot();
            }
            catch (Exception ex)
            {
                throw new Exception("Existe un error al obtener la consulta de BitacoraNotificacionesBAL " + ex.Message);
            }
        }

        /// <summary>
        /// Obtiene la estructura del Libro BitacoraNotificaciones (cabecera y detalle)
        /// </summary>
        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            List<string> list = new List<string>()
            {
                CLS_BookFieldsBuilder.Header(CLS_BitacoraNotificacionesInfo.FieldNames.FHA_INI, CLS_TemplateDatatypes.Date_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Header(CLS_BitacoraNotificacionesInfo.FieldNames.FHA_FIN, CLS_TemplateDatatypes.Date_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Header(CLS_BitacoraNotificacionesInfo.FieldNames.Evento, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Header(CLS_BitacoraNotificacionesInfo.FieldNames.Articulo, CLS_TemplateDatatypes.Numeric_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Header(CLS_BitacoraNotificacionesInfo.FieldNames.TipoAccion, CLS_TemplateDatatypes.Numeric_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Header(CLS_BitacoraNotificacionesInfo.FieldNames.Estatus, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Header(CLS_BitacoraNotificacionesInfo.FieldNames.Mensaje, CLS_TemplateDatatypes.Text_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Header(CLS_BitacoraNotificacionesInfo.FieldNames.NoControl, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Header(CLS_BitacoraNotificacionesInfo.FieldNames.CorreoEnviado, CLS_TemplateDatatypes.Boolean_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Detail(CLS_BitacoraNotificacionesDETInfo.FieldNames.ArticuloLocal, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Detail(CLS_BitacoraNotificacionesDETInfo.FieldNames.TipoLocal, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Detail(CLS_BitacoraNotificacionesDETInfo.FieldNames.TotalDescargados, CLS_TemplateDatatypes.Numeric_DATATYPE, CLS_TemplateDatatypes.None)
            };
            return CLS_BookFieldsBuilder.BookStructure(AssemblyName, BookName, "Bitácora de descargas Notificaciones 69-B", TemplateVersion, list);
        }
        #endregion
    }
}
