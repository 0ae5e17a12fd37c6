using System;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig
{
    /// <summary>
    /// General settings of the black lists (book ConfiguracionLN): where the downloaded XML
    /// layouts and CSV lists are written, which project database holds the lists (0 = the
    /// system database) and the base address of the tax authority's web services.
    /// </summary>
    public class CLS_ConfiguracionLNInfo
    {
        #region PROPIEDADES
        private int id;
        private string dirDescargaXML;
        private string dirDescargaCSV;
        private int idProject;
        private string urlWebServices;

        public int Id { get => id; set => id = value; }
        public string DirDescargaXML { get => dirDescargaXML; set => dirDescargaXML = value; }
        public string DirDescargaCSV { get => dirDescargaCSV; set => dirDescargaCSV = value; }
        public int IdProject { get => idProject; set => idProject = value; }
        public string UrlWebServices { get => urlWebServices; set => urlWebServices = value; }
        #endregion

        /// <summary>
        /// Campos de la tabla del libro ConfiguracionLN.
        /// </summary>
        public class FieldNames
        {
            public const string Id = "Id";
            public const string DirDescargaXML = "DirDescargaXML";
            public const string DirDescargaCSV = "DirDescargaCSV";
            public const string IdProject = "IdProject";
            public const string UrlWebServices = "UrlWebServices";
        }
    }
}
