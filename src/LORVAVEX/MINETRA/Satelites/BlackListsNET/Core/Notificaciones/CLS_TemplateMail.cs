using System;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.Notificaciones
{
    /// <summary>
    /// Bodies of the mails this satellite sends. The $…$ marks are replaced by the sender.
    /// </summary>
    public static class CLS_TemplateMail
    {
        #region Plantillas
        /// <summary>
        /// Outcome of a DOF 69-B download ($…_Anterior$) and of a notifications download
        /// ($…_Nuevo$).
        /// </summary>
        public const string NotificacionDOF69B =
            "Cliente: $Cliente$\r\n" +
            "Usuario: $Empleado$\r\n" +
            "\r\n" +
            "Descarga DOF 69-B (bitácora $Id_Anterior$, terminó $FhaFin_Anterior$): $Mensaje_Anterior$\r\n" +
            "$Details_Anterior$\r\n" +
            "Descarga Notificaciones 69-B (bitácora $Id_Nuevo$, terminó $FhaFin_Nuevo$): $Mensaje_Nuevo$\r\n" +
            "$Details_Nuevo$\r\n";
        #endregion
    }
}
