/*
 * Reapplies three embedded report view scripts and has an empty Down.
 */
using System.Linq; using System.Threading.Tasks;
using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900019)]
    public class PrinterGroupReportFix : Migration
    {
        public override void Down()
        {
        }

        public override void Up()
        {
            // Each script is its own execution step, and the steps run in the order listed here.
            Execute.EmbeddedScript("900019_PrinterGroupReportFix_SuperReportView.sql");
            Execute.EmbeddedScript("900019_PrinterGroupReportFix_SuperReportView_Savings.sql");
            Execute.EmbeddedScript("900019_PrinterGroupReportFix_SuperReportView_Savings_PrinterGroups.sql");
        }
    }
}
