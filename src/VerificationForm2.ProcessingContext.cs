using System.Data;

public sealed partial class VerificationForm2
{
    private sealed partial class ProcessingContext
    {
        #region Methods

        /// <summary>
        /// Row actions of MarkRowsByRfc for the Article 69-B, preliminary, definitive and general tables:
        /// each writes the text of the call into the row's investigation status column.
        /// </summary>
        public void SetArticle69Status(DataRow row) { SetStatus(row); }
        public void SetArticleStatus(DataRow row) { SetStatus(row); }
        public void SetArticleCompletedStatus(DataRow row) { SetStatus(row); }
        public void SetArticleGeneralStatus(DataRow row) { SetStatus(row); }

        private void SetStatus(DataRow row)
        {
            row[ResourceStrings.acb(-136602446).ToUpper()] = rfcList;
        }

        #endregion
    }
}
