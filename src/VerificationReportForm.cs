/*
 * Holds one value per report option and replaces each through the SetOption overload for its enum
 * type. The defaults are Article 69, no detail, Guardata, keep files, no mail, all origins and no
 * invoice totals. When the form loads, the text box lists the options as they stand at that
 * moment. The run button then passes them to CLS_VerificationLNBL.ReporteConcentradoXDivision and
 * shows the strResult that call leaves, or the exception's message.
 */
using System;
using System.Windows.Forms;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;

/// <summary>
/// Runs the concentrated report by division for the options the menu gave (article, detail, invoice
/// module, mail, temporary files, origin, invoice totals), as the job CreateReportsONExec does, and shows
/// its result.
/// </summary>
public class VerificationReportForm : Form
{
    #region Fields

    private readonly TextBox resultTextBox;
    private readonly Button runButton;
    private CLS_Enums_Info.ArticleType articleType = CLS_Enums_Info.ArticleType.Articulo69;
    private CLS_Enums_Info.ConcentratedReport concentrated = CLS_Enums_Info.ConcentratedReport.SinDetalles;
    private CLS_Enums_Info.InvoicesModule invoicesModule = CLS_Enums_Info.InvoicesModule.Guardata;
    private CLS_Enums_Info.DeleteFile deleteFile = CLS_Enums_Info.DeleteFile.NoELiminar;
    private CLS_Enums_Info.SendMail sendMail = CLS_Enums_Info.SendMail.NoEnviar;
    private CLS_Enums_Info.OriginType originType = CLS_Enums_Info.OriginType.Todos;
    private CLS_Enums_Info.TotalInvoices totalInvoices = CLS_Enums_Info.TotalInvoices.SinTotalFacturacion;

    #endregion

    #region Constructors

    public VerificationReportForm()
    {
        resultTextBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        runButton = new Button { Dock = DockStyle.Top, Height = 32, Text = ">" };
        Controls.Add(resultTextBox);
        Controls.Add(runButton);
        ClientSize = new System.Drawing.Size(640, 320);
        StartPosition = FormStartPosition.CenterParent;
        Name = nameof(VerificationReportForm);
        runButton.Click += OnRun;
        // Joins the seven option names one per line, in field order (for example "Articulo69"
        // first with the defaults). This runs only at load, so a SetOption made after the form is
        // shown changes the next run but not this listing.
        Load += (sender, e) => resultTextBox.Text = string.Join(Environment.NewLine, articleType, concentrated, invoicesModule, deleteFile, sendMail, originType, totalInvoices);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Call these before the form is shown so that the load listing matches what a run will use.
    /// </summary>
    public void SetOption(CLS_Enums_Info.ArticleType value) { articleType = value; }
    public void SetOption(CLS_Enums_Info.ConcentratedReport value) { concentrated = value; }
    public void SetOption(CLS_Enums_Info.InvoicesModule value) { invoicesModule = value; }
    public void SetOption(CLS_Enums_Info.DeleteFile value) { deleteFile = value; }
    public void SetOption(CLS_Enums_Info.SendMail value) { sendMail = value; }
    public void SetOption(CLS_Enums_Info.OriginType value) { originType = value; }
    public void SetOption(CLS_Enums_Info.TotalInvoices value) { totalInvoices = value; }

    /// <summary>
    /// Runs the report for every division, on this thread, and shows the result text.
    /// </summary>
    private void OnRun(object sender, EventArgs e)
    {
        // The report runs on the UI thread, so the form does not repaint until the call returns.
        // The disabled button stops a second run from starting meanwhile, and finally restores the
        // button and the cursor even after an exception.
        runButton.Enabled = false;
        Cursor = Cursors.WaitCursor;
        try
        {
            // A new instance for each run, so strResult comes only from this run.
            CLS_VerificationLNBL verification = new CLS_VerificationLNBL(string.Empty);
            // The fourth argument is null because no option supplies it. The argument order
            // differs from the field order: sendMail comes before deleteFile.
            verification.ReporteConcentradoXDivision(articleType, concentrated, invoicesModule, null, sendMail, deleteFile, originType, totalInvoices);
            resultTextBox.Text = verification.strResult;
        }
        catch (Exception ex)
        {
            resultTextBox.Text = ex.Message;
        }
        finally
        {
            Cursor = Cursors.Default;
            runButton.Enabled = true;
        }
    }

    #endregion
}
