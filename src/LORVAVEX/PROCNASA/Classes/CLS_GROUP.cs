using System.Data;
using System.Data.SqlClient;

namespace LORVAVEX.PROCNASA.Classes
{
    /// <summary>
    /// Groups of users: which business positions belong to each group (GroupRelations table).
    /// </summary>
    public class CLS_GROUP
    {
        /// <summary>
        /// Every group relation (GroupCode, BussinessPosition) of the database that connection
        /// string points at (the corporate database).
        /// </summary>
        public static DataTable GetAllRelations(string ConnectionString)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            using (SqlDataAdapter adapter = new SqlDataAdapter("SELECT GroupCode, BussinessPosition FROM GroupRelations", connection))
            {
                DataTable dt = new DataTable("GroupRelations");
                adapter.Fill(dt);
                return dt;
            }
        }
    }
}
