using System;
using System.Data;
using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks
{
    /// <summary>
    /// The suppliers: the default book Proveedores and its integrator configuration.
    /// </summary>
    public class CLS_SupplierBAL
    {
        #region Propiedades
        public string Book_Name
        {
            get { return "Proveedores"; }
        }

        /// <summary>
        /// When not set, the system database of GLOBAL.CONFIG.
        /// </summary>
        public string ConnectionString { get; set; }
        #endregion

        #region Metodos
        /// <summary>
        /// The supplier with that RFC, or null when there is none.
        /// </summary>
        public CLS_SupplierInfo GetEntityObjectByRfc(string Rfc)
        {
            DataRow row = CLS_DefaultBook.GetDocument(Book_Name, "RFC", Rfc, ConnectionString);
            if (row == null)
            {
                return null;
            }
            return new CLS_SupplierInfo { Id = Convert.ToInt32(row["Id"]) };
        }

        /// <summary>
        /// The structure of the Proveedores book, registered under the module.
        /// </summary>
        public CLS_BookStructure GetBookStructure(string AssemblyName)
        {
            return CLS_DefaultBook.GetBookStructure(AssemblyName, Book_Name, "Proveedores", "RFC", "RazonSocial", "NombreComercial", "TipoDeUsoCFDI");
        }

        /// <summary>
        /// The suppliers' integrator configuration, added when it does not exist yet.
        /// </summary>
        public CLS_IntegradorConfigInfo GetOrCreateDefaultIntegrador()
        {
            return new CLS_IntegradorConfigBAL { ConnectionString = ConnectionString }.GetOrCreate(Book_Name, Book_Name);
        }
        #endregion
    }
}
