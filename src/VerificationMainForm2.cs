/*
 * Runs a black-list verification screen. Load opens one SqlConnection that the form keeps until it
 * closes, asks the user to pick companies in ProcessSelectionForm, and starts a report through
 * CLS_VerificationLNBL. Results arrive only through BackgroundTaskFinshed_1: it drives the splash,
 * binds and groups the grid, and keeps the black-list table that both detail buttons filter for
 * the one checked row. The export and verification-mail buttons use the same Connection and the
 * same manual-run flags. The option setters must be called before the form loads, because Load
 * reads them to choose buttons and to start the report.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using LORVAVEX.PROCNASA.Controls;
using static LORVAVEX.PROCNASA.GLOBAL;
using LORVAVEX.PROCNASA.BackgroundTask;
using LORVAVEX.MINETRA.WinForms.Common;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Verification;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Process;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using System.Data.SqlClient;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;

/// <summary>
/// Formulario principal del proceso
/// </summary>
public sealed partial class VerificationMainForm2
{
    /// <summary>
    /// Constructor de la clase
    /// </summary>
    public VerificationMainForm2()
    {
        // Only the controls are built here; Connection, Selector, ctrlSplash and ObjVerifyLns stay
        // null until Load runs.
        InitializeComponent();

    }
    /// <summary>
    /// Used only while closing, to drop the two global temp tables.
    /// </summary>
    private CLS_VerificationBAL ObjVerificationBAL = new CLS_VerificationBAL();
    /// <summary>
    /// Company table taken from the selection dialog; each call to fnUpdateTableEmpresas replaces
    /// it.
    /// </summary>
    private DataTable tablaEmpresas;
    /// <summary>
    /// The table from the last AfterGetFilters step, the same object that is bound to GridControl1.
    /// </summary>
    private DataTable DsResult;
    /// <summary>
    /// Black-list rows taken from the second entry of e.ObjList. Both detail buttons filter it, and
    /// it is reset to an empty table before each new report.
    /// </summary>
    private DataTable DsResultNegra;
    /// <summary>
    /// Shown by the UpdateGridView step and hidden by the Cancelled step.
    /// </summary>
    private CTRL_LoadingSplash ctrlSplash;
    /// <summary>
    /// Its callback is wired once in Load, so every report and verification run reports back to
    /// BackgroundTaskFinshed_1.
    /// </summary>
    private CLS_VerificationLNBL ObjVerifyLns;
    /// <summary>
    /// Check-box selector over GridView1; the detail buttons act only when exactly one row is
    /// checked.
    /// </summary>
    private GridCheckBoxRowSelector Selector;
    /// <summary>
    /// One connection is shared by every business-layer call on this form and closed on close.
    /// </summary>
    private SqlConnection Connection;
    private CLS_Enums_Info.ArticleType _articleType;
    private CLS_Enums_Info.InvoicesModule _invoiceType;
    private CLS_Enums_Info.SendMail _sendMail;
    private CLS_Enums_Info.DeleteFile _deleteFile;
    private CLS_Enums_Info.OriginType _originType;
    /// <summary>
    /// Stays true until the Abrir Documentos button is used. It decides whether cancelling the
    /// company dialog closes the form.
    /// </summary>
    private bool isFirstTime = true;

    /// <summary>
    /// Plain accessor pairs with no checks. Callers must set these before the form is shown, since
    /// Load and fnUpdateTableEmpresas read them.
    /// </summary>
    public CLS_Enums_Info.ArticleType GetArticleType() { return _articleType; }
    public void SetArticleType(CLS_Enums_Info.ArticleType value) { _articleType = value; }
    public CLS_Enums_Info.InvoicesModule GetInvoiceModuleKind() { return _invoiceType; }
    public void SetInvoiceModuleKind(CLS_Enums_Info.InvoicesModule value) { _invoiceType = value; }
    public CLS_Enums_Info.SendMail GetSendMailOption() { return _sendMail; }
    public void SetSendMailOption(CLS_Enums_Info.SendMail value) { _sendMail = value; }
    public CLS_Enums_Info.DeleteFile GetDeleteFileOption() { return _deleteFile; }
    public void SetDeleteFileOption(CLS_Enums_Info.DeleteFile value) { _deleteFile = value; }
    public CLS_Enums_Info.OriginType GetOriginKind() { return _originType; }
    public void SetOriginKind(CLS_Enums_Info.OriginType value) { _originType = value; }

    /// <summary>
    /// Método para inicializar componentes y eventos antes de mostrar la ventana
    /// </summary>
    /// <param name="sender">ControlRef de invocación</param>
    /// <param name="e">Datos</param>
    private void FSP_Verify_Main_Form_Load_1(object sender, System.EventArgs e)
    {
        // Opened before fnUpdateTableEmpresas, which passes it to the report call; a failure to
        // open throws out of Load.
        Connection = new SqlConnection(CONFIG.CONN_STRING_BOOK);
        Connection.Open();

        // Name is set to "CLS_Verify_Main_Form" by the designer, so that string is the caption
        // shown.
        FormNameBarStaticItem.Caption = Name;

        // Created before the report starts, because the UpdateGridView callback step uses
        // ctrlSplash.
        Selector = new GridCheckBoxRowSelector(GridView1);
        ctrlSplash = new CTRL_LoadingSplash(this);

        CLS_LorvavexProcess_Info _clienteInfo = fnGetLorvavexProcessInfo();
        ObjVerifyLns = new CLS_VerificationLNBL(_clienteInfo, string.Empty);
        // The subscription must come before fnUpdateTableEmpresas, or the report's progress and
        // result steps would not reach this form.
        ObjVerifyLns.OnCallback += new CLS_VerificationLNBL.Callback(BackgroundTaskFinshed_1);

        // Shows a modal dialog during Load. A first-run cancel, or an empty company selection,
        // closes the form from inside Load.
        fnUpdateTableEmpresas();

        // Ambos shows both detail buttons, Guardata only the results button, and AuditaNET only
        // the list button. Any other value leaves both at the designer's Visibility Never.
        if (GetInvoiceModuleKind() == CLS_Enums_Info.InvoicesModule.Ambos)
        {
            btnOpcVerLisNegras.Visibility = BarItemVisibility.Always;
            btnOpcVerResLisNegras.Visibility = BarItemVisibility.Always;
        }
        else if (GetInvoiceModuleKind() == CLS_Enums_Info.InvoicesModule.Guardata)
        {
            btnOpcVerResLisNegras.Visibility = BarItemVisibility.Always;
        }
        else if (GetInvoiceModuleKind() == CLS_Enums_Info.InvoicesModule.AuditaNET)
        {
            btnOpcVerLisNegras.Visibility = BarItemVisibility.Always;
        }

        // Articulo69 shows only the e-mail button. Articulo69B also shows the general options and
        // additional buttons.
        if (GetArticleType() == CLS_Enums_Info.ArticleType.Articulo69)
        {
            btnOpcMailTodosBen.Visibility = BarItemVisibility.Always;
        }
        else if (GetArticleType() == CLS_Enums_Info.ArticleType.Articulo69B)
        {
            btnOpcMailTodosBen.Visibility = BarItemVisibility.Always;
            btnOpcOpcGrals.Visibility = BarItemVisibility.Always;
            btnOpcAdicional.Visibility = BarItemVisibility.Always;
        }
    }

    /// <summary>
    /// Método para ejecutar eventos creados del formulario
    /// </summary>
    /// <param name="sender">ControlRef de invocación</param>
    /// <param name="e">Información obtenida en el evento</param>
    private void BackgroundTaskFinshed_1(object sender, CLS_BackgroundResponseInfo e)
    {
        try
        {
            // Dispatches on the StepCustom string; a step name not listed here does nothing.
            switch (e.StepCustom)
            {
                case "UpdateGridView":

                    // Events are turned off while the splash is up; the Cancelled step turns them
                    // back on.
                    bEnableEvents = false;
                    ctrlSplash.Show(e.MssgGral, e.MssgDet);

                    break;

                // Binds the table, fits the columns and sets the check-image editors, then reads
                // ObjList[1]. A list with fewer than two entries throws here, and the catch below
                // shows the error.
                case "AfterGetFilters":
                    DsResult = e.TableValue;

                    GridControl1.DataSource = e.TableValue;
                    GridControl1.RefreshDataSource();

                    GridView1.BestFitColumns();

                    fnSetRepositoryItems();

                    List<object> ObjList = new List<object>();
                    ObjList = e.ObjList;
                    DsResultNegra = (DataTable)ObjList[1];

                    // Grouping is set only for columns that exist, nesting NOMBRE, then EMP_ID,
                    // then DN_ID. For example, a row with NOMBRE X, EMP_ID 5 and DN_ID 7 is listed
                    // under X > 5 > 7.
                    foreach (GridColumn column in GridView1.Columns)
                    {
                        if (column.FieldName == "NOMBRE")
                        {
                            this.GridView1.Columns["NOMBRE"].GroupIndex = 0;
                        }

                        if (column.FieldName == "EMP_ID")
                        {
                            this.GridView1.Columns["EMP_ID"].GroupIndex = 1;
                        }

                        if (column.FieldName == "DN_ID")
                        {
                            this.GridView1.Columns["DN_ID"].GroupIndex = 2;
                        }
                    }

                    // Groups start collapsed once columns are grouped, so they are expanded to
                    // show every row.
                    GridView1.ExpandAllGroups();

                    break;

                case "UpdateAndCloseProgress":

                    ctrlSplash.SetProgressValue(100);
                    ctrlSplash.Refresh();

                    // Blocks the UI thread for one second so the full bar stays on screen before
                    // the message box appears.
                    Thread.Sleep(1000);

                    MessageBox.Show("Se ha verificado la información correctamente.", "Verificación de Datos-Minetra", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    break;

                case "Cancelled":

                    bEnableEvents = true;
                    ctrlSplash.Hide();

                    break;

                case "BackErrorNotification":

                    MessageBox.Show(e.MssgGral, "Verificación de Datos-Minetra", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    break;
                // Same as BackErrorNotification except for the error icon.
                case "BackErrorNotificationOnlyError":
                    MessageBox.Show(e.MssgGral, "Verificación de Datos-Minetra", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }


        }
        catch (Exception exc)
        {
            // Errors from any step are shown here and are not passed on to the caller of the
            // callback.
            MessageBox.Show(exc.Message, "Verificación de Datos-Minetra", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Método para mostrar el detalle de la lista negra del registro seleccionado
    /// </summary>
    /// <param name="sender">ControlRef de invocación</param>
    /// <param name="e">Información obtenida en el evento</param>
    private void btnOpcVerLisNegras_ItemClick(object sender, ItemClickEventArgs e)
    {
        try
        {
            CLS_SatelliteBAL _SatelliteBAL = new CLS_SatelliteBAL();
            CLS_SatelliteInfo _SatItem = new CLS_SatelliteInfo();
            // The action runs only when this satellite is returned non-null; otherwise the click
            // does nothing and shows no message.
            _SatItem = _SatelliteBAL.GetSatellite("BLACKLISTS_3.0");

            if (_SatItem != null)
            {
                // With zero checked rows, or more than one, the click silently does nothing.
                if (Selector != null && Selector.SelectedCount == 1)
                {
                    DataRow[] foundRows;
                    // Quotes are doubled so each value can sit inside a single-quoted literal in
                    // the Select expression. The row's DN_ID is matched to ANIO, NOMBRE to
                    // MES_FACTURADO and EMP_ID to EMP_ID.
                    string exp = (Selector.GetSelectedRow(0) as DataRowView)["DN_ID"].ToString().Replace("'", "''");
                    string mes = (Selector.GetSelectedRow(0) as DataRowView)["NOMBRE"].ToString().Replace("'", "''");
                    string anio = (Selector.GetSelectedRow(0) as DataRowView)["EMP_ID"].ToString().Replace("'", "''");

                    DataView view = new DataView(DsResultNegra);
                    // false concatenates as "False". With DN_ID 7, NOMBRE X and EMP_ID 5, the
                    // filter reads ANIO='7' AND MES_FACTURADO='X' AND EMP_ID='5' AND VALIDACION =
                    // 'INVÁLIDA' AND DNBL ='False' AND IVA IS NOT NULL.
                    foundRows = DsResultNegra.Select("ANIO='" + exp
                                                 + "' AND MES_FACTURADO='" + mes
                                                 + "' AND EMP_ID='" + anio + "' AND VALIDACION = 'INVÁLIDA' AND DNBL ='" + false + "' AND IVA IS NOT NULL");
                    DetailForm2 _frmBlackListLorvavex = new DetailForm2();

                    // Clone copies only the schema, so with no matches the detail form still gets
                    // the columns and zero rows. CopyToDataTable throws on an empty sequence,
                    // hence the length check.
                    DataTable resultTable = DsResultNegra.Clone();

                    if (foundRows.Length != 0)
                    {
                        resultTable = foundRows.CopyToDataTable<DataRow>();
                    }

                    _frmBlackListLorvavex.SetTablaData(resultTable);

                    _frmBlackListLorvavex.ShowDialog();
                }
            }

        }
        catch (Exception exc)
        {
            // Rethrown as a plain Exception that keeps only the message, not the original type or
            // stack trace.
            throw new Exception(exc.Message);
        }


    }

    private void btnOpcCSV_ItemClick(object sender, ItemClickEventArgs e)
    {
        // Cancelling the folder dialog leaves the click with no effect.
        DialogResult result = FolderBrowserDialog1.ShowDialog();
        string myPath = string.Empty;

        if (result == DialogResult.OK)
        {
            myPath = FolderBrowserDialog1.SelectedPath;

            CLS_FuncionesBL funcBl = new CLS_FuncionesBL(fnGetLorvavexProcessInfo(), string.Empty);
            // A new business object is made on each click, but its steps go to the same handler,
            // so its progress and messages use this form's splash.
            funcBl.OnCallback += new CLS_FuncionesBL.Callback(BackgroundTaskFinshed_1);

            // These flags match ISAUTO, FORM and SERVER0 in fnGetLorvavexProcessInfo: manual run,
            // with a form, without Server0.
            funcBl.SetIsAuto(false);
            funcBl.SetWithForm(true);
            funcBl.SetWithServer0(false);

            // Exports with the current article and module kinds into the chosen folder, over the
            // shared Connection.
            funcBl.ExportToExcel(GetArticleType(), GetInvoiceModuleKind(), myPath, Connection);
        }
    }

    private void FSP_Verify_Main_Form_FormClosed(object sender, FormClosedEventArgs e)
    {
        // Names starting with ## are SQL Server global temp tables, which other sessions can see.
        // The same drop-and-close sequence as FormClosing runs here on the same Connection.
        ObjVerificationBAL.ValidateAndDeleteTableTEMP("##TEMP_OBTIENE_DATOS_COMUNICACION", Connection);
        ObjVerificationBAL.ValidateAndDeleteTableTEMP("##TEMP_OBTIENE_DATOS_COMUNICACION_SIN_AGRUPAR", Connection);
        Connection.Close();
    }

    /// <summary>
    /// Método para mostrar los resultados de la lista negra del registro seleccionado
    /// </summary>
    /// <param name="sender">ControlRef de invocación</param>
    /// <param name="e">Información obtenida en el evento</param>
    private void btnOpcVerResLisNegras_ItemClick(object sender, ItemClickEventArgs e)
    {
        try
        {
            CLS_SatelliteBAL _SatelliteBAL = new CLS_SatelliteBAL();
            CLS_SatelliteInfo _SatItem = new CLS_SatelliteInfo();
            _SatItem = _SatelliteBAL.GetSatellite("BLACKLISTS_3.0");

            if (_SatItem != null)
            {
                if (Selector != null && Selector.SelectedCount == 1)
                {
                    DataRow[] foundRows;
                    string exp = (Selector.GetSelectedRow(0) as DataRowView)["DN_ID"].ToString().Replace("'", "''");
                    string mes = (Selector.GetSelectedRow(0) as DataRowView)["NOMBRE"].ToString().Replace("'", "''");
                    string anio = (Selector.GetSelectedRow(0) as DataRowView)["EMP_ID"].ToString().Replace("'", "''");

                    DataView view = new DataView(DsResultNegra);
                    // Same lookup as btnOpcVerLisNegras_ItemClick without the IVA IS NOT NULL
                    // condition, so rows with a null IVA are included too.
                    foundRows = DsResultNegra.Select("ANIO='" + exp
                                                 + "' AND MES_FACTURADO='" + mes
                                                 + "' AND EMP_ID='" + anio + "' AND VALIDACION = 'INVÁLIDA' AND DNBL ='" + false + "'");
                    DetailForm2 _frmBlackListLorvavex = new DetailForm2();

                    // Schema-only copy so an empty match still yields a table with the expected
                    // columns.
                    DataTable resultTable = DsResultNegra.Clone();

                    if (foundRows.Length != 0)
                    {
                        resultTable = foundRows.CopyToDataTable<DataRow>();
                    }

                    _frmBlackListLorvavex.SetTablaData(resultTable);

                    _frmBlackListLorvavex.ShowDialog();
                }
            }

        }
        catch (Exception exc)
        {
            // Only the message survives the rethrow.
            throw new Exception(exc.Message);
        }
    }

    /// <summary>
    /// Método para verificar líneas negras
    /// </summary>
    /// <param name="sender">ControlRef de invocación</param>
    /// <param name="e">Información obtenida en el evento</param>
    private void btnOpcVerificarLisNegras_ItemClick(object sender, ItemClickEventArgs e)
    {
        // Verification needs data loaded in the view; an empty grid only shows a message.
        if (GridView1.RowCount > 0)
        {
            DialogResult dialogResult = MessageBox.Show("¿Está seguro que desea enviar e-mails de verificación?", "Enviar E-mail", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dialogResult == DialogResult.Yes)
            {

                // These flags are set again before each run because ObjVerifyLns is shared with
                // the report started in fnUpdateTableEmpresas.
                ObjVerifyLns.SetIsAuto(false);
                ObjVerifyLns.SetWithForm(true);
                ObjVerifyLns.SetWithServer0(false);
                // The mail option is always Enviar here, whatever GetSendMailOption returns.
                ObjVerifyLns.SendMailConcentradoAll(GetArticleType(), GetInvoiceModuleKind(), CLS_Enums_Info.SendMail.Enviar, GetDeleteFileOption(), CLS_Enums_Info.SendForm.ConFormulario,Connection);
            }
            else if (dialogResult == DialogResult.No)
            {
                // Answering No turns events back on.
                bEnableEvents = true;
            }
        }
        else
        {
            MessageBox.Show("No se han cargado registros.", "Verificación de Datos-Minetra", MessageBoxButtons.OK);
        }
    }

    /// <summary>
    /// Método para regresar información del processo actual
    /// </summary>
    /// <returns>Información del proceso a utilizar</returns>
    private CLS_LorvavexProcess_Info fnGetLorvavexProcessInfo()
    {
        CLS_LorvavexProcess_Info ObjProcessInfo = new CLS_LorvavexProcess_Info();

        // Fixed descriptor used by both business-layer constructors: a manual run (ISAUTO false),
        // with a form (FORM true), without Server0.
        ObjProcessInfo = new CLS_LorvavexProcess_Info()
        {
            Id = 1,
            PROCESSID = "BLACK_LISTS_PROCESS"
            ,
            MODULE = "BLACK_LISTS"
            ,
            NAME = "BLACK_LISTS_PROCESS_DESC"
            ,
            DESCRIPTION = "BLACK_LISTS_PROCESS_LARGE_DESC"
            ,
            ISAUTO = false
            ,
            SERVER0 = false
            ,
            FORM = true
            ,
            SERVER0IP = "172.16.0.123"
            ,
            SERVER0PORT = 3578
        };

        return ObjProcessInfo;
    }

    /// <summary>
    /// Método para actualizar información de tablaEmpresas
    /// </summary>
    private void fnUpdateTableEmpresas()
    {
        ProcessSelectionForm _FrmEmpresasLN = new ProcessSelectionForm();
        // Modal; TablaEmpresasLN and BolActualizar are read only after the dialog closes.
        _FrmEmpresasLN.ShowDialog();

        tablaEmpresas = _FrmEmpresasLN.TablaEmpresasLN;

        // BolActualizar false means the dialog was cancelled. The form then closes only on the
        // first run from Load; from the ribbon button it stays open with its previous data.
        if (_FrmEmpresasLN.BolActualizar)
        {
            // An empty selection closes the form on any run, not only the first.
            if (tablaEmpresas.Rows.Count > 0)
            {
                // Clears the grid, the black-list table and every working set in ObjVerifyLns so
                // nothing from an earlier run mixes into the new report.
                GridControl1.DataSource = null;

                DsResultNegra = new DataTable();

                ObjVerifyLns.DsConcentradoT = new DataSet();
                ObjVerifyLns.DsFacturasT = new DataSet();
                ObjVerifyLns.DtFacturasConcentradoT = new DataTable();
                ObjVerifyLns.dtConcentradoT = new DataTable();
                ObjVerifyLns.DT_Result_ConcentradoT = new DataTable();

                ObjVerifyLns.SetIsAuto(false);
                ObjVerifyLns.SetWithForm(true);
                ObjVerifyLns.SetWithServer0(false);

                // Returns before the results are ready; the table and black-list data come later
                // through the AfterGetFilters callback step.
                ObjVerifyLns.ReporteConcentradoXDivision2(GetArticleType(), GetInvoiceModuleKind(), tablaEmpresas, GetSendMailOption(), GetDeleteFileOption(), GetOriginKind(), Connection);
            }
            else
            {
                MessageBox.Show("No se han cargado registros.", "Verificación de Datos-Minetra", MessageBoxButtons.OK);
                this.Close();
            }
        }
        else
        {
            MessageBox.Show("Se ha cancelado el proceso.", "Verificación de Datos-Minetra", MessageBoxButtons.OK);
            if(isFirstTime)
            {
                this.Close();
            }
        }

    }

    /// <summary>
    /// Método para inicializar repositorios del gridView1
    /// </summary>
    private void fnSetRepositoryItems()
    {
        // Each of the three validity columns gets a new check editor that shows the ok image when
        // true and the error image when false or indeterminate. The method runs at every
        // AfterGetFilters step, so each run adds new items to GridControl1.RepositoryItems.
        foreach (GridColumn column in GridView1.Columns)
        {
            if (column.FieldName.Equals("TELEFONO_VALIDO"))
            {
                RepositoryItemCheckEdit repositoryItemCheckEdit;
                repositoryItemCheckEdit = (RepositoryItemCheckEdit)GridControl1.RepositoryItems.Add("CheckEdit");
                repositoryItemCheckEdit.ImageOptions.ImageChecked = ImageResources.ok;
                repositoryItemCheckEdit.ImageOptions.ImageUnchecked = ImageResources.error;
                repositoryItemCheckEdit.ImageOptions.ImageGrayed = ImageResources.error;
                repositoryItemCheckEdit.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;

                GridColumn columnTemp = GridView1.Columns["TELEFONO_VALIDO"];

                columnTemp.ColumnEdit = repositoryItemCheckEdit;
                // Adds six trailing spaces to the existing header text.
                columnTemp.Caption = columnTemp.Caption + "      ";
            }

            if (column.FieldName.Equals("EMAIL_VALIDO"))
            {
                RepositoryItemCheckEdit repositoryItemCheckEdit;
                repositoryItemCheckEdit = (RepositoryItemCheckEdit)GridControl1.RepositoryItems.Add("CheckEdit");
                repositoryItemCheckEdit.ImageOptions.ImageChecked = ImageResources.ok;
                repositoryItemCheckEdit.ImageOptions.ImageUnchecked = ImageResources.error;
                repositoryItemCheckEdit.ImageOptions.ImageGrayed = ImageResources.error;
                repositoryItemCheckEdit.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;

                GridColumn columnTemp = GridView1.Columns["EMAIL_VALIDO"];

                columnTemp.ColumnEdit = repositoryItemCheckEdit;
                columnTemp.Caption = columnTemp.Caption + "      ";
            }

            if (column.FieldName.Equals("DIRECCION_VALIDO"))
            {
                RepositoryItemCheckEdit repositoryItemCheckEdit;
                repositoryItemCheckEdit = (RepositoryItemCheckEdit)GridControl1.RepositoryItems.Add("CheckEdit");
                repositoryItemCheckEdit.ImageOptions.ImageChecked = ImageResources.ok;
                repositoryItemCheckEdit.ImageOptions.ImageUnchecked = ImageResources.error;
                repositoryItemCheckEdit.ImageOptions.ImageGrayed = ImageResources.error;
                repositoryItemCheckEdit.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;

                GridColumn columnTemp = GridView1.Columns["DIRECCION_VALIDO"];

                columnTemp.ColumnEdit = repositoryItemCheckEdit;
                columnTemp.Caption = columnTemp.Caption + "      ";
            }
        }
    }

    private void FSP_Verify_Main_Form_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Drops both global temp tables through ObjVerificationBAL and then closes the shared
        // Connection; the close is never cancelled.
        ObjVerificationBAL.ValidateAndDeleteTableTEMP("##TEMP_OBTIENE_DATOS_COMUNICACION", Connection);
        ObjVerificationBAL.ValidateAndDeleteTableTEMP("##TEMP_OBTIENE_DATOS_COMUNICACION_SIN_AGRUPAR", Connection);
        Connection.Close();
    }

    private void btnOpcObtenerLisNegras_ItemClick(object sender, ItemClickEventArgs e)
    {
        // Cleared first, so that cancelling the dialog from here keeps the form open instead of
        // closing it.
        isFirstTime = false;
        fnUpdateTableEmpresas();
    }
}
