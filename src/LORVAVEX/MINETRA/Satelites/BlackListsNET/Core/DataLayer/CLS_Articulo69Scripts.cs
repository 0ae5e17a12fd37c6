using System;
using System.Text;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer
{
    /// <summary>
    /// SQL of the article 69 objects the installer (CHK) creates before any layout is downloaded:
    /// the date-format function and the list procedure CHK_RFCS_LISTA. The @-tokens are replaced
    /// by VerifyDefaultProceduresA69 (@CatalogoClientes, @CatalogoProveedores, @STPFormatoFecha).
    /// </summary>
    public static class CLS_Articulo69Scripts
    {
        #region Metodos
        /// <summary>
        /// Body (after BEGIN) of FUNC_FORMATEDOFECHA(@Date DATE, @AvailabilityText BIT): the date as
        /// dd/MM/yyyy when @AvailabilityText is 1, dd-MM-yyyy otherwise; an empty text for no date.
        /// </summary>
        public static StringBuilder GetFormatDateFunctionBody()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("    DECLARE @Separador NVARCHAR(1)");
            sb.AppendLine("    IF @Date IS NULL RETURN ''");
            sb.AppendLine("    IF @AvailabilityText = 1 SET @Separador = '/' ELSE SET @Separador = '-'");
            sb.AppendLine("    RETURN RIGHT('0' + CAST(DAY(@Date) AS NVARCHAR(2)), 2) + @Separador + RIGHT('0' + CAST(MONTH(@Date) AS NVARCHAR(2)), 2) + @Separador + CAST(YEAR(@Date) AS NVARCHAR(4))");
            sb.AppendLine("END");
            return sb;
        }

        /// <summary>
        /// CHK_RFCS_LISTA: the customers and suppliers with invoiced operations (optionally with
        /// their last invoice in a date range), with their amount and first and last operation
        /// dates, which are checked against the article 69 list.
        /// </summary>
        public static string GetProcedureInsertBookA69CHK()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("IF OBJECT_ID(N'CHK_RFCS_LISTA', 'P') IS NOT NULL DROP PROCEDURE CHK_RFCS_LISTA");
            sb.AppendLine("GO");
            sb.AppendLine("CREATE PROCEDURE CHK_RFCS_LISTA @FechaRangoInicial DATE = NULL, @FechaRangoFinal DATE = NULL");
            sb.AppendLine("AS");
            sb.AppendLine("BEGIN");
            sb.AppendLine("    SET NOCOUNT ON");
            sb.AppendLine("    SELECT DISTINCT UPPER(Art69.RFC) AS RFC, UPPER(Art69.RazonSocial) AS RazonSocial,");
            sb.AppendLine("        CAST(Art69.MontoTotalFacturado AS NVARCHAR(50)) AS MontoOperacionesEfectuadas,");
            sb.AppendLine("        dbo.@STPFormatoFecha(Art69.FechaPrimeraFactura, 0) AS FechaPrimeraOperacionesEfectuadas,");
            sb.AppendLine("        dbo.@STPFormatoFecha(Art69.FechaUltimaFactura, 0) AS FechaUltimaOperacionesEfectuadas");
            sb.AppendLine("    FROM (");
            sb.AppendLine("        SELECT RFC, RazonSocial, MontoTotalFacturado, FechaPrimeraFactura, FechaUltimaFactura FROM @CatalogoClientes");
            sb.AppendLine("        UNION");
            sb.AppendLine("        SELECT RFC, RazonSocial, MontoTotalFacturado, FechaPrimeraFactura, FechaUltimaFactura FROM @CatalogoProveedores");
            sb.AppendLine("    ) AS Art69");
            sb.AppendLine("    WHERE Art69.MontoTotalFacturado > 0");
            sb.AppendLine("    AND Art69.RFC <> 'XAXX010101000'");
            sb.AppendLine("    AND (@FechaRangoInicial IS NULL OR Art69.FechaUltimaFactura BETWEEN @FechaRangoInicial AND @FechaRangoFinal)");
            sb.AppendLine("    --CIA_RFCS_69_GENERAL_ENTIDADES");
            sb.AppendLine("END");
            return sb.ToString();
        }
        #endregion
    }
}
