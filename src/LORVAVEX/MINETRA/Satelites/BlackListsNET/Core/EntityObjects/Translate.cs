/*
 * Holds the Spanish texts of new-RFC monitoring and the concentrated mail. These are status words,
 * activity and progress lines, recipient keys and error messages. Some are fragments meant for
 * concatenation or formatting, so their spaces, colons and {0} slots are part of the text.
 */
using System;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects
{
    /// <summary>
    /// Texts of the monitoring of new RFCs and of the concentrated mail (log lines, progress
    /// messages, mail subjects and the errors they raise).
    /// </summary>
    public static class Translate
    {
        #region Estatus
        public const string Success = "Éxito";
        public const string Ongoing = "En proceso";
        /// <summary>
        /// Error, error and Error0 differ in use. Error is the bare word, error is a prefix ending
        /// in ": ", and Error0 is a format that needs one argument.
        /// </summary>
        public const string Error = "Error";
        public const string error = "Error: ";
        public const string Error0 = "Error: {0}";
        public const string Finish = "Terminado";
        #endregion

        #region Actividades
        /// <summary>
        /// Activity names of the search and mail steps.
        /// </summary>
        public const string Search = "Búsqueda de nuevos RFC";
        public const string SearchCompanyBlacklist = "Búsqueda de la empresa en la lista del artículo 69";
        public const string SearchCompanyAlledAndFalseOperation = "Búsqueda de la empresa en la lista de operaciones inexistentes (artículo 69-B)";
        public const string SearchCompanyAlledAndFalseOperationForNotifications = "Búsqueda de la empresa en las notificaciones del artículo 69-B";
        public const string SendEmails = "Envío de correos";
        public const string EmailsSuccessfullySent = "Los correos se enviaron correctamente";
        public const string CompanyInformation = "Información de la empresa";
        public const string SearchSMTPMailServerSettings = "Búsqueda de la configuración del servidor de correo SMTP";
        public const string Monitoring = "Monitoreo";
        public const string BlackListsMonitoring = "Monitoreo de Listas Negras";
        /// <summary>
        /// The leading space lets it be appended directly after another text.
        /// </summary>
        public const string ForMonitoring = " para monitoreo";
        /// <summary>
        /// The trailing space lets the company name follow directly, as in "Nuevos RFC encontrados
        /// para la empresa " plus the name.
        /// </summary>
        public const string New_RFCsFound = "Nuevos RFC encontrados para la empresa ";
        public const string Monitoring_has_started = "El monitoreo ha comenzado";
        public const string The_Search_is_starting = "La búsqueda está comenzando";
        public const string The_Verification_IS_STARTING = "La verificación está comenzando";
        public const string WE_ARE_VERIFYING_THE_RFCS = "Estamos verificando los RFC";
        /// <summary>
        /// Tells the user not to cancel, because stopping midway can leave data incomplete.
        /// </summary>
        public const string WARNING_TO_CANCEL = "Espere a que termine el proceso; cancelarlo puede dejar la información incompleta.";
        public const string LoadingFinish = "La carga terminó";
        public const string VerificationFinish = "La verificación terminó";
        public const string ErrorOccurredClickHereToSeeTheException = "Ocurrió un error, haga clic aquí para ver la excepción";
        #endregion

        #region Destinatarios
        /// <summary>
        /// Module entry of the recipients that get every consolidated mail.
        /// </summary>
        public const string All = "Todos";
        /// <summary>
        /// Business position of the users that monitor the lists.
        /// </summary>
        public const string BussinessPositionMONITORIST = "Monitorista";
        #endregion

        #region Errores
        /// <summary>
        /// Errors raised when SMTP settings are missing or wrong, or the company RFC is unknown.
        /// </summary>
        public const string PleaseConfigureTheSettingsForTheSMTPServerToContinue = "Configure el servidor de correo SMTP para continuar.";
        public const string TheConfigurationOfTheSMTPServerIsNotCorrect = "La configuración del servidor de correo SMTP no es correcta.";
        /// <summary>
        /// {0} takes the template name; string.Format with no argument throws FormatException.
        /// </summary>
        public const string TheTemplateEmailConcentrado0DoesNotExist = "La plantilla de correo del concentrado {0} no existe.";
        public const string ThisRFCCompanyDoesNotExistInTheSystemPleaseVerifyTheInformationToContinue = "El RFC de la empresa no existe en el sistema; verifique la información para continuar.";
        #endregion
    }
}
