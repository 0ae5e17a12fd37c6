// Stand-in for DevExpress (DevExpress.XtraGrid.Columns): the columns of a grid view, found by index or by field name.
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumnCollection : DevExpress.Utils.OwnedItemCollection<GridColumn>
    {
        private readonly GridView view;

        internal GridColumnCollection(GridView view)
        {
            this.view = view;
        }

        /// <summary>The column of a field (or, failing that, of that name); null when there is none.</summary>
        public GridColumn this[string fieldName]
        {
            get { return ColumnByFieldName(fieldName) ?? Items.Find(c => c.Name == fieldName); }
        }

        private GridColumn ColumnByFieldName(string fieldName)
        {
            return Items.Find(c => string.Equals(c.FieldName, fieldName, System.StringComparison.OrdinalIgnoreCase));
        }

        public void AddRange(GridColumn[] range)
        {
            foreach (GridColumn column in range)
            {
                Attach(column);
            }
            view.OnColumnsChanged();
        }

        public void Clear()
        {
            foreach (GridColumn column in Items)
            {
                column.View = null;
            }
            Items.Clear();
            view.OnColumnsChanged();
        }

        private void Attach(GridColumn column)
        {
            if (!Items.Contains(column))
            {
                Items.Add(column);
                column.View = view;
            }
        }
    }
}
