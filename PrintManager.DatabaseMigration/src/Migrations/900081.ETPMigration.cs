/*
 * Builds a PrinterSpeedTypes lookup seeded from the PrinterSpeeds enum, a PrinterSpeeds table of
 * per-printer speeds and adjustments with one default row, and a PreferProfileETP flag on
 * Printers, then runs the printer and ad hoc report view scripts. Down drops PrinterSpeeds before
 * PrinterSpeedTypes, because PrinterSpeeds holds the foreign key to it.
 */
using System;
using FluentMigrator;
using FluentMigrator.Runner.Extensions;
using PrintManager.Common;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900081)]
    public class ETPMigration : Migration
    {
        public override void Down()
        {
            Delete.Table("PrinterSpeeds");
            Delete.Table("PrinterSpeedTypes");
            Delete.Column("PreferProfileETP").FromTable("Printers");
            Execute.EmbeddedScript("900081_PrinterView_DOWN.sql");
            Execute.EmbeddedScript("900081_AdHocReportView_DOWN.sql");
        }

        public override void Up()
        {
            Create.Table("PrinterSpeedTypes")
                .WithColumn("PrinterSpeedTypeId").AsInt32().PrimaryKey().Identity()               
                .WithColumn("Description").AsString(50).NotNullable()
                ;

            foreach (PrinterSpeeds printerSpeed in Common.EnumExtensions.GetValues<PrinterSpeeds>())
            {
                // Identity insert stores each enum value's integer as its id, so the
                // (int)DefaultPrinterSpeed default below matches a seeded row.
                Insert.IntoTable("PrinterSpeedTypes").WithIdentityInsert().Row(new { PrinterSpeedTypeId = (int)printerSpeed, Description = printerSpeed});
            }


            // This table is created after the seeding loop, so its PrinterSpeedTypeId foreign key
            // and default already have rows to point at. PrinterId is unique, so each printer has
            // at most one speed row.
            Create.Table("PrinterSpeeds")
                .WithColumn("PrinterSpeedId").AsInt32().PrimaryKey().Identity()
                .WithColumn("PrinterId").AsInt32().Nullable().ForeignKey("FK_PrinterSpeeds_Printers", "Printers",
                    "PrinterId").Unique("IX_PrinterSpeeds_PrinterID")
                .WithColumn("PrinterSpeedTypeId").AsInt32().WithDefaultValue((int)PrinterSpeedDefaults.DefaultPrinterSpeed)
                .ForeignKey("FK_PrinterSpeeds_PrinterSpeedTypes", "PrinterSpeedTypes", "PrinterSpeedTypeId")
                .WithColumn("Base_PPM").AsInt32().Nullable()
                .WithColumn("Color_PPM").AsInt32().Nullable()
                .WithColumn("Collate_Adjustment").AsInt32().Nullable()
                .WithColumn("Duplex_Adjustment").AsInt32().Nullable()
                .WithColumn("Color_Adjustment").AsInt32().Nullable();

            // No PrinterId is given, so this row stores NULL there, and the unique index on
            // PrinterId lets SQL Server hold only one such row.
            Insert.IntoTable("PrinterSpeeds").Row(new { PrinterSpeedTypeId = (int)PrinterSpeedDefaults.DefaultPrinterSpeed, Collate_Adjustment = PrinterSpeedDefaults.DefaultCollateAdjustment,Duplex_Adjustment = PrinterSpeedDefaults.DefaultDuplexAdjustment, Color_Adjustment = PrinterSpeedDefaults.DefaultColorAdjustment});
      


            // The column is not nullable and defaults to false, so every existing printer gets
            // false.
            this.Alter.Table("Printers").AddColumn("PreferProfileETP").AsBoolean().NotNullable().WithDefaultValue(false);       
            this.Execute.EmbeddedScript("900081_PrinterView_UP.sql");
            this.Execute.EmbeddedScript("900081_AdHocReportView_UP.sql");

        }

    }
}
