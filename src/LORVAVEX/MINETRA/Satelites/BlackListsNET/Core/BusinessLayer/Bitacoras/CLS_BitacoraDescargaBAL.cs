/*
 * Shared business layer for the 69-B download logs. A subclass passes its book name and
 * description, and each call goes to one TDAL instance created with the object. Get and Save read
 * the entry's Id through the DAL's static IdOf to decide whether an entry exists or must be
 * inserted, and they rethrow failures as plain exceptions that carry only the message.
 * GetBookStructure lists the log's header and detail fields as text lines and hands them, with the
 * book name and TemplateVersion, to CLS_BookFieldsBuilder. ConnectionString reads and writes the
 * DAL's own property, so setting it here sets it for every later call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Bitacoras;
using H = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Bitacoras.CLS_BitacoraDOFInfo.FieldNames;
using D = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Bitacoras.CLS_BitacoraDOFDETInfo.FieldNames;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Bitacoras
{
    /// <summary>
    /// Business rules of a 69-B list download log (DOF or notifications), kept by TDAL.
    /// </summary>
    public abstract class CLS_BitacoraDescargaBAL<TDAL, TInfo, TDet>
        where TDAL : CLS_BitacoraDescargaDAL<TInfo, TDet>, new()
        where TInfo : class, new()
        where TDet : new()
    {
        #region Constants
        /// <summary>
        /// The version given to the template that GetBookStructure builds.
        /// </summary>
        public const string TemplateVersion = "1.0.0.0";
        #endregion

        #region Variables
        /// <summary>
        /// One DAL per business object, shared by all methods along with its connection string.
        /// </summary>
        private readonly TDAL dal = new TDAL();
        private readonly string m_BookName;
        private readonly string m_Description;
        #endregion

        #region Properties
        public string ConnectionString
        {
            get { return dal.ConnectionString; }
            set { dal.ConnectionString = value; }
        }
        #endregion

        #region Metodos
        /// <summary>
        /// BookName is the log's book, Description the book's description.
        /// </summary>
        protected CLS_BitacoraDescargaBAL(string BookName, string Description)
        {
            m_BookName = BookName;
            m_Description = Description;
        }

        /// <summary>
        /// Returns the log entry, or null when it does not exist.
        /// </summary>
        public TInfo GetEntityObject(int Id)
        {
            try
            {
                TInfo info = dal.GetEntityObject(Id);
                // A returned object whose Id is 0 or negative counts as not found, so the method
                // returns null for it as well as for a null read.
                if (info != null && CLS_BitacoraDescargaDAL<TInfo, TDet>.IdOf(info) > 0)
                {
                    return info;
                }
                return null;
            }
            catch (Exception ex)
            {
                // The new exception keeps the message text only; the original exception type and
                // stack trace are not carried over.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// An Id of 0 inserts a new entry and returns its Id; any other Id updates the entry.
        /// </summary>
        public int Save(TInfo Bitacora)
        {
            try
            {
                if (Bitacora != null)
                {
                    // An Id of 0 sends the entry to Insert, and its return value is the new Id.
                    // Any other Id, negative included, goes to Update: for example, Id 7 is
                    // updated and Update's result is returned.
                    if (CLS_BitacoraDescargaDAL<TInfo, TDet>.IdOf(Bitacora) == 0)
                    {
                        return dal.Insert(Bitacora);
                    }
                    else
                    {
                        return dal.Update(Bitacora);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            // Reached only when Bitacora is null, so 0 here means nothing was saved.
            return 0;
        }

        /// <summary>
        /// This method and the two after it call the DAL directly, with no null check and no
        /// exception wrapping, unlike Save.
        /// </summary>
        public int UpdateResul(TInfo Bitacora)
        {
            return dal.UpdateResul(Bitacora);
        }

        public int UpdateEnvioCorreo(TInfo Bitacora)
        {
            return dal.UpdateEnvioCorreo(Bitacora);
        }

        public int GetIdLastBitacora()
        {
            return dal.GetIdLastBitacora();
        }

        /// <summary>
        /// Totals of the imported list (TIPO, EDOS, TOTAL_DESCARGADOS, TOTAL_EN_SISTEMA); Name
        /// tells the log in the error message.
        /// </summary>
        protected DataTable ResultList(string Name)
        {
            try
            {
                return dal.ResultList();
            }
            catch (Exception ex)
            {
                // The message joins the log's name and the DAL's message, e.g. "Existe un error al
                // obtener la consulta de BitacoraDOFBAL " followed by the original text.
                throw new Exception("Existe un error al obtener la consulta de " + Name + " " + ex.Message);
            }
        }

        /// <summary>
        /// Obtiene la estructura del Libro (cabecera y detalle)
        /// </summary>
        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            // Nine header fields come from Header and three detail fields from Detail. Lengths are
            // numeric text: None ("0") for dates, numbers, memo text and booleans, and
            // Length_Default ("50") for alphanumeric fields.
            List<string> list = new List<string>()
            {
                CLS_BookFieldsBuilder.Header(H.FHA_INI, CLS_TemplateDatatypes.Date_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Header(H.FHA_FIN, CLS_TemplateDatatypes.Date_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Header(H.Evento, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Header(H.Articulo, CLS_TemplateDatatypes.Numeric_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Header(H.TipoAccion, CLS_TemplateDatatypes.Numeric_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Header(H.Estatus, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Header(H.Mensaje, CLS_TemplateDatatypes.Text_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Header(H.NoControl, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Header(H.CorreoEnviado, CLS_TemplateDatatypes.Boolean_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Detail(D.ArticuloLocal, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Detail(D.TipoLocal, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Detail(D.TotalDescargados, CLS_TemplateDatatypes.Numeric_DATATYPE, CLS_TemplateDatatypes.None)
            };
            // The book name and description come from the subclass's constructor; AssemblyName is
            // passed through unchanged.
            return CLS_BookFieldsBuilder.BookStructure(AssemblyName, m_BookName, m_Description, TemplateVersion, list);
        }
        #endregion
    }
}
