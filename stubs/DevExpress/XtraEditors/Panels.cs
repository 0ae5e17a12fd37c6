// Stand-in for DevExpress (DevExpress.XtraEditors): container controls (PanelControl over Panel, GroupControl over GroupBox) and the form icon options.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class PanelControl : Panel, ISupportInitialize
    {
        public void BeginInit()
        {
            SuspendLayout();
        }

        public void EndInit()
        {
            ResumeLayout(true);
        }
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        public void BeginInit()
        {
            SuspendLayout();
        }

        public void EndInit()
        {
            ResumeLayout(true);
        }
    }

    /// <summary>The icon of a DevExpress form; given its form, it sets the form's Icon.</summary>
    public class FormIconOptions
    {
        private readonly Form owner;
        private Icon icon;

        public FormIconOptions()
        {
        }

        public FormIconOptions(Form owner)
        {
            this.owner = owner;
        }

        public Icon Icon
        {
            get { return icon; }
            set
            {
                icon = value;
                if (owner != null && value != null)
                {
                    owner.Icon = value;
                }
            }
        }
    }
}
