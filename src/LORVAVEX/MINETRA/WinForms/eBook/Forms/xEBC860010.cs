using System.Windows.Forms;

namespace LORVAVEX.MINETRA.WinForms.eBook.Forms
{
    /// <summary>
    /// Stand-in for the host's integrator follow-up screen (not part of this code): a window around the
    /// follow-up control.
    /// </summary>
    public class xEBC860010 : Form
    {
        #region Constructors

        public xEBC860010()
        {
            CtrL_SeguimientoEmpresas1 = new CTRL_SeguimientoEmpresas { Dock = DockStyle.Fill };
            Controls.Add(CtrL_SeguimientoEmpresas1);
            ClientSize = new System.Drawing.Size(640, 400);
            StartPosition = FormStartPosition.CenterParent;
            Text = Name = nameof(xEBC860010);
        }

        #endregion

        #region Properties

        public CTRL_SeguimientoEmpresas CtrL_SeguimientoEmpresas1 { get; private set; }

        #endregion
    }
}
