/*
 * Reads and writes entries of the MENU table through SqlHelper, using ConnectionString. FindBy
 * turns whichever properties of an example entry hold values into filters of one query. The four
 * creation overloads each build a menu entry and an option description and pass both to the
 * private Insert. Insert writes one row, then reads back the new Id by parent and caption. A
 * container item is simply an entry whose option values are left empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects;
using LORVAVEX.PROCNASA;

namespace LORVAVEX.MINETRA.CoreFoundation.Estuder.BusinessLayer
{
    /// <summary>
    /// The host's menu (table MENU of the Estuder database, GLOBAL.CONFIG.CONN_STRING_SIST).
    /// </summary>
    public class CLS_MENU
    {
        #region Propiedades
        /// <summary>
        /// Taken from GLOBAL.CONFIG when the object is constructed; if GLOBAL.CONFIG is null at
        /// that moment, it stays null until a caller sets it.
        /// </summary>
        public string ConnectionString { get; set; } = GLOBAL.CONFIG == null ? null : GLOBAL.CONFIG.CONN_STRING_SIST;
        #endregion

        #region Metodos
        /// <summary>
        /// The entries that match the example: each property that holds a value (an Id or ParentId
        /// above 0, a non-empty text) must be equal; the others match anything. So
        /// { ParentId = 0, ProgramCode = "X" } gives every entry of program X.
        /// </summary>
        public List<CLS_MenuInfo> FindBy(CLS_MenuInfo Example)
        {
            // The constant "1 = 1" lets every optional filter start with " AND", whichever filters
            // apply. With no filter, every row is returned.
            StringBuilder sql = new StringBuilder("SELECT Id, ParentId, Caption, Description, ProgramCode FROM MENU WHERE 1 = 1");
            // Holds alternating name and value items, the form SqlHelper takes. Each filter adds
            // one pair, keeping the SQL text and the parameters in step.
            List<object> parameters = new List<object>();
            // An Id of 0 or below adds no filter. The same holds for ParentId below, so ParentId 0
            // matches entries under any parent rather than only top-level ones.
            if (Example.Id > 0)
            {
                sql.Append(" AND Id = @Id");
                parameters.AddRange(new object[] { "@Id", Example.Id });
            }
            if (Example.ParentId > 0)
            {
                sql.Append(" AND ParentId = @ParentId");
                parameters.AddRange(new object[] { "@ParentId", Example.ParentId });
            }
            // Null and "" both skip the filter. Description is never used as a filter.
            if (!string.IsNullOrEmpty(Example.Caption))
            {
                sql.Append(" AND Caption = @Caption");
                parameters.AddRange(new object[] { "@Caption", Example.Caption });
            }
            if (!string.IsNullOrEmpty(Example.ProgramCode))
            {
                sql.Append(" AND ProgramCode = @ProgramCode");
                parameters.AddRange(new object[] { "@ProgramCode", Example.ProgramCode });
            }
            sql.Append(" ORDER BY Id");

            List<CLS_MenuInfo> list = new List<CLS_MenuInfo>();
            // Caption goes through Convert.ToString, which turns DBNull into "", whereas
            // Description and ProgramCode become null.
            foreach (DataRow row in SqlHelper.ExecuteDatatable(sql.ToString(), ConnectionString, parameters.ToArray()).Rows)
            {
                list.Add(new CLS_MenuInfo
                {
                    Id = Convert.ToInt32(row["Id"]),
                    ParentId = Convert.ToInt32(row["ParentId"]),
                    Caption = Convert.ToString(row["Caption"]),
                    Description = row["Description"] == DBNull.Value ? null : row["Description"].ToString(),
                    ProgramCode = row["ProgramCode"] == DBNull.Value ? null : row["ProgramCode"].ToString()
                });
            }
            return list;
        }

        /// <summary>
        /// Creates a container item; returns its Id.
        /// </summary>
        public int CreateMenuItem(int ParentId, string Caption, string Description, string ProgramCode)
        {
            // The empty option leaves OptionType null, OptionId 0 and Icon null. That row has no
            // option type, which CLS_RibbonConfiguration's OptionType IS NOT NULL lookup excludes.
            return Insert(new CLS_MenuInfo { ParentId = ParentId, Caption = Caption, Description = Description, ProgramCode = ProgramCode }, new CLS_MenuOptionInfo());
        }

        /// <summary>
        /// Creates the entry with what the option runs (an empty option makes a container item);
        /// returns its Id.
        /// </summary>
        public int CreateMenuItem(CLS_MenuInfo Menu, CLS_MenuOptionInfo Option)
        {
            // A null Option is treated like an empty one, giving a container item.
            return Insert(Menu, Option ?? new CLS_MenuOptionInfo());
        }

        /// <summary>
        /// Creates an option that opens an existing option (OptionId); returns its Id.
        /// </summary>
        public int CreateMenuOption(int ParentId, string Caption, string Description, string OptionType, int OptionId, byte[] Icon, string UrlDocumentation, string ProgramCode, string Shortcut)
        {
            // AssemblyPath and Parameters stay null here.
            return Insert(new CLS_MenuInfo { ParentId = ParentId, Caption = Caption, Description = Description, ProgramCode = ProgramCode },
                new CLS_MenuOptionInfo { OptionType = OptionType, OptionId = OptionId, Icon = Icon, UrlDocumentation = UrlDocumentation, Shortcut = Shortcut });
        }

        /// <summary>
        /// Creates an option that runs a type (Parameters) of a .NET assembly (AssemblyPath);
        /// returns its Id.
        /// </summary>
        public int CreateMenuOption(int ParentId, string Caption, string Description, string OptionType, string AssemblyPath, string Parameters, byte[] Icon, string UrlDocumentation, string ProgramCode, string Shortcut)
        {
            // OptionId stays 0 here.
            return Insert(new CLS_MenuInfo { ParentId = ParentId, Caption = Caption, Description = Description, ProgramCode = ProgramCode },
                new CLS_MenuOptionInfo { OptionType = OptionType, AssemblyPath = AssemblyPath, Parameters = Parameters, Icon = Icon, UrlDocumentation = UrlDocumentation, Shortcut = Shortcut });
        }

        private int Insert(CLS_MenuInfo Menu, CLS_MenuOptionInfo Option)
        {
            // Icon is passed as an explicit VarBinary parameter with Size -1 (varbinary(max)), so
            // a null icon is stored as DBNull. The other values go as plain name/value pairs.
            SqlHelper.ExecuteNonQuery("INSERT INTO MENU (ParentId, Caption, Description, ProgramCode, OptionType, OptionId, AssemblyPath, Parameters, Icon, UrlDocumentation, Shortcut) " +
                "VALUES (@ParentId, @Caption, @Description, @ProgramCode, @OptionType, @OptionId, @AssemblyPath, @Parameters, @Icon, @UrlDocumentation, @Shortcut)", ConnectionString,
                "@ParentId", Menu.ParentId, "@Caption", Menu.Caption, "@Description", Menu.Description, "@ProgramCode", Menu.ProgramCode, "@OptionType", Option.OptionType,
                "@OptionId", Option.OptionId, "@AssemblyPath", Option.AssemblyPath, "@Parameters", Option.Parameters, "@Icon", new SqlParameter { SqlDbType = SqlDbType.VarBinary, Size = -1, Value = (object)Option.Icon ?? DBNull.Value },
                "@UrlDocumentation", Option.UrlDocumentation, "@Shortcut", Option.Shortcut);
            // The Id is the highest one among rows that share ParentId and Caption. For example,
            // if rows 12 and 40 already have ParentId 3 and Caption "Ventas" and the new row gets
            // 41, then 41 is returned. The value is also written into the caller's Menu object.
            Menu.Id = Convert.ToInt32(SqlHelper.ExecuteScalar("SELECT MAX(Id) FROM MENU WHERE ParentId = @ParentId AND Caption = @Caption", ConnectionString,
                "@ParentId", Menu.ParentId, "@Caption", Menu.Caption));
            return Menu.Id;
        }
        #endregion
    }
}
