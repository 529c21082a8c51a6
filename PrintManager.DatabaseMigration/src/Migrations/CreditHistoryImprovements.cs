/*
 * Runs three embedded SQL scripts, then backfills missing transaction times. Down is empty, so
 * rolling back leaves all of these changes in place.
 */
using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900046)]
    public class CreditHistoryImprovements : Migration
    {
        public override void Down()
        {
        }

        public override void Up()
        {
            Execute.EmbeddedScript("900046_RetractJobProcedure.sql");
            Execute.EmbeddedScript("900046_CurrentUserBalances_VIEW.sql");
            Execute.EmbeddedScript("900046_SuperReportView_GroupMemberships.sql");
            // Each row whose TransactionTimeUTC is NULL takes the time of the transaction its
            // RevocationID points to. Rows without a matching transaction stay NULL.
            Execute.Sql(@"
Update BalanceTransactions Set TransactionTimeUTC = Retractions.TransactionTimeUTC
FROM BalanceTransactions
Inner Join BalanceTransactions Retractions ON BalanceTransactions.RevocationID=Retractions.BalanceTransactionID
WHERE BalanceTransactions.TransactionTimeUTC is NULL
");
        }
    }
}
