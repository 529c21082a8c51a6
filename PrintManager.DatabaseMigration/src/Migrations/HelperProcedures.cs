/*
 * Installs two SQL helper routines from embedded scripts; as a Helpers profile migration it runs
 * whenever that profile is selected, without a version number.
 */
using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Profile("Helpers")]
    public class HelperProcedures : Migration
    {
        public override void Up()
        {
            Execute.EmbeddedScript("RemoveProcedure_Proc.sql");
            Execute.EmbeddedScript("CalculateCost_Func.sql");
        }

        public override void Down()
        {

        }
    }
}
