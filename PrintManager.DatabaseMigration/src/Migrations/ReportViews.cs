/*
 * Reapplies eight embedded report view scripts: the base super report view, its environmental,
 * savings and group variants, and the ad hoc report view. Down is empty.
 */
using System.Linq; using System.Threading.Tasks;
using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900023)]
    public class ReportViews : Migration
    {
        public override void Down()
        {
        }

        public override void Up()
        {
            // Each script is a separate execution step, and they run in the order listed. A later
            // script can therefore use objects that an earlier one defines.
            Execute.EmbeddedScript("900023_SuperReportView.sql");
            Execute.EmbeddedScript("900023_SuperReportView_Environmental.sql");
            Execute.EmbeddedScript("900023_SuperReportView_Savings.sql");
            Execute.EmbeddedScript("900023_SuperReportView_Savings_PrinterGroups.sql");
            Execute.EmbeddedScript("900023_SuperReportView_Savings_UserGroups.sql");
            Execute.EmbeddedScript("900023_SuperReportView_UserGroups.sql");
            Execute.EmbeddedScript("900023_SuperReportView_PrinterGroups.sql");
            Execute.EmbeddedScript("900023_CreateAdhocReportView.sql");
        }
    }
}
