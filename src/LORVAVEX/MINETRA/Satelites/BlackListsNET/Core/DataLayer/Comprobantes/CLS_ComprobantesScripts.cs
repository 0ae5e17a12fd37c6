using System;
using System.Text;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Comprobantes
{
    /// <summary>
    /// SQL of the reports of the concentrated verification by division: the taxpayers found
    /// (table CONSOLIDADO) and their invoices (table FACTURASCONSOLIDADO), both written by the
    /// concentrated report of CLS_VerificationLNBL and joined by RFC.
    /// </summary>
    public class CLS_ComprobantesScripts
    {
        #region Constants
        private const string TablaConsolidado = "CONSOLIDADO";
        private const string TablaFacturasConsolidado = "FACTURASCONSOLIDADO";
        #endregion

        #region Metodos
        public string GetScriptsConcentratedHeader()
        {
            return "SELECT C.* FROM " + TablaConsolidado + " C ORDER BY C.RFC";
        }

        public string GetScriptsConcentratedDetails()
        {
            return "SELECT F.* FROM " + TablaFacturasConsolidado + " F ORDER BY F.RFC";
        }

        /// <summary>
        /// Each taxpayer with each of its invoices; a taxpayer without invoices appears once.
        /// </summary>
        public string GetScriptsConcentratedHeaderAndDetails()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("SELECT C.*, F.*");
            sb.AppendLine("FROM " + TablaConsolidado + " C");
            sb.AppendLine("LEFT JOIN " + TablaFacturasConsolidado + " F ON F.RFC = C.RFC");
            sb.AppendLine("ORDER BY C.RFC");
            return sb.ToString();
        }
        #endregion
    }
}
