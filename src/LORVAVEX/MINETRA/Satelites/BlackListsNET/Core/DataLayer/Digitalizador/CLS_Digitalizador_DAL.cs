/*
 * Reads and writes records of the eBook book named by BookName and manages a file attached to each
 * record. Every method that touches the book first asks CLS_MAESTRA for the book's header table
 * name. When no table name comes back, it returns a sentinel (null, 0, int.MinValue or an empty
 * DataTable) instead of querying. Reads run formatted SQL through SqlHelper and map rows with
 * GetEntityObject(DataRow). Inserts and updates build a list of CLS_FieldValues column/value pairs
 * and pass it to Functions.InsertinBook or UpdateinBook. File contents go to a separate attachment
 * store through CLS_FileAttach, keyed by the record Id and a fixed program-section string that
 * GetDocumentFileFromDb must repeat exactly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using LORVAVEX.MINETRA.CoreFoundation.Common.DataLayer;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.Digitalizador;
using LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using static LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.EntityObjects.CLS_Enums_Info;

namespace LORVAVEX.MINETRA.Satelites.BlackListsNET.Core.DataLayer.Digitalizador {
  public class CLS_Digitalizador_DAL {
    #region variales
    /// <summary>
    /// Book key passed to GetHeaderTableName, InsertinBook and UpdateinBook, so changing it points
    /// every method at a different book and its table.
    /// </summary>
    public const string BookName = "Digitalizador_Articulo69";
    /// <summary>
    /// Stays null when the global connection string is empty at construction, until a caller sets
    /// ConnectionString.
    /// </summary>
    string sConnectionString;
    /// <summary>
    /// Shared instance state: Insert, Update, GetDocumentosDigitalizados and AlterBook overwrite it
    /// on each call, while GetEntityObject(int) and Delete use a local variable instead.
    /// </summary>
    string sTableName = string.Empty;
    #endregion

    #region constructor
    /// <summary>
    /// Constructor de la capa de datos de digitalizador
    /// </summary>
    public CLS_Digitalizador_DAL() {
      // Copies the global connection string only when it is non-empty, so an empty global setting
      // leaves the field untouched.
      if (!string.IsNullOrEmpty(LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString)) 
        ConnectionString = LORVAVEX.PROCNASA.GLOBAL.CONFIG.SystemConnectionString; 
    }
    #endregion

    #region propiedades
    public string ConnectionString {
      get { return sConnectionString; }
      set { sConnectionString = value; }
    }
    #endregion
    #region Metodos Locales
    /// <summary>
    /// Obtiene el objeto de Entidad con base a un registro
    /// </summary>
    /// <param name="row">Registro de la tabla de Digitalizador Documents</param>
    /// <returns>Objeto de Digitalizador Documents</returns>
    public CLS_Digitalizador_Info GetEntityObject(DataRow row) {
      // Maps one row of the book table onto a new entity; the row must contain every column read
      // below, or the indexer throws and the catch rethrows it as a plain Exception.
      CLS_Digitalizador_Info oElement = new CLS_Digitalizador_Info();
      try {
        // Each nullable column is tested against DBNull before conversion, so a null column leaves
        // the matching property at its default value.
        if (row["Digitalizador_Id"] != DBNull.Value)
          oElement.Id = Convert.ToInt32(row["Digitalizador_Id"]);
        if (row["Digitalizador_Descripcion"] != DBNull.Value)
          oElement.Descripcion = row["Digitalizador_Descripcion"].ToString();
        if (row["Digitalizador_TituloDoc"] != DBNull.Value)
          oElement.FileFullName = row["Digitalizador_TituloDoc"].ToString();
        if (row["Digitalizador_FileDataId"] != DBNull.Value)
          oElement.FileDataId = Convert.ToInt32(row["Digitalizador_FileDataId"]);
        if (row["Digitalizador_SizeDoc"] != DBNull.Value)
          oElement.FileSizeDoc = row["Digitalizador_SizeDoc"].ToString();
        if (row["Digitalizador_RFC"] != DBNull.Value)
          oElement.RFC = row["Digitalizador_RFC"].ToString();
        // Parsed from the value's text form, so the stored value must print as an integer.
        if (row["Digitalizador_TipoArticulo"] != DBNull.Value)
          oElement.TipoArticulo = Convert.ToInt32(row["Digitalizador_TipoArticulo"].ToString());
        if (row["Digitalizador_Observaciones"] != DBNull.Value)
          oElement.Observaciones = row["Digitalizador_Observaciones"].ToString();
        if (row["Digitalizador_DocId"] != DBNull.Value)
          oElement.DocId = Convert.ToInt32(row["Digitalizador_DocId"]);
        if (row["Digitalizador_BookId"] != DBNull.Value)
          oElement.BookId = Convert.ToInt32(row["Digitalizador_BookId"]);
        if (row["Digitalizador_FileName"] != DBNull.Value)
          oElement.FileName = row["Digitalizador_FileName"].ToString();
        if (row["Digitalizador_FileType"] != DBNull.Value)
          oElement.FileType = row["Digitalizador_FileType"].ToString();
        // Read without a DBNull check; a null column turns into an empty string after ToString and
        // Trim.
        oElement.Llave = row["Digitalizador_Documentos"].ToString().Trim();

        return oElement;
      }
      catch (Exception ex) { throw new Exception(ex.Message); }
    }
    #endregion
    #region Metodos
    /// <summary>
    /// Obtiene el objeto de documentos por id
    /// </summary>
    /// <param name="id">Id de documento del digitalizador a buscar</param>
    /// <returns>Objeto de CLS_Digitalizador_Documents</returns>
    public CLS_Digitalizador_Info GetEntityObject(int id) {
      try {
        // Resolves the physical table for the book; the query below needs that name because it
        // goes straight through SqlHelper.
        CLS_MAESTRA oMaster = new CLS_MAESTRA { ConnectionString = ConnectionString };
        string sTable = oMaster.GetHeaderTableName(BookName);
        if (!string.IsNullOrEmpty(sTable)) {
          DataTable odtData = SqlHelper.ExecuteDatatable(string.Format("Select * From {0} Where Digitalizador_Id={1}", sTable, id), ConnectionString);
          // Only the first matching row is mapped; null comes back when the table name is missing
          // or no row has this Id.
          if (odtData != null && odtData.Rows.Count > 0)
            return GetEntityObject(odtData.Rows[0]);
          else
            return null;
        }
        else
          return null;
      }
      catch (Exception ex) { throw new Exception(ex.Message); }
    }
    /// <summary>
    /// Inserta un registro de Digitalizador Documents
    /// </summary>
    /// <param name="DigitalizadorInfo">Objeto de Digitalizador Documents</param>
    /// <returns>Id del documento insertado</returns>
    public int Insert(CLS_Digitalizador_Info DigitalizadorInfo) {
      try {
        // A null argument skips everything and falls through to return 0, the same result as a
        // missing table.
        if (DigitalizadorInfo != null) {
          List<CLS_FieldValues> oFinfo = new List<CLS_FieldValues>();

          oFinfo.Add(new CLS_FieldValues("Digitalizador_Descripcion", DigitalizadorInfo.Descripcion));
          oFinfo.Add(new CLS_FieldValues("Digitalizador_TituloDoc", DigitalizadorInfo.FileFullName));
          oFinfo.Add(new CLS_FieldValues("Digitalizador_SizeDoc", DigitalizadorInfo.FileSizeDoc));
          // Integer properties are sent as text and flagged NumericType; the remaining string
          // properties use the constructor without a field type.
          oFinfo.Add(new CLS_FieldValues("Digitalizador_FileDataId", DigitalizadorInfo.FileDataId.ToString(), ModEnums.FieldType.NumericType));
          oFinfo.Add(new CLS_FieldValues("Digitalizador_RFC", DigitalizadorInfo.RFC));
          oFinfo.Add(new CLS_FieldValues("Digitalizador_TipoArticulo", DigitalizadorInfo.TipoArticulo.ToString(), ModEnums.FieldType.NumericType));
          oFinfo.Add(new CLS_FieldValues("Digitalizador_Observaciones", DigitalizadorInfo.Observaciones));
          oFinfo.Add(new CLS_FieldValues("Digitalizador_DocId", DigitalizadorInfo.DocId.ToString(), ModEnums.FieldType.NumericType));
          oFinfo.Add(new CLS_FieldValues("Digitalizador_BookId", DigitalizadorInfo.BookId.ToString(), ModEnums.FieldType.NumericType));
          oFinfo.Add(new CLS_FieldValues("Digitalizador_FileName", DigitalizadorInfo.FileName));
          oFinfo.Add(new CLS_FieldValues("Digitalizador_FileType", DigitalizadorInfo.FileType));

          CLS_MAESTRA oMaster = new CLS_MAESTRA() { ConnectionString = ConnectionString };
          // The table name only serves as an existence check here, because InsertinBook receives
          // BookName rather than the table.
          sTableName = oMaster.GetHeaderTableName(BookName);
          if (!string.IsNullOrEmpty(sTableName))
            return Functions.InsertinBook(BookName, oFinfo, null, ConnectionString);
        }
      }
      catch (Exception ex) { throw new Exception(ex.Message); }
      return 0;
    }
    /// <summary>
    /// Inserta un nuevo registro de articulo 69 en el digitalizador
    /// </summary>
    /// <param name="nRow">Registro con la informacion a insertar</param>
    /// <returns>Id insertado</returns>
    public int Insert(DataRow nRow) {
      try {
        if (nRow != null) {
          List<CLS_FieldValues> oFinfo = new List<CLS_FieldValues>();
          // DataRow variant: each column goes through ToString, so a DBNull column becomes an
          // empty string instead of being skipped.
          oFinfo.Add(new CLS_FieldValues("Digitalizador_Descripcion", nRow["Digitalizador_Descripcion"].ToString()));
          oFinfo.Add(new CLS_FieldValues("Digitalizador_TituloDoc", nRow["Digitalizador_TituloDoc"].ToString()));
          oFinfo.Add(new CLS_FieldValues("Digitalizador_SizeDoc", nRow["Digitalizador_SizeDoc"].ToString()));
          oFinfo.Add(new CLS_FieldValues("Digitalizador_FileDataId", nRow["Digitalizador_FileDataId"].ToString(), ModEnums.FieldType.NumericType));
          oFinfo.Add(new CLS_FieldValues("Digitalizador_RFC", nRow["Digitalizador_RFC"].ToString()));
          // The article type is coerced to a flag, so only "1" or "0" is stored; for example a row
          // value of 2 converts to true and is written as "1".
          oFinfo.Add(new CLS_FieldValues("Digitalizador_TipoArticulo", (Convert.ToBoolean(nRow["Digitalizador_TipoArticulo"]) ? "1" : "0"), ModEnums.FieldType.NumericType));
          oFinfo.Add(new CLS_FieldValues("Digitalizador_Observaciones", nRow["Digitalizador_Observaciones"].ToString()));
          oFinfo.Add(new CLS_FieldValues("Digitalizador_DocId", nRow["Digitalizador_DocId"].ToString(), ModEnums.FieldType.NumericType));
          oFinfo.Add(new CLS_FieldValues("Digitalizador_BookId", nRow["Digitalizador_BookId"].ToString(), ModEnums.FieldType.NumericType));
          oFinfo.Add(new CLS_FieldValues("Digitalizador_FileName", nRow["Digitalizador_FileName"].ToString()));
          oFinfo.Add(new CLS_FieldValues("Digitalizador_FileType", nRow["Digitalizador_FileType"].ToString()));

          CLS_MAESTRA oMaster = new CLS_MAESTRA() { ConnectionString = ConnectionString };
          sTableName = oMaster.GetHeaderTableName(BookName);
          if (!string.IsNullOrEmpty(sTableName))
            return Functions.InsertinBook(BookName, oFinfo, null, ConnectionString);
        }
      }
      catch (Exception ex) { throw new Exception(ex.Message); }
      return 0;
    }
    /// <summary>
    /// Actualiza la informacion de un registro de Digitalizador Documents
    /// </summary>
    /// <param name="DigitalizadorInfo">Informacion de documento del ditigalizador</param>
    /// <returns>Resultado de la actualizacion</returns>
    public int Update(CLS_Digitalizador_Info DigitalizadorInfo) {
      try {
        // Same column list as Insert(CLS_Digitalizador_Info); the record to change is picked by
        // DigitalizadorInfo.Id in the UpdateinBook call.
        if (DigitalizadorInfo != null) {
          List<CLS_FieldValues> oFinfo = new List<CLS_FieldValues>();
          oFinfo.Add(new CLS_FieldValues("Digitalizador_Descripcion", DigitalizadorInfo.Descripcion));
          oFinfo.Add(new CLS_FieldValues("Digitalizador_TituloDoc", DigitalizadorInfo.FileFullName));
          oFinfo.Add(new CLS_FieldValues("Digitalizador_SizeDoc", DigitalizadorInfo.FileSizeDoc.ToString()));
          oFinfo.Add(new CLS_FieldValues("Digitalizador_FileDataId", DigitalizadorInfo.FileDataId.ToString(), ModEnums.FieldType.NumericType));
          oFinfo.Add(new CLS_FieldValues("Digitalizador_RFC", DigitalizadorInfo.RFC));
          oFinfo.Add(new CLS_FieldValues("Digitalizador_TipoArticulo", DigitalizadorInfo.TipoArticulo.ToString(), ModEnums.FieldType.NumericType));
          oFinfo.Add(new CLS_FieldValues("Digitalizador_Observaciones", DigitalizadorInfo.Observaciones));
          oFinfo.Add(new CLS_FieldValues("Digitalizador_DocId", DigitalizadorInfo.DocId.ToString(), ModEnums.FieldType.NumericType));
          oFinfo.Add(new CLS_FieldValues("Digitalizador_BookId", DigitalizadorInfo.BookId.ToString(), ModEnums.FieldType.NumericType));
          oFinfo.Add(new CLS_FieldValues("Digitalizador_FileName", DigitalizadorInfo.FileName));
          oFinfo.Add(new CLS_FieldValues("Digitalizador_FileType", DigitalizadorInfo.FileType));

          CLS_MAESTRA oMaster = new CLS_MAESTRA() { ConnectionString = ConnectionString };
          sTableName = oMaster.GetHeaderTableName(BookName);
          if (!string.IsNullOrEmpty(sTableName))
            return Functions.UpdateinBook(BookName, oFinfo, null, DigitalizadorInfo.Id, ConnectionString);
        }
        // int.MinValue marks a null argument or a missing table, distinct from the 0 the Insert
        // overloads return in those cases.
        return int.MinValue;
      }
      catch (Exception ex) { throw new Exception(ex.Message); }
    }
    /// <summary>
    /// Elimina un registro
    /// </summary>
    /// <param name="id">Id de documento del digitalizador a eliminar</param>
    /// <returns>Regresa el numero de registros afectados</returns>
    public int Delete(int id) {
      try {
        CLS_MAESTRA oMaster = new CLS_MAESTRA { ConnectionString = ConnectionString };
        string sTable = oMaster.GetHeaderTableName(BookName);
        // Returns the scalar result of the delete converted to int, or int.MinValue when the book
        // has no table.
        if (!string.IsNullOrEmpty(sTable))
          return Convert.ToInt32(SqlHelper.ExecuteScalar(string.Format("Delete From {0} Where Digitalizador_Id={1}", sTable, id), ConnectionString));
        else
          return int.MinValue;
      }
      catch (Exception ex) {
        throw new Exception(ex.Message);
      }
    }
    /// <summary>
    /// Carga todos los documentos digitalizados que corresponden con el tipo de articulo 
    /// </summary>
    /// <param name="RFC">RFC a consultar</param>
    /// <param name="BookId">Id de libro</param>
    /// <param name="DocId">Id de documento</param>
    /// <param name="TipoArticulo">Tipo de Articulo</param>
    /// <returns>Datatable con la informacion encontrada</returns>
    public DataTable GetDocumentosDigitalizados(string RFC, int BookId, int DocId, ArticleType TipoArticulo) {
      // An empty DataTable, not null, is returned when the table name cannot be resolved.
      DataTable odtData = new DataTable();
      try {
        CLS_MAESTRA oMaster = new CLS_MAESTRA { ConnectionString = ConnectionString };
        sTableName = oMaster.GetHeaderTableName(BookName);
        // All four filters must match. A null RFC becomes an empty string, and single quotes are
        // doubled so the value stays inside its literal, e.g. A'B becomes 'A''B'. The enum is
        // written as its integer value.
        if (!string.IsNullOrEmpty(sTableName)) 
          odtData = SqlHelper.ExecuteDatatable(string.Format("Select * From {0} Where Digitalizador_RFC = '{1}' And Digitalizador_BookId ={2} And Digitalizador_DocId = {3} And Digitalizador_TipoArticulo={4}",
            sTableName, (RFC ?? string.Empty).Replace("'", "''"), BookId, DocId,Convert.ToInt32(TipoArticulo)), ConnectionString);
        return odtData;
      }
      catch (Exception ex) { throw new Exception(ex.Message); }
    }
    /// <summary>
    /// Solo Adjunta el documento no hace validacion alguna
    /// </summary>
    /// <param name="DigitalDocumentsInfo">Informacion del documentos digitalizado</param>
    /// <returns>Id del Documento Insertado</returns>
    public int AttachFile(CLS_Digitalizador_Info DigitalDocumentsInfo) {
      // Works only with CLS_FileAttach and never reads the book table, so the record Id is taken
      // as given.
      CLS_FileAttachInfo oFAttach = new CLS_FileAttachInfo();
      List<CLS_FileAttachInfo> oData = new List<CLS_FileAttachInfo>();
      CLS_FileAttach oFileAttach = new CLS_FileAttach();
      try {
        // Program section that groups these attachments; GetDocumentFileFromDb filters on the same
        // literal, so both must change together.
        string sProgramSec = @"Art69047PagosPrimeraVez";
        int iIdSec = DigitalDocumentsInfo.Id;
        string sRuta = DigitalDocumentsInfo.FileFullName;

        // Needs a positive Id and a non-blank path, otherwise it returns 0; FileFullName must not
        // be null, because Trim is called on it before the emptiness test.
        if (iIdSec > 0 && !string.IsNullOrEmpty(sRuta.Trim())) {
          FileInfo oFile = new FileInfo(sRuta.Trim());
          // A path that does not point to an existing file falls through to the final return 0.
          if (oFile.Exists) {
            int iSecAttachId = 0;

            oData = new List<CLS_FileAttachInfo>();
            oFAttach.IdSec = iIdSec;
            oFAttach.ProgramSec = sProgramSec;
            // Looks for an attachment already stored for this Id and section; only the first
            // result's Id is kept.
            oData = oFileAttach.SimpleHelpFindBy(oFAttach);
            if (oData != null && oData.Count > 0 && oData[0].Id > 0)
              iSecAttachId = oData[0].Id;
            //Cargamos el archivo a subir en la tabla de Documentos digitalizados
            System.IO.FileStream fs = new System.IO.FileStream(oFile.FullName, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Read);
            // The buffer is sized to the file length, and the full length is requested in a single
            // Read call.
            byte[] dataBytes = new byte[fs.Length];
            int lngBytesRead = Convert.ToInt32(fs.Length);
            fs.Read(dataBytes, 0, lngBytesRead);
            // 5242880 bytes is 5 × 1024 × 1024; a larger file throws, and the catch adds the
            // method prefix to that message.
            if (fs.Length > 5242880) //mayor de 5 MB 
              throw new Exception("No se puede adjuntar un archivo mayor a 5MB, Revise que el archivo pesado");
            oFAttach.FileName = oFile.Name;
            oFAttach.FileData = dataBytes;
            // Content type holds the file extension including its dot, e.g. ".pdf", and the attach
            // date is today's date with no time part.
            oFAttach.ContentType = oFile.Extension;
            oFAttach.AttachDate = DateTime.Today;
            fs.Close();
            int iFileAttachId = 0;
            // When an attachment already exists, it is deleted before the new one is inserted, so
            // the new file replaces it instead of being added alongside.
            if (iSecAttachId > 0) {
              oFileAttach.Delete(iSecAttachId);
              iFileAttachId = oFileAttach.Insert(oFAttach);
            }
            else {
              iFileAttachId = oFileAttach.Insert(oFAttach);
            }

            // A non-negative attachment Id is returned; a negative one falls through to 0.
            if (iFileAttachId >= 0)
              return iFileAttachId;
          }
        }
        else
          return 0;
        return 0;
      }
      catch (Exception ex) {
        // Failures from any step are prefixed with the method label, written to the console and
        // rethrown as a new Exception carrying only that text.
        string sMensaje = string.Format("Documentos - AttachDocuments {0}", ex.Message);
        Console.WriteLine(sMensaje);
        throw new Exception(sMensaje);
      }
    }
    /// <summary>
    /// Obtiene el documento adjunto del digitalizador
    /// </summary>
    /// <param name="Folio">Folio del documento</param>
    /// <returns>Contenido del archivo adjunto</returns>
    public byte[] GetDocumentFileFromDb(int Folio) {
      try {
        // Reads sysFileAttach directly, without the book table; ordering by FileAttach_Id
        // descending makes the first row the most recent attachment for this Id.
        DataTable odt = SqlHelper.ExecuteDatatable(string.Format("Select * From sysFileAttach Where IdSec = {0} and ProgramSec='Art69047PagosPrimeraVez' Order By FileAttach_Id Desc", Folio), ConnectionString);
        // A null FileData prints as an empty string and yields null, while a byte array prints as
        // its type name and passes this test.
        if (odt.Rows.Count > 0 && !string.IsNullOrEmpty(odt.Rows[0]["FileData"].ToString())) {
          byte[] bytes = (byte[])(odt.Rows[0]["FileData"]);
          if (bytes != null) {
            try { return bytes; }
            catch (Exception) { }
          }
        }
        return null;
      }
      catch (Exception ex) {
        // Uses ex.ToString, so the rethrown message carries the inner exception type and stack
        // trace, unlike the other methods that keep only Message.
        throw new Exception(ex.ToString());
      }
    }
    /// <summary>
    /// Modifica el libro de digitalizador
    /// </summary>
    /// <returns>Numero de registros afectados</returns>
    public int AlterBook() {
      // Sends one script that changes Digitalizador_Descripcion and DetalleFull to nvarchar(max),
      // and returns the ExecuteNonQuery result, or 0 when the book has no table.
      try {
        CLS_MAESTRA oMaster = new CLS_MAESTRA { ConnectionString = ConnectionString };
        System.Text.StringBuilder sbComands = new System.Text.StringBuilder();
        sTableName = oMaster.GetHeaderTableName(BookName);
        if (!string.IsNullOrEmpty(sTableName)) {
          // The table name from CLS_MAESTRA is concatenated into the script after the [dbo] schema
          // prefix.
          sbComands.AppendLine(@"ALTER TABLE [dbo]." + sTableName + @" ALTER COLUMN [Digitalizador_Descripcion] nvarchar(max) NULL");
          sbComands.AppendLine(@"GO");
          sbComands.AppendLine(@"ALTER TABLE [dbo]." + sTableName + @" ALTER COLUMN DetalleFull nvarchar(max); ");
          sbComands.AppendLine(@"GO 	 	 	 ");
          return SqlHelper.ExecuteNonQuery(sbComands.ToString(), ConnectionString);
        }
        return 0;
      }
      catch (Exception ex) {
        throw new Exception(ex.Message);
      }
    }
    #endregion
  }
}
