namespace LORVAVEX.PROCNASA.DataAccess
{
    /// <summary>
    /// One CFDI (electronic invoice) as read from its book: ids, parties, amounts and its XML.
    /// </summary>
    public class CLS_ResultInfo
    {
        public int Id { get; set; }
        public string UUID { get; set; }
        public string Serie { get; set; }
        public string Folio { get; set; }
        public string RFC { get; set; }
        public string RFCEmisor { get; set; }
        public string RFCReceptor { get; set; }
        public string VersionCFDI { get; set; }
        public double Total { get; set; }
        public double TipoDeCambio { get; set; }
        public string XML { get; set; }
    }
}
