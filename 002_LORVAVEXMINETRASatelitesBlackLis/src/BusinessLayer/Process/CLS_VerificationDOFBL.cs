using System;
using System.Collections.Generic;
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
    public class CLS_VerificationDOFBL
    {
        #region Properties
        private List<string> errorList = new List<string>();
        public List<string> ErrorList { get => errorList; set => errorList = value; }
        #endregion

        #region Methods
        private void AddError(string _error, ref bool _result)
        {
            _result = false;
            ErrorList.Add(_error);
        }

        public void ValidateGeneralDOF69B_ByList(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.VerificationType TipoVerificacion, ref bool _result, ref SqlConnection Connection,
            int IdB, CLS_Enums_Info.SaveInvoiceTotals SaveInvoiceV, CLS_Enums_Info.InvoicesModule InvoiceModule, CLS_Enums_Info.OriginVerification OriginVerification, string ClaveVerificacion)
        {
            try
            {
                new CLS_VerificationDOFBAL().ValidateGeneralDOF69B_ByList(Origen, TipoVerificacion, ref Connection, IdB, SaveInvoiceV, InvoiceModule, OriginVerification, ClaveVerificacion);
                _result = true;
            }
            catch (Exception e)
            {
                AddError(String.Format("Error al validar general del DOF.\r\n{0}", e.Message), ref _result);
            }
        }

        public void ValidateIndividualDOF69B(CLS_Enums_Info.OriginType Origen, string RFCs, CLS_Enums_Info.VerificationType TipoVerificacion, ref bool _result, ref SqlConnection Connection,
            int IdB, CLS_Enums_Info.SaveInvoiceTotals SaveInvoiceV, CLS_Enums_Info.InvoicesModule InvoiceModule, CLS_Enums_Info.OriginVerification OriginVerification, string ClaveVerificacion)
        {
            try
            {
                new CLS_VerificationDOFBAL().ValidateIndividualDOF69B(Origen, RFCs, TipoVerificacion, ref Connection, IdB, SaveInvoiceV, InvoiceModule, OriginVerification, ClaveVerificacion);
                _result = true;
            }
            catch (Exception e)
            {
                AddError(String.Format("Error al validar individual del DOF.\r\n{0}", e.Message), ref _result);
            }
        }

        public DataTable LoadGridDOFGeneralA69B(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, ref bool _result, ref SqlConnection Connection)
        {
            try
            {
                DataTable DtGrid = new CLS_RFCDOF69BBAL().LoadGridDOFGeneralA69B(Origen, Verificar, Connection);
                _result = true;
                return DtGrid;
            }
            catch (Exception e)
            {
                AddError(String.Format("Error al cargar el grid general del DOF.\r\n{0}", e.Message), ref _result);
                return null;
            }
        }

        public DataTable LoadGridDOFGeneralA69BTotal(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, ref bool _result, ref SqlConnection Connection)
        {
            try
            {
                DataTable DtGrid = new CLS_RFCDOF69BBAL().LoadGridDOFGeneralA69BTotal(Origen, Verificar, Connection);
                _result = true;
                return DtGrid;
            }
            catch (Exception e)
            {
                AddError(String.Format("Error al cargar el grid general por totales del DOF.\r\n{0}", e.Message), ref _result);
                return null;
            }
        }

        public DataTable LoadGridDOFIndividualA69B(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.LoadType Verificar, ref bool _result, ref SqlConnection Connection)
        {
            try
            {
                DataTable DtGrid = new CLS_RFCDOF69BBAL().LoadGridDOFIndividualA69B(Origen, Verificar, Connection);
                _result = true;
                return DtGrid;
            }
            catch (Exception e)
            {
                AddError(String.Format("Error al cargar el grid individual del DOF.\r\n{0}", e.Message), ref _result);
                return null;
            }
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
