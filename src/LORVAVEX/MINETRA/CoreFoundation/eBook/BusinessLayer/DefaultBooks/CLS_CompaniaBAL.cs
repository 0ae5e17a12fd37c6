using System;
using System.Data;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.DefaultBooks;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks
{
    /// <summary>
    /// The company's data: the first document of the default book Compania.
    /// </summary>
    public class CLS_CompaniaBAL
    {
        #region Constantes
        public const string BookName = "Compania";
        #endregion

        #region Propiedades
        /// <summary>
        /// When not set, the system database of GLOBAL.CONFIG.
        /// </summary>
        public string ConnectionString { get; set; }
        #endregion

        #region Metodos
        /// <summary>
        /// The company's RFC and names, or null when the book holds no company.
        /// </summary>
        public CLS_CompaniaInfo GetCompaniaInfo()
        {
            DataRow row = CLS_DefaultBook.GetDocument(BookName, null, null, ConnectionString);
            if (row == null)
            {
                return null;
            }
            return new CLS_CompaniaInfo
            {
                Rfc = CLS_DefaultBook.Text(row, "Rfc"),
                RazonSocial = CLS_DefaultBook.Text(row, "RazonSocial"),
                NombreComercial = CLS_DefaultBook.Text(row, "NombreComercial")
            };
        }

        /// <summary>
        /// The structure of the Compania book, registered under the module.
        /// </summary>
        public CLS_BookStructure GetCompanyInfoBookStructure(string AssemblyName)
        {
            return CLS_DefaultBook.GetBookStructure(AssemblyName, BookName, "Datos de la compañía", "Rfc", "RazonSocial", "NombreComercial");
        }
        #endregion
    }
}
