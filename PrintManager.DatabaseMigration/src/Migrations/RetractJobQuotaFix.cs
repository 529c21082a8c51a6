/*
 * Runs one embedded SQL script on upgrade. Down is empty, so the script's effect stays after a
 * rollback.
 */
using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900011)]
    public class RetractJobQuotaFix : Migration
    {
        public override void Down()
        {
        }

        public override void Up()
        {
            Execute.EmbeddedScript("900011_RetractJobQuotaFix.sql");
        }
    }
}
