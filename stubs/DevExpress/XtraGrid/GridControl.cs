// Stand-in for DevExpress (DevExpress.XtraGrid): the grid control, a panel with a DataGridView (rows and columns of the main view), a find box and a footer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public class GridControl : Panel, ISupportInitialize
    {
        /// <summary>The handle of no row.</summary>
        public const int InvalidRowHandle = int.MinValue;

        private readonly DataGridView grid;
        private readonly Panel findPanel;
        private readonly TextBox findBox;
        private readonly Label footer;
        private object dataSource;
        private BaseView mainView;
        private int initCount;

        public GridControl()
        {
            grid = new DataGridView();
            grid.Dock = DockStyle.Fill;
            grid.AutoGenerateColumns = false;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.VirtualMode = true;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.MultiSelect = false;
            grid.BackgroundColor = SystemColors.Window;
            grid.RowHeadersWidth = 24;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

            findPanel = new Panel();
            findPanel.Dock = DockStyle.Top;
            findPanel.Height = 28;
            findPanel.Visible = false;
            Label findLabel = new Label();
            findLabel.Text = "Find";
            findLabel.AutoSize = true;
            findLabel.Location = new Point(4, 7);
            findBox = new TextBox();
            findBox.Location = new Point(40, 3);
            findBox.Width = 220;
            findBox.TextChanged += delegate
            {
                EventHandler handler = FindTextChanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            };
            // There is only a Clear button here, whereas DevExpress's find panel also shows a Find
            // button by default.
            Button clear = new Button();
            clear.Text = "Clear";
            clear.Location = new Point(266, 2);
            clear.Size = new Size(60, 23);
            clear.Click += delegate { findBox.Text = string.Empty; };
            findPanel.Controls.Add(findLabel);
            findPanel.Controls.Add(findBox);
            findPanel.Controls.Add(clear);

            // One label holds the whole footer, whereas DevExpress shows each summary in its own
            // footer cell under its column.
            footer = new Label();
            footer.Dock = DockStyle.Bottom;
            footer.Height = 20;
            footer.TextAlign = ContentAlignment.MiddleLeft;
            footer.BorderStyle = BorderStyle.FixedSingle;
            footer.Visible = false;

            Controls.Add(grid);
            Controls.Add(footer);
            Controls.Add(findPanel);

            ViewCollection = new ViewRepositoryCollection(this);
            RepositoryItems = new RepositoryItemCollection();
            LevelTree = new GridLevelTree();
        }

        #region Properties

        /// <summary>The data the main view shows (a DataTable, DataView, DataSet (its first table), or a list).</summary>
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                BindMainView();
            }
        }

        /// <summary>The view that shows the data.</summary>
        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                if (mainView == value)
                {
                    return;
                }
                if (mainView != null)
                {
                    mainView.AttachTo(null);
                }
                mainView = value;
                if (mainView != null)
                {
                    mainView.GridControl = this;
                    if (!ViewCollection.Contains(mainView))
                    {
                        ViewCollection.Add(mainView);
                    }
                    mainView.AttachTo(this);
                    BindMainView();
                }
            }
        }

        public ViewRepositoryCollection ViewCollection { get; private set; }

        public RepositoryItemCollection RepositoryItems { get; private set; }

        public GridLevelTree LevelTree { get; private set; }

        public IDXMenuManager MenuManager { get; set; }

        /// <summary>The DataGridView that shows the main view's rows.</summary>
        internal DataGridView Grid
        {
            get { return grid; }
        }

        internal bool FindPanelVisible
        {
            get { return findPanel.Visible; }
            set { findPanel.Visible = value; }
        }

        /// <summary>The find box's text.</summary>
        internal string FindText
        {
            get { return findBox.Text; }
            set
            {
                if (findBox.Text != (value ?? string.Empty))
                {
                    findBox.Text = value ?? string.Empty;
                }
            }
        }

        internal Label Footer
        {
            get { return footer; }
        }

        internal bool IsInitializing
        {
            get { return initCount > 0; }
        }

        #endregion

        internal event EventHandler FindTextChanged;

        #region Methods

        /// <summary>Reads the data source again (rows, and columns when the view has none).</summary>
        public void RefreshDataSource()
        {
            if (mainView != null && initCount == 0)
            {
                mainView.RefreshData();
            }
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
                BindMainView();
            }
        }

        private void BindMainView()
        {
            if (mainView != null && initCount == 0)
            {
                mainView.SetDataSource(dataSource);
            }
        }

        #endregion
    }

    /// <summary>The views of a grid control (the main view and the level templates).</summary>
    public class ViewRepositoryCollection : DevExpress.Utils.OwnedItemCollection<BaseView>
    {
        private readonly GridControl owner;

        internal ViewRepositoryCollection(GridControl owner)
        {
            this.owner = owner;
        }

        public void Add(BaseView view)
        {
            if (!Items.Contains(view))
            {
                Items.Add(view);
                view.GridControl = owner;
            }
        }

        public void AddRange(BaseView[] range)
        {
            foreach (BaseView view in range)
            {
                Add(view);
            }
        }

        public bool Contains(BaseView view)
        {
            return Items.Contains(view);
        }
    }
}
