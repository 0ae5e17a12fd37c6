/*
 * Runs one named black-list job for a logged-in user and returns its outcome as a response object.
 * ExecuteOption splits a space-separated argument string, passes it to Login, and then dispatches
 * on the option key. Login loads the global configuration, checks the database and the user, and
 * splits the arguments into an option key and a parameter list. Each job switches GLOBAL.CONFIG to
 * a project's databases through VerifySelectProject, then runs a CLS_VerificationLNBL or
 * CLS_DownloadBL worker. The worker's pipe-delimited strResult is parsed into ResponseSZ by
 * GetResponseFromString. Any exception becomes a failure response rather than propagating to the
 * caller.
 */
using LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer;
using MinetraLicenseService = LORVAVEX.MINETRA.CoreFoundation.MinetraLicenseService;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.Estuder.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.Properties;
using LORVAVEX.PROCNASA;
using LORVAVEX.PROCNASA.Classes;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.BusinessLayer;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;

using System.Windows.Forms;
namespace BlackListsNETCore
{
    /// <summary>
    /// Instance state persists between calls. IdProject, ParameterList, IDbitacora and ResponseSZ
    /// keep their last values, so a second ExecuteOption on the same object starts from what the
    /// first left behind.
    /// </summary>
    public class CLS_Execute
    {
        #region OBJETOS PUBLICOS
        /// <summary>
        /// Third whitespace-separated argument, for example "BLAD". ExecuteOption's switch compares
        /// it case-sensitively.
        /// </summary>
        public string OptionKey { get; set; }
        /// <summary>
        /// Arguments from the fourth onward, in order. Login assigns it only when there are more
        /// than three arguments, so otherwise it keeps its previous value, which is null on a fresh
        /// instance.
        /// </summary>
        public List<string> ParameterList { get; set; }
        #endregion

        #region OBJETOS PRIVADOS
        /// <summary>
        /// Last response produced by a job or by the error path. ExecuteOption returns it.
        /// </summary>
        private LORVAVEX.PROCNASA.BusinessLayer.CLS_ServerZeroClient.Response ResponseSZ = new LORVAVEX.PROCNASA.BusinessLayer.CLS_ServerZeroClient.Response();
        /// <summary>
        /// Log entry id used as the first field of the error response. Only the BLAB option
        /// overwrites it, with the download's log id, so other failures report "1" or a value left
        /// by an earlier BLAB run.
        /// </summary>
        private string IDbitacora = "1";
        /// <summary>
        /// Base path captured by Login. performSendEmail passes it on to the worker as
        /// PathLORVAVEX.
        /// </summary>
        private string PathCorp = string.Empty;
        /// <summary>
        /// Project to switch to. A value of 0 makes VerifySelectProject do nothing, leaving the
        /// configuration's current databases in place. The value persists, so a later call without
        /// a project argument reuses the last one.
        /// </summary>
        private int IdProject = 0;
        #endregion

        #region METHOD
        public CLS_Execute()
        {
            
        }

        /// <summary>
        /// Returns an empty string on success or a user-facing message on failure, and never
        /// throws, because every exception becomes its message. Parameters are positional: [0]
        /// user, [1] password, [2] option key, [3..] job parameters. For example, "USR PASS BLAD 0
        /// 1" yields OptionKey "BLAD" and ParameterList ["0","1"].
        /// </summary>
        public string Login(string[] Parameters, string Path)
        {
            try
            {
                // Stored before any check, so it is set even when login then fails.
                PathCorp = Path;
                // First-time setup: builds the configuration without a path and copies its three
                // connection strings into the CONN_STRING_* fields used elsewhere.
                if (GLOBAL.CONFIG == null || String.IsNullOrEmpty(GLOBAL.CONFIG.SystemConnectionString))
                {
                    GLOBAL.CONFIG = new CLS_Config99("Lorvavex");
                    GLOBAL.CONFIG.Read();
                    GLOBAL.CONFIG.CONN_STRING_SIST = GLOBAL.CONFIG.EstuderConnectionString;
                    GLOBAL.CONFIG.CONN_STRING_PASS = GLOBAL.CONFIG.PassConnectionString;
                    GLOBAL.CONFIG.CONN_STRING_BOOK = GLOBAL.CONFIG.SystemConnectionString;
                    GLOBAL.CONFIG.CLAVE_SISTEMA = "BlackListsNET";
                }

                // After the block above, CONFIG is non-null, so this block runs on every call. It
                // rebuilds the configuration from Path, replacing whatever the first block or an
                // earlier VerifySelectProject set.
                if (GLOBAL.CONFIG != null || String.IsNullOrEmpty(GLOBAL.CONFIG.SystemConnectionString))
                {
                    GLOBAL.CONFIG = new CLS_Config99("Lorvavex", Path);
                    GLOBAL.CONFIG.Read();
                    GLOBAL.CONFIG.CONN_STRING_SIST = GLOBAL.CONFIG.EstuderConnectionString;
                    GLOBAL.CONFIG.CONN_STRING_PASS = GLOBAL.CONFIG.PassConnectionString;
                    GLOBAL.CONFIG.CONN_STRING_BOOK = GLOBAL.CONFIG.SystemConnectionString;
                    GLOBAL.CONFIG.CLAVE_SISTEMA = "BlackListsNET";
                }

                // The connection is tested before any user lookup. A server that cannot be reached
                // returns a message naming the configured project.
                if (!SqlHelper.VerifyDatabaseConnection(GLOBAL.CONFIG.SystemConnectionString)) return $"No fue posible conectarse con los datos de conexion: {GLOBAL.CONFIG.ProjectName}";
                // At least user and password are required. On success the found user becomes the
                // process-wide GLOBAL.gUsuario, which later log calls read.
                if (Parameters.Length > 1)
                {
                    if (CLS_USUARIO.ExistUsuario_(Parameters[0], Parameters[1]))
                        GLOBAL.gUsuario = CLS_USUARIO.GetUsuaurioByLogin_(Parameters[0]);
                    else
                        return "El usuario especificado no existe, favor de verificar los datos.";
                }
                else
                {
                    return "No se establecieron los datos de usuario";
                }
                // The option key is mandatory even after a successful login. Anything past it is
                // copied into ParameterList.
                if (Parameters.Length > 2)
                {
                    OptionKey = Parameters[2];
                    if (Parameters.Length > 3)
                    {
                        ParameterList = new List<string>();
                        for (int i = 3; i < Parameters.Length; i++)
                            ParameterList.Add(Parameters[i]);
                    }
                }
                else
                {
                    return "No se ha especificado la opción a ejecutar";
                }
                return string.Empty;
            }

            catch (Exception ex) { return ex.Message; }
        }

