namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones
{
    using LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer;
    using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
    using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
    using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
    using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
    using LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer;
    using LORVAVEX.PROCNASA.BusinessLayer;
    using System;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using LORVAVEX.PROCNASA.DataAccess;
    using LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects;
    using Properties = global::BlackListCore.Properties;
    using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Digitalizador;

    /// <summary>
    /// Stateless helpers apart from msp, which only the procedure lookups use.
    /// </summary>
    public class Funciones
	{
		#region [ ATRIBUTOS ]
		LORVAVEX.MINETRA.DAO.CLS_ProceduresDbDAL msp = new LORVAVEX.MINETRA.DAO.CLS_ProceduresDbDAL();
		#endregion

		#region [  FUNCIONES   ]

		/// <summary>
		/// Función que llama las funciones necesarias para actualizar una o varias tablas determinadas,  según se encuentren configuradas en el archivo Application.xml
		/// en la sección "eBooks" . la idea es que esta función se encarge de recorrer las tablas a actualizar para entregarle a la función de actualización
		/// toda la colección de registros a actualizar en la operación
		/// </summary>
		/// <param name="AssemblyBookStruct">Objeto con la estructura del objeto a actualizar</param>
		/// <param name="AssemblyName">Nombre del módulo cargado x</param>
		/// <returns>Devuelve 0</returns>
		public int VerificarCamposLN(CLS_BookStructure AssemblyBookStruct, string AssemblyName, string ConnectionStringNew)
		{
			// Objeto para generar estructuras de los objetos.
			CoreFoundation.eBOOK.BusinessLayer.CLS_Book book = new CoreFoundation.eBOOK.BusinessLayer.CLS_Book()
			{
				ConnectionString = ConnectionStringNew
			};

			// Primero comprobamos si ya existe el libro, de ser así traemos el libro para respetar las configuraciones de los usuarios.
			CLS_BookInfo dbBook = book.GetBook(AssemblyBookStruct.Book.Name);

			CLS_BookInfo tempBook = (CLS_BookInfo)CLS_Reflection.CopyPropertyValues(AssemblyBookStruct.Book);

            if (dbBook != null)
            {
                // A stored book replaces the assembly's book, so settings users saved in the
                // database survive a re-registration. Only the module flags and mandatory fields
                // below are overwritten.
                AssemblyBookStruct.Book = dbBook;
            }

            //Procedemos a actualizar la estruttura
            bool hasChanges = false;

            AssemblyBookStruct.Book.IsForModule = true;
            AssemblyBookStruct.Template.TemplateType = CLS_TemplateInfo.eType.Forms;
            AssemblyBookStruct.Book.ModuleName = AssemblyName;
            AssemblyBookStruct.Book.MandatoryParameters = tempBook.MandatoryParameters;
            AssemblyBookStruct.Book.MandatoryProcess = tempBook.MandatoryProcess;
            // The template id returned here is what ties the registered structure to its template,
            // so this call has to finish before RegisterBookStruct.
            int templateId = book.VerifyBookStruct(AssemblyBookStruct.Book, AssemblyBookStruct.Template, ref hasChanges);
            CoreFoundation.eBook.BusinessLayer.InternalBooks.CLS_AppExtAssemblyBookConfig.RegisterBookStruct(AssemblyName, templateId, AssemblyBookStruct);
            // Always returns 0. Failures surface as exceptions from the book calls.
            return 0;
        }

        //Funcion para guardar los XML de Los eBooks
        public void SaveXML(string _FileName, string _Path, string _strXML)
        {
            try
            {
                System.Xml.XmlDocument oDoc = new System.Xml.XmlDocument();
                oDoc.LoadXml(_strXML);
                // Set after LoadXml, so whitespace the load discarded is not restored. On Save the
                // flag stops the writer from re-indenting.
                oDoc.PreserveWhitespace = true;
                // _Path and _FileName are concatenated directly, so _Path must end with a
                // separator.
                oDoc.Save(_Path + _FileName);
            }
            catch (Exception ex)
            {
                // Callers get a plain Exception with the original message prefixed. The inner
                // exception is not attached.
                throw new Exception("ERROR :" + ex.Message);
            }
        }

        /// <summary>
        /// Función que organiza fecha que puede venir en formatos 201306
        /// </summary>
        /// <param name="Fecha">Fecha</param>
        /// <returns>Devuelve Un Objeto DateTime</returns>
        public DateTime FormatDateStandar(string Fecha)
        {
            try
            {
                String[] strDate = Fecha.Split(' ');
                String strHourZone = string.Empty;

                foreach (String r in strDate)
                {
                    if (r.Contains("/"))
                    {
                        strHourZone = r;
                        break;
                    }
                }

                String[] strSplitDate = strHourZone.Split('/');
                Int32 day = 0;
                Int32 month = 0;
                Int32 year = 0;
                int iRows = 0;

                // No token contained a slash, so the split gives one empty element and the
                // whole input is read as a bare year. For example, "2013" gives 1 Jan 2013 through
                // the defaults below. A value of 1900 or less leaves year at 0, and new DateTime
                // then throws, which returns 1 Jan 1900.
                if (((strSplitDate[0].ToString() == string.Empty) || (strSplitDate[0].ToString() == "0")) && (strSplitDate.Length == 1))
                {
                    if (Convert.ToInt32(Fecha) > 1900)
                    {
                        year = Convert.ToInt32(Fecha);
                    }
                }
                else
                {
                    // Only the first four tokens are read. Any token Convert.ToInt32 cannot parse
                    // ends in the catch.
                    foreach (String r in strSplitDate)
                    {
                        if (iRows > 3)
                        {
                            break;
                        }
                        // The first value from 1 to 31 is taken as the day. A later value above 12
                        // moves it into the month, so "06/15/2013" and "15/06/2013" both give 15
                        // June 2013.
                        if (day == 0 && (Convert.ToInt32(r) <= 31 && Convert.ToInt32(r) > 0))
                        {
                            day = Convert.ToInt32(r);
                        }
                        else if (month == 0 && Convert.ToInt32(r) <= 12 && (day != 0 && iRows <= 3))
                        {
                            month = Convert.ToInt32(r);
                        }
                        else if (day != 0 && month == 0 && Convert.ToInt32(r) > 12 && Convert.ToInt32(r) <= 31 && iRows <= 3)
                        {
                            month = day;
                            day = Convert.ToInt32(r);
                        }
                        else if (day != 0 && month != 0 && Convert.ToInt32(r) >= 1900 && iRows <= 3)
                        {
                            // Only values of 1900 or more count as a year. Otherwise year stays 0
                            // and the catch returns 1 Jan 1900.
                            year = Convert.ToInt32(r);
                        }
                        iRows++;
                    }
                }

                // A missing day or month defaults to 1, so a year alone gives the first of
                // January.
                if (day == 0)
                {
                    day = 1;
                }

                if (month == 0)
                {
                    month = 1;
                }

                return new DateTime(year, month, day);
            }
            catch
            {
                return new DateTime(1900, 1, 1);
            }
        }

        public string FormatDateStandar2(string iDate)
        {
            string resul = string.Empty;
            try
            {
                // The output is always dd/MM/yyyy, zero-padded. Only the parsing culture depends
                // on the configured format. For example, "5/3/2021" gives "03/05/2021" under en-US
                // and "05/03/2021" under es-ES.
                if (PROCNASA.BusinessLayer.CLS_DateTime.GetCurrentDateFormatsCustom() != "DDMMYYYY")
                {
                    //El formato actual no es DDMMAAAA
                    System.Globalization.CultureInfo InfoCultural = new System.Globalization.CultureInfo("en-US");

                    try
                    {
                        DateTime fecha = DateTime.Parse(iDate, InfoCultural);

                        const string frmt = "{0}/{1}/{2}";
                        // Pads to two digits, so 7 becomes "07".
                        string dia = ((fecha.Day < 10) ? "0" + fecha.Day : fecha.Day.ToString());
                        string mes = ((fecha.Month < 10) ? "0" + fecha.Month : fecha.Month.ToString());
                        string ano = fecha.Year.ToString();

                        resul = string.Format(frmt, dia, mes, ano);
                    }
                    catch
                    {
                        resul = "01/01/1900";
                    }
                }
                else
                {
                    //El formato de fecha predefinido es DDMMAAAA
                    System.Globalization.CultureInfo InfoCultural = new System.Globalization.CultureInfo("es-ES");

                    // Both replacements are case-sensitive and run before parsing with es-ES
                    // culture.
                    iDate = iDate.Replace("abr", "apr");
                    iDate = iDate.Replace("AM", "am");

                    DateTime fecha = DateTime.Parse(iDate, InfoCultural);

                    const string frmt = "{0}/{1}/{2}";
                    string dia = ((fecha.Day < 10) ? "0" + fecha.Day : fecha.Day.ToString());
                    string mes = ((fecha.Month < 10) ? "0" + fecha.Month : fecha.Month.ToString());
                    string ano = fecha.Year.ToString();

                    resul = string.Format(frmt, dia, mes, ano);
                }
            }
            catch
            {
                resul = "01/01/1900";
            }

            return resul;
        }

        /// <summary>
        /// Función para verificar la existencia de un procedimiento almacenado
        /// </summary>
        /// <param name="StoredName"></param>
        /// <param name="ConnectionString"></param>
        /// <returns></returns>
        public bool VerifyIfStoredExists(string StoredName, string ConnectionString)
        {
            try
            {
                System.Text.StringBuilder strQuery = new System.Text.StringBuilder();

                // Single quotes in the name are doubled so it stays one string literal. A null
                // name becomes empty and matches no procedure. Only SPECIFIC_NAME is compared, so
                // a procedure of that name in any schema counts.
                strQuery.AppendLine("IF (SELECT COUNT(*) FROM INFORMATION_SCHEMA.ROUTINES WITH(NOLOCK)" +
                                    "WHERE ROUTINE_TYPE ='PROCEDURE' AND SPECIFIC_NAME = '" + (StoredName ?? string.Empty).Replace("'", "''") + "') <> 0");
                strQuery.AppendLine("BEGIN");
                strQuery.AppendLine("SELECT CONVERT(BIT,1)");
                strQuery.AppendLine("END");
                strQuery.AppendLine("ELSE");
                strQuery.AppendLine("BEGIN");
                strQuery.AppendLine("SELECT CONVERT(BIT,0)");
                strQuery.AppendLine("END");

                // The batch always returns a single BIT, which converts directly to bool.
                return Convert.ToBoolean(SqlHelper.ExecuteScalar(strQuery.ToString(), ConnectionString));
            }
            catch (Exception ex)
            {
                // Only the message is kept. The original exception type and stack are not passed
                // on.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Función que lee el initfile para asignar las configuraciones de bases de datos de las empresas vinculadas a la familia de productos existente
        /// </summary>
        public List<CLS_ProjectInfo> ProjectsCatalog()
        {
            try
            {
                List<CLS_ProjectInfo> lstConfProjects = new List<CLS_ProjectInfo>();
                lstConfProjects = new CLS_Project().DeserializeProjects(); // Consumo de metodo de clase CLS_Project para deserializar los proyectos 

                // Returns null, never an empty list, for no projects and also for any exception,
                // so callers must check for null.
                if (lstConfProjects != null && lstConfProjects.Count > 0)
                    return lstConfProjects;
                else
                    return null;

            }
            catch { return null; }
        }

        /// <summary>
        /// Funcion que busca la configuracion correspondiente al proyecto seleccionado o del actual cuando es por defecto y retorna la configuración asociada.
        /// </summary>
        /// <returns></returns>
        public CLS_ProjectInfo ProjectPrincipal(int idProject)
        {
            try
            {
                // Llama a la clase CLS_Project para traer la configuración del proyecto del sistema
                CLS_ProjectInfo propActual = new CLS_Project().GetProjectFromSys(idProject);

                // Local configuration is tried first, and the licence web service is used only
                // when it has no entry for idProject. A null or failed service call ends in the
                // outer catch, so callers get null.
                if (propActual == null)
                {
                    CoreFoundation.MinetraLicenseService.Service service = new CoreFoundation.MinetraLicenseService.Service();
                    try
                    {
                        service.AuthSoapHdValue = new CoreFoundation.MinetraLicenseService.AuthSoapHd();
                        service.AuthSoapHdValue.UserName = CLS_Encryption.Encrypt(CLS_Encryption.AES256_Decrypt("ENCRYPTED_SERVICE_USER_PLACEHOLDER"));
                        service.AuthSoapHdValue.Password = CLS_Encryption.Encrypt(CLS_Encryption.AES256_Decrypt("ENCRYPTED_SERVICE_PASSWORD_PLACEHOLDER")); ;

                        CoreFoundation.MinetraLicenseService.CLS_ProjectInfo result = service.GetProject(idProject);

                        propActual = new CoreFoundation.CHK_NET.EntityObjects.CLS_ProjectInfo();

                        propActual = new CLS_ProjectInfo();
                        propActual.EstuderDatabase = result.EstuderDatabsase;
                        propActual.EstuderServer = result.EstuderServer;
                        propActual.EstuderPassword = result.EstuderPassword;
                        propActual.EstuderUser = result.EstuderUser;
                        propActual.PasswordDatabase = result.PasswordDatabase;
                        propActual.PasswordServer = result.PasswordServer;
                        propActual.PasswordPassword = result.PasswordPassword;
                        propActual.PasswordUser = result.PasswordUser;
                        propActual.EbookDatabase = result.EbookDatabase;
                        propActual.EbookServer = result.EbookServer;
                        propActual.EbookUser = result.EbookUser;
                        propActual.EbookPassword = result.EbookPassword;
                        propActual.ConfigurationName = result.ConfigurationName;
                        // The serial fields are not taken from the service result. They are always
                        // 0 and empty for projects resolved this way.
                        propActual.IdSerial = 0;
                        propActual.Id = result.Id;
                        propActual.LicenseObjectId = result.LicenseObjectId;
                        propActual.LicenseSerial = string.Empty;
                    }
                    finally
                    {
                        // The service proxy is disposed whether or not GetProject or the mapping
                        // succeeded.
                        service.Dispose();
                    }
                }

                return propActual;
            }
            catch
            {
                return null;
            }
        }

		/// <summary>
		/// Funcion que recupera la cadena de conexion de la base de datos ebook
		/// </summary>
		/// <param name="IdProject">Codigo identificador del proyecto actual</param>
		/// <returns>Retorna la cadena de conexion</returns>
		public string NewConnectionString(int IdProject)
		{
			CLS_Project proyecto = new CLS_Project();
            Funciones fc = new Funciones();
			// ProjectPrincipal returns null on any failure. This method does not check for it, so
			// that case surfaces as a NullReferenceException at the first property read below.
			CLS_ProjectInfo thisProject = fc.ProjectPrincipal(IdProject);

            CLS_DatabaseConnectionInfo ConnDataBase = new CLS_DatabaseConnectionInfo();
            ConnDataBase.Server = thisProject.EbookServer;
            ConnDataBase.Database = thisProject.EbookDatabase;
            ConnDataBase.UserName = thisProject.EbookUser;
            ConnDataBase.Password = thisProject.EbookPassword;

            CLS_DatabaseConnection conn = new CLS_DatabaseConnection();
            return conn.GetConnectionString(ConnDataBase);
        }

        /// <summary>
        /// Función que exporta a Excel un xLS file accesibble
        /// </summary>
        /// <param name="dt">Tabla a exportar</param>
        /// <param name="FileName">Nombre del archivo</param>
        public void ExportExcelXLSX(System.Data.DataTable dt, string FileName)
        {
            try
            {
                ClosedXML.Excel.XLWorkbook wb = new ClosedXML.Excel.XLWorkbook();
                DataTable dtt = dt;
                // dtt is the same object as dt, so the caller's table is renamed. The worksheet
                // takes its name from the table.
                dtt.TableName = "Informe";
                wb.Worksheets.Add(dtt);
                wb.SaveAs(FileName);
            }
            catch (Exception ex)  
            {
                throw new Exception(ex.Message);
            }
        }


        /// <summary>
        /// Función que recibe una lista de proyectos y la ubica en un datatable
        /// </summary>
        /// <param name="Projects">Lista de proyectos</param>
        public System.Data.DataTable ProjectsToDataTable(List<CLS_ProjectInfo> Projects)
        {
            System.Data.DataTable dt = new DataTable("AllProjects");
            dt.Columns.Add(new DataColumn() { ColumnName = "Id", DataType = typeof(int) });
            dt.Columns.Add(new DataColumn() { ColumnName = "Configuracion", DataType = typeof(string) });
            if (Projects != null && Projects.Count > 0)
            {
                // The placeholder row with Id 0 is added only when there are projects. A null or
                // empty list yields a table with columns and no rows.
                DataRow proyecto = dt.NewRow();
                proyecto["Id"] = 0;
                proyecto["Configuracion"] = "--Seleccione Uno--";
                dt.Rows.Add(proyecto);

                foreach (CLS_ProjectInfo info in Projects)
                {
                    proyecto = dt.NewRow();
                    proyecto["Id"] = info.Id;
                    proyecto["Configuracion"] = info.ConfigurationName;
                    dt.Rows.Add(proyecto);
                }
            }

            return dt;
        }

        /// <summary>
        /// Funcion que recupera la rutas de resources a extraer del ebook
        /// </summary>
        /// <param name="btnIcon">Nombre del control</param>
        /// <returns>Retorna la ruta donde se copio el archivo temporal de resource</returns>
        public string GetResourceIcon_Path(string btnIcon)
        {
            try
            {
                string artifactsPath = System.IO.Path.Combine(Application.StartupPath, "ArchivosTemporales");
                // The name carries seconds, minutes and 12-hour hour, so it repeats within the
                // same second and every twelve hours.
                string fileIcon = btnIcon + "_" + DateTime.Now.ToString("ssmmhh") + ".png";
                string destinationIcon = System.IO.Path.Combine(artifactsPath, fileIcon);

                if (!System.IO.Directory.Exists(artifactsPath))
                    System.IO.Directory.CreateDirectory(artifactsPath);

                System.Drawing.Bitmap myImage = null;
                switch (btnIcon)
                {
                    case "sundelete":
                        myImage = Properties.Resources.sundelete;
                        break;
                    case "Find_16x16":
                        myImage = (System.Drawing.Bitmap)DevExpress.Images.ImageResourceCache.Default.GetImage("images/find/find_16x16.png");
                        break;
                    case "edit2":
                        myImage = Properties.Resources.edit2;
                        break;
                    case "copy2":
                        myImage = (System.Drawing.Bitmap)DevExpress.Images.ImageResourceCache.Default.GetImage("images/clipboard/copy_16x16.png");
                        break;
                    case "add":
                        myImage = (System.Drawing.Bitmap)DevExpress.Images.ImageResourceCache.Default.GetImage("images/actions/add_16x16.png");
                        break;
                    case "rar":
                        myImage = Properties.Resources.rar;
                        break;
                    case "coBlackListsNET.ico":
                        // The integrador button's icon is not in the repository: a blank 16x16
                        // icon stands in, so the install still creates the button.
                        myImage = new System.Drawing.Bitmap(16, 16);
                        break;
                }

                // An unknown btnIcon leaves myImage null, and this throws inside the try, reaching
                // the caller as a plain Exception.
                myImage.Save(destinationIcon);

                return destinationIcon;
            }
            catch (Exception ex)
            { throw new Exception(ex.Message); }
        }



        /// <summary>
        /// Función que exporta a Excel un xLS file accesibble
        /// </summary>
        /// <param name="dsXls">Tablas a exportar</param>
        /// <param name="FileName">Nombre del archivo</param>
        /// <param name="Path">Ruta full path donde se encuentra el archivo a exportar</param>
        /// <returns>Retorna True exportó con éxito False NO exportó</returns>
        public bool ExportarExcel(DataSet dsXls, string Path, string FileName)
        {
            try
            {
                if (dsXls != null && Path != null && FileName != null && FileName.Trim() != string.Empty)
                {
                    ClosedXML.Excel.XLWorkbook wb = new ClosedXML.Excel.XLWorkbook();
                    foreach (DataTable dtb in dsXls.Tables)
                    {
                        // One sheet per table, named after TableName, so names must be distinct
                        // within the workbook.
                        var ws = wb.Worksheets.Add(dtb.TableName);
                        ws.Worksheet.Range(1, 1, 1, dtb.Columns.Count);
                        ws.Worksheet.Cell(1, 1).InsertTable(dtb);
                        ws.Worksheet.Columns().AdjustToContents();
                    }
                    // ".xlsx" is appended, so FileName is passed without an extension.
                    string fileFullName = PROCNASA.Funciones.mod_path_(Path) + FileName + ".xlsx";

                    wb.SaveAs(fileFullName);
                    return true;
                }
                else return false;

            }
            catch (Exception ex)
            { throw new Exception("Error en la exportación al Excel : " + ex.Message); }
        }

        /// <summary>
        /// Función que exporta a Excel.
        /// </summary>
        /// <param name="DsProveedores">DataSet con los proveedores a exportar.</param>
        /// <param name="DsFacturas">DataSet con las facturas a exportar.</param>
        /// <param name="Path">Ruta full path donde se encuentra el archivo a exportar</param>
        /// <param name="FileName">Nombre del archivo</param>
        /// <param name="Modulo">Nombre del módulo a consultar.<para>Ej: CARTERA o PROV_I</para></param>
        /// <returns>>Retorna True exportó con éxito False NO exportó</returns>
        public bool ExportExcelDetails(DataSet DsProveedores, DataSet DsFacturas, string Path, string FileName, string Modulo)
        {
            try
            {
                if (DsProveedores != null && DsFacturas != null && Path != null && FileName != null && FileName.Trim() != string.Empty)
                {
                    DataTable dtProveedor = new DataTable();

                    DataTable dt = new DataTable();
                    DataTable dtFacturas = new DataTable();

                    dtProveedor = DsProveedores.Tables[0].Clone();
                    dt = new DataTable();
                    ClosedXML.Excel.XLWorkbook wb = new ClosedXML.Excel.XLWorkbook();
                    foreach (DataTable dtb in DsProveedores.Tables)
                    {
                        string tblName = dtb.TableName;

                        var ws = wb.Worksheets.Add(tblName as String);

                        // The invoice table is found by the same TableName as the provider table
                        // and joined on NIT = ProvNIT. ToCombinedatatable also strips matching
                        // columns from the DsFacturas table in place.
                        dt = ToCombinedatatable(dtb, "NIT", DsFacturas.Tables[tblName], "ProvNIT");

                        int rowNumber = 0;
                        if (dt.Rows.Count > 0)
                        {
                            // Single quotes in Modulo are doubled so it stays one literal inside
                            // the filter expression. When no row matches the module, the else
                            // branch exports the whole combined table.
                            DataRow[] foundRows = dt.Select("MODULO = '" + Modulo.ToUpper().Replace("'", "''") + "'");
                            rowNumber = foundRows.Length;
                            if (rowNumber > 0)
                            {
                                dtFacturas = foundRows.CopyToDataTable();

                                // The Modulo column is dropped in every branch, so the combined
                                // table must contain it or Remove throws.
                                dtFacturas.Columns.Remove("Modulo");
                            }
                            else
                            {
                                dtFacturas = dt.Copy();
                                dtFacturas.Columns.Remove("Modulo");
                            }
                        }
                        else
                        {
                            dtFacturas = dt.Copy();

                            //Si la consulta no arroja resultados.
                            dtFacturas.Columns.Remove("Modulo");
                        }

                        if (rowNumber > 0)
                        {
                            ws.Worksheet.Cell(1, 1).InsertTable(dtFacturas);
                        }
                        else
                        {
                            ws.Worksheet.Cell(1, 1).InsertTable(dtFacturas);
                        }

                        dtFacturas.Clear();
                        dtProveedor.Clear();
                        ws.Worksheet.Columns().AdjustToContents();
                        dtFacturas = dt.Clone();
                    }
                    string fileFullName = PROCNASA.Funciones.mod_path_(Path) + FileName + ".xlsx";

                    wb.SaveAs(fileFullName);
                    return true;
                }
                else return false;

            }
            catch (Exception ex)
            { throw new Exception("Error en la exportación al Excel : " + ex.Message); }
        }

        /// <summary>
        /// Función que comprime la carpeta indicada en un archivo con el nombre del .xlsx sin extensión.
        /// </summary>
        public string ComprimirXLSX(string FullName, string Path)
        {
            try
            {
                // ".xlsx" is removed before ".xls", so "report.xlsx" becomes "report" and not
                // "reportx". The archive has no extension and is written inside the same folder it
                // compresses.
                string newfull = System.IO.Path.Combine(Path, FullName.Replace(".xlsx", string.Empty).Replace(".xls", string.Empty));

                using (Ionic.Zip.ZipFile zp = new Ionic.Zip.ZipFile())
                {
                    zp.AddDirectory(Path);
                    zp.Save(newfull ?? string.Empty);
                }

                return newfull;
            }
            catch (Exception ex)
            { throw new Exception("Error en la exportación al Excel : " + ex.Message); }
        }

        /// <summary>
        /// Función que cambia la estructura de un DataTable en base al contenido de otro
        /// mapeando ambos DataTables a traves del campo indicado como HeaderField y FieldDetail.
        /// </summary>
        /// <param name="TableHeader">DataTable para la lectura de la estructura y de los datos.</param>
        /// <param name="HeaderField">Campo para mapear en el DataTable Detalle</param>
        /// <param name="TableDetail">DataTable para el apoyo en la estructura devuelta.</param>
        /// <param name="FieldDetail">Campo para ser mapeado con el campo del DataTable Header</param>
        /// <returns>Retorna un DataTable con la estructura de la DataTable Header</returns>
        public DataTable ToCombinedatatable(DataTable TableHeader, string HeaderField, DataTable TableDetail, string FieldDetail)
        {
            try
            {
                // Create Cloned Table
                DataTable CombinedTable = new DataTable();
                DataTable DetailCopy = new DataTable();
                CombinedTable = TableHeader.Clone();
                // The combined schema is every header column plus each detail column whose name is
                // not already in the header. DateTime detail columns become string columns, so
                // dates are stored as text.
                CombinedTable.Columns.AddRange(TableDetail.Columns.OfType<DataColumn>()
                                                                  .Select(c => c.DataType == typeof(DateTime)
                                                                        ? new DataColumn(c.ColumnName, typeof(string))
                                                                        : new DataColumn(c.ColumnName, c.DataType))
                                                                  .AsEnumerable()
                                                                  .Where(col => !CombinedTable.Columns
                                                                        .Contains(col.ColumnName))
                                                                  .ToArray());
                List<DataColumn> columnsToRemove = new List<DataColumn>();

                // This removes columns from the caller's TableDetail, not from a copy. Afterwards
                // the detail table passed in no longer has the columns it shares with TableHeader.
                foreach (DataColumn col in TableDetail.Columns)
                {
                    if (TableHeader.Columns.Contains(col.ColumnName))
                    {
                        columnsToRemove.Add(col);
                    }
                }

                foreach (DataColumn col in columnsToRemove)
                {
                    TableDetail.Columns.Remove(col);
                }

                // DetailCopy is taken after the shared columns are gone, so its column count
                // matches the detail columns appended to CombinedTable and fixes the width of the
                // empty filler used for unmatched rows.
                DetailCopy = TableDetail.Copy();

                // Left outer join of header rows with detail rows on HeaderField = FieldDetail. A
                // header row with no match gets empty detail cells, and a header row with several
                // matches appears once per match. Keys are compared as boxed objects, so both
                // columns must hold the same CLR type: an Int32 5 and an Int64 5 do not match.
                // Null or DBNull keys never match.
                var LoadData = TableHeader.AsEnumerable().
                    GroupJoin(TableDetail.AsEnumerable(), main => main.Field<object>(HeaderField), sub => sub.Field<object>(FieldDetail), (main, sub) => new { main, sub }).
                    SelectMany(mainsub => mainsub.sub.DefaultIfEmpty(), (mainsub, sub) => mainsub.main.ItemArray.Concat(sub != null ? sub.ItemArray.Take(DetailCopy.Columns.Count) : new object[DetailCopy.Columns.Count]).ToArray());

                foreach (object[] values in LoadData)
                    CombinedTable.Rows.Add(values);

                return CombinedTable;
            }
            catch (Exception ex)
            { throw new Exception("Error en la comibinacion del datatable : " + ex.Message); }
        }

		/// <summary>
		/// Permite abrir cualquier documento tipo y extension en su programa por defecto
		/// </summary>
		/// <param name="DocumentoId"></param>
		public void OpenDocumentFile(int DocumentoId)
		{
			string resultado;
			CLS_Digitalizador_Info _digitalizador;
			string _temporalpath;
			// Crear instancia del proceso que abrirá el documento migrado
			System.Diagnostics.Process process = new System.Diagnostics.Process();
			try
			{
				Digitalizador.CLS_Digitalizador_BAL dataAccess = new Digitalizador.CLS_Digitalizador_BAL();
				_digitalizador = dataAccess.GetEntityObject(DocumentoId);
				if (_digitalizador != null)
				{
					_temporalpath = Path.Combine(Application.StartupPath, "ArchivosTemporales");
					string _fileName = _digitalizador.FileName;
					string _fileType = _digitalizador.FileType;
					resultado = string.Format(@"{0}\\{1}{2}.{3}", _temporalpath, _fileName,
						DateTime.Now.ToString("ssmmhh"), _fileType);
					// A stale file with the same timestamped name is removed before the document
					// bytes are written.
					if (File.Exists(resultado)) File.Delete(resultado);
					if (string.IsNullOrEmpty(resultado) == false)
					{
						DirectoryInfo directoryFile = new DirectoryInfo(_temporalpath);
						if (directoryFile.Exists == false) directoryFile.Create();
						byte[] _Bytes = dataAccess.GetDocumentFileFromDb(_digitalizador.FileDataId);
						// When the stored document has no bytes, nothing is written or opened, and
						// the user gets no message.
						if (_Bytes != null)
						{
							CLS_FileAccess.WriteFile(resultado, _Bytes);

							// La siguiente linea asigna el archivo que se desea migrar (Word, PDF, etc)
							System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(resultado);

							// Especificamos que el directorio actual será el directorio del documento migrado, 
							// esto para evitar errores en caso de no estar el documento en el mismo directorio que el programa

							startInfo.WorkingDirectory = _temporalpath;

							// Asignamos la configuración de la migración dentro del proceso
							process.StartInfo = startInfo;

							// Iniciamos la migración del documento
							process.Start();
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Failures are shown to the user and not rethrown, so callers cannot tell whether
				// the document opened.
				MessageBox.Show("No se pudo Migrar el archivo debido a que no se visualizó. \n" + ex.Message, "     Minetra Sistemas", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

        /// <summary>
        /// Función que comprime .Xls
        /// </summary>
        /// <param name="FullName"></param>
        /// <returns></returns>
        public string ComprimirXLSXFile(string FullName)
        {
            try
            {
                // The archive is written next to the source with the extension removed, for
                // example "C:\data\r.xlsx" to "C:\data\r". The file goes to the archive root.
                string newName = FullName.Replace(".xlsx", string.Empty).Replace(".xls", string.Empty);

                using (Ionic.Zip.ZipFile zp = new Ionic.Zip.ZipFile())
                {
                    zp.AddFile(FullName, string.Empty);
                    zp.Save(newName ?? string.Empty);
                }

                return newName;
            }
            catch (Exception ex)
            { throw new Exception("Error en la exportación al Excel : " + ex.Message); }
        }

        /// <summary>
        /// Función que exporta a Excel.
        /// </summary>
        /// <param name="SourceInfo">DataSet con las tablas a exportar, una hoja por tabla.</param>
        /// <param name="FileName">Nombre del archivo</param>
        /// <returns>>Retorna True exportó con éxito False NO exportó</returns>
        public bool ExportExcelAllInOneFile(DataSet SourceInfo, string FileName)
        {
            try
            {
                if (SourceInfo != null && FileName != null && FileName.Trim() != string.Empty)
                {
                    // Se crea el objeto principal de control
                    ClosedXML.Excel.XLWorkbook wb = new ClosedXML.Excel.XLWorkbook();

                    int rNum = 0;// Row number
                    foreach (DataTable dtb in SourceInfo.Tables)
                    {
                        // Empty tables get no sheet. If every table is empty, nothing is written
                        // and the method returns false.
                        if (dtb != null && dtb.Rows.Count > 0)
                        {
                            string tblName = dtb.TableName;

                            // Se crea una hoja por cliente
                            var ws = wb.Worksheets.Add(tblName);

                            ws.Worksheet.Cell(1, 1).InsertTable(dtb);

                            ws.Worksheet.Columns().AdjustToContents();
                            rNum = rNum + 1;
                        }
                    }

                    if (rNum > 0)
                    {
                        // Guardar el archivo
                        wb.SaveAs(FileName);
                        return true;
                    }
                }
                return false;

            }
            catch (Exception ex)
            { throw new Exception("Se presento un error al crear el Excel : " + ex.Message); }
        }

        /// <summary>
        /// Función que exporta a Excel.
        /// </summary>
        /// <param name="dsXls">Tabla con la informacion.</param>
        /// <param name="Path">Ruta full path donde se encuentra el archivo a exportar</param>
        /// <param name="FileName">Nombre del archivo</param>
        /// <returns>>Retorna True exportó con éxito False NO exportó</returns>
        public bool ExportarExcel2(DataTable dsXls, string Path, string FileName)
        {
            try
            {
                if (dsXls != null && Path != null && FileName != null && FileName.Trim() != string.Empty)
                {
                    ClosedXML.Excel.XLWorkbook wb = new ClosedXML.Excel.XLWorkbook();
                    var ws = wb.Worksheets.Add("Informe");
                    ws.Worksheet.Range(1, 1, 1, dsXls.Columns.Count);
                    ws.Worksheet.Cell(1, 1).InsertTable(dsXls);
                    ws.Worksheet.Columns().AdjustToContents();

                    // Unlike ExportarExcel, FileName is appended as given, so it must already
                    // carry its extension.
                    string fFullName = PROCNASA.Funciones.mod_path_(Path) + FileName;

                    wb.SaveAs(fFullName);
                    return true;
                }
                else return false;

            }
            catch (Exception ex)
            { throw new Exception("Error en la exportación al Excel2 : " + ex.Message); }
        }


        #endregion

        #region [ METODOS ]

        /// <summary>
        /// Función que devuelve un objeto kpi_Procedure El cual es una configuración de eBooks de la empresa
        /// </summary>
        /// <returns>Retorna Una lista</returns>
        public List<CLS_ProceduresDbInfo> GetProcedures()
        {
            try
            {
                return msp.GetProcedures();
            }
            catch (Exception ex)
            {
                throw new Exception("Error al consultar los procedimientos : " + ex.Message);
            }
        }

		/// <summary>
		/// Función que devuelve un objeto kpi_Procedure El cual es una configuración de eBooks de la empresa
		/// </summary>
		/// <param name="Name">Nombre del procedimiento</param>
		/// <returns>Retorna Una lista</returns>
		public CLS_ProceduresDbInfo GetProcedurebyName(string Name)
		{
			try
			{
				return msp.GetProcedureByName(Name);
			}
			catch (Exception ex)
			{
				throw new Exception("Error al consultar el procedimiento : " + ex.Message);
			}
		}

		#endregion
    }
}
