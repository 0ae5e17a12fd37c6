using System;
using System.Text;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Various
{
    /// <summary>
    /// Values of the job entry point (CLS_Execute): the system key and the text of
    /// ParamStartFile.txt, which tells the host's job server how to call each option.
    /// </summary>
    public static class CLS_ConstValues
    {
        #region Constants
        public const string CLAVE_SISTEMA = "MINETRA";
        #endregion

        #region Metodos
        /// <summary>
        /// One line per option: the key, then the parameters that follow it in
        /// "user password OPTION p1 p2 …" (separated by single spaces).
        /// </summary>
        public static string GetTextStart()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("ExtraerArchivoNET");
            sb.AppendLine("CreateReportsONExec <parámetros del reporte>");
            sb.AppendLine("CreateReportsDivisionONExec <parámetros del reporte>");
            sb.AppendLine("velidateProject <división>");
            sb.AppendLine("VerificationEOSWExec <división> <SI|si: enviar correo>");
            sb.AppendLine("VerificationDOFExec <división> <SI|si: enviar correo>");
            sb.AppendLine("VerificationNotExec <división> <SI|si: enviar correo>");
            sb.AppendLine("OptionExecVerificarLN <parámetros de la verificación>");
            sb.AppendLine("OptionExecVerifyRFC <parámetros de la verificación>");
            sb.AppendLine("OptionExecTotalAV <parámetros de la verificación>");
            return sb.ToString();
        }
        #endregion
    }
}