        /// <summary>
        /// Entry point. Id identifies the process and is handed to each worker; args is the
        /// space-separated argument string; path is passed to Login. It always returns a Response,
        /// either the job's result or a failure built from the exception message. GLOBAL.gUsuario
        /// must already be set before the call, because the first log write reads its ID; if it is
        /// not, that write throws and the catch returns a failure response.
        /// </summary>
        public object ExecuteOption(string Id, string args, string path)
        {
            try
            {
                new CLS_Bitacora().PushBitacora(GLOBAL.gUsuario.ID, LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects.CLS_BitacoraInfo.eType.Realizó, "ExecuteOption");
                // Splits on single spaces, so two spaces in a row produce an empty argument. That
                // empty argument shifts every later position, for example turning the password
                // into "".
                string[] parameters = args.Split(' ');
                string r = this.Login(parameters, path);
                // Login's message is rethrown so the catch below can wrap it into the standard
                // failure response.
                if (!String.IsNullOrEmpty(r)) throw new Exception(r);
                // Rewrites the parameters XML file beside the executable before the job runs.
                GetParameters();
                switch (this.OptionKey)
                {
                    case "BLAB":
                        // BLAB reads an optional project id from its first parameter. A
                        // non-numeric value throws a FormatException, which surfaces as a failure
                        // response.
                        if (this.ParameterList != null && this.ParameterList.Count > 0) IdProject = Convert.ToInt32(this.ParameterList[0].ToString());
                        VerifySelectProject(IdProject);
                        CLS_DownloadBL download = new CLS_DownloadBL(Id);
                        download.Start();
                        // Line breaks are stripped before parsing so that a multi-line result
                        // still splits on '|' into the expected fields.
                        string s = download.strResult.Replace("\r\n", "").Replace("\n", "").Replace("\r", "");
                        this.ResponseSZ = this.GetResponseFromString(s);
                        // Only this option records the log id used by the error path.
                        this.IDbitacora = download.BitacoraInfo.Id.ToString();
                        break;
                    case "BLAD":
                        // BLAD and BLADAV take the same seven positional parameters. They differ
                        // only in whether the worker's Start or StartTotal runs.
                        this.VerifyListasNegras(this.ParameterList, Id);
                        break;
                    case "BLADAV":
                        this.VerifyListasNegrasTotal(this.ParameterList, Id);
                        break;
                    case "BLAE":
                        new CLS_Bitacora().PushBitacora(GLOBAL.gUsuario.ID, LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects.CLS_BitacoraInfo.eType.Realizó, "BLAE");
                        VerifyNewRFCandStatus(this.ParameterList, Id);
                        break;
                    case "BLAQ":
                        new CLS_Bitacora().PushBitacora(GLOBAL.gUsuario.ID, LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects.CLS_BitacoraInfo.eType.Realizó, "BLAQ");
                        // Same optional project selection as BLAB, applied before the unification
                        // runs.
                        if (this.ParameterList != null && this.ParameterList.Count > 0) IdProject = Convert.ToInt32(this.ParameterList[0].ToString());
                        VerifySelectProject(IdProject);
                        this.UnificarComprobantesGM(Id);
                        break;
                    case "BLAL":
                        // BLAL never switches project, so the worker uses whatever database the
                        // configuration currently points at. A list with fewer than seven entries
                        // fails inside performSendEmail.
                        if (this.ParameterList != null)
                        {
                            performSendEmail(this.ParameterList, Id);
                        }
                        break;
                    default:
                        throw new Exception(string.Format("La opción especificada [{0}] no existe", this.OptionKey));
                }
                // Options that do not set ResponseSZ themselves return the response left by an
                // earlier call, or a default one.
                return this.ResponseSZ;
            }

            catch (Exception ex)
            {
                // Builds exactly ten pipe-separated fields: log id, success flag, message and
                // seven empty fields. false formats as "False", which is not "true", so OK comes
                // back false and Description holds the message.
                this.ResponseSZ = this.GetResponseFromString(string.Format("{0}|{1}|{2}|||||||", this.IDbitacora, false, ex.Message));
                return this.ResponseSZ;
            }
        }

