/*
 * Runs an embedded script, then changes Printers.DeviceSignature to a nullable string of up to 255
 * characters. Down does nothing.
 */
using System;
using System.Linq; using System.Threading.Tasks;
using FluentMigrator;

namespace PrintManager.DatabaseMigration.Migrations
{
    [Migration(900022)]
    public class PrinterFieldLengths : Migration
    {
        public override void Down()
        {
        }

        public override void Up()
        {
            Execute.EmbeddedScript("900022_PrinterFieldLengths.sql");
            Alter.Column("DeviceSignature").OnTable("Printers").AsString(255).Nullable();
        }
    }
}
