using System.Collections.Generic;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.DOF;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Funciones;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Notificaciones
{
    /// <summary>
    /// Book the 69-B notifications list is imported into (LN.TB_ART_RFC_NOTIFICACIONES), built as
    /// the DOF list's (CLS_LN69BDOFBAL) but for its own layout file and last fixed fields.
    /// </summary>
    public class CLS_LN69BNOTIFICACIONESBAL : CLS_LN69BDOFBAL
    {
        #region Constants
        public new const string BookName = "LN.TB_ART_RFC_NOTIFICACIONES";
        private const string BookDescription = "Lista Notificaciones 69-B";
        private const string LayoutFile = "XML_LN_NOT69B.txt";
        #endregion

        #region Metodos
        public CLS_LN69BNOTIFICACIONESBAL()
            : base(BookName, BookDescription, LayoutFile)
        {
        }

        /// <summary>
        /// Fixed fields of this list only: the date of the notice and the document's address.
        /// </summary>
        protected override List<string> ListColumns()
        {
            return new List<string>()
            {
                CLS_BookFieldsBuilder.Header("FechaNotificacion", CLS_TemplateDatatypes.Date_DATATYPE, CLS_TemplateDatatypes.None),
                CLS_BookFieldsBuilder.Header("URLDocumento", CLS_TemplateDatatypes.Alfanumeric_DATATYPE, CLS_TemplateDatatypes.Length_Large)
            };
        }
        #endregion
    }
}
