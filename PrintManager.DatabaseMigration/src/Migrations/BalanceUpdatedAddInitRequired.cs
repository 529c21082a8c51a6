/*
 * Adds a required InitializationRequired flag to BalanceUpdates, defaulting existing and new rows
 * to false; Down drops the column again.
 */
using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900048)]
    public class BalanceUpdatedAddInitRequired : Migration
    {
        public override void Down()
        {
            Delete.Column("InitializationRequired").FromTable("BalanceUpdates");
        }

        public override void Up()
        {
            Create.Column("InitializationRequired").OnTable("BalanceUpdates").AsBoolean().WithDefaultValue(0).NotNullable();
        }
    }
}
