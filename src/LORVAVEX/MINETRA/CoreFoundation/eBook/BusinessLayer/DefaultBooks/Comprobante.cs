using LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.DefaultBooks
{
    /// <summary>
    /// The invoices: the default book Comprobantes and the subsets modules open it through.
    /// </summary>
    public class Comprobante
    {
        #region Constantes
        public const string BookName = "Comprobantes";
        #endregion

        #region Propiedades
        /// <summary>
        /// When not set, the system database of GLOBAL.CONFIG.
        /// </summary>
        public string ConnectionString { get; set; }
        #endregion

        #region Metodos
        /// <summary>
        /// Adds the module's subset of the Comprobantes book (named after the module) when it does
        /// not exist yet, and returns the book's structure, registered under the module.
        /// </summary>
        public CLS_BookStructure CreateNewSubsetIfNecessary(string AssemblyName)
        {
            new CLS_SubSet { ConnectionString = ConnectionString }.GetOrCreate(AssemblyName + "_" + BookName, BookName, AssemblyName);
            return CLS_DefaultBook.GetBookStructure(AssemblyName, BookName, "Comprobantes", "UUID", "Serie", "Folio", "EmisorRFC", "ReceptorRFC", "Total", "Fecha");
        }
        #endregion
    }
}