        /// <summary>
        /// Runs the worker's invoice unification for process IdProcess. Failures are rethrown with
        /// the method name prefixed so that the final response shows where the error happened.
        /// </summary>
        private void UnificarComprobantesGM(string IdProcess)
        {
            try
            {
                CLS_VerificationLNBL Servicio = new CLS_VerificationLNBL(IdProcess);
                Servicio.UnificarComprobantesGM();
            }

            catch (Exception ex)
            {
                throw new Exception(" UnificarComprobantesGM(): " + ex.Message + " ");
            }
        }

        /// <summary>
        /// Removes the tempgMaestraSat table from the system database when it exists. The IF EXISTS
        /// guard makes the call harmless when the table is absent. Failures are rethrown with the
        /// method name prefixed.
        /// </summary>
        public void DropTempgMaestra()
        {
            try
            {
                string q = "IF  EXISTS(SELECT 1 FROM sys.objects WHERE name = 'tempgMaestraSat') " + Environment.NewLine;
                q += "BEGIN " + Environment.NewLine;
                q += "drop table tempgMaestraSat " + Environment.NewLine;
                q += "end";

                SqlHelper.ExecuteNonQuery(q, GLOBAL.CONFIG.SystemConnectionString);
            }

            catch (Exception ex)
            {
                throw new Exception("DropTempgMaestra(): " + ex.Message);
            }
        }

        /// <summary>
        /// Builds tempgMaestraSat by combining the gMaestraSat rows of every project registered for
        /// the current company's RFC. Projects are read from MultiEmpresaConfigHUB.xml in the
        /// current directory. SELECT INTO fails if the target table already exists, so an existing
        /// tempgMaestraSat must be removed first, which DropTempgMaestra does. If the file is
        /// missing or no row matches the RFC, no SQL is run.
        /// </summary>
        private void CrearTablaTempgMaestra()
        {
            try
            {
                

                DataSet ds = new DataSet("miDataSet");
                string q = "";

                #region Hub.xml
                CLS_CompaniaBAL bCom = new CLS_CompaniaBAL();
                CLS_CompaniaInfo iCom = bCom.GetCompaniaInfo();

                // Resolved against Environment.CurrentDirectory, not the executable's folder, so
                // the working directory decides which file is read.
                string pathfile = Path.Combine(Environment.CurrentDirectory, @"MultiEmpresaConfigHUB.xml");
                if (File.Exists(pathfile))
                {
                    ds.ReadXml(pathfile);

                }
                // Every table in the XML is filtered by an RFC column, so each table must have RFC
                // and ProjectId columns or Select and the indexer throw.
                foreach (DataTable dt in ds.Tables)
                {                  

                    // The company RFC is inserted into the filter expression between single
                    // quotes.
                    DataRow[] rows = dt.Select("RFC ='" + iCom.Rfc + "'");
                    // Captured before the row loop switches projects, so the original project can
                    // be restored afterwards.
                    string idProject = GLOBAL.CONFIG.ProjectCode;
                    string Campos = "select UUIDSAT,origensat,TotalSAT,IvaSAT,SubtotalSAT,FechaFacturacionSAT,rfcemisorsat,rfcRECEPTORSAT";

                    foreach (DataRow row in rows)
                    {
                        // Switching project changes GLOBAL.CONFIG.DbSystem, which is what makes
                        // each SELECT below name that project's database. For example, projects
                        // whose ebook databases are A and B give two SELECTs, one from
                        // [A].[dbo].gMaestraSat and one from [B].[dbo].gMaestraSat, joined by
                        // UNION.
                        VerifySelectProject(Int32.Parse(row["ProjectId"].ToString()));
                        if (string.IsNullOrEmpty(q))
                        {
                            q = Campos + " from [" + GLOBAL.CONFIG.DbSystem + "].[dbo].gMaestraSat nolock where Num_doc >0  " + Environment.NewLine;
                        }
                        else
                        {
                            // UNION rather than UNION ALL, so identical rows coming from different
                            // databases appear once.
                            q += " union " + Environment.NewLine;
                            q += Campos + " from [" + GLOBAL.CONFIG.DbSystem + "].[dbo].gMaestraSat nolock where Num_doc >0   " + Environment.NewLine;
                        }
                    }
                    // Switches back to the starting project so that the final batch runs against
                    // its database. ProjectCode must parse as an integer or this throws.
                    VerifySelectProject(Int32.Parse(idProject));
                }

                #endregion 

                if (!String.IsNullOrEmpty(q))
                {
                    // Collapses the combined rows to one per origin and counterpart RFC, keeping
                    // the maximum totals and the latest date. RFC is the issuer for Proveedores
                    // rows and the receiver for Clientes rows, and NULL for any other origin.
                    string qu = " select origensat, max(TOTALSAT) AS 'TOTALSAT',MAX(IVASAT)AS 'IVASAT',MAX(SUBTOTALSAT) AS 'SUBTOTALSAT',MAX(FECHAFACTURACIONSAT) AS 'FECHAFACTURACIONSAT',CASE ORIGENSAT wHEN 'Proveedores' then RFCEMISORSAT WHEN 'Clientes' THEN RFCRECEPTORSAT END AS RFC " + Environment.NewLine;
                    qu += " INTO tempgMaestraSat from #tempgMaestraSat " + Environment.NewLine;
                    qu += " group by origensat,RFCEMISORSAT,RFCRECEPTORSAT" + Environment.NewLine;
                    qu += " SELECT * FROM  tempgMaestraSatUnificador" + Environment.NewLine;
                    qu += " DROP TABLE #tempgMaestraSat" + Environment.NewLine;
                    // Runs as one batch: the union fills the session temp table #tempgMaestraSat,
                    // the aggregate then reads from it, and the temp table is dropped. The steps
                    // therefore share one connection and one session.
                    string zi = "select * into #tempgMaestraSat from( " + q + " )x " + Environment.NewLine + " " + qu;
                    SqlHelper.ExecuteNonQuery(zi, GLOBAL.CONFIG.SystemConnectionString, 999);
                }

            }

            catch (Exception ex)
            {
                throw new Exception("CrearTablaTempgMaestra() : " + ex.Message + " ");
            }
        }

