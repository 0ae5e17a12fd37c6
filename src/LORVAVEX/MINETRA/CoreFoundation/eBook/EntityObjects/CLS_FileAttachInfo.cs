using System;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects
{
    /// <summary>
    /// A file attached to a record of a program (table sysFileAttach): the program's key
    /// (ProgramSec) and the record's Id (IdSec) find it.
    /// </summary>
    public class CLS_FileAttachInfo
    {
        #region Propiedades
        /// <summary>
        /// Column FileAttach_Id.
        /// </summary>
        public int Id { get; set; }
        public int IdSec { get; set; }
        public string ProgramSec { get; set; }
        public byte[] FileData { get; set; }
        public string FileName { get; set; }
        public string ContentType { get; set; }
        public DateTime AttachDate { get; set; }
        #endregion
    }
}
