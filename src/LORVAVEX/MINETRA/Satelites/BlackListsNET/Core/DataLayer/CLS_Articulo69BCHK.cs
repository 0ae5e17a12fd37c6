using System;
using System.Text;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer
{
    /// <summary>
    /// SQL of the article 69-B search the installer (CHK) creates before any layout is
    /// downloaded. VerifyDefaultProceduresA69B replaces $PREDETERMINADA69B (the 69-B list book)
    /// and $Concentrado_Maestro (the company's concentrated RFCs).
    /// </summary>
    public static class CLS_Articulo69BCHK
    {
        #region Metodos
        /// <summary>
        /// SP_BusquedaRFC_SAT69B: the entries of the 69-B list whose RFC is one of the company's.
        /// It takes the parameters of both of its callers (InsertBookA69B and the concentrated
        /// report), all with defaults.
        /// </summary>
        public static string ProcedureInvetigaRFC69BCHK()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("IF OBJECT_ID(N'SP_BusquedaRFC_SAT69B', 'P') IS NOT NULL DROP PROCEDURE SP_BusquedaRFC_SAT69B");
            sb.AppendLine("GO");
            sb.AppendLine("CREATE PROCEDURE SP_BusquedaRFC_SAT69B");
            sb.AppendLine("    @P_NombreArchivo NVARCHAR(200) = NULL, @OrigenDatos INT = 0, @TOTALFACTURAS INT = 0, @MODULO NVARCHAR(50) = NULL,");
            sb.AppendLine("    @Division NVARCHAR(200) = NULL, @DivisionOrigen NVARCHAR(200) = NULL, @Empresa NVARCHAR(200) = NULL, @ConMasDetalles INT = 0");
            sb.AppendLine("AS");
            sb.AppendLine("BEGIN");
            sb.AppendLine("    --$INSERTCONCENTRADO");
            sb.AppendLine("    SET NOCOUNT ON");
            sb.AppendLine("    SELECT L.* FROM $PREDETERMINADA69B L");
            sb.AppendLine("    WHERE L.RFC IN (SELECT C.RFC FROM $Concentrado_Maestro C)");
            sb.AppendLine("END");
            return sb.ToString();
        }
        #endregion
    }
}