        /// <summary>
        /// Sets up and runs the worker's new-RFC and status check (BLAE). Parameters: [0] "0" gives
        /// article 69 and "1" gives 69B, any other value keeps 69; [1] "1" turns on auto-send; [2]
        /// optional project id. The worker is created before the project switch, while the others
        /// are created after it.
        /// </summary>
        private void VerifyNewRFCandStatus(List<string> m_ParameterList, string IdProcess)
        {
            CLS_Enums_Info.ArticleType ArtType = CLS_Enums_Info.ArticleType.Articulo69;
            bool m_AutoSend = false;
            CLS_VerificationLNBL nwObj = new CLS_VerificationLNBL(IdProcess);
            if (m_ParameterList != null && m_ParameterList.Count > 0)
            {
                if (m_ParameterList[0].ToString() == "0")
                {
                    ArtType = CLS_Enums_Info.ArticleType.Articulo69;
                }
                if (m_ParameterList[0].ToString() == "1")
                {
                    ArtType = CLS_Enums_Info.ArticleType.Articulo69B;
                }
            }

            // Any value other than "1", or a missing entry, leaves auto-send off.
            if (m_ParameterList != null && m_ParameterList.Count > 1)
                m_AutoSend = m_ParameterList[1].ToString() == "1";

            if (m_ParameterList != null && m_ParameterList.Count > 2)
                this.IdProject = Convert.ToInt32(m_ParameterList[2].ToString());

            this.VerifySelectProject(this.IdProject);

            nwObj.ArtType = ArtType;
            nwObj.AutoSend = m_AutoSend;
            nwObj.VerifyNewRFCAndStatus();

            // Same flattening and parsing as the other jobs, so the outcome becomes ResponseSZ.
            string result = nwObj.strResult.Replace("\r\n", "").Replace("\n", "").Replace("\r", "");
            this.ResponseSZ = this.GetResponseFromString(result);


        }

        /// <summary>
        /// Configures and runs the black-list verification for BLAD. Positions: [0] verification
        /// source, [1] article, [2] origin, [3] auto-send, [4] project id, [5] save totals, [6]
        /// invoice module. Only [0] is required; missing later entries keep the defaults declared
        /// below. An empty or null list throws the usage message.
        /// </summary>
        private void VerifyListasNegras(List<string> m_ParameterList, string IdProcess)
        {
            if (m_ParameterList != null && m_ParameterList.Count > 0)
            {
                CLS_Enums_Info.VerificationType VerifyType = CLS_Enums_Info.VerificationType.Local;
                CLS_Enums_Info.ArticleType ArtType = CLS_Enums_Info.ArticleType.Articulo69;
                CLS_Enums_Info.OriginType OriginType = CLS_Enums_Info.OriginType.Todos;
                CLS_Enums_Info.SaveInvoiceTotals SaveTotalsInvoices = CLS_Enums_Info.SaveInvoiceTotals.NoGuardar;
                CLS_Enums_Info.InvoicesModule InvoiceMod = CLS_Enums_Info.InvoicesModule.Ninguno;
                bool m_AutoSend = false;

                // The project is read from position 4 and selected before the worker is created,
                // so the worker starts with the new configuration.
                if (m_ParameterList != null && m_ParameterList.Count > 4)
                    this.IdProject = Convert.ToInt32(m_ParameterList[4].ToString());

                this.VerifySelectProject(this.IdProject);

                CLS_VerificationLNBL Servicio = new CLS_VerificationLNBL(IdProcess);

                // "0" means web service and "1" means local. Any other value keeps the Local
                // default.
                if (m_ParameterList[0].ToString() == "0")
                {
                    VerifyType = CLS_Enums_Info.VerificationType.WebService;
                }

                if (m_ParameterList[0].ToString() == "1")
                {
                    VerifyType = CLS_Enums_Info.VerificationType.Local;
                }


                // Only "0" and "1" are recognized. Anything else leaves article 69.
                if (m_ParameterList.Count > 1)
                {
                    if (m_ParameterList[1].ToString() == "0")
                    {
                        ArtType = CLS_Enums_Info.ArticleType.Articulo69;
                    }
                    if (m_ParameterList[1].ToString() == "1")
                    {
                        ArtType = CLS_Enums_Info.ArticleType.Articulo69B;
                    }
                }

                if (m_ParameterList.Count > 2)
                {

                    if (m_ParameterList[2] != null)
                    {
                        if (m_ParameterList[2].ToString() == "0")
                            OriginType = CLS_Enums_Info.OriginType.Todos;
                        else if (m_ParameterList[2].ToString() == "1")
                            OriginType = CLS_Enums_Info.OriginType.Proveedores;
                        else if (m_ParameterList[2].ToString() == "2")
                            OriginType = CLS_Enums_Info.OriginType.Clientes;
                    }

                }

                if (m_ParameterList.Count > 3)
                    m_AutoSend = m_ParameterList[3].ToString() == "1";

                // Only an explicit "0" avoids saving. Any other value, such as "1" or "x", saves
                // the invoice totals.
                if (m_ParameterList.Count > 5)
                {
                    if (m_ParameterList[5].ToString() == "0")
                        SaveTotalsInvoices = CLS_Enums_Info.SaveInvoiceTotals.NoGuardar;
                    else
                        SaveTotalsInvoices = CLS_Enums_Info.SaveInvoiceTotals.Guardar;
                }

                // "0" to "3" map to Guardata, AuditaNET, Ambos and Ninguno. Unrecognized values
                // keep the default Ninguno.
                if (m_ParameterList.Count > 6)
                {
                    if (m_ParameterList[6].ToString() == "0")
                    {
                        InvoiceMod = CLS_Enums_Info.InvoicesModule.Guardata;
                    }
                    else
                    {
                        if (m_ParameterList[6].ToString() == "1")
                        {
                            InvoiceMod = CLS_Enums_Info.InvoicesModule.AuditaNET;
                        }
                        else
                        {
                            if (m_ParameterList[6].ToString() == "2")
                            {
                                InvoiceMod = CLS_Enums_Info.InvoicesModule.Ambos;
                            }
                            else
                            {
                                if (m_ParameterList[6].ToString() == "3")
                                {
                                    InvoiceMod = CLS_Enums_Info.InvoicesModule.Ninguno;
                                }
                            }
                        }
                    }
                }

                // All settings are copied onto the worker before Start, which reads them. Its
                // strResult is then parsed into ResponseSZ.
                Servicio.VerifyType = VerifyType;
                Servicio.ArtType = ArtType;
                Servicio.OriginType = OriginType;
                Servicio.AutoSend = m_AutoSend;
                Servicio.InvoiceMod = InvoiceMod;
                Servicio.SaveInvoice = SaveTotalsInvoices;
                Servicio.Start();
                string result = Servicio.strResult.Replace("\r\n", "").Replace("\n", "").Replace("\r", "");
                this.ResponseSZ = this.GetResponseFromString(result);
            }
            else
                throw new Exception("Se espera el parámetro para saber si ejecutar articulo 69/69B Local o por WS. \nEjemplo: USR PASS BLAD 0");
        }

