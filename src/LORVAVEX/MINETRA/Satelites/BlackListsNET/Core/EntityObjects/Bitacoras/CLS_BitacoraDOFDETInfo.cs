/*
 * Holds one detail entry: an integer Id, two text fields and a double total, each a plain property
 * over its own private field with no checks.
 */
namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Bitacoras
{
    public class CLS_BitacoraDOFDETInfo
    {
        private int _Id;
        private string _ArticuloLocal;
        private string _TipoLocal;
        private double _TotalDescargados;

        public CLS_BitacoraDOFDETInfo()
        {

        }

        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        public string ArticuloLocal
        {
            get { return _ArticuloLocal; }
            set { _ArticuloLocal = value; }
        }

        public string TipoLocal
        {
            get { return _TipoLocal; }
            set { _TipoLocal = value; }
        }

        public double TotalDescargados
        {
            get { return _TotalDescargados; }
            set { _TotalDescargados = value; }
        }

        /// <summary>
        /// Column names for the properties. Only Id is renamed, to "Num_Doc", which differs only in
        /// letter case from the "NUM_Doc" alias the DOF verification query selects.
        /// </summary>
        public class FieldNames
        {
            public const string Id = "Num_Doc";
            public const string ArticuloLocal = "ArticuloLocal";
            public const string TipoLocal = "TipoLocal";
            public const string TotalDescargados = "TotalDescargados";
        }
    }
}
