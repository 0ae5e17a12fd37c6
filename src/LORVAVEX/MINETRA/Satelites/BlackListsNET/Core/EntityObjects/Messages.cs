/*
 * Holds the constant texts of the 69-B verification against local lists. These are the book names
 * it checks, Spanish progress and history messages, a run-key format and error formats.
 */
using System;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects
{
    /// <summary>
    /// Texts and book names of the verification with the local copies of the lists (69-B, DOF
    /// and notifications): progress messages, history messages and error formats.
    /// </summary>
    public static class Messages
    {
        #region Libros
        /// <summary>
        /// Books checked by ValidateBookArticulos69And69B and ValidateStoreProcedure.
        /// </summary>
        public const string BookAV = "LN.TB_ART_69B_DATOS";
        /// <summary>
        /// The DOF and notification books have the same names as their BookIDLN counterparts below.
        /// Only the 69-B list differs: BookAV uses LN.TB_ART_69B_DATOS and BookIDLNArt69B uses
        /// LN.TB_ART_69B.
        /// </summary>
        public const string BookDOFAV = "LN.TB_ART_RFC_DOF_CABECERA";
        public const string BookNotifAV = "LN.TB_ART_RFC_NOTIFICACIONES";
        /// <summary>
        /// List books checked against their layouts by ValidateBookLN.
        /// </summary>
        public const string BookIDLNArt69B = "LN.TB_ART_69B";
        /// <summary>
        /// Same value as BookDOFAV. Changing only one of them sends the two checks to different
        /// books.
        /// </summary>
        public const string BookIDLNDOFArt69B = "LN.TB_ART_RFC_DOF_CABECERA";
        /// <summary>
        /// Same value as BookNotifAV.
        /// </summary>
        public const string BookIDLNNotifArt69B = "LN.TB_ART_RFC_NOTIFICACIONES";
        #endregion

        #region Progreso
        /// <summary>
        /// Progress texts shown while invoices are checked and results are loaded.
        /// </summary>
        public const string CapturingInvoices = "Verificando comprobantes...";
        public const string LoadingGrid = "Cargando resultados";
        public const string DescargarListaNegraSat = "Descargar lista negra del SAT";
        public const string DescargaCompletada = "Descarga completada";
        public const string InicioVerificacion = "Inicio de la verificación";
        public const string Calculating69BValidations = "Calculando las validaciones del artículo 69-B";
        /// <summary>
        /// The next twelve texts cover four stages: get layout, validate book, validate layout and
        /// validate against list. Each stage has one 69-B, one DOF and one notifications variant,
        /// so a new stage needs all three.
        /// </summary>
        public const string ObteniendoLayoutAV = "Obteniendo el layout del artículo 69-B";
        public const string ObteniendoLayoutDOFAV = "Obteniendo el layout DOF 69-B";
        public const string ObteniendoLayoutNotAV = "Obteniendo el layout de notificaciones 69-B";
        public const string ValidandoLayoutAV = "Validando el libro del artículo 69-B";
        public const string ValidandoLayoutDOFAV = "Validando el libro DOF 69-B";
        public const string ValidandoLayoutNotAV = "Validando el libro de notificaciones 69-B";
        public const string ValidandoLyt = "Validando el layout del artículo 69-B";
        public const string ValidandoLytDOFAV = "Validando el layout DOF 69-B";
        public const string ValidandoLytNotAV = "Validando el layout de notificaciones 69-B";
        public const string ValidatingBaseFILE = "Validando contra la lista del artículo 69-B";
        public const string ValidatingBaseFILEDOF = "Validando contra la lista DOF 69-B";
        public const string ValidatingBaseFILENot = "Validando contra las notificaciones 69-B";
        #endregion

        #region Historial
        /// <summary>
        /// Texts written to the run history.
        /// </summary>
        public const string ArchivoListaNegraSat = "Archivo de lista negra del SAT";
        public const string TerminoDeVerificar = "Terminó de verificar";
        /// <summary>
        /// Key of a verification run: year, month, day, hour, minute, second and millisecond.
        /// </summary>
        public const string FormatoHashVerificacion = "{0:0000}{1:00}{2:00}{3:00}{4:00}{5:00}{6:000}";
        #endregion

        #region Errores
        /// <summary>
        /// Each error format has one {0} slot for the error text. Passing no argument to
        /// string.Format for it throws FormatException.
        /// </summary>
        public const string ErrorWhenToSaveBitacora = "Error al guardar la bitácora: {0}";
        public const string ErrorWhenToDeleteTemporaryTables = "Error al borrar las tablas temporales: {0}";
        public const string ErrorWhenToCalculateTotalsVerify = "Error al calcular los totales de la verificación: {0}";
        /// <summary>
        /// DOF counterpart of the totals error above.
        /// </summary>
        public const string ErrorWhenToCalculateTotalsVerifyDOF = "Error al calcular los totales de la verificación DOF: {0}";
        #endregion
    }
}
