/*
 * Up builds DesignJetReportView from an embedded script, and Down drops it by name, so the script
 * and Down must use the same view name.
 */
using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900044)]
    public class DesignJetReportView : Migration
    {
        public override void Down()
        {
            Execute.Sql("DROP VIEW [dbo].[DesignJetReportView]");
        }

        public override void Up()
        {
            Execute.EmbeddedScript("900044_DesignJetReportView_CREATE.sql");
        }
    }
}
