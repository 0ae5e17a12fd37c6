/*
 * On Load the general settings are read through CLS_ConfiguracionLNBAL into configInfo. If the
 * read fails or returns nothing, a new empty record is used instead, and its values are shown in
 * the two folder boxes and the project box. The "..." buttons fill a box from a folder picker. OK
 * writes the trimmed folders and the project id back into the same configInfo and saves it. Only a
 * successful save sets DialogResult to OK, which closes the modal window.
 */
using System;
using System.Windows.Forms;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.GeneralConfig;

/// <summary>
/// Edits the general configuration of the lists (book ConfiguracionLN): the folders where the CSV and XML
/// downloads go and the project whose database holds the verification books.
/// </summary>
public class ConfigurationForm : Form
{
    #region Fields

    private readonly TextBox csvTextBox;
    private readonly TextBox xmlTextBox;
    private readonly NumericUpDown projectUpDown;
    /// <summary>
    /// Kept from Load until save, so the fields this window does not show are saved with the values
    /// that were read.
    /// </summary>
    private CLS_ConfiguracionLNInfo configInfo;

    #endregion

    #region Constructors

    public ConfigurationForm()
    {
        csvTextBox = new TextBox { Left = 150, Top = 15, Width = 330 };
        xmlTextBox = new TextBox { Left = 150, Top = 45, Width = 330 };
        // The default Maximum of NumericUpDown is 100; it is raised so that any positive id fits.
        // Minimum stays 0.
        projectUpDown = new NumericUpDown { Left = 150, Top = 75, Width = 100, Maximum = int.MaxValue };
        Button csvButton = new Button { Text = "...", Left = 485, Top = 14, Width = 30 };
        Button xmlButton = new Button { Text = "...", Left = 485, Top = 44, Width = 30 };
        Button saveButton = new Button { Text = "OK", Left = 355, Top = 115, Width = 75 };
        // Closing through this button, or Esc as CancelButton, leaves the settings unsaved.
        Button cancelButton = new Button { Text = "Cancel", Left = 440, Top = 115, Width = 75, DialogResult = DialogResult.Cancel };
        Controls.Add(new Label { Text = CLS_ConfiguracionLNInfo.FieldNames.DirDescargaCSV, Left = 15, Top = 18, Width = 130 });
        Controls.Add(new Label { Text = CLS_ConfiguracionLNInfo.FieldNames.DirDescargaXML, Left = 15, Top = 48, Width = 130 });
        Controls.Add(new Label { Text = CLS_ConfiguracionLNInfo.FieldNames.IdProject, Left = 15, Top = 78, Width = 130 });
        Controls.AddRange(new Control[] { csvTextBox, xmlTextBox, projectUpDown, csvButton, xmlButton, saveButton, cancelButton });
        CancelButton = cancelButton;
        ClientSize = new System.Drawing.Size(530, 155);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = Name = nameof(ConfigurationForm);
        csvButton.Click += (sender, e) => BrowseFolder(csvTextBox);
        xmlButton.Click += (sender, e) => BrowseFolder(xmlTextBox);
        saveButton.Click += OnSave;
        Load += OnFormLoad;
    }

    #endregion

    #region Methods

    private void OnFormLoad(object sender, EventArgs e)
    {
        try
        {
            // If this throws, the error is shown and the window still opens with an empty record.
            configInfo = new CLS_ConfiguracionLNBAL().GetGeneralConfigInfo();
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        if (configInfo == null)
        {
            configInfo = new CLS_ConfiguracionLNInfo();
        }
        csvTextBox.Text = configInfo.DirDescargaCSV;
        xmlTextBox.Text = configInfo.DirDescargaXML;
        // Clamped because a Value below the control's Minimum of 0 would throw. For example,
        // IdProject -1 shows as 0 and is saved as 0 on OK.
        projectUpDown.Value = Math.Max(0, configInfo.IdProject);
    }

    private void BrowseFolder(TextBox target)
    {
        // The picker starts at the folder already in the box.
        using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = target.Text })
        {
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                target.Text = dialog.SelectedPath;
            }
        }
    }

    /// <summary>
    /// Both folders are required; the configuration is saved and the window closes. When nothing
    /// could be saved the reason is shown and the window stays open.
    /// </summary>
    private void OnSave(object sender, EventArgs e)
    {
        if (string.IsNullOrWhiteSpace(csvTextBox.Text) || string.IsNullOrWhiteSpace(xmlTextBox.Text))
        {
            MessageBox.Show(CLS_ConfiguracionLNInfo.FieldNames.DirDescargaCSV + " / " + CLS_ConfiguracionLNInfo.FieldNames.DirDescargaXML, Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return;
        }
        configInfo.DirDescargaCSV = csvTextBox.Text.Trim();
        configInfo.DirDescargaXML = xmlTextBox.Text.Trim();
        // The cast is exact because the control shows no decimals and its Maximum is int.MaxValue.
        configInfo.IdProject = (int)projectUpDown.Value;
        try
        {
            new CLS_ConfiguracionLNBAL().SaveGeneralConfigInfo(configInfo);
            DialogResult = DialogResult.OK;
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    #endregion
}
