using DevExpress.XtraGrid.Views.Grid;

namespace LORVAVEX.MINETRA.WinForms.Common
{
    /// <summary>
    /// Lets the user select rows of a grid view by a check box column, and gives the selected rows back
    /// in the order the view shows them.
    /// </summary>
    public class GridCheckBoxRowSelector
    {
        #region Fields

        private readonly GridView view;

        #endregion

        #region Constructors

        /// <summary>
        /// A selector with no view: it has no selected rows.
        /// </summary>
        public GridCheckBoxRowSelector()
        {
        }

        /// <summary>
        /// Turns on multi-row selection by check box on the view.
        /// </summary>
        public GridCheckBoxRowSelector(GridView view)
        {
            this.view = view;
            if (view != null)
            {
                view.OptionsSelection.MultiSelect = true;
                view.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CheckBoxRowSelect;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Number of rows checked.
        /// </summary>
        public int SelectedCount
        {
            get
            {
                return view == null ? 0 : view.SelectedRowsCount;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The index-th checked row (a DataRowView when the view is bound to a table); null when there is
        /// no such row.
        /// </summary>
        public object GetSelectedRow(int index)
        {
            if (view == null)
            {
                return null;
            }
            int[] handles = view.GetSelectedRows();
            if (index < 0 || index >= handles.Length)
            {
                return null;
            }
            return view.GetRow(handles[index]);
        }

        /// <summary>
        /// Unchecks every row.
        /// </summary>
        public void ClearSelection()
        {
            if (view != null)
            {
                view.ClearSelection();
            }
        }

        #endregion
    }
}
