/*
 * Runs one batch job of a blacklist verification service from a single space-separated command
 * string and returns the outcome as a Response object. ExecuteOption splits the string and hands
 * it to Login, which loads the shared static configuration, checks the SQL Server connection and
 * the user, and picks out the option key and its trailing values. ExecuteOption then rewrites the
 * startup parameter file and dispatches on the key. Most options first call ValidateProject, which
 * moves the static configuration over to the project given by a division number, then run a
 * business-layer process and turn its pipe-delimited result into a Response through
 * CreateResponse. That Response is kept in the retorno field, which ExecuteOption returns; an
 * exception in the dispatch becomes an error Response in the same ten-field pipe format.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORVAVEX.PROCNASA;

using System.IO;
using System.Windows.Forms;
using LORVAVEX.MINETRA.CoreFoundation.MinetraLicenseService;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Various;


namespace BlackListsNETCore
{
    /// <summary>
    /// Use one instance per request. Fields such as retorno, bitacora, divisionAVGeneral,
    /// enviarCorreo and ParameterList keep their values between calls. Every job reads and rewrites
    /// the static LORVAVEX.PROCNASA.GLOBAL.CONFIG, so instances running at the same time see each
    /// other's project and connection settings.
    /// </summary>
    public class CLS_Execute
    {

        #region "Variables"
        /// <summary>
        /// Option key taken from the third word of the command; ExecuteOption switches on it.
        /// </summary>
        string StrOption;
        /// <summary>
        /// Words after the option key, in order. It is null until a command with more than three
        /// words arrives, and a later, shorter command does not clear it.
        /// </summary>
        List<string> StrParameterList = null;
        /// <summary>
        /// Last response built by an option. ExecuteOption returns this object, so an option that
        /// does not set it returns whatever an earlier call left here, or an empty Response on a
        /// new instance.
        /// </summary>
        LORVAVEX.PROCNASA.BusinessLayer.CLS_ServerZeroClient.Response retorno = new LORVAVEX.PROCNASA.BusinessLayer.CLS_ServerZeroClient.Response();
        /// <summary>
        /// Log id as text. It starts as "0", so the error response carries "0" unless a
        /// Verification option on this instance has already finished and stored its log id.
        /// </summary>
        string bitacora = "0";
        /// <summary>
        /// Path handed to Login; the two report options copy it into the business object's
        /// PathLORVAVEX before running.
        /// </summary>
        string pathLORVAVEX = string.Empty;
        /// <summary>
        /// Division number parsed from the parameters and passed to ValidateProject. A value of 0
        /// or less leaves the configuration from Login in place. It starts at 0 and keeps the last
        /// parsed value when a later command leaves it out.
        /// </summary>
        int divisionAVGeneral;
        /// <summary>
        /// Auto-send flag for the three download options. A command whose second value is neither
        /// "si" nor "SI" keeps the previous value, which is false on a new instance.
        /// </summary>
        bool enviarCorreo;
        #endregion "Variables"

        #region "Propiedades_Constructores"

        /// <summary>
        /// Nothing is set here; Login fills the option key and the parameter list from the command
        /// words.
        /// </summary>
        public CLS_Execute()
        {
        }

        /// <summary>
        /// Set by Login from the third command word; in this class only the switch in ExecuteOption
        /// reads it.
        /// </summary>
        public string OptionKey
        {
            get { return StrOption; }
            set { StrOption = value; }
        }

        /// <summary>
        /// Login assigns a new list only when at least one word follows the option key, so the old
        /// list stays otherwise.
        /// </summary>
        public List<string> ParameterList
        {
            get { return StrParameterList; }
            set { StrParameterList = value; }
        }
        #endregion

        #region "Metodos"

        /// <summary>
        /// Prepares the static configuration and checks the caller. It returns an empty string on
        /// success, or the message of the first check that failed, and ExecuteOption turns a
        /// non-empty result into an exception. Parameters must hold user, password, option key,
        /// then the option values. Any exception inside is caught and its message returned in the
        /// same way, so Login itself does not throw.
        /// </summary>
        public string Login(string[] Parameters, string Path)
        {
            try
            {
                // Stored for CreateReports and CreateReportsDivision, which pass it on to the
                // verification object.
                pathLORVAVEX = Path;

                if (LORVAVEX.PROCNASA.GLOBAL.CONFIG != null || string.IsNullOrEmpty(LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString))
                {
                    // Builds a configuration from this key and Path and reads it. The
                    // CONN_STRING_* aliases then point at the Estuder, Pass and System connection
                    // strings, the same mapping that ValidateProject sets after a project switch.
                    LORVAVEX.PROCNASA.GLOBAL.CONFIG = new LORVAVEX.PROCNASA.BusinessLayer.CLS_Config99("SOFTWARE\\MINETRA", Path);
                    LORVAVEX.PROCNASA.GLOBAL.CONFIG.Read();
                    LORVAVEX.PROCNASA.GLOBAL.CONFIG.CONN_STRING_SIST = LORVAVEX.PROCNASA.GLOBAL.CONFIG.EstuderConnectionString;
                    LORVAVEX.PROCNASA.GLOBAL.CONFIG.CONN_STRING_PASS = LORVAVEX.PROCNASA.GLOBAL.CONFIG.PassConnectionString;
                    LORVAVEX.PROCNASA.GLOBAL.CONFIG.CONN_STRING_BOOK = LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString;
                    LORVAVEX.PROCNASA.GLOBAL.CONFIG.CLAVE_SISTEMA = "MINETRA";
                }
                // The System database is checked before the user lookup, so with no database every
                // command fails with this message, which names the project read from
                // configuration.
                if (!LORVAVEX.PROCNASA.DataAccess.SqlHelper.VerifyDatabaseConnection(LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString))
                {
                    return string.Format("Error en conexión de datos SQL Server - Proyecto {0}", LORVAVEX.PROCNASA.GLOBAL.CONFIG.ProjectName);
                }
                // At least two words are needed, user and password. They are used exactly as
                // given, and the matched user goes into the static GLOBAL.gUsuario, which all code
                // in the process shares.
                if (Parameters.Length > 1)
                {
                    if (LORVAVEX.PROCNASA.Classes.CLS_USUARIO.ExistUsuario_(Parameters[0], Parameters[1]))
                    {
                        LORVAVEX.PROCNASA.GLOBAL.gUsuario = LORVAVEX.PROCNASA.Classes.CLS_USUARIO.GetUsuaurioByLogin_(Parameters[0]);
                    }
                    else
                    {
                        return "Usuario y/o contraseña incorrectos";
                    }
                }
                else
                {
                    return "Ingrese el usuario y contraseña";
                }

                // The third word is the option key and the words from index 3 on become
                // ParameterList. Example: "u p OptionExecTotalAV si no si no 7" gives OptionKey
                // OptionExecTotalAV and ParameterList [si, no, si, no, 7]. With exactly three
                // words the list is left as it was.
                if (Parameters.Length > 2)
                {
                    OptionKey = Parameters[2];
                    if (Parameters.Length > 3)
                    {
                        #region "ParameterList"
                        ParameterList = new List<string>();
                        for (int i = 3; i < Parameters.Length; i++)
                        {
                            ParameterList.Add(Parameters[i]);
                        }
                        #endregion
                    }
                }
                else
                {
                    return ("Ingrese opción");
                }

                // An empty string tells ExecuteOption that every check passed.
                return string.Empty;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Runs one command and returns its Response typed as object. Any exception raised in the
        /// try block, whether from Login, parameter parsing, ValidateProject or the business layer,
        /// becomes an error Response instead of reaching the caller. Id goes to each business-layer
        /// constructor, args is the whole command line, and path goes to Login.
        /// </summary>
        public object ExecuteOption(string Id, string args, string path)
        {
            object retValor = string.Empty;
            try
            {
                // Split on single spaces, so values cannot contain spaces. Two spaces in a row
                // produce an empty word that moves every later value one position to the right.
                string[] Parameters = args.Split(' ');

                string strResult = string.Empty;
                // Login's message becomes the exception text, and so the Description of the error
                // response.
                string strError = Login(Parameters, path);
                if (!string.IsNullOrEmpty(strError))
                {
                    throw new Exception(strError);
                }

                // Rewrites the startup parameter file before any option runs. Its failures are
                // swallowed, so it never stops the command.
                GetParameters();

                // Keys must match these literals exactly, case included.
                switch (OptionKey)
                {
                    case "ExtraerArchivoNET":
                        #region "Opción 2"
                        // Called even when ParameterList is null; ExtraerArchivoNET then runs with
                        // its defaults and with division 0, or with the last division used on this
                        // instance.
                        ExtraerArchivoNET(ParameterList, Id);
                        break;
                    #endregion
                    case "CreateReportsONExec":
                        #region "Opción 3"
                        // The report options need a list. Without one this case does nothing and
                        // retorno keeps its previous value.
                        if (ParameterList != null)
                        { CreateReports(ParameterList, Id); }
                        break;
                    #endregion
                    case "CreateReportsDivisionONExec":
                        #region "Opción 4"
                        if (ParameterList != null)
                        { CreateReportsDivision(ParameterList, Id); }
                        break;
                    #endregion
                    case "velidateProject":
                        #region "Opcion 5"
                        // The optional first value is the division number. Convert.ToInt32 throws
                        // on non-numeric text, and the error response then carries that message.
                        if (ParameterList != null && ParameterList.Count > 0)
                        { divisionAVGeneral = Convert.ToInt32(ParameterList[0].ToString()); }

                        // Switches to the division's project, then merges the receipts. This case
                        // does not set retorno, so the returned object is the one the instance
                        // already holds.
                        ValidateProject(divisionAVGeneral);
                        UnificarComprobantes(Id);
                        break;
                    #endregion
                    case "VerificationEOSWExec":
                        #region "Opcion 6"
                        // The first value is the division. A second value of "SI" turns auto-send
                        // on and "si" turns it off; any other text leaves enviarCorreo unchanged.
                        // The DOF and notification cases parse their values the same way.
                        if (ParameterList != null && ParameterList.Count > 0) { divisionAVGeneral = Convert.ToInt32(ParameterList[0].ToString()); }
                        if (ParameterList != null && ParameterList.Count > 1)
                        {
                            if (ParameterList[1].ToString() == "si")
                            { enviarCorreo = false; }
                            if (ParameterList[1].ToString() == "SI")
                            { enviarCorreo = true; }
                        }
                        // ValidateProject runs before the download object is created, so the
                        // object is built only after CONFIG points at the division's project.
                        ValidateProject(divisionAVGeneral);
                        LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process.CLS_DownloadBL bllEOSW =
                            new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process.CLS_DownloadBL(Id);
                        bllEOSW.AutoSend = enviarCorreo;
                        bllEOSW.Start();
                        // The ERROR tags and line breaks are stripped from the business layer's
                        // result string before CreateResponse splits it on '|'.
                        strResult = bllEOSW.strResult.Replace("<ERROR>", string.Empty).Replace("</ERROR>", string.Empty).Replace("\r\n",string.Empty);
                        retorno = CreateResponse(strResult);
                        // The log id is kept in the field. A later failure on this instance puts
                        // it into the fourth field of the error response.
                        bitacora = bllEOSW.BitacoraInfo.Id.ToString();
                        break;
                    #endregion
                    case "VerificationDOFExec":
                        #region "Opcion 7"
                        // Same division and auto-send parsing as the EOSW case above.
                        if (ParameterList != null && ParameterList.Count > 0)
                        { divisionAVGeneral = Convert.ToInt32(ParameterList[0].ToString()); }
                        if (ParameterList != null && ParameterList.Count > 1)
                        {
                            if (ParameterList[1].ToString() == "si")
                            { enviarCorreo = false; }
                            if (ParameterList[1].ToString() == "SI")
                            { enviarCorreo = true; }
                        }
                        ValidateProject(divisionAVGeneral);
                        LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process.CLS_DownloadBL bllDOF =
                            new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process.CLS_DownloadBL(Id);
                        bllDOF.AutoSend = enviarCorreo;
                        // Same flow as the EOSW case, except that StartDOF runs and the log id
                        // comes from BitacoraDOFInfo.
                        bllDOF.StartDOF();
                        strResult = bllDOF.strResult.Replace("<ERROR>", string.Empty).Replace("</ERROR>", string.Empty).Replace("\r\n", string.Empty);
                        retorno = CreateResponse(strResult);
                        bitacora = bllDOF.BitacoraDOFInfo.Id.ToString();
                        break;
                    #endregion
                    case "VerificationNotExec":
                        #region "Opcion 8"
                        // Same division and auto-send parsing as the EOSW case.
                        if (ParameterList != null && ParameterList.Count > 0)
                        { divisionAVGeneral = Convert.ToInt32(ParameterList[0].ToString()); }
                        if (ParameterList != null && ParameterList.Count > 1)
                        {
                            if (ParameterList[1].ToString() == "si")
                            { enviarCorreo = false; }
                            if (ParameterList[1].ToString() == "SI")
                            { enviarCorreo = true; }
                        }
                        ValidateProject(divisionAVGeneral);
                        LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process.CLS_DownloadBL bllNot =
                            new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process.CLS_DownloadBL(Id);
                        bllNot.AutoSend = enviarCorreo;
                        // Notification variant: StartNotifications runs and the log id comes from
                        // BitacoraNotInfo.
                        bllNot.StartNotifications();
                        strResult = bllNot.strResult.Replace("<ERROR>", string.Empty).Replace("</ERROR>", string.Empty).Replace("\r\n", string.Empty);
                        retorno = CreateResponse(strResult);
                        bitacora = bllNot.BitacoraNotInfo.Id.ToString();
                        break;
                    #endregion
                    case "OptionExecVerificarLN":
                        #region "Opcion 9"
                        // OptionVerificarLN, OptionVerifyRFC and OptionTotalAV each throw when
                        // ParameterList is null or empty, and that becomes an error response.
                        OptionVerificarLN(ParameterList, Id);
                        break;
                    #endregion
                    case "OptionExecVerifyRFC":
                        #region "Opcion 10"
                        OptionVerifyRFC(ParameterList, Id);
                        break;
                    #endregion
                    case "OptionExecTotalAV":
                        #region "Opcion 11"
                        OptionTotalAV(ParameterList, Id);
                        break;
                    #endregion
                    default:
                        // An unknown key becomes an error response that names it.
                        throw new Exception(string.Format("Error. Opción {0} Incorrecta.", OptionKey));
                }
                // Reached only when the option finished; the stored Response is handed back as
                // object.
                retValor = retorno;
            }
            catch (Exception ex)
            {
                // Error responses keep the opening ERROR tag in field 0 and end field 9 with
                // "0<ERROR>". Field 1 "false" makes OK false, and field 2, the exception message,
                // becomes Description. Example: a Login connection failure gives ten fields with
                // Description "Error en conexión de datos SQL Server - Proyecto X". A '|' inside
                // the message splits it across fields and shortens Description.
                retorno = CreateResponse(string.Format("<ERROR>|false|{2}|{0}|0|0|0|0|0|0<ERROR>", bitacora, false, ex.Message));
                retValor = retorno;
            }
            return retValor;
        }

        /// <summary>
        /// Runs the receipt merge for the current project through a new verification object built
        /// with id. Any failure is thrown again with a prefix, and ExecuteOption turns that into
        /// the error description.
        /// </summary>
        void UnificarComprobantes(string id)
        {
            try
            {
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process.CLS_VerificationLNBL bl = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process.CLS_VerificationLNBL(id);
                bl.UnificarComprobantesGM();
            }
            catch (Exception ex)
            { throw new Exception("Error al unificar comprobantes registrados en GuardaTa y AuditaNet: " + ex.Message + "."); }
        }

        /// <summary>
        /// Points the static configuration at the project whose code is licenseCodeProject.
        /// Database names and credentials come from the local lookup, or from the license web
        /// service when the lookup returns null. It then rebuilds the three connection strings and
        /// their CONN_STRING_* aliases and checks the System connection, throwing if it fails.
        /// Values of 0 or less do nothing, so the configuration read by Login stays active.
        /// </summary>
        private void ValidateProject(int licenseCodeProject)
        {
            if (Convert.ToInt32(licenseCodeProject) > 0)
            {
                LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects.CLS_ProjectInfo projectInfo = new LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer.CLS_Project().GetProjectFromSys(Convert.ToInt32(licenseCodeProject));

                // Not found locally, so the license service is asked. The service object is
                // disposed in finally whether or not the call succeeds.
                if (projectInfo == null)
                {
                    Service srv = new Service();
                    try
                    {
                        srv.AuthSoapHdValue = new AuthSoapHd();
                        // The user name and the password are each decrypted with AES256_Decrypt
                        // and then encrypted again with Encrypt before they go into the SOAP
                        // header.
                        srv.AuthSoapHdValue.UserName = LORVAVEX.PROCNASA.BusinessLayer.CLS_Encryption.Encrypt(LORVAVEX.PROCNASA.BusinessLayer.CLS_Encryption.AES256_Decrypt("ENCRYPTED_SERVICE_USER_PLACEHOLDER"));
                        srv.AuthSoapHdValue.Password = LORVAVEX.PROCNASA.BusinessLayer.CLS_Encryption.Encrypt(LORVAVEX.PROCNASA.BusinessLayer.CLS_Encryption.AES256_Decrypt("ENCRYPTED_SERVICE_PASSWORD_PLACEHOLDER"));
                        CLS_ProjectInfo projectInfoC = srv.GetProject(Convert.ToInt32(licenseCodeProject));

                        if (projectInfoC == null)
                        {
                            // The project is missing in both places; the message carries the code
                            // that was asked for.
                            throw new Exception(string.Format("El proyecto '{0}' no existe o no esta registrado.", licenseCodeProject));
                        }
                        // Copies the service's fields into the local entity type. IdSerial is set
                        // to 0 and LicenseSerial to empty, so CONFIG.LicenseCode becomes "0" for a
                        // project found only through the service.
                        projectInfo = new LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects.CLS_ProjectInfo();
                        projectInfo.EstuderDatabase = projectInfoC.EstuderDatabsase;
                        projectInfo.PasswordDatabase = projectInfoC.PasswordDatabase;
                        projectInfo.EbookDatabase = projectInfoC.EbookDatabase;
                        projectInfo.PasswordPassword = projectInfoC.PasswordPassword;
                        projectInfo.ConfigurationName = projectInfoC.ConfigurationName;
                        projectInfo.PasswordServer = projectInfoC.PasswordServer;
                        projectInfo.PasswordUser = projectInfoC.PasswordUser;
                        projectInfo.IdSerial = 0;
                        projectInfo.Id = projectInfoC.Id;
                        projectInfo.LicenseObjectId = projectInfoC.LicenseObjectId;
                        projectInfo.LicenseSerial = string.Empty;
                    }
                    finally
                    {
                        srv.Dispose();
                    }
                }

                // Overwrites the static CONFIG with the project's values. Every later connection
                // in the process sees these values, not the ones Login read.
                LORVAVEX.PROCNASA.GLOBAL.CONFIG.DbEstuder = projectInfo.EstuderDatabase;
                LORVAVEX.PROCNASA.GLOBAL.CONFIG.DbPass = projectInfo.PasswordDatabase;
                LORVAVEX.PROCNASA.GLOBAL.CONFIG.DbSystem = projectInfo.EbookDatabase;
                LORVAVEX.PROCNASA.GLOBAL.CONFIG.Password = projectInfo.PasswordPassword;
                LORVAVEX.PROCNASA.GLOBAL.CONFIG.ProjectName = projectInfo.ConfigurationName;
                LORVAVEX.PROCNASA.GLOBAL.CONFIG.Server = projectInfo.PasswordServer;
                LORVAVEX.PROCNASA.GLOBAL.CONFIG.Username = projectInfo.PasswordUser;
                LORVAVEX.PROCNASA.GLOBAL.CONFIG.LicenseCode = projectInfo.IdSerial.ToString();
                LORVAVEX.PROCNASA.GLOBAL.CONFIG.ProjectCode = projectInfo.Id.ToString();
                LORVAVEX.PROCNASA.GLOBAL.CONFIG.LicenseObjectId = projectInfo.LicenseObjectId;
                LORVAVEX.PROCNASA.GLOBAL.CONFIG.LicenseSerial = projectInfo.LicenseSerial;

                // A non-empty user name selects SQL Server authentication and an empty one selects
                // integrated security. Example: Server "db1 ", Username "u", Password "p" and
                // DbSystem "book" give "user id =u;Password=p;Data Source= db1;persist security
                // info =true;Initial Catalog=book" after trimming.
                if (!string.IsNullOrEmpty(LORVAVEX.PROCNASA.GLOBAL.CONFIG.Username))
                {
                    LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString = string.Format(@"user id ={1};Password={2};Data Source= {0};persist security info =true;Initial Catalog={3}",
                                                                                        LORVAVEX.PROCNASA.GLOBAL.CONFIG.Server.ToString().Trim(),
                                                                                        LORVAVEX.PROCNASA.GLOBAL.CONFIG.Username.ToString().Trim(),
                                                                                        LORVAVEX.PROCNASA.GLOBAL.CONFIG.Password.ToString().Trim(),
                                                                                        LORVAVEX.PROCNASA.GLOBAL.CONFIG.DbSystem.ToString().Trim());

                    LORVAVEX.PROCNASA.GLOBAL.CONFIG.PassConnectionString = string.Format(@"user id ={1};Password={2};Data Source= {0};persist security info =true;Initial Catalog={3}",
                                                                                     LORVAVEX.PROCNASA.GLOBAL.CONFIG.Server.ToString().Trim(),
                                                                                     LORVAVEX.PROCNASA.GLOBAL.CONFIG.Username.ToString().Trim(),
                                                                                     LORVAVEX.PROCNASA.GLOBAL.CONFIG.Password.ToString().Trim(),
                                                                                     LORVAVEX.PROCNASA.GLOBAL.CONFIG.DbPass.ToString().Trim());

                    LORVAVEX.PROCNASA.GLOBAL.CONFIG.EstuderConnectionString = string.Format(@"user id ={1};Password={2};Data Source= {0};persist security info =true;Initial Catalog={3}",
                                                                                        LORVAVEX.PROCNASA.GLOBAL.CONFIG.Server.ToString().Trim(),
                                                                                        LORVAVEX.PROCNASA.GLOBAL.CONFIG.Username.ToString().Trim(),
                                                                                        LORVAVEX.PROCNASA.GLOBAL.CONFIG.Password.ToString().Trim(),
                                                                                        LORVAVEX.PROCNASA.GLOBAL.CONFIG.DbEstuder.ToString().Trim());
                }
                else
                {
                    // Integrated security puts only the catalog (argument 0) and the server
                    // (argument 1) into each string.
                    LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString = string.Format(@"Data Source= {1};persist security info =true;Initial Catalog={0};Integrated Security = SSPI", LORVAVEX.PROCNASA.GLOBAL.CONFIG.DbSystem.ToString().Trim(), LORVAVEX.PROCNASA.GLOBAL.CONFIG.Server.ToString().Trim());

                    LORVAVEX.PROCNASA.GLOBAL.CONFIG.PassConnectionString = string.Format(@"Data Source= {1};persist security info =true;Initial Catalog={0};Integrated Security = SSPI", LORVAVEX.PROCNASA.GLOBAL.CONFIG.DbPass.ToString().Trim(), LORVAVEX.PROCNASA.GLOBAL.CONFIG.Server.ToString().Trim());

                    LORVAVEX.PROCNASA.GLOBAL.CONFIG.EstuderConnectionString = string.Format(@"Data Source= {1};persist security info =true;Initial Catalog={0};Integrated Security = SSPI", LORVAVEX.PROCNASA.GLOBAL.CONFIG.DbEstuder.ToString().Trim(), LORVAVEX.PROCNASA.GLOBAL.CONFIG.Server.ToString().Trim());
                }

                // The aliases are refreshed from the new strings in the same mapping as Login:
                // SIST from Estuder, PASS from Pass, BOOK from System.
                LORVAVEX.PROCNASA.GLOBAL.CONFIG.CONN_STRING_SIST = LORVAVEX.PROCNASA.GLOBAL.CONFIG.EstuderConnectionString;
                LORVAVEX.PROCNASA.GLOBAL.CONFIG.CONN_STRING_PASS = LORVAVEX.PROCNASA.GLOBAL.CONFIG.PassConnectionString;
                LORVAVEX.PROCNASA.GLOBAL.CONFIG.CONN_STRING_BOOK = LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString;
                // Login sets CLAVE_SISTEMA to "MINETRA", but a switched project takes it from
                // CLS_ConstValues.
                LORVAVEX.PROCNASA.GLOBAL.CONFIG.CLAVE_SISTEMA = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Various.CLS_ConstValues.CLAVE_SISTEMA;

                // CONFIG has already been overwritten when this check runs, so after a failure it
                // still holds the new project's values. The message names the code, not the
                // project name.
                if (!LORVAVEX.PROCNASA.DataAccess.SqlHelper.VerifyDatabaseConnection(LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString))
                {
                    throw new Exception(string.Format("Error en conexión de datos SQL Server - Proyecto {0}", licenseCodeProject));
                }
            }
        }

        /// <summary>
        /// Drops the table gMaestraClientePROV from the System database only when
        /// information_schema lists it, so calling it when the table is absent is not an error.
        /// Other failures are thrown again with a prefix.
        /// </summary>
        public void DropTempgMaestra()
        {
            try
            {
                LORVAVEX.PROCNASA.DataAccess.SqlHelper.ExecuteNonQuery("If Exists (select TABLE_NAME from information_schema.tables where TABLE_NAME = 'gMaestraClientePROV')" + Environment.NewLine
                                                                   + "Begin" + Environment.NewLine +
                                                                   " drop table gMaestraClientePROV " + Environment.NewLine
                                                                   + "End", LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString);
            }
            catch (Exception ex)
            {
                throw new Exception("Error al eliminar tabla temporal gMaestraClientePROV: " + ex.Message);
            }
        }

        void ExtraerArchivoNET(List<string> p, string id)
        {
            LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType tipoArticulo = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType.Articulo69;
            LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType originType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType.Todos;
            bool enviarMail = false;
            // Created before ValidateProject runs, whereas the Option methods create their object
            // after the project switch.
            LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process.CLS_VerificationLNBL bl = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process.CLS_VerificationLNBL(id);
            // Exact, case-sensitive comparisons, so "Si" or "sí" leave the default Articulo69.
            if (p != null && p.Count > 0)
            {
                if (p[0].ToString() == "si")
                { tipoArticulo = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType.Articulo69; }
                if (p[0].ToString() == "SI")
                { tipoArticulo = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType.Articulo69B; }
            }
            if (p != null && p.Count > 1)
            { enviarMail = (p[1].ToString() == "SI"); }

            // A non-numeric division throws here, before any project switch.
            if (p != null && p.Count > 2)
            {
                divisionAVGeneral = Convert.ToInt32(p[2].ToString());
            }
            // Runs between parsing the division and parsing the origin; with no third value it
            // uses the instance's current divisionAVGeneral.
            ValidateProject(divisionAVGeneral);

            // The chain compares "Si", "SI" and "SÍ" exactly, so the accent and the letter case
            // decide the origin.
            if (p != null && p.Count > 3 && p[3] != null)
            {
                if (p[3].ToString() == "Si")
                    originType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType.Todos;
                else if (p[3].ToString() == "SI")
                    originType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType.Proveedores;
                else if (p[3].ToString() == "SÍ")
                    originType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType.Clientes;
            }

            bl.ArtType = tipoArticulo;
            bl.AutoSend = enviarMail;
            bl.OriginType = originType;
            // The settings must be assigned before VerifyNewRFCAndStatus runs; it leaves its pipe
            // result in strResult.
            bl.VerifyNewRFCAndStatus();
            string strRetorno = bl.strResult.Replace("<ERROR>", string.Empty).Replace("</ERROR>", string.Empty).Replace("\r\n", string.Empty);
            retorno = CreateResponse(strRetorno);
        }

        /// <summary>
        /// Builds the concentrated report by division with the current CONFIG and makes no project
        /// switch. It reads p[0] to p[6] directly, so fewer than seven values raise an index
        /// exception, reported as "Error al generar reportes: ...".
        /// </summary>
        void CreateReports(List<string> p, string id)
        {
            try
            {
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process.CLS_VerificationLNBL BL = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process.CLS_VerificationLNBL(id);
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType tipoArticulo = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType.Articulo69;
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule invoiceModule;
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType originType;
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ConcentratedReport concentradoReport = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ConcentratedReport.SinDetalles;
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.TotalInvoices withOrWithoutTotalInvoices = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.TotalInvoices.SinTotalFacturacion;
                invoiceModule = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule.Guardata;
                originType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType.Todos;
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.SendMail enviarCorreo = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.SendMail.Enviar;
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.DeleteFile deleteTempFile = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.DeleteFile.Eliminar;

                // Each flag compares against lowercase "si". p[0] "si" gives Articulo69, else
                // Articulo69B; p[1] "si" gives SinDetalles, else ConDetalles; p[2] "si" gives
                // SinTotalFacturacion, else ConTotalFacturacion.
                if (p[0].ToString() == "si")
                    tipoArticulo = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType.Articulo69;
                else
                    tipoArticulo = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType.Articulo69B;

                if (p[1].ToString() == "si")
                    concentradoReport = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ConcentratedReport.SinDetalles;
                else
                    concentradoReport = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ConcentratedReport.ConDetalles;

                if (p[2].ToString() == "si")
                    withOrWithoutTotalInvoices = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.TotalInvoices.SinTotalFacturacion;
                else
                    withOrWithoutTotalInvoices = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.TotalInvoices.ConTotalFacturacion;

                // Three-way choice: "si" Guardata, "SI" AuditaNET, anything else Ambos.
                if (p[3].ToString() == "si")
                    invoiceModule = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule.Guardata;
                else if (p[3].ToString() == "SI")
                    invoiceModule = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule.AuditaNET;
                else
                    invoiceModule = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule.Ambos;

                // Here "si" means do not send mail (NoEnviar); any other value sends.
                if (p[4].ToString() == "si")
                    enviarCorreo = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.SendMail.NoEnviar;
                else
                    enviarCorreo = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.SendMail.Enviar;

                // "si" deletes the temporary file; anything else keeps it.
                if (p[5].ToString() == "si")
                    deleteTempFile = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.DeleteFile.Eliminar;
                else
                    deleteTempFile = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.DeleteFile.NoELiminar;

                if (p[6].ToString() == "si")
                    originType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType.Todos;
                else if (p[6].ToString() == "SI")
                    originType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType.Proveedores;
                else if (p[6].ToString() == "SÍ")
                    originType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType.Clientes;

                BL.PathLORVAVEX = pathLORVAVEX;
                // The fourth argument is passed as null, and the argument order must match the
                // business method's parameter list.
                BL.ReporteConcentradoXDivision(
                tipoArticulo,
                concentradoReport,
                invoiceModule,
                null,
                enviarCorreo,
                deleteTempFile,
                originType,
                withOrWithoutTotalInvoices);

                // Cleaned and parsed the same way as the other options; a result with fewer than
                // ten fields gives an empty Response.
                string strRetorno = BL.strResult.Replace("<ERROR>", string.Empty).Replace("</ERROR>", string.Empty).Replace("\r\n",string.Empty);
                retorno = CreateResponse(strRetorno);
            }
            catch (Exception ex)
            {
                throw new Exception("Error al generar reportes: " + ex.Message);
            }
        }

        /// <summary>
        /// Variant of CreateReports that runs ReporteConcentradoXDivision2 on one SqlConnection it
        /// opens to CONN_STRING_BOOK. It then drops TempReporteDivision and
        /// TempReporteDivisionDetalle on that same connection. It reads p[0] to p[4] directly, so
        /// it needs at least five values, and like CreateReports it makes no project switch.
        /// </summary>
        void CreateReportsDivision(List<string> p, string id)
        {
            try
            {
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process.CLS_VerificationLNBL BL = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process.CLS_VerificationLNBL(id);
                System.Data.SqlClient.SqlConnection connection;
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule invoiceModule;
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType originType;
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType tipoArticulo;
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.SendMail enviarCorreo;
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.DeleteFile deleteTempFile;
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Verification.CLS_VerificationBAL verificationBAL = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Verification.CLS_VerificationBAL();
                // The BOOK alias, which Login and ValidateProject both set from the System
                // connection string.
                connection = new System.Data.SqlClient.SqlConnection(LORVAVEX.PROCNASA.GLOBAL.CONFIG.CONN_STRING_BOOK);
                tipoArticulo = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType.Articulo69;
                invoiceModule = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule.Guardata;
                enviarCorreo = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.SendMail.NoEnviar;
                deleteTempFile = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.DeleteFile.Eliminar;
                originType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType.Todos;

                if (p[0].ToString() == "si")
                    tipoArticulo = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType.Articulo69;
                else
                    tipoArticulo = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType.Articulo69B;

                // Same three-way module choice as in CreateReports, read here from position 1.
                if (p[1].ToString() == "si")
                    invoiceModule = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule.Guardata;
                else if (p[1].ToString() == "SI")
                    invoiceModule = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule.AuditaNET;
                else
                    invoiceModule = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule.Ambos;

                // As in CreateReports, "si" means NoEnviar.
                if (p[2].ToString() == "si")
                    enviarCorreo = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.SendMail.NoEnviar;
                else
                    enviarCorreo = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.SendMail.Enviar;

                if (p[3].ToString() == "si")
                    deleteTempFile = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.DeleteFile.Eliminar;
                else
                    deleteTempFile = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.DeleteFile.NoELiminar;

                if (p[4].ToString() == "si")
                    originType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType.Todos;
                else if (p[4].ToString() == "SI")
                    originType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType.Proveedores;
                else if (p[4].ToString() == "SÍ")
                    originType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType.Clientes;

                BL.PathLORVAVEX = pathLORVAVEX;
                // Opened here and closed only after both temporary tables are dropped, so the
                // report and the cleanup run on one connection.
                connection.Open();
                BL.ReporteConcentradoXDivision2(tipoArticulo, invoiceModule, null, enviarCorreo, deleteTempFile, originType, connection);
                verificationBAL.ValidateAndDeleteTableTEMP("TempReporteDivision", connection);
                verificationBAL.ValidateAndDeleteTableTEMP("TempReporteDivisionDetalle", connection);
                connection.Close();

                string strRetorno = BL.strResult.Replace("<ERROR>", string.Empty).Replace("</ERROR>", string.Empty).Replace("\r\n", string.Empty);
                retorno = CreateResponse(strRetorno);
            }
            catch (Exception ex)
            {
                throw new Exception("Error al generar reportes: " + ex.Message);
            }
        }

        void OptionVerificarLN(List<string> p, string id)
        {
            if (p != null && p.Count > 0)
            {
                //si no
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.VerificationType verificationType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.VerificationType.Local;
                //69 69B
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType tipoArticulo = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType.Articulo69;

                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule invoiceModule;
                //proveedores//clientes//todos
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType originType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType.Todos;
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.SaveInvoiceTotals guardaInvoiceTotals = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.SaveInvoiceTotals.NoGuardar;
                invoiceModule = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule.Ninguno;
                bool autoSend = false;
                bool show_val_deals = false;

                // The division is read before the other values, so the project switch happens
                // before the business object is created.
                if (p != null && p.Count > 4)
                { divisionAVGeneral= Convert.ToInt32(p[4].ToString()); }
                ValidateProject(divisionAVGeneral);
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process.CLS_VerificationLNBL BL = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process.CLS_VerificationLNBL(id);
                if (p[0].ToString() == "si")
                    verificationType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.VerificationType.WebService;

                if (p[0].ToString() == "no")
                    verificationType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.VerificationType.Local;

                // Each later position is read only when the list is long enough. Example: [si, no,
                // nos, no, 12] gives WebService, Articulo69B, Clientes, auto-send on and division
                // 12, and leaves SaveInvoice NoGuardar, InvoiceMod Ninguno and AllInOneFile false.
                if (p.Count > 1)
                {
                    if (p[1].ToString() == "si")
                        tipoArticulo = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType.Articulo69;

                    if (p[1].ToString() == "no")
                        tipoArticulo = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType.Articulo69B;
                }

                if (p.Count > 2 && p[2] != null)
                {
                    if (p[2].ToString() == "si")
                        originType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType.Todos;
                    else if (p[2].ToString() == "no")
                        originType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType.Proveedores;
                    else if (p[2].ToString() == "nos")
                        originType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType.Clientes;
                }

                // "no" means send; any other value, "si" included, means do not send.
                if (p.Count > 3)
                    autoSend = (p[3].ToString() == "no");

                // Any value except "si" selects Guardar.
                if (p.Count > 5)
                {
                    if (p[5].ToString() == "si")
                        guardaInvoiceTotals = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.SaveInvoiceTotals.NoGuardar;
                    else
                        guardaInvoiceTotals = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.SaveInvoiceTotals.Guardar;
                }

                if (p.Count > 6)
                {
                    if (p[6].ToString() == "si")
                        invoiceModule = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule.Guardata;
                    else if (p[6].ToString() == "no")
                        invoiceModule = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule.AuditaNET;
                    else if (p[6].ToString() == "nos")
                        invoiceModule = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule.Ambos;
                    else if (p[6].ToString() == "nada")
                        invoiceModule = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule.Ninguno;
                }

                // "si" and a missing value both leave AllInOneFile false.
                if (p.Count > 7)
                {
                    if (p[7].ToString() == "si")
                        show_val_deals = false;
                    else if (p[7].ToString() == "no")
                        show_val_deals = true;
                }

                BL.VerifyType = (LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.VerificationType)verificationType;

                BL.ArtType = (LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType)tipoArticulo;
                BL.OriginType = (LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType)originType;

                BL.AutoSend = autoSend;

                BL.InvoiceMod = (LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule)invoiceModule;
                BL.SaveInvoice = (LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.SaveInvoiceTotals)guardaInvoiceTotals;
                BL.AllInOneFile = show_val_deals;
                // Start reads the settings assigned above; its pipe result is cleaned and parsed
                // like the other options.
                BL.Start();
                string strRetorno = BL.strResult.Replace("<ERROR>", string.Empty).Replace("</ERROR>", string.Empty).Replace("\r\n", string.Empty);
                retorno = CreateResponse(strRetorno);
                return;
            }
            else
            {
                throw new Exception("No se recibieron los parametros necesarios");
            }
        }

        /// <summary>
        /// Uses the same positional parsing as OptionVerificarLN for positions 0 to 6. It has no
        /// position 7 and no AllInOneFile, and it runs StartTotalAV instead of Start.
        /// </summary>
        void OptionTotalAV(List<string> p, string id)
        {
            if (p != null && p.Count > 0)
            {
                //si no
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.VerificationType verificationType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.VerificationType.Local;
                //69 69B
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType tipoArticulo = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType.Articulo69;

                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule invoiceModule;
                //proveedores//clientes//todos
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType originType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType.Todos;
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.SaveInvoiceTotals guardaInvoiceTotals = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.SaveInvoiceTotals.NoGuardar;
                invoiceModule = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule.Ninguno;
                bool autoSend = false;

                // As in OptionVerificarLN, the division at position 4 is applied before the
                // business object is created.
                if (p != null && p.Count > 4)
                { divisionAVGeneral = Convert.ToInt32(p[4].ToString()); }
                ValidateProject(divisionAVGeneral);
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process.CLS_VerificationLNBL BL = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process.CLS_VerificationLNBL(id);
                if (p[0].ToString() == "si")
                    verificationType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.VerificationType.WebService;

                if (p[0].ToString() == "no")
                    verificationType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.VerificationType.Local;

                if (p.Count > 1)
                {
                    if (p[1].ToString() == "si")
                        tipoArticulo = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType.Articulo69;

                    if (p[1].ToString() == "no")
                        tipoArticulo = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType.Articulo69B;
                }

                if (p.Count > 2 && p[2] != null)
                {
                    if (p[2].ToString() == "si")
                        originType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType.Todos;
                    else if (p[2].ToString() == "no")
                        originType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType.Proveedores;
                    else if (p[2].ToString() == "nos")
                        originType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType.Clientes;
                }

                // Only "no" turns auto-send on.
                if (p.Count > 3)
                    autoSend = (p[3].ToString() == "no");

                if (p.Count > 5)
                {
                    if (p[5].ToString() == "si")
                        guardaInvoiceTotals = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.SaveInvoiceTotals.NoGuardar;
                    else
                        guardaInvoiceTotals = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.SaveInvoiceTotals.Guardar;
                }

                if (p.Count > 6)
                {
                    if (p[6].ToString() == "si")
                        invoiceModule = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule.Guardata;
                    else if (p[6].ToString() == "no")
                        invoiceModule = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule.AuditaNET;
                    else if (p[6].ToString() == "nos")
                        invoiceModule = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule.Ambos;
                    else if (p[6].ToString() == "nada")
                        invoiceModule = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule.Ninguno;
                }

                BL.VerifyType = verificationType;
                BL.ArtType = tipoArticulo;
                BL.OriginType = originType;
                BL.AutoSend = autoSend;
                BL.InvoiceMod = invoiceModule;
                BL.SaveInvoice = guardaInvoiceTotals;
                // Uses the settings assigned just above; the result goes through the same cleaning
                // and parsing.
                BL.StartTotalAV();
                string strRetorno = BL.strResult.Replace("<ERROR>", string.Empty).Replace("</ERROR>", string.Empty).Replace("\r\n", string.Empty);
                retorno = CreateResponse(strRetorno);
                return;
            }
            else
            {
                throw new Exception("No se recibieron los parametros necesarios");
            }
        }

        void OptionVerifyRFC(List<string> p, string id)
        {
            if (p != null && p.Count > 0)
            {
                //si no
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.VerificationType verificationType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.VerificationType.Local;
                //69 69B
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType tipoArticulo = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType.Articulo69;

                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule invoiceModule;
                //proveedores//clientes//todos
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType originType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType.Todos;
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.SaveInvoiceTotals guardaInvoiceTotals = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.SaveInvoiceTotals.NoGuardar;
                invoiceModule = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule.Ninguno;
                bool autoSend = false;
                //si//no
                bool show_val_deals = false;
                // The project switch comes before the business object is created, as in the other
                // Option methods.
                if (p != null && p.Count > 4)
                { 
                    divisionAVGeneral = Convert.ToInt32(p[4].ToString()); 
                }
                ValidateProject(divisionAVGeneral);
                LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process.CLS_VerificationLNBL BL = new LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process.CLS_VerificationLNBL(id);
                if (p[0].ToString() == "si")
                    verificationType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.VerificationType.WebService;

                if (p[0].ToString() == "no")
                    verificationType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.VerificationType.Local;

                if (p.Count > 1)
                {
                    if (p[1].ToString() == "si")
                        tipoArticulo = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType.Articulo69;

                    if (p[1].ToString() == "no")
                        tipoArticulo = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType.Articulo69B;
                }

                if (p.Count > 2 && p[2] != null)
                {
                    if (p[2].ToString() == "si")
                        originType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType.Todos;
                    else if (p[2].ToString() == "no")
                        originType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType.Proveedores;
                    else if (p[2].ToString() == "nos")
                        originType = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType.Clientes;
                }

                if (p.Count > 3)
                    autoSend = (p[3].ToString() == "no");

                if (p.Count > 5)
                {
                    if (p[5].ToString() == "si")
                        guardaInvoiceTotals = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.SaveInvoiceTotals.NoGuardar;
                    else
                        guardaInvoiceTotals = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.SaveInvoiceTotals.Guardar;
                }

                if (p.Count > 6)
                {
                    if (p[6].ToString() == "si")
                        invoiceModule = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule.Guardata;
                    else if (p[6].ToString() == "no")
                        invoiceModule = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule.AuditaNET;
                    else if (p[6].ToString() == "nos")
                        invoiceModule = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule.Ambos;
                    else if (p[6].ToString() == "nada")
                        invoiceModule = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule.Ninguno;
                }

                if (p.Count > 7)
                {
                    if (p[7].ToString() == "si")
                        show_val_deals = false;
                    else if (p[7].ToString() == "no")
                        show_val_deals = true;
                }

                BL.VerifyType = (LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.VerificationType)verificationType;

                BL.ArtType = (LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.ArticleType)tipoArticulo;
                BL.OriginType = (LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginType)originType;

                BL.AutoSend = autoSend;

                BL.InvoiceMod = (LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.InvoicesModule)invoiceModule;
                BL.SaveInvoice = (LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.SaveInvoiceTotals)guardaInvoiceTotals;
                // Fixed value, not taken from the parameters.
                BL.OriginVer = LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info.OriginVerification.Todos;
                BL.AllInOneFile = show_val_deals;
                BL.Start();
                string strRetorno = BL.strResult.Replace("<ERROR>", string.Empty).Replace("</ERROR>", string.Empty).Replace("\r\n", string.Empty);
                retorno = CreateResponse(strRetorno);
                return;
            }
            else
            {
                throw new Exception("No se recibieron los parametros necesarios");
            }
        }

        /// <summary>
        /// Turns a pipe-delimited result into a Response. OK is true only when field 1 is exactly
        /// "true", Description is field 2, and Data is the XML of a DataSet named dsResponse
        /// holding one row with columns Field1 to Field10, filled from fields 0 to 9. With fewer
        /// than ten fields none of these is set, and fields after the tenth are dropped.
        /// </summary>
        LORVAVEX.PROCNASA.BusinessLayer.CLS_ServerZeroClient.Response CreateResponse(string strResp)
        {
            LORVAVEX.PROCNASA.BusinessLayer.CLS_ServerZeroClient.Response resulNew = new LORVAVEX.PROCNASA.BusinessLayer.CLS_ServerZeroClient.Response();
            try
            {
                string[] arrResp = strResp.Split('|');
                // Example: "OK|true|Done|15|3|0|0|0|0|0" splits into ten fields, so OK is true,
                // Description is "Done" and Field4 is "15".
                if (arrResp.Length >= 10)
                {
                    resulNew.OK = arrResp[1] == "true";
                    resulNew.Description = arrResp[2];

                    System.Data.DataTable dt = new System.Data.DataTable("Response");
                    for (int i = 1; i <= 10; i++)
                    {
                        dt.Columns.Add(string.Format("Field{0}", i.ToString()), typeof(string));
                    }
                    System.Data.DataRow dr = dt.NewRow();
                    for (int i = 0; i < 10; i++)
                    {
                        // Column Field(i+1) receives field i, so Field1 holds the text before the
                        // first '|'.
                        dr[i] = arrResp[i];
                    }
                    dt.Rows.Add(dr);
                    System.Data.DataSet ds = new System.Data.DataSet("dsResponse");
                    ds.Tables.Add(dt);
                    resulNew.Data = ds.GetXml();
                }

                return resulNew;
            }
            catch (Exception ex)
            {
                // Thrown again with only the message; inside an option, ExecuteOption reports it
                // like any other error.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Writes the text from CLS_ConstValues.GetTextStart to ParamStartFile.txt in the startup
        /// folder, deleting any existing file first, so each command starts with a fresh copy.
        /// Every exception is swallowed, so a failed write does not stop ExecuteOption.
        /// </summary>
        public void GetParameters()
        {
            string path = string.Empty;
            try
            {
                // Application.StartupPath is the folder of the running executable.
                path = string.Format("{0}\\ParamStartFile.txt", Application.StartupPath);
                if (!File.Exists(path))
                {
                    StreamWriter wt = new StreamWriter(path);
                    wt.Write(CLS_ConstValues.GetTextStart());
                    wt.Close();
                }
                else
                {
                    File.Delete(path);
                    StreamWriter wt = new StreamWriter(path);
                    wt.Write(CLS_ConstValues.GetTextStart());
                    wt.Close();
                }
            }
            catch
            {
            }
        }
        #endregion "Opciones_Metodos"
    }
}
