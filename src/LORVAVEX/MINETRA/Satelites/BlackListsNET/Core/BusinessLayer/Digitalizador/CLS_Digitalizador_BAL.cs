/*
 * Wraps one CLS_Digitalizador_DAL and forwards each call to it, so the connection string set
 * through ConnectionString is the one every query uses and should be set before the first call.
 * GetEntityObject is the only method that changes the DAL's result: a document whose Id is not
 * above zero comes back as null. GetBookStructure builds the fixed field list of the
 * digitized-documents book as header entries and hands it to CLS_BookFieldsBuilder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Digitalizador;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Digitalizador;
using static LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Digitalizador
{
    /// <summary>
    /// Business rules of the digitized documents (book Digitalizador_Articulo69). The calls go to
    /// the DAL instance held here.
    /// </summary>
    public class CLS_Digitalizador_BAL
    {
        #region Constants
        /// <summary>
        /// Taken from the DAL's constant so the structure built here and the DAL's queries name the
        /// same book.
        /// </summary>
        public const string BookName = CLS_Digitalizador_DAL.BookName;
        public const string TemplateVersion = "1.0.0.0";
        #endregion

        #region Variables
        /// <summary>
        /// Each BAL instance owns its own DAL, and the connection string state lives in that DAL,
        /// not here.
        /// </summary>
        private CLS_Digitalizador_DAL clsDigitalizadorDAL = new CLS_Digitalizador_DAL();
        #endregion

        #region Properties
        /// <summary>
        /// Reads and writes the DAL's connection string directly; nothing is cached in this class.
        /// </summary>
        public string ConnectionString
        {
            get { return clsDigitalizadorDAL.ConnectionString; }
            set { clsDigitalizadorDAL.ConnectionString = value; }
        }
        #endregion

        #region Metodos
        /// <summary>
        /// Returns the document, or null when it does not exist.
        /// </summary>
        public CLS_Digitalizador_Info GetEntityObject(int Id)
        {
            // The DAL's answer is not trusted as a found document on its own: an object without a
            // positive Id is also treated as missing.
            CLS_Digitalizador_Info info = clsDigitalizadorDAL.GetEntityObject(Id);
            // For example, an info with Id 0 returns null here, the same as a null from the DAL.
            if (info != null && info.Id > 0)
            {
                return info;
            }
            return null;
        }

        public int Delete(int Id)
        {
            // The DAL's int result is passed back unchanged.
            return clsDigitalizadorDAL.Delete(Id);
        }

        /// <summary>
        /// Documents attached to the RFC in the given book and document, for the article.
        /// </summary>
        public DataTable GetDocumentosDigitalizados(string RFC, int BookId, int DocId, ArticleType TipoArticulo)
        {
            // The RFC, book id, document id and article type all go to the DAL as filters; no
            // checks are made here.
            return clsDigitalizadorDAL.GetDocumentosDigitalizados(RFC, BookId, DocId, TipoArticulo);
        }

        /// <summary>
        /// Content of the attached file.
        /// </summary>
        public byte[] GetDocumentFileFromDb(int FileDataId)
        {
            // Returns the stored bytes as the DAL gives them, with no conversion.
            return clsDigitalizadorDAL.GetDocumentFileFromDb(FileDataId);
        }

        /// <summary>
        /// Widens the description and DetalleFull columns of the book's table.
        /// </summary>
        public int AlterBook()
        {
            // The widening itself is done by the DAL; its int result is returned unchanged.
            return clsDigitalizadorDAL.AlterBook();
        }

        /// <summary>
        /// Obtiene la estructura del Libro Digitalizador_Articulo69
        /// </summary>
        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            // The order of these entries sets each field's place on the form: the first at Y 25
            // and TabIndex 5, each next one 20 lower and 5 later.
            List<string> list = new List<string>()
            {
                CLS_BookFieldsBuilder.Header("Digitalizador_Descripcion", CLS_TemplateDatatypes.Text_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Header("Digitalizador_TituloDoc", CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Large),
                CLS_BookFieldsBuilder.Header("Digitalizador_FileDataId", CLS_TemplateDatatypes.Numeric_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Header("Digitalizador_SizeDoc", CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Header("Digitalizador_RFC", CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Header("Digitalizador_TipoArticulo", CLS_TemplateDatatypes.Numeric_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Header("Digitalizador_Observaciones", CLS_TemplateDatatypes.Text_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Header("Digitalizador_DocId", CLS_TemplateDatatypes.Numeric_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Header("Digitalizador_BookId", CLS_TemplateDatatypes.Numeric_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Header("Digitalizador_FileName", CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Large),
                CLS_BookFieldsBuilder.Header("Digitalizador_FileType", CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Header("DetalleFull", CLS_TemplateDatatypes.Text_DATATYPE, CLS_TemplateDatatypes.None)
            };
            // The book's description is fixed text here, while the template's description will be
            // the book name.
            return CLS_BookFieldsBuilder.BookStructure(AssemblyName, BookName, "Documentos digitalizados", TemplateVersion, list);
        }
        #endregion
    }
}
