using System.Windows.Forms;

/// <summary>
/// Stand-in for the host's options screen, which is not part of this code: a window that
/// shows what the menu option handed it.
/// </summary>
public class OptionsForm : Form
{
    #region Fields

    private readonly Label label;

    #endregion

    #region Constructors

    public OptionsForm()
    {
        label = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };
        Controls.Add(label);
        ClientSize = new System.Drawing.Size(480, 240);
        StartPosition = FormStartPosition.CenterParent;
        Text = Name = nameof(OptionsForm);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Summary mode given by the menu option.
    /// </summary>
    public void SetSummaryMode(bool value)
    {
        label.Text = value.ToString();
    }

    #endregion
}
