using System.Windows.Forms;
using LORVAVEX.PROCNASA.DataAccess;

/// <summary>
/// Shows the data of one invoice (CFDI) as the invoice store returns it: UUID, RFCs, series, folio,
/// totals, version and the XML.
/// </summary>
public class ResultForm : Form
{
    #region Fields

    private readonly PropertyGrid propertyGrid;

    #endregion

    #region Constructors

    public ResultForm()
    {
        propertyGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
        Controls.Add(propertyGrid);
        ClientSize = new System.Drawing.Size(600, 450);
        StartPosition = FormStartPosition.CenterParent;
        Text = Name = nameof(ResultForm);
    }

    #endregion

    #region Methods

    /// <summary>
    /// The invoice to show.
    /// </summary>
    public void SetResult(CLS_ResultInfo result)
    {
        propertyGrid.SelectedObject = result;
    }

    #endregion
}
