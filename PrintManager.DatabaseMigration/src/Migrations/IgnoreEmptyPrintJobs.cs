/*
 * Adds a required IgnoreEmptyJobs flag to Printers, defaulting to false, and runs an embedded
 * script that replaces the printer info view. Down drops the column and runs the matching DOWN
 * script.
 */
using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900049)]
    public class IgnoreEmptyPrintJobs : Migration
    {
        public override void Down()
        {
            Delete.Column("IgnoreEmptyJobs").FromTable("Printers");
            Execute.EmbeddedScript("900049_IgnoreEmptyPrintJobs_PrinterInfoView_DOWN.sql");
        }

        public override void Up()
        {
            Create.Column("IgnoreEmptyJobs").OnTable("Printers").AsBoolean().WithDefaultValue(0).NotNullable();
            Execute.EmbeddedScript("900049_IgnoreEmptyPrintJobs_PrinterInfoView_UP.sql");
        }
    }
}
