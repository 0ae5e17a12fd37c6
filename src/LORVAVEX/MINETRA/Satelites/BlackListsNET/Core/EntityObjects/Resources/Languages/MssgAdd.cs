namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Resources.Languages
{
    /// <summary>
    /// Step names and texts of the concentrated report (CLS_VerificationLNBL.4).
    /// </summary>
    public static class MssgAdd
    {
        #region Textos
        public const string StepReporte = "StepReporte";
        public const string MSSGCompletado = "Proceso completado";
        public const string MSSGCompletadoNoFormulario = "Proceso completado sin formulario";
        public const string Step5 = "5";
        public const string Step6 = "6";
        #endregion
    }
}
