using System;
using System.Windows.Forms;

/// <summary>
/// Asks for the recipients and the copy recipients of an e-mail with the verification results.
/// Cancelled stays true unless the user accepts with at least one recipient.
/// </summary>
public class EmailConfigForm : Form
{
    #region Fields

    private readonly Button acceptButton;
    private readonly Button cancelButton;

    #endregion

    #region Constructors

    public EmailConfigForm()
    {
        Cancelled = true;
        RecipientsTextEdit = new TextBox { Left = 130, Top = 15, Width = 330 };
        CopyRecipientsTextEdit = new TextBox { Left = 130, Top = 45, Width = 330 };
        acceptButton = new Button { Text = "OK", Left = 300, Top = 85, Width = 75, DialogResult = DialogResult.OK };
        cancelButton = new Button { Text = "Cancel", Left = 385, Top = 85, Width = 75, DialogResult = DialogResult.Cancel };
        Controls.Add(new Label { Text = "Para:", Left = 15, Top = 18, Width = 110 });
        Controls.Add(new Label { Text = "CC:", Left = 15, Top = 48, Width = 110 });
        Controls.Add(RecipientsTextEdit);
        Controls.Add(CopyRecipientsTextEdit);
        Controls.Add(acceptButton);
        Controls.Add(cancelButton);
        AcceptButton = acceptButton;
        CancelButton = cancelButton;
        ClientSize = new System.Drawing.Size(480, 125);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = Name = nameof(EmailConfigForm);
        FormClosing += OnFormClosing;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Addresses of the recipients, separated as the mail sender expects them.
    /// </summary>
    public TextBox RecipientsTextEdit { get; private set; }

    /// <summary>
    /// Addresses that get a copy.
    /// </summary>
    public TextBox CopyRecipientsTextEdit { get; private set; }

    /// <summary>
    /// True when the dialog was closed without accepting.
    /// </summary>
    public bool Cancelled { get; private set; }

    #endregion

    #region Methods

    private void OnFormClosing(object sender, FormClosingEventArgs e)
    {
        if (DialogResult == DialogResult.OK && string.IsNullOrWhiteSpace(RecipientsTextEdit.Text))
        {
            // Accepting needs at least one recipient; the dialog stays open.
            e.Cancel = true;
            RecipientsTextEdit.Focus();
            return;
        }
        Cancelled = DialogResult != DialogResult.OK;
    }

    #endregion
}
