using FluentMigrator;
using PrintManager.DatabaseMigration;

namespace PrintManager.DatabaseMigration.Migrations
{
    /*
     Creates the job ink usage procedure for lorrobex installations
    */
    [Migration(900075)]
    public class OEM_JobInkUsageProcedure : Migration
    {
        /// <summary>
        /// Down is empty, so rolling back leaves the ink usage procedure in place.
        /// </summary>
        public override void Down()
        {
        }

        public override void Up()
        {

            // The procedure is created only when IsLorrobex is true; migration 900076 alters it
            // under the same check.
            if (this.IsLorrobex())
            {

                Execute.EmbeddedScript("900075_OEM_JobInkUsageProcedure_CREATE.sql");

            }
        }
    }
}
