/*
 * Declares two nested types for this partial class: an enumeration with two list kinds and a
 * callback delegate that receives background response information.
 */
using System;
using LORVAVEX.PROCNASA.BackgroundTask;
namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.BusinessLayer.Process
{
   public partial class CLS_VerificationLNBL
   {
      #region Enumeraciones
      public enum ListType
      {
         Art69,
         Art69B
      }
      #endregion
      #region Delegados
      /// <summary>
      /// Handlers get the raising object and a CLS_BackgroundResponseInfo, and return nothing.
      /// </summary>
      public delegate void Callback(Object sender, CLS_BackgroundResponseInfo e);
      #endregion
   }
}
