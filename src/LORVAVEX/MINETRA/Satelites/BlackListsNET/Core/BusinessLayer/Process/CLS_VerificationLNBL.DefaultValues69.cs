/*
 * Runs a verification pass for one article and reports progress to a background task. Each stage
 * fires a CLS_BackgroundResponseInfo event through callback, carrying a StepCustom label and,
 * where a stage produced a table or string, that value. LoadDefaultValuesA69TotalAV and
 * LoadDefaultValuesA69Total share one structure: open a SqlConnection, pick one of four branches
 * from CurrentArticle, OriginVer and StyleType, then call loaders in a fixed order, passing the
 * same connection and a shared blnContinue flag by reference. Results land in the class's
 * dtResult*, dtResultDOF*, dtResultNotif* and dtResumenGeneral fields as well as in the events.
 * LoadDefaulValuesNewRFC69b fills the general, DOF and notification fields from NEWRFC loaders
 * without opening a connection, and all three end with "Step Fin Procedimiento LORVAVEX" on
 * success.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process
{
    using PROCNASA.BackgroundTask;
    using static EntityObjects.CLS_Enums_Info;


    public partial class CLS_VerificationLNBL
    {
        #region Metodos

        /// <summary>
        /// Runs one verification pass and reports each stage to the background task through
        /// callback events. Each loader signals failure by clearing blnContinue. Every check turns
        /// that into an exception so the catch block ends the run through StopByError. Exceptions
        /// thrown by the loaders themselves take the same path. The closing "Step Fin Procedimiento
        /// LORVAVEX" event is fired only when every stage succeeded.
        /// </summary>
        public virtual void LoadDefaultValuesA69TotalAV(OriginType Origen, int CurrentArticle, VerificationType TipoVerificacion)
        {
            // Helpers from sibling business classes, used only by the two 69B branches that load
            // DOF and notification tables; they are created up front even when the Articulo69
            // branch never touches them.
            CLS_VerificationDOFBL clsVerificationDOFBL = new CLS_VerificationDOFBL();
            CLS_VerificationNotificationsBL clsVerificationNotificationsBL = new CLS_VerificationNotificationsBL();

            // One connection serves every loader of the run: it is passed by ref to each, so they
            // all work on this open connection. Open runs outside the try, so a failure to connect
            // reaches the caller without StopByError and before any event is fired.
            SqlConnection cn = new SqlConnection(ConnectionString);
            cn.Open();

            try
            {
                // Shared failure flag. A loader clears it to report failure, and every clear is
                // turned into an exception right away, so it is still true whenever the next
                // loader is called.
                Boolean blnContinue = true;

                // The previous run's tables are disposed before replacement when the same instance
                // runs again; the null check covers a field that has never been assigned.
                if (dtResultIndividual != null)
                    dtResultIndividual.Dispose();

                // Fresh empty tables mean that a branch loading only one of the two leaves the
                // other empty rather than holding the previous run's data. For example, the
                // Articulo69 branch fills only one of them, depending on StyleType.
                dtResultIndividual = new DataTable();

                if (dtResultGeneral != null)
                    dtResultGeneral.Dispose();

                dtResultGeneral = new DataTable();

                // Branches are tested in order. CurrentArticle equal to the integer value of
                // ArticleType.Articulo69 wins, then OriginVer Individual, then StyleType General,
                // and anything else falls to the last branch. With another article, OriginVer
                // Individual and StyleType General, the second branch runs and StyleType is never
                // read.
                if (CurrentArticle == Convert.ToInt32(ArticleType.Articulo69))
                {
                    // In the general style no "Step Inicio Verificación" event precedes the load,
                    // unlike the individual style below; the listener only receives "Step Fin
                    // Verificacion" with the table.
                    if (StyleType == GeneralOrIndividual.General)
                    {
                        dtResultGeneral = LoadGridGeneralA69TotalAV(LoadType.CargarGrid, TipoVerificacion, OriginType.Todos, ref blnContinue, ref cn);
                        // The parameterless exception only transfers control to the catch, which
                        // discards its type and message, so every loader failure is handled
                        // identically.
                        if (!blnContinue)
                            throw new Exception();

                        // TableValue receives the same DataTable reference just stored in
                        // dtResultGeneral, so the field and the event carry one object.
                        callback.FireEvent(new CLS_BackgroundResponseInfo()
                        {
                            StepCustom = "Step Fin Verificacion",
                            TableValue = dtResultGeneral
                        });
                    }
                    else
                    {
                        // MssgDet and MssgGral carry display text alongside the StepCustom label
                        // announcing the start of the individual load.
                        callback.FireEvent(new CLS_BackgroundResponseInfo()
                        {
                            StepCustom = "Step Inicio Verificación",
                            MssgDet = "Obteniendo Datos del Listado 69b",
                            MssgGral = "Listado 69-B",
                        });

                        // The individual loader for this article takes the caller's Origen and no
                        // verification type.
                        dtResultIndividual = LoadGridIndividualA69(Origen, LoadType.CargarGrid, ref blnContinue, ref cn);
                        if (!blnContinue)
                            throw new Exception();

                        callback.FireEvent(new CLS_BackgroundResponseInfo()
                        {
                            StepCustom = "Step Fin Individual",
                            TableValue = dtResultIndividual
                        });
                    }

                    // The string from UltimaVerificacion, here for Articulo69, is forwarded
                    // unchanged as StrValue in the next event.
                    string strFecha1 = UltimaVerificacion(ArticleType.Articulo69, ref blnContinue);
                    if (!blnContinue)
                        throw new Exception();

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Obtiene Ultima Verificacion",
                        StrValue = strFecha1
                    });

                    // Only blnContinue is inspected after this call; this method uses nothing else
                    // from it. In the Articulo69 branch it is the only date step, with no DOF or
                    // NOT counterpart.
                    UltimaFechaDescarga(TipoVerificacion, ref blnContinue);
                    if (!blnContinue)
                        throw new Exception();


                    // Ends the Articulo69 branch; no DOF, notification or summary events follow on
                    // this path.
                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin Verificacion Todas las Fechas"
                    });
                }
                else
                if (OriginVer == OriginVerification.Individual)
                {
                    // Reached only when CurrentArticle is not Articulo69; the article given to
                    // UltimaVerificacion below is fixed at Articulo69B whatever other value
                    // CurrentArticle held.
                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Inicio Verificación",
                        MssgDet = "Obteniendo Datos del Generala",
                        MssgGral = "Listado 69-B",
                    });

                    // Here individual data load before general data, and both fields end up
                    // filled. String.Empty is passed as the fifth argument.
                    dtResultIndividual = LoadGridIndividualA69B(Origen, LoadType.CargarGrid, TipoVerificacion, String.Empty, ref blnContinue, ref cn);
                    if (!blnContinue)
                        throw new Exception();

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin Individual",
                        TableValue = dtResultIndividual
                    });

                    dtResultGeneral = LoadGridGeneralA69B(LoadType.CargarGrid, TipoVerificacion, OriginType.Todos, ref blnContinue, ref cn);
                    if (!blnContinue)
                        throw new Exception();

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin Verificacion",
                        TableValue = dtResultGeneral
                    });

                    // After both tables load, the Articulo69B last-verification lookup follows,
                    // then a single date step; this branch runs no DOF or NOT date lookups and no
                    // DOF, notification or summary loads.
                    string strFecha2 = UltimaVerificacion(ArticleType.Articulo69B, ref blnContinue);
                    if (!blnContinue)
                        throw new Exception();

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Obtiene Ultima Verificacion",
                        StrValue = strFecha2
                    });

                    UltimaFechaDescarga(TipoVerificacion, ref blnContinue);
                    if (!blnContinue)
                        throw new Exception();

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin Verificacion Todas las Fechas"
                    });
                }
                else
                if (StyleType == GeneralOrIndividual.General)
                {
                    // The general-style 69B branch loads the main table, three date lookups, the
                    // DOF and notification totals through the helper classes, and a summary table,
                    // firing an event around each.
                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Inicio Verificación",
                        MssgDet = "Obteniendo Datos del Generala",
                        MssgGral = "Listado 69-B",
                    });

                    // LoadDefaultValuesA69Total differs from this method only at the matching
                    // loader calls, using LoadGridGeneralA69Total, LoadGridGeneralA69BTotal and
                    // LoadGridGeneralResumen69BTotal instead of the TotalAV variants.
                    dtResultGeneral = LoadGridGeneralA69BTotalAV(LoadType.CargarGrid, TipoVerificacion, OriginType.Todos, ref blnContinue, ref cn);
                    if (!blnContinue)
                        throw new Exception();

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin Verificacion",
                        TableValue = dtResultGeneral
                    });

                    string strFecha3 = UltimaVerificacion(ArticleType.Articulo69B, ref blnContinue);
                    if (!blnContinue)
                        throw new Exception();

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Obtiene Ultima Verificacion",
                        StrValue = strFecha3
                    });

                    UltimaFechaDescarga(TipoVerificacion, ref blnContinue);
                    if (!blnContinue)
                        throw new Exception();

                    // The three date steps run in a fixed order (plain, DOF, then NOT), and each
                    // is checked before the next starts, so a failure in one stops the rest from
                    // running.
                    UltimaFechaDescargaDOF(TipoVerificacion, ref blnContinue);
                    if (!blnContinue)
                        throw new Exception();

                    // All three date steps take TipoVerificacion; the branch reports them together
                    // with one "Step Fin Verificacion Todas las Fechas" event after the last.
                    UltimaFechaDescargaNOT(TipoVerificacion, ref blnContinue);
                    if (!blnContinue)
                        throw new Exception();

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin Verificacion Todas las Fechas"
                    });

                    // The result is stored in dtResultDOFGeneral, which is not reset at the start
                    // of the method, so branches that skip this step leave that field as an
                    // earlier run set it.
                    dtResultDOFGeneral = clsVerificationDOFBL.LoadGridDOFGeneralA69BTotal(Origen, LoadType.CargarGrid, ref blnContinue, ref cn);
                    if (!blnContinue)
                        throw new Exception();

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin Total DOF",
                        TableValue = dtResultDOFGeneral
                    });

                    // Start marker for the notification phase, fired before the load begins and
                    // carrying no payload.
                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Notificaciones"
                    });

                    // The notifications helper receives the same connection and flag by ref as
                    // every earlier loader.
                    dtResultNotifGeneral = clsVerificationNotificationsBL.LoadGridNOTGeneralA69BTotal(Origen, LoadType.CargarGrid, ref blnContinue, ref cn);
                    if (!blnContinue)
                        throw new Exception();

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin Notificacion",
                        TableValue = dtResultNotifGeneral
                    });

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Resumen"
                    });

                    // The summary table is the one result replaced mid-branch; its old table is
                    // disposed immediately before the loader runs.
                    if (dtResumenGeneral != null)
                        dtResumenGeneral.Dispose();

                    // The summary uses the caller's Origen and is asked for
                    // GeneralOrIndividual.General, matching this branch.
                    dtResumenGeneral = LoadGridGeneralResumen69BTotalAV(Origen, LoadType.CargarGrid, GeneralOrIndividual.General, ref blnContinue, ref cn);
                    if (!blnContinue)
                        throw new Exception();


                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin Resumen",
                        TableValue = dtResumenGeneral
                    });

                    // The general-style branch sends the same "Step Fin Individual DOFRESNOT"
                    // label as the individual-style branch below.
                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin Individual DOFRESNOT"
                    });
                }
                else
                {
                    // Fallback branch: CurrentArticle is not Articulo69, OriginVer is not
                    // Individual and StyleType is not General.
                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Inicio Verificación",
                        MssgDet = "Obteniendo Datos del Generala",
                        MssgGral = "Listado 69-B",
                    });

                    dtResultIndividual = LoadGridIndividualA69B(OriginType.Todos, LoadType.CargarGrid, TipoVerificacion, String.Empty, ref blnContinue, ref cn);
                    if (!blnContinue)
                        throw new Exception();

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin Individual",
                        TableValue = dtResultIndividual
                    });

                    string strFecha4 = UltimaVerificacion(ArticleType.Articulo69B, ref blnContinue);
                    if (!blnContinue)
                        throw new Exception();

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Obtiene Ultima Verificacion",
                        StrValue = strFecha4
                    });

                    UltimaFechaDescarga(TipoVerificacion, ref blnContinue);
                    if (!blnContinue)
                        throw new Exception();

                    UltimaFechaDescargaDOF(TipoVerificacion, ref blnContinue);
                    if (!blnContinue)
                        throw new Exception();

                    UltimaFechaDescargaNOT(TipoVerificacion, ref blnContinue);
                    if (!blnContinue)
                        throw new Exception();

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin Verificacion Todas las Fechas"
                    });

                    // The individual DOF and notification loaders fill the Individual fields, and
                    // the event label is "Step Fin DOF" rather than the general branch's "Step Fin
                    // Total DOF".
                    dtResultDOFIndividual = clsVerificationDOFBL.LoadGridDOFIndividualA69B(Origen, LoadType.CargarGrid, ref blnContinue, ref cn);
                    if (!blnContinue)
                        throw new Exception();

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin DOF",
                        TableValue = dtResultDOFIndividual
                    });

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Notificaciones"
                    });

                    // Notifications for the individual style come from LoadGridNOTIndividualA69B
                    // into dtResultNotifIndividual.
                    dtResultNotifIndividual = clsVerificationNotificationsBL.LoadGridNOTIndividualA69B(Origen, LoadType.CargarGrid, ref blnContinue, ref cn);
                    if (!blnContinue)
                        throw new Exception();

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin Notificacion",
                        TableValue = dtResultNotifIndividual
                    });

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Resumen",
                    });

                    if (dtResumenGeneral != null)
                        dtResumenGeneral.Dispose();

                    // The individual branch calls LoadGridGeneralResumen69B with
                    // GeneralOrIndividual.Individual but still stores the result in
                    // dtResumenGeneral, so both styles report the summary through one field.
                    dtResumenGeneral = LoadGridGeneralResumen69B(Origen, LoadType.CargarGrid, GeneralOrIndividual.Individual, ref blnContinue, ref cn);
                    if (!blnContinue)
                        throw new Exception();


                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin Resumen",
                        TableValue = dtResumenGeneral
                    });

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin Individual DOFRESNOT"
                    });
                }

                // Reached only if no loader failed in the chosen branch, because every failure
                // leaves through the catch first; its arrival therefore implies each step of that
                // branch completed.
                callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "Step Fin Procedimiento LORVAVEX"
                });
            }
            catch (Exception)
            {
                // SqlConnection.Close may be called more than once without error, so the finally
                // block's second Close on this path has no further effect; the connection is
                // closed before StopByError runs.
                cn.Close();
                // The exception is not rethrown, so the caller sees a normal return and learns of
                // the failure only through what StopByError does.
                StopByError();
            }
            finally
            {
                // Runs on success and on failure alike, releasing the connection on every path
                // that got past Open.
                cn.Close();
            }
        }

        /// <summary>
        /// Same steps, event sequence, ref connection, blnContinue checks and
        /// catch-then-StopByError handling as LoadDefaultValuesA69TotalAV; only the general and
        /// summary loaders differ. A change to the branch logic or the event order in one of the
        /// two methods needs the same change in the other.
        /// </summary>
        public virtual void LoadDefaultValuesA69Total(OriginType Origen, int CurrentArticle, VerificationType TipoVerificacion)
        {
            CLS_VerificationDOFBL clsVerificationDOFBL = new CLS_VerificationDOFBL();
            CLS_VerificationNotificationsBL clsVerificationNotificationsBL = new CLS_VerificationNotificationsBL();

            // Opened outside the try, as in the AV method, so a connection failure propagates to
            // the caller.
            SqlConnection cn = new SqlConnection(ConnectionString);
            cn.Open();

            try
            {
                Boolean blnContinue = true;

                if (dtResultIndividual != null)
                    dtResultIndividual.Dispose();

                dtResultIndividual = new DataTable();

                if (dtResultGeneral != null)
                    dtResultGeneral.Dispose();

                dtResultGeneral = new DataTable();

                // Same four-way choice and priority of CurrentArticle, OriginVer and StyleType as
                // in LoadDefaultValuesA69TotalAV.
                if (CurrentArticle == Convert.ToInt32(ArticleType.Articulo69))
                {
                    if (StyleType == GeneralOrIndividual.General)
                    {
                        dtResultGeneral = LoadGridGeneralA69Total(LoadType.CargarGrid, TipoVerificacion, OriginType.Todos, ref blnContinue, ref cn);
                        if (!blnContinue)
                            throw new Exception();

                        callback.FireEvent(new CLS_BackgroundResponseInfo()
                        {
                            StepCustom = "Step Fin Verificacion",
                            TableValue = dtResultGeneral
                        });
                    }
                    else
                    {
                        callback.FireEvent(new CLS_BackgroundResponseInfo()
                        {
                            StepCustom = "Step Inicio Verificación",
                            MssgDet = "Obteniendo Datos del Listado 69b",
                            MssgGral = "Listado 69-B",
                        });

                        dtResultIndividual = LoadGridIndividualA69(Origen, LoadType.CargarGrid, ref blnContinue, ref cn);
                        if (!blnContinue)
                            throw new Exception();

                        callback.FireEvent(new CLS_BackgroundResponseInfo()
                        {
                            StepCustom = "Step Fin Individual",
                            TableValue = dtResultIndividual
                        });
                    }

                    // The Articulo69 path asks for the last-verification string of Articulo69,
                    // while every other path asks for Articulo69B.
                    string strFecha1 = UltimaVerificacion(ArticleType.Articulo69, ref blnContinue);
                    if (!blnContinue)
                        throw new Exception();

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Obtiene Ultima Verificacion",
                        StrValue = strFecha1
                    });

                    UltimaFechaDescarga(TipoVerificacion, ref blnContinue);
                    if (!blnContinue)
                        throw new Exception();


                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin Verificacion Todas las Fechas"
                    });
                }
                else
                if (OriginVer == OriginVerification.Individual)
                {
                    // Loads individual then general data on the shared connection; no DOF,
                    // notification or summary loader runs in this branch.
                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Inicio Verificación",
                        MssgDet = "Obteniendo Datos del Generala",
                        MssgGral = "Listado 69-B",
                    });

                    dtResultIndividual = LoadGridIndividualA69B(Origen, LoadType.CargarGrid, TipoVerificacion, String.Empty, ref blnContinue, ref cn);
                    if (!blnContinue)
                        throw new Exception();

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin Individual",
                        TableValue = dtResultIndividual
                    });

                    dtResultGeneral = LoadGridGeneralA69B(LoadType.CargarGrid, TipoVerificacion, OriginType.Todos, ref blnContinue, ref cn);
                    if (!blnContinue)
                        throw new Exception();

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin Verificacion",
                        TableValue = dtResultGeneral
                    });

                    string strFecha2 = UltimaVerificacion(ArticleType.Articulo69B, ref blnContinue);
                    if (!blnContinue)
                        throw new Exception();

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Obtiene Ultima Verificacion",
                        StrValue = strFecha2
                    });

                    UltimaFechaDescarga(TipoVerificacion, ref blnContinue);
                    if (!blnContinue)
                        throw new Exception();

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin Verificacion Todas las Fechas"
                    });
                }
                else
                if (StyleType == GeneralOrIndividual.General)
                {
                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Inicio Verificación",
                        MssgDet = "Obteniendo Datos del Generala",
                        MssgGral = "Listado 69-B",
                    });

                    // LoadGridGeneralA69BTotal is the only call in this branch that differs from
                    // the AV method.
                    dtResultGeneral = LoadGridGeneralA69BTotal(LoadType.CargarGrid, TipoVerificacion, OriginType.Todos, ref blnContinue, ref cn);
                    if (!blnContinue)
                        throw new Exception();

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin Verificacion",
                        TableValue = dtResultGeneral
                    });

                    string strFecha3 = UltimaVerificacion(ArticleType.Articulo69B, ref blnContinue);
                    if (!blnContinue)
                        throw new Exception();

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Obtiene Ultima Verificacion",
                        StrValue = strFecha3
                    });

                    UltimaFechaDescarga(TipoVerificacion, ref blnContinue);
                    if (!blnContinue)
                        throw new Exception();

                    UltimaFechaDescargaDOF(TipoVerificacion, ref blnContinue);
                    if (!blnContinue)
                        throw new Exception();

                    UltimaFechaDescargaNOT(TipoVerificacion, ref blnContinue);
                    if (!blnContinue)
                        throw new Exception();

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin Verificacion Todas las Fechas"
                    });

                    dtResultDOFGeneral = clsVerificationDOFBL.LoadGridDOFGeneralA69BTotal(Origen, LoadType.CargarGrid, ref blnContinue, ref cn);
                    if (!blnContinue)
                        throw new Exception();

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin Total DOF",
                        TableValue = dtResultDOFGeneral
                    });

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Notificaciones"
                    });

                    dtResultNotifGeneral = clsVerificationNotificationsBL.LoadGridNOTGeneralA69BTotal(Origen, LoadType.CargarGrid, ref blnContinue, ref cn);
                    if (!blnContinue)
                        throw new Exception();

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin Notificacion",
                        TableValue = dtResultNotifGeneral
                    });

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Resumen"
                    });

                    if (dtResumenGeneral != null)
                        dtResumenGeneral.Dispose();

                    // The general branch builds its summary with LoadGridGeneralResumen69BTotal;
                    // the individual branch below uses LoadGridGeneralResumen69B, as the AV method
                    // does.
                    dtResumenGeneral = LoadGridGeneralResumen69BTotal(Origen, LoadType.CargarGrid, GeneralOrIndividual.General, ref blnContinue, ref cn);
                    if (!blnContinue)
                        throw new Exception();


                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin Resumen",
                        TableValue = dtResumenGeneral
                    });

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin Individual DOFRESNOT"
                    });
                }
                else
                {
                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Inicio Verificación",
                        MssgDet = "Obteniendo Datos del Generala",
                        MssgGral = "Listado 69-B",
                    });

                    dtResultIndividual = LoadGridIndividualA69B(OriginType.Todos, LoadType.CargarGrid, TipoVerificacion, String.Empty, ref blnContinue, ref cn);
                    if (!blnContinue)
                        throw new Exception();

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin Individual",
                        TableValue = dtResultIndividual
                    });

                    string strFecha4 = UltimaVerificacion(ArticleType.Articulo69B, ref blnContinue);
                    if (!blnContinue)
                        throw new Exception();

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Obtiene Ultima Verificacion",
                        StrValue = strFecha4
                    });

                    UltimaFechaDescarga(TipoVerificacion, ref blnContinue);
                    if (!blnContinue)
                        throw new Exception();

                    UltimaFechaDescargaDOF(TipoVerificacion, ref blnContinue);
                    if (!blnContinue)
                        throw new Exception();

                    UltimaFechaDescargaNOT(TipoVerificacion, ref blnContinue);
                    if (!blnContinue)
                        throw new Exception();

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin Verificacion Todas las Fechas"
                    });

                    dtResultDOFIndividual = clsVerificationDOFBL.LoadGridDOFIndividualA69B(Origen, LoadType.CargarGrid, ref blnContinue, ref cn);
                    if (!blnContinue)
                        throw new Exception();

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin DOF",
                        TableValue = dtResultDOFIndividual
                    });

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Notificaciones"
                    });

                    dtResultNotifIndividual = clsVerificationNotificationsBL.LoadGridNOTIndividualA69B(Origen, LoadType.CargarGrid, ref blnContinue, ref cn);
                    if (!blnContinue)
                        throw new Exception();

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin Notificacion",
                        TableValue = dtResultNotifIndividual
                    });

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Resumen"
                    });

                    if (dtResumenGeneral != null)
                        dtResumenGeneral.Dispose();

                    dtResumenGeneral = LoadGridGeneralResumen69B(Origen, LoadType.CargarGrid, GeneralOrIndividual.Individual, ref blnContinue, ref cn);
                    if (!blnContinue)
                        throw new Exception();


                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin Resumen",
                        TableValue = dtResumenGeneral
                    });

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin Individual DOFRESNOT"
                    });
                }

                // Fired only when every step of the chosen branch succeeded.
                callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "Step Fin Procedimiento LORVAVEX"
                });
            }
            catch (Exception)
            {
                // As in the AV method, the exception is discarded after closing the connection and
                // calling StopByError.
                cn.Close();
                StopByError();
            }
            finally
            {
                cn.Close();
            }
        }

        /// <summary>
        /// Builds general-only results from NEWRFC_General, NEWRFC_DOF and NEWRFC_Not without
        /// opening a connection or using a blnContinue flag, so each call either returns a table or
        /// throws. When CurrentArticle equals Articulo69 nothing is loaded and only the closing
        /// event is sent.
        /// </summary>
        public virtual void LoadDefaulValuesNewRFC69b(OriginType Origen, int CurrentArticle)
        {

            // Unlike the other two methods, this try has no finally and never calls StopByError.
            try
            {
                if (CurrentArticle != Convert.ToInt32(ArticleType.Articulo69))
                {
                    // The helpers are created only inside the non-Articulo69 branch, where they
                    // are used.
                    CLS_VerificationDOFBL clsVerificationDOFBL = new CLS_VerificationDOFBL();
                    CLS_VerificationNotificationsBL clsVerificationNotificationsBL = new CLS_VerificationNotificationsBL();

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Inicio Verificación",
                        MssgDet = "Obteniendo Datos del Generala",
                        MssgGral = "Listado 69-B",
                    });

                    // Uses the ArtType field, not the CurrentArticle argument, so the article for
                    // this load comes from instance state set before the call.
                    dtResultGeneral = NEWRFC_General(ArtType);

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin Verificacion",
                        TableValue = dtResultGeneral
                    });

                    // No date lookups run in this method; the event is still sent after the
                    // general table, in the same position as in the other two methods.
                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin Verificacion Todas las Fechas"
                    });

                    // The DOF and notification loaders receive Origen; their results go to the
                    // General fields only.
                    dtResultDOFGeneral = clsVerificationDOFBL.NEWRFC_DOF(Origen);

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin Total DOF",
                        TableValue = dtResultDOFGeneral
                    });

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Notificaciones"
                    });

                    dtResultNotifGeneral = clsVerificationNotificationsBL.NEWRFC_Not(Origen);

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin Notificacion",
                        TableValue = dtResultNotifGeneral
                    });

                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Resumen"
                    });

                    // Ends the branch with "Step Fin General DOFNOTRES", a label different from
                    // the "Step Fin Individual DOFRESNOT" sent by the other two methods.
                    callback.FireEvent(new CLS_BackgroundResponseInfo()
                    {
                        StepCustom = "Step Fin General DOFNOTRES"
                    });
                }

                // Fired for every CurrentArticle value; for Articulo69 it is the only event this
                // method sends.
                callback.FireEvent(new CLS_BackgroundResponseInfo()
                {
                    StepCustom = "Step Fin Procedimiento LORVAVEX"
                });
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace, so any failure reaches the caller
                // without StopByError and without the closing event.
                throw;
            }
        }

        #endregion
    }

}
