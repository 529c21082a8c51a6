/*
 * Migration 900070 moves the page-printed flag out of PrinterConfirmationOptions into a new
 * PrinterClientOptions table. The unique PrinterID in that table allows at most one row per
 * printer, plus one row with a null PrinterID. Up creates the table, copies set flags across,
 * ensures the null-printer row and only then drops the old column. Down re-adds the column before
 * reading the new table and drops the table last.
 */
using FluentMigrator;
using System;
using System.Linq;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900070)]
    public class PrintClientOptions : Migration
    {
        public override void Down()
        {
            // Re-added rows start as false, so only printers whose PrintedNotification is non-zero
            // are switched back to 1 by the update below.
            Alter.Table("PrinterConfirmationOptions")
                .AddColumn("PagesPrintedNotification").AsBoolean().WithDefaultValue(false).NotNullable();

            // Applying isnull(...,0) to both sides lets the null-PrinterID row match a
            // confirmation row whose PrinterID is also null, since null never equals null.
            Execute.Sql(@"
  update pco 
  set pco.PagesPrintedNotification=1 from PrinterConfirmationOptions pco
  inner join PrinterClientOptions on isnull(PrinterClientOptions.PrinterID,0)=isnull(pco.PrinterID,0)
  where PrinterClientOptions.PrintedNotification <> 0
");

            Delete.Table("PrinterClientOptions");
        }

        public override void Up()
        {
            Create.Table("PrinterClientOptions")
                .WithColumn("PrinterClientOptionID")
                .AsInt32()
                .PrimaryKey()
                .Identity()
                .WithColumn("PrinterID")
                .AsInt32()
                .Nullable()
                    .ForeignKey("FK_PrinterClientOptions_Printers", "Printers", "PrinterID")
                    .Unique()
                .WithColumn("AllowEndUserExit")
                    .AsBoolean()
                    .NotNullable()
                    .WithDefaultValue(true)
                .WithColumn("AcceptOnEnter")
                    .AsBoolean()
                    .NotNullable()
                    .WithDefaultValue(false)
                .WithColumn("ShowInTaskTray")
                    .AsBoolean()
                    .NotNullable()
                    .WithDefaultValue(true)
                .WithColumn("PrintedNotification")
                    .AsInt32()
                    .NotNullable()
                    .WithDefaultValue(0);

            // Each printer whose old flag was set gets a row with PrintedNotification 3, and every
            // other column takes its default.
            Execute.Sql(@"
  insert into PrinterClientOptions 
            	(PrinterID, PrintedNotification)
	select PrinterID, 3
	from PrinterConfirmationOptions where PagesPrintedNotification = 1
");

            // The guard keeps the null-PrinterID row single when the copy above has already
            // inserted one.
            Execute.Sql(@"
    if not exists (select top 1 null from PrinterClientOptions pco where PrinterID is null) begin
	    insert into PrinterClientOptions (PrinterID)
	    values (null)
    end
    ");

            Delete.Column("PagesPrintedNotification").FromTable("PrinterConfirmationOptions");
        }
    }
}
