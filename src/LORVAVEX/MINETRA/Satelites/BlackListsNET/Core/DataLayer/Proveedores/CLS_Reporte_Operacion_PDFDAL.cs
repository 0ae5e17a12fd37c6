using System;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Proveedores
{
    /// <summary>
    /// Book of the operation reviews of the suppliers (one per business review).
    /// </summary>
    public static class CLS_Reporte_Operacion_PDFDAL
    {
        #region Constants
        public const string BookName = "Reporte_Operacion_PDF";
        public const string IdNegocio = "IdNegocio";
        public const string Id_Proveedor = "Id_Proveedor";
        public const string RFC_ProveedorOperacion = "RFC_ProveedorOperacion";
        #endregion
    }
}
