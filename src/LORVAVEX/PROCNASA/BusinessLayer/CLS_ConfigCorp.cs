using System;
using System.IO;
using System.Xml;

namespace LORVAVEX.PROCNASA.BusinessLayer
{
    /// <summary>
    /// The corporate configuration: the connection to the corporate (MINETRA) database that holds
    /// the projects of every company and the users. It is read from Data\&lt;name&gt;.xml under the
    /// given folder, an XML file whose root holds DbMinetraConnectionString (or Server, Username,
    /// Password and DbMinetra to build it from).
    /// </summary>
    public class CLS_ConfigCorp
    {
        #region "Variables"
        string infoFile;
        string directory;
        #endregion

        #region "Propiedades_Constructores"
        public CLS_ConfigCorp(string InfoFile, string Directory)
        {
            infoFile = InfoFile;
            directory = Directory;
        }

        public string DbMinetraConnectionString { get; set; }

        public string FileName
        {
            get
            {
                string name = infoFile ?? string.Empty;
                if (!name.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
                {
                    name = name + ".xml";
                }
                return Path.Combine(Path.Combine(directory ?? string.Empty, "Data"), name);
            }
        }
        #endregion

        #region "Metodos"
        public void Read()
        {
            if (!File.Exists(FileName))
            {
                throw new FileNotFoundException(string.Format("No se encontró el archivo de configuración {0}", FileName), FileName);
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(FileName);
            XmlElement root = doc.DocumentElement;
            XmlNode node = root.SelectSingleNode("DbMinetraConnectionString");
            if (node != null)
            {
                DbMinetraConnectionString = node.InnerText.Trim();
                return;
            }
            System.Data.SqlClient.SqlConnectionStringBuilder builder = new System.Data.SqlClient.SqlConnectionStringBuilder();
            builder.DataSource = Text(root, "Server");
            builder.InitialCatalog = Text(root, "DbMinetra");
            builder.UserID = Text(root, "Username");
            builder.Password = Text(root, "Password");
            DbMinetraConnectionString = builder.ConnectionString;
        }

        static string Text(XmlElement root, string name)
        {
            XmlNode node = root.SelectSingleNode(name);
            return node == null ? string.Empty : node.InnerText.Trim();
        }
        #endregion
    }
}
