// Stand-in for DevExpress (DevExpress.XtraGrid.Columns): the columns of a grid view, found by index or by field name.
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumnCollection : IEnumerable<GridColumn>
    {
        private readonly GridView view;
        private readonly List<GridColumn> columns = new List<GridColumn>();

        internal GridColumnCollection(GridView view)
        {
            this.view = view;
        }

        public int Count
        {
            get { return columns.Count; }
        }

        public GridColumn this[int index]
        {
            get { return columns[index]; }
        }

        /// <summary>The column of a field (or, failing that, of that name); null when there is none.</summary>
        public GridColumn this[string fieldName]
        {
            get { return ColumnByFieldName(fieldName) ?? columns.Find(c => c.Name == fieldName); }
        }

        private GridColumn ColumnByFieldName(string fieldName)
        {
            return columns.Find(c => string.Equals(c.FieldName, fieldName, System.StringComparison.OrdinalIgnoreCase));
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
            foreach (GridColumn column in columns)
            {
                column.View = null;
            }
            columns.Clear();
            view.OnColumnsChanged();
        }

        private void Attach(GridColumn column)
        {
            if (!columns.Contains(column))
            {
                columns.Add(column);
                column.View = view;
            }
        }

        public IEnumerator<GridColumn> GetEnumerator()
        {
            return columns.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return columns.GetEnumerator();
        }
    }
}
