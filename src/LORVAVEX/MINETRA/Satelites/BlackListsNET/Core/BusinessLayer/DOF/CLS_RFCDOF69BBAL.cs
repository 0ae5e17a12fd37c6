/*
 * Business-layer front for one book: most methods forward to a single CLS_RFCDOF69BDAL instance
 * and rethrow any failure as a plain Exception that keeps only the message. GetBookStructure picks
 * between two field builders by the CHK flag. The fixed builder formats a hard-coded list of
 * entries; the dynamic builder reads entries from a downloaded XML file and may overwrite
 * TemplateVersionDinamic. GetBookStructure reads that field after building the fields. The
 * temporary-table procedure must be saved by CreateStoredProcedureTableTMP before
 * ExecuteProcedureTMP can look it up by the same name. Helpers also download files, open a URL in
 * a browser process and seed an email template once.
 */
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.DOF;
using static LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.DOF;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Net;
using System.Text;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.DOF
{

    /// <summary>
    /// Holds per-instance state (the CHK flag, the dynamic template version and its own data-access
    /// object), so values set on one instance do not reach others.
    /// </summary>
    public class CLS_RFCDOF69BBAL
    {
        #region Constants
        public const string BookName = "RFCDOF69B";
        public const string TemplateVersion = "1.0.0.1";
        /// <summary>
        /// Instance field that starts equal to the version used in the CHK branch of
        /// GetBookStructure; GetTemplateFieldCollectionDinamic overwrites it when the XML carries a
        /// version row, otherwise both branches report the same version.
        /// </summary>
        public string TemplateVersionDinamic = EncodedStrings.Get(58880060);
        public const string XMLName = "DOF_A69B_Local.xml";
        public const string DescargaLocalDOF69B = "DescargaLocalDOF69B";
        public const string NameProcedureDOF69B = "CREATE_RESULT_I_DOF69B";
        public const string CodeProcedureDOF69B = "PROCEDURE_DOF69B";
        #endregion

        #region Variables
        /// <summary>
        /// Backing store for CHK; because it starts false, GetBookStructure uses the XML-driven
        /// field list unless a caller sets CHK to true first.
        /// </summary>
        private bool flagDOF = false;
        /// <summary>
        /// Created with this object and reused by almost every method;
        /// CreateStoredProcedureTableTMP is the one method that builds its own separate instance.
        /// </summary>
        private CLS_RFCDOF69BDAL clsRFCDOF69BDAL = new CLS_RFCDOF69BDAL();
        #endregion

        #region Properties
        /// <summary>
        /// Reads and writes pass straight through to the data-access object, so setting this before
        /// any database call decides which database the forwarded methods use.
        /// </summary>
        public string ConnectionString
        {
            get { return clsRFCDOF69BDAL.ConnectionString; }
            set { clsRFCDOF69BDAL.ConnectionString = value; }
        }
        public bool CHK
        { get { return flagDOF; } set { flagDOF = value; } }
        #endregion

        #region Metodos
        //CRUD
        public CLS_RFCDOF69BInfo GetEntityObject(int Id)
        {
            // Any failure from the data layer is rethrown as a new Exception with the same
            // message, so callers lose the original exception type and stack trace.
            try
            {
                //Estructura
                CLS_RFCDOF69BInfo oCLS_RFCDOF69BInfo = clsRFCDOF69BDAL.GetEntityObject(Id);

                // A record with Id 0 or below counts as not found, so callers only need a null
                // check.
                if (oCLS_RFCDOF69BInfo != null && oCLS_RFCDOF69BInfo.Id > 0)
                {
                    return oCLS_RFCDOF69BInfo;
                }
                else //No existe la entidad
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Returns the id or count produced by Insert or Update; a null argument skips both and
        /// returns 0.
        /// </summary>
        public int Save(CLS_RFCDOF69BInfo RFCDOF69BInfo)
        {
            try
            {
                if (RFCDOF69BInfo != null)
                {
                    // Id 0 means a new record; any other value, negative ones included, goes to
                    // Update.
                    if (RFCDOF69BInfo.Id == 0)
                    {
                        return clsRFCDOF69BDAL.Insert(RFCDOF69BInfo);
                    }
                    else
                    {
                        return clsRFCDOF69BDAL.Update(RFCDOF69BInfo);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            // Reached only when RFCDOF69BInfo is null, because both branches above return.
            return 0;
        }

        /// <summary>
        /// Unlike Save and GetEntityObject, no try/catch here, so data-layer exceptions reach the
        /// caller unchanged.
        /// </summary>
        public int Delete(int Id)
        {
            return clsRFCDOF69BDAL.Delete(Id);
        }
        //
        /// <summary>
        /// Cargar datos del grid de la estructura DOF69B
        /// </summary>
        /// <param name="Origen">Si es desde Tablet ó de Conferencia</param>
        /// <param name="Verificar">Verificar si la estructura existe</param>
        /// <returns>Datos resultantes de la carga</returns>
        public DataTable LoadGridDOFGeneralA69B(OriginType Origen, LoadType Verificar, SqlConnection Connection)
        {
            // The caller supplies and owns the SqlConnection; this layer neither opens nor closes
            // it.
            return clsRFCDOF69BDAL.LoadGridDOFGeneralA69B(Origen, Verificar, Connection);
        }
        //
        /// <summary>
        /// Cargar datos del grid de la estructura DOF69B Detallado Total
        /// </summary>
        /// <param name="Origen">Si es desde Tablet ó de Conferencia</param>
        /// <param name="Verificar">Verificar si la estructura existe</param>
        /// <returns>Datos resultantes de la carga</returns>
        public DataTable LoadGridDOFGeneralA69BTotal(OriginType Origen, LoadType Verificar, SqlConnection Connection)
        {
            // Same pass-through as LoadGridDOFGeneralA69B, with the caller's connection handed on
            // unchanged.
            return clsRFCDOF69BDAL.LoadGridDOFGeneralA69BTotal(Origen, Verificar, Connection);
        }
        //
        /// <summary>
        /// Cargar datos del grid de la estructura DOF69B Detallado Total
        /// </summary>
        /// <param name="Origen">Si es desde Tablet ó de Conferencia</param>
        /// <param name="Verificar">Verificar si la estructura existe</param>
        /// <returns>Datos resultantes de la carga</returns>
        public DataTable LoadGridDOFGeneralA69BTotalAV(OriginType Origen, LoadType Verificar, SqlConnection Connection)
        {
            // Pass-through like the two above; results come back as the DataTable the data layer
            // builds.
            return clsRFCDOF69BDAL.LoadGridDOFGeneralA69BTotalAV(Origen, Verificar, Connection);
        }
        //
        /// <summary>
        /// Cargar datos del grid de la estructura DOF69B
        /// </summary>
        /// <param name="Origen">Si es desde Tablet ó de Conferencia</param>
        /// <param name="Verificar">Verificar si la estructura existe</param>
        /// <returns>Datos resultantes de la carga</returns>
        public DataTable LoadGridDOFIndividualA69B(OriginType Origen, LoadType Verificar, SqlConnection Connection)
        {
            // Pass-through that returns the data layer's DataTable for the individual view.
            return clsRFCDOF69BDAL.LoadGridDOFIndividualA69B(Origen, Verificar, Connection);
        }
        //
        //Crear la estructura DOF69B
        public DataTable InsertBookDOFA69B(OriginType Origen, string Usuario, SqlConnection Connection)
        {
            // Passes the user name and the caller's connection straight to the data layer and
            // returns its DataTable.
            return clsRFCDOF69BDAL.InsertBookDOFA69B(Origen, Usuario, Connection);
        }
        //
        /// <summary>
        /// Verifica la existencia de los procedimientos DOFA69B
        /// si no existe crea los procedimientos DOFA69B a partir de cadenas de texto.
        /// </summary>
        public void VerifyDefaultProceduresDOFA69B(bool FromCHK)
        {
            // The FromCHK flag is forwarded unchanged; what it changes is decided entirely in the
            // data layer.
            clsRFCDOF69BDAL.VerifyDefaultProceduresDOFA69B(FromCHK);
        }
        //
        /// <summary>
        /// Metodo que permite el cambio de estatus de cada RFC
        /// </summary>
        /// <param name="ListaID">Lista de RFC a actualizar</param>
        public int CambiarEstatusInvestigacion(string ListaID, string Estatus)
        {
            // ListaID is one string passed through as is, so any list format must already match
            // what the data layer expects.
            return clsRFCDOF69BDAL.CambiarEstatusInvestigacion(ListaID, Estatus);
        }

        //descargar archivos
        public DataTable GetListURL()
        {
            // Returns the data layer's table unchanged; DownLoadURLs takes one URL and file name
            // at a time, so callers loop over these rows.
            return clsRFCDOF69BDAL.GetListURL();
        }
        /// <summary>
        /// Downloads one file per call; a failure is rethrown with a fixed prefix added to the
        /// original message.
        /// </summary>
        public void DownLoadURLs(string DirDownload, string URL, string Archivo)
        {
            try
            {
                // The local path is the folder, then a separator string, then the file name,
                // joined by plain concatenation.
                string LocalFile = DirDownload + EncodedStrings.Get(58862239) + Archivo;
                // DownloadFile blocks until the whole file is written or an error is raised.
                WebClient c = new WebClient();
                c.DownloadFile(new Uri(URL), LocalFile);
            }
            catch (Exception DownLoadError)
            {
                throw new Exception(EncodedStrings.Get(58862215) + DownLoadError.Message);
            }
        }
        /// <summary>
        /// Starts the given program with the URL as its only argument and returns at once without
        /// waiting for that process.
        /// </summary>
        public void VerOficiosDOF(string URL, string Default_Browser_Path)
        {
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo();

                // This must point to an executable; the URL itself is never opened through the
                // shell.
                psi.FileName = Default_Browser_Path;
                psi.Arguments = URL;
                System.Diagnostics.Process.Start(psi);
            }
            catch (Exception DownLoadError)
            {
                throw new Exception(EncodedStrings.Get(58862266) + DownLoadError.Message);
            }
        }
        /// <summary>
        /// Forwards to the data layer with no added error wrapping.
        /// </summary>
        public DataTable GetListURLNASA()
        {
            return clsRFCDOF69BDAL.GetListURLNASA();
        }

        /// <summary>
        /// Metodo que permite actualizar el estatus de los RFC en la nueva estructura por DOF
        /// </summary>
        /// <param name="ListaRFCs"></param>
        /// <param name="Estatus"></param>
        public int CambiarEstatusInvestigacionDOFGeneral(string ListaRFCs, string Estatus)
        {
            // Any data-layer error is rethrown with a fixed prefix ahead of the original message.
            try
            {
                //Enviar los datos a DAL
                return clsRFCDOF69BDAL.CambiarEstatusInvestigacionDOFGeneral(ListaRFCs, Estatus);
            }
            catch (Exception ex)
            {
                throw new Exception(EncodedStrings.Get(58862514) + ex.Message);
            }
        }
        //

        //metodo para crear una tabla_tmp a partir de una estructura DOF
        public string CreateTableTMP_DOF()
        {
            // The returned string becomes the stored-procedure text in
            // CreateStoredProcedureTableTMP, which gets it through its own data-access instance.
            try
            {
                return clsRFCDOF69BDAL.CreateTableTMP_DOF();
            }
            catch (Exception ex)
            {
                throw new Exception(EncodedStrings.Get(58862707) + ex.Message);
            }
        }

        //crear procedimiento de la tabla_tmp
        public int CreateStoredProcedureTableTMP()
        {
            // Saves, or updates in place, the procedure record that ExecuteProcedureTMP later
            // finds by the same name, and returns the saved id; 0 or less means nothing past the
            // save ran.
            try
            {
                //Variable
                int iID = 0;
                // A separate data-access instance used only to produce the procedure text below.
                CLS_RFCDOF69BDAL DAL = new CLS_RFCDOF69BDAL();
                CLS_ProceduresDbFinder ProceduresDbFinder = new CLS_ProceduresDbFinder();

                //Estructura
                CLS_ProceduresDbBAL ProceduresDbBAL = new CLS_ProceduresDbBAL();
                CLS_ProceduresDbInfo ProceduresDbInfo = new CLS_ProceduresDbInfo();

                CLS_ProgramParametersBAL ProgramParametersBAL = new CLS_ProgramParametersBAL();
                List<CLS_ProgramParametersInfo> ProceduresDbInfoColl = new List<CLS_ProgramParametersInfo>();


                //Parametros SP
                CLS_ProgramParametersInfo Parameter = new CLS_ProgramParametersInfo();
                CLS_ProgramParametersInfo Parameter2 = new CLS_ProgramParametersInfo();
                //
                //Estructura procedimiento
                iID = 0;

                //obtener
                ProceduresDbInfo = ProceduresDbFinder.GetByName(EncodedStrings.Get(58862623));

                //Si no existe, envia instancia nueva
                if (ProceduresDbInfo == null || ProceduresDbInfo.Id <= 0)
                    ProceduresDbInfo = new CLS_ProceduresDbInfo();

                //estructura
                ProceduresDbInfo.Name = EncodedStrings.Get(58862623);
                // Name, description and code are rewritten on every call, so re-running refreshes
                // an existing record instead of adding a second one.
                ProceduresDbInfo.Description = EncodedStrings.Get(58862650);
                // When the lookup found a record, its Id is kept, so the save below updates that
                // record rather than inserting a new one.
                ProceduresDbInfo.Code = EncodedStrings.Get(58862832);
                // The procedure text is rebuilt on each call, so the saved record always holds the
                // latest output of CreateTableTMP_DOF.
                ProceduresDbInfo.StoredProcedure = DAL.CreateTableTMP_DOF();  //Llamar el metodo que crea la tabla_tmp

                //guardar
                iID = ProceduresDbBAL.Save(ProceduresDbInfo);

                //Si se guardo, guarda sus parametros
                if (iID > 0)
                {
                    // Saves each entry of ProceduresDbInfoColl before the stored procedure is
                    // refreshed.
                    foreach (CLS_ProgramParametersInfo Param in ProceduresDbInfoColl)
                    {
                        ProgramParametersBAL.Save(Param);
                    }
                    //

                    //Actualiza stored
                    ProceduresDbInfo = ProceduresDbBAL.GetEntityObjects(iID);
                    // The record is read back by id first, so UpdateBaseStoredProcedure works on
                    // the stored values rather than the in-memory copy.
                    ProceduresDbBAL.UpdateBaseStoredProcedure(ProceduresDbInfo);
                    //
                }

                // The save result is returned to the caller unchanged.
                return iID;
                //
            }
            catch (Exception ex)
            {
                throw new Exception(EncodedStrings.Get(58877880) + ex.Message);
            }
        }
        //
        //metodo para crear un procedimiento de coleccion de datos
        public void ExecuteProcedureTMP(SqlConnection Connection)
        {
            // Depends on CreateStoredProcedureTableTMP having run, because the record is found
            // only by the name that method saves.
            try
            {
                //Estructura
                CLS_ProceduresDbFinder ProceduresDbFinder = new CLS_ProceduresDbFinder();
                CLS_ProceduresDbBAL ProceduresDbBAL = new CLS_ProceduresDbBAL();
                CLS_ProceduresDbInfo ProceduresDbInfo = new CLS_ProceduresDbInfo();

                //obtener
                ProceduresDbInfo = ProceduresDbFinder.GetByName(EncodedStrings.Get(58862623));

                //Si no existe, 
                if (ProceduresDbInfo == null)
                {
                    // Only a null lookup stops here, unlike the creation method, which also treats
                    // Id 0 or below as missing.
                    throw new Exception(EncodedStrings.Get(58862825));
                }

                //Ejecuta la sentencia dentro del stored_procedure creado para la tabla_tmp (lo hace el parametro)
                clsRFCDOF69BDAL.ExecuteProcedureTMP(ProceduresDbInfo.StoredProcedure, Connection);
                //

            }
            catch (Exception ex)
            {
                // Errors from the lookup, from the missing-record check and from the data layer
                // are all rethrown with the same prefix.
                throw new Exception(EncodedStrings.Get(58882091) + ex.Message);
            }
        }
        //
        //Contar los RFC que actualmente se encuentran en la estructura de avisos por verificar                
        public DataTable NEWRFC_DOF(OriginType Origin)
        {
            try
            {
                // The origin value is forwarded as is to pick which structure the data layer
                // counts.
                return clsRFCDOF69BDAL.NEWRFC_DOF(Origin);
            }
            catch (Exception ex)
            {
                // The original message is wrapped between a fixed prefix and a fixed suffix.
                throw new Exception(EncodedStrings.Get(58862942) + ex.Message + EncodedStrings.Get(58870368));
            }
        }
        //
        //
        /// <summary>
        /// Obtiene la estructura del Libro DOF69B
        /// </summary>
        /// <param name="AssemblyName"></param>
        /// <returns></returns>
        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            // Builds the book descriptor and its template; the same string serves as book name,
            // book description and the structure's third constructor argument.
            try
            {
                //Estructura
                CLS_BookInfo Book = new CLS_BookInfo();
                // Holds the template description, field list and version handed to
                // CLS_BookStructure.
                CLS_Template TemplateBAL = new CLS_Template();

                //Informacion del libro
                Book.Description = EncodedStrings.Get(58857490);
                // Marks the book as module-owned before it is wrapped in the structure.
                Book.IsForModule = true;
                Book.Name = EncodedStrings.Get(58857490);

                //Informacion de la estructura
                TemplateBAL.Description = EncodedStrings.Get(58862965);
                // Fields must be assigned before Version: the dynamic builder may overwrite
                // TemplateVersionDinamic, and the next line reads it.
                TemplateBAL.Fields = this.CHK ?  GetTemplateFieldCollection(): GetTemplateFieldCollectionDinamic();
                // With CHK true the version is the fixed string; otherwise it is whatever the
                // dynamic builder left, which equals the field's start value when the XML has no
                // version rows.
                TemplateBAL.Version = this.CHK? EncodedStrings.Get(58880060) : TemplateVersionDinamic; 

                // AssemblyName is only forwarded here; this method never reads it.
                return new CLS_BookStructure(AssemblyName, Book, EncodedStrings.Get(58857490), TemplateBAL);
            }
            catch (Exception ex)
            {
                // Any failure, including a missing or unreadable XML file in the dynamic path, is
                // rethrown with its message inserted into a format string.
                throw new Exception(string.Format(EncodedStrings.Get(58867886), ex.Message));
            }
        }
        //
        //
        /// <summary>
        /// Conforma el estructura json necesaria para generar el libro
        /// </summary>
        /// <returns></returns>
        public CLS_Template_Field_Collection GetTemplateFieldCollection()
        {
            //Estructura
            CLS_Template_Fields Field;
            // Holds the comma-split parts of the current entry; the loop reads positions 0 through
            // 11.
            string[] info;

            //Coleccion de datos
            CLS_Template_Field_Collection FieldColl = new CLS_Template_Field_Collection();
            // Each entry is one formatted string that the loop below splits on commas, so every
            // entry must give at least 12 parts, and a value that holds a comma would shift all
            // later positions.
            List<string> listPos = new List<string>();

            // Fourteen entries in all, each formatted from the same pattern and the same trailing
            // values, differing only in the first three arguments and the value in the fifth
            // position.
            listPos.Add(string.Format(EncodedStrings.Get(58868045), EncodedStrings.Get(58873245), EncodedStrings.Get(58873245), EncodedStrings.Get(58868021), EncodedStrings.Get(58862848), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58870265), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), string.Empty, EncodedStrings.Get(58868186)));
            listPos.Add(string.Format(EncodedStrings.Get(58868045), EncodedStrings.Get(58873223), EncodedStrings.Get(58873223), EncodedStrings.Get(58868021), EncodedStrings.Get(58868409), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58870265), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), string.Empty, EncodedStrings.Get(58868186)));
            listPos.Add(string.Format(EncodedStrings.Get(58868045), EncodedStrings.Get(58873358), EncodedStrings.Get(58873358), EncodedStrings.Get(58868021), EncodedStrings.Get(58868562), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58870265), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), string.Empty, EncodedStrings.Get(58868186)));
            listPos.Add(string.Format(EncodedStrings.Get(58868045), EncodedStrings.Get(58862859), EncodedStrings.Get(58862859), EncodedStrings.Get(58868021), EncodedStrings.Get(58868409), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58870265), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), string.Empty, EncodedStrings.Get(58868186)));
            listPos.Add(string.Format(EncodedStrings.Get(58868045), EncodedStrings.Get(58862906), EncodedStrings.Get(58862906), EncodedStrings.Get(58868021), EncodedStrings.Get(58863061), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58870265), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), string.Empty, EncodedStrings.Get(58868186)));
            listPos.Add(string.Format(EncodedStrings.Get(58868045), EncodedStrings.Get(58863071), EncodedStrings.Get(58863071), EncodedStrings.Get(58868021), EncodedStrings.Get(58863061), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58870265), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), string.Empty, EncodedStrings.Get(58868186)));
            listPos.Add(string.Format(EncodedStrings.Get(58868045), EncodedStrings.Get(58863077), EncodedStrings.Get(58863077), EncodedStrings.Get(58868311), EncodedStrings.Get(58870265), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58870265), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), string.Empty, EncodedStrings.Get(58868186)));
            listPos.Add(string.Format(EncodedStrings.Get(58868045), EncodedStrings.Get(58862996), EncodedStrings.Get(58862996), EncodedStrings.Get(58868021), EncodedStrings.Get(58868409), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58870265), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), string.Empty, EncodedStrings.Get(58868186)));
            listPos.Add(string.Format(EncodedStrings.Get(58868045), EncodedStrings.Get(58873720), EncodedStrings.Get(58873720), EncodedStrings.Get(58868021), EncodedStrings.Get(58868001), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58870265), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), string.Empty, EncodedStrings.Get(58868186)));
            listPos.Add(string.Format(EncodedStrings.Get(58868045), EncodedStrings.Get(58873388), EncodedStrings.Get(58873388), EncodedStrings.Get(58868021), EncodedStrings.Get(58868467), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58870265), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), string.Empty, EncodedStrings.Get(58868186)));
            listPos.Add(string.Format(EncodedStrings.Get(58868045), EncodedStrings.Get(58878159), EncodedStrings.Get(58878159), EncodedStrings.Get(58868021), EncodedStrings.Get(58868001), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58870265), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), string.Empty, EncodedStrings.Get(58868186)));
            listPos.Add(string.Format(EncodedStrings.Get(58868045), EncodedStrings.Get(58873665), EncodedStrings.Get(58873665), EncodedStrings.Get(58868311), EncodedStrings.Get(58870265), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58870265), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), string.Empty, EncodedStrings.Get(58868186)));
            listPos.Add(string.Format(EncodedStrings.Get(58868045), EncodedStrings.Get(58878184), EncodedStrings.Get(58878184), EncodedStrings.Get(58868021), EncodedStrings.Get(58868467), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58870265), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), string.Empty, EncodedStrings.Get(58868186)));
            listPos.Add(string.Format(EncodedStrings.Get(58868045), EncodedStrings.Get(58878090), EncodedStrings.Get(58878090), EncodedStrings.Get(58868021), EncodedStrings.Get(58868001), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58870265), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), string.Empty, EncodedStrings.Get(58868186)));


            //Variables auxiliares            
            int y = 5; //Posición inicial en Y
            // With 14 entries, the last field lands at Y = 5 + 14 × 20 = 285.
            int y2 = 20; //Incremento en Y

            // Starting at 0 with a step of 5, the 14th field gets TabIndex 70.
            int x = 0; //TabIndex inicial
            // Step of 5 per field, so tab order follows list order.
            int x2 = 5; //Incremento del TabIndex

            // Fields come out in list order; reordering the entries changes both screen position
            // and tab order.
            for (int i = 0; i <= listPos.Count - 1; i++)
            {
                //Nueva instancia de la estructura
                Field = new CLS_Template_Fields();

                //Información del campo
                info = listPos[i].Split(',');

                //Posición X, Y del campo en el espacio de trabajo
                y = y + y2;
                // Y and TabIndex grow before first use, so the first field already sits at Y 25
                // with TabIndex 5.
                x = x + x2;
                // Every field uses the same X; the layout is a single column.
                Field.Coord_X = 5; //Fija
                Field.Coord_Y = y; // 25, 45, 65
                Field.TabIndex = x; // 5, 10, 15

                //Se asigna si es oculto o no
                Field.Hide = (info[4] == EncodedStrings.Get(58868179)); //1 = true, 0 = false

                //Se asigna si es obligatorio el campo
                Field.isMandatory = (info[5] == EncodedStrings.Get(58868179)); //1 = true, 0 = false

                //Nombre del campo en BD
                Field.FieldName = info[0];

                //Nombre visible del campo
                Field.Description = info[1];

                //Tipo de campo en informacion del catalogo
                if (info[2] == EncodedStrings.Get(58868021))
                {
                    // Each recognized type code is mapped to a field type; a code that matches
                    // none of the six branches leaves FieldType at its default.
                    Field.FieldType = EncodedStrings.Get(58868337);
                }
                else if (info[2] == EncodedStrings.Get(58868156))
                {
                    // This code maps to a different type string than it was compared with.
                    Field.FieldType = EncodedStrings.Get(58868349);
                }
                else if (info[2] == EncodedStrings.Get(58868136))
                {
                    // Only this type also clears Letter.
                    Field.FieldType = EncodedStrings.Get(58868329);
                    Field.Letter = string.Empty;
                }
                else if (info[2] == EncodedStrings.Get(58868311))
                {
                    // This branch handles the type code used in the fixed list for numeric
                    // entries.
                    Field.FieldType = EncodedStrings.Get(58868244);
                }
                else if (info[2] == EncodedStrings.Get(58868291))
                {
                    // Maps this code to its own type string; no other field is touched.
                    Field.FieldType = EncodedStrings.Get(58868224);
                }
                else if (info[2] == EncodedStrings.Get(58868101))
                {
                    // The only branch whose code and type are the same string.
                    Field.FieldType = EncodedStrings.Get(58868101);
                }

                //Longitud de la información
                if (info[3] != EncodedStrings.Get(58870265))
                {
                    // Length is set only when position 3 differs from the marker value; otherwise
                    // it keeps the default from CLS_Template_Fields.
                    Field.Length = Convert.ToInt32(info[3]);
                }

                //Relación de información
                if (info[6] != EncodedStrings.Get(58870265))
                {
                    // Same marker test as Length; when position 6 holds the marker, BaseField
                    // keeps its default.
                    Field.BaseField = Convert.ToInt32(info[6]);
                }

                //Información a ingresar es de N o una sola...
                Field.MultiLine = (info[7] == EncodedStrings.Get(58868179)); //1 = true, 0 = false

                //Es un campo de formato email
                Field.IsEmail = (info[9] == EncodedStrings.Get(58868179)); //1 = true, 0 = false

                //Dimensionamiento del campo en la estructura
                Field.Width = Convert.ToInt32(info[3]) > 112 ? Convert.ToInt32(info[3]) > 500 ? 500 : Convert.ToInt32(info[3]) : 112; // 500 : 112;
                // Position 3 must parse as an integer here, whatever the Length test above found.
                // Width clamps it to 112..500: 30 gives 112, 250 gives 250, 800 gives 500.
                Field.Read_Only = (info[8] == EncodedStrings.Get(58868179));
                // Position 10 is copied as raw text, so an empty part gives an empty default
                // value.
                Field.DefaultValue = info[10];
                
                //Secciones
                if(info[11] == EncodedStrings.Get(58868186))
                {
                    // A section match sets the type to 'E' or 'D' and turns on ActualizaChecka;
                    // any other value leaves both at their defaults.
                    Field.SectionType = 'E';
                    Field.ActualizaChecka = true;
                }
                else if (info[11] == EncodedStrings.Get(58868238))
                {
                    // Same effect as the branch above except for the section letter.
                    Field.SectionType = 'D';
                    Field.ActualizaChecka = true;
                }

                //Se añaden los campos a la coleccion
                FieldColl.Add(Field);
            }
            //

            return FieldColl;
        }
        //
        //
        /// <summary>
        /// Conforma el estructura json necesaria para generar el libro
        /// </summary>
        /// <returns></returns>
        public CLS_Template_Field_Collection GetTemplateFieldCollectionDinamic()
        {
            //Estructura
            CLS_Template_Fields Field;
            // Same role as in GetTemplateFieldCollection: the split parts of one entry.
            string[] info;

            //Coleccion de datos
            CLS_Template_Field_Collection FieldColl = new CLS_Template_Field_Collection();
            // Filled from the XML below; if nothing qualifies it stays empty, the loop never runs,
            // and an empty collection is returned.
            List<string> listPos = new List<string>();
            // Configuration is read fresh on each call, so a changed download folder takes effect
            // at once.
            CLS_ConfiguracionLNBAL clsConfiguracionLNBAL = new CLS_ConfiguracionLNBAL();
            // Only DirDescargaXML is used from this configuration.
            CLS_ConfiguracionLNInfo clsConfiguracionLNInfo = clsConfiguracionLNBAL.GetGeneralConfigInfo();
            DataSet ds = new DataSet();
            // The path is the download folder plus a fixed file name joined directly; a missing or
            // malformed file throws here, and that is not caught in this method.
            ds.ReadXml(clsConfiguracionLNInfo.DirDescargaXML + EncodedStrings.Get(58862978));

            // Fields are built only when the field table exists and has at least one row.
            if (ds != null)
                if (ds.Tables.Contains(EncodedStrings.Get(58878285)) && ds.Tables[EncodedStrings.Get(58878285)].Rows.Count > 0)
                {

                    // The version is read only while the field table has rows; otherwise
                    // TemplateVersionDinamic keeps its earlier value.
                    if (ds != null)
                        if (ds.Tables.Contains(EncodedStrings.Get(58878329)) && ds.Tables[EncodedStrings.Get(58878329)].Rows.Count > 0)
                        {
                            // Takes the first row of the version table only; any further rows are
                            // ignored.
                            this.TemplateVersionDinamic = ds.Tables[EncodedStrings.Get(58878329)].Rows[0][EncodedStrings.Get(58878308)].ToString();
                        }

                    // Each row describes one candidate field; its name column becomes both the
                    // field name and its visible text.
                    foreach (DataRow row in ds.Tables[EncodedStrings.Get(58878285)].Rows)
                    {
                        // Names are uppercased before being compared with eleven excluded values,
                        // so the exclusion ignores case; excluded rows add no field.
                        if (row[EncodedStrings.Get(58878226)].ToString().ToUpper() != EncodedStrings.Get(58878210) &&
                            row[EncodedStrings.Get(58878226)].ToString().ToUpper() != EncodedStrings.Get(58878256) &&
                            row[EncodedStrings.Get(58878226)].ToString().ToUpper() != EncodedStrings.Get(58878241) &&
                            row[EncodedStrings.Get(58878226)].ToString().ToUpper() != EncodedStrings.Get(58878254) &&
                            row[EncodedStrings.Get(58878226)].ToString().ToUpper() != EncodedStrings.Get(58878428) &&
                            row[EncodedStrings.Get(58878226)].ToString().ToUpper() != EncodedStrings.Get(58878415) &&
                            row[EncodedStrings.Get(58878226)].ToString().ToUpper() != EncodedStrings.Get(58878461) &&
                            row[EncodedStrings.Get(58878226)].ToString().ToUpper() != EncodedStrings.Get(58878445) &&
                            row[EncodedStrings.Get(58878226)].ToString().ToUpper() != EncodedStrings.Get(58878367) &&
                            row[EncodedStrings.Get(58878226)].ToString().ToUpper() != EncodedStrings.Get(58878385) &&
                            row[EncodedStrings.Get(58878226)].ToString().ToUpper() != EncodedStrings.Get(58878398))
                        {
                            // The type column is uppercased and checked with four separate ifs,
                            // not else-if, so a row adds one entry for each check it matches and
                            // none when it matches no check.
                            if (row[EncodedStrings.Get(58878383)].ToString().ToUpper() == EncodedStrings.Get(58868337))//TEXTO
                            {
                                // When the length column, uppercased, equals one fixed value, a
                                // fixed length string replaces it; otherwise the column's raw text
                                // goes in and must later parse as an integer.
                                listPos.Add(string.Format(EncodedStrings.Get(58868045), row[EncodedStrings.Get(58878226)].ToString(), row[EncodedStrings.Get(58878226)].ToString(), EncodedStrings.Get(58868021), row[EncodedStrings.Get(58878559)].ToString().ToUpper() == EncodedStrings.Get(58878543) ? EncodedStrings.Get(58868409) : row[EncodedStrings.Get(58878559)].ToString(), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58870265), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), string.Empty, EncodedStrings.Get(58868186)));
                            }
                            // Numeric rows take no length from the XML; they use the marker value
                            // in the length position.
                            if (row[EncodedStrings.Get(58878383)].ToString().ToUpper() == EncodedStrings.Get(58868244))//NUMERICO
                            {
                                // Uses the same type code as the numeric entries of the fixed
                                // list, so both builders yield the same field type for it.
                                listPos.Add(string.Format(EncodedStrings.Get(58868045), row[EncodedStrings.Get(58878226)].ToString(), row[EncodedStrings.Get(58878226)].ToString(), EncodedStrings.Get(58868311), EncodedStrings.Get(58870265), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58870265), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), string.Empty, EncodedStrings.Get(58868186)));
                            }
                            // Date rows carry the type code that the mapping loop copies straight
                            // into FieldType.
                            if (row[EncodedStrings.Get(58878383)].ToString().ToUpper() == EncodedStrings.Get(58878585))//FECHA
                            {
                                // Like the numeric case, the length position holds the marker, so
                                // Length is not set for this field.
                                listPos.Add(string.Format(EncodedStrings.Get(58868045), row[EncodedStrings.Get(58878226)].ToString(), row[EncodedStrings.Get(58878226)].ToString(), EncodedStrings.Get(58868101), EncodedStrings.Get(58870265), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58870265), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), string.Empty, EncodedStrings.Get(58868186)));
                            }
                            // Boolean rows map to the type code whose branch also clears Letter.
                            if (row[EncodedStrings.Get(58878383)].ToString().ToUpper() == EncodedStrings.Get(58868329))//BOLEANO
                            {
                                // The type code given here is the one the mapping loop turns into
                                // the boolean field type with Letter cleared.
                                listPos.Add(string.Format(EncodedStrings.Get(58868045), row[EncodedStrings.Get(58878226)].ToString(), row[EncodedStrings.Get(58878226)].ToString(), EncodedStrings.Get(58868136), EncodedStrings.Get(58870265), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58870265), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), EncodedStrings.Get(58868008), string.Empty, EncodedStrings.Get(58868186)));
                            }
                        }
                    }
                }



            //Variables auxiliares            
            int y = 5; //Posición inicial en Y
            // Same layout rules as the fixed builder, so with N fields the last one sits at Y = 5
            // + 20N.
            int y2 = 20; //Incremento en Y
            // TabIndex for the Nth field is 5N.
            int x = 0; //TabIndex inicial
            // The step matches the fixed builder, so both layouts share the same tab spacing.
            int x2 = 5; //Incremento del TabIndex
            // Entries come in XML row order, and that order decides screen position and tab order.
            for (int i = 0; i <= listPos.Count - 1; i++)
            {
                //Nueva instancia de la estructura
                Field = new CLS_Template_Fields();

                //Información del campo
                info = listPos[i].Split(',');

                //Posición X, Y del campo en el espacio de trabajo
                y = y + y2;
                // Position and tab order advance before use, matching the fixed builder exactly.
                x = x + x2;
                // All dynamic fields also share one X coordinate.
                Field.Coord_X = 5; //Fija
                Field.Coord_Y = y; // 25, 45, 65
                Field.TabIndex = x; // 5, 10, 15

                //Se asigna si es oculto o no
                Field.Hide = (info[4] == EncodedStrings.Get(58868179)); //1 = true, 0 = false

                //Se asigna si es obligatorio el campo
                Field.isMandatory = (info[5] == EncodedStrings.Get(58868179)); //1 = true, 0 = false

                //Nombre del campo en BD
                Field.FieldName = info[0];

                //Nombre visible del campo
                Field.Description = info[1];

                //Tipo de campo en informacion del catalogo
                if (info[2] == EncodedStrings.Get(58868021))
                {
                    // Same six-way type mapping as the fixed builder; both copies must be kept in
                    // step.
                    Field.FieldType = EncodedStrings.Get(58868337);
                }
                else if (info[2] == EncodedStrings.Get(58868156))
                {
                    // Mirrors the fixed builder's second branch.
                    Field.FieldType = EncodedStrings.Get(58868349);
                }
                else if (info[2] == EncodedStrings.Get(58868136))
                {
                    // As in the fixed builder, only this type clears Letter.
                    Field.FieldType = EncodedStrings.Get(58868329);
                    Field.Letter = string.Empty;
                }
                else if (info[2] == EncodedStrings.Get(58868311))
                {
                    // Mirrors the fixed builder's numeric mapping.
                    Field.FieldType = EncodedStrings.Get(58868244);
                }
                else if (info[2] == EncodedStrings.Get(58868291))
                {
                    // Mirrors the fixed builder; no other field is set.
                    Field.FieldType = EncodedStrings.Get(58868224);
                }
                else if (info[2] == EncodedStrings.Get(58868101))
                {
                    // The type code is copied through unchanged.
                    Field.FieldType = EncodedStrings.Get(58868101);
                }

                //Longitud de la información
                if (info[3] != EncodedStrings.Get(58870265))
                {
                    // Skipped when the length position holds the marker, as for numeric, date and
                    // boolean rows.
                    Field.Length = Convert.ToInt32(info[3]);
                }

                //Relación de información
                if (info[6] != EncodedStrings.Get(58870265))
                {
                    // The entries built above always pass the same value in this position as the
                    // fixed list does.
                    Field.BaseField =Convert.ToInt32( info[6]);
                }

                //Información a ingresar es de N o una sola...
                Field.MultiLine = (info[7] == EncodedStrings.Get(58868179)); //1 = true, 0 = false

                //Es un campo de formato email
                Field.IsEmail = (info[9] == EncodedStrings.Get(58868179)); //1 = true, 0 = false

                //Dimensionamiento del campo en la estructura
                Field.Width = Convert.ToInt32(info[3]) > 112 ? (Convert.ToInt32(info[3]) > 500 ? 500 : Convert.ToInt32(info[3])) : 112; // 500 : 112;
                // Width uses the same 112..500 clamp as the fixed builder, so a text row with
                // length 1000 in the XML gets width 500.
                Field.Read_Only = (info[8] == EncodedStrings.Get(58868179));
                // Raw text at position 10 becomes the default value.
                Field.DefaultValue = info[10]; 
                
                //Secciones
                if (info[11] == EncodedStrings.Get(58868186))
                {
                    // Section handling matches the fixed builder: 'E' or 'D', with ActualizaChecka
                    // on.
                    Field.SectionType = 'E';
                    Field.ActualizaChecka = true;
                }
                else if (info[11] == EncodedStrings.Get(58868238))
                {
                    // Only reached when the first section test fails.
                    Field.SectionType = 'D';
                    Field.ActualizaChecka = true;
                }

                //Se añaden los campos a la coleccion
                FieldColl.Add(Field);
            }
            //

            return FieldColl;
        }
        //
        /// <summary>
        /// Metodo que envia y retorna los datos de la funcion DOF
        /// </summary>
        public void GetDifferenceDateDOFFunction()
        {
            // Nothing is returned to the caller; only an exception tells it the call failed.
            try
            {
                // Exposes no result; any effect happens inside the data layer.
                clsRFCDOF69BDAL.GetDifferenceDateDOFFunction();
            }
            catch (Exception ex)
            {
                // Rethrows with the message only, dropping the original type and stack trace.
                throw new Exception(ex.Message);
            }
        }
        //
        public void MailTemplateDownloadDOF69B()
        {
            // Creates the download email template only when none exists under its name; an
            // existing template is left unchanged, so later edits to the body text do not reach
            // it.
            try
            {
                // The same object looks up the template and saves it.
                CLS_EmailTemplate Mail = new CLS_EmailTemplate();
                // The template is found by name, so this name must stay equal to the one assigned
                // below.
                CLS_EmailTemplateInfo Info = Mail.GetEmailTemplate(EncodedStrings.Get(58862416));

                // Only a null lookup counts as missing; a template that already exists is never
                // overwritten.
                if (Info == null)
                {
                    // Sender, display name and subject are fixed strings, and the body comes from
                    // GetPlantillaDownloadDOF69B.
                    Info = new CLS_EmailTemplateInfo();
                    Info.Name = EncodedStrings.Get(58862416);
                    Info.EmailSender = EncodedStrings.Get(58872933);
                    Info.DisplayName = EncodedStrings.Get(58869868);
                    Info.Subject = EncodedStrings.Get(58862410);
                    // The body is built only when a new template is needed.
                    Info.Body = this.GetPlantillaDownloadDOF69B();

                    // Any failure in the lookup, the body builder or the save is rethrown with its
                    // message inserted into a format string.
                    Mail.Save(Info);
                }

            }
            catch (Exception ex)
            {
                throw new Exception(string.Format(EncodedStrings.Get(58876129), ex.Message));
            }
        }

        /// <summary>
        /// Retorna el cuerpo de la plantilla de Envio de Correo
        /// </summary>
        /// <returns></returns>
        public string GetPlantillaDownloadDOF69B()
        {
            // Builds the email body line by line from fixed strings; several of the strings are
            // appended more than once.
            try
            {
                //Estructura
                StringBuilder sb = new StringBuilder(EncodedStrings.Get(58862339));
                // The builder's starting text is followed by a line break, and each line after it
                // ends with one as well.
                sb.AppendLine();
                // Line order here is the order in the final body.
                sb.AppendLine(EncodedStrings.Get(58876170));
                sb.AppendLine(EncodedStrings.Get(58876364));
                sb.AppendLine(EncodedStrings.Get(58876409));
                sb.AppendLine(EncodedStrings.Get(58876349));
                sb.AppendLine(EncodedStrings.Get(58876435));
                sb.AppendLine(EncodedStrings.Get(58876364));
                sb.AppendLine(EncodedStrings.Get(58876447));
                sb.AppendLine(EncodedStrings.Get(58876610));
                sb.AppendLine(EncodedStrings.Get(58876435));
                sb.AppendLine(EncodedStrings.Get(58876364));
                sb.AppendLine(EncodedStrings.Get(58876603));
                sb.AppendLine(EncodedStrings.Get(58876772));
                sb.AppendLine(EncodedStrings.Get(58876435));
                sb.AppendLine(EncodedStrings.Get(58876864));
                sb.AppendLine(EncodedStrings.Get(58876904));
                sb.AppendLine(EncodedStrings.Get(58876844));
                sb.AppendLine(EncodedStrings.Get(58876435));
                sb.AppendLine(EncodedStrings.Get(58876864));
                sb.AppendLine(EncodedStrings.Get(58877038));
                sb.AppendLine(EncodedStrings.Get(58877149));
                sb.AppendLine(EncodedStrings.Get(58876435));
                sb.AppendLine(EncodedStrings.Get(58876864));
                sb.AppendLine(EncodedStrings.Get(58877564));
                sb.AppendLine(EncodedStrings.Get(58877474));
                sb.AppendLine(EncodedStrings.Get(58876435));
                sb.AppendLine(EncodedStrings.Get(58877670));
                sb.AppendLine(EncodedStrings.Get(58877591));
                sb.AppendLine(EncodedStrings.Get(58877608));

                // Because each line is added with AppendLine, the result ends with a line break.
                return sb.ToString();

            }
            catch (Exception ex)
            {
                // Rethrows with a fixed prefix ahead of the original message.
                throw new Exception(EncodedStrings.Get(58879856) + ex.Message);
            }
        }
        //
        #endregion
    }
}
