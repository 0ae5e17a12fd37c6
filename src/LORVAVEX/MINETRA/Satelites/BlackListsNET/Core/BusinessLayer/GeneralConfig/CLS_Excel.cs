using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using ClosedXML.Excel;
using DevExpress.XtraGrid;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig
{
    /// <summary>
    /// Spreadsheet helpers: export of a result grid to a workbook that is then opened, and the
    /// reading of a downloaded SAT list (CSV) into a table.
    /// </summary>
    public static class CLS_Excel
    {
        #region Metodos
        /// <summary>
        /// Writes the rows the grid shows (its DataTable or DataView) to a new .xlsx in the
        /// temporary folder and opens it with the program associated with the extension.
        /// </summary>
        public static void ExportAndOpenExcelFile(GridControl Grid)
        {
            DataTable dt = null;
            if (Grid.DataSource is DataTable)
            {
                dt = (DataTable)Grid.DataSource;
            }
            else if (Grid.DataSource is DataView)
            {
                dt = ((DataView)Grid.DataSource).ToTable();
            }
            if (dt == null || dt.Columns.Count == 0)
            {
                throw new Exception("No hay información para exportar.");
            }
            string fileName = Path.Combine(Path.GetTempPath(), string.Format("{0}_{1}.xlsx", string.IsNullOrEmpty(Grid.Name) ? "Listas" : Grid.Name, DateTime.Now.ToString("yyyyMMddHHmmss")));
            using (XLWorkbook wb = new XLWorkbook())
            {
                IXLWorksheet ws = wb.Worksheets.Add(dt, string.IsNullOrEmpty(dt.TableName) ? "Hoja1" : dt.TableName);
                ws.Columns().AdjustToContents();
                wb.SaveAs(fileName);
            }
            System.Diagnostics.Process.Start(fileName);
        }

        /// <summary>
        /// Reads a SAT list in CSV: one row per line, one column per field (Column1, Column2 …).
        /// Fields may be quoted, with "" for a quote inside; blank lines are skipped and shorter
        /// lines leave their last columns empty.
        /// </summary>
        public static DataTable GetCSVFile69NewLocal(string FileName)
        {
            DataTable dt = new DataTable();
            List<List<string>> rows = new List<List<string>>();
            int columns = 0;
            using (StreamReader reader = new StreamReader(FileName, Encoding.Default, true))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // A quoted field may span lines: keep reading until its quotes are balanced.
                    while (CountQuotes(line) % 2 != 0)
                    {
                        string next = reader.ReadLine();
                        if (next == null)
                        {
                            break;
                        }
                        line = line + "\n" + next;
                    }
                    if (line.Trim().Length == 0)
                    {
                        continue;
                    }
                    List<string> fields = SplitCsvLine(line);
                    columns = Math.Max(columns, fields.Count);
                    rows.Add(fields);
                }
            }
            for (int i = 1; i <= columns; i++)
            {
                dt.Columns.Add("Column" + i, typeof(string));
            }
            foreach (List<string> fields in rows)
            {
                DataRow row = dt.NewRow();
                for (int i = 0; i < fields.Count; i++)
                {
                    row[i] = fields[i];
                }
                dt.Rows.Add(row);
            }
            return dt;
        }

        private static int CountQuotes(string line)
        {
            int count = 0;
            foreach (char c in line)
            {
                if (c == '"')
                {
                    count++;
                }
            }
            return count;
        }

        private static List<string> SplitCsvLine(string line)
        {
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < line.Length && line[i + 1] == '"')
                    {
                        field.Append('"');
                        i++;
                    }
                    else if (c == '"')
                    {
                        quoted = false;
                    }
                    else
                    {
                        field.Append(c);
                    }
                }
                else if (c == '"')
                {
                    quoted = true;
                }
                else if (c == ',')
                {
                    fields.Add(field.ToString().Trim());
                    field.Clear();
                }
                else
                {
                    field.Append(c);
                }
            }
            fields.Add(field.ToString().Trim());
            return fields;
        }
        #endregion
    }
}
