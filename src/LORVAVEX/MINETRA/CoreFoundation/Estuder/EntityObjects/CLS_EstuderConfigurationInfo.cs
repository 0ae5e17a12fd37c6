namespace LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects
{
    /// <summary>
    /// The client's configuration in the Estuder database: the client's name, the SMTP server the
    /// e-mails go through and the administrator's address(es), separated by ';' or ','.
    /// </summary>
    public class CLS_EstuderConfigurationInfo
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
