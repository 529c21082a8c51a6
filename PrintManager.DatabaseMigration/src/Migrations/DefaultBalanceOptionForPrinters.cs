/*
 * Adds a UseDefaultBalance flag to Printers and sets it from each printer's current BalanceID,
 * then runs an embedded view script. Down copies the default balance back into flagged printers
 * before it drops the column.
 */
using System.Linq; using System.Threading.Tasks;
using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900018)]
    public class DefaultBalanceOptionForPrinters : Migration
    {
        public override void Down()
        {
            // This has to run before the column is dropped, because it reads UseDefaultBalance.
            Execute.Sql(@"
Update Printers Set BalanceID = (Select TOP 1 BalanceID FROM Balances WHERE IsDefault=1) 
WHERE UseDefaultBalance=1 
");
            Delete.Column("UseDefaultBalance").FromTable("Printers");
            Execute.EmbeddedScript("900016_HoldForWebMessageOption.sql");
        }

        public override void Up()
        {
            Alter.Table("Printers").AddColumn("UseDefaultBalance").AsBoolean().NotNullable().WithDefaultValue(true);

            // The flag is first cleared on every row. It is then set only where BalanceID matches
            // the default balance and also equals 1.
            Execute.Sql(@"
Update Printers Set UseDefaultBalance=0
Update Printers SET UseDefaultBalance=1 
WHERE Printers.BalanceID = (Select TOP 1 BalanceID FROM Balances WHERE IsDefault=1)
AND Printers.BalanceID = 1
");

            Execute.EmbeddedScript("900018_DefaultBalanceOptionForPrintersView.sql");
        }
    }
}
