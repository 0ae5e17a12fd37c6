/*
 * Builds the field layout of the book BitacoraResumenLN, the table where SP_RESUMEN_GENERAL_69B
 * keeps one summary row per supplier or customer RFC. CLS_ResumenGenLNBAL.GetBookStructure
 * delegates here, and its SQL reads and writes these same field names, so the layout and that SQL
 * have to change together.
 */
using System;
using System.Collections.Generic;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones;
using F = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_BitacoraResumenLNInfo.FieldNames;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer
{
    /// <summary>
    /// Book of the summary of the lists each taxpayer appears in (SAT, DOF, notifications).
    /// </summary>
    public class CLS_BitacoraResumenLNBAL
    {
        #region Constants
        /// <summary>
        /// CLS_ResumenGenLNBAL finds the summary table by looking up this name in Book, and throws
        /// "No existe el libro" when no book has it.
        /// </summary>
        public const string BookName = "BitacoraResumenLN";
        public const string TemplateVersion = "1.0.0.0";
        #endregion

        #region Metodos
        /// <summary>
        /// Obtiene la estructura del Libro BitacoraResumenLN
        /// </summary>
        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            // The three Tipo fields get the list's label or '' from the procedure, and SAT, DOF
            // and Notificaciones get 1 or 0; the summary views keep a row when any of the three is
            // 1.
            List<string> list = new List<string>()
            {
                CLS_BookFieldsBuilder.Header(F.RFC, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, "13"),
                CLS_BookFieldsBuilder.Header(F.RazonSocial, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Large),
                CLS_BookFieldsBuilder.Header(F.Origen, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Header(F.TipoSAT, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Header(F.TipoDOF, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Header(F.TipoNotificacion, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Header(F.SAT, CLS_TemplateDatatypes.Boolean_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Header(F.DOF, CLS_TemplateDatatypes.Boolean_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Header(F.Notificaciones, CLS_TemplateDatatypes.Boolean_DATATYPE, CLS_TemplateDatatypes.None)
            };
            // The title "Resumen de Listas Negras" is the book's display name; BookName and
            // TemplateVersion identify the book.
            return CLS_BookFieldsBuilder.BookStructure(AssemblyName, BookName, "Resumen de Listas Negras", TemplateVersion, list);
        }
        #endregion
    }
}
