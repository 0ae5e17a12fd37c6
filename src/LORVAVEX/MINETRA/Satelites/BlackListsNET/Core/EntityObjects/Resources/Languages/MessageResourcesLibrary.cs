/*
 * Holds the Spanish texts of the concentrated report logged by division, plus the literals it uses
 * to build names and filters.
 */
namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Resources.Languages
{
    /// <summary>
    /// Texts of the concentrated log by division (CLS_VerificationLNBL.4). EmpresasDefaultTodasEmpresas is
    /// the row filter that keeps every company (an empty filter).
    /// </summary>
    public static class MessageResourcesLibrary
    {
        #region Textos
        public const string MasterDescripcion = "Reporte concentrado";
        /// <summary>
        /// Same text as CLS_Constants.Gral.ENDPROCESS_LABEL.
        /// </summary>
        public const string MensajeFinish = "Proceso terminado";
        /// <summary>
        /// An empty string means no row filter, so every company is kept.
        /// </summary>
        public const string EmpresasDefaultTodasEmpresas = "";
        public const string LayoutReportes = "Generando los reportes";
        public const string OnNoDatosInformacion = "No existe información de la compañía";
        public const string BitacoraConcentrado = "Registrando la bitácora del concentrado";
        public const string ConcentradoArticulo69 = "Concentrado Artículo 69";
        public const string ConcentradoArticulo69B = "Concentrado Artículo 69-B";
        public const string DetallesBuscadoPorEmpresa = "Buscando detalles por empresa";
        public const string EmpresasDefault = "Obteniendo las empresas";
        /// <summary>
        /// Shown in place of a missing company name.
        /// </summary>
        public const string EmpresasDefaultSinNombre = "Sin nombre";
        /// <summary>
        /// {0} takes the error raised by the company's own database.
        /// </summary>
        public const string ErrorBDExterna = "Error en la base de datos de la empresa: {0}";
        /// <summary>
        /// Begins with an underscore, so it reads as a suffix joined to another name.
        /// </summary>
        public const string TablaCalificadorEmpresa = "_Calificador";
        /// <summary>
        /// The surrounding spaces are part of the divider, so joining "A" and "B" gives "A - B".
        /// </summary>
        public const string TablesDivisor = " - ";
        #endregion
    }
}
