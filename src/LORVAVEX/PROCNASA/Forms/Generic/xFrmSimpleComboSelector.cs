/*
 * Builds its controls in code at fixed positions, with no layout logic. The controls are exposed
 * as properties so a caller can set the captions and items before showing the dialog modally, then
 * read the choice from ComboBoxEdit when ShowDialog returns OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace LORVAVEX.PROCNASA.Forms.Generic
{
    /// <summary>
    /// A small dialog that asks the user to pick one value from a list: instructions, a caption
    /// for the list, the list, and Aceptar/Cancelar. ShowDialog returns OK when the user accepts.
    /// </summary>
    public class xFrmSimpleComboSelector : Form
    {
        #region "Controles"
        /// <summary>
        /// The setters are private, so the constructor creates each control once; callers can
        /// change their contents but cannot replace them.
        /// </summary>
        public LabelControl InstructionsLabelControl { get; private set; }
        public LabelControl LabelControl { get; private set; }
        public ComboBoxEdit ComboBoxEdit { get; private set; }
        #endregion

        #region "Constructores"
        public xFrmSimpleComboSelector()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(380, 150);

            InstructionsLabelControl = new LabelControl();
            InstructionsLabelControl.Location = new Point(12, 12);
            InstructionsLabelControl.Size = new Size(356, 34);

            LabelControl = new LabelControl();
            LabelControl.Location = new Point(12, 56);
            LabelControl.Size = new Size(100, 20);

            ComboBoxEdit = new ComboBoxEdit();
            // The combo starts just right of the 100-wide caption at x 12 (12 + 100 = 112, a
            // 6-pixel gap) and ends at x 368, leaving the same 12-pixel margin inside the 380-wide
            // client area.
            ComboBoxEdit.Location = new Point(118, 53);
            ComboBoxEdit.Size = new Size(250, 20);

            // Each button's DialogResult closes the modal dialog with that result when clicked, so
            // no click handlers are needed.
            Button acceptButton = new Button() { Text = "Aceptar", DialogResult = DialogResult.OK, Location = new Point(212, 110), Size = new Size(75, 25) };
            Button cancelButton = new Button() { Text = "Cancelar", DialogResult = DialogResult.Cancel, Location = new Point(293, 110), Size = new Size(75, 25) };
            // These make Enter act as Aceptar and Escape as Cancelar.
            AcceptButton = acceptButton;
            CancelButton = cancelButton;

            Controls.Add(InstructionsLabelControl);
            Controls.Add(LabelControl);
            Controls.Add(ComboBoxEdit);
            Controls.Add(acceptButton);
            Controls.Add(cancelButton);
        }
        #endregion
    }
}
