namespace LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects
{
    /// <summary>
    /// Where a project's database is: server, database and SQL Server login (none for
    /// integrated security).
    /// </summary>
    public class CLS_DatabaseConnectionInfo
    {
        #region Propiedades
        public string Server { get; set; }
        public string Database { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        #endregion
    }
}
