/*
 * Migration 900001 removes the Devices table and adds a nullable, indexed DeviceSignature column
 * to Printers. It also swaps the DeviceCount column on Services for OverrideType, then reloads the
 * printer info view from an embedded script. Down reverses these steps and applies the earlier
 * view script.
 */
using System;
using System.Linq;
using FluentMigrator;

namespace PrintManager.DatabaseMigration
{
	[Migration(900001)]
	public class Licensing : Migration
	{

    public override void Down()
		{
			Create.Column("DeviceCount").OnTable("Services").AsInt32().WithDefaultValue(0).Nullable();

			Delete.Index("IX_Printers_DeviceSignature").OnTable("Printers");
			Delete.Column("DeviceSignature").FromTable("Printers");
			Create.Table("Devices")
        .WithColumn("DeviceID").AsInt32().PrimaryKey().Identity()
        .WithColumn("Active").AsInt32().WithDefaultValue(1)
        .WithColumn("Signature").AsString(50).Unique()
        .WithColumn("FriendlyName").AsString(100).Nullable();
			Create.Column("DeviceID").OnTable("Printers").AsInt32().ForeignKey("FK_Printers_Devices", "Devices","DeviceID").Nullable();

			Delete.Column("OverrideType").FromTable("Services");

			Execute.EmbeddedScript("900000_PrinterInfoView.sql");
		}


		public override void Up()
		{
			Delete.Column("DeviceCount").FromTable("Services");

			// The foreign key is dropped before the DeviceID column and the Devices table that it
			// refers to.
			Delete.ForeignKey("FK_Printers_Devices").OnTable("Printers");
			Delete.Column("DeviceID").FromTable("Printers");
			Delete.Table("Devices");
			Create.Column("DeviceSignature").OnTable("Printers").AsString(50).Nullable().Indexed("IX_Printers_DeviceSignature");

			Create.Column("OverrideType").OnTable("Services").AsInt32().Nullable();

			Execute.EmbeddedScript("900001_PrinterInfoView.sql");
		}


	}
}
