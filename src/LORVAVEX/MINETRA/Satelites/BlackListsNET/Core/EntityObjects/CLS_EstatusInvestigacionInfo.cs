namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects
{
    /// <summary>
    /// Objeto que contiene la información de Estatus Investigación.
    /// </summary>
    public class CLS_EstatusInvestigacionInfo
    {
        #region PROPIEDADES
        /// <summary>
        /// The nested column map is named FielNames, as in CLS_Articulo69Info.
        /// </summary>
        private int id;
        /// <summary>
        /// Estatus holds the status value and Descripcion its text. Nothing here checks either one.
        /// </summary>
        private string estatus;
        private string descripcion;
        public int Id { get => id; set => id = value; }
        public string Estatus { get => estatus; set => estatus = value; }
        public string Descripcion { get => descripcion; set => descripcion = value; }
        #endregion

        /// <summary>
        /// Campos de la tabla correspondiente.
        /// </summary>
        public class FielNames
        {
            public const string Id = "NUM_DOC";
            public const string Estatus = "Estatus";
            public const string Descripcion = "Descripcion";
        }
    }
}
