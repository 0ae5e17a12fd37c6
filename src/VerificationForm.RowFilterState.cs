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
        public void SetVerifiedStatus(DataRow row) { SetStatus(row); }
        public void SetPendingPaymentStatus(DataRow row) { SetStatus(row); }
        public void SetPendingSatStatus(DataRow row) { SetStatus(row); }
        public void SetNotFoundStatus(DataRow row) { SetStatus(row); }

        private void SetStatus(DataRow row)
        {
            row[ResourceStrings.acb(-136602446).ToUpper()] = FilterText;
        }

        #endregion
    }
}
