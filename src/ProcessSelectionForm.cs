/*
 * Loads the corporate company list through CLS_VerificationLNBL.GetEmpresas when the form opens,
 * shows a copy of it with a leading check-box column, and on OK copies the checked rows into
 * TablaEmpresasLN. The grid's table is a Copy of companies, so row i of one is row i of the other;
 * OnAccept relies on that to map each check back to its company. A failed or empty load leaves an
 * empty grid and an empty result. Cancel closes the form with BolActualizar still false.
 */
using System;
using System.Data;
using System.Windows.Forms;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process;

/// <summary>
/// Lets the user pick the companies of the corporate list that the concentrated report covers.
/// On accept BolActualizar is true and TablaEmpresasLN holds the checked companies.
/// </summary>
public class ProcessSelectionForm : Form
{
    #region Constants

    private const string SelectColumn = "Seleccionar";

    #endregion

    #region Fields

    private readonly DataGridView grid;
    private DataTable companies;

    #endregion

    #region Constructors

    public ProcessSelectionForm()
    {
        TablaEmpresasLN = new DataTable();
        grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false };
        Button acceptButton = new Button { Text = "OK", Dock = DockStyle.Right, Width = 90 };
        Button cancelButton = new Button { Text = "Cancel", Dock = DockStyle.Right, Width = 90, DialogResult = DialogResult.Cancel };
        Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 32 };
        buttons.Controls.Add(acceptButton);
        buttons.Controls.Add(cancelButton);
        Controls.Add(grid);
        Controls.Add(buttons);
        CancelButton = cancelButton;
        ClientSize = new System.Drawing.Size(700, 420);
        StartPosition = FormStartPosition.CenterParent;
        Text = Name = nameof(ProcessSelectionForm);
        acceptButton.Click += OnAccept;
        Load += OnFormLoad;
    }

    #endregion

    #region Properties

    /// <summary>
    /// True when the user accepted the selection.
    /// </summary>
    public bool BolActualizar { get; private set; }

    /// <summary>
    /// The checked companies, with the columns of the corporate list.
    /// </summary>
    public DataTable TablaEmpresasLN { get; private set; }

    #endregion

    #region Methods

    private void OnFormLoad(object sender, EventArgs e)
    {
        bool result = false;
        try
        {
            // GetEmpresas reports success through result; an exception is shown in a message box
            // and then handled as a failed load below.
            companies = new CLS_VerificationLNBL(string.Empty).GetEmpresas(ref result);
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        // When result is false, any table that was returned is discarded as well.
        if (!result || companies == null)
        {
            companies = new DataTable();
        }
        // Clone copies only the columns, so the result starts empty but can take ImportRow of
        // companies' rows.
        TablaEmpresasLN = companies.Clone();
        // Working on a copy keeps the Seleccionar column out of companies, whose rows are imported
        // without it.
        DataTable view = companies.Copy();
        view.Columns.Add(SelectColumn, typeof(bool)).SetOrdinal(0);
        foreach (DataRow row in view.Rows)
        {
            // Every company starts unchecked.
            row[SelectColumn] = false;
        }
        grid.DataSource = view;
    }

    private void OnAccept(object sender, EventArgs e)
    {
        // Commits a check box that is still being edited, so the last click counts.
        grid.EndEdit();
        DataTable view = grid.DataSource as DataTable;
        if (view != null)
        {
            // Walks view.Rows rather than the grid rows, so the indices line up with
            // companies.Rows.
            for (int i = 0; i < view.Rows.Count; i++)
            {
                if (view.Rows[i][SelectColumn] is bool selected && selected)
                {
                    TablaEmpresasLN.ImportRow(companies.Rows[i]);
                }
            }
        }
        // Set even when no company was checked, which leaves TablaEmpresasLN empty.
        BolActualizar = true;
        DialogResult = DialogResult.OK;
    }

    #endregion
}
