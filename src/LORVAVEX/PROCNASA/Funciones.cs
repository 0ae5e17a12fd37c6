using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace LORVAVEX.PROCNASA
{
    /// <summary>
    /// Small helpers of the framework.
    /// </summary>
    public static class Funciones
    {
        /// <summary>
        /// The folder with a directory separator at its end, so that a file name can be appended
        /// to it ("C:\Temp" gives "C:\Temp\"; a folder that already ends with one is returned as it
        /// is; an empty folder stays empty, i.e. the current directory).
        /// </summary>
        public static string mod_path_(string path)
        {
            if (string.IsNullOrEmpty(path) || path.EndsWith("\\") || path.EndsWith("/"))
            {
                return path ?? string.Empty;
            }
            return path + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// A lookup ("ayuda"): shows the rows of Data in a modal list with a search box and returns
        /// the value of the column ValueField of the row the user picks (the first column when Data
        /// has no such column), or null when the user cancels or Data has no rows.
        /// Title is the window's caption, SearchCaption the search box's label; Column1 … Column6
        /// name the columns to show (empty names and names Data lacks are skipped; when none is
        /// left every column is shown). KeyField is the column the search box filters on (the
        /// shown columns when Data has no such column).
        /// </summary>
        public static object ayudaMultiplex_(DataTable Data, string ValueField, string Title, string Column1, string Column2, string KeyField,
                                             string SearchCaption, string Column3, string Column4, string Column5, string Column6)
        {
            if (Data == null || Data.Rows.Count == 0)
            {
                return null;
            }
            DataView view = new DataView(Data);
            System.Collections.Generic.List<string> columns = new System.Collections.Generic.List<string>();
            foreach (string name in new string[] { Column1, Column2, Column3, Column4, Column5, Column6 })
            {
                if (!string.IsNullOrEmpty(name) && Data.Columns.Contains(name) && !columns.Contains(name))
                {
                    columns.Add(name);
                }
            }
            if (columns.Count == 0)
            {
                foreach (DataColumn column in Data.Columns)
                {
                    columns.Add(column.ColumnName);
                }
            }

            using (Form form = new Form())
            {
                form.Text = Title;
                form.StartPosition = FormStartPosition.CenterParent;
                form.Size = new Size(520, 400);
                form.MinimizeBox = false;
                form.MaximizeBox = false;

                Label searchLabel = new Label() { Text = SearchCaption, Dock = DockStyle.Top, Height = 18 };
                TextBox searchBox = new TextBox() { Dock = DockStyle.Top };
                DataGridView grid = new DataGridView()
                {
                    Dock = DockStyle.Fill,
                    ReadOnly = true,
                    AllowUserToAddRows = false,
                    AllowUserToDeleteRows = false,
                    SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                    MultiSelect = false,
                    AutoGenerateColumns = false,
                    DataSource = view
                };
                foreach (string name in columns)
                {
                    grid.Columns.Add(new DataGridViewTextBoxColumn() { DataPropertyName = name, HeaderText = name, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
                }
                Panel buttons = new Panel() { Dock = DockStyle.Bottom, Height = 36 };
                Button accept = new Button() { Text = "Aceptar", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right | AnchorStyles.Bottom, Location = new Point(338, 6), Size = new Size(75, 25) };
                Button cancel = new Button() { Text = "Cancelar", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right | AnchorStyles.Bottom, Location = new Point(419, 6), Size = new Size(75, 25) };
                buttons.Controls.Add(accept);
                buttons.Controls.Add(cancel);
                form.AcceptButton = accept;
                form.CancelButton = cancel;
                form.Controls.Add(grid);
                form.Controls.Add(searchBox);
                form.Controls.Add(searchLabel);
                form.Controls.Add(buttons);

                System.Collections.Generic.List<string> searchColumns = Data.Columns.Contains(KeyField ?? string.Empty) ? new System.Collections.Generic.List<string>() { KeyField } : columns;
                searchBox.TextChanged += delegate
                {
                    string text = searchBox.Text.Replace("'", "''").Replace("[", "[[]").Replace("%", "[%]").Replace("*", "[*]");
                    System.Collections.Generic.List<string> filters = new System.Collections.Generic.List<string>();
                    foreach (string name in searchColumns)
                    {
                        filters.Add(string.Format("CONVERT([{0}], 'System.String') LIKE '%{1}%'", name.Replace("]", "\\]"), text));
                    }
                    view.RowFilter = text.Length == 0 ? string.Empty : string.Join(" OR ", filters.ToArray());
                };
                grid.CellDoubleClick += delegate (object sender, DataGridViewCellEventArgs e)
                {
                    if (e.RowIndex >= 0)
                    {
                        form.DialogResult = DialogResult.OK;
                    }
                };

                if (form.ShowDialog() != DialogResult.OK || grid.CurrentRow == null)
                {
                    return null;
                }
                DataRowView row = grid.CurrentRow.DataBoundItem as DataRowView;
                if (row == null)
                {
                    return null;
                }
                return Data.Columns.Contains(ValueField ?? string.Empty) ? row[ValueField] : row[0];
            }
        }
    }
}
