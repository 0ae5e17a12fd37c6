/*
 * Holds the Spanish user-facing texts as const fields, so the compiler copies their values into
 * every assembly that uses them, and callers must be rebuilt to pick up a changed text.
 */
namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.UserResources
{
    /// <summary>
    /// Texts of the concentrated report (CLS_VerificationLNBL.3). Texts with {0} are format strings.
    /// </summary>
    public static class CLS_Messages
    {
        #region Textos
        public const string Inf_Objets_Load_Startingwith_Maessage = "Iniciando la carga de información";
        public const string DashboardInvoice = "Generando el concentrado de comprobantes";
        public const string InvalidOrigin_Companys = "No existe información de la compañía";
        public const string ExportInvoicesEmail_NetConfigurationEmail = "La cuenta de correo de envío no es válida";
        /// <summary>
        /// Has one {0} placeholder, so it needs String.Format with one argument; shown as is, it
        /// displays the literal {0}.
        /// </summary>
        public const string ExportInvoicesEmail_NoEmailTemplate = "No existe la plantilla de correo {0}";
        public const string ExportInvoices_ConfigurationNet = "Configure el servidor SMTP para continuar";
        /// <summary>
        /// Also a one-argument format string, and its {0} comes after the colon.
        /// </summary>
        public const string ExportInvoices_Exception = "Error al exportar los comprobantes: {0}";
        public const string InvoicesList_RecoveringInformacion = "Recuperando la información";
        /// <summary>
        /// Also formatted with one argument, which is placed after the colon.
        /// </summary>
        public const string LoadConcentrado_Divisioin = "Error al cargar el concentrado por división: {0}";
        #endregion
    }
}
