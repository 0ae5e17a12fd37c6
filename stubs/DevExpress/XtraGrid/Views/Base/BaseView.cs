// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base): the base of grid views (a view shows the grid control's data).
using System.ComponentModel;

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract class BaseView : Component, ISupportInitialize
    {
        private int initCount;

        /// <summary>The grid control the view belongs to.</summary>
        public GridControl GridControl { get; set; }

        public string Name { get; set; }

        /// <summary>True between BeginInit and EndInit (the view defers its work).</summary>
        protected bool IsInitializing
        {
            get { return initCount > 0; }
        }

        public void BeginInit()
        {
            initCount++;
        }

        public void EndInit()
        {
            if (initCount > 0)
            {
                initCount--;
            }
            if (initCount == 0)
            {
                OnEndInit();
            }
        }

        protected virtual void OnEndInit()
        {
        }

        /// <summary>Number of rows the view shows.</summary>
        public abstract int RowCount { get; }

        /// <summary>Reads the data source again.</summary>
        public abstract void RefreshData();

        /// <summary>The view becomes the grid control's main view (it shows its data), or stops being it (null).</summary>
        internal abstract void AttachTo(GridControl grid);

        /// <summary>The grid control's data source changed.</summary>
        internal abstract void SetDataSource(object dataSource);
    }
}
