using System.Windows.Forms;

namespace LORVAVEX.MINETRA.WinForms.eBook.Forms
{
    /// <summary>
    /// Stand-in for the host's integrator follow-up control (the host's screen is not part of this code):
    /// it shows which integrator configuration it follows.
    /// </summary>
    public class CTRL_SeguimientoEmpresas : UserControl
    {
        #region Fields

        private readonly Label label;
        private int configId;

        #endregion

        #region Constructors

        public CTRL_SeguimientoEmpresas()
        {
            label = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };
            Controls.Add(label);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Id of the integrator configuration followed.
        /// </summary>
        public int idConfigIntegrador
        {
            get
            {
                return configId;
            }
            set
            {
                configId = value;
                label.Text = value.ToString();
            }
        }

        #endregion
    }
}
