using System.Data;

public sealed partial class VerificationForm
{
    private sealed partial class DelegateCache
    {
        #region Methods

        /// <summary>
        /// Row actions of UpdateRowsStatus for the verified, pending-payment and pending-SAT tables: each
        /// sets the row's investigation mark.
        /// </summary>
        public void MarkVerified(DataRow row) { SetMark(row); }
        public void MarkPendingPayment(DataRow row) { SetMark(row); }
        public void MarkPendingSat(DataRow row) { SetMark(row); }

        private static void SetMark(DataRow row)
        {
            row[ResourceStrings.acb(-136602480).ToUpper()] = true;
        }

        #endregion
    }
}
