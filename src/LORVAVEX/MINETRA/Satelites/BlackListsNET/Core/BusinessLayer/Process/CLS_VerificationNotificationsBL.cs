/*
 * Hands each 69-B notifications step to a new business-access object built for that call. Every
 * step except NEWRFC_Not goes through Run or Load from the base class: success sets _result to
 * true, and an exception sets it to false and adds the Spanish message and the exception text to
 * ErrorList. The two validation methods pass the caller's SqlConnection through a local copy that
 * is written back afterwards. The grid loaders pass the connection by value and return the table,
 * or null when the step failed.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Notificaciones;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Verification;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process
{
    /// <summary>
    /// Process-layer access to the taxpayer notifications of article 69-B for CLS_VerificationLNBL:
    /// the verification of CLS_VerificationNotificationsBAL and the grids and new RFCs of
    /// CLS_RFCNotificaciones69BBAL. Every method but NEWRFC reports failure through _result (and ErrorList)
    /// instead of an exception, as the verification steps expect.
    /// </summary>
    public class CLS_VerificationNotificationsBL : CLS_VerificationListBL
    {
        #region Methods
        public void ValidateGeneralNOT69B_ByList(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.VerificationType TipoVerificacion, ref bool _result, ref SqlConnection Connection,
            int IdB, CLS_Enums_Info.SaveInvoiceTotals SaveInvoiceV, CLS_Enums_Info.InvoicesModule InvoiceModule, CLS_Enums_Info.OriginVerification OriginVerification, string ClaveVerificacion)
        {
            // A lambda cannot capture a ref parameter, so the connection goes through this local,
            // which the BAL receives by ref and can reassign.
            SqlConnection connection = Connection;
            Run(() => new CLS_VerificationNotificationsBAL().ValidateGeneralNOT69B_ByList(Origen, TipoVerificacion, ref connection, IdB, SaveInvoiceV, InvoiceModule, OriginVerification, ClaveVerificacion), "Error al validar general de notificaciones.", ref _result);
            // This also runs when the step threw, because Run catches the exception, so the caller
            // gets whatever connection the BAL left in the local.
            Connection = connection;
        }

        public void ValidateIndividualNOT69B(CLS_Enums_Info.OriginType Origen, string RFCs, CLS_Enums_Info.VerificationType TipoVerificacion, ref bool _result, ref SqlConnection Connection,
            int IdB, CLS_Enums_Info.SaveInvoiceTotals SaveInvoiceV, CLS_Enums_Info.InvoicesModule InvoiceModule, CLS_Enums_Info.OriginVerification OriginVerification, string ClaveVerificacion)
        {
            // Same ref-copy pattern as the general validation; the RFCs text is passed to the BAL
            // unchanged.
            SqlConnection connection = Connection;
            Run(() => new CLS_VerificationNotificationsBAL().ValidateIndividualNOT69B(Origen, RFCs, TipoVerificacion, ref connection, IdB, SaveInvoiceV, InvoiceModule, OriginVerification, ClaveVerificacion), "Error al validar individual de notificaciones.", ref _result);
            Connection = connection;
        }

        public DataTable LoadGridNOTGeneralA69B(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, ref bool _result, ref SqlConnection Connection)
        {
            // Copied only so the lambda can use it; the BAL gets it by value, so Connection is
            // never reassigned by the grid loaders.
            SqlConnection connection = Connection;
            // Load returns null on failure, so callers should check _result or test the table for
            // null before binding it.
            return Load(() => new CLS_RFCNotificaciones69BBAL().LoadGridNOTGeneralA69B(Origen, Verificar, connection), "Error al cargar el grid general de notificaciones.", ref _result);
        }

        public DataTable LoadGridNOTGeneralA69BTotal(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, ref bool _result, ref SqlConnection Connection)
        {
            SqlConnection connection = Connection;
            // Same flow as the general grid, but through the BAL's totals query.
            return Load(() => new CLS_RFCNotificaciones69BBAL().LoadGridNOTGeneralA69BTotal(Origen, Verificar, connection), "Error al cargar el grid general por totales de notificaciones.", ref _result);
        }

        public DataTable LoadGridNOTIndividualA69B(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, ref bool _result, ref SqlConnection Connection)
        {
            SqlConnection connection = Connection;
            // Same flow again, through the BAL's individual grid query.
            return Load(() => new CLS_RFCNotificaciones69BBAL().LoadGridNOTIndividualA69B(Origen, Verificar, connection), "Error al cargar el grid individual de notificaciones.", ref _result);
        }

        /// <summary>
        /// The RFCs of the taxpayer notifications list for the origin; exceptions reach the caller.
        /// </summary>
        public DataTable NEWRFC_Not(CLS_Enums_Info.OriginType Origen)
        {
            // ErrorList and any _result flag are left untouched here.
            return new CLS_RFCNotificaciones69BBAL().NEWRFC_Not(Origen);
        }
        #endregion
    }
}
