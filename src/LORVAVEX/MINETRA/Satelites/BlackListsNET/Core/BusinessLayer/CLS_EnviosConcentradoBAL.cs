/*
 * Looks up the mail recipients configured for a send type, a user, group or position, and a
 * module, and describes the four-field book EnviosConcentrado that stores them. Each instance owns
 * one data-layer object: ConnectionString only forwards to it, so whatever is set there is the
 * connection GetEntityObject queries through.
 */
using System;
using System.Collections.Generic;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using F = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_EnviosConcentradoInfo.FieldNames;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer
{
    /// <summary>
    /// Business rules of the consolidated-mail recipients (book EnviosConcentrado). Type holds the
    /// name of a CLS_Enums_Info.TypeSends value.
    /// </summary>
    public class CLS_EnviosConcentradoBAL
    {
        #region Constants
        /// <summary>
        /// Taken from the data layer, so the book that GetBookStructure builds and the book the
        /// queries read always share one name.
        /// </summary>
        public const string BookName = CLS_EnviosConcentradoDAL.BookName;
        public const string TemplateVersion = "1.0.0.0";
        #endregion

        #region Variables
        /// <summary>
        /// Created together with the instance and never replaced, so a connection string set
        /// through the property stays with it.
        /// </summary>
        private CLS_EnviosConcentradoDAL clsEnviosConcentradoDAL = new CLS_EnviosConcentradoDAL();
        #endregion

        #region Properties
        /// <summary>
        /// Has no storage of its own; reading returns the value the data layer holds at that
        /// moment.
        /// </summary>
        public string ConnectionString
        {
            get { return clsEnviosConcentradoDAL.ConnectionString; }
            set { clsEnviosConcentradoDAL.ConnectionString = value; }
        }
        #endregion

        #region Metodos
        /// <summary>
        /// The recipients configured for the group, user or position of the module; null when
        /// there are none.
        /// </summary>
        public CLS_EnviosConcentradoInfo GetEntityObject(CLS_Enums_Info.TypeSends Type, string UserOrGroupOrJob, string ModuleOrSatelite)
        {
            // The enum is passed as its member name, the same text the Type field stores; the
            // lookup gives null when nothing matches.
            return clsEnviosConcentradoDAL.GetEntityObject(Type.ToString(), UserOrGroupOrJob, ModuleOrSatelite);
        }

        /// <summary>
        /// Obtiene la estructura del Libro EnviosConcentrado
        /// </summary>
        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            // Type and ModuleOrSatelite take the default text length, UserOrGroupOrJob the medium
            // one and Email the large one.
            List<string> list = new List<string>()
            {
                CLS_BookFieldsBuilder.Header(F.Type, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Header(F.ModuleOrSatelite, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Default),
                CLS_BookFieldsBuilder.Header(F.UserOrGroupOrJob, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Medium),
                CLS_BookFieldsBuilder.Header(F.Email, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Large)
            };
            // "Envíos de concentrado" is the book's display title.
            return CLS_BookFieldsBuilder.BookStructure(AssemblyName, BookName, "Envíos de concentrado", TemplateVersion, list);
        }
        #endregion
    }
}
