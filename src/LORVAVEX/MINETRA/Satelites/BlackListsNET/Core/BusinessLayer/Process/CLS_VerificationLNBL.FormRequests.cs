/*
 * Public entry points for the list-verification work. Each one either hands a worker routine to
 * callback.RunMethod on a new thread or runs a routine inline. The thread-launching paths need a
 * non-null LorvavexProcess with FORM set. The division report and log entry points instead run
 * their LN variants synchronously when FORM is false, then summarise the outcome in strResult from
 * ErrorList and ss. CreateDataTableF builds an empty table schema. SendMailConcentradoLN reports
 * progress, sends through a ref-flag overload, and turns any failure into StopByError.
 */
#region EspacioDeNombres

using System;
using System.Collections.Concurrent;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

using System.Threading;
using System.Web.Services.Protocols;
using Ionic.Zip;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Process;
using LORVAVEX.MINETRA.WinForms.Common;
using ClosedXML.Excel;
using LORVAVEX.PROCNASA.BackgroundTask;
using System.Runtime.Remoting.Contexts;
using static LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info;


#endregion


namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process
{
    public partial class CLS_VerificationLNBL
    {
        /// <summary>
        /// The parameterless form reads BitacoraId, ArtType and StyleType from the instance, so
        /// these and the matching result tables must be filled before it is called.
        /// </summary>
        public virtual void SendResult(bool AllInOneFile = false)
        {
            // Runs on the caller's thread and is not gated on LorvavexProcess. StyleType picks all
            // four tables from the same family (General or Individual), so results, DOF,
            // notifications and summary always match. Recipients are passed empty.
            SendMailArticle69(BitacoraId, ArtType, StyleType == GeneralOrIndividual.General ? dtResultGeneral : dtResultIndividual, string.Empty, "", StyleType == GeneralOrIndividual.General ? dtResultDOFGeneral : dtResultDOFIndividual, StyleType == GeneralOrIndividual.General ? dtResultNotifGeneral : dtResultNotifIndividual, StyleType == GeneralOrIndividual.General ? dtResumenGeneral : dtResumenIndividual, AllInOneFile);
        }


        public virtual void SendResult(int _IdBitacora, ArticleType _ArtType, DataTable _dt, string EmailTo, string EmailCC, DataTable _dtDOF = null, DataTable _dtNOT = null, DataTable _dtResumen = null, bool _AllInOneFile = false)
        {
            // This overload and the other thread-launching wrappers below do nothing unless
            // LorvavexProcess exists and FORM is true. With no form, the call returns silently and
            // sends nothing.
            if (LorvavexProcess != null && LorvavexProcess.FORM)
            {
                // The lambda captures the method's parameters rather than the instance fields, so
                // reassigning dtResultGeneral or similar fields later does not change which tables
                // this thread mails.
                callback.RunMethod(new Thread(() => SendMailArticle69(_IdBitacora, _ArtType, _dt, EmailTo, EmailCC, _dtDOF, _dtNOT, _dtResumen, _AllInOneFile)));
            }
        }


        /// <summary>
        /// Nuevo enviar mail de consultar nuevos RFCs
        /// </summary>
        public virtual void SendResultNewRFC()
        {
            // Runs synchronously on the caller's thread with no FORM check, using the instance's
            // new-RFC tables and empty recipients.
            SendMailArticle69NewRFC(ArtType, dtResultNewRFCSAT, dtResultNewRFCDOF, dtResultNewRFCNOT, string.Empty, "");
        }

        public virtual void SendResultNewRFC(ArticleType _ArtType, DataTable _dtSAT, DataTable _dtDOF, DataTable _dtNOT, string EmailTo, string EmailCC)
        {
            if (LorvavexProcess != null && LorvavexProcess.FORM)
            {
                // The caller returns as soon as the thread is handed over and gets no result or
                // error from the send.
                callback.RunMethod(new Thread(() => SendMailArticle69NewRFC(_ArtType, _dtSAT, _dtDOF, _dtNOT, EmailTo, EmailCC)));
            }
        }

        /// <summary>
        /// Each Verify wrapper forwards its arguments unchanged to the matching MX routine on a new
        /// thread. RFCs is passed through as given, and only the Individual variants take it.
        /// </summary>
        public virtual void VerifyA69Individual(OriginType Origen, string RFCs, VerificationType TipoVerificacion, SaveInvoiceTotals SaveInvoiceV, InvoicesModule InvoiceModule)
        {
            if (LorvavexProcess != null && LorvavexProcess.FORM)
            {
                callback.RunMethod(new Thread(() => VerifyA69IndividualMX(Origen, RFCs, TipoVerificacion, SaveInvoiceV, InvoiceModule)));
            }
        }

        public virtual void VerifyA69General(OriginType Origen, VerificationType TipoVerificacion, SaveInvoiceTotals SaveInvoiceV, InvoicesModule InvoiceModule)
        {
            if (LorvavexProcess != null && LorvavexProcess.FORM)
            {
                // The target is named VerfyA69GeneralMX, spelled differently from the wrapper.
                callback.RunMethod(new Thread(() => VerfyA69GeneralMX(Origen, TipoVerificacion, SaveInvoiceV, InvoiceModule)));
            }
        }

        public virtual void VerifyA69BGeneral(OriginType Origen, VerificationType TipoVerificacion, SaveInvoiceTotals SaveInvoiceV, InvoicesModule InvoiceModule)
        {
            if (LorvavexProcess != null && LorvavexProcess.FORM)
            {
                callback.RunMethod(new Thread(() => VerifyA69BGeneralMX(Origen, TipoVerificacion, SaveInvoiceV, InvoiceModule)));
            }
        }

        public virtual void VerifyA69BIndividual(OriginType Origen, string RFCs, VerificationType TipoVerificacion, SaveInvoiceTotals SaveInvoiceV, InvoicesModule InvoiceModule)
        {
            if (LorvavexProcess != null && LorvavexProcess.FORM)
            {
                callback.RunMethod(new Thread(() => VerifyA69BIndividualMX(Origen, RFCs, TipoVerificacion, SaveInvoiceV, InvoiceModule)));
            }
        }

        public virtual void SendMailArticle(int IdBitacora, ArticleType CurrentArticle, DataTable dt, string EmailTo, string EmailCC)
        {
            if (LorvavexProcess != null && LorvavexProcess.FORM)
            {
                // Wraps SendMail with the same five arguments, so the mail is built from dt on the
                // worker thread.
                callback.RunMethod(new Thread(() => SendMail(IdBitacora, CurrentArticle, dt, EmailTo, EmailCC)));
            }
        }

        public virtual void AcuseVerificacion(DataTable dt, ArticleType CurrentArticle, GridCheckBoxRowSelector TempGridCheckMark, string FechaVerificacion)
        {
            if (LorvavexProcess != null && LorvavexProcess.FORM)
            {
                // The grid selector object is passed to the worker thread together with the table
                // and the verification date string.
                callback.RunMethod(new Thread(() => ReporteAcuseVerificacion(dt, CurrentArticle, TempGridCheckMark, FechaVerificacion)));
            }
        }

        public virtual void SendMailConcentrado(ArticleType Article, ConcentratedReport Detalles, InvoicesModule Modulo, DataSet DSFact, DataSet DsConRFC, SendMail SendMail, DeleteFile DeleteFile, string EmailTo, string EmailCC, SendForm SendForm, TotalInvoices TotalFacturas)
        {
            if (LorvavexProcess != null && LorvavexProcess.FORM)
            {
                // TotalFacturas is accepted but not forwarded to SendMailConcentradoMX.
                callback.RunMethod(new Thread(() => SendMailConcentradoMX(Article, Detalles, Modulo, DSFact, DsConRFC, SendMail, DeleteFile, EmailTo, EmailCC, SendForm)));
            }
        }

        public virtual void ReporteConcentradoXDivision(ArticleType Article, ConcentratedReport Detalles, InvoicesModule Modulo, DataTable DT, SendMail SendMail, DeleteFile DeleteFile, OriginType OriginType, TotalInvoices Totalfacturas)
        {
            // With a null LorvavexProcess nothing runs and strResult is left untouched.
            if (LorvavexProcess != null)
            {

                // With FORM true, the MX routine runs on its own thread and strResult is not set
                // here. With FORM false, the LN routine runs inline so strResult can be built
                // right after it.
                if (LorvavexProcess.FORM)
                {
                    callback.RunMethod(new Thread(() => ReporteConcentradoXDivisionMX(Article, Detalles, Modulo, DT, SendMail, DeleteFile, OriginType, Totalfacturas)));
                }
                else
                {
                    ReporteConcentradoXDivisionLN(Article, Detalles, Modulo, DT, SendMail, DeleteFile, OriginType, Totalfacturas);
                    // ss becomes true only when ErrorList has at least one entry; this line never
                    // sets it back to false.
                    if (ErrorList != null && ErrorList.Count > 0) ss = true;
                    // Example: with BitacoraId 15 and an empty ErrorList, the text reads "Id
                    // Bitacora: 15 - Correo Enviado: Todas las divisiones…". With entries "E1" and
                    // "E2", it reads "…Correo NO Enviado: E1E2", because string.Concat joins the
                    // entries without a separator.
                    strResult = string.Format("Id Bitacora: {0} - Correo {1}: {2}", BitacoraId, ss ? "NO Enviado" : "Enviado", ss ? string.Concat(ErrorList) : "Todas las divisiones pudieron relgistrar su bitacora sin problema");
                }
            }

        }
        /// <summary>
        /// Unlike the first form, this takes no ConcentratedReport or TotalInvoices. It passes the
        /// caller's SqlConnection unchanged to both the threaded MX2 routine and the inline TLN
        /// routine.
        /// </summary>
        public virtual void ReporteConcentradoXDivision2(ArticleType Article, InvoicesModule Modulo, DataTable DT, SendMail SendMail, DeleteFile DeleteFile, OriginType OriginType, SqlConnection _Connection)
        {
            if (LorvavexProcess != null)
            {

                if (LorvavexProcess.FORM)
                {
                    callback.RunMethod(new Thread(() => ReporteConcentradoXDivisionMX2(Article, Modulo, DT, SendMail, DeleteFile, OriginType, _Connection)));
                }
                else
                {
                    // The inline path here calls ReporteConcentradoXDivisionTLN, not the LN
                    // routine used by the first form.
                    ReporteConcentradoXDivisionTLN(Article, Modulo, DT, SendMail, DeleteFile, OriginType, _Connection);
                    if (ErrorList != null && ErrorList.Count > 0) ss = true;
                    strResult = string.Format("Id Bitacora: {0} - Correo {1}: {2}", BitacoraId, ss ? "NO Enviado" : "Enviado", ss ? string.Concat(ErrorList) : "Todas las divisiones pudieron relgistrar su bitacora sin problema");
                }
            }

        }

        /// <summary>
        /// Same split as the report methods: BitacoraConxDivisionesTN on a thread when FORM is
        /// true, otherwise BitacoraConcentradoXDivisionLN inline followed by the strResult summary.
        /// </summary>
        public virtual void BitacoraConcentrdoXDivisiones(ArticleType Article, DataTable DT)
        {
            if (LorvavexProcess != null)
            {

                if (LorvavexProcess.FORM)
                {
                    callback.RunMethod(new Thread(() => BitacoraConxDivisionesTN(Article, DT)));
                }
                else
                {
                    BitacoraConcentradoXDivisionLN(Article, DT);
                    if (ErrorList != null && ErrorList.Count > 0) ss = true;
                    // Uses the same message text as the report methods, so strResult reads the
                    // same whichever of these entry points produced it.
                    strResult = string.Format("Id Bitacora: {0} - Correo {1}: {2}", BitacoraId, ss ? "NO Enviado" : "Enviado", ss ? string.Concat(ErrorList) : "Todas las divisiones pudieron relgistrar su bitacora sin problema");

                }
            }
        }
        public virtual void BitacoraConcentradoLNDefault(ArticleType Article, DataTable DT)
        {
            if (LorvavexProcess != null)
            {

                if (LorvavexProcess.FORM)
                {
                    // The threaded path calls BitacoraConcentradoLNDefaultTN, while the inline
                    // path below calls BitacoraConcentradoLN2Default.
                    callback.RunMethod(new Thread(() => BitacoraConcentradoLNDefaultTN(Article, DT)));
                }
                else
                {
                    BitacoraConcentradoLN2Default(Article, DT);
                    if (ErrorList != null && ErrorList.Count > 0) ss = true;
                    strResult = string.Format("Id Bitacora: {0} - Correo {1}: {2}", BitacoraId, ss ? "NO Enviado" : "Enviado", ss ? string.Concat(ErrorList) : "Todas las divisiones pudieron relgistrar su bitacora sin problema");

                }
            }
        }

        public virtual void LoadEmpresasByDivision()
        {
            if (LorvavexProcess != null && LorvavexProcess.FORM)
            {
                // Only the form path loads anything. With FORM false or no LorvavexProcess, the
                // call does nothing.
                callback.RunMethod(new Thread(() => LoadEmpresasByDivisionTN()));
            }
        }

        public virtual void VerifyConsultation()
        {
            // Runs synchronously with no FORM check and filters the history by the instance's RFCs
            // and ArtType.
            GetHistorialArticulo(RFCs, ArtType);
        }

        public virtual void VerifyConsultationAll()
        {
            // Same lookup as VerifyConsultation but without the article type argument.
            GetHistorialArticulo(RFCs);
        }

        #region Metodos

        /// <summary>
        /// Returns null instead of throwing if building the schema fails, so callers must check the
        /// result before adding rows.
        /// </summary>
        private DataTable CreateDataTableF()
        {
            try
            {
                DataTable _dt = new DataTable();

                // The table is named DatosLiberado, and the columns follow in a fixed order:
                // Movimiento, _IsLiberado, then the code columns.
                _dt.TableName = "DatosLiberado";

                _dt.Columns.Add("Movimiento", typeof(int));

                _dt.Columns.Add("_IsLiberado", typeof(bool));

                // i runs from 3 to 10 inclusive, which adds eight string columns, CODIGO3 through
                // CODIGO10, for ten columns in total. No CODIGO1 or CODIGO2 column exists.
                for(int i = 3; i <= 10; i++)
                {
                    _dt.Columns.Add(string.Format("CODIGO{0}", i), typeof(string));
                }

                return _dt;
            }
            catch
            {
                return null;
            }
        }

        #endregion


        #region Concentrado LN
        public virtual void SendMailConcentradoLN(ArticleType Article, ConcentratedReport Detalles, InvoicesModule Modulo, DataSet DSFact, DataSet DsConRFC,
                                                     SendMail SendMail, DeleteFile DeleteFile, string EmailTo, string EmailCC, SendForm SendForm)
        {
            try
            {
                CLS_Articulo69BAL _Articulo69BAL = new CLS_Articulo69BAL();
                CLS_Articulo69B_BAL _Articulo69B_BAL = new CLS_Articulo69B_BAL();


                // Starts true, so if Detalles matches neither branch, no overload runs and the
                // method is treated as successful.
                bool _resultado = true;

                // The progress message is raised before any sending, so a listener sees it even if
                // the send then fails.
                callback.FireEvent(new CLS_BackgroundResponseInfo() { StepCustom = "Enviando Correo", MssgDet = "Esto puede tardar... No cierre el asistente hasta que termine el envio de correo...", MssgGral = "Enviando Correo de Concentrado" });


                if (Detalles == ConcentratedReport.ConDetalles)
                {
                    // DsConRFC is passed before DSFact, the reverse of this method's own parameter
                    // order, and _resultado comes back through ref.
                    SendMailConcentradoLN(Article, Detalles, Modulo, DsConRFC, DSFact, SendMail, DeleteFile, EmailTo, EmailCC, ref _resultado);

                }
                else if (Detalles == ConcentratedReport.SinDetalles)
                {
                    // Without details, null goes in the slot that receives DSFact in the
                    // ConDetalles branch, so only DsConRFC is sent.
                    SendMailConcentradoLN(Article, Detalles, Modulo, DsConRFC, null, SendMail, DeleteFile, EmailTo, EmailCC, ref _resultado);
                }

                // The bare exception only sends a false flag from the overload into the catch, so
                // a reported failure and a thrown error both end in StopByError.
                if (!_resultado) throw new Exception();
                // Without SendForm.ConFormulario, success raises no Finish event.
                if (SendForm == SendForm.ConFormulario) Finish("Proceso Terminado con exito!!!");

            }
            catch (Exception)
            {
                // Any exception, including one from FireEvent or Finish, lands here. The exception
                // is discarded, and StopByError is the only outcome.
                StopByError();
            }
        }
        #endregion
    }
}
