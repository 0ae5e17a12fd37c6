/*
 * Business layer over the download-log book: each instance owns one DAL object and forwards its
 * connection string to it. Reads and writes pass through that DAL, with empty results filtered out
 * on read and insert or update chosen on save. GetBookStructure builds the book's field
 * definitions without touching the DAL, naming the book by the DAL's own constant so both layers
 * refer to the same book.
 */
using System;
using System.Collections.Generic;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig
{
    /// <summary>
    /// Business rules of the download log (book BitacoraControl_LN). The calls go to the DAL
    /// instance held here.
    /// </summary>
    public class CLS_BitacoraControl_LN_BAL
    {
        #region Constants
        /// <summary>
        /// Bound at compile time to the DAL's constant, so the structure built in GetBookStructure
        /// and the DAL's reads and writes name the same book.
        /// </summary>
        public const string BookName = CLS_BitacoraControl_LN_DAL.BookName;
        /// <summary>
        /// Passed to BookStructure as the template version of the structure built below.
        /// </summary>
        public const string TemplateVersion = "1.0.0.0";
        #endregion

        #region Variables
        /// <summary>
        /// Created with the BAL and never replaced, so every method of one instance goes through
        /// the same DAL object and its connection string.
        /// </summary>
        private CLS_BitacoraControl_LN_DAL clsBitacoraControl_LN_DAL = new CLS_BitacoraControl_LN_DAL();
        #endregion

        #region Properties
        /// <summary>
        /// Holds no value of its own: reading and writing go straight to the DAL's property, so it
        /// always reflects whatever was last set on that DAL.
        /// </summary>
        public string ConnectionString
        {
            get { return clsBitacoraControl_LN_DAL.ConnectionString; }
            set { clsBitacoraControl_LN_DAL.ConnectionString = value; }
        }
        #endregion

        #region Metodos
        /// <summary>
        /// Returns the log entry, or null when it does not exist.
        /// </summary>
        public CLS_BitacoraControl_LN_Info GetEntityObject(int Id)
        {
            try
            {
                CLS_BitacoraControl_LN_Info info = clsBitacoraControl_LN_DAL.GetEntityObject(Id);
                // An object whose Id is 0 or negative counts as no object, e.g. a DAL result
                // carrying Id 0 reaches the caller as null.
                if (info != null && info.Id > 0)
                {
                    return info;
                }
                return null;
            }
            catch (Exception ex)
            {
                // Only the message is carried over: callers receive a plain Exception, without the
                // DAL's exception type or an inner exception.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// An Id of 0 inserts a new entry and returns its Id; any other Id updates the entry.
        /// </summary>
        public int Save(CLS_BitacoraControl_LN_Info BitacoraControl_LN)
        {
            try
            {
                // A null argument skips both branches and falls through to return 0.
                if (BitacoraControl_LN != null)
                {
                    if (BitacoraControl_LN.Id == 0)
                    {
                        return clsBitacoraControl_LN_DAL.Insert(BitacoraControl_LN);
                    }
                    else
                    {
                        // Negative Ids also land here, since only exactly 0 selects the insert;
                        // the result is whatever Update returns.
                        return clsBitacoraControl_LN_DAL.Update(BitacoraControl_LN);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            // Reached only for a null argument, since both branches above return.
            return 0;
        }

        /// <summary>
        /// Stores the outcome of a run (end time, status, message, change dates and details).
        /// </summary>
        public int UpdateResul(CLS_BitacoraControl_LN_Info BitacoraControl_LN)
        {
            // Unlike GetEntityObject and Save, no try/catch wraps this call, so DAL exceptions
            // reach the caller with their own type.
            return clsBitacoraControl_LN_DAL.UpdateResul(BitacoraControl_LN);
        }

        public int UpdateEnvioCorreo(CLS_BitacoraControl_LN_Info BitacoraControl_LN)
        {
            return clsBitacoraControl_LN_DAL.UpdateEnvioCorreo(BitacoraControl_LN);
        }

        public int GetIdLastBitacora()
        {
            return clsBitacoraControl_LN_DAL.GetIdLastBitacora();
        }

        /// <summary>
        /// Obtiene la estructura del Libro BitacoraControl_LN (cabecera y detalle)
        /// </summary>
        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            // The first thirteen entries are header fields named by the entity's FieldNames; the
            // last six are detail fields named by literal strings. The four change dates are
            // declared alphanumeric, not as dates.
            List<string> list = new List<string>()
            {
                CLS_BookFieldsBuilder.Header(CLS_BitacoraControl_LN_Info.FieldNames.FHA_INICIO, CLS_TemplateDatatypes.Date_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Header(CLS_BitacoraControl_LN_Info.FieldNames.FHA_FIN, CLS_TemplateDatatypes.Date_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Header(CLS_BitacoraControl_LN_Info.FieldNames.Evento, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Header(CLS_BitacoraControl_LN_Info.FieldNames.Articulo, CLS_TemplateDatatypes.Numeric_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Header(CLS_BitacoraControl_LN_Info.FieldNames.TipoAccion, CLS_TemplateDatatypes.Numeric_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Header(CLS_BitacoraControl_LN_Info.FieldNames.Estatus, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Header(CLS_BitacoraControl_LN_Info.FieldNames.Mensaje, CLS_TemplateDatatypes.Text_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Header(CLS_BitacoraControl_LN_Info.FieldNames.NoControl, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Header(CLS_BitacoraControl_LN_Info.FieldNames.CorreoEnviado, CLS_TemplateDatatypes.Boolean_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Header(CLS_BitacoraControl_LN_Info.FieldNames.FHA_CAMBIO_SAT_69, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Header(CLS_BitacoraControl_LN_Info.FieldNames.FHA_CAMBIO_DOC_69, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Header(CLS_BitacoraControl_LN_Info.FieldNames.FHA_CAMBIO_SAT_69B, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Header(CLS_BitacoraControl_LN_Info.FieldNames.FHA_CAMBIO_DOC_69B, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Detail("NoControlLocal", CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Detail("ArticuloLocal", CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Detail("TipoLocal", CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Detail("TOT_DescargadosLocal", CLS_TemplateDatatypes.Numeric_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Detail("TOT_EliminadosLocal", CLS_TemplateDatatypes.Numeric_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Detail("GranTotalLocal", CLS_TemplateDatatypes.Numeric_DATATYPE, CLS_TemplateDatatypes.None)
            };
            // The list goes in the order built above, together with the caller's assembly name,
            // the book name, its display description and TemplateVersion.
            return CLS_BookFieldsBuilder.BookStructure(AssemblyName, BookName, "Bitácora de descargas de Listas Negras", TemplateVersion, list);
        }
        #endregion
    }
}
