// Stand-in for DevExpress (DevExpress.XtraBars): a bar item that hosts an editor (a ToolStripTextBox of EditWidth).
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    public class BarEditItem : BarItem
    {
        private int editWidth = 100;
        private object editValue;
        private BarItemLinkAlignment alignment = BarItemLinkAlignment.Default;

        public BarItemLinkAlignment Alignment
        {
            get { return alignment; }
            set { alignment = value; UpdateLinks(); }
        }

        public RepositoryItem Edit { get; set; }

        public int EditWidth
        {
            get { return editWidth; }
            set { editWidth = value; UpdateLinks(); }
        }

        public object EditValue
        {
            get { return editValue; }
            set { editValue = value; UpdateLinks(); }
        }

        /// <summary>
        /// Edit is ignored here: every link shows a plain text box and EditValue becomes its text
        /// as a string, whereas DevExpress shows the in-place editor that Edit describes.
        /// </summary>
        protected internal override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
        {
            ToolStripTextBox box = new ToolStripTextBox();
            box.AutoSize = false;
            box.TextChanged += delegate { editValue = box.Text; };
            return box;
        }

        protected internal override void ApplyTo(ToolStripItem toolItem, BarItemLink link)
        {
            toolItem.Name = Name;
            toolItem.Enabled = Enabled;
            toolItem.Visible = IsVisibleAtRuntime;
            toolItem.Alignment = alignment == BarItemLinkAlignment.Right ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left;
            ToolStripTextBox box = toolItem as ToolStripTextBox;
            if (box != null)
            {
                box.Size = new System.Drawing.Size(editWidth, box.Height);
                string text = editValue == null ? string.Empty : editValue.ToString();
                if (box.Text != text)
                {
                    box.Text = text;
                }
            }
        }
    }
}
