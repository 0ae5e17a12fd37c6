using System;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Text;

namespace LORVAVEX.PROCNASA.Classes
{
    /// <summary>
    /// A user of the system, from the Usuarios table of the system database
    /// (GLOBAL.CONFIG.SystemConnectionString). Passwords are kept as the hex SHA-256 of their text.
    /// </summary>
    public class CLS_USUARIO
    {
        #region "Propiedades"
        public int ID { get; set; }
        public string Login { get; set; }
        public string Nombre { get; set; }
        public string Iniciales { get; set; }
        public string GroupCode { get; set; }
        public string PositionCode { get; set; }
        public string Email { get; set; }
        #endregion

        #region "Metodos"
        /// <summary>
        /// True when an active user has that login and password.
        /// </summary>
        public static bool ExistUsuario_(string Login, string Password)
        {
            using (SqlConnection connection = new SqlConnection(GLOBAL.CONFIG.SystemConnectionString))
            using (SqlCommand command = new SqlCommand("SELECT COUNT(*) FROM Usuarios WHERE Login = @Login AND Password = @Password AND Activo = 1", connection))
            {
                command.Parameters.AddWithValue("@Login", Login ?? string.Empty);
                command.Parameters.AddWithValue("@Password", HashPassword(Password));
                connection.Open();
                return Convert.ToInt32(command.ExecuteScalar()) > 0;
            }
        }

        /// <summary>
        /// The user with that login, or null when there is none.
        /// </summary>
        public static CLS_USUARIO GetUsuaurioByLogin_(string Login)
        {
            using (SqlConnection connection = new SqlConnection(GLOBAL.CONFIG.SystemConnectionString))
            using (SqlDataAdapter adapter = new SqlDataAdapter("SELECT ID, Login, Nombre, Iniciales, GroupCode, BussinessPosition, Email1 FROM Usuarios WHERE Login = @Login", connection))
            {
                adapter.SelectCommand.Parameters.AddWithValue("@Login", Login ?? string.Empty);
                DataTable dt = new DataTable();
                adapter.Fill(dt);
                if (dt.Rows.Count == 0)
                {
                    return null;
                }
                DataRow row = dt.Rows[0];
                CLS_USUARIO usuario = new CLS_USUARIO();
                usuario.ID = Convert.ToInt32(row["ID"]);
                usuario.Login = row["Login"].ToString();
                usuario.Nombre = row["Nombre"].ToString();
                usuario.Iniciales = row["Iniciales"].ToString();
                usuario.GroupCode = row["GroupCode"].ToString();
                usuario.PositionCode = row["BussinessPosition"].ToString();
                usuario.Email = row["Email1"].ToString();
                return usuario;
            }
        }

        /// <summary>
        /// Every user of the database that connection string points at (the corporate database).
        /// </summary>
        public static DataTable GetAllUsuarioDbMinetra(string ConnectionString)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            using (SqlDataAdapter adapter = new SqlDataAdapter("SELECT ID, Login, Nombre, Iniciales, GroupCode, BussinessPosition, Email1, Activo FROM Usuarios", connection))
            {
                DataTable dt = new DataTable("Usuarios");
                adapter.Fill(dt);
                return dt;
            }
        }

        /// <summary>
        /// Hex SHA-256 of the UTF-8 text, in upper case.
        /// </summary>
        private static string HashPassword(string Password)
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Password ?? string.Empty));
                StringBuilder sb = new StringBuilder();
                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("X2"));
                }
                return sb.ToString();
            }
        }
        #endregion
    }
}
