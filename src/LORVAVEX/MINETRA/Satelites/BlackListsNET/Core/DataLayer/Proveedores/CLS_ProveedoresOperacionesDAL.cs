using System;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Proveedores
{
    /// <summary>
    /// Book of the suppliers' operations, by the list (origin) that flagged them.
    /// </summary>
    public static class CLS_ProveedoresOperacionesDAL
    {
        #region Constants
        public const string BookName = "ProveedoresOperaciones";
        public const string IdOrigenDG = "IdOrigenDG";
        public const string RFC_ProveedorOperacion = "RFC_ProveedorOperacion";
        #endregion
    }
}
