using System;
using static LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects
{
    /// <summary>
    /// QR code of an invoice (book eFact_QRCode): the invoice's book and document, whether it was
    /// issued or received, and the code image.
    /// </summary>
    public class CLS_QRCodeInfo
    {
        #region PROPIEDADES
        private int comprobanteBookId;
        private int comprobanteId;
        private eCFDDirection direction;
        private byte[] qrCode;

        public int ComprobanteBookId { get => comprobanteBookId; set => comprobanteBookId = value; }
        public int ComprobanteId { get => comprobanteId; set => comprobanteId = value; }
        public eCFDDirection Direction { get => direction; set => direction = value; }
        public byte[] QRCode { get => qrCode; set => qrCode = value; }
        #endregion
    }
}
