/*
 * Loads the default grids and dates for the article 69 and 69B verification screens, and runs the
 * step that merges RFCs from cloud receipts into the general and individual lists. Progress and
 * results are reported through callback.FireEvent as CLS_BackgroundResponseInfo objects. The three
 * loaders follow one pattern: open a SqlConnection, set ArtType, dispose and recreate the result
 * tables held in instance fields, and call grid loaders that take ref _result and a ref to the
 * connection. Each false _result is turned into an exception, and one event is fired per finished
 * table or date lookup. Errors end in StopByError and the connection is closed in finally.
 * LoadDefaultValuesTotal and LoadDefaultValuesTotalAV wrap this work in a Thread handed to
 * callback.RunMethod, while LoadDefaultValuesA69 runs it on the caller's thread.
 */
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using static LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Process;
using LORVAVEX.MINETRA.WinForms.Common;
using LORVAVEX.PROCNASA.BackgroundTask;
using LORVAVEX.PROCNASA.DataAccess;
using static LORVAVEX.PROCNASA.GLOBAL;
using System;
using System.Linq;
using System.Threading;
using System.Data;
using System.Data.SqlClient;

using System.Data.SqlTypes;



namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process
{
    public partial class CLS_VerificationLNBL
    {
        /// <summary>
        /// Counts rows in the general black list table that have Situation = 2 and a null
        /// RfcPropio. Because the query is a bare count, SqlHelper.ExecuteDatatable returns a
        /// one-row, one-column table. It runs on CONFIG.SystemConnectionString, not on the
        /// ConnectionString property the grid loaders use.
        /// </summary>
        private System.Data.DataTable GetTotalGeneralBlackList()
        {
            string tmpStrOrigen = string.Empty;
            // An OriginType of 0 adds no filter, so rows of every origin are counted. Any other
            // value appends its integer; for a value of 3 the query ends with " and CP.Origin = 3
            // ". The surrounding spaces keep the clause apart from the text it is joined to.
            if ((int)OriginType != 0)
            {
                tmpStrOrigen = String.Format(" and CP.Origin = {0} ", (int)OriginType);
            }
            return SqlHelper.ExecuteDatatable(
"select count(CP.Id) from MINETRA_ClientesProveedoresBlackList CP where CP.Situation = 2 and cp.RfcPropio is null " +
tmpStrOrigen, CONFIG.SystemConnectionString);
        }

        /// <summary>
        /// Same count as GetTotalGeneralBlackList but against the individual table with alias CPI.
        /// It has no RfcPropio condition, so only Situation and the optional origin filter restrict
        /// it.
        /// </summary>
        private System.Data.DataTable GetTotalIndividualBlackList()
        {
            string tmpStrOrigen = string.Empty;
            // As in the general count, an OriginType of 0 leaves the query unfiltered by origin,
            // and any other value is appended as its integer.
            if ((int)OriginType != 0)
            {
                tmpStrOrigen = String.Format(" and CPI.Origin = {0} ", (int)OriginType);
            }
            return SqlHelper.ExecuteDatatable(
"select count(CPI.Id) from MINETRA_ClientesProveedoresBlackListInd CPI where CPI.Situation = 2 " + tmpStrOrigen, CONFIG.SystemConnectionString);
        }

        /// <summary>
        /// Runs the two RFC merges in a fixed order, general list first and then individual list.
        /// Each one is announced by setting NumeroPaso and DescripcionPaso and firing an event
        /// before it starts, so a listener sees which step was running if a later exception stops
        /// the work.
        /// </summary>
        public void UnificarComprobantesGM()
        {
            try
            {
                NumeroPaso = "1.1";
                DescripcionPaso = "Insertando RFC en lista general desde comprobantes SAT/Conta...";
                // StepGARNError is used here to carry progress text rather than a failure: MssgDet
                // holds the step number "1.1" and MssgGral the description just assigned.
                callback.FireEvent(new CLS_BackgroundResponseInfo
                {
                    StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepGARNError,
                    MssgDet = NumeroPaso,
                    MssgGral = DescripcionPaso
                });

                //********************************************
                // Función para insertar RFCs a tabla general
                //********************************************
                AddRFCToGeneralFromCloud();

                // The second step is announced the same way with number "1.2". It is reached only
                // if AddRFCToGeneralFromCloud returned without throwing.
                NumeroPaso = "1.2";
                DescripcionPaso = "Insertando RFC en lista individual desde comprobantes SAT/Conta...";
                callback.FireEvent(new CLS_BackgroundResponseInfo
                {
                    StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepGARNError,
                    MssgDet = NumeroPaso,
                    MssgGral = DescripcionPaso
                });

                //*************************************************
                // Función para insertar RFCs a tabla individual
                //*************************************************
                AddRFCToIndividualFromCloud();

                // Finish runs only when both merges completed. An exception from either merge
                // skips it, and the catch calls StopByError instead.
                Finish(CLS_Enums_Info.HistorialCloudTask_Step.StepGARNFinal);

                return;
            }
            catch (Exception) { StopByError(); return; }
            finally
            {
                // The finally block fires StepIDHistFinal with BitacoraId on the success path and
                // on the error path alike. It runs after Finish or after StopByError, so a
                // listener always receives the log id last.
                callback.FireEvent(new CLS_BackgroundResponseInfo
                {
                    StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepIDHistFinal,
                    IntValue = BitacoraId
                });
            }
        }

        /// <summary>
        /// The thread is created in every case but is run only when LorvavexProcess exists and FORM
        /// is true.
        /// </summary>
        public virtual void LoadDefaultValues(CLS_Enums_Info.OriginType Origen, int CurrentArticle,
          CLS_Enums_Info.VerificationType TipoVerificacion)
        {

            Thread thread = new Thread(() =>
            {
               

            });


            if (LorvavexProcess != null && LorvavexProcess.FORM)
            {
                callback.RunMethod(thread);
            }
        }

        public virtual void LoadDefaultValuesTotal(CLS_Enums_Info.OriginType Origen, int CurrentArticle,
         CLS_Enums_Info.VerificationType TipoVerificacion)
        {

            // The lambda body does not run during this method call. The dtResult fields, ArtType
            // and the connection are only touched when the thread itself runs.
            Thread thread = new Thread(() =>
            {
                CLS_VerificationDOFBL _offical = new CLS_VerificationDOFBL();
                CLS_VerificationNotificationsBL _notif = new CLS_VerificationNotificationsBL();

                // One connection is opened per run and passed by ref to every grid loader, so all
                // loads in a run share it. Open is called before the try block, so catch and
                // finally only cover the work that follows a successful Open.
                System.Data.SqlClient.SqlConnection sqlConn = new System.Data.SqlClient.SqlConnection(ConnectionString);
                sqlConn.Open();

                try
                {


                    // CurrentArticle arrives as an int and is compared with the integer value of
                    // Articulo69. Any other number, not only the one for Articulo69B, selects 69B.
                    if (CurrentArticle == Convert.ToInt32(CLS_Enums_Info.ArticleType.Articulo69))
                    {
                        ArtType = CLS_Enums_Info.ArticleType.Articulo69;

                    }
                    else
                    {
                        ArtType = CLS_Enums_Info.ArticleType.Articulo69B;
                    }

                    // _result starts true, and each loader reports failure by setting it false
                    // through ref. The check after every call turns that flag into an exception,
                    // so all failures leave through the single catch.
                    bool _result = true;

                    // The previous run's tables are disposed and replaced with empty ones. A
                    // branch that does not load one of them leaves an empty table in that field.
                    if (dtResultIndividual != null)
                    {
                        dtResultIndividual.Dispose();
                    }

                    dtResultIndividual = new DataTable();

                    if (dtResultGeneral != null)
                    {
                        dtResultGeneral.Dispose();
                    }

                    // In the 69B branch below, both of these fresh tables stay empty, because its
                    // results go to dtResultDOFIndividual and dtResultDOFGeneral.
                    dtResultGeneral = new DataTable();

                    if (CurrentArticle == Convert.ToInt32(CLS_Enums_Info.ArticleType.Articulo69))
                    {
                        // StyleType chooses which single 69 grid is loaded. The other result table
                        // remains the empty one created above.
                        if (StyleType == CLS_Enums_Info.GeneralOrIndividual.General)
                        {
                            // FASE 1 // Carga Tabla de resultados general
                            dtResultGeneral = LoadGridGeneralA69(CLS_Enums_Info.LoadType.CargarGrid, TipoVerificacion, CLS_Enums_Info.OriginType.Todos, ref _result, ref sqlConn);
                            if (!_result) { throw new Exception(); }
                            // The loaded table is stored in the field and also sent as TableValue,
                            // so listeners receive the same DataTable instance the class keeps.
                            callback.FireEvent(new CLS_BackgroundResponseInfo
                            { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepDTResults, TableValue = dtResultGeneral });
                        }
                        else
                        {
                            //// PUBLICACION 1
                            callback.FireEvent(new CLS_BackgroundResponseInfo
                            {
                                StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepGARNError,
                                MssgDet = "Consultando DOF...",
                                MssgGral = "69"
                            });

                            // FASE 1 // Carga Tabla de resultados individual
                            dtResultIndividual = LoadGridIndividualA69(Origen, CLS_Enums_Info.LoadType.CargarGrid, ref _result, ref sqlConn);
                            if (!_result) { throw new Exception(); }
                            // The individual table is sent under StepDTResultsIndividual, separate
                            // from the StepDTResults step used for the general grid.
                            callback.FireEvent(new CLS_BackgroundResponseInfo
                            { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepDTResultsIndividual, TableValue = dtResultIndividual });

                        }

                        // FASE 2 // Recuperamos la ultima verificacion
                        string tmpUltVerif = UltimaVerificacion(CLS_Enums_Info.ArticleType.Articulo69, ref _result);
                        // An empty string from UltimaVerificacion is not a failure;
                        // StepLastVerification is still fired, with an empty StrValue. Only an
                        // exception inside UltimaVerificacion sets _result false.
                        if (!_result) { throw new Exception(); }
                        callback.FireEvent(new CLS_BackgroundResponseInfo
                        { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepLastVerification, StrValue = tmpUltVerif });

                        // FASE 3 // Recuperamos la ultima fecha de descarga
                        UltimaFechaDescarga(TipoVerificacion, ref _result);
                        // The StepDateTimes event carries no payload. It only signals that
                        // UltimaFechaDescarga finished with _result still true.
                        if (!_result) { throw new Exception(); }
                        callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepDateTimes });

                    }
                    else
                    {
                        // For 69B, the DOF individual table comes from a separate
                        // CLS_VerificationDOFBL instance, while the DOF general table comes from
                        // this class's own LoadGridDOFGeneralA69B. The individual table is loaded
                        // and sent first, and the general table second.
                        dtResultDOFIndividual = _offical.LoadGridDOFIndividualA69B(Origen, CLS_Enums_Info.LoadType.CargarGrid,
                             ref _result, ref sqlConn);
                        if (!_result) { throw new Exception(); }

                        callback.FireEvent(new CLS_BackgroundResponseInfo
                        { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepDTResultsIndividual, TableValue = dtResultDOFIndividual });

                        dtResultDOFGeneral = LoadGridDOFGeneralA69B(Origen, CLS_Enums_Info.LoadType.CargarGrid, TipoVerificacion, ref _result, ref sqlConn);
                        if (!_result) { throw new Exception(); }
                        callback.FireEvent(new CLS_BackgroundResponseInfo
                        { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepDTResults, TableValue = dtResultDOFGeneral });


                        // FASE 2 // Recuperamos la ultima verificacion
                        string tmpUltVerif = UltimaVerificacion(CLS_Enums_Info.ArticleType.Articulo69B, ref _result);
                        if (!_result) { throw new Exception(); }
                        callback.FireEvent(new CLS_BackgroundResponseInfo
                        { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepLastVerification, StrValue = tmpUltVerif });

                        // FASE 3 // Recuperamos la ultima fecha de descarga
                        UltimaFechaDescarga(TipoVerificacion, ref _result);
                        if (!_result) { throw new Exception(); }
                        callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepDateTimes });


                    }
                    // StepSTFinishIni is fired only when every step succeeded; the error path
                    // calls StopByError instead. LoadDefaultValuesTotalAV ends with StepSTFinish
                    // rather than this step.
                    callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepSTFinishIni });
                    return;
                }
                catch (Exception) { sqlConn.Close(); StopByError(); return; }
                finally { sqlConn.Close(); }
            });


            // The thread is handed to the callback only when LorvavexProcess exists and FORM is
            // true. Otherwise the method returns without loading anything.
            if (LorvavexProcess != null && LorvavexProcess.FORM)
            {
                callback.RunMethod(thread);
            }
        }

        /// <summary>
        /// Same flow as LoadDefaultValuesTotal, except that every loader gets
        /// LoadType.CargarGridOrdenado. For 69B the branch depends on OriginVer instead of always
        /// loading the DOF tables. A successful run ends with StepSTFinish.
        /// </summary>
        public virtual void LoadDefaultValuesTotalAV(CLS_Enums_Info.OriginType Origen, int CurrentArticle,
        CLS_Enums_Info.VerificationType TipoVerificacion)
        {

            Thread thread = new Thread(() =>
            {

                CLS_VerificationDOFBL _offical = new CLS_VerificationDOFBL();
                CLS_VerificationNotificationsBL _notif = new CLS_VerificationNotificationsBL();

                // As in the other threaded loader, the connection is created and opened inside the
                // thread, before the try block, and is shared by ref with every loader in the run.
                System.Data.SqlClient.SqlConnection sqlConn = new System.Data.SqlClient.SqlConnection(ConnectionString);
                sqlConn.Open();

                try
                {
                    // Any CurrentArticle other than the integer value of Articulo69 sets ArtType
                    // to Articulo69B.
                    if (CurrentArticle == Convert.ToInt32(CLS_Enums_Info.ArticleType.Articulo69))
                    {
                        ArtType = CLS_Enums_Info.ArticleType.Articulo69;

                    }
                    else
                    {
                        ArtType = CLS_Enums_Info.ArticleType.Articulo69B;
                    }

                    bool _result = true;

                    // The previous result tables are disposed and replaced with empty ones. The
                    // 69B branches leave both empty, because they write to the DOF, notification
                    // and summary fields instead.
                    if (dtResultIndividual != null)
                    {
                        dtResultIndividual.Dispose();
                    }

                    dtResultIndividual = new DataTable();

                    if (dtResultGeneral != null)
                    {
                        dtResultGeneral.Dispose();
                    }

                    dtResultGeneral = new DataTable();

                    if (CurrentArticle == Convert.ToInt32(CLS_Enums_Info.ArticleType.Articulo69))
                    {
                        // StyleType selects the general or the individual 69 grid, as in
                        // LoadDefaultValuesTotal, but with the ordered load type.
                        if (StyleType == CLS_Enums_Info.GeneralOrIndividual.General)
                        {
                            // FASE 1 // Carga Tabla de resultados general
                            dtResultGeneral = LoadGridGeneralA69(CLS_Enums_Info.LoadType.CargarGridOrdenado, TipoVerificacion, CLS_Enums_Info.OriginType.Todos, ref _result, ref sqlConn);
                            if (!_result) { throw new Exception(); }
                            callback.FireEvent(new CLS_BackgroundResponseInfo
                            { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepDTResults, TableValue = dtResultGeneral });
                        }
                        else
                        {
                            //// PUBLICACION 1
                            callback.FireEvent(new CLS_BackgroundResponseInfo
                            {
                                StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepGARNError,
                                MssgDet = "Consultando DOF...",
                                MssgGral = "69"
                            });

                            // FASE 1 // Carga Tabla de resultados individual
                            dtResultIndividual = LoadGridIndividualA69(Origen, CLS_Enums_Info.LoadType.CargarGridOrdenado, ref _result, ref sqlConn);
                            if (!_result) { throw new Exception(); }
                            callback.FireEvent(new CLS_BackgroundResponseInfo
                            { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepDTResultsIndividual, TableValue = dtResultIndividual });


                        }

                        // FASE 2 // Recuperamos la ultima verificacion
                        string tmpUltVerif = UltimaVerificacion(CLS_Enums_Info.ArticleType.Articulo69, ref _result);
                        if (!_result) { throw new Exception(); }
                        callback.FireEvent(new CLS_BackgroundResponseInfo
                        { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepLastVerification, StrValue = tmpUltVerif });

                        // FASE 3 // Recuperamos la ultima fecha de descarga
                        UltimaFechaDescarga(TipoVerificacion, ref _result);
                        if (!_result) { throw new Exception(); }
                        callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepDateTimes });

                    }
                    else
                    {
                        // OriginVer picks the 69B source. OficialesOPublicaciones loads both DOF
                        // tables plus the verification and download dates.
                        // NotificacionesContribuyentes loads the notification table and the
                        // summary report. Any other value loads nothing for 69B and still reaches
                        // StepSTFinish.
                        if (OriginVer == CLS_Enums_Info.OriginVerification.OficialesOPublicaciones)
                        {
                            //// PUBLICACION 1
                            callback.FireEvent(new CLS_BackgroundResponseInfo
                            {
                                StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepGARNError,
                                MssgDet = "Consultando DOF...",
                                MssgGral = "69B"
                            });
                            // The DOF individual table is loaded through CLS_VerificationDOFBL,
                            // and the DOF general table through this class's
                            // LoadGridDOFGeneralA69B, both with the ordered load type.
                            dtResultDOFIndividual = _offical.LoadGridDOFIndividualA69B(Origen, CLS_Enums_Info.LoadType.CargarGridOrdenado,
                           ref _result, ref sqlConn);
                            if (!_result) { throw new Exception(); }

                            callback.FireEvent(new CLS_BackgroundResponseInfo
                            { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepDTResultsIndividual, TableValue = dtResultDOFIndividual });

                            dtResultDOFGeneral = LoadGridDOFGeneralA69B(Origen, CLS_Enums_Info.LoadType.CargarGridOrdenado, TipoVerificacion, ref _result, ref sqlConn);
                            if (!_result) { throw new Exception(); }
                            callback.FireEvent(new CLS_BackgroundResponseInfo
                            { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepDTResults, TableValue = dtResultDOFGeneral });


                            // FASE 2 // Recuperamos la ultima verificacion
                            string tmpUltVerif = UltimaVerificacion(CLS_Enums_Info.ArticleType.Articulo69B, ref _result);
                            if (!_result) { throw new Exception(); }
                            callback.FireEvent(new CLS_BackgroundResponseInfo
                            { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepLastVerification, StrValue = tmpUltVerif });

                            // FASE 3 // Recuperamos la ultima fecha de descarga
                            UltimaFechaDescarga(TipoVerificacion, ref _result);
                            if (!_result) { throw new Exception(); }
                            callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepDateTimes });

                        }
                        else if (OriginVer == CLS_Enums_Info.OriginVerification.NotificacionesContribuyentes)
                        {

                            //// PUBLICACION 3
                            callback.FireEvent(new CLS_BackgroundResponseInfo
                            {
                                StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepGARNError,
                                MssgDet = "Consultando Resumen de Resultados...",
                                MssgGral = "69B"
                            });

                            // The general notification table
                            // is sent under StepDTResults, the same step the general grids use.
                            dtResultNotifGeneral = _notif.LoadGridNOTGeneralA69B(Origen, CLS_Enums_Info.LoadType.CargarGridOrdenado,
                             ref _result, ref sqlConn);
                            if (!_result) { throw new Exception(); }
                            callback.FireEvent(new CLS_BackgroundResponseInfo
                            { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepDTResults, TableValue = dtResultNotifGeneral });

                            //// PUBLICACION 4
                            callback.FireEvent(new CLS_BackgroundResponseInfo
                            {
                                StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepGARNError,
                                MssgDet = "Construyendo Estado de Resultados...",
                                MssgGral = "69B"
                            });

                            // The previous summary table is disposed before the new one is
                            // assigned. The new table is built by LoadGridGeneralResumen69B for
                            // the General view, even though it follows the notification load.
                            if (dtResumenGeneral != null)
                            {
                                dtResumenGeneral.Dispose();
                            }

                            dtResumenGeneral = LoadGridGeneralResumen69B(Origen, CLS_Enums_Info.LoadType.CargarGridOrdenado,
                                CLS_Enums_Info.GeneralOrIndividual.General, ref _result, ref sqlConn);
                            // Only after this check is the summary sent under StepDTResultReport,
                            // so a failed summary never reaches listeners.
                            if (!_result) { throw new Exception(); }

                            // PUBLICACION 5
                            callback.FireEvent(new CLS_BackgroundResponseInfo
                            { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepDTResultReport, TableValue = dtResumenGeneral });

                            // The notification branch fires StepGARNFinal before StepSTFinish.
                            // Unlike the DOF branch, it fires no StepLastVerification or
                            // StepDateTimes.
                            callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepGARNFinal });
                        }

                    }
                    // StepSTFinish marks a completed run of this loader; the error path goes to
                    // StopByError instead.
                    callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepSTFinish });
                    return;
                }
                catch (Exception) { sqlConn.Close(); StopByError(); return; }
                finally { sqlConn.Close(); }
            });


            // Same gating as the other threaded loaders: if LorvavexProcess is null or FORM is
            // false, the thread is built but never handed to callback.RunMethod.
            if (LorvavexProcess != null && LorvavexProcess.FORM)
            {
                callback.RunMethod(thread);
            }
        }

        /// <summary>
        /// Runs its thread only under the same LorvavexProcess and FORM condition as the other
        /// loaders.
        /// </summary>
        public virtual void LoadDefaulValuesNewRFC(CLS_Enums_Info.OriginType Origen, int CurrentArticle)
        {

            Thread thread = new Thread(() =>
            {

            });


            if (LorvavexProcess != null && LorvavexProcess.FORM)
            {
                callback.RunMethod(thread);
            }
        }

        /// <summary>
        /// Runs its thread only when LorvavexProcess exists and FORM is true.
        /// </summary>
        public virtual void CambiarEstatusInvestigacion(GridCheckBoxRowSelector TempGridCheckMark, string Estatus, CLS_Enums_Info.ArticleType CurrentArticle,
            CLS_Enums_Info.GeneralOrIndividual TypeGenInd, DataTable dt)
        {

            Thread thread = new Thread(() =>
            {

            });


            if (LorvavexProcess != null && LorvavexProcess.FORM)
            {
                callback.RunMethod(thread);
            }
        }

        /// <summary>
        /// Runs its thread only when LorvavexProcess exists and FORM is true.
        /// </summary>
        public virtual void CambiarEstatusInvestigacionGeneral(GridCheckBoxRowSelector TempGridCheckMark, string Estatus)
        {

            Thread thread = new Thread(() =>
            {

            });


            if (LorvavexProcess != null && LorvavexProcess.FORM)
            {
                callback.RunMethod(thread);
            }
        }

        /// <summary>
        /// Obtiene la fecha de la ultima verificación realizada para el artículo indicado.
        /// </summary>
        public string UltimaVerificacion(CLS_Enums_Info.ArticleType CurrentArticle, ref bool _result)
        {
            try
            {
                string _DatoCampo = string.Empty;
                CLS_HistorialVerificacionArticulo69Info _insert = new CLS_HistorialVerificacionArticulo69Info();

                CLS_HistorialVerificacionArticulo69BAL _HistorialVerificacionA69BAL = new CLS_HistorialVerificacionArticulo69BAL();

                string strArticulo = string.Empty;

                // Articulo69 maps to "69", and every other article maps to "69B". That string is
                // the key passed to GetLasHistorial.
                if (CurrentArticle == CLS_Enums_Info.ArticleType.Articulo69)
                {
                    strArticulo = "69";
                }
                else
                {
                    strArticulo = "69B";
                }

                _insert = _HistorialVerificacionA69BAL.GetLasHistorial(strArticulo);
                // A null result means no history exists. The non-null path returns without
                // assigning _result, so the flag keeps whatever value the caller passed in.
                if (_insert != null)
                {

                    // Se envia la fecha de descarga, si existe
                    if (!String.IsNullOrEmpty(_insert.FechaVerificacion.ToString()))
                    {
                        // The date is formatted as a four-digit year, two-digit month and
                        // two-digit day joined by hyphens, with no time part. If the check fails,
                        // the empty string set at the start is returned.
                        _DatoCampo = _insert.FechaVerificacion.ToString("yyyy-MM-dd");
                    }

                    return _DatoCampo;
                }

                // With no history record, the method reports success and returns an empty string,
                // which the loaders still forward under StepLastVerification.
                _result = true;
                return string.Empty;

            }
            catch (Exception oe1)
            {
                // Any exception sets _result false and records the message through AddError. The
                // calling loaders then throw and end in StopByError.
                _result = false;
                AddError(String.Format("Error al cargar ultima verificación. Error: {0}", oe1.Message));

                return string.Empty;
            }
        }

        /// <summary>
        /// Synchronous variant that runs on the caller's thread, without a Thread or the
        /// LorvavexProcess check. Every callback event is fired from that thread. For 69B it has
        /// three variants: publications, the General view and the Individual view.
        /// </summary>
        public virtual void LoadDefaultValuesA69(CLS_Enums_Info.OriginType Origen, int CurrentArticle,
         CLS_Enums_Info.VerificationType TipoVerificacion)
        {

            // Runs entirely on the caller's thread. The DOF and notification helpers are created
            // fresh on each call.
            CLS_VerificationDOFBL _offical = new CLS_VerificationDOFBL();
            CLS_VerificationNotificationsBL _notif = new CLS_VerificationNotificationsBL();
                        
            // The connection is opened and ArtType is set before the try block, so these steps are
            // outside the catch and finally below. The connection is passed by ref to every loader
            // and closed in finally.
            System.Data.SqlClient.SqlConnection sqlConn = new System.Data.SqlClient.SqlConnection(ConnectionString);
            sqlConn.Open();

            if (CurrentArticle == Convert.ToInt32(CLS_Enums_Info.ArticleType.Articulo69))
            {
                ArtType = CLS_Enums_Info.ArticleType.Articulo69;

            }
            else
            {
                ArtType = CLS_Enums_Info.ArticleType.Articulo69B;
            }



            try
            {
                bool _result = true;

                // The previous general and individual tables are disposed and replaced with empty
                // ones before any loader runs.
                if (dtResultIndividual != null)
                {
                    dtResultIndividual.Dispose();
                }

                dtResultIndividual = new DataTable();

                if (dtResultGeneral != null)
                {
                    dtResultGeneral.Dispose();
                }

                dtResultGeneral = new DataTable();

                if (CurrentArticle == Convert.ToInt32(CLS_Enums_Info.ArticleType.Articulo69))
                {
                    if (StyleType == CLS_Enums_Info.GeneralOrIndividual.General)
                    {
                        dtResultGeneral = LoadGridGeneralA69(CLS_Enums_Info.LoadType.CargarGrid, TipoVerificacion, CLS_Enums_Info.OriginType.Todos, ref _result,ref sqlConn);
                        if (!_result) { throw new Exception(); }
                        callback.FireEvent(new CLS_BackgroundResponseInfo
                        { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepDTResults, TableValue = dtResultGeneral });
                    }
                    else
                    {
                        //// PUBLICACION 1
                        callback.FireEvent(new CLS_BackgroundResponseInfo
                        {
                            StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepGARNError,
                            MssgDet = "Consultando DOF...",
                            MssgGral = "69"
                        });

                        dtResultIndividual = LoadGridIndividualA69(Origen, CLS_Enums_Info.LoadType.CargarGrid, ref _result, ref sqlConn);
                        if (!_result) { throw new Exception(); }
                        callback.FireEvent(new CLS_BackgroundResponseInfo
                        { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepDTResultsIndividual, TableValue = dtResultIndividual });


                    }

                    // FASE 2 // Recuperamos la ultima verificacion
                    string tmpUltVerif = UltimaVerificacion(CLS_Enums_Info.ArticleType.Articulo69, ref _result);
                    if (!_result) { throw new Exception(); }
                    callback.FireEvent(new CLS_BackgroundResponseInfo
                    { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepLastVerification, StrValue = tmpUltVerif });

                    // FASE 3 // Recuperamos la ultima fecha de descarga
                    UltimaFechaDescarga(TipoVerificacion, ref _result);
                    if (!_result) { throw new Exception(); }
                    callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepDateTimes });

                }
                else
                {
                    // Verificacion por Oficiales o por estilo General/Individual
                    if (OriginVer == CLS_Enums_Info.OriginVerification.OficialesOPublicaciones)
                    {
                        // BITACORA 1
                        callback.FireEvent(new CLS_BackgroundResponseInfo
                        {
                            StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepGARNError,
                            MssgDet = "Consultando DOF...",
                            MssgGral = "69B"
                        });

                        dtResultIndividual = LoadGridIndividualA69B(Origen, CLS_Enums_Info.LoadType.CargarGrid,
                            TipoVerificacion, string.Empty, ref _result, ref sqlConn);
                        if (!_result) { throw new Exception(); }
                        callback.FireEvent(new CLS_BackgroundResponseInfo
                        { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepDTResultsIndividual, TableValue = dtResultIndividual });

                        dtResultGeneral = LoadGridGeneralA69B(CLS_Enums_Info.LoadType.CargarGrid,
                            TipoVerificacion, CLS_Enums_Info.OriginType.Todos, ref _result, ref sqlConn);
                        if (!_result) { throw new Exception(); }
                        // The two tables land in dtResultIndividual and dtResultGeneral, so this
                        // path fills the same fields the 69 branch uses.
                        callback.FireEvent(new CLS_BackgroundResponseInfo
                        { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepDTResults, TableValue = dtResultGeneral });

                        // Recuperamos la ultima verificacion
                        string tmpUltVerif = UltimaVerificacion(CLS_Enums_Info.ArticleType.Articulo69B, ref _result);
                        if (!_result) { throw new Exception(); }
                        callback.FireEvent(new CLS_BackgroundResponseInfo
                        { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepLastVerification, StrValue = tmpUltVerif });

                        // Recuperamos la ultima fecha de descarga
                        UltimaFechaDescarga(TipoVerificacion, ref _result);
                        if (!_result) { throw new Exception(); }
                        callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepDateTimes });

                    }
                    else if (StyleType == CLS_Enums_Info.GeneralOrIndividual.General)
                    {

                        // BITACORA 1
                        callback.FireEvent(new CLS_BackgroundResponseInfo
                        {
                            StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepGARNError,
                            MssgDet = "Consultando Publicaciones en Empresas...",
                            MssgGral = "69B"
                        });

                        dtResultGeneral = LoadGridGeneralA69B(CLS_Enums_Info.LoadType.CargarGrid,
                            TipoVerificacion, CLS_Enums_Info.OriginType.Todos, ref _result, ref sqlConn);
                        if (!_result) { throw new Exception(); }
                        callback.FireEvent(new CLS_BackgroundResponseInfo
                        { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepDTResults, TableValue = dtResultGeneral });

                        // Recuperamos la ultima verificacion
                        string tmpUltVerif = UltimaVerificacion(CLS_Enums_Info.ArticleType.Articulo69B, ref _result);
                        if (!_result) { throw new Exception(); }
                        callback.FireEvent(new CLS_BackgroundResponseInfo
                        { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepLastVerification, StrValue = tmpUltVerif });


                        // Recuperamos la ultima fecha de descarga
                        UltimaFechaDescarga(TipoVerificacion, ref _result);
                        // The three download-date lookups run back to back, and a single
                        // StepDateTimes event follows them. A listener gets that event only after
                        // all three succeed; a failure in any of them skips it.
                        if (!_result) { throw new Exception(); }

                        UltimaFechaDescargaDOF(TipoVerificacion, ref _result);
                        if (!_result) { throw new Exception(); }
                        UltimaFechaDescargaNOT(TipoVerificacion, ref _result);
                        if (!_result) { throw new Exception(); }
                        callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepDateTimes });





                        // After the dates, the DOF general table from CLS_VerificationDOFBL is
                        // sent under StepDTResultsDOF, a step separate from the StepDTResults used
                        // for the general grid.
                        dtResultDOFGeneral = _offical.LoadGridDOFGeneralA69B(Origen, CLS_Enums_Info.LoadType.CargarGrid,
                            ref _result, ref sqlConn);
                        if (!_result) { throw new Exception(); }
                        callback.FireEvent(new CLS_BackgroundResponseInfo
                        { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepDTResultsDOF, TableValue = dtResultDOFGeneral });

                        // 0.- Bloque de Obtención de datos
                        //// PUBLICACION 2
                        callback.FireEvent(new CLS_BackgroundResponseInfo
                        { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepConsultingNotif });

                        // The general notification table is stored in dtResultNotifGeneral and
                        // sent under StepDTResultsNot.
                        dtResultNotifGeneral = _notif.LoadGridNOTGeneralA69B(Origen, CLS_Enums_Info.LoadType.CargarGrid,
                            ref _result, ref sqlConn);
                        if (!_result) { throw new Exception(); }
                       callback.FireEvent(new CLS_BackgroundResponseInfo
                        { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepDTResultsNot, TableValue = dtResultNotifGeneral });

                        //// PUBLICACION 4
                        callback.FireEvent(new CLS_BackgroundResponseInfo
                        { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepBuildingResume });

                        // The previous summary table is disposed before LoadGridGeneralResumen69B
                        // replaces it with the General view of the report.
                        if (dtResumenGeneral != null)
                        {
                            dtResumenGeneral.Dispose();
                        }

                        dtResumenGeneral = LoadGridGeneralResumen69B(Origen, CLS_Enums_Info.LoadType.CargarGrid,
                            CLS_Enums_Info.GeneralOrIndividual.General, ref _result, ref sqlConn);
                        if (!_result) { throw new Exception(); }

                        // PUBLICACION 5
                        callback.FireEvent(new CLS_BackgroundResponseInfo
                        { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepDTResultReport, TableValue = dtResumenGeneral });

                        // This path fires StepGARNFinal here, and then StepSTFinishIni after
                        // leaving the branch.
                        callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepGARNFinal });
                    }
                    else
                    {
                        //// PUBLICACION 1
                        callback.FireEvent(new CLS_BackgroundResponseInfo
                        {
                            StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepGARNError,
                            MssgDet = "Consultando DOF...",
                            MssgGral = "69B"
                        });
                        dtResultIndividual = LoadGridIndividualA69B(CLS_Enums_Info.OriginType.Todos, CLS_Enums_Info.LoadType.CargarGrid,
                            TipoVerificacion, string.Empty, ref _result, ref sqlConn);
                        if (!_result) { throw new Exception(); }

                        callback.FireEvent(new CLS_BackgroundResponseInfo
                        { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepDTResultsIndividual, TableValue = dtResultIndividual });

                        // Recuperamos la ultima verificacion
                        string tmpUltVerif = UltimaVerificacion(CLS_Enums_Info.ArticleType.Articulo69B, ref _result);
                        if (!_result) { throw new Exception(); }
                        callback.FireEvent(new CLS_BackgroundResponseInfo
                        { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepLastVerification, StrValue = tmpUltVerif });


                        // Recuperamos la ultima fecha de descarga
                        UltimaFechaDescarga(TipoVerificacion, ref _result);
                        if (!_result) { throw new Exception(); }

                        // As in the General path, all three download-date lookups must succeed
                        // before the single StepDateTimes event is fired.
                        UltimaFechaDescargaDOF(TipoVerificacion, ref _result);
                        if (!_result) { throw new Exception(); }
                        UltimaFechaDescargaNOT(TipoVerificacion, ref _result);
                        if (!_result) { throw new Exception(); }
                        callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepDateTimes });

                        // 0.- Bloque de Obtención de datos
                        dtResultDOFIndividual = _offical.LoadGridDOFIndividualA69B(Origen, CLS_Enums_Info.LoadType.CargarGrid,
                            ref _result, ref sqlConn);
                        if (!_result) { throw new Exception(); }

                        callback.FireEvent(new CLS_BackgroundResponseInfo
                        { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepDTResultsDOFIndividual, TableValue = dtResultDOFIndividual });

                        //// PUBLICACION 3
                        callback.FireEvent(new CLS_BackgroundResponseInfo
                        { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepConsultingNotif });

                        dtResultNotifIndividual = _notif.LoadGridNOTIndividualA69B(Origen, CLS_Enums_Info.LoadType.CargarGrid,
                            ref _result, ref sqlConn);
                        if (!_result) { throw new Exception(); }
                        callback.FireEvent(new CLS_BackgroundResponseInfo
                        { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepDTResultsNotInd, TableValue = dtResultNotifIndividual });


                        //// PUBLICACION 4
                        callback.FireEvent(new CLS_BackgroundResponseInfo
                        { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepBuildingResume });
                        
                        if (dtResumenGeneral != null)
                        {
                            dtResumenGeneral.Dispose();
                        }

                        // The Individual view of the summary is still stored in dtResumenGeneral
                        // and sent under StepDTResultReport, the same field and step the General
                        // path uses.
                        dtResumenGeneral = LoadGridGeneralResumen69B(Origen, CLS_Enums_Info.LoadType.CargarGrid,
                            CLS_Enums_Info.GeneralOrIndividual.Individual, ref _result, ref sqlConn);
                        if (!_result) { throw new Exception(); }

                        // PUBLICACION 5
                        callback.FireEvent(new CLS_BackgroundResponseInfo
                        { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepDTResultReport, TableValue = dtResumenGeneral });

                        callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepGARNFinal });
                    }

                    
                }

                // StepSTFinishIni closes every successful path of this method, including the 69B
                // paths that already fired StepGARNFinal.
                callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = CLS_Enums_Info.HistorialCloudTask_Step.StepSTFinishIni });
                return;
            }
            catch (Exception) { sqlConn.Close(); StopByError(); return; }
            finally { sqlConn.Close(); }
        }



    }
}