        /// <summary>
        /// Same parameter positions, defaults and project selection as VerifyListasNegras, used for
        /// BLADAV. The only difference is that the worker runs StartTotal instead of Start.
        /// </summary>
        private void VerifyListasNegrasTotal(List<string> m_ParameterList, string IdProcess)
        {
            if (m_ParameterList != null && m_ParameterList.Count > 0)
            {
                CLS_Enums_Info.VerificationType VerifyType = CLS_Enums_Info.VerificationType.Local;
                CLS_Enums_Info.ArticleType ArtType = CLS_Enums_Info.ArticleType.Articulo69;
                CLS_Enums_Info.OriginType OriginType = CLS_Enums_Info.OriginType.Todos;
                CLS_Enums_Info.SaveInvoiceTotals SaveTotalsInvoices = CLS_Enums_Info.SaveInvoiceTotals.NoGuardar;
                CLS_Enums_Info.InvoicesModule InvoiceMod = CLS_Enums_Info.InvoicesModule.Ninguno;
                bool m_AutoSend = false;

                // Position 4 is the project id, as in VerifyListasNegras. It is selected before
                // the worker is created.
                if (m_ParameterList != null && m_ParameterList.Count > 4)
                    this.IdProject = Convert.ToInt32(m_ParameterList[4].ToString());

                this.VerifySelectProject(this.IdProject);

                CLS_VerificationLNBL Servicio = new CLS_VerificationLNBL(IdProcess);

                if (m_ParameterList[0].ToString() == "0")
                {
                    VerifyType = CLS_Enums_Info.VerificationType.WebService;
                }

                if (m_ParameterList[0].ToString() == "1")
                {
                    VerifyType = CLS_Enums_Info.VerificationType.Local;
                }


                if (m_ParameterList.Count > 1)
                {
                    if (m_ParameterList[1].ToString() == "0")
                    {
                        ArtType = CLS_Enums_Info.ArticleType.Articulo69;
                    }
                    if (m_ParameterList[1].ToString() == "1")
                    {
                        ArtType = CLS_Enums_Info.ArticleType.Articulo69B;
                    }
                }

                if (m_ParameterList.Count > 2)
                {

                    if (m_ParameterList[2] != null)
                    {
                        if (m_ParameterList[2].ToString() == "0")
                            OriginType = CLS_Enums_Info.OriginType.Todos;
                        else if (m_ParameterList[2].ToString() == "1")
                            OriginType = CLS_Enums_Info.OriginType.Proveedores;
                        else if (m_ParameterList[2].ToString() == "2")
                            OriginType = CLS_Enums_Info.OriginType.Clientes;
                    }

                }

                if (m_ParameterList.Count > 3)
                    m_AutoSend = m_ParameterList[3].ToString() == "1";

                if (m_ParameterList.Count > 5)
                {
                    if (m_ParameterList[5].ToString() == "0")
                        SaveTotalsInvoices = CLS_Enums_Info.SaveInvoiceTotals.NoGuardar;
                    else
                        SaveTotalsInvoices = CLS_Enums_Info.SaveInvoiceTotals.Guardar;
                }

                // Invoice module mapping matches VerifyListasNegras. Values outside "0" to "3"
                // keep Ninguno.
                if (m_ParameterList.Count > 6)
                {
                    if (m_ParameterList[6].ToString() == "0")
                    {
                        InvoiceMod = CLS_Enums_Info.InvoicesModule.Guardata;
                    }
                    else
                    {
                        if (m_ParameterList[6].ToString() == "1")
                        {
                            InvoiceMod = CLS_Enums_Info.InvoicesModule.AuditaNET;
                        }
                        else
                        {
                            if (m_ParameterList[6].ToString() == "2")
                            {
                                InvoiceMod = CLS_Enums_Info.InvoicesModule.Ambos;
                            }
                            else
                            {
                                if (m_ParameterList[6].ToString() == "3")
                                {
                                    InvoiceMod = CLS_Enums_Info.InvoicesModule.Ninguno;
                                }
                            }
                        }
                    }
                }

                Servicio.VerifyType = VerifyType;
                Servicio.ArtType = ArtType;
                Servicio.OriginType = OriginType;
                Servicio.AutoSend = m_AutoSend;
                Servicio.InvoiceMod = InvoiceMod;
                Servicio.SaveInvoice = SaveTotalsInvoices;
                // StartTotal reads the same properties that Start would.
                Servicio.StartTotal();
                string result = Servicio.strResult.Replace("\r\n", "").Replace("\n", "").Replace("\r", "");
                this.ResponseSZ = this.GetResponseFromString(result);
            }
            else
                throw new Exception("Se espera el parámetro para saber si ejecutar articulo 69/69B Local o por WS. \nEjemplo: USR PASS BLAD 0");
        }

