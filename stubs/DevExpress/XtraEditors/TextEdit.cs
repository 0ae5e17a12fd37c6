// Stand-in for DevExpress (DevExpress.XtraEditors): a text editor (System.Windows.Forms.TextBox).
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class TextEdit : TextBox
    {
        public TextEdit()
        {
            // Nothing listens to Properties here, so its settings never reach the text box, unlike
            // DevExpress.
            Properties = new RepositoryItemTextEdit();
        }

        public RepositoryItemTextEdit Properties { get; private set; }

        public IDXMenuManager MenuManager { get; set; }

        public IStyleController StyleController { get; set; }
    }
}
