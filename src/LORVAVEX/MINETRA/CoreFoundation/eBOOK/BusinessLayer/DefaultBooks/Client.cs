using System;
using System.Data;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.EntityObjects.DefaultBooks;

namespace LORVAVEX.MINETRA.CoreFoundation.eBOOK.BusinessLayer.DefaultBooks
{
    /// <summary>
    /// The clients: the default book Clientes and its integrator configuration.
    /// </summary>
    public class Client
    {
        #region Propiedades
        public string Book_Name
        {
            get { return "Clientes"; }
        }

        /// <summary>
        /// When not set, the system database of GLOBAL.CONFIG.
        /// </summary>
        public string ConnectionString { get; set; }
        #endregion

        #region Metodos
        /// <summary>
        /// The client with that RFC, or null when there is none.
        /// </summary>
        public CLS_ClientInfo GetClient(string Rfc)
        {
            DataRow row = CLS_DefaultBook.GetDocument(Book_Name, "RFC", Rfc, ConnectionString);
            if (row == null)
            {
                return null;
            }
            return new CLS_ClientInfo { Id = Convert.ToInt32(row["Id"]) };
        }

        /// <summary>
        /// The structure of the Clientes book, registered under the module.
        /// </summary>
        public CLS_BookStructure GetClientsBookStructure(string AssemblyName)
        {
            return CLS_DefaultBook.GetBookStructure(AssemblyName, Book_Name, "Clientes", "RFC", "RazonSocial", "NombreComercial", "TipoDeUsoCFDI");
        }

        /// <summary>
        /// The clients' integrator configuration, added when it does not exist yet.
        /// </summary>
        public CLS_IntegradorConfigInfo GetOrCreateDefaultIntegrador()
        {
            return new CLS_IntegradorConfigBAL { ConnectionString = ConnectionString }.GetOrCreate(Book_Name, Book_Name);
        }
        #endregion
    }
}
