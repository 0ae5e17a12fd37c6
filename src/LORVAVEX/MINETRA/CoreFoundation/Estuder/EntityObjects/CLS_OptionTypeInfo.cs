namespace LORVAVEX.MINETRA.CoreFoundation.Estuder.EntityObjects
{
    /// <summary>
    /// Kinds of option the host's menus and buttons launch.
    /// </summary>
    public class CLS_OptionTypeInfo
    {
        #region Enumeraciones
        public enum eMinetraElement
        {
            /// <summary>
            /// A program of the host (a screen).
            /// </summary>
            Program,
            /// <summary>
            /// An executable run with parameters.
            /// </summary>
            ProgramExecution,
            /// <summary>
            /// An option of a satellite module.
            /// </summary>
            Satellite,
            /// <summary>
            /// A web page opened in the browser.
            /// </summary>
            Webpage
        }
        #endregion
    }
}
