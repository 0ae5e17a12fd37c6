namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects
{
    /// <summary>
    /// Column names of the books the modules map from SAT files. The type and column words are in
    /// upper case because the readers upper-case the XML values before comparing.
    /// </summary>
    public static class CLS_MappingNamesBook
    {
        #region Clases
        /// <summary>
        /// The Article 69-B book: its columns and the eBook field types of its fields.
        /// </summary>
        public static class Article69BBookMapping
        {
            public const string FIELD_TEXT_TYPE = "ALFANUMERICO";
            public const string FIELD_NUM_TYPE = "NUMERICO";
            public const string FIELD_BOOL_TYPE = "LOGICO";
            public const string FIELD_MEMO_TYPE = "TEXTO";
            public const string FIELD_DATE_TYPE = "FECHA";

            public const string RFC = "RFC";
            public const string NAME = "Nombre";
            public const string FOLIO = "Folio";
            public const string DESCRIPCION = "Descripcion";
            public const string ARTICLE_TYPE = "TipoArticulo";
            public const string D_EFOS = "D_EFOS";
            public const string D_SAT = "D_SAT";
            public const string F_EFOS = "F_EFOS";
            public const string EO_ID = "EO_Id";
            public const string ESTATUS = "Estatus";
            public const string ESTATUS_SAT = "EstatusSAT";
            public const string FACTOR_CAMBIO = "FactorCambio";
            public const string FECHA_CAPTURA = "FechaCaptura";
            public const string FECHA_FACTOR_CAMBIO = "FechaFactorCambio";
            public const string FECHA_INGRESO = "FechaIngreso";
            public const string IMPORTE_ORIGEN = "ImporteOrigen";
            public const string MONEDA_OPERACION = "MonedaOperacion";
            public const string MOVIMIENTOS = "Movimientos";
            public const string MOVIMIENTOS_PARC = "MovimientosParc";
            public const string NUMERO_VERIFICACION = "NumeroVerificacion";
            public const string ORIGEN = "Origen";
            public const string QUERY_TYPE = "QueryType";
            public const string RFC_ORIGEN = "RFCOrigen";
            public const string SALDO = "Saldo";
            public const string SITUACION = "Situacion";
            public const string TAX_LETTER = "TaxLetter";
            public const string TIPO_OPERACION = "TipoOperacion";
            public const string USUARIO_CAPTURA = "UsuarioCaptura";
        }

        /// <summary>
        /// The Bancos (art. 59-B) layout file: its table, the columns of each row and the column
        /// names that are not turned into fields.
        /// </summary>
        public static class Bancos59BBookMapping
        {
            public const string TABLE_NAME = "Bancos59B";
            public const string COLUMNA = "COLUMNA";
            public const string COLUMNA_TIPO = "TIPO";
            public const string COLUMNA_MANDATORIO = "MANDATORIO";
            public const string COLUMNA_S = "S";
            public const string COLUMNA_TIPO_DECIMAL = "DECIMAL";
            public const string COLUMNA_ID = "ID";
            public const string COLUMNA_RFC = "RFC";
            public const string COLUMNA_NOMBREBANCO = "NOMBREBANCO";
            public const string COLUMNA_DESCRIPCIONCOMPETENCIA = "DESCRIPCIONCOMPETENCIA";
            public const string COLUMNA_CODIGOINSTITUCIÓN = "CODIGOINSTITUCIÓN";
            public const string COLUMNA_NOMBREINSTITUCIÓN = "NOMBREINSTITUCIÓN";
            public const string COLUMNA_NÚMEROOFICIO = "NÚMEROOFICIO";
            public const string COLUMNA_UNIDADADMINISTRATIVA = "UNIDADADMINISTRATIVA";
            public const string COLUMNA_FECHAOPERACION = "FECHAOPERACION";
            public const string COLUMNA_NOMBRECONTRIBUYENTE = "NOMBRECONTRIBUYENTE";
            public const string COLUMNA_FECHANOTIFICACIÓNPUV = "FECHANOTIFICACIÓNPUV";
        }

        /// <summary>
        /// The version table of a layout file.
        /// </summary>
        public static class Version
        {
            public const string TABLE_NAME = "Version";
            public const string VERSION_TABLE = "Version";
        }
        #endregion
    }
}
