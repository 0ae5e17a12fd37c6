using System;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects;
using LORVAVEX.PROCNASA;

namespace LORVAVEX.MINETRA.CoreFoundation.Estuder.BusinessLayer
{
    /// <summary>
    /// The host's activity log: table Bitacora of the Estuder database.
    /// </summary>
    public class CLS_Bitacora
    {
        #region Metodos
        /// <summary>
        /// Records that the user did something of that kind now.
        /// </summary>
        public void PushBitacora(int UserId, CLS_BitacoraInfo.eType Type, string Description)
        {
            SqlHelper.ExecuteNonQuery("INSERT INTO Bitacora (IdUsuario, Tipo, Descripcion, Fecha) VALUES (@IdUsuario, @Tipo, @Descripcion, @Fecha)",
                GLOBAL.CONFIG.EstuderConnectionString, "@IdUsuario", UserId, "@Tipo", Type.ToString(), "@Descripcion", Description, "@Fecha", DateTime.Now);
        }
        #endregion
    }
}
