using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.DOF;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Notificaciones
{
    /// <summary>
    /// A taxpayer notified by the tax authority under article 69-B, with the office number, the dates of publication and notice, the document link and the investigation status set by the users (book RFCNotificaciones69B). Same fields as a DOF publication.
    /// </summary>
    public class CLS_RFCNotificaciones69BInfo : CLS_RFCDOF69BInfo
    {
    }
}
