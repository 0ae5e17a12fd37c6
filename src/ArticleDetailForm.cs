/*
 * The caller sets the RFC and company name with the two setters before showing the window. On Load
 * the header is filled from them, and AddList queries each list table of the system database for
 * the RFC's rows, adding one read-only grid tab per table. A failure is reported in a message box,
 * and any tab already added stays.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using static LORVAVEX.PROCNASA.GLOBAL;

/// <summary>
/// Shows what the Art. 69 and Art. 69-B lists hold for one RFC, one tab per list, under the RFC and
/// the company name.
/// </summary>
public class ArticleDetailForm : Form
{
    #region Fields

    private readonly Label headerLabel;
    private readonly TabControl tabControl;
    private string rfc = string.Empty;
    private string companyName = string.Empty;

    #endregion

    #region Constructors

    public ArticleDetailForm()
    {
        headerLabel = new Label { Dock = DockStyle.Top, Height = 30, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
        tabControl = new TabControl { Dock = DockStyle.Fill };
        // The fill control is added before the header because docking lays out the last-added
        // control first, so the header takes the top strip and the tabs get the rest.
        Controls.Add(tabControl);
        Controls.Add(headerLabel);
        ClientSize = new System.Drawing.Size(900, 500);
        StartPosition = FormStartPosition.CenterParent;
        Text = Name = nameof(ArticleDetailForm);
        Load += OnFormLoad;
    }

    #endregion

    #region Methods

    public void SetRfc(string value)
    {
        // Null becomes an empty string, so the header and the @RFC parameter always get a string.
        rfc = value ?? string.Empty;
    }

    public void SetCompanyName(string value)
    {
        companyName = value ?? string.Empty;
    }

    private void OnFormLoad(object sender, EventArgs e)
    {
        headerLabel.Text = rfc + "  " + companyName;
        try
        {
            // Both lists share one try, so if the first query throws, the second tab is never
            // added.
            AddList("RFCArticulo69");
            AddList("RFCArticulo69B");
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Adds a tab with the list's rows for the RFC.
    /// </summary>
    private void AddList(string table)
    {
        DataTable rows = new DataTable(table);
        using (SqlConnection connection = new SqlConnection(CONFIG.SystemConnectionString))
        using (SqlCommand command = new SqlCommand("SELECT * FROM " + table + " WHERE RFC = @RFC", connection))
        {
            command.Parameters.AddWithValue("@RFC", rfc);
            // Fill opens and closes the connection itself, so no explicit Open is needed.
            new SqlDataAdapter(command).Fill(rows);
        }
        TabPage page = new TabPage(table);
        page.Controls.Add(new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, DataSource = rows });
        tabControl.TabPages.Add(page);
    }

    #endregion
}
