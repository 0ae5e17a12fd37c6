/*
 * Downloads a zip published at a URL obtained from a web service, extracts it and loads its files
 * into the database, then builds the book and template definitions for two list tables. DownloadLN
 * runs the whole import: it checks the configured folders and logs a control record. It then
 * retries the download, writes the two structure templates, has the data layer alter the tables,
 * and imports every extracted file. The DirDescargaXML and DirDescargaCSV fields are set by
 * DownloadLN and read by downloadXML_Local, so that helper only works after DownloadLN has filled
 * them. The GetBookStructure methods pick a fixed field list or one read from an XML file
 * according to CHK, and take the template version from fields that the dynamic readers may
 * overwrite.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Xml;
using Ionic.Zip;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Download;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.ValidateSettingsLN;
using static LORVAVEX.PROCNASA.GLOBAL;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Download;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Download
{
    public partial class CLS_DowloadBAL
    {

        #region Sentencias

        #region Versiones

        /// <summary>
        /// VersionSQL and VersionSQLB are the constants passed to the data layer with each table.
        /// The LN69_ files are always paired with VersionSQLB and the LN69B_ files with VersionSQL,
        /// both when altering tables and when importing. The mk fields are mutable copies that the
        /// dynamic field readers overwrite and the book builders use as template versions.
        /// </summary>
        private const string VersionSQL = "08/07/2023";
        private string mkVersionSQLB = "08/07/2023";
        private const string VersionSQLB = "04/08/2023";
        private string mkVersionSQL = "04/08/2023";

        /// <summary>
        /// The book names take the values of the version constants. GetBookStructure69 and
        /// GetBookStructure69B use them unchanged as both the book name and its header table name.
        /// </summary>
        private string NombreTablaLN69 = VersionSQLB;
        private string NombreTablaLN69B = VersionSQL;

        #endregion Versiones

        #region Tablas Principal
        /// <summary>
        /// These prefixes are used both as the file names of the structure templates written to
        /// disk and as the substring that routes an extracted file to its table. "LN69B_" does not
        /// contain "LN69_", so the Contains test in the import loop tells the two apart.
        /// </summary>
        private const string TablaLN69 = "LN69_";
        private const string TablaLN69B = "LN69B_";
        #endregion Tablas Principal
        #endregion Sentencias

        /// <summary>
        /// This single data-layer instance serves the imports, the table alterations, the result
        /// queries and the drops. Its connection string comes only through the ConnectionString
        /// property.
        /// </summary>
        private CLS_DownloadDAL _downloadDAL = new CLS_DownloadDAL();
        /// <summary>
        /// This field is set only by Descargar_XML_Configuracion_CHK. downloadXMLLocal declares a
        /// local with the same name that hides this field.
        /// </summary>
        private string DirZip;
        /// <summary>
        /// This is the backing value of CHK. When it is true, the book builders use the field lists
        /// written in code instead of reading an XML file.
        /// </summary>
        private bool _CHK;


        /// <summary>
        /// These start empty and are set from the general configuration inside DownloadLN.
        /// downloadXML_Local reads DirDescargaCSV, so calling it before DownloadLN has run would
        /// use an empty path.
        /// </summary>
        private string DirDescargaXML = string.Empty;
        private string DirDescargaCSV = string.Empty;        

        #region propiedades
        public CLS_DowloadBAL()
        {
        }

        /// <summary>
        /// The value is forwarded straight to the data-layer object. The dynamic field readers also
        /// use it as their fallback connection when they receive an empty one.
        /// </summary>
        public string ConnectionString
        {
            get { return _downloadDAL.ConnectionString; }
            set { _downloadDAL.ConnectionString = value; }
        }

        /// <summary>
        /// This switch chooses between the fixed field lists (true) and the lists built from the
        /// downloaded XML structure (false) in GetBookStructure69 and GetBookStructure69B.
        /// </summary>
        public Boolean CHK
        {
            get { return _CHK; }
            set { _CHK = value; }
        }
        #endregion

        /// <summary>
        /// The import runs in a fixed order: validate configuration, log the control record,
        /// download the zip, write and apply the table templates, extract, then import. Every
        /// failure surfaces as one exception whose message starts with "Error al descargar ".
        /// </summary>
        public void DownloadLN()
        {
            // The timestamp digits become the control number for the log record. Year formatted
            // with "00" still gives four digits, the other parts give two, and milliseconds from
            // 100 up give three, so the length of the string can vary.
            string FileName = ((DateTime.Now.Year).ToString("00")) + ((DateTime.Now.Month).ToString("00")) + ((DateTime.Now.Day).ToString("00")) + ((DateTime.Now.Hour).ToString("00")) + ((DateTime.Now.Minute).ToString("00")) + ((DateTime.Now.Second).ToString("00")) + ((DateTime.Now.Millisecond).ToString("00"));

            try
            {
                #region Variables para la masda de descargas.
                // This configuration object is created without a connection string, unlike the one
                // in the dynamic field readers.
                CLS_ConfiguracionLNBAL _configLNBAL = new CLS_ConfiguracionLNBAL();
                CLS_ConfiguracionLNInfo _configLNInfo = _configLNBAL.GetGeneralConfigInfo();

                // The checks run before anything is logged or downloaded, so a missing folder
                // setting stops the process with nothing changed.
                if (_configLNInfo == null)
                    throw new Exception("Existe un error al obtener las configuraciones generales.");

                if (string.IsNullOrEmpty(_configLNInfo.DirDescargaXML))
                    throw new Exception("El directorio de descarga de XML no ha sido especificado.\nVerifique la sección Configuración Lista Negra.");

                if (string.IsNullOrEmpty(_configLNInfo.DirDescargaCSV))
                    throw new Exception("El directorio de descarga de CSV no ha sido especificado.\nVerifique la sección Configuración Lista Negra.");



                // The log record is saved before the download starts. It marks the event as a
                // download affecting both lists and stores FileName as NoControl, which
                // ResultImport2 can later query by.
                CLS_BitacoraControl_LN_BAL _BitacoraControlLNBAL = new CLS_BitacoraControl_LN_BAL();

                CLS_BitacoraControl_LN_Info _BitacoraControlLNInfo = new CLS_BitacoraControl_LN_Info();

                _BitacoraControlLNInfo.FHA_INICIO = DateTime.Now;
                _BitacoraControlLNInfo.Evento = "Importación del archivo";
                _BitacoraControlLNInfo.Articulo = Convert.ToInt32(CLS_DownloadInfo.ArticuloLN.Ambos);
                _BitacoraControlLNInfo.TipoAccion = Convert.ToInt32(CLS_DownloadInfo.TipoEventosLN.Descargar);

                _BitacoraControlLNInfo.NoControl = FileName;
                _BitacoraControlLNBAL.Save(_BitacoraControlLNInfo);

                // These fields are copied here because downloadXMLLocal, downloadXML_Local and the
                // import loop all read them.
                this.DirDescargaXML = _configLNInfo.DirDescargaXML;
                this.DirDescargaCSV = _configLNInfo.DirDescargaCSV;

                
                // The loop makes up to ten attempts, waiting five seconds after each failure. Each
                // attempt asks the web service for the URL again, so a changed URL is picked up on
                // the next try. A success sets the flag and ends the loop.
                int ReintentosNumeros = 10;
                bool ReintentosBoolean = true;
                ConsultaConfiguracionesWS _webService = new ConsultaConfiguracionesWS();

                string Path = string.Empty;

                while (ReintentosBoolean && ReintentosNumeros > 0)
                {
                    try
                    {
                        Path = _webService.VerificarURLCVS().ToString();
                        this.downloadXMLLocal(Path, DirDescargaXML);
                        ReintentosBoolean = false;
                    }
                    catch (Exception exx)
                    {
                        // The failure message is only stored locally and the attempt counter goes
                        // down. The exception is not passed on from inside the loop.
                        string post = exx.Message;
                        ReintentosNumeros--;
                        System.Threading.Thread.Sleep(5000);
                    }
                }

                // The templates are written and the tables altered before extraction and import,
                // so the imports below run against tables already changed to the new structure.
                this.downloadXML_Local();

                // The zip's local name is the last '/' segment of the URL. downloadXMLLocal saved
                // the file under the same name in DirDescargaXML.
                string[] arrDesdeEstaURL = Path.Split('/');
                string lstArchivo = arrDesdeEstaURL[arrDesdeEstaURL.Length - 1].ToString();

                /*Extraigo archivo zip*/
                using (ZipFile zip = ZipFile.Read(DirDescargaXML + lstArchivo))
                {
                    // The zip file stays open while its entries are extracted and is disposed when
                    // the using block ends.
                    ExtraerEntradasZip(zip, DirDescargaXML);
                }

                /*Importo los archivos extraídos.*/

                string[] archivos = Directory.GetFiles(DirDescargaXML);
                string ErroresImportacion = string.Empty;

                // Directory.GetFiles lists the extracted files together with the zip itself. Every
                // file path here is in DirDescargaXML.
                foreach (string item in archivos)
                {
                    // A failure on one file is kept and the loop moves on to the next, so the
                    // other files are still imported; the failures are thrown after the loop.
                    try
                    {
                        // The test is on the full path, so the downloaded archive is skipped and
                        // only extracted files are imported.
                        if (!item.Contains(".zip"))
                        {
                            // Files whose path contains "LN69_" go into that table with
                            // VersionSQLB. Every other non-zip file goes to the LN69B_ template
                            // with VersionSQL.
                            if (item.Contains(TablaLN69))
                                _downloadDAL.ImportarCSVLN(DirDescargaCSV + TablaLN69, item ?? string.Empty, VersionSQLB);
                            else
                                _downloadDAL.ImportarCSVLN(DirDescargaCSV + TablaLN69B, item, VersionSQL);

                        }

                    }
                    catch (Exception ex)
                    {
                        // The messages are joined with spaces, so one exception can carry the
                        // reason for every failed file.
                        ErroresImportacion += ex.Message + " ";
                    }
                }
                if (ErroresImportacion != string.Empty)
                    throw new Exception(ErroresImportacion);
                #endregion
            }
            catch (Exception exx)
            {
                // Every exception raised above, including the configuration checks and the joined
                // import errors, is wrapped once more with this prefix.
                throw new Exception("Error al descargar " + exx.Message);
            }

        }

        /// <summary>
        /// Before extracting an entry, the method checks that its resolved path stays inside the
        /// extraction folder. A breach throws IOException, and any entries already written remain
        /// on disk.
        /// </summary>
        private static void ExtraerEntradasZip(ZipFile zip, String Directorio)
        {
            // A trailing separator is added so the prefix test compares whole folder names.
            // Without it, a base of C:\dl would also accept C:\dl2\x.csv.
            string baseDir = System.IO.Path.GetFullPath(Directorio);
            if (!baseDir.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                baseDir += System.IO.Path.DirectorySeparatorChar;

            foreach (ZipEntry entry in zip)
            {
                // GetFullPath resolves ".." segments, so an entry named ..\x.csv under C:\dl\
                // becomes C:\x.csv and fails the StartsWith check below.
                string destino = System.IO.Path.GetFullPath(System.IO.Path.Combine(baseDir, entry.FileName));
                if (!destino.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                    throw new IOException("La entrada del archivo ZIP queda fuera del directorio de extracción: " + entry.FileName);

                // Existing files with the same name are overwritten silently. Extraction uses the
                // folder as given, while the check above used its full path.
                entry.Extract(Directorio, ExtractExistingFileAction.OverwriteSilently);
            }
        }

        /// <summary>
        /// The method empties the target folder and downloads the file at the URL into it, named
        /// after the URL's last segment. Any exception is rethrown carrying only its message.
        /// </summary>
        private void downloadXMLLocal(String URLArchivo, String Directorio)
        {
            try
            {
                
                // For example, a URL ending in /lista.zip with folder D:\x\ gives D:\x\lista.zip.
                // The folder string must already end with a separator, because the two strings are
                // joined directly.
                string[] arrDesdeEstaURL = URLArchivo.Split('/');
                string lstArchivo = arrDesdeEstaURL[arrDesdeEstaURL.Length - 1].ToString();

                string DirZip = Directorio + lstArchivo;

                // Every existing file in the folder is deleted first, which removes the previous
                // zip and its extracted files. A file that cannot be deleted aborts the download,
                // and so does a missing folder, because GetFiles throws.
                foreach (string item in System.IO.Directory.GetFiles(Directorio))
                {
                    System.IO.File.Delete(item);
                }

                Uri url = new Uri(URLArchivo);

                // The download writes the file in full before the caller opens it as a zip.
                using (WebClient client = new WebClient())
                {
                    client.DownloadFile(url, DirZip ?? string.Empty);
                }

                
            }
            catch (Exception exx)
            {
                throw new Exception(exx.Message);
            }


        }

        /// <summary>
        /// The method gets both structure templates from the web service and writes them as files
        /// into DirDescargaCSV. It then loads each file and has the data layer alter the matching
        /// table with its version constant.
        /// </summary>
        private void downloadXML_Local()
        {
            ConsultaConfiguracionesWS _localClient = new ConsultaConfiguracionesWS();
            string Plantilla_69 = string.Empty;
            string Plantilla_69B = string.Empty;

            // Each call returns the structure of one table as an XML string. An empty result means
            // no file is written for that table.
            Plantilla_69 = _localClient.GetStructureVersionFileSatLocal69();
            Plantilla_69B = _localClient.GetStructureVersionFileSatLocal69B();

            // The folder is created when missing, and every existing file is then deleted. A file
            // that cannot be deleted is ignored and left in place.
            if (!Directory.Exists(DirDescargaCSV))
            {
                Directory.CreateDirectory(DirDescargaCSV);
            }
            foreach (string item in System.IO.Directory.GetFiles(DirDescargaCSV))
            {
                try
                {
                    System.IO.File.Delete(item);
                }
                catch (Exception ex)
                {

                }
            }

            // The template files are named with the bare prefixes, with no extension, for example
            // DirDescargaCSV + "LN69B_".
            if (!string.IsNullOrEmpty(Plantilla_69B))
            {
                GenerateXML(TablaLN69B, DirDescargaCSV, Plantilla_69B);
            }
            if (!string.IsNullOrEmpty(Plantilla_69))
            {
                GenerateXML(TablaLN69, DirDescargaCSV, Plantilla_69);
            }
            // FormatXML reads the files unconditionally. If a template came back empty and no
            // older file survived the cleanup, reading fails and the exception ends DownloadLN.
            FormatXML(DirDescargaCSV + TablaLN69, VersionSQLB);
            FormatXML(DirDescargaCSV + TablaLN69B, VersionSQL);
        }

        /// <summary>
        /// The method parses the string as XML and saves it to the folder joined directly with the
        /// file name. Malformed XML or an unwritable path is rethrown with the prefix "Error al
        /// generar XML ".
        /// </summary>
        private void GenerateXML(String FileName, String Directory, String XML)
        {
            try
            {
                XmlDocument _document = new XmlDocument();
                // PreserveWhitespace is set only after LoadXml, so whitespace the parser has
                // already discarded does not come back on save.
                _document.LoadXml(XML);
                _document.PreserveWhitespace = true;
                _document.Save(Directory + FileName);
            }
            catch (Exception exx)
            {
                throw new Exception("Error al generar XML " + exx.Message);
            }


        }

        /// <summary>
        /// The method loads the template file into a DataSet, whose tables describe the structure.
        /// It hands them to the data layer together with the version that names the target table.
        /// Both steps share one error prefix.
        /// </summary>
        private void FormatXML(String FilePath, String VersionSQL)
        {
            try
            {
                DataSet ds_First = new DataSet();
                ds_First.ReadXml(FilePath);
                _downloadDAL.AlterTableDinamic(ds_First, VersionSQL);

            }
            catch (Exception ex)
            {
                throw new Exception("Error al formatear XML " + ex.Message);
            }
        }

        /// <summary>
        /// The method wraps the data-layer query for the import results, adding a prefix to any
        /// exception message.
        /// </summary>
        public DataTable ResultImport()
        {
            try
            {
                return _downloadDAL.GetResultImport();
            }
            catch (Exception ex)
            {
                throw new Exception("Existe un error al obtener la consulta de DownloadBAL " + ex.Message);
            }
        }

        /// <summary>
        /// The method returns the log comparison for one control number, such as the timestamp
        /// string that DownloadLN saves as NoControl. It uses its own log data-layer object, not
        /// _downloadDAL, so it does not use the ConnectionString set on this class.
        /// </summary>
        public DataTable ResultImport2(string NoControl)
        {
            try
            {
                CLS_BitacoraControl_LN_DAL _daoBitacoraControl = new CLS_BitacoraControl_LN_DAL();
                return _daoBitacoraControl.GetPreviousVSCURRENTBitacora(NoControl);
            }
            catch (Exception ex)
            {
                throw new Exception("Existe un error al obtener la consulta de DownloadBAL " + ex.Message);
            }
        }

        /// <summary>
        /// This repeats the template step of downloadXML_Local without altering any table. It
        /// writes the two template files into a CHK folder under the working directory and returns
        /// that folder path.
        /// </summary>
        public string Descargar_XML_Configuracion_CHK()
        {
            try
            {
                ConsultaConfiguracionesWS _localClient = new ConsultaConfiguracionesWS();
                string Plantilla_69 = string.Empty;
                string Plantilla_69B = string.Empty;

                Plantilla_69 = _localClient.GetStructureVersionFileSatLocal69();
                Plantilla_69B = _localClient.GetStructureVersionFileSatLocal69B();

                // The path joins the working directory with a Windows-style backslash segment and
                // ends with a separator, so GenerateXML can append the file names directly.
                this.DirZip = Directory.GetCurrentDirectory() + @"\CHK\";

                if (!Directory.Exists(DirZip))
                {
                    Directory.CreateDirectory(DirZip);
                }
                // Old templates are deleted first, and files that cannot be deleted are skipped
                // silently. An empty template leaves no file for its table.
                foreach (string item in System.IO.Directory.GetFiles(DirZip))
                {
                    try
                    {
                        System.IO.File.Delete(item);
                    }
                    catch (Exception ex)
                    {

                    }
                }

                if (!string.IsNullOrEmpty(Plantilla_69B))
                {
                    GenerateXML(TablaLN69B, DirZip, Plantilla_69B);
                }
                if (!string.IsNullOrEmpty(Plantilla_69))
                {
                    GenerateXML(TablaLN69, DirZip, Plantilla_69);
                }

                return DirZip;
            }
            catch (Exception ex)
            {
                throw new Exception("Existe un error al descargar los XML de la lista negra. " + ex.Message);
            }
        }

        /// <summary>
        /// The method passes the table name unchanged to the data layer and puts it into the error
        /// message when the drop fails.
        /// </summary>
        public void DropTablaLN(string TableName)
        {
            try
            {
                _downloadDAL.DropTablaLN(TableName);
            }
            catch (Exception ex)
            {
                throw new Exception("No es posible eliminar la tabla " + TableName + ". Exception: " + ex.Message);
            }
        }

        #region Genera Templates

        /// <summary>
        /// The method builds the field list for the LN69_ table from the structure XML stored in
        /// the configured XML folder. It also records that file's template name in mkVersionSQL. If
        /// the file has no ALL_TABLES rows, an empty collection is returned.
        /// </summary>
        public CLS_Template_Field_Collection GetFieldCollectionStructure69Dinamic(string OriginalConnection)
        {
            // An empty argument falls back to this instance's ConnectionString, which is used to
            // read the general configuration.
            if(String.IsNullOrEmpty(OriginalConnection))
            {
                OriginalConnection = this.ConnectionString;
            }

            CLS_Template_Fields _Field;
            CLS_Template_Field_Collection _FieldCollection = new CLS_Template_Field_Collection();
            List<string> lstCampos = new List<string>();
        
            /*Se declara para obtener la configuracion*/
            CLS_ConfiguracionLNBAL _config = new CLS_ConfiguracionLNBAL() { ConnectionString = OriginalConnection };
            // The folder comes from the configuration loaded through OriginalConnection. The file
            // name is fixed to LN69_.xml inside that folder.
            CLS_ConfiguracionLNInfo _configInfo = _config.GetGeneralConfigInfo();
            /*Se crea DataSet para tener la estructura*/
            DataSet ds = new DataSet();
            /*Se carga el dataset con la ruta del XML  */
            ds.ReadXml(_configInfo.DirDescargaXML + @"LN69_.xml");
            
            // Without an ALL_TABLES table holding rows, lstCampos stays empty, so the layout loop
            // below adds nothing.
            if (ds != null && ds.Tables.Contains("ALL_TABLES") && ds.Tables["ALL_TABLES"].Rows.Count > 0)
            {

                #region Obtiene Version
                // The first row of File_Version supplies NOMBRE_PLANTILLA. GetBookStructure69
                // reads mkVersionSQL after this call, so the template gets this name; otherwise
                // the field keeps its initial value.
                if (ds != null && ds.Tables.Contains("File_Version") && ds.Tables["File_Version"].Rows.Count > 0)
                {
                    mkVersionSQL = ds.Tables["File_Version"].Rows[0]["NOMBRE_PLANTILLA"].ToString();
                }
                #endregion
                /*Se recorre las tablas buscando las que son diferentes.*/
                foreach (DataRow row in ds.Tables["ALL_TABLES"].Rows)
                {
                    // The listed columns are compared after ToUpper and left out of the field
                    // list. Any other column is added only if its TIPO_DATO matches one of the
                    // four types below.
                    if (row["CAMPO"].ToString().ToUpper() != "ENTIDAD_FEDERATIVA" &&
                        row["CAMPO"].ToString().ToUpper() != "EMITIDO_POR" &&
                        row["CAMPO"].ToString().ToUpper() != "LOCALIDAD" &&
                        row["CAMPO"].ToString().ToUpper() != "MUNICIPIO" &&
                        row["CAMPO"].ToString().ToUpper() != "DESCRIPCION" &&
                        row["CAMPO"].ToString().ToUpper() != "JURIDICO" &&
                        row["CAMPO"].ToString().ToUpper() != "COLONIA" &&
                        row["CAMPO"].ToString().ToUpper() != "NUMERO_INT" && 
                        row["CAMPO"].ToString().ToUpper() != "#_DE_ACUERDO" && 
                        row["CAMPO"].ToString().ToUpper() != "DESDE_ESTA_URL" &&
                        row["CAMPO"].ToString().ToUpper() != "RAZÓN_SOCIAL_/_NOMBRE(S)_DEL_CONTRIBUYENTE_NO_LOCALIZADO")
                    {
                        // A varchar column becomes TEXT with its LONGITUD as the length. A
                        // LONGITUD of MAX becomes 300, for example varchar(MAX) gives length 300
                        // and width 300.
                        if (row["TIPO_DATO"].ToString().ToUpper() == "varchar".ToUpper())
                        {
                            lstCampos.Add(String.Format(_modelImportarLN, row["CAMPO"].ToString(), row["CAMPO"].ToString(), "TEXT", ((row["LONGITUD"].ToString().ToUpper() == "MAX".ToUpper()) ? "300" : row["LONGITUD"].ToString()), "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
                        }
                        if (row["TIPO_DATO"].ToString().ToUpper() == "int".ToUpper())
                        {
                            lstCampos.Add(String.Format(_modelImportarLN, row["CAMPO"].ToString(), row["CAMPO"].ToString(), "NUMERIC", "NULL", "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
                        }
                        // Only the TIPO_DATO is uppercased, so a row matches only when it equals
                        // the constant exactly. Types matching none of the four tests are skipped.
                        if (row["TIPO_DATO"].ToString().ToUpper() == SECTION_TYPE_DATE)
                        {
                            lstCampos.Add(String.Format(_modelImportarLN, row["CAMPO"].ToString(), row["CAMPO"].ToString(), "DATE", "NULL", "False", "False", "NULL", "False", "False", "False", "NULL", SecondColumn));
                        }
                        if (row["TIPO_DATO"].ToString().ToUpper() == SECTION_TYPE_TABLE)
                        {
                            lstCampos.Add(String.Format(_modelImportarLN, row["CAMPO"].ToString(), row["CAMPO"].ToString(), "POPUP", "NULL", "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
                        }
                    }
                }
            }

            // Each field is placed 20 units below the previous one, at x 5, and the tab index
            // rises by 5. The first field sits at y 25 with tab 5, and the third at y 65 with tab
            // 15.
            Int32 valor_inicial = 5;
            Int32 incremento_50px = 20;
            Int32 tabs = 0;
            Int32 incremento_tab = 5;

            foreach (var item in lstCampos)
            {
                _Field = new CLS_Template_Fields();
                // The indexes below assume that _modelImportarLN lays out its twelve arguments as
                // comma-separated parts in the order they are passed: name, label, type, length,
                // hide, mandatory, base field, multiline, read-only, email, default, section.
                string[] field = item.Split(',');

                valor_inicial += incremento_50px;
                tabs += incremento_tab;
                _Field.Coord_X = 5;
                _Field.Coord_Y = valor_inicial;
                _Field.TabIndex = tabs;

                _Field.Hide = (field[4] == "True" ? true : false);
                _Field.isMandatory = (field[5] == "True" ? true : false);
                _Field.FieldName = field[0];
                _Field.Description = field[1];
                // Case labels must differ, so SECTION_TYPE_DATE is a different string from "DATE".
                // The literal "DATE" given to date columns therefore reaches the last case. A type
                // matching no case leaves FieldType unset.
                switch (field[2])
                {
                    case "TEXT":
                        _Field.FieldType = SECTION_TYPE_TEXT;

                        break;
                    case SECTION_TYPE_DATE:
                        _Field.FieldType = SECTION_TYPE_DATE;

                        break;
                    case "POPUP":
                        _Field.FieldType = SECTION_TYPE_TABLE;
                        _Field.Letter = string.Empty;

                        break;
                    case "NUMERIC":
                        _Field.FieldType = SECTION_TYPE_NUMBER;

                        break;
                    case SECTION_TYPE_COMBO:
                        _Field.FieldType = SECTION_TYPE_COMBO;

                        break;
                    case "DATE":
                        _Field.FieldType = "DATE";

                        break;
                    default:
                        break;
                }
                // A length text that is neither "NULL" nor an integer makes Convert.ToInt32 throw
                // FormatException here, which ends the whole method.
                if (field[3] != "NULL")
                {
                    _Field.Length = Convert.ToInt32(field[3]);
                }
                if (field[6] != "NULL")
                {
                    _Field.BaseField = Convert.ToInt32(field[6]);
                }
                _Field.MultiLine = (field[7] == "True" ? true : false);
                _Field.IsEmail = (field[9] == "True" ? true : false);

                // The width is the length clamped to the range 112 to 500, and a "NULL" length
                // gives 112. For example 45 gives 112, 300 gives 300 and 600 gives 500.
                _Field.Width = field[3] != "NULL" && Convert.ToInt32(field[3]) > 112 ? (Convert.ToInt32(field[3]) > 500 ? 500 : Convert.ToInt32(field[3])) : 112;

                _Field.Read_Only = (field[8] == "True" ? true : false);
                // The default value is taken as text, so a date row stores the literal string
                // "NULL" while the other types store an empty string.
                _Field.DefaultValue = field[10];

                // Only the section values "E" and "D" set SectionType and ActualizaChecka. Any
                // other value leaves both at their defaults.
                if (field[11] == "E")
                {
                    _Field.SectionType = 'E';
                    _Field.ActualizaChecka = true;
                }
                else if (field[11] == "D")
                {
                    _Field.SectionType = 'D';
                    _Field.ActualizaChecka = true;
                }
                _FieldCollection.Add(_Field);
            }
            return _FieldCollection;
        }

        /// <summary>
        /// The method returns a field list written in code for the LN69_ table, with no file or
        /// database access. It runs the same layout loop as the dynamic version over 17 entries, so
        /// the last field sits at y 345 with tab index 85.
        /// </summary>
        public CLS_Template_Field_Collection GetFieldCollectionStructure69()
        {
            CLS_Template_Fields _Field;
            CLS_Template_Field_Collection _FieldCollection = new CLS_Template_Field_Collection();
            List<string> lstCampos = new List<string>();

            #region Estructura 69
            /*
            //Estructura de cada array en sentencias SQL acorde a lista negra fase 2.
            //CAMPO, Etiqueta, tipo de campo (TEXT, NUMERIC, DATE, POPUP)
            //longitud (ancho columna), -3 DEFAUL -> 112, H: 500, (si es Enum -> longitud maxima 112), si es int sera (20) Rows
            //NO_Mostrar, Es Requerido, si es PopUp -> basedField -> 0, False, valor_inicial -> I: Introducido 0: Vacio
            //conecta(Referenciar tabla (TABLA-ENUMERADORES) value DifaultValue) 
            //columna S:(TEXT, POPUP), columna 2: width | Detelle: High
             * 
             */

            lstCampos.Add(String.Format(_modelImportarLN, "ENTIDAD_FEDERATIVA", "ENTIDAD_FEDERATIVA", "TEXT", 40, "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "EMITIDO_POR", "EMITIDO_POR", "TEXT", 45, "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "LOCALIDAD", "LOCALIDAD", "TEXT", 19, "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "MUNICIPIO", "MUNICIPIO", "TEXT", 20, "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "DESCRIPCIÓN", "DESCRIPCIÓN", "TEXT", 19, "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "JURIDICO", "JURIDICO", "TEXT", 19, "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "COLONIA", "COLONIA", "TEXT", 45, "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "RAZÓN FOLIO", "RAZÓN FOLIO", "TEXT", 45, "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "RAZÓN SOCIAL / NOMBRE(S) DEL CONTRIBUYENTE NO LOCALIZADO", "RAZÓN SOCIAL / NOMBRE(S) DEL CONTRIBUYENTE NO LOCALIZADO", "TEXT", 20, "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "CALLE", "CALLE", "DATE", "NULL", "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "NÚMERO EXT.", "NÚMERO EXT.", "TEXT", 45, "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "NÚMERO_INT", "NÚMERO_INT", "NUMERIC", "NULL", "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "LOCALIDAD_MUN", "LOCALIDAD_MUN", "TEXT", 20, "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "FECHA_DE_ACUERDO", "FECHA_DE_ACUERDO", "TEXT", 20, "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "#_DE_ACUERDO", "#_DE_ACUERDO", "DATE", "NULL", "False", "False", "NULL", "False", "False", "False", "NULL", SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "DESDE_ESTA_URL", "DESDE_ESTA_URL", "NUMERIC", "NULL", "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "LST_ARCHIVO", "LST_ARCHIVO", "DATE", "NULL", "False", "False", "NULL", "False", "False", "False", "NULL", SecondColumn));
            #endregion

            Int32 valor_inicial = 5;
            Int32 incremento_50px = 20;
            Int32 tabs = 0;
            Int32 incremento_tab = 5;

            foreach (var item in lstCampos)
            {
                _Field = new CLS_Template_Fields();
                string[] field = item.Split(',');

                valor_inicial += incremento_50px;
                tabs += incremento_tab;
                _Field.Coord_X = 5;
                _Field.Coord_Y = valor_inicial;
                _Field.TabIndex = tabs;

                _Field.Hide = (field[4] == "True" ? true : false);
                _Field.isMandatory = (field[5] == "True" ? true : false);
                _Field.FieldName = field[0];
                _Field.Description = field[1];
                switch (field[2])
                {
                    case "TEXT":
                        _Field.FieldType = SECTION_TYPE_TEXT;

                        break;
                    case SECTION_TYPE_DATE:
                        _Field.FieldType = SECTION_TYPE_DATE;

                        break;
                    case "POPUP":
                        _Field.FieldType = SECTION_TYPE_TABLE;
                        _Field.Letter = string.Empty;

                        break;
                    case "NUMERIC":
                        _Field.FieldType = SECTION_TYPE_NUMBER;

                        break;
                    case SECTION_TYPE_COMBO:
                        _Field.FieldType = SECTION_TYPE_COMBO;

                        break;
                    case "DATE":
                        _Field.FieldType = "DATE";

                        break;
                    default:

                        break;
                }
                if (field[3] != "NULL")
                {
                    _Field.Length = Convert.ToInt32(field[3]);
                }
                if (field[6] != "NULL")
                {
                    _Field.BaseField = Convert.ToInt32(field[6]);
                }
                _Field.MultiLine = (field[7] == "True" ? true : false);
                _Field.IsEmail = (field[9] == "True" ? true : false);

                _Field.Width = field[3] != "NULL" && Convert.ToInt32(field[3]) > 112 ? (Convert.ToInt32(field[3]) > 500 ? 500 : Convert.ToInt32(field[3])) : 112;

                _Field.Read_Only = (field[8] == "True" ? true : false);
                _Field.DefaultValue = field[10];

                if (field[11] == "E")
                {
                    _Field.SectionType = 'E';
                    _Field.ActualizaChecka = true;
                }
                else if (field[11] == "D")
                {
                    _Field.SectionType = 'D';
                    _Field.ActualizaChecka = true;
                }
                _FieldCollection.Add(_Field);
            }
            return _FieldCollection;
        }

        /// <summary>
        /// The method assembles the book for the LN69_ table with both folios at 1, the logged-in
        /// user's login and the given assembly name. Its fields come from the fixed or the dynamic
        /// list, depending on CHK.
        /// </summary>
        public CLS_BookStructure GetBookStructure69(String AssemblyName, String OriginalConnection = "")
        {
            #region Categorias
            String cat_Sat = "Lista Negra Fiscal 69-B";
            #endregion

            CLS_BookInfo _book = new CLS_BookInfo();
            _book.ActualFolio = 1;
            _book.InitialFolio = 1;
            _book.LastUser = gUsuario.Login;
            _book.Name = NombreTablaLN69;
            _book.Description = cat_Sat;
            _book.HeaderTableName = NombreTablaLN69;
            _book.Status = CLS_BookInfo.eStatus.Normal;

            CLS_Template _template = new CLS_Template();
            _template.Description = NombreTablaLN69;

            _template.Fields = new CLS_Template_Field_Collection();

            // The field list must be built before the next line, because the dynamic reader can
            // overwrite mkVersionSQL. With CHK true, the version keeps whatever value the field
            // already holds.
            _template.Fields = CHK ? GetFieldCollectionStructure69() : GetFieldCollectionStructure69Dinamic(OriginalConnection);

            _template.Version = mkVersionSQL;

            return new CLS_BookStructure(AssemblyName, _book, cat_Sat, _template);
        }

        /// <summary>
        /// This is the LN69B_ counterpart of GetFieldCollectionStructure69Dinamic. It reads
        /// LN69B_.xml from the configured XML folder, applies the same column exclusions and type
        /// mapping, and records the template name in mkVersionSQLB.
        /// </summary>
        public CLS_Template_Field_Collection GetFieldCollectionStructure69BDinamic(string OriginalConnection)
        {
            if (String.IsNullOrEmpty(OriginalConnection))
            {
                OriginalConnection = this.ConnectionString;
            }

            CLS_Template_Fields _Field;
            CLS_Template_Field_Collection _FieldCollection = new CLS_Template_Field_Collection();
            List<string> lstCampos = new List<string>();

            /*Se declara para obtener la configuracion*/
            CLS_ConfiguracionLNBAL _config = new CLS_ConfiguracionLNBAL() { ConnectionString = OriginalConnection };
            CLS_ConfiguracionLNInfo _configInfo = _config.GetGeneralConfigInfo();
            /*Se crea DataSet para tener la estructura*/
            DataSet ds = new DataSet();
            /*Se carga el dataset con la ruta del XML  */
            ds.ReadXml(_configInfo.DirDescargaXML + @"LN69B_.xml");
            // Here the layout loop sits inside this check, so a file without ALL_TABLES rows
            // returns an empty collection before any layout work is done.
            if (ds != null && ds.Tables.Contains("ALL_TABLES") && ds.Tables["ALL_TABLES"].Rows.Count > 0)
            {
                #region Obtiene Version
                if (ds != null && ds.Tables.Contains("File_Version") && ds.Tables["File_Version"].Rows.Count > 0)
                {
                    // GetBookStructure69B reads mkVersionSQLB after calling this method, so this
                    // value becomes that template's version.
                    mkVersionSQLB = ds.Tables["File_Version"].Rows[0]["NOMBRE_PLANTILLA"].ToString();
                }
                #endregion

                /*Se recorre las tablas buscando las que son diferentes.*/
                foreach (DataRow row in ds.Tables["ALL_TABLES"].Rows)
                {
                    if (row["CAMPO"].ToString().ToUpper() != "ENTIDAD_FEDERATIVA" &&
                        row["CAMPO"].ToString().ToUpper() != "EMITIDO_POR" &&
                        row["CAMPO"].ToString().ToUpper() != "LOCALIDAD" &&
                        row["CAMPO"].ToString().ToUpper() != "MUNICIPIO" &&
                        row["CAMPO"].ToString().ToUpper() != "DESCRIPCION" &&
                        row["CAMPO"].ToString().ToUpper() != "JURIDICO" &&
                        row["CAMPO"].ToString().ToUpper() != "COLONIA" &&
                        row["CAMPO"].ToString().ToUpper() != "NUMERO_INT" &&
                        row["CAMPO"].ToString().ToUpper() != "#_DE_ACUERDO" &&
                        row["CAMPO"].ToString().ToUpper() != "DESDE_ESTA_URL" &&
                        row["CAMPO"].ToString().ToUpper() != "RAZÓN_SOCIAL_/_NOMBRE(S)_DEL_CONTRIBUYENTE_NO_LOCALIZADO")
                    {
                        if (row["TIPO_DATO"].ToString().ToUpper() == "varchar".ToUpper())
                        {
                            lstCampos.Add(String.Format(_modelImportarLN, row["CAMPO"].ToString(), row["CAMPO"].ToString(), "TEXT", ((row["LONGITUD"].ToString().ToUpper() == "MAX".ToUpper()) ? "300" : row["LONGITUD"].ToString()), "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
                        }
                        if (row["TIPO_DATO"].ToString().ToUpper() == "int".ToUpper())
                        {
                            lstCampos.Add(String.Format(_modelImportarLN, row["CAMPO"].ToString(), row["CAMPO"].ToString(), "NUMERIC", "NULL", "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
                        }
                        if (row["TIPO_DATO"].ToString().ToUpper() == SECTION_TYPE_DATE)
                        {
                            lstCampos.Add(String.Format(_modelImportarLN, row["CAMPO"].ToString(), row["CAMPO"].ToString(), "DATE", "NULL", "False", "False", "NULL", "False", "False", "False", "NULL", SecondColumn));
                        }
                        if (row["TIPO_DATO"].ToString().ToUpper() == SECTION_TYPE_TABLE)
                        {
                            lstCampos.Add(String.Format(_modelImportarLN, row["CAMPO"].ToString(), row["CAMPO"].ToString(), "POPUP", "NULL", "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
                        }
                    }
                }


                Int32 valor_inicial = 5;
                Int32 incremento_50px = 20;
                Int32 tabs = 0;
                Int32 incremento_tab = 5;

                // The layout follows the same scheme: y starts at 25 and steps by 20, tab index
                // starts at 5 and steps by 5, and the width is clamped to 112 through 500.
                foreach (var item in lstCampos)
                {
                    _Field = new CLS_Template_Fields();
                    string[] field = item.Split(',');

                    valor_inicial += incremento_50px;
                    tabs += incremento_tab;
                    _Field.Coord_X = 5;
                    _Field.Coord_Y = valor_inicial;
                    _Field.TabIndex = tabs;

                    _Field.Hide = (field[4] == "True" ? true : false);
                    _Field.isMandatory = (field[5] == "True" ? true : false);
                    _Field.FieldName = field[0];
                    _Field.Description = field[1];
                    switch (field[2])
                    {
                        case "TEXT":
                            _Field.FieldType = SECTION_TYPE_TEXT;

                            break;
                        case SECTION_TYPE_DATE:
                            _Field.FieldType = SECTION_TYPE_DATE;

                            break;
                        case "POPUP":
                            _Field.FieldType = SECTION_TYPE_TABLE;
                            _Field.Letter = string.Empty;

                            break;
                        case "NUMERIC":
                            _Field.FieldType = SECTION_TYPE_NUMBER;

                            break;
                        case SECTION_TYPE_COMBO:
                            _Field.FieldType = SECTION_TYPE_COMBO;

                            break;
                        case "DATE":
                            _Field.FieldType = "DATE";

                            break;
                        default:
                            break;
                    }
                    if (field[3] != "NULL")
                    {
                        _Field.Length = Convert.ToInt32(field[3]);
                    }
                    if (field[6] != "NULL")
                    {
                        _Field.BaseField = Convert.ToInt32(field[6]);
                    }
                    _Field.MultiLine = (field[7] == "True" ? true : false);
                    _Field.IsEmail = (field[9] == "True" ? true : false);

                    _Field.Width = field[3] != "NULL" && Convert.ToInt32(field[3]) > 112 ? (Convert.ToInt32(field[3]) > 500 ? 500 : Convert.ToInt32(field[3])) : 112;

                    _Field.Read_Only = (field[8] == "True" ? true : false);
                    _Field.DefaultValue = field[10];

                    if (field[11] == "E")
                    {
                        _Field.SectionType = 'E';
                        _Field.ActualizaChecka = true;
                    }
                    else if (field[11] == "D")
                    {
                        _Field.SectionType = 'D';
                        _Field.ActualizaChecka = true;
                    }
                    _FieldCollection.Add(_Field);
                }
            }

            return _FieldCollection;
        }

        /// <summary>
        /// The method returns a field list written in code for the LN69B_ table. It has 26 entries,
        /// so the last field lands at y 525 with tab index 130. Entries with a length below 112 all
        /// get a width of 112.
        /// </summary>
        public CLS_Template_Field_Collection GetFieldCollectionStructure69B()
        {
            CLS_Template_Fields _Field;
            CLS_Template_Field_Collection _FieldCollection = new CLS_Template_Field_Collection();
            List<string> lstCampos = new List<string>();

            #region Estructura 69
            /*
            //Estructura de cada array en sentencias SQL acorde a lista negra fase 2.
            //CAMPO, Etiqueta, tipo de campo (TEXT, NUMERIC, DATE, POPUP)
            //longitud (ancho columna), -3 DEFAUL -> 112, H: 500, (si es Enum -> longitud maxima 112), si es int sera (20) Rows
            //NO_Mostrar, Es Requerido, si es PopUp -> basedField -> 0, False, valor_inicial -> I: Introducido 0: Vacio
            //conecta(Referenciar tabla (TABLA-ENUMERADORES) value DifaultValue) 
            //columna S:(TEXT, POPUP), columna 2: width | Detelle: High
             * 
             */

            lstCampos.Add(String.Format(_modelImportarLN, "ENTIDAD_FEDERATIVA", "ENTIDAD_FEDERATIVA", "TEXT", 40, "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "EMITIDO_POR", "EMITIDO_POR", "TEXT", 45, "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "LOCALIDAD", "LOCALIDAD", "TEXT", 19, "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "CAMPO_04", "CAMPO_04", "TEXT", 20, "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "CAMPO_05", "CAMPO_05", "TEXT", 20, "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "CAMPO_06", "CAMPO_06", "TEXT", 20, "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "CAMPO_07", "CAMPO_07", "TEXT", 20, "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "CAMPO_08", "CAMPO_08", "TEXT", 20, "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "CAMPO_09", "CAMPO_09", "TEXT", 20, "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "CAMPO_10", "CAMPO_10", "TEXT", 20, "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "CAMPO_11", "CAMPO_11", "TEXT", 20, "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "CAMPO_12", "CAMPO_12", "TEXT", 20, "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "CAMPO_13", "CAMPO_13", "TEXT", 20, "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "CAMPO_14", "CAMPO_14", "TEXT", 20, "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "CAMPO_15", "CAMPO_15", "TEXT", 20, "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "CAMPO_16", "CAMPO_16", "TEXT", 20, "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "CAMPO_17", "CAMPO_17", "TEXT", 20, "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "CALLE", "CALLE", "DATE", "NULL", "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "NÚMERO EXT.", "NÚMERO EXT.", "TEXT", 45, "False", "False", "NULL", "False", "False", "False", "NULL", SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "CAMPO_20", "CAMPO_20", "NUMERIC", "NULL", "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "LOCALIDAD_MUN", "LOCALIDAD_MUN", "TEXT", 20, "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "FECHA_DE_ACUERDO", "FECHA_DE_ACUERDO", "TEXT", 20, "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "LST_ARCHIVO", "LST_ARCHIVO", "DATE", "NULL", "False", "False", "NULL", "False", "False", "False", "NULL", SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "#_DE_ACUERDO", "#_DE_ACUERDO", "DATE", "NULL", "False", "False", "NULL", "False", "False", "False", "NULL", SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "CAMPO_25", "CAMPO_25", "TEXT", 20, "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            lstCampos.Add(String.Format(_modelImportarLN, "CAMPO_26", "CAMPO_26", "TEXT", 20, "False", "False", "NULL", "False", "False", "False", string.Empty, SecondColumn));
            #endregion

            // This layout is the same as in the other three field builders, so a change to spacing
            // or width must be made in all four.
            Int32 valor_inicial = 5;
            Int32 incremento_50px = 20;
            Int32 tabs = 0;
            Int32 incremento_tab = 5;

            foreach (var item in lstCampos)
            {
                _Field = new CLS_Template_Fields();
                string[] field = item.Split(',');

                valor_inicial += incremento_50px;
                tabs += incremento_tab;
                _Field.Coord_X = 5;
                _Field.Coord_Y = valor_inicial;
                _Field.TabIndex = tabs;

                _Field.Hide = (field[4] == "True" ? true : false);
                _Field.isMandatory = (field[5] == "True" ? true : false);
                _Field.FieldName = field[0];
                _Field.Description = field[1];
                switch (field[2])
                {
                    case "TEXT":
                        _Field.FieldType = SECTION_TYPE_TEXT;

                        break;
                    case SECTION_TYPE_DATE:
                        _Field.FieldType = SECTION_TYPE_DATE;

                        break;
                    case "POPUP":
                        _Field.FieldType = SECTION_TYPE_TABLE;
                        _Field.Letter = string.Empty;

                        break;
                    case "NUMERIC":
                        _Field.FieldType = SECTION_TYPE_NUMBER;

                        break;
                    case SECTION_TYPE_COMBO:
                        _Field.FieldType = SECTION_TYPE_COMBO;

                        break;
                    case "DATE":
                        _Field.FieldType = "DATE";

                        break;
                    default:

                        break;
                }
                if (field[3] != "NULL")
                {
                    _Field.Length = Convert.ToInt32(field[3]);
                }
                if (field[6] != "NULL")
                {
                    _Field.BaseField = Convert.ToInt32(field[6]);
                }
                _Field.MultiLine = (field[7] == "True" ? true : false);
                _Field.IsEmail = (field[9] == "True" ? true : false);

                _Field.Width = field[3] != "NULL" && Convert.ToInt32(field[3]) > 112 ? (Convert.ToInt32(field[3]) > 500 ? 500 : Convert.ToInt32(field[3])) : 112;

                _Field.Read_Only = (field[8] == "True" ? true : false);
                _Field.DefaultValue = field[10];

                if (field[11] == "E")
                {
                    _Field.SectionType = 'E';
                    _Field.ActualizaChecka = true;
                }
                else if (field[11] == "D")
                {
                    _Field.SectionType = 'D';
                    _Field.ActualizaChecka = true;
                }
                _FieldCollection.Add(_Field);
            }
            return _FieldCollection;
        }

        /// <summary>
        /// The method builds the LN69B_ book the same way as GetBookStructure69, using
        /// NombreTablaLN69B for the book name, header table and template description.
        /// </summary>
        public CLS_BookStructure GetBookStructure69B(String AssemblyName, String OriginalConnection = "")
        {
            #region Categorias
            String cat_Sat = "Lista Negra Fiscal 69-B";
            #endregion

            CLS_BookInfo _book = new CLS_BookInfo();
            _book.ActualFolio = 1;
            _book.InitialFolio = 1;
            _book.LastUser = gUsuario.Login;
            _book.Name = NombreTablaLN69B;
            _book.Description = cat_Sat;
            _book.HeaderTableName = NombreTablaLN69B;
            _book.Status = CLS_BookInfo.eStatus.Normal;

            CLS_Template _template = new CLS_Template();
            _template.Description = NombreTablaLN69B;
            
            _template.Fields = new CLS_Template_Field_Collection();
            // The dynamic reader runs before the version is read on the next line, so with CHK
            // false the template carries the NOMBRE_PLANTILLA read from LN69B_.xml when that file
            // provides one.
            _template.Fields = CHK ? GetFieldCollectionStructure69B() : GetFieldCollectionStructure69BDinamic(OriginalConnection);
            
            // With CHK true, no file is read and the template keeps the current value of
            // mkVersionSQLB.
            _template.Version = mkVersionSQLB;

         
            return new CLS_BookStructure(AssemblyName, _book, cat_Sat, _template);
        }

        #endregion Genera Template

    }

}
