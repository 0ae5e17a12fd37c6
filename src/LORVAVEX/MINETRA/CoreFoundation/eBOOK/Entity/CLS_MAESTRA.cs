namespace LORVAVEX.MINETRA.CoreFoundation.eBOOK.Entity
{
    /// <summary>
    /// The host's list books that the satellite reads. Each member's name is the book's name in
    /// the Book catalogue (eBOOK.DataLayer.CLS_MAESTRA.GetHeaderTableName(ListTypes)).
    /// </summary>
    public class CLS_MAESTRA
    {
        #region Enumeraciones
        public enum ListTypes
        {
            /// <summary>
            /// Catalogue of the 69-B list publications (Id, EntCveEnt, by_Nopublicado).
            /// </summary>
            ListadoAN_69B,
            /// <summary>
            /// Catalogue of the notification types (Id, EntCveEnt, by_Nopublicado).
            /// </summary>
            eBOOK_TIPOS
        }
        #endregion
    }
}
