using System;
using System.Collections.Generic;
using System.Data;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;

namespace LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer
{
    /// <summary>
    /// The files attached to the records of the host's programs (table sysFileAttach of the
    /// system database).
    /// </summary>
    public class CLS_FileAttach
    {
        #region Propiedades
        /// <summary>
        /// When not set, the system database of GLOBAL.CONFIG.
        /// </summary>
        public string ConnectionString { get; set; }
        #endregion

        #region Metodos
        /// <summary>
        /// The newest attachment of the record, or null when it has none. The file's content is
        /// read only when WithData is set.
        /// </summary>
        public CLS_FileAttachInfo GetFileAttach(string ProgramSec, int IdSec, bool WithData)
        {
            List<CLS_FileAttachInfo> attachments = Find(ProgramSec, IdSec, WithData);
            return attachments.Count == 0 ? null : attachments[0];
        }

        /// <summary>
        /// The attachments of the record of Info (its ProgramSec and IdSec), newest first, without
        /// their content.
        /// </summary>
        public List<CLS_FileAttachInfo> SimpleHelpFindBy(CLS_FileAttachInfo Info)
        {
            return Find(Info.ProgramSec, Info.IdSec, false);
        }

        /// <summary>
        /// Adds the attachment. Returns its Id.
        /// </summary>
        public int Insert(CLS_FileAttachInfo Info)
        {
            Info.Id = Convert.ToInt32(SqlHelper.ExecuteScalar("INSERT INTO sysFileAttach (IdSec, ProgramSec, FileData, FileName, ContentType, AttachDate) " +
                "VALUES (@IdSec, @ProgramSec, @FileData, @FileName, @ContentType, @AttachDate); SELECT SCOPE_IDENTITY()", GetConnectionString(), Values(Info)));
            return Info.Id;
        }

        /// <summary>
        /// Adds the attachment (Id 0) or replaces the stored one.
        /// </summary>
        public void Save(CLS_FileAttachInfo Info)
        {
            if (Info.Id <= 0)
            {
                Insert(Info);
                return;
            }
            SqlHelper.ExecuteNonQuery("UPDATE sysFileAttach SET IdSec = @IdSec, ProgramSec = @ProgramSec, FileData = @FileData, FileName = @FileName, ContentType = @ContentType, AttachDate = @AttachDate WHERE FileAttach_Id = @Id",
                GetConnectionString(), Values(Info));
        }

        public void Delete(int Id)
        {
            SqlHelper.ExecuteNonQuery("DELETE FROM sysFileAttach WHERE FileAttach_Id = @Id", GetConnectionString(), "@Id", Id);
        }

        private List<CLS_FileAttachInfo> Find(string ProgramSec, int IdSec, bool WithData)
        {
            DataTable table = SqlHelper.ExecuteDatatable("SELECT FileAttach_Id, IdSec, ProgramSec, FileName, ContentType, AttachDate" + (WithData ? ", FileData" : string.Empty) +
                " FROM sysFileAttach WHERE ProgramSec = @ProgramSec AND IdSec = @IdSec ORDER BY FileAttach_Id DESC", GetConnectionString(), "@ProgramSec", ProgramSec, "@IdSec", IdSec);
            List<CLS_FileAttachInfo> attachments = new List<CLS_FileAttachInfo>();
            foreach (DataRow row in table.Rows)
            {
                attachments.Add(new CLS_FileAttachInfo
                {
                    Id = Convert.ToInt32(row["FileAttach_Id"]),
                    IdSec = Convert.ToInt32(row["IdSec"]),
                    ProgramSec = Convert.ToString(row["ProgramSec"]),
                    FileName = row["FileName"] == DBNull.Value ? null : row["FileName"].ToString(),
                    ContentType = row["ContentType"] == DBNull.Value ? null : row["ContentType"].ToString(),
                    AttachDate = row["AttachDate"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(row["AttachDate"]),
                    FileData = WithData && row["FileData"] != DBNull.Value ? (byte[])row["FileData"] : null
                });
            }
            return attachments;
        }

        private static object[] Values(CLS_FileAttachInfo Info)
        {
            return new object[]
            {
                "@Id", Info.Id, "@IdSec", Info.IdSec, "@ProgramSec", Info.ProgramSec, "@FileData", Info.FileData ?? new byte[0], "@FileName", Info.FileName,
                "@ContentType", Info.ContentType, "@AttachDate", Info.AttachDate == DateTime.MinValue ? DateTime.Now : Info.AttachDate
            };
        }

        private string GetConnectionString()
        {
            return CLS_MAESTRA.GetConnectionString(ConnectionString);
        }
        #endregion
    }
}
