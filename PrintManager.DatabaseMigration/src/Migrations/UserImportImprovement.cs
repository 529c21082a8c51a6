/*
 * Runs the embedded user import improvement script on upgrade and its DOWN script on rollback,
 * with no installation check.
 */
using FluentMigrator;
using PrintManager.DatabaseMigration;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900072)]
    public class UserImportImprovement : Migration
    {
        public override void Down()
        {
            Execute.EmbeddedScript("900072_UserImportImprovement_DOWN.sql");
        }

        public override void Up()
        {
            Execute.EmbeddedScript("900072_UserImportImprovement_UP.sql");
        }
    }
}
