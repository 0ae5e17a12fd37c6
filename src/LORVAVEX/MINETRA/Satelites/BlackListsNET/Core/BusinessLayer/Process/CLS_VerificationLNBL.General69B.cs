using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.Estuder.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Verification;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Verification;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.PROCNASA.BusinessLayer;
using LORVAVEX.PROCNASA.BackgroundTask;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process
{
    public partial class CLS_VerificationLNBL
    {
        #region Methods

        /// <summary>
        /// Entry point of the general verification by list. Origen, TipoVerificacion, SaveInvoiceV
        /// and InvoiceModule are passed on to the ref overload and the per-list verifiers.
        /// AllInOneFile is used only when AutoSend is set. Which lists are processed depends on the
        /// class member OriginVer, not on a parameter.
        /// </summary>
        public virtual void ValidateGeneralArticulo69B_ByList(CLS_Enums_Info.OriginType Origen, CLS_Enums_Info.VerificationType TipoVerificacion, CLS_Enums_Info.SaveInvoiceTotals SaveInvoiceV, CLS_Enums_Info.InvoicesModule InvoiceModule, bool AllInOneFile = false)
        {

            // Runs before the process log entry, the downloader and the connection are created, so
            // everything that follows is set up after it.
            GetidProjectConcentradora();

            bool flag;
            // Every process-log entry in this method uses this id, except the two
            // last-verification entries near the end, which pass 1.
            Int32 IdBitacoraProceso = 3;
            // The start entry is written before the try block. An exception thrown here, or while
            // opening the connection below, goes to the caller without the catch entry,
            // StopByError or the final callback.
            insertBitacoraProcesosBlackLists(IdBitacoraProceso, ("Inicio Transacción"), ("PROCESO CONCLUIDO CON ÉXITO"), string.Empty);
            // A single downloader serves every download and validation step. After any failure,
            // its ErrorList is read to build the error text.
            CLS_DownloadBL download = new CLS_DownloadBL(IDProcess_SZ);            

            LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Verification.CLS_VerificationBAL verificarBAL = new CLS_VerificationBAL();

            string LogName = string.Empty;

            Int32 Lastid_DOF = 0, Lastid_OTH = 0;

            // This connection is shared by ref with every verification, totals and grid call, and
            // is closed only in the finally block.
            SqlConnection sqlCon = null;
            if (sqlCon == null)
            {
                sqlCon = new SqlConnection(this.ConnectionString);
                sqlCon.Open();
            }

            // The same LogName is given to every GuardarBitacoraVerificacion call and every
            // per-list verifier, so all log rows from this run share one name.
            LogName = string.Format(c.cu(58915276), DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second, DateTime.Now.Millisecond);
            NumeroPaso = c.cu(58869883);
            // Called with id 0 and a null table, this opens the Articulo69B verification log entry
            // and keeps the returned id. That id is later passed back with the totals table, given
            // to the verifier, and sent in the final callback.
            DescripcionPaso = c.cu(58915304);BitacoraId = verificarBAL.GuardarBitacoraVerificacion(0, string.Empty, ("INICIO"), LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType.Articulo69B, null, 0,null, OriginVer, false, LogName);

            try
            {

                // These tables hold the totals computed for the main, DOF and notifications lists.
                // Each is filled and then written into its matching log entry.
                DataTable dtTemp = new DataTable();
                DataTable dtTempDOF = new DataTable();
                DataTable dtTempOTH = new DataTable();

                // The flag starts true. Each helper that takes it by ref sets it to false on
                // failure, and it is checked immediately after every such call.
                flag = true;

                // These hold what each download returns. Each value is later handed to
                // ValidateBookLN for the same list.
                string LinkErrorList = string.Empty, LinkErrorListDOF = string.Empty, LinkErrorListNOT = string.Empty;

                DataTable dtActualizarLayout69 = new DataTable();

                #region Paso 3

                // The step number and description are set before each step starts, so after a
                // throw they still hold the values of the step that failed.
                NumeroPaso = c.cu(58871361);
                DescripcionPaso = c.cu(58916106);
                // Every progress event uses the same StepCustom and MssgGral keys. Only MssgDet
                // changes to describe the current step.
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = c.cu(58856385), MssgDet = c.cu(58913459), MssgGral = c.cu(58856337) });
                    
                    // Downloads the main Article 69B layout. Failure is reported through the flag,
                    // not by an exception.
                    LinkErrorList = download.DownloadLayout(CLS_DownloadBL.ListType.Art69B, ref flag);

                    if (flag == false)
                    {
                        AddError(string.Concat(download.ErrorList));
                        // The empty exception only serves to jump to the catch block. The real
                        // error text has already been recorded by AddError.
                        throw (new Exception());
                    }

                    // The DOF and notifications layouts are downloaded only when every origin is
                    // being verified.
                    if (OriginVer == CLS_Enums_Info.OriginVerification.Todos)
                    {
                        NumeroPaso = c.cu(58916301);
                        DescripcionPaso = c.cu(58916343);

                        callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = c.cu(58856385), MssgDet = c.cu(58916275), MssgGral = c.cu(58856337) });
                        LinkErrorListDOF = download.DownloadLayoutDOF(CLS_DownloadBL.ListType.Art69B, ref flag);
                        if (flag == false)
                        {
                            AddError(string.Concat(download.ErrorList));
                            throw (new Exception());
                        }

                        NumeroPaso = c.cu(58916442);
                        DescripcionPaso = c.cu(58916420);

                        callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = c.cu(58856385), MssgDet = c.cu(58916365), MssgGral = c.cu(58856337) });
                        LinkErrorListNOT = download.DownloadLayoutNotifications(CLS_DownloadBL.ListType.Art69B, ref flag);
                        if (flag == false)
                        {
                            AddError(string.Concat(download.ErrorList));
                            throw (new Exception());
                        }
                    }

                #endregion

                #region Paso 3.1
                //Actualizar la plantilla de los libros del layout 

                NumeroPaso = c.cu(58871369);
                DescripcionPaso = c.cu(58916546);

                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = c.cu(58856385), MssgDet = c.cu(58916498), MssgGral = c.cu(58856337) });
                    
                    // The book template for the main list is validated first. ValidateBookLN then
                    // checks the downloaded list against it.
                    download.ValidateBookArticulos69And69B(c.cu(58880118), ref flag);
                    
                    if (flag == false)
                    {
                        AddError(string.Concat(download.ErrorList));
                        throw (new Exception());
                    }

                    callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = c.cu(58856385), MssgDet = c.cu(58915369), MssgGral = c.cu(58856337) });

                    // Receives the value returned by DownloadLayout. The DOF and notifications
                    // values are paired with their own checks in the same way below.
                    download.ValidateBookLN(LinkErrorList, c.cu(58863379), ref flag);
                    if (flag == false)
                    {
                        throw (new Exception());
                    }

                    if (OriginVer == CLS_Enums_Info.OriginVerification.Todos)
                    {
                        NumeroPaso = c.cu(58916516);
                        DescripcionPaso = c.cu(58916526);
                        callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = c.cu(58856385), MssgDet = c.cu(58916731), MssgGral = c.cu(58856337) });
                        download.ValidateBookArticulos69And69B(c.cu(58857490), ref flag);
                        if (flag == false)
                        {
                            AddError(string.Concat(download.ErrorList));
                            throw (new Exception());
                        }
                        callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = c.cu(58856385), MssgDet = c.cu(58916616), MssgGral = c.cu(58856337) });
                        download.ValidateBookLN(LinkErrorListDOF, c.cu(58860638), ref flag);
                        if (flag == false)
                        {
                            throw (new Exception());
                        }
                    }

                    if (OriginVer == CLS_Enums_Info.OriginVerification.Todos)
                    {
                        NumeroPaso = c.cu(58916822);
                        DescripcionPaso = c.cu(58916800);
                        callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = c.cu(58856385), MssgDet = c.cu(58916758), MssgGral = c.cu(58856337) });
                        download.ValidateBookArticulos69And69B(c.cu(58866492), ref flag);
                        if (flag == false)
                        {
                            AddError(string.Concat(download.ErrorList));
                            throw (new Exception());
                        }
                        callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = c.cu(58856385), MssgDet = c.cu(58912848), MssgGral = c.cu(58856337) });
                        download.ValidateBookLN(LinkErrorListNOT, c.cu(58860599), ref flag);
                        if (flag == false)
                        {
                            throw (new Exception());
                        }
                    }

                #endregion

                #region Paso 3.2
                NumeroPaso = c.cu(58867680);
                DescripcionPaso = c.cu(58912875);
                    download.ValidateStoreProcedure(c.cu(58880118), ref flag);
                    if (flag == false)
                    {
                        AddError(string.Concat(download.ErrorList));
                        throw (new Exception());
                    }

                    if (OriginVer == CLS_Enums_Info.OriginVerification.Todos)
                    {
                        NumeroPaso = c.cu(58907773);
                        DescripcionPaso = c.cu(58912800);
                        download.ValidateStoreProcedure(c.cu(58857490), ref flag);
                        if (flag == false)
                        {
                            AddError(string.Concat(download.ErrorList));
                            throw (new Exception());
                        }

                        NumeroPaso = c.cu(58907701);
                        DescripcionPaso = c.cu(58913014);
                        download.ValidateStoreProcedure(c.cu(58866492), ref flag);
                        if (flag == false)
                        {
                            AddError(string.Concat(download.ErrorList));
                            throw (new Exception());
                        }
                    }

                #endregion

                #region Paso 4

                NumeroPaso = c.cu(58880311);
                DescripcionPaso = c.cu(58912953);

                    callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = c.cu(58856385), MssgDet = c.cu(58913089), MssgGral = c.cu(58856337) });

                    // The ref overload does the actual verification of the main list. It uses the
                    // shared connection and writes under BitacoraId and LogName.
                    ValidateGeneralArticulo69B_ByList(Origen, TipoVerificacion, ref flag, ref sqlCon, BitacoraId, SaveInvoiceV, InvoiceModule, OriginVer, LogName);
                    if (flag == false)
                    {
                        // On failure two error entries are written: this one, and then the one in
                        // the catch block after the throw below.
                        insertBitacoraProcesosBlackLists(IdBitacoraProceso, ("FIN DE PASO  INICIO DE ARCHIVOS DE VERIFICACIÓN"), ("Proceso Terminado con errores"), string.Empty);
                    }
                    if (flag == false)
                    {
                        throw (new Exception());
                    }

                    insertBitacoraProcesosBlackLists(IdBitacoraProceso, ("FIN DE PASO  INICIO DE ARCHIVOS DE VERIFICACIÓN"), ("PROCESO CONCLUIDO CON ÉXITO"), string.Empty);

                    //Se actualizan los totales
                    try
                    {
                        // Uses the class member ArtType, whereas the DOF and notifications totals
                        // calls below pass their article type explicitly.
                        dtTemp = VerificationDAL.CalculateTotalsCheck(Origen, ArtType, CLS_Enums_Info.GeneralOrIndividual.General, sqlCon);
                    }
                    catch (Exception ex)
                    {
                        // A thrown exception is turned into flag = false plus an error message, so
                        // it leaves through the same check-and-throw path as the helpers.
                        flag = false;
                        AddError(string.Format(c.cu(58915836), ex.Message));
                    }

                    if (flag == false)
                    {
                        throw (new Exception());
                    }

                    try
                    {
                        // Passes BitacoraId and the totals table so that the entry opened at the
                        // start is completed with the results.
                        verificarBAL.GuardarBitacoraVerificacion(0, "PROCESO CONCLUIDO CON ÉXITO", ("INICIO"), LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType.Articulo69B, dtTemp, BitacoraId, null,OriginVer, false, LogName);
                    }
                    catch (Exception ex)
                    {
                        flag = false;
                        AddError(string.Format(c.cu(58915725), ex.Message));
                    }
                    if (flag == false)
                    {
                        throw (new Exception());
                    }

                    if (OriginVer == CLS_Enums_Info.OriginVerification.Todos)
                    {
                        #region DOF69B

                        try
                        {
                            // Opens a separate DOF69B log entry. Its id is used by the DOF
                            // verifier and later to store the DOF totals.
                            Lastid_DOF = verificarBAL.GuardarBitacoraVerificacion(0, string.Empty, ("INICIO"), LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType.DOF69B, null, 0, null, OriginVer, false, LogName);
                        }
                        catch (Exception ex)
                        {
                            flag = false;
                            AddError(string.Format(c.cu(58915725), ex.Message));
                        }

                        if (flag == false)
                        {
                            throw (new Exception());
                        }

                        NumeroPaso = c.cu(58907795);
                        DescripcionPaso = c.cu(58913148);
                        callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = c.cu(58856385), MssgDet = c.cu(58913025), MssgGral = c.cu(58856337) });

                        CLS_VerificationDOFBL verificarDOF = new CLS_VerificationDOFBL();
                        // The DOF verifier uses its own class instance but the same open
                        // connection and LogName.
                        verificarDOF.ValidateGeneralDOF69B_ByList(Origen, TipoVerificacion, ref flag, ref sqlCon, Lastid_DOF, SaveInvoiceV, InvoiceModule, OriginVer, LogName);
                        if (flag == false)
                        {
                            insertBitacoraProcesosBlackLists(IdBitacoraProceso, ("FIN DE PASO  INICIO DE ARCHIVOS DE VERIFICACIÓN"), ("Proceso Terminado con errores"), string.Empty);
                        }
                        if (flag == false)
                        {
                            throw (new Exception());
                        }

                        insertBitacoraProcesosBlackLists(IdBitacoraProceso, ("FIN DE PASO  INICIO DE ARCHIVOS DE VERIFICACIÓN"), ("PROCESO CONCLUIDO CON ÉXITO"), string.Empty);                            

                        //Se actualizan los totales
                        try
                        {
                            // Totals for the DOF list, computed after its verification has
                            // finished on the shared connection.
                            dtTempDOF = VerificationDAL.CalculateTotalsCheck(Origen, CLS_Enums_Info.ArticleType.DOF69B, CLS_Enums_Info.GeneralOrIndividual.General, sqlCon);
                        }
                        catch (Exception ex)
                        {
                            flag = false;
                            AddError(string.Format(c.cu(58913549), ex.Message));
                        }

                        if (flag == false)
                        {
                            throw (new Exception());
                        }

                        try
                        {
                            // Completes the DOF entry opened above, passing Lastid_DOF with the
                            // DOF totals table.
                            verificarBAL.GuardarBitacoraVerificacion(0, ("PROCESO CONCLUIDO CON ÉXITO"), ("INICIO"), CLS_Enums_Info.ArticleType.DOF69B, dtTempDOF, Lastid_DOF, null, OriginVer, false, LogName);
                        }
                        catch (Exception ex)
                        {
                            flag = false;
                            AddError(string.Format(c.cu(58915725), ex.Message));
                        }
                        if (flag == false)
                        {
                            throw (new Exception());
                        }

                        #endregion

                        #region NOT69B

                        //DOF NOTIFICACIONES
                        try
                        {
                            // Opens a separate log entry for the notifications list, following the
                            // same pattern as DOF: open, verify, compute totals, complete.
                            Lastid_OTH = verificarBAL.GuardarBitacoraVerificacion(0, string.Empty, ("INICIO"), CLS_Enums_Info.ArticleType.NOTIFICACIONES69B, null, 0, null, OriginVer, false, LogName);
                        }
                        catch (Exception ex)
                        {
                            flag = false;
                            AddError(string.Format(c.cu(58915725), ex.Message));
                        }

                        if (flag == false)
                        {
                            throw (new Exception());
                        }

                        NumeroPaso = c.cu(58907822);
                        DescripcionPaso = c.cu(58913059);
                        callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = c.cu(58856385), MssgDet = c.cu(58913265), MssgGral = c.cu(58856337) });

                        CLS_VerificationNotificationsBL verificarNOT = new CLS_VerificationNotificationsBL();
                        // Verifies the notifications list with its own class instance, again over
                        // the shared connection.
                        verificarNOT.ValidateGeneralNOT69B_ByList(Origen, TipoVerificacion, ref flag, ref sqlCon, Lastid_OTH, SaveInvoiceV, InvoiceModule, OriginVer, LogName);
                        if (flag == false)
                        {
                            insertBitacoraProcesosBlackLists(IdBitacoraProceso, ("FIN DE PASO  INICIO DE ARCHIVOS DE VERIFICACIÓN"), ("Proceso Terminado con errores"), string.Empty);
                        }
                        if (flag == false)
                        {
                            throw (new Exception());
                        }

                        insertBitacoraProcesosBlackLists(IdBitacoraProceso, ("FIN DE PASO  INICIO DE ARCHIVOS DE VERIFICACIÓN"), ("PROCESO CONCLUIDO CON ÉXITO"), string.Empty);                            

                        //Se actualizan los totales
                        try
                        {
                            // Totals for the notifications list. A failure here uses the same
                            // error format as the DOF totals step.
                            dtTempOTH = VerificationDAL.CalculateTotalsCheck(Origen, CLS_Enums_Info.ArticleType.NOTIFICACIONES69B, CLS_Enums_Info.GeneralOrIndividual.General, sqlCon);
                        }
                        catch (Exception ex)
                        {
                            flag = false;
                            AddError(string.Format(c.cu(58913549), ex.Message));
                        }

                        if (flag == false)
                        {
                            throw (new Exception());
                        }

                        try
                        {
                            // Completes the notifications entry with its totals.
                            verificarBAL.GuardarBitacoraVerificacion(0, ("PROCESO CONCLUIDO CON ÉXITO"), ("INICIO"), CLS_Enums_Info.ArticleType.NOTIFICACIONES69B, dtTempOTH, Lastid_OTH, null, OriginVer, false, LogName);
                        }
                        catch (Exception ex)
                        {
                            flag = false;
                            AddError(string.Format(c.cu(58915725), ex.Message));
                        }

                        if (flag == false)
                        {
                            throw (new Exception());
                        }

                        NumeroPaso = c.cu(58913769);
                        DescripcionPaso = c.cu(58913683);
                        //Insertar datos de la verificación en la tabla temporal
                        callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = c.cu(58856385), MssgDet = c.cu(58913720), MssgGral = c.cu(58856337) });


                        NewResumen69B(Origen, ref flag, ref sqlCon);
                        if (flag == false)
                        {
                            insertBitacoraProcesosBlackLists(IdBitacoraProceso, ("INSERT INTO TABLA RESUMEN "), ("Proceso Terminado con errores"), string.Empty);
                        }
                        if (flag == false)
                        {
                            throw (new Exception());
                        }

                        insertBitacoraProcesosBlackLists(IdBitacoraProceso, ("INSERT INTO TABLA RESUMEN "), ("PROCESO CONCLUIDO CON ÉXITO"), string.Empty);                            

                        #endregion
                    }

                    NumeroPaso = c.cu(58863668);
                    DescripcionPaso = c.cu(58913181);
                    callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = c.cu(58856385), MssgDet = c.cu(58915694), MssgGral = c.cu(58856337) });

                    // The result tables are class members that outlive a run. The previous table
                    // is disposed before it is replaced.
                    if (dtResultGeneral != null) dtResultGeneral.Dispose();
                    // Loads the main result grid in verification-grid mode, using the same
                    // connection.
                    dtResultGeneral = LoadGridGeneralA69B(CLS_Enums_Info.LoadType.CargarGridVericacion, TipoVerificacion, Origen, ref flag, ref sqlCon);
                    if (flag == false)
                    {
                        insertBitacoraProcesosBlackLists(IdBitacoraProceso, ("CARGA DE EXCEL POR GRID"), ("Proceso Terminado con errores"), string.Empty);
                    }
                    if (flag == false)
                    {
                        throw (new Exception());
                    }

                    insertBitacoraProcesosBlackLists(IdBitacoraProceso, ("CARGA DE EXCEL POR GRID"), ("PROCESO CONCLUIDO CON ÉXITO"), string.Empty);                            

                    // Sends the loaded table to the listener. The StepCustom key tells it which
                    // grid this is.
                    callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = c.cu(58911051), TableValue = dtResultGeneral });


                    if (OriginVer == CLS_Enums_Info.OriginVerification.Todos)
                    {
                        // A new DOF instance is created here; the one used during verification was
                        // local to the earlier block.
                        CLS_VerificationDOFBL verificarDOF = new CLS_VerificationDOFBL();

                        NumeroPaso = c.cu(58913352);
                        DescripcionPaso = c.cu(58913394);
                        if (dtResultDOFGeneral != null) dtResultDOFGeneral.Dispose();
                        // Loads the DOF result grid and sends it under its own key, following the
                        // same pattern as the main grid.
                        dtResultDOFGeneral = verificarDOF.LoadGridDOFGeneralA69B(Origen, CLS_Enums_Info.LoadType.CargarGridVericacion, ref flag, ref sqlCon);
                        if (flag == false)
                        {
                            insertBitacoraProcesosBlackLists(IdBitacoraProceso, ("CARGA DE EXCEL POR GRID DOF"), ("Proceso Terminado con errores"), string.Empty);
                        }
                        if (flag == false)
                        {
                            throw (new Exception());
                        }

                        insertBitacoraProcesosBlackLists(IdBitacoraProceso, ("CARGA DE EXCEL POR GRID DOF"), ("PROCESO CONCLUIDO CON ÉXITO"), string.Empty);                            

                        callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = c.cu(58902424), TableValue = dtResultDOFGeneral });

                        NumeroPaso = c.cu(58913303);
                        DescripcionPaso = c.cu(58913281);
                        if (dtResultNotifGeneral != null) dtResultNotifGeneral.Dispose();
                        CLS_VerificationNotificationsBL verificarNOT = new CLS_VerificationNotificationsBL();
                        // Loads the notifications result grid the same way.
                        dtResultNotifGeneral = verificarNOT.LoadGridNOTGeneralA69B(Origen, CLS_Enums_Info.LoadType.CargarGridVericacion, ref flag, ref sqlCon);
                        if (flag == false)
                        {
                            insertBitacoraProcesosBlackLists(IdBitacoraProceso, ("CARGA DE EXCEL POR GRID NOT"), ("Proceso Terminado con errores"), string.Empty);
                        }
                        if (flag == false)
                        {
                            throw (new Exception());
                        }

                        insertBitacoraProcesosBlackLists(IdBitacoraProceso, ("CARGA DE EXCEL POR GRID NOT"), ("PROCESO CONCLUIDO CON ÉXITO"), string.Empty);                            

                        callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = c.cu(58911139), TableValue = dtResultNotifGeneral });

                        NumeroPaso = c.cu(58913327);
                        DescripcionPaso = c.cu(58913497);
                        if (dtResumenGeneral != null) dtResumenGeneral.Dispose();
                        dtResumenGeneral = LoadGridGeneralResumen69B(Origen, CLS_Enums_Info.LoadType.CargarGridVericacion, CLS_Enums_Info.GeneralOrIndividual.General, ref flag, ref sqlCon);
                        if (flag == false)
                        {
                            insertBitacoraProcesosBlackLists(IdBitacoraProceso, ("CARGA DE EXCEL POR GRID Resumen"), ("Proceso Terminado con errores"), string.Empty);
                        }
                        if (flag == false)
                        {
                            throw (new Exception());
                        }

                        insertBitacoraProcesosBlackLists(IdBitacoraProceso, ("CARGA DE EXCEL POR GRID Resumen"), ("PROCESO CONCLUIDO CON ÉXITO"), string.Empty);                            

                        callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = c.cu(58911307), TableValue = dtResumenGeneral });
                    }

                    NumeroPaso = c.cu(58863759);
                    DescripcionPaso = c.cu(58913486);
                    // The log returned here is stored as an empty string when it is null, but it
                    // is sent to the listener as it is.
                    var log = UltimaVerificacion(CLS_Enums_Info.ArticleType.Articulo69B, ref flag);
                    if (flag == false)
                    {
                        // This step and its success entry use process id 1, not IdBitacoraProceso.
                        insertBitacoraProcesosBlackLists(1, ("ULTIMA VERIFICACIÓN"), ("Proceso Terminado con errores"), string.Empty);
                    }
                    if (flag == false)
                    {
                        throw (new Exception());
                    }

                    insertBitacoraProcesosBlackLists(1, ("ULTIMA VERIFICACIÓN"), ("PROCESO CONCLUIDO CON ÉXITO"), log ?? string.Empty);                            

                    callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = c.cu(58911197), StrValue = log });

                    // Eliminar tablas temporales
                    try
                    {
                        // The four temporary tables are dropped one by one. If one deletion fails,
                        // the run stops and the tables after it are left in place.
                        verificarBAL.ValidateAndDeleteTableTEMP(c.cu(58910633));
                    }
                    catch (Exception ex)
                    {
                        flag = false;
                        // Every deletion failure uses the same message format, with the exception
                        // text filled in.
                        AddError(string.Format(c.cu(58915907), ex.Message));
                    }

                    if (flag == false)
                    {
                        throw (new Exception());
                    }
                    try
                    {
                        verificarBAL.ValidateAndDeleteTableTEMP(c.cu(58914885));
                    }
                    catch (Exception ex)
                    {
                        flag = false;
                        AddError(string.Format(c.cu(58915907), ex.Message));
                    }

                    if (flag == false)
                    {
                        throw (new Exception());
                    }
                    try
                    {
                        verificarBAL.ValidateAndDeleteTableTEMP(c.cu(58914932));
                    }
                    catch (Exception ex)
                    {
                        flag = false;
                        AddError(string.Format(c.cu(58915907), ex.Message));
                    }

                    if (flag == false)
                    {
                        throw (new Exception());
                    }
                    try
                    {
                        verificarBAL.ValidateAndDeleteTableTEMP(c.cu(58914920));
                    }
                    catch (Exception ex)
                    {
                        flag = false;
                        AddError(string.Format(c.cu(58915907), ex.Message));
                    }

                    if (flag == false)
                    {
                        throw (new Exception());
                    }


                    //Se manda enviar el mail
                    if (AutoSend)
                    {
                        // When AutoSend is set, SendResult delivers the results and AllInOneFile
                        // is passed on to it. Otherwise only a notice email is sent.
                        NumeroPaso = c.cu(58863976);
                        DescripcionPaso = c.cu(58905037);
                        SendResult(AllInOneFile);
                    }
                    else
                    {
                        // These entries trace progress through the email branch before the
                        // configuration and company data are read.
                        saveLog(c.cu(58905070), c.cu(58904614));
                        // The SMTP settings for the notice come from the client configuration.
                        var config = new CLS_ClientConfiguration().GetConfig();

                        CLS_CompaniaBAL BAL = new CLS_CompaniaBAL();
                        saveLog(c.cu(58904965), c.cu(58904614));
                        // The company info provides the Rfc used in the subject line.
                        CLS_CompaniaInfo exInfoCom = BAL.GetCompaniaInfo();

                        List<string> email2contadores = new List<string>();
                        // Recipients come from a semicolon-separated list, and empty items are
                        // skipped. For example, a list ending in ';' gives an empty last item,
                        // which is dropped.
                        foreach (string item in c.cu(58905021).Split(';'))
                        {
                            if (!string.IsNullOrEmpty(item))
                            {
                                email2contadores.Add(item);
                            }
                        }
                        // The subject is a fixed prefix, then the company Rfc, then a fixed
                        // suffix.
                        string asunse = c.cu(58913953) + exInfoCom.Rfc + c.cu(58870368);

                        string mensaje = c.cu(58914116);

                        // SmtpLogin is used both as the SMTP user and as the sender address. The
                        // message is sent as HTML, not in batch mode, with no attachments passed.
                        CLS_Email.SendEmailMessage(config.SmtpServer, //Servidor SMTP
                                                config.SmtpPort, //Puerto SMTP
                                                config.SmtpLogin, // Usuario SMTP
                                                config.SmtpPass, // Contraseña SMTP
                                                config.SmtpLogin, //Cuenta de correo origen.
                                                c.cu(58905323),//Nombre a mostrar
                                                email2contadores,
                                                asunse,//asunto a mostrar
                                                mensaje,// Mensaje a mostrar
                                                false, //Envio por lote de correos
                                                true, //IsHTML
                                                null,
                                                config.SmtpSSL
                                                );
                        // The sent entry is written only after SendEmailMessage returns. A send
                        // error goes to the catch block.
                        insertBitacoraProcesosBlackLists(IdBitacoraProceso, ("ENVIADO A CONTADORES"), ("PROCESO CONCLUIDO CON ÉXITO"), string.Empty);

                    }

                // Finish runs only when every step has succeeded, and the final success entry is
                // written after it.
                Finish(c.cu(58867270));
                insertBitacoraProcesosBlackLists(IdBitacoraProceso, ("FIN DE PASO  INICIO DE ARCHIVOS DE VERIFICACIÓN"), ("PROCESO CONCLUIDO CON ÉXITO"), string.Empty);                            

                #endregion

            }
            catch (Exception ex)
            {
                // For the check-and-throw exceptions, ex.Message is the default exception text.
                // The specific reason was recorded earlier through AddError.
                insertBitacoraProcesosBlackLists(IdBitacoraProceso, ("FIN DE PASO  INICIO DE ARCHIVOS DE VERIFICACIÓN"), ("Proceso Terminado con errores"), (ex.Message ?? string.Empty));                            
                // StopByError is reached for any failure after the start of the try block.
                StopByError();
            }
            finally
            {
                // Runs on success and on failure: drops the temporary 69B data, closes the shared
                // connection, and always reports BitacoraId to the listener.
                DeleteDatatableTemp69B();
                
                sqlCon.Close();

                // This final event carries the id of the main verification log entry so the
                // listener can look it up.
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = c.cu(58902488), IntValue = BitacoraId });
            }

        }


        #endregion
    }
}
