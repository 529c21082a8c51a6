using FluentMigrator;
using PrintManager.DatabaseMigration;

namespace PrintManager.DatabaseMigration.Migrations
{
    /*
     For lorrobex installations:
     1) Updates the insert job procedure
     2) Installs the device and cost profile ID lookup procedures
*/
    [Migration(900074)]
    public class OEMInsertJobCostProfileFix : Migration
    {
        public override void Down()
        {
            // Runs only when IsLorrobex is true, matching Up, so other installations are left
            // untouched in both directions.
            if (this.IsLorrobex())
            {
                Execute.EmbeddedScript("900074_OEM_InsertJob_DOWN.sql");
            }
        }

        public override void Up()
        {

            if (this.IsLorrobex())
            {
                // Only the insert job script has a DOWN counterpart, so the two lookup procedures
                // stay installed after a rollback.
                Execute.EmbeddedScript("900074_OEM_InsertJob_UP.sql");
                Execute.EmbeddedScript("900074_OEM_GetDeviceProc.sql");
                Execute.EmbeddedScript("900074_OEM_GetCostProfileID.sql");

            }
        }
    }
}
