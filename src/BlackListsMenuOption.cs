/*
 * Turns a menu option key and a list of string parameters into one action: opening a form, running
 * the book structure, downloading or viewing invoice files, or running a setup script.
 * PerformOption first loads parameters, then matches OptionKeys against resource strings. Many
 * cases call LoadProject, which points the global CONFIG connection strings at the requested
 * project before the action runs. The Show helpers turn positional flag strings into enum settings
 * on a form and show it with ShowDialog. The project id and summary flag are instance fields, so a
 * value from one call carries into the next when its parameter is absent, and
 * RunBookStructureWithPipe reports progress over a named pipe and then ends the process.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Windows.Forms;
using static LORVAVEX.PROCNASA.GLOBAL;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.MINETRA.WinForms;
using LORVAVEX.MINETRA.WinForms.eBook;
using LORVAVEX.MINETRA.WinForms.eBook.Forms;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Comprobantes;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using static LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info;

/// <summary>
/// Menu option handler whose only entry point is PerformOption. It reads OptionKeys and
/// m_ParameterList to decide what to run. Apart from the progress window in
/// ConfirmAndRunBookStructure, forms are opened with ShowDialog, so PerformOption returns only
/// after the user closes them.
/// </summary>
public sealed class BlackListsMenuOption : LORVAVEX.MINETRA.WinForms.Common.BaseMenuOptions
{
    public bool IsVerbose;
    /// <summary>
    /// Project id handed to LoadProject. As an instance field it keeps its value between calls, so
    /// a case whose list lacks the id position reuses the id from an earlier call; the initial 0
    /// makes LoadProject do nothing.
    /// </summary>
    public int ProjectSysId;
    /// <summary>
    /// Set from parameter 1 by the options, details and report cases: the -136591443 value clears
    /// it, the -136591451 value sets it, and any other text leaves the previous setting in place.
    /// </summary>
    public bool IsSummaryMode;
    /// <summary>
    /// Static pipe shared by SendProgress and WriteToPipe; RunBookStructureWithPipe must create and
    /// connect it before either runs, because both write to it directly.
    /// </summary>
    private static NamedPipeClientStream pipeClient;
    /// <summary>
    /// Passes the key straight to the base; nothing else is prepared until PerformOption runs.
    /// </summary>
    public BlackListsMenuOption(string keyOption)
        : base(keyOption)
    {
    }
    /// <summary>
    /// Este metodo es el que se activa al realizar un click en la opcion especificada
    /// en el catalogo de opciones
    /// </summary>
    public override void PerformOption()
    {
        // Runs before the switch; LoadParameters swallows its own exceptions, so dispatch
        // continues even when that step fails.
        LoadParameters();
        // Each case compares OptionKeys with one resource string, the first match runs, and an
        // unknown key falls to default and does nothing. The project id position differs by case:
        // index 0 for the options, download, details, report, setup and by-UUID cases, index 4 for
        // the verification cases, index 2 for article verification.
        switch (OptionKeys)
        {
            // Asks for confirmation and runs the book structure with a local progress window; the
            // pipe-driven case further down reports progress to another process instead.
            case string key when key == ResourceStrings.acb(-136591954):
                ConfirmAndRunBookStructure();
                break;
            case string key when key == ResourceStrings.acb(-136591963):
                // Index 0 holds the project id; Convert.ToInt32 throws a FormatException on
                // non-numeric text, so "12" gives 12 while "abc" stops the option before any form
                // opens.
                if (m_ParameterList != null && m_ParameterList.Count > 0)
                {
                    ProjectSysId = Convert.ToInt32(m_ParameterList[0].ToString());
                }
                // Index 1 changes summary mode only when it equals one of the two flag values;
                // other text keeps the previous IsSummaryMode.
                if (m_ParameterList != null && m_ParameterList.Count > 1)
                {
                    if (m_ParameterList[1].ToString() == ResourceStrings.acb(-136591443))
                    {
                        IsSummaryMode = false;
                    }
                    if (m_ParameterList[1].ToString() == ResourceStrings.acb(-136591451))
                    {
                        IsSummaryMode = true;
                    }
                }
                // The project is loaded before the form is built and shown, so CONFIG points at
                // that project's databases while the form is in use.
                LoadProject(ProjectSysId);
                OptionsForm optionsForm = new OptionsForm();
                optionsForm.SetSummaryMode(IsSummaryMode);
                ShowForm(optionsForm);
                break;
            case string key when key == ResourceStrings.acb(-136591952):
                if (m_ParameterList != null && m_ParameterList.Count > 0)
                {
                    ProjectSysId = Convert.ToInt32(m_ParameterList[0].ToString());
                }
                LoadProject(ProjectSysId);
                // The download is created with an empty argument and started after LoadProject, so
                // it uses whichever project CONFIG then points at.
                CLS_DownloadBL dwlBl = new CLS_DownloadBL(string.Empty);
                dwlBl.Start();
                break;
            case string key when key == ResourceStrings.acb(-136591985):
                // Verification cases require a non-empty list. The project id sits at index 4 and
                // is read only when at least five entries exist; with four entries the id from an
                // earlier call, or 0, is used.
                if (m_ParameterList != null && m_ParameterList.Count > 0)
                {
                    if (m_ParameterList.Count > 4)
                    {
                        ProjectSysId = Convert.ToInt32(m_ParameterList[4].ToString());
                    }
                    LoadProject(ProjectSysId);
                    // The helper reads indexes 0 to 3, 5 and 6 for form settings; index 4 is
                    // consumed here only as the project id.
                    ShowVerificationForm3(m_ParameterList);
                }
                else
                {
                    // An empty or null list stops here with the -136591427 message before any
                    // project is loaded.
                    throw new Exception(ResourceStrings.acb(-136591427));
                }
                break;
            // Same parameter handling as the previous case; the helper only adds the individual
            // mode to the form.
            case string key when key == ResourceStrings.acb(-136591974):
                if (m_ParameterList != null && m_ParameterList.Count > 0)
                {
                    if (m_ParameterList.Count > 4)
                    {
                        ProjectSysId = Convert.ToInt32(m_ParameterList[4].ToString());
                    }
                    LoadProject(ProjectSysId);
                    ShowVerificationForm3Individual(m_ParameterList);
                }
                else
                {
                    throw new Exception(ResourceStrings.acb(-136591427));
                }
                break;
            // Same layout again, opening VerificationMainForm instead of VerificationForm.
            case string key when key == ResourceStrings.acb(-136591977):
                if (m_ParameterList != null && m_ParameterList.Count > 0)
                {
                    if (m_ParameterList.Count > 4)
                    {
                        ProjectSysId = Convert.ToInt32(m_ParameterList[4].ToString());
                    }
                    LoadProject(ProjectSysId);
                    ShowVerificationMainForm(m_ParameterList);
                }
                else
                {
                    throw new Exception(ResourceStrings.acb(-136591427));
                }
                break;
            case string key when key == ResourceStrings.acb(-136591904):
                // Opens the main form without loading a project, so it works against whatever
                // CONFIG currently holds.
                MainForm mainForm = new MainForm();
                ShowForm(mainForm);
                break;
            case string key when key == ResourceStrings.acb(-136591873):
                // The pipe-driven run ends the process when it finishes, so nothing after this
                // call runs.
                RunBookStructureWithPipe();
                break;
            case string key when key == ResourceStrings.acb(-136591927):
                // The two follow-up cases differ only in the configuration key passed to GetId
                // inside their helpers.
                ShowIntegratorFollowUp();
                break;
            case string key when key == ResourceStrings.acb(-136591932):
                ShowIntegratorFollowUp2();
                break;
            case string key when key == ResourceStrings.acb(-136591917):
                // Opens a single document of a fixed book; no parameters are read.
                ShowBookDocument();
                break;
            case string key when key == ResourceStrings.acb(-136592082):
                ImportForm importForm = new ImportForm();
                ShowForm(importForm);
                break;
            case string key when key == ResourceStrings.acb(-136592091):
                // An optional index 0 pre-fills the search text before the dialog opens.
                SearchForm searchForm = new SearchForm();
                if (m_ParameterList != null && m_ParameterList.Count > 0)
                {
                    searchForm.SetSearchText(m_ParameterList[0].ToString());
                }
                ShowForm(searchForm);
                break;
            case string key when key == ResourceStrings.acb(-136592080):
                ConfigurationForm configurationForm = new ConfigurationForm();
                ShowForm(configurationForm);
                break;
            case string key when key == ResourceStrings.acb(-136592113):
                if ((m_ParameterList != null) && (m_ParameterList.Count > 0))
                {
                    // Index 0 is a numeric record id; this case does not call LoadProject, so the
                    // current project is used.
                    ShowResultById(m_ParameterList[0].ToString(), InvoicesModule.AuditaNET);
                }
                break;
            case string key when key == ResourceStrings.acb(-136592097):
                if ((m_ParameterList != null) && (m_ParameterList.Count > 0))
                {
                    // Needs two entries: index 0 is the project id, parsed with int.Parse, and
                    // index 1 is the UUID to resolve.
                    LoadProject(int.Parse(m_ParameterList[0]));
                    ShowResultByUuid(m_ParameterList[1].ToString(), InvoicesModule.AuditaNET);
                }
                break;
            case string key when key == ResourceStrings.acb(-136592031):
                if ((m_ParameterList != null) && (m_ParameterList.Count > 0))
                {
                    // Same lookup by id, but against the Guardata module.
                    ShowResultById(m_ParameterList[0].ToString(), InvoicesModule.Guardata);
                }
                break;
            case string key when key == ResourceStrings.acb(-136592015):
                if ((m_ParameterList != null) && m_ParameterList.Count > 0)
                {
                    // Index 0 is a comma-separated id list passed unchanged to DownloadXmlSubset.
                    DownloadXmlSubset(m_ParameterList[0].ToString(), InvoicesModule.AuditaNET);
                }
                break;
            case string key when key == ResourceStrings.acb(-136592058):
                if ((m_ParameterList != null) && m_ParameterList.Count > 0)
                {
                    // Loads the project from index 0 before downloading the id list found at index
                    // 1.
                    LoadProject(int.Parse(m_ParameterList[0]));
                    DownloadXmlSubset(m_ParameterList[1].ToString(), InvoicesModule.AuditaNET);
                }
                break;
            case string key when key == ResourceStrings.acb(-136592215):
                if ((m_ParameterList != null) && m_ParameterList.Count > 0)
                {
                    DownloadXmlSubset(m_ParameterList[0].ToString(), InvoicesModule.Guardata);
                }
                break;
            case string key when key == ResourceStrings.acb(-136592194):
                if ((m_ParameterList != null) && m_ParameterList.Count > 0)
                {
                    // ViewPdfSubset takes the id list at index 0 and the direction list at index
                    // 1, so two entries are needed.
                    ViewPdfSubset(m_ParameterList[0].ToString(), InvoicesModule.AuditaNET, m_ParameterList[1].ToString());
                }
                break;
            case string key when key == ResourceStrings.acb(-136592242):
                if ((m_ParameterList != null) && m_ParameterList.Count > 0)
                {
                    // Three entries are used: 0 the project id, 1 the UUID list, 2 the direction
                    // list.
                    LoadProject(int.Parse(m_ParameterList[0]));
                    ViewPdfSubsetByUuid(m_ParameterList[1].ToString(), InvoicesModule.AuditaNET, m_ParameterList[2].ToString());
                }
                break;
            case string key when key == ResourceStrings.acb(-136592240):
                if ((m_ParameterList != null) && m_ParameterList.Count > 0)
                {
                    ViewPdfSubset(m_ParameterList[0].ToString(), InvoicesModule.Guardata, m_ParameterList[1].ToString());
                }
                break;
            case string key when key == ResourceStrings.acb(-136592160):
                if ((m_ParameterList != null) && m_ParameterList.Count > 0)
                {
                    // Download counterparts of the view cases: index 0 holds ids and index 1
                    // directions.
                    DownloadPdfSubset(m_ParameterList[0].ToString(), InvoicesModule.AuditaNET, m_ParameterList[1].ToString());
                }
                break;
            case string key when key == ResourceStrings.acb(-136592143):
                if ((m_ParameterList != null) && m_ParameterList.Count > 0)
                {
                    DownloadPdfSubset(m_ParameterList[0].ToString(), InvoicesModule.Guardata, m_ParameterList[1].ToString());
                }
                break;
            case string key when key == ResourceStrings.acb(-136592186):
                // Only null is checked here; ShowVerificationReport indexes entries 0 to 6 itself.
                if (m_ParameterList != null)
                {
                    ShowVerificationReport(m_ParameterList);
                }
                break;
            case string key when key == ResourceStrings.acb(-136592163):
                if (m_ParameterList != null)
                {
                    // Index 0 chooses the article type inside the helper.
                    ShowArticleTypeForm(m_ParameterList);
                }
                break;
            // Same handling as the options case, index 0 project id and index 1 summary flag, but
            // it opens DetailsForm.
            case string key when key == ResourceStrings.acb(-136592344):
                if (m_ParameterList != null && m_ParameterList.Count > 0)
                {
                    ProjectSysId = Convert.ToInt32(m_ParameterList[0].ToString());
                }
                if (m_ParameterList != null && m_ParameterList.Count > 1)
                {
                    if (m_ParameterList[1].ToString() == ResourceStrings.acb(-136591443))
                    {
                        IsSummaryMode = false;
                    }
                    if (m_ParameterList[1].ToString() == ResourceStrings.acb(-136591451))
                    {
                        IsSummaryMode = true;
                    }
                }
                LoadProject(ProjectSysId);
                DetailsForm detailsForm = new DetailsForm();
                detailsForm.SetSummaryMode(IsSummaryMode);
                ShowForm(detailsForm);
                break;
            // Same handling once more, opening ReportForm.
            case string key when key == ResourceStrings.acb(-136592345):
                if (m_ParameterList != null && m_ParameterList.Count > 0)
                {
                    ProjectSysId = Convert.ToInt32(m_ParameterList[0].ToString());
                }
                if (m_ParameterList != null && m_ParameterList.Count > 1)
                {
                    if (m_ParameterList[1].ToString() == ResourceStrings.acb(-136591443))
                    {
                        IsSummaryMode = false;
                    }
                    if (m_ParameterList[1].ToString() == ResourceStrings.acb(-136591451))
                    {
                        IsSummaryMode = true;
                    }
                }
                LoadProject(ProjectSysId);
                ReportForm reportForm = new ReportForm();
                reportForm.SetSummaryMode(IsSummaryMode);
                ShowForm(reportForm);
                break;
            // Totals variant of the verification cases; besides the usual layout its helper reads
            // indexes 7 and 8.
            case string key when key == ResourceStrings.acb(-136592334):
                if (m_ParameterList != null && m_ParameterList.Count > 0)
                {
                    if (m_ParameterList.Count > 4)
                    {
                        ProjectSysId = Convert.ToInt32(m_ParameterList[4].ToString());
                    }
                    LoadProject(ProjectSysId);
                    ShowVerificationMainFormTotals(m_ParameterList);
                }
                else
                {
                    throw new Exception(ResourceStrings.acb(-136591427));
                }
                break;
            // Plain verification form; its helper also reads an index 7 flag.
            case string key when key == ResourceStrings.acb(-136592375):
                if (m_ParameterList != null && m_ParameterList.Count > 0)
                {
                    if (m_ParameterList.Count > 4)
                    {
                        ProjectSysId = Convert.ToInt32(m_ParameterList[4].ToString());
                    }
                    LoadProject(ProjectSysId);
                    ShowVerificationForm(m_ParameterList);
                }
                else
                {
                    throw new Exception(ResourceStrings.acb(-136591427));
                }
                break;
            // Second verification form; its helper reads up to index 6 only.
            case string key when key == ResourceStrings.acb(-136592358):
                if (m_ParameterList != null && m_ParameterList.Count > 0)
                {
                    if (m_ParameterList.Count > 4)
                    {
                        ProjectSysId = Convert.ToInt32(m_ParameterList[4].ToString());
                    }
                    LoadProject(ProjectSysId);
                    ShowVerificationForm2(m_ParameterList);
                }
                else
                {
                    throw new Exception(ResourceStrings.acb(-136591427));
                }
                break;
            case string key when key == ResourceStrings.acb(-136592367):
                // The filter dialogs open without loading a project or reading parameters.
                GridFilterDialog gridFilterDialog = new GridFilterDialog();
                gridFilterDialog.ShowDialog();
                break;
            case string key when key == ResourceStrings.acb(-136592276):
                FirstFilterForm firstFilterForm = new FirstFilterForm();
                firstFilterForm.ShowDialog();
                break;
            case string key when key == ResourceStrings.acb(-136592261):
                // No null or project handling here; ShowVerificationMainForm2 checks for null
                // itself and needs five entries.
                ShowVerificationMainForm2(m_ParameterList);
                break;
            case string key when key == ResourceStrings.acb(-136592266):
                BlackListSendsForm sendsForm = new BlackListSendsForm();
                ShowForm(sendsForm);
                break;
            case string key when key == ResourceStrings.acb(-136592307):
                // Runs a fixed option through CLS_Execute with three constant resource strings;
                // nothing from the parameter list is used.
                BlackListsNETCore.CLS_Execute execute = new BlackListsNETCore.CLS_Execute();
                execute.ExecuteOption(ResourceStrings.acb(-136591569), ResourceStrings.acb(-136591590), ResourceStrings.acb(-136591513));
                break;
            case string key when key == ResourceStrings.acb(-136592293):
                // Any failure, including the already wrapped messages from RunSetup, gets the
                // -136591713 prefix, so the caller sees nested prefixes.
                try
                {
                    // This case reads ParameterList; index 0, when present, is the project id
                    // loaded before the setup runs.
                    if (ParameterList != null && ParameterList.Count > 0)
                    {
                        ProjectSysId = Convert.ToInt32(ParameterList[0].ToString());
                    }
                    LoadProject(ProjectSysId);
                    RunSetup();
                }
                catch (Exception ex)
                {
                    throw new Exception(ResourceStrings.acb(-136591713) + ex.Message);
                }
                break;
            case string key when key == ResourceStrings.acb(-136592298):
                // Article verification keeps the project id at index 2, read only when at least
                // three entries exist.
                if (m_ParameterList != null && m_ParameterList.Count > 2)
                {
                    ProjectSysId = Convert.ToInt32(m_ParameterList[2].ToString());
                }
                LoadProject(ProjectSysId);
                // Called even when m_ParameterList is null; the helper then shows the -136592903
                // message instead of the form.
                ShowArticleVerificationForm(m_ParameterList);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Shows the form with ShowDialog, so each caller waits until the user closes it.
    /// </summary>
    private void ShowForm(Form form)
    {
        form.ShowDialog();
    }
    /// <summary>
    /// Runs the book structure only after a Yes answer. The progress window is shown non-modally
    /// and bound to the checker's ProgressTable while ExecuteAssemblyBookStructure runs on the
    /// calling thread; the window closes before the completion message, and the using block
    /// disposes it even if the run throws.
    /// </summary>
    public void ConfirmAndRunBookStructure()
    {
        if (MessageBox.Show(ResourceStrings.acb(-136591639), ResourceStrings.acb(-136591834),
            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
        {
            CHKBlackListsNET chkBlackListsNet = new CHKBlackListsNET();
            using (xFrmProgress frmProgress = new xFrmProgress(chkBlackListsNet.ProgressTable))
            {
                frmProgress.Show();
                chkBlackListsNet.ExecuteAssemblyBookStructure();
                frmProgress.Close();
                MessageBox.Show(ResourceStrings.acb(-136591862), ResourceStrings.acb(-136591747), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
    private void ShowVerificationForm3(List<string> cParameterList)
    {
        ArticleType articleType = ArticleType.Articulo69;
        InvoicesModule invoicesModule = InvoicesModule.Ninguno;
        VerificationType verificationType = VerificationType.Local;
        OriginType originType = OriginType.Todos;
        SaveInvoiceTotals saveInvoiceTotals = SaveInvoiceTotals.NoGuardar;
        bool showMatches = false;
        if (cParameterList != null)
        {
            string msg = string.Empty;
            VerificationForm win = new VerificationForm();
            // The two checks are separate ifs; a value matching neither keeps Local and leaves msg
            // empty, so the title gets no verification suffix.
            if (cParameterList[0].ToString() == ResourceStrings.acb(-136591443))
            {
                verificationType = VerificationType.WebService;
                msg = ResourceStrings.acb(-136591805);
            }
            if (cParameterList[0].ToString() == ResourceStrings.acb(-136591451))
            {
                verificationType = VerificationType.Local;
                msg = ResourceStrings.acb(-136591791);
            }
            // The title is set only here, so if index 1 matches neither value the form keeps its
            // own caption. Example: the -136591443 value at 0 and the -136591451 value at 1 give
            // WebService, Articulo69B and a title made of the -136593010 prefix plus the
            // -136591805 text.
            if (cParameterList.Count > 1)
            {
                if (cParameterList[1].ToString() == ResourceStrings.acb(-136591443))
                {
                    articleType = ArticleType.Articulo69;
                    win.Text = ResourceStrings.acb(-136592979) + msg;
                }
                if (cParameterList[1].ToString() == ResourceStrings.acb(-136591451))
                {
                    articleType = ArticleType.Articulo69B;
                    win.Text = ResourceStrings.acb(-136593010) + msg;
                }
            }
            if (cParameterList.Count > 2 && cParameterList[2] != null)
            {
                if (cParameterList[2].ToString() == ResourceStrings.acb(-136591443))
                {
                    originType = OriginType.Todos;
                }
                else if (cParameterList[2].ToString() == ResourceStrings.acb(-136591451))
                {
                    originType = OriginType.Proveedores;
                }
                else if (cParameterList[2].ToString() == ResourceStrings.acb(-136592919))
                {
                    originType = OriginType.Clientes;
                }
            }
            // Auto-send is true only for the -136591451 value; any other text, the -136591443
            // value included, gives false.
            if (cParameterList.Count > 3)
            {
                showMatches = cParameterList[3].ToString() == ResourceStrings.acb(-136591451);
            }
            // Save totals is two-way: only the -136591443 value gives NoGuardar, and any other
            // text, even an empty string, gives Guardar. Index 4 is skipped because the caller
            // already used it as the project id.
            if (cParameterList.Count > 5)
            {
                if (cParameterList[5].ToString() == ResourceStrings.acb(-136591443))
                {
                    saveInvoiceTotals = SaveInvoiceTotals.NoGuardar;
                }
                else
                {
                    saveInvoiceTotals = SaveInvoiceTotals.Guardar;
                }
            }
            // An unmatched module value keeps Ninguno.
            if (cParameterList.Count > 6)
            {
                if (cParameterList[6].ToString() == ResourceStrings.acb(-136591443))
                {
                    invoicesModule = InvoicesModule.Guardata;
                }
                else if (cParameterList[6].ToString() == ResourceStrings.acb(-136591451))
                {
                    invoicesModule = InvoicesModule.AuditaNET;
                }
                else if (cParameterList[6].ToString() == ResourceStrings.acb(-136592919))
                {
                    invoicesModule = InvoicesModule.Ambos;
                }
                else if (cParameterList[6].ToString() == ResourceStrings.acb(-136592927))
                {
                    invoicesModule = InvoicesModule.Ninguno;
                }
            }
            // Settings reach the form only after every flag has been parsed, and the form is then
            // shown modally.
            win.SetVerificationType(verificationType);
            win.SetArticleType(articleType);
            win.SetOriginType(originType);
            win.SetAutoSend(showMatches);
            win.SetSaveInvoiceTotals(saveInvoiceTotals);
            win.SetInvoicesModule(invoicesModule);
            ShowForm(win);
        }
        else
        {
            // Reached only when the list is null.
            MessageBox.Show(ResourceStrings.acb(-136592903),
                ResourceStrings.acb(-136591747), MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }
    }
    /// <summary>
    /// Same parsing and defaults as ShowVerificationForm3; the form is also switched to Individual
    /// before it is shown.
    /// </summary>
    private void ShowVerificationForm3Individual(List<string> cParameterList)
    {
        ArticleType articleType = ArticleType.Articulo69;
        InvoicesModule invoicesModule = InvoicesModule.Ninguno;
        VerificationType verificationType = VerificationType.Local;
        OriginType originType = OriginType.Todos;
        SaveInvoiceTotals saveInvoiceTotals = SaveInvoiceTotals.NoGuardar;
        bool showMatches = false;
        if (cParameterList != null)
        {
            string msg = string.Empty;
            VerificationForm win = new VerificationForm();
            if (cParameterList[0].ToString() == ResourceStrings.acb(-136591443))
            {
                verificationType = VerificationType.WebService;
                msg = ResourceStrings.acb(-136591805);
            }
            if (cParameterList[0].ToString() == ResourceStrings.acb(-136591451))
            {
                verificationType = VerificationType.Local;
                msg = ResourceStrings.acb(-136591791);
            }
            if (cParameterList.Count > 1)
            {
                if (cParameterList[1].ToString() == ResourceStrings.acb(-136591443))
                {
                    articleType = ArticleType.Articulo69;
                    win.Text = ResourceStrings.acb(-136592979) + msg;
                }
                if (cParameterList[1].ToString() == ResourceStrings.acb(-136591451))
                {
                    articleType = ArticleType.Articulo69B;
                    win.Text = ResourceStrings.acb(-136593010) + msg;
                }
            }
            if (cParameterList.Count > 2 && cParameterList[2] != null)
            {
                if (cParameterList[2].ToString() == ResourceStrings.acb(-136591443))
                {
                    originType = OriginType.Todos;
                }
                else if (cParameterList[2].ToString() == ResourceStrings.acb(-136591451))
                {
                    originType = OriginType.Proveedores;
                }
                else if (cParameterList[2].ToString() == ResourceStrings.acb(-136592919))
                {
                    originType = OriginType.Clientes;
                }
            }
            if (cParameterList.Count > 3)
            {
                showMatches = cParameterList[3].ToString() == ResourceStrings.acb(-136591451);
            }
            // Index 5 follows the same two-way rule: only -136591443 keeps NoGuardar.
            if (cParameterList.Count > 5)
            {
                if (cParameterList[5].ToString() == ResourceStrings.acb(-136591443))
                {
                    saveInvoiceTotals = SaveInvoiceTotals.NoGuardar;
                }
                else
                {
                    saveInvoiceTotals = SaveInvoiceTotals.Guardar;
                }
            }
            // Module rule matches the general variant: four recognised values, anything else keeps
            // Ninguno.
            if (cParameterList.Count > 6)
            {
                if (cParameterList[6].ToString() == ResourceStrings.acb(-136591443))
                {
                    invoicesModule = InvoicesModule.Guardata;
                }
                else if (cParameterList[6].ToString() == ResourceStrings.acb(-136591451))
                {
                    invoicesModule = InvoicesModule.AuditaNET;
                }
                else if (cParameterList[6].ToString() == ResourceStrings.acb(-136592919))
                {
                    invoicesModule = InvoicesModule.Ambos;
                }
                else if (cParameterList[6].ToString() == ResourceStrings.acb(-136592927))
                {
                    invoicesModule = InvoicesModule.Ninguno;
                }
            }
            win.SetVerificationType(verificationType);
            win.SetArticleType(articleType);
            win.SetOriginType(originType);
            win.SetAutoSend(showMatches);
            win.SetSaveInvoiceTotals(saveInvoiceTotals);
            win.SetInvoicesModule(invoicesModule);
            // This call is what separates the individual option from ShowVerificationForm3.
            win.SetGeneralOrIndividual(GeneralOrIndividual.Individual);
            ShowForm(win);
        }
        else
        {
            MessageBox.Show(ResourceStrings.acb(-136592903),
                ResourceStrings.acb(-136591747), MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }
    }
    /// <summary>
    /// Runs the setup script first and then the project assignment step; if the script fails the
    /// assignments are not attempted. Any failure is rethrown with the -136593120 prefix and
    /// -136593146 suffix around the inner message, which already carries the inner method's own
    /// prefix.
    /// </summary>
    private void RunSetup()
    {
        try
        {
            ExecuteSetupScript();
            UpdateProjectAssignments();
        }
        catch (Exception ex)
        {
            throw new Exception(ResourceStrings.acb(-136593120) + ex.Message
                + ResourceStrings.acb(-136593146));
        }
    }

    /// <summary>
    /// Builds one SQL batch covering several projects and runs it on the system database of the
    /// project that was active on entry. The project list comes from an XML file; for each matching
    /// row LoadProject switches CONFIG, so CONFIG.DbSystem names that row's database when its
    /// fragment is appended.
    /// </summary>
    private void UpdateProjectAssignments()
    {
        try
        {
            // queryDebitos collects fragments across all tables and rows; if it is still empty
            // after the loops, nothing is executed.
            string queryDebitos = string.Empty;
            DataSet res = new DataSet(ResourceStrings.acb(-136593122));
            queryDebitos = string.Empty;
            CLS_CompaniaBAL empresaBAL = new CLS_CompaniaBAL();
            empresaBAL.GetCompaniaInfo();
            // Resolved against Environment.CurrentDirectory, so the result depends on the process
            // working directory rather than the executable folder.
            string fileName = System.IO.Path.Combine(Environment.CurrentDirectory, ResourceStrings.acb(-136593042));
            // A missing file leaves the DataSet without tables, so both loops are skipped.
            if (File.Exists(fileName))
            {
                res.ReadXml(fileName);
            }
            foreach (DataTable result in res.Tables)
            {
                // Rows are picked with the -136593074 filter expression through DataTable.Select.
                DataRow[] rows = result.Select(ResourceStrings.acb(-136593074));
                // The active ProjectCode is captured before the rows are visited, because each
                // LoadProject inside the loop overwrites CONFIG.
                string projectName = CONFIG.ProjectCode;
                // affect is the fixed text that opens every fragment.
                string affect = ResourceStrings.acb(-136593068);
                foreach (DataRow row in rows)
                {
                    // Each row's id column is parsed with int.Parse; an empty or non-numeric cell
                    // throws and abandons the whole batch before anything runs.
                    int plId = int.Parse(row[ResourceStrings.acb(-136593213)].ToString());
                    LoadProject(plId);
                    // The first fragment stands alone and ends with -136593363; later ones are
                    // preceded by the -136593391 separator line and end with -136593309. Example:
                    // rows for projects 3 and 5 give fragment for the database of 3, separator,
                    // fragment for the database of 5.
                    if (string.IsNullOrEmpty(queryDebitos))
                    {
                        queryDebitos = affect + ResourceStrings.acb(-136593197) + CONFIG.DbSystem + ResourceStrings.acb(-136593363) + Environment.NewLine;
                    }
                    else
                    {
                        queryDebitos = queryDebitos + ResourceStrings.acb(-136593391) + Environment.NewLine;
                        queryDebitos = queryDebitos + affect + ResourceStrings.acb(-136593197) + CONFIG.DbSystem +
                            ResourceStrings.acb(-136593309) + Environment.NewLine;
                    }
                }
                // Restores the project active before this table's rows; without it the batch below
                // would run against the last project visited. int.Parse throws if ProjectCode is
                // not numeric.
                LoadProject(int.Parse(projectName));
            }
            // Runs only when at least one row matched. The batch is a fixed header, the fragments,
            // a closing string, a newline, the -136593146 string and queryPass, sent over
            // CONFIG.SystemConnectionString with 999 as the extra argument.
            if (!string.IsNullOrEmpty(queryDebitos))
            {
                // queryPass is assembled from four fixed strings, each followed by a newline.
                string queryPass = ResourceStrings.acb(-136593324) + Environment.NewLine;
                queryPass = queryPass + ResourceStrings.acb(-136592527) + Environment.NewLine;
                queryPass = queryPass + ResourceStrings.acb(-136592732) + Environment.NewLine;
                queryPass = queryPass + ResourceStrings.acb(-136592658) + Environment.NewLine;
                SqlHelper.ExecuteNonQuery(ResourceStrings.acb(-136592691)
                    + queryDebitos + ResourceStrings.acb(-136592839)
                    + Environment.NewLine + ResourceStrings.acb(-136593146) + queryPass, CONFIG.SystemConnectionString, 999);
            }
        }
        catch (Exception ex)
        {
            throw new Exception(ResourceStrings.acb(-136592844) + ex.Message
            + ResourceStrings.acb(-136593146));
        }
    }
    /// <summary>
    /// Sends four fixed script lines joined by newlines as one batch to
    /// CONFIG.SystemConnectionString, so it depends on LoadProject having set that string; failures
    /// are rethrown with the -136589841 prefix.
    /// </summary>
    public void ExecuteSetupScript()
    {
        try
        {
            SqlHelper.ExecuteNonQuery(ResourceStrings.acb(-136592790) + Environment.NewLine +
                ResourceStrings.acb(-136589914) + Environment.NewLine +
                ResourceStrings.acb(-136589901) + Environment.NewLine +
                ResourceStrings.acb(-136589935), CONFIG.SystemConnectionString);
        }
        catch (Exception ex)
        {
            throw new Exception(ResourceStrings.acb(-136589841) + ex.Message);
        }
    }
    /// <summary>
    /// Same flag layout and defaults as ShowVerificationForm3, applied to VerificationMainForm; no
    /// individual, total or origin-verification option is set.
    /// </summary>
    private void ShowVerificationMainForm(List<string> lstParameters)
    {
        ArticleType articleType = ArticleType.Articulo69;
        VerificationType verificationType = VerificationType.Local;
        OriginType originType = OriginType.Todos;
        SaveInvoiceTotals saveInvoiceTotals = SaveInvoiceTotals.NoGuardar;
        InvoicesModule invoicesModule = InvoicesModule.Ninguno;
        bool blanEmisiRece = false;
        if (lstParameters != null)
        {
            string strTit = string.Empty;
            VerificationMainForm form = new VerificationMainForm();
            if (lstParameters[0].ToString() == ResourceStrings.acb(-136591443))
            {
                verificationType = VerificationType.WebService;
                strTit = ResourceStrings.acb(-136591805);
            }
            if (lstParameters[0].ToString() == ResourceStrings.acb(-136591451))
            {
                verificationType = VerificationType.Local;
                strTit = ResourceStrings.acb(-136591791);
            }
            if (lstParameters.Count > 1)
            {
                if (lstParameters[1].ToString() == ResourceStrings.acb(-136591443))
                {
                    articleType = ArticleType.Articulo69;
                    form.Text = ResourceStrings.acb(-136592979) + strTit;
                }
                if (lstParameters[1].ToString() == ResourceStrings.acb(-136591451))
                {
                    articleType = ArticleType.Articulo69B;
                    form.Text = ResourceStrings.acb(-136593010) + strTit;
                }
            }
            if (lstParameters.Count > 2 && lstParameters[2] != null)
            {
                if (lstParameters[2].ToString() == ResourceStrings.acb(-136591443))
                {
                    originType = OriginType.Todos;
                }
                else if (lstParameters[2].ToString() == ResourceStrings.acb(-136591451))
                {
                    originType = OriginType.Proveedores;
                }
                else if (lstParameters[2].ToString() == ResourceStrings.acb(-136592919))
                {
                    originType = OriginType.Clientes;
                }
            }
            if (lstParameters.Count > 3)
            {
                // blanEmisiRece follows the auto-send rule: true only for the -136591451 value.
                blanEmisiRece = lstParameters[3].ToString() == ResourceStrings.acb(-136591451);
            }
            // Index 5: only the -136591443 value keeps NoGuardar, anything else gives Guardar.
            if (lstParameters.Count > 5)
            {
                if (lstParameters[5].ToString() == ResourceStrings.acb(-136591443))
                {
                    saveInvoiceTotals = SaveInvoiceTotals.NoGuardar;
                }
                else
                {
                    saveInvoiceTotals = SaveInvoiceTotals.Guardar;
                }
            }
            if (lstParameters.Count > 6)
            {
                if (lstParameters[6].ToString() == ResourceStrings.acb(-136591443))
                {
                    invoicesModule = InvoicesModule.Guardata;
                }
                else if (lstParameters[6].ToString() == ResourceStrings.acb(-136591451))
                {
                    invoicesModule = InvoicesModule.AuditaNET;
                }
                else if (lstParameters[6].ToString() == ResourceStrings.acb(-136592919))
                {
                    invoicesModule = InvoicesModule.Ambos;
                }
                else if (lstParameters[6].ToString() == ResourceStrings.acb(-136592927))
                {
                    invoicesModule = InvoicesModule.Ninguno;
                }
            }
            // SetSaveInvoice and SetInvoiceModule are this form's names for the save-totals and
            // module settings.
            form.SetVerificationType(verificationType);
            form.SetArticleType(articleType);
            form.SetOriginType(originType);
            form.SetAutoSend(blanEmisiRece);
            form.SetSaveInvoice(saveInvoiceTotals);
            form.SetInvoiceModule(invoicesModule);
            ShowForm(form);
        }
        else
        {
            MessageBox.Show(ResourceStrings.acb(-136592903),
                ResourceStrings.acb(-136591747), MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }
    }
    private void ShowArticleVerificationForm(List<string> lstParameters)
    {
        ArticleType articleType = ArticleType.Articulo69;
        OriginType originType = OriginType.Todos;
        bool bl = false;
        if (lstParameters != null)
        {
            // str stays empty, so the title is only the article prefix.
            string str = string.Empty;
            ArticleVerificationForm2 form = new ArticleVerificationForm2();
            if (lstParameters.Count > 0)
            {
                if (lstParameters[0].ToString() == ResourceStrings.acb(-136591443))
                {
                    articleType = ArticleType.Articulo69;
                    form.Text = ResourceStrings.acb(-136592979) + str;
                }
                if (lstParameters[0].ToString() == ResourceStrings.acb(-136591451))
                {
                    articleType = ArticleType.Articulo69B;
                    form.Text = ResourceStrings.acb(-136593010) + str;
                }
            }
            if (lstParameters.Count > 1)
            {
                // Automatic is true only for the -136591451 value.
                bl = lstParameters[1].ToString() == ResourceStrings.acb(-136591451);
            }
            if (lstParameters.Count > 3 && lstParameters[3] != null)
            {
                if (lstParameters[3].ToString() == ResourceStrings.acb(-136591443))
                {
                    originType = OriginType.Todos;
                }
                else if (lstParameters[3].ToString() == ResourceStrings.acb(-136591451))
                {
                    originType = OriginType.Proveedores;
                }
                else if (lstParameters[3].ToString() == ResourceStrings.acb(-136592919))
                {
                    originType = OriginType.Clientes;
                }
            }
            form.SetArticleType(articleType);
            form.SetAutomatic(bl);
            form.SetOriginType(originType);
            ShowForm(form);
        }
        else
        {
            MessageBox.Show(ResourceStrings.acb(-136592903),
                ResourceStrings.acb(-136591747), MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }
    }
    /// <summary>
    /// Looks up the integrator configuration id for a fixed key and opens the follow-up window with
    /// it. An id of 0 or less throws inside the try, so the same catch rewraps it: the caller
    /// receives the -136590070 template formatted with the -136589865 message.
    /// </summary>
    private void ShowIntegratorFollowUp()
    {
        CLS_IntegradorConfigBAL invoicesConfigBL = new CLS_IntegradorConfigBAL();
        try
        {
            int conf_id = invoicesConfigBL.GetId(ResourceStrings.acb(-136589878));
            if (conf_id > 0)
            {
                // The id is set on the embedded control before the dialog opens, and the using
                // block disposes the window after ShowDialog returns.
                using (xEBC860010 win = new xEBC860010())
                {
                    win.CtrL_SeguimientoEmpresas1.idConfigIntegrador = conf_id;
                    win.ShowDialog();
                }
            }
            else
            {
                throw new Exception(ResourceStrings.acb(-136589865));
            }
        }
        catch (Exception ex)
        {
            throw new Exception(string.Format(ResourceStrings.acb(-136590070)
                , ex.Message));
        }
    }
    /// <summary>
    /// Identical to ShowIntegratorFollowUp except for the key passed to GetId.
    /// </summary>
    private void ShowIntegratorFollowUp2()
    {
        CLS_IntegradorConfigBAL invoicesConfigBL = new CLS_IntegradorConfigBAL();
        try
        {
            int conf_id = invoicesConfigBL.GetId(ResourceStrings.acb(-136590063));
            if (conf_id > 0)
            {
                using (xEBC860010 win = new xEBC860010())
                {
                    win.CtrL_SeguimientoEmpresas1.idConfigIntegrador = conf_id;
                    win.ShowDialog();
                }
            }
            else
            {
                throw new Exception(ResourceStrings.acb(-136589865));
            }
        }
        catch (Exception ex)
        {
            throw new Exception(string.Format(ResourceStrings.acb(-136590070)
                , ex.Message));
        }
    }
    /// <summary>
    /// Fetches a book by a fixed code and opens the document viewer limited to one document, one
    /// below the book's ActualFolio; e.g. ActualFolio 15 opens document 14.
    /// </summary>
    private void ShowBookDocument()
    {
        CLS_BookInfo book = new CLS_BookInfo();
        LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer.CLS_Book bBL = new LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer.CLS_Book();
        string codLibro = ResourceStrings.acb(-136589953);
        book = bBL.GetBook(codLibro);
        using (xEBC110014 win = new xEBC110014())
        {
            win.OnlyOneDocument = true;
            win.BookId = book.Id;
            win.DocumentNumber = book.ActualFolio - 1;
            win.ShowDialog();
        }
    }
    /// <summary>
    /// Treats _uuid as a numeric id unless it contains the -136590009 marker, in which case a
    /// message box replaces the result form. Convert.ToInt32 throws on other non-numeric text; "42"
    /// loads result 42 for the given module.
    /// </summary>
    private void ShowResultById(string _uuid, InvoicesModule cfdDirection)
    {
        if (_uuid.Contains(ResourceStrings.acb(-136590009)) == false)
        {
            ResultForm frmIdTran = new ResultForm();
            ComprobantesBAL comprobanteBL = new ComprobantesBAL();
            CLS_ResultInfo cfdRet = new CLS_ResultInfo();
            cfdRet = comprobanteBL.GetResult(Convert.ToInt32(_uuid), cfdDirection);
            frmIdTran.SetResult(cfdRet);
            frmIdTran.ShowDialog();
        }
        else
        {
            MessageBox.Show(ResourceStrings.acb(-136589985),
                                 ResourceStrings.acb(-136590181), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
    /// <summary>
    /// Resolves the UUID to an id through GetIDByUUID and then follows the ShowResultById path; the
    /// marker check runs on the returned id, so the lookup result decides which branch runs.
    /// </summary>
    private void ShowResultByUuid(string uuid, InvoicesModule cfdDirection)
    {
        ComprobantesBAL comprobanteBL = new ComprobantesBAL();
        string id = comprobanteBL.GetIDByUUID(uuid, cfdDirection);
        if (id.Contains(ResourceStrings.acb(-136590009)) == false)
        {
            ResultForm frmIdTran = new ResultForm();
            CLS_ResultInfo cfdRet = new CLS_ResultInfo();
            cfdRet = comprobanteBL.GetResult(Convert.ToInt32(id), cfdDirection);
            frmIdTran.SetResult(cfdRet);
            frmIdTran.ShowDialog();
        }
        else
        {
            MessageBox.Show(ResourceStrings.acb(-136589985),
                                 ResourceStrings.acb(-136590181), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
    /// <summary>
    /// Asks before downloading; a No answer shows the -136590330 message. The id list needs at
    /// least one non-empty comma-separated entry: ",," counts as empty and stops with a message,
    /// while "4,,9" passes.
    /// </summary>
    private void DownloadXmlSubset(string ids, InvoicesModule cfdDirection)
    {
        if (MessageBox.Show(ResourceStrings.acb(-136590187), string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
        {
            string folder = string.Empty;
            ComprobantesBAL comprobanteBL = new ComprobantesBAL();
            // Empty entries are dropped only for this check; the original ids string goes to
            // DownloadXMLSubSet unchanged.
            if (ids.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Length == 0)
            {
                MessageBox.Show(ResourceStrings.acb(-136590140), string.Empty, MessageBoxButtons.OK);
                return;
            }
            // The save dialog only picks a folder: a default file name is preset, and only the
            // directory of the chosen path is kept.
            SaveFileDialog saveDialog = new SaveFileDialog();
            saveDialog.FileName = ResourceStrings.acb(-136590282);
            if (saveDialog.ShowDialog() == DialogResult.OK)
            {
                folder = Path.GetDirectoryName(saveDialog.FileName);
            }
            // Cancelling the dialog leaves folder empty, so nothing is downloaded and no message
            // appears.
            if (!string.IsNullOrEmpty(folder))
            {
                comprobanteBL.DownloadXMLSubSet(ids, cfdDirection, folder);
            }
        }
        else
        {
            MessageBox.Show(ResourceStrings.acb(-136590330), string.Empty, MessageBoxButtons.OK);
        }
    }
    /// <summary>
    /// Directions are split without dropping empty entries, so element 0 always exists. Only that
    /// first entry decides Recibidas or Emitidas for the whole batch, and any value other than the
    /// marker means Emitidas.
    /// </summary>
    private void ViewPdfSubset(string ids, InvoicesModule cfdDirection, string directions)
    {
        char separator = ',';
        // As in the download methods, empty entries are removed only for the emptiness check;
        // "5,,7" counts two ids, yet the original string is what VisualizarPDFSubSet receives.
        string[] idList = ids.Split(new char[] { separator }, StringSplitOptions.RemoveEmptyEntries);
        string[] directionList = directions.Split(new char[] { separator });
        if (idList.Length == 0)
        {
            MessageBox.Show(ResourceStrings.acb(-136590214), string.Empty, MessageBoxButtons.OK);
            return;
        }
        // Unlike the download methods there is no confirmation or folder prompt; the subset goes
        // straight to the viewer.
        ComprobantesBAL comprobanteBL = new ComprobantesBAL();
        comprobanteBL.VisualizarPDFSubSet(ids, cfdDirection,
            directionList[0] == ResourceStrings.acb(-136590252) ? eCFDDirection.Recibidas : eCFDDirection.Emitidas);
    }
    /// <summary>
    /// Resolves the UUID list to ids first; the emptiness check and the rest of the flow then apply
    /// to the returned id string, not to the UUIDs passed in.
    /// </summary>
    private void ViewPdfSubsetByUuid(string uuids, InvoicesModule cfdDirection, string directions)
    {
        ComprobantesBAL comprobanteBL = new ComprobantesBAL();
        string ids = comprobanteBL.GetIDByUUID(uuids, cfdDirection);
        char separator = ',';
        string[] idList = ids.Split(new char[] { separator }, StringSplitOptions.RemoveEmptyEntries);
        string[] directionList = directions.Split(new char[] { separator });
        if (idList.Length == 0)
        {
            MessageBox.Show(ResourceStrings.acb(-136590214), string.Empty, MessageBoxButtons.OK);
            return;
        }
        comprobanteBL.VisualizarPDFSubSet(ids, cfdDirection,
            directionList[0] == ResourceStrings.acb(-136590252) ? eCFDDirection.Recibidas : eCFDDirection.Emitidas);
    }
    /// <summary>
    /// Same flow as DownloadXmlSubset. The first direction entry decides Recibidas or Emitidas for
    /// every file.
    /// </summary>
    private void DownloadPdfSubset(string ids, InvoicesModule cfdDirection, string directions)
    {
        // A No answer shows the -136589370 message instead.
        if (MessageBox.Show(ResourceStrings.acb(-136589382), string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
        {
            string folder = string.Empty;
            ComprobantesBAL comprobanteBL = new ComprobantesBAL();
            char separator = ',';
            string[] idList = ids.Split(new char[] { separator }, StringSplitOptions.RemoveEmptyEntries);
            // Directions keep empty entries, so element 0 exists even for an empty string.
            string[] directionList = directions.Split(new char[] { separator });
            if (idList.Length == 0)
            {
                MessageBox.Show(ResourceStrings.acb(-136589419), string.Empty, MessageBoxButtons.OK);
                return;
            }
            // As in DownloadXmlSubset, only the directory part of the chosen path is used.
            SaveFileDialog saveDialog = new SaveFileDialog();
            saveDialog.FileName = ResourceStrings.acb(-136590282);
            if (saveDialog.ShowDialog() == DialogResult.OK)
            {
                folder = Path.GetDirectoryName(saveDialog.FileName);
            }
            // A cancelled dialog skips the download without a message.
            if (!string.IsNullOrEmpty(folder))
            {
                comprobanteBL.DownloadPDFSubSet(ids, cfdDirection, folder,
                    directionList[0] == ResourceStrings.acb(-136590252) ? eCFDDirection.Recibidas : eCFDDirection.Emitidas);
            }
        }
        else
        {
            MessageBox.Show(ResourceStrings.acb(-136589370), string.Empty, MessageBoxButtons.OK);
        }
    }
    /// <summary>
    /// Reads parameters 0 to 6 without Count checks: 0 article type, 1 concentrated, 2 total
    /// invoices, 3 invoice module, 4 send mail, 5 delete file, 6 origin. Only the -136591443 value
    /// picks the first option of each pair, and any other text picks the second, e.g. an empty
    /// string at 4 gives SendMail.Enviar.
    /// </summary>
    private void ShowVerificationReport(List<string> lstParameters)
    {
        if (lstParameters != null)
        {
            VerificationReportForm form = new VerificationReportForm();
            CLS_VerificationLNBL verificationBL = new CLS_VerificationLNBL(string.Empty);
            ArticleType articleType = ArticleType.Articulo69;
            ConcentratedReport concentrated = ConcentratedReport.SinDetalles;
            InvoicesModule invoicesModule = InvoicesModule.Guardata;
            SendMail sendMail = SendMail.NoEnviar;
            DeleteFile deleteFile = DeleteFile.NoELiminar;
            OriginType originType = OriginType.Todos;
            TotalInvoices totalInvoices = TotalInvoices.SinTotalFacturacion;
            // Index 0: only the -136591443 value gives Articulo69, any other text Articulo69B.
            if (lstParameters[0].ToString() == ResourceStrings.acb(-136591443))
            {
                articleType = ArticleType.Articulo69;
            }
            else
            {
                articleType = ArticleType.Articulo69B;
            }
            if (lstParameters[1].ToString() == ResourceStrings.acb(-136591443))
            {
                concentrated = ConcentratedReport.SinDetalles;
            }
            else
            {
                concentrated = ConcentratedReport.ConDetalles;
            }
            if (lstParameters[2].ToString() == ResourceStrings.acb(-136591443))
            {
                totalInvoices = TotalInvoices.SinTotalFacturacion;
            }
            else
            {
                totalInvoices = TotalInvoices.ConTotalFacturacion;
            }
            // Guardata for -136591443, AuditaNET for -136591451, and Ambos for
            // anything else.
            if (lstParameters[3].ToString() == ResourceStrings.acb(-136591443))
            {
                invoicesModule = InvoicesModule.Guardata;
            }
            else if (lstParameters[3].ToString() == ResourceStrings.acb(-136591451))
            {
                invoicesModule = InvoicesModule.AuditaNET;
            }
            else
            {
                invoicesModule = InvoicesModule.Ambos;
            }
            if (lstParameters[4].ToString() == ResourceStrings.acb(-136591443))
            {
                sendMail = SendMail.NoEnviar;
            }
            else
            {
                sendMail = SendMail.Enviar;
            }
            if (lstParameters[5].ToString() == ResourceStrings.acb(-136591443))
            {
                deleteFile = DeleteFile.NoELiminar;
            }
            else
            {
                deleteFile = DeleteFile.Eliminar;
            }
            // Unlike the other entries, an unmatched origin keeps Todos.
            if (lstParameters[6].ToString() == ResourceStrings.acb(-136591443))
            {
                originType = OriginType.Todos;
            }
            else if (lstParameters[6].ToString() == ResourceStrings.acb(-136591451))
            {
                originType = OriginType.Proveedores;
            }
            else if (lstParameters[6].ToString() == ResourceStrings.acb(-136592919))
            {
                originType = OriginType.Clientes;
            }
            // The same SetOption name receives each enum value in turn.
            form.SetOption(articleType);
            form.SetOption(concentrated);
            form.SetOption(invoicesModule);
            form.SetOption(deleteFile);
            form.SetOption(sendMail);
            form.SetOption(originType);
            form.SetOption(totalInvoices);
            // The title depends only on the parsed article type, not on the other options.
            if (articleType == ArticleType.Articulo69)
            {
                form.Text = ResourceStrings.acb(-136589510);
            }
            else
            {
                form.Text = ResourceStrings.acb(-136589463);
            }
            ShowForm(form);
        }
        else
        {
            MessageBox.Show(ResourceStrings.acb(-136592903),
                 ResourceStrings.acb(-136591747), MessageBoxButtons.OK,
                 MessageBoxIcon.Information);
        }
    }
    /// <summary>
    /// Sets article type and title from index 0; a value matching neither flag leaves both unset
    /// and the form still opens. Index 0 is read without a Count check.
    /// </summary>
    private void ShowArticleTypeForm(List<string> lstParameters)
    {
        if (lstParameters != null)
        {
            ArticleTypeForm form = new ArticleTypeForm();
            if (lstParameters[0].ToString() == ResourceStrings.acb(-136591443))
            {
                form.SetArticleType(ArticleType.Articulo69);
                form.Text = ResourceStrings.acb(-136589475);
            }
            if (lstParameters[0].ToString() == ResourceStrings.acb(-136591451))
            {
                form.SetArticleType(ArticleType.Articulo69B);
                form.Text = ResourceStrings.acb(-136589689);
            }
            ShowForm(form);
        }
        else
        {
            MessageBox.Show(ResourceStrings.acb(-136592903),
                 ResourceStrings.acb(-136591747), MessageBoxButtons.OK,
                 MessageBoxIcon.Information);
        }
    }
    /// <summary>
    /// Points the global CONFIG at a project. Ids of 0 or less are ignored and CONFIG keeps its
    /// values. The project is read locally first; when that returns null it is fetched from the
    /// license web service and mapped field by field. If the service also returns nothing, or the
    /// system database cannot be reached, a message is shown and the process exits.
    /// </summary>
    private void LoadProject(int projectId)
    {
        if (projectId > 0)
        {
            CLS_Project projectBL = new CLS_Project();
            CLS_ProjectInfo project = projectBL.GetProjectFromSys(projectId);
            if (project == null)
            {
                // The SOAP header values pass through CLS_Encryption.Encrypt before the call.
                using (LORVAVEX.MINETRA.CoreFoundation.MinetraLicenseService.Service service = new LORVAVEX.MINETRA.CoreFoundation.MinetraLicenseService.Service())
                {
                    service.AuthSoapHdValue = new LORVAVEX.MINETRA.CoreFoundation.MinetraLicenseService.AuthSoapHd();
                    service.AuthSoapHdValue.UserName = LORVAVEX.PROCNASA.BusinessLayer.CLS_Encryption.Encrypt(ResourceStrings.acb(-136589617));
                    service.AuthSoapHdValue.Password = LORVAVEX.PROCNASA.BusinessLayer.CLS_Encryption.Encrypt(ResourceStrings.acb(-136589601));
                    LORVAVEX.MINETRA.CoreFoundation.MinetraLicenseService.CLS_ProjectInfo remoteProject = service.GetProject(projectId);
                    if (remoteProject == null)
                    {
                        MessageBox.Show(string.Format(ResourceStrings.acb(-136589778), projectId));
                        // Environment.Exit ends the process, so the copy into CONFIG below never
                        // runs with a null project.
                        Environment.Exit(0);
                    }
                    else
                    {
                        // Only the listed fields come from the service; IdSerial is set to 0 and
                        // LicenseSerial to an empty string.
                        project = new CLS_ProjectInfo();
                        project.EstuderDatabase = remoteProject.EstuderDatabsase;
                        project.PasswordDatabase = remoteProject.PasswordDatabase;
                        project.EbookDatabase = remoteProject.EbookDatabase;
                        project.PasswordPassword = remoteProject.PasswordPassword;
                        project.ConfigurationName = remoteProject.ConfigurationName;
                        project.PasswordServer = remoteProject.PasswordServer;
                        project.PasswordUser = remoteProject.PasswordUser;
                        project.IdSerial = 0;
                        project.Id = remoteProject.Id;
                        project.LicenseObjectId = remoteProject.LicenseObjectId;
                        project.LicenseSerial = string.Empty;
                    }
                }
            }
            // Each successful load overwrites every one of these CONFIG values, so later code sees
            // only the last project loaded; UpdateProjectAssignments relies on this to read each
            // project's DbSystem.
            CONFIG.DbEstuder = project.EstuderDatabase;
            CONFIG.DbPass = project.PasswordDatabase;
            CONFIG.DbSystem = project.EbookDatabase;
            CONFIG.Password = project.PasswordPassword;
            CONFIG.ProjectName = project.ConfigurationName;
            CONFIG.Server = project.PasswordServer;
            CONFIG.Username = project.PasswordUser;
            CONFIG.LicenseCode = project.IdSerial.ToString();
            CONFIG.ProjectCode = project.Id.ToString();
            CONFIG.LicenseObjectId = project.LicenseObjectId;
            CONFIG.LicenseSerial = project.LicenseSerial;
            // With a user name, server, user, password and database fill the -136589697 template;
            // without one, only database and server fill the -136590935 template. Every value is
            // trimmed first.
            if (!string.IsNullOrEmpty(CONFIG.Username))
            {
                CONFIG.SystemConnectionString = string.Format(ResourceStrings.acb(-136589697), CONFIG.Server.ToString().Trim(), CONFIG.Username.ToString().Trim(), CONFIG.Password.ToString().Trim(), CONFIG.DbSystem.ToString().Trim());
                CONFIG.PassConnectionString = string.Format(ResourceStrings.acb(-136589697), CONFIG.Server.ToString().Trim(), CONFIG.Username.ToString().Trim(), CONFIG.Password.ToString().Trim(), CONFIG.DbPass.ToString().Trim());
                CONFIG.EstuderConnectionString = string.Format(ResourceStrings.acb(-136589697), CONFIG.Server.ToString().Trim(), CONFIG.Username.ToString().Trim(), CONFIG.Password.ToString().Trim(), CONFIG.DbEstuder.ToString().Trim());
            }
            else
            {
                CONFIG.SystemConnectionString = string.Format(ResourceStrings.acb(-136590935), CONFIG.DbSystem.ToString().Trim(), CONFIG.Server.ToString().Trim());
                CONFIG.PassConnectionString = string.Format(ResourceStrings.acb(-136590935), CONFIG.DbPass.ToString().Trim(), CONFIG.Server.ToString().Trim());
                CONFIG.EstuderConnectionString = string.Format(ResourceStrings.acb(-136590935), CONFIG.DbEstuder.ToString().Trim(), CONFIG.Server.ToString().Trim());
            }
            // The upper-case settings mirror the three strings just built: SIST gets the Estuder
            // string, PASS the pass string, BOOK the system string.
            CONFIG.CONN_STRING_SIST = CONFIG.EstuderConnectionString;
            CONFIG.CONN_STRING_PASS = CONFIG.PassConnectionString;
            CONFIG.CONN_STRING_BOOK = CONFIG.SystemConnectionString;
            CONFIG.CLAVE_SISTEMA = ImageResources.brt();
            // Only the system connection is checked; a failure shows the -136590902 message with
            // the project id and exits the process.
            if (!SqlHelper.VerifyDatabaseConnection(CONFIG.SystemConnectionString))
            {
                MessageBox.Show(string.Format(ResourceStrings.acb(-136590902), projectId));
                Environment.Exit(0);
            }
        }
    }
    /// <summary>
    /// Calls GetParameters on a new CLS_Execute; any exception is swallowed and PerformOption
    /// dispatches the option anyway.
    /// </summary>
    private void LoadParameters()
    {
        try
        {
            BlackListsNETCore.CLS_Execute ex = new BlackListsNETCore.CLS_Execute();
            ex.GetParameters();
        }
        catch
        {
        }
    }
    /// <summary>
    /// Same as ShowVerificationMainForm plus parameters 7 and 8. Each is true only for the
    /// -136591451 value and false otherwise or when absent. The title gets an extra suffix, and
    /// origin verification is fixed to Todos.
    /// </summary>
    private void ShowVerificationMainFormTotals(List<string> lstParameters)
    {
        ArticleType articleType = ArticleType.Articulo69;
        VerificationType verificationType = VerificationType.Local;
        OriginType originType = OriginType.Todos;
        SaveInvoiceTotals saveInvoiceTotals = SaveInvoiceTotals.NoGuardar;
        InvoicesModule invoicesModule = InvoicesModule.Ninguno;
        bool blanEmisiRece = false;
        // st1 and st2 start false and stay false when the list has fewer than eight or nine
        // entries.
        bool st1 = false;
        bool st2 = false;
        if (lstParameters != null)
        {
            string strTit = string.Empty;
            VerificationMainForm form = new VerificationMainForm();
            if (lstParameters[0].ToString() == ResourceStrings.acb(-136591443))
            {
                verificationType = VerificationType.WebService;
                strTit = ResourceStrings.acb(-136591805);
            }
            if (lstParameters[0].ToString() == ResourceStrings.acb(-136591451))
            {
                verificationType = VerificationType.Local;
                strTit = ResourceStrings.acb(-136591791);
            }
            if (lstParameters.Count > 1)
            {
                if (lstParameters[1].ToString() == ResourceStrings.acb(-136591443))
                {
                    articleType = ArticleType.Articulo69;
                    // The -136591051 suffix follows the verification-type text;
                    // ShowVerificationForm uses the same suffix.
                    form.Text = ResourceStrings.acb(-136592979) + strTit + ResourceStrings.acb(-136591051);
                }
                if (lstParameters[1].ToString() == ResourceStrings.acb(-136591451))
                {
                    articleType = ArticleType.Articulo69B;
                    form.Text = ResourceStrings.acb(-136593010) + strTit + ResourceStrings.acb(-136591051);
                }
            }
            if (lstParameters.Count > 2 && lstParameters[2] != null)
            {
                if (lstParameters[2].ToString() == ResourceStrings.acb(-136591443))
                {
                    originType = OriginType.Todos;
                }
                else if (lstParameters[2].ToString() == ResourceStrings.acb(-136591451))
                {
                    originType = OriginType.Proveedores;
                }
                else if (lstParameters[2].ToString() == ResourceStrings.acb(-136592919))
                {
                    originType = OriginType.Clientes;
                }
            }
            if (lstParameters.Count > 3)
            {
                blanEmisiRece = lstParameters[3].ToString() == ResourceStrings.acb(-136591451);
            }
            if (lstParameters.Count > 5)
            {
                if (lstParameters[5].ToString() == ResourceStrings.acb(-136591443))
                {
                    saveInvoiceTotals = SaveInvoiceTotals.NoGuardar;
                }
                else
                {
                    saveInvoiceTotals = SaveInvoiceTotals.Guardar;
                }
            }
            if (lstParameters.Count > 6)
            {
                if (lstParameters[6].ToString() == ResourceStrings.acb(-136591443))
                {
                    invoicesModule = InvoicesModule.Guardata;
                }
                else if (lstParameters[6].ToString() == ResourceStrings.acb(-136591451))
                {
                    invoicesModule = InvoicesModule.AuditaNET;
                }
                else if (lstParameters[6].ToString() == ResourceStrings.acb(-136592919))
                {
                    invoicesModule = InvoicesModule.Ambos;
                }
                else if (lstParameters[6].ToString() == ResourceStrings.acb(-136592927))
                {
                    invoicesModule = InvoicesModule.Ninguno;
                }
            }
            if (lstParameters.Count > 7)
            {
                if (lstParameters[7].ToString() == ResourceStrings.acb(-136591451))
                {
                    st1 = true;
                }
                else
                {
                    st1 = false;
                }
            }
            if (lstParameters.Count > 8)
            {
                if (lstParameters[8].ToString() == ResourceStrings.acb(-136591451))
                {
                    st2 = true;
                }
                else
                {
                    st2 = false;
                }
            }
            form.SetVerificationType(verificationType);
            form.SetArticleType(articleType);
            form.SetOriginType(originType);
            form.SetAutoSend(blanEmisiRece);
            form.SetSaveInvoice(saveInvoiceTotals);
            form.SetInvoiceModule(invoicesModule);
            form.SetOriginVerification(OriginVerification.Todos);
            // SetIsTotal receives the index 7 flag and SetIsTotalAv the index 8 flag.
            form.SetIsTotal(st1);
            form.SetIsTotalAv(st2);
            ShowForm(form);
        }
        else
        {
            MessageBox.Show(ResourceStrings.acb(-136592903),
                ResourceStrings.acb(-136591747), MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }
    }
    private void ShowVerificationForm(List<string> lstParameters)
    {
        ArticleType articleType = ArticleType.Articulo69;
        VerificationType verificationType = VerificationType.Local;
        OriginType originType = OriginType.Todos;
        SaveInvoiceTotals saveInvoiceTotals = SaveInvoiceTotals.NoGuardar;
        InvoicesModule invoicesModule = InvoicesModule.Ninguno;
        bool blanEmisiRece = false;
        bool alm = false;
        if (lstParameters != null)
        {
            string strTit = string.Empty;
            VerificationForm form = new VerificationForm();
            if (lstParameters[0].ToString() == ResourceStrings.acb(-136591443))
            {
                verificationType = VerificationType.WebService;
                strTit = ResourceStrings.acb(-136591805);
            }
            if (lstParameters[0].ToString() == ResourceStrings.acb(-136591451))
            {
                verificationType = VerificationType.Local;
                strTit = ResourceStrings.acb(-136591791);
            }
            if (lstParameters.Count > 1)
            {
                if (lstParameters[1].ToString() == ResourceStrings.acb(-136591443))
                {
                    articleType = ArticleType.Articulo69;
                    form.Text = ResourceStrings.acb(-136592979) + strTit + ResourceStrings.acb(-136591051);
                }
                if (lstParameters[1].ToString() == ResourceStrings.acb(-136591451))
                {
                    articleType = ArticleType.Articulo69B;
                    form.Text = ResourceStrings.acb(-136593010) + strTit + ResourceStrings.acb(-136591051);
                }
            }
            if (lstParameters.Count > 2 && lstParameters[2] != null)
            {
                if (lstParameters[2].ToString() == ResourceStrings.acb(-136591443))
                {
                    originType = OriginType.Todos;
                }
                else if (lstParameters[2].ToString() == ResourceStrings.acb(-136591451))
                {
                    originType = OriginType.Proveedores;
                }
                else if (lstParameters[2].ToString() == ResourceStrings.acb(-136592919))
                {
                    originType = OriginType.Clientes;
                }
            }
            if (lstParameters.Count > 3)
            {
                blanEmisiRece = lstParameters[3].ToString() == ResourceStrings.acb(-136591451);
            }
            if (lstParameters.Count > 5)
            {
                if (lstParameters[5].ToString() == ResourceStrings.acb(-136591443))
                {
                    saveInvoiceTotals = SaveInvoiceTotals.NoGuardar;
                }
                else
                {
                    saveInvoiceTotals = SaveInvoiceTotals.Guardar;
                }
            }
            if (lstParameters.Count > 6)
            {
                if (lstParameters[6].ToString() == ResourceStrings.acb(-136591443))
                {
                    invoicesModule = InvoicesModule.Guardata;
                }
                else if (lstParameters[6].ToString() == ResourceStrings.acb(-136591451))
                {
                    invoicesModule = InvoicesModule.AuditaNET;
                }
                else if (lstParameters[6].ToString() == ResourceStrings.acb(-136592919))
                {
                    invoicesModule = InvoicesModule.Ambos;
                }
                else if (lstParameters[6].ToString() == ResourceStrings.acb(-136592927))
                {
                    invoicesModule = InvoicesModule.Ninguno;
                }
            }
            // Index 7 works the other way round from the totals variant: only the -136591443 value
            // gives false, any other text gives true, and a missing entry leaves false. An empty
            // string at 7 turns SetTotalAv on.
            if (lstParameters.Count > 7)
            {
                if (lstParameters[7].ToString() == ResourceStrings.acb(-136591443))
                {
                    alm = false;
                }
                else
                {
                    alm = true;
                }
            }
            form.SetVerificationType(verificationType);
            form.SetArticleType(articleType);
            form.SetOriginType(originType);
            form.SetAutoSend(blanEmisiRece);
            form.SetSaveInvoiceTotals(saveInvoiceTotals);
            form.SetInvoicesModule(invoicesModule);
            form.SetOriginVerification(OriginVerification.Todos);
            form.SetTotalAv(alm);
            ShowForm(form);
        }
        else
        {
            MessageBox.Show(ResourceStrings.acb(-136592903),
                ResourceStrings.acb(-136591747), MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }
    }
    private void ShowVerificationForm2(List<string> lstParameters)
    {
        ArticleType articleType = ArticleType.Articulo69;
        VerificationType verificationType = VerificationType.Local;
        OriginType originType = OriginType.Todos;
        SaveInvoiceTotals saveInvoiceTotals = SaveInvoiceTotals.NoGuardar;
        InvoicesModule invoicesModule = InvoicesModule.Ninguno;
        bool blanEmisiRece = false;
        if (lstParameters != null)
        {
            string strTit = string.Empty;
            VerificationForm2 form = new VerificationForm2();
            if (lstParameters[0].ToString() == ResourceStrings.acb(-136591443))
            {
                verificationType = VerificationType.WebService;
                strTit = ResourceStrings.acb(-136591805);
            }
            if (lstParameters[0].ToString() == ResourceStrings.acb(-136591451))
            {
                verificationType = VerificationType.Local;
                strTit = ResourceStrings.acb(-136591791);
            }
            if (lstParameters.Count > 1)
            {
                if (lstParameters[1].ToString() == ResourceStrings.acb(-136591443))
                {
                    articleType = ArticleType.Articulo69;
                    form.Text = ResourceStrings.acb(-136592979) + strTit + ResourceStrings.acb(-136591099);
                }
                if (lstParameters[1].ToString() == ResourceStrings.acb(-136591451))
                {
                    articleType = ArticleType.Articulo69B;
                    form.Text = ResourceStrings.acb(-136593010) + strTit + ResourceStrings.acb(-136591099);
                }
            }
            if (lstParameters.Count > 2 && lstParameters[2] != null)
            {
                if (lstParameters[2].ToString() == ResourceStrings.acb(-136591443))
                {
                    originType = OriginType.Todos;
                }
                else if (lstParameters[2].ToString() == ResourceStrings.acb(-136591451))
                {
                    originType = OriginType.Proveedores;
                }
                else if (lstParameters[2].ToString() == ResourceStrings.acb(-136592919))
                {
                    originType = OriginType.Clientes;
                }
            }
            if (lstParameters.Count > 3)
            {
                blanEmisiRece = lstParameters[3].ToString() == ResourceStrings.acb(-136591451);
            }
            if (lstParameters.Count > 5)
            {
                if (lstParameters[5].ToString() == ResourceStrings.acb(-136591443))
                {
                    saveInvoiceTotals = SaveInvoiceTotals.NoGuardar;
                }
                else
                {
                    saveInvoiceTotals = SaveInvoiceTotals.Guardar;
                }
            }
            if (lstParameters.Count > 6)
            {
                if (lstParameters[6].ToString() == ResourceStrings.acb(-136591443))
                {
                    invoicesModule = InvoicesModule.Guardata;
                }
                else if (lstParameters[6].ToString() == ResourceStrings.acb(-136591451))
                {
                    invoicesModule = InvoicesModule.AuditaNET;
                }
                else if (lstParameters[6].ToString() == ResourceStrings.acb(-136592919))
                {
                    invoicesModule = InvoicesModule.Ambos;
                }
                else if (lstParameters[6].ToString() == ResourceStrings.acb(-136592927))
                {
                    invoicesModule = InvoicesModule.Ninguno;
                }
            }
            form.SetVerificationType(verificationType);
            form.SetArticleType(articleType);
            form.SetOriginType(originType);
            form.SetAutoSend(blanEmisiRece);
            form.SetSaveInvoiceTotals(saveInvoiceTotals);
            form.SetInvoicesModule(invoicesModule);
            form.SetOriginVerification(OriginVerification.Todos);
            ShowForm(form);
        }
        else
        {
            MessageBox.Show(ResourceStrings.acb(-136592903),
                ResourceStrings.acb(-136591747), MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }
    }
    private void ShowVerificationMainForm2(List<string> lstParameters)
    {
        if (lstParameters != null)
        {
            VerificationMainForm2 form = new VerificationMainForm2();
            CLS_VerificationLNBL verificationBL = new CLS_VerificationLNBL(string.Empty);
            ArticleType articleType = ArticleType.Articulo69;
            InvoicesModule invoicesModule = InvoicesModule.Guardata;
            SendMail sendMail = SendMail.NoEnviar;
            DeleteFile deleteFile = DeleteFile.NoELiminar;
            OriginType originType = OriginType.Todos;
            if (lstParameters[0].ToString() == ResourceStrings.acb(-136591443))
            {
                articleType = ArticleType.Articulo69;
            }
            else
            {
                articleType = ArticleType.Articulo69B;
            }
            if (lstParameters[1].ToString() == ResourceStrings.acb(-136591443))
            {
                invoicesModule = InvoicesModule.Guardata;
            }
            else if (lstParameters[1].ToString() == ResourceStrings.acb(-136591451))
            {
                invoicesModule = InvoicesModule.AuditaNET;
            }
            else
            {
                invoicesModule = InvoicesModule.Ambos;
            }
            if (lstParameters[2].ToString() == ResourceStrings.acb(-136591443))
            {
                sendMail = SendMail.NoEnviar;
            }
            else
            {
                sendMail = SendMail.Enviar;
            }
            if (lstParameters[3].ToString() == ResourceStrings.acb(-136591443))
            {
                deleteFile = DeleteFile.NoELiminar;
            }
            else
            {
                deleteFile = DeleteFile.Eliminar;
            }
            if (lstParameters[4].ToString() == ResourceStrings.acb(-136591443))
            {
                originType = OriginType.Todos;
            }
            else if (lstParameters[4].ToString() == ResourceStrings.acb(-136591451))
            {
                originType = OriginType.Proveedores;
            }
            else if (lstParameters[4].ToString() == ResourceStrings.acb(-136592919))
            {
                originType = OriginType.Clientes;
            }
            form.SetArticleType(articleType);
            form.SetInvoiceModuleKind(invoicesModule);
            form.SetDeleteFileOption(deleteFile);
            form.SetSendMailOption(sendMail);
            form.SetOriginKind(originType);
            // Title chosen as in ShowVerificationReport, by article type alone.
            if (articleType == ArticleType.Articulo69)
            {
                form.Text = ResourceStrings.acb(-136589510);
            }
            else
            {
                form.Text = ResourceStrings.acb(-136589463);
            }
            ShowForm(form);
        }
        else
        {
            MessageBox.Show(ResourceStrings.acb(-136592903),
                 ResourceStrings.acb(-136591747), MessageBoxButtons.OK,
                 MessageBoxIcon.Information);
        }
    }

    /// <summary>
    /// Runs the book structure for another process listening on a named pipe. Progress 0 is sent
    /// before subscribing to ProgressPercent and 100 after the run, so the listener sees a start
    /// and an end around the checker's own percentages. A failure is sent as a formatted message on
    /// the same pipe, and the finally block exits the process in every case.
    /// </summary>
    private void RunBookStructureWithPipe()
    {
        try
        {
            // A pipe built from a name alone connects to a server on the local machine.
            pipeClient = new NamedPipeClientStream(ResourceStrings.acb(-136590997));
            CHKBlackListsNET chkBlackListsNet = new CHKBlackListsNET();
            // Connect with no timeout waits until the server side of the pipe is available.
            pipeClient.Connect();
            SendProgress(0);
            // The handler is attached after the initial 0, so the start marker goes out before any
            // percentage from the checker.
            chkBlackListsNet.ProgressPercent += SendProgress;
            chkBlackListsNet.ExecuteAssemblyBookStructure();
            SendProgress(100);
        }
        catch (Exception ex)
        {
            string msg = string.Format(ResourceStrings.acb(-136590990), ex.Message);
            WriteToPipe(msg);
        }
        finally
        {
            // Exit runs after both success and failure, so this option never returns to
            // PerformOption.
            Environment.Exit(0);
        }
    }
    /// <summary>
    /// Each progress message is the -136591040 prefix followed by the number in decimal; 45 becomes
    /// the prefix plus "45".
    /// </summary>
    private void SendProgress(int value)
    {
        WriteToPipe(ResourceStrings.acb(-136591040) + value.ToString());
    }
    /// <summary>
    /// Writes the message as ASCII bytes with no length header or terminator; characters outside
    /// ASCII become '?'.
    /// </summary>
    private void WriteToPipe(string msg)
    {
        byte[] bufferWrite = Encoding.ASCII.GetBytes(msg);
        pipeClient.Write(bufferWrite, 0, bufferWrite.Length);
    }
}
