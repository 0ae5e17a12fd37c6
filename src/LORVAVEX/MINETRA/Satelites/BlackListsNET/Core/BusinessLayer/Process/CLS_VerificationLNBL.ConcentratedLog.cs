/*
 * Builds concentrated article 69 / 69B verification logs and reports that span several divisions,
 * and starts the concentrated mail sending. The log and report builders take a table of divisions,
 * or build one from the company list when none is passed. For each division they derive a
 * connection string, read that company's data, fetch its rows, add placeholder rows when it has
 * none, and merge everything into instance tables. Those tables (dtConcentrado,
 * DT_Result_Bitacora, DT_Result_ConcentradoBitacora, DT_ResultT, DT_Result_ConcentradoT,
 * DtFacturasConcentradoT) are shared across calls. The public wrappers report progress through
 * callback, then end the process with Finish or StopByError.
 */
namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process
{
    #region - Referencias -
    using System;
    using System.Data;
    using System.Linq;

    using LORVAVEX.PROCNASA.BackgroundTask;

    using MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
    using MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones;
    using MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Process;
    using Core.EntityObjects.Resources.Languages;
#pragma warning disable CS8019
    using System.Data.SqlClient;
    using Core.DataLayer;
    using MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
    using MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
    #endregion

    public partial class CLS_VerificationLNBL
    {
        #region - Funcionalidad -

        /// <summary>
        /// <para>Bitacora Verificacion articulo 69 / 69 B del CFF Concentrado por Division (Nombre, RFC, Usuario); </para>
        ///</summary>
        public virtual void BitacoraConcentradoXDivisionLN(CLS_Enums_Info.ArticleType Article, DataTable DT)
        {
            // Starts true; BitacoraConcentradoLN2 sets it through the ref parameter, and only a
            // false value sends control to the catch block.
            bool result = true; 
            DataTable resultDT = new DataTable();

            // The progress events come in a fixed order. On success they are StepReporte,
            // MSSGCompletado, then MSSGCompletadoNoFormulario from finally. On failure
            // MSSGCompletado is fired from catch instead, and then finally still fires.
            try
            {
                this.callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = MssgAdd.StepReporte, MssgDet = MessageResourcesLibrary.BitacoraConcentrado, MssgGral = MessageResourcesLibrary.MasterDescripcion });
                resultDT = BitacoraConcentradoLN2(Article, DT, ref result);
                if (!result)
                {
                    // Thrown without a message only to reach the catch path; the details were
                    // already recorded by AddError inside BitacoraConcentradoLN2.
                    throw new Exception();
                }

                this.callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = MssgAdd.MSSGCompletado, TableValue = resultDT });
            }
            catch (Exception)
            {
                this.callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = MssgAdd.MSSGCompletado, TableValue = resultDT });
                // Setting ss before StopByError makes the finally block skip Finish, so a failed
                // run is never also reported as finished. Because ss is an instance field, a value
                // left true by an earlier failure also suppresses Finish here.
                this.ss = true;
                this.StopByError();
            }
            finally
            {
                // Fired on both paths, carrying whatever table was produced. After a failure this
                // is the fallback table built in the catch of BitacoraConcentradoLN2.
                this.callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = MssgAdd.MSSGCompletadoNoFormulario, TableValue = resultDT });
                if (!this.ss)
                {
                    this.Finish(MessageResourcesLibrary.MensajeFinish);
                }
            }
        }

        /// <summary>
        /// Generar Bitacora Concentrado LN
        /// </summary>
        public virtual DataTable BitacoraConcentradoLN2(CLS_Enums_Info.ArticleType Article, DataTable DT, ref bool _result)
        {
            string name = "";
            DataRow[] dr;
            string connectionStringHere = "";
            CLS_HistorialVerificacionArticulo69BAL oBitacora;
            CLS_CompaniaInfo Compania;
            DataTable Empresas = new DataTable();
            string Pstrs_NombreEmpresaLorvavex = string.Empty;
            string Pstrs_RfcEmpresaLorvavex = string.Empty;
            string Pstrs_ConnEmpresaLorvavex = string.Empty;
            string Pstrs_TotalEmpresa = string.Empty;
            string Pstrs_NombreEmpresa = string.Empty;
            string Pstrs_RfcEmpresa = string.Empty;

            Funciones FnConnStrings = new Funciones();

            oBitacora = new CLS_HistorialVerificacionArticulo69BAL();
            Pstrs_NombreEmpresaLorvavex = string.Empty;
            Pstrs_RfcEmpresaLorvavex = string.Empty;
            connectionStringHere = string.Empty;
            Pstrs_NombreEmpresa = string.Empty;
            Pstrs_RfcEmpresa = string.Empty;
            Pstrs_ConnEmpresaLorvavex = string.Empty;

            Boolean result = true;



            try
            {
                // The company data of the process's own connection must exist; otherwise the
                // exception message comes from the resource library. The catch turns it into an
                // error entry with an empty division prefix.
                Compania = new CLS_CompaniaBAL { ConnectionString = this.ConnectionString }.GetCompaniaInfo();
                if (Compania == null)
                {
                    throw new Exception(MessageResourcesLibrary.OnNoDatosInformacion);
                }
                // With no division table supplied, one is built from the company list. Only the
                // first row matching the resource filter is used.
                if (DT == null)
                {

                    Empresas = this.GetEmpresas(ref result);
                    if (!result)
                    {
                        throw new Exception();
                    }
                    // If no row matches, DT stays null, the loop below is skipped, and the method
                    // returns whatever DT_Result_ConcentradoBitacora already holds, which may be
                    // null.
                    dr = Empresas.Select(MessageResourcesLibrary.EmpresasDefaultTodasEmpresas);
                    if (dr.Length > 0)
                    {
                        Pstrs_NombreEmpresaLorvavex = dr[0][CLS_Data.NameObjects.Alias].ToString();
                        Pstrs_RfcEmpresaLorvavex = dr[0][CLS_Data.NameObjects.Codigo].ToString();
                        connectionStringHere = dr[0][CLS_Data.NameObjects.Nombre].ToString();
                        Pstrs_ConnEmpresaLorvavex = dr[0][CLS_Data.NameObjects.ConnectionString].ToString();
                        Pstrs_TotalEmpresa = dr[0][CLS_Data.NameObjects.Total].ToString();
                        // dtConcentrado is recreated on every call with five string columns, so a
                        // table from an earlier call is discarded.
                        this.dtConcentrado = new DataTable();
                        this.dtConcentrado.Columns.Add(CLS_Data.NameObjects.Alias, typeof(string));
                        this.dtConcentrado.Columns.Add(CLS_Data.NameObjects.Empresa, typeof(string));
                        this.dtConcentrado.Columns.Add(CLS_Data.NameObjects.RfcEmpresa, typeof(string));
                        this.dtConcentrado.Columns.Add(CLS_Data.NameObjects.EmpresaTabla, typeof(string));
                        this.dtConcentrado.Columns.Add(CLS_Data.NameObjects.Total, typeof(string));
                        DataRow dr2 = this.dtConcentrado.NewRow();

                        // The row is filled from the first matching company: Alias gets its
                        // ConnectionString value, Empresa its Codigo, RfcEmpresa and EmpresaTabla
                        // its Nombre, and Total its Total. The loop below converts Empresa to an
                        // integer, so Codigo must hold digits.
                        dr2[CLS_Data.NameObjects.Alias] = Pstrs_ConnEmpresaLorvavex;
                        dr2[CLS_Data.NameObjects.Empresa] = Pstrs_RfcEmpresaLorvavex;
                        dr2[CLS_Data.NameObjects.RfcEmpresa] = connectionStringHere;
                        dr2[CLS_Data.NameObjects.EmpresaTabla] = connectionStringHere;
                        dr2[CLS_Data.NameObjects.Total] = Pstrs_TotalEmpresa;

                        this.dtConcentrado.Rows.Add(dr2);

                        // Called after the first row is added and before dtConcentrado becomes DT,
                        // so any rows this call adds are also walked by the loop below.
                        this.AddCompanyGroupRows(Empresas, connectionStringHere, Pstrs_NombreEmpresaLorvavex, connectionStringHere);



                        DT = this.dtConcentrado;
                    }
                }
                if (DT != null && DT.Rows.Count > 0)
                {
                    // The Empresa column must hold an integer company id. For example, "7" becomes
                    // NewConnectionString(7); a non-numeric value throws a FormatException, which
                    // the catch turns into a failed result.
                    foreach (DataRow dr2 in DT.Rows)
                    {
                        name = string.Empty;
                        Pstrs_NombreEmpresa = dr2[CLS_Data.NameObjects.Alias].ToString();
                        name = FnConnStrings.NewConnectionString(Convert.ToInt32(dr2[CLS_Data.NameObjects.Empresa].ToString()));
                        // If company data cannot be read through the division's connection,
                        // Pstrs_RfcEmpresa stays empty and the lookup below runs with an empty
                        // name.
                        Compania = new CLS_CompaniaBAL { ConnectionString = name }.GetCompaniaInfo();
                        Pstrs_RfcEmpresa = string.Empty;
                        if (Compania != null)
                        {
                            Pstrs_RfcEmpresa = Compania.RazonSocial;
                        }

                        // Only Articulo69 and Articulo69B fetch with Cargar. For any other
                        // article, DT_Result_Bitacora keeps the value from the previous row or
                        // call, unless it is null.
                        if (Article == CLS_Enums_Info.ArticleType.Articulo69)
                        {
                            this.DT_Result_Bitacora = oBitacora.GetHistorialSucursales(name, Pstrs_RfcEmpresa, dr2[CLS_Data.NameObjects.RfcEmpresa].ToString(), CLS_Enums_Info.ArticleType.Articulo69, CLS_Enums_Info.LoadDefault.Cargar);
                        }
                        else if (Article == CLS_Enums_Info.ArticleType.Articulo69B)
                        {
                            this.DT_Result_Bitacora = oBitacora.GetHistorialSucursales(name, Pstrs_RfcEmpresa, dr2[CLS_Data.NameObjects.RfcEmpresa].ToString(), CLS_Enums_Info.ArticleType.Articulo69B, CLS_Enums_Info.LoadDefault.Cargar);
                        }

                        if (this.DT_Result_Bitacora == null)
                        {
                            // Falls back to a Ninguno / NoCargar lookup whenever the fetch above
                            // yields null. This keeps the Clone, Rows and Merge calls below from
                            // receiving null.
                            this.DT_Result_Bitacora = oBitacora.GetHistorialSucursales(name, Pstrs_RfcEmpresa, dr2[CLS_Data.NameObjects.RfcEmpresa].ToString(), CLS_Enums_Info.ArticleType.Ninguno, CLS_Enums_Info.LoadDefault.NoCargar);
                        }

                        // The concentrated table takes its schema from the first division's
                        // result. It is not cleared here, so a later call on the same instance
                        // appends to rows left by an earlier one.
                        if (this.DT_Result_ConcentradoBitacora == null || this.DT_Result_ConcentradoBitacora.Columns.Count == 0)
                        {
                            this.DT_Result_ConcentradoBitacora = this.DT_Result_Bitacora.Clone();
                        }
                        // A division with no log rows still appears in the result. Articulo69 adds
                        // one placeholder row, while Articulo69B adds three, labelled with the
                        // resource text and the DOF69B and NOTIFICACIONES69B enum names.
                        if (this.DT_Result_Bitacora.Rows.Count == 0)
                        {
                            if (Article == CLS_Enums_Info.ArticleType.Articulo69)
                            {
                                this.AgregarRegistroBitacora(Pstrs_RfcEmpresa, dr2[CLS_Data.NameObjects.RfcEmpresa].ToString(), MessageResourcesLibrary.ConcentradoArticulo69);
                            }
                            else if (Article == CLS_Enums_Info.ArticleType.Articulo69B)
                            {
                                this.AgregarRegistroBitacora(Pstrs_RfcEmpresa, dr2[CLS_Data.NameObjects.RfcEmpresa].ToString(), MessageResourcesLibrary.ConcentradoArticulo69B);
                                this.AgregarRegistroBitacora(Pstrs_RfcEmpresa, dr2[CLS_Data.NameObjects.RfcEmpresa].ToString(), CLS_Enums_Info.ArticleType.DOF69B.ToString());
                                this.AgregarRegistroBitacora(Pstrs_RfcEmpresa, dr2[CLS_Data.NameObjects.RfcEmpresa].ToString(), CLS_Enums_Info.ArticleType.NOTIFICACIONES69B.ToString());
                            }
                        }
                        // Merge appends this division's rows; if the table has a primary key, rows
                        // with matching keys are updated instead.
                        this.DT_Result_ConcentradoBitacora.Merge(this.DT_Result_Bitacora);
                    }
                }

                _result = true;
            }
            catch (Exception ex)
            {
                // On failure, the rows gathered so far are replaced by the Ninguno / NoCargar
                // table read through the DAL's default connection with empty name and id. Callers
                // therefore still get a table rather than partial data.
                this.DT_Result_ConcentradoBitacora = oBitacora.GetHistorialSucursales(new CLS_HistorialVerificacionArticulo69DAL().ConnectionString, string.Empty, string.Empty, CLS_Enums_Info.ArticleType.Ninguno, CLS_Enums_Info.LoadDefault.NoCargar);
                _result = false;
                // The error text is prefixed with the name of the division being processed, and
                // that name is empty when the failure happens before the loop.
                this.AddError(Pstrs_NombreEmpresa + MessageResourcesLibrary.TablesDivisor + ex.Message);
            }
            return this.DT_Result_ConcentradoBitacora;
        }
        /// <summary>
        /// Builds a placeholder log row for a division with no data. Nombre goes to Nombre, Id to
        /// RfcEmpresa, and the Division label to Total, while Alias is left empty.
        /// </summary>
        private void AgregarRegistroBitacora(string Nombre, string Id, string Division)
        {
            DataRow dr2;

            if (this.DT_Result_ConcentradoBitacora != null)
            {
                foreach (DataColumn dc in this.DT_Result_ConcentradoBitacora.Columns)
                {
                    // Numeric columns get a default of 0, so that in this row (where only four
                    // columns are set) they hold 0 instead of DBNull. For example, an int total
                    // column reads 0 for an empty division.
                    if (dc.DataType == typeof(int) || dc.DataType == typeof(double) || dc.DataType == typeof(decimal))
                    {
                        dc.DefaultValue = 0;
                    }
                }
            }
            // Expects DT_Result_ConcentradoBitacora to exist and to have the Alias, Nombre, Total
            // and RfcEmpresa columns. BitacoraConcentradoLN2 clones it from the first division's
            // result before calling here.
            dr2 = this.DT_Result_ConcentradoBitacora.NewRow();

            dr2[CLS_Data.NameObjects.Alias] = string.Empty;
            dr2[CLS_Data.NameObjects.Nombre] = Nombre;
            dr2[CLS_Data.NameObjects.Total] = Division;
            dr2[CLS_Data.NameObjects.RfcEmpresa] = Id;
            this.DT_Result_ConcentradoBitacora.Rows.Add(dr2);
        }

        /// <summary>
        /// Generar el reporte concentrado LN
        /// </summary>
        public virtual DataTable ReporteConcentradoLNT2(CLS_Enums_Info.ArticleType Article, CLS_Enums_Info.InvoicesModule Modulo, DataTable DT, CLS_Enums_Info.OriginType OriginType, SqlConnection _Connection, ref bool _result)
        {

            string name = "";
            DataRow[] dr;
            string connectionStringHere = "";

            string Pstrs_NombreEmpresa = string.Empty;
            string Pstrs_RfcEmpresa = string.Empty;
            string tablaCalificador2 = string.Empty;
            string Pstrs_RfcEmpresa2 = string.Empty;
            string Pstrs_NombreEmpresa2 = string.Empty;
            DataTable Empresas = new DataTable();
            DataTable dtDetalles;
            Boolean result = true;

            try
            {
                Funciones FnConnStrings = new Funciones();

                CLS_Articulo69BAL oConcentradoReport = new CLS_Articulo69BAL();
                CLS_Articulo69B_BAL oConcentradoReportArt69B = new CLS_Articulo69B_BAL();
                CLS_CompaniaInfo Compania = new CLS_CompaniaBAL { ConnectionString = this.ConnectionString }.GetCompaniaInfo();
                if (Compania == null)
                {
                    throw new Exception(MessageResourcesLibrary.OnNoDatosInformacion);
                }
                if (DT == null)
                {
                    // Records the current step in instance fields before the company list is read;
                    // Step6 replaces it for each division in the loop.
                    this.NumeroPaso = MssgAdd.Step5;
                    this.DescripcionPaso = MessageResourcesLibrary.EmpresasDefault;
                    Pstrs_NombreEmpresa2 = string.Empty;
                    Pstrs_RfcEmpresa2 = string.Empty;
                    Pstrs_NombreEmpresa = string.Empty;
                    Pstrs_RfcEmpresa = string.Empty;
                    connectionStringHere = string.Empty;
                    Empresas = this.GetEmpresas(ref result);
                    if (!result)
                    {
                        throw new Exception();
                    }
                    dr = Empresas.Select(MessageResourcesLibrary.EmpresasDefaultTodasEmpresas);
                    // Same first-row selection as in BitacoraConcentradoLN2: Alias gets
                    // ConnectionString, Empresa gets Codigo, RfcEmpresa and EmpresaTabla get
                    // Nombre, and Total gets Total.
                    if (dr.Length > 0)
                    {
                        Pstrs_NombreEmpresa2 = dr[0][CLS_Data.NameObjects.Alias].ToString();
                        Pstrs_RfcEmpresa2 = dr[0][CLS_Data.NameObjects.Codigo].ToString();
                        Pstrs_NombreEmpresa = dr[0][CLS_Data.NameObjects.Nombre].ToString();
                        Pstrs_RfcEmpresa = dr[0][CLS_Data.NameObjects.ConnectionString].ToString();
                        connectionStringHere = dr[0][CLS_Data.NameObjects.Total].ToString();
                        this.dtConcentrado = new DataTable();
                        this.dtConcentrado.Columns.Add(CLS_Data.NameObjects.Alias, typeof(string));
                        this.dtConcentrado.Columns.Add(CLS_Data.NameObjects.Empresa, typeof(string));
                        this.dtConcentrado.Columns.Add(CLS_Data.NameObjects.RfcEmpresa, typeof(string));
                        this.dtConcentrado.Columns.Add(CLS_Data.NameObjects.EmpresaTabla, typeof(string));
                        this.dtConcentrado.Columns.Add(CLS_Data.NameObjects.Total, typeof(string));
                        DataRow dr2 = this.dtConcentrado.NewRow();
                        dr2[CLS_Data.NameObjects.Alias] = Pstrs_RfcEmpresa;
                        dr2[CLS_Data.NameObjects.Empresa] = Pstrs_RfcEmpresa2;
                        dr2[CLS_Data.NameObjects.RfcEmpresa] = Pstrs_NombreEmpresa;
                        dr2[CLS_Data.NameObjects.EmpresaTabla] = Pstrs_NombreEmpresa;
                        dr2[CLS_Data.NameObjects.Total] = connectionStringHere;

                        this.dtConcentrado.Rows.Add(dr2);
                        this.AddCompanyGroupRows(Empresas, Pstrs_NombreEmpresa, Pstrs_NombreEmpresa2, Pstrs_NombreEmpresa);
                        DT = this.dtConcentrado;
                    }
                }
                if (DT != null && DT.Rows.Count > 0)
                {
                    foreach (DataRow dr2 in DT.Rows)
                    {
                        this.NumeroPaso = MssgAdd.Step6;
                        this.DescripcionPaso = MessageResourcesLibrary.DetallesBuscadoPorEmpresa;
                        name = string.Empty;
                        // Empresa must convert to an integer company id; otherwise the exception
                        // is caught and _result is set to false.
                        name = FnConnStrings.NewConnectionString(Convert.ToInt32(dr2[CLS_Data.NameObjects.Empresa].ToString()));
                        Compania = new CLS_CompaniaBAL { ConnectionString = name }.GetCompaniaInfo();
                        tablaCalificador2 = string.Empty;
                        Pstrs_RfcEmpresa2 = string.Empty;
                        // When the company data is readable, its business name and RFC qualify the
                        // lookups. Otherwise the RFC is the row's Total text plus a resource
                        // suffix, and the name is a resource default.
                        if (Compania != null)
                        {
                            tablaCalificador2 = Compania.RazonSocial;
                            Pstrs_RfcEmpresa2 = Compania.Rfc;

                        }
                        else
                        {
                            Pstrs_RfcEmpresa2 = dr2[CLS_Data.NameObjects.Total].ToString() + MessageResourcesLibrary.TablaCalificadorEmpresa;
                            tablaCalificador2 = MessageResourcesLibrary.EmpresasDefaultSinNombre;
                        }

                        // Any article other than Articulo69 is handled by the 69B business object,
                        // Ninguno included.
                        if (Article == CLS_Enums_Info.ArticleType.Articulo69)
                        {
                            this.DT_ResultT = oConcentradoReport.GetReportConcentratedHeader69(
                                Pstrs_RfcEmpresa2,
                                Article,
                                OriginType,
                                dr2[CLS_Data.NameObjects.RfcEmpresa].ToString(),
                                dr2[CLS_Data.NameObjects.EmpresaTabla].ToString(),
                                tablaCalificador2,
                                name);
                        }
                        else
                        {
                            this.DT_ResultT = oConcentradoReportArt69B.GetReportConcentratedHeader69B(
                                Pstrs_RfcEmpresa2,
                                Article,
                                OriginType,
                                dr2[CLS_Data.NameObjects.RfcEmpresa].ToString(),
                                dr2[CLS_Data.NameObjects.EmpresaTabla].ToString(),
                                tablaCalificador2,
                                name);
                        }

                        // The header table is named after the division's RFC before it is merged
                        // into the concentrated table.
                        this.DT_ResultT.TableName = Pstrs_RfcEmpresa2;
                        if (this.DT_Result_ConcentradoT == null || this.DT_Result_ConcentradoT.Columns.Count == 0)
                        {
                            // The concentrated header table takes the schema of the first
                            // division's result and keeps accumulating across calls on the same
                            // instance.
                            this.DT_Result_ConcentradoT = this.DT_ResultT.Clone();

                        }

                        if (this.DT_ResultT == null || this.DT_ResultT.Rows.Count == 0)
                        {
                            // A division with no header rows still gets one placeholder row
                            // carrying its name, id, classifier and RFC.
                            this.AgregarRegistroConcentrado(tablaCalificador2, dr2[CLS_Data.NameObjects.RfcEmpresa].ToString(), dr2[CLS_Data.NameObjects.EmpresaTabla].ToString(), Pstrs_RfcEmpresa2);
                        }

                        this.DT_Result_ConcentradoT.Merge(this.DT_ResultT);

                        if (Article == CLS_Enums_Info.ArticleType.Articulo69)
                        {
                            // Detail rows are fetched per division whether or not the header was
                            // empty, using the same RFC, article, origin and module.
                            dtDetalles = oConcentradoReport.GetReportConcentratedDetails69(Pstrs_RfcEmpresa2, Article, OriginType, Modulo, name);
                        }
                        else
                        {
                            dtDetalles = oConcentradoReportArt69B.GetReportConcentratedDetails69B(Pstrs_RfcEmpresa2, Article, OriginType, Modulo, name);
                        }

                        dtDetalles.TableName = Pstrs_RfcEmpresa2;
                        // Expects DtFacturasConcentradoT to exist already; it collects the detail
                        // rows of every division. If it is null, the Merge throws and the catch
                        // reports the error.
                        this.DtFacturasConcentradoT.Merge(dtDetalles);
                    }
                }
                _result = true;
            }
            catch (Exception ex)
            {
                _result = false;
                // The exception message is inserted into the resource template, with no division
                // name attached.
                this.AddError(string.Format(MessageResourcesLibrary.ErrorBDExterna, ex.Message));
            }

            return this.DT_Result_ConcentradoT;
        }

        /// <summary>
        /// <para> Enviar Correo Concentrado LN</para>
        /// </summary>
        public virtual void SendMailConcentradoLN2(CLS_Enums_Info.ArticleType Article, CLS_Enums_Info.ConcentratedReport Detalles, CLS_Enums_Info.InvoicesModule Modulo, DataSet DSFact, DataSet DsConRFC,
                                                       CLS_Enums_Info.SendMail SendMail, CLS_Enums_Info.DeleteFile DeleteFile,
                                                       string EmailTo, string EmailCC, CLS_Enums_Info.SendForm SendForm)
        {
            try
            {
                // ConDetalles passes DSFact to the sending overload, and SinDetalles passes null
                // in its place. Any other value sends nothing, leaves result true, and goes
                // straight to the Finish check.
                CLS_Articulo69BAL oDownload = new CLS_Articulo69BAL();
                CLS_Articulo69B_BAL oDownloadArt69B = new CLS_Articulo69B_BAL();
                bool result = true;
                this.callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = MssgAdd.StepReporte, MssgDet = MessageResourcesLibrary.LayoutReportes, MssgGral = MessageResourcesLibrary.MasterDescripcion });

                if (Detalles == CLS_Enums_Info.ConcentratedReport.ConDetalles)
                {
                    // The overload takes DsConRFC before DSFact, the reverse of this method's
                    // parameter order.
                    this.SendMailConcentradoLN(Article, Detalles, Modulo, DsConRFC, DSFact, SendMail, DeleteFile, EmailTo, EmailCC, ref result);
                }
                else if (Detalles == CLS_Enums_Info.ConcentratedReport.SinDetalles)
                {
                    this.SendMailConcentradoLN(Article, Detalles, Modulo, DsConRFC, null, SendMail, DeleteFile, EmailTo, EmailCC, ref result);
                }
                if (!result)
                {
                    throw new Exception();
                }
                // Finish runs only when SendForm is ConFormulario; otherwise the caller closes the
                // process.
                if (SendForm == CLS_Enums_Info.SendForm.ConFormulario)
                {
                    this.Finish(MessageResourcesLibrary.MensajeFinish);
                }
            }
            catch (Exception)
            {
                // Any failure, including a false result from the sending overload, ends the
                // process through StopByError without Finish.
                this.StopByError();
            }
        }

        /// <summary>
        /// Builds the placeholder header row for a division with no data. RFC goes to
        /// NombreCliente, Nombre to Nombre, ClasificadorDos to Alias, Id to Empresa, and
        /// CancelableTotal is set empty.
        /// </summary>
        private void AgregarRegistroConcentrado(string Nombre, string Id, string ClasificadorDos, string RFC)
        {
            DataRow drConcentrado = this.DT_Result_ConcentradoT.NewRow();

            drConcentrado[CLS_Data.NameObjects.NombreCliente] = RFC;
            drConcentrado[CLS_Data.NameObjects.CancelableTotal] = string.Empty;
            drConcentrado[CLS_Data.NameObjects.Nombre] = Nombre;
            drConcentrado[CLS_Data.NameObjects.Alias] = ClasificadorDos;
            drConcentrado[CLS_Data.NameObjects.Empresa] = Id;

            this.DT_Result_ConcentradoT.Rows.Add(drConcentrado);


        }

        public virtual void SendMailConcentradoAll(CLS_Enums_Info.ArticleType Article, CLS_Enums_Info.InvoicesModule Modulo, CLS_Enums_Info.SendMail SendMail, CLS_Enums_Info.DeleteFile DeleteFile, CLS_Enums_Info.SendForm SendForm, SqlConnection Connection)
        {
            // With no LorvavexProcess the sending runs at once on the calling thread. With one
            // whose FORM is true it runs on a new thread through the callback. With one whose FORM
            // is false nothing is sent and nothing is reported.
            if (LorvavexProcess != null)
            {
                if (LorvavexProcess.FORM)
                {
                    // The thread is created here but handed unstarted to callback.RunMethod, which
                    // decides when it runs.
                    this.callback.RunMethod(new System.Threading.Thread(() =>
                    {
                        this.SendMailConcentradoLNAll(Article, Modulo, SendMail, DeleteFile, SendForm, Connection);

                    }));
                }
            }
            else
            {
                this.SendMailConcentradoLNAll(Article, Modulo, SendMail, DeleteFile, SendForm, Connection);

            }

        }
        /// <summary>
        /// Sends the concentrated mail for all companies through the overload with the ref result.
        /// It mirrors SendMailConcentradoLN2: a false result leads to StopByError, and Finish runs
        /// only for ConFormulario.
        /// </summary>
        public virtual void SendMailConcentradoLNAll(CLS_Enums_Info.ArticleType Article, CLS_Enums_Info.InvoicesModule Modulo, CLS_Enums_Info.SendMail SendMail, CLS_Enums_Info.DeleteFile DeleteFile, CLS_Enums_Info.SendForm SendForm, SqlConnection Connection)
        {
            try
            {
                CLS_Articulo69BAL oDownload = new CLS_Articulo69BAL();
                CLS_Articulo69B_BAL oDownloadArt69B = new CLS_Articulo69B_BAL();
                bool result = true;

                this.callback.FireEvent(new CLS_BackgroundResponseInfo { StepCustom = MssgAdd.StepReporte, MssgDet = MessageResourcesLibrary.LayoutReportes, MssgGral = MessageResourcesLibrary.MasterDescripcion });

                this.SendMailConcentradoLNAll(Article, Modulo, SendMail, DeleteFile, Connection, ref result);

                if (!result)
                {
                    // Thrown without a message only to route a failed send into the catch, and so
                    // into StopByError.
                    throw new Exception();
                }
                if (SendForm == CLS_Enums_Info.SendForm.ConFormulario)
                {
                    this.Finish(MessageResourcesLibrary.MensajeFinish);
                }
            }
            catch (Exception)
            {
                this.StopByError();
            }
        }
        #endregion
    }
}
