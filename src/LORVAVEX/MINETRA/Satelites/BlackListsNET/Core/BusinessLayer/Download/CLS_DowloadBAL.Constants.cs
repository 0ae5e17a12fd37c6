using System;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Download
{
    public partial class CLS_DowloadBAL
    {
        #region Plantilla de campos
        /// <summary>
        /// One field entry of the list books: twelve comma-separated slots, read back by position
        /// (0 field, 1 label, 2 kind TEXT/NUMERIC/DATE/POPUP or a SECTION_TYPE, 3 length or NULL,
        /// 4 hidden, 5 mandatory, 6 base field or NULL, 7 multiline, 8 read-only, 9 e-mail,
        /// 10 default value, 11 section).
        /// </summary>
        private const string _modelImportarLN = "{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}";
        /// <summary>
        /// Section of the list fields: the book's header ('E').
        /// </summary>
        private const string SecondColumn = "E";
        #endregion

        #region Tipos de campo
        /// <summary>
        /// Field types given to the eBook fields; DATE and TABLE also name the layout's TIPO_DATO
        /// (in upper case) they come from. They differ from the kinds TEXT, NUMERIC, DATE and
        /// POPUP, which share their switch.
        /// </summary>
        private const string SECTION_TYPE_TEXT = "ALFANUMERICO";
        private const string SECTION_TYPE_NUMBER = "NUMERICO";
        private const string SECTION_TYPE_DATE = "DATETIME";
        private const string SECTION_TYPE_TABLE = "TABLE";
        private const string SECTION_TYPE_COMBO = "COMBO";
        #endregion
    }
}
