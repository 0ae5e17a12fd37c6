using System;
using System.Text;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Notificaciones
{
    /// <summary>
    /// SQL of the 69-B notifications objects the installer (CHK) creates before any layout is
    /// downloaded. VerifyDefaultProceduresNOTA69B replaces #TXTHEADERNAME# (the
    /// RFCNotificaciones69B book).
    /// </summary>
    public static class CLS_69B
    {
        #region Metodos
        /// <summary>
        /// INSERT_RFC_NOTNEW(@usuario, @Origin): the notified taxpayers of the origin.
        /// </summary>
        public static string CHK_()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("IF OBJECT_ID(N'INSERT_RFC_NOTNEW', 'P') IS NOT NULL DROP PROCEDURE INSERT_RFC_NOTNEW");
            sb.AppendLine("GO");
            sb.AppendLine("CREATE PROCEDURE INSERT_RFC_NOTNEW @usuario NVARCHAR(100), @Origin INT");
            sb.AppendLine("AS");
            sb.AppendLine("BEGIN");
            sb.AppendLine("    SET NOCOUNT ON");
            sb.AppendLine("    SELECT N.* FROM #TXTHEADERNAME# N WHERE N.Origen = CAST(@Origin AS NVARCHAR(10))");
            sb.AppendLine("END");
            return sb.ToString();
        }
        #endregion
    }
}
