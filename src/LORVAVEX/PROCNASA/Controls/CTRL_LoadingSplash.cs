using System;
using System.Drawing;
using System.Windows.Forms;

namespace LORVAVEX.PROCNASA.Controls
{
    /// <summary>
    /// A small wait window over its owner form that shows what a background task is doing: a
    /// general message, a detail message and a progress bar. Calls from another thread are passed
    /// to the owner's thread.
    /// </summary>
    public class CTRL_LoadingSplash : Form
    {
        #region "Variables"
        readonly Form owner;
        readonly Label generalLabel;
        readonly Label detailLabel;
        readonly ProgressBar progressBar;
        #endregion

        #region "Constructores"
        public CTRL_LoadingSplash(Form Owner)
        {
            owner = Owner;
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(420, 130);

            generalLabel = new Label() { Dock = DockStyle.Top, Height = 30, Font = new Font(Font, FontStyle.Bold), TextAlign = ContentAlignment.MiddleLeft };
            detailLabel = new Label() { Dock = DockStyle.Top, Height = 40, TextAlign = ContentAlignment.TopLeft };
            progressBar = new ProgressBar() { Dock = DockStyle.Bottom, Height = 20, Minimum = 0, Maximum = 100, Style = ProgressBarStyle.Marquee };
            Controls.Add(detailLabel);
            Controls.Add(generalLabel);
            Controls.Add(progressBar);
        }
        #endregion

        #region "Metodos"
        /// <summary>
        /// Shows the window over the owner with these messages (or updates them when it is shown).
        /// </summary>
        public void Show(string MssgGral, string MssgDet)
        {
            if (OnOwnerThread(delegate () { Show(MssgGral, MssgDet); }))
            {
                return;
            }
            generalLabel.Text = MssgGral ?? string.Empty;
            detailLabel.Text = MssgDet ?? string.Empty;
            if (!Visible)
            {
                if (owner != null && !owner.IsDisposed)
                {
                    Location = new Point(owner.Left + (owner.Width - Width) / 2, owner.Top + (owner.Height - Height) / 2);
                    StartPosition = FormStartPosition.Manual;
                    Show(owner);
                }
                else
                {
                    Show();
                }
            }
            Refresh();
        }

        /// <summary>
        /// Sets the progress (0 to 100); the bar stops running as a marquee.
        /// </summary>
        public void SetProgressValue(int Value)
        {
            if (OnOwnerThread(delegate () { SetProgressValue(Value); }))
            {
                return;
            }
            progressBar.Style = ProgressBarStyle.Continuous;
            progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, Value));
        }

        public new void Refresh()
        {
            if (OnOwnerThread(delegate () { Refresh(); }))
            {
                return;
            }
            base.Refresh();
        }

        public new void Hide()
        {
            if (OnOwnerThread(delegate () { Hide(); }))
            {
                return;
            }
            base.Hide();
            progressBar.Style = ProgressBarStyle.Marquee;
        }

        /// <summary>
        /// Runs the action on the owner's thread when called from another one; true when it did.
        /// </summary>
        bool OnOwnerThread(MethodInvoker action)
        {
            Control target = owner != null && owner.IsHandleCreated ? (Control)owner : this;
            if (target.IsHandleCreated && target.InvokeRequired)
            {
                target.Invoke(action);
                return true;
            }
            return false;
        }
        #endregion
    }
}
