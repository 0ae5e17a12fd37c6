// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid): the grid view, which shows the grid control's data source on its DataGridView:
// columns (caption, visibility, order, width, format, check boxes), the find box as a filter over a DataView, grouping as row order,
// selection, footer summaries, and row access by row handle (the row's index in the shown order).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridView : BaseView
    {
        private const string SelectionColumnName = "DX_CheckBoxSelectorColumn";

        private GridControl host;
        private object source;
        private DataView dataView;
        private IList rows;
        private string findFilterText = string.Empty;
        private int sortLock;
        private bool columnsDirty;
        private bool selectionColumnShown;
        private readonly HashSet<object> checkedRows = new HashSet<object>();

        public GridView()
        {
            Columns = new GridColumnCollection(this);
            OptionsView = new GridOptionsView(this);
            OptionsBehavior = new GridOptionsBehavior(this);
            OptionsFind = new GridOptionsFind(this);
            OptionsPrint = new GridOptionsPrint(this);
            OptionsMenu = new GridOptionsMenu(this);
            OptionsSelection = new GridOptionsSelection(this);
            GroupSummary = new GridGroupSummaryItemCollection();
        }

        #region Properties

        public GridColumnCollection Columns { get; private set; }

        public GridOptionsView OptionsView { get; private set; }

        public GridOptionsBehavior OptionsBehavior { get; private set; }

        public GridOptionsFind OptionsFind { get; private set; }

        public GridOptionsPrint OptionsPrint { get; private set; }

        public GridOptionsMenu OptionsMenu { get; private set; }

        public GridOptionsSelection OptionsSelection { get; private set; }

        /// <summary>Summaries per group; rows are not folded into groups here, so they are kept, not shown.</summary>
        public GridGroupSummaryItemCollection GroupSummary { get; private set; }

        /// <summary>The find box's text: only rows that contain it (in a shown column) are shown; "quoted" text is taken as one phrase.</summary>
        public string FindFilterText
        {
            get { return findFilterText; }
            set
            {
                findFilterText = value ?? string.Empty;
                if (host != null)
                {
                    host.FindText = findFilterText;
                }
                ApplyFilter();
            }
        }

        public override int RowCount
        {
            get { return rows == null ? 0 : rows.Count; }
        }

        /// <summary>Number of selected rows (checked rows in CheckBoxRowSelect mode).</summary>
        public int SelectedRowsCount
        {
            get { return GetSelectedRows().Length; }
        }

        private DataGridView Grid
        {
            get { return host == null ? null : host.Grid; }
        }

        private bool CheckBoxSelection
        {
            get { return OptionsSelection.MultiSelect && OptionsSelection.MultiSelectMode == GridMultiSelectMode.CheckBoxRowSelect; }
        }

        #endregion

        #region Rows

        /// <summary>The row object of a handle (a DataRowView for a DataTable or DataView); null for no such row.</summary>
        public object GetRow(int rowHandle)
        {
            return rows != null && rowHandle >= 0 && rowHandle < rows.Count ? rows[rowHandle] : null;
        }

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            object row = GetRow(rowHandle);
            if (row == null)
            {
                return null;
            }
            DataRowView rowView = row as DataRowView;
            if (rowView != null)
            {
                return rowView.Row.Table.Columns.Contains(fieldName) ? rowView.Row[fieldName] : null;
            }
            PropertyDescriptor property = TypeDescriptor.GetProperties(row).Find(fieldName, true);
            return property == null ? null : property.GetValue(row);
        }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            return column == null ? null : GetRowCellValue(rowHandle, column.FieldName);
        }

        public void SetRowCellValue(int rowHandle, string fieldName, object value)
        {
            object row = GetRow(rowHandle);
            DataRowView rowView = row as DataRowView;
            if (rowView != null)
            {
                rowView.Row[fieldName] = value ?? DBNull.Value;
            }
            else if (row != null)
            {
                PropertyDescriptor property = TypeDescriptor.GetProperties(row).Find(fieldName, true);
                if (property != null)
                {
                    property.SetValue(row, value);
                }
            }
            if (Grid != null)
            {
                Grid.InvalidateRow(rowHandle);
            }
            UpdateFooter();
        }

        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            if (column != null)
            {
                SetRowCellValue(rowHandle, column.FieldName, value);
            }
        }

        /// <summary>The handles of the selected rows, in the shown order.</summary>
        public int[] GetSelectedRows()
        {
            List<int> handles = new List<int>();
            if (rows == null)
            {
                return handles.ToArray();
            }
            if (CheckBoxSelection)
            {
                for (int i = 0; i < rows.Count; i++)
                {
                    if (checkedRows.Contains(RowKey(rows[i])))
                    {
                        handles.Add(i);
                    }
                }
                return handles.ToArray();
            }
            DataGridView grid = Grid;
            if (grid != null)
            {
                foreach (DataGridViewRow row in grid.SelectedRows)
                {
                    handles.Add(row.Index);
                }
                if (handles.Count == 0)
                {
                    foreach (DataGridViewCell cell in grid.SelectedCells)
                    {
                        if (!handles.Contains(cell.RowIndex))
                        {
                            handles.Add(cell.RowIndex);
                        }
                    }
                }
                if (handles.Count == 0 && grid.CurrentCell != null)
                {
                    handles.Add(grid.CurrentCell.RowIndex);
                }
            }
            handles.Sort();
            return handles.ToArray();
        }

        public void ClearSelection()
        {
            checkedRows.Clear();
            if (Grid != null)
            {
                Grid.ClearSelection();
                Grid.Invalidate();
            }
        }

        private static object RowKey(object row)
        {
            DataRowView rowView = row as DataRowView;
            return rowView != null ? rowView.Row : row;
        }

        #endregion

        #region Columns, grouping, sorting

        /// <summary>Makes a shown column for each field of the data source.</summary>
        public void PopulateColumns()
        {
            List<GridColumn> made = new List<GridColumn>();
            if (dataView != null)
            {
                foreach (DataColumn dataColumn in dataView.Table.Columns)
                {
                    GridColumn column = new GridColumn();
                    column.FieldName = dataColumn.ColumnName;
                    if (dataColumn.Caption != dataColumn.ColumnName)
                    {
                        column.Caption = dataColumn.Caption;
                    }
                    made.Add(column);
                }
            }
            else if (rows is ITypedList)
            {
                foreach (PropertyDescriptor property in ((ITypedList)rows).GetItemProperties(null))
                {
                    GridColumn column = new GridColumn();
                    column.FieldName = property.Name;
                    made.Add(column);
                }
            }
            else if (rows != null && rows.Count > 0 && rows[0] != null)
            {
                foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(rows[0]))
                {
                    GridColumn column = new GridColumn();
                    column.FieldName = property.Name;
                    made.Add(column);
                }
            }
            for (int i = 0; i < made.Count; i++)
            {
                made[i].VisibleIndex = i;
            }
            // The new columns are added after any columns already in Columns, and none is removed,
            // while DevExpress's PopulateColumns replaces the existing columns.
            Columns.AddRange(made.ToArray());
        }

        /// <summary>Fits each column to its content.</summary>
        public void BestFitColumns()
        {
            DataGridView grid = Grid;
            if (grid == null)
            {
                return;
            }
            foreach (GridColumn column in Columns)
            {
                DataGridViewColumn gridColumn = column.GridViewColumn;
                if (gridColumn == null || !gridColumn.Visible)
                {
                    continue;
                }
                int width = gridColumn.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, true);
                if (OptionsView.ColumnAutoWidth)
                {
                    gridColumn.FillWeight = Math.Max(1, width);
                }
                else
                {
                    gridColumn.Width = width;
                }
            }
        }

        /// <summary>Groups never fold here: every group's rows are shown already.</summary>
        public void ExpandAllGroups()
        {
            if (Grid != null)
            {
                Grid.Invalidate();
            }
        }

        /// <summary>Ungroups every column.</summary>
        public void ClearGrouping()
        {
            sortLock++;
            foreach (GridColumn column in Columns)
            {
                column.GroupIndex = -1;
            }
            sortLock--;
            ApplySort();
        }

        /// <summary>Holds the row order until EndSort.</summary>
        public void BeginSort()
        {
            sortLock++;
        }

        public void EndSort()
        {
            if (sortLock > 0)
            {
                sortLock--;
            }
            ApplySort();
        }

        /// <summary>Orders the rows by the grouped columns (in GroupIndex order), so each group's rows stand together.</summary>
        internal void ApplySort()
        {
            // Rows are reordered only when the source is a DataTable, a DataSet or a DataView,
            // because other sources leave dataView null. DevExpress groups the rows of any bound
            // list. Grouping here is a plain ascending sort with no group rows, so every handle is
            // a data row index. In DevExpress, group rows have negative handles.
            if (sortLock > 0 || dataView == null)
            {
                return;
            }
            List<GridColumn> grouped = new List<GridColumn>();
            foreach (GridColumn column in Columns)
            {
                if (column.GroupIndex >= 0 && dataView.Table.Columns.Contains(column.FieldName))
                {
                    grouped.Add(column);
                }
            }
            grouped.Sort((a, b) => a.GroupIndex.CompareTo(b.GroupIndex));
            StringBuilder sort = new StringBuilder();
            foreach (GridColumn column in grouped)
            {
                if (sort.Length > 0)
                {
                    sort.Append(", ");
                }
                sort.Append(QuoteName(column.FieldName)).Append(" ASC");
            }
            if (grouped.Count > 0 || groupedSortApplied)
            {
                dataView.Sort = sort.ToString();
                groupedSortApplied = grouped.Count > 0;
            }
            UpdateFooter();
        }

        private bool groupedSortApplied;

        internal int NextVisibleIndex(GridColumn except)
        {
            int next = 0;
            foreach (GridColumn column in Columns)
            {
                if (column != except && column.VisibleIndex >= next)
                {
                    next = column.VisibleIndex + 1;
                }
            }
            return next;
        }

        internal void OnColumnsChanged()
        {
            SyncColumns();
        }

        internal void OnColumnChanged(GridColumn column, bool structural)
        {
            if (structural || column.GridViewColumn == null)
            {
                SyncColumns();
                return;
            }
            if (IsInitializing)
            {
                columnsDirty = true;
                return;
            }
            UpdateColumn(column);
            ApplyColumnOrder();
            UpdateFooter();
        }

        /// <summary>Makes the DataGridView's columns from Columns.</summary>
        private void SyncColumns()
        {
            DataGridView grid = Grid;
            if (grid == null || IsInitializing || (host != null && host.IsInitializing))
            {
                columnsDirty = true;
                return;
            }
            columnsDirty = false;
            grid.SuspendLayout();
            grid.Columns.Clear();
            selectionColumnShown = CheckBoxSelection;
            if (selectionColumnShown)
            {
                DataGridViewCheckBoxColumn selector = new DataGridViewCheckBoxColumn();
                selector.Name = SelectionColumnName;
                selector.HeaderText = string.Empty;
                selector.Width = 28;
                selector.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                selector.Frozen = true;
                selector.SortMode = DataGridViewColumnSortMode.NotSortable;
                grid.Columns.Add(selector);
            }
            foreach (GridColumn column in Columns)
            {
                DataGridViewColumn gridColumn = IsBooleanField(column.FieldName)
                    ? (DataGridViewColumn)new DataGridViewCheckBoxColumn()
                    : new DataGridViewTextBoxColumn();
                gridColumn.DataPropertyName = column.FieldName;
                gridColumn.Name = string.IsNullOrEmpty(column.Name) ? column.FieldName : column.Name;
                gridColumn.SortMode = DataGridViewColumnSortMode.Automatic;
                gridColumn.Tag = column;
                column.GridViewColumn = gridColumn;
                grid.Columns.Add(gridColumn);
                UpdateColumn(column);
            }
            ApplyColumnOrder();
            grid.ResumeLayout();
            UpdateFooter();
        }

        private bool IsBooleanField(string fieldName)
        {
            return dataView != null && dataView.Table.Columns.Contains(fieldName) &&
                dataView.Table.Columns[fieldName].DataType == typeof(bool);
        }

        private void UpdateColumn(GridColumn column)
        {
            DataGridViewColumn gridColumn = column.GridViewColumn;
            if (gridColumn == null)
            {
                return;
            }
            gridColumn.HeaderText = column.Caption;
            gridColumn.Visible = column.Visible;
            if (column.Width > 0)
            {
                gridColumn.Width = column.Width;
                gridColumn.FillWeight = column.Width;
            }
            gridColumn.ReadOnly = !OptionsBehavior.Editable || !column.OptionsColumn.AllowEdit;
        }

        /// <summary>Shows the visible columns in VisibleIndex order (after the selection column).</summary>
        private void ApplyColumnOrder()
        {
            DataGridView grid = Grid;
            if (grid == null)
            {
                return;
            }
            List<GridColumn> ordered = new List<GridColumn>();
            foreach (GridColumn column in Columns)
            {
                if (column.GridViewColumn != null)
                {
                    ordered.Add(column);
                }
            }
            List<GridColumn> byIndex = new List<GridColumn>(ordered);
            ordered.Sort((a, b) =>
            {
                int ka = a.VisibleIndex >= 0 ? a.VisibleIndex : int.MaxValue;
                int kb = b.VisibleIndex >= 0 ? b.VisibleIndex : int.MaxValue;
                return ka != kb ? ka.CompareTo(kb) : byIndex.IndexOf(a).CompareTo(byIndex.IndexOf(b));
            });
            int display = selectionColumnShown ? 1 : 0;
            foreach (GridColumn column in ordered)
            {
                column.GridViewColumn.DisplayIndex = display++;
            }
        }

        #endregion

        #region Data source, options, filter, footer

        public override void RefreshData()
        {
            if (host != null)
            {
                SetDataSource(host.DataSource);
            }
        }

        internal override void AttachTo(GridControl grid)
        {
            if (host != null)
            {
                DataGridView old = host.Grid;
                old.CellFormatting -= OnCellFormatting;
                old.CellPainting -= OnCellPainting;
                old.DataError -= OnDataError;
                old.CellValueNeeded -= OnCellValueNeeded;
                old.CellValuePushed -= OnCellValuePushed;
                old.CurrentCellDirtyStateChanged -= OnCurrentCellDirtyStateChanged;
                old.DataBindingComplete -= OnDataBindingComplete;
                host.FindTextChanged -= OnFindTextChanged;
                host.HandleCreated -= OnHostHandleCreated;
            }
            host = grid;
            if (host != null)
            {
                DataGridView dataGrid = host.Grid;
                dataGrid.CellFormatting += OnCellFormatting;
                dataGrid.CellPainting += OnCellPainting;
                dataGrid.DataError += OnDataError;
                dataGrid.CellValueNeeded += OnCellValueNeeded;
                dataGrid.CellValuePushed += OnCellValuePushed;
                dataGrid.CurrentCellDirtyStateChanged += OnCurrentCellDirtyStateChanged;
                dataGrid.DataBindingComplete += OnDataBindingComplete;
                host.FindTextChanged += OnFindTextChanged;
                host.HandleCreated += OnHostHandleCreated;
                host.FindText = findFilterText;
                ApplyOptions();
            }
        }

        internal override void SetDataSource(object dataSource)
        {
            if (dataView != null)
            {
                dataView.ListChanged -= OnListChanged;
            }
            source = dataSource;
            dataView = null;
            rows = null;
            DataTable table = dataSource as DataTable;
            DataSet dataSet = dataSource as DataSet;
            if (dataSet != null && dataSet.Tables.Count > 0)
            {
                table = dataSet.Tables[0];
            }
            DataView givenView = dataSource as DataView;
            if (table != null)
            {
                dataView = new DataView(table);
            }
            else if (givenView != null)
            {
                dataView = new DataView(givenView.Table, givenView.RowFilter, givenView.Sort, givenView.RowStateFilter);
            }
            if (dataView != null)
            {
                rows = dataView;
                dataView.ListChanged += OnListChanged;
            }
            else if (dataSource is IList)
            {
                rows = (IList)dataSource;
            }
            else if (dataSource is IListSource)
            {
                rows = ((IListSource)dataSource).GetList();
            }
            if (Columns.Count == 0 && rows != null)
            {
                PopulateColumns();
            }
            DataGridView grid = Grid;
            if (grid != null)
            {
                grid.DataSource = null;
                SyncColumns();
                grid.DataSource = rows;
            }
            ApplyFilter();
            ApplySort();
        }

        protected override void OnEndInit()
        {
            if (columnsDirty)
            {
                SyncColumns();
            }
            ApplyOptions();
        }

        /// <summary>Shows the option groups' settings on the grid.</summary>
        internal void ApplyOptions()
        {
            DataGridView grid = Grid;
            if (grid == null || IsInitializing)
            {
                return;
            }
            grid.AutoSizeColumnsMode = OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            grid.MultiSelect = OptionsSelection.MultiSelect && OptionsSelection.MultiSelectMode != GridMultiSelectMode.CheckBoxRowSelect;
            grid.SelectionMode = OptionsSelection.MultiSelectMode == GridMultiSelectMode.CellSelect
                ? DataGridViewSelectionMode.CellSelect
                : DataGridViewSelectionMode.FullRowSelect;
            host.FindPanelVisible = OptionsFind.AlwaysVisible;
            if (selectionColumnShown != CheckBoxSelection)
            {
                SyncColumns();
            }
            else
            {
                foreach (GridColumn column in Columns)
                {
                    UpdateColumn(column);
                }
            }
            ApplyFilter();
            UpdateFooter();
        }

        /// <summary>Keeps the rows that contain the find box's text.</summary>
        private void ApplyFilter()
        {
            // Only sources held in a DataView are filtered, so a list source shows every row
            // whatever the find text is, while DevExpress's find panel filters any source.
            if (dataView == null)
            {
                return;
            }
            string filter = string.Empty;
            string find = findFilterText.Trim();
            if (find.Length >= 2 && find[0] == '"' && find[find.Length - 1] == '"')
            {
                find = find.Substring(1, find.Length - 2);
            }
            if (find.Length > 0)
            {
                StringBuilder any = new StringBuilder();
                // Only the surrounding quotes are removed, so unquoted text with spaces is also
                // matched as one substring. DevExpress's find panel searches each space-separated
                // word on its own unless the text is quoted.
                string pattern = "'%" + EscapeLike(find) + "%'";
                foreach (GridColumn column in Columns)
                {
                    if (column.Visible && dataView.Table.Columns.Contains(column.FieldName))
                    {
                        if (any.Length > 0)
                        {
                            any.Append(" OR ");
                        }
                        any.Append("CONVERT(").Append(QuoteName(column.FieldName)).Append(", 'System.String') LIKE ").Append(pattern);
                    }
                }
                filter = any.ToString();
            }
            if (dataView.RowFilter != filter)
            {
                dataView.RowFilter = filter;
            }
            UpdateFooter();
        }

        private static string QuoteName(string name)
        {
            return "[" + name.Replace("\\", "\\\\").Replace("]", "\\]") + "]";
        }

        private static string EscapeLike(string text)
        {
            StringBuilder escaped = new StringBuilder();
            foreach (char c in text)
            {
                if (c == '*' || c == '%' || c == '[' || c == ']')
                {
                    escaped.Append('[').Append(c).Append(']');
                }
                else if (c == '\'')
                {
                    escaped.Append("''");
                }
                else
                {
                    escaped.Append(c);
                }
            }
            return escaped.ToString();
        }

        /// <summary>Shows the columns' footer summaries over the shown rows, once the current changes are done (rows often change
        /// one by one in a loop).</summary>
        internal void UpdateFooter()
        {
            if (host == null)
            {
                return;
            }
            host.Footer.Visible = OptionsView.ShowFooter;
            if (!OptionsView.ShowFooter || footerPending)
            {
                return;
            }
            footerPending = true;
            if (host.IsHandleCreated)
            {
                host.BeginInvoke(new MethodInvoker(UpdateFooterNow));
            }
        }

        private bool footerPending;

        private void UpdateFooterNow()
        {
            footerPending = false;
            if (host == null || !OptionsView.ShowFooter)
            {
                return;
            }
            // Every column's summaries are joined into one text line on the host's footer, for
            // example "Price: 12.50    Qty: 3". DevExpress draws each summary in the footer cell
            // under its own column.
            StringBuilder text = new StringBuilder();
            foreach (GridColumn column in Columns)
            {
                foreach (GridSummaryItem item in column.Summary)
                {
                    string field = string.IsNullOrEmpty(item.FieldName) ? column.FieldName : item.FieldName;
                    List<object> values = new List<object>();
                    if (item.SummaryType == DevExpress.Data.SummaryItemType.Count)
                    {
                        values.AddRange(new object[RowCount]);
                    }
                    else
                    {
                        for (int i = 0; i < RowCount; i++)
                        {
                            values.Add(GetRowCellValue(i, field));
                        }
                    }
                    if (text.Length > 0)
                    {
                        text.Append("    ");
                    }
                    text.Append(column.Caption).Append(": ").Append(item.GetDisplayText(item.Calculate(values)));
                }
            }
            host.Footer.Text = text.ToString();
        }

        private void OnHostHandleCreated(object sender, EventArgs e)
        {
            if (footerPending)
            {
                UpdateFooterNow();
            }
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.Reset || e.ListChangedType == ListChangedType.ItemAdded ||
                e.ListChangedType == ListChangedType.ItemDeleted || e.ListChangedType == ListChangedType.ItemChanged)
            {
                UpdateFooter();
            }
        }

        private void OnFindTextChanged(object sender, EventArgs e)
        {
            if (host != null && host.FindText != findFilterText)
            {
                FindFilterText = host.FindText;
            }
        }

        #endregion

        #region DataGridView events

        private GridColumn ColumnAt(int columnIndex)
        {
            DataGridView grid = Grid;
            if (grid == null || columnIndex < 0 || columnIndex >= grid.Columns.Count)
            {
                return null;
            }
            return grid.Columns[columnIndex].Tag as GridColumn;
        }

        /// <summary>Shows values under the column's DisplayFormat.</summary>
        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            GridColumn column = ColumnAt(e.ColumnIndex);
            if (column == null || column.DisplayFormat.IsEmpty || column.ColumnEdit is RepositoryItemCheckEdit || e.Value is bool)
            {
                return;
            }
            e.Value = column.DisplayFormat.GetDisplayText(e.Value);
            e.FormattingApplied = true;
        }

        /// <summary>Draws check edit cells: the user-defined images, or a check box for a field that is not boolean.</summary>
        private void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            GridColumn column = ColumnAt(e.ColumnIndex);
            RepositoryItemCheckEdit checkEdit = column == null ? null : column.ColumnEdit as RepositoryItemCheckEdit;
            if (checkEdit == null)
            {
                return;
            }
            Image image = checkEdit.GetCheckImage(e.Value);
            bool boolColumn = Grid.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn;
            if (image == null && boolColumn)
            {
                return;
            }
            e.PaintBackground(e.CellBounds, true);
            if (image != null)
            {
                int x = e.CellBounds.X + (e.CellBounds.Width - image.Width) / 2;
                int y = e.CellBounds.Y + (e.CellBounds.Height - image.Height) / 2;
                e.Graphics.DrawImage(image, x, y, image.Width, image.Height);
            }
            else
            {
                bool isChecked = false;
                try
                {
                    isChecked = e.Value != null && !(e.Value is DBNull) && Convert.ToBoolean(e.Value);
                }
                catch (FormatException)
                {
                }
                Rectangle box = new Rectangle(e.CellBounds.X + (e.CellBounds.Width - 13) / 2, e.CellBounds.Y + (e.CellBounds.Height - 13) / 2, 13, 13);
                ControlPaint.DrawCheckBox(e.Graphics, box, isChecked ? ButtonState.Checked | ButtonState.Flat : ButtonState.Normal | ButtonState.Flat);
            }
            e.Handled = true;
        }

        /// <summary>A value that the cell cannot show is shown empty instead of stopping the grid.</summary>
        private void OnDataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.ThrowException = false;
        }

        private void OnCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (selectionColumnShown && e.ColumnIndex == 0)
            {
                e.Value = checkedRows.Contains(RowKey(GetRow(e.RowIndex)));
            }
        }

        private void OnCellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            if (selectionColumnShown && e.ColumnIndex == 0)
            {
                object key = RowKey(GetRow(e.RowIndex));
                if (key == null)
                {
                    return;
                }
                if (e.Value is bool && (bool)e.Value)
                {
                    checkedRows.Add(key);
                }
                else
                {
                    checkedRows.Remove(key);
                }
            }
        }

        /// <summary>A click on a check box takes effect at once.</summary>
        private void OnCurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridView grid = Grid;
            if (grid != null && grid.IsCurrentCellDirty && grid.CurrentCell is DataGridViewCheckBoxCell)
            {
                grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void OnDataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            ApplyColumnOrder();
            UpdateFooter();
        }

        #endregion
    }
}
