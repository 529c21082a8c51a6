/*
 * Runs the ALTER script on the job ink usage procedure that migration 900075 creates, under the
 * same IsLorrobex check; Down does nothing.
 */
using FluentMigrator;
using PrintManager.DatabaseMigration;

namespace PrintManager.DatabaseMigration.Migrations
{
    /*
     Alters the job ink usage procedure for lorrobex installations
    */
    [Migration(900076)]
    public class OEM_JobInkUsageAddMediaProcedure : Migration
    {
        public override void Down()
        {
        }

        public override void Up()
        {

            if (this.IsLorrobex())
            {
                Execute.EmbeddedScript("900076_OEM_JobInkUsageProcedure_ALTER.sql");
            }
        }
    }
}
