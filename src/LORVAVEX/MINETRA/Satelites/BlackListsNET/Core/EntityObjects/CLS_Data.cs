namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects
{
    /// <summary>
    /// Column names of the company tables of the concentrated report (CLS_VerificationLNBL.3/.4).
    /// Each value is its own name.
    /// </summary>
    public static class CLS_Data
    {
        #region NameObjects
        public static class NameObjects
        {
            public const string Alias = "Alias";
            public const string CancelableTotal = "CancelableTotal";
            public const string Codigo = "Codigo";
            public const string ConnectionString = "ConnectionString";
            public const string Empresa = "Empresa";
            public const string EmpresaTabla = "EmpresaTabla";
            public const string Nombre = "Nombre";
            public const string NombreCliente = "NombreCliente";
            public const string RfcEmpresa = "RfcEmpresa";
            public const string Total = "Total";
        }
        #endregion
    }
}
