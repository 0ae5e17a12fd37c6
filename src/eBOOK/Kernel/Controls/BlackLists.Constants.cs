using System;

namespace eBOOK.Kernel.Controls
{
    /// <summary>
    /// Book and columns of the black lists an agent is on, and the statements and messages of
    /// the data access in BlackLists.cs.
    /// </summary>
    sealed partial class BlackLists
    {
        #region Libro
        public const string BLACK_LIST_TABLE_ID = "BlackLists";
        public const string BLC_PK_ID = "Id";
        public const string BLC_ID = "BlackListId";
        public const string BLC_AG_ID = "AgentId";
        public const string BLC_DESDE = "BlackListSince";
        #endregion

        #region Sentencias
        /// <summary>
        /// {0} list id, {1} agent id, {2} since, {3} table.
        /// </summary>
        private const string QRY_BLACK_LISTS_FORMAT = "SELECT {0}, {1}, {2} FROM {3}";
        /// <summary>
        /// {0} table, {1} key column; the key is the parameter @Id.
        /// </summary>
        private const string QRY_DEL_BYID = "DELETE FROM {0} WHERE {1} = @Id";
        /// <summary>
        /// {0} table; the key is the parameter @Id.
        /// </summary>
        private const string SQL_SELECT_BY_ID = "SELECT * FROM {0} WHERE " + BLC_PK_ID + " = @Id";
        #endregion

        #region Mensajes
        private const string ERR_GET_BLACK_LISTS = "Error al obtener las listas negras: {0}";
        private const string ERR_BLC_TBL_NULL = "No existe el libro de listas negras.";
        private const string ERR_BLC_ROW_NULL = "No hay registro de lista negra que leer.";
        #endregion
    }
}
