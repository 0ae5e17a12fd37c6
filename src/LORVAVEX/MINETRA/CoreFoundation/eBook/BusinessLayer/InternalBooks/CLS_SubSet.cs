using System;
using System.Data;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks
{
    /// <summary>
    /// The subsets of the host's books (table Subset of the system database).
    /// </summary>
    public class CLS_SubSet
    {
        #region Propiedades
        /// <summary>
        /// When not set, the system database of GLOBAL.CONFIG.
        /// </summary>
        public string ConnectionString { get; set; }
        #endregion

        #region Metodos
        /// <summary>
        /// The subset with that name, or null when there is none.
        /// </summary>
        public CLS_SubsetInfo GetSubSetConfiguration(string Name)
        {
            DataTable table = SqlHelper.ExecuteDatatable("SELECT Id, Name, BookName, Description FROM Subset WHERE Name = @Name",
                CLS_MAESTRA.GetConnectionString(ConnectionString), "@Name", Name);
            if (table.Rows.Count == 0)
            {
                return null;
            }
            DataRow row = table.Rows[0];
            return new CLS_SubsetInfo
            {
                Id = Convert.ToInt32(row["Id"]),
                Name = Convert.ToString(row["Name"]),
                BookName = row["BookName"] == DBNull.Value ? null : row["BookName"].ToString(),
                Description = row["Description"] == DBNull.Value ? null : row["Description"].ToString()
            };
        }

        /// <summary>
        /// The subset with that name, added for the book when it does not exist yet.
        /// </summary>
        public CLS_SubsetInfo GetOrCreate(string Name, string BookName, string Description)
        {
            CLS_SubsetInfo subset = GetSubSetConfiguration(Name);
            if (subset == null)
            {
                SqlHelper.ExecuteNonQuery("INSERT INTO Subset (Name, BookName, Description) VALUES (@Name, @BookName, @Description)",
                    CLS_MAESTRA.GetConnectionString(ConnectionString), "@Name", Name, "@BookName", BookName, "@Description", Description);
                subset = GetSubSetConfiguration(Name);
            }
            return subset;
        }
        #endregion
    }
}
