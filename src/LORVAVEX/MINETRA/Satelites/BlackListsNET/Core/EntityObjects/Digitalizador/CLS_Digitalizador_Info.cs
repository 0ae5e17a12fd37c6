using System;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Digitalizador
{
    /// <summary>
    /// A digitized document of a taxpayer (book Digitalizador_Articulo69): the attached file (FileDataId in sysFileAttach), its name, type and size, the RFC and article it belongs to, and the book and document it was attached to.
    /// </summary>
    public class CLS_Digitalizador_Info
    {
        #region PROPIEDADES
        private int id;
        private string descripcion;
        private int fileDataId;
        private string fileSizeDoc;
        private string rFC;
        private int tipoArticulo;
        private string observaciones;
        private int docId;
        private int bookId;
        private string fileName;
        private string fileType;
        private string fileFullName;
        private string llave;

        public int Id { get => id; set => id = value; }
        public string Descripcion { get => descripcion; set => descripcion = value; }
        public int FileDataId { get => fileDataId; set => fileDataId = value; }
        public string FileSizeDoc { get => fileSizeDoc; set => fileSizeDoc = value; }
        public string RFC { get => rFC; set => rFC = value; }
        public int TipoArticulo { get => tipoArticulo; set => tipoArticulo = value; }
        public string Observaciones { get => observaciones; set => observaciones = value; }
        public int DocId { get => docId; set => docId = value; }
        public int BookId { get => bookId; set => bookId = value; }
        public string FileName { get => fileName; set => fileName = value; }
        public string FileType { get => fileType; set => fileType = value; }
        public string FileFullName { get => fileFullName; set => fileFullName = value; }
        public string Llave { get => llave; set => llave = value; }
        #endregion
    }
}
