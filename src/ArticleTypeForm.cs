using System.Windows.Forms;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects;

/// <summary>
/// Stand-in for the host's article type screen, which is not part of this code: a window that
/// shows what the menu option handed it.
/// </summary>
public class ArticleTypeForm : Form
{
    #region Fields

    private readonly Label label;

    #endregion

    #region Constructors

    public ArticleTypeForm()
    {
        label = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };
        Controls.Add(label);
        ClientSize = new System.Drawing.Size(480, 240);
        StartPosition = FormStartPosition.CenterParent;
        Text = Name = nameof(ArticleTypeForm);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Article type given by the menu option.
    /// </summary>
    public void SetArticleType(CLS_Enums_Info.ArticleType value)
    {
        label.Text = value.ToString();
    }

    #endregion
}
