namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects
{
    public class CLS_Enums_Info
    {
        /// <summary>
        /// Enumeración que indica si se descarga la lista oficial o modificada.
        /// </summary>
        public enum DownloadType
        {
            /// <summary>
            /// Every value is explicit, and converting from an int depends on them. Add new members
            /// with new numbers instead of renumbering.
            /// </summary>
            Oficial = 0,
            LORVAVEX = 1,
        }

        /// <summary>
        /// Enumeración que indica si la el reporte será detallado o concentrado.
        /// </summary>
        public enum ConcentratedReport
        {
            /// <summary>
            /// The default value, 0, means a report without details.
            /// </summary>
            SinDetalles = 0,
            ConDetalles = 1,
        }

        /// <summary>
        /// Enumeración que indica los tipos de origenes.
        /// </summary>
        public enum OriginType
        {
            Todos = 0,
            Proveedores = 1,
            Clientes = 2,
            Ninguno = 3,
        }

        /// <summary>
        /// Enumeración que indica el tipo de verificación.
        /// </summary>
        public enum VerificationType
        {
            WebService = 0,
            Local = 1,
        }

        /// <summary>
        /// Enumeración que indica el resultado de la descarga.
        /// </summary>
        public enum DownloadEstatus
        {
            OK = 0,
            Error = 1,
        }

        /// <summary>
        /// Enumeración que indica si eliminará el archivo o no.
        /// </summary>
        public enum DeleteFile
        {
            /// <summary>
            /// The zero value here is Eliminar, so an unset DeleteFile means delete.
            /// </summary>
            Eliminar = 0,
            NoELiminar = 1,
        }

        /// <summary>
        /// Enumeración que indica si se guardan los totales de la facturación.
        /// </summary>
        public enum SaveInvoiceTotals
        {
            /// <summary>
            /// Here the zero value is the "no" option, the opposite of DeleteFile, SendForm and
            /// LoadDefault.
            /// </summary>
            NoGuardar = 0,
            Guardar = 1,
        }

        /// <summary>
        /// Enumeración que indica el tipo de envío.
        /// </summary>
        public enum TypeSends
        {
            Grupo = 0,
            Usuario = 1,
            Puesto = 2,
        }

        /// <summary>
        /// Enumeración que indica el tipo de comprobantes fiscales digitales.
        /// </summary>
        public enum eCFDDirection
        {
            Emitidas = 0,
            Recibidas = 1,
        }

        /// <summary>
        /// Enumeración que indica la aplicación del cliente facturación.
        /// </summary>
        public enum InvoicesModule
        {
            /// <summary>
            /// Ambos and Ninguno are separate values, 2 and 3. They are not combinations of flags.
            /// </summary>
            Guardata = 0,
            AuditaNET = 1,
            Ambos = 2,
            Ninguno = 3,
        }

        /// <summary>
        /// Enumeración que indica si manda el formulario o no.
        /// </summary>
        public enum SendForm
        {
            /// <summary>
            /// The zero value, ConFormulario, is the default.
            /// </summary>
            ConFormulario = 0,
            SinFormulario = 1,
        }

        /// <summary>
        /// Enumeración que indica si manda el correo o no.
        /// </summary>
        public enum SendMail
        {
            /// <summary>
            /// The default is NoEnviar, so mail is only sent when Enviar is set explicitly.
            /// </summary>
            NoEnviar = 0,
            Enviar = 1,
        }

        /// <summary>
        /// Enumeración que indica si se enviará o no el total de la facturación.
        /// </summary>
        public enum TotalInvoices
        {
            SinTotalFacturacion = 0,
            ConTotalFacturacion = 1,
        }

        /// <summary>
        /// Enumeración que indica el origen de verificación.
        /// </summary>
        public enum OriginVerification
        {
            SAT = 0,
            Todos = 1,
            Articulo69 = 2,
            Articulo69B = 3,
            OficialesOPublicaciones = 4,
            NotificacionesContribuyentes = 5,
            Individual = 6,
        }

        /// <summary>
        /// Enumeración que indica si cargar o no cargar por default la información.
        /// </summary>
        public enum LoadDefault
        {
            /// <summary>
            /// The default is Cargar.
            /// </summary>
            Cargar = 0,
            NoCargar = 1,
        }

        /// <summary>
        /// Enumeración que ayuda a identificar el origen de verificación.
        /// </summary>
        public enum LoadType
        {
            CargarGridVericacion = 0,
            CargarGrid = 1,
            CargarGridOrdenado = 2,
        }

        /// <summary>
        /// Enumeración que indica el general o individual.
        /// </summary>
        public enum GeneralOrIndividual
        {
            General = 0,
            Individual = 1,
        }

        /// <summary>
        /// Ninguno is 6, so default(ArticleType) is Articulo69, not Ninguno.
        /// </summary>
        public enum ArticleType
        {
            Articulo69 = 0,
            Articulo69B = 1,
            DOF69 = 2,
            DOF69B = 3,
            NOTIFICACIONES69 = 4,
            NOTIFICACIONES69B = 5,
            Ninguno = 6,
            Conceptos = 7,
            Productos = 8,
            DOFGENERAL69B = 9,
        }

        /// <summary>
        /// Step names (StepCustom) the verification history task reports to its screen.
        /// </summary>
        public static class HistorialCloudTask_Step
        {
            public const string StepGARNError = "StepGARNError";
            public const string StepGARNFinal = "StepGARNFinal";
            public const string StepIDHistFinal = "StepIDHistFinal";
            public const string StepDTResults = "StepDTResults";
            public const string StepDTResultsIndividual = "StepDTResultsIndividual";
            public const string StepDTResultsDOF = "StepDTResultsDOF";
            public const string StepDTResultsDOFIndividual = "StepDTResultsDOFIndividual";
            public const string StepDTResultsNot = "StepDTResultsNot";
            public const string StepDTResultsNotInd = "StepDTResultsNotInd";
            public const string StepDTResultReport = "StepDTResultReport";
            public const string StepLastVerification = "StepLastVerification";
            public const string StepDateTimes = "StepDateTimes";
            public const string StepSTFinishIni = "StepSTFinishIni";
            public const string StepSTFinish = "StepSTFinish";
            public const string StepConsultingNotif = "StepConsultingNotif";
            public const string StepBuildingResume = "StepBuildingResume";
        }

        /// <summary>
        /// Extensions of the files the verification exports.
        /// </summary>
        public static class ExtensionFile
        {
            public const string xlsx = ".xlsx";
            public const string zip = ".zip";
        }
    }
}
