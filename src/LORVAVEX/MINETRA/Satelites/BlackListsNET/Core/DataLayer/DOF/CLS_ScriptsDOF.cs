using System;
using System.Text;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.DOF
{
    /// <summary>
    /// SQL of the DOF 69-B objects the installer (CHK) creates before any layout is downloaded.
    /// VerifyDefaultProceduresDOFA69B replaces #XML_HeaderTable (the RFCDOF69B book).
    /// </summary>
    public static class CLS_ScriptsDOF
    {
        #region Metodos
        /// <summary>
        /// GetDifferenceDateDOF: the days from one date to another.
        /// </summary>
        public static StringBuilder DefaultFunctionDefinition()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("CREATE FUNCTION GetDifferenceDateDOF (@FechaInicial DATETIME, @FechaFinal DATETIME)");
            sb.AppendLine("RETURNS INT");
            sb.AppendLine("AS");
            sb.AppendLine("BEGIN");
            sb.AppendLine("    RETURN DATEDIFF(DAY, @FechaInicial, @FechaFinal)");
            sb.AppendLine("END");
            return sb;
        }

        /// <summary>
        /// RFC_DOF_CONSULTA_LAYOUT_GENERAL_A_69_B(@Usuario, @Origen): the DOF 69-B entries of the
        /// origin.
        /// </summary>
        public static string DefaultProcedureDefinitionCheck()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("IF OBJECT_ID(N'RFC_DOF_CONSULTA_LAYOUT_GENERAL_A_69_B', 'P') IS NOT NULL DROP PROCEDURE RFC_DOF_CONSULTA_LAYOUT_GENERAL_A_69_B");
            sb.AppendLine("GO");
            sb.AppendLine("CREATE PROCEDURE RFC_DOF_CONSULTA_LAYOUT_GENERAL_A_69_B @Usuario NVARCHAR(100), @Origen NVARCHAR(100)");
            sb.AppendLine("AS");
            sb.AppendLine("BEGIN");
            sb.AppendLine("    SET NOCOUNT ON");
            sb.AppendLine("    SELECT dof.* FROM #XML_HeaderTable dof WHERE dof.Origen = @Origen");
            sb.AppendLine("END");
            return sb.ToString();
        }
        #endregion
    }
}
