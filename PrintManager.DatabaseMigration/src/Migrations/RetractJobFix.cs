/*
 * Version 900005 executes an embedded SQL script on Up, with an empty Down.
 */
using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{

    [Migration(900005)]
    public class RetractJobFix : Migration
    {
        public override void Down()
        {
        }

        public override void Up()
        {
            Execute.EmbeddedScript("900005_RetractJobFix.sql");
        }
    }
}
