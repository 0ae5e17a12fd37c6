using System;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig
{
    /// <summary>
    /// Tables and columns of the downloaded template structure (TemplateStructure.xml) that the
    /// article 69 book takes its dynamic fields from.
    /// </summary>
    public static class CLS_LayoutInternalReportBAL
    {
        #region Tablas
        public static class ReportTables
        {
            /// <summary>
            /// One row per field of the taxpayer's general data.
            /// </summary>
            public const string TableDatosGenerales = "DatosGenerales";
            /// <summary>
            /// The structure's version (first row).
            /// </summary>
            public const string TableVersionStructure = "VersionStructure";
        }
        #endregion

        #region Columnas
        public static class ReportTemplateFields
        {
            public const string Name = "Name";
            public const string Datatype = "Datatype";
            public const string ReportFieldName = "ReportFieldName";
            public const string Version = "Version";
        }
        #endregion
    }
}
