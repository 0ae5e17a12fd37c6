using System;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer
{
    /// <summary>
    /// Names shared by the article 69-B scripts: the 69-B master-data books, the element kinds of
    /// the downloaded layout (DatoElementoList: Tipo) and the layout ids (ID7, Num) that get a
    /// treatment of their own.
    /// </summary>
    public static class VariableGlobales
    {
        #region Libros
        public const string HDR_CONCENTRADO_MAESTRO = "ConcentradoMaestro69B";
        public const string HDR_TIPO_ARTIC_69B = "TipoArticulo69B";
        public const string HDR_GRUPO_ARTIC_69B = "GrupoArticulo69B";
        public const string Parame_PARAMETRICA = "Parametrica";
        #endregion

        #region Tipos de elemento del layout
        /// <summary>
        /// A text value of the length given in ID7.
        /// </summary>
        public const string VALOR_DATO = "VALOR_DATO";
        /// <summary>
        /// A free text value.
        /// </summary>
        public const string ELEMENTO_SIMPLE = "ELEMENTO_SIMPLE";
        /// <summary>
        /// A counter; the kind is also its SQL type.
        /// </summary>
        public const string COUNT = "INT";
        public const string VALOR_FECHA = "VALOR_FECHA";
        /// <summary>
        /// Length token for the largest text column.
        /// </summary>
        public const string MAX_TOKEN = "MAX";
        #endregion

        #region Identificadores del layout 69-B
        public const string ATTRIBUTE69B = "ATRIBUTO";
        public const string DEFINITIVO69B = "DEFINITIVO";
        public const string DESVIRTUADO69B = "DESVIRTUADO";
        public const string NOCONTADO69B = "NOCONTADO";
        public const string NOTADECREDITO69B = "NOTADECREDITO";
        public const string REGEXTRAORDINARIOA69B = "REGEXTRAORDINARIO";
        public const string SENTENCIAFAVOR69B = "SENTENCIAFAVORABLE";
        public const string SUPUESTOART69B = "PRESUNTO";
        /// <summary>
        /// Num of the element group counted per taxpayer.
        /// </summary>
        public const string SETCOUNTED69B = "1";
        /// <summary>
        /// Num of the element group of the pending payments.
        /// </summary>
        public const string LEFTDEPAGO69B = "2";
        #endregion
    }
}
