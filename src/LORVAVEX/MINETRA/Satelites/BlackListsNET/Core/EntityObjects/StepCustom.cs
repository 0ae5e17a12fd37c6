namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects
{
    /// <summary>
    /// Step names (CLS_BackgroundResponseInfo.StepCustom) of the verification with invoice totals. Each
    /// value is its own name.
    /// </summary>
    public static class StepCustom
    {
        #region Textos
        public const string Mensaje_Proceso = "Mensaje_Proceso";
        public const string Background_Varios = "Background_Varios";
        public const string Mensaje_de_Progreso = "Mensaje_de_Progreso";
        public const string PruebaAmbiente = "PruebaAmbiente";
        public const string PruebaDOF = "PruebaDOF";
        public const string PruebaNotif = "PruebaNotif";
        public const string PruebaResumen = "PruebaResumen";
        #endregion
    }
}
