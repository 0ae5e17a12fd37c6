// Stand-in for DevExpress (DevExpress.XtraGrid): summary items (count, sum … of a field) of a column footer or of groups, and their collections.
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid
{
    public class GridSummaryItem
    {
        private SummaryItemType summaryType = SummaryItemType.None;
        private string fieldName = string.Empty;
        private string displayFormat = string.Empty;

        public GridSummaryItem()
        {
        }

        public GridSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat)
        {
            this.summaryType = summaryType;
            this.fieldName = fieldName ?? string.Empty;
            this.displayFormat = displayFormat ?? string.Empty;
        }

        internal event EventHandler Changed;

        public SummaryItemType SummaryType
        {
            get { return summaryType; }
            set { summaryType = value; OnChanged(); }
        }

        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value ?? string.Empty; OnChanged(); }
        }

        /// <summary>How the value shows: a composite format such as "{0}" or "Total = {0:n2}" (empty: the value's own text).</summary>
        public string DisplayFormat
        {
            get { return displayFormat; }
            set { displayFormat = value ?? string.Empty; OnChanged(); }
        }

        /// <summary>The value's text under DisplayFormat.</summary>
        public string GetDisplayText(object value)
        {
            if (displayFormat.Length == 0)
            {
                return Convert.ToString(value);
            }
            return displayFormat.Contains("{") ? string.Format(displayFormat, value) : displayFormat + " " + value;
        }

        /// <summary>The summary of the field over values (one per row).</summary>
        public object Calculate(IList<object> values)
        {
            switch (summaryType)
            {
                case SummaryItemType.Count:
                    return values.Count;
                case SummaryItemType.Sum:
                case SummaryItemType.Average:
                case SummaryItemType.Min:
                case SummaryItemType.Max:
                    decimal sum = 0m;
                    decimal? min = null, max = null;
                    int n = 0;
                    foreach (object value in values)
                    {
                        if (value == null || value is DBNull)
                        {
                            continue;
                        }
                        decimal d;
                        try
                        {
                            // Only values that convert to decimal take part, so dates and text are
                            // skipped and Min or Max over such a column gives null, while
                            // DevExpress compares any comparable values such as dates.
                            d = Convert.ToDecimal(value);
                        }
                        catch (FormatException)
                        {
                            continue;
                        }
                        catch (InvalidCastException)
                        {
                            continue;
                        }
                        sum += d;
                        min = min.HasValue ? Math.Min(min.Value, d) : d;
                        max = max.HasValue ? Math.Max(max.Value, d) : d;
                        n++;
                    }
                    if (summaryType == SummaryItemType.Sum)
                    {
                        return sum;
                    }
                    if (summaryType == SummaryItemType.Average)
                    {
                        return n == 0 ? (object)null : sum / n;
                    }
                    return summaryType == SummaryItemType.Min ? min : max;
                default:
                    return null;
            }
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

    /// <summary>A summary shown in a column's footer.</summary>
    public class GridColumnSummaryItem : GridSummaryItem
    {
        public GridColumnSummaryItem()
        {
        }

        public GridColumnSummaryItem(SummaryItemType summaryType, string fieldName, string displayFormat)
            : base(summaryType, fieldName, displayFormat)
        {
        }
    }

    /// <summary>A summary computed per group of rows.</summary>
    public class GridGroupSummaryItem : GridSummaryItem
    {
        public GridGroupSummaryItem()
        {
        }

        public GridGroupSummaryItem(SummaryItemType summaryType, string fieldName, GridColumn showInGroupColumnFooter, string displayFormat)
            : base(summaryType, fieldName, displayFormat)
        {
            ShowInGroupColumnFooter = showInGroupColumnFooter;
        }

        public GridColumn ShowInGroupColumnFooter { get; set; }
    }

    public class GridSummaryItemCollection : IEnumerable<GridSummaryItem>
    {
        private readonly List<GridSummaryItem> items = new List<GridSummaryItem>();

        internal event EventHandler Changed;

        public int Count
        {
            get { return items.Count; }
        }

        public GridSummaryItem this[int index]
        {
            get { return items[index]; }
        }

        public GridSummaryItem Add(GridSummaryItem item)
        {
            items.Add(item);
            item.Changed += OnChanged;
            OnChanged(this, EventArgs.Empty);
            return item;
        }

        public void AddRange(GridSummaryItem[] range)
        {
            foreach (GridSummaryItem item in range)
            {
                items.Add(item);
                item.Changed += OnChanged;
            }
            OnChanged(this, EventArgs.Empty);
        }

        private void OnChanged(object sender, EventArgs e)
        {
            EventHandler handler = Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public IEnumerator<GridSummaryItem> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    /// <summary>The footer summaries of a column.</summary>
    public class GridColumnSummaryItemCollection : GridSummaryItemCollection
    {
    }

    /// <summary>The group summaries of a view.</summary>
    public class GridGroupSummaryItemCollection : GridSummaryItemCollection
    {
    }
}
