/*
 * Holds one detail line of the control log: an Id, two text fields and three integer totals, plus
 * their column names. Properties are plain get/set over private fields and default to 0 or null
 * until set. Nothing here checks that GranTotalLocal agrees with the other two totals.
 */
namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects
{
    public class CLS_BitacoraControl_LNDET_Info
    {
        #region PROPIEDADES
        private int id;
        private string articuloLocal;
        private string tipoLocal;
        private int totDescargadosLocal;
        private int totEliminadosLocal;
        private int granTotalLocal;
        public int Id { get => id; set => id = value; }
        public string ArticuloLocal { get => articuloLocal; set => articuloLocal = value; }
        public string TipoLocal { get => tipoLocal; set => tipoLocal = value; }
        public int TOT_DescargadosLocal { get => totDescargadosLocal; set => totDescargadosLocal = value; }
        public int TOT_EliminadosLocal { get => totEliminadosLocal; set => totEliminadosLocal = value; }
        public int GranTotalLocal { get => granTotalLocal; set => granTotalLocal = value; }
        #endregion

        /// <summary>
        /// Campos de la tabla TBBLNSATIntegrationsControlDET_LN.
        /// </summary>
        public class FieldNames
        {
            /// <summary>
            /// This is spelled Num_Doc, unlike the NUM_DOC used by the other entities. A
            /// case-sensitive lookup must use this exact text.
            /// </summary>
            public const string Id = "Num_Doc";
            public const string ArticuloLocal = "ArticuloLocal";
            public const string TipoLocal = "TipoLocal";
            public const string TOT_DescargadosLocal = "TOT_DescargadosLocal";
            public const string TOT_EliminadosLocal = "TOT_EliminadosLocal";
            public const string GranTotalLocal = "GranTotalLocal";
        }
    }
}
