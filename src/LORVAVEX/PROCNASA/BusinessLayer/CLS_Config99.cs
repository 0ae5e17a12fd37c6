using System;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace LORVAVEX.PROCNASA.BusinessLayer
{
    /// <summary>
    /// The host's configuration: connection data of the System (eBook), Estuder and Pass databases,
    /// the project and the layout settings. It is read from an XML settings file named after the
    /// last part of the key (key "SOFTWARE\MINETRA" gives MINETRA.xml) in the folder the host
    /// passes as path (the application folder when no path is given).
    /// Each element of the root holds one setting, e.g. &lt;Server&gt;127.0.0.1,14330&lt;/Server&gt;.
    /// When a connection string is not given it is built from Server, Username, Password and the
    /// database name, as the project switch does.
    /// </summary>
    public class CLS_Config99
    {
        #region "Variables"
        string keyName;
        string configPath;
        #endregion

        #region "Propiedades_Constructores"
        public CLS_Config99(string KeyName)
            : this(KeyName, Application.StartupPath)
        {
        }

        public CLS_Config99(string KeyName, string Path)
        {
            keyName = KeyName;
            configPath = string.IsNullOrEmpty(Path) ? Application.StartupPath : Path;
        }

        public string SystemConnectionString { get; set; }
        public string EstuderConnectionString { get; set; }
        public string PassConnectionString { get; set; }
        public string CONN_STRING_BOOK { get; set; }
        public string CONN_STRING_SIST { get; set; }
        public string CONN_STRING_PASS { get; set; }
        public string CLAVE_SISTEMA { get; set; }

        public string Server { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string DbSystem { get; set; }
        public string DbEstuder { get; set; }
        public string DbPass { get; set; }

        public string ProjectName { get; set; }
        public string ProjectCode { get; set; }
        public string LicenseCode { get; set; }
        public string LicenseSerial { get; set; }
        public string LicenseObjectId { get; set; }

        public string LN_LN_Bloqueado_Ruta { get; set; }
        public string LN_DOF69B_Ruta { get; set; }
        public string LN_NOT69B_Ruta { get; set; }
        public string Sheet69_LN_Bloqueado { get; set; }
        public string Sheet69B_DOF69B { get; set; }
        public string Sheet69B_NOT69B { get; set; }
        public string MinetraLnNOT69B { get; set; }
        public string Email_Template_Ldoc_v52 { get; set; }
        public string Email_Template_Ldoc_v53 { get; set; }
        /// <summary>
        /// Base address of the satellite's web services (the default of its general settings).
        /// </summary>
        public string UrlWebServices { get; set; }

        /// <summary>
        /// The settings file this configuration reads.
        /// </summary>
        public string FileName
        {
            get
            {
                string name = keyName ?? string.Empty;
                int pos = name.LastIndexOfAny(new char[] { '\\', '/' });
                if (pos >= 0)
                {
                    name = name.Substring(pos + 1);
                }
                return System.IO.Path.Combine(configPath, name + ".xml");
            }
        }
        #endregion

        #region "Metodos"
        /// <summary>
        /// Reads the settings file. A missing file is reported with its path.
        /// </summary>
        public void Read()
        {
            if (!File.Exists(FileName))
            {
                throw new FileNotFoundException(string.Format("No se encontró el archivo de configuración {0}", FileName), FileName);
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(FileName);
            XmlElement root = doc.DocumentElement;

            Server = GetValue(root, "Server");
            Username = GetValue(root, "Username");
            Password = GetValue(root, "Password");
            DbSystem = GetValue(root, "DbSystem");
            DbEstuder = GetValue(root, "DbEstuder");
            DbPass = GetValue(root, "DbPass");
            ProjectName = GetValue(root, "ProjectName");
            ProjectCode = GetValue(root, "ProjectCode");
            LicenseCode = GetValue(root, "LicenseCode");
            LicenseSerial = GetValue(root, "LicenseSerial");
            LicenseObjectId = GetValue(root, "LicenseObjectId");
            CLAVE_SISTEMA = GetValue(root, "CLAVE_SISTEMA");

            SystemConnectionString = GetValue(root, "SystemConnectionString") ?? BuildConnectionString(DbSystem);
            EstuderConnectionString = GetValue(root, "EstuderConnectionString") ?? BuildConnectionString(DbEstuder);
            PassConnectionString = GetValue(root, "PassConnectionString") ?? BuildConnectionString(DbPass);

            LN_LN_Bloqueado_Ruta = GetValue(root, "LN_LN_Bloqueado_Ruta");
            LN_DOF69B_Ruta = GetValue(root, "LN_DOF69B_Ruta");
            LN_NOT69B_Ruta = GetValue(root, "LN_NOT69B_Ruta");
            Sheet69_LN_Bloqueado = GetValue(root, "Sheet69_LN_Bloqueado");
            Sheet69B_DOF69B = GetValue(root, "Sheet69B_DOF69B");
            Sheet69B_NOT69B = GetValue(root, "Sheet69B_NOT69B");
            MinetraLnNOT69B = GetValue(root, "MinetraLnNOT69B");
            Email_Template_Ldoc_v52 = GetValue(root, "Email_Template_Ldoc_v52");
            Email_Template_Ldoc_v53 = GetValue(root, "Email_Template_Ldoc_v53");
            UrlWebServices = GetValue(root, "UrlWebServices");
        }

        /// <summary>
        /// The text of the root's child element of that name, or null when it is absent.
        /// </summary>
        static string GetValue(XmlElement root, string name)
        {
            XmlNode node = root == null ? null : root.SelectSingleNode(name);
            return node == null ? null : node.InnerText.Trim();
        }

        /// <summary>
        /// SQL Server authentication when a user name is set, integrated security otherwise; null
        /// when no server or database is configured.
        /// </summary>
        string BuildConnectionString(string database)
        {
            if (string.IsNullOrEmpty(Server) || string.IsNullOrEmpty(database))
            {
                return null;
            }
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = Server;
            builder.InitialCatalog = database;
            if (!string.IsNullOrEmpty(Username))
            {
                builder.UserID = Username;
                builder.Password = Password ?? string.Empty;
            }
            else
            {
                builder.IntegratedSecurity = true;
            }
            return builder.ConnectionString;
        }
        #endregion
    }
}
