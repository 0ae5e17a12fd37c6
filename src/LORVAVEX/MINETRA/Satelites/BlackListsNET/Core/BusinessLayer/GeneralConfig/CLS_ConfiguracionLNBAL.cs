using System;
using System.Collections.Generic;
using System.IO;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig
{
    /// <summary>
    /// Business rules of the general settings (book ConfiguracionLN).
    /// </summary>
    public class CLS_ConfiguracionLNBAL
    {
        #region Constants
        public const string BookName = CLS_ConfiguracionLNDAL.BookName;
        public const string TemplateVersion = "1.0.0.0";
        #endregion

        #region Variables
        private CLS_ConfiguracionLNDAL clsConfiguracionLNDAL = new CLS_ConfiguracionLNDAL();
        #endregion

        #region Properties
        public string ConnectionString
        {
            get { return clsConfiguracionLNDAL.ConnectionString; }
            set { clsConfiguracionLNDAL.ConnectionString = value; }
        }
        #endregion

        #region Metodos
        /// <summary>
        /// Returns the saved settings, or null when none are saved yet.
        /// </summary>
        public CLS_ConfiguracionLNInfo GetGeneralConfigInfo()
        {
            try
            {
                return clsConfiguracionLNDAL.GetEntityObject();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Saves the settings edited on the configuration screen: inserts them when none are
        /// saved yet, otherwise overwrites the folders, project and web-service address of the
        /// saved row (whatever Id the caller's object carries). Throws when the book is missing
        /// and nothing was saved.
        /// </summary>
        public void SaveGeneralConfigInfo(CLS_ConfiguracionLNInfo info)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            CLS_ConfiguracionLNInfo saved = clsConfiguracionLNDAL.GetEntityObject();
            if (saved == null)
            {
                info.Id = clsConfiguracionLNDAL.Insert(info);
                if (info.Id == 0)
                {
                    throw new Exception("Error al guardar los parametros generales del módulo BlackListsNET: no existe el libro " + CLS_ConfiguracionLNDAL.BookName);
                }
            }
            else
            {
                info.Id = saved.Id;
                clsConfiguracionLNDAL.Update(info);
            }
        }

        /// <summary>
        /// Saves the default settings when none exist: the download folders under the common
        /// application data folder (ending in a separator, as the callers append file names to
        /// them), the system database (IdProject 0) and the web services of the host's settings
        /// (UrlWebServices).
        /// </summary>
        public void InsertDefaultConfig()
        {
            if (clsConfiguracionLNDAL.GetEntityObject() == null)
            {
                string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BlackListsNET");
                CLS_ConfiguracionLNInfo info = new CLS_ConfiguracionLNInfo
                {
                    DirDescargaXML = Path.Combine(root, "XML") + Path.DirectorySeparatorChar,
                    DirDescargaCSV = Path.Combine(root, "CSV") + Path.DirectorySeparatorChar,
                    IdProject = 0,
                    UrlWebServices = LORVAVEX.PROCNASA.GLOBAL.CONFIG?.UrlWebServices
                };
                clsConfiguracionLNDAL.Insert(info);
            }
        }

        /// <summary>
        /// Obtiene la estructura del Libro ConfiguracionLN
        /// </summary>
        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            List<string> list = new List<string>()
            {
                CLS_BookFieldsBuilder.Header(CLS_ConfiguracionLNInfo.FieldNames.DirDescargaXML, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Large),
                CLS_BookFieldsBuilder.Header(CLS_ConfiguracionLNInfo.FieldNames.DirDescargaCSV, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Large),
                CLS_BookFieldsBuilder.Header(CLS_ConfiguracionLNInfo.FieldNames.IdProject, CLS_TemplateDatatypes.Numeric_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Header(CLS_ConfiguracionLNInfo.FieldNames.UrlWebServices, CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Large)
            };
            return CLS_BookFieldsBuilder.BookStructure(AssemblyName, BookName, "Configuración Listas Negras", TemplateVersion, list);
        }
        #endregion
    }
}
