/*
 * Version 900003 runs its embedded SQL script on Up, and Down does nothing.
 */
using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{

    [Migration(900003)]
    public class CostMethodViewFix : Migration
    {
        public override void Down()
        {
        }

        public override void Up()
        {
            Execute.EmbeddedScript("900003_CostMethodViewFix.sql");
        }
    }
}
