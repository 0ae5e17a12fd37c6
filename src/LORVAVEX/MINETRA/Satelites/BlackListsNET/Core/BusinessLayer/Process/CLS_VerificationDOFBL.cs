/*
 * Forwards the DOF article 69-B verifications and grid loads to the business-access classes. Each
 * call goes through the inherited Run or Load helper, together with the Spanish message to report
 * if it fails. The caller's ref connection is first copied into a local, because a lambda cannot
 * capture a ref parameter. The validations copy the local back afterwards, while the grid loads
 * leave the caller's reference as it was. A new business-access object is created on every call,
 * so calls share no state.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.DOF;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Verification;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process
{
    /// <summary>
    /// Process-layer access to the DOF publications of article 69-B for CLS_VerificationLNBL:
    /// the verification of CLS_VerificationDOFBAL and the grids and new RFCs of
    /// CLS_RFCDOF69BBAL. Every method but NEWRFC reports failure through _result (and ErrorList)
    /// instead of an exception, as the verification steps expect.
    /// </summary>
    public class CLS_VerificationDOFBL : CLS_VerificationListBL
    {
        #region Methods
        public void ValidateGeneralDOF69B_ByList(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.VerificationType TipoVerificacion, ref bool _result, ref SqlConnection Connection,
            int IdB, CLS_Enums_Info.SaveInvoiceTotals SaveInvoiceV, CLS_Enums_Info.InvoicesModule InvoiceModule, CLS_Enums_Info.OriginVerification OriginVerification, string ClaveVerificacion)
        {
            // Local copy that the lambda can capture, since the ref parameter itself cannot be
            // used inside it.
            SqlConnection connection = Connection;
            Run(() => new CLS_VerificationDOFBAL().ValidateGeneralDOF69B_ByList(Origen, TipoVerificacion, ref connection, IdB, SaveInvoiceV, InvoiceModule, OriginVerification, ClaveVerificacion), "Error al validar general del DOF.", ref _result);
            // Copies back whatever the business-access call left in the local, so the caller keeps
            // any connection it opened or replaced. This line runs after every normal return from
            // Run, including one that set _result to false.
            Connection = connection;
        }

        public void ValidateIndividualDOF69B(CLS_Enums_Info.OriginType Origen, string RFCs, CLS_Enums_Info.VerificationType TipoVerificacion, ref bool _result, ref SqlConnection Connection,
            int IdB, CLS_Enums_Info.SaveInvoiceTotals SaveInvoiceV, CLS_Enums_Info.InvoicesModule InvoiceModule, CLS_Enums_Info.OriginVerification OriginVerification, string ClaveVerificacion)
        {
            SqlConnection connection = Connection;
            Run(() => new CLS_VerificationDOFBAL().ValidateIndividualDOF69B(Origen, RFCs, TipoVerificacion, ref connection, IdB, SaveInvoiceV, InvoiceModule, OriginVerification, ClaveVerificacion), "Error al validar individual del DOF.", ref _result);
            // Same write-back as in the general validation, for the same reason.
            Connection = connection;
        }

        public DataTable LoadGridDOFGeneralA69B(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, ref bool _result, ref SqlConnection Connection)
        {
            // The load takes the connection by value, so nothing is written back and the ref
            // parameter is only read.
            SqlConnection connection = Connection;
            return Load(() => new CLS_RFCDOF69BBAL().LoadGridDOFGeneralA69B(Origen, Verificar, connection), "Error al cargar el grid general del DOF.", ref _result);
        }

        public DataTable LoadGridDOFGeneralA69BTotal(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, ref bool _result, ref SqlConnection Connection)
        {
            SqlConnection connection = Connection;
            // Same pattern as the general grid. Only the business-access method and the error
            // message differ.
            return Load(() => new CLS_RFCDOF69BBAL().LoadGridDOFGeneralA69BTotal(Origen, Verificar, connection), "Error al cargar el grid general por totales del DOF.", ref _result);
        }

        public DataTable LoadGridDOFIndividualA69B(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, ref bool _result, ref SqlConnection Connection)
        {
            SqlConnection connection = Connection;
            return Load(() => new CLS_RFCDOF69BBAL().LoadGridDOFIndividualA69B(Origen, Verificar, connection), "Error al cargar el grid individual del DOF.", ref _result);
        }

        /// <summary>
        /// The RFCs of the DOF publications list for the origin; exceptions reach the caller.
        /// </summary>
        public DataTable NEWRFC_DOF(CLS_Enums_Info.OriginType Origen)
        {
            return new CLS_RFCDOF69BBAL().NEWRFC_DOF(Origen);
        }
        #endregion
    }
}
