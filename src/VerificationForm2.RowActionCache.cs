using System.Data;

public sealed partial class VerificationForm2
{
    private sealed partial class RowActionCache
    {
        #region Methods

        /// <summary>
        /// Row actions of MarkRowsByRfc for the Article 69-B, preliminary and definitive tables: each sets
        /// the row's investigation mark.
        /// </summary>
        public void MarkArticle69(DataRow row) { SetMark(row); }
        public void MarkArticle(DataRow row) { SetMark(row); }
        public void MarkArticleCompleted(DataRow row) { SetMark(row); }

        private static void SetMark(DataRow row)
        {
            row[ResourceStrings.acb(-136602480).ToUpper()] = true;
        }

        #endregion
    }
}
