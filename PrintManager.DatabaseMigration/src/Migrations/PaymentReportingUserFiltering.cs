/*
 * At version 900087, replaces the payment report view by running an embedded SQL update script.
 */
using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900087)]
    public class PaymentReportingUserFiltering : Migration
    {
        public override void Down()
        {
            // Rolling back reruns the 900085 create script, restoring the earlier view definition.
            Execute.EmbeddedScript("900085_DynanicPaymentReportView_CREATE.sql");
        }

        public override void Up()
        {
            Execute.EmbeddedScript("900087_DynanicPaymentReportView_UPDATE.sql");
        }
    }
}
