using System.Data;

public sealed partial class VerificationForm
{
    private sealed partial class RowFilterState
    {
        #region Methods

        /// <summary>
        /// Row actions of UpdateRowsStatus for the verified, pending-payment, pending-SAT and not-found
        /// tables: each writes the status text into the row's investigation status column.
        /// </summary>
        public void ajg(DataRow row) { SetStatus(row); }
        public void ajh(DataRow row) { SetStatus(row); }
        public void aji(DataRow row) { SetStatus(row); }
        public void ajj(DataRow row) { SetStatus(row); }

        private void SetStatus(DataRow row)
        {
            row[ResourceStrings.acb(-136602446).ToUpper()] = FilterText;
        }

        #endregion
    }
}
