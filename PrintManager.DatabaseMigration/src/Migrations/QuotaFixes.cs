/*
 * Version 900002 runs an embedded SQL script on Up, and Down does nothing.
 */
using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{

    [Migration(900002)]
    public class QuotaFixes : Migration
    {
        public override void Down()
        {
        }

        public override void Up()
        {
            Execute.EmbeddedScript("900002_QuotaFix.sql");
        }
    }
}
