/*
 * Migration 900013 only runs one embedded SQL script. Its Down is empty, so a rollback leaves the
 * script's changes in place.
 */
using System.Linq; using System.Threading.Tasks;
using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900013)]
    public class PrintGroupDuplicatesViewFix : Migration
    {
        public override void Down()
        {
        }

        public override void Up()
        {
            Execute.EmbeddedScript("900013_PrintGroupDuplicatesViewFix.sql");
        }
    }
}
