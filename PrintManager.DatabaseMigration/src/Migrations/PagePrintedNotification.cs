/*
 * Migration 900066 adds a non-null PagesPrintedNotification flag to PrinterConfirmationOptions,
 * false for existing and new rows. Migration 900070 later moves the flag into PrinterClientOptions
 * and drops this column.
 */
using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900066)]
    public class PagePrintedNotification : Migration
    {
        public override void Down()
        {
            Delete.Column("PagesPrintedNotification").FromTable("PrinterConfirmationOptions");
        }

        public override void Up()
        {
            Alter.Table("PrinterConfirmationOptions")
                .AddColumn("PagesPrintedNotification").AsBoolean().WithDefaultValue(false).NotNullable();
        }
    }
}
