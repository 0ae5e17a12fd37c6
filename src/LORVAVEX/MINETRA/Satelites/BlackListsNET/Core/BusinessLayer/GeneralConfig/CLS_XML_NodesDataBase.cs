using System;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.GeneralConfig
{
    /// <summary>
    /// Upper-case names of the general-data fields of the template structure that the article 69
    /// book already has as fixed fields, and of the SAT status column.
    /// </summary>
    public static class CLS_XML_NodesDataBase
    {
        #region Campos
        public static class DatosGenerales_Receptor_Columnnames
        {
            public const string Rfc = "RFC";
            public const string Domicilio_Pais = "DOMICILIO_PAIS";
            public const string RazonSocial = "RAZONSOCIAL";
            public const string SituacionCFDI = "SITUACIONCFDI";
            public const string ContribuyenteSAT = "CONTRIBUYENTESAT";
            public const string SituacionTransaccion = "SITUACIONTRANSACCION";
            public const string Nombre = "NOMBRE";
            public const string ClaveVerificacion = "CLAVEVERIFICACION";
            public const string SituacionVerificacion = "SITUACIONVERIFICACION";
            public const string RepresentanteLegal = "REPRESENTANTELEGAL";
            public const string Email = "EMAIL";
        }

        public static class DatosGenerales_Query_Emisor
        {
            /// <summary>
            /// Report field of the SAT status; its book field gets the status length.
            /// </summary>
            public const string EstatusSAT_ColumnName = "ESTATUSSAT";
        }
        #endregion
    }
}
