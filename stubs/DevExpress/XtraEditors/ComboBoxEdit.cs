// Stand-in for DevExpress (DevExpress.XtraEditors): a combo box editor (System.Windows.Forms.ComboBox) whose items live in Properties.Items.
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class ComboBoxEdit : ComboBox
    {
        public ComboBoxEdit()
        {
            Properties = new RepositoryItemComboBox();
            Properties.PropertiesChanged += delegate { ApplyProperties(); };
        }

        public RepositoryItemComboBox Properties { get; private set; }

        public IDXMenuManager MenuManager { get; set; }

        public IStyleController StyleController { get; set; }

        /// <summary>The selected item's index; an index outside the items means no selection (-1), as in DevExpress.</summary>
        public override int SelectedIndex
        {
            get { return base.SelectedIndex; }
            set { base.SelectedIndex = value < 0 || value >= Items.Count ? -1 : value; }
        }

        /// <summary>The edited value: the selected item, or the typed text.</summary>
        public object EditValue
        {
            get { return SelectedIndex >= 0 ? SelectedItem : Text; }
            set
            {
                int index = value == null ? -1 : Items.IndexOf(value);
                if (index >= 0 || value == null || (value is string && ((string)value).Length == 0))
                {
                    SelectedIndex = index;
                }
                if (index < 0 && DropDownStyle != ComboBoxStyle.DropDownList)
                {
                    Text = value == null ? string.Empty : value.ToString();
                }
            }
        }

        /// <summary>Shows Properties' items and text style on the combo box, keeping the selected item when it is still there.</summary>
        private void ApplyProperties()
        {
            ComboBoxStyle style = Properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            if (DropDownStyle != style)
            {
                DropDownStyle = style;
            }
            object[] wanted = Properties.Items.ToArray();
            bool same = wanted.Length == Items.Count;
            for (int i = 0; same && i < wanted.Length; i++)
            {
                same = Equals(wanted[i], Items[i]);
            }
            if (!same)
            {
                object selected = SelectedItem;
                BeginUpdate();
                Items.Clear();
                Items.AddRange(wanted);
                EndUpdate();
                if (selected != null && Items.Contains(selected))
                {
                    SelectedItem = selected;
                }
            }
        }
    }
}
