using System.Windows.Forms;

namespace LORVAVEX.MINETRA.WinForms.eBook.Forms
{
    /// <summary>
    /// Stand-in for the host's book document screen (not part of this code): it names the book and the
    /// document it was asked to show.
    /// </summary>
    public class xEBC110014 : Form
    {
        #region Fields

        private readonly Label label;

        #endregion

        #region Constructors

        public xEBC110014()
        {
            label = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };
            Controls.Add(label);
            ClientSize = new System.Drawing.Size(640, 400);
            StartPosition = FormStartPosition.CenterParent;
            Text = Name = nameof(xEBC110014);
            Load += (sender, e) => label.Text = BookId + " / " + DocumentNumber;
        }

        #endregion

        #region Properties

        public int BookId { get; set; }

        public int DocumentNumber { get; set; }

        /// <summary>
        /// True: only the given document is shown, with no moving to other documents of the book.
        /// </summary>
        public bool OnlyOneDocument { get; set; }

        #endregion
    }
}
