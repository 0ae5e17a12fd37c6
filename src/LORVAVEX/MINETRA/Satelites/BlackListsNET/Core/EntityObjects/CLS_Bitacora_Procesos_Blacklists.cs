namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects
{
    /// <summary>
    /// Entries of the process log of the concentrating company
    /// (CLS_VerificationLNBL.insertBitacoraProcesosBlackLists).
    /// </summary>
    public class CLS_Bitacora_Procesos_Blacklists
    {
        #region Enumeraciones
        /// <summary>
        /// The activity of an entry; insertBitacoraProcesosBlackLists takes values 1 to 4.
        /// </summary>
        public enum Tipo_Movimiento
        {
            DESCARGA_LISTAS = 1,
            VERIFICACION_LISTAS = 2,
            BUSQUEDA_NUEVOS_RFC = 3,
            REPORTE_CONCENTRADO = 4,
        }
        #endregion
    }
}
