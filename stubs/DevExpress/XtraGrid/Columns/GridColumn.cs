// Stand-in for DevExpress (DevExpress.XtraGrid.Columns): a grid column (field, caption, visibility, width, grouping, format, editor, summaries) shown as a DataGridView column.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn : Component
    {
        private string fieldName = string.Empty;
        private string caption;
        private int visibleIndex = -1;
        private bool visible;
        private int width = 75;
        private int groupIndex = -1;
        private RepositoryItem columnEdit;

        public GridColumn()
        {
            OptionsColumn = new OptionsColumn(this);
            DisplayFormat = new FormatInfo();
            DisplayFormat.Changed += delegate { Changed(false); };
            Summary = new GridColumnSummaryItemCollection();
            Summary.Changed += delegate
            {
                if (View != null)
                {
                    View.UpdateFooter();
                }
            };
        }

        /// <summary>The view that holds the column.</summary>
        internal GridView View { get; set; }

        public string Name { get; set; }

        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value ?? string.Empty; Changed(true); }
        }

        /// <summary>The header text (the field name unless set).</summary>
        public string Caption
        {
            get { return string.IsNullOrEmpty(caption) ? fieldName : caption; }
            set { caption = value; Changed(false); }
        }

        /// <summary>False hides the column (VisibleIndex becomes -1).</summary>
        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value)
                {
                    return;
                }
                visible = value;
                visibleIndex = value ? (View == null ? 0 : View.NextVisibleIndex(this)) : -1;
                Changed(false);
            }
        }

        /// <summary>The column's place among the shown columns; -1 hides it.</summary>
        public int VisibleIndex
        {
            get { return visibleIndex; }
            set
            {
                visibleIndex = value;
                visible = value >= 0;
                Changed(false);
            }
        }

        public int Width
        {
            get { return width; }
            set { width = value; Changed(false); }
        }

        /// <summary>The column's place among the grouping columns; -1: not grouped. Grouped columns order the rows.</summary>
        public int GroupIndex
        {
            get { return groupIndex; }
            set
            {
                groupIndex = value;
                if (View != null)
                {
                    View.ApplySort();
                }
            }
        }

        /// <summary>The editor of the column's cells (a check edit shows check boxes).</summary>
        public RepositoryItem ColumnEdit
        {
            get { return columnEdit; }
            set
            {
                columnEdit = value;
                if (value != null)
                {
                    value.PropertiesChanged += delegate { Changed(false); };
                }
                Changed(true);
            }
        }

        public OptionsColumn OptionsColumn { get; private set; }

        public FormatInfo DisplayFormat { get; private set; }

        public GridColumnSummaryItemCollection Summary { get; private set; }

        /// <summary>The DataGridView column that shows this column now.</summary>
        internal DataGridViewColumn GridViewColumn { get; set; }

        /// <summary>Tells the view; structural changes (field, editor) rebuild its columns.</summary>
        internal void Changed(bool structural)
        {
            if (View != null)
            {
                View.OnColumnChanged(this, structural);
            }
        }
    }

    public class OptionsColumn
    {
        private readonly GridColumn owner;
        private bool allowEdit = true;

        internal OptionsColumn(GridColumn owner)
        {
            this.owner = owner;
        }

        public bool AllowEdit
        {
            get { return allowEdit; }
            set { allowEdit = value; owner.Changed(false); }
        }
    }
}