        /// <summary>
        /// Turns a pipe-delimited worker result into a Response. With at least ten fields, OK is
        /// field 1 equal to "true" (case-sensitive), Description is field 2, and Data is the XML of
        /// a one-row table whose columns Campo1 to Campo10 hold fields 0 to 9. Fields past the
        /// tenth are ignored. With fewer than ten fields, the Response is returned as the Response
        /// constructor left it, with none of OK, Description or Data set here.
        /// </summary>
        private LORVAVEX.PROCNASA.BusinessLayer.CLS_ServerZeroClient.Response GetResponseFromString(string _result)
        {
            LORVAVEX.PROCNASA.BusinessLayer.CLS_ServerZeroClient.Response Response = new LORVAVEX.PROCNASA.BusinessLayer.CLS_ServerZeroClient.Response();
            try
            {
                string[] ResultParameters = _result.Split('|');
                // For example, "7|true|Done|a|b|c|d|e|f|g" gives OK true, Description "Done",
                // Campo1 "7" and Campo10 "g".
                if (ResultParameters.Length >= 10)
                {
                    Response.OK = ResultParameters[1] == "true";
                    Response.Description = ResultParameters[2];

                    DataTable schemaTable = new DataTable("Response");
                    for (int i = 1; i <= 10; i++)
                        schemaTable.Columns.Add(string.Format("Campo{0}", i.ToString()), typeof(string));

                    DataRow newrow = schemaTable.NewRow();
                    for (int i = 0; i < 10; i++)
                        newrow[i] = ResultParameters[i];

                    schemaTable.Rows.Add(newrow);

                    DataSet retVal = new DataSet("Result");
                    retVal.Tables.Add(schemaTable);

                    // The dataset is named "Result" and the table "Response", so those names
                    // become the root and row elements of the XML.
                    Response.Data = retVal.GetXml();
                }
                return Response;
            }

            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Points GLOBAL.CONFIG at the databases of project idProject. A value of 0 or less does
        /// nothing. The project is looked up first with GetProjectFromSys; if that returns null,
        /// the license web service's GetProject is used; if that also returns null, the method
        /// throws. Afterwards it rebuilds all three connection strings and throws if the system
        /// database cannot be reached.
        /// </summary>
        private void VerifySelectProject(int idProject)
        {
            if (Convert.ToInt32(idProject) > 0)
            {
                CLS_Project nwObj = new CLS_Project();
                CLS_ProjectInfo Project = nwObj.GetProjectFromSys((Convert.ToInt32(idProject)));

                if (Project == null)
                {
                    // SOAP header credentials come from embedded values run through CLS_Encryption
                    // before the request is sent.
                    using (MinetraLicenseService.Service nw = new MinetraLicenseService.Service())
                    {
                        nw.AuthSoapHdValue = new MinetraLicenseService.AuthSoapHd();
                        nw.AuthSoapHdValue.UserName = CLS_Encryption.Encrypt(CLS_Encryption.AES256_Decrypt("ENCRYPTED_WS_USERNAME"));
                        nw.AuthSoapHdValue.Password = CLS_Encryption.Encrypt(CLS_Encryption.AES256_Decrypt("ENCRYPTED_WS_PASSWORD"));
                        MinetraLicenseService.CLS_ProjectInfo i = nw.GetProject((Convert.ToInt32(idProject)));
                        if (i == null)
                        {
                            throw new Exception(string.Format("No fue posible encontrar al proyecto [{0}] especificado en el Projects.sys", idProject));
                        }

                        // Copies the web service result into the local project type. IdSerial is
                        // set to 0 and LicenseSerial to empty, so LicenseCode below becomes "0"
                        // for projects found this way.
                        Project = new CLS_ProjectInfo();
                        Project.EstuderDatabase = i.EstuderDatabsase;
                        Project.PasswordDatabase = i.PasswordDatabase;
                        Project.EbookDatabase = i.EbookDatabase;
                        Project.PasswordPassword = i.PasswordPassword;
                        Project.ConfigurationName = i.ConfigurationName;
                        Project.PasswordServer = i.PasswordServer;
                        Project.PasswordUser = i.PasswordUser;
                        Project.IdSerial = 0;
                        Project.Id = i.Id;
                        Project.LicenseObjectId = i.LicenseObjectId;
                        Project.LicenseSerial = string.Empty;
                    }
                }
                // Overwrites shared global configuration, so every later database call in the
                // process uses this project until another switch.
                GLOBAL.CONFIG.DbEstuder = Project.EstuderDatabase;
                GLOBAL.CONFIG.DbPass = Project.PasswordDatabase;
                GLOBAL.CONFIG.DbSystem = Project.EbookDatabase;
                GLOBAL.CONFIG.Password = Project.PasswordPassword;
                GLOBAL.CONFIG.ProjectName = Project.ConfigurationName;
                GLOBAL.CONFIG.Server = Project.PasswordServer;
                GLOBAL.CONFIG.Username = Project.PasswordUser;
                GLOBAL.CONFIG.LicenseCode = Project.IdSerial.ToString();
                GLOBAL.CONFIG.ProjectCode = Project.Id.ToString();
                GLOBAL.CONFIG.LicenseObjectId = Project.LicenseObjectId;
                GLOBAL.CONFIG.LicenseSerial = Project.LicenseSerial;

                // A non-empty user name selects SQL authentication. For example, server "srv",
                // user "u", password "p" and ebook database "db" give
                // "server=srv;uid=u;pwd=p;database=db". An empty user name selects Windows
                // integrated security instead. Server and password must be non-null, or ToString
                // throws.
                if (!string.IsNullOrEmpty(GLOBAL.CONFIG.Username))
                {
                    GLOBAL.CONFIG.SystemConnectionString = string.Format("server={0};uid={1};pwd={2};database={3}", GLOBAL.CONFIG.Server.ToString().Trim(), GLOBAL.CONFIG.Username.ToString().Trim(), GLOBAL.CONFIG.Password.ToString().Trim(), GLOBAL.CONFIG.DbSystem.ToString().Trim());
                    GLOBAL.CONFIG.PassConnectionString = string.Format("server={0};uid={1};pwd={2};database={3}", GLOBAL.CONFIG.Server.ToString().Trim(), GLOBAL.CONFIG.Username.ToString().Trim(), GLOBAL.CONFIG.Password.ToString().Trim(), GLOBAL.CONFIG.DbPass.ToString().Trim());
                    GLOBAL.CONFIG.EstuderConnectionString = string.Format("server={0};uid={1};pwd={2};database={3}", GLOBAL.CONFIG.Server.ToString().Trim(), GLOBAL.CONFIG.Username.ToString().Trim(), GLOBAL.CONFIG.Password.ToString().Trim(), GLOBAL.CONFIG.DbEstuder.ToString().Trim());
                }
                else
                {
                    GLOBAL.CONFIG.SystemConnectionString = string.Format("Persist Security Info=False; Integrated Security=True; Initial Catalog={0}; Server={1}", GLOBAL.CONFIG.DbSystem.ToString().Trim(), GLOBAL.CONFIG.Server.ToString().Trim());
                    GLOBAL.CONFIG.PassConnectionString = string.Format("Persist Security Info=False; Integrated Security=True; Initial Catalog={0}; Server={1}", GLOBAL.CONFIG.DbPass.ToString().Trim(), GLOBAL.CONFIG.Server.ToString().Trim());
                    GLOBAL.CONFIG.EstuderConnectionString = string.Format("Persist Security Info=False; Integrated Security=True; Initial Catalog={0}; Server={1}", GLOBAL.CONFIG.DbEstuder.ToString().Trim(), GLOBAL.CONFIG.Server.ToString().Trim());
                }

                // Keeps the CONN_STRING_* copies in step with the rebuilt strings, matching the
                // assignments in Login. CLAVE_SISTEMA comes from the program-name resource here,
                // but Login sets a literal.
                GLOBAL.CONFIG.CONN_STRING_SIST = GLOBAL.CONFIG.EstuderConnectionString;
                GLOBAL.CONFIG.CONN_STRING_PASS = GLOBAL.CONFIG.PassConnectionString;
                GLOBAL.CONFIG.CONN_STRING_BOOK = GLOBAL.CONFIG.SystemConnectionString;
                GLOBAL.CONFIG.CLAVE_SISTEMA = Resources.ProgramName;

                // Checked only after the global configuration has been changed. On failure the
                // configuration stays pointed at the unreachable project.
                if (!SqlHelper.VerifyDatabaseConnection(GLOBAL.CONFIG.SystemConnectionString))
                {
                    throw new Exception(string.Format("No fue posible contectarse al proyecto especificado: {0}", idProject));
                }
            }
        }

        /// <summary>
        /// Envio de notificaciones por correo electronico de reportes 69 y 69b
        /// </summary>
        /// <param name="m_ParameterList">Parametros de ejecucion</param>
        private void performSendEmail(List<string> m_ParameterList, string IdProcess)
        {
            // Needs at least seven parameters, read by index without count checks. A shorter list
            // raises an out-of-range error, which is rethrown with the "performSendEmail: "
            // prefix.
            try
            {
                CLS_VerificationLNBL Servicio = new CLS_VerificationLNBL(IdProcess);
                CLS_Enums_Info.ArticleType ArtType = CLS_Enums_Info.ArticleType.Articulo69;
                CLS_Enums_Info.ConcentratedReport CRType = CLS_Enums_Info.ConcentratedReport.SinDetalles;
                CLS_Enums_Info.InvoicesModule InvType = CLS_Enums_Info.InvoicesModule.Guardata;
                CLS_Enums_Info.SendMail SendEmail = CLS_Enums_Info.SendMail.Enviar;
                CLS_Enums_Info.DeleteFile DeleteFile = CLS_Enums_Info.DeleteFile.Eliminar;
                CLS_Enums_Info.OriginType OriginType = CLS_Enums_Info.OriginType.Todos;
                CLS_Enums_Info.TotalInvoices TotalInvoices = CLS_Enums_Info.TotalInvoices.SinTotalFacturacion;

                // Here any value other than "0" means 69B, unlike the verification jobs, which
                // keep 69 for unrecognized values.
                if (m_ParameterList[0].ToString() == "0")
                    ArtType = CLS_Enums_Info.ArticleType.Articulo69;
                else
                    ArtType = CLS_Enums_Info.ArticleType.Articulo69B;

                if (m_ParameterList[1].ToString() == "0")
                    CRType = CLS_Enums_Info.ConcentratedReport.SinDetalles;
                else
                    CRType = CLS_Enums_Info.ConcentratedReport.ConDetalles;

                if (m_ParameterList[2].ToString() == "0")
                {
                    TotalInvoices = CLS_Enums_Info.TotalInvoices.SinTotalFacturacion;
                }
                else
                {
                    TotalInvoices = CLS_Enums_Info.TotalInvoices.ConTotalFacturacion;
                }


                // "0" gives Guardata and "1" gives AuditaNET. Every other value, including "3",
                // gives Ambos.
                if (m_ParameterList[3].ToString() == "0")
                    InvType = CLS_Enums_Info.InvoicesModule.Guardata;
                else
                {
                    if (m_ParameterList[3].ToString() == "1")
                    {
                        InvType = CLS_Enums_Info.InvoicesModule.AuditaNET;
                    }
                    else
                    {
                       
                            InvType = CLS_Enums_Info.InvoicesModule.Ambos;

                    }
                }
                // Any value other than "0" sends the email.
                if (m_ParameterList[4].ToString() == "0")
                    SendEmail = CLS_Enums_Info.SendMail.NoEnviar;
                else
                    SendEmail = CLS_Enums_Info.SendMail.Enviar;

                // "0" deletes the generated file. Any other value keeps it.
                if (m_ParameterList[5].ToString() == "0")
                    DeleteFile = CLS_Enums_Info.DeleteFile.Eliminar;
                else
                    DeleteFile = CLS_Enums_Info.DeleteFile.NoELiminar;

                if (m_ParameterList[6].ToString() == "0")
                {
                    OriginType = CLS_Enums_Info.OriginType.Todos;
                }
                else
                {
                    if (m_ParameterList[6].ToString() == "1")
                    {
                        OriginType = CLS_Enums_Info.OriginType.Proveedores;
                    }
                    else
                    {
                        if (m_ParameterList[6].ToString() == "2")
                        OriginType = CLS_Enums_Info.OriginType.Clientes;
                    }
                }
                // Set before the report call, passing the base path captured by Login to the
                // worker.
                Servicio.PathLORVAVEX = PathCorp;
                // The report is generated and optionally emailed in one call. The fourth argument
                // is passed as null, and the result string is parsed like the other jobs'.
                Servicio.ReporteConcentradoXDivision(ArtType, CRType, InvType, null, SendEmail, DeleteFile, OriginType, TotalInvoices);
                string result = Servicio.strResult.Replace("\r\n", "").Replace("\n", "").Replace("\r", "");
                this.ResponseSZ = this.GetResponseFromString(result);
            }
            catch (Exception ex)
            {
                throw new Exception("performSendEmail: " + ex.Message);
            }
        }
        /// <summary>
        /// Writes the embedded ParametrosBlackListsNET resource to an XML file in the executable's
        /// folder. Any existing copy is replaced, so edits made to the file are lost on every run.
        /// All exceptions are swallowed, so a failed write goes unnoticed and the job continues.
        /// </summary>
        public void GetParameters()
        {
            string path = string.Empty;
            try
            {
                // Uses Application.StartupPath, unlike CrearTablaTempgMaestra, which reads from
                // the current directory.
                path = string.Format(@"{0}\ParametrosBlackListsNET.xml", Application.StartupPath);
                if (!File.Exists(path))
                {
                    StreamWriter file = new StreamWriter(path);
                    file.Write(Resources.ParametrosBlackListsNET);
                    file.Close();
                }
                else
                {
                    // The existing file is deleted first; StreamWriter then recreates it with only
                    // the resource text.
                    File.Delete(path);
                    StreamWriter file = new StreamWriter(path);
                    file.Write(Resources.ParametrosBlackListsNET);
                    file.Close();
                }
            }
            catch { }
        }
        #endregion
    }
}
