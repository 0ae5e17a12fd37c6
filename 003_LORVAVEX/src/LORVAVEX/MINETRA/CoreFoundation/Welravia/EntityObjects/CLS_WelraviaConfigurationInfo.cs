namespace LORVAVEX.MINETRA.CoreFoundation.Welravia.EntityObjects
{
    /// <summary>
    /// The client's configuration as the Welravia framework reads it: the SMTP server, the
    /// administrator's address(es) and the client's name.
    /// </summary>
    public class CLS_WelraviaConfigurationInfo
    {
        #region Propiedades
        public string ClientName { get; set; }
        public string SmtpServer { get; set; }
        public int SmtpPort { get; set; }
        public string SmtpLogin { get; set; }
        public string SmtpPass { get; set; }
        public bool SmtpSSL { get; set; }
        public string AdministratorEmail { get; set; }
        #endregion
    }
}
