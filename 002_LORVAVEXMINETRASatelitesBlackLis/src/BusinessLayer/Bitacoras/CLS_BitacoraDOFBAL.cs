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
    /// Business rules of the DOF 69-B download log (book BitacoraDOF).
    /// </summary>
    public class CLS_BitacoraDOFBAL
    {
        #region Constants
        public const string BookName = CLS_BitacoraDOFDAL.BookName;
        public const string TemplateVersion = "1.0.0.0";
        #endregion

        #region Variables
        private CLS_BitacoraDOFDAL clsBitacoraDOFDAL = new CLS_BitacoraDOFDAL();
        #endregion

        #region Properties
        public string ConnectionString
        {
            get { return clsBitacoraDOFDAL.ConnectionString; }
            set { clsBitacoraDOFDAL.ConnectionString = value; }
        }
        #endregion

        #region Metodos
        /// <summary>
        /// Returns the log entry, or null when it does not exist.
        /// </summary>
        public CLS_BitacoraDOFInfo GetEntityObject(int Id)
        {
            try
            {
                CLS_BitacoraDOFInfo info = clsBitacoraDOFDAL.GetEntityObject(Id);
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
        public int Save(CLS_BitacoraDOFInfo BitacoraDOF)
        {
            try
            {
                if (BitacoraDOF != null)
                {
                    if (BitacoraDOF.Id == 0)
                    {
                        return clsBitacoraDOFDAL.Insert(BitacoraDOF);
                    }
                    else
                    {
                        return clsBitacoraDOFDAL.Update(BitacoraDOF);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            return 0;
        }

        public int UpdateResul(CLS_BitacoraDOFInfo BitacoraDOF)
        {
            return clsBitacoraDOFDAL.UpdateResul(BitacoraDOF);
        }

        public int UpdateEnvioCorreo(CLS_BitacoraDOFInfo BitacoraDOF)
        {
            return clsBitacoraDOFDAL.UpdateEnvioCorreo(BitacoraDOF);
        }

        public int GetIdLastBitacora()
        {
            return clsBitacoraDOFDAL.GetIdLastBitacora();
        }

        /// <summary>
        /// Totals of the imported DOF list (TIPO, EDOS, TOTAL_DESCARGADOS, TOTAL_EN_SISTEMA).
        /// </summary>
        public DataTable ResultDOF()
        {
            try
            {
                return clsBitacoraDOFDAL.ResultDOF();
            }
            catch (Exception ex)
            {
                throw new Exception("Existe un error al obtener la consulta de BitacoraDOFBAL " + ex.Message);
            }
        }

        /// <summary>
        /// Obtiene la estructura del Libro BitacoraDOF (cabecera y detalle)
        /// </summary>
        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            List<string> list = new List<string>()
            {
                CLS_BookFieldsBuilder.Header(CLS_BitacoraDOFInfo.FieldNames.FHA_INI, CLS_TemplateDatatypes.Date_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Header(CLS_BitacoraDOFInfo.FieldNames.FHA_FIN, CLS_TemplateDatatypes.Date_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Header(CLS_BitacoraDOFInfo.FieldNames.Evento, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Header(CLS_BitacoraDOFInfo.FieldNames.Articulo, CLS_TemplateDatatypes.Numeric_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Header(CLS_BitacoraDOFInfo.FieldNames.TipoAccion, CLS_TemplateDatatypes.Numeric_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Header(CLS_BitacoraDOFInfo.FieldNames.Estatus, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Header(CLS_BitacoraDOFInfo.FieldNames.Mensaje, CLS_TemplateDatatypes.Text_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Header(CLS_BitacoraDOFInfo.FieldNames.NoControl, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Header(CLS_BitacoraDOFInfo.FieldNames.CorreoEnviado, CLS_TemplateDatatypes.Boolean_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Detail(CLS_BitacoraDOFDETInfo.FieldNames.ArticuloLocal, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Detail(CLS_BitacoraDOFDETInfo.FieldNames.TipoLocal, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Detail(CLS_BitacoraDOFDETInfo.FieldNames.TotalDescargados, CLS_TemplateDatatypes.Numeric_DATATYPE, CLS_TemplateDatatypes.None)
            };
            return CLS_BookFieldsBuilder.BookStructure(AssemblyName, BookName, "Bitácora de descargas DOF 69-B", TemplateVersion, list);
        }
        #endregion
    }
}
