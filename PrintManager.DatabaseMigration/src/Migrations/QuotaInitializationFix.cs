/*
 * Version 900004 applies its embedded SQL script on Up, and the empty Down reverses nothing.
 */
using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{

    [Migration(900004)]
    public class QuotaInitializationFix : Migration
    {
        public override void Down()
        {
        }

        public override void Up()
        {
            Execute.EmbeddedScript("900004_QuotaInitializationFix.sql");
        }
    }
}
