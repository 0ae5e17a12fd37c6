using System;
using System.Collections.Generic;
using System.Data;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA;

namespace LORVAVEX.MINETRA.CoreFoundation.Estuder.BusinessLayer
{
    /// <summary>
    /// The host's ribbon (tables RibbonPage, RibbonGroup and RibbonItem of the Estuder database):
    /// pages hold groups, groups hold items, and each item opens the menu option of the same
    /// caption and program.
    /// </summary>
    public class CLS_RibbonConfiguration
    {
        #region Propiedades
        public string ConnectionString { get; set; } = GLOBAL.CONFIG == null ? null : GLOBAL.CONFIG.CONN_STRING_SIST;
        #endregion

        #region Metodos
        /// <summary>
        /// The page with the caption, created for the program when missing; returns its Id.
        /// </summary>
        public int RibbonAddPage(string Caption, string ProgramCode)
        {
            object id = SqlHelper.ExecuteScalar("SELECT MIN(Id) FROM RibbonPage WHERE Caption = @Caption", ConnectionString, "@Caption", Caption);
            if (id != null)
            {
                return Convert.ToInt32(id);
            }
            SqlHelper.ExecuteNonQuery("INSERT INTO RibbonPage (Caption, ProgramCode) VALUES (@Caption, @ProgramCode)", ConnectionString, "@Caption", Caption, "@ProgramCode", ProgramCode);
            return Convert.ToInt32(SqlHelper.ExecuteScalar("SELECT MIN(Id) FROM RibbonPage WHERE Caption = @Caption", ConnectionString, "@Caption", Caption));
        }

        /// <summary>
        /// Gives the program to the page's groups that belong to none.
        /// </summary>
        public void RibbonFixGroupProgramCode(int PageId, string ProgramCode)
        {
            SqlHelper.ExecuteNonQuery("UPDATE RibbonGroup SET ProgramCode = @ProgramCode WHERE PageId = @PageId AND (ProgramCode IS NULL OR ProgramCode = '')", ConnectionString,
                "@ProgramCode", ProgramCode, "@PageId", PageId);
        }

        /// <summary>
        /// The page's group with the caption, created when missing, at the given position; returns
        /// its Id.
        /// </summary>
        public int RibbonAddGroup(int PageId, int Order, string Caption, string ProgramCode)
        {
            object id = SqlHelper.ExecuteScalar("SELECT MIN(Id) FROM RibbonGroup WHERE PageId = @PageId AND Caption = @Caption", ConnectionString, "@PageId", PageId, "@Caption", Caption);
            if (id == null)
            {
                SqlHelper.ExecuteNonQuery("INSERT INTO RibbonGroup (PageId, Orden, Caption, ProgramCode) VALUES (@PageId, @Orden, @Caption, @ProgramCode)", ConnectionString,
                    "@PageId", PageId, "@Orden", Order, "@Caption", Caption, "@ProgramCode", ProgramCode);
                return Convert.ToInt32(SqlHelper.ExecuteScalar("SELECT MIN(Id) FROM RibbonGroup WHERE PageId = @PageId AND Caption = @Caption", ConnectionString, "@PageId", PageId, "@Caption", Caption));
            }
            SqlHelper.ExecuteNonQuery("UPDATE RibbonGroup SET Orden = @Orden WHERE Id = @Id AND Orden <> @Orden", ConnectionString, "@Orden", Order, "@Id", Convert.ToInt32(id));
            return Convert.ToInt32(id);
        }

        /// <summary>
        /// Adds to the group, in the list's order, an item for each caption it lacks, bound to the
        /// program's menu option of that caption. A caption with no such option is an error.
        /// </summary>
        public void RibbonAddItems(int GroupId, List<string> Captions, string ProgramCode)
        {
            HashSet<string> present = new HashSet<string>(StringComparer.Ordinal);
            foreach (DataRow row in SqlHelper.ExecuteDatatable("SELECT Caption FROM RibbonItem WHERE GroupId = @GroupId", ConnectionString, "@GroupId", GroupId).Rows)
            {
                present.Add(Convert.ToString(row["Caption"]));
            }
            for (int i = 0; i < Captions.Count; i++)
            {
                if (!present.Add(Captions[i]))
                {
                    continue;
                }
                object menuId = SqlHelper.ExecuteScalar("SELECT MIN(Id) FROM MENU WHERE Caption = @Caption AND ProgramCode = @ProgramCode AND OptionType IS NOT NULL", ConnectionString,
                    "@Caption", Captions[i], "@ProgramCode", ProgramCode);
                if (menuId == null)
                {
                    throw new Exception(string.Format("No existe la opción de menú '{0}' del programa {1}.", Captions[i], ProgramCode));
                }
                SqlHelper.ExecuteNonQuery("INSERT INTO RibbonItem (GroupId, Orden, Caption, MenuId, ProgramCode) VALUES (@GroupId, @Orden, @Caption, @MenuId, @ProgramCode)", ConnectionString,
                    "@GroupId", GroupId, "@Orden", i + 1, "@Caption", Captions[i], "@MenuId", Convert.ToInt32(menuId), "@ProgramCode", ProgramCode);
            }
        }

        /// <summary>
        /// Removes from the group the items whose caption is not in the list.
        /// </summary>
        public void RibbonRemoveMissingItems(int GroupId, List<string> Captions)
        {
            HashSet<string> keep = new HashSet<string>(Captions, StringComparer.Ordinal);
            foreach (DataRow row in SqlHelper.ExecuteDatatable("SELECT Id, Caption FROM RibbonItem WHERE GroupId = @GroupId", ConnectionString, "@GroupId", GroupId).Rows)
            {
                if (!keep.Contains(Convert.ToString(row["Caption"])))
                {
                    SqlHelper.ExecuteNonQuery("DELETE FROM RibbonItem WHERE Id = @Id", ConnectionString, "@Id", Convert.ToInt32(row["Id"]));
                }
            }
        }

        /// <summary>
        /// Removes the page's groups that hold no item.
        /// </summary>
        public void RibbonRemoveEmptyGroups(int PageId)
        {
            SqlHelper.ExecuteNonQuery("DELETE FROM RibbonGroup WHERE PageId = @PageId AND NOT EXISTS (SELECT 1 FROM RibbonItem WHERE RibbonItem.GroupId = RibbonGroup.Id)", ConnectionString,
                "@PageId", PageId);
        }
        #endregion
    }
}
