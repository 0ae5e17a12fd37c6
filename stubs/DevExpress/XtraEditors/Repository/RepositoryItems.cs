// Stand-in for DevExpress (DevExpress.XtraEditors.Repository): the repository items the code uses (text, combo box, check box, checked combo box, progress bar).
using System;
using System.Drawing;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTextEdit : RepositoryItem
    {
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private TextEditStyles textEditStyle = TextEditStyles.Standard;

        public RepositoryItemButtonEdit()
        {
            Buttons = new EditorButtonCollection();
        }

        public EditorButtonCollection Buttons { get; private set; }

        /// <summary>DisableTextEditor: the value is picked, not typed.</summary>
        public TextEditStyles TextEditStyle
        {
            // In the combo box, HideTextEditor acts like DisableTextEditor (a drop-down list),
            // whereas DevExpress hides the text box and shows only the buttons.
            get { return textEditStyle; }
            set { textEditStyle = value; OnPropertiesChanged(); }
        }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public RepositoryItemComboBox()
        {
            Items = new ComboBoxItemCollection();
            Items.Changed += delegate { OnPropertiesChanged(); };
        }

        public ComboBoxItemCollection Items { get; private set; }
    }

    /// <summary>
    /// This item has no Items here, unlike DevExpress's, which keeps the checked combo box's items
    /// in Items.
    /// </summary>
    public class RepositoryItemCheckedComboBoxEdit : RepositoryItemButtonEdit
    {
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private CheckStyles checkStyle = CheckStyles.Standard;

        public RepositoryItemCheckEdit()
        {
            ImageOptions = new CheckEditImageOptions();
            ImageOptions.Changed += delegate { OnPropertiesChanged(); };
        }

        public CheckEditImageOptions ImageOptions { get; private set; }

        /// <summary>UserDefined: the check state is drawn with ImageOptions' images.</summary>
        public CheckStyles CheckStyle
        {
            get { return checkStyle; }
            set { checkStyle = value; OnPropertiesChanged(); }
        }

        /// <summary>The image for a cell value under a user-defined check style; null to draw a plain check box.</summary>
        public Image GetCheckImage(object value)
        {
            if (checkStyle != CheckStyles.UserDefined)
            {
                return null;
            }
            if (value == null || value is DBNull)
            {
                return ImageOptions.ImageGrayed ?? ImageOptions.ImageUnchecked;
            }
            bool isChecked;
            try
            {
                isChecked = Convert.ToBoolean(value);
            }
            catch (FormatException)
            {
                return ImageOptions.ImageGrayed ?? ImageOptions.ImageUnchecked;
            }
            return isChecked ? ImageOptions.ImageChecked : ImageOptions.ImageUnchecked;
        }
    }

    public class CheckEditImageOptions
    {
        private Image imageChecked, imageUnchecked, imageGrayed;

        internal event EventHandler Changed;

        public Image ImageChecked
        {
            get { return imageChecked; }
            set { imageChecked = value; OnChanged(); }
        }

        public Image ImageUnchecked
        {
            get { return imageUnchecked; }
            set { imageUnchecked = value; OnChanged(); }
        }

        public Image ImageGrayed
        {
            get { return imageGrayed; }
            set { imageGrayed = value; OnChanged(); }
        }

        private void OnChanged()
        {
            EventHandler handler = Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// This item has no settings of its own here, unlike DevExpress's progress bar item, which has
    /// Minimum, Maximum and step settings.
    /// </summary>
    public class RepositoryItemProgressBar : RepositoryItem
    {
    }
}
