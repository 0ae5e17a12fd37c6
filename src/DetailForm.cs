using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;
using static LORVAVEX.PROCNASA.GLOBAL;

/// <summary>
/// Shows the rows that the list of the verified article (Art. 69 or 69-B) holds for one RFC, only those
/// of the given origin unless the origin is Todos.
/// </summary>
public class DetailForm : Form
{
    #region Fields

    private readonly DataGridView grid;
    private string rfc = string.Empty;
    private CLS_Enums_Info.OriginType origin = CLS_Enums_Info.OriginType.Todos;
    private CLS_Enums_Info.ArticleType articleType = CLS_Enums_Info.ArticleType.Articulo69;

    #endregion

    #region Constructors

    public DetailForm()
    {
        grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
        Controls.Add(grid);
        ClientSize = new System.Drawing.Size(900, 400);
        StartPosition = FormStartPosition.CenterParent;
        Name = nameof(DetailForm);
        Load += OnFormLoad;
    }

    #endregion

    #region Methods

    /// <summary>
    /// The RFC shown, which is also the window's caption.
    /// </summary>
    public void SetCaptionFormulario(string value)
    {
        rfc = value ?? string.Empty;
        Text = rfc;
    }

    public void SetOrigenVerId(CLS_Enums_Info.OriginType value)
    {
        origin = value;
    }

    public void SetVerificationType(CLS_Enums_Info.ArticleType value)
    {
        articleType = value;
    }

    private void OnFormLoad(object sender, EventArgs e)
    {
        string table = articleType == CLS_Enums_Info.ArticleType.Articulo69 ? "RFCArticulo69" : "RFCArticulo69B";
        string sql = "SELECT * FROM " + table + " WHERE RFC = @RFC";
        // ORIGEN holds the origin's enum name, as the new-RFC queries write it.
        if (origin != CLS_Enums_Info.OriginType.Todos)
        {
            sql += " AND ORIGEN = @ORIGEN";
        }
        try
        {
            DataTable rows = new DataTable(table);
            using (SqlConnection connection = new SqlConnection(CONFIG.SystemConnectionString))
            using (SqlCommand command = new SqlCommand(sql, connection))
            {
                command.Parameters.AddWithValue("@RFC", rfc);
                command.Parameters.AddWithValue("@ORIGEN", origin.ToString());
                new SqlDataAdapter(command).Fill(rows);
            }
            grid.DataSource = rows;
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    #endregion
}
