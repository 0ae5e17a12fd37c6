// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid): the option groups of a grid view; each change is shown on the view's DataGridView.
namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridMultiSelectMode
    {
        RowSelect,
        CellSelect,
        CheckBoxRowSelect
    }

    /// <summary>Base of the option groups: a change tells the view.</summary>
    public abstract class ViewOptionsBase
    {
        private readonly GridView view;

        internal ViewOptionsBase(GridView view)
        {
            this.view = view;
        }

        protected void OnChanged()
        {
            view.ApplyOptions();
        }
    }

    public class GridOptionsView : ViewOptionsBase
    {
        private bool columnAutoWidth = true;
        private bool showFooter;

        internal GridOptionsView(GridView view) : base(view)
        {
        }

        /// <summary>True: the columns share the grid's width.</summary>
        public bool ColumnAutoWidth
        {
            get { return columnAutoWidth; }
            set { columnAutoWidth = value; OnChanged(); }
        }

        /// <summary>True: the footer with the columns' summaries shows under the rows.</summary>
        public bool ShowFooter
        {
            get { return showFooter; }
            set { showFooter = value; OnChanged(); }
        }
    }

    public class GridOptionsBehavior : ViewOptionsBase
    {
        private bool editable = true;

        internal GridOptionsBehavior(GridView view) : base(view)
        {
        }

        /// <summary>False: no cell can be edited.</summary>
        public bool Editable
        {
            get { return editable; }
            set { editable = value; OnChanged(); }
        }
    }

    public class GridOptionsFind : ViewOptionsBase
    {
        private bool alwaysVisible;

        internal GridOptionsFind(GridView view) : base(view)
        {
        }

        /// <summary>True: the find box shows over the rows; its text keeps the rows that contain it.</summary>
        public bool AlwaysVisible
        {
            get { return alwaysVisible; }
            set { alwaysVisible = value; OnChanged(); }
        }
    }

    public class GridOptionsPrint : ViewOptionsBase
    {
        internal GridOptionsPrint(GridView view) : base(view)
        {
        }

        /// <summary>Whether a printout fits the columns to the page width; there is no printing here, the value is kept.</summary>
        public bool AutoWidth { get; set; } = true;
    }

    public class GridOptionsMenu : ViewOptionsBase
    {
        internal GridOptionsMenu(GridView view) : base(view)
        {
        }

        /// <summary>Whether the column menu offers to show the footer; there is no column menu here, the value is kept.</summary>
        public bool ShowFooterItem { get; set; }
    }

    public class GridOptionsSelection : ViewOptionsBase
    {
        private bool multiSelect;
        private GridMultiSelectMode multiSelectMode = GridMultiSelectMode.RowSelect;

        internal GridOptionsSelection(GridView view) : base(view)
        {
        }

        public bool MultiSelect
        {
            get { return multiSelect; }
            set { multiSelect = value; OnChanged(); }
        }

        /// <summary>CheckBoxRowSelect: a check box column at the left selects rows.</summary>
        public GridMultiSelectMode MultiSelectMode
        {
            get { return multiSelectMode; }
            set { multiSelectMode = value; OnChanged(); }
        }
    }
}
